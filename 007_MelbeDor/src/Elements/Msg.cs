using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using TelmeDor;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
    /// <summary>
    /// MESSAGE can be used for send a message to the programmin unit
    /// or send a SMS for an alarm
    /// </summary>
    public sealed class Msg : MessageBase
    {
        #region Protected Methods

        protected override object CloneImpl(object clone)
        {
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new Msg(ParentDiagram);
            return base.CloneImpl(clone);
        }

        /// <summary>
        /// Returns the command needed for MelbeDor
        /// </summary>
        public override List<PlcCommand> CommandList
        {
            get
            {
                // Arguments go in dialog order: message number, channel, arbitrary index, optional
                // variable.
                return new List<PlcCommand>
					{
						new MsgCmd(Tail.Value, fName, SV, SV2, SV3, LineNumber)
					};
            }
        }

        #endregion Protected Methods

        #region Public Constructors

        public Msg(LadderDiagramCtrl par)
            : base(par)
        {
            // Slots two and four are enabled, unlike the single-argument elements, which enable
            // only slot four.
            NeighBourEnabled = new bool[] { false, true, false, true };
            // Four names fill the name box and index boxes one to three, in that order.
            ArgumentNames.Clear();
            ArgumentNames.Add("Message Number");
            ArgumentNames.Add("Channel Index");
            ArgumentNames.Add("Arbitrary Index");
            ArgumentNames.Add("Optional Variable");
        }
        #endregion Public Constructors
    }
}
