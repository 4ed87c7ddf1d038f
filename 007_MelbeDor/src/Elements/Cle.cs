/*
 * Defines a comparison contact on CompareRelayBase that is active when the first fetched value is
 * less than or equal to the second, and compiles to one CleCmd from the tail value, fName, SV and
 * the line number.
 */
using System;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
    /// <summary>
    /// Compare Less than or Equal C=<D 定数の比較 B接点の検索
    /// </summary>
    class Cle : CompareRelayBase
    {
        public override bool Active
        {
            get
            {
                int sv;
                int sv2;
                // If the values cannot be obtained, the contact reads as inactive.
                if (!ActiveArguments(out sv, out sv2))
                    return false;
                // With values 5 and 5 this is true; with 6 and 5 it is false.
                return sv <= sv2;
            }
        }

        public override List<MelbeDor.Commands.PlcCommand> CommandList
        {
            get
            {
                List<MelbeDor.Commands.PlcCommand> cl = new List<MelbeDor.Commands.PlcCommand>();

                cl.Add(new MelbeDor.Commands.CleCmd(
                    Tail.Value, fName, SV, LineNumber));
                return cl;
            }
        }

		public Cle(LadderDiagramCtrl par)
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
			// Cloning builds a new Cle and lets the base copy the arguments.
			clone = new Cle(ParentDiagram);
			return base.CloneImpl(clone);
		}
    }
}
