/*
 * Dispatches an incoming callback to a registered delegate. The MC_ IDs here are the keys Callback
 * registers under, and SelectAndCall's case labels are the same values.
 */
using System;
using System.Runtime.InteropServices;
using static AlnoTo.Callback;

namespace AlnoTo
{
	
	internal class CallbackInternal
	{
		public const int ML_ProcessReg = 9901001;

		public const int ML_ProcessUnreg = 9901002;

		public const int MC_MessageListChange = 1000102;

		public const int MC_MsgToScreenTest = 1000103;

		public static bool SelectAndCall(uint iMethodID, IntPtr ioData, Delegate iFunction)
		{
			InterfaceConfig.sParData sParData = (InterfaceConfig.sParData)Marshal.PtrToStructure(ioData, typeof(InterfaceConfig.sParData));
			switch (iMethodID)
			{
			case 1000102u:
			{
				int iNumbOfMessages = Marshal.ReadInt32((IntPtr)(ioData.ToInt64() + Marshal.SizeOf(sParData)));
				((tMessageListChange)iFunction)(iNumbOfMessages);
				return true;
			}
			case 1000103u:
			{
				tMessage iMsg = (tMessage)Marshal.PtrToStructure((IntPtr)(ioData.ToInt64() + Marshal.SizeOf(sParData)), typeof(tMessage));
				((tMsgToScreenTest)iFunction)(ref iMsg);
				return true;
			}
			default:
				return false;
			}
		}
	}
}
