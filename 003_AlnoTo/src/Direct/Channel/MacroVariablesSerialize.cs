/*
 * Reads and writes macro variables (local ones addressed by Index, Level and ChIndex, global ones
 * by Index and ChIndex), their single value and null flag, the text comment of a global variable,
 * and system values looked up by number or by name. Each public static method builds a new request
 * struct, runs its Init, InitGet or InitSet to set the method ID, the parameter count and every
 * parameter header's direction and byte length, then copies the inputs in and passes the struct by
 * ref to VELRETORInternal.Interface.TransferData. Afterwards it copies the out fields back through
 * ref parameters and returns the struct's return field. No state is kept between calls. When
 * TransferData reports false, the int methods return -1 and the byte methods return 0.
 */
using System;

using System.Runtime.InteropServices;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo.Direct.Channel
{
    class MacroVariablesSerialize
    {
        /// <summary>
        /// Method identifiers written into each request's MethodID header. The number in a struct's
        /// name matches the ID or IDs it carries: s_71010_71011 sends 71010 after InitGet and 71011
        /// after InitSet.
        /// </summary>
        const UInt32 M_GetLocalVar = 71010;
        const UInt32 M_SetLocalVar = 71011;
        const UInt32 M_GetSysByVal = 71012;
        const UInt32 M_GetSysByName = 71013;
        const UInt32 M_GetGlobalVar = 71014;
        const UInt32 M_SetGlobalVar = 71015;

        /// <summary>
        /// These come in get/set pairs with consecutive IDs, the even one reading and the odd one
        /// writing: the comment pair, then value and null for global variables, then value and null
        /// for local variables.
        /// </summary>
        const UInt32 M_GetGlobalComment = 71016;
        const UInt32 M_SetGlobalComment = 71017;
        const UInt32 M_GetGlobalValue = 71020;
        const UInt32 M_SetGlobalValue = 71021;
        const UInt32 M_GetGlobalNull = 71022;
        const UInt32 M_SetGlobalNull = 71023;
        const UInt32 M_GetLocalValue = 71024;
        const UInt32 M_SetLocalValue = 71025;
        const UInt32 M_GetLocalNull = 71026;
        const UInt32 M_SetLocalNull = 71027;
        /// <summary>
        /// Request for reading or writing one local variable. Every parameter is a header followed
        /// by its data, and Sequential layout keeps declaration order in memory, so reordering,
        /// inserting or retyping a field changes what the receiving side reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71010_71011
        {
            /// <summary>
            /// MethodID carries the method ID and NumOfParams. In every struct here that count
            /// equals the number of sParData headers, the return header included: six in this one.
            /// </summary>
            public sBuffData MethodID;				//20 Byte

            public sParData Index_Head;				//12 Byte
            public int Index;						//4 Byte

            public sParData Level_Head;				//12 Byte
            public int Level;						//4 Byte

            public sParData ChIndex_Head;			//12 Byte
            public int ChIndex;						//4 Byte

            public sParData Value_Head;				//12 Byte
            public double Value;					//8 Byte

            public sParData Null_Head;				//12 Byte
            public byte Null;						//1 Byte

            public sParData Return_Head;			//12 Byte
            /// <summary>
            /// Result slot. Init presets it to -2, and the wrapper methods return whatever this
            /// field holds after the transfer.
            /// </summary>
            public int Return_Data;					//4 Byte

            //--- Konstruktoren -------------------------
            public void InitGet()
            {
                // Init must run first. It sets Value and Null to in, and the two lines below
                // switch them to out; calling Init afterwards would undo that and the value would
                // be sent instead of received.
                Init();

                // Init does not touch MethodID.MethodID, so the read ID is written here.
                MethodID.MethodID = M_GetLocalVar;

                Null_Head.Dir = eDataDir.d_out;
                Value_Head.Dir = eDataDir.d_out;
            }

            public void InitSet()
            {
                // InitSet keeps Init's directions unchanged: the five data parameters all go in
                // and only the return comes back.
                Init();

                MethodID.MethodID = M_SetLocalVar;
            }

            //------------------------------------
            private void Init()
            {
                // Each data header gets Dir and a Length equal to its field's size: 4 for an int,
                // 8 for a double, 1 for a byte.
                MethodID.NumOfParams = 6;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                Level_Head.Dir = eDataDir.d_in;
                Level_Head.Length = 4;

                ChIndex_Head.Dir = eDataDir.d_in;
                ChIndex_Head.Length = 4;

                Value_Head.Dir = eDataDir.d_in;
                Value_Head.Length = 8;

                Null_Head.Dir = eDataDir.d_in;
                Null_Head.Length = 1;

                // The return header uses d_ret rather than d_out. Its preset of -2 is separate
                // from the -1 the wrapper methods return when TransferData reports false.
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -2;
            }
        }

        /// <summary>
        /// Request for reading a system value selected by a number, with room for up to 16 values
        /// and 16 null bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71012
        {
            public sBuffData MethodID;				//20 Byte

            public sParData MacroVal_Head;			//12 Byte
            public Int32 MacroVal;					//4 Byte

            public sParData ChIdx_Head;				//12 Byte
            public Int32 ChIdx;						//4 Byte

            public sParData Value_Head;				//12 Byte
            /// <summary>
            /// ByValArray with SizeConst 16 marshals the array inline as 16 doubles, 16 × 8 = 128
            /// bytes, matching Value_Head.Length. GetSysByVal allocates exactly 16 elements before
            /// the transfer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public double[] Value;					//128 Byte
            public sParData Null_Head;				//12 Byte
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Null;						//16 Byte

            /// <summary>
            /// Count of values requested. It is an input and is not compared with the 16 slots
            /// anywhere in this class.
            /// </summary>
            public sParData NumbOfVal_Head;			//12 Byte
            public Int32 NumbOfVal;					//4 Byte

            public sParData Return_Head;			//12 Byte
            public Int32 Return_Data;					//4 Byte

            //--- Konstruktoren -------------------------
            public void Init()
            {
                // This struct has no get/set variant, so Init sets the ID and the count together.
                MethodID.MethodID = M_GetSysByVal;
                MethodID.NumOfParams = 6;

                MacroVal_Head.Dir = eDataDir.d_in;
                MacroVal_Head.Length = 4;

                ChIdx_Head.Dir = eDataDir.d_in;
                ChIdx_Head.Length = 4;

                // Value and Null are out while NumbOfVal, which follows them, is in, so directions
                // do not follow field order. Lengths 128 and 16 are 16 doubles and 16 bytes.
                Value_Head.Dir = eDataDir.d_out;
                Value_Head.Length = 128;

                Null_Head.Dir = eDataDir.d_out;
                Null_Head.Length = 16;

                NumbOfVal_Head.Dir = eDataDir.d_in;
                NumbOfVal_Head.Length = 4;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -2;
            }
        }

        /// <summary>
        /// Same as s_71012, except the system value is named by a string instead of a number.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71013
        {
            public sBuffData MethodID;				//20 Byte

            public sParData Name_Head;				//12 Byte
            /// <summary>
            /// With CharSet.Unicode, ByValTStr's SizeConst counts UTF-16 characters, so 64
            /// characters take 64 × 2 = 128 bytes. That is why Name_Head.Length is 128 and not 64.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string Name;						//128 Byte

            public sParData ChIdx_Head;				//12 Byte
            public Int32 ChIdx;						//4 Byte

            public sParData Value_Head;				//12 Byte
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public double[] Value;					//128 Byte
            public sParData Null_Head;				//12 Byte
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Null;						//16 Byte

            public sParData NumbOfVal_Head;			//12 Byte
            public Int32 NumbOfVal;					//4 Byte

            public sParData Return_Head;			//12 Byte
            public Int32 Return_Data;					//4 Byte

            //--- Konstruktoren -------------------------
            public void Init()
            {
                MethodID.MethodID = M_GetSysByName;
                MethodID.NumOfParams = 6;

                Name_Head.Dir = eDataDir.d_in;
                // This must stay twice the ByValTStr SizeConst above. Changing one without the
                // other would make the header's length disagree with the marshaled field.
                Name_Head.Length = 128;

                ChIdx_Head.Dir = eDataDir.d_in;
                ChIdx_Head.Length = 4;

                Value_Head.Dir = eDataDir.d_out;
                Value_Head.Length = 128;

                Null_Head.Dir = eDataDir.d_out;
                Null_Head.Length = 16;

                NumbOfVal_Head.Dir = eDataDir.d_in;
                NumbOfVal_Head.Length = 4;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -2;
            }
        }
        /// <summary>
        /// Global-variable counterpart of s_71010_71011. It has no Level parameter, so it has five
        /// headers instead of six.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71014_71015
        {
            public sBuffData MethodID;				//20 Byte

            public sParData Index_Head;				//12 Byte
            public int Index;						//4 Byte

            public sParData ChIndex_Head;			//12 Byte
            public int ChIndex;						//4 Byte

            public sParData Value_Head;				//12 Byte
            public double Value;					//8 Byte

            public sParData Null_Head;				//12 Byte
            public byte Null;						//1 Byte

            public sParData Return_Head;			//12 Byte
            public int Return_Data;					//4 Byte

            //--- Konstruktoren -------------------------
            public void InitGet()
            {
                Init();

                // As in the local struct, Init runs before the directions are switched to out,
                // because Init resets them to in.
                MethodID.MethodID = M_GetGlobalVar;

                Null_Head.Dir = eDataDir.d_out;
                Value_Head.Dir = eDataDir.d_out;
            }

            public void InitSet()
            {
                Init();

                MethodID.MethodID = M_SetGlobalVar;
            }

            //------------------------------------
            private void Init()
            {
                // Five headers: Index, ChIndex, Value, Null and the return.
                MethodID.NumOfParams = 5;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                ChIndex_Head.Dir = eDataDir.d_in;
                ChIndex_Head.Length = 4;

                Value_Head.Dir = eDataDir.d_in;
                Value_Head.Length = 8;

                Null_Head.Dir = eDataDir.d_in;
                Null_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -2;
            }
        }

        /// <summary>
        /// Reads the text comment of a global variable. Unlike the variable structs, its result is
        /// one byte with a preset of 0, not an int with a preset of -2.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71016
        {
            public sBuffData MethodID;				//20 Byte

            public sParData Index_Head;				//12 Byte
            public Int32 Index_Data;				//4 Byte
            public sParData ChIndex_Head;			//12 Byte
            public Int32 ChIndex_Data;				//4 Byte

            public sParData Value_Head;				//12 Byte
            /// <summary>
            /// 512 UTF-16 characters at 2 bytes each give 1024 bytes, matching Value_Head.Length in
            /// Init.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string Value_Data;					//1024 Byte

            public sParData Return_Head;			//12 Byte
            public byte Return_Data;				//1 Byte

            public void Init()
            {
                MethodID.MethodID = M_GetGlobalComment;
                MethodID.NumOfParams = 4;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                ChIndex_Head.Dir = eDataDir.d_in;
                ChIndex_Head.Length = 4;

                // Only the comment text is out. Index and ChIndex go in, and the result comes back
                // through the 1-byte return.
                Value_Head.Dir = eDataDir.d_out;
                Value_Head.Length = 1024;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };

        /// <summary>
        /// Writes a global variable's comment. Same layout as s_71016, but Value_Head is in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71017
        {
            public sBuffData MethodID;				//20 Byte

            public sParData Index_Head;				//12 Byte
            public Int32 Index_Data;				//4 Byte
            public sParData ChIndex_Head;			//12 Byte
            public Int32 ChIndex_Data;				//4 Byte

            public sParData Value_Head;				//12 Byte
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string Value_Data;					//1024 Byte

            public sParData Return_Head;			//12 Byte
            public byte Return_Data;				//1 Byte

            public void Init()
            {
                MethodID.MethodID = M_SetGlobalComment;
                MethodID.NumOfParams = 4;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                ChIndex_Head.Dir = eDataDir.d_in;
                ChIndex_Head.Length = 4;

                // The whole 1024-byte text field is sent, whatever the length of the string stored
                // in Value_Data.
                Value_Head.Dir = eDataDir.d_in;
                Value_Head.Length = 1024;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };

        /// <summary>
        /// Reads one global variable's double value. It has four headers: Index, ChIndex, Value and
        /// the return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71020
        {
            public sBuffData MethodID;				//20 Byte

            public sParData Index_Head;				//12 Byte
            public Int32 Index_Data;				//4 Byte
            public sParData ChIndex_Head;			//12 Byte
            public Int32 ChIndex_Data;				//4 Byte


            public sParData Value_Head;				//12 Byte
            public double Value_Data;		//8 Byte

            public sParData Return_Head;			//12 Byte
            public byte Return_Data;				//1 Byte

            public void Init()
            {
                MethodID.MethodID = M_GetGlobalValue;
                MethodID.NumOfParams = 4;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                ChIndex_Head.Dir = eDataDir.d_in;
                ChIndex_Head.Length = 4;

                Value_Head.Dir = eDataDir.d_out;
                Value_Head.Length = 8;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };


        /// <summary>
        /// Writes one global variable's double value. Same layout as s_71020, but Value is in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71021
        {
            public sBuffData MethodID;				//20 Byte

            public sParData Index_Head;				//12 Byte
            public Int32 Index_Data;				//4 Byte
            public sParData ChIndex_Head;			//12 Byte
            public Int32 ChIndex_Data;				//4 Byte

            public sParData Value_Head;				//12 Byte
            public double Value_Data;		//8 Byte

            public sParData Return_Head;			//12 Byte
            public byte Return_Data;				//1 Byte

            public void Init()
            {
                MethodID.MethodID = M_SetGlobalValue;
                MethodID.NumOfParams = 4;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                ChIndex_Head.Dir = eDataDir.d_in;
                ChIndex_Head.Length = 4;

                Value_Head.Dir = eDataDir.d_in;
                Value_Head.Length = 8;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };

        /// <summary>
        /// Reads a global variable's 1-byte null flag. It has the same shape as s_71020, with a
        /// byte in place of the double.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71022
        {
            public sBuffData MethodID;				//20 Byte

            public sParData Index_Head;				//12 Byte
            public Int32 Index_Data;				//4 Byte
            public sParData ChIndex_Head;			//12 Byte
            public Int32 ChIndex_Data;				//4 Byte

            public sParData Null_Head;				//12 Byte
            public byte Null_Data;				//1 Byte
            public sParData Return_Head;			//12 Byte
            public byte Return_Data;				//1 Byte

            public void Init()
            {
                MethodID.MethodID = M_GetGlobalNull;
                MethodID.NumOfParams = 4;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                ChIndex_Head.Dir = eDataDir.d_in;
                ChIndex_Head.Length = 4;


                Null_Head.Dir = eDataDir.d_out;
                Null_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };

        /// <summary>
        /// Writes a global variable's null flag. Same layout as s_71022, but Null is in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71023
        {
            public sBuffData MethodID;				//20 Byte

            public sParData Index_Head;				//12 Byte
            public Int32 Index_Data;				//4 Byte
            public sParData ChIndex_Head;			//12 Byte
            public Int32 ChIndex_Data;				//4 Byte

            public sParData Null_Head;				//12 Byte
            public byte Null_Data;				//1 Byte

            public sParData Return_Head;			//12 Byte
            public byte Return_Data;				//1 Byte

            public void Init()
            {
                MethodID.MethodID = M_SetGlobalNull;
                MethodID.NumOfParams = 4;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                ChIndex_Head.Dir = eDataDir.d_in;
                ChIndex_Head.Length = 4;


                Null_Head.Dir = eDataDir.d_in;
                Null_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };

        /// <summary>
        /// Reads a local variable's double value. Level is added next to Index and ChIndex, so it
        /// has five headers instead of four.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71024
        {
            public sBuffData MethodID;				//20 Byte

            public sParData Index_Head;				//12 Byte
            public Int32 Index_Data;				//4 Byte
            public sParData Level_Head;				//12 Byte
            public Int32 Level_Data;				//4 Byte

            public sParData ChIndex_Head;			//12 Byte
            public Int32 ChIndex_Data;				//4 Byte

            public sParData Value_Head;				//12 Byte
            public double Value_Data;				//8 Byte

            public sParData Return_Head;			//12 Byte
            public byte Return_Data;				//1 Byte

            public void Init()
            {
                MethodID.MethodID = M_GetLocalValue;
                MethodID.NumOfParams = 5;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                Level_Head.Dir = eDataDir.d_in;
                Level_Head.Length = 4;


                ChIndex_Head.Dir = eDataDir.d_in;
                ChIndex_Head.Length = 4;

                Value_Head.Dir = eDataDir.d_out;
                Value_Head.Length = 8;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };

        /// <summary>
        /// Writes a local variable's double value. Same layout as s_71024, but Value is in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71025
        {
            public sBuffData MethodID;				//20 Byte

            public sParData Index_Head;				//12 Byte
            public Int32 Index_Data;				//4 Byte
            public sParData Level_Head;				//12 Byte
            public Int32 Level_Data;				//4 Byte

            public sParData ChIndex_Head;			//12 Byte
            public Int32 ChIndex_Data;				//4 Byte

            public sParData Value_Head;				//12 Byte
            public double Value_Data;				//8 Byte

            public sParData Return_Head;			//12 Byte
            public byte Return_Data;				//1 Byte

            public void Init()
            {
                MethodID.MethodID = M_SetLocalValue;
                MethodID.NumOfParams = 5;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                Level_Head.Dir = eDataDir.d_in;
                Level_Head.Length = 4;


                ChIndex_Head.Dir = eDataDir.d_in;
                ChIndex_Head.Length = 4;

                Value_Head.Dir = eDataDir.d_in;
                Value_Head.Length = 8;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };

        /// <summary>
        /// Reads a local variable's null flag, addressed by Index, Level and ChIndex.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71026
        {
            public sBuffData MethodID;				//20 Byte

            public sParData Index_Head;				//12 Byte
            public Int32 Index_Data;				//4 Byte
            public sParData Level_Head;				//12 Byte
            public Int32 Level_Data;				//4 Byte

            public sParData ChIndex_Head;			//12 Byte
            public Int32 ChIndex_Data;				//4 Byte

            public sParData Null_Head;				//12 Byte
            public byte Null_Data;				//1 Byte

            public sParData Return_Head;			//12 Byte
            public byte Return_Data;				//1 Byte

            public void Init()
            {
                MethodID.MethodID = M_GetLocalNull;
                MethodID.NumOfParams = 5;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                Level_Head.Dir = eDataDir.d_in;
                Level_Head.Length = 4;


                ChIndex_Head.Dir = eDataDir.d_in;
                ChIndex_Head.Length = 4;


                Null_Head.Dir = eDataDir.d_out;
                Null_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };

        /// <summary>
        /// Writes a local variable's null flag. Same layout as s_71026, but Null is in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71027
        {
            public sBuffData MethodID;				//20 Byte

            public sParData Index_Head;				//12 Byte
            public Int32 Index_Data;				//4 Byte
            public sParData Level_Head;				//12 Byte
            public Int32 Level_Data;				//4 Byte

            public sParData ChIndex_Head;			//12 Byte
            public Int32 ChIndex_Data;				//4 Byte

            public sParData Null_Head;				//12 Byte
            public byte Null_Data;				//1 Byte

            public sParData Return_Head;			//12 Byte
            public byte Return_Data;				//1 Byte

            public void Init()
            {
                MethodID.MethodID = M_SetLocalNull;
                MethodID.NumOfParams = 5;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                Level_Head.Dir = eDataDir.d_in;
                Level_Head.Length = 4;


                ChIndex_Head.Dir = eDataDir.d_in;
                ChIndex_Head.Length = 4;


                Null_Head.Dir = eDataDir.d_in;
                Null_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };


        /// <summary>
        /// Reads a local variable's value and null flag in one request. If TransferData reports
        /// false, it returns -1 and leaves oValue and oNull as the caller passed them. Otherwise it
        /// copies both out and returns Return_Data, which reads -2 unless the transfer changed it.
        /// </summary>
        public static int GetMacroLocalVar(int Index, int Level, int ChIndex, ref double oValue, ref byte oNull)
        {
            s_71010_71011 e;

            e = new s_71010_71011();
            e.InitGet();
            e.Index = Index;
            e.Level = Level;
            e.ChIndex = ChIndex;

            // e is passed by ref, and the fields read after this line come from e as it stands
            // once TransferData returns.
            if (!VELRETORInternal.Interface.TransferData(ref e))
                return -1;

            oValue = e.Value;
            oNull = e.Null;

            return e.Return_Data;
        }
        /// <summary>
        /// Sends value and null flag together, so the null state cannot be set here without also
        /// sending a value. Use SetLocalNull to send the flag alone.
        /// </summary>
        public static int SetMacroLocalVar(int Index, int Level, int ChIndex, double iValue, byte iNull)
        {
            s_71010_71011 e;

            e = new s_71010_71011();
            e.InitSet();
            e.Index = Index;
            e.Level = Level;
            e.ChIndex = ChIndex;

            e.Value = iValue;
            e.Null = iNull;

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return -1;

            return e.Return_Data;
        }

        /// <summary>
        /// Global version of GetMacroLocalVar, without Level. It returns -1 on transfer failure,
        /// with oValue and oNull untouched.
        /// </summary>
        public static int GetMacroGlobalVar(int iIndex, int iChIndex, ref double oValue, ref byte oNull)
        {
            s_71014_71015 e;

            e = new s_71014_71015();
            e.InitGet();
            e.Index = iIndex;
            e.ChIndex = iChIndex;

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return -1;

            oValue = e.Value;
            oNull = e.Null;

            return e.Return_Data;
        }
        /// <summary>
        /// Sends value and null flag for a global variable in one request using ID 71015, and
        /// returns -1 if TransferData reports false.
        /// </summary>
        public static int SetMacroGlobalVar(int iIndex, int iChIndex, double iValue, byte iNull)
        {
            s_71014_71015 e;

            e = new s_71014_71015();
            e.InitSet();
            e.Index = iIndex;
            e.ChIndex = iChIndex;

            e.Value = iValue;
            e.Null = iNull;

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return -1;

            return e.Return_Data;
        }

        /// <summary>
        /// Returns a byte. Both a failed transfer and the preset Return_Data are 0, so from the
        /// return value alone a caller cannot tell a failed transfer from a zero result. On
        /// failure, Value keeps the caller's string.
        /// </summary>
        public static byte GetGlobalComment(int Index, int ChIndex, ref string Value)
        {
            s_71016 e;

            e = new s_71016();
            e.Init();

            e.Index_Data = Index;
            e.ChIndex_Data = ChIndex;

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return 0;

            Value = e.Value_Data;
            return e.Return_Data;
        }

        /// <summary>
        /// The string is placed in the fixed 512-character field, so the text sent to the receiving
        /// side is limited to that field's size.
        /// </summary>
        public static byte SetGlobalComment(int Index, int ChIndex, [MarshalAs(UnmanagedType.LPWStr)] string Value)
        {
            s_71017 e;

            e = new s_71017();
            e.Init();

            e.Index_Data = Index;
            e.ChIndex_Data = ChIndex;
            e.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return 0;

            return e.Return_Data;
        }

        /// <summary>
        /// The incoming Value is copied into Value_Data before the transfer, even though the header
        /// is out. After a successful transfer, Value takes whatever the field then holds, so it
        /// comes back unchanged if the field was not rewritten.
        /// </summary>
        public static byte GetGlobalValue(int Index, int ChIndex, ref double Value)
        {
            s_71020 e;

            e = new s_71020();
            e.Init();

            e.Index_Data = Index;
            e.ChIndex_Data = ChIndex;
            e.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return 0;

            Value = e.Value_Data;
            return e.Return_Data;
        }

        /// <summary>
        /// Writes only the double. The global null flag is left to SetGlobalNull or
        /// SetMacroGlobalVar.
        /// </summary>
        public static byte SetGlobalValue(int Index, int ChIndex, double Value)
        {
            s_71021 e;

            e = new s_71021();
            e.Init();

            e.Index_Data = Index;
            e.ChIndex_Data = ChIndex;
            e.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return 0;

            return e.Return_Data;
        }

        /// <summary>
        /// Same pattern as GetGlobalValue, applied to the 1-byte null flag. The caller's Null is
        /// sent in and replaced with the field's contents after a successful transfer.
        /// </summary>
        public static byte GetGlobalNull(int Index, int ChIndex, ref byte Null)
        {
            s_71022 e;

            e = new s_71022();
            e.Init();

            e.Index_Data = Index;
            e.ChIndex_Data = ChIndex;
            e.Null_Data = Null;

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return 0;


            Null = e.Null_Data;
            return e.Return_Data;
        }

        /// <summary>
        /// Sends only the null flag for a global variable, and returns 0 if TransferData reports
        /// false.
        /// </summary>
        public static byte SetGlobalNull(int Index, int ChIndex, byte Null)
        {
            s_71023 e;

            e = new s_71023();
            e.Init();

            e.Index_Data = Index;
            e.ChIndex_Data = ChIndex;
            e.Null_Data = Null;

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return 0;

            return e.Return_Data;
        }

        /// <summary>
        /// Local counterpart of GetGlobalValue, with Level added to the address. Value is sent in
        /// first and overwritten from Value_Data on success.
        /// </summary>
        public static byte GetLocalValue(Int32 Index, Int32 Level, Int32 ChIndex, ref double Value)
        {
            s_71024 e;

            e = new s_71024();
            e.Init();

            e.Index_Data = Index;
            e.Level_Data = Level;
            e.ChIndex_Data = ChIndex;
            e.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return 0;


            Value = e.Value_Data;
            return e.Return_Data;
        }

        /// <summary>
        /// Writes a local variable's double alone, addressed by Index, Level and ChIndex, and
        /// returns 0 on transfer failure.
        /// </summary>
        public static byte SetLocalValue(Int32 Index, Int32 Level, Int32 ChIndex, double Value)
        {
            s_71025 e;

            e = new s_71025();
            e.Init();

            e.Index_Data = Index;
            e.Level_Data = Level;
            e.ChIndex_Data = ChIndex;

            e.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return 0;

            return e.Return_Data;
        }

        /// <summary>
        /// Reads a local variable's null flag. The caller's Null is sent in, and on success it is
        /// replaced with Null_Data.
        /// </summary>
        public static byte GetLocalNull(Int32 Index, Int32 Level, Int32 ChIndex, ref byte Null)
        {
            s_71026 e;

            e = new s_71026();
            e.Init();

            e.Index_Data = Index;
            e.Level_Data = Level;
            e.ChIndex_Data = ChIndex;
            e.Null_Data = Null;

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return 0;


            Null = e.Null_Data;
            return e.Return_Data;
        }

        /// <summary>
        /// Writes only the local null flag, and returns 0 if TransferData reports false.
        /// </summary>
        public static byte SetLocalNull(Int32 Index, Int32 Level, Int32 ChIndex, byte Null)
        {
            s_71027 e;

            e = new s_71027();
            e.Init();

            e.Index_Data = Index;
            e.Level_Data = Level;
            e.ChIndex_Data = ChIndex;
            e.Null_Data = Null;

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return 0;

            return e.Return_Data;
        }

        /// <summary>
        /// Asks for iNumbOfVal system values selected by number. Both arrays are created with 16
        /// elements to fit their ByValArray fields, and -1 is returned when TransferData reports
        /// false.
        /// </summary>
        public static int GetSysByVal(int iMacroVal, int iChIdx, ref double oValues, ref byte oNull, int iNumbOfVal)
        {
            s_71012 e;

            e = new s_71012();
            e.Init();

            e.MacroVal = iMacroVal;
            e.ChIdx = iChIdx;
            e.NumbOfVal = iNumbOfVal;

            e.Value = new double[16];
            e.Null = new byte[16];

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return -1;

            // Only slot 0 of each array reaches the caller, whatever iNumbOfVal requested. For
            // example, with iNumbOfVal of 3, Value[1] and Value[2] are dropped.
            oValues = e.Value[0];
            oNull = e.Null[0];

            return e.Return_Data;
        }

        /// <summary>
        /// Name-based version of GetSysByVal. iName fills the 64-character Name field, and as
        /// there, only the first value and null byte are returned.
        /// </summary>
        public static int GetSysByName(string iName, int iChIdx, ref double oValues, ref byte oNull, int iNumbOfVal)
        {
            s_71013 e;

            e = new s_71013();
            e.Init();

            e.Name = iName;
            e.ChIdx = iChIdx;
            e.NumbOfVal = iNumbOfVal;

            e.Value = new double[16];
            e.Null = new byte[16];

            if (!VELRETORInternal.Interface.TransferData(ref e))
                return -1;

            oValues = e.Value[0];
            oNull = e.Null[0];

            return e.Return_Data;
        }
    }

}
