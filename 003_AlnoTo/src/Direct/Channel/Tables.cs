/*
 * Starts a tool offset table load from a data file, and starts or stops the import, each for a
 * given offset type. Both public methods choose on every call between two backends.
 * TablesSerialize packs a request struct and sends it through
 * VELRETORInternal.Interface.TransferData; TablesDLL calls NCTrtch.dll directly.
 */
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    public class Tables
    {
        #region Tool Settings

        public static uint Set_InitTable(int iOffsetType, string iDataFileName)
        {
            if (Config.HMIClientMode)
                return TablesSerialize.Set_InitTable(iOffsetType, iDataFileName);
            else return TablesDLL.Set_InitTable(iOffsetType, iDataFileName);
        }

        /// <summary>
        /// The public name differs from the backing calls, which are both named
        /// Set_ImportStartStop. Stop is forwarded unchanged, and a failed remote transfer reads as
        /// false.
        /// </summary>
        public static bool SetToolOffset_ImportStartStop(int iOffsetType, bool Stop)
        {
            if (Config.HMIClientMode)
                return TablesSerialize.Set_ImportStartStop(iOffsetType, Stop);
            else return TablesDLL.Set_ImportStartStop(iOffsetType, Stop);
        }

        #endregion
    }

    #region DataXtoPCApi-TablesDLL
    class TablesDLL
    {
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern uint Set_InitTable(int iOffsetType, [MarshalAs(UnmanagedType.LPWStr)] string iDataFileName);

        /// <summary>
        /// Both the bool argument and the bool result are marshaled as a single byte (U1), matching
        /// the one-byte fields of s_70902.
        /// </summary>
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool Set_ImportStartStop(int iOffsetType, [MarshalAs(UnmanagedType.U1)] bool Stop);
    }
    #endregion

    #region DataXtoPCApi-TablesSerialize
    class TablesSerialize
    {
        #region Methods ID
        static uint M_Set_InitTable = 70901;
        static uint M_Set_ImportStartStop = 70902;
        #endregion

        #region Methods

        /// <summary>
        /// A failed transfer returns 0, which is also the value Init presets in Return_Data. So
        /// from the value alone, callers cannot tell a failure from a reply that left the field
        /// unchanged.
        /// </summary>
        public static uint Set_InitTable(int iOffsetType, string iDataFileName)
        {
            s_70901 data = new s_70901();
            data.Init();
            // ---- Pack input data -------
            data.OffsetType_Data = iOffsetType;
            // If converting the client path to the server's form fails, the original name is sent
            // as is.
            if (!Config.Conv_ClientToServer(iDataFileName, ref data.DataFileName_Data))
                data.DataFileName_Data = iDataFileName;

            //send data
            if (!VELRETORInternal.Interface.TransferData<s_70901>(ref data)) return 0;

            //return data
            return data.Return_Data;
        }

        public static bool Set_ImportStartStop(int iOffsetType, bool Stop)
        {
            s_70902 data = new s_70902();
            data.Init();

            // ---- Pack input data -------
            data.OffsetType_Data = iOffsetType;
            data.Stop_Data = Stop;

            // ---- Send data Structure and Receive Response Structure -----
            if (!VELRETORInternal.Interface.TransferData<s_70902>(ref data)) return false;

            // ---- Unpack return data -------
            return data.Return_Data;
        }

        #endregion

        #region TData_Set_Tablese
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70901
        {
            //---------- Common Head --------------
            public InterfaceConfig.sBuffData MethodID;

            // ------- INPUT DATA  --------
            public int OffsetType_Data;
            /// <summary>
            /// Inline buffer of 512 UTF-16 characters, larger than the 261-character name fields of
            /// the other channel calls; the DLL path passes a pointer and has no such bound.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string DataFileName_Data;

            //------- RETURN ---------
            public uint Return_Data;

            public void Init()
            {
                MethodID.MethodID = TablesSerialize.M_Set_InitTable;
                Return_Data = 0;
            }
        };
        #endregion
        #region Set_ImportStartStop
        /// <summary>
        /// As in s_70901, only the method ID is set in the head. Fields go in declaration order,
        /// with the two bools taking one byte each.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70902
        {
            //---------- Common Head --------------
            public InterfaceConfig.sBuffData MethodID;

            // ------- INPUT DATA  --------
            public int OffsetType_Data;

            [MarshalAs(UnmanagedType.U1)]
            public bool Stop_Data;

            //------- RETURN ---------
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;

            public void Init()
            {
                MethodID.MethodID = TablesSerialize.M_Set_ImportStartStop;
                Return_Data = false;
            }
        };
        #endregion
    };
    #endregion
}
