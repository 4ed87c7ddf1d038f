/*
 * Defines a comparison contact on CompareRelayBase that is active when the first fetched value is
 * greater than or equal to the second, and compiles to one CgeCmd from the tail value, fName, SV
 * and the line number. ActiveArguments supplies the two values.
 */
using System;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
    /// <summary>
    /// Compare Greater than or Equal C=>D 定数の比較 B接点の検索
    /// </summary>
    class Cge : CompareRelayBase
    {
        public override bool Active
        {
            get
            {
                int sv;
                int sv2;
                // If the two values cannot be obtained, the contact reads as inactive instead of
                // comparing.
                if (!ActiveArguments(out sv, out sv2))
                    return false;
                // With values 5 and 5 this is true; with 4 and 5 it is false.
                return sv >= sv2;
            }
        }

        public override List<MelbeDor.Commands.PlcCommand> CommandList
        {
            get
            {
                List<MelbeDor.Commands.PlcCommand> cl = 
					new List<MelbeDor.Commands.PlcCommand>();

                cl.Add(new MelbeDor.Commands.CgeCmd(
                    Tail.Value, fName, SV, LineNumber));
                return cl;
            }
        }

		public Cge(LadderDiagramCtrl par)
			: base(par)
		{
			ArgumentNames.Clear();
            ArgumentNames.Add("Address of Value");
			ArgumentNames.Add("Data");
		}

		protected override object CloneImpl(object clone)
		{
			if(clone!=null)
				throw new ApplicationException("clone != null");
			// Cloning builds a new Cge and lets the base copy the arguments.
			clone = new Cge(ParentDiagram);
			return base.CloneImpl(clone);
		}
    }
}
