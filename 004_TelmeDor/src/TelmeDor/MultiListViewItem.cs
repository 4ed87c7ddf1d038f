/*
 * Holds one MultiListView row: its text, its sub-items and its Selected, Focused and All flags. A
 * change to Selected or Focused asks the parent's item area to redraw the row, and gaining focus
 * also scrolls the row into view. With a null parent the flags change without any redraw.
 */
using System.Collections.Generic;

namespace TelmeDor {
	//=============================================================================
	public class MultiListViewItem {
		private bool fAll = true;
		public bool All {
			get{
				return fAll;
			}
			set{
				fAll = value;
			}
		}
		private bool bSelected;
		public bool Selected {
			get{
				return bSelected;
			}
			set{
				if (value!=bSelected) {
					bSelected = value;
					if (theParent!=null)
						theParent.theItemArea.InvalidateItem(this);
				}
			}
		}
		/// <summary>
		/// The constructor puts the initial text at index 0; later assignments to Text do not
		/// update it.
		/// </summary>
		public List<string> SubItems = new List<string>();
		public string Text = "";
		//-------------------------------------------------------------------------
		private bool fFocused;
		private MultiListView theParent;
		//-------------------------------------------------------------------------
		//=============================================================================
		public MultiListViewItem(string t, MultiListView parent) {
			Text = t;
			SubItems.Add(t);
			theParent = parent;
			// All starts from the parent's current value, so new rows match the header's setting.
			if (theParent!=null)
	 		fAll = theParent.All;
		}
		//-------------------------------------------------------------------------
		public bool Focused {
			get{
				return fFocused;
			}
			set{
				// Setting Focused does not clear other rows; MultiListView.FocusedItem does that
				// before flagging the new one.
				if (fFocused!=value) {
					fFocused = value;
					if (theParent!=null) {
						theParent.theItemArea.InvalidateItem(this);
						if (fFocused)
							theParent.theItemArea.ScrollAuto(this);
					}
				}
			}
		}		
	}
}
