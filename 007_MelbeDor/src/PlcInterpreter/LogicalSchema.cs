/*
 * Compiles a graph of numbered points joined by command-carrying edges into one flat PLC command
 * list. TransformAndElliminate first numbers rungs to find points shared by several rungs. It
 * gives each such point a temporary relay, written by an out edge and read back by load edges from
 * the start point. It then adds drain edges, numbers rungs again and splits the edges into one
 * sub-schema per rung. Each sub-schema folds its edges by serial and parallel joins until one edge
 * precedes its right-hand edge, and the lists are concatenated in rung order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeDor.Commands;

namespace MelbeDor.PlcInterpreter
{
	public class LogicalSchema
	{
		ColorPoint[] points;
		public int TemporaryRelayCounter = 0;
		public System.Collections.Generic.List<Edge> Edges = new List<Edge>();

		public LogicalSchema() { }

		public ColorPoint TheStartPoint
		{
			// Point number 1 is treated as the start point; TransformAndElliminate requires it to
			// be the first point without inputs.
			get { return points[1]; }
		}
		public LogicalSchema(System.Collections.Generic.List<Edge> e)
		{
			Edges = e;
			CreateIndex();
		}
		public ColorPoint GetPoint(int tintNumber)
		{
			return points[tintNumber];
		}
		public void AddTemporaryRelay(int tintColor, TemproraryRelayArg arg)
		{
			points[tintColor].TRArg = arg;
		}
		/// <summary>
		/// Sizes the array to the largest point number plus one and wires each edge into its left
		/// point's Outputs and its right point's Inputs. For edges 0 to 2 and 2 to 5 the array has
		/// six slots, and slots 1, 3 and 4 stay null.
		/// </summary>
		public void CreateIndex()
		{
			int max_nr = 0;
			foreach (Edge e in Edges)
			{
				if (max_nr < e.LeftPoint) max_nr = e.LeftPoint;
				if (max_nr < e.RightPoint) max_nr = e.RightPoint;
			}
			this.points = new ColorPoint[max_nr + 1];
			foreach (Edge e in Edges)
			{
				if (points[e.LeftPoint] == null) points[e.LeftPoint] = new ColorPoint();
				if (points[e.RightPoint] == null) points[e.RightPoint] = new ColorPoint();
				points[e.LeftPoint].Outputs.Add(e);
				points[e.RightPoint].Inputs.Add(e);
			}
		}
		void IncPoints()
		{
			ColorPoint[] newpoints = new ColorPoint[points.Length + 1];
			Array.Copy(points, newpoints, points.Length);
			points = newpoints;
		}
		/// <summary>
		/// Each edge must hold exactly one command at this stage, otherwise this throws. The first
		/// round starts a rung from every edge whose command is DrainAndRightHand or a
		/// CounterTypeCommands; the second round starts one from every DrainAndRightHand edge that
		/// is not IsKamu. Each start walks back through the graph, and the returned count also
		/// includes rungs opened by relay points.
		/// </summary>
		private int CreateCommandRungs(bool secondRound)
		{
			int rung_nr = 0;
			foreach (Edge e in Edges)
			{
				if (e.CommandList.Count == 1)
				{
					bool dandr = e.CommandList[0].DrainAndRightHand(e);
					if ((secondRound & dandr & !e.CommandList[0].IsKamu)
						| (!secondRound & (dandr | (e.CommandList[0] as CounterTypeCommands) != null)))
					{
						e.CreateCommandRungs(ref rung_nr, secondRound);
						rung_nr++;
					}
				}
				else
					throw new ApplicationException("Count of commandlist is not 1 (" + e.NrLine + ")");
			}
			return rung_nr;
		}
		/// <summary>
		/// Walks forward from p and collects the points that have a TRArg. A point without a relay
		/// continues only along its first output, while a relay point continues along all of its
		/// outputs; pointsExplored stops revisits.
		/// </summary>
		void DFS_TR(System.Collections.Generic.List<ColorPoint> TRpoints, System.Collections.Generic.List<ColorPoint> pointsExplored, ColorPoint p)
		{
			if (pointsExplored.Contains(p))
				return;
			pointsExplored.Add(p);

			if (p.Outputs.Count > 0)
			{
				if (p.TRArg != null)
				{
					TRpoints.Add(p);
					DFS_TR(TRpoints, pointsExplored, points[p.Outputs[0].RightPoint]);
					if (p.Outputs.Count > 1)
						for (int i = 1; i < p.Outputs.Count; i++)
							DFS_TR(TRpoints, pointsExplored, points[p.Outputs[i].RightPoint]);
				}
				else
					DFS_TR(TRpoints, pointsExplored, points[p.Outputs[0].RightPoint]);
			}
		}
		public System.Collections.Generic.List<PlcCommand> TransformAndElliminate()
		{
			TemporaryRelayCounter = 0;
			//1
			CreateCommandRungs(false);
			ColorPoint points0 = null;

			// The first non-null point without inputs, in index order, is taken as the start and
			// must be point 1, otherwise this throws.
			foreach (ColorPoint cp in points)
			{
				if (cp != null && cp.Inputs.Count == 0)
				{
					points0 = cp;
					break;
				}
			}
			if (points0 == null)
				throw new ApplicationException(PLC_Language.Err_Compile_Startpoint_not_found);
			int points0_nr = Array.FindIndex(points, (ColorPoint e) => { return e == points0; });
			if (points0 != TheStartPoint)
				throw new ApplicationException(PLC_Language.Err_Compile_Invalid_StartPoint);

			System.Collections.Generic.List<ColorPoint> TRpoints = new List<ColorPoint>();
			System.Collections.Generic.List<ColorPoint> pointsExplored = new List<ColorPoint>();
			//2
			DFS_TR(TRpoints, pointsExplored, points0);
			//3
			int i = 0;
			// Each relay point's outputs are regrouped by rung. Whenever an output's CommandRung
			// differs from the previous output's, a new point is created and fed from the start
			// point by an LdCmd of the relay argument. For outputs in rungs 2, 2, 3 this makes two
			// new points: the first takes two outputs and the second takes one.
			foreach (ColorPoint cp in TRpoints)
			{
				if (cp != null && cp.TRArg != null)
				{
					int lastC = -1;
					int leftpoints0 = points0_nr;
					foreach (Edge out_e in cp.Outputs)
					{
						if (out_e.CommandRung != lastC)
						{
							lastC = out_e.CommandRung;
							// points.Length is read before IncPoints, so it equals the number of
							// the slot IncPoints is about to add.
							Edge e0_1_left = new Edge(new System.Collections.Generic.List<PlcCommand> { new LdCmd(cp.TRArg.thePlcArg, cp.TRArg.nrLine) }, points0_nr, points.Length, cp.TRArg.nrLine);
							e0_1_left.ParentSchema = this;
							Edges.Add(e0_1_left);
							IncPoints();
							leftpoints0 = points.Length - 1;
							points[leftpoints0] = new ColorPoint();
							points[leftpoints0].Inputs.Add(e0_1_left);
						}
						out_e.LeftPoint = leftpoints0;
						points[leftpoints0].Outputs.Add(out_e);
					}
					cp.Outputs.Clear();

					//4
					System.Collections.Generic.List<PlcCommand> e0_1_righ_command = new System.Collections.Generic.List<PlcCommand>();
					// The relay point's old outputs are replaced by a single OutCmd edge to a
					// fresh end point, so the shared logic becomes its own rung that writes the
					// relay.
					e0_1_righ_command.Add(new OutCmd(cp.TRArg.thePlcArg, cp.TRArg.nrLine));
					//5
					IncPoints();
					Edge e0_1_right = new Edge(e0_1_righ_command, Array.FindIndex(points, (ColorPoint e) => { return e == cp; }), points.Length - 1, cp.TRArg.nrLine);
					points[points.Length - 1] = new ColorPoint();
					points[points.Length - 1].Inputs.Add(e0_1_right);
					e0_1_right.ParentSchema = this;
					Edges.Insert(i++, e0_1_right);
					cp.Outputs.Add(e0_1_right);
					// Clearing TRArg keeps the second rung pass from opening a new rung at this
					// point.
					cp.TRArg = null;
				}
			}
			foreach (ColorPoint cp in points)
				if (cp != null)
					cp.ClearRungNumber();
			InsertDrain_AfterCounterTypeCommands();//6
			foreach (Edge e in Edges)
				if (e != null)
					e.ClearCommandRung();
			int number_of_command_rungs = CreateCommandRungs(true);//7
			//8
			LogicalSchema[] schemaList = new LogicalSchema[number_of_command_rungs];
			for (int schema_counter = 0; schema_counter < number_of_command_rungs; schema_counter++)
			{
				System.Collections.Generic.List<Edge> commandRungEdges = new List<Edge>();
				foreach (Edge e in Edges)
				{
					if (e != null && e.CommandRung == schema_counter)
					{
						Edge e9 = new Edge(e.CommandList, e.LeftPoint, e.RightPoint, e.NrLine);
						commandRungEdges.Add(e9);
					}
				}

				schemaList[schema_counter] = new LogicalSchema(commandRungEdges);
				foreach (Edge e in schemaList[schema_counter].Edges)
					if (e != null)
						e.ParentSchema = schemaList[schema_counter];
			}
			//9
			System.Collections.Generic.List<PlcCommand> plccl = new List<PlcCommand>();
			//10
			foreach (LogicalSchema ls in schemaList)
				ls.InsertDrain_AfterInsertDrainIfNoTailCmd();
			//11
			foreach (LogicalSchema ls in schemaList)
				plccl.AddRange(ls.Elliminate());
			return plccl;
		}
		/// <summary>
		/// count is taken before the loop, so drain edges appended by PerformInsertDrain are not
		/// examined again.
		/// </summary>
		public void InsertDrain_AfterInsertDrainIfNoTailCmd()
		{
			int count = Edges.Count;
			for (int i = 0; i < count; i++)
			{
				Edge e = Edges[i];
				if ((e.CommandList[0] as InsertDrainIfNoTailCmd) != null && !(e.CommandList[0].Tail))
					PerformInsertDrain(e);
			}
		}
		public void InsertDrain_AfterCounterTypeCommands()
		{
			int count = Edges.Count;
			for (int i = 0; i < count; i++)
			{
				Edge e = Edges[i];
				if ((e.CommandList[0] as CounterTypeCommands) != null && !(e.CommandList[0].Tail))
					PerformInsertDrain(e);
			}
		}
		/// <summary>
		/// Adds a new end point and a DrainCmd edge from e's right point to it, and wires the edge
		/// into both points' lists.
		/// </summary>
		private void PerformInsertDrain(Edge e)
		{
			ColorPoint ncp = new ColorPoint();
			IncPoints();
			int cpi = points.Length - 1;
			points[cpi] = ncp;

			Edge newE = new Edge(new List<PlcCommand>(), e.RightPoint, cpi, e.NrLine);
			newE.ParentSchema = this;
			newE.CommandList.Add(new DrainCmd(new PlcArg(), e.NrLine));
			Edges.Add(newE);
			points[newE.LeftPoint].Outputs.Add(newE);
			points[newE.RightPoint].Inputs.Add(newE);
		}
		public System.Collections.Generic.List<PlcCommand> Elliminate()
		{
			if (Edges.Count == 0)
				return new List<PlcCommand>();
			// A single edge whose first mnemonic is JME, END, SBN or SEC is returned as it is,
			// without the right-hand pairing below.
			if (Edges.Count == 1 && (
				Edges[0].CommandList[0].MnemonicCommandName == "JME"
				|| Edges[0].CommandList[0].MnemonicCommandName == "END"
				|| Edges[0].CommandList[0].MnemonicCommandName == "SBN"
				|| Edges[0].CommandList[0].MnemonicCommandName == "SEC"))
				return Edges[0].CommandList;
			bool actionHappend = true;
			// Each pass simplifies the edges in order and restarts after the first serial or
			// parallel join. Only when neither applies are the counter and IsKamu joins tried on
			// all edges. The loop ends at one edge or when a pass changes nothing.
			while (Edges.Count > 1 & actionHappend)
			{
				actionHappend = false;
				for (int i = 0; i < Edges.Count; i++)
				{
					Edge e1 = Edges[i];
					e1.Simplify();
					if (SerialEllimination(e1))
					{
						actionHappend = true;
						break;
					}
					if (ParallelEllimination(e1))
					{
						actionHappend = true;
						break;
					}
				}
				if (Edges.Count > 1 & actionHappend)
					continue;
				for (int i = 0; i < Edges.Count; i++)
				{
					Edge e1 = Edges[i];
					if (CounterAndKamuEllimination(e1))
						actionHappend = true;
				}
			}
			// A finished rung must reduce to exactly two edges: the folded logic and a right-hand
			// command edge that starts where the logic ends. The right-hand commands are appended
			// to the logic edge, and the right-hand edge is removed.
			if (Edges.Count != 2)
				throw new ApplicationException(PLC_Language.Err_Compile_elliminated_graph_large);
			Edge rightCmdEdge;
			Edge kameEdge;
			if (Edges[0].CommandList[0].IsRightHandCommand)
			{
				rightCmdEdge = Edges[0];
				kameEdge = Edges[1];
			}
			else if (Edges[1].CommandList[0].IsRightHandCommand)
			{
				rightCmdEdge = Edges[1];
				kameEdge = Edges[0];
			}
			else
				throw new ApplicationException(PLC_Language.Err_Compile_no_righthand_command);
			if (rightCmdEdge.LeftPoint != kameEdge.RightPoint)
				throw new ApplicationException(PLC_Language.Err_Compile_invalid_righthand_element);
			kameEdge.CommandList.AddRange(rightCmdEdge.CommandList);
			points[kameEdge.RightPoint].Outputs.Remove(rightCmdEdge);
			points[rightCmdEdge.RightPoint].Inputs.Remove(rightCmdEdge);
			Edges.Remove(rightCmdEdge);
			return Simplify();
		}
		string newArg_FindPhysicalName(string inp)
		{
			return inp;
		}
		private System.Collections.Generic.List<PlcCommand> Simplify()
		{
			System.Collections.Generic.List<PlcCommand> result = new List<PlcCommand>();
			foreach (Edge e in Edges)
				if (e != null)
					result.AddRange(e.Simplified);
			return result;
		}
		/// <summary>
		/// Performs joins that the plain serial and parallel steps refuse. An edge led by a
		/// CounterTypeCommands, MovTypeButNotRightHandCmd, AndType or IsKamu command is joined to
		/// its only input without an AndLdCmd. An edge ending in RightFeetCmd absorbs all its
		/// partners without an OrLdCmd, whatever their IsKamu.
		/// </summary>
		private bool CounterAndKamuEllimination(Edge e1)
		{
			bool change_made = false;
			if (e1.CommandList[0] as CounterTypeCommands != null
				| e1.CommandList[0] as MovTypeButNotRightHandCmd != null
				| e1.IsKamu
				| e1.CommandList[0] as AndType != null)
			{
				ColorPoint p_right = points[e1.RightPoint];
				ColorPoint p_left = points[e1.LeftPoint];
				if (p_left.Outputs.Count == 1 && p_left.Inputs.Count == 1)
				{
					ExecuteSerialJoin(e1, p_left.Inputs[0], false);
					change_made = true;
				}
			}
			if (e1.CommandList[e1.CommandList.Count - 1] as RightFeetCmd != null)
			{
				List<Edge> partners = new List<Edge>();
				FindPartners(e1, partners);
				for (int i = partners.Count - 1; i >= 0; i--)
				{
					Edge partner = partners[i];
					if (e1 != partner)
					{
						ExecuteParallelJoin(e1, partner, false);
						change_made = true;
					}
				}
			}
			return change_made;
		}
		/// <summary>
		/// Pulls in the single edge feeding e1's left point while that point has exactly one input
		/// and one output, giving input commands, e1 commands, then AndLdCmd each time. Edges led
		/// by a right-hand, CounterTypeCommands, MovTypeButNotRightHandCmd or AndType command are
		/// never joined this way, neither as e1 nor as the input. For x from 0 to 1 and y from 1 to
		/// 2, y becomes 0 to 2 with x, y, AndLdCmd.
		/// </summary>
		private bool SerialEllimination(Edge e1)
		{
			bool change_made0 = false;
			bool change_made = false;
			if (e1.CommandList[0].IsRightHandCommand
				|| e1.CommandList[0] as CounterTypeCommands != null
				|| e1.CommandList[0] as MovTypeButNotRightHandCmd != null
				|| e1.CommandList[0] as AndType != null)
			{
				return change_made0;
			}
			do
			{
				change_made = false;
				ColorPoint p_right = points[e1.RightPoint];
				ColorPoint p_left = points[e1.LeftPoint];
				if (p_left.Outputs.Count == 1 && p_left.Inputs.Count == 1)
				{
					Edge inputEdge = p_left.Inputs[0];
					if (inputEdge.CommandList[0].IsRightHandCommand
						|| inputEdge.CommandList[0] as CounterTypeCommands != null
						|| inputEdge.CommandList[0] as MovTypeButNotRightHandCmd != null
						|| inputEdge.CommandList[0] as AndType != null)
					{
						return change_made0;
					}
					ExecuteSerialJoin(e1, inputEdge, true);
					change_made0 = true;
					change_made = true;
				}
			} while (change_made);
			return change_made0;
		}
		/// <summary>
		/// The left edge's list is extended in place and then shared by the right edge, which takes
		/// over the left edge's start point. The middle point loses both edges, and the left edge
		/// leaves Edges.
		/// </summary>
		private void ExecuteSerialJoin(Edge rightEdge, Edge leftEdge, bool andLd)
		{
			points[leftEdge.LeftPoint].Outputs.Add(rightEdge);
			points[leftEdge.LeftPoint].Outputs.Remove(leftEdge);
			points[leftEdge.RightPoint].Inputs.Remove(leftEdge);
			points[rightEdge.LeftPoint].Outputs.Remove(rightEdge);
			leftEdge.CommandList.AddRange(rightEdge.CommandList);
			rightEdge.CommandList = leftEdge.CommandList;
			if (andLd)
				rightEdge.CommandList.Add(new AndLdCmd(rightEdge.NrLine));
			rightEdge.LeftPoint = leftEdge.LeftPoint;
			Edges.Remove(leftEdge);
		}
		/// <summary>
		/// Partners are gathered into a separate list first, so removing edges from Edges and
		/// Outputs during the joins does not disturb the loop; IsKamu edges are never combined
		/// here.
		/// </summary>
		private bool ParallelEllimination(Edge e1)
		{
			bool change_made = false;
			List<Edge> partners = new List<Edge>();
			FindPartners(e1, partners);
			foreach (Edge p in partners)
			{
				if (e1 != p && !(e1.IsKamu) && !(p.IsKamu))
				{
					ExecuteParallelJoin(e1, p, true);
					change_made = true;
				}
			}
			return change_made;
		}
		void FindPartners(Edge e1, List<Edge> partners)
		{
			foreach (Edge out_e_from_left in points[e1.LeftPoint].Outputs)
			{
				if (out_e_from_left != e1 && e1.LeftPoint == out_e_from_left.LeftPoint && e1.RightPoint == out_e_from_left.RightPoint)
					partners.Add(out_e_from_left);
			}
		}
		private void CheckTimerInParallel(Edge e)
		{
			foreach (PlcCommand cmd in e.CommandList)
			{
				if (cmd is TmrCmd || cmd is TmdCmd)
					throw new ApplicationException(PLC_Language.Err_Timer_In_Parallel);
			}
		}
		/// <summary>
		/// The result list is upEdge's commands, then downEdge's, then an OrLdCmd when orLd is set;
		/// downEdge keeps this list and upEdge is removed. A second partner p2 after p1 grows the
		/// list to p2, p1, e, OrLdCmd, OrLdCmd.
		/// </summary>
		private void ExecuteParallelJoin(Edge downEdge, Edge upEdge, bool orLd)
		{
			CheckTimerInParallel(downEdge);
			CheckTimerInParallel(upEdge);
			upEdge.CommandList.AddRange(downEdge.CommandList);
			downEdge.CommandList = upEdge.CommandList;
			if (orLd)
				downEdge.CommandList.Add(new OrLdCmd(downEdge.NrLine));
			points[upEdge.LeftPoint].Outputs.Remove(upEdge);
			points[upEdge.RightPoint].Inputs.Remove(upEdge);
			Edges.Remove(upEdge);
		}
	}
}
