/*
 * Represents one edge of a LogicalSchema graph, running from point LeftPoint to point RightPoint
 * and carrying an ordered list of PLC commands. It takes part in rung numbering by stamping itself
 * and then walking back into its left point. It can also shorten its list by merging neighbouring
 * commands.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;

namespace MelbeDor.PlcInterpreter
{
	public class Edge
	{
		public bool IsCounter
		{
			get
			{
				foreach (PlcCommand cmd in CommandList)
				{
					if (cmd as CounterTypeCommands != null)
						return true;
				}
				return false;
			}
		}
		public bool IsKamu
		{
			get
			{
				return (CommandList[CommandList.Count - 1].IsKamu);
			}
		}
		private List<PlcCommand> fCommandList;
		/// <summary>
		/// las Linie im Colloborator
		/// </summary>
		private int fLeftPoint;
		/// <summary>
		/// rechte Linie im Colloborator
		/// </summary>
		private int fRightPoint;

		private LogicalSchema fParentSchema;
		public LogicalSchema ParentSchema
		{
			get { return fParentSchema; }
			set
			{
				// A second assignment throws, naming NrLine in the message.
				if (fParentSchema == null)//Das Spiel kann nur einmal gespielt werden das Spielfeld nur einmal abgesteckt werden
					fParentSchema = value;
				else
					throw new ApplicationException(PLC_Language.Err_Compile_Parentschema_set_twice + " [" + NrLine + "]");
			}
		}
		private int fCommandRung = -1;
		public int CommandRung { get { return fCommandRung; } }
		public void ClearCommandRung()
		{
			fCommandRung = -1;
		}
		/// <summary>
		/// Erstellt Rungs auf Basis der Kanten
		/// </summary>
		/// <param name="rungNumber"></param>
		public virtual void CreateCommandRungs(ref int rungNumber, bool secondRound)
		{
			// The rung is stamped before recursing, so reaching this edge again in the same pass
			// does nothing.
			if (fCommandRung < 0)
			{
				fCommandRung = rungNumber;
				fParentSchema.GetPoint(LeftPoint).CreateCommandRungs(ref rungNumber, secondRound);
			}
		}
		/// <summary>
		/// las Linie im Colloborator
		/// </summary>
		public int LeftPoint { get { return fLeftPoint; } set { fLeftPoint = value; } }
		/// <summary>
		/// rechte Linie im Colloborator
		/// </summary>
		public int RightPoint { get { return fRightPoint; } set { fRightPoint = value; } }
		public List<PlcCommand> CommandList { get { return fCommandList; } set { fCommandList = value; } }
		/// <summary>
		/// Replaces the list with a new one, so it stops being shared with any edge that held the
		/// same instance.
		/// </summary>
		public void Simplify()
		{
			fCommandList = Simplified;
		}
		/// <summary>
		/// Folds the list left to right: each command is offered to Merge with the running result,
		/// and a null result flushes that result and starts anew. For a, b, c where a.Merge(b)
		/// gives m and m.Merge(c) gives null, the result is m, c; an empty list gives an empty
		/// list.
		/// </summary>
		public List<PlcCommand> Simplified
		{
			get
			{
				List<PlcCommand> siml = new List<PlcCommand>();
				PlcCommand last = null;
				foreach (PlcCommand pc in fCommandList)
				{
					if (last == null)
						last = pc;
					else
					{
						PlcCommand newpc = last.Merge(pc);
						if (newpc == null)
						{
							siml.Add(last);
							last = pc;
						}
						else
							last = newpc;
					}
				}
				if (last != null)
					siml.Add(last);
				return siml;
			}
		}
		private int fNrLine = -1;
		public int NrLine { get { return fNrLine; } }
		public Edge(List<PlcCommand> commandList, int leftPoint, int rightPoint, int nrLine)
		{
			fLeftPoint = leftPoint;
			fRightPoint = rightPoint;
			fCommandList = commandList;
			fNrLine = nrLine;
		}
	}
}
