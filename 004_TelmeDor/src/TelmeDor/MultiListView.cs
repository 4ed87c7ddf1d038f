/*
 * Provides a list control made of a HeaderBar at the top and an ItemArea below it, which holds the
 * item list. ColumnList routes column captions and widths to the header bar's buttons. Keyboard
 * and mouse events from both children are passed on to this control's own handlers, and mouse
 * positions from the item area are shifted down by the header height. Focus and selection are
 * flags stored on each MultiListViewItem, and FocusedItem finds the focused item by scanning for
 * that flag. OnKeyDown moves focus, toggles selection and raises activation. Typing letters opens
 * a search box at the bottom right, and IsSearch uses it to move focus to the next item whose text
 * starts with the typed pattern.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;

namespace TelmeDor{
//=============================================================================
	public class ColumnList : List<string>{
		//=============================================================================
		private MultiListView theParent;
		/// <summary>
		/// The indexer hides List&lt;string&gt;'s own, so through a ColumnList reference it reads
		/// and writes header button captions, not the strings stored by Add; the getter has no
		/// bounds check, while the setter ignores indexes beyond the button count.
		/// </summary>
		public ColumnList(MultiListView parent) {
			theParent = parent;
		}
		//=============================================================================
		public new string this[int index]{
            get {
                return theParent.theHeaderBar.buttons[index].Text;
            }
            set {
                if (theParent != null && theParent.theHeaderBar != null && theParent.theHeaderBar.buttons.Count>index)
                    theParent.theHeaderBar.buttons[index].Text=value;
            }
        }
		//=============================================================================
		public int LengthWidthExt{
			get{
			    return theParent.theHeaderBar.buttons[1].Width;
			}
			set{
				if (theParent!=null && theParent.theHeaderBar!=null && theParent.theHeaderBar.buttons.Count>1)
				    theParent.theHeaderBar.buttons[1].Width = value;
			}
		}
		//=============================================================================
		public new void Add(string item) {
			// Stores the caption and creates the matching header button, so list position and
			// button index line up for columns added this way.
			base.Add(item);
			theParent.theHeaderBar.AddButton(item);
		}
	}
}
//=============================================================================
namespace TelmeDor{
	//=============================================================================
	public class MultiListView : UserControl {
		/// <summary>
		/// Last size that was laid out; OnResize returns early when the size has not changed.
		/// </summary>
		private int oldWidth = 0;
		private int oldHeight = 0;
		public HeaderBar theHeaderBar;
		public ItemArea theItemArea;
		public ColumnList Columns;
		//-------------------------------------------------------------------------
		public delegate void ButtonClickEvent(object sender, System.EventArgs e);
		public delegate void tItemActivate(MultiListViewItem item);
		//=============================================================================
		#region Comunications
		//-------------------------------------------------------------------------
		public void ItemSelectedFire() {
			if (fItemSelected!=null)
				fItemSelected(this, new System.EventArgs());
		}
		//=============================================================================
		private event tItemActivate _e;
		public void FireItemActivate(MultiListViewItem item) {
			if (_e!=null)
				_e(item);
		}
		private event tItemActivate _eDC;
		public void FireItemDoubleClick(MultiListViewItem item) {
			if (_eDC!=null)
				_eDC(item);
		}
		public event tItemActivate ItemDoubleClick {
			add {
				_eDC = (tItemActivate)System.Delegate.Combine(_eDC,value);
			}
			remove {
				_eDC = (tItemActivate)System.Delegate.Remove(_eDC,value);
			}
		}
		private EventHandler fWindowActivated;
		/// <summary>
		/// With needsender false, handlers receive a null sender.
		/// </summary>
		public void FireWindowActivated(bool needsender) {
			if (fWindowActivated!=null) {
				if (needsender)
					fWindowActivated(this,new System.EventArgs());
				else
					fWindowActivated(null,new System.EventArgs());
			}
		}
		//=============================================================================
		public event tItemActivate ItemActivate {
			add {
				_e = (tItemActivate)System.Delegate.Combine(_e,value);
			}
			remove {
				_e = (tItemActivate)System.Delegate.Remove(_e,value);
			}
		}
		public event EventHandler WindowActivated {
			add {
				fWindowActivated = (EventHandler)System.Delegate.Combine(fWindowActivated,value);
			}
			remove {
				fWindowActivated = (EventHandler)System.Delegate.Remove(fWindowActivated,value);
			}
		}
		//=============================================================================
		private EventHandler fItemSelected;
		public event EventHandler ItemSelected {
			add {
				fItemSelected = (EventHandler)System.Delegate.Combine(fItemSelected,value);
			}
			remove {
				fItemSelected = (EventHandler)System.Delegate.Remove(fItemSelected,value);
			}
		}
		//=============================================================================
		private EventHandler fMouseDrag;
		public event EventHandler EventMouseDrag {
			add {
				fMouseDrag = (EventHandler)System.Delegate.Combine(fMouseDrag,value);
			}
			remove {
				fMouseDrag = (EventHandler)System.Delegate.Remove(fMouseDrag,value);
			}
		}
		//-------------------------------------------------------------------------
		public void FireEventMouseDrag() {
			if (fMouseDrag!=null)
				fMouseDrag(this,new System.EventArgs());
		}
		//=============================================================================
		#endregion
		//=============================================================================
		#region Properties
		//=============================================================================
		private string fFolderStr = "";
		/// <summary>
		/// Caption of the parent-folder entry ("[..]" by default); SelectedItems leaves it out,
		/// Insert does not toggle it, and Backspace activates it when it is the first item.
		/// </summary>
		public string FolderStr {
			get{
				return fFolderStr;
			}
		}
		//-------------------------------------------------------------------------
		public bool All {
			get{
				return theHeaderBar.All;
			}
			set{
				if (theHeaderBar.All!=value) {
					theHeaderBar.All = value;
					foreach (MultiListViewItem item in this.Items) {
						item.All = value;
					}
				}
			}
		}
		//-------------------------------------------------------------------------
		private int GetLineMax() {
			// Number of lines the item area reports; the page keys use it to size their jumps.
			return theItemArea.GetLineMax();
		}
		//-------------------------------------------------------------------------
		public void FocusedItemUp() {
			// Does nothing when no item is focused or the first item already has focus.
			if (FocusedItem==null)
				return;
			int i = this.Items.IndexOf(FocusedItem);
			if (i == 0) return;    
			i--;
			FocusedItem = this.Items[i];
		}
		//-------------------------------------------------------------------------
		public void FocusedItemDown() {
			// Stops at the last item instead of wrapping.
			if (FocusedItem == null)
				return;
			int i;
			i = this.Items.IndexOf(FocusedItem);
			i++;
			if (i < this.Items.Count)
				FocusedItem = this.Items[i];
		}
		//=============================================================================
		public List<MultiListViewItem> Items {
			// Returns null once the item area has been disposed in OnHandleDestroyed.
			get {
				if (theItemArea==null)
					return null;
				return theItemArea.Items;
			}
			set {
				theItemArea.Items = value;
			}
		}
		//=============================================================================
		private Font saveFont = new Font(FontFamily.GenericMonospace,10.0F,FontStyle.Regular);
		public override Font Font{
			get{
				return base.Font;
			}
			set{
				if (saveFont.Name!=value.Name || saveFont.Size!=value.Size || saveFont.Style!=value.Style) {
					base.Font = value;
					saveFont.Dispose();
					saveFont = (Font)value.Clone();
					theHeaderBar.Font = value;
					// The header font may change the header's height, so the item area is resized
					// to fill the rest before it gets the new font.
					theItemArea.Size = new Size(theItemArea.Width,this.Height-theHeaderBar.Height);
					theItemArea.Font = value;
				}
			}
		}
		//=============================================================================
		//-------------------------------------------------------------------------
		public MultiListViewItem FocusedItem {
			// Linear scan returning the first item whose Focused flag is set; any exception during
			// the scan yields null.
			get{
				try {
					if (theItemArea!=null && theItemArea.Items!=null) {
						foreach (MultiListViewItem item in this.Items) {
							if (item.Focused)
								return item;
						}
					}
				} catch {}
				return null;
			}
			// Null is ignored; only the first focused item found is cleared before the new one is
			// flagged, and keyboard focus moves to the item area. The item's Focused setter
			// scrolls it into view.
			set{
				if (value==null)
					return;
				foreach (MultiListViewItem item in this.Items) {
					if (item.Focused) {
						item.Focused = false;
						break;
					}
				}
				value.Focused = true;
				theItemArea.Focus();
			}
		}
		//=============================================================================
		public List<MultiListViewItem> SelectedItems {
			get{
				List<MultiListViewItem> temp = new List<MultiListViewItem>();
				foreach (MultiListViewItem item in this.Items) {
					if (item.Selected && item.Text!=fFolderStr)
						temp.Add(item);
				}
				return temp;
			}
		}
		#endregion
		//=============================================================================
		#region Constructor
		//-------------------------------------------------------------------------
		public MultiListView(string folderstring) {
			fFolderStr = folderstring;
			theHeaderBar = new HeaderBar(this);
			theHeaderBar.TabStop = false;
			theItemArea = new ItemArea(this);
			theItemArea.TabStop = false;
			Columns = new ColumnList(this);
			InitializeComponent();
			theHeaderBar.Location = new Point(0,0);
			// Placeholder size only; OnResize sets the real size from the control's dimensions.
			theItemArea.Size = new Size(100,100);
			//---------------------------------------------
			theItemArea.KeyDown+=new System.Windows.Forms.KeyEventHandler(theItemArea_KeyDown);
			theItemArea.KeyUp+=new System.Windows.Forms.KeyEventHandler(theItemArea_KeyUp);
			theItemArea.MouseMove+=new System.Windows.Forms.MouseEventHandler(theItemArea_MouseMove);
			theItemArea.MouseDown+=new System.Windows.Forms.MouseEventHandler(theItemArea_MouseDown);
			theItemArea.MouseUp+=new System.Windows.Forms.MouseEventHandler(theItemArea_MouseUp);
			theItemArea.DoubleClick+=new System.EventHandler(theItemArea_DoubleClick);
			//---------------------------------------------
			theHeaderBar.KeyDown+=new System.Windows.Forms.KeyEventHandler(theHeaderBar_KeyDown);
			theHeaderBar.KeyUp+=new System.Windows.Forms.KeyEventHandler(theHeaderBar_KeyUp);
			theHeaderBar.MouseMove+=new System.Windows.Forms.MouseEventHandler(theHeaderBar_MouseMove);
			theHeaderBar.MouseDown+=new System.Windows.Forms.MouseEventHandler(theHeaderBar_MouseDown);
			theHeaderBar.MouseUp+=new System.Windows.Forms.MouseEventHandler(theHeaderBar_MouseUp);
			theItemArea.Click+=new System.EventHandler(theItemArea_Click);
			//---------------------------------------------
			this.Controls.Add(theHeaderBar);
			this.Controls.Add(theItemArea);
			//---------------------------------------------
			theHeaderBar.ButtonClickEventValue+=new TelmeDor.HeaderBar.ButtonClickEvent(theHeaderBar_ButtonClickEventValue);
		}
		/// <summary>
		/// Same setup as the other constructor, with "[..]" as the parent-folder caption and the
		/// handlers wired in a different order.
		/// </summary>
		public MultiListView() {
			fFolderStr = "[..]";
			theHeaderBar = new HeaderBar(this);
			theHeaderBar.TabStop = false;
			theItemArea = new ItemArea(this);
			theItemArea.TabStop = false;
			Columns = new ColumnList(this);
			InitializeComponent();
			theHeaderBar.Location = new Point(0,0);
			theItemArea.Size = new Size(100,100);
			//---------------------------------------------
			theItemArea.KeyDown+=new System.Windows.Forms.KeyEventHandler(theItemArea_KeyDown);
			theItemArea.KeyUp+=new System.Windows.Forms.KeyEventHandler(theItemArea_KeyUp);
			theItemArea.DoubleClick+=new System.EventHandler(theItemArea_DoubleClick);
			//---------------------------------------------
			theHeaderBar.KeyDown+=new System.Windows.Forms.KeyEventHandler(theHeaderBar_KeyDown);
			theHeaderBar.KeyUp+=new System.Windows.Forms.KeyEventHandler(theHeaderBar_KeyUp);
			theHeaderBar.MouseDown+=new System.Windows.Forms.MouseEventHandler(theHeaderBar_MouseDown);
			theHeaderBar.MouseUp+=new System.Windows.Forms.MouseEventHandler(theHeaderBar_MouseUp);
			theHeaderBar.MouseMove+=new System.Windows.Forms.MouseEventHandler(theHeaderBar_MouseMove);
			theItemArea.MouseMove+=new System.Windows.Forms.MouseEventHandler(theItemArea_MouseMove);
			theItemArea.MouseDown+=new System.Windows.Forms.MouseEventHandler(theItemArea_MouseDown);
			theItemArea.MouseUp+=new System.Windows.Forms.MouseEventHandler(theItemArea_MouseUp);
			theItemArea.Click+=new System.EventHandler(theItemArea_Click);
			//---------------------------------------------
			this.Controls.Add(theHeaderBar);
			this.Controls.Add(theItemArea);
			//---------------------------------------------
			theHeaderBar.ButtonClickEventValue+=new TelmeDor.HeaderBar.ButtonClickEvent(theHeaderBar_ButtonClickEventValue);
		}
		//-------------------------------------------------------------------------
		public void SetColors(Color SelectedText,
							   Color SelectedBack,
							   Color InactiveBack,
							   Color Text,
							   Color Back,
							   Color Insert,
							   Color HeaderBack,
							   Color HeaderText,
							   Color HeaderBorder) {
			// Item colours go to the item area and header colours to the header bar.
			theItemArea.SetColors(SelectedText,SelectedBack,InactiveBack,Text,Back,Insert);
			theHeaderBar.SetColors(HeaderBack,HeaderText,HeaderBorder);
		}
		//-------------------------------------------------------------------------
		public void ScrollWheel(int Clicks, int Delta) {
			theItemArea.ScrollWheel(Clicks,Delta);
		}
		//=============================================================================
		#endregion
		//=============================================================================
		//=============================================================================
		#region ManageEvents
		//=============================================================================
		//	Implementazione evento override button click
		private event ButtonClickEvent _r;
		/// <summary>
		/// Re-raises the header bar's button clicks with the original sender and arguments.
		/// </summary>
		public event ButtonClickEvent ButtonClickEventValue{
			add{_r+=value;}
			remove{_r-=value;}
		}
		private void ButtonClickFire(object sender, System.EventArgs e) {
			if (_r != null){
				_r(sender, e);
			}
		}
		//-------------------------------------------------------------------------
		private void theHeaderBar_ButtonClickEventValue(object sender, System.EventArgs e) {
			ButtonClickFire(sender,e);
		}
		private void theItemArea_Click(object sender, System.EventArgs e) {
		    OnClick(e);
		}
		private void theItemArea_DoubleClick(object sender, System.EventArgs e) {
		    OnDoubleClick(e);
		}
		private void theItemArea_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
		    // Item-area coordinates are shifted by the header height so that listeners see
		    // positions relative to the whole control, e.g. Y 5 in the item area under a 20-pixel
		    // header becomes Y 25; the click count is forced to 1 and the wheel delta to 0.
		    OnMouseUp(new System.Windows.Forms.MouseEventArgs(e.Button,1,e.X,e.Y + theHeaderBar.Height, 0));
		}

		private void theItemArea_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			OnMouseDown(new System.Windows.Forms.MouseEventArgs(e.Button,1,e.X,e.Y + theHeaderBar.Height, 0));
		}

		private void theItemArea_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			OnMouseMove(new System.Windows.Forms.MouseEventArgs(e.Button,1,e.X,e.Y + theHeaderBar.Height, 0));
		}
		/// <summary>
		/// The header sits at (0,0), so its coordinates already match the control's and are passed
		/// on unchanged.
		/// </summary>
		private void theHeaderBar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
		    this.OnMouseMove(e);
		}
		private void theHeaderBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			OnMouseUp(e);
		}
		private void theHeaderBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
		    this.OnMouseDown(e);
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e){
			// Any mouse press, in the header or the list, closes the search box first.
			RemoveExtraControls();
			base.OnMouseDown (e);
		}
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
			base.OnMouseMove (e);
		}
		/// <summary>
		/// Keys from either child go through this control's OnKeyDown, so navigation works wherever
		/// keyboard focus is.
		/// </summary>
		private void theItemArea_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
		    OnKeyDown(e);
		}

		private void theItemArea_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
		    OnKeyUp(e);
		}

		private void theHeaderBar_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
		    OnKeyDown(e);
		}

		private void theHeaderBar_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
		    OnKeyUp(e);
		}
		//=============================================================================
		#region SearchText
		//-------------------------------------------------------------------------
		#endregion
		//=============================================================================
		private NumericTextBox searchText;
		private System.Windows.Forms.Label searchLabel;
		/// <summary>
		/// Set after a search found no match; the next search then starts one item after the
		/// focused one.
		/// </summary>
		private bool bSearchEnNext = false;
		/// <summary>
		/// Direction of the last Up/Down pressed in the search box; true means backward.
		/// </summary>
		private bool globalSearchBack = false;
		private void NextLetter(KeyEventArgs e) {
			// With an empty list no search box is shown.
			if (this.theItemArea.Items.Count==0)
				return;
			if (searchText==null) {
				searchText = new NumericTextBox();
				searchText.AllEnabled = true;
				searchText.Font = new Font("Arial",10.0F,FontStyle.Regular);
				searchText.KeyDown +=new KeyEventHandler(this.searchText_KeyDown);
				searchText.KeyUp +=new KeyEventHandler(this.searchText_KeyUp);
				searchText.TextChanged +=new EventHandler(this.searchText_TextChanged);
				searchText.LostFocus +=new EventHandler(this.searchText_LostFocus);
				//--------------------------------
				searchLabel = new System.Windows.Forms.Label();
				searchLabel.Font = searchText.Font;
				searchLabel.Height = searchText.Height;
				searchLabel.Text = ResourceDirectory.EditorReplaceWhat;
			}
			bool First = false;
			// The box is not among Controls when a new search starts, so the miss flag and text
			// are reset and the box is placed 18 pixels from the right edge at the bottom, with
			// the label to its left.
			if (!this.Controls.Contains(searchText)) {
				First = true;
				bSearchEnNext = false;
				searchText.BackColor =VELRETORColors.EditBackColor;
				searchText.ForeColor =VELRETORColors.EditTextColor;
				searchLabel.BackColor =VELRETORColors.ActiveBackColor;
				searchText.Text = "";
				searchText.Location = new Point(this.Width-searchText.Width-18,this.Height-searchText.Height);
				this.Controls.Add(searchText);
				searchText.Visible = true;
				searchText.BringToFront();
				searchLabel.BackColor =VELRETORColors.ActiveBackColor;
				searchLabel.ForeColor =VELRETORColors.ActiveTextColor;
				searchLabel.Location = new Point(searchText.Left-searchLabel.Width,this.Height-searchText.Height);
				this.Controls.Add(searchLabel);
				searchLabel.BringToFront();
				searchText.Focus();
			}
			// The key is converted to lowercase text; keys that give no text end here. Appending
			// the text changes searchText.Text, which runs the search handler.
			string letter = KeyCode.StringFromKeyCode(e,false);
			letter = letter.ToLower();
			if (letter.Length==0)
				return;
			searchText.Text += letter;
			// The caret is moved to the end only for the first letter of a new search.
			if (First) searchText.Select(searchText.Text.Length,0);
		}
		private void searchText_LostFocus(object sender, EventArgs e){}
		/// <summary>
		/// A null sender means the call comes from Up/Down in the search box: the search skips a
		/// match on the focused item and runs in the stored direction. Typed text searches forward
		/// and may match the focused item itself.
		/// </summary>
		private void searchText_TextChanged(object sender, EventArgs e) {
			if (searchText.Text.Length>0) {
				bool bnext = sender==null;
				bool searchback = false;
				if (sender==null) {
					searchback = globalSearchBack;
				}
				if (!IsSearch(searchText.Text,bnext, searchback)) {
					bSearchEnNext = true;
					// For typed text with no match, the last character is removed so the box keeps
					// the longest prefix that matched.
					if (sender!=null) {
						int i = searchText.Text.Length-1;
						searchText.Select(i,0);
						string s = searchText.Text.Substring(0,i);
						searchText.Text = s;
						searchText.Select(searchText.Text.Length,0);
					}
				} else {
					bSearchEnNext = false;
				}
			}
		}

		/// <summary>
		/// Returns whether an item was found and focused. The pattern is escaped, lowercased and
		/// each * becomes a run of hex digits, e.g. "a*.b" turns into "a[0-9a-fA-F]*\.b"; it is
		/// matched case-insensitively at the start of each item's text.
		/// </summary>
		private bool IsSearch(string strmatch, bool bnext, bool searchback) {
			//	Sostituisce i caratteri . e *
			//		. diventa \.
			//		* diventa [0-9a-fA-F]*
			strmatch = Regex.Escape(strmatch).ToLower();
			strmatch = strmatch.Replace("\\*","[0-9a-fA-F]*");
			//---------------------------------------------
			int index = theItemArea.Items.IndexOf(this.FocusedItem);
			int topIndex = index;
			string s = "";
			bool trovato = false;
			//	Inizializzo indice iniziale di ricerca
			if (bSearchEnNext) {
				// After a miss the forward search starts one past the focused item, wrapping from
				// the last item to 0.
				if (index==theItemArea.Items.Count-1)
					topIndex = 0;
				else
					topIndex++;
			}
			// Backward search starts one before the focused item, wrapping from 0 to the last
			// item, and then scans toward 0.
			if (searchback) {
				topIndex = index;
				if (index>0)
					topIndex--;
				else
					topIndex = theItemArea.Items.Count-1;
				//	Ricerco a partire dall'elemento precedente a quello corrente 
				//	fino all'inizio (elemento zero)
				//-----------------------------------------
				for (int i=topIndex;i>=0;i--) {
					s = this.Items[i].Text;
					// For entries whose third sub-item is "<DIR>", the first and last characters
					// of Text are dropped before matching, e.g. "[docs]" is matched as "docs"; the
					// second sub-item, when present, is appended.
					if (this.Items[i].SubItems.Count>2 && this.Items[i].SubItems[2]=="<DIR>")
						s = this.Items[i].Text.Substring(1,this.Items[i].Text.Length-2);
					if (this.Items[i].SubItems.Count>1)
						s += this.Items[i].SubItems[1];
					if (Regex.IsMatch(s,"^"+strmatch,RegexOptions.IgnoreCase)) {
						if (index!=i) {
							this.Items[index].Focused = false;
							this.Items[i].Focused = true;
						}
						// With bnext set, a match on the focused item itself is passed over so the
						// search moves on. E.g. items "alpha", "beta", "bravo" with "beta"
						// focused: typing "b" stops on "beta", while Down then passes over it and
						// focuses "bravo".
						if (index!=i || !bnext) {
							trovato = true;
							break;
						}
					}
				}
				//	Se non ha trovato ricerco dalla fine (elemento con indice maggiore)
				//	fino alla posizione corrente
				if (!trovato) {
					// Second pass, from the last item down to just after the start index, so the
					// whole list is covered once.
					for (int i=theItemArea.Items.Count-1;i>topIndex;i--) {
						s = this.Items[i].Text;
						if (this.Items[i].SubItems.Count>2 && this.Items[i].SubItems[2]=="<DIR>")
							s = this.Items[i].Text.Substring(1,this.Items[i].Text.Length-2);
						if (this.Items[i].SubItems.Count>1)
							s += this.Items[i].SubItems[1];
						if (Regex.IsMatch(s,"^"+strmatch,RegexOptions.IgnoreCase)) {
							if (index!=i) {
								this.Items[index].Focused = false;
								this.Items[i].Focused = true;
							}
							if (index!=i || !bnext) {
								trovato = true;
								break;
							}
						}
					}
				}
			} else {
				//	Ricerco a partire dall'elemento successivo a quello corrente 
				//	fino alla fine (elemento con indice più alto)
				//-----------------------------------------
				for (int i=topIndex;i<theItemArea.Items.Count;i++) {
					s = this.Items[i].Text;
					if (this.Items[i].SubItems.Count>2 && this.Items[i].SubItems[2]=="<DIR>")
						s = this.Items[i].Text.Substring(1,this.Items[i].Text.Length-2);
					if (this.Items[i].SubItems.Count>1)
						s += this.Items[i].SubItems[1];
					if (Regex.IsMatch(s,"^"+strmatch,RegexOptions.IgnoreCase)) {
						if (index!=i) {
							this.Items[index].Focused = false;
							this.Items[i].Focused = true;
						}
						if (index!=i || !bnext) {
							trovato = true;
							break;
						}
					}
				}
				//	Se non ha trovato ricerco dall'inizio (elemento zero)
				//	fino alla posizione corrente
				if (!trovato) {
					for (int i=0;i<topIndex;i++) {
						s = this.Items[i].Text;
						if (this.Items[i].SubItems.Count>2 && this.Items[i].SubItems[2]=="<DIR>")
							s = this.Items[i].Text.Substring(1,this.Items[i].Text.Length-2);
						if (this.Items[i].SubItems.Count>1)
							s += this.Items[i].SubItems[1];
						if (Regex.IsMatch(s,"^"+strmatch,RegexOptions.IgnoreCase)) {
							if (index!=i) {
								this.Items[index].Focused = false;
								this.Items[i].Focused = true;
							}
							if (index!=i || !bnext) {
								trovato = true;
								break;
							}
						}
					}
				}
			}
			// When both passes miss, focus stays where it was.
			return trovato;
		}

		private void searchText_KeyDown(object sender, KeyEventArgs e) {
			// Return and Escape hand focus back to the list and close the box; Return is also
			// forwarded below and so activates the focused item.
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape) {
				e.Handled = true;
				if (theItemArea!=null)
					theItemArea.Focus();
				RemoveExtraControls();
			}
			
			// Up and Down repeat the current search in that direction and leave the box open.
			if (e.KeyCode == Keys.Up || e.KeyCode==Keys.Down) {
				globalSearchBack = (e.KeyCode==Keys.Up);
				searchText_TextChanged(null,null);
				e.Handled = true;
				return;
			}
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Snapshot) {
				OnKeyDown(e);
			}
		}

		private void searchText_KeyUp(object sender, KeyEventArgs e) {
			if (theItemArea!=null) {
				// Only these keys are passed to the item area's key-up handling; plain letters
				// stay with the box.
				if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Snapshot || e.KeyCode==Keys.ShiftKey || e.KeyCode==Keys.ControlKey)
					theItemArea.OnKeyUpFromOutside(e);
			}
		}
		/// <summary>
		/// If the box has keyboard focus, focus moves to the item area when that area is active,
		/// otherwise the box is hidden before both controls are detached.
		/// </summary>
		public void RemoveExtraControls() {
			if (searchText!=null && this.Controls.Contains(searchText)) {
				if (searchText.Focused) {
					if (theItemArea.Active)
						theItemArea.Focus();
					else
						searchText.Visible = false;
				}
				this.Controls.Remove(searchText);
				this.Controls.Remove(searchLabel);
			}			
		}
		protected override void OnGotFocus(EventArgs e){
			base.OnGotFocus (e);
		}
		protected override void OnLostFocus(EventArgs e){
			// The search box is kept open when focus has moved into it.
			if (searchText==null || !searchText.Focused)
				RemoveExtraControls();
			base.OnLostFocus (e);
		}
		#endregion
		//=============================================================================
		#region Destroyer
		//-------------------------------------------------------------------------
		protected override void OnHandleDestroyed(EventArgs e) {
			// Unless the handle is being recreated, children are disposed and nulled here, and
			// Items returns null from then on.
			if (RecreatingHandle) {
				// During handle recreation the children are kept, so the control keeps working
				// afterwards.
				base.OnHandleDestroyed (e);
				return;
			}
			if (saveFont!=null)
				saveFont.Dispose();
			saveFont = null;
			if (searchLabel != null) searchLabel.Dispose();
			searchLabel = null;
			if (searchText!=null) searchText.Dispose();
			searchText = null;
			if (theHeaderBar!=null)theHeaderBar.Dispose();
			theHeaderBar = null;
			if (theItemArea!=null)theItemArea.Dispose();
			theItemArea = null;
			base.OnHandleDestroyed (e);
		}
		#endregion
		//=============================================================================
		#region KeyDown
		//-------------------------------------------------------------------------
		protected override void OnKeyDown(KeyEventArgs e) {
			// All shortcuts need a focused item and no Alt; the base handler runs in every case.
			if (!e.Alt && FocusedItem != null) {
				// Shift+A..Z, or keys from D0 to Z with no modifier, feed the search box; Ctrl+A
				// does not. An unmodified letter also reaches the switch below, where only Ctrl+A
				// acts.
				if ((!e.Control && e.Shift && e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z)  || (!e.Control && !e.Shift && e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.Z )) { 
					NextLetter(e);
				}

				switch (e.KeyCode) {
					case Keys.Down:
						FocusedItemDown();
						break;
					case Keys.Up:
						FocusedItemUp();
						break;
					case Keys.PageDown:
						// Moves down by GetLineMax()-1 rows, clamped to the last item: with 10
						// lines, index 3 goes to 12, or to 7 in an 8-item list.
						if (FocusedItem == this.Items[this.Items.Count-1]) break;
						int toSel;
						toSel = this.Items.IndexOf(FocusedItem);
						if (toSel+GetLineMax()-1 < this.Items.Count-1) {
							FocusedItem = this.Items[toSel+GetLineMax()-1];
						} else {
							FocusedItem = this.Items[this.Items.Count-1];
						}
						break;
					case Keys.PageUp:
						// Moves up by GetLineMax()-1 rows, clamped to the first: with 10 lines,
						// index 12 goes to 3 and index 5 goes to 0.
						if (FocusedItem == this.Items[0]) break;
						int toSel2;
						toSel2 = this.Items.IndexOf(FocusedItem);
						if (toSel2-GetLineMax()+1 > 0) {
							FocusedItem = this.Items[toSel2-GetLineMax()+1];
						} else {
							FocusedItem = this.Items[0];
						}
						break;
					case Keys.Return:
						FireItemActivate(FocusedItem);
						break;
					case Keys.Back:
						// Backspace activates the parent-folder entry, and only when it is the
						// first item.
						if (this.Items.Count>0 && this.Items[0].Text==fFolderStr)
						{
							FocusedItem = this.Items[0];
							FireItemActivate(FocusedItem);
						}
						break;
					// Ctrl+A selects every item, including the parent-folder entry, without
					// raising ItemSelected.
					case Keys.A:
						if (e.Control) {
						    foreach (MultiListViewItem i in this.Items) {
						        i.Selected = true;
						    }
						}
						break;
					// Insert toggles the focused item's selection, raises ItemSelected and
					// WindowActivated with this control as sender, then steps focus down unless
					// the item is last.
					case Keys.Insert:
						if (FocusedItem.Text != FolderStr) {
							//	Salvo l'indice
							int i = this.Items.IndexOf(FocusedItem);
							//	Cambio la selezione
							FocusedItem.Selected = !FocusedItem.Selected;
							ItemSelectedFire();
							FireWindowActivated(true);
							//	Controllo non sia l'ultimo
							if (FocusedItem != this.Items[this.Items.Count-1]) {
								//	Richiamo evento focused dell'elemento dello square line
								FocusedItem = this.Items[i+1];
							}
						}
						break;
					// Inverts the selection of every item, including the parent-folder entry,
					// without raising events.
					case Keys.Multiply:
						foreach (MultiListViewItem item in this.Items) {
							item.Selected = !item.Selected;
						}
						break;
					case Keys.Home:
						if (this.Items.Count>0 && this.Items.IndexOf(FocusedItem)!=0)
							FocusedItem = this.Items[0];
						break;
					case Keys.End:
						if (this.Items.Count>0 && this.Items.IndexOf(FocusedItem)!=this.Items.Count-1)
							FocusedItem = this.Items[this.Items.Count-1];
						break;
				}
			}
			base.OnKeyDown (e);
		}
		#endregion
		//=============================================================================
		#region Resize
		//-------------------------------------------------------------------------
		protected override void OnResize(EventArgs e) {
			// The header keeps its height and spans the width, and the item area fills what is
			// left; when the control is no taller than the header, the item area gets the full
			// height. An open search box is moved back to the bottom-right corner.
			if (oldWidth==this.Width && oldHeight==this.Height)
				return;
			oldWidth = this.Width;
			oldHeight = this.Height;
			theHeaderBar.Size = new Size(this.Width,theHeaderBar.Height);
			if (this.Height>theHeaderBar.Height) {
				theItemArea.Size = new Size(this.Width,this.Height-theHeaderBar.Height);
			} else {
				theItemArea.Size = new Size(this.Width,this.Height);
			}
			if (searchText!=null && this.Controls.Contains(searchText)) {
				searchText.Location = new Point(this.Width-searchText.Width-18,this.Height-searchText.Height);
				searchLabel.Location = new Point(searchText.Left-searchLabel.Width,this.Height-searchText.Height);
			}
			base.OnResize (e);
		}

		#endregion
		//=============================================================================
		#region Other
		//-------------------------------------------------------------------------
		//-------------------------------------------------------------------------
		protected override void Dispose (bool disposing ) {
			// Only the designer container is released here; the children are disposed in
			// OnHandleDestroyed.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		//-------------------------------------------------------------------------
		#endregion
		//=============================================================================
		#region Accessors
		//=============================================================================
		#endregion
		//=============================================================================
		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Sets up the designer container and DPI-based auto scaling.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		}
		#endregion
	}
}
