/*
 * Reads and writes lathe tool holder data (the holder type plus ten dimensional values) for each
 * channel and offset, through static methods that pick a backend on every call. When
 * Config.HMIClientMode is true, each call goes to ToolHolderLatheSerialize; otherwise it goes to
 * ToolHolderLatheDLL, whose methods are P/Invoke bindings into NCTrtch.dll. The facade keeps no
 * state and adds no checks or conversion: arguments and the int result pass straight through, so
 * the meaning of the result and the valid index ranges come from the backend.
 */
namespace AlnoTo.Direct.Channel
{
    public class ToolHolderLathe
    {
        /// <summary>
        /// Stored as a 32-bit int, which is how it crosses into the native calls. The values are
        /// fixed in blocks: None..GenericG are 0..8, 9 and 10 are unassigned, BoreA..BoreC are
        /// 11..13, and each Left member is its counterpart plus 20, e.g. GenericCLeft = 4 + 20 = 24
        /// and BoreBLeft = 12 + 20 = 32. A member inserted without an explicit value shifts every
        /// later implicit value in its block, so keep the numbers stable.
        /// </summary>
        public enum eToolHolder : int
        {
            None,
            Default,
            GenericA,
            GenericB,
            GenericC,
            GenericD,
            GenericE,
            GenericF,
            GenericG,
            BoreA = 11,
            BoreB,
            BoreC,
            NoneLeft = 20,
            DefaultLeft,
            GenericALeft,
            GenericBLeft,
            GenericCLeft,
            GenericDLeft,
            GenericELeft,
            GenericFLeft,
            GenericGLeft,
            BoreALeft = 31,
            BoreBLeft,
            BoreCLeft,
        }

        /// <summary>
        /// Numbered 0..9 and passed as an int selector to the single-part get and set calls. The
        /// order matches the ten double parameters of GetAllData and SetAllData, with ShaftLength
        /// sitting where those methods take the holder length.
        /// </summary>
        public enum eToolHolderPartItem : int
        {
            HolderHeight,
            ShaftLength,
            ShaftWidth,
            ArborLength,
            ArborWidth,
            ArborChamferLength,
            ArborChamferWidth,
            ArborAngle,
            ArborOverLength,
            ArborOverWidth,
        }

        /// <summary>
        /// Has the same parameters and int result as GetAllData, so ToolHolderLathe.GetAllData can
        /// be assigned to it.
        /// </summary>
        public delegate int GetAllData_Callback(int chIndex, int offsetIndex, ref eToolHolder oHolderType, ref double oHolderHeight,
            ref double oHolderLength, ref double oShaftWidth, ref double oArborLength,
            ref double oArborWidth, ref double oArborChamferLength, ref double oArborChamferWidth,
            ref double oArborAngle, ref double oArborOverLength, ref double oArborOverWidth);

        /// <summary>
        /// Fills every ref argument in one call. The caller supplies the variables, and any value
        /// the backend does not write keeps what was passed in.
        /// </summary>
        public static int GetAllData(int chIndex, int offsetIndex, ref eToolHolder oHolderType, ref double oHolderHeight, 
   ref double oHolderLength, ref double oShaftWidth, ref double oArborLength, 
   ref double oArborWidth, ref double oArborChamferLength, ref double oArborChamferWidth,
   ref double oArborAngle, ref double oArborOverLength, ref double oArborOverWidth)
        {
            // The mode is read on each call and never cached, so a change to Config.HMIClientMode
            // takes effect on the next call.
            if (Config.HMIClientMode == true)
                return ToolHolderLatheSerialize.GetAllData(chIndex, offsetIndex,
                    ref oHolderType, ref oHolderHeight, ref oHolderLength,
                    ref oShaftWidth, ref oArborLength, ref oArborWidth,
                    ref oArborChamferLength, ref oArborChamferWidth, ref oArborAngle,
                    ref oArborOverLength, ref oArborOverWidth);
            else
                return ToolHolderLatheDLL.GetAllData(chIndex, offsetIndex,
                    ref oHolderType, ref oHolderHeight, ref oHolderLength,
                    ref oShaftWidth, ref oArborLength, ref oArborWidth,
                    ref oArborChamferLength, ref oArborChamferWidth, ref oArborAngle,
                    ref oArborOverLength, ref oArborOverWidth);
        }

        /// <summary>
        /// Writes the type and all ten values at once, in the same order GetAllData returns them.
        /// SetLatheType and SetLathePartData change a single item instead.
        /// </summary>
        public static int SetAllData(int chIndex, int offsetIndex, eToolHolder iHolderType, double iHolderHeight,
   double iHolderLength, double iShaftWidth, double iArborLength,
   double iArborWidth, double iArborChamferLength, double iArborChamferWidth,
   double iArborAngle, double iArborOverLength, double iArborOverWidth)
        {
            if (Config.HMIClientMode == true)
                return ToolHolderLatheSerialize.SetAllData(chIndex, offsetIndex, 
                    iHolderType, iHolderHeight, iHolderLength,
                    iShaftWidth, iArborLength, iArborWidth,
                    iArborChamferLength, iArborChamferWidth, iArborAngle,
                    iArborOverLength, iArborOverWidth);
            else
                return ToolHolderLatheDLL.SetAllData(chIndex, offsetIndex,
                    iHolderType, iHolderHeight, iHolderLength,
                    iShaftWidth, iArborLength, iArborWidth,
                    iArborChamferLength, iArborChamferWidth, iArborAngle,
                    iArborOverLength, iArborOverWidth);
        }

