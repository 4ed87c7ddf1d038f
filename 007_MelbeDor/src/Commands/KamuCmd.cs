using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Placeholder edge of an upper input of a box with several inputs. It keeps the input's
    /// condition on the stack for the box and is removed before the code is written.
    /// </summary>
    public class KamuCmd : PlcCommand
    {
        public KamuCmd(int nrLine) : base(nrLine)
        {
            fDeltaSp = 0;
        }

        public override string MnemonicCommandName
        {
            get { return "KAMU"; }
        }

        /// <summary>
        /// Like a right-hand command it is never joined with an AND LD; LogicalSchema joins it to
        /// its input and to the box itself.
        /// </summary>
        public override bool IsRightHandCommand { get { return true; } }

        public override bool IsKamu { get { return true; } }

        public override void InterpreterCode(CommandArg ca)
        {
            ca.SaveOneArg(KAMU, 0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0, 0);
        }
    }
}
