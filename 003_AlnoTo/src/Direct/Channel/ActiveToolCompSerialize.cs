/*
 * Wraps ten control-side tool-compensation and work-shift methods, each as a private message
 * struct paired with a public static wrapper. A wrapper creates a fresh struct and calls Init,
 * which writes the method ID from the matching M_ field and sets the direction and byte length of
 * every parameter header. The wrapper then copies its arguments into the data slots and passes the
 * struct by reference to TransferData. After a successful transfer, any ref arguments are read
 * back from their slots and the return slot becomes the result. Nothing is shared between calls
 * except the static method-ID fields.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Builds one fixed-layout client message per control method and sends it through
    /// VELRETORInternal.Interface.TransferData; each wrapper returns 0 when the transfer itself
    /// fails, so 0 cannot be told apart from a control-side result of 0.
    /// </summary>
    internal class ActiveToolCompSerialize
    {
        /// <summary>
        /// Field order is the message order: the method header first, then for each parameter a
        /// sParData header directly followed by its value, with the return slot last. Sequential
        /// layout keeps this order when the struct goes by reference to TransferData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)] 
        private struct s_70501
        {
            public InterfaceConfig.sBuffData MethodID;

            /// <summary>
            /// Each parameter header records a direction and the byte size of the value right after
            /// it; here Length 4 matches the int in ch_Data.
            /// </summary>
            public InterfaceConfig.sParData ch_Head;
            public int ch_Data;

            public InterfaceConfig.sParData cell_Head;
            public int cell_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            /// <summary>
            /// Init has to run before any data slot is filled. A new struct has every header
            /// zeroed, so skipping it would send method ID 0 and zero-length parameters.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_SetLengthCorrCell;
                // NumOfParams counts the return slot as well: ch, cell and the return give 3.
                MethodID.NumOfParams = 3;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;//int 

                cell_Head.Dir = InterfaceConfig.eDataDir.d_in;
                cell_Head.Length = 4;//int 

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;//int 
                // The return slot is preset so it holds a known value going into the transfer.
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same pattern as s_70501 with an axis int and an 8-byte double added, so four slots are
        /// counted including the return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)] 
        private struct s_70502
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public int ch_Data;

            public InterfaceConfig.sParData ax_Head;
            public int ax_Data;

            public InterfaceConfig.sParData val_Head;
            public double val_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetLengthValue;
                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;//int 

                ax_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ax_Head.Length = 4;//int 

                // GetLengthValue copies val_Data back into its ref argument after the transfer, so
                // whatever this slot holds then becomes the caller's val.
                val_Head.Dir = InterfaceConfig.eDataDir.d_in;//out
                val_Head.Length = 8;//double

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;//int 
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)] 
        private struct s_70503
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public int ch_Data;

            public InterfaceConfig.sParData ax_Head;
            public int ax_Data;

            public InterfaceConfig.sParData val_Head;
            public double val_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetLengthValue;
                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;//int 

                ax_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ax_Head.Length = 4;//int 

                val_Head.Dir = InterfaceConfig.eDataDir.d_in;
                val_Head.Length = 8;//double

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;//int 
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Here the third value is an int and the return slot is one byte, which matches the byte
        /// that GetLengthIndex returns.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70504
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public int ch_Data;

            public InterfaceConfig.sParData ax_Head;
            public int ax_Data;

            public InterfaceConfig.sParData val_Head;
            public int val_Data;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetLengthIndex;
                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;//int 

                ax_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ax_Head.Length = 4;//int 

                val_Head.Dir = InterfaceConfig.eDataDir.d_in;
                val_Head.Length = 4;//int

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;//byte
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)] 
        private struct s_70505
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public int ch_Data;

            public InterfaceConfig.sParData ax_Head;
            public int ax_Data;

            public InterfaceConfig.sParData val_Head;
            public int val_Data;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetLengthIndex;
                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;//int 

                ax_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ax_Head.Length = 4;//int 

                val_Head.Dir = InterfaceConfig.eDataDir.d_in;
                val_Head.Length = 4;//int 

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;//byte
                Return_Data = 0;
            }
        }

        /// <summary>
        /// The tn and li slots have the same int layout; GetToolIndex sends their current values
        /// and copies both slots back into its ref arguments.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)] 
        private struct s_70506
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public int ch_Data;

            public InterfaceConfig.sParData tn_Head;
            public int tn_Data;

            public InterfaceConfig.sParData li_Head;
            public int li_Data;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetToolIndex;
                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;//int

                tn_Head.Dir = InterfaceConfig.eDataDir.d_in;//out
                tn_Head.Length = 4;//int 

                li_Head.Dir = InterfaceConfig.eDataDir.d_in;//out
                li_Head.Length = 4;//int 

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;//byte
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)] 
        private struct s_70507
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public int ch_Data;

            public InterfaceConfig.sParData tn_Head;
            public int tn_Data;

            public InterfaceConfig.sParData li_Head;
            public int li_Data;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetToolIndex;
                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;//int

                tn_Head.Dir = InterfaceConfig.eDataDir.d_in;
                tn_Head.Length = 4;//int 

                li_Head.Dir = InterfaceConfig.eDataDir.d_in;
                li_Head.Length = 4;//int 

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;//byte
                Return_Data = 0;
            }
        }

        /// <summary>
        /// The U1 attribute marshals the signed shift index as a single byte; the value slot is an
        /// 8-byte double.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)] 
        private struct s_70508
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData shift_Head;
            [MarshalAs(UnmanagedType.U1)]
            public SByte shift_Data;

            public InterfaceConfig.sParData phax_Head;
            public int phax_Data;

            public InterfaceConfig.sParData val_Head;
            public double val_Data;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetWorkShiftSet;
                MethodID.NumOfParams = 4;

                shift_Head.Dir = InterfaceConfig.eDataDir.d_in;
                shift_Head.Length = 4;//int 

                phax_Head.Dir = InterfaceConfig.eDataDir.d_in;
                phax_Head.Length = 4;//int 

                val_Head.Dir = InterfaceConfig.eDataDir.d_in;
                val_Head.Length = 8;//double

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;//byte
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Both flags carry U1, so each bool is marshalled as one byte, matching its Length of 1;
        /// without the attribute a bool field in a struct is marshalled as a four-byte value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)] 
        private struct s_70509
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Ch_Head;
            public int Ch_Data;

            public InterfaceConfig.sParData WorkOffs_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool WorkOffs_Data;

            public InterfaceConfig.sParData ToolComp_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool ToolComp_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_RefreshWorkOffsAndToolComp;
                MethodID.NumOfParams = 4;

                Ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Ch_Head.Length = 4;//int 

                WorkOffs_Head.Dir = InterfaceConfig.eDataDir.d_in;
                WorkOffs_Head.Length = 1;//byte 

                ToolComp_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ToolComp_Head.Length = 1;//byte 

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;//byte
                // This return slot starts at -1 instead of 0; RefreshWorkOffsAndToolComp keeps
                // only its low byte.
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Read counterpart of s_70508 with the same field layout; in this message only val is
        /// marked d_out, and GetWorkShiftSet copies that slot back to the caller.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70510
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData shift_Head;
            [MarshalAs(UnmanagedType.U1)]
            public SByte shift_Data;

            public InterfaceConfig.sParData phax_Head;
            public int phax_Data;

            public InterfaceConfig.sParData val_Head;
            public double val_Data;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetWorkShiftSet;
                MethodID.NumOfParams = 4;

                shift_Head.Dir = InterfaceConfig.eDataDir.d_in;
                shift_Head.Length = 4;//int 

                phax_Head.Dir = InterfaceConfig.eDataDir.d_in;
                phax_Head.Length = 4;//int 

                val_Head.Dir = InterfaceConfig.eDataDir.d_out;//out
                val_Head.Length = 8;//double

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;//byte
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Method ID read by s_70501.Init; SetLengthCorrCell below builds, sends and unpacks that
        /// message.
        /// </summary>
        private static uint M_SetLengthCorrCell = 70501;

        /// <summary>
        /// Sends ch and cell unchanged, with no range check on this side, and returns the int from
        /// the return slot.
        /// </summary>
        public static int SetLengthCorrCell(int ch, int cell) //068_Tool_SetLengthCorrectionCell	char_data64_t *	device	-	in	int *	1base
        {
            // A fresh local struct on each call, so no slot values carry over from an earlier
            // call.
            s_70501 clientData = new s_70501();
            clientData.Init();//必须先初始化

            //in
            clientData.ch_Data = ch;
            clientData.cell_Data = cell;

            // TransferData takes the struct by reference, which is how the return slot and any
            // output slots come back in clientData.
            if (!VELRETORInternal.Interface.TransferData(ref clientData))
            {
                return 0;//defualt fail 
            }

            //ret
            return clientData.Return_Data;
        }

        private static uint M_GetLengthValue = 70502;

        /// <summary>
        /// val goes both ways. Its current value is sent in val_Data, and after a successful
        /// transfer val is overwritten with what the slot holds. If the transfer fails, the
        /// caller's val is left as it was.
        /// </summary>
        public static int GetLengthValue(int ch, int ax, ref double val)
        {
            s_70502 clientData = new s_70502();
            clientData.Init();//必须先初始化

            //in
            clientData.ch_Data = ch;
            clientData.ax_Data = ax;
            clientData.val_Data = val;

            if (!VELRETORInternal.Interface.TransferData(ref clientData))
            {
                return 0;//defualt fail 
            }

            //out
            val = clientData.val_Data;
            //ret
            return clientData.Return_Data;
        }

        private static uint M_SetLengthValue = 70503;

        public static int SetLengthValue(int ch, int ax, double val)
        {
            s_70503 clientData = new s_70503();
            clientData.Init();//必须先初始化

            //in
            clientData.ch_Data = ch;
            clientData.ax_Data = ax;
            clientData.val_Data = val;

            if (!VELRETORInternal.Interface.TransferData(ref clientData))
            {
                return 0;//defualt fail 
            }

            //ret
            return clientData.Return_Data;
        }

        private static uint M_GetLengthIndex = 70504;

        /// <summary>
        /// Same flow as GetLengthValue, but with an int value and a byte result. For example, if
        /// the transfer fails the method returns 0 and val keeps the value the caller passed in.
        /// </summary>
        public static byte GetLengthIndex(int ch, int ax, ref int val)
        {
            s_70504 clientData = new s_70504();
            clientData.Init();//必须先初始化

            //in
            clientData.ch_Data = ch;
            clientData.ax_Data = ax;
            clientData.val_Data = val;

            if (!VELRETORInternal.Interface.TransferData(ref clientData))
            {
                return 0;//defualt fail 
            }

            //out
            val = clientData.val_Data;
            //ret
            return clientData.Return_Data;
        }

        private static uint M_SetLengthIndex = 70505;

        public static byte SetLengthIndex(int ch, int ax, int val)
        {
            s_70505 clientData = new s_70505();
            clientData.Init();//必须先初始化

            //in
            clientData.ch_Data = ch;
            clientData.ax_Data = ax;
            clientData.val_Data = val;

            if (!VELRETORInternal.Interface.TransferData(ref clientData))
            {
                return 0;//defualt fail 
            }

            //ret
            return clientData.Return_Data;
        }

        private static uint M_GetToolIndex = 70506;

        /// <summary>
        /// tn and li are sent with their current values, and both are replaced only when the
        /// transfer succeeds.
        /// </summary>
        public static byte GetToolIndex(int ch, ref int tn, ref int li)
        {
            s_70506 clientData = new s_70506();
            clientData.Init();//必须先初始化

            //in
            clientData.ch_Data = ch;
            clientData.tn_Data = tn;
            clientData.li_Data = li;

            if (!VELRETORInternal.Interface.TransferData(ref clientData))
            {
                return 0;//defualt fail 
            }

            //out
            tn = clientData.tn_Data;
            li = clientData.li_Data;
            //ret
            return clientData.Return_Data;
        }

        private static uint M_SetToolIndex = 70507;

        /// <summary>
        /// Set calls copy nothing back; only the one-byte return slot reaches the caller.
        /// </summary>
        public static byte SetToolIndex(int ch, int tn, int li)
        {
            s_70507 clientData = new s_70507();
            clientData.Init();//必须先初始化

            //in
            clientData.ch_Data = ch;
            clientData.tn_Data = tn;
            clientData.li_Data = li;

            if (!VELRETORInternal.Interface.TransferData(ref clientData))
            {
                return 0;//defualt fail 
            }

            //ret
            return clientData.Return_Data;
        }

        private static uint M_SetWorkShiftSet = 70508;

        /// <summary>
        /// shiftInd is signed but goes out as one byte. The byte result is the return slot that the
        /// trailing comment marks as a bool.
        /// </summary>
        public static byte SetWorkShiftSet(SByte shiftInd, int phax, double val)
        {
            s_70508 clientData = new s_70508();
            clientData.Init();//必须先初始化

            //in
            clientData.shift_Data = shiftInd;//per<
            clientData.phax_Data = phax;//per<
            clientData.val_Data = val;//per<

            if (!VELRETORInternal.Interface.TransferData(ref clientData))
            {
                return 0;//defualt fail 
            }

            //ret
            return clientData.Return_Data;//bool
        }

        private static uint M_RefreshWorkOffsAndToolComp = 70509;

        /// <summary>
        /// Sends the channel and two one-byte flags that choose what to refresh.
        /// </summary>
        public static int RefreshWorkOffsAndToolComp(int iCh, bool iWorkOffs, bool iToolComp)
        {
            s_70509 clientData = new s_70509();
            clientData.Init();//必须先初始化

            //in
            clientData.Ch_Data = iCh;//per<
            clientData.WorkOffs_Data = iWorkOffs;//per<
            clientData.ToolComp_Data = iToolComp;

            // On success only the low byte of the int return slot is kept, so the result lies
            // between 0 and 255. If that byte still held the preset -1 (0xFFFFFFFF), the method
            // would return 255.
            if (!VELRETORInternal.Interface.TransferData(ref clientData))
            {
                return 0;//defualt fail 
            }

            //ret
            return clientData.Return_Data & 0xFF;//per<
        }

        private static uint M_GetWorkShiftSet = 70510;

        /// <summary>
        /// val is sent as given and is replaced from the d_out slot only after a successful
        /// transfer.
        /// </summary>
        public static byte GetWorkShiftSet(SByte shiftInd, int phax, ref double val)
        {
            s_70510 clientData = new s_70510();
            clientData.Init();//必须先初始化

            //in
            clientData.shift_Data = shiftInd;
            clientData.phax_Data = phax;
            clientData.val_Data = val;

            if (!VELRETORInternal.Interface.TransferData(ref clientData))
            {
                return 0;//defualt fail 
            }

            //out
            val = clientData.val_Data;
            //ret
            return clientData.Return_Data;//bool
        }
    }
}
