/*
 * Base for ladder elements that occupy NumberOfPins stacked cells in one column, with an input
 * line on the left of each row and an optional output on the top row. AddToTheMatrix writes the
 * same instance into every covered cell, and DeleteElement and CheckNeighbours walk that same
 * span, so NumberOfPins must not change while the element is placed. Compiling and saving are
 * counter-driven: MyEdge hands out placeholder edges and then the real one, and Save writes the
 * real record and then NOP fillers, one call per covered row. Drawing stretches the box,
 * background and comment across all rows.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using TelmeDor;
using RaldeRex;
using MelbeDor.PlcInterpreter;
using MelbeDor.PlcInterpreter.HelperClasses;
using AlnoTo;
using MelbeDor.Commands;

namespace MelbeDor.Elements
	{
	public abstract class MultiPins : OptionalTailRelay
		{
		/// <summary>
		/// Labels drawn beside the left inputs by DrawLeftFootName; entry i goes on row i. Derived
		/// constructors fill it.
		/// </summary>
		protected List<string> LeftFootName = new List<string>();

		/// <summary>
		/// The comment goes on the last row. Characters are trimmed from the end, one at a time,
		/// until the text fits between StringPoint[5].X and the cell's right edge.
		/// </summary>
		protected override void DrawSymbolComment(Graphics g, Point current)
			{
			Point paintLocation = this.PaintLocation (current);
			string str2 = fName.PhysicalName;
			if (str2 != null)
				{
				string front = str2;
				while (g.MeasureString (front, ldc.LittleFont).Width > (ldc.bmpSize - ldc.StringPoint [5].X))
					{
					front = front.Substring (0, front.Length - 1);
					}
				g.DrawString (front, ldc.LittleFont, CommentBrush, (float) (paintLocation.X + ldc.StringPoint [5].X), (float) ((paintLocation.Y + ((NumberOfPins - 1) * ldc.bmpSize)) + ldc.StringPoint [5].Y));
				}
			}

		public override bool Active 
		{ 
			get 
			{ 
				// Without a tail, state comes straight from PLC memory at the operand's address,
				// and a zero byte counts as active. With a tail, DirectActive decides.
				if (!Tail.Value)
				{
					int address =  fName.BinaryCodedAddressPlusOffset;
					return (AlnoTo.PLC.PLCStates.PlcMemory[address] == 0);
				}
				else
				{
					return DirectActive;
				}
			} 
		}
		

		public override void RefreshEdgeValues ()
		{
			// The element takes itself off the changed list before it recomputes. It only raises
			// values: when it is inactive, nothing is set or pushed.
			this.ParentDiagram.BludChanged.Remove (this);
			if (this.Active)
			{
				this.fEdgeValues [1] = true;
				// When active, slot 1 is set and the right neighbour receives slot 3. This mirrors
				// CheckLeft, which pairs this element's slot 3 with its left neighbour's slot 1.
				LadderElement right = this.GetNeighbour (LadderElement.Direction.Right);
				if (right != null)
					right.SetEdgeValues (3);
			}
		}

		protected override void DrawValue (Graphics g, Point current)
		{
			DrawIntegerValue (g, current);
		}
	
		protected override void PerformDrawValue (Graphics g, Point current)
		{
			// The value is shown only for a register operand that resolves to a non-negative
			// address.
			if (fName.PlcArgType == PlcArg.PlcArgTypeEnum.Register && fName.GetBinaryCodedAddress(false)>=0)
			{
				Point paintLocation = this.PaintLocation (current);
				g.DrawString (this.Value, ldc.LittleFont, RedBrush, (float) (7 + paintLocation.X), (float) ((ldc.bmpSize + (ldc.bmpSize / 2)) + ((7 * ldc.bmpSize) / 0x4b) + paintLocation.Y));
			}
		}


		protected override void DrawImage (Graphics g, Point current)
			{
			PerformDrawing (g, current, BlackPen, LocalBackBrush);
			}

		protected override void DrawBackground (Graphics g, Point current) {
			Pen blackPen = BlackPen;
			Pen out2 = BlackPen;
			Brush localBackBrush = LocalBackBrush;
			Point paintLocation = this.PaintLocation (current);
			DefinePens (ref blackPen, ref out2);
			// The fill covers the whole column span, NumberOfPins cells tall, and turns yellow
			// while selected.
			if (this.GetIsSelected ()) {
				localBackBrush = LadderElement.YellowBrush;
			}
			g.FillRectangle (localBackBrush, new Rectangle (paintLocation.X, paintLocation.Y, ldc.bmpSize, this.NumberOfPins * ldc.bmpSize));
			base.DrawBackground (g, current);
		}

		protected override void PerformDrawing (Graphics g, Point current, Pen mainPen, Brush backBrush) {
			// The pens come from DefinePens, not from the arguments, so the mainPen passed in is
			// discarded.
			mainPen = BlackPen;
			Pen blackPen = BlackPen;
			DefinePens (ref mainPen, ref blackPen);
			Point paintLocation = this.PaintLocation (current);
			int x = paintLocation.X;
			int y = paintLocation.Y;
			// The box grows by one cell height for each row past the first.
			DrawRectangle (mainPen, x + ldc.left, y + ldc.top, (ldc.right - ldc.left), (ldc.bottom - ldc.top) + ((NumberOfPins - 1) * ldc.bmpSize), g, true, false);
			DrawLine (blackPen, x, y + ldc.mid, (x + ldc.left) - 1, y + ldc.mid, g, true);
			// The right-hand output line is drawn only when there is a tail.
			if (Tail.Value) {
				DrawLine (mainPen, (x + ldc.right) + 1, y + ldc.mid, (x + ldc.bmpSize) - 1, y + ldc.mid, g, true);
			}
			// Input stubs are drawn on rows 0 and 1 always, and on row 2 only when NumberOfPins is
			// 3.
			DrawLine (blackPen, x, (y + ldc.mid) + ldc.bmpSize, (x + ldc.left) - 1, (y + ldc.mid) + ldc.bmpSize, g, true);
			if (NumberOfPins == 3) {
				DrawLine (blackPen, x, y + ldc.mid + 2*ldc.bmpSize, x + ldc.left - 1, y + ldc.mid + 2*ldc.bmpSize, g, true);
			}
			string iconName = this.IconName;
			Brush blackBrush = BlackBrush;
			g.DrawString (iconName, ldc.BigFont, blackBrush, (float) (x + ldc.StringPoint [4].X), (float) (y + (((0x36 * ldc.bmpSize) / 0x4b))));
			DrawLeftFootName(g, current, mainPen);
		}
		
		public override string IconName {
			get {
				// Shows the mnemonic of the first command, so CommandList must hold at least one
				// entry.
				return this.CommandList[0].MnemonicCommandName;
			}
		}

		/// <summary>
		/// A colour arriving from the left is offered to the lower inputs first; each takes it
		/// when the element at its left carries it. Otherwise it tints the top input.
		/// </summary>
		public override bool Tint (int tintColor, LadderElement.Direction dir) {
			if (dir == LadderElement.Direction.Left) {
				// The lower-node hooks run in order until one returns false. Then the colour is
				// refused and base.Tint never runs. The default hooks return true.
				if (!TintSecondNode (tintColor, dir) || !TintThirdNode (tintColor, dir) || !TintFourthNode (tintColor, dir) || !TintFifthNode (tintColor, dir))
					return false;
			}
			return base.Tint (tintColor, dir);
		}

		protected virtual Boolean TintSecondNode (int tintColor, LadderElement.Direction dir) {
			return true;
		}

		protected virtual Boolean TintThirdNode (int tintColor, LadderElement.Direction dir) {
			return true;
		}

		protected virtual bool TintFourthNode (int tintColor, LadderElement.Direction dir) {
			return true;
		}

		protected virtual bool TintFifthNode (int tintColor, LadderElement.Direction dir) {
			return true;
		}

		protected void DrawLeftFootName (Graphics g, Point current, Pen mainPen) {
			Point paintLocation = PaintLocation (current);
			int x = paintLocation.X;
			int y = paintLocation.Y;
			Brush blackBrush = BlackBrush;
			// Rows without a label are left blank, and labels beyond NumberOfPins are never drawn.
			// For row i the y offset is 30*bmpSize/75 + bmpSize*i.
			for (int i = 0; i < NumberOfPins; i ++) {
				if (i < LeftFootName.Count) {
					g.DrawString (LeftFootName [i], ldc.BigFont,blackBrush, (float) (x+7), (float) (y + 30 * ldc.bmpSize / 75 + ldc.bmpSize * i));
				}
			}

		}

		public MultiPins (LadderDiagramCtrl par) : base (par)
		{
			// Only slots 1 and 3 are enabled, the pair that CheckLeft and RefreshEdgeValues use.
			NeighBourEnabled = new Boolean[] { false, true, false, true };
			fIsFlowSource = true;
		}

		protected override object CloneImpl (object clone)
		{
			if (clone == null) {
				throw new ApplicationException ("clone == null");
			}
			// Derived CloneImpl passes in the new instance. NumberOfPins is copied after
			// base.CloneImpl, so the clone covers the same span.
			base.CloneImpl (clone);
			((MultiPins)clone).NumberOfPins = NumberOfPins;
			return clone;
		}

		/// <summary>
		/// Counts the placeholder edges handed out in the current compile pass. It is reset to 0
		/// when the final edge is returned.
		/// </summary>
		int edgecreated;
		protected override MelbeDor.PlcInterpreter.Edge MyEdge {
			get {
				if (NumberOfPins > 5)
					throw new ApplicationException(PLC_Language.Err_Compile_Too_many_pin+": ["+myIndex.Y.ToString()+"]");
				// With 3 pins, the first call returns an edge holding only KamuCmd with
				// fLeftTintColor. The second returns another such edge with LeftDownTintColor. The
				// third resets the counter and returns CommandList with LeftDown2TintColor.
				if (edgecreated < NumberOfPins - 1) {
					edgecreated ++;
					List<PlcCommand> cmdList = new List<PlcCommand> ();
					cmdList.Add (new KamuCmd (LineNumber));
					switch (edgecreated) {
						case 1:
						return new MelbeDor.PlcInterpreter.Edge (cmdList, fLeftTintColor, RightTintColor, originalIndex.Y);
						case 2:
						return new MelbeDor.PlcInterpreter.Edge (cmdList, LeftDownTintColor, RightTintColor, originalIndex.Y);
						case 3:
						return new MelbeDor.PlcInterpreter.Edge (cmdList, LeftDown2TintColor, RightTintColor, originalIndex.Y);
						case 4:
						return new MelbeDor.PlcInterpreter.Edge (cmdList, LeftDown3TintColor, RightTintColor, originalIndex.Y);
					}
				}
				if (edgecreated == NumberOfPins - 1) {
					edgecreated = 0;
					switch (NumberOfPins) {
						case 2:
						return new MelbeDor.PlcInterpreter.Edge (CommandList,LeftDownTintColor, RightTintColor, myIndex.Y);
						case 3:
						return new MelbeDor.PlcInterpreter.Edge (CommandList, LeftDown2TintColor, RightTintColor, myIndex.Y);
						case 4:
						return new MelbeDor.PlcInterpreter.Edge (CommandList, LeftDown3TintColor, RightTintColor, myIndex.Y);
						case 5:
						return new MelbeDor.PlcInterpreter.Edge (CommandList, LeftDown4TintColor, RightTintColor, myIndex.Y);
					}
				
				}
			// Reached when no switch case matches, for example when NumberOfPins is 1.
			throw new ApplicationException(PLC_Language.Err_Compile_Too_many_pin+": ["+myIndex.Y.ToString()+"]"); 
			}
		}

		/// <summary>
		/// Counts calls within one save pass. The first call writes the full element and each later
		/// call writes "NOP".
		/// </summary>
		protected int saved = 0;
		public override void Save (BinaryWriter bw)
		{
			if (saved == 0) {
				base.Save(bw);
				saved ++;
			}
			else
			{
				bw.Write("NOP");
				// With 3 pins the sequence is base record, NOP, NOP, and the counter ends at 0.
				// Fewer calls leave it partway through the count for the next save.
				if (saved == NumberOfPins - 1) {
					saved = 0;
					return;
				}
				saved ++;
			}
				
		}


		public override void DeleteElement (LadderElement last)
			{
			// A null argument leaves the matrix untouched. Otherwise every cell from myIndex.Y
			// down through the span is cleared.
			if (last != null) 
				{
				this.ParentDiagram.YellowFocused = last;
				for (int i = 0; i < this.NumberOfPins; i++)
					{
					this.ParentDiagramElements [this.myIndex.X, this.myIndex.Y + i] = null;
					}
				this.Invalidate ();
				}
			}

		public override bool CheckNeighbours
			{
			get
				{
				try
					{
					Boolean ret = true;
					for (int i = 0; i < this.NumberOfPins; i ++) {
						// Each row must match the element on its left. In column 0 the index X-1
						// is out of range, and the catch returns false.
						ret = ret && CheckLeft(this.ParentDiagramElements [this.myIndex.X - 1, this.myIndex.Y + i]);
					}
					return ret;
					}
				catch
					{
					return false;
					}
				}
			}

		public override bool AddToTheMatrix()
			{
			// Example: with an upper bound of 9, Y=8 and 3 pins, 8+3-1=10 > 9, so placement is
			// refused before any cell is written.
			if (myIndex.Y + NumberOfPins - 1 > this.ParentDiagramElements.GetUpperBound(1))
				{
				TelmeDor.VELRETORMessageBox.Show(ParentDiagram.PlcProgram.ParentForm, "(41) "+PLC_Language.Err41);
				return false;
				}
			for (int i = 0; i < this.NumberOfPins; i++)
				{
				this.ParentDiagramElements [this.myIndex.X, this.myIndex.Y + i] = this;
				}
			return true;
			}

		protected Boolean CheckLeft (LadderElement otherElem)
			{
			if (otherElem != null)
				{
				if (this.NeighBourEnabled [3] != otherElem.NeighBourEnabled [1])
					{
					return false;
					}
				}
			return true;
			}

		protected override LadderElement.CurrentImageEnum CurrentImage 
		{
			get 
			{
				if (Active)
				{
					return CurrentImageEnum.GreenImage;
				}
				else
				{
					return CurrentImageEnum.Image;
				}
			}
		}

		}
	}
