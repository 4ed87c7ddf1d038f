using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Facade for solid-graphics tool and workpiece data; each call goes to the server in client
    /// mode, otherwise straight to the native library.
    /// </summary>
    public class GraphicsSolid
    {
        public static int GetToolAndWorkStruct(int iCh, ref sToolAndWorkStruct oToolAndWorkStruct)
        {
            if (Config.HMIClientMode)
                return GraphicsSolidSerialize.GetToolAndWorkStruct(iCh, ref oToolAndWorkStruct);
            else return GraphicsSolidDLL.GetToolAndWorkStruct(iCh, ref oToolAndWorkStruct);
        }

        /// <summary>
        /// Delegate matching the exported call, declared StdCall although the DllImport below uses
        /// Cdecl.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int GetToolAndWorkStruct_Callback(int iCh, ref sToolAndWorkStruct oToolAndWorkStruct);

        /// <summary>
        /// Field order and types must match the native layout exactly; with Sequential layout,
        /// reordering or retyping any field shifts every later field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct sToolAndWorkStruct
        {
            public float D;							// Diametar alata
            public float H;							// Visina alata
            public float R;							// Radijus alata
            public int Tooltype;                    // Tip alata 1: Flat, 2: Round, 3: Conical
                                                    // Koordinate pocetka obratka
            public float WorkOriginX;				// X koordinata nulte kote
            public float WorkOriginY;				// Y koordinata nulte kote
            public float WorkOriginZ;				// Z koordinata nulte kote
                                                    // Mere pravougaonog obratka
            public float Width;						// X osa
            public float Depth;						// Y osa
            public float Height;					// Z osa
                                                    // Box Match
            public float Xbmin;						// Lower Material X value
            public float Ybmin;						// Lower Material Y value
            public float Zbmin;						// Lower Material Z value
            public float Xbmax;						// Upper Material X value
            public float Ybmax;						// Upper Material Y value
            public float Zbmax;						// Upper Material Z value
                                                    // Talblica Rotacije
            public int BType;                       // Tabla Rotacije 1: A-osa, 2: C-osa
            public float Deg;						// Ugao zakreta
            /// <summary>
            /// Fixed inline buffer of 261 UTF-16 characters; longer names are truncated by the
            /// marshaller.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
            public string STLFileName;
        };

    }

    class GraphicsSolidDLL
    {
        [DllImport("NCTrtCh.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolAndWorkStruct(int iCh, ref GraphicsSolid.sToolAndWorkStruct oToolAndWorkStruct);
    }

    class GraphicsSolidSerialize
    {

        #region MethodsID
        /// <summary>
        /// Method id the server uses to dispatch this request; it must match the server side.
        /// </summary>
        static uint M_GetToolAndWorkStruct = 71403;
        #endregion

        /// <summary>
        /// Returns -1 when the transfer itself fails, leaving the caller's struct unchanged;
        /// otherwise returns the server's return value.
        /// </summary>
        public static int GetToolAndWorkStruct(int iCh, ref GraphicsSolid.sToolAndWorkStruct oToolAndWorkStruct)
        {
            s_71403 data = new s_71403();
            data.Init();

            // ---- Pack input data -------
            data.ch_Data = iCh;

            // ---- Send data Structure and Receive Response Structure -----
            if (!VELRETORInternal.Interface.TransferGraphData<s_71403>(ref data)) return -1;

            // ---- Unpack return data -------
            oToolAndWorkStruct = data.ToolAndWorkStruct;

            return data.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71403
        {
            //---------- Common Head --------------
            public InterfaceConfig.sBuffData MethodID;

            // ------- INPUT DATA  --------
            public InterfaceConfig.sParData ch_Head;
            public int ch_Data;

            // -------InOut Data --------
            public InterfaceConfig.sParData ToolAndWorkStruct_Head;
            public GraphicsSolid.sToolAndWorkStruct ToolAndWorkStruct;

            //------- RETURN ---------
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            /// <summary>
            /// Sets the request header; the parameter count and lengths must agree with the fields
            /// declared between MethodID and Return_Data.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = GraphicsSolidSerialize.M_GetToolAndWorkStruct;
                MethodID.NumOfParams = 3;
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in; ch_Head.Length = 4;
                // Marked d_out, so the caller's struct is never sent; only the reply fills it.
                ToolAndWorkStruct_Head.Length = 15; ToolAndWorkStruct_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 1;
                // Preset to -1 so a reply that does not overwrite it still reads as failure.
                Return_Data = -1;

                // A null string in a ByValTStr field is marshalled as an empty buffer, so this
                // keeps the fixed-size field defined.
                ToolAndWorkStruct.STLFileName = "";
            }
        };
    }
}
