/*
 * Turns parameter reads and writes into fixed-layout message structs and sends them through
 * VELRETORInternal.Interface.TransferData. Each private struct is paired with one public static
 * wrapper. The wrappers share no state beyond the constant method IDs, and every call builds a
 * fresh struct, so calls do not depend on each other or on call order. The calls taking an int
 * Index, plus lSym, report a byte result that falls back to 0. The calls taking a UInt32 number
 * report an int result that falls back to -1. Outputs reach the caller through ref parameters,
 * copied out of the struct only after the transfer returns true.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using static AlnoTo.InterfaceConfig;
using static AlnoTo.Direct.Parameters.Params;


namespace AlnoTo.Direct.Parameters
{
    /// <summary>
    /// Every call follows the same pattern. A message struct is built, Init fills its method ID and
    /// the direction and length of each parameter, the inputs are filled in, and the whole struct
    /// goes through VELRETORInternal.Interface.TransferData by ref. Results are read back from the same struct after
    /// a successful transfer.
    /// </summary>
    class ParamsSerialize
    {
        //Methoids ID
        private static uint M_GetPrmd = 20101;
        /// <summary>
        /// Each ID is written into MethodID.MethodID by exactly one struct's Init, and the struct
        /// name carries the same number (s_20104 sends M_SetPrmi64), so a struct and its ID have to
        /// be changed together.
        /// </summary>
        private static uint M_SetPrmd = 20102;
        private static uint M_GetPrmi64 = 20103;
        private static uint M_SetPrmi64 = 20104;
        private static uint M_GetPrmb = 20105;
        private static uint M_SetPrmb = 20106;
        private static uint M_lSym = 20107;
        private static uint M_SetPlcFlag = 20108;
        private static uint M_GetHead = 20110;
        private static uint M_GetGroup = 20111;
        private static uint M_GetInt64 = 20112;
        private static uint M_GetDouble = 20113;
        private static uint M_GetString = 20114;
        private static uint M_SetInt64 = 20115;
        private static uint M_SetDouble = 20116;
        private static uint M_SetString = 20117;
        private static uint M_SaveAll = 20118;
        private static uint M_SetImport = 20119;


        //Function GetPrmd 
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20101
        {
            /// <summary>
            /// With LayoutKind.Sequential, fields are laid out in declaration order, so this block
            /// comes first and each sParData header sits directly before the value it describes;
            /// reordering fields changes the bytes handed to TransferData.
            /// </summary>
            public sBuffData MethodID;
            // 3 params, input Index, ValueIn, output ValueOut
            public sParData Index_Head;
            /// <summary>
            /// Four bytes wide, matching the Index_Head.Length of 4 that Init writes.
            /// </summary>
            public int Index_Data;
            public sParData Value_Head;
            public double Value_Data;
            public sParData Return_Head;
            public byte Return_Data;
            /// <summary>
            /// Marks Index and Value as inputs and the one-byte result as d_ret; Return_Data starts
            /// at 0, the same value GetPrmd returns when the transfer fails, so callers see one
            /// failure value either way.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetPrmd;
                MethodID.NumOfParams = 3;
                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;
                Value_Head.Dir = eDataDir.d_in;
                Value_Head.Length = 8;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        //Function SetPrmd
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20102
        {
            /// <summary>
            /// Same layout and header values as s_20101; only the method ID differs, and SetPrmd
            /// reads nothing back except the result byte.
            /// </summary>
            public sBuffData MethodID;
            public sParData Index_Head;
            public int Index_Data;
            public sParData Value_Head;
            public double Value_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetPrmd;
                MethodID.NumOfParams = 3;
                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;
                Value_Head.Dir = eDataDir.d_in;
                Value_Head.Length = 8;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        //Function GetPrmi64 
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20103
        {
            /// <summary>
            /// Mirrors s_20101 with a long value instead of a double; both are 8 bytes, so
            /// Value_Head.Length stays 8.
            /// </summary>
            public sBuffData MethodID;
            // 3 params, input Index, ValueIn, output ValueOut
            public sParData Index_Head;
            public int Index_Data;
            public sParData Value_Head;
            public long Value_Data;
            public sParData Return_Head;
            public byte Return_Data;
            /// <summary>
            /// Only MethodID.MethodID differs from the double variant; all lengths and directions
            /// are identical.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetPrmi64;
                MethodID.NumOfParams = 3;
                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;
                Value_Head.Dir = eDataDir.d_in;
                Value_Head.Length = 8;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        //Function SetPrmi64 
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20104
        {
            /// <summary>
            /// Same field order and header values as s_20103, sent under M_SetPrmi64.
            /// </summary>
            public sBuffData MethodID;
            public sParData Index_Head;
            public int Index_Data;
            public sParData Value_Head;
            public long Value_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetPrmi64;
                MethodID.NumOfParams = 3;
                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;
                Value_Head.Dir = eDataDir.d_in;
                Value_Head.Length = 8;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        //Function GetPrmb 
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20105
        {
            /// <summary>
            /// Like the other index-based messages, but with an extra ArrayIndex input placed after
            /// Value.
            /// </summary>
            public sBuffData MethodID;
            // 4 params, input Number, ValueIn, output ValueOut
            public sParData Index_Head;
            public int Index_Data;
            public sParData Value_Head;
            public byte Value_Data;
            /// <summary>
            /// Declared after Value, so this is the third header in memory; NumOfParams in Init is
            /// 4, one more than the double and long variants.
            /// </summary>
            public sParData ArrayIndex_Head;
            public int ArrayIndex_Data;
            public sParData Return_Head;
            public byte Return_Data;
            /// <summary>
            /// Index and ArrayIndex go out as 4-byte inputs; the result header takes 1 byte and
            /// Return_Data starts at 0, the byte failure value.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetPrmb;
                MethodID.NumOfParams = 4;
                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;
                Value_Head.Dir = eDataDir.d_in;
                Value_Head.Length = 8;
                //MBool
                ArrayIndex_Head.Dir = eDataDir.d_in;
                ArrayIndex_Head.Length = 4;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        //Function SetPrmb 
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20106
        {
            /// <summary>
            /// Mirror of s_20105 under M_SetPrmb; SetPrmb reads back only the result byte.
            /// </summary>
            public sBuffData MethodID;
            public sParData Index_Head;
            public int Index_Data;
            public sParData Value_Head;
            public byte Value_Data;
            public sParData ArrayIndex_Head;
            public int ArrayIndex_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetPrmb;
                MethodID.NumOfParams = 4;
                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;
                Value_Head.Dir = eDataDir.d_in;
                Value_Head.Length = 8;
                //MBool
                ArrayIndex_Head.Dir = eDataDir.d_in;
                ArrayIndex_Head.Length = 4;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }

        }

        //Function lSym 
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20107
        {
            /// <summary>
            /// number and idx are uint and nb is int, so all three arguments occupy 4 bytes each.
            /// </summary>
            public sBuffData MethodID;
            public sParData number_Head;
            public uint number_Data;
            public sParData idx_Head;
            public uint idx_Data;
            public sParData nb_Head;
            public int nb_Data;
            public sParData Return_Head;
            public byte Return_Data;
            /// <summary>
            /// All three arguments are described as 4-byte d_in headers; the 1-byte result starts
            /// at 0, which lSym also returns on a failed transfer.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_lSym;
                MethodID.NumOfParams = 4;
                number_Head.Dir = eDataDir.d_in;
                number_Head.Length = 4;
                idx_Head.Dir = eDataDir.d_in;
                idx_Head.Length = 4;
                nb_Head.Dir = eDataDir.d_in;
                nb_Head.Length = 4;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        //Function SetPlcFlag
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20108
        {
            /// <summary>
            /// Carries no arguments, only the result header.
            /// </summary>
            public sBuffData MethodID;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetPlcFlag;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        //Function GetHead
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20110
        {
            /// <summary>
            /// Number is the only input; the symbol record and its name come back in the same
            /// struct.
            /// </summary>
            public sBuffData MethodID;
            public sParData Number_Head;
            public uint Number;
            public sParData Data_Head;
            /// <summary>
            /// symbolNew is embedded by value, and Init derives Data_Head.Length from
            /// Marshal.SizeOf(typeof(symbolNew)), so the header follows any change to that struct's
            /// layout without a hand-edited constant.
            /// </summary>
            public symbolNew Data;  
            public sParData ParName_Head;
            /// <summary>
            /// ByValTStr with CharSet.Unicode reserves an inline buffer of 60 UTF-16 characters.
            /// That is 60 × 2 = 120 bytes, the ParName_Head.Length set in Init, and text that does
            /// not fit is cut off by the marshaller.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
            public string ParName;
            public sParData Return_Head;
            public int Return_Data;
            /// <summary>
            /// Data and ParName are d_out slots; Return_Data is an int here, 4 bytes, and starts at
            /// -1, the value GetHead also returns when the transfer fails.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetHead;
                MethodID.NumOfParams = 4;
                Number_Head.Dir = eDataDir.d_in;
                Number_Head.Length = 4;
                Data_Head.Dir = eDataDir.d_out;
                Data_Head.Length = Marshal.SizeOf(typeof(symbolNew));
                ParName_Head.Dir = eDataDir.d_out;
                ParName_Head.Length = 120;
                ParName = "";
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1; //ERROR_VALUE
            }
        }

        //Function GetGroup
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20111
        {
            /// <summary>
            /// Group lookup by Number; the count, help index, name and saved flag are all output
            /// slots filled in the same struct.
            /// </summary>
            public sBuffData MethodID;
            public sParData Number_Head;
            public uint Number;
            public sParData NumbOfParsInGroup_Head;
            public int NumbOfParsInGroup;
            public sParData Head_HelpTOCIdx;
            public int HelpTOCIdx;
            public sParData GrName_Head;
            /// <summary>
            /// Same 60-character inline buffer as ParName in s_20110, so 120 bytes on the wire.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
            public string GrName;
            public sParData Head_Saved;
            public int Saved;
            public sParData Return_Head;
            public int Return_Data;
            /// <summary>
            /// Marshal.SizeOf on the int field gives 4, the same length written literally for the
            /// other 4-byte headers; GrName is preset to an empty string before marshalling.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetGroup;
                MethodID.NumOfParams = 4;
                Number_Head.Dir = eDataDir.d_in;
                Number_Head.Length = 4;
                NumbOfParsInGroup_Head.Dir = eDataDir.d_out;
                NumbOfParsInGroup_Head.Length = Marshal.SizeOf(NumbOfParsInGroup);
                Head_HelpTOCIdx.Dir = eDataDir.d_out;
                Head_HelpTOCIdx.Length = 4;
                GrName_Head.Dir = eDataDir.d_out;
                GrName_Head.Length = 120;
                GrName = "";
                Head_Saved.Dir = eDataDir.d_out;
                Head_Saved.Length = 4;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1; //ERROR_VALUE;
            }
        }
        
        //Function GetInt64
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20112
        {
            /// <summary>
            /// Reads one 64-bit value selected by PrmNum, Index and Source, together with its
            /// TypeCode.
            /// </summary>
            public sBuffData MethodID;
            public sParData PrmNum_Head;
            public uint PrmNum;
            public sParData Index_Head;
            public uint Index;
            public sParData Type_Head;
            /// <summary>
            /// TypeCode is an int-backed enum, so it takes the 4 bytes that Type_Head.Length
            /// declares.
            /// </summary>
            public TypeCode Type;
            public sParData Source_Head;
            public ePrmSrc Source;
            public sParData Data_Head;
            public Int64 Data;
            public sParData Return_Head;
            public int Return_Data;
            /// <summary>
            /// PrmNum, Index, Type and Source are sent as inputs, with Source declared as 1 byte;
            /// Data is the 8-byte d_out slot; the int result starts at -1.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetInt64;
                MethodID.NumOfParams = 4; 
                PrmNum_Head.Dir = eDataDir.d_in;
                PrmNum_Head.Length = 4;
                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;
                Type_Head.Dir = eDataDir.d_in;
                Type_Head.Length = 4;
                Source_Head.Dir = eDataDir.d_in;
                Source_Head.Length = 1;
                Data_Head.Dir = eDataDir.d_out;
                Data_Head.Length = 8;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1; //ERROR_VALUE;
            }
        }

        //Function GetDouble
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20113
        {
            /// <summary>
            /// Same shape as s_20112 without the Type header; the value slot is a double, still 8
            /// bytes.
            /// </summary>
            public sBuffData MethodID;
            public sParData PrmNum_Head;
            public uint PrmNum;
            public sParData Index_Head;
            public uint Index;
            public sParData Source_Head;
            public ePrmSrc Source;
            public sParData Data_Head;
            public double Data;
            public sParData Return_Head;
            public int Return_Data;
            /// <summary>
            /// Source_Head.Length is 1, the same width used for the source field in s_20112 and
            /// s_20114.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetDouble;
                MethodID.NumOfParams = 4; 
                PrmNum_Head.Dir = eDataDir.d_in;
                PrmNum_Head.Length = 4;
                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;
                Source_Head.Dir = eDataDir.d_in;
                Source_Head.Length = 1;
                Data_Head.Dir = eDataDir.d_out;
                Data_Head.Length = 8;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1; //ERROR_VALUE;
            }
        }

        //Function GetString
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20114
        {
            /// <summary>
            /// Text counterpart of s_20113: the value slot is an inline character buffer instead of
            /// a number.
            /// </summary>
            public sBuffData MethodID;
            public sParData PrmNum_Head;
            public uint PrmNum;
            public sParData Index_Head;
            public uint Index;
            public sParData Source_Head;
            public ePrmSrc Source;
            public sParData Data_Head;
            /// <summary>
            /// 32 UTF-16 characters at 2 bytes each gives the 64 bytes written to Data_Head.Length
            /// in Init.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] //32 chars at max
            public string Data;
            public sParData Return_Head;
            public int Return_Data;
            /// <summary>
            /// Data is d_out with 64 bytes, while the three selectors are inputs; the int result
            /// starts at -1.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetString;
                MethodID.NumOfParams = 4; 
                PrmNum_Head.Dir = eDataDir.d_in;
                PrmNum_Head.Length = 4;
                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;
                Source_Head.Dir = eDataDir.d_in;
                Source_Head.Length = 1;
                Data_Head.Dir = eDataDir.d_out;
                Data_Head.Length = 64;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1; //ERROR_VALUE;
            }
        }

        //Function SetInt64 
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20115
        {
            /// <summary>
            /// Writer counterpart of s_20112: Caller takes the place of Source, and Data travels
            /// inward.
            /// </summary>
            public sBuffData MethodID;
            public sParData PrmNum_Head;
            public uint PrmNum;
            public sParData Index_Head;
            public uint Index;
            public sParData Type_Head;
            public TypeCode Type;
            public sParData Caller_Head;
            /// <summary>
            /// Declared as 1 byte by Caller_Head.Length in Init, like the source field in the
            /// getters.
            /// </summary>
            public ePrmCaller Caller;
            public sParData Data_Head;
            public Int64 Data;
            public sParData Return_Head;
            public int Return_Data;
            /// <summary>
            /// Unlike s_20112, Data is d_in here, so the 8-byte value goes out with the selectors
            /// and only the int result is read back.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_SetInt64;
                MethodID.NumOfParams = 4;
                PrmNum_Head.Dir = eDataDir.d_in;
                PrmNum_Head.Length = 4;
                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;
                Type_Head.Dir = eDataDir.d_in;
                Type_Head.Length = 4;
                Caller_Head.Dir = eDataDir.d_in;
                Caller_Head.Length = 1;
                Data_Head.Dir = eDataDir.d_in;
                Data_Head.Length = 8;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1; //ERROR_VALUE;
            }
        }

        //Function SetDouble
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20116
        {
            /// <summary>
            /// Double writer with the same selector and caller headers as s_20115, minus the Type
            /// header.
            /// </summary>
            public sBuffData MethodID;
            public sParData PrmNum_Head;
            public uint PrmNum;
            public sParData Index_Head;
            public uint Index;
            public sParData Caller_Head;
            public ePrmCaller Caller;
            public sParData Data_Head;
            public double Data;
            public sParData Return_Head;
            public int Return_Data;
            /// <summary>
            /// Data is an 8-byte input; the result header is 4 bytes and starts at -1.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_SetDouble;
                MethodID.NumOfParams = 4;
                PrmNum_Head.Dir = eDataDir.d_in;
                PrmNum_Head.Length = 4;
                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;
                Caller_Head.Dir = eDataDir.d_in;
                Caller_Head.Length = 1;
                Data_Head.Dir = eDataDir.d_in;
                Data_Head.Length = 8;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1; //ERROR_VALUE;
            }
        }

        //Function SetString 
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20117
        {
            /// <summary>
            /// Has no Source or Caller header; only the number, the index and the 32-character text
            /// go out.
            /// </summary>
            public sBuffData MethodID;
            public sParData PrmNum_Head;
            public uint PrmNum;
            public sParData Index_Head;
            public uint Index;
            public sParData Data_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] //32 chars at max
            public string Data;
            public sParData Return_Head;
            public int Return_Data;
            /// <summary>
            /// Data_Head.Length of 64 matches the 32-character Unicode buffer; the text is sent as
            /// d_in.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_SetString;
                MethodID.NumOfParams = 4;  
                PrmNum_Head.Dir = eDataDir.d_in;
                PrmNum_Head.Length = 4;
                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;
                Data_Head.Dir = eDataDir.d_in;
                Data_Head.Length = 64;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1; //ERROR_VALUE;
            }
        }

        //Function SaveAll
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20118
        {
            /// <summary>
            /// No argument fields at all, only the int result header.
            /// </summary>
            public sBuffData MethodID;
            public sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SaveAll;
                MethodID.NumOfParams = 0;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1; //ERROR_VALUE;
            }
        }

        //Function SetImport 
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_20119
        {
            /// <summary>
            /// The single input is a bool flag ahead of the int result.
            /// </summary>
            public sBuffData MethodID;
            public sParData Start_Head;
            /// <summary>
            /// Without a MarshalAs attribute, a bool field in a struct marshals as a 4-byte Win32
            /// BOOL, which is why Start_Head.Length is 4 rather than 1.
            /// </summary>
            public bool Start_Data;
            public sParData Return_Head;
            public int Return_Data;
            /// <summary>
            /// Start is the only input header; the int result starts at -1.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_SetImport;
                MethodID.NumOfParams = 1;
                Start_Head.Dir = eDataDir.d_in;
                Start_Head.Length = 4;
                Return_Data = -1; //ERROR_VALUE;
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1; //ERROR_VALUE;
            }
        }
        /// <summary>
        /// Sends Index and the caller's current Value, then on success overwrites Value with
        /// Value_Data and returns the result byte. Example: with v = 1.5, GetPrmd(5, ref v) sends 5
        /// and 1.5; if TransferData returns false, v stays 1.5 and the call yields 0.
        /// </summary>
        public static byte GetPrmd(int Index, ref double Value)
        {

            s_20101 InterfaceData = new s_20101();
            InterfaceData.Init();
            InterfaceData.Index_Data = Index;
            InterfaceData.Value_Data = Value;
            // Returning before the copy-back leaves the caller's Value untouched when the transfer
            // fails.
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return 0;
            Value = InterfaceData.Value_Data;
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// Write-only counterpart of GetPrmd: Value is sent but never read back, so the caller
        /// learns the outcome only from the returned byte, 0 on a failed transfer.
        /// </summary>
        public static byte SetPrmd(int Index, double Value)
        {

            s_20102 InterfaceData = new s_20102();
            InterfaceData.Init();
            InterfaceData.Index_Data = Index;
            InterfaceData.Value_Data = Value;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return 0;
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// Same flow as GetPrmd for a long: the input Value is sent, replaced from Value_Data on
        /// success, and kept unchanged with a 0 result on failure.
        /// </summary>
        public static byte GetPrmi64(int Index, ref Int64 Value)
        {

            s_20103 InterfaceData = new s_20103();
            InterfaceData.Init();
            InterfaceData.Index_Data = Index;
            InterfaceData.Value_Data = Value;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return 0;
            Value = InterfaceData.Value_Data;
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// Sends Index and the 64-bit Value; returns the result byte, or 0 when TransferData
        /// returns false.
        /// </summary>
        public static byte SetPrmi64(int Index, Int64 Value)
        {

            s_20104 InterfaceData = new s_20104();
            InterfaceData.Init();
            InterfaceData.Index_Data = Index;
            InterfaceData.Value_Data = Value;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return 0;
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// Index, Value and ArrayIndex are all written into the struct before the transfer; only
        /// Value is copied back, and only when the transfer succeeds.
        /// </summary>
        public static byte GetPrmb(int Index, ref byte Value, int ArrayIndex)
        {

            s_20105 InterfaceData = new s_20105();
            InterfaceData.Init();
            InterfaceData.Index_Data = Index;
            InterfaceData.Value_Data = Value;
            InterfaceData.ArrayIndex_Data = ArrayIndex;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return 0;
            Value = InterfaceData.Value_Data;
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// Sends the three inputs and returns the result byte; nothing else is read from the struct
        /// afterwards.
        /// </summary>
        public static byte SetPrmb(int Index, byte Value, int ArrayIndex)
        {

            s_20106 InterfaceData = new s_20106();
            InterfaceData.Init();
            InterfaceData.Index_Data = Index;
            InterfaceData.Value_Data = Value;
            InterfaceData.ArrayIndex_Data = ArrayIndex;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return 0;
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// number and idx are both sent and, after a successful transfer, replaced by whatever the
        /// struct holds; nb is only sent. On failure both refs keep their values and 0 is returned.
        /// </summary>
        public static byte lSym(ref uint number, ref uint idx, int nb)
        {

            s_20107 InterfaceData = new s_20107();
            InterfaceData.Init();
            InterfaceData.number_Data = number;
            InterfaceData.idx_Data = idx;
            InterfaceData.nb_Data = nb;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return 0;
            number = InterfaceData.number_Data;
            idx = InterfaceData.idx_Data;
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// Returns nothing, so the boolean from TransferData and the struct's Return_Data are both
        /// discarded and the caller cannot see whether the call went through.
        /// </summary>
        public static void SetPlcFlag()
        {

            s_20108 InterfaceData = new s_20108();
            InterfaceData.Init();
            VELRETORInternal.Interface.TransferData(ref InterfaceData);
        }
        /// <summary>
        /// On success, copies the received symbolNew into oData and returns the int result; on a
        /// failed transfer, returns -1 and leaves oData as the caller passed it.
        /// </summary>
        public static int GetHead(UInt32 iNumber, ref symbolNew oData, ref IntPtr oParName)
        {
            s_20110 InterfaceData = new s_20110();
            InterfaceData.Init();
            InterfaceData.Number = iNumber;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return -1; //Error_Value
            oData = InterfaceData.Data;
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// Sends iNumber; on success, copies the parameter count, help index and saved flag into
        /// the refs and returns the int result, otherwise returns -1 without touching them.
        /// </summary>
        public static int GetGroup(UInt32 iNumber, ref int oNumbOfParsInGroup, ref int oHelpTOCIdx, ref IntPtr oGrName, ref int oSaved)
        {
            s_20111 InterfaceData = new s_20111();
            InterfaceData.Init();
            InterfaceData.Number = iNumber;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return -1; //Error_Value
            oNumbOfParsInGroup = InterfaceData.NumbOfParsInGroup;
            oHelpTOCIdx = InterfaceData.HelpTOCIdx;
            oSaved = InterfaceData.Saved;
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// Sends the number, index and source; on success, fills both oData and oType from the
        /// struct, so the caller learns how to read the 64-bit value.
        /// </summary>
        public static int GetInt64(UInt32 iPrmNum, UInt32 iIndex, ePrmSrc iSource, ref Int64 oData, ref TypeCode oType)
        {
            s_20112 InterfaceData = new s_20112();
            InterfaceData.Init();
            InterfaceData.PrmNum = iPrmNum;
            InterfaceData.Index = iIndex;
            InterfaceData.Source = iSource;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return -1; //Error_Value
            oData = InterfaceData.Data;
            oType = InterfaceData.Type;
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// Same flow as GetInt64 without a type: oData is replaced from the struct only after
        /// TransferData returns true.
        /// </summary>
        public static int GetDouble(UInt32 iPrmNum, UInt32 iIndex, ePrmSrc iSource, ref double oData)
        {
            s_20113 InterfaceData = new s_20113();
            InterfaceData.Init();
            InterfaceData.PrmNum = iPrmNum;
            InterfaceData.Index = iIndex;
            InterfaceData.Source = iSource;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return -1; //Error_Value
            oData = InterfaceData.Data;
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// oData receives the string unmarshalled from the 32-character buffer; on failure it keeps
        /// its old value and -1 is returned.
        /// </summary>
        public static int GetString(UInt32 iPrmNum, UInt32 iIndex, ePrmSrc iSource, ref string oData)
        {
            s_20114 InterfaceData = new s_20114();
            InterfaceData.Init();
            InterfaceData.PrmNum = iPrmNum;
            InterfaceData.Index = iIndex;
            InterfaceData.Source = iSource;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return -1; //Error_Value
            oData = InterfaceData.Data;
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// Writes the type code and caller alongside the value, so the receiver gets both the raw
        /// 64-bit number and its TypeCode; the result is the struct's int, or -1 on failure.
        /// </summary>
        public static int SetInt64(UInt32 iPrmNum, UInt32 iIndex, ePrmCaller iCaller, Int64 iData, TypeCode iType)
        {
            s_20115 InterfaceData = new s_20115();
            InterfaceData.Init();
            InterfaceData.PrmNum = iPrmNum;
            InterfaceData.Index = iIndex;
            InterfaceData.Type = iType;
            InterfaceData.Caller = iCaller;
            InterfaceData.Data = iData;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return -1; //Error_Value
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// Sends the double with its selectors and caller; only the int result comes back.
        /// </summary>
        public static int SetDouble(UInt32 iPrmNum, UInt32 iIndex, ePrmCaller iCaller, double iData)
        {
            s_20116 InterfaceData = new s_20116();
            InterfaceData.Init();
            InterfaceData.PrmNum = iPrmNum;
            InterfaceData.Index = iIndex;
            InterfaceData.Caller = iCaller;
            InterfaceData.Data = iData;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return -1; //Error_Value
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// iData is marshalled into the fixed 32-character buffer, so longer text is cut by the
        /// marshaller before it is sent.
        /// </summary>
        public static int SetString(UInt32 iPrmNum, UInt32 iIndex, string iData)
        {
            s_20117 InterfaceData = new s_20117();
            InterfaceData.Init();
            InterfaceData.PrmNum = iPrmNum;
            InterfaceData.Index = iIndex;
            InterfaceData.Data = iData;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return -1; //Error_Value
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// Takes no arguments; returns the struct's int result, or -1 when the transfer fails, the
        /// same value Init preset.
        /// </summary>
        public static int SaveAll()
        {
            s_20118 InterfaceData = new s_20118();
            InterfaceData.Init();
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return -1; //Error_Value
            return InterfaceData.Return_Data;
        }
        /// <summary>
        /// Passes iStart as the only input and returns the int result, -1 when TransferData reports
        /// failure.
        /// </summary>
        public static int SetImport(bool iStart)
        {
            s_20119 InterfaceData = new s_20119();
            InterfaceData.Init();
            InterfaceData.Start_Data = iStart;
            if (!(VELRETORInternal.Interface.TransferData(ref InterfaceData))) return -1; //Error_Value
            return InterfaceData.Return_Data;
        }
    } //ParametersSerialize
}