        /// <summary>
        /// Reads only the holder type and leaves the dimensions alone.
        /// </summary>
        public static int GetLatheType(int chIndex, int offsetIndex, ref eToolHolder oHolderType)
        {
            if (Config.HMIClientMode == true)
                return ToolHolderLatheSerialize.GetToolHolderLathe_Type(chIndex, offsetIndex, ref oHolderType);
            else
                return ToolHolderLatheDLL.GetToolHolderLathe_Type(chIndex, offsetIndex, ref oHolderType);
        }

        public static int SetLatheType(int chIndex, int offsetIndex, eToolHolder iHolderType)
        {
            if (Config.HMIClientMode == true)
                return ToolHolderLatheSerialize.SetToolHolderLathe_Type(chIndex, offsetIndex, iHolderType);
            else
                return ToolHolderLatheDLL.SetToolHolderLathe_Type(chIndex, offsetIndex, iHolderType);
        }

        /// <summary>
        /// partIndex selects which one of the ten values is read into oValue. The enum travels as
        /// its number, so ArborAngle is sent as 7.
        /// </summary>
        public static int GetLathePartData(int chIndex, int offsetIndex, eToolHolderPartItem partIndex, ref double oValue)
        {
            if (Config.HMIClientMode == true)
                return ToolHolderLatheSerialize.GetToolHolderLathe_Part(chIndex, offsetIndex, partIndex, ref oValue);
            else
                return ToolHolderLatheDLL.GetToolHolderLathe_Part(chIndex, offsetIndex, partIndex, ref oValue);
        }

        public static int SetLathePartData(int chIndex, int offsetIndex, eToolHolderPartItem partIndex, double iValue)
        {
            if (Config.HMIClientMode == true)
                return ToolHolderLatheSerialize.SetToolHolderLathe_Part(chIndex, offsetIndex, partIndex, iValue);
            else
                return ToolHolderLatheDLL.SetToolHolderLathe_Part(chIndex, offsetIndex, partIndex, iValue);
        }

        /// <summary>
        /// iStop is passed through unchanged; the native export it binds to is named for starting
        /// and stopping a tool holder import.
        /// </summary>
        public static int SetImport(bool iStop)
        {
            if (Config.HMIClientMode == true)
                return ToolHolderLatheSerialize.SetImport(iStop);
            else
                return ToolHolderLatheDLL.SetImport(iStop);
        }

    }

    /// <summary>
    /// Internal to the assembly, so callers reach it through the facade above. Each method binds
    /// one NCTrtch.dll export with the Cdecl convention. The native function must match that
    /// convention and the exact parameter order shown, or the values will be misread.
    /// </summary>
    class ToolHolderLatheDLL
    {
        /// <summary>
        /// EntryPoint maps this C# name to the native export name. The ref parameters are passed as
        /// pointers, and the native side writes through them.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("NCTrtch.dll", EntryPoint = "GetToolHolderLathe_AllData", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int GetAllData(int chIndex, int offsetIndex, ref ToolHolderLathe.eToolHolder oHolderType, ref double oHolderHeight,
            ref double oHolderLength, ref double oShaftWidth, ref double oArborLength,
            ref double oArborWidth, ref double oArborChamferLength, ref double oArborChamferWidth,
            ref double oArborAngle, ref double oArborOverLength, ref double oArborOverWidth);

        [System.Runtime.InteropServices.DllImport("NCTrtch.dll", EntryPoint = "SetToolHolderLathe_AllData", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int SetAllData(int chIndex, int offsetIndex,
            ToolHolderLathe.eToolHolder iHolderType, double iHolderHeight,
   double iHolderLength, double iShaftWidth, double iArborLength,
   double iArborWidth, double iArborChamferLength, double iArborChamferWidth,
   double iArborAngle, double iArborOverLength, double iArborOverWidth);

        /// <summary>
        /// By default a C# bool is marshaled as a 4-byte Win32 BOOL, so the native side receives 0
        /// or 1.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("NCTrtch.dll", EntryPoint = "SetToolHolderLathe_ImportStartStop", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int SetImport(bool iStop);

        /// <summary>
        /// Without an EntryPoint, the C# method name must match the exported symbol exactly.
        /// Renaming any of these four methods makes the first call fail with
        /// EntryPointNotFoundException.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("NCTrtch.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int SetToolHolderLathe_Type(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolder iValue);
        [System.Runtime.InteropServices.DllImport("NCTrtch.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int SetToolHolderLathe_Part(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolderPartItem partIndex, double iValue);

        /// <summary>
        /// The ref passes the address of the caller's variable, which the native code fills with
        /// the type or part value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("NCTrtch.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int GetToolHolderLathe_Type(int chIndex, int offsetIndex, ref ToolHolderLathe.eToolHolder iValue);
        [System.Runtime.InteropServices.DllImport("NCTrtch.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int GetToolHolderLathe_Part(int chIndex, int offsetIndex, ToolHolderLathe.eToolHolderPartItem partIndex, ref double iValue);
    }

}
