/*
 * Provides grid-based rubber-band selection on top of BubbleControl. A mouse press stores an
 * anchor cell in DownLocation and clears the selection through the bMouseDown setter. Moves and
 * the release convert pixels to cells and reselect every non-null item in the rectangle between
 * the anchor and the current cell. SelectedItems holds the result, with its first entry serving as
 * YellowFocused, and changes to that focus are announced through EventYellowFocusedChanged.
 * SelectionControlItem drives the same methods using its own grid index.
 */
namespace MelbeDor
{
	using System;
	using System.Drawing;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using ScrollableControl;
	using TelmeDor;

	/// <summary>
	/// Controlelement for a Bubble-Diagram diagram
	/// </summary>
	public class SelectionControl : BubbleControl
	{
		public Point DownLocation;

		private bool pbMouseDown;
		/// <summary>
		/// Setting true starts a new drag: every selected item is deselected, ClientArea is
		/// repainted and bMouseMove is reset; setting false only records the state.
		/// </summary>
		public bool bMouseDown
		{
			get {return pbMouseDown;}
			set {
				pbMouseDown = value;
				if (value)
				{
					foreach (SelectionControlItem item in SelectedItems)
					{
						item.SetIsSelected(false);
					}
					SelectedItems.Clear();
					ClientArea.Update();
					bMouseMove = false;
				}
			}
		}
		public bool bMouseMove = false;

		public List<SelectionControlItem> SelectedItems = new List<SelectionControlItem>();

		/// <summary>
		/// The getter cast succeeds only when the base array was created as
		/// SelectionControlItem[,]; otherwise it throws InvalidCastException.
		/// </summary>
		public SelectionControlItem[,] Elements
		{
			get {return (SelectionControlItem[,])base.Elements;}
			set {global::ScrollableControl.ScrElement[,] ls = value; base.Elements = ls;}
		}

		public SelectionControl()
		{
			DownLocation = new Point(this.Size.Width, this.Size.Height);
		}

		public override void OnClientAreaDoubleClick()
		{
			YellowFocused = (SelectionControlItem)this.ClientArea.MouseDownItem;
			base.OnClientAreaDoubleClick ();
		}

		public void RefreshSelectionLoc(Point eLoc)
		{
			if (bMouseDown == false) return;
			// Converts pixels to cells by integer division: with bmpSize 10 and AutoScrollPosition
			// (0,0), a point at (35,72) lands in cell (3,7).
			Point EndLocation = new Point((eLoc.X/bmpSize)+AutoScrollPosition.X, (eLoc.Y/bmpSize)+AutoScrollPosition.Y);
			RefreshSelection(EndLocation);
		}

		public void SelectFromDialog(Point p1, Point p2)
		{
			if (p1.X < 0 || p1.Y < 0 || p2.X < 0 || p2.Y < 0) return;
			DownLocation = p1;
			// Skips the bMouseDown check, because a request from the dialog has no drag in
			// progress.
			RefreshSelectionWithoutCheckingMouseDown(p2);
		}
	
		public void RefreshSelection(Point EndLocation)
		{
			if (bMouseDown == false) return;
			EndLocation = RefreshSelectionWithoutCheckingMouseDown(EndLocation);
		}

		/// <summary>
		/// Corners are swapped per axis so the loops run from low to high, then clamped to the
		/// grid; for example, anchor (5,2) and end (3,4) select columns 3 to 5 and rows 2 to 4 and
		/// return (5,4). Items that are still inside are removed from the old list, so only those
		/// that left the rectangle get deselected. An exception returns EndLocation as it stands at
		/// that point.
		/// </summary>
		public Point RefreshSelectionWithoutCheckingMouseDown(Point EndLocation)
		{
			try
			{
				Point myDownLocation = DownLocation;
				List<SelectionControlItem> oldList = SelectedItems;
				SelectedItems = new List<SelectionControlItem>();
				if(myDownLocation.X > EndLocation.X)
				{
					int tx = myDownLocation.X;
					myDownLocation.X = EndLocation.X;
					EndLocation.X = tx;
				}
				if(myDownLocation.Y > EndLocation.Y)
				{
					int ty = myDownLocation.Y;
					myDownLocation.Y = EndLocation.Y;
					EndLocation.Y = ty;
				}

				for (int ix=Math.Max(myDownLocation.X, 0);ix <= Math.Min(EndLocation.X, this.Elements.GetLength(0)-1); ix++)
				{
					for (int iy=Math.Max(myDownLocation.Y, 0); iy <= Math.Min(EndLocation.Y, this.Elements.GetLength(1)-1); iy++)
					{
						if (this.Elements[ix,iy] != null)
						{
							this.Elements[ix,iy].SetIsSelected(true);
							SelectedItems.Add(this.Elements[ix,iy]);
							oldList.Remove(this.Elements[ix,iy]);
						} 
					}
				}

				foreach (SelectionControlItem item in  oldList)
				{
					item.SetIsSelected(false);
				}

				ClientArea.Update();

				return EndLocation;
			} 
			catch
			{
				return EndLocation;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// With Shift held and an item already focused, the old anchor is kept, so the release
			// selects from that anchor.
			if ((PlcForm.SHIFTKey && YellowFocused == null) || PlcForm.SHIFTKey == false)
			{
				DownLocation = new Point((e.X/bmpSize)+AutoScrollPosition.X, (e.Y/bmpSize)+AutoScrollPosition.Y);
			}
			bMouseDown = true;
			base.OnMouseDown(e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// This call must come before bMouseDown is cleared, since RefreshSelectionLoc returns
			// at once when it is false.
			RefreshSelectionLoc(new Point(e.X, e.Y));
			bMouseDown = false;
			base.OnMouseUp(e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (PlcForm.SHIFTKey == false)
			{
				RefreshSelectionLoc(new Point(e.X, e.Y));
				bMouseMove = true;
			}
			base.OnMouseMove(e);
		}

		/// <summary>
		/// The getter returns the first selected item, or null. Setting the item that is already
		/// the sole selection only raises the event; any other value clears the selection, selects
		/// the value unless it is null, repaints, and then raises the event.
		/// </summary>
		public SelectionControlItem YellowFocused
		{
			get 
			{
				if (SelectedItems.Count > 0)
				{
					return (SelectionControlItem)SelectedItems[0];
				} 
				else 
				{
					return null;
				}
			} 
			set 
			{
				if (SelectedItems.Count == 1 && SelectedItems[0] == value)
				{
					EventYellowFocusedChangedFire(value);
					return;
				}
				foreach (SelectionControlItem item in SelectedItems)
				{
					item.SetIsSelected(false);
				}
				SelectedItems.Clear();
				if (value != null)
				{
					SelectedItems.Add(value);
					value.SetIsSelected(true);
				}
				ClientArea.Update();
				
				EventYellowFocusedChangedFire(value);
			}
		}

		// Event und Delegate, um Bubble über Klick auf Element zu informieren
		public delegate void EventYellowFocusedChangedDelegate(SelectionControlItem Item, EventArgs e);
		private EventYellowFocusedChangedDelegate _rYellowFocusedChanged;
		public event EventYellowFocusedChangedDelegate EventYellowFocusedChanged 
		{
			add {_rYellowFocusedChanged += value;}
			remove {_rYellowFocusedChanged -= value;}
		}

		public void EventYellowFocusedChangedFire(SelectionControlItem Item)
		{
			if (_rYellowFocusedChanged != null) _rYellowFocusedChanged(Item, new System.EventArgs ());
		}
	}
}
