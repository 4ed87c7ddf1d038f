
/*
 * Routes each tool-row call to one of two implementations with matching signatures:
 * SingleEditToolSerialize when Config.HMIClientMode is true, otherwise the native imports in
 * SingleEditToolDLL.
 */
namespace AlnoTo.Direct.ToolManagement
{
    /// <summary>
    /// Config.HMIClientMode is read on every call, so a change of mode applies from the next call
    /// on. Arguments and return values pass through unchanged.
    /// </summary>
    public class SingleEditTool
    {
        public static int testToolRow_dataInt(int dataId, int data)
        {
            if (Config.HMIClientMode)
                return SingleEditToolSerialize.testToolRow_dataInt(dataId, data);
            else
                return  SingleEditToolDLL.testToolRow_dataInt(dataId, data);
        }

        public static int testToolRow_dataUInt(int dataId, uint data)
        {
            if (Config.HMIClientMode)
                return SingleEditToolSerialize.testToolRow_dataUInt(dataId, data);
            else
                return SingleEditToolDLL.testToolRow_dataUInt(dataId, data);
        }

        public static int gettestToolRow_dataInt(int dataId)
        {
            if (Config.HMIClientMode)
                return SingleEditToolSerialize.gettestToolRow_dataInt(dataId);
            else
                return SingleEditToolDLL.gettestToolRow_dataInt(dataId);
        }

        public static int testToolRow_dataDouble(int dataId, double data)
        {
            if (Config.HMIClientMode)
                return SingleEditToolSerialize.testToolRow_dataDouble(dataId, data);
            else
                return SingleEditToolDLL.testToolRow_dataDouble(dataId, data);
        }

        /// <summary>
        /// The string goes to whichever path is chosen. On the DLL path it is marshalled as a
        /// wide-character pointer.
        /// </summary>
        public static int testToolRow_dataString(string data)
        {
            if (Config.HMIClientMode)
                return SingleEditToolSerialize.testToolRow_dataString(data);
            else
                return SingleEditToolDLL.testToolRow_dataString(data);
        }
    }
}
