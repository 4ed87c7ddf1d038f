using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Section mark; stands alone in its rung and leaves the stack depth unchanged.
    /// </summary>
    public class SectionCmd : OutTypeCommands
    {
        public SectionCmd(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
            fDeltaSp = 0;
        }

        public override string MnemonicCommandName
        {
            get { return "SEC"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            // The section mark has no address: only the code and the differentiated and tail
            // flags are written, as for END.
            ca.Save(
                SECTION,
                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,
                0,
                fIsDifferentiated,
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                fTail);
        }
    }
}
