/*
 * Adds left-edge vertical connections to ladder elements that carry an address, so an element can
 * link to the cells above and below it. Two flags, UpLink and DownLink, feed the neighbour mask,
 * the tint flood that groups connected cells, the power-flow refresh, the loose-end check at
 * compile time, drawing and file storage. A top or bottom click toggles a flag through the undo
 * engine. The toggle also flips the matching flag on the vertical neighbour, and creates or
 * deletes a Vertical cell to keep both sides paired. Live values are read from PLC memory for
 * display.
 */
using System;
using System.Drawing;
using System.IO;

namespace MelbeDor.Elements {
	/// <summary>
	/// common methods to element with up, down and left link (coils,functions,lines etc)
	/// </summary>
	public abstract class ActiveElements:LadderElementNamed {
		/// <summary>
		/// Each flag marks a wire on the cell's left edge: UpLink runs from the top to the middle,
		/// DownLink from the middle to the bottom. Both are false by default and in files saved
		/// before version 29.
		/// </summary>
		protected bool UpLink, DownLink;
		/// <summary>
		/// Backing field for RightHandDifu. It is stored from file version 15 onward and passed to
		/// the commands built by subclasses such as MacR and MacW.
		/// </summary>
		protected bool fRightHandDifu;
		/// <summary>
		/// Makes the linked elements on top/bottom refresh their edge values
		/// </summary>
		protected void UpLinkRefreshEdgeValues() {
			if(UpLink) {
				LadderElement Up = GetNeighbour(Direction.Up);
				if(Up!=null) Up.SetEdgeValues(2);
			}
			if(DownLink) {
				LadderElement Down = GetNeighbour(Direction.Down);
				if(Down!=null) Down.SetEdgeValues(0);
			}
			RefreshEdgeValues();
		}
		/// <summary>
		/// <see cref="LadderElement.NeighBourEnabled"/> false to Right/absolute; UpLink,isDownLink to Left
		/// </summary>
		public override bool[] NeighBourEnabled {
			// The mask order is Up, Right, Down, Left, and Up and Down always mirror the link
			// flags. Left turns true when the left neighbour exposes its right side. Otherwise,
			// with any vertical link, Left is forced off so an unconnected left side is not
			// demanded. With no link, the base value stands.
			get {
				bool[] V = base.NeighBourEnabled;
				if(UpLink) V[0] = true; else V[0] = false;
				if(DownLink) V[2] = true; else V[2] = false;
				LadderElement leftN = GetNeighbourUnsafe(Direction.Left);
				if(leftN != null) {
					if(leftN.NeighBourEnabled[1]) V[3] = true;
					else if(UpLink || DownLink) V[3] = false;
				} else if(UpLink || DownLink) V[3] = false;
				return V;
			}
			set {
				base.NeighBourEnabled = value;
			}
		}
		/// <summary>
		/// This toggle undoes itself, so it is registered as both the do and the undo action. After
		/// flipping UpLink it copies the value into the upper cell's DownLink, and deletes the
		/// upper cell if that leaves it with no links while a cell sits up-left. If there is no
		/// upper cell, the up-left cell is not a Vertical and UpLink is now on, a new Vertical with
		/// DownLink set is added above, but only when this element is below row 0.
		/// </summary>
		public void PerformInvertUpLink() {
			PerformDoInvertUpLink(!UpLink);
			LadderElement UpperElement = GetNeighbourUnsafe(Direction.Up);
			LadderElement UpLeft = GetAcrossNeighbourUnsafe(Direction.Left, Direction.Up);
			if(UpperElement != null) {
				UpperElement.PerformDoInvertDownLink(UpLink);
				if(UpLeft != null && UpperElement.GetLinks() == 0) UpperElement.DeleteElement();
			} else {
				if(UpLeft != null && !(UpLeft is Vertical) && UpLink) {
					Vertical V = new Vertical(ParentDiagram);
					V.PerformDoInvertDownLink(UpLink);
					if(0 < myIndex.Y) ParentDiagramElements[myIndex.X, myIndex.Y].AddNewElem(Direction.Up, V);
				}
			}
			ParentDiagram.YellowFocused = this;
		}
		/// <summary>
		/// Only sets the flag and repaints. The pairing with the neighbour is done by
		/// PerformInvertUpLink, which calls this on both cells.
		/// </summary>
		public override void PerformDoInvertUpLink(bool newValue) {
			UpLink = newValue;
			ParentDiagram.Modified = true;
			ParentDiagram.Refresh();
		}
		public override void OnClickTop() {
			// Acts only when editing is enabled, a Vertical is the element chosen for insertion
			// and selection mode is off. Links are refused in columns 0 and 1. The base handler
			// runs in every case.
			if(ldc.LadderEnabled && ldc.SelectedForInsert != null && ldc.SelectedForInsert.Elem == typeof(Vertical) && !ldc.SelectionMode) {
				if(1 < myIndex.X) {
					MelbeDor.Undo.Action A = new MelbeDor.Undo.Action("Invert UpLink", myIndex.Y);
					A.DoAction += new MelbeDor.Undo.Action.ActionDelegate(PerformInvertUpLink);
					A.UndoAction += new MelbeDor.Undo.Action.ActionDelegate(PerformInvertUpLink);
					((PlcForm)ldc.PlcProgram.ParentForm).theUndoEngine.DoAction(A);
				}
			}
			base.OnClickTop();
		}
		/// <summary>
		/// Mirror of PerformInvertUpLink for the bottom edge: it pairs DownLink here with UpLink on
		/// the cell below, and adds a Vertical below when needed.
		/// </summary>
		public void PerformInvertDownLink() {
			PerformDoInvertDownLink(!DownLink);
			LadderElement LowerElement = GetNeighbourUnsafe(Direction.Down);
			LadderElement DownLeft = GetAcrossNeighbourUnsafe(Direction.Left, Direction.Down);
			if(LowerElement != null) {
				LowerElement.PerformDoInvertUpLink(DownLink);
				if(DownLeft != null && LowerElement.GetLinks() == 0) LowerElement.DeleteElement();
			} else {
				if(DownLeft != null && !(DownLeft is Vertical) && DownLink) {
					Vertical V = new Vertical(ParentDiagram);
					V.PerformDoInvertUpLink(DownLink);
					ParentDiagramElements[myIndex.X, myIndex.Y].AddNewElem(Direction.Down, V);
				}
			}
			ParentDiagram.YellowFocused = this;
		}
		public override void PerformDoInvertDownLink(bool newValue) {
			DownLink = newValue;
			ParentDiagram.Modified = true;
			ParentDiagram.Refresh();
		}
		public override void OnClickBottom() {
			// Same guard as OnClickTop, recording a DownLink toggle under this row's index.
			if(ldc.LadderEnabled && ldc.SelectedForInsert != null && ldc.SelectedForInsert.Elem == typeof(Vertical) && !ldc.SelectionMode) {
				if(1 < myIndex.X) {
					MelbeDor.Undo.Action A = new MelbeDor.Undo.Action("Invert DownLink", myIndex.Y);
					A.DoAction += new MelbeDor.Undo.Action.ActionDelegate(PerformInvertDownLink);
					A.UndoAction += new MelbeDor.Undo.Action.ActionDelegate(PerformInvertDownLink);
					((PlcForm)ldc.PlcProgram.ParentForm).theUndoEngine.DoAction(A);
				}
			}
			base.OnClickBottom();
		}
		/// <summary>
		/// Diffuses tintColor ion to adjacent elements
		/// </summary>
		/// <param name="tintColor">The new tint</param>
		protected void DiffuseTint(int tintColor) {
			if(UpLink) {
				LadderElement Prec = GetNeighbour(Direction.Up);
				if(Prec != null) Prec.Tint(tintColor, across[0]);
			}
			if(DownLink) {
				LadderElement Succ = GetNeighbour(Direction.Down);
				if(Succ != null) Succ.Tint(tintColor, across[2]);
			}
			if(UpLink || DownLink) {
				for(int i = 0; i < 4; i++) {
					if(NeighBourEnabled[i] && i != 1) {
						LadderElement N = GetNeighbour((Direction)i);
						if(N != null) N.Tint(tintColor, across[i]);
					}
				}
			}
		}
		/// <summary>
		/// Tints the element
		/// </summary>
		/// <param name="tintColor">The new tint</param>
		/// <param name="dir">The direction from which the tint proceeds</param>
		/// <returns>always false</returns>
		public override bool Tint(int tintColor, Direction dir) {
			// A tint of 0 means untinted. Arrivals from left, up or down share fLeftTintColor
			// because the vertical wire sits on the left edge, and a second arrival returns at
			// once, which stops the flood. Relays do not pass a right-side tint on. Example: tint
			// 3 arriving from Up on an untinted cell sets fLeftTintColor to 3 and spreads it; a
			// later tint 5 from Left is ignored.
			if(dir == Direction.Left || dir == Direction.Up || dir == Direction.Down) {
				if(fLeftTintColor > 0)
					return false;
				fLeftTintColor = tintColor;
				DiffuseTint(tintColor);
			} else if(dir == Direction.Right) {
				if(fRightTintColor > 0) return false;
				fRightTintColor = tintColor;
				if(!(this is Relay)) DiffuseTint(tintColor);
			} else throw new ApplicationException("Invalid direction in Tint(...) (" + myIndex.Y.ToString() + ")");
			Update();
			return false;
		}
		protected override void DrawImage(Graphics g, Point current) {
			base.DrawImage(g, current);
			Point P = PaintLocation(current);
			int tmpX = P.X;
			int tmpY = P.Y;
			Pen borderpen = BlackPen;
			// The four green image states draw the link wire green; every other state draws it
			// black.
			if(CurrentImage == CurrentImageEnum.GreenImage || CurrentImage == CurrentImageEnum.GreenYellowImage || CurrentImage == CurrentImageEnum.SemiGreenImage || CurrentImage == CurrentImageEnum.SemiGreenYellowImage)
				borderpen = GreenPen;
			// With bmpSize 40, UpLink draws at x = P.X from y 0 to 20 and DownLink from 20 to 39,
			// both relative to P.
			if(UpLink) DrawLine(borderpen, tmpX, tmpY, tmpX, tmpY + ldc.bmpSize / 2, g, true);
			if(DownLink) DrawLine(borderpen, tmpX, tmpY + ldc.bmpSize / 2, tmpX, tmpY + ldc.bmpSize - 1, g, true);
		}
		public override void CheckErrors() {
			// Walks Up, Right, Down, Left. Every enabled side needs a neighbour that enables the
			// facing side. A missing left neighbour is tolerated only when a vertical link is
			// present. Any failure throws a loose-ends error naming the row.
			for(Direction D = Direction.Up; (int)D <= 3; D = (Direction)((int)D + 1)) {
				if(NeighBourEnabled[(int)D]) {
					LadderElement le = GetNeighbour(D);
					if(le == null) {
						if(D != Direction.Left || (D == Direction.Left && !UpLink && !DownLink))
							throw new ApplicationException(PLC_Language.Err_Compile_LoosedEnds + ' ' + PLC_Language.Err_line + " [" + myIndex.Y.ToString() + ']');
					} else if(!le.NeighBourEnabled[(int)across[(int)D]])
						throw new ApplicationException(PLC_Language.Err_Compile_LoosedEnds + ' ' + PLC_Language.Err_line + " [" + myIndex.Y.ToString() + ']');
				}
			}
		}
		public override bool RightHandDifu { get { return fRightHandDifu; } set { fRightHandDifu = value; } }
		protected override object CloneImpl(object clone) {
			// Abstract bases expect the concrete subclass to pass in an instance it has already
			// created.
			if(clone == null) throw new ApplicationException("clone == null");
			base.CloneImpl(clone);
			((ActiveElements)clone).UpLink = UpLink;
			((ActiveElements)clone).DownLink = DownLink;
			((ActiveElements)clone).fRightHandDifu = fRightHandDifu;
			return clone;
		}
		public override void Open(BinaryReader br) {
			base.Open(br);
			// Older files lack these fields and keep the defaults. Save writes all three in the
			// same order, so Open and Save must change together.
			if(FileVersion >= 15) fRightHandDifu = br.ReadBoolean();
			if(FileVersion >= 29) {
				UpLink = br.ReadBoolean();
				DownLink = br.ReadBoolean();
			}
		}
		public override void Save(BinaryWriter bw) {
			base.Save(bw);
			bw.Write(fRightHandDifu);
			bw.Write(UpLink);
			bw.Write(DownLink);
		}
		/// <summary>
		/// Draws the label value of an integer/hex
		/// </summary>
		/// <param name="g">The main graphics</param>
		/// <param name="current">The position</param>
		protected void DrawIntegerValue(Graphics g, Point current) {
			// A non-positive address leaves Value as it was from the last draw.
			int bca = fName.BinaryCodedAddressPlusOffset;//used more then once
			if(bca > 0) Value = AlnoTo.PLC.PLCStates.PlcMemory[bca].ToString ();
			PerformDrawValue(g, current);
		}
		/// <summary>
		/// Draws the label value of a floating point number
		/// </summary>
		/// <param name="g">The main graphics</param>
		/// <param name="current">The position</param>
		protected void DrawDoubleValue(Graphics g, Point current) {
			try {
				Value = FltValue.ToString();
				PerformDrawValue(g, current);
			} catch(InvalidFloatValueException) { }//just don't draw
		}
		protected string Value = "";
		/// <summary>
		/// Draws only for register arguments with a resolvable address, just right of the cell.
		/// With bmpSize 75, the text starts at P.X + 74 and 47 pixels below the cell top.
		/// </summary>
		protected virtual void PerformDrawValue(Graphics g, Point current) {
			if(fName.PlcArgType == PlcInterpreter.PlcArg.PlcArgTypeEnum.Register && fName.GetBinaryCodedAddress(false) >= 0) {
				Point P = PaintLocation(current);
				g.DrawString(Value, ldc.LittleFont, RedBrush, ldc.bmpSize + P.X - 1, ldc.bmpSize / 2 + 10 * ldc.bmpSize / 75 + P.Y);
			}
		}
		/// <summary>
		/// Combines the memory words at bca and bca + 1 through FloatConverter. An address of 0 or
		/// below throws InvalidFloatValueException, which DrawDoubleValue swallows so that nothing
		/// is drawn.
		/// </summary>
		protected double FltValue { get { 
			int bca = fName.BinaryCodedAddressPlusOffset;
			if(bca > 0) return PhysNameToDoubleValue(bca);
			throw new InvalidFloatValueException();
		}}				
		protected double PhysNameToDoubleValue(int bca) {
			TelmeDor.FloatConverter f = new TelmeDor.FloatConverter(AlnoTo.PLC.PLCStates.PlcMemory[bca],AlnoTo.PLC.PLCStates.PlcMemory[bca + 1]);
			return f.dVal;
		}
		public ActiveElements(LadderDiagramCtrl par) : base(par) { ldc = par; }
		/// <summary>
		/// Builds a new Edge on each read from the command list, both tint numbers and the original
		/// row.
		/// </summary>
		protected override PlcInterpreter.Edge MyEdge { get { return new PlcInterpreter.Edge(CommandList, fLeftTintColor, fRightTintColor, originalIndex.Y); } }
		/// <summary>
		/// Removes this element from the diagram's BludChanged set, then acts only when power
		/// reaches the left edge directly or through a linked top or bottom. In that case it powers
		/// the linked neighbours. If the element is also active, it sets its own right edge and the
		/// right neighbour's left edge (3).
		/// </summary>
		public void RelayRefreshEdgeValues() {
			ParentDiagram.BludChanged.Remove(this);
			if(fEdgeValues[3] || (fEdgeValues[0] && UpLink) || (fEdgeValues[2] && DownLink)) {
				UpLinkRefreshEdgeValues();
				if(Active) {
					fEdgeValues[1] = true;
					LadderElement right = GetNeighbour(Direction.Right);
					if(right != null) right.SetEdgeValues(3);
				}
			}
		}
	}
}
