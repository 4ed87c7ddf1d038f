/*
 * Gives shift elements a register-only result and an operand that may be a register, a constant or
 * indirect.
 */
namespace MelbeDor.Elements
{
	/// <summary>
	/// ShiftBase の説明です。
	/// </summary>
	public abstract class ShiftBase : OneArgBase
	{
        public ShiftBase(LadderDiagramCtrl par)
			: base(par)
		{
            // PLM Pascal用
            fName.TypeEnable.Register = true;
            arg1.TypeEnable.Register = true;
            arg1.TypeEnable.Constant = true;
            arg1.ModifierEnable.Indirect = true;
		}
	}
}
