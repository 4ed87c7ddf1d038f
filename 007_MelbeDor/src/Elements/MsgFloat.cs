using System;
using System.Collections.Generic;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
    /// <summary>
    /// MESSAGE can be used for send a message to the programmin unit
    /// or send a SMS for an alarm
    /// </summary>
    public sealed class MsgFloat : MessageBaseFloat
    {
        protected override object CloneImpl(object clone)
        {
            // The float message is created here, so callers must pass null.
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new MsgFloat(ParentDiagram);
            return base.CloneImpl(clone);
        }

        /// <summary>
        /// Returns the command needed for MelbeDor
        /// </summary>
        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>
					{
						new MsgFloatCmd(Tail.Value, fName, SV, SV2, SV3, LineNumber)
					};
            }
        }

        /// <summary>
        /// Constructor for Xols 5
        /// </summary>
        public MsgFloat(LadderDiagramCtrl par)
            : base(par)
        {
            // Same labels as the integer message; only the optional variable's type is different.
            ArgumentNames.Clear();
            ArgumentNames.Add("Message Number");
            ArgumentNames.Add("Channel Index");
            ArgumentNames.Add("Arbitrary Index");
            ArgumentNames.Add("Optional Variable");
            NeighBourEnabled = new bool[] { false, true, false, true };
        }
    }
}
