using System;
using System.Runtime.InteropServices;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo.Direct.Common
{
    public class Messages
    {
        /// <summary>
        /// Longest text parameter in characters; the inline buffer in Ps reserves one more
        /// character for the terminating null.
        /// </summary>
        public const int StrSize = 255;       

        public enum tMsgT
        {
            SetWlg,
            SetMsg,
            RstMsg,
            SetAlr,
            RstAlr,
            WlgStart,
            WlgEnd
        }

        /// <summary>
        /// Sequential Unicode layout has to match the native message structure byte for byte.
        /// Reordering, adding or removing fields shifts every later field in native calls and in
        /// the server buffers that embed this struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct tMessage
        {
            [MarshalAs(UnmanagedType.I4)] public tMsgT T;

            /// <summary>
            /// Code is a property and takes no space in the layout, so this field keeps its slot.
            /// Removing it moves every following field by four bytes.
            /// </summary>
            private int Code_old; // Zachovanie velkosti struktury pre volania z C++

            /// <summary>
            /// The combined code is built from the parts, not read from the runtime.
            /// </summary>
            public int Code
            {
                get
                {
                    // Example: Ch=1, Gr=2, Nr=345, Ind=6 gives 1000000 + 200000 + 34500 + 6 =
                    // 1234506. The parts stay distinct only while Ind < 100, Nr < 1000 and Gr <
                    // 10.
                    return Ch * 1000000 + Gr * 100000 + Nr * 100 + Ind;
                }
            }            

            public int Ch;
            public int Gr;
            public int Nr;
            public int Ind;
            public int Year;
            public int Month;
            public int Day;
            public int Hour;
            public int Min;
            public int Sec;
            public int Ms;
            public int P;
            public double Pd;
            public byte Prior;
            /// <summary>
            /// The runtime reads at most StrSize characters from this field, and longer text is cut
            /// to fit the buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = StrSize + 1)] public string Ps;
        };

        /// <summary>
        /// Zisti aktualny pocet hlaseni na Runtime zasobniku
        /// </summary>
        /// <returns>Pocet hlaseni na Runtime zasobniku</returns>
        public static int GetNumberOfRtMsg()
        {
            // Every public method here picks a path the same way: the server link in client mode,
            // otherwise direct native calls. Both paths must return the same codes.
            if (Config.HMIClientMode)
                return MessagesSerialize.GetNumberOfRtMsg();
            else
                return MessagesDLL.GetNumberOfRtMsg();
        }

        /// <summary>
        /// Vrati udaje o hlaseni so zadanym indexom
        /// </summary>
        /// <param name="iIndex">Index v poli hlaseni, od 0 do (GetNumberOfRtMsg() - 1)</param>
        /// <param name="oMessage">Vystupna struktura s informaciami o hlaseni</param>
        /// <returns>0 - vsetko O.K., -1 - neplatny index alebo vnutorna chyba</returns>
        public static int GetMsgToScreen(int iIndex, ref tMessage oMessage)
        {
            if (Config.HMIClientMode)
                return MessagesSerialize.GetMsgToScreen(iIndex, ref oMessage);
            else
                return MessagesDLL.GetMsgToScreen(iIndex, ref oMessage);
        }

        /// <summary>
        /// Nastavi novu spravu v programe z prostredia C#
        /// </summary>
        /// <param name="MsgT">Typ spravy</param>
        /// <param name="MsgG">Skupina spravy</param>
        /// <param name="MsgN">Cislo spravy</param>
        /// <param name="MsgI">Index spravy</param>
        /// <param name="MsgCh">Kanal</param>
        /// <param name="MsgP">Ciselny parameter spravy</param>
        /// <param name="MsgPd">Realny parameter spravy</param>
        /// <param name="MsgPs">Textovy parameter spravy</param>
        /// <returns>0 - vsetko O.K.; -1 - vnutorna chyba alebo nepodpora s CNC</returns>
        public static int SetMsgFromCSharp(tMsgT MsgT, int MsgG, int MsgN, int MsgI, int MsgCh, int MsgP, double MsgPd, string MsgPs)
        {
            // The timestamp is the caller's local time at the moment of the call, not the
            // runtime's clock.
            tMessage message = new tMessage();

            message.T = MsgT;
            message.Gr = MsgG;
            message.Nr = MsgN;
            message.Ind = MsgI;
            message.Ch = MsgCh;
            message.Year = DateTime.Now.Year;
            message.Month = DateTime.Now.Month;
            message.Day = DateTime.Now.Day;
            message.Hour = DateTime.Now.Hour;
            message.Min = DateTime.Now.Minute;
            message.Sec = DateTime.Now.Second;
            message.Ms = DateTime.Now.Millisecond;
            message.P = MsgP;
            message.Pd = MsgPd;
            message.Ps = MsgPs;

            // Passes the filled struct on to the overload, so both entry points share one
            // dispatch.
            return Messages.SetMsgFromCSharp(message);
        }

        /// <summary>
        /// Nastavi novu spravu v programe z prostredia C#
        /// </summary>
        /// <param name="iMessage">Informacie o hlaseni, ktore ma NC zadat do zoznamu hlaseni</param>
        /// <returns>0 - vsetko O.K.; -1 - vnutorna chyba alebo nepodpora s CNC</returns>
        public static int SetMsgFromCSharp(tMessage iMessage)
        {
            if (Config.HMIClientMode)
                return MessagesSerialize.SetMsgFromCSharp(iMessage);
            else
                return MessagesDLL.SetMsgFromCSharp(ref iMessage);
        }

        /// <summary>
        /// Nastavi priznak, ci je hlasenie konkretneho typu (alarm, warning) aktivne alebo neaktivne
        /// </summary>
        /// <param name="iIndex">Index hlasenia, kde zmenit priznak aktivne/neaktivne</param>
        /// <param name="Ch">Kanal, ak je 0, zmenia sa priznaky vo vsetkych kanaloch</param>
        /// <param name="Gr">Skupina hlasenia</param>
        /// <param name="Nr">Cislo hlasenia</param>
        /// <param name="Ind">Index hlasenia</param>
        /// <param name="Cancel">Ak je 1, nastavi sa hlasenie ako neaktivne, ak je 0, tak aktivne. Ak je 3, zmeni sa aktivne na neaktivne a inak</param>
        /// <returns>0 - hlasenie nie je zistene, 1 - hlasenie je zistene a zmenilo sa, 2 - hlasenie je zistene, ale nezmenilo sa</returns>
        public static int SetActMessage(int iIndex, int Ch, int Gr, int Nr, int Ind, byte Cancel)
        {
            if (Config.HMIClientMode)
                return MessagesSerialize.SetActMessage(iIndex, Ch, Gr, Nr, Ind, Cancel);
            else
                return MessagesDLL.SetActMessage(iIndex, Ch, Gr, Nr, Ind, Cancel);
        }

        /// <summary>
        /// Vrati cestu a nazov aktualneho log suboru
        /// </summary>
        /// <param name="oName">Vystupny string s nazvom log suboru</param>
        public static int GetCurrentLogFile(ref string oName)
        {
            if (Config.HMIClientMode)
                return MessagesSerialize.GetCurrentLogFile(ref oName);
            else
            {
                // The native call writes into this pointer. If it stays zero, PtrToStringUni
                // returns null and oName becomes null.
                IntPtr Address = IntPtr.Zero;
                int RetVal = MessagesDLL.GetCurrentLogFile(ref Address);
                // The text behind the pointer belongs to the native library. It is copied into a
                // managed string here and never freed on this side.
                oName = Marshal.PtrToStringUni(Address);
                return RetVal;
            }
        }

        /// <summary>
        /// Nastavi hodnotu priznaku v messagebox-e, priznak sa zonulujuje, ak je nastaveny na 1 a po preceeze v runtime je znova 0
        /// </summary>
        /// <param name="Ch">Kanal, V HMI je k dispozicii len jeden kanal a ten je kanal 0</param>
        /// <param name="iIndex">Index priznaku, aky je v definicii</param>
        /// <param name="setval">Hodnota priznaku</param>
        /// <returns>Vracia 0:OK; alebo chybu -1:NVRAM neporrtupna; -2:chyba indexu</returns>
        public static int SetNCMsgboxValue(Int16 Ch, Int16 iIndex, Int16 setval)
        {
            if (Config.HMIClientMode)
                return MessagesSerialize.SetNCMsgboxValue(Ch, iIndex, setval);
            else
                return MessagesDLL.SetNCMsgboxValue(Ch, iIndex, setval);
        }
    }

    /// <summary>
    /// The imports are spread over three native libraries, and all of them use cdecl. The library
    /// and entry point for each method must match its export, or the call fails at run time.
    /// </summary>
    class MessagesDLL
    {
        /// <summary>
        /// The string comes back as a raw pointer in Ps, so the caller must read it before the
        /// runtime reuses that memory.
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetRtMsg(
            ref Messages.tMsgT T,
            ref Int32 Ch,
            ref Int32 Gr,
            ref Int32 Nr,
            ref Int32 Ind,
            ref Int32 Year,
            ref Int32 Month,
            ref Int32 Day,
            ref Int32 Hour,
            ref Int32 Min,
            ref Int32 Sec,
            ref Int32 Ms,
            ref Int32 P,
            ref Double Pd,
            ref IntPtr Ps
            );

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetActMsg(
            Int32 Ch,
            Int32 Gr,
            Int32 Nr,
            Int32 Ind,
            byte Cancel
            );

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetNumberOfRtMsg();

        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetMsgToScreen(Int32 iIndex, ref Messages.tMessage oMessage);

        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetMsgFromCSharp(ref Messages.tMessage iMessage);

        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetActMessage(int iIndex, int Ch, int Gr, int Nr, int Ind, byte Cancel);

        /// <summary>
        /// The exported name differs from the managed method name, so EntryPoint has to stay.
        /// </summary>
        [DllImport("NCTrt.dll", EntryPoint = "GetCurrentLogFileAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetCurrentLogFile(ref IntPtr oName);

        /// <summary>
        /// Nastavi hodnotu priznaku v messagebox-e, priznak sa zonulujuje, ak je nastaveny na 1 a po preceeze v runtime je znova 0
        /// </summary>
        /// <param name="Ch">Kanal, V HMI je k dispozicii len jeden kanal a ten je kanal 0</param>
        /// <param name="iIndex">Index priznaku, aky je v definicii</param>
        /// <param name="setval">Hodnota priznaku</param>
        /// <returns>Vracia 0:OK; alebo chybu -1:NVRAM neporrtupna; -2:chyba indexu</returns>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetNCMsgboxValue(short Ch, short iIndex, short setval);
    }

    /// <summary>
    /// Each private struct below is one request buffer. It holds the method ID, then a head and
    /// data pair for each parameter in argument order, with the return value last. Field order and
    /// head lengths are the wire format, so both must match the server.
    /// </summary>
    class MessagesSerialize
    {
        /// <summary>
        /// These method IDs must match the numbers the server dispatches on.
        /// </summary>
        private static UInt32 M_GetNumberOfRtMsg = 10403;
        private static UInt32 M_GetMsgToScreen = 10404;
        private static UInt32 M_SetMsgFromCSharp = 10405;
        private static UInt32 M_SetActMessage = 10406;
        private static UInt32 M_GetCurrentLogFile = 10407;
        private static UInt32 M_SetNCMsgboxValue = 10408;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10403
        {
            /// <summary>
            /// The parameter count goes in the method header, and each head carries its direction
            /// and data length in bytes.
            /// </summary>
            public sBuffData MethodID;
            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetNumberOfRtMsg;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;

                // Starts at 0 so that an unfilled reply reads as zero messages.
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10404
        {
            public sBuffData MethodID;
            public sParData Index_Head;
            public Int32 Index_Data;
            public sParData Message_Head;
            public Messages.tMessage Message_Data;
            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetMsgToScreen;
                MethodID.NumOfParams = 3;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                Message_Head.Dir = eDataDir.d_out;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;

                // Starts at -1 so that an unfilled reply reads as an error.
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10405
        {
            public sBuffData MethodID;
            public sParData Message_Head;
            public Messages.tMessage Message_Data;
            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetMsgFromCSharp;
                MethodID.NumOfParams = 2;

                Message_Head.Dir = eDataDir.d_in;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;

                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10406
        {
            public sBuffData MethodID;
            public sParData Index_Head;
            public Int32 Index_Data;
            public sParData Ch_Head;
            public Int32 Ch_Data;
            public sParData Gr_Head;
            public Int32 Gr_Data;
            public sParData Nr_Head;
            public Int32 Nr_Data;
            public sParData Ind_Head;
            public Int32 Ind_Data;
            public sParData Cancel_Head;
            public byte Cancel_Data;
            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetActMessage;
                MethodID.NumOfParams = 7;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 4;

                Ch_Head.Dir = eDataDir.d_in;
                Ch_Head.Length = 4;

                Gr_Head.Dir = eDataDir.d_in;
                Gr_Head.Length = 4;

                Nr_Head.Dir = eDataDir.d_in;
                Nr_Head.Length = 4;

                Ind_Head.Dir = eDataDir.d_in;
                Ind_Head.Length = 4;

                Cancel_Head.Dir = eDataDir.d_in;
                Cancel_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;

                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10407
        {
            public sBuffData MethodID;
            public sParData Name_Head;
            /// <summary>
            /// 300 UTF-16 characters take 600 bytes, which matches Name_Head.Length. Change the two
            /// together.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
            public string Name_Data;
            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetCurrentLogFile;
                MethodID.NumOfParams = 2;

                Name_Head.Dir = eDataDir.d_out;
                // The length is counted in bytes, not characters.
                Name_Head.Length = 600;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;

                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_10408
        {
            public sBuffData MethodID;
            public sParData Ch_Head;
            public Int16 Ch_Data;
            public sParData Index_Head;
            public Int16 Index_Data;
            public sParData Set_Head;
            public Int16 Set_Data;
            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetNCMsgboxValue;
                MethodID.NumOfParams = 4;

                Ch_Head.Dir = eDataDir.d_in;
                Ch_Head.Length = 2;

                Index_Head.Dir = eDataDir.d_in;
                Index_Head.Length = 2;

                Set_Head.Dir = eDataDir.d_in;
                Set_Head.Length = 2;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;

                Return_Data = 0;
            }
        }

        public static int GetNumberOfRtMsg()
        {
            s_10403 Pars = new s_10403();

            Pars.Init();

            // On a failed transfer this reports zero messages instead of an error, so list loops
            // simply do nothing.
            if (!VELRETORInternal.Interface.TransferData<s_10403>(ref Pars))
                return 0;

            return Pars.Return_Data;
        }

        public static int GetMsgToScreen(int iIndex, ref Messages.tMessage oMessage)
        {
            s_10404 Pars = new s_10404();
            
            Pars.Init();
            // The index travels as input. The message struct is filled by the server on return.
            Pars.Index_Data = iIndex;

            if (!VELRETORInternal.Interface.TransferData<s_10404>(ref Pars))
                return -1;

            // Copied out only after a successful transfer. On failure oMessage keeps its previous
            // content.
            oMessage = Pars.Message_Data;

            return Pars.Return_Data;
        }

        public static int SetMsgFromCSharp(Messages.tMessage iMessage)
        {
            s_10405 Pars = new s_10405();

            Pars.Init();
            Pars.Message_Data = iMessage;

            if (!VELRETORInternal.Interface.TransferData<s_10405>(ref Pars))
                return -1;

            return Pars.Return_Data;
        }

        public static int SetActMessage(int iIndex, int Ch, int Gr, int Nr, int Ind, byte Cancel)
        {
            s_10406 Pars = new s_10406();

            Pars.Init();
            Pars.Index_Data = iIndex;
            Pars.Ch_Data = Ch;
            Pars.Gr_Data = Gr;
            Pars.Nr_Data = Nr;
            Pars.Ind_Data = Ind;
            Pars.Cancel_Data = Cancel;

            if (!VELRETORInternal.Interface.TransferData<s_10406>(ref Pars))
                return -1;

            return Pars.Return_Data;
        }

        public static int GetCurrentLogFile(ref string oName)
        {
            s_10407 Pars = new s_10407();

            Pars.Init();

            if (!VELRETORInternal.Interface.TransferData<s_10407>(ref Pars))
                return -1;

            // The path is given as the server sees it. If it cannot be mapped to a client path,
            // the raw server string is returned.
            if (!Config.Conv_ServerToClient(Pars.Name_Data, ref oName))
                oName = Pars.Name_Data;

            return Pars.Return_Data;
        }

        /// <summary>
        /// Nastavi hodnotu priznaku v messagebox-e, priznak sa zonulujuje, ak je nastaveny na 1 a po preceeze v runtime je znova 0
        /// </summary>
        /// <param name="Ch">Kanal, V HMI je k dispozicii len jeden kanal a ten je kanal 0</param>
        /// <param name="iIndex">Index priznaku, aky je v definicii</param>
        /// <param name="setval">Hodnota priznaku</param>
        /// <returns>Vracia 0:OK; alebo chybu -1:NVRAM neporrtupna; -2:chyba indexu</returns>
        public static int SetNCMsgboxValue(Int16 Ch, Int16 iIndex, Int16 setval)
        {
            s_10408 Pars = new s_10408();

            Pars.Init();
            // Values are sent as 16-bit fields to match the two-byte heads set in Init.
            Pars.Ch_Data = Ch;
            Pars.Index_Data = iIndex;
            Pars.Set_Data = setval;

            if (!VELRETORInternal.Interface.TransferData<s_10408>(ref Pars))
                return -1;

            return Pars.Return_Data;
        }
    }
}
