/*
 * A grid cell of SelectionControl that forwards its mouse events to the parent using its own cell
 * index, myIndex. It keeps a selected flag and repaints the cell only when that flag changes.
 */
namespace MelbeDor
{
    using System.Windows.Forms;
	using ScrollableControl;
	using TelmeDor;

	/// <summary>
	/// Element Memberclass for the Bubble-Diagram Control
	/// </summary>
	public class SelectionControlItem : BubbleElement
	{
		public SelectionControlItem(MyScrollableControl par) : base(par)
		{
		}
		private bool bIsSelected = false;

		public new SelectionControl ParentDiagram
		{
			get {return (SelectionControl)base.ParentDiagram;}
			set {base.ParentDiagram = value;}
		}

		public override void OnClick()
		{
			// A plain click makes this the sole focus unless a drag moved over several items,
			// Shift is held, or a context menu popped up; the context-menu flag is then cleared so
			// that the next click counts.
			if ((ParentDiagram.bMouseMove == false) || (ParentDiagram.SelectedItems.Count == 1))
			{
				if ((PlcForm.SHIFTKey == false) && (ParentDiagram.ContextMenuPoppedUp == false))
				{
					ParentDiagram.YellowFocused = this;
				}
			}
			base.OnClick();
			if (ParentDiagram.ContextMenuPoppedUp == true) ParentDiagram.ContextMenuPoppedUp = false;
		}

		public override void OnMouseDown()
		{
			if ((PlcForm.SHIFTKey && ParentDiagram.YellowFocused == null) || PlcForm.SHIFTKey == false)
			{
				ParentDiagram.DownLocation = myIndex;
			}
			ParentDiagram.bMouseDown = true;
			base.OnMouseDown ();
		}

		public override void OnMouseUp()
		{
			if (PlcForm.SHIFTKey == true) 
			{
				// With Shift held, the range is chosen on release; this must run before bMouseDown
				// is cleared, because RefreshSelection ignores calls otherwise.
				ParentDiagram.RefreshSelection(myIndex);
			}
			ParentDiagram.bMouseDown = false;
			base.OnMouseUp ();
		}

		public override void OnMouseMove()
		{
			if ((PlcForm.SHIFTKey == false) && (ParentDiagram.bMouseDown == true))
			{
				ParentDiagram.RefreshSelection(myIndex);
				ParentDiagram.bMouseMove = true;
			}
			base.OnMouseMove();
		}

		public bool GetIsSelected()
		{
			return bIsSelected;
		}

		public virtual void SetIsSelected(bool value)
		{
			SetIsSelected(value, false);
		}

		public virtual void SetIsSelected(bool value, bool shouldUpdate)
		{
			// Passing the same value does nothing, so bulk passes over the grid repaint only the
			// cells that change.
			if(bIsSelected != value)
			{
				bIsSelected = value;
				if(shouldUpdate)
				{
					this.Update();
				}
				else
				{
					Invalidate();
				}
			}
		}
	}
}
