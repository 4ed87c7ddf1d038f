/*
 * ALRF command node that passes the tail flag, address, three arguments and line number to
 * MsgBase4ArgCmd, sets fDeltaSp to zero, and emits its code through CreateCode with ALRF.
 */
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;

namespace MelbeDor
{
	/// <summary>
	/// ALRFコマンドです	
	/// </summary>
	public class AlrfCmd:MsgBase4ArgCmd
	{
		// コンストラクタ
		// iTail  条件になる終端かどうか(最終行はfalse)
		public AlrfCmd(bool iTail, PlcArg addr, PlcArg arg1, PlcArg arg2, PlcArg arg3, int nrLine)
			: base(iTail, addr, arg1, arg2, arg3, nrLine)
		{
			fDeltaSp = 0;
		}


		public override void InterpreterCode(CommandArg ca)
		{
			CreateCode(ca, ALRF);
		}


		// コマンド名
		override public string MnemonicCommandName { get{ return "ALRF"; } }



	}
}
