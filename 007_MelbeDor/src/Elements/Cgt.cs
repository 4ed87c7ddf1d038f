/*
 * Defines a comparison contact on CompareRelayBase that is active only when the first fetched
 * value is strictly greater than the second, and compiles to one CgtCmd from the tail value,
 * fName, SV and the line number.
 */
using System;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
    /// <summary>
    /// Compare Greater than C>D 定数の比較 A接点の検索
    /// </summary>
    class Cgt : CompareRelayBase
    {
        public override bool Active
        {
            get
            {
                int sv;
                int sv2;
                // Values that cannot be obtained make the contact inactive.
                if (!ActiveArguments(out sv, out sv2))
                    return false;
                // Strict comparison: 6 and 5 gives true, while 5 and 5 gives false, unlike Cge.
                return sv > sv2;
            }
        }

        public override List<MelbeDor.Commands.PlcCommand> CommandList
        {
            get
            {
                List<MelbeDor.Commands.PlcCommand> cl = new List<MelbeDor.Commands.PlcCommand>();

                cl.Add(new MelbeDor.Commands.CgtCmd(
                    Tail.Value, fName, SV, LineNumber));
                return cl;
            }
        }

		public Cgt(LadderDiagramCtrl par)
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
			// Cloning builds a new Cgt and lets the base copy the arguments.
			clone = new Cgt(ParentDiagram);
			return base.CloneImpl(clone);
		}
    }
}
