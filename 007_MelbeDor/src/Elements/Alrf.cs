/*
 * Defines a ladder element on MessageBaseFloat with four labelled argument slots (message number,
 * channel index, arbitrary index and optional variable), which compiles to one AlrfCmd built from
 * the tail value, fName, SV, SV2, SV3 and the line number. It matches Alr in AddBase.cs apart from
 * its base class and command type.
 */
using System;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
    /// <summary>
    /// アンアンサーB接点
    /// </summary>
    public sealed class Alrf : MessageBaseFloat
    {
        protected override object CloneImpl(object clone)
        {
            if (clone != null)
                throw new ApplicationException("clone != null");
            // A fresh Alrf is made here and the base classes copy the state into it.
            clone = new Alrf(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<MelbeDor.Commands.PlcCommand> CommandList
        {
            get
            {
                List<MelbeDor.Commands.PlcCommand> cl = new List<MelbeDor.Commands.PlcCommand>();

                cl.Add(new AlrfCmd(
                    this.Tail.Value,
                    fName,
                    SV,
                    SV2, //DO代
                    SV3, //M代
                    LineNumber  //行数
                    ));
                return cl;
            }
        }

        public Alrf(LadderDiagramCtrl par)
            : base(par)
        {
            ArgumentNames.Clear();
            ArgumentNames.Add("Message Number");
            ArgumentNames.Add("Channel Index");
            ArgumentNames.Add("Arbitrary Index");
            ArgumentNames.Add("Optional Variable");

            // Only the second and fourth neighbour entries are enabled.
            NeighBourEnabled = new bool[] { false, true, false, true };
        }
    }
}
