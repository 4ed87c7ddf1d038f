using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Shift register with clock, direction and data inputs. It works on the input values in
    /// front of it, so it is joined to them without an AND LD.
    /// </summary>
    public class ShtrCmd : ShtrCmdBase, AndType
    {
        public ShtrCmd(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
        }

        public override string MnemonicCommandName { get { return "SHTR"; } }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, SHTR);
        }
    }
}
