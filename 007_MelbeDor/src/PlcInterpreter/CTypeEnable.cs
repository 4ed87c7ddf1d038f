/*
 * Holds eight public boolean flags for callers to set and read, with no logic of its own.
 */
namespace MelbeDor.PlcInterpreter
{
	public class CTypeEnable
	{
		public bool Constant;
		public bool Bit;
		public bool Register;
		public bool RegisterAndOffset;
		public bool BitAndOffset;
		public bool DoubleConstant;
		public bool JumpNumber;
		public bool BitFromRegister;
	}
}
