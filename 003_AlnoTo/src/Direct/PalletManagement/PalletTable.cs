/*
 * Gives the rest of the program one static entry point for reading and changing the pallet table.
 * The table records, for each pallet, a state, priority, name, program list, user bits and user
 * doubles, addressed by cartridge, place and pallet id. Every PalletTable method reads
 * Config.HMIClientMode on each call: when it is set, the call goes to PalletTableSerialize,
 * otherwise to the matching native export in PalletTableDLL with the same arguments, so a mode
 * change takes effect on the next call. InitSerialize builds request structs tagged with a method
 * ID and parameter count, sends them through VELRETORInternal.Interface.TransferData, and returns
 * 0 when a transfer fails.
 */
using System;
using System.Runtime.InteropServices;
using static AlnoTo.InterfaceConfig;

using ePalletSt = AlnoTo.Direct.PalletManagement.PalletTable.ePalletSt;

namespace AlnoTo.Direct.PalletManagement
{
    ///////////////////////////////////////////////////////////////////
    // Pallet Table ///////////////////////////////////////////////////
    public class PalletTable
    {
        /// <summary>
        /// Stored as a single byte so it fits the one-byte State field of sPalletTransfer. Values
        /// count up from 0 in declaration order, so Empty is 1, ReadyToMachining is 4 and
        /// MachEnd_ReworkReq is 8. setPallet_AddNew and setPallet_State take the state as int, so
        /// callers cast these values.
        /// </summary>
        public enum ePalletSt : byte
        {
            NotDefined = 0,          // Not defined by machine
            Empty,                   // Pallet slot is empty
            HolderOnly,              // Pallet holder without any job
            WaitingToReady,          // Pallet waiting machine to load
            ReadyToMachining,        // Pallet loaded and wait for machining
            Machining,               // Pallet is in machining
            MachEnd_Good,            // After Machinging without any errors, ready to unload
            MachEnd_Waste,           // After machining, parts are wasted
            MachEnd_ReworkReq        // After machining, parts needs rework
        }

        /// <summary>
        /// The field order and the SizeConst values fix the byte layout that getPallet_AllData
        /// exchanges with native code, so reordering or resizing any field changes what the native
        /// side reads and writes. With the Unicode charset, Name is carried as UTF-16.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct sPalletTransfer
        {
            /// <summary>
            /// Because the field is a signed int, that all-ones pattern reads as -1 here.
            /// </summary>
            public int Id;                                      // If we have same as 0xffffffff, tha means that ID is not defined
            public ePalletSt State;                             // Pallet state
            public ushort Priority;                             // Priority of processing
            /// <summary>
            /// Kept as short like CurrentProgIdx, matching the short iIndex that
            /// getPallet_ProgramName and setPallet_CurrentProgIndex take.
            /// </summary>
            public short ProgramListLen;                        // Program List
            public short CurrentProgIdx;                        // Index of current program
            public int UserBit;                                 // user defined bits

            /// <summary>
            /// Copied inline as exactly 3 doubles rather than as a pointer to an array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public double[] UserDouble;                         // user defined values

            /// <summary>
            /// A fixed inline buffer of 65 UTF-16 characters; the terminating null takes one slot,
            /// so at most 64 characters of a name come through.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            public string Name;                                 // Name of a pallet

            /// <summary>
            /// A fixed inline block of 10 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] ValueValid;                           // Is user value valid ?

            /// <summary>
            /// Read as a signed int, the undefined pattern shows up as -1, as it does for PlaceId
            /// below.
            /// </summary>
            public int CartridgeId;                             // Cartridge where is pallet - 0xFFFFFFFF is undefined
            public int PlaceId;                                 // Place (slot) where is pallet - 0xFFFFFFFF is undefined
        }

        /// <summary>
        /// Number of entries in the pallet table, taken from whichever backend the mode flag
        /// selects.
        /// </summary>
        public static int getPalletTableLength()
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.getPalletTableLength();
            else
                return PalletTableDLL.getPalletTableLength();
        }

