/*
 * Shows the Items as groups of buttons with three states, drawn into an offscreen bitmap, and lets
 * the user click, scroll and drag through them. ScrollBarOptions does the layout: it works out how
 * many buttons fit in a row, fills countList with the first line of each group, and adds, sizes or
 * removes a vertical scrollbar. InvalidateAll redraws every group into the buffer, and OnPaint
 * only copies that buffer to the screen. OnMouseDown finds the clicked group and button from
 * countList and vscrollValue, and ClickButton moves the button to its next state, raises the
 * events and redraws that group. The scrollbar, mouse drags, multitouch, the wheel and ScrollTo
 * all change the scrollbar value, and its ValueChanged handler copies it into vscrollValue and
 * redraws. ScrollBarOptions must run after Items change and before drawing or clicking, because
 * countList is read at the same index as Items.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;

namespace TelmeDor
{
    #region DataButtons
    /// <summary>
    /// DataButtons class
    /// </summary>
    public class DataButtons : TouchEventControl
    {
	  #region variables
	  /// <summary>
	  /// Last size seen by OnResize, so the buffer is rebuilt only when the size really changes.
	  /// </summary>
	  private int oldWidth = 0;
	  private int oldHeight = 0;
	  /// <summary>
	  /// Every drawing call targets this bitmap through graphicsBuffer, which also measures all
	  /// text; the bitmap is never drawn to directly on screen.
	  /// </summary>
	  private Bitmap bitmapBuffer = null;
	  private Graphics graphicsBuffer = null;

	  private readonly int scrollsize = Config.SizeScroll;

	  /// <summary>
	  /// First line of each group, counted from the top of the content in lines, at the same index
	  /// as Items; ScrollBarOptions rebuilds it.
	  /// </summary>
	  private List<int> countList = new List<int>();

        private bool bShowBorders = true; //show all borders around buttongroups
	  private bool bEnClick = true; //enable all button on down left mouse click

	  /// <summary>
	  /// Buttons per row, at least 1 after layout; it is forced to 1 while comments are shown.
	  /// </summary>
	  private int buttonNr = 1;
	  /// <summary>
	  /// Pixel width of every button: 62 by default, or the width of TextMax plus 5.
	  /// </summary>
	  private int buttonWidth = 62;
	  /// <summary>
	  /// Height of one layout line: the measured height of "Wy" plus 7 pixels.
	  /// </summary>
	  private int lineHeight = 0;
	  /// <summary>
	  /// Number of whole lines that fit in the visible height; drawing stops below it.
	  /// </summary>
	  private int lineNumber = 0;
	  /// <summary>
	  /// Pixel width of "..", used by CutText as the room kept for the ellipsis.
	  /// </summary>
	  private int iGroundW = 0;
	  /// <summary>
	  /// X offset of the first button column: 20 inside a group border, 4 without borders.
	  /// </summary>
	  private int leftWidth = 20;

	  private string textMax = "";

	  private VScrollBar vScrollBar = null;
	  /// <summary>
	  /// Index of the top visible line, copied from the scrollbar value; every y position subtracts
	  /// it.
	  /// </summary>
	  private int vscrollValue = 0;
	  /// <summary>
	  /// Width taken by the scrollbar while it is shown, otherwise 0.
	  /// </summary>
	  private int scrollWidth = 0;
	  private int scrollHeight = 0;
	  /// <summary>
	  /// Content line under the pointer when the mouse went down; drag scrolling keeps this line
	  /// under the pointer.
	  /// </summary>
	  private int oldLine = 0;
	  private bool bDown = false;

	  private SolidBrush brushText = new SolidBrush(SystemColors.WindowText);
	  private SolidBrush brushInText = new SolidBrush(SystemColors.InactiveCaptionText);
	  private SolidBrush brushTextSelect = new SolidBrush(SystemColors.HighlightText);
	  private SolidBrush brushBackSelect = new SolidBrush(SystemColors.Highlight);	  

	  private Color colorButtonDownMiddle = Color.Red;
	  private Color colorButtonDown = Color.Gold;
	  private Color colorButtonUp = Color.Green;
	  private SolidBrush brushButtonMiddle = new SolidBrush(Color.Red);
	  private SolidBrush brushButtonDown = new SolidBrush(Color.Gold);
	  private SolidBrush brushButtonUp = new SolidBrush(Color.Green);
	  private Pen penControl = new Pen(SystemColors.ControlLight);
	  private Pen penWhite = new Pen(Color.White);
	  private Pen penGray = new Pen(Color.Gray);

	  /// <summary>
	  /// True while InvalidateAll redraws everything, so DrawItem does not also invalidate single
	  /// buttons.
	  /// </summary>
	  private bool bdrawAll = false;
	  private bool bShowCom = false;
	  /// <summary>
	  /// Total vertical touch movement since the move started, and the scrollbar value at that
	  /// start.
	  /// </summary>
	  private int moveSumY = 0;
	  private int saveVValue = 0;

	  /// <summary>
	  /// Centers button text when true; otherwise it is drawn from the left.
	  /// </summary>
	  public bool EnabledMiddleText = false;
	  /// <summary>
	  /// Comments use this fixed font, not Font, so their size does not follow the control's Font.
	  /// </summary>
	  private Font fontText = new Font("Arial", 10.0f, FontStyle.Regular);

	  private System.ComponentModel.IContainer components;

	  #endregion

	  /// <summary>
	  /// Raised for every hit on a button, before any state change and even when EnabledButtonClick
	  /// is off; its EventArgs argument is null.
	  /// </summary>
	  private EventItemsClickDelegate _iclick = null;
	  /// <summary>
	  /// event when click on a buttondata
	  /// </summary>
	  public event EventItemsClickDelegate EventItemsClick
	  {
		  add { _iclick += value; }
		  remove { _iclick -= value; }
	  }

	  /// <summary>
	  /// Raised only when a click really changes a button's state, with the group and button index.
	  /// </summary>
	  private EventDataButtonStateChangeDelegate _state = null;
	  /// <summary>
	  /// event when push a data button
	  /// </summary>
	  public event EventDataButtonStateChangeDelegate EventDataButtonStateChange
	  {
		  add { _state += value; }
		  remove { _state -= value; }
	  }

	  #region Classes
	  #region Class DataButtonsItemCollection
	  /// <summary>
	  /// collection of DataButtonsItem class
	  /// </summary>
        public class DataButtonsItemCollection : List<DataButtonsItem>
        {
            /// <summary>
            /// Overloads only wrap List.Add; Add(string) makes an item with that title.
            /// </summary>
            public void Add(DataButtonsItem data)
            {
                base.Add(data);
            }
            public void Add(string text)
            {
	            DataButtonsItem data = new DataButtonsItem(text);
                base.Add(data);
            }
	  }
	  #endregion
	  #region Class DataButtonsItem
	  /// <summary>
	  /// DataButtonsItem class
	  /// </summary>
	  public class DataButtonsItem
	  {
		  #region Class DataButtonsItemCollection
		  /// <summary>
		  /// collection of DataButtonsSubItem class
		  /// </summary>
                public class DataButtonsSubItemCollection : List<DataButtonsSubItem>
                {
                    public void Add(DataButtonsSubItem data)
                    {
                        base.Add(data);
                    }
                    public void Add(string text)
                    {
		            DataButtonsSubItem data = new DataButtonsSubItem(text);
                        base.Add(data);
                    }
                    /// <summary>
                    /// Stores the given id, while the other overloads leave it at -1.
                    /// </summary>
                    public void Add(string text, int id)
                    {
			  DataButtonsSubItem data = new DataButtonsSubItem(text, id);
                        base.Add(data);
                    }
		  }
		  #endregion
		  #region Class DataButtonsSubItem
		  /// <summary>
		  /// DataButtonsSubItem class
		  /// </summary>
		  public class DataButtonsSubItem
		  {
                #region variables
			  /// <summary>
			  /// -1 means no id was given.
			  /// </summary>
			  private int idNr = -1;
			  private string strText = "";
			  private string comment = "";
			  private DataButtonState bstate = DataButtonState.ButtonUp;
                #endregion

                public DataButtonsSubItem() : this("") { }
                public DataButtonsSubItem(string text)
                {
                    strText = text;
                    idNr = -1;
                }
                public DataButtonsSubItem(string text, int id)
                {
                    strText = text;
                    idNr = id;
                }
		  #region accessor
		  /// <summary>
		  /// id from button. not used
		  /// </summary>
		  public int ID
		  {
			  set { idNr = value; }
			  get { return idNr; }
		  }
		  /// <summary>
		  /// text to show on button
		  /// </summary>
		  public string Text
		  {
			  set { if (strText != value) { strText = value; } }
			  get { return strText; }
		  }
		  /// <summary>
		  /// comment to show on button
		  /// </summary>
		  public string TextComment
		  {
			  set { if (comment != value) { comment = value; } }
			  get { return comment; }
		  }
		  /// <summary>
		  /// state from button (DataButtonState)
		  /// </summary>
		  public DataButtonState DataButtonState
		  {
			  set { bstate = value; }
			  get { return bstate; }
		  }
		  #endregion
		  }//class
		  #endregion
		  #region variables
		  /// <summary>
		  /// List order is drawing order: left to right, then row by row; its index is the colSub
		  /// passed to the events.
		  /// </summary>
		  public DataButtonsSubItemCollection SubItems = new DataButtonsSubItemCollection();
		  public string Text = "";

		  /// <summary>
		  /// this DataButtonState, from ClickButton, is not used
		  /// </summary>
		  public DataButtonState InhibitState;
		  /// <summary>
		  /// change all buttons or one button in a group
		  /// </summary>
		  public bool ChangeAllSubitems = false;
		  #endregion
		  public DataButtonsItem() { }
		  public DataButtonsItem(string text)
		  {
			  Text = text;
		  }
        }//class
	  #endregion
	  #endregion
        /// <summary>
        /// delegate of EventItemsClickDelegate
        /// </summary>
        public delegate void EventItemsClickDelegate(object sender, int rowitem, int colSub, EventArgs e);
        /// <summary>
        /// delegate from EventDataButtonStateChange
        /// </summary>
        public delegate void EventDataButtonStateChangeDelegate(object sender, int rowitem, int colSub, EventArgs e);

	  /// <summary>
	  /// collection from DataButtonsItem
	  /// </summary>
        public DataButtonsItemCollection Items = new DataButtonsItemCollection();

        #region Constructor
        /// <summary>
        /// initializes a new instance from DataButtons class
        /// </summary>
        public DataButtons()
	  {            
	    // Double buffering of the control itself comes from the configuration, on top of the
	    // bitmap buffer kept here.
	    this.DoubleBuffered = Config.DoubleBuffered;

	    BackColor = SystemColors.Window;
            if (Height < 10) Height = 10;
            if (Width < 10) Width = 10;

            if (bitmapBuffer != null) bitmapBuffer.Dispose();
            if (graphicsBuffer != null) graphicsBuffer.Dispose();
            // A 10 by 10 bitmap lets text be measured before the first resize makes the buffer
            // full size.
            bitmapBuffer = new Bitmap(10, 10);
            graphicsBuffer = Graphics.FromImage(bitmapBuffer);

		
		InitializeComponent();

            // "Wy" covers ascenders and descenders, so the line height fits any text; the extra 7
            // pixels leave room for the button border and gap.
            lineHeight = (int)graphicsBuffer.MeasureString("Wy", Font).Height + 7;
            // The width of ".." is kept so CutText can leave room for the ellipsis.
            iGroundW = Convert.ToInt32(graphicsBuffer.MeasureString("..", Font).Width);
	  }
	  #endregion

	  #region Options
	  /// <summary>
	  /// show comments
	  /// </summary>
	  /// <remarks>turn on buttonNr with 1 (active only when turn on)</remarks>
	  public bool ShowComment
	  {
		  get { return bShowCom; }
		  set
		  {
			  if (bShowCom != value)
			  {
				  bShowCom = value;
				  // Relayout is needed because ScrollBarOptions forces one button per row while
				  // comments are on, leaving the rest of the line for the comment text.
				  ScrollBarOptions(true);
			  }
		  }
	  }
	  /// <summary>
	  /// returns true when mousebutton is down
	  /// </summary>
	  public bool GetIsMouseDown { get { return bDown; } }
	  /// <summary>
	  /// enable buttons when click
	  /// </summary>
	  public bool EnabledButtonClick
	  {
		  get { return bEnClick; }
		  set
		  {
			  if (bEnClick != value) { bEnClick = value; }
		  }
	  }
	  /// <summary>
	  /// show borders around button groups
	  /// </summary>
	  public bool ShowBorders
	  {
		  get { return bShowBorders; }
		  set
		  {
			  if (bShowBorders != value)
			  {
				  bShowBorders = value;

				  // Only the left indent changes here; ScrollBarOptions and DrawItem read
				  // bShowBorders again on their next call.
				  leftWidth = 20;
				  if (!bShowBorders) leftWidth = 4;
			  }
		  }
	  }
	  /// <summary>
	  /// color from button up
	  /// </summary>
	  public Color ColorButtonUp
	  {
		  get { return colorButtonUp; }
		  set
		  {
			  colorButtonUp = value;
                // The brush is changed in place instead of replaced, so DrawItem keeps using the
                // same object.
                if (brushButtonUp != null) brushButtonUp.Color = value;
			  InvalidateAll();
		  }
	  }
	  /// <summary>
	  /// color from button down
	  /// </summary>
	  public Color ColorButtonDown
	  {
		  get { return colorButtonDown; }
		  set
		  {
			  colorButtonDown = value;
                if (brushButtonDown != null) brushButtonDown.Color = value;
			  InvalidateAll();
		  }
	  }
	  /// <summary>
	  /// color from button down middle
	  /// </summary>
	  public Color ColorButtonDownMiddle
	  {
		  get { return colorButtonDownMiddle; }
		  set
		  {
			  colorButtonDownMiddle = value;
                if (brushButtonMiddle != null) brushButtonMiddle.Color = value;
			  InvalidateAll();
		  }
	  }
	  /// <summary>
	  /// backcolor from control
	  /// </summary>
	  [
	  Browsable(true),
	  EditorBrowsable(EditorBrowsableState.Always)
	  ]
	  public override Color BackColor
	  {
		  get { return base.BackColor; }
		  set
		  {
                if (base.BackColor != value)
                {
				base.BackColor = value;
				InvalidateAll();
			  }
		  }
        }
	  /// <summary>
	  /// font
	  /// </summary>
	  [
	  Browsable(true),
	  EditorBrowsable(EditorBrowsableState.Always)
	  ]
	  public override Font Font
	  {
		  get { return base.Font; }
		  set
		  {
                // On the CE platform the font is applied only when name, size or style differ; on
                // other platforms every assignment is applied and triggers remeasuring.
                if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
                {
				base.Font = value;

				// Line height, ellipsis width and button width all depend on the font, so they are
				// measured again before the relayout.
				lineHeight = (int)graphicsBuffer.MeasureString("Wy", Font).Height + 7;
                    iGroundW = (int)graphicsBuffer.MeasureString("..", Font).Width;

				if (textMax.Length == 0) buttonWidth = 62;
				else buttonWidth = (int)graphicsBuffer.MeasureString(textMax, Font).Width + 5;

				// A new line height or button width changes buttons per row and the scroll range.
				ScrollBarOptions(true);
			  }
		  }
	  }
	  /// <summary>
	  /// set colors with one call
	  /// </summary>
	  /// <param name="Back"></param>
	  /// <param name="Fore"></param>
	  /// <param name="InactivFore"></param>
	  /// <param name="SelectFore"></param>
	  /// <param name="SelectBack"></param>
	  /// <param name="GridColor"></param>
	  /// <param name="ControlColor"></param>
	  /// <param name="UpColor"></param>
	  /// <param name="DownColor"></param>
	  /// <param name="DownMiddleColor"></param>
	  public void SetColors(Color Back, Color Fore, Color InactivFore, Color SelectFore, Color SelectBack, Color GridColor, Color ControlColor, Color UpColor, Color DownColor, Color DownMiddleColor)
	  {
            // Each brush and pen is updated in place when it exists and made new only when it is
            // null.
            if (brushText != null) brushText.Color = Fore;
            else brushText = new SolidBrush(Fore);
            if (brushInText != null) brushInText.Color = InactivFore;
            else brushInText = new SolidBrush(InactivFore);
            if (brushTextSelect != null) brushTextSelect.Color = SelectFore;
            else brushTextSelect = new SolidBrush(SelectFore);
            if (brushBackSelect != null) brushBackSelect.Color = SelectBack;
            else brushBackSelect = new SolidBrush(SelectBack);
            if (penControl != null) penControl.Color = ControlColor;
            else penControl = new Pen(ControlColor);

		colorButtonUp = UpColor;
            if (brushButtonUp != null) brushButtonUp.Color = UpColor;
            else brushButtonUp = new SolidBrush(UpColor);

		colorButtonDown = DownColor;
            if (brushButtonDown != null) brushButtonDown.Color = DownColor;
            else brushButtonDown = new SolidBrush(DownColor);

		colorButtonDownMiddle = DownMiddleColor;
            if (brushButtonMiddle != null) brushButtonMiddle.Color = DownMiddleColor;
            else brushButtonMiddle = new SolidBrush(DownMiddleColor);

		// The base property is set directly, so the override's own InvalidateAll does not run and
		// the control redraws once, below.
		base.BackColor = Back;
		InvalidateAll();
	  }
	  #endregion

	  #region Public functions
	  /// <summary>
	  /// max data to show on button
	  /// </summary>
	  public string TextMax
	  {
		  set
		  {
			  if (textMax != value)
			  {
				  textMax = value;

				  // Example: if TextMax measures 80 pixels, buttonWidth becomes 85; an empty
				  // TextMax goes back to 62.
				  if (textMax.Length == 0) buttonWidth = 62;
                    else buttonWidth = (int)graphicsBuffer.MeasureString(textMax, Font).Width + 5;

				  ScrollBarOptions(true);
			  }
		  }
		  get { return textMax; }
	  }
	  
	  private void SetLineNumber()
	  {
		  // Integer division counts only whole lines; e.g. a height of 200 with lineHeight 23
		  // gives 8.
		  if (lineHeight != 0)
			  lineNumber = (Height - scrollHeight) / lineHeight;
	  }
	  /// <summary>
	  /// set options from scrollbar
	  /// </summary>
	  /// <param name="draw"></param>
        /// <remarks>turn on ShowComment only when setting buttonNr to 1</remarks>
	  public void ScrollBarOptions(bool draw)
	  {
		  int allLine = 0;
		  int tmp = 0;

		  // Width kept free of buttons: 30 with borders, or the scrollbar size plus 2 without
		  // them.
		  int wWi = 30;
		  if (!bShowBorders) wWi = scrollsize + 2;

		  // Example: Width 300, borders on, buttonWidth 62: (300 - 30) / 65 = 4 buttons per row;
		  // the 3 is the gap between buttons.
		  buttonNr = (Width - wWi) / (buttonWidth + 3);
		  if (bShowCom) buttonNr = 1;
		  if (buttonNr < 1) buttonNr = 1;

		  // Each item gets an entry, even an empty one, so countList stays the same length as
		  // Items.
		  countList.Clear();
		  foreach (DataButtonsItem data in Items)
		  {
			  countList.Add(allLine);
			  // A group with no buttons takes no lines, so the next group starts on the same line.
			  if (data.SubItems.Count > 0)
			  {
				  // With borders a group takes a title line plus its first button row; without
				  // borders it takes only the button row.
				  if (bShowBorders) allLine += 2;
                    else allLine += 1;
				  // With one button per row, each further button adds a line.
				  if (buttonNr == 1) allLine += data.SubItems.Count - 1;
				  else
				  {
					  // Extra rows are added only when the buttons overflow one row. Example: 10
					  // buttons, 4 per row, 650 > 270, ceiling(10 / 4) = 3 rows, so 2 lines are
					  // added and the group takes 4 lines in all.
					  tmp = (int)((data.SubItems.Count) * (buttonWidth + 3));
					  if (tmp > Width - wWi)
					  {
						  int br = data.SubItems.Count / buttonNr;
						  double dtmp = (double)data.SubItems.Count / (double)buttonNr;
						  br = (int)Math.Ceiling(dtmp);
						  br--;
						  allLine += br;
					  }
				  }
			  }
		  }

		  // The scrollbar is needed only when the total content height is greater than the visible
		  // height.
		  if (allLine * lineHeight > Height - scrollHeight)
		  {
			  scrollWidth = scrollsize;

                // The scrollbar is created once and kept; later passes only add it back and resize
                // it.
                if (vScrollBar == null)
                {
                    vScrollBar = new VScrollBar();
                    vScrollBar.Bounds = new Rectangle(Width - scrollsize, 0, scrollsize, Height);
                    vScrollBar.ValueChanged += new EventHandler(vScrollBar_ValueChanged);
                }

                SetLineNumber();
                // BringToFront keeps the scrollbar above the control's own drawing.
                if(!Controls.Contains(vScrollBar))
                {
				this.Controls.Add(vScrollBar);
				vScrollBar.BringToFront();
			  }
			  vScrollBar.Minimum = 0;

			  tmp = 0;
			  if (allLine - lineNumber + 9 > 0) tmp = allLine - lineNumber + 9;
			  // The value is pulled back before Maximum shrinks, so it stays within the new range.
			  if (vScrollBar.Value + 9 > tmp) vScrollBar.Value = tmp - 9;
			  vScrollBar.Maximum = tmp;

			  if (vScrollBar.Height != Height - scrollHeight) vScrollBar.Size = new Size(scrollsize, Height - scrollHeight);
			  if (vScrollBar.Left != Width - scrollsize) vScrollBar.Left = Width - scrollsize;
		  }
		  else
		  {
			  // When everything fits, the scrollbar is removed but kept; vscrollValue goes back to
			  // 0, so drawing starts at the top.
			  if (vScrollBar != null)
			  {
				  if (Controls.Contains(vScrollBar)) this.Controls.Remove(vScrollBar);
				  vScrollBar.Minimum = 0;
                    vscrollValue = 0;
				  vScrollBar.Maximum = 0;
			  }
			  scrollWidth = 0;
		  }

		  // ResizeMode calls this with false and redraws itself afterwards.
		  if (draw) InvalidateAll();
	  }

	  private void vScrollBar_ValueChanged(object sender, System.EventArgs e)
	  {
		  // Focus moves to the control, so mouse and lost-focus handling stay with it after the
		  // scrollbar is used.
		  if (!this.Focused) this.Focus();

		  // Every way of scrolling ends here by setting the scrollbar value; the full redraw uses
		  // the new top line.
		  vscrollValue = vScrollBar.Value;
		  InvalidateAll();
	  }
	  /// <summary>
	  /// draw control to buffer and show in control
	  /// </summary>
	  public void InvalidateAll()
	  {
		  if (graphicsBuffer != null)
		  {
			  // Clearing the buffer and drawing every group with bdrawAll set gives one Invalidate
			  // for the whole control instead of one per button.
			  bdrawAll = true;
			  graphicsBuffer.Clear(BackColor);
			  DrawItems(graphicsBuffer);
			  bdrawAll = false;
			  Invalidate();
		  }
	  }

        private void DrawItems(Graphics gr)
        {
            // countList must hold an entry for every index of Items, which ScrollBarOptions
            // provides.
            for (int i = 0; i < this.Items.Count; i++) DrawItem(gr, i);
        }

        private void DrawItem(Graphics gr, int row)
        {
            if (buttonNr < 1) return;

            int subitemsCount = this.Items[row].SubItems.Count;
            int j = 0; int js = 0;
            if (subitemsCount > 0)
            {
		  // Vertical offset of the first button row inside the group: below the title line with
		  // borders, 2 pixels without.
		  int tmp = lineHeight - 1;
		  if (!bShowBorders) tmp = 2;			

			  int br = subitemsCount / buttonNr;
			  double dtmp = (double)subitemsCount / (double)buttonNr;
			  br = (int)Math.Ceiling(dtmp);
			  // The group spans its start line, a title line and br button rows; it is skipped
			  // when even the extra line would still be above the view.
			  if (countList[row] + br + 2 - vscrollValue <= 0)
                    return;
			  // The group is skipped when it starts below the last visible line.
			  if (countList[row] - vscrollValue > lineNumber)
                    return;

			  // Line of the group inside the view; it may be negative when the group starts above
			  // the top.
			  int i = countList[row] - vscrollValue;

			  if (bShowBorders)
			  {
				  int pl = 0;
				  // With a scrollbar shown, the border is narrowed by scrollWidth - 5 pixels, so
				  // it clears the scrollbar.
				  if (scrollWidth > 0) pl = 12 + scrollWidth - 17;

				  // The border's top edge runs through the middle of the title line, so the title
				  // sits on it; e.g. lineHeight 23 places it 10 pixels down the line, and the
				  // height covers the title plus br rows minus that offset.
				  gr.DrawRectangle(penControl, 8, (lineHeight - 5) / 2 + i * lineHeight + 1, Width - 8 - 7 - pl, (lineHeight) * (1 + br) - (lineHeight - 5) / 2);
				  //text
				  if ((i + 1) * lineHeight > 0)
				  {
                            // The title width is capped at Width - 19; a line in the background
                            // color then erases the border under the title before the text is
                            // drawn.
                            int m = Convert.ToInt32(gr.MeasureString(Items[row].Text, Font).Width);
					  if(m > Width - 19) m = Width - 19;

					  Pen p = new Pen(BackColor);
					  gr.DrawLine(p, 10, (lineHeight - 5) / 2 + i * lineHeight + 1, 10 + m, (lineHeight - 5) / 2 + i * lineHeight + 1);
					  if (Enabled) gr.DrawString(Items[row].Text, Font, brushText, 10, 1 + i * lineHeight);
					  else gr.DrawString(Items[row].Text, Font, brushInText, 10, 1 + i * lineHeight);

					  p.Dispose();
				  }
			  }

			  js = 0;
			  for (j = 0; j < subitemsCount; j++)
			  {
				  // subi is the column; js counts the finished rows, so button j sits in row j /
				  // buttonNr.
				  int subi = j % buttonNr;
				  if ((j != 0) && (subi == 0)) js++;

				  if (bShowBorders)
				  {
					  // Rows that start below the visible lines end the group, since all later
					  // buttons are lower still; with borders the first row is one line below the
					  // group start.
					  if (countList[row] + 1 + js - vscrollValue > lineNumber)
					  {
						  return;
					  }
				  }
				  else
				  {
					  if (countList[row] + js - vscrollValue > lineNumber)
					  {
						  return;
					  }
				  }
                        // Example: leftWidth 20, buttonWidth 62, column 2 gives x = 20 + 2 * 65 =
                        // 150; the height is lineHeight - 3 to leave a gap between rows.
                        Rectangle r = new Rectangle(leftWidth + subi * (buttonWidth + 3), tmp + i * lineHeight + js * lineHeight, buttonWidth, lineHeight - 3);

				  gr.DrawRectangle(penControl, r);

                        // An up button gets white top and left edges and gray bottom and right
                        // edges, so it looks raised; a pressed button swaps them.
                        if (Items[row].SubItems[j].DataButtonState == DataButtonState.ButtonUp)
                        {
				       gr.FillRectangle(brushButtonUp, r.Left + 1, r.Top + 1, buttonWidth - 2, r.Height - 2);
					  gr.DrawLine(penWhite, r.Left + 1, r.Top + 1, r.Left + 1 + buttonWidth - 2, r.Top + 1);
					  gr.DrawLine(penWhite, r.Left + 1, r.Top + 1, r.Left + 1, r.Top + 1 + r.Height - 2);
					  gr.DrawLine(penGray, r.Left + 1, r.Top + 1 + r.Height - 2, r.Left + 1 + buttonWidth - 2, r.Top + 1 + r.Height - 2);
					  gr.DrawLine(penGray, r.Left + 1 + buttonWidth - 2, r.Top + 1, r.Left + 1 + buttonWidth - 2, r.Top + 1 + r.Height - 2);
				  }
				  else
				  {
					  // Any state other than ButtonUp and ButtonDownMiddle is filled with the down
					  // color.
					  if (Items[row].SubItems[j].DataButtonState == DataButtonState.ButtonDownMiddle)
						  gr.FillRectangle(brushButtonMiddle, r.Left + 1, r.Top + 1, buttonWidth - 2, r.Height - 2);
					  else gr.FillRectangle(brushButtonDown, r.Left + 1, r.Top + 1, buttonWidth - 2, r.Height - 2);
					  gr.DrawLine(penGray, r.Left + 1, r.Top + 1, r.Left + 1 + buttonWidth - 2, r.Top + 1);
					  gr.DrawLine(penGray, r.Left + 1, r.Top + 1, r.Left + 1, r.Top + 1 + r.Height - 2);
					  gr.DrawLine(penWhite, r.Left + 1, r.Top + 1 + r.Height - 2, r.Left + 1 + buttonWidth - 2, r.Top + 1 + r.Height - 2);
					  gr.DrawLine(penWhite, r.Left + 1 + buttonWidth - 2, r.Top + 1, r.Left + 1 + buttonWidth - 2, r.Top + 1 + r.Height - 2);
				  }
				  //text
				  RectangleF rf = new RectangleF(r.Left + 3, r.Top + 3, buttonWidth - 2, r.Height - 3);
				  // A new StringFormat is made for each button and disposed after its text is
				  // drawn.
				  StringFormat sf = new StringFormat();
				  if(EnabledMiddleText) sf.Alignment = StringAlignment.Center;

				  if (Enabled)
				  {
                            // Button text is shortened with an ellipsis to the inner width of the
                            // button.
                            gr.DrawString(CutText(Items[row].SubItems[j].Text, buttonWidth - 2), Font, brushText, rf, sf);
					  // With ShowComment on, buttonNr is 1, so the comment runs from right of the
					  // button to the scrollbar in the fixed comment font.
					  if (bShowCom && Items[row].SubItems[j].TextComment != null && Items[row].SubItems[j].TextComment.Length > 0)
					  {
						  rf = new RectangleF(r.Left + buttonWidth + 3, r.Top + 3, Width - r.Left - buttonWidth - scrollWidth, r.Height - 3);
                            gr.DrawString(Items[row].SubItems[j].TextComment, fontText, brushText, rf);
					  }
				  }
				  else
				  {
                            gr.DrawString(CutText(Items[row].SubItems[j].Text, buttonWidth - 2), Font, brushInText, rf, sf);
					  if (bShowCom && Items[row].SubItems[j].TextComment != null && Items[row].SubItems[j].TextComment.Length > 0)
					  {
						  rf = new RectangleF(r.Left + buttonWidth + 3, r.Top + 3, Width - r.Left - buttonWidth - scrollWidth, r.Height - 3);
                            gr.DrawString(Items[row].SubItems[j].TextComment, fontText, brushInText, rf);
					  }
				  }
				  sf.Dispose();

				  // When one group is redrawn after a click, only the changed areas are
				  // invalidated: the button, or the whole line when comments are shown.
				  if (!bdrawAll)
				  {
					  if (bShowCom)
						  Invalidate(new Rectangle(0, r.Top, Width, lineHeight));
					  else Invalidate(r);
				  }
			  }
			  // The whole control is then invalidated as well after a single-group redraw.
			  if (!bdrawAll) Invalidate();
		  }
	  }

        private string CutText(string original, int maxlength)
        {
            int len;
            // Text must not be null, since its Length is read first; empty text gives an empty
            // result.
            if (original.Length == 0) return "";

            SizeF size = graphicsBuffer.MeasureString(original, Font);
            len = Convert.ToInt32(size.Width);
            // Text that fits within maxlength - 2 pixels is returned unchanged.
            if (len <= maxlength - 2) return original;

            // When even ".." does not fit, the result is ".." or, below half its width, nothing.
            if (maxlength < iGroundW)
            {
                if (maxlength < iGroundW / 2) return "";
                return "..";
            }


            int i = 1;
            // The search for the longest prefix that leaves room for the ellipsis starts at half
            // the text when that half already fits, and otherwise at one character.
            size = graphicsBuffer.MeasureString(original.Substring(0, original.Length / 2), Font);
            len = Convert.ToInt32(size.Width);
            if (len + iGroundW < maxlength - 2)
            {
                i = original.Length / 2;
                size = graphicsBuffer.MeasureString(original.Substring(0, i), Font);
                len = Convert.ToInt32(size.Width);
                // The loop always stops before the end of the text, because the full text was
                // already found wider than maxlength - 2 and so wider than this limit.
                while (len < maxlength - 2 - iGroundW)
                {
                    i++;
                    if (i > original.Length) break;
                    size = graphicsBuffer.MeasureString(original.Substring(0, i), Font);
                    len = Convert.ToInt32(size.Width);
                }
                // One character is taken back when the last prefix measured overshoots the limit.
                if (len > maxlength - 2 - iGroundW) i--;
            }
            else
            {
                size = graphicsBuffer.MeasureString(original.Substring(0, 1), Font);
                len = Convert.ToInt32(size.Width);
                while (len < maxlength - 2 - iGroundW)
                {
                    i++;
                    if (i > original.Length) break;
                    size = graphicsBuffer.MeasureString(original.Substring(0, i), Font);
                    len = Convert.ToInt32(size.Width);
                }
                if (len > maxlength - 2 - iGroundW) i--;
            }
            // If not even one character fits, only the ellipsis is returned.
            if (i < 1) return "...";
            return original.Substring(0, i) + "...";
        }

        private void DataButtonStateChangeFire(int i, int j)
	  {
		  // Unlike the click event, this passes a new EventArgs instance.
		  if (_state != null) _state(this, i, j, new EventArgs());
	  }
	  private void ClickFire(int i, int j)
	  {
		  if (_iclick != null) _iclick(this, i, j, null);
	  }

	  #endregion

	  /// <summary>
	  /// set buttonstate public
	  /// </summary>
	  private void ClickButton(int i, int j)
	  {
		  // The click event fires first, with the state not yet changed, even when button clicks
		  // are disabled.
		  ClickFire(i, j);

		  if (bEnClick)
		  {
			  // States cycle ButtonUp, ButtonDown, ButtonDownMiddle and back to ButtonUp; a next
			  // state equal to the item's InhibitState is skipped. Example: InhibitState
			  // ButtonDown makes the button switch between Up and DownMiddle. Unless set,
			  // InhibitState holds the enum's zero-valued member, so that state is skipped too.
			  DataButtonState dst = Items[i].SubItems[j].DataButtonState;
			  if (dst == DataButtonState.ButtonUp)
			  {
				  dst = DataButtonState.ButtonDown;
				  if (dst == Items[i].InhibitState) dst = DataButtonState.ButtonDownMiddle;
			  }
			  else if (dst == DataButtonState.ButtonDown)
			  {
				  dst = DataButtonState.ButtonDownMiddle;
				  if (dst == Items[i].InhibitState) dst = DataButtonState.ButtonUp;
			  }
			  else
			  {
				  dst = DataButtonState.ButtonUp;
				  if (dst == Items[i].InhibitState) dst = DataButtonState.ButtonDown;
			  }
			  // Only a real change stores the state, raises the change event and redraws.
			  if (dst != Items[i].SubItems[j].DataButtonState)
			  {
				  Items[i].SubItems[j].DataButtonState = dst;
				  // With ChangeAllSubitems every button in the group takes the new state, but the
				  // event still reports only the clicked index j.
				  if (Items[i].ChangeAllSubitems)
				  {
					  foreach (DataButtonsItem.DataButtonsSubItem ds in Items[i].SubItems)
						  ds.DataButtonState = dst;
				  }
				  DataButtonStateChangeFire(i, j);

				  if (Items[i].ChangeAllSubitems) j = -1;
				  // The group is drawn over the existing buffer without clearing it; the new
				  // button faces cover the old ones.
				  DrawItemAgain(i, j);
			  }
		  }
	  }
	  private void DrawItemAgain(int i, int j)
	  {
		  // The whole group of row i is redrawn, whatever j is.
		  DrawItem(graphicsBuffer, i);
	  }

	  /// <summary>
	  /// button down
	  /// </summary>
	  protected override void OnTouchDown(TouchEventArgs e)
	  {
		  base.OnTouchDown(e);
	  }
	  /// <summary>
	  /// if multitouch is on, this function shows movevalues
	  /// </summary>
	  /// <param name="type">0 = start of a move</param>
	  /// <param name="movex">difference in x</param>
	  /// <param name="movey">difference in y</param>
        public override void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            try
            {
                // Type 0 starts a move: the running sum is reset and the current scroll value is
                // kept as the base for the whole gesture.
                if (type < 1)
                {
                    moveSumY = 0;

                    if (vScrollBar != null) saveVValue = vScrollBar.Value;
                    else saveVValue = 0;
                    return;
                }
                if ((movex != 0) || (movey != 0))
                {					
				    // Movement adds up over the gesture, so small steps below one line still count
				    // once they add up.
				    moveSumY += movey;	

				    if (vScrollBar != null && lineHeight != 0)
				    {
                        // Scrolling is measured from the saved start value, not step by step; e.g.
                        // lineHeight 23 and a total drag of +50 give t = 2, so the view moves up 2
                        // lines.
                        int t = moveSumY / lineHeight;
                        int v = saveVValue - t;
					    if (vScrollBar.Maximum > 0)
					    {
						    // Clamped to the highest value the scrollbar can reach, Maximum -
						    // LargeChange + 1.
						    if (v > vScrollBar.Maximum - vScrollBar.LargeChange + 1) v = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
					    }
					    else
					    {
						    if (v > vScrollBar.Maximum) v = vScrollBar.Maximum;
					    }
					    if (v < vScrollBar.Minimum) v = vScrollBar.Minimum;

					    if (v != vScrollBar.Value) vScrollBar.Value = v;
				    }
			    }
		    }
                catch (Exception ef)
                {
                    // Any exception during the move is reported through the application's message
                    // event and not thrown on.
                    VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "databuttons multitouch: " + ef.Message);
                }

		  base.MultiTouchMove(control, type, movex, movey);
	  }

	  /// <summary>
	  /// scroll to rowNr
	  /// </summary>
	  public void ScrollTo(int rowJump)
	  {
		  try
		  {
            if (rowJump >= 0)
            {
				// rowJump counts from 1. With one group it selects a button line inside that
				// group; with more groups it selects the start line of a group.
				rowJump--;
				int i = -1;
				if (Items.Count == 1)
				{
					if(Items[0].SubItems.Count > rowJump) i = countList[0] + rowJump;
				}
				else if (Items.Count > 0)
				{
					if (Items.Count > rowJump) i = countList[rowJump];
				}
				if (i < 0) return;
				
				int l = i;
				// Targets past the reachable end scroll to the last reachable value; any
				// exception, such as a missing scrollbar, is swallowed by the catch below.
				if (l >= vScrollBar.Minimum && l < vScrollBar.Maximum - vScrollBar.LargeChange + 1)
				    vScrollBar.Value = l;
				else if (l < 0) vScrollBar.Value = vScrollBar.Minimum;
				else vScrollBar.Value = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
			}
		  }
		  catch { }
	  }
	  /// <summary>
	  /// set scrollbarValue by wheel
	  /// </summary>
	  public void ScrollWheel(int Clicks, int Delta)
	  {
		  if (vScrollBar != null)
		  {
			  // Dividing by -40 turns the usual wheel step of 120 into 3 lines, with turning down
			  // scrolling forward; e.g. Delta -120 gives +3.
			  Delta /= -40;
			  int val = vScrollBar.Value + Delta;

			  // Values outside the range go to the top or the last reachable value; Math.Max keeps
			  // the value at Minimum or above when the range is small.
			  if (val >= vScrollBar.Minimum && val < vScrollBar.Maximum - vScrollBar.LargeChange + 1)
				  vScrollBar.Value += Delta;
			  else if (val < 0) vScrollBar.Value = vScrollBar.Minimum;
			  else vScrollBar.Value = Math.Max(vScrollBar.Minimum, vScrollBar.Maximum - vScrollBar.LargeChange + 1);
		  }
	  }
	  private void ScrollMove(int dif)
	  {
		  if (vScrollBar != null)
		  {
			  // The target is clamped to the reachable range before being applied.
			  int val = vScrollBar.Value + dif;
			  if (val > vScrollBar.Maximum - vScrollBar.LargeChange + 1) val = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
			  if (val < vScrollBar.Minimum) val = vScrollBar.Minimum;

			  if (val != vScrollBar.Value)
			  {
				  int oldv = vScrollBar.Value;
				  vScrollBar.Value = val;
				  // The part of dif that could not be applied is taken off oldLine, so dragging
				  // past an end does not build up lag; e.g. dif 5 with only 2 applied moves
				  // oldLine back by 3.
				  oldLine -= (dif - (val - oldv));
				  if (oldLine < 0) oldLine = 0;
			  }
		  }
	  }
    #region workingarea
    // events
	  /// <summary>
	  /// releases all resources used by control
	  /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {            
		  // All GDI objects are released here; afterwards graphicsBuffer is null, so InvalidateAll
		  // does nothing, and Items is null.
		  if (bitmapBuffer != null) bitmapBuffer.Dispose();
		  bitmapBuffer = null;
		  if (graphicsBuffer != null) graphicsBuffer.Dispose();
		  graphicsBuffer = null;
		  if (Items != null) Items.Clear();
		  Items = null;
		  if (countList != null) countList.Clear();
		  countList = null;
		  if (brushText != null) brushText.Dispose();
		  brushText = null;
		  if (brushInText != null) brushInText.Dispose();
		  brushInText = null;
		  if (brushTextSelect != null) brushTextSelect.Dispose();
		  brushTextSelect = null;
		  if (brushBackSelect != null) brushBackSelect.Dispose();
		  brushBackSelect = null;
		  if (penControl != null) penControl.Dispose();
		  penControl = null;
		  if (vScrollBar != null) vScrollBar.Dispose();
		  vScrollBar = null;
		  if (fontText != null) fontText.Dispose();
		  fontText = null;
		  if (penWhite != null) penWhite.Dispose();
		  penWhite = null;
		  if (penGray != null) penGray.Dispose();
		  penGray = null;
		  if (brushButtonMiddle != null) brushButtonMiddle.Dispose();
		  brushButtonMiddle = null;
		  if (brushButtonDown != null) brushButtonDown.Dispose();
		  brushButtonDown = null;
		  if (brushButtonUp != null) brushButtonUp.Dispose();
		  brushButtonUp = null;

            base.OnHandleDestroyed(e);
        }
	  /// <summary>
	  /// control enabled changed
	  /// </summary>
	  protected override void OnEnabledChanged(EventArgs e)
	  {
		  // The buffer is redrawn, because text uses the inactive brush while the control is
		  // disabled.
		  InvalidateAll();
		  base.OnEnabledChanged(e);
	  }
	  /// <summary>
	  /// mouse down
	  /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.bDown = true;
		  // The drag anchor is the content line under the pointer, the view line plus the top
		  // line.
		  oldLine = (e.Y / lineHeight) + vscrollValue;

		  if (this.Enabled)
		  {
                bool bret = false;
                bool bl = true;

                // A button row is hit between tmp and tmp + lineHeight - 2 pixels below its line
                // start: tmp is one line with borders, 2 pixels without.
                int tmp = lineHeight;
                if (!bShowBorders) tmp = 2;

                int lDiv = 0;
                int sIo = 0;
                int js = 0;
                for (int i = 0; i < Items.Count; i++)
                {
					bl = true;
					// bl is true when the group fits in one row; then the row is tested once here,
					// and multi-row groups test each row inside.
					if(buttonNr < Items[i].SubItems.Count) bl = false;

					lDiv = countList[i] - vscrollValue;
					if (!bl || (e.Y >= tmp + lDiv * lineHeight && e.Y <= tmp + lineHeight - 2 + lDiv * lineHeight))
					{
						js = 0;
						for (int j = 0; j < Items[i].SubItems.Count; j++)
						{
							sIo = j % buttonNr;
							if ((j != 0) && (sIo == 0)) js++;

							// For multi-row groups, row js of the button must contain the y
							// position.
							if (bl|| (e.Y >= tmp + lDiv* lineHeight + js * lineHeight && e.Y <= tmp + lineHeight - 2 + lDiv * lineHeight + js * lineHeight))
							{
								// The x range is the same column formula DrawItem uses for the
								// button rectangle.
								if (e.X >= leftWidth + sIo * (buttonWidth + 3) && e.X <= leftWidth + buttonWidth + sIo * (buttonWidth + 3))
								{
									// Only the first button hit is handled, then both loops end.
									ClickButton(i, j);

								    bret = true;
								    break;
							    }
						    }
					    }
					}
					if (bret) break;
                }
            }
            base.OnMouseDown(e);
        }
	  /// <summary>
	  /// mouse move
	  /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Mouse moves that the base class marks as coming from touch are skipped; only other
            // moves scroll here.
            if (MouseEventFromTouch) return;

            int j = e.Y / lineHeight;
            if ((oldLine != j + vscrollValue) && bDown) ScrollMove(oldLine - (j + vscrollValue));

            base.OnMouseMove(e);
        }
	  /// <summary>
	  /// mouse up
	  /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.bDown = false;
            base.OnMouseUp(e);
        }
  	  /// <summary>
	  /// on click
	  /// </summary>
	  protected override void OnClick(EventArgs e)
	  {
		  base.OnClick(e);
	  }
	  /// <summary>
	  /// lost focus
	  /// </summary>
	  protected override void OnLostFocus(EventArgs e)
	  {
		  // Losing focus ends any drag, so a later move without a press does not scroll.
		  this.bDown = false;
		  base.OnLostFocus(e);
	  }
	  /// <summary>
	  /// control paint
	  /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The buffer holds the finished picture; painting only copies it.
            e.Graphics.DrawImage(bitmapBuffer, 0, 0);
            base.OnPaint(e);
        }
	  /// <summary>
	  /// control paintobject
	  /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        /// <summary>
        /// resize object
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Width and height are kept at 10 or more, the same limit the constructor uses.
            if (oldWidth != Width || oldHeight != Height)
            {
                oldWidth = Width; oldHeight = Height;

                if (bitmapBuffer != null) { bitmapBuffer.Dispose(); bitmapBuffer = null; }
                if (graphicsBuffer != null) { graphicsBuffer.Dispose(); graphicsBuffer = null; }
                if (Width < 10) Width = 10;
                if (Height < 10) Height = 10;
                // The old buffer is disposed and a new one made at the new size, so drawing always
                // covers the whole client area.
                bitmapBuffer = new Bitmap(Width, Height);
                graphicsBuffer = Graphics.FromImage(bitmapBuffer);

                // The line count and layout depend on the new size and must be updated before the
                // redraw.
                SetLineNumber();
                ScrollBarOptions(false);

                base.OnResize(e);
                InvalidateAll();
            }       
        }
        #endregion

        /// <summary>
        /// releases the components
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Dpi;
        }

    }//class
    #endregion
}
