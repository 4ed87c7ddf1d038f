/*
 * Packs each block-search call into a sequential struct of header and value pairs, hands it to
 * VELRETORInternal.Interface for transfer, then reads the results back out of the same struct.
 * Every public method follows one order: create the struct, call Init to stamp the method ID, the
 * parameter count and each header's direction and byte length, copy the arguments in, transfer,
 * and on success copy the returned fields to the ref parameters and return Return_Data. When the
 * transfer reports failure, each method returns zero and leaves its ref parameters untouched.
 * BlockSearch forwards to these methods, widening its byte and ushort arguments to int.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Holds no instance state: only static methods, static method-ID fields and private nested
    /// structs, one struct per remote method.
    /// </summary>
    class BlockSearchSerialize
    {
        /// <summary>
        /// Sends the restart search target: channel, automaton, program name and search position.
        /// Init runs before the fields are filled. It writes only the headers and the return slot,
        /// so argument values set afterwards are not overwritten. BlockSearch.SetProgramSearch
        /// casts the Int32 result to byte.
        /// </summary>
        public static int SetProgramSearch(int ch, int aut, [MarshalAs(UnmanagedType.LPWStr)]String program
                 , int charnumber, int linelength, int iternumber)


        {
            s_70801 data = new s_70801();
            data.Init();

            data.ch_Data = ch;

            data.aut_Data = aut;

            data.program_Data = program;

            data.charnumber_Data = charnumber;

            data.linelength_Data = linelength;

            data.iternumber_Data = iternumber;


            // A false result means nothing usable came back, so zero is returned instead of
            // Return_Data. Callers cannot tell this apart from a zero sent back by the other side.
            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return 0;
            }

            return data.Return_Data;
        }

        /// <summary>
        /// Init stamps this ID into MethodID; each nested struct's Init uses its own such field.
        /// </summary>
        private static UInt32 M_SetProgramSearch = 70801;

        /// <summary>
        /// CharSet.Unicode makes ByValTStr strings two bytes per character, which is why the
        /// 260-character field gets Length 520 in Init. Sequential layout keeps fields in
        /// declaration order, so each head sits directly before its value. Moving a field changes
        /// the layout that the headers describe.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70801
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;


            public InterfaceConfig.sParData aut_Head;
            public Int32 aut_Data;


            public InterfaceConfig.sParData program_Head;
            /// <summary>
            /// Fixed inline buffer of 260 UTF-16 characters including the terminator; the marshaler
            /// truncates longer program names to fit.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public String program_Data;


            public InterfaceConfig.sParData charnumber_Head;
            public Int32 charnumber_Data;


            public InterfaceConfig.sParData linelength_Head;
            public Int32 linelength_Data;


            public InterfaceConfig.sParData iternumber_Head;
            public Int32 iternumber_Data;


            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetProgramSearch;

                // Seven heads: six inputs plus the return slot.
                MethodID.NumOfParams = 7;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
                aut_Head.Length = 4;

                program_Head.Dir = InterfaceConfig.eDataDir.d_in;
                program_Head.Length = 520;

                charnumber_Head.Dir = InterfaceConfig.eDataDir.d_in;
                charnumber_Head.Length = 4;

                linelength_Head.Dir = InterfaceConfig.eDataDir.d_in;
                linelength_Head.Length = 4;

                iternumber_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // The header declares 4 bytes for the Int32 iternumber_Data.
                iternumber_Head.Length = 4;

                // d_ret marks the slot whose value becomes the method result; it starts at zero
                // before the transfer.
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                Return_Data = 0;
            }
        }

        /// <summary>
        /// Sets the block-search mode; searchstate travels as a single byte, matching the
        /// byte-based BlockSearchType values NotActive through SupportMode.
        /// </summary>
        public static int SetProgramSearchState(int ch, int aut, byte searchstate)


        {
            s_70802 data = new s_70802();
            data.Init();

            data.ch_Data = ch;

            data.aut_Data = aut;

            data.searchstate_Data = searchstate;


            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return 0;
            }

            return data.Return_Data;
        }

        private static UInt32 M_SetProgramSearchState = 70802;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70802
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;


            public InterfaceConfig.sParData aut_Head;
            public Int32 aut_Data;


            public InterfaceConfig.sParData searchstate_Head;
            public Byte searchstate_Data;


            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetProgramSearchState;

                // Four heads: ch, aut, searchstate and the return slot.
                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
                aut_Head.Length = 4;

                searchstate_Head.Dir = InterfaceConfig.eDataDir.d_in;
                searchstate_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                Return_Data = 0;
            }
        }

        /// <summary>
        /// Reads the current mode through TransferStatusData rather than TransferData. The caller's
        /// searchstate goes in as the starting value, and after a successful transfer
        /// searchstate_Data is copied back to it; on failure the caller's value stays as it was.
        /// </summary>
        public static int GetProgramSearchState(int ch, int aut, ref byte searchstate)


        {
            s_70803 data = new s_70803();
            data.Init();

            data.ch_Data = ch;

            data.aut_Data = aut;

            data.searchstate_Data = searchstate;


            if (!VELRETORInternal.Interface.TransferStatusData(ref data))
            {
                return 0;
            }

            searchstate = data.searchstate_Data;

            return data.Return_Data;
        }

        private static UInt32 M_GetProgramSearchState = 70803;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70803
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;


            public InterfaceConfig.sParData aut_Head;
            public Int32 aut_Data;


            public InterfaceConfig.sParData searchstate_Head;
            public Byte searchstate_Data;


            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetProgramSearchState;

                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
                aut_Head.Length = 4;

                searchstate_Head.Dir = InterfaceConfig.eDataDir.d_in;
                searchstate_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                Return_Data = 0;
            }
        }

        /// <summary>
        /// Sends the block strings and their positions for the restart, with end as a one-byte
        /// flag. The Char result comes back in Return_Data and is (char)0 when the transfer fails.
        /// </summary>
        public static char SetProgramSearchRetsBlocks(int ch, [MarshalAs(UnmanagedType.LPWStr)]String blocks
                 , [MarshalAs(UnmanagedType.LPWStr)]String blocksPos
                 , Boolean end)


        {
            s_70804 data = new s_70804();
            data.Init();

            data.ch_Data = ch;

            data.blocks_Data = blocks;

            data.blocksPos_Data = blocksPos;

            data.end_Data = end;


            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return (char)0;
            }

            return data.Return_Data;
        }

        private static UInt32 M_SetProgramSearchRetsBlocks = 70804;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70804
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;


            public InterfaceConfig.sParData blocks_Head;
            /// <summary>
            /// 512 UTF-16 characters inline, hence blocks_Head.Length 1024; longer strings are
            /// truncated by the marshaler.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public String blocks_Data;


            public InterfaceConfig.sParData blocksPos_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public String blocksPos_Data;


            public InterfaceConfig.sParData end_Head;
            /// <summary>
            /// UnmanagedType.U1 makes the Boolean one byte, matching end_Head.Length = 1. Without
            /// it, default marshaling would use a four-byte BOOL.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)] public Boolean end_Data;


            public InterfaceConfig.sParData Return_Head;
            public Char Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetProgramSearchRetsBlocks;

                MethodID.NumOfParams = 5;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                blocks_Head.Dir = InterfaceConfig.eDataDir.d_in;
                blocks_Head.Length = 1024;

                blocksPos_Head.Dir = InterfaceConfig.eDataDir.d_in;
                blocksPos_Head.Length = 1024;

                end_Head.Dir = InterfaceConfig.eDataDir.d_in;
                end_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                Return_Data = (char)0;
            }
        }

        /// <summary>
        /// Sends the caller's ChSearchDatas and, on success, overwrites it with the returned copy,
        /// so the Mwordbits flags and the M, S and T values come from the other side. BlockSearch's
        /// ChSearchDatasOld overload reaches this same call through a field-by-field copy.
        /// </summary>
        public static byte GetProgramSearchMST(int ch, ref BlockSearch.ChSearchDatas SrchData)


        {
            s_70805 data = new s_70805();
            data.Init();

            data.ch_Data = ch;

            data.SrchData_Data = SrchData;


            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return (byte)0;
            }

            SrchData = data.SrchData_Data;

            return data.Return_Data;
        }

        private static UInt32 M_GetProgramSearchMST = 70805;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70805
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;


            public InterfaceConfig.sParData SrchData_Head;
            public BlockSearch.ChSearchDatas SrchData_Data;


            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetProgramSearchMST;

                MethodID.NumOfParams = 3;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                SrchData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                SrchData_Head.Length = 145;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                Return_Data = 0;
            }
        }


        /// <summary>
        /// Same round trip for one spindle chosen by SpPhyIndex: the caller's ChSearchSpData is
        /// sent, and it is replaced by the returned struct only when the transfer succeeds.
        /// </summary>
        public static byte GetProgramSearchSpindleData(int ch, int SpPhyIndex, ref BlockSearch.ChSearchSpData SpindleData)


        {
            s_70806 data = new s_70806();
            data.Init();

            data.ch_Data = ch;

            data.SpPhyIndex_Data = SpPhyIndex;

            data.SpindleData_Data = SpindleData;


            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return (byte)0;
            }

            SpindleData = data.SpindleData_Data;

            return data.Return_Data;
        }

        private static UInt32 M_GetProgramSearchSpindleData = 70806;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70806
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;


            public InterfaceConfig.sParData SpPhyIndex_Head;
            public Int32 SpPhyIndex_Data;


            public InterfaceConfig.sParData SpindleData_Head;
            public BlockSearch.ChSearchSpData SpindleData_Data;


            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetProgramSearchSpindleData;

                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                SpPhyIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                SpPhyIndex_Head.Length = 4;

                SpindleData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                SpindleData_Head.Length = 21;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                Return_Data = 0;
            }
        }


        /// <summary>
        /// Round trip of ChSearchRemainPath; its two XYZArray members and two floats are copied
        /// back into Remain only after a successful transfer.
        /// </summary>
        public static byte GetProgramSearchRemainPath(int ch, ref BlockSearch.ChSearchRemainPath Remain)


        {
            s_70807 data = new s_70807();
            data.Init();

            data.ch_Data = ch;

            data.Remain_Data = Remain;


            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return (byte)0;
            }

            Remain = data.Remain_Data;

            return data.Return_Data;
        }

        private static UInt32 M_GetProgramSearchRemainPath = 70807;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70807
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;


            public InterfaceConfig.sParData Remain_Head;
            public BlockSearch.ChSearchRemainPath Remain_Data;


            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetProgramSearchRemainPath;

                MethodID.NumOfParams = 3;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                Remain_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Remain_Head.Length = 128;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                Return_Data = 0;
            }
        }

        /// <summary>
        /// Fetches interpreter data for one item. Only ch, iItemIndex and iLastToolChange are sent;
        /// the four ref parameters are pure outputs whose incoming values are ignored. oIterNum is
        /// Int32 here, and BlockSearch.GetProgramIntdData narrows it to byte, keeping only the low
        /// 8 bits, so a returned 300 reaches its caller as 44.
        /// </summary>
        public static int GetProgramIntdData(int ch, int iItemIndex, Boolean iLastToolChange, ref String oFileName
                 , ref int oFilePtrIntd
                 , ref int oIntdLineLen
                 , ref int oIterNum)


        {
            s_70808 data = new s_70808();
            data.Init();

            data.ch_Data = ch;

            data.ItemIndex = iItemIndex;

            data.LastToolChange = iLastToolChange;


            // On failure the outputs are not assigned, so callers keep whatever they passed in.
            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return 0;
            }

            oFileName = data.FileName;

            oFilePtrIntd = data.FilePtrIntd;

            oIntdLineLen = data.IntdLineLen;

            oIterNum = data.IterNum;

            return data.Return_Data;
        }

        private static UInt32 M_GetProgramIntdData = 70808;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70808
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;


            public InterfaceConfig.sParData ItemIndex_Head;
            public Int32 ItemIndex;


            public InterfaceConfig.sParData FileName_Head;
            /// <summary>
            /// Output buffer of 260 UTF-16 characters, which is the 520 bytes that FileName_Head
            /// declares.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public String FileName;


            public InterfaceConfig.sParData FilePtrIntd_Head;
            public Int32 FilePtrIntd;


            public InterfaceConfig.sParData IntdLineLen_Head;
            public Int32 IntdLineLen;


            public InterfaceConfig.sParData IterNum_Head;
            public Int32 IterNum;


            /// <summary>
            /// LastToolChange_Head is private; Init sets its direction and length like the other
            /// headers.
            /// </summary>
            private InterfaceConfig.sParData LastToolChange_Head;
            /// <summary>
            /// One-byte Boolean for the LastToolChange input. It sits after the outputs in the
            /// layout, even though it is the third method argument.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)] public Boolean LastToolChange;


            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetProgramIntdData;

                // Seven parameters plus the return value, i.e. every header in this struct.
                MethodID.NumOfParams = 8;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                ItemIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ItemIndex_Head.Length = 4;

                // d_out heads mark the four values that only travel back; their fields stay at
                // their defaults before the transfer.
                FileName_Head.Dir = InterfaceConfig.eDataDir.d_out;
                FileName_Head.Length = 520;

                FilePtrIntd_Head.Dir = InterfaceConfig.eDataDir.d_out;
                FilePtrIntd_Head.Length = 4;

                IntdLineLen_Head.Dir = InterfaceConfig.eDataDir.d_out;
                IntdLineLen_Head.Length = 4;

                IterNum_Head.Dir = InterfaceConfig.eDataDir.d_out;
                IterNum_Head.Length = 4;

                LastToolChange_Head.Dir = InterfaceConfig.eDataDir.d_in;
                LastToolChange_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                // Return_Data is an Int32, so its header declares a length of 4.
                Return_Head.Length = 4;

                Return_Data = 0;
            }
        }
    }
}
