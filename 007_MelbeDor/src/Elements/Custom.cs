/*
 * Defines a user function element on Feet5Arg5 whose left-side pin names grow through AddWire and
 * whose icon text is its CustomName. It compiles to one CustomCmd from the tail value, fName, SV
 * through SV4 and the line number.
 */
using System;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
	/// <summary>
	/// ピン数が固定されていないオリジナル関数のクラス。
	/// </summary>
    public class Custom : Feet5Arg5
    {
        /// <summary>
        /// Shown as the icon name; null until a caller assigns it.
        /// </summary>
        public string CustomName;

        public void AddWire(string newWire)
        {
            // Each call appends one pin name, with no check for duplicates.
            this.LeftFootName.Add(newWire);
        }

        public Custom(LadderDiagramCtrl par)
			: base(par)
        {
        }

        public override string IconName
        {
            get
            {
                return CustomName;
            }
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
                throw new ApplicationException("clone != null");
            // Cloning builds a new Custom and lets the base copy the arguments.
            clone = new Custom(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<MelbeDor.Commands.PlcCommand> CommandList
        {
            get
            {
                List<MelbeDor.Commands.PlcCommand> cl = new List<MelbeDor.Commands.PlcCommand>();
                cl.Add(new MelbeDor.Commands.CustomCmd(
                    this.Tail.Value,
                    this.fName,
                    this.SV,
                    this.SV2,
                    this.SV3,
                    this.SV4,
                    LineNumber));
                return cl;
            }
        }
    }
}
