/*
 * Reads a channel buffer's positions, its block data and its per-channel fields, either straight
 * from the native library or, in HMI client mode, by sending a request message through
 * VELRETORInternal.Interface.TransferData. BufferWatch is the public entry point. Each of its
 * methods reads Config.HMIClientMode on every call and forwards the same arguments to
 * BufferWatchDLL or BufferWatchSerialize. The client path packs the arguments into a sequential
 * struct, whose Init must run first, and sends it. On success it copies the returned values back
 * into the ref arguments; on failure those arguments keep the caller's values.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Development
{
    public class BufferWatch
    {
        /// <remarks>
        /// Watches Positions of Buffer - Purpose: Block client shows data of the channels
        /// including last Flag that says movement over "last" position. If this is true: 
        /// client knows that is movinf faster than it reads the channels: jump back
        /// </remarks>
        public static void Watch(ref int popIndex, ref int pushIndex, ref int ChannelNumb, ref IntPtr Block)
        {
            // The mode is checked on each call, so a change to Config.HMIClientMode at run time
            // takes effect on the next call. In client mode Block receives a newly allocated BSTR;
            // in direct mode it receives whatever pointer the native function writes into it.
            if (Config.HMIClientMode)
                BufferWatchSerialize.Watch(ref popIndex, ref pushIndex, ref ChannelNumb, ref Block);
            else
                BufferWatchDLL.Watch(ref popIndex, ref pushIndex, ref ChannelNumb, ref Block);
        }

        /// <summary>
        /// Function: read buffer field channel by channel (active by checkbox)
        /// Mehtodd marks channels that are inactive (inactive = not requested in UI block data)
        /// </summary>
        public static byte WatchOnTheFly(byte iChecked, ref int ChannelNumb)
        {
            // In client mode a failed transfer yields 0, the same value a successful reply may
            // carry, and leaves ChannelNumb unchanged.
            if (Config.HMIClientMode)
                return BufferWatchSerialize.WatchOnTheFly(iChecked, ref ChannelNumb);
            else
                return BufferWatchDLL.WatchOnTheFly(iChecked, ref ChannelNumb);
        }

        /// <summary>
        /// Function: read buffer field channel by channel (put out as interger values)
        /// </summary>
        public static byte GetChannelFields(int ch, ref IntPtr data, int iBuffLength)
        {
            // Both paths write into the buffer the caller supplied and leave data itself as it
            // is; the direct path passes it by value to native code.
            if (Config.HMIClientMode)
                return BufferWatchSerialize.GetChannelFields(ch, ref data, iBuffLength);
            else
                return BufferWatchDLL.GetChannelFields(ch, data, iBuffLength);
        }
    }

    /// <summary>
    /// Bindings to the native exports, declared with cdecl calling; the C# names differ from the
    /// export names given in EntryPoint. SetLastError lets a caller read the native error code with
    /// Marshal.GetLastWin32Error right after a call.
    /// </summary>
    class BufferWatchDLL
    {
        //DLL Prototypes
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "PufferWatch")]
        public static extern void Watch(ref int popIndex, ref int pushIndex, ref int ChannelNumb, ref IntPtr Block);

        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "PufferWatchOnTheFly")]
        public static extern byte WatchOnTheFly(byte iChecked, ref int ChannelNumb);

        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "GetChannelFields")]
        public static extern byte GetChannelFields(int ch, IntPtr data, int iBuffLength);
    }
    
    /// <summary>
    /// Each method here builds one request struct and calls its Init to set the method ID and
    /// parameter headers. It copies the arguments in and sends the struct with TransferData, which
    /// fills the same struct with the reply. The constants below are the IDs written into each
    /// request's MethodID header.
    /// </summary>
    class BufferWatchSerialize
    {
        static uint
            M_PufferWatch = 100101,
            M_PufferWatchOnTheFly = 100102,
            M_GetChannelFields = 100103;

        /// <summary>
        /// Field order is the message layout: the method header, then a header and a value for each
        /// parameter, then the return slot. With CharSet.Unicode, Block_Data is stored inline as
        /// 32000 UTF-16 characters, so the struct is large.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100101
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData popIndex_Head;
            public int popIndex_Data;
            public InterfaceConfig.sParData pushIndex_Head;
            public int pushIndex_Data;
            public InterfaceConfig.sParData ChannelNumb_Head;
            public int ChannelNumb_Data;
            public InterfaceConfig.sParData Block_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32000)]
            public string Block_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            /// <summary>
            /// A new struct is all zeros, so without Init the request would carry no method ID and
            /// no parameter directions or lengths.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_PufferWatch;
                MethodID.NumOfParams = 5;
                popIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                popIndex_Head.Length = 4;
                pushIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                pushIndex_Head.Length = 4;
                ChannelNumb_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChannelNumb_Head.Length = 4;
                Block_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Block_Head.Length = 1024;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100102
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData iChecked_Head;
            public byte iChecked_Data;
            public InterfaceConfig.sParData ChannelNumb_Head;
            public int ChannelNumb_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_PufferWatchOnTheFly;
                MethodID.NumOfParams = 3;
                iChecked_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iChecked_Head.Length = 4;
                ChannelNumb_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChannelNumb_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100103
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData ch_Head;
            public int ch_Data;
            public InterfaceConfig.sParData data_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32000)]
            public string data_Data;
            public InterfaceConfig.sParData iBuffLength_Head;
            public int iBuffLength_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetChannelFields;
                MethodID.NumOfParams = 4;
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                data_Head.Length = 1024;
                iBuffLength_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iBuffLength_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        public static void Watch(ref int popIndex, ref int pushIndex, ref int ChannelNumb, ref IntPtr Block)
        {
            // create Structure
            s_100101 S100101 = new s_100101();
            // init it
            S100101.Init();

            S100101.popIndex_Data = popIndex;
            S100101.pushIndex_Data = pushIndex;
            S100101.ChannelNumb_Data = ChannelNumb;

            // On failure the method returns at once, and popIndex, pushIndex, ChannelNumb and
            // Block keep the values the caller passed.
            if (!VELRETORInternal.Interface.TransferData<s_100101>(ref S100101))
                return;
            else
            {
                popIndex = S100101.popIndex_Data;
                pushIndex = S100101.pushIndex_Data;
                ChannelNumb = S100101.ChannelNumb_Data;
                // Marshal.StringToBSTR allocates a new unmanaged string on each successful call;
                // the caller owns it and releases it with Marshal.FreeBSTR.
                Block = Marshal.StringToBSTR(S100101.Block_Data);

                return;
            }
        }

        public static byte WatchOnTheFly(byte iChecked, ref int ChannelNumb)
        {
            // create Structure
            s_100102 S100102 = new s_100102();
            // init it
            S100102.Init();

            S100102.iChecked_Data = iChecked;
            S100102.ChannelNumb_Data = ChannelNumb;
            
            if (!VELRETORInternal.Interface.TransferData<s_100102>(ref S100102))
                return (byte)0;
            else
            {
                ChannelNumb = S100102.ChannelNumb_Data;

                return S100102.Return_Data;
            }
        }

        public static byte GetChannelFields(int ch, ref IntPtr data, int iBuffLength)
        {
            // create Structure
            s_100103 S100103 = new s_100103();
            // init it
            S100103.Init();

            S100103.ch_Data = ch;
            // data may be IntPtr.Zero or a buffer of at least iBuffLength bytes; its contents
            // are read as UTF-16 characters before sending.
            S100103.data_Data = (data == IntPtr.Zero || iBuffLength <= 0)
                ? null
                : Marshal.PtrToStringUni(data, iBuffLength / 2);
            // The length is sent as given, even when no text was read from data because it was
            // zero or the length was not positive.
            S100103.iBuffLength_Data = iBuffLength;

            if (!VELRETORInternal.Interface.TransferData<s_100103>(ref S100103))
                return 0;
            else
            {
                // The text is copied into the caller's buffer, as the direct path writes it, cut to
                // iBuffLength bytes including a two-byte terminator; data itself is not replaced.
                if (data != IntPtr.Zero && iBuffLength >= 2)
                {
                    char[] text = (S100103.data_Data ?? string.Empty).ToCharArray();
                    // One character of room is kept for the terminator. With iBuffLength 10 and a
                    // 7-character reply, count is min(7, 4) = 4, so 8 bytes of text land at
                    // offsets 0 to 7 and the zero terminator at offsets 8 and 9. A null reply
                    // writes only the terminator.
                    int count = System.Math.Min(text.Length, iBuffLength / 2 - 1);
                    Marshal.Copy(text, 0, data, count);
                    Marshal.WriteInt16(data, count * 2, 0);
                }

                // The reply's return byte is passed back only after a successful transfer; a
                // failed one yields 0.
                return S100103.Return_Data;
            }
        }
    }
}
