/*
 * Wraps eight remote procedures behind static methods that each take plain arguments and hand back
 * the server's reply. Each public method creates a private sequential struct that mirrors one call
 * frame: an InterfaceConfig.sBuffData header with the method ID and parameter count, then an
 * InterfaceConfig.sParData header giving direction and byte length in front of every value. The
 * struct's Init fills those headers. The method then writes its inputs and passes the struct to
 * VELRETORInternal.Interface.TransferData or TransferStatusData. After the transfer it copies the
 * returned fields into its ref parameters and result. Strings travel as fixed inline UTF-16
 * buffers, so each string header declares twice the character count.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// The class holds no instance state, and each call builds its own struct as a local, so
    /// separate calls share no frame within this class.
    /// </summary>
    class ProgramsSerialize
    {
        /// <summary>
        /// The IDs 70101 to 70108 are read only by the Init methods below, each copying one into
        /// MethodID.MethodID. That value tells the other side which procedure to run, so changing
        /// one here changes which remote procedure a wrapper reaches.
        /// </summary>
        private static uint M_SetBlock = 70101;
        private static uint M_SetProgram = 70102;
        private static uint M_GetPrgAndLevel = 70103;
        private static uint M_GetPrgName = 70104;
        private static uint M_GetMacroLevelValue = 70105;
        private static uint M_GetAlarmValuePos = 70106;
        private static uint M_GetMsgValuePos = 70107;
        private static uint M_GetMsgValueText = 70108;
        //----method SetBlock------------------------------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70101
        {
            //method call                                   
            public InterfaceConfig.sBuffData MethodID;           //procedure call
            //ch
            public InterfaceConfig.sParData ch_Head;
            /// <summary>
            /// s_70101 is the SetBlock frame. Because the layout is sequential, fields are
            /// marshaled in declaration order, a header and then its value for each parameter, so
            /// reordering fields changes the frame even if Init is untouched. ch is 4 bytes,
            /// matching ch_Head.Length.
            /// </summary>
            public Int32 ch_Data;
            //block
            public InterfaceConfig.sParData block_Head;
            /// <summary>
            /// With CharSet.Unicode, ByValTStr marshals the block as an inline buffer of 512 UTF-16
            /// characters, or 1024 bytes. The buffer includes the terminating null, so at most 511
            /// characters of the block are sent.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string block_Data;
            //return
            public InterfaceConfig.sParData Return_Head;
            /// <summary>
            /// The result here is a single byte, so its header length is 1, and SetBlock returns
            /// this byte unchanged.
            /// </summary>
            public byte Return_Data;

            //INIT
            public void Init()
            {
                //method call  
                MethodID.MethodID = ProgramsSerialize.M_SetBlock;           // message procedure in server
                // Three parameter headers follow the method header: ch, block and the return
                // value.
                MethodID.NumOfParams = 3;                               // ch + block + result;
                //ch
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;                                     // Int32
                //block
                block_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // 1024 is 512 characters times 2 bytes, the size of block_Data, so a change to
                // SizeConst needs a matching change here.
                block_Head.Length = 1024;
                //result code
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                // Return_Data starts at zero and holds the server's value only once a transfer has
                // written the struct back.
                Return_Data = 0;
            }
        }
        //----method SetProgram--------------------------------------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70102
        {
            //method call                                   
            public InterfaceConfig.sBuffData MethodID;           //procedure call
            //ch
            public InterfaceConfig.sParData ch_Head;
            /// <summary>
            /// s_70102 frames SetProgram with five inputs and an Int32 result. ch and aut are
            /// 4-byte integers, as their headers state.
            /// </summary>
            public Int32 ch_Data;
            //aut
            public InterfaceConfig.sParData aut_Head;
            public Int32 aut_Data;
            //path
            public InterfaceConfig.sParData path_Head;
            /// <summary>
            /// path and filename are each 256-character UTF-16 buffers of 512 bytes, the lengths
            /// Init declares. Longer strings are cut to 255 characters plus the terminating null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string path_Data;
            //filename
            public InterfaceConfig.sParData filename_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string filename_Data;
            //ext
            public InterfaceConfig.sParData ext_Head;
            /// <summary>
            /// ext gets 16 characters, or 32 bytes, so at most 15 characters of the extension are
            /// sent.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string ext_Data;
            //return
            public InterfaceConfig.sParData Return_Head;
            /// <summary>
            /// This result is a 4-byte integer, unlike the single byte that SetBlock uses.
            /// </summary>
            public Int32 Return_Data;

            //INIT
            public void Init()
            {
                //method call  
                MethodID.MethodID = ProgramsSerialize.M_SetProgram;         // SetProgram with 6 parameters
                MethodID.NumOfParams = 6;                               // ch + aut + path + filename + ext + result;
                //ch
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;                                     // Int32
                //aut
                aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
                aut_Head.Length = 4;                                    // Int32

                //result code
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                // Init sets the headers in a different order from the fields. Only field order
                // shapes the marshaled frame, so the order of these assignments does not matter.
                Return_Head.Length = 4;                                 // Int32
                Return_Data = 0;                                        // OK
                //path
                path_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // 512 is 256 characters times 2 bytes, matching path_Data.
                path_Head.Length = 512;
                //filename
                filename_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // 512 is 256 characters times 2 bytes, matching filename_Data.
                filename_Head.Length = 512;
                //ext
                ext_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // 32 is 16 characters times 2 bytes, matching ext_Data.
                ext_Head.Length = 32;
            }
        }
        //----method GetPrgAndLevel-----------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70103i
        {
            //method call                                   
            public InterfaceConfig.sBuffData MethodID;           //procedure call
            //ch
            public InterfaceConfig.sParData ch_Head;
            /// <summary>
            /// s_70103i is the request half of GetPrgAndLevel and is passed by value as the first
            /// argument to TransferStatusData. It carries only ch, aut and the return header, while
            /// s_70103o receives the reply.
            /// </summary>
            public Int32 ch_Data;
            //aut
            public InterfaceConfig.sParData aut_Head;
            public Int32 aut_Data;

            //return
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            //INIT
            public void Init()
            {
                //method call  
                MethodID.MethodID = ProgramsSerialize.M_GetPrgAndLevel;         // message procedure in server
                MethodID.NumOfParams = 8;                               // ch + level + program + CharNumber + repeatNumber + listEn + Bracket + DrillCycleIternumb+ result;
                //ch
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;                                     // Int32
                //aut
                aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
                aut_Head.Length = 4;                                    // Int32

                //result code
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;                                 // Int32
                Return_Data = 0;                                        // OK;
            }
        }
        /// <summary>
        /// s_70103o is the reply frame for GetPrgAndLevel. It begins with ch, aut and the return
        /// header in the same order as s_70103i, so those fields sit at the same offsets, then adds
        /// level, program, CharNumber, repeatNumber, listEn, Bracket and DrillCycleIternumb for the
        /// method to copy out.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70103o
        {
            //method call                                   
            public InterfaceConfig.sBuffData MethodID;           //procedure call
            //ch
            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;
            //aut
            public InterfaceConfig.sParData aut_Head;
            public Int32 aut_Data;

            //return
            public InterfaceConfig.sParData Return_Head;
            /// <summary>
            /// Unlike most frames here, the return header comes before level and the remaining
            /// fields, making the result the third parameter in this struct.
            /// </summary>
            public Int32 Return_Data;

            //level
            public InterfaceConfig.sParData level_Head;
            public Int32 level_Data;
            //program
            public InterfaceConfig.sParData program_Head;
            /// <summary>
            /// 260 UTF-16 characters take 520 bytes, the length Init gives program_Head, and at
            /// most 259 characters fit before the null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string program_Data;
            //CharNumber
            public InterfaceConfig.sParData CharNumber_Head;
            public Int32 CharNumber_Data;
            //repeatNumber
            public InterfaceConfig.sParData repeatNumber_Head;
            public Int32 repeatNumber_Data;
            //listEn
            public InterfaceConfig.sParData listEn_Head;
            /// <summary>
            /// U1 marshals the Boolean as one byte to match listEn_Head.Length of 1. Default struct
            /// marshaling of a Boolean would take 4 bytes and shift every later field.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public Boolean listEn_Data;
            //Bracket
            public InterfaceConfig.sParData Bracket_Head;
            /// <summary>
            /// Bracket and DrillCycleIternumb are the only fields marked d_out in this frame, and
            /// both start at -1 in Init.
            /// </summary>
            public Int32 Bracket;
            //DrillCycleIternumb
            public InterfaceConfig.sParData DrillCycleIternumb_Head;
            public Int32 DrillCycleIternumb;
            //INIT
            public void Init()
            {
                //method call  
                MethodID.MethodID = ProgramsSerialize.M_GetPrgAndLevel;         // message procedure in server
                MethodID.NumOfParams = 8;                               // ch + level + program + CharNumber + repeatNumber + listEn + Bracket + DrillCycleIternumb+ result;
                //ch
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;                                     // Int32
                //aut
                aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
                aut_Head.Length = 4;                                    // Int32

                //level
                level_Head.Dir = InterfaceConfig.eDataDir.d_in;
                level_Head.Length = 4;                                  // Int32
                //program
                program_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // 520 is 260 characters times 2 bytes, the size of program_Data.
                program_Head.Length = 520;
                //CharNumber
                CharNumber_Head.Dir = InterfaceConfig.eDataDir.d_in;
                CharNumber_Head.Length = 4;                             // Int32
                //repeatNumber
                repeatNumber_Head.Dir = InterfaceConfig.eDataDir.d_in;
                repeatNumber_Head.Length = 4;                           // Int32
                //listEn
                listEn_Head.Dir = InterfaceConfig.eDataDir.d_in;
                listEn_Head.Length = 1;                                 // Boolean
                //Bracket
                Bracket_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Bracket_Head.Length = 4;                                // Int32
                // -1 is what GetPrgAndLevel passes back through oBracket if the reply does not
                // overwrite this field.
                Bracket = -1;
                //DrillCycleIternumb
                DrillCycleIternumb_Head.Dir = InterfaceConfig.eDataDir.d_out;
                DrillCycleIternumb_Head.Length = 4;                                // Int32
                // Likewise, -1 reaches the caller's DrillCycleIternumb if the reply leaves this
                // field as Init set it.
                DrillCycleIternumb = -1;
                //result code
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;                                 // Int32
                Return_Data = 0;                                        // OK;
            }
        }

        //----method GetPrgName-----------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70104
        {
            //method call                                   
            public InterfaceConfig.sBuffData MethodID;           //procedure call
            //ch
            public InterfaceConfig.sParData ch_Head;
            /// <summary>
            /// s_70104 frames GetPrgName as one struct passed by ref to TransferStatusData, so the
            /// same memory carries the inputs out and the reply back. Here the return header is the
            /// last field.
            /// </summary>
            public Int32 ch_Data;
            //aut
            public InterfaceConfig.sParData aut_Head;
            public Int32 aut_Data;
            //level
            public InterfaceConfig.sParData level_Head;
            public Int32 level_Data;
            //program
            public InterfaceConfig.sParData program_Head;
            /// <summary>
            /// Same 260-character buffer as in s_70103o. GetPrgName reads it back through
            /// Config.Conv_ServerToClient.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string program_Data;
            //CharNumber
            public InterfaceConfig.sParData CharNumber_Head;
            public Int32 CharNumber_Data;
            //repeatNumber
            public InterfaceConfig.sParData repeatNumber_Head;
            public Int32 repeatNumber_Data;
            //listEn
            public InterfaceConfig.sParData listEn_Head;
            /// <summary>
            /// U1 keeps listEn at one byte, matching listEn_Head.Length.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public Boolean listEn_Data;
            //Bracket
            public InterfaceConfig.sParData Bracket_Head;
            /// <summary>
            /// Bracket is the only field marked d_out here, and Init sets it to -1.
            /// </summary>
            public Int32 Bracket;
            //return
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            //INIT
            public void Init()
            {
                //method call  
                MethodID.MethodID = ProgramsSerialize.M_GetPrgName;         // message procedure in server
                MethodID.NumOfParams = 9;                               // ch + aut + level + program + CharNumber + repeatNumber + listEn + Bracket + result;
                //ch
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;                                     // Int32
                //aut
                aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
                aut_Head.Length = 4;                                    // Int32

                //level
                level_Head.Dir = InterfaceConfig.eDataDir.d_in;
                level_Head.Length = 4;                                  // Int32
                //program
                program_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // 520 is 260 characters times 2 bytes.
                program_Head.Length = 520;
                //CharNumber
                CharNumber_Head.Dir = InterfaceConfig.eDataDir.d_in;
                CharNumber_Head.Length = 4;                             // Int32
                //repeatNumber
                repeatNumber_Head.Dir = InterfaceConfig.eDataDir.d_in;
                repeatNumber_Head.Length = 4;                           // Int32
                //listEn
                listEn_Head.Dir = InterfaceConfig.eDataDir.d_in;
                listEn_Head.Length = 1;                                 // Boolean
                //Bracket
                Bracket_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Bracket_Head.Length = 4;                                // Int32
                // -1 is what GetPrgName hands back in oBracket if the transfer does not overwrite
                // this field.
                Bracket = -1;
                //result code
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;                                 // Int32
                Return_Data = 0;                                        // OK;
            }
        }

        //----method GetMacroLevelValue-----------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70105
        {
            //method call                                   
            public InterfaceConfig.sBuffData MethodID;           //procedure call
            //ch
            public InterfaceConfig.sParData ch_Head;
            /// <summary>
            /// s_70105 frames GetMacroLevelValue: ch, aut and number as 4-byte values plus an Int32
            /// result. The same struct goes out and comes back, and number is read back from it
            /// afterwards.
            /// </summary>
            public Int32 ch_Data;
            //aut
            public InterfaceConfig.sParData aut_Head;
            public Int32 aut_Data;
            //number
            public InterfaceConfig.sParData number_Head;
            public Int32 number_Data;
            //return
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            //INIT
            public void Init()
            {
                //method call  
                MethodID.MethodID = ProgramsSerialize.M_GetMacroLevelValue;         // message procedure in server
                MethodID.NumOfParams = 4;                               // ch + aut + number + result;
                //ch
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;                                     // Int32
                //aut
                aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
                aut_Head.Length = 4;                                    // Int32

                //number
                number_Head.Dir = InterfaceConfig.eDataDir.d_in;
                number_Head.Length = 4;                                 // Int32
                //result code
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;                                 // Int32
                Return_Data = 0;                                        // OK;
            }
        }

        //----method GetAlarmValuePos-----------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70106
        {
            //method call                                   
            public InterfaceConfig.sBuffData MethodID;           //procedure call
            //ch
            public InterfaceConfig.sParData ch_Head;
            /// <summary>
            /// s_70106 frames GetAlarmValuePos with three 4-byte integers and a one-byte Boolean
            /// result.
            /// </summary>
            public Int32 ch_Data;
            //level
            public InterfaceConfig.sParData level_Head;
            public Int32 level_Data;
            //pos
            public InterfaceConfig.sParData pos_Head;
            public Int32 pos_Data;
            //return
            public InterfaceConfig.sParData Return_Head;
            /// <summary>
            /// U1 keeps the Boolean result one byte wide, matching Return_Head.Length of 1.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public Boolean Return_Data;
            //INIT
            public void Init()
            {
                //method call  
                MethodID.MethodID = ProgramsSerialize.M_GetAlarmValuePos;         // message procedure in server
                MethodID.NumOfParams = 4;                               // ch + level + pos + result;
                //ch
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;                                     // Int32
                //level
                level_Head.Dir = InterfaceConfig.eDataDir.d_in;
                level_Head.Length = 4;                                    // Int32

                //pos
                pos_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // Marshal.SizeOf(typeof(Int32)) evaluates to 4, the same value written literally
                // for the other Int32 headers.
                pos_Head.Length = Marshal.SizeOf(typeof(Int32));        // Int32
                //result code
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;                                 // boolean
                Return_Data = false;
            }
        }
        //----method GetMsgValuePos-----------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70107
        {
            //method call                                   
            public InterfaceConfig.sBuffData MethodID;           //procedure call
            //ch
            public InterfaceConfig.sParData ch_Head;
            /// <summary>
            /// s_70107 uses narrower types than the other frames. ch and mode are signed bytes,
            /// value is a 16-bit integer and level an unsigned byte, and the header lengths in Init
            /// (1, 1, 2, 1) match these sizes.
            /// </summary>
            public SByte ch_Data;
            //mode 0 = message , 1 = alarm
            public InterfaceConfig.sParData mode_Head;
            public SByte mode_Data;
            //value
            public InterfaceConfig.sParData value_Head;
            public Int16 value_Data;
            //level
            public InterfaceConfig.sParData level_Head;
            public Byte level_Data;
            // posstart = [... ;... ]
            public InterfaceConfig.sParData posstart_Head;
            /// <summary>
            /// posstart and posend are 4-byte integers marked d_out. Together with value and level
            /// they are the four results GetMsgValuePos copies back to its ref parameters.
            /// </summary>
            public Int32 posstart_Data;
            // posend = [... ;... ]
            public InterfaceConfig.sParData posend_Head;
            public Int32 posend_Data;
            //return
            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public Boolean Return_Data;

            //INIT
            public void Init()
            {
                //method call  
                MethodID.MethodID = ProgramsSerialize.M_GetMsgValuePos;         // message procedure in server
                MethodID.NumOfParams = 7;                               // ch + mode + value + level + posstart + posend + result;
                //ch
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 1;                                     // SByte
                //mode
                mode_Head.Dir = InterfaceConfig.eDataDir.d_in;
                mode_Head.Length = 1;                                   // SByte

                //value
                value_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // value, level, posstart and posend are marked as outputs, yet GetMsgValuePos
                // still writes the caller's current values into them first. Those values remain if
                // the transfer writes nothing back.
                value_Head.Length = 2;                                  // Int16
                //level
                level_Head.Dir = InterfaceConfig.eDataDir.d_out;
                level_Head.Length = 1;                                  // Byte
                //posstart
                posstart_Head.Dir = InterfaceConfig.eDataDir.d_out;
                posstart_Head.Length = 4;                               // Int32
                //posend
                posend_Head.Dir = InterfaceConfig.eDataDir.d_out;
                posend_Head.Length = 4;                                 // Int32
                //result code
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;                                 // boolean
                Return_Data = false;
            }
        }
        //----method GetMsgValueText-----------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70108
        {
            //method call                                   
            public InterfaceConfig.sBuffData MethodID;           //procedure call
            //ch
            public InterfaceConfig.sParData ch_Head;
            /// <summary>
            /// s_70108 repeats the first four parameters of s_70107 with the same types and
            /// directions, then replaces the two positions with a 512-character output text.
            /// </summary>
            public SByte ch_Data;
            //mode 0 = message , 1 = alarm
            public InterfaceConfig.sParData mode_Head;
            public SByte mode_Data;
            //value
            public InterfaceConfig.sParData value_Head;
            public Int16 value_Data;
            //level
            public InterfaceConfig.sParData level_Head;
            public Byte level_Data;
            //text
            public InterfaceConfig.sParData Text_Head;
            /// <summary>
            /// As a ByValTStr of 512 characters, at most 511 characters plus the terminating null
            /// come back into Text_Data.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string Text_Data;
            //return
            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public Boolean Return_Data;

            //INIT
            public void Init()
            {
                //method call  
                MethodID.MethodID = ProgramsSerialize.M_GetMsgValueText;         // message procedure in server
                MethodID.NumOfParams = 6;                               // ch + mode + value + level + text + result;
                //ch
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 1;                                     // SByte
                //mode
                mode_Head.Dir = InterfaceConfig.eDataDir.d_in;
                mode_Head.Length = 1;                                   // SByte

                //value
                value_Head.Dir = InterfaceConfig.eDataDir.d_out;
                value_Head.Length = 2;                                  // Int16
                //level
                level_Head.Dir = InterfaceConfig.eDataDir.d_out;
                level_Head.Length = 1;                                  // Byte
                //text
                Text_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // 512 characters times 2 bytes.
                Text_Head.Length = 1024;
                //result code
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;                                 // boolean
                Return_Data = false;
            }
        }

        /// <summary>
        /// SetBlock sends one block string for channel ch through TransferData and returns the
        /// server's byte result. For a 600-character block, only the first 511 characters are
        /// marshaled into block_Data.
        /// </summary>
        public static Byte SetBlock(

        Int32 ch,
        String block)
        {
            s_70101 s = new s_70101();

            // Init must run before the struct is sent. A freshly created struct has all headers
            // zeroed, so without Init there would be no method ID, parameter count, directions or
            // lengths.
            s.Init();
            //-------------input--------------------
            //machine
            s.ch_Data = ch;
            // block
            s.block_Data = block;
            // A failed transfer returns 0, the same value Init leaves in Return_Data, so a 0
            // result alone does not show whether the server replied.
            if (!VELRETORInternal.Interface.TransferData(ref s)) return 0;

            return s.Return_Data;
        }

        //SetProgram
        public static Int32 SetProgram(

        Int32 ch,
        Int32 aut,
       [MarshalAs(UnmanagedType.LPWStr)] String path,
       [MarshalAs(UnmanagedType.LPWStr)] String filename,
       [MarshalAs(UnmanagedType.LPWStr)] String ext)
        {
            // SetProgram sends ch, aut and a program location split into path, filename and ext.
            // It returns the server's Int32 result, or 0 if TransferData fails.
            s_70102 s = new s_70102();

            // After Init, only the path goes through Config.Conv_ClientToServer. When that
            // conversion returns false, the path is sent as given, and filename and ext are always
            // sent as given.
            s.Init();
            //-------------input--------------------
            //machine
            s.ch_Data = ch;
            //aut
            s.aut_Data = aut;
            //path
            if (!Config.Conv_ClientToServer(path, ref s.path_Data))
                s.path_Data = path;
            //filename
            s.filename_Data = filename;
            //ext
            s.ext_Data = ext;
            if (!VELRETORInternal.Interface.TransferData(ref s)) return 0;

            return s.Return_Data;
        }
        //GetPrgAndLevel
        public static Int32 GetPrgAndLevel(

        Int32 ch,
        Int32 aut,
        ref Int32 level,
        ref String program,
        ref Int32 CharNumber,
        ref Int32 repeatNumber,
        ref Boolean listEn,
        ref Int32 oBracket,
        ref Int32 DrillCycleIternumb)
        {

            // GetPrgAndLevel sends the request struct i and receives the reply in o. Both get
            // their headers from Init before TransferStatusData reads i and fills o by ref.
            s_70103i i = new s_70103i();
            s_70103o o = new s_70103o();

            i.Init();
            o.Init();
            //-------------input--------------------
            //machine
            i.ch_Data = ch;
            //aut
            i.aut_Data = aut;


            // If TransferStatusData returns false, the method returns 0 and leaves every ref
            // argument as the caller passed it.
            if (!VELRETORInternal.Interface.TransferStatusData(i, ref o))
                return 0;
            // out
            level = o.level_Data;
            String Sprogram = "";
            // The program text is converted with Config.Conv_ServerToClient into Sprogram. If the
            // conversion returns false, the raw buffer text is used, so program is set on every
            // successful transfer.
            if (!Config.Conv_ServerToClient(o.program_Data, ref Sprogram))
                Sprogram = o.program_Data;
            program = Sprogram;
            CharNumber = o.CharNumber_Data;
            repeatNumber = o.repeatNumber_Data;
            listEn = o.listEn_Data;
            // oBracket and DrillCycleIternumb come back as -1 if the reply left the values Init
            // put in those fields.
            oBracket = o.Bracket;
            DrillCycleIternumb = o.DrillCycleIternumb;
            return o.Return_Data;
        }

        //GetPrgName
        public static Int32 GetPrgName(

        Int32 ch,
        Int32 aut,
        Int32 level,
        ref String program,
        ref Int32 CharNumber,
        ref Int32 repeatNumber,
        ref Boolean listEn,
        ref Int32 oBracket)
        {
            // Unlike GetPrgAndLevel, GetPrgName uses one struct for both directions. CharNumber,
            // repeatNumber and listEn go in from the caller's ref values and come back from the
            // same fields after TransferStatusData.
            s_70104 s = new s_70104();
            s.Init();
            //-------------input--------------------
            //machine
            s.ch_Data = ch;
            //aut
            s.aut_Data = aut;
            //level
            s.level_Data = level;
            //CharNumber
            s.CharNumber_Data = CharNumber;
            //repeatNumber
            s.repeatNumber_Data = repeatNumber;
            //listEn
            s.listEn_Data = listEn;

            // On a failed transfer the method returns 0, and program, CharNumber, repeatNumber,
            // listEn and oBracket keep the caller's values.
            if (!VELRETORInternal.Interface.TransferStatusData(ref s))
                return 0;
            // out
            String Sprogram = "";
            // Same fallback as in GetPrgAndLevel: when Conv_ServerToClient returns false, the
            // unconverted program_Data is handed to the caller.
            if (!Config.Conv_ServerToClient(s.program_Data, ref Sprogram))
                Sprogram = s.program_Data;
            program = Sprogram;
            CharNumber = s.CharNumber_Data;
            repeatNumber = s.repeatNumber_Data;
            // oBracket receives -1 if the transfer did not overwrite the value set in Init.
            oBracket = s.Bracket;
            listEn = s.listEn_Data;
            return s.Return_Data;
        }

        //GetMacroLevelValue
        public static Int32 GetMacroLevelValue(

        Int32 ch,
        Int32 aut,
        ref Int32 number)
        {
            // GetMacroLevelValue sends ch, aut and number, then hands number back from the same
            // field. The caller's value is therefore both part of the request and the slot for the
            // reply.
            s_70105 s = new s_70105();
            s.Init();
            //-------------input--------------------
            //machine
            s.ch_Data = ch;
            //aut
            s.aut_Data = aut;
            //number
            s.number_Data = number;

            // When TransferStatusData returns false, the method returns 0 and number keeps the
            // value the caller passed.
            if (!VELRETORInternal.Interface.TransferStatusData(ref s))
                return 0;
            // out
            number = s.number_Data;
            return s.Return_Data;
        }

        //GetAlarmValuePos
        public static Boolean GetAlarmValuePos(

        Int32 ch,
        ref Int32 level,
        ref Int32 pos)
        {
            // GetAlarmValuePos sends ch, level and pos, copies level and pos back from the struct
            // after TransferData, and returns the server's Boolean.
            s_70106 s = new s_70106();
            s.Init();
            //-------------input--------------------
            //machine
            s.ch_Data = ch;
            // level
            s.level_Data = level;
            //pos
            s.pos_Data = pos;

            // On a failed transfer the method returns false, and level and pos are left as the
            // caller passed them.
            if (!VELRETORInternal.Interface.TransferData(ref s)) return false;
            // out
            level = s.level_Data;
            pos = s.pos_Data;
            return s.Return_Data;
        }

        //GetMsgValuePos
        public static Boolean GetMsgValuePos(
        SByte ch,
        SByte mode,
        ref Int16 value,
        ref Byte level,
        ref Int32 posstart,
        ref Int32 posend)
        {
            // GetMsgValuePos passes mode as 0 for a message or 1 for an alarm, per the struct's
            // comment. The four ref values are written into the frame and read back after the
            // transfer.
            s_70107 s = new s_70107();

            s.Init();
            //-------------input--------------------
            //machine
            s.ch_Data = ch;
            //mode 0 = message , 1 = alarm
            s.mode_Data = mode;
            //value
            s.value_Data = value;
            //level
            s.level_Data = level;
            //posstart
            s.posstart_Data = posstart;
            //posend
            s.posend_Data = posend;
            // False here means the transfer failed and the ref values are untouched. When the
            // transfer succeeds, value, level, posstart and posend are updated even if the
            // server's own result is false.
            if (!VELRETORInternal.Interface.TransferData(ref s)) return false;
            // out
            value = s.value_Data;
            level = s.level_Data;
            posstart = s.posstart_Data;
            posend = s.posend_Data;
            return s.Return_Data;
        }

        //GetMsgValueText
        public static Boolean GetMsgValueText(
        SByte ch,
        SByte mode,
        ref Int16 value,
        ref Byte level,
        ref String oText)
        {
            // GetMsgValueText follows the same ch, mode, value and level pattern as
            // GetMsgValuePos, but returns a text instead of two positions.
            s_70108 s = new s_70108();
            s.Init();
            //-------------input--------------------
            //machine
            s.ch_Data = ch;
            //mode 0 = message , 1 = alarm
            s.mode_Data = mode;
            //value
            s.value_Data = value;
            //level
            s.level_Data = level;
            // On a failed transfer the method returns false, and value, level and oText keep the
            // caller's values.
            if (!VELRETORInternal.Interface.TransferData(ref s)) return false;
            // out
            value = s.value_Data;
            level = s.level_Data;
            // Text_Data is assigned to oText directly, with no Config.Conv_ServerToClient step
            // like the one applied to program names.
            oText = s.Text_Data;
            return s.Return_Data;
        }
    }
}
