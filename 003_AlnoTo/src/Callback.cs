/*
 * Declares the message record and delegate types that callers register for native callbacks.
 * tMessage and tMsgT describe a message record marshaled from native memory. Each reg/unreg pair
 * passes a delegate to VELRETORInternal.Interface under an MC_ ID from CallbackInternal, and
 * CallbackInternal.SelectAndCall casts a delegate back to its type by those same ID values.
 */
using System.Runtime.InteropServices;

namespace AlnoTo
{
	public class Callback
	{
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct tMessage
		{
			public tMsgT T;

			public int N;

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

			/// <summary>
			/// ByValTStr counts characters including the terminating null, so 55 + 1 holds up to
			/// StrSize (55) characters inline, 112 bytes under the Unicode CharSet.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 55 + 1)]
			public string Ps;
		}

		public enum tMsgT
		{
			SetL,

			SetM,

			RstM,

			SetA,

			RstA
		}

		public delegate void tMessageListChange(int iNumbOfMessages);

		public delegate void tMsgToScreenTest(ref tMessage iMsg);

		public const int StrSize = 55;

		public static void regMessageListChange(tMessageListChange iFunction)
		{
			VELRETORInternal.Interface.RegisterCallback(CallbackInternal.MC_MessageListChange, iFunction);
		}

		public static void unregMessageListChange(tMessageListChange iFunction)
		{
			VELRETORInternal.Interface.UnregisterCallback(CallbackInternal.MC_MessageListChange, iFunction);
		}

		public static void regMsgToScreenTest(tMsgToScreenTest iFunction)
		{
			VELRETORInternal.Interface.RegisterCallback(CallbackInternal.MC_MsgToScreenTest, iFunction);
		}

		public static void unregMsgToScreenTest(tMsgToScreenTest iFunction)
		{
			VELRETORInternal.Interface.UnregisterCallback(CallbackInternal.MC_MsgToScreenTest, iFunction);
		}
	}
}
