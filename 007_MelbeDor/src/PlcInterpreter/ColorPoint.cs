/*
 * Represents one numbered point of a LogicalSchema graph: Inputs are the edges ending here and
 * Outputs are the edges starting here. Rung numbering stamps the point with the first rung that
 * reaches it. When another rung reaches it later, the point requests a temporary relay.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;

namespace MelbeDor.PlcInterpreter
{
	public class ColorPoint
	{
		private int fRungNumber = -1;
		public TemproraryRelayArg TRArg;
		public List<Edge> Inputs = new List<Edge>();
		public List<Edge> Outputs = new List<Edge>();
		public ColorPoint() { }
		public ColorPoint(int iRungNumber)
		{
			fRungNumber = iRungNumber;
		}
		public int RungNumber { get { return fRungNumber; } }
		public void ClearRungNumber()
		{
			fRungNumber = -1;
		}
		public void CreateCommandRungs(ref int rungNumber, bool secondRound)
		{
			if (fRungNumber < 0)
			{
				fRungNumber = rungNumber;
				if (TRArg != null)
					rungNumber++;
				foreach (Edge e in Inputs)
				{
					// In the first round, an input whose first command is DrainAndRightHand or an
					// OutTypeCommands stops the walk; in the second round every input is followed.
					if ((!e.CommandList[0].DrainAndRightHand(e) && !(e.CommandList[0] as OutTypeCommands != null)) | secondRound)
						e.CreateCommandRungs(ref rungNumber, secondRound);
				}
			}
			else
			{
				if (TRArg == null && rungNumber != fRungNumber)
				{
					if (Outputs[0] == null)
					{
						string errorMsg = PLC_Language.Err_Compile_Temp_relay_needed;
						if (Inputs != null && Inputs[0] != null)
							errorMsg = errorMsg + "(" + Inputs[0] + ")";
						throw new ApplicationException(errorMsg);
					}
					if (Outputs[0].ParentSchema.TheStartPoint != this)
					{
						// The relay takes the schema's next TemporaryRelayCounter value and the
						// line number of the first output; a rung number of 100 or more throws
						// instead.
						if (fRungNumber < 100)
						{
							TRArg = new TemproraryRelayArg(new PlcArg(Outputs[0].ParentSchema.TemporaryRelayCounter++), Outputs[0].NrLine);
						}
						else
							throw new ApplicationException(PLC_Language.Err_Compile_Temp_relay_needed + " [" + Outputs[0].NrLine + "]");
					}
				}
			}
		}
	}
}
