/*
 * Defines a comparison contact on CompareRelayBase that is active when the two fetched values
 * differ, and compiles to one CneCmd from the tail value, fName, SV and the line number.
 */
using System;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
    /// <summary>
    /// Compare Not Equal C<>D 定数の比較 A接点の検索
    /// </summary>
    class Cne : CompareRelayBase
    {
        public override bool Active
        {
            get
            {
                int sv;
                int sv2;
                // If the values cannot be obtained, the contact reads as inactive, even though
                // "not equal" might otherwise hold.
                if (!ActiveArguments(out sv, out sv2))
                    return false;
                // 4 and 5 gives true; 5 and 5 gives false.
                return sv != sv2;
            }
        }

        public override List<MelbeDor.Commands.PlcCommand> CommandList
        {
            get
            {
                List<MelbeDor.Commands.PlcCommand> cl = new List<MelbeDor.Commands.PlcCommand>();

                cl.Add(new MelbeDor.Commands.CneCmd(
                    Tail.Value, fName, SV, LineNumber));
                return cl;
            }
        }

		public Cne(LadderDiagramCtrl par)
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
			// Cloning builds a new Cne and lets the base copy the arguments.
			clone = new Cne(ParentDiagram);
			return base.CloneImpl(clone);
		}
    }
}
