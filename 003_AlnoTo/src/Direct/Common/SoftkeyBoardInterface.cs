/*
 * Routes soft machine-keyboard operations (LED and button state, button enable, touch, feed axis
 * maximum, hand wheel) either to a native library or across a serialized interface, depending on
 * `Config.HMIClientMode`. `SwMachineKeyb` is the public entry point and reads the flag on every
 * call, so a mode change takes effect on the next call. In client mode, `SwMachineKeybSerialize`
 * packs the arguments into a fixed-layout record and hands it to `VELRETORInternal.Interface`.
 * That record holds a method ID, a header per parameter and a return slot. Otherwise,
 * `SwMachineKeybDLL` calls `NCTrtlib.dll` exports that have the same parameter lists. Every
 * operation returns a single byte.
 */
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Common
{
    public class SwMachineKeyb
    {
        /// <summary>
        /// The four ref values go out as inputs and are overwritten with what the call hands back.
        /// In client mode they keep their old values when the transfer fails, and the method then
        /// returns 0.
        /// </summary>
        public static byte GetDispLed(int index ,ref int keybLow, ref int keybHigh, ref short yaxley, ref short spindle)
        {
            if (Config.HMIClientMode)
            {
                return SwMachineKeybSerialize.GetDispLed(index, ref keybLow, ref keybHigh, ref yaxley, ref spindle);
            }
            else
            {
                return SwMachineKeybDLL.GetDispLed(index, ref keybLow, ref keybHigh, ref yaxley, ref spindle);
            }
        }

        /// <summary>
        /// Same argument set as GetDispLed, but passed by value, so nothing comes back to the
        /// caller except the byte result.
        /// </summary>
        public static byte SetDispBtn(int index, int keybLow, int keybHigh, short yaxley, short spindle)
        {
            if (Config.HMIClientMode)
            {
                return SwMachineKeybSerialize.SetDispBtn(index, keybLow, keybHigh, yaxley, spindle);
            }
            else
            {
                return SwMachineKeybDLL.SetDispBtn(index, keybLow, keybHigh, yaxley, spindle);
            }
        }

        public static byte SetEnableBtn(int index, bool enable)
        {
            if (Config.HMIClientMode)
            {
                return SwMachineKeybSerialize.SetEnableBtn(index, enable);
            }
            else
            {
                return SwMachineKeybDLL.SetEnableBtn(index, enable);
            }
        }

        public static byte SetTouchBtn(int index, int tp)
        {
            if (Config.HMIClientMode)
            {
                return SwMachineKeybSerialize.SetTouchBtn(index, tp);
            }
            else
            {
                return SwMachineKeybDLL.SetTouchBtn(index, tp);
            }
        }

        public static byte SetFeedAxleyMax(short yaxley)
        {
            if (Config.HMIClientMode)
            {
                return SwMachineKeybSerialize.SetFeedAxleyMax(yaxley);
            }
            else
            {
                return SwMachineKeybDLL.SetFeedAxleyMax(yaxley);
            }
        }

        /// <summary>
        /// In client mode these arguments map by position: yaxley goes to the record's HwAxis field
        /// and spindle to HwIncr.
        /// </summary>
        public static byte SetHandWheelValue(int index, int wheel, short yaxley, short spindle)
        {
            if (Config.HMIClientMode)
            {
                return SwMachineKeybSerialize.SetHandWheelValue(index, wheel, yaxley, spindle);
            }
            else
            {
                return SwMachineKeybDLL.SetHandWheelValue(index, wheel, yaxley, spindle);
            }
        }
    }

    /// <summary>
    /// Each import is called by the facade with its arguments unchanged, so every signature here
    /// must stay identical to its facade method.
    /// </summary>
    class SwMachineKeybDLL
    {
        /// <summary>
        /// SetLastError lets the caller read the native error code through
        /// Marshal.GetLastWin32Error right after a call; Cdecl must match how the export was built
        /// or the stack is left unbalanced.
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetDispLed(int index, ref int keybLow, ref int keybHigh, ref short yaxley, ref short spindle);

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetDispBtn(int index , int keybLow , int keybHigh , short yaxley , short spindle);

        /// <summary>
        /// Without a MarshalAs attribute, bool here uses the default 4-byte BOOL marshaling, while
        /// the serialized record sends enable as one byte.
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetEnableBtn(int index, bool enable);

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetTouchBtn(int index , int tp);

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetFeedAxleyMax(short yaxley);

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetHandWheelValue(int index, int wheel, short yaxley, short spindle);
    }

    /// <summary>
    /// Each public method here fills one private record type, whose numeric suffix equals the
    /// method ID it carries, then sends it and reads Return_Data back. A failed transfer yields 0,
    /// the same value Init leaves in Return_Data, so callers cannot tell a transfer failure from a
    /// returned 0.
    /// </summary>
    class SwMachineKeybSerialize
    {
        /// <summary>
        /// Method IDs written into each record's MethodID header by Init; the receiving side
        /// selects the operation by this number, so each value must stay unique and match its
        /// record.
        /// </summary>
        private static uint M_GetDispLed              = 10301;
        private static uint M_SetDispBtn              = 10302;
        private static uint M_SetEnableBtn            = 10303;
        private static uint M_SetTouchBtn             = 10304;
        private static uint M_SetFeedAxleyMax         = 10305;
        private static uint M_SetHandWheelValue       = 10306;

        /// <summary>
        /// Sequential layout fixes the field order in memory, so each parameter's header sits
        /// directly before its data field and the return slot comes last. Every header's Length
        /// must equal the size of the data field that follows it (int 4, short 2, byte 1).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10301
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData  index_Head;    public int index_Data;
            public InterfaceConfig.sParData  keybLow_Head;  public int keybLow_Data;
            public InterfaceConfig.sParData  keybHigh_Head; public int keybHigh_Data;
            public InterfaceConfig.sParData  yaxley_Head;   public short yaxley_Data;
            public InterfaceConfig.sParData  spindle_Head;  public short spindle_Data;
            public InterfaceConfig.sParData  Return_Head;   public byte Return_Data;

            /// <summary>
            /// NumOfParams counts the return slot as a parameter: five inputs plus the return give
            /// 6. Every header, including those for values GetDispLed copies back, is marked d_in;
            /// only the return header is d_ret.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetDispLed;
                MethodID.NumOfParams = 6;

                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 4;

                keybLow_Head.Dir = InterfaceConfig.eDataDir.d_in;
                keybLow_Head.Length = 4;

                keybHigh_Head.Dir = InterfaceConfig.eDataDir.d_in;
                keybHigh_Head.Length = 4;

                yaxley_Head.Dir = InterfaceConfig.eDataDir.d_in;
                yaxley_Head.Length = 2;

                spindle_Head.Dir = InterfaceConfig.eDataDir.d_in;
                spindle_Head.Length = 2;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                this.Return_Data = 0;
            }
        }
        public static byte GetDispLed (int index, ref int keybLow, ref int keybHigh, ref short yaxley, ref short spindle)
        {
            // A new record starts all-zero. Init fills only the headers and Return_Data, so
            // without it the record would go out with a zero method ID and zero lengths.
            s_10301 func = new s_10301();
            func.Init();

            func.index_Data = index;
            func.keybLow_Data = keybLow;
            func.keybHigh_Data = keybHigh;
            func.yaxley_Data = yaxley;
            func.spindle_Data = spindle;

            // This uses TransferStatusData, as SetHandWheelValue does, while the other setters use
            // TransferData. On failure the ref arguments are left as the caller passed them.
            if (!VELRETORInternal.Interface.TransferStatusData<s_10301>(ref func))
            {
                return 0;
            }
            // After a successful transfer, the record's data fields are written back to the
            // caller's variables, then the returned byte is taken from Return_Data.
            keybLow = func.keybLow_Data;
            keybHigh = func.keybHigh_Data;
            yaxley = func.yaxley_Data;
            spindle = func.spindle_Data;

            return func.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10302
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData  index_Head;    public int index_Data;
            public InterfaceConfig.sParData  keybLow_Head;  public int keybLow_Data;
            public InterfaceConfig.sParData  keybHigh_Head; public int keybHigh_Data;
            public InterfaceConfig.sParData  yaxley_Head;   public short yaxley_Data;
            public InterfaceConfig.sParData  spindle_Head;  public short spindle_Data;
            public InterfaceConfig.sParData  Return_Head;   public byte  Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetDispBtn;
                MethodID.NumOfParams = 6;

                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 4;

                keybLow_Head.Dir = InterfaceConfig.eDataDir.d_in;
                keybLow_Head.Length = 4;

                keybHigh_Head.Dir = InterfaceConfig.eDataDir.d_in;
                keybHigh_Head.Length = 4;

                yaxley_Head.Dir = InterfaceConfig.eDataDir.d_in;
                yaxley_Head.Length = 2;

                spindle_Head.Dir = InterfaceConfig.eDataDir.d_in;
                spindle_Head.Length = 2;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                this.Return_Data = 0;
            }
        }
        public static byte SetDispBtn(int index, int keybLow, int keybHigh, short yaxley, short spindle)
        {
            s_10302 func = new s_10302();
            func.Init();

            func.index_Data = index;
            func.keybLow_Data = keybLow;
            func.keybHigh_Data = keybHigh;
            func.yaxley_Data = yaxley;
            func.spindle_Data = spindle;

            // Only Return_Data is read back after this transfer; the data fields are not copied
            // anywhere.
            if (!VELRETORInternal.Interface.TransferData<s_10302>(ref func))
            {
                return 0;
            }

            return func.Return_Data;
        }
         
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10303
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData  index_Head;    public int index_Data;
            /// <summary>
            /// U1 makes the bool occupy one byte in the record, matching enable_Head.Length of 1.
            /// </summary>
            public InterfaceConfig.sParData  enable_Head;   [MarshalAs(UnmanagedType.U1)] public bool enable_Data;
            public InterfaceConfig.sParData  Return_Head;   public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetEnableBtn;
                // Two inputs plus the return slot give 3.
                MethodID.NumOfParams = 3;

                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 4;

                enable_Head.Dir = InterfaceConfig.eDataDir.d_in;
                enable_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                this.Return_Data = 0;
            }
        }
        public static byte SetEnableBtn (int index, bool enable)
        {
            s_10303 func = new s_10303();
            func.Init();

            func.index_Data = index;
            func.enable_Data = enable;

            if (!VELRETORInternal.Interface.TransferData<s_10303>(ref func))
            {
                return 0;
            }
            
            return func.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10304
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData  index_Head;    public int index_Data;
            public InterfaceConfig.sParData  tp_Head;       public int tp_Data;
            public InterfaceConfig.sParData  Return_Head;   public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetTouchBtn;
                MethodID.NumOfParams = 3;

                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 4;

                tp_Head.Dir = InterfaceConfig.eDataDir.d_in;
                tp_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                this.Return_Data = 0;
            }
        }
        public static byte SetTouchBtn (int index, int tp)
        {
            s_10304 func = new s_10304();
            func.Init();

            func.index_Data = index;
            func.tp_Data = tp;

            if (!VELRETORInternal.Interface.TransferData<s_10304>(ref func))
            {
                return 0;
            }

            return func.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10305
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData  yaxley_Head;   public short yaxley_Data;
            public InterfaceConfig.sParData  Return_Head;   public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetFeedAxleyMax;
                // One input plus the return slot give 2.
                MethodID.NumOfParams = 2;

                yaxley_Head.Dir = InterfaceConfig.eDataDir.d_in;
                yaxley_Head.Length = 2;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                this.Return_Data = 0;
            }
        }
        public static byte SetFeedAxleyMax (short yaxley)
        {
            s_10305 func = new s_10305();
            func.Init();

            func.yaxley_Data = yaxley;

            if (!VELRETORInternal.Interface.TransferData<s_10305>(ref func))
            {
                return 0;
            }

            return func.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10306
        {
            public InterfaceConfig.sBuffData MethodID;
            /// <summary>
            /// These data fields lack the _Data suffix the other records use. The wrapper below
            /// assigns them by these names.
            /// </summary>
            public InterfaceConfig.sParData  index_Head;   public int index;
            public InterfaceConfig.sParData  wheel_Head;   public int wheel;
            public InterfaceConfig.sParData  HwAxis_Head;  public short HwAxis;
            public InterfaceConfig.sParData  HwIncr_Head;  public short HwIncr;
            public InterfaceConfig.sParData  Return_Head;  public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetHandWheelValue;
                // Four inputs plus the return slot give 5.
                MethodID.NumOfParams = 5;

                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 4;

                wheel_Head.Dir = InterfaceConfig.eDataDir.d_in;
                wheel_Head.Length = 4;

                HwAxis_Head.Dir = InterfaceConfig.eDataDir.d_in;
                HwAxis_Head.Length = 2;

                HwIncr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                HwIncr_Head.Length = 2;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                this.Return_Data = 0;
            }
        }
        public static byte SetHandWheelValue (int index, int wheel, short HwAxis, short HwIncr)
        {
            s_10306 func = new s_10306();
            func.Init();

            func.index = index;
            func.wheel = wheel;
            func.HwAxis = HwAxis;
            func.HwIncr = HwIncr;

            // On a failed transfer, 0 is returned and no other value reaches the caller.
            if (!VELRETORInternal.Interface.TransferStatusData<s_10306>(ref func))
            {
                return 0;
            }

            return func.Return_Data;
        }
    }
}