        /// <summary>
        /// Number of user data values in use, from the serialized or the native source.
        /// </summary>
        public static int getPalletUsedUserData()
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.getNumbUsedUserData();
            else
                return PalletTableDLL.getPalletUsedUserData();
        }

        /// <summary>
        /// Takes a single value n rather than the cartridge, place and pallet triple that the
        /// setters use.
        /// </summary>
        public static int getPallet_Id(int n)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.getPallet_Id(n);
            else
                return PalletTableDLL.getPallet_Id(n);
        }

        public static int getPallet_UserBit(int n)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.getPallet_UserBit(n);
            else
                return PalletTableDLL.getPallet_UserBit(n);
        }

        /// <summary>
        /// The value is written through oData, and the int return comes straight from the backend.
        /// iIndex picks one of the user doubles, and the transfer struct holds 3 of them.
        /// </summary>
        public static int getPallet_UserDouble(int n, int iIndex, ref double oData)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.getPallet_UserDouble(n, iIndex, ref oData);
            else
                return PalletTableDLL.getPallet_UserDouble(n, iIndex, ref oData);
        }

        /// <summary>
        /// Fills a whole sPalletTransfer for the pallet at cartridge iCartID, place iPotID. In
        /// native mode, the struct is marshalled into and back out of the call.
        /// </summary>
        public static int getPallet_AllData(int iCartID, int iPotID, ref sPalletTransfer oData)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.getPallet_AllData(iCartID, iPotID, ref oData);
            else
                return PalletTableDLL.getPallet_AllData(iCartID, iPotID, ref oData);
        }

        /// <summary>
        /// Reads the program name stored at position iIndex of a pallet's program list. In client
        /// mode the serializer handles it directly; otherwise the native side writes into an
        /// unmanaged buffer owned here.
        /// </summary>
        public static int getPallet_ProgramName(int iCartID, int iPlaceID, int iPalletID, short iIndex, ref string oProgram)
        {

            // Serialization
            if (Config.HMIClientMode)
                return PalletTableSerialize.getPallet_ProgramName(iCartID, iPlaceID, iPalletID, iIndex, ref oProgram);

            // 512 bytes hold 256 UTF-16 characters, including the terminating null.
            IntPtr p = Marshal.AllocHGlobal(512);
            // Zeroing the first four bytes makes the buffer read as an empty string if the native
            // call writes nothing into it.
            Marshal.WriteInt32(p, 0, 0);                       // Write NULL
            int result = PalletTableDLL.getPallet_ProgramName(iCartID, iPlaceID, iPalletID, iIndex, p);
            // Copies UTF-16 characters up to the first null into a managed string, so the buffer
            // can be freed on the next line.
            oProgram = Marshal.PtrToStringUni(p);
            Marshal.FreeHGlobal(p);
            return result;
        }

        /// <summary>
        /// Like every setter below, it passes UseMutex through unchanged to the chosen backend.
        /// </summary>
        public static int setPallet_AddNewProgram(int iCartID, int iPlaceID, int iPalletID, string iProgram, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.setPallet_AddNewProgram(iCartID, iPlaceID, iPalletID, iProgram, UseMutex);
            else
                return PalletTableDLL.setPallet_AddNewProgram(iCartID, iPlaceID, iPalletID, iProgram, UseMutex);
        }

        /// <summary>
        /// iDir is a signed byte that is passed through unchanged to either backend.
        /// </summary>
        public static int setPallet_MovProgram(int iCartID, int iPlaceID, int iPalletID, short iIndex, string iProgram, sbyte iDir, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.setPallet_MovProgram(iCartID, iPlaceID, iPalletID, iIndex, iProgram, iDir, UseMutex);
            else
                return PalletTableDLL.setPallet_MovProgram(iCartID, iPlaceID, iPalletID, iIndex, iProgram, iDir, UseMutex);
        }

        public static int setPallet_DelProgram(int iCartID, int iPlaceID, int iPalletID, short iIndex, string iProgram, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.setPallet_DelProgram(iCartID, iPlaceID, iPalletID, iIndex, iProgram, UseMutex);
            else
                return PalletTableDLL.setPallet_DelProgram(iCartID, iPlaceID, iPalletID, iIndex, iProgram, UseMutex);
        }

        /// <summary>
        /// iState is an int, so callers pass a cast ePalletSt value; for example, ReadyToMachining
        /// goes in as 4.
        /// </summary>
        public static int setPallet_AddNew(int iCartID, int iPlaceID, int iPalletID, int iState, int iPriority, string iName, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.setPallet_AddNew(iCartID, iPlaceID, iPalletID, iState, iPriority, iName, UseMutex);
            else
                return PalletTableDLL.setPallet_AddNew(iCartID, iPlaceID, iPalletID, iState, iPriority, iName, UseMutex);
        }

        public static int setPallet_Id(int iCartID, int iPlaceID, int iPalletID, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.setPallet_Id(iCartID, iPlaceID, iPalletID, UseMutex);
            else
                return PalletTableDLL.setPallet_Id(iCartID, iPlaceID, iPalletID, UseMutex);
        }

        public static int setPallet_Name(int iCartID, int iPlaceID, int iPalletID, string data, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.setPallet_Name(iCartID, iPlaceID, iPalletID, data, UseMutex);
            else
                return PalletTableDLL.setPallet_Name(iCartID, iPlaceID, iPalletID, data, UseMutex);
        }

        public static int setPallet_State(int iCartID, int iPlaceID, int iPalletID, int data, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.setPallet_State(iCartID, iPlaceID, iPalletID, data, UseMutex);
            else
                return PalletTableDLL.setPallet_State(iCartID, iPlaceID, iPalletID, data, UseMutex);
        }

        public static int setPallet_Priority(int iCartID, int iPlaceID, int iPalletID, int data, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.setPallet_Priority(iCartID, iPlaceID, iPalletID, data, UseMutex);
            else
                return PalletTableDLL.setPallet_Priority(iCartID, iPlaceID, iPalletID, data, UseMutex);
        }

        /// <summary>
        /// The index is a short, like CurrentProgIdx in sPalletTransfer.
        /// </summary>
        public static int setPallet_CurrentProgIndex(int iCartID, int iPlaceID, int iPalletID, short data, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.setPallet_CurrentProgIndex(iCartID, iPlaceID, iPalletID, data, UseMutex);
            else
                return PalletTableDLL.setPallet_CurrentProgIndex(iCartID, iPlaceID, iPalletID, data, UseMutex);
        }

        public static int setPallet_UserBit(int iCartID, int iPlaceID, int iPalletID, int iData, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.setPallet_UserBit(iCartID, iPlaceID, iPalletID, iData, UseMutex);
            else
                return PalletTableDLL.setPallet_UserBit(iCartID, iPlaceID, iPalletID, iData, UseMutex);
        }

        /// <summary>
        /// iIndex selects which user double to overwrite, the counterpart of getPallet_UserDouble.
        /// </summary>
        public static int setPallet_UserDouble(int iCartID, int iPlaceID, int iPalletID, int iIndex, double iData, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.setPallet_UserDouble(iCartID, iPlaceID, iPalletID, iIndex, iData, UseMutex);
            else
                return PalletTableDLL.setPallet_UserDouble(iCartID, iPlaceID, iPalletID, iIndex, iData, UseMutex);
        }

        /// <summary>
        /// Clears the stored data of the pallet named by the cartridge, place and pallet triple, in
        /// either backend.
        /// </summary>
        public static int setPallet_ClearAllData(int iCartID, int iPlaceID, int iPalletID, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return PalletTableSerialize.setPallet_ClearAllData(iCartID, iPlaceID, iPalletID, UseMutex);
            else
                return PalletTableDLL.setPallet_ClearAllData(iCartID, iPlaceID, iPalletID, UseMutex);
        }
    } // endclass PalletTable

    ///////////////////////////////////////////////////////////////////
    // Top level functions                                        /////
    internal class InitSerialize
    {
        // Call by ID
        static uint M_setPalletTblSave = 110001;
        /// <summary>
        /// Each ID matches the number in the name of the request struct that carries it, here
        /// s_110002.
        /// </summary>
        static uint M_clrPalletTblSave = 110002;

        /// <summary>
        /// Used by s_110004 and GetLoadErrors.
        /// </summary>
        static uint M_GetPalletLoadErrors = 110004;

        static uint M_setPallet_ClearTable = 110006;
        /// <summary>
        /// Used by s_110007, whose reply is a single byte.
        /// </summary>
        static uint M_getPalletManagement_PAL = 110007;

        /// <summary>
        /// Init stamps the method ID and parameter header, and TransferData fills Tmp with the
        /// reply in place. A failed transfer and a reply of 0 both return 0.
        /// </summary>
        public static int setPalletTblSave()
        {
            s_110001 Tmp = new s_110001();
            Tmp.Init();
            bool result = VELRETORInternal.Interface.TransferData(ref Tmp);
            if (!result)
                return 0;   // means failed
            return Tmp.Return_Data;
        }

        public static int clrPalletTblSave()
        {
            s_110002 Tmp = new s_110002();
            Tmp.Init();
            bool result = VELRETORInternal.Interface.TransferData(ref Tmp);
            if (!result)
                return 0;   // means failed
            return Tmp.Return_Data;
        }

        /// <summary>
        /// The request is a method header followed by one return parameter: its header and then the
        /// int slot that the reply fills.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110001
        {
            public sBuffData MethodID;
            public sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setPalletTblSave;
                // The single counted parameter is the return value described by Return_Head.
                MethodID.NumOfParams = 1;
                Return_Head.Dir = eDataDir.d_ret;
                // 4 bytes, the size of Return_Data.
                Return_Head.Length = sizeof(int);
                Return_Data = 0;        // Default value
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110002
        {
            public sBuffData MethodID;
            public sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_clrPalletTblSave;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = sizeof(int);
                Return_Data = 0;        // Default value
            }
        }

        /// <summary>
        /// Unlike the other requests, this one carries input lengths and output arrays between the
        /// method header and Return_Data, with no return-parameter header.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110004
        {
            public sBuffData MethodID;

            public uint iPalletsErrLen;

            /// <summary>
            /// Fixed at 1001 entries, like oPalletWriteErr.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1001)]
            public ulong[] oPalletReadErr;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1001)]
            public ulong[] oPalletWriteErr;

            public uint iCartErrLen;

            /// <summary>
            /// Fixed at 1003 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1003)]
            public byte[] oCartLoadErr;

            public uint Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetPalletLoadErrors;
                // The five counted parameters are the two lengths and the three arrays between the
                // header and Return_Data.
                MethodID.NumOfParams = 5;
                Return_Data = 0;        // Default value
            }
        }

        /// <summary>
        /// The two lengths go in, and the three arrays come back. After a failed transfer the ref
        /// arrays are left untouched and 0 is returned. On success the caller's references are
        /// replaced by the arrays in Tmp; their contents are not copied into the caller's existing
        /// arrays.
        /// </summary>
        public static uint GetLoadErrors( uint iPalletsErrLen, ref ulong[] oPalletReadErr, ref ulong[] oPalletWriteErr,
            uint iCartErrLen, ref byte[] oCartLoadErr)
        {
            s_110004 Tmp = new s_110004();
            Tmp.Init();
            Tmp.iPalletsErrLen = iPalletsErrLen;
            Tmp.iCartErrLen = iCartErrLen;
            bool result = VELRETORInternal.Interface.TransferData(ref Tmp);
            if (!result)
                return 0;   // means failed
            oPalletReadErr      = Tmp.oPalletReadErr;
            oPalletWriteErr     = Tmp.oPalletWriteErr;
            oCartLoadErr        = Tmp.oCartLoadErr;
            return Tmp.Return_Data;
        }      

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110006
        {
            public sBuffData MethodID;
            public sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setPallet_ClearTable;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = sizeof(int);
                Return_Data = 0;        // Default value
            }
        }

        public static int setPallet_ClearTable()
        {
            // 10000 ms is 10 s, and Waitime2 is 30 * 1000 = 30000 ms, or 30 s. Both go to the
            // TransferData overload below.
            const int Waitime1 = 10000;         //ms
            const int Waitime2 = 30 * 1000;     //ms

            s_110006 Tmp = new s_110006();
            Tmp.Init();
            // This overload takes Tmp both as the request and, by ref, as the reply, together with
            // a flag and the two wait times.
            bool result = VELRETORInternal.Interface.TransferData( Tmp, ref Tmp, true, Waitime1, Waitime2 );
            if (!result)
                return 0;   // means failed
            return Tmp.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110007
        {
            public sBuffData MethodID;
            public sParData Return_Head;
            /// <summary>
            /// A single byte, so Return_Head.Length below is 1.
            /// </summary>
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getPalletManagement_PAL;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = sizeof(byte);
                Return_Data = 0;        // Default value
            }
        }

        /// <summary>
        /// A failed transfer and a reply of 0 both return 0.
        /// </summary>
        public static byte getPallet_PAL()
        {
            s_110007 Tmp = new s_110007();
            Tmp.Init();
            bool result = VELRETORInternal.Interface.TransferData(ref Tmp);
            if (!result)
                return 0;   // means failed
            return Tmp.Return_Data;
        }
    } // endclass InitSerialize

}
