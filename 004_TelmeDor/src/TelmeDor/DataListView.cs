/*
 * Owner-drawn grid control. DrawColumn and the two DrawItem overloads paint the caption, column
 * header, row header and rows into bitmapBuffer, and OnPaint copies that bitmap to the screen.
 * Rows live in Items with their SubItems, and the layout lives in columns; a sub-item change
 * reaches the single-cell DrawItem through Items_EventValueChange. Clicks, keys, drags and touch
 * move selectLine, selectCol and selectColTemp, after which CheckControl lays a NumericTextBox or
 * ComboBox over the selected cell according to its CellType. ScrollBarOptions sizes the vertical
 * bar in rows and the horizontal bar in 10-pixel units, and their handlers copy the positions into
 * vscrollValue and hscrollValue and repaint.
 */
using System;
using System.Drawing;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace TelmeDor
{
    /// <summary>
    /// The control keeps one selection (row, column and check slot) and at most one open editor at
    /// a time. The nested types near the end define column data, combo-list entries and the row
    /// collection whose change event drives per-cell repaints. MultiTouchMove, OnTouchDown,
    /// OnTouchUp, IsTouchEvent and MouseEventFromTouch come from TouchEventControl and are
    /// overridden or read below. Geometry fields such as lineHeight, heightMain, widthMain and
    /// hmaxLength must be recomputed before ScrollBarOptions and InvalidateAll run, so the setters
    /// below follow that order.
    /// </summary>
    public class DataListView : TouchEventControl
    {
        /// <summary>
        /// Set by OnClick when the click falls in the header band. While it is true, CheckControl
        /// creates no editor for the selected cell, and OnDoubleClick treats the double click as a
        /// header action that clears the row selection and raises EventDoubleClick.
        /// </summary>
        private bool bClickIsColumn;
        private int iHideItemStartNr;
        /// <summary>
        /// Number of hidden items that fall inside the visible window, counted by GetHideLinesCount
        /// when it is called with a negative line. The single-cell DrawItem widens its accepted row
        /// range by this amount, and the middle mode of ScrollAuto subtracts it from the page size.
        /// </summary>
        private int iHideItemVisNr;
        /// <summary>
        /// Chooses how CheckControl fits text into a textbox taller than its font: true enlarges
        /// the font to half the box height, false keeps the font and moves the edit rectangle with
        /// EM_SETRECT instead.
        /// </summary>
        private bool btextzoom;
        /// <summary>
        /// Extra height the combobox adds around one item, measured once when the combobox is
        /// created. CheckControl subtracts it from lineHeight so the closed combobox fills exactly
        /// one row.
        /// </summary>
        private int heightOffsCombo;
        /// <summary>
        /// ComboList of the column the combobox currently edits. Combobox_DrawItem and
        /// CalcComboMaxWidth read its Image entries by the same index as the combobox items, so
        /// both lists must stay in the same order.
        /// </summary>
        private DataComboList selComboList;
        /// <summary>
        /// Index of the sub-item whose text the DataSource setter copies into the row-header text
        /// Items[i].Text; a negative value disables the copy. As an int field it starts at 0, so
        /// the first field is copied unless this is changed.
        /// </summary>
        private int idIndex;
        /// <summary>
        /// Becomes true at the first OnPaint. Several property setters repaint the buffer only
        /// after it is true, and until then they just store their values.
        /// </summary>
        private bool bPaint;
        /// <summary>
        /// BindingSource assigned through DataSource. Its rows are copied into Items by the
        /// DataSource setter and by InvalidateData; the drawing code reads Items, not this source.
        /// </summary>
        private BindingSource bsource;
        /// <summary>
        /// Cleared while CheckControl loads a cell value into an editor and set again afterwards,
        /// so combobox_SelectedIndexChanged and textbox_KeyDown do not treat that programmatic load
        /// as a user change and write it back.
        /// </summary>
        private bool bChEnable;
        /// <summary>
        /// Set by textbox_TextChanged and reset by CheckControl right after it loads the cell text.
        /// Enter writes the textbox back into the cell only when this is true, so an untouched
        /// editor neither validates nor overwrites the cell.
        /// </summary>
        private bool bChText;
        /// <summary>
        /// Index of the column whose right border is being dragged for resizing; meaningful while
        /// bMouseMove is true.
        /// </summary>
        private int selindex;
        /// <summary>
        /// Client x of the grabbed column border when a resize drag starts. Zero means that no drag
        /// is in progress, which OnMouseMove, OnPaint and the resize handlers test.
        /// </summary>
        private int mouseMovePos;
        /// <summary>
        /// Width of the grabbed column when the drag started. The new width is getControlWidth plus
        /// pointer x minus mouseMovePos; for example 60 + 180 − 150 gives 90 pixels.
        /// </summary>
        private int getControlWidth;
        /// <summary>
        /// Running right edge of the columns while the header is scanned for a border under the
        /// pointer; the matching value becomes mouseMovePos when a drag starts.
        /// </summary>
        private int widthCol;
        /// <summary>
        /// Touch panning adds up the total vertical finger movement since the gesture began and
        /// scrolls relative to saveSVValue, so the division into rows is done on the total and does
        /// not lose a remainder at each step.
        /// </summary>
        private int moveSumY;
        /// <summary>
        /// vscrollValue saved when a touch gesture starts (type below 1); the vertical pan position
        /// is always computed from this saved value.
        /// </summary>
        private int saveSVValue;
        /// <summary>
        /// Horizontal counterpart of moveSumY, in pixels, accumulated from movex while panning.
        /// </summary>
        private int moveSumX;
        /// <summary>
        /// hscrollValue in pixels saved at gesture start; the horizontal pan position is computed
        /// from it.
        /// </summary>
        private int saveSHValue;
        /// <summary>
        /// True while the pointer sits within 5 pixels of a column's right border in the header,
        /// which turns the next press into a column resize instead of a row selection; OnClick then
        /// selects no row.
        /// </summary>
        private bool bMouseMove;
        /// <summary>
        /// Set once a touch gesture reports nonzero movement. Panning is applied only after that,
        /// and a finished column resize clears it again.
        /// </summary>
        private bool bTouchMoved;
        /// <summary>
        /// True between a press and its release. OnMouseMove drag-scrolls only while it is set and
        /// does not search for column borders during that time.
        /// </summary>
        private bool bDown;
        /// <summary>
        /// True while this code itself moves a scrollbar. The ValueChanged handlers read it and
        /// then do not pull focus into the grid for those code-driven changes.
        /// </summary>
        private bool bsetline;
        /// <summary>
        /// True while the grid or its hidden focus box holds focus, as set by the focus handlers;
        /// the scrollbar handlers skip calling Focus while it is set.
        /// </summary>
        private bool bActive;
        /// <summary>
        /// Row index under the pointer at the last drag step. OnMouseMove compares it with the
        /// current row to scroll by the difference, and ScrollMove corrects it when the bar reaches
        /// a limit.
        /// </summary>
        private int oldIndex;
        /// <summary>
        /// Content x (client x plus hscrollValue) of the pointer when it was pressed, used by
        /// ScrollMoveX to measure horizontal drag distance.
        /// </summary>
        private int oldX;
        /// <summary>
        /// Full-row selection mode; when false only the selected cell is highlighted.
        /// </summary>
        private bool bFullrow;
        /// <summary>
        /// Header font: the control font's name and size with the Config.FontStyleText style. The
        /// Font setter disposes and recreates it when the font changes.
        /// </summary>
        private Font fontColumn;
        /// <summary>
        /// Font CutText measures with: a clone of Font for cell text, or fontColumn itself for
        /// header text.
        /// </summary>
        private Font measfont;
        /// <summary>
        /// Pixel width of the ellipsis "..." in Font. CutText reserves this space before appending
        /// the ellipsis and uses it to decide when a column is too narrow for any text.
        /// </summary>
        private int iGroundW;
        /// <summary>
        /// True while the grid or its focus box has focus. The editors' LostFocus handlers remove
        /// the editor only when it is false, and Escape sets it before moving focus so the editor
        /// survives that move.
        /// </summary>
        private bool bConFocus;
        /// <summary>
        /// When true, editors open read-only or disabled, and double-click or Space toggles of
        /// check cells are refused.
        /// </summary>
        private bool bReadOnly;
        /// <summary>
        /// Space taken by the vertical scrollbar: 0 or scrollsize. ScrollBarOptions sets it, and
        /// the draw loops subtract it from the usable client width.
        /// </summary>
        private int scrollWidth;
        /// <summary>
        /// Space taken by the horizontal scrollbar: 0 or scrollsize. It reduces lineNumber and the
        /// vertical bar's height.
        /// </summary>
        private int scrollHeight;
        /// <summary>
        /// Total content width in pixels: row-header width plus visible column widths plus check
        /// slots. ScrollBarOptions compares it with ClientSize.Width to decide whether a horizontal
        /// bar is needed.
        /// </summary>
        private int hmaxLength;
        /// <summary>
        /// Thickness of both scrollbars, read from Config when the instance is created.
        /// </summary>
        private readonly int scrollsize = Config.SizeScroll;
        /// <summary>
        /// When true, the draw routines outline each cell and each check slot with penGrid.
        /// </summary>
        private bool bDrawBorder;
        private bool bSearchNextNoLabel;
        /// <summary>
        /// Selected column index, or -1 when the row header was clicked or no column is selected.
        /// </summary>
        private int selectCol;
        /// <summary>
        /// Position inside a CheckLabel column: 0 for the text part, 1 to n for the n-th check slot
        /// from the left.
        /// </summary>
        private int selectColTemp;
        /// <summary>
        /// Selected item index into Items, -1 for none. With hidden rows it still counts hidden
        /// items, so it is an item index and not a screen line.
        /// </summary>
        private int selectLine = -1;
        /// <summary>
        /// Current vertical scroll position in visible-row units, mirrored from vScrollBar.Value by
        /// vScrollBar_ValueChanged and reset to 0 when the bar is removed.
        /// </summary>
        private int vscrollValue;
        /// <summary>
        /// Current horizontal scroll offset in pixels, equal to hScrollBar.Value times 10.
        /// </summary>
        private int hscrollValue;
        /// <summary>
        /// Last size handled by OnResize; a resize event that reports the same size is ignored.
        /// </summary>
        private int oldWidth;
        private int oldHeight;
        /// <summary>
        /// Offscreen bitmap that holds the complete control picture; OnPaint only copies it to the
        /// screen.
        /// </summary>
        private Bitmap bitmapBuffer;
        /// <summary>
        /// Graphics object drawing into bitmapBuffer. A null value means no buffer exists, which
        /// InvalidateAll, InvalidateColumn, the scroll handlers and the single-cell DrawItem test
        /// before drawing.
        /// </summary>
        private Graphics graphicsBuffer;
        /// <summary>
        /// Height of one data row in pixels: measured text height plus 5, raised to HeightMinValue
        /// when that is larger.
        /// </summary>
        private int lineHeight;
        /// <summary>
        /// Pixel height of the sample string "Wy" in Font, the text height before padding.
        /// </summary>
        private int lineHeightReal;
        /// <summary>
        /// Caption height, equal to lineHeight before the HeightMinValue raise, so the caption
        /// stays text-sized while rows may be taller.
        /// </summary>
        private int lineHeightCap;
        /// <summary>
        /// Number of whole rows that fit below the header, computed by SetLineNumber; paging, the
        /// wheel step and auto-scrolling use it.
        /// </summary>
        private int lineNumber;
        /// <summary>
        /// Rows with an index lower than this value get the brushCommon background in the row
        /// header; see RowHeadersCommon.
        /// </summary>
        private int iCommon;
        private VScrollBar vScrollBar;
        private HScrollBar hScrollBar;
        /// <summary>
        /// Editor for TextBox cells, created on first use by CheckControl and reused afterwards. It
        /// sits in Controls only while a TextBox cell is selected and stays hidden until opened.
        /// </summary>
        private NumericTextBox textbox;
        /// <summary>
        /// Editor for ComboBox cells, created on first use and reused like the textbox.
        /// </summary>
        private ComboBox combobox;
        /// <summary>
        /// True during a full repaint. The row routines then skip their own partial Invalidate
        /// calls, since InvalidateAll and InvalidateColumn invalidate the whole control afterwards.
        /// </summary>
        private bool bdrawAll;
        /// <summary>
        /// Height of the row-goto strip when shown, taken from its textbox.
        /// </summary>
        private int rowgotoHeight;
        /// <summary>
        /// Height the row-goto strip currently occupies: rowgotoHeight, or 0 when auto-visibility
        /// hides it. It is subtracted from the row area in the line and scrollbar calculations.
        /// </summary>
        private int rowgotoHeightVis;
        private bool bEnRowGoto;
        private Label labelRowGoto;
        private Panel panelRowGoto;
        /// <summary>
        /// Zero-sized NumericTextBox inside the row-goto panel. Its key handlers forward keys to
        /// OnKeyDown, and its focus handlers switch the selection colour in the same way as the
        /// control's own focus handlers.
        /// </summary>
        private NumericTextBox textboxFocus;
        private NumericTextBox textboxRowGoto;
        private EventHandler eRowGotoChanging;
        /// <summary>
        /// Together with EnableRowGoto, lets SetRowgotoHeight hide the row-goto strip while the
        /// rows fit into roughly two control heights.
        /// </summary>
        public bool EnableRowGotoAutoVisible;
        /// <summary>
        /// If true the vertical scrollbar starts below the caption, else below the column header
        /// </summary>
        public bool ScrollBarVTop = true;
        /// <summary>
        /// Raised by textboxRowGoto_TextChanged after RowGotoValue has been updated, also when
        /// parsing failed and the value became -1.
        /// </summary>
        public event EventHandler EventRowGotoChanging
        {
            add { eRowGotoChanging += value; }
            remove { eRowGotoChanging -= value; }
        }

        /// <summary>
        /// When a text is typed in a cell, when Enter is pressed then the cell will change. True is the default value
        /// </summary>
        public bool EnterToNext
        {
            // Read by the Return branch of OnKeyDown: when false, Enter moves straight to the next
            // row without first trying the next column.
            get { return bEnterToNext; }
            set { bEnterToNext = value; }
        }
        /// <summary>
        /// Show under the listview a Label and Textbox for select the rows with the numbers
        /// </summary>
        public bool EnableRowGoto
        {
            get { return bEnRowGoto; }
            set
            {
                // Acts only on a real change, because disabling disposes the row-goto textbox and
                // label that enabling built, and SetRowGoto expects them to exist then.
                if (bEnRowGoto != value)
                {
                    bEnRowGoto = value;
                    SetRowGoto();
                }
            }
        }
        /// <summary>
        /// Text on the Label for searching for the row numbers
        /// </summary>
        public string RowGotoText
        {
            get
            {
                return strRowGotoText;
            }
            set
            {
                strRowGotoText = value;
                // The label exists only while row-goto is enabled; otherwise the text waits in
                // strRowGotoText until SetRowGoto applies it.
                if (labelRowGoto != null) labelRowGoto.Text = strRowGotoText;
            }
        }
        /// <summary>
        /// Set the value in the textbox for searching a selectline
        /// </summary>
        public int RowGotoValue
        {
            // Empty text keeps the previously parsed number; text that fails to parse gives -1.
            get { return rowgotoVal; }
        }
        /// <summary>
        /// All rows are visible or only the Items Visible property is true
        /// </summary>
        public bool EnableVisibleAllItem
        {
            get
            {
                return bVisAllItem;
            }
            set
            {
                // Hiding or showing rows changes the number of scrollable lines, so the hidden
                // counts and scrollbars are recomputed before the next paint.
                if (bVisAllItem != value)
                {
                    bVisAllItem = value;
                    if (bPaint) InvalidateScrollbar(true);
                }
            }
        }
        /// <summary>
        /// Index of the single column to display, or -1 to display the visible columns normally.
        /// GetItemLocation, ReCalculateItems, CheckControl and the draw loops test it.
        /// </summary>
        private int ishowOnlyOneColumn = -1;
        /// <summary>
        /// Show only one column, if DataColumnItem = null the same thing shows all columns up to the original state
        /// </summary>
        /// <param name="dcItem"></param>
        public void ShowOnlyOneColumn(DataColumnItem dcItem)
        {
            // A column that is not in the collection gives -1 from IndexOf, which restores the
            // normal view in the same way as passing null.
            ishowOnlyOneColumn = -1;
            if (dcItem != null)
            {
                ishowOnlyOneColumn = columns.IndexOf(dcItem);
            }
            // InvalidateScrollbar recomputes the content width through GetItemLocation, which in
            // single-column mode counts only that column, then resizes the scrollbars and
            // repaints.
            InvalidateScrollbar(true);
        }

        /// <summary>
        /// An event for DoubleClick action, it is producing a type of delete action
        /// </summary>
        public event EventHandler EventDoubleClick
        {
            // Raised from OnDoubleClick for a row-header double click, for a header double click,
            // and for a cell double click when the grid is not read-only.
            add { eDoubleClick += value; }
            remove { eDoubleClick -= value; }
        }
        /// <summary>
        /// Is firing when CurrentRowIndex or CurrentColIndex changed
        /// </summary>
        public event EventHandler CurrentCellChanged
        {
            // Raised through CellChangeFire when this control changes selectLine or selectCol.
            add { eCell += value; }
            remove { eCell -= value; }
        }
        /// <summary>
        /// Firing if the scroll value has changed
        /// </summary>
        public event EventHandler EventVScrollChanged
        {
            // Raised by vScrollBar_ValueChanged with the scrollbar as sender; exceptions thrown by
            // handlers are swallowed there.
            add { eVscroll += value; }
            remove { eVscroll -= value; }
        }
        /// <summary>
        /// An test action before a value will be written into the cells, if the test return true then the value will write else not.
        /// </summary>
        public event CancelDataEventHandler ValidatingData
        {
            // Consulted by DataCorrect before a value is written into a cell; a handler sets
            // Cancel to reject the value and keep the cell unchanged.
            add { eValid += value; }
            remove { eValid -= value; }
        }
        /// <summary>
        /// A delegate for the event Column Width changed
        /// </summary>
        public delegate void EventColWidthChangedDelegate(object sender, int changedcol);
        /// <summary>
        /// An event fires if the column width are changed
        /// </summary>
        public event EventColWidthChangedDelegate EventColWidthChanged
        {
            // Raised after a column has been resized by mouse or touch drag, with the resized
            // column index.
            add { eColWChanged += value; }
            remove { eColWChanged -= value; }
        }
        /// <summary>
        /// A delegate for the event Column is clicked
        /// </summary>
        public delegate void EventClickOnColumnDelegate(object sender, int changedcol);
        /// <summary>
        /// An event fires if one column is clicked but not a cell and return their number of col
        /// </summary>
        public event EventClickOnColumnDelegate EventClickOnColumn
        {
            // Raised from GetColumsClick after a click in the header band, with the column index
            // found under the pointer.
            add { eClickCol += value; }
            remove { eClickCol -= value; }
        }
        /// <summary>
        /// The first visible row number in the current view (for scrolling)
        /// </summary>
        public int VisibleItemsMin { get { return vscrollValue + iHideItemStartNr; } }
        /// <summary>
        /// The last visible row number in the current view (for scrolling)
        /// </summary>
        public int VisibleItemsMax { get { return vscrollValue + lineNumber + iHideItemStartNr + iHideItemVisNr; } }

        /// <summary>
        /// Backing delegates for the public events. They stay null until a handler subscribes, and
        /// the raise sites check for null before invoking.
        /// </summary>
        private EventHandler eDoubleClick;
        private EventHandler eCell;
        private EventHandler eVscroll;
        private CancelDataEventHandler eValid;
        private EventColWidthChangedDelegate eColWChanged;
        private EventClickOnColumnDelegate eClickCol;

        /// <summary>
        /// IDs of the combobox entries in the same order as combobox.Items, so SelectedIndex picks
        /// the matching ID that is passed to validation.
        /// </summary>
        private List<int> listID = new List<int>();
        /// <summary>
        /// Text drawn in the header cell above the row-header column.
        /// </summary>
        private string strFix = "";
        /// <summary>
        /// Allows OnResize to build a new buffer. OnHandleDestroyed clears it and OnHandleCreated
        /// sets it again.
        /// </summary>
        private bool bCreate = true;
        /// <summary>
        /// Set by OnClick when the click landed on a row inside a column or in the row header.
        /// OnDoubleClick ignores double clicks on rows while it is false.
        /// </summary>
        private bool bLimitIn = true;
        /// <summary>
        /// Width of one check slot in a CheckLabel column, remeasured by MeasCheckWidth when the
        /// font changes.
        /// </summary>
        private int checkwidth = 32;
        private bool bRowsImageVis;
        /// <summary>
        /// Width reserved for the row image inside the row-header column.
        /// </summary>
        private int iRowsImageWidth = 32;
        private string strCaption = "";
        private string strCaptionInit = "";
        /// <summary>
        /// Background of odd rows; even rows use BackColor.
        /// </summary>
        private Color colorBackAlt = SystemColors.ControlLight;
        /// <summary>
        /// Colour that clears the buffer, visible behind the header, around the row-goto strip and
        /// below the last row.
        /// </summary>
        private Color colorBackMain = SystemColors.AppWorkspace;
        /// <summary>
        /// Current selection colour, switched between colorSelectActiv and colorSelectInactiv by
        /// the focus handlers and used for the selected row's frame lines.
        /// </summary>
        private Color colorSelect = SystemColors.InactiveCaption;
        private Color colorSelectActiv = SystemColors.Highlight;
        private Color colorSelectInactiv = SystemColors.InactiveCaption;
        private Color colorGrid = SystemColors.Control;
        private bool bVisCaption = true;
        /// <summary>
        /// Sample text whose measured width sets the row-header width in MeasRowWidth.
        /// </summary>
        private string strMaxText = "";
        private bool bRowVis = true;

        /// <summary>
        /// Shared format for cell text: no wrapping, no clipping, vertically centred. The draw code
        /// sets Alignment from the column before each DrawString.
        /// </summary>
        private StringFormat sf = new StringFormat();
        private SolidBrush brushText = new SolidBrush(SystemColors.WindowText);
        private SolidBrush brushTextCol = new SolidBrush(SystemColors.WindowText);
        private SolidBrush brushTextSelect = new SolidBrush(SystemColors.HighlightText);
        private SolidBrush brushBackSelect = new SolidBrush(SystemColors.InactiveCaption);
        private SolidBrush brushWhite = new SolidBrush(Color.White);
        private SolidBrush brushDraw = new SolidBrush(SystemColors.Window);
        private Pen penWhite = new Pen(Color.White);
        /// <summary>
        /// Brush for the highlighted header cells up to colCommon and the row headers below
        /// iCommon.
        /// </summary>
        private SolidBrush brushCommon = new SolidBrush(Color.Chocolate);
        private SolidBrush brushColumn = new SolidBrush(SystemColors.Control);
        private SolidBrush brushCapBack = new SolidBrush(SystemColors.ActiveCaption);
        private SolidBrush brushCapFore = new SolidBrush(SystemColors.ActiveCaptionText);
        private Pen penGrid = new Pen(SystemColors.Control);
        private Pen penControl = new Pen(SystemColors.WindowText);
        private Pen penCheck = new Pen(Color.Green);

        /// <summary>
        /// Row-header column width in pixels, which is also the x where column 0 starts; 0 when row
        /// headers are hidden.
        /// </summary>
        private int widthMain = 30;
        /// <summary>
        /// Height of caption plus column header, the y where the first row starts.
        /// </summary>
        private int heightMain = 20;
        /// <summary>
        /// Header cells with an index up to this value get the brushCommon background; -1
        /// highlights none.
        /// </summary>
        private int colCommon = -1;
        /// <summary>
        /// Row collection. Its EventValueChange is wired to Items_EventValueChange in the
        /// constructor so that a cell edit repaints its own cell.
        /// </summary>
        public DataListViewItemCollection Items = new DataListViewItemCollection();
        private DataColumnItemCollection columns = new DataColumnItemCollection();
        /// <summary>
        /// Last pointer position in client coordinates. Mouse and touch handlers write it; OnClick
        /// and GetColumsClick read it, since the click events carry no coordinates.
        /// </summary>
        private Point mousePoint = new Point(0, 0);
        private string strRowGotoText = "";
        /// <summary>
        /// Number parsed from the row-goto textbox, -1 before input or after a parse failure.
        /// </summary>
        private int rowgotoVal = -1;
        private bool bEnterToNext = true;
        private bool bVisAllItem = true;
        /// <summary>
        /// When true, the row-image area is refilled with the row's alternating colour before the
        /// image is drawn.
        /// </summary>
        private bool bColorOther = true;
        /// <summary>
        /// Image attributes holding the transparency colour key for row images; set by
        /// RowHeadersImageList and passed to each DrawImage call.
        /// </summary>
        private ImageAttributes imAttr = new ImageAttributes();
        /// <summary>
        /// Row images indexed by each row's ImageIndex; the documented convention is that entry 0
        /// is an empty image.
        /// </summary>
        private Image[] imTypeList;

        /// <summary>
        /// Initialisation of the control
        /// </summary>
        public DataListView()
            : base()
        {
            // The BackColor override calls InvalidateAll, which returns at once here because
            // graphicsBuffer is still null.
            BackColor = SystemColors.Window;
            // The control is kept at least 10 by 10, matching the placeholder buffer; OnResize
            // replaces the buffer with one of the real size.
            if (this.Height < 10) this.Height = 10;
            if (this.Width < 10) this.Width = 10;
            bitmapBuffer = new Bitmap(10, 10);
            graphicsBuffer = Graphics.FromImage(bitmapBuffer);
            // Font is still the inherited default at this point; the Font setter rebuilds
            // fontColumn when a different font is assigned.
            fontColumn = new Font(Font.Name, Font.Size, Config.FontStyleText);
            InitializeComponent();
            // Cell text stays on one line and may run past its rectangle; CutText shortens it
            // before it is drawn.
            sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            sf.LineAlignment = StringAlignment.Center;
            hmaxLength = 0;
            // The vertical bar is created here but added to Controls only when ScrollBarOptions
            // finds more rows than fit. Its ValueChanged handler drives vertical scrolling.
            vScrollBar = new VScrollBar();
            vScrollBar.Maximum = 0;
            vScrollBar.BringToFront();
            vScrollBar.ValueChanged += new EventHandler(vScrollBar_ValueChanged);
            // Row height example: if "Wy" measures 16 pixels, lineHeight and lineHeightCap become
            // 21; HeightMinValue 32 then raises lineHeight to 32, so with the caption visible
            // heightMain is 21 + 32 = 53.
            lineHeightReal = (int)graphicsBuffer.MeasureString("Wy", Font).Height;
            lineHeight = lineHeightReal + 5;
            lineHeightCap = lineHeight;
            if (HeightMinValue > 0 && lineHeight < HeightMinValue) lineHeight = HeightMinValue;
            heightMain = lineHeight;
            if (bVisCaption) heightMain = lineHeightCap + lineHeight;
            // lineNumber depends on heightMain, so it is computed after the height fields.
            SetLineNumber();
            MeasCheckWidth();
            // Ellipsis width used by CutText for its reserve and its too-narrow test.
            iGroundW = Convert.ToInt32(graphicsBuffer.MeasureString("...", Font).Width);
            // With this subscription a sub-item change repaints only its own cell instead of the
            // whole grid.
            Items.EventValueChange += new DataListViewItemCollection.EventValueChangeDelegate(Items_EventValueChange);
        }
        /// <summary>
        /// If rowimageheadervisible then here the width
        /// </summary>
        public bool RowHeadersImageVisible
        {
            get { return bRowsImageVis; }
            set
            {
                if (bRowsImageVis != value)
                {
                    bRowsImageVis = value;
                    // MeasRowWidth rebuilds widthMain: with images the image width is added, and
                    // without sample text the text part shrinks to 0.
                    MeasRowWidth();
                    if (bPaint) InvalidateAll();
                }
            }
        }
        /// <summary>
        /// Set the width in Pixel, Value 32 is the Default
        /// </summary>
        public int RowHeadersImageWidth
        {
            set
            {
                if (iRowsImageWidth != value)
                {
                    // Only the stored width changes here; widthMain keeps its value until
                    // MeasRowWidth runs again, for example when RowHeadersImageVisible or
                    // RowHeadersTextMax changes.
                    iRowsImageWidth = value;
                    if (bPaint && bRowsImageVis) InvalidateAll();
                }
            }
        }
        /// <summary>
        /// The images must as list (Image[]) define, and the first image must be Image.Transparent
        ///  Image[] imlist = new Image[2];
        ///  imlist[0] = Image.Transparent;
        ///  imlist[1] = new Bitmap(@"IconStop.gif");
        /// </summary>
        public System.Drawing.Image[] RowHeadersImageList
        {
            set
            {
                // The transparency key comes from the top-left pixel of entry 1. That colour is
                // then treated as transparent in the row images drawn with imAttr, so the images
                // are expected to share one background colour.
                imTypeList = value;
                if (imTypeList != null && imTypeList.Length > 1)
                {
                    Color tpColor = Color.Transparent;
                    if (imTypeList != null && imTypeList.Length > 1)
                    {
                        if (imTypeList[1] != null)
                        {
                            // Copying into a new Bitmap makes GetPixel available for any Image
                            // type; the copy is disposed right after the pixel is read.
                            Bitmap bitmap = new Bitmap(imTypeList[1]);
                            if (bitmap != null)
                            {
                                tpColor = bitmap.GetPixel(0, 0);
                                bitmap.Dispose();
                            }
                        }
                    }
                    // A transparent top-left pixel means the image carries its own transparency,
                    // so no colour key is set.
                    if (tpColor.Equals(Color.Transparent))
                    {
                        imAttr.ClearColorKey();
                    }
                    else
                    {
                        imAttr.SetColorKey(tpColor, tpColor);
                    }
                }
                else
                {
                    // With fewer than two images no key is set.
                    imAttr.ClearColorKey();
                }
            }
        }

        /// <summary>
        /// Builds or removes the bottom strip with label and number box. The panel and the hidden
        /// textboxFocus are created once and kept; the visible textbox and label are created when
        /// enabling and disposed when disabling.
        /// </summary>
        private void SetRowGoto()
        {
            if (bEnRowGoto)
            {
                if (panelRowGoto == null)
                {
                    panelRowGoto = new Panel();
                    panelRowGoto.GotFocus += new EventHandler(panelRowGoto_GotFocus);

                    if (textboxFocus == null)
                    {
                        textboxFocus = new NumericTextBox();
                        textboxFocus.Name = "textboxFocus";
                        textboxFocus.GotFocus += new EventHandler(textboxFocus_GotFocus);
                        textboxFocus.LostFocus += new EventHandler(textboxFocus_LostFocus);
                        textboxFocus.KeyDown += new KeyEventHandler(textboxFocus_KeyDown);
                        textboxFocus.KeyPress += new KeyPressEventHandler(textboxFocus_KeyPress);
                        // Zero bounds make the box invisible on screen while it stays inside the
                        // panel as a focus target for forwarded keys.
                        textboxFocus.Bounds = new Rectangle(0, 0, 0, 0);
                        if (!panelRowGoto.Controls.Contains(textboxFocus))
                        {
                            panelRowGoto.Controls.Add(textboxFocus);
                        }
                    }
                }
                if (textboxRowGoto == null)
                {
                    textboxRowGoto = new NumericTextBox();
                    textboxRowGoto.Name = "textboxRowGoto";
                    textboxRowGoto.GotFocus += new EventHandler(textboxRowGoto_GotFocus);
                    textboxRowGoto.TextChanged += new EventHandler(textboxRowGoto_TextChanged);
                    textboxRowGoto.Font = new Font("Arial", 10, FontStyle.Regular);
                    // The number box is docked right with a width of 200 pixels; the label is
                    // docked to fill the space to its left.
                    textboxRowGoto.Bounds = new Rectangle(this.Width - 200, 0, 200,
                        textboxRowGoto.Height);
                    textboxRowGoto.Dock = DockStyle.Right;
                    textboxRowGoto.TabIndex = 4;
                }
                if (!panelRowGoto.Controls.Contains(textboxRowGoto))
                {
                    panelRowGoto.Controls.Add(textboxRowGoto);
                }
                if (labelRowGoto == null)
                {
                    labelRowGoto = new Label();
                    labelRowGoto.Font = textboxRowGoto.Font;
                    labelRowGoto.Bounds = new Rectangle(0, 0, textboxRowGoto.Left, textboxRowGoto.Height);
                    labelRowGoto.Dock = DockStyle.Fill;
                    labelRowGoto.TabIndex = 3;
                }
                labelRowGoto.Text = strRowGotoText;
                // The strip is as tall as the textbox. SetRowgotoHeight may then set the visible
                // height to 0 when auto-visibility hides the strip.
                rowgotoHeight = textboxRowGoto.Height;
                rowgotoHeightVis = rowgotoHeight;
                SetRowgotoHeight();
                if (!panelRowGoto.Controls.Contains(labelRowGoto))
                {
                    panelRowGoto.Controls.Add(labelRowGoto);
                }
                if (!this.Controls.Contains(panelRowGoto))
                {
                    this.Controls.Add(panelRowGoto);
                }
                // Panel aligned to the bottom edge over the full width; OnResize repeats this
                // placement after each size change.
                panelRowGoto.Bounds = new Rectangle(0, Height - textboxRowGoto.Height, Width, textboxRowGoto.Height);
            }
            else
            {
                // The panel exists in this branch because the setter reaches it only after an
                // earlier enable created it.
                rowgotoHeight = 0;
                rowgotoHeightVis = 0;
                if (this.Controls.Contains(panelRowGoto))
                {
                    this.Controls.Remove(panelRowGoto);
                }
                if (panelRowGoto.Controls.Contains(textboxRowGoto))
                {
                    panelRowGoto.Controls.Remove(textboxRowGoto);
                }
                if (panelRowGoto.Controls.Contains(labelRowGoto))
                {
                    panelRowGoto.Controls.Remove(labelRowGoto);
                }
                // Handlers are detached before disposal, and the fields are set to null so the
                // null tests in OnHandleDestroyed skip them later.
                textboxRowGoto.GotFocus -= new EventHandler(textboxRowGoto_GotFocus);
                textboxRowGoto.TextChanged -= new EventHandler(textboxRowGoto_TextChanged);
                textboxRowGoto.Dispose();
                textboxRowGoto = null;
                labelRowGoto.Dispose();
                labelRowGoto = null;
            }
            // The row area gains or loses the strip's height, so lineNumber is recomputed.
            SetLineNumber();
        }

        /// <summary>
        /// Focus left the hidden focus box; unless the grid itself took it, the selection switches
        /// to the inactive colour and the selected row is redrawn.
        /// </summary>
        void textboxFocus_LostFocus(object sender, EventArgs e)
        {
            if (!this.Focused)
            {
                bConFocus = false;
                if (colorSelect != colorSelectInactiv)
                {
                    bActive = false;
                    colorSelect = colorSelectInactiv;
                    brushBackSelect.Color = colorSelectInactiv;
                    InvalidateItem(selectLine);
                }
            }
        }
        /// <summary>
        /// The box's text is cleared so typed characters do not pile up in the hidden box, and the
        /// key is handled as if it had been pressed on the grid.
        /// </summary>
        void textboxFocus_KeyDown(object sender, KeyEventArgs e)
        {
            textboxFocus.Text = "";
            this.OnKeyDown(e);
        }
        /// <summary>
        /// When the cell editor has focus, the character is passed on to it as a WM_CHAR message.
        /// </summary>
        void textboxFocus_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (textbox != null)
            {
                if (textbox.Focused)
                {
                    int val = e.KeyChar;
                    WinCEAPI.SendMessage(textbox.Handle, WinCEAPI.WM_CHAR, val, 0);
                }
            }
        }
        /// <summary>
        /// Mirror of OnGotFocus for the hidden focus box: switches the selection to the active
        /// colour and redraws the selected row.
        /// </summary>
        void textboxFocus_GotFocus(object sender, EventArgs e)
        {
            bConFocus = true;
            if (colorSelect != colorSelectActiv)
            {
                bActive = true;
                colorSelect = colorSelectActiv;
                brushBackSelect.Color = colorSelectActiv;
                InvalidateItem(selectLine);
            }
        }

        void panelRowGoto_GotFocus(object sender, EventArgs e)
        {
        }
        void textboxRowGoto_GotFocus(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Parses the typed number and notifies subscribers. Example: "12" gives 12, while text
        /// that Convert.ToInt32 cannot parse throws and gives -1.
        /// </summary>
        void textboxRowGoto_TextChanged(object sender, EventArgs e)
        {
            if (bEnRowGoto)
            {
                try
                {
                    if (textboxRowGoto.Text.Length > 0)
                    {
                        rowgotoVal = Convert.ToInt32(textboxRowGoto.Text);
                    }
                }
                catch
                {
                    rowgotoVal = -1;
                }
                if (eRowGotoChanging != null) eRowGotoChanging(this, new EventArgs());
            }
        }

        /// <summary>
        /// A event for using source from datacolumnitem value change for refreshing the paint area
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="row">Changed Row</param>
        /// <param name="col">Changed Col</param>
        private void Items_EventValueChange(object sender, int row, int col)
        {
            // A col of -1 signals a row-level change such as the image, repainted only when row
            // images are shown; a cell change repaints only for an existing visible column.
            if ((col < 0 && bRowsImageVis) || (columns.Count > col && col >= 0 && columns[col].Visible))
                this.DrawItem(row, col);
        }
        /// <summary>
        /// The selected row, set -1 is possible too
        /// </summary>
        public int CurrentRowIndex
        {
            // Values at or beyond Items.Count are ignored, and any negative value clears the
            // selection.
            get { return selectLine; }
            set
            {
                if (selectLine != value)
                {
                    if (value >= 0 && value < Items.Count)
                    {
                        int oldselect = selectLine;
                        selectLine = value;
                        // The event fires before the repaint, so handlers already see the new row.
                        CellChangeFire();
                        // ScrollAuto returns true when it moved the scrollbar; the bar's handler
                        // then repaints the whole buffer, so only otherwise are the old and new
                        // rows redrawn one by one.
                        if (!ScrollAuto(selectLine, false, false))
                        {
                            InvalidateItem(oldselect);
                            InvalidateItem(selectLine);
                        }
                        // Moves, recreates or removes the cell editor so it matches the new row.
                        CheckControl(selectLine, selectCol);
                    }
                    else if (value < 0)
                    {
                        int oldselect = selectLine;
                        selectLine = -1;
                        CellChangeFire();
                        InvalidateItem(oldselect);
                        CheckControl(selectLine, selectCol);
                    }
                }
            }
        }
        /// <summary>
        /// The selected column, readonly because if a combobox is visible and use the EnterToNext then this property change()
        /// </summary>
        public int CurrentColIndex
        {
            // Read-only because NextCell and the editors change the column themselves, for example
            // when Enter advances to the next cell.
            get { return selectCol; }
        }
        /// <summary>
        /// The column index number in which the background color should be draw by the Header
        /// </summary>
        public int RowHeadersCommon
        {
            get { return iCommon; }
            // Only stored; the row headers show the change at the next repaint.
            set { iCommon = value; }
        }
        /// <summary>
        /// The column index number in which the background color should be draw by the Header
        /// </summary>
        public int ColumnsHeaderCommon
        {
            set
            {
                // Redraws header and rows through InvalidateColumn, which also recomputes the
                // content width when it changed.
                if (colCommon != value)
                {
                    colCommon = value;
                    InvalidateColumn();
                }
            }
        }
        /// <summary>
        /// SelectFullRow true to enable the entire row to be selected, false to allow only one cell to be selected
        /// </summary>
        public bool SelectFullRow
        {
            get
            {
                return bFullrow;
            }
            set
            {
                if (bFullrow != value)
                {
                    bFullrow = value;
                    // Redrawing the selected row switches between whole-row and single-cell
                    // highlighting.
                    InvalidateItem(selectLine);
                }
            }
        }
        /// <summary>
        /// SearchNextNoLabel, for selectable string field it searchs no NoLabelCell (default is false)
        /// </summary>
        public bool SearchNextNoLabel
        {
            get { return bSearchNextNoLabel; }
            set { bSearchNextNoLabel = value; }
        }
        /// <summary>
        /// ShowVScrollbar for a true or no for a false
        /// </summary>
        public bool ShowVScrollbar
        {
            get
            {
                // The bar object exists from construction until the handle is destroyed; it counts
                // as shown only while it is a child in Controls and visible.
                if (vScrollBar == null) return false;
                return this.Controls.Contains(vScrollBar) && vScrollBar.Visible;
            }
        }
        /// <summary>
        /// ShowHScrollbar for a true or no for a false
        /// </summary>
        public bool ShowHScrollbar
        {
            get
            {
                // hScrollBar is null whenever no horizontal scrolling is needed, because
                // ScrollBarOptions discards the object then.
                if (hScrollBar == null) return false;
                return this.Controls.Contains(hScrollBar) && hScrollBar.Visible;
            }
        }
        /// <summary>
        /// Hight in Pixel from the one Row
        /// </summary>
        public int HeightOneItem { get { return lineHeight; } }
        /// <summary>
        /// Hight in Pixel from the paint Caption
        /// </summary>
        public int HeightCaption { get { return heightMain; } }
        /// <summary>
        /// HeightMinValue auto detection or fix value in pixel
        /// </summary>
        public static int HeightMinValue = 32;
        /// <summary>
        /// A set command for the string of the in edit Cell, only if a cell is under edit
        /// </summary>
        /// <param name="value">A text for the cell</param>
        public void SetString(string value)
        {
            // Works only while an editor textbox exists and a cell is selected. The text is
            // checked through the ValidatingData handlers; on rejection the textbox turns to the
            // error colour and the cell keeps its old value.
            if (textbox != null && selectLine > -1 && selectCol > -1)
            {
                textbox.Text = value;
                if (DataCorrect(textbox.Text, 0))
                {
                    textbox.BackColor = VELRETORColors.EditBackColor;
                    Items[selectLine].SubItems[selectCol].Text = value;
                }
                else textbox.BackColor = VELRETORColors.ErrorColor;
            }
        }

        /// <summary>
        /// set colors from outside of the control
        /// </summary>
        /// <param name="SelectFore">color of the selected row by the control has focus</param>
        /// <param name="SelectBack">color of the selcted row, control has the focus</param>
        /// <param name="InactivSelectBack">color of the selected row by the control has not the focus</param>
        /// <param name="Fore">color of the dafault text</param>
        /// <param name="Back">color of the background for rows</param>
        /// <param name="AlternateBack">alternate line background color</param>
        /// <param name="BackGround">color for the background of the caption, the header and behind the rows</param>
        /// <param name="CaptionFore">caption text color</param>
        /// <param name="CaptionBack">caption background color</param>
        /// <param name="GridColor">Grid line color</param>
        /// <param name="BorderColor">Border color</param>
        /// <param name="ColumnHeaderFore">text color for the header fore color</param>
        /// <param name="ColumnHeaderBack">text backcolor for the header background</param>
        /// <param name="AlternateColumnHeaderBack">color for the Common row or cells</param>
        public void SetColors(Color SelectFore, Color SelectBack, Color InactivSelectBack,
            Color Fore, Color Back, Color AlternateBack, Color BackGround, Color CaptionFore,
            Color CaptionBack, Color GridColor, Color BorderColor, Color ColumnHeaderFore, Color ColumnHeaderBack,
            Color AlternateColumnHeaderBack)
        {
            // Setting base.BackColor bypasses the override's repaint; InvalidateAll at the end
            // repaints once with the new colours.
            base.ForeColor = Fore;
            base.BackColor = Back;
            brushText.Color = Fore;
            brushTextSelect.Color = SelectFore;
            colorBackAlt = AlternateBack;
            colorBackMain = BackGround;
            brushCapFore.Color = CaptionFore;
            brushCapBack.Color = CaptionBack;
            brushColumn.Color = ColumnHeaderBack;
            brushTextCol.Color = ColumnHeaderFore;
            brushCommon.Color = AlternateColumnHeaderBack;
            colorSelectInactiv = InactivSelectBack;
            colorSelectActiv = SelectBack;
            // The selection starts in the inactive colour; the next OnGotFocus switches it to
            // SelectBack because colorSelect then differs from colorSelectActiv.
            colorSelect = InactivSelectBack;
            colorGrid = GridColor;
            penGrid.Color = GridColor;
            penControl.Color = BorderColor;
            if (panelRowGoto != null)
                panelRowGoto.BackColor = colorBackMain;
            if (labelRowGoto != null)
            {
                labelRowGoto.BackColor = colorBackMain;
                labelRowGoto.ForeColor = Fore;
            }
            if (textboxRowGoto != null)
            {
                textboxRowGoto.BackColor = VELRETORColors.EditBackColor;
                textboxRowGoto.ForeColor = VELRETORColors.EditTextColor;
            }
            InvalidateAll();
        }
        /// <summary>
        /// BackColor default control
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            // Each assignment repaints the buffer; before the buffer exists InvalidateAll returns
            // at once.
            set { base.BackColor = value; InvalidateAll(); }
        }
        /// <summary>
        /// BackColorAlternating, or only BackColor for the background line color
        /// </summary>        
        public Color BackColorAlternating
        {
            get
            {
                return colorBackAlt;
            }
            set
            {
                // Odd rows take this colour at the next repaint, which happens at once.
                colorBackAlt = value;
                InvalidateAll();
            }
        }
        /// <summary>
        /// The control BackgroundColor not for the control draw area only behind the rows with empty area
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return colorBackMain;
            }
            set
            {
                // Repaints so the area behind the header and below the rows shows the new colour.
                colorBackMain = value;
                InvalidateAll();
            }
        }
        /// <summary>
        /// If true then all not labelcells are not writeable and the color is IsReadOnlyBackcolor
        /// </summary>
        public bool ReadOnly
        {
            get { return bReadOnly; }
            set
            {
                if (bReadOnly != value)
                {
                    bReadOnly = value;
                    // Applies to an open editor at once; CheckControl applies the flag to editors
                    // opened later.
                    if (this.Controls.Contains(textbox))
                        textbox.ReadOnly = bReadOnly;
                    if (this.Controls.Contains(combobox))
                        combobox.Enabled = !bReadOnly;
                }
            }
        }

        /// <summary>
        /// Caption default control
        /// </summary>
        public bool CaptionVisible
        {
            get
            {
                return bVisCaption;
            }
            set
            {
                if (bVisCaption != value)
                {
                    // heightMain grows by the caption height when the caption appears, so the line
                    // count, the scrollbar layout and the full picture depend on it and are
                    // rebuilt.
                    bVisCaption = value;
                    if (bVisCaption)
                        heightMain = lineHeightCap + lineHeight;
                    else
                        heightMain = lineHeight;
                    SetLineNumber();
                    ScrollBarOptions(true);
                    InvalidateAll();
                }
            }
        }
        /// <summary>
        /// CaptionText if CaptionVisble is true
        /// </summary>
        public string CaptionText
        {
            get { return strCaption; }
            set
            {
                if (strCaption != value)
                {
                    strCaption = value;
                    // DrawCaption paints straight into the buffer and returns false when the
                    // caption is hidden, in which case no invalidation happens.
                    if (DrawCaption()) this.Invalidate();
                }
            }
        }
        /// <summary>
        /// CaptionTextUnit if CaptionVisble is true, a second text right aligned
        /// </summary>
        public string CaptionTextUnit
        {
            get { return strCaptionInit; }
            set
            {
                if (strCaptionInit != value)
                {
                    strCaptionInit = value;
                    if (DrawCaption()) this.Invalidate();
                }
            }
        }
        /// <summary>
        /// CaptionBackColor if CaptionVisble is true
        /// </summary>
        public Color CaptionBackColor
        {
            get { return brushCapBack.Color; }
            set
            {
                brushCapBack.Color = value;
                if (DrawCaption()) this.Invalidate();
            }
        }
        /// <summary>
        /// CaptionForeColor if CaptionVisble is true
        /// </summary>
        public Color CaptionForeColor
        {
            get { return brushCapFore.Color; }
            set
            {
                brushCapFore.Color = value;
                if (DrawCaption()) this.Invalidate();
            }
        }
        /// <summary>
        /// Columns definition, but not visible only with the AddButton visible
        /// </summary>
        public DataColumnItemCollection Columns
        {
            // Columns added directly to this collection skip the width bookkeeping and scrollbar
            // update that AddButton performs; InvalidateScrollbar does both afterwards.
            get { return columns; }
        }
        /// <summary>
        /// RowHeadersHeight default control
        /// </summary>
        public bool RowHeadersVisible
        {
            get
            {
                return bRowVis;
            }
            set
            {
                if (bRowVis != value)
                {
                    bRowVis = value;
                    // Showing re-measures the width; hiding sets widthMain to 0 so the columns
                    // start at x 0.
                    if (bRowVis)
                    {
                        MeasRowWidth();
                    }
                    else
                    {
                        widthMain = 0;
                    }
                    InvalidateAll();
                }
            }
        }
        /// <summary>
        /// If you need for onw row a first column as texts informations
        /// </summary>
        public string RowHeadersText
        {
            get { return strFix; }
            set
            {
                if (strFix != value)
                {
                    strFix = value;
                    // Only the header band is redrawn into the buffer, and only when row headers
                    // are shown and the control has been painted.
                    if (bRowVis && bPaint)
                    {
                        graphicsBuffer.FillRectangle(brushColumn, 0, 0, ClientSize.Width, heightMain);
                        DrawColumn(graphicsBuffer);
                        this.Invalidate();
                    }
                }
            }
        }
        /// <summary>
        /// The max length of the rowheader, all larger text string will shorten with ...
        /// </summary>
        public string RowHeadersTextMax
        {
            get { return strMaxText; }
            set
            {
                if (strMaxText != value)
                {
                    strMaxText = value;
                    // The new sample text changes widthMain; MeasRowWidth repaints when the width
                    // differs and the control was painted.
                    MeasRowWidth();
                }
            }
        }
        /// <summary>
        /// Read Only Property, will only set by a change in the Row Header
        /// </summary>
        public int RowHeadersFixWidth
        {
            get { return widthMain; }
        }
        /// <summary>
        /// For set a DataSource a BindingSource is expected, for get ID´s of a selectable text for the first column at the DataSourceIDIndex-Column
        /// </summary>
        public int DataSourceIDIndexToFixText
        {
            get { return idIndex; }
            set
            {
                idIndex = value;
            }
        }

        /// <summary>
        /// DataSource from Type BindingSource of the control that can display values
        /// </summary>
        public object DataSource
        {
            get
            {
                return bsource;
            }
            set
            {
                // Accepts null or an object whose type is exactly BindingSource; other values,
                // including subclasses of BindingSource, are ignored without error.
                if (value == null || value.GetType() == typeof(BindingSource))
                {
                    if (value == null)
                    {
                        bsource = null;
                    }
                    else
                    {
                        bsource = (BindingSource)value;
                    }
                    // Open editors are removed because the cell contents underneath are about to
                    // change.
                    if (this.Controls.Contains(textbox))
                    {
                        this.Controls.Remove(textbox);
                    }
                    if (this.Controls.Contains(combobox))
                    {
                        this.Controls.Remove(combobox);
                    }
                    if (bsource != null)
                    {
                        // Rows are reused in place: missing items are appended, and each field's
                        // ToString replaces the matching sub-item text or is appended as a new
                        // sub-item. The cast assumes the list elements are DataRowView objects.
                        for (int i = 0; i < bsource.Count; i++)
                        {
                            if (Items.Count < i + 1)
                            {
                                Items.Add(new DataListViewItem());
                            }
                            for (int j = 0; j < ((DataRowView)bsource[i]).Row.ItemArray.Length; j++)
                            {
                                if (Items[i].SubItems.Count > j)
                                {
                                    Items[i].SubItems[j].Text = ((DataRowView)bsource[i]).Row[j].ToString();
                                }
                                else
                                {
                                    Items[i].SubItems.Add(((DataRowView)bsource[i]).Row[j].ToString());
                                }
                            }
                            // With idIndex 2, for example, the third field's text becomes the
                            // row-header text of that row.
                            if (idIndex > -1)
                            {
                                if (Items[i].SubItems.Count > idIndex)
                                {
                                    Items[i].Text = Items[i].SubItems[idIndex].Text;
                                }
                            }
                        }
                        // Surplus items are removed from the end; example: 5 items and 3 source
                        // rows remove indices 4 and 3.
                        if (bsource.Count == 0)
                        {
                            if (Items.Count > 0)
                            {
                                Items.Clear();
                            }
                        }
                        else if (bsource.Count < Items.Count)
                        {
                            for (int i = Items.Count - 1; (i + 1) > bsource.Count; i--)
                            {
                                Items.RemoveAt(i);
                            }
                        }
                    }
                    else if (Items.Count > 0)
                    {
                        Items.Clear();
                    }
                    // The row count may have changed, so the scrollbars are recomputed before the
                    // repaint.
                    ScrollBarOptions(true);
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// The same from the Control but with an update for draw
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // Compared with fontColumn, which carries the previous font's name and size; a
                // different font triggers the full geometry rebuild below.
                if (fontColumn.Name != value.Name || fontColumn.Size != value.Size || fontColumn.Style != value.Style)
                {
                    base.Font = value;
                    // Same measuring steps as the constructor, followed by the values derived from
                    // the line height.
                    lineHeightReal = (int)graphicsBuffer.MeasureString("Wy", Font).Height;
                    lineHeight = lineHeightReal + 5;
                    iGroundW = Convert.ToInt32(graphicsBuffer.MeasureString("...", Font).Width);
                    lineHeightCap = lineHeight;
                    if (HeightMinValue > 0 && lineHeight < HeightMinValue) lineHeight = HeightMinValue;
                    // The old header font is disposed before its replacement is created.
                    if (fontColumn != null)
                        fontColumn.Dispose();
                    fontColumn = new Font(Font.Name, Font.Size, Config.FontStyleText);
                    heightMain = lineHeight;
                    if (bVisCaption) heightMain = lineHeightCap + lineHeight;
                    SetLineNumber();
                    MeasRowWidth();
                    MeasCheckWidth();
                    // Order matters: line height and heightMain first, then lineNumber, row-header
                    // and check-slot widths, the content width, and finally the scrollbars that
                    // use them.
                    ReCalculateItems(0);
                    ScrollBarOptions(true);
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// Example: sample text measuring 50 pixels gives 54; with row images 32 wide the result is
        /// 86, and without sample text it is 0 + 32 = 32, because the 30-pixel minimum is applied
        /// before the image part is added.
        /// </summary>
        private void MeasRowWidth()
        {
            if (bRowVis)
            {
                int width = 30;
                if (graphicsBuffer != null)
                {
                    if (strMaxText.Length > 0)
                    {
                        width = Convert.ToInt32(graphicsBuffer.MeasureString(strMaxText, Font).Width) + 4;
                    }
                }
                if (width < 30) width = 30;
                if (bRowsImageVis)
                {
                    if (strMaxText.Length == 0)
                    {
                        width = 0;
                    }
                    width += iRowsImageWidth;
                }
                if (width != widthMain)
                {
                    widthMain = width;
                    // Repaints only when the width changed and the control has been painted.
                    if (bPaint) InvalidateAll();
                }
            }
        }
        /// <summary>
        /// Slot width is the wider of two three-letter samples in the header font plus 4 pixels,
        /// and at least 18, so short check labels fit into a slot.
        /// </summary>
        private void MeasCheckWidth()
        {
            SizeF meass = graphicsBuffer.MeasureString("TMW", fontColumn);
            SizeF meass1 = graphicsBuffer.MeasureString("MRW", fontColumn);
            if (meass1.Width > meass.Width) meass = meass1;
            checkwidth = Convert.ToInt32(meass.Width) + 4;
            if (checkwidth < 18) checkwidth = 18;
        }
        /// <summary>
        /// Returns true when no handler is attached. The current selectLine and selectCol are
        /// passed along, so callers set the selection before validating.
        /// </summary>
        private bool DataCorrect(string value, int id)
        {
            CancelEventArgs e = new CancelEventArgs();
            if (eValid != null) eValid(this, value, id, selectLine, selectCol, e);
            return !e.Cancel;
        }
        /// <summary>
        /// Add a Button in the Columns definition for paint and Click event, and can Clickable and hidable.
        /// </summary>
        /// <param name="data">
        /// New DataListViewItem
        /// </param>
        /// <returns>The row number index</returns>
        public int AddButton(DataColumnItem data)
        {
            // Returns the new column's index. A visible column without text is named "Columns"
            // plus its one-based number, so the third column becomes "Columns3".
            columns.Add(data);
            int index = columns.Count - 1;
            if (data.Text.Length == 0)
            {
                if (data.Visible) data.Text = "Columns" + (index + 1);
            }
            // A width below minCellwidth is raised to it; the Width setter already enforces the
            // same limit.
            if (data.Width < minCellwidth) data.Width = minCellwidth;
            // Recomputes hmaxLength from the column list, then resizes the scrollbars for the new
            // content width.
            ReCalculateItems(index);
            ScrollBarOptions(true);
            return index;
        }
        /// <summary>
        /// Add a Column Text in the Columns definition for paint.
        /// </summary>
        /// <param name="text">
        /// Text for the Header Line
        /// </param>
        /// <returns>The column number index</returns>
        public int AddButton(string text)
        {
            // Same as the other overload without the default-name rule; the new column is visible
            // and uses the default cell type.
            DataColumnItem item = new DataColumnItem();
            item.Text = text;
            if (item.Width < minCellwidth) item.Width = minCellwidth;
            columns.Add(item);
            int index = columns.Count - 1;
            ReCalculateItems(index);
            ScrollBarOptions(true);
            return index;
        }

        /// <summary>
        /// Brings the editor in line with the selection: a NumericTextBox for TextBox cells, a
        /// ComboBox for ComboBox cells, and removal otherwise. Editors are created once, placed
        /// over the cell in screen coordinates and left hidden until OnDoubleClick or a key in
        /// OnKeyDown shows them.
        /// </summary>
        private void CheckControl(int row, int col)
        {
            // No cell selected: both editors leave Controls. Focus moves to the grid first when
            // the editor has it and is taken back if removal lost it, so keyboard input stays with
            // the grid. Errors here are swallowed.
            if (row < 0 || col < 0)
            {
                try
                {
                    if (textbox != null && this.Controls.Contains(textbox))
                    {
                        if (textbox.Focused)
                            this.Focus();
                        textbox.Visible = false;
                        bool focus = this.Focused;
                        this.Controls.Remove(textbox);
                        if (focus && !this.Focused)
                            this.Focus();
                    }
                    if (combobox != null && this.Controls.Contains(combobox))
                    {
                        if (combobox.Focused)
                            this.Focus();
                        combobox.Visible = false;
                        bool focus = this.Focused;
                        this.Controls.Remove(combobox);
                        if (focus && !this.Focused)
                            this.Focus();
                        listID.Clear();
                    }
                }
                catch { }
                return;
            }
            bool bCombo = false;
            bool bText = false;
            // Editors are offered only in the normal column view and not after a header click.
            if (ishowOnlyOneColumn < 0 && bClickIsColumn == false)
            {
                if (columns != null && columns.Count > col && CellType.ComboBox == columns[col].CellType)
                {
                    bCombo = true;
                }
                if (columns != null && columns.Count > col && CellType.TextBox == columns[col].CellType)
                {
                    bText = true;
                }
            }
            // A row past the end gets no editor.
            if (row >= Items.Count)
            {
                bCombo = false;
                bText = false;
            }
            // The x position from the cell
            int xpos = 0;
            if (columns.Count > col)
                xpos = GetItemLocation(col);
            // count of hide lines
            int hidelines = 0;
            // Hidden rows before the target are subtracted to turn its item index into a screen
            // line.
            if(row >= 0)
                hidelines = GetHideLinesCount(row);

            if (bText)
            {
                if (textbox == null)
                {
                    textbox = new NumericTextBox();
                    textbox.SuspendLayout();
                    textbox.Name = "textbox";
                    textbox.Font = Font;
                    textbox.KeyDown += new KeyEventHandler(textbox_KeyDown);
                    textbox.KeyUp += new KeyEventHandler(textbox_KeyUp);
                    textbox.TextChanged += new EventHandler(textbox_TextChanged);
                    textbox.GotFocus += new EventHandler(textbox_GotFocus);
                    textbox.LostFocus += new EventHandler(textbox_LostFocus);
                    textbox.AutoSize = false;
                    textbox.ResumeLayout();
                }
                textbox.Font = Font;
                // Focus returns to the grid before the box is hidden, once the control has been
                // painted.
                if (textbox.Focused)
                {
                    if (bPaint) this.Focus();
                }
                textbox.Visible = false;
                textbox.BackColor = SystemColors.Window;
                // A TextBox column's ComboList holds up to five "true"/"false" flags: AllEnabled,
                // VisibleDecimal, VisibleNegative, VisibleIncrement, VisibleHashMark. Missing
                // entries keep the defaults false, true, true, false, false; ["false","true"]
                // allows decimals and leaves negatives enabled.
                if (columns[col].ComboList != null)
                {
                    //more specific, calculate value for inputfield
                    bool[] values = new bool[5];
                    values[1] = true;
                    values[2] = true;
                    int j = 0;
                    for (j = 0; j < columns[col].ComboList.Count; j++)
                    {
                        if (j >= values.Length) break;
                        values[j] = false;
                        if (columns[col].ComboList[j].Text.ToLower() == "true")
                            values[j] = true;
                    }
                    textbox.AllEnabled = values[0];
                    textbox.VisibleDecimal = values[1];
                    textbox.VisibleNegative = values[2];
                    textbox.VisibleIncrement = values[3];
                    textbox.VisibleHashMark = values[4];
                }
                // Loading the cell text fires TextChanged; bChText is reset after the load so only
                // user typing counts as a change.
                bChEnable = false;
                textbox.ReadOnly = bReadOnly;
                if (Items[row].SubItems.Count > col)
                {
                    textbox.Text = Items[row].SubItems[col].Text;
                }
                else
                {
                    textbox.Text = "";
                }
                bChEnable = true;
                bChText = false;
                // Screen y example: row 12, vscrollValue 10, no hidden rows, lineHeight 32 and
                // heightMain 53 give 2 × 32 + 53 = 117.
                textbox.Bounds = new Rectangle(xpos - hscrollValue, (row - vscrollValue - hidelines) * lineHeight + heightMain, columns[col].Width, lineHeight);

                // With a minimum row height the edit rectangle is adjusted so the text sits near
                // the vertical centre of the taller box.
                if (HeightMinValue > 0)
                {
                    WinCEAPI.RECT rect;
                    rect = new WinCEAPI.RECT();
                    WinCEAPI.SendMessage(textbox.Handle, WinCEAPI.EM_GETRECT, IntPtr.Zero, ref rect);
                    if (btextzoom)
                    {
                        textbox.Multiline = false;
                        int diff = textbox.Height - textbox.PreferredHeight;
                        rect.Top = 1 + diff / 2;
                        rect.Bottom = rect.Bottom + diff / 2;
                        // Zoom mode: the font size becomes half the box height times
                        // Config.ScaleDPI.
                        if (diff > 0) textbox.Font = new Font(textbox.Font.Name, (textbox.Height / 2)*Config.ScaleDPI);
                    }
                    else
                    {
                        // Example: box height 32 and edit rectangle height 20 give diff 12 and
                        // margin 3, so the rectangle spans 3 to 26. Multiline is switched on
                        // because edit controls apply EM_SETRECT to multiline boxes.
                        int diff = textbox.Height - (rect.Bottom - rect.Top);
                        int margin = Convert.ToInt32(diff / 4.0);
                        // Skipped when the rectangle already starts at the margin, so repeated
                        // calls for the same box do not resend the message.
                        if (rect.Top != margin)
                        {
                            textbox.Multiline = true;
                            rect.Top = margin;
                            rect.Left = 1;
                            rect.Bottom = textbox.Height - diff / 2;
                            rect.Right = columns[col].Width - 1;
                            WinCEAPI.SendMessageRefRect(textbox.Handle, WinCEAPI.EM_SETRECT, 0, ref rect);
                        }
                    }
                }

                if (!this.Controls.Contains(textbox))
                {
                    this.Controls.Add(textbox);
                }
            }
            else
            {
                if (this.Controls.Contains(textbox))
                {
                    if (textbox.Focused)
                        this.Focus();
                    textbox.Visible = false;
                    bool focus = this.Focused;
                    this.Controls.Remove(textbox);
                    if (focus && !this.Focused)
                        this.Focus();
                }
            }
            if (bCombo)
            {
                if (combobox == null)
                {
                    combobox = new ComboBox();
                    combobox.SuspendLayout();
                    combobox.Font = Font;
                    combobox.DropDownStyle = ComboBoxStyle.DropDownList;
                    combobox.KeyDown += new KeyEventHandler(combobox_KeyDown);
                    combobox.KeyUp += new KeyEventHandler(combobox_KeyUp);
                    combobox.GotFocus += new EventHandler(combobox_GotFocus);
                    combobox.LostFocus += new EventHandler(combobox_LostFocus);
                    combobox.SelectedIndexChanged += new EventHandler(combobox_SelectedIndexChanged);
                    // Owner drawing is used when HeightMinValue raised the row height, so list
                    // items can match the row height and show their images.
                    if (lineHeight != (lineHeightReal + 5))
                    {
                        combobox.MeasureItem += new MeasureItemEventHandler(Combobox_MeasureItem);
                        combobox.DrawMode = DrawMode.OwnerDrawFixed;
                        combobox.DrawItem += new DrawItemEventHandler(Combobox_DrawItem);
                    }
                    // Example: preferred height 24 and item height 16 give 8, reduced to 6; with
                    // lineHeight 32 the item height below becomes 26.
                    heightOffsCombo = combobox.PreferredHeight - combobox.ItemHeight;
                    if (heightOffsCombo > 4) heightOffsCombo -= 2;
                    combobox.IntegralHeight = false;
                    // IntegralHeight off lets the drop-down keep its height for eight items.
                    combobox.MaxDropDownItems = 8;
                    combobox.ResumeLayout();
                }
                combobox.BeginUpdate();
                combobox.Font = Font;
                combobox.Height = lineHeight;
                combobox.ItemHeight = lineHeight - heightOffsCombo;
                combobox.Visible = false;
                bChEnable = false;
                combobox.Enabled = !bReadOnly;
                combobox.Items.Clear();
                listID.Clear();
                // Items and listID are refilled in the same order, so index i in the combobox
                // matches listID[i] and selComboList[i].
                selComboList = columns[col].ComboList;
                if (columns[col].ComboList != null)
                {
                    foreach (DataComboListItem item in columns[col].ComboList)
                    {
                        combobox.Items.Add(item.Text);
                        listID.Add(item.ID);
                    }
                }
                // Measured before the text is set, from the freshly filled items.
                int maxwidth = CalcComboMaxWidth(combobox);
                if (Items[row].SubItems.Count > col)
                {
                    // Set while bChEnable is false, so a selection change caused by this
                    // assignment is not written back into the cell.
                    combobox.Text = Items[row].SubItems[col].Text;
                }
                else
                {
                    combobox.Text = "";
                }
                bChEnable = true;
                combobox.Bounds = new Rectangle(xpos - hscrollValue, (row - vscrollValue - hidelines) * lineHeight + heightMain, columns[col].Width, lineHeight);
                // The drop-down list is at least as wide as the column.
                if (maxwidth < columns[col].Width) maxwidth = columns[col].Width;
                combobox.DropDownWidth = maxwidth;
                combobox.EndUpdate();
                if (!this.Controls.Contains(combobox))
                {
                    this.Controls.Add(combobox);
                }
            }
            else
            {
                if (this.Controls.Contains(combobox))
                {
                    if (combobox.Focused)
                        this.Focus();
                    combobox.Visible = false;
                    bool focus = this.Focused;
                    this.Controls.Remove(combobox);
                    if (focus && !this.Focused)
                        this.Focus();
                    listID.Clear();
                }
            }
        }

        /// <summary>
        /// Draws one combobox entry: background, an optional square image of item height at the
        /// left, then the text lowered to the vertical centre and shifted past the image, and
        /// finally the focus frame.
        /// </summary>
        private void Combobox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            object item = ((ComboBox)sender).Items[e.Index];
            int imgh = ((ComboBox)sender).ItemHeight;
            // Draw the default background
            e.DrawBackground();
            using (Brush br = new SolidBrush(e.ForeColor))
            {
                Rectangle lbd = e.Bounds;
                // Example: bounds y 26, height 26 and FontHeight 16 give y = (26 − 16) / 2 + 26 −
                // 2 = 29; the height shrinks by 3 so the bottom edge stays in place.
                int y = (lbd.Height - FontHeight) / 2 + lbd.Y - 2;
                lbd = new Rectangle(lbd.X, y, lbd.Width, lbd.Height - (y - lbd.Y));

                using (StringFormat sf = new StringFormat())
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Near;
                    sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

                    e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear; // much better at small size
                    if (selComboList != null)
                        if (selComboList.Count > e.Index)
                            if (selComboList[e.Index].Image != null)
                            {
                                e.Graphics.DrawImage(selComboList[e.Index].Image, e.Bounds.X, e.Bounds.Y, imgh, imgh);
                                lbd.X += imgh;
                            }
                    e.Graphics.DrawString(item.ToString(), ((ComboBox)sender).Font, br, lbd, sf);
                }
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Sets the item width to the measured text width; the height is HeightMinValue, or the
        /// measured text height when HeightMinValue is below 1.
        /// </summary>
        private void Combobox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Default item height and width comes from HeightMinValue or measure of the font
            if (e.Index < 0) return;
            object item = ((ComboBox)sender).Items[e.Index];
            e.ItemWidth = 260;
            e.ItemHeight = HeightMinValue;
            Size siz = e.Graphics.MeasureString(item.ToString(), ((Control)sender).Font).ToSize();
            e.ItemWidth = siz.Width;
            if (HeightMinValue < 1)
                e.ItemHeight = siz.Height;
        }

        /// <summary>
        /// Drop-down width: the widest entry text in the combobox font, plus the item height when
        /// the second list entry has an image (room for the image square), plus the width of a
        /// vertical scrollbar.
        /// </summary>
        private int CalcComboMaxWidth(ComboBox cb)
        {
            int maxwidth = 0;
            int compwidth = 0;
            foreach (string text in cb.Items)
            {
                compwidth = TextRenderer.MeasureText(text, cb.Font).Width;
                if (compwidth > maxwidth)
                {
                    maxwidth = compwidth;
                }
            }
            if (selComboList != null)
                if (selComboList.Count > 1)
                    if (selComboList[1].Image != null)
                        maxwidth += cb.ItemHeight;
            return maxwidth + SystemInformation.VerticalScrollBarWidth;
        }

        /// <summary>
        /// After horizontal scrolling or a column resize, moves the open editor to the selected
        /// column's new x and width; its y is kept. Errors are swallowed.
        /// </summary>
        private void CheckControlLocation()
        {
            try
            {
                if (this.Controls.Contains(textbox) || this.Controls.Contains(combobox))
                {
                    int xpos = GetItemLocation(selectCol);
                    if (this.Controls.Contains(textbox))
                    {
                        textbox.Location = new Point(xpos - hscrollValue, textbox.Top);
                    }
                    else
                    {
                        combobox.Location = new Point(xpos - hscrollValue, combobox.Top);
                    }
                    if (columns.Count > selectCol && selectCol >= 0)
                    {
                        if (this.Controls.Contains(textbox))
                        {
                            textbox.Width = columns[selectCol].Width;
                        }
                        else
                        {
                            combobox.Width = columns[selectCol].Width;
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Changed the data of the combobox in the cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void combobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes the chosen entry into the cell after validation with the entry's ID. Nothing
            // is written while read-only or while CheckControl loads the value.
            if (!bReadOnly && bChEnable)
            {
                if (selectCol > -1)
                {
                    int id = 0;
                    if (listID.Count > combobox.SelectedIndex)
                    {
                        id = listID[combobox.SelectedIndex];
                    }
                    if (DataCorrect((string)combobox.SelectedItem, id))
                    {
                        // Short rows are padded with empty sub-items; example: 2 sub-items and
                        // selectCol 4 add indices 2, 3 and 4.
                        if (Items[selectLine].SubItems.Count <= selectCol)
                        {
                            for (int i = Items[selectLine].SubItems.Count; i <= selectCol; i++)
                            {
                                Items[selectLine].SubItems.Add("");
                            }
                        }
                        Items[selectLine].SubItems[selectCol].Text = combobox.Text;
                    }
                }
            }
        }
        void combobox_GotFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Removes the combobox when focus went outside the grid; while bConFocus is true the
        /// editor stays in place.
        /// </summary>
        void combobox_LostFocus(object sender, EventArgs e)
        {
            if (!bConFocus)
                if (this.Controls.Contains(combobox))
                    this.Controls.Remove(combobox);
        }

        void combobox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter is forwarded so the grid advances to the next cell or row.
            if (e.KeyCode == Keys.Return && e.Alt == false)
            {
                this.OnKeyDown(e);
            }
            // Escape hides the combobox without writing anything back.
            if (e.KeyCode == Keys.Escape)
            {
                bConFocus = true;// to prevent the combobox disapear, when focus is lost (because textbox gets focus)
                this.Focus();
                combobox.Visible = false;
            }
        }

        void combobox_KeyUp(object sender, KeyEventArgs e)
        {
        }

        void textbox_GotFocus(object sender, EventArgs e)
        {
        }

        void textbox_TextChanged(object sender, EventArgs e)
        {
            bChText = true;
        }
        void textbox_KeyDown(object sender, KeyEventArgs e)
        {
            // F11 is forwarded to the grid in every case.
            bool data = false;
            if (e.KeyCode == Keys.F11)
            {
                data = true;
            }
            // Enter commits an edited text after validation: accepted text is written into the
            // padded sub-item and the key forwarded; rejected text colours the box red and the key
            // is held back so the editor stays. Unedited text just forwards the key.
            if (e.KeyCode == Keys.Return && e.Alt == false)
            {
                if (bChEnable && bChText)
                {
                    if (DataCorrect(textbox.Text, 0))
                    {
                        textbox.BackColor = VELRETORColors.EditBackColor;
                        if (selectCol > -1)
                        {
                            for (int i = Items[selectLine].SubItems.Count; i <= selectCol; i++)
                            {
                                Items[selectLine].SubItems.Add("");
                            }
                            Items[selectLine].SubItems[selectCol].Text = textbox.Text;
                        }
                        data = true;
                    }
                    else
                    {
                        textbox.BackColor = VELRETORColors.ErrorColor;
                        data = false;
                    }
                }
                else
                {
                    data = true;
                }
            }
            // Escape leaves the cell value untouched; the typed text stays in the hidden box until
            // CheckControl reloads it.
            if (e.KeyCode == Keys.Escape)
            {
                bConFocus = true;// to prevent the textbox disapear, when focus is lost
                this.Focus();
                textbox.Visible = false;
            }
            if (data)
                this.OnKeyDown(e);
        }

        /// <summary>
        /// Key releases are passed on to the grid's own handler.
        /// </summary>
        void textbox_KeyUp(object sender, KeyEventArgs e)
        {
            this.OnKeyUp(e);
        }

        /// <summary>
        /// Removes the textbox when focus went outside the grid, like combobox_LostFocus.
        /// </summary>
        void textbox_LostFocus(object sender, EventArgs e)
        {
            if (!bConFocus)
                if (this.Controls.Contains(textbox))
                    this.Controls.Remove(textbox);
        }

        /// <summary>
        /// Recomputes hmaxLength. Example: widthMain 30 and visible columns 60 and 80, the second a
        /// CheckLabel with 3 entries and checkwidth 30: 30 + 60 + 80 + 90 = 260. Slots are capped
        /// at 8 per column, and single-column mode counts only that column.
        /// </summary>
        private void ReCalculateItems(int startindex)
        {
            if (startindex < 0) startindex = 0;
            hmaxLength = widthMain;
            bool bv = false;
            for (int i = 0; i < columns.Count; i++)
            {
                bv = columns[i].Visible;
                if (ishowOnlyOneColumn >= 0 & bv)
                {
                    bv = ishowOnlyOneColumn == i;
                }
                if (bv)
                {
                    hmaxLength += columns[i].Width;
                    if (columns[i].CellType == CellType.CheckLabel && columns[i].ComboList != null)
                    {
                        if ((columns[i].ComboList.Count) > 8)
                        {
                            hmaxLength += (checkwidth)*8;
                        }
                        else
                        {
                            hmaxLength += (checkwidth)*(columns[i].ComboList.Count);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the content x of a column's left edge (before subtracting hscrollValue) by
        /// adding widthMain and the widths, including check slots, of the visible columns before
        /// it; widthMain 30 and columns 60 and 80 give 170 for index 2. In single-column mode it
        /// returns widthMain plus that column's width.
        /// </summary>
        private int GetItemLocation(int index)
        {
            if (index < 0) index = 0;
            int xpos = 0;
            xpos = widthMain;
            if (ishowOnlyOneColumn < 0)
            {
                for (int i = 0; i < index; i++)
                {
                    if (i >= columns.Count)
                    {
                        break;
                    }
                    if (columns[i].Visible)
                    {
                        xpos += columns[i].Width;
                        if (columns[i].CellType == CellType.CheckLabel && columns[i].ComboList != null)
                        {
                            if ((columns[i].ComboList.Count) > 8)
                            {
                                xpos += (checkwidth) * 8;
                            }
                            else
                            {
                                xpos += (checkwidth) * (columns[i].ComboList.Count);
                            }
                        }
                    }
                }
            }
            else
            {
                if (columns.Count > ishowOnlyOneColumn)
                {
                    xpos += columns[ishowOnlyOneColumn].Width;
                }
            }
            return xpos;
        }

        /// <summary>
        /// Example: height 300, heightMain 53, no horizontal bar or row-goto strip and lineHeight
        /// 32 give (300 − 53) / 32 = 7 whole rows.
        /// </summary>
        private void SetLineNumber()
        {
            SetRowgotoHeight();

            if (lineHeight != 0)
            {
                lineNumber = (this.Height - heightMain - scrollHeight - rowgotoHeightVis) / lineHeight;
            }
        }

        /// <summary>
        /// Auto-visibility example: lineHeight 32 and 20 rows give 640, compared with 2 × 300 − 53
        /// − 0 = 547 for a 300-pixel control, so the strip appears. The panel is toggled directly;
        /// the caller recomputes the line count.
        /// </summary>
        private void SetRowgotoHeight()
        {
            if (EnableRowGotoAutoVisible && EnableRowGoto)
            {
                int items = 0;
                if (Items != null)
                    items = Items.Count;
                if (lineHeight * items > 2 * Height - heightMain - scrollHeight)
                {
                    rowgotoHeightVis = rowgotoHeight;
                    if(panelRowGoto!=null)
                        panelRowGoto.Visible = true;
                }
                else
                {
                    rowgotoHeightVis = 0;
                    if (panelRowGoto != null)
                        panelRowGoto.Visible = false;

                }
            }
        }
        private void CellChangeFire()
        {
            if (eCell != null)
            {
                eCell(this, new EventArgs());
            }
        }

        /// <summary>
        /// Shortens a text to fit maxlength pixels and appends "..." when it cuts. It measures with
        /// Font (bfont) or the header font and searches the longest prefix whose width stays below
        /// maxlength − 2 − iGroundW.
        /// </summary>
        private string CutText(string original, int maxlength, bool bfont)
        {
            if (original.Length == 0) return "";

            if (bfont)
                measfont = (Font)Font.Clone();
            else
            measfont = fontColumn;

            float size;
            SizeF meass = graphicsBuffer.MeasureString(original, measfont);
            size = meass.Width;

            // A text that fits with 2 pixels to spare is returned unchanged.
            if (size <= maxlength - 2) return original;
            // Narrower than the ellipsis: empty below half its width, ".." otherwise.
            if (maxlength < iGroundW)
            {
                if (maxlength < iGroundW / 2) return "";
                else return "..";
            }

            // The search starts at half the text when that half plus the ellipsis fits, otherwise
            // at one character, and then grows one character at a time.
            meass = graphicsBuffer.MeasureString(original.Substring(0, original.Length / 2), measfont);
            size = meass.Width;

            int i = 1;

            if (size + iGroundW < maxlength - 2)
            {
                i = original.Length / 2;
                // Example: maxlength 60 and iGroundW 12: prefixes grow until wider than 46 pixels,
                // then the last character is dropped, giving the longest prefix under the limit.
                while (size < maxlength - 2 - iGroundW)
                {
                    i++;
                    if (i < original.Length)
                    {
                        meass = graphicsBuffer.MeasureString(original.Substring(0, i), measfont);
                        size = meass.Width;
                    }
                    else
                    {
                        meass = graphicsBuffer.MeasureString(original, measfont);
                        size = meass.Width;
                    }
                }
                if (size > maxlength - 2 - iGroundW) i--;
            }
            else
            {
                meass = graphicsBuffer.MeasureString(original.Substring(0, 1), measfont);
                size = meass.Width;

                while (size < maxlength - 2 - iGroundW)
                {
                    i++;
                    meass = graphicsBuffer.MeasureString(original.Substring(0, i), measfont);
                    size = meass.Width;
                }
                if (size > maxlength - 2 - iGroundW) i--;
            }
            // No character fits: only the ellipsis is returned.
            if (i < 1) return "...";
            return original.Substring(0, i) + "...";

        }

        /// <summary>
        /// Returns how many hidden items precede item actline. A negative actline counts through
        /// the whole list and refreshes iHideItemStartNr (hidden before the scroll position) and
        /// iHideItemVisNr (hidden inside the window). With bVisAllItem true it returns 0.
        /// </summary>
        private int GetHideLinesCount(int actline)
        {
            int hidelines = 0;
            if (actline < 0)
            {
                iHideItemVisNr = 0;
                iHideItemStartNr = 0;
            }
            if (!bVisAllItem)
            {
                int count = 0;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (i == actline) break;
                    if (!Items[i].Visible)
                    {
                        hidelines++;
                        // Example: visibility V H V H V with vscrollValue 1 and lineNumber 3 gives
                        // iHideItemStartNr 0 and iHideItemVisNr 2, since both hidden items follow
                        // the first visible one.
                        if (actline < 0)
                        {
                            if (count < vscrollValue)
                                iHideItemStartNr++;
                            else
                                if (count < (lineNumber + vscrollValue))
                                    iHideItemVisNr++;
                        }
                    }
                    else
                    {
                        count++;
                    }
                }
            }
            return hidelines;
        }
        /// <summary>
        /// GetHideLinesActual
        /// </summary>
        /// <param name="actshowline"></param>
        /// <returns>the number of the shown line</returns>
        private int GetHideLinesAct(int actshowline)
        {
            int hidelines = 0;
            if (!bVisAllItem)
            {
                int count = -1;
                hidelines = 0;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (!Items[i].Visible)
                    {
                        hidelines++;
                    }
                    else
                    {
                        count++;
                    }
                    if (count >= (actshowline + vscrollValue)) break;
                }
            }
            return hidelines;
        }
        /// <summary>
        /// GetSelectLineActual
        /// </summary>
        /// <param name="actline">old line number</param>
        /// <param name="step">the count want forward or backward</param>
        /// <param name="bfore">true go forward</param>
        /// <returns></returns>
        private int GetSelectLineAct(int actline, int step, bool bfore)
        {
            int newline = actline;
            if (!bVisAllItem)
            {
                if (Items.Count < 1) return newline;
                if (actline < 0) actline = 0;
                int count = -1;
                int hledcount = 0;
                int hideLinesAct = 0;
                bool bfound;
                if (Items[actline].Visible == false || step >= 1)
                {
                    bfound = false;
                    if (bfore)
                    {
                        for (int i = actline; i < Items.Count; i++)
                        {
                            if (Items[i].Visible == true)
                            {
                                count++;
                                hledcount += hideLinesAct;
                                hideLinesAct = 0;
                                if (count >= step)
                                {
                                    bfound = true;
                                    newline = i;
                                    break;
                                }
                            }
                            else
                            {
                                hideLinesAct++;
                            }
                        }
                        // Fewer visible items than requested: moves past the visible items found
                        // and the hidden ones between them; actline 3 in V H H V V with step 5
                        // ends at 4, the last visible item.
                        if (!bfound)
                            if (!bfound && count > 0)
                            {
                                newline+= count + hledcount;
                            }
                    }
                    else
                    {
                        for (int i = actline; i > -1; i--)
                        {
                            if (Items[i].Visible == true)
                            {
                                count++;
                                hledcount += hideLinesAct;
                                hideLinesAct = 0;
                                if (count >= step)
                                {
                                    bfound = true;
                                    newline = i;
                                    break;
                                }
                            }
                            else
                            {
                                hideLinesAct++;
                            }
                        }
                        if (!bfound)
                            if (!bfound && count > 0)
                            {
                                newline-= count + hledcount;
                            }
                    }
                }
            }
            return newline;
        }
        /// <summary>
        /// Decides which scrollbars are needed and sizes them, and clamps selectLine to the last
        /// selectable row.
        /// </summary>
        private void ScrollBarOptions(bool all)
        {
            if (vScrollBar == null) return;
            int maxline = 0;
            if (Items != null)
                maxline = Items.Count;
            // Counts the hidden items and, through the negative argument, refreshes the
            // hidden-item counters used elsewhere.
            int hidelines = GetHideLinesCount(-2);
            maxline -= hidelines;
            int lastline = maxline - 1;
            if (!bVisAllItem && maxline > 0)
                lastline = GetSelectLineAct(Items.Count - 1, 0, false);
            // A selection beyond the remaining rows moves to the last selectable row, and the
            // change event fires.
            if (selectLine > lastline)
            {
                selectLine = maxline - 1;
                if (!bVisAllItem)
                {
                    selectLine = lastline;
                }
                CellChangeFire();
            }
            // Content fits both ways: both bars are removed and the offsets reset to 0. The
            // vertical test uses the control height rather than the client height.
            if (hmaxLength < ClientSize.Width && (maxline * lineHeight) < (Height - heightMain - rowgotoHeightVis))
            {
                bsetline = true;
                if (this.Controls.Contains(vScrollBar))
                {
                    this.Controls.Remove(vScrollBar);
                    vScrollBar.Minimum = 0;
                    vscrollValue = 0;
                    vScrollBar.Maximum = 0;
                    scrollWidth = 0;
                }
                if (hScrollBar != null)
                {
                    hScrollBar.ValueChanged -= new EventHandler(hScrollBar_ValueChanged);
                    if (this.Controls.Contains(hScrollBar))
                        this.Controls.Remove(hScrollBar);
                    hScrollBar.Minimum = 0;
                    hscrollValue = 0;
                    hScrollBar.Value = 0;
                    hScrollBar.Maximum = 0;
                    hScrollBar = null;
                    scrollHeight = 0;
                }
                bsetline = false;
                return;
            }
            // Each bar takes space from the other, so the tests run twice: a vertical bar can make
            // the columns overflow, and a horizontal bar can make the rows overflow.
            scrollHeight = 0;
            if (hmaxLength > ClientSize.Width) scrollHeight = scrollsize;
            scrollWidth = 0;
            if ((maxline * lineHeight) > (Height - heightMain - rowgotoHeightVis)) scrollWidth = scrollsize;
            if (hmaxLength > (ClientSize.Width - scrollWidth)) scrollHeight = scrollsize;
            if ((maxline * lineHeight) > (Height - scrollHeight - heightMain - rowgotoHeightVis)) scrollWidth = scrollsize;

            // vscrollbar
            if ((maxline * lineHeight) > (Height - scrollHeight - heightMain - rowgotoHeightVis))
            {
                // scrollHeight is known now, so lineNumber is recomputed before the bar range uses
                // it.
                SetLineNumber();
                bsetline = true;
                if (!this.Controls.Contains(vScrollBar))
                {
                    this.Controls.Add(vScrollBar);
                    vScrollBar.BringToFront();
                }
                vScrollBar.Minimum = 0;
                int scrollneed = 0;
                // Range: Maximum = rows − lineNumber + 9; with the default LargeChange of 10 the
                // highest reachable Value is Maximum − 9. Example: 30 rows with 7 fitting give
                // Maximum 32 and top position 23, which shows rows 23 to 29.
                if (maxline - lineNumber + 9 > 0)
                {
                    scrollneed = maxline - lineNumber + 9;
                }
                // The current position is pulled back to the new top limit before Maximum shrinks.
                if (vScrollBar.Value + 9 > scrollneed)
                    vScrollBar.Value = scrollneed - 9;
                vScrollBar.Maximum = scrollneed;
                bsetline = false;
                int vscrollDist = 0;
                if (bVisCaption) vscrollDist = lineHeightCap;
                // The bar starts below the caption, or below the whole header when ScrollBarVTop
                // is false, and ends above the horizontal bar and the row-goto strip.
                if (!ScrollBarVTop)
                    vscrollDist = heightMain;
                vScrollBar.Bounds = new Rectangle(Width - scrollsize, vscrollDist, scrollsize, Height - scrollHeight - vscrollDist - rowgotoHeightVis);
            }
            else if (vScrollBar != null)
            {
                bsetline = true;
                if (this.Controls.Contains(vScrollBar))
                {
                    this.Controls.Remove(vScrollBar);
                }
                vscrollValue = 0;
                vScrollBar.Minimum = 0;
                vScrollBar.Maximum = 0;
                bsetline = false;
            }

            // hscrollbar
            if (hmaxLength > (ClientSize.Width - scrollWidth))
            {
                bsetline = true;
                if (hScrollBar == null)
                {
                    // A new bar object is created when needed; the else branch discards it when no
                    // longer needed.
                    hScrollBar = new HScrollBar();
                    hScrollBar.Capture = false;
                }
                if (!this.Controls.Contains(hScrollBar))
                {
                    this.Controls.Add(hScrollBar);
                }
                hScrollBar.Minimum = 0;
                int scrollneed = 0;
                // Units of 10 pixels: overflow / 10 + 10. Example: hmaxLength 500, client width
                // 300 and a 16-pixel vertical bar give overflow 216 and Maximum 31; the top Value
                // 31 − 9 = 22 means an offset of 220 pixels.
                if (hmaxLength - (ClientSize.Width - scrollWidth) + 10 > 0)
                {
                    scrollneed = (hmaxLength - (ClientSize.Width - scrollWidth)) / 10 + 10;
                }
                else
                {
                    scrollneed = 0;
                }
                if (hScrollBar.Value + 9 > scrollneed)
                    hScrollBar.Value = scrollneed - 9;
                hScrollBar.Maximum = scrollneed;
                bsetline = false;
                hScrollBar.ValueChanged += new EventHandler(hScrollBar_ValueChanged);
                // The horizontal bar starts at widthMain and spans to the vertical bar, leaving
                // the bottom of the row-header column free.
                hScrollBar.Bounds = new Rectangle(widthMain, Height - scrollsize - rowgotoHeightVis, ClientSize.Width - scrollWidth - widthMain, scrollsize);
            }
            else
            {
                if (hScrollBar != null)
                {
                    bsetline = true;
                    if (this.Controls.Contains(hScrollBar))
                    {
                        this.Controls.Remove(hScrollBar);
                    }
                    hScrollBar.Minimum = 0;
                    hScrollBar.Value = 0;
                    hScrollBar.Maximum = 0;
                    bsetline = false;
                    hScrollBar.ValueChanged -= new EventHandler(hScrollBar_ValueChanged);
                    hScrollBar = null;
                }
            }
        }
        /// <summary>
        /// Scrolls the ListView2 with the mouse wheel.
        /// </summary>
        /// <param name="Clicks">Not used.</param>
        /// <param name="Delta">The distance the wheel is rotated.</param>
        public void ScrollWheel(int Clicks, int Delta)
        {
            if (vScrollBar != null)
            {
                Delta = Delta / (-40);
                int scrolling = lineNumber;
                if (scrolling < 1) scrolling = 1;
                if (Math.Abs(Delta) > scrolling)
                {
                    Delta = Delta / Math.Abs(Delta) * scrolling;
                }
                if (vScrollBar.Value + Delta >= vScrollBar.Minimum && vScrollBar.Value + Delta < vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                {
                    //Scroll down
                    vScrollBar.Value = vScrollBar.Value + Delta;
                }
                else
                {
                    if (vScrollBar.Value + Delta < 0)
                    {
                        //Scroll up
                        vScrollBar.Value = vScrollBar.Minimum;
                    }
                    else
                    {
                        vScrollBar.Value = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Drag scrolling by dif rows, clamped to the reachable range; a bar without range (Maximum
        /// 0) stays at 0.
        /// </summary>
        private void ScrollMove(int dif)
        {
            int newscrollpos = vScrollBar.Value + dif;
            if (newscrollpos > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
            {
                newscrollpos = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
            }
            if (vScrollBar.Maximum == 0)
            {
                if (newscrollpos > vScrollBar.Maximum)
                {
                    newscrollpos = vScrollBar.Maximum;
                }
            }
            if (newscrollpos < vScrollBar.Minimum) newscrollpos = vScrollBar.Minimum;
            if (newscrollpos != vScrollBar.Value)
            {
                int difaktuell = vScrollBar.Value;
                vScrollBar.Value = newscrollpos;
                // If the bar could not move the whole distance, oldIndex is shifted by the missing
                // part; dif 3 with only 1 row possible gives oldIndex − 2, so the pointer's row
                // stays the reference for the next step.
                oldIndex -= dif - (newscrollpos - difaktuell);
                if (oldIndex < 0) oldIndex = 0;
                if (oldIndex > Items.Count - 1) oldIndex = Items.Count - 1;
            }
        }

        /// <summary>
        /// Horizontal drag scrolling: moves under 10 pixels are ignored, and dragging right moves
        /// the bar left by difh / 10 units. oldX is then shifted by the applied amount so the next
        /// move measures from the new point.
        /// </summary>
        private void ScrollMoveX(int difh)
        {
            if (hScrollBar != null)
            {
                if (Math.Abs(difh) < 10) return;
                int newscrollposh = hScrollBar.Value - difh / 10;
                if (newscrollposh > hScrollBar.Maximum - hScrollBar.LargeChange + 1)
                {
                    newscrollposh = hScrollBar.Maximum - hScrollBar.LargeChange + 1;
                }
                if (hScrollBar.Maximum == 0)
                {
                    if (newscrollposh > hScrollBar.Maximum)
                    {
                        newscrollposh = hScrollBar.Maximum;
                    }
                }
                if (newscrollposh < hScrollBar.Minimum) newscrollposh = hScrollBar.Minimum;
                if (newscrollposh != hScrollBar.Value)
                {
                    int difaktuell = hScrollBar.Value;
                    hScrollBar.Value = newscrollposh;
                    oldX += difh + (newscrollposh - difaktuell) * 10;
                    if (oldX < 0) oldX = 0;
                    if (oldX > (hScrollBar.Maximum * 10 + this.Width)) oldX = hScrollBar.Maximum * 10 + this.Width - 1;
                }
            }
        }
        /// <summary>
        /// Auto scrolling to a specufic index
        /// </summary>
        /// <param name="index"></param>
        /// <param name="bFirstLineShow">If the number of visible rows too small it will show at least the requested row on top</param>
        /// <returns></returns>
        public bool ScrollAuto(int index, bool bFirstLineShow)
        {
            // Scrolls so the row sits near the middle of the view; bFirstLineShow puts it at the
            // top instead. An index past the end is treated as the last row.
            return ScrollAuto(index, true, bFirstLineShow);
        }
        /// <summary>
        /// Computes a bar value that makes item index visible and returns true when the bar moved;
        /// the bar's ValueChanged handler then repaints the whole control.
        /// </summary>
        private bool ScrollAuto(int index, bool bmiddle, bool bupper)
        {
            bool bvs = false;
            int dif = lineNumber;
            // Treating the page as one line tall puts the target row on the top line.
            if (bupper && lineNumber > 1)
            {
                dif = 1;
            }
            try
            {
                if ((index >= Items.Count) && bmiddle)
                {
                    index = Items.Count - 1;
                }
                if ((index > -1) && (index < Items.Count))
                {
                    int newvalue = vScrollBar.Value;
                    int hideLines = iHideItemStartNr;
                    hideLines = GetHideLinesCount(index);
                    // Edge mode example: value 0, lineNumber 7 and index 10 without hidden rows: 0
                    // + 7 < 11 gives 4, showing rows 4 to 10 with the target at the bottom; a row
                    // above the view becomes the top row.
                    if (!bmiddle)
                    {
                        if (newvalue + dif < (index - hideLines + 1))
                        {
                            newvalue = (index - hideLines + 1) - dif;
                        }
                        if (newvalue > (index - hideLines))
                            newvalue = (index - hideLines);
                    }
                    else
                    {
                        // Middle mode example: lineNumber 7, no hidden rows, value 0 and index 10:
                        // half page 3, first value 8, then 8 + 3 > 10 gives 7, so row 10 appears
                        // on the fourth line.
                        dif -= iHideItemVisNr;
                        int faktor = 2;
                        if (vScrollBar.Value + (dif / faktor) < (index - hideLines + 1))
                        {
                            newvalue = (index - hideLines + 1) - (dif / faktor);
                        }
                        if ((newvalue + (dif / faktor)) > (index - hideLines))
                            newvalue = (index - hideLines) - (dif / faktor);
                    }
                    // Clamped to the reachable range; see ScrollBarOptions for the relation
                    // between Maximum and the top position.
                    if (vScrollBar.Maximum > 0)
                    {
                        if (newvalue > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                        {
                            newvalue = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                        }
                    }
                    else if (newvalue > vScrollBar.Maximum)
                    {
                        newvalue = vScrollBar.Maximum;
                    }
                    if (newvalue < vScrollBar.Minimum)
                    {
                        newvalue = vScrollBar.Minimum;
                    }
                    if (newvalue != vScrollBar.Value)
                    {
                        // bsetline keeps the handler from pulling focus for this code-driven
                        // change.
                        bsetline = true;
                        vScrollBar.Value = newvalue;
                        bsetline = false;
                        bvs = true;
                    }
                }
            }
            catch
            {
            }
            return bvs;
        }
        /// <summary>
        /// Scrolls horizontally so the selected column, shifted by selectColTemp check slots,
        /// becomes visible; returns true when the bar moved. Positions are computed in pixels and
        /// converted to 10-pixel bar units, rounding toward the side that reveals the column.
        /// </summary>
        private bool HScrollAuto()
        {
            if (selectCol > -1 && selectCol < columns.Count)
            {
                int xposc = GetItemLocation(selectCol);
                int width = columns[selectCol].Width;
                if (hScrollBar != null)
                {
                    xposc += selectColTemp * checkwidth;
                    int hnewvalue = hscrollValue;
                    bool bNextCol = false;
                    if ((xposc - widthMain) < hnewvalue)
                    {
                        hnewvalue = xposc - widthMain - 2;
                    }
                    if ((hnewvalue + ClientSize.Width - scrollWidth) < (xposc + width))
                    {
                        hnewvalue = xposc + width - ClientSize.Width + scrollWidth + 2;
                        bNextCol = true;
                    }
                    if (hnewvalue < hScrollBar.Minimum * 10) hnewvalue = hScrollBar.Minimum * 10;
                    if (hnewvalue > hScrollBar.Maximum * 10) hnewvalue = hScrollBar.Maximum * 10;
                    // Example: 137 pixels is not a multiple of 10; scrolling right it becomes unit
                    // 14 (140 pixels), scrolling left unit 12.
                    int newpos = hnewvalue / 10;
                    if ((newpos * 10) != hnewvalue)
                    {
                        if (bNextCol)
                            newpos++;
                        else
                            newpos--;
                        if (newpos < hScrollBar.Minimum) newpos = hScrollBar.Minimum;
                    }
                    if (hScrollBar.Value != newpos)
                    {
                        hScrollBar.Value = newpos;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Follows the bar: open editors move by the row difference so they stay over their cell,
        /// vscrollValue takes the new value, subscribers are told and the buffer is repainted.
        /// Example: a change from 5 to 8 moves the editors up by 3 × lineHeight.
        /// </summary>
        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (graphicsBuffer != null)
            {
                // A user change on the bar moves focus to the grid unless this code set the value
                // or the grid is already active.
                if (!bsetline && !bActive) this.Focus();
                int praefix = vScrollBar.Value - vscrollValue;
                if (this.Controls.Contains(combobox))
                {
                    combobox.Location = new Point(combobox.Left, combobox.Top - (praefix * lineHeight));
                }
                if (this.Controls.Contains(textbox))
                {
                    textbox.Location = new Point(textbox.Left, textbox.Top - (praefix * lineHeight));
                }
                vscrollValue = vScrollBar.Value;
                try
                {
                    if (eVscroll != null) eVscroll(vScrollBar, new EventArgs());
                }
                catch { }
                InvalidateAll();
            }
        }
        /// <summary>
        /// Acts only when the pixel offset really changes; open editors are realigned through
        /// CheckControlLocation.
        /// </summary>
        private void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (graphicsBuffer != null && hscrollValue != (hScrollBar.Value * 10))
            {
                hscrollValue = hScrollBar.Value * 10;
                if (!bsetline && !bActive) this.Focus();
                if (this.Controls.Contains(combobox) || this.Controls.Contains(textbox))
                {
                    CheckControlLocation();
                }
                InvalidateAll();
            }
        }
        /// <summary>
        /// Process the data in the cells, in that the rowcount has changed for example
        /// </summary>
        /// <param name="refresh">Only if false the redraw must manuell calling, normaly is true</param>
        public void InvalidateScrollbar(bool refresh)
        {
            // Recomputes the content width, then the scrollbars, then optionally repaints; meant
            // for use after rows or column layout were changed from outside.
            MeasFullLengthChange();
            ScrollBarOptions(true);
            if (refresh) InvalidateAll();
        }
        /// <summary>
        /// Changing in width of the columns and that colums oder people data will the  Paint calles
        /// </summary>
        public void InvalidateColumn()
        {
            // Full repaint after a column change: content width and bars are recomputed only when
            // the width differs, and CheckControl repositions the editor before the buffer is
            // redrawn.
            if (graphicsBuffer != null)
            {
                bdrawAll = true;
                if (MeasFullLengthChange())
                {
                    ScrollBarOptions(true);
                }
                CheckControl(selectLine, selectCol);
                graphicsBuffer.Clear(colorBackMain);
                DrawColumn(graphicsBuffer);
                DrawItems(graphicsBuffer);
                bdrawAll = false;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Update the new Data an calles the Paint
        /// </summary>
        public void InvalidateData()
        {
            // Copies the BindingSource rows into Items like the DataSource setter, but skips rows
            // that are not DataRowView, does not copy the row-header text and leaves scrollbars
            // and picture as they are; InvalidateScrollbar(true) updates them.
            if (bsource == null) return;
            if (bsource.Count > 0)
            {
                for (int i = 0; i < bsource.Count; i++)
                {
                    if (Items.Count < i + 1)
                    {
                        Items.Add(new DataListViewItem());
                    }

                    if (bsource[i].GetType() == typeof(DataRowView))
                        for (int j = 0; j < ((DataRowView)bsource[i]).Row.ItemArray.Length; j++)
                        {
                            if (Items[i].SubItems.Count > j)
                            {
                                Items[i].SubItems[j].Text = ((DataRowView)bsource[i]).Row[j].ToString();
                            }
                            else
                            {
                                Items[i].SubItems.Add(((DataRowView)bsource[i]).Row[j].ToString());
                            }
                        }
                }
                if (bsource.Count < Items.Count)
                {
                    for (int i = Items.Count - 1; (i + 1) > bsource.Count; i--)
                    {
                        Items.RemoveAt(i);
                    }
                }
            }
            else if (Items.Count > 0)
            {
                Items.Clear();
            }
        }
        /// <summary>
        /// Paints the column header and all visible rows again
        /// </summary>
        public void InvalidateAll()
        {
            if (graphicsBuffer != null)
            {
                try
                {
                    // The trial measurement stops the repaint when measuring with the current font
                    // and buffer throws.
                    graphicsBuffer.MeasureString("W", Font);
                }
                catch
                {
                    return;
                }
                // bdrawAll suppresses the per-row invalidations; the single Invalidate after
                // drawing covers the control.
                bdrawAll = true;
                graphicsBuffer.Clear(colorBackMain);
                DrawColumn(graphicsBuffer);
                DrawItems(graphicsBuffer);
                bdrawAll = false;
                this.Invalidate();
            }
        }
        private void InvalidateItem(int iItem)
        {
            int iLine = iItem - vscrollValue;
            if (!bVisAllItem)
            {
                if (Items.Count < iItem) return;
                int count = -1;
                int hidelinescount = -1;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].Visible)
                    {
                        count++;
                    }
                    else
                        hidelinescount++;
                    if (i == iItem)
                    {
                        iLine = count - vscrollValue;
                        break;
                    }
                }
            }
            DrawItem(graphicsBuffer, iLine, iItem);
        }

        /// <summary>
        /// Check the width of all columns if it has changed, then it will return true
        /// </summary>
        /// <returns>true if there is a change</returns>
        private bool MeasFullLengthChange()
        {
            // The left edge of the position after the last column equals the full content width;
            // the method returns true when it differs from hmaxLength.
            int xpos = GetItemLocation(columns.Count);
            if (xpos != hmaxLength)
            {
                hmaxLength = xpos;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Paints the caption strip of height lineHeightCap with CaptionText at the left.
        /// CaptionTextUnit is right-aligned against the client edge on its own background so it
        /// covers a long caption underneath. Returns false when the caption is hidden.
        /// </summary>
        private bool DrawCaption()
        {
            bool returnvalue = false;
            if (bVisCaption)
            {
                graphicsBuffer.FillRectangle(brushCapBack, 0, 0, Width, lineHeightCap);
                graphicsBuffer.DrawString(strCaption, Font, brushCapFore, 2, 2);
                if (strCaptionInit.Length > 0)
                {
                    int measTextLength = 0;
                    StringFormat format = new StringFormat(); 
                    format.Alignment = StringAlignment.Far;
                    measTextLength = Convert.ToInt32(graphicsBuffer.MeasureString(strCaptionInit, Font).Width);
                    graphicsBuffer.FillRectangle(brushCapBack, ClientSize.Width - measTextLength, 0,
                                                             measTextLength, lineHeightCap);
                    // With Far alignment the point x marks the right end of the text.
                    graphicsBuffer.DrawString(strCaptionInit, Font, brushCapFore, ClientSize.Width, 2, format);
                    format.Dispose();
                }
                returnvalue = true;
            }
            return returnvalue;
        }
        /// <summary>
        /// Paints the header band: caption, one raised cell per visible column with
        /// CutText-shortened text, extra cells for CheckLabel slots, and the row-header corner.
        /// </summary>
        private void DrawColumn(Graphics gr)
        {
            gr.FillRectangle(brushColumn, 0, 0, Width, heightMain);
            // offsetline is in content coordinates; hscrollValue is subtracted when drawing.
            int offsetline = 0;
            if (bRowVis)
            {
                offsetline += widthMain;
            }
            int topline = 0;
            int drawcheck = 0;
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.FormatFlags = StringFormatFlags.NoWrap;
            // With a caption, the header row starts one caption height down (topline 1).
            if (bVisCaption)
            {
                DrawCaption();
                topline = 1;
            }
            bool bv = false;
            for (int i = 0; i < columns.Count; i++)
            {
                drawcheck = 0;
                if ((columns[i].CellType == CellType.CheckLabel) && columns[i].ComboList != null)
                {
                    int tcolumns = 0;
                    if (columns[i].ComboList != null) tcolumns = columns[i].ComboList.Count;
                    if (tcolumns > 8) tcolumns = 8;
                    drawcheck = (tcolumns) * (checkwidth);
                }
                bv = columns[i].Visible;
                if (ishowOnlyOneColumn >= 0)
                {
                    bv = ((ishowOnlyOneColumn == i) && columns[i].Visible);
                }
                // Columns whose right edge lies left of the row-header boundary are scrolled out
                // and only advance offsetline. The loop stops at the first column that starts
                // beyond the visible width.
                if (((offsetline - widthMain - hscrollValue + (columns[i].Width) + drawcheck) > -1))
                {
                    if ((offsetline - hscrollValue) < (ClientSize.Width - scrollWidth))
                    {
                        if (!bv)
                        {
                            continue;
                        }
                        else
                        {
                            if (i <= colCommon)
                            {
                                if (bVisCaption)
                                    gr.FillRectangle(brushCommon, offsetline - hscrollValue, lineHeightCap,
                                        columns[i].Width + drawcheck, lineHeight);
                                else
                                    gr.FillRectangle(brushCommon, offsetline - hscrollValue, 0,
                                        columns[i].Width + drawcheck, lineHeight);
                            }
                            format.Alignment = StringAlignment.Center;
                            if (columns[i].TextAlign == TextAlignH.Left)
                            {
                                format.Alignment = StringAlignment.Near;      
                            }
                            else if (columns[i].TextAlign == TextAlignH.Right)
                            {
                                format.Alignment = StringAlignment.Far;
                            }
                            
                            // A dark outline with white top and left lines gives the raised header
                            // look.
                            gr.DrawRectangle(penControl, offsetline - hscrollValue, topline * lineHeightCap, columns[i].Width, heightMain - topline * lineHeightCap);
                            gr.DrawLine(penWhite, offsetline + 1 - hscrollValue, 1 + topline * lineHeightCap, offsetline + 1 + ((columns[i]).Width) - 2 - hscrollValue, 1 + topline * lineHeightCap);
                            gr.DrawLine(penWhite, offsetline + 1 - hscrollValue, 1 + topline * lineHeightCap, offsetline + 1 - hscrollValue, 1 + heightMain - 2);
                            gr.DrawString(CutText(columns[i].Text, columns[i].Width, false), fontColumn, brushTextCol, new RectangleF(offsetline + 3 - hscrollValue, topline * lineHeightCap, columns[i].Width - 4, lineHeight), format);
                            offsetline += columns[i].Width;
                            if (columns[i].CellType == CellType.CheckLabel && columns[i].ComboList != null)
                            {
                                StringFormat format1 = new StringFormat();
                                format1.Alignment = StringAlignment.Center;
                                format1.LineAlignment = StringAlignment.Center;
                                // Slot headers run from the last list entry to the first, limited
                                // to entries 0 to 7, so entries A, B, C read C, B, A from left to
                                // right. This matches the value string, whose rightmost digit
                                // belongs to entry 0.
                                for (int j = columns[i].ComboList.Count - 1; j >= 0; j--)
                                {
                                    if (j > 7) continue;
                                    gr.DrawRectangle(penControl, offsetline - hscrollValue, topline * lineHeightCap, checkwidth, heightMain - topline * lineHeightCap);
                                    gr.DrawLine(penWhite, offsetline + 1 - hscrollValue, 1 + topline * lineHeightCap, offsetline + 1 + checkwidth - 2 - hscrollValue, 1 + topline * lineHeightCap);
                                    gr.DrawLine(penWhite, offsetline + 1 - hscrollValue, 1 + topline * lineHeightCap, offsetline + 1 - hscrollValue, 1 + heightMain - 2);
                                    gr.DrawString(CutText(columns[i].ComboList[j].Text, checkwidth, false), fontColumn, brushTextCol, new RectangleF(offsetline - hscrollValue, topline * lineHeightCap, checkwidth, lineHeight), format1);
                                    offsetline += checkwidth;
                                }
                                format1.Dispose();
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    if ((offsetline - hscrollValue) > (ClientSize.Width - scrollWidth))
                    {
                        break;
                    }
                    else
                    {
                        if (columns[i].Visible == true)
                        {
                            offsetline += columns[i].Width + drawcheck;
                        }
                    }
                }
            }
            format.Dispose();
            // The corner above the row headers is painted last so it covers columns scrolled
            // underneath it.
            if (bRowVis)
            {
                StringFormat format1 = new StringFormat();
                gr.FillRectangle(brushColumn, 0, topline * lineHeightCap, widthMain, heightMain - topline * lineHeightCap);
                gr.DrawRectangle(penWhite, 1, 1 + topline * lineHeightCap, widthMain, heightMain - topline * lineHeightCap);
                gr.DrawRectangle(penControl, 0, topline * lineHeightCap, widthMain, heightMain - topline * lineHeightCap);
                if (strFix.Length > 0)
                {
                    gr.DrawString(CutText(strFix, widthMain - 2, false), fontColumn, brushTextCol, new RectangleF(2, topline * lineHeightCap + (lineHeight - lineHeightReal) / 2, widthMain - 2, lineHeight), format1);
                }
                format1.Dispose();
            }
        }

        private void DrawItems(Graphics gr)
        {
            for (int i = 0; i < (lineNumber + 1); i++)
            {
                if (Items.Count < (i + vscrollValue)) break;
                DrawItem(gr, i, -2);
            }
        }

        /// <summary>
        /// Paints screen line i: row background, cells, selection, row header and the selection
        /// frame. A rowNr below -1 means the item index is derived from the line here.
        /// </summary>
        private void DrawItem(Graphics gr, int i, int rowNr)
        {
            if (i < 0) return;
            if (rowNr < -1)
            {
                rowNr = i + vscrollValue;
                int counter = 0;
                int newl = 0;

                if (i == 0)
                {
                    iHideItemStartNr = 0;
                }
                else
                {
                    counter = vscrollValue;
                }
                if (!bVisAllItem)
                {
                    int nextline = vscrollValue + iHideItemStartNr;
                    if (i == 0)
                    {
                        nextline = 0;
                    }
                    for (int j = nextline; j < Items.Count; j++)
                    {
                        if (Items[j].Visible == true)
                        {
                            counter++;
                            if (counter >= (vscrollValue + i + 1))
                            {
                                break;
                            }
                        }
                        else
                        {
                            if (i == 0)
                            {
                                iHideItemStartNr++;
                            }
                            else
                            {
                                newl++;
                            }
                        }
                    }
                    rowNr += newl + iHideItemStartNr;
                }
            }
            if (rowNr >= 0 && Items.Count > rowNr)
            {
                int offsetline = widthMain;
                int index = 0;
                int drawcheck = 0;
                // Alternating colours follow line position plus scroll offset, so a visible row
                // keeps its colour while scrolling.
                if (((i + vscrollValue) % 2) == 0)
                {
                    brushDraw.Color = BackColor;
                }
                else
                {
                    brushDraw.Color = colorBackAlt;
                }
                gr.FillRectangle(brushDraw, widthMain, i * lineHeight + heightMain + 1, ClientSize.Width - widthMain, lineHeight);
                // A row's bottom border is drawn on its own line; the previous row's border is
                // repainted at the top because this row's fill covers it.
                if (Items[rowNr].DrawRowBorder)
                    gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight, ClientSize.Width, i * lineHeight + heightMain + lineHeight);
                if (bVisAllItem && rowNr > 0 && Items[rowNr-1].DrawRowBorder)
                    gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, ClientSize.Width, i * lineHeight + heightMain + 1);
                offsetline = widthMain - hscrollValue;
                bool bv = false;
                foreach (DataColumnItem columnsItem in columns)
                {
                    drawcheck = 0;
                    if ((columnsItem.CellType == CellType.CheckLabel) && columnsItem.ComboList != null)
                    {
                        int tcolumns = 0;
                        if (columnsItem.ComboList != null)
                            tcolumns = columnsItem.ComboList.Count;
                        if (tcolumns > 8) tcolumns = 8;
                        drawcheck = (tcolumns) * (checkwidth);
                    }
                    bv = columnsItem.Visible;
                    if (ishowOnlyOneColumn >= 0)
                    {
                        bv = ((ishowOnlyOneColumn == index) && columnsItem.Visible);
                    }
                    // Same visibility test as DrawColumn, here in screen coordinates since
                    // offsetline already includes −hscrollValue.
                    if (((offsetline - widthMain + (columnsItem.Width) + drawcheck) > -1))
                    {
                        if (offsetline < (ClientSize.Width - scrollWidth))
                        {
                            if (!bv)
                            {
                                index++;
                                continue;
                            }
                            else
                            {
                                gr.DrawLine(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, offsetline + columnsItem.Width, i * lineHeight + heightMain + lineHeight);
                                // The selected cell, or any cell of the selected row in full-row
                                // mode.
                                if (((selectLine == rowNr) && bFullrow) || ((selectLine == rowNr) && bFullrow == false && selectCol == index))
                                {
                                    if (bFullrow)
                                    {
                                        // In full-row mode the other cells get the inactive colour
                                        // and the selected cell the current selection colour; when
                                        // a check slot is selected, that slot gets it instead.
                                        Brush specBrushBackSelect = new SolidBrush(colorSelectInactiv);
                                        if (selectCol == index)
                                        {
                                            // A cell with its own colour keeps it and is marked by
                                            // a three-pixel frame.
                                            if (Items[rowNr].SubItems[index].BackColor != Color.Empty)
                                            {
                                                brushDraw.Color = Items[rowNr].SubItems[index].BackColor;
                                                gr.FillRectangle(brushDraw, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                                Pen penNew = new Pen(colorSelectInactiv);
                                                if (selectColTemp < 1)
                                                {
                                                    penNew.Color = brushBackSelect.Color;
                                                }
                                                gr.DrawRectangle(penNew, offsetline + 1, i * lineHeight + heightMain + 2, columnsItem.Width - 2, lineHeight - 3);
                                                gr.DrawRectangle(penNew, offsetline + 2, i * lineHeight + heightMain + 3, columnsItem.Width - 2 - 2, lineHeight - 3 - 2);
                                                gr.DrawRectangle(penNew, offsetline + 3, i * lineHeight + heightMain + 4, columnsItem.Width - 2 - 4, lineHeight - 3 - 4);
                                                penNew.Dispose();
                                            }
                                            else
                                            {
                                                if (selectColTemp < 1)
                                                    gr.FillRectangle(brushBackSelect, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                                else gr.FillRectangle(
                                                    specBrushBackSelect, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                            }
                                            if (columnsItem.CellType == CellType.CheckLabel && columnsItem.ComboList != null)
                                            {
                                                gr.FillRectangle(specBrushBackSelect, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, checkwidth * columnsItem.ComboList.Count, lineHeight);
                                                for (int j = 0; j < columnsItem.ComboList.Count; j++)
                                                {
                                                    if (j + 1 == selectColTemp)
                                                    {
                                                        gr.FillRectangle(brushBackSelect, offsetline + columnsItem.Width + (j * checkwidth), i * lineHeight + heightMain + 1, checkwidth, lineHeight);
                                                    }
                                                    // White 14 by 14 boxes centred in each slot.
                                                    gr.FillRectangle(brushWhite, offsetline + columnsItem.Width + (j * checkwidth) + ((checkwidth - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                }
                                                gr.DrawLine(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, offsetline + columnsItem.Width, i * lineHeight + heightMain + lineHeight);
                                            }
                                        }
                                        else
                                        {
                                            if (Items[rowNr].SubItems[index].BackColor != Color.Empty)
                                            {
                                                brushDraw.Color = Items[rowNr].SubItems[index].BackColor;
                                                gr.FillRectangle(brushDraw, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                            }
                                            else
                                            {
                                                gr.FillRectangle(specBrushBackSelect, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                            }
                                            if (columnsItem.CellType == CellType.CheckLabel && columnsItem.ComboList != null)
                                            {
                                                gr.FillRectangle(specBrushBackSelect, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, checkwidth * columnsItem.ComboList.Count, lineHeight);
                                                for (int j = 0; j < columnsItem.ComboList.Count; j++)
                                                {
                                                    gr.FillRectangle(brushWhite, offsetline + columnsItem.Width + (j * checkwidth) + ((checkwidth - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                }
                                            }
                                            gr.DrawLine(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, offsetline + columnsItem.Width, i * lineHeight + heightMain + lineHeight);
                                        }
                                        specBrushBackSelect.Dispose();
                                    }
                                    else
                                    {
                                        // Single-cell mode: fills the text part, or only the
                                        // selected check slot with its box.
                                        if (selectColTemp < 1)
                                            gr.FillRectangle(brushBackSelect, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                        else
                                        {
                                            gr.FillRectangle(brushBackSelect, offsetline + columnsItem.Width + (selectColTemp - 1) * checkwidth, i * lineHeight + heightMain + 1, checkwidth, lineHeight);
                                            gr.FillRectangle(brushWhite, offsetline + columnsItem.Width + (selectColTemp - 1) * checkwidth + ((checkwidth - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                        }
                                    }

                                    if (Items[rowNr].SubItems.Count > index)
                                    {
                                        sf.Alignment = StringAlignment.Center;
                                        if (columnsItem.TextAlign == TextAlignH.Left)
                                        {
                                            sf.Alignment = StringAlignment.Near;
                                        }
                                        else if (columnsItem.TextAlign == TextAlignH.Right)
                                        {
                                            sf.Alignment = StringAlignment.Far;
                                        }
                                        // CheckBox cells draw a 14 by 14 box; text "1" adds a
                                        // green tick made of two strokes three pixels thick.
                                        if (columnsItem.CellType == CellType.CheckBox)
                                        {
                                            if (Items[rowNr].SubItems[index].Visible)
                                            {
                                                gr.FillRectangle(brushWhite, offsetline + ((columnsItem.Width - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                gr.DrawRectangle(penControl, offsetline + ((columnsItem.Width - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                if (Items[rowNr].SubItems[index].Text == "1")
                                                {
                                                    gr.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain);
                                                    gr.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 6 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain);
                                                    gr.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 10 + heightMain);

                                                    gr.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 3 + heightMain);
                                                    gr.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 4 + heightMain);
                                                    gr.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (Items[rowNr].SubItems[index].Visible)
                                            {
                                                if (bFullrow)
                                                    gr.DrawString(CutText(Items[rowNr].SubItems[index].Text, columnsItem.Width, true), Font, brushTextSelect, new RectangleF(offsetline + 1, i * lineHeight + 2 + heightMain, columnsItem.Width, lineHeight), sf);
                                                else if (selectColTemp < 1)
                                                    gr.DrawString(CutText(Items[rowNr].SubItems[index].Text, columnsItem.Width, true), Font, brushTextSelect, new RectangleF(offsetline + 1, i * lineHeight + 2 + heightMain, columnsItem.Width, lineHeight), sf);
                                                else gr.DrawString(CutText(Items[rowNr].SubItems[index].Text, columnsItem.Width, true), Font, brushText, new RectangleF(offsetline + 1, i * lineHeight + 2 + heightMain, columnsItem.Width, lineHeight), sf);
                                            }
                                            // CheckLabel digits: the text is left-padded with
                                            // zeros to the list count, cut to its rightmost count
                                            // digits, then to the rightmost 8; digit j drives slot
                                            // j. Example: 3 entries and "10110" leave "110",
                                            // checking the first two slots.
                                            if (columnsItem.CellType == CellType.CheckLabel && columnsItem.ComboList != null)
                                            {
                                                string check = Items[rowNr].SubItems[index].Text;
                                                if (check.Length != columnsItem.ComboList.Count)
                                                {
                                                    check = check.PadLeft(columnsItem.ComboList.Count, '0');
                                                    if (check.Length > columnsItem.ComboList.Count)
                                                    {
                                                        check = check.Substring(check.Length - columnsItem.ComboList.Count, columnsItem.ComboList.Count);
                                                    }
                                                }
                                                if (check.Length > 8)
                                                {
                                                    check = check.Substring(check.Length - 8, 8);
                                                }
                                                for (int j = 0; j < 8; j++)
                                                {
                                                    if (columnsItem.ComboList.Count > j)
                                                    {
                                                        if (Items[rowNr].SubItems[index].Visible)
                                                        {
                                                            gr.DrawRectangle(penControl, offsetline + columnsItem.Width + ((checkwidth - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                            if (check[j] == '1')
                                                            {
                                                                gr.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain);
                                                                gr.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 6 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain);
                                                                gr.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 10 + heightMain);

                                                                gr.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 3 + heightMain);
                                                                gr.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 4 + heightMain);
                                                                gr.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain);
                                                            }
                                                        }
                                                        if (bDrawBorder)
                                                        {
                                                            gr.DrawRectangle(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain, checkwidth, lineHeight);
                                                        }
                                                        // offsetline advances by one slot each pass; the
                                                        // column width is added after the loop.
                                                        offsetline += checkwidth;
                                                        gr.DrawLine(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, offsetline + columnsItem.Width, i * lineHeight + heightMain + lineHeight);
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Unselected cell: its own background colour if set, then text
                                    // or boxes in the normal text colour.
                                    if (Items[rowNr].SubItems.Count > index)
                                    {
                                        if (Items[rowNr].SubItems[index].Visible && Items[rowNr].SubItems[index].BackColor != Color.Empty)
                                        {
                                            brushDraw.Color = Items[rowNr].SubItems[index].BackColor;
                                            gr.FillRectangle(brushDraw, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                            if(Items[rowNr].DrawRowBorder)
                                                gr.DrawLine(penGrid, offsetline + 1, i * lineHeight + heightMain + lineHeight, offsetline + 1 + columnsItem.Width - 1, i * lineHeight + heightMain + lineHeight);
                                            if (bVisAllItem && rowNr > 0 && Items[rowNr-1].DrawRowBorder)
                                                gr.DrawLine(penGrid, offsetline + 1, i * lineHeight + heightMain + 1, offsetline + 1 + columnsItem.Width - 1, i * lineHeight + heightMain + 1);                                           
                                        }
                                        sf.Alignment = StringAlignment.Center;
                                        if (columnsItem.TextAlign == TextAlignH.Left)
                                        {
                                            sf.Alignment = StringAlignment.Near;
                                        }
                                        else if (columnsItem.TextAlign == TextAlignH.Right)
                                        {
                                            sf.Alignment = StringAlignment.Far;
                                        }
                                        if (columnsItem.CellType == CellType.CheckBox)
                                        {
                                            if (Items[rowNr].SubItems[index].Visible)
                                            {
                                                gr.DrawRectangle(penControl, offsetline + ((columnsItem.Width - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                if (Items[rowNr].SubItems[index].Text == "1")
                                                {
                                                    gr.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain);
                                                    gr.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 6 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain);
                                                    gr.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 10 + heightMain);

                                                    gr.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 3 + heightMain);
                                                    gr.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 4 + heightMain);
                                                    gr.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (Items[rowNr].SubItems[index].Visible)
                                            {
                                                gr.DrawString(CutText(Items[rowNr].SubItems[index].Text, columnsItem.Width, true), Font, brushText, new RectangleF(offsetline + 1, i * lineHeight + 2 + heightMain, columnsItem.Width, lineHeight), sf);
                                            }
                                            if (columnsItem.CellType == CellType.CheckLabel && columnsItem.ComboList != null)
                                            {
                                                string check = Items[rowNr].SubItems[index].Text;
                                                if (check.Length != columnsItem.ComboList.Count)
                                                {
                                                    check = check.PadLeft(columnsItem.ComboList.Count, '0');
                                                    if (check.Length > columnsItem.ComboList.Count)
                                                    {
                                                        check = check.Substring(check.Length - columnsItem.ComboList.Count, columnsItem.ComboList.Count);
                                                    }
                                                }
                                                if (check.Length > 8)
                                                {
                                                    check = check.Substring(check.Length - 8, 8);
                                                }
                                                for (int j = 0; j < 8; j++)
                                                {
                                                    if (columnsItem.ComboList.Count > j)
                                                    {
                                                        if (Items[rowNr].SubItems[index].Visible)
                                                        {
                                                            gr.DrawRectangle(penControl, offsetline + columnsItem.Width + ((checkwidth - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                            if (check[j] == '1')
                                                            {
                                                                gr.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain);
                                                                gr.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 6 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain);
                                                                gr.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 10 + heightMain);

                                                                gr.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 3 + heightMain);
                                                                gr.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 4 + heightMain);
                                                                gr.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain);
                                                            }
                                                        }
                                                        if (bDrawBorder)
                                                        {
                                                            gr.DrawRectangle(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain, checkwidth, lineHeight);
                                                        }
                                                        offsetline += checkwidth;
                                                        gr.DrawLine(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, offsetline + columnsItem.Width, i * lineHeight + heightMain + lineHeight);
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (bDrawBorder)
                                {
                                    gr.DrawRectangle(penGrid, offsetline, i * lineHeight + heightMain, columnsItem.Width, lineHeight);
                                }
                                offsetline += columnsItem.Width;

                                // SetChangeDel is called on the sub-item after drawing; the
                                // single-cell DrawItem reads GetChange to decide whether a cell
                                // needs repainting.
                                if (Items[rowNr].SubItems.Count > index)
                                {
                                    Items[rowNr].SubItems[index].SetChangeDel();
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        // Column scrolled out to the left: only offsetline advances, including its
                        // check slots.
                        if (offsetline > (ClientSize.Width - scrollWidth))
                        {
                            break;
                        }
                        else
                        {
                            if (bv)
                            {
                                offsetline += columnsItem.Width + drawcheck;
                            }
                        }
                    }
                    index++;
                }
                // Row header: background (brushCommon below iCommon), grid lines, optional image
                // part and the row text.
                if (bRowVis)
                {
                    if (iCommon > rowNr)
                        gr.FillRectangle(brushCommon, 0, i * lineHeight + heightMain + 1, widthMain, lineHeight);
                    else
                        gr.FillRectangle(brushColumn, 0, i * lineHeight + heightMain + 1, widthMain, lineHeight);
                    int widthimage = 0;
                    if (bRowsImageVis) widthimage = iRowsImageWidth;
                    if (i == 0)
                        gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, widthMain - widthimage, i * lineHeight + heightMain + 1);
                    gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight, widthMain - widthimage, i * lineHeight + heightMain + lineHeight);
                    gr.DrawLine(penGrid, widthMain, i * lineHeight + heightMain + 1, widthMain, i * lineHeight + heightMain + lineHeight);
                    gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, 0, i * lineHeight + heightMain + lineHeight);
                    if (bRowsImageVis)
                    {
                        if (bColorOther)
                        {
                            if (((i + vscrollValue) % 2) == 0)
                            {
                                brushDraw.Color = BackColor;
                            }
                            else
                            {
                                brushDraw.Color = colorBackAlt;
                            }
                            gr.FillRectangle(brushDraw, widthMain - widthimage, i * lineHeight + heightMain + 1, widthimage, lineHeight);
                        }
                        try
                        {
                        // The image index must fall inside imTypeList; a null list makes the
                        // Length access throw, which the empty catch absorbs, leaving the slot
                        // blank.
                        if (Items[rowNr].ImageIndex > -1 && Items[rowNr].ImageIndex < imTypeList.Length)
                            if (imTypeList[Items[rowNr].ImageIndex] != null)
                            {
                                Size msize = imTypeList[Items[rowNr].ImageIndex].Size;
                                // The image is stretched to the image width by the row height and
                                // drawn through imAttr's colour key.
                                gr.DrawImage(imTypeList[Items[rowNr].ImageIndex],
                                            new Rectangle(widthMain - widthimage-1,
                                                          i * lineHeight + 2 + heightMain,
                                                          widthimage,
                                                          lineHeight), 0, 0, msize.Width, msize.Height, GraphicsUnit.Pixel,imAttr);
                            }
                        }
                        catch { }
                        gr.DrawLine(penGrid, widthMain - widthimage, i * lineHeight + heightMain + 1, widthMain - widthimage, i * lineHeight + heightMain + lineHeight);
                    }
                    if (Items[rowNr].DrawRowBorder)
                        gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight, widthMain, i * lineHeight + heightMain + lineHeight);
                    if (bVisAllItem && rowNr > 0 && Items[rowNr - 1].DrawRowBorder)
                        gr.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, widthMain, i * lineHeight + heightMain + 1);
                    gr.DrawString(CutText(Items[rowNr].Text, widthMain - widthimage, true), Font, brushTextCol, new RectangleF(2, i * lineHeight + 2 + heightMain + (lineHeight - lineHeightReal) / 2, widthMain - widthimage, lineHeight));
                }
                // Selected row: two lines at the top and two at the bottom across the full width
                // in colorSelect, unless VELRETORColors.bStyleFlat keeps the grid colour; penGrid
                // is restored afterwards.
                if (selectLine == rowNr)
                {
                    if(!VELRETORColors.bStyleFlat)
                        penGrid.Color = colorSelect;
                    graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, Width, i * lineHeight + heightMain + 1);
                    graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + 2, Width, i * lineHeight + heightMain + 2);
                    graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight - 1, Width, i * lineHeight + heightMain + lineHeight - 1);
                    graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight, Width, i * lineHeight + heightMain + lineHeight);
                    if(!VELRETORColors.bStyleFlat)
                        penGrid.Color = colorGrid;
                }
                // Clears the strip under the horizontal bar and row-goto panel so a row drawn past
                // the row area does not show there.
                if (scrollHeight != 0)
                {
                    brushDraw.Color = BackColor;
                    gr.FillRectangle(brushDraw, 0, ClientSize.Height - scrollHeight - rowgotoHeightVis, ClientSize.Width, scrollHeight + rowgotoHeightVis);
                }
                // During single-row updates only this row's rectangle is invalidated.
                if (!bdrawAll)
                    this.Invalidate(new Rectangle(0, i * lineHeight + heightMain, this.Width, lineHeight + 1));
            }
        }

        /// <summary>
        /// Repaints one cell after a sub-item change (col -1 for the row image) without clearing
        /// the buffer. It returns early for rows outside the window, hidden rows and hidden
        /// columns, works out the screen line, then walks the columns to find the cell's x.
        /// </summary>
        private void DrawItem(int row, int col)
        {
            // Window test in item indices: from vscrollValue + iHideItemStartNr up to that plus
            // lineNumber + iHideItemVisNr.
            if (vscrollValue + iHideItemStartNr > row)
            {
                return;
            }
            if (vscrollValue + iHideItemStartNr + lineNumber + iHideItemVisNr < row)
            {
                return;
            }
            if (row > Items.Count - 1 || graphicsBuffer == null) return;
            if (!bVisAllItem)
            {
                if (Items[row].Visible == false) return;
            }
            if (col >= 0 && col < columns.Count)
            {
                if (columns[col].Visible == false) return;
            }
            // Without hidden rows the line is the index minus the scroll position; otherwise
            // visible items from the window start are counted up to the row.
            int i = row - vscrollValue - iHideItemStartNr;
            if (!bVisAllItem)
            {
                int count = vscrollValue + iHideItemStartNr;
                int vslinestart = -1;
                for (int j = count; j < Items.Count; j++)
                {
                    if (Items[j].Visible == true)
                    {
                        vslinestart++;

                        if (j == row)
                        {
                            i = vslinestart;
                            break;
                        }
                    }
                    else
                    {
                        if (j == row)
                        {
                            return;
                        }
                    }
                    if (j > row) break;
                }
            }

            // Row image change: refill the image area, draw the image, the borders and the
            // selection marks for the row-header part.
            if (col < 0 && bRowsImageVis && bRowVis)
            {
                if (scrollHeight == 0 || col < 0)
                {
                    if (bColorOther)
                    {
                        if ((row % 2) == 0)
                        {
                            brushDraw.Color = BackColor;
                        }
                        else
                        {
                            brushDraw.Color = colorBackAlt;
                        }
                        graphicsBuffer.FillRectangle(brushDraw, widthMain - iRowsImageWidth, i * lineHeight + heightMain + 1, iRowsImageWidth, lineHeight);
                    }
                    try
                    {
                        if (Items[row].ImageIndex > -1 && Items[row].ImageIndex < imTypeList.Length)
                            if (imTypeList[Items[row].ImageIndex] != null)
                            {
                                Size msize = imTypeList[Items[row].ImageIndex].Size;
                                graphicsBuffer.DrawImage(imTypeList[Items[row].ImageIndex],
                                            new Rectangle(widthMain - iRowsImageWidth - 1,
                                                          i * lineHeight + 2 + heightMain,
                                                          iRowsImageWidth,
                                                          lineHeight), 0, 0, msize.Width, msize.Height, GraphicsUnit.Pixel, imAttr);
                            }
                    }
                    catch { }
                    graphicsBuffer.DrawLine(penGrid, widthMain - iRowsImageWidth, i * lineHeight + heightMain + 1, widthMain - iRowsImageWidth, i * lineHeight + heightMain + lineHeight);
                    if (col < 0)
                    {
                    if (Items[row].DrawRowBorder)
                        graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight, widthMain, i * lineHeight + heightMain + lineHeight);
                    if (row > 0 && bVisAllItem && Items[row-1].DrawRowBorder)
                        graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, widthMain, i * lineHeight + heightMain + 1);

                    if (selectLine == row)
                    {
                        if(!VELRETORColors.bStyleFlat)
                            penGrid.Color = colorSelect;
                        graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, widthMain, i * lineHeight + heightMain + 1);
                        graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + 2, widthMain, i * lineHeight + heightMain + 2);
                        graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight - 1, widthMain, i * lineHeight + heightMain + lineHeight - 1);
                        graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight, widthMain, i * lineHeight + heightMain + lineHeight);
                        if(!VELRETORColors.bStyleFlat)
                            penGrid.Color = colorGrid;
                    }
                    }                    
                    if (!bdrawAll)
                        this.Invalidate(new Rectangle(0, i * lineHeight + heightMain + 1, widthMain, lineHeight));
                }
            }

            if (col > Items[row].SubItems.Count - 1) return;
            if (col < 0) return;
            if (ishowOnlyOneColumn >= 0)
            {
                if (col != ishowOnlyOneColumn) return;
            }
            int offsetline = widthMain;
            int xt = 0;
            int drawcheck = 0;
            offsetline = widthMain - hscrollValue;
            bool bv = false;
            // xt counts columns; only column col is drawn and the others just advance offsetline.
            // During a single-cell update the loop stops right after col.
            foreach (DataColumnItem columnsItem in columns)
            {
                drawcheck = 0;
                if ((columnsItem.CellType == CellType.CheckLabel) && columnsItem.ComboList != null)
                {
                    int tcolumns = 0;
                    if (columnsItem.ComboList != null) tcolumns = columnsItem.ComboList.Count;
                    if (tcolumns > 8) tcolumns = 8;
                    drawcheck = (tcolumns) * (checkwidth);
                }
                bv = columnsItem.Visible;
                if (ishowOnlyOneColumn >= 0)
                {
                    bv = ((ishowOnlyOneColumn == xt) && columnsItem.Visible);
                }
                if (col == xt && ((offsetline - widthMain + (columnsItem.Width) + drawcheck) > -1))
                {
                    if (offsetline < (ClientSize.Width - scrollWidth))
                    {
                        if (bv)
                        {
                            // Repaints during a full pass, in full-row mode, or when the sub-item
                            // reports a change through GetChange.
                            if (bdrawAll || (!bdrawAll && bFullrow) || (!bdrawAll && Items[row].SubItems[xt].GetChange()))
                            {
                                // No full clear precedes this path, so the cell background is
                                // filled first.
                                if (!bdrawAll)
                                {
                                    if (Items[row].SubItems[xt].BackColor != Color.Empty)
                                    {
                                        brushDraw.Color = Items[row].SubItems[xt].BackColor;
                                    }
                                    else if ((row % 2) == 0)
                                    {
                                        brushDraw.Color = BackColor;
                                    }
                                    else
                                    {
                                        brushDraw.Color = colorBackAlt;
                                    }
                                    graphicsBuffer.FillRectangle(brushDraw, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                    if (Items[row].DrawRowBorder)
                                        graphicsBuffer.DrawLine(penGrid, offsetline + 1, i * lineHeight + heightMain + lineHeight, offsetline + 1 + columnsItem.Width - 1, i * lineHeight + heightMain + lineHeight);
                                    if (row > 0 && bVisAllItem && Items[row - 1].DrawRowBorder)
                                        graphicsBuffer.DrawLine(penGrid, offsetline + 1, i * lineHeight + heightMain + 1, offsetline + 1 + columnsItem.Width - 1, i * lineHeight + heightMain + 1);
                                }
                                graphicsBuffer.DrawLine(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, offsetline + columnsItem.Width, i * lineHeight + heightMain + lineHeight);
                                if (((selectLine == row) && bFullrow) || ((selectLine == row) && bFullrow == false && selectCol == xt))
                                {
                                    if (bFullrow)
                                    {
                                        Brush specBrushBackSelect = new SolidBrush(colorSelectInactiv);
                                        if (selectCol == xt)
                                        {
                                            if (Items[row].SubItems[xt].BackColor != Color.Empty)
                                            {
                                                brushDraw.Color = Items[row].SubItems[xt].BackColor;
                                                graphicsBuffer.FillRectangle(brushDraw, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                                Pen penNew = new Pen(colorSelectInactiv);
                                                if (selectColTemp < 1)
                                                {
                                                    penNew.Color = brushBackSelect.Color;
                                                }
                                                graphicsBuffer.DrawRectangle(penNew, offsetline + 1, i * lineHeight + heightMain + 2, columnsItem.Width - 2, lineHeight - 3);
                                                graphicsBuffer.DrawRectangle(penNew, offsetline + 2, i * lineHeight + heightMain + 3, columnsItem.Width - 2 - 2, lineHeight - 3 - 2);
                                                graphicsBuffer.DrawRectangle(penNew, offsetline + 3, i * lineHeight + heightMain + 4, columnsItem.Width - 2 - 4, lineHeight - 3 - 4);
                                                penNew.Dispose();
                                            }
                                            else
                                            {
                                                if (selectColTemp < 1) graphicsBuffer.FillRectangle(brushBackSelect, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                                else graphicsBuffer.FillRectangle(specBrushBackSelect, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                            }
                                            if (columnsItem.CellType == CellType.CheckLabel && columnsItem.ComboList != null)
                                            {
                                                graphicsBuffer.FillRectangle(specBrushBackSelect, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, checkwidth * columnsItem.ComboList.Count, lineHeight);
                                                for (int j = 0; j < columnsItem.ComboList.Count; j++)
                                                {
                                                    if (j + 1 == selectColTemp)
                                                    {
                                                        graphicsBuffer.FillRectangle(brushBackSelect, offsetline + columnsItem.Width + (j * checkwidth), i * lineHeight + heightMain + 1, checkwidth, lineHeight);
                                                    }
                                                    graphicsBuffer.FillRectangle(brushWhite, offsetline + columnsItem.Width + (j * checkwidth) + ((checkwidth - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                }
                                                graphicsBuffer.DrawLine(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, offsetline + columnsItem.Width, i * lineHeight + heightMain + lineHeight);
                                            }
                                        }
                                        else
                                        {
                                            if (Items[row].SubItems[xt].BackColor != Color.Empty)
                                            {
                                                brushDraw.Color = Items[row].SubItems[xt].BackColor;
                                                graphicsBuffer.FillRectangle(brushDraw, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                            }
                                            else
                                            {
                                                graphicsBuffer.FillRectangle(specBrushBackSelect, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                            }
                                            if (columnsItem.CellType == CellType.CheckLabel && columnsItem.ComboList != null)
                                            {
                                                graphicsBuffer.FillRectangle(specBrushBackSelect, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, checkwidth * columnsItem.ComboList.Count, lineHeight);
                                                for (int j = 0; j < columnsItem.ComboList.Count; j++)
                                                {
                                                    graphicsBuffer.FillRectangle(brushWhite, offsetline + columnsItem.Width + (j * checkwidth) + ((checkwidth - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                }
                                            }
                                            graphicsBuffer.DrawLine(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, offsetline + columnsItem.Width, i * lineHeight + heightMain + lineHeight);
                                        }
                                        specBrushBackSelect.Dispose();
                                    }
                                    else
                                    {
                                        if (selectColTemp < 1) graphicsBuffer.FillRectangle(brushBackSelect, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                        else
                                        {
                                            graphicsBuffer.FillRectangle(brushBackSelect, offsetline + columnsItem.Width + (selectColTemp - 1) * checkwidth, i * lineHeight + heightMain + 1, checkwidth, lineHeight);
                                            graphicsBuffer.FillRectangle(brushWhite, offsetline + columnsItem.Width + (selectColTemp - 1) * checkwidth + ((checkwidth - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                        }
                                    }
                                    if (Items[row].DrawRowBorder)
                                    {
                                        graphicsBuffer.DrawLine(penGrid, offsetline + 1, i * lineHeight + heightMain + lineHeight, offsetline + 1 + columnsItem.Width - 1 + drawcheck, i * lineHeight + heightMain + lineHeight);
                                    }
                                    if (row > 0 && bVisAllItem && Items[row-1].DrawRowBorder)
                                    {
                                        graphicsBuffer.DrawLine(penGrid, offsetline + 1, i * lineHeight + heightMain + 1, offsetline + 1 + columnsItem.Width - 1 + drawcheck, i * lineHeight + heightMain + 1);
                                    }
                                    if (Items[row].SubItems.Count > xt)
                                    {
                                        sf.Alignment = StringAlignment.Center;
                                        if (columnsItem.TextAlign == TextAlignH.Left)
                                        {
                                            sf.Alignment = StringAlignment.Near;
                                        }
                                        else if (columnsItem.TextAlign == TextAlignH.Right)
                                        {
                                            sf.Alignment = StringAlignment.Far;
                                        }
                                        if (columnsItem.CellType == CellType.CheckBox)
                                        {
                                            if (Items[row].SubItems[xt].Visible)
                                            {
                                                graphicsBuffer.FillRectangle(brushWhite, offsetline + ((columnsItem.Width - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                graphicsBuffer.DrawRectangle(penControl, offsetline + ((columnsItem.Width - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                if (Items[row].SubItems[xt].Text == "1")
                                                {
                                                    graphicsBuffer.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain);
                                                    graphicsBuffer.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 6 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain);
                                                    graphicsBuffer.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 10 + heightMain);

                                                    graphicsBuffer.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 3 + heightMain);
                                                    graphicsBuffer.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 4 + heightMain);
                                                    graphicsBuffer.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (Items[row].SubItems[xt].Visible)
                                            {
                                                if (bFullrow)
                                                    graphicsBuffer.DrawString(CutText(Items[row].SubItems[xt].Text, columnsItem.Width, true), Font, brushTextSelect, new RectangleF(offsetline + 1, i * lineHeight + 2 + heightMain, columnsItem.Width, lineHeight), sf);
                                                else if (selectColTemp < 1) graphicsBuffer.DrawString(CutText(Items[row].SubItems[xt].Text, columnsItem.Width, true), Font, brushTextSelect, new RectangleF(offsetline + 1, i * lineHeight + 2 + heightMain, columnsItem.Width, lineHeight), sf);
                                                else graphicsBuffer.DrawString(CutText(Items[row].SubItems[xt].Text, columnsItem.Width, true), Font, brushText, new RectangleF(offsetline + 1, i * lineHeight + 2 + heightMain, columnsItem.Width, lineHeight), sf);
                                            }
                                            if (columnsItem.CellType == CellType.CheckLabel && columnsItem.ComboList != null)
                                            {
                                                string check = Items[row].SubItems[xt].Text;
                                                if (check.Length != columnsItem.ComboList.Count)
                                                {
                                                    check = check.PadLeft(columnsItem.ComboList.Count, '0');
                                                    if (check.Length > columnsItem.ComboList.Count)
                                                    {
                                                        check = check.Substring(check.Length - columnsItem.ComboList.Count, columnsItem.ComboList.Count);
                                                    }
                                                }
                                                if (check.Length > 8)
                                                {
                                                    check = check.Substring(check.Length - 8, 8);
                                                }
                                                for (int j = 0; j < 8; j++)
                                                {
                                                    if (columnsItem.ComboList.Count > j)
                                                    {
                                                        if (Items[row].SubItems[xt].Visible)
                                                        {
                                                            graphicsBuffer.DrawRectangle(penControl, offsetline + columnsItem.Width + ((checkwidth - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                            if (check[j] == '1')
                                                            {
                                                                graphicsBuffer.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain);
                                                                graphicsBuffer.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 6 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain);
                                                                graphicsBuffer.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 10 + heightMain);

                                                                graphicsBuffer.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 3 + heightMain);
                                                                graphicsBuffer.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 4 + heightMain);
                                                                graphicsBuffer.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain);
                                                            }
                                                        }
                                                        if (bDrawBorder)
                                                        {
                                                            graphicsBuffer.DrawRectangle(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain, checkwidth, lineHeight);
                                                        }
                                                        offsetline += checkwidth;
                                                        graphicsBuffer.DrawLine(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, offsetline + columnsItem.Width, i * lineHeight + heightMain + lineHeight);
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        Items[row].SubItems[xt].SetChangeDel();
                                    }
                                }
                                else
                                {
                                    if (Items[row].SubItems.Count > xt)
                                    {
                                        if (!bdrawAll)
                                        {
                                            if (Items[row].SubItems[xt].BackColor != Color.Empty)
                                            {
                                                brushDraw.Color = Items[row].SubItems[xt].BackColor;
                                            }
                                            else if ((row % 2) == 0)
                                            {
                                                brushDraw.Color = BackColor;
                                            }
                                            else
                                            {
                                                brushDraw.Color = colorBackAlt;
                                            }
                                            graphicsBuffer.FillRectangle(brushDraw, offsetline + 1, i * lineHeight + heightMain + 1, columnsItem.Width - 1, lineHeight);
                                            if (Items[row].DrawRowBorder)
                                                graphicsBuffer.DrawLine(penGrid, offsetline + 1, i * lineHeight + heightMain + lineHeight, offsetline + 1 + columnsItem.Width - 1 + drawcheck, i * lineHeight + heightMain + lineHeight);
                                            if (row > 0 && bVisAllItem && Items[row-1].DrawRowBorder)
                                                graphicsBuffer.DrawLine(penGrid, offsetline + 1, i * lineHeight + heightMain + 1, offsetline + 1 + columnsItem.Width - 1 + drawcheck, i * lineHeight + heightMain + 1);
                                        }
                                        sf.Alignment = StringAlignment.Center;
                                        if (columnsItem.TextAlign == TextAlignH.Left)
                                        {
                                            sf.Alignment = StringAlignment.Near;
                                        }
                                        else if (columnsItem.TextAlign == TextAlignH.Right)
                                        {
                                            sf.Alignment = StringAlignment.Far;
                                        }
                                        if (columnsItem.CellType == CellType.CheckBox)
                                        {
                                            if (Items[row].SubItems[xt].Visible)
                                            {
                                                graphicsBuffer.DrawRectangle(penControl, offsetline + ((columnsItem.Width - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                if (Items[row].SubItems[xt].Text == "1")
                                                {
                                                    graphicsBuffer.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain);
                                                    graphicsBuffer.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 6 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain);
                                                    graphicsBuffer.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 10 + heightMain);

                                                    graphicsBuffer.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 3 + heightMain);
                                                    graphicsBuffer.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 4 + heightMain);
                                                    graphicsBuffer.DrawLine(penCheck, offsetline + ((columnsItem.Width - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain, offsetline + ((columnsItem.Width - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (Items[row].SubItems[xt].Visible)
                                            {
                                                // TextFormat is applied with string.Format; "{0}
                                                // kg", for example, turns "5" into "5 kg".
                                                if (columnsItem.TextFormat.Length > 0)
                                                    graphicsBuffer.DrawString(CutText(string.Format(columnsItem.TextFormat, Items[row].SubItems[xt].Text), columnsItem.Width, true), Font, brushText, new RectangleF(offsetline + 1, i * lineHeight + 2 + heightMain, columnsItem.Width, lineHeight), sf);
                                                else
                                                    graphicsBuffer.DrawString(CutText(Items[row].SubItems[xt].Text, columnsItem.Width, true), Font, brushText, new RectangleF(offsetline + 1, i * lineHeight + 2 + heightMain, columnsItem.Width, lineHeight), sf);
                                            }
                                            if (columnsItem.CellType == CellType.CheckLabel && columnsItem.ComboList != null)
                                            {
                                                string check = Items[row].SubItems[xt].Text;
                                                if (check.Length != columnsItem.ComboList.Count)
                                                {
                                                    check = check.PadLeft(columnsItem.ComboList.Count, '0');
                                                    if (check.Length > columnsItem.ComboList.Count)
                                                    {
                                                        check = check.Substring(check.Length - columnsItem.ComboList.Count, columnsItem.ComboList.Count);
                                                    }
                                                }
                                                if (check.Length > 8)
                                                {
                                                    check = check.Substring(check.Length - 8, 8);
                                                }
                                                for (int j = 0; j < 8; j++)
                                                {
                                                    if (columnsItem.ComboList.Count > j)
                                                    {
                                                        if (Items[row].SubItems[xt].Visible)
                                                        {
                                                            // Each slot's background is refilled here because
                                                            // this path does not clear the row first.
                                                            if (Items[row].SubItems[xt].BackColor != Color.Empty)
                                                            {
                                                                brushDraw.Color = Items[row].SubItems[xt].BackColor;
                                                            }
                                                            else if ((row % 2) == 0)
                                                            {
                                                                brushDraw.Color = BackColor;
                                                            }
                                                            else
                                                            {
                                                                brushDraw.Color = colorBackAlt;
                                                            }
                                                            graphicsBuffer.FillRectangle(brushDraw, offsetline + columnsItem.Width + 1, i * lineHeight + heightMain + 1, checkwidth, lineHeight);
                                                            if (Items[row].DrawRowBorder)
                                                                graphicsBuffer.DrawLine(penGrid, offsetline + columnsItem.Width + 1, i * lineHeight + heightMain + lineHeight, offsetline + 1 + columnsItem.Width + checkwidth - 1, i * lineHeight + heightMain + lineHeight);
                                                            if (row > 0 && bVisAllItem && Items[row - 1].DrawRowBorder)
                                                                graphicsBuffer.DrawLine(penGrid, offsetline + columnsItem.Width + 1, i * lineHeight + heightMain + 1, offsetline + 1 + columnsItem.Width + checkwidth - 1, i * lineHeight + heightMain + 1);

                                                            graphicsBuffer.DrawRectangle(penControl, offsetline + columnsItem.Width + ((checkwidth - 14) / 2), i * lineHeight + ((lineHeight - 14) / 2) + heightMain, 14, 14);
                                                            if (check[j] == '1')
                                                            {
                                                                graphicsBuffer.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain);
                                                                graphicsBuffer.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 6 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain);
                                                                graphicsBuffer.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 3, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 6, i * lineHeight + ((lineHeight - 14) / 2) + 10 + heightMain);

                                                                graphicsBuffer.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 7 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 3 + heightMain);
                                                                graphicsBuffer.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 8 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 4 + heightMain);
                                                                graphicsBuffer.DrawLine(penCheck, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 7, i * lineHeight + ((lineHeight - 14) / 2) + 9 + heightMain, offsetline + columnsItem.Width + ((checkwidth - 14) / 2) + 11, i * lineHeight + ((lineHeight - 14) / 2) + 5 + heightMain);
                                                            }
                                                        }
                                                        if (bDrawBorder)
                                                        {
                                                            graphicsBuffer.DrawRectangle(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain, checkwidth, lineHeight);
                                                        }
                                                        offsetline += checkwidth;
                                                        graphicsBuffer.DrawLine(penGrid, offsetline + columnsItem.Width, i * lineHeight + heightMain + 1, offsetline + columnsItem.Width, i * lineHeight + heightMain + lineHeight);
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        Items[row].SubItems[xt].SetChangeDel();
                                    }
                                }
                                if (bDrawBorder)
                                {
                                    graphicsBuffer.DrawRectangle(penGrid, offsetline, i * lineHeight + heightMain, columnsItem.Width, lineHeight);
                                }
                                offsetline += columnsItem.Width;
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    if (offsetline > (ClientSize.Width - scrollWidth))
                    {
                        break;
                    }
                    else
                    {
                        if (bv)
                        {
                            offsetline += columnsItem.Width + drawcheck;
                        }
                    }
                }
                xt++;
                if (!bdrawAll)
                    if (xt > col)
                        break;
            }
            // The row-header repaint in this path happens when a horizontal bar is present.
            if (bRowVis)
            {
                if (scrollHeight != 0)
                {
                    if (iCommon > row)
                        graphicsBuffer.FillRectangle(brushCommon, 0, i * lineHeight + heightMain + 1, widthMain, lineHeight);
                    else
                        graphicsBuffer.FillRectangle(brushColumn, 0, i * lineHeight + heightMain + 1, widthMain, lineHeight);
                    int widthimage = 0;
                    if (bRowsImageVis) widthimage = iRowsImageWidth;
                    if (i == 0)
                        graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, widthMain - widthimage, i * lineHeight + heightMain + 1);
                    graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight, widthMain - widthimage, i * lineHeight + heightMain + lineHeight);
                    graphicsBuffer.DrawLine(penGrid, widthMain, i * lineHeight + heightMain + 1, widthMain, i * lineHeight + heightMain + lineHeight);
                    graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, 0, i * lineHeight + heightMain + lineHeight);
                    if (bRowsImageVis)
                    {
                        if (bColorOther)
                        {
                            if ((row % 2) == 0)
                            {
                                brushDraw.Color = BackColor;
                            }
                            else
                            {
                                brushDraw.Color = colorBackAlt;
                            }
                            graphicsBuffer.FillRectangle(brushDraw, widthMain - widthimage, i * lineHeight + heightMain + 1, widthimage, lineHeight);
                        }
                        try
                        {
                        if (Items[row].ImageIndex > -1 && Items[row].ImageIndex < imTypeList.Length)
                            if (imTypeList[Items[row].ImageIndex] != null)
                            {
                                Size msize = imTypeList[Items[row].ImageIndex].Size;
                                graphicsBuffer.DrawImage(imTypeList[Items[row].ImageIndex],
                                            new Rectangle(widthMain - widthimage - 1,
                                                          i * lineHeight + 2 + heightMain,
                                                          widthimage,
                                                          lineHeight), 0, 0, msize.Width, msize.Height, GraphicsUnit.Pixel, imAttr);
                            }
                        }
                        catch { }
                        graphicsBuffer.DrawLine(penGrid, widthMain - widthimage, i * lineHeight + heightMain + 1, widthMain - widthimage, i * lineHeight + heightMain + lineHeight);
                    }
                    if (Items[row].DrawRowBorder)
                        graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight, widthMain, i * lineHeight + heightMain + lineHeight);
                    if (row > 0 && bVisAllItem && Items[row - 1].DrawRowBorder)
                        graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, widthMain, i * lineHeight + heightMain + 1);
                    graphicsBuffer.DrawString(CutText(Items[row].Text, widthMain - widthimage, true), Font, brushTextCol, new RectangleF(2, i * lineHeight + 2 + heightMain + (lineHeight - lineHeightReal) / 2, widthMain - widthimage, lineHeight));
                }
            }
            if (selectLine == row)
            {
                if(!VELRETORColors.bStyleFlat)
                    penGrid.Color = colorSelect;
                graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + 1, Width, i * lineHeight + heightMain + 1);
                graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + 2, Width, i * lineHeight + heightMain + 2);
                graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight - 1, Width, i * lineHeight + heightMain + lineHeight - 1);
                graphicsBuffer.DrawLine(penGrid, 0, i * lineHeight + heightMain + lineHeight, Width, i * lineHeight + heightMain + lineHeight);
                if(!VELRETORColors.bStyleFlat)
                    penGrid.Color = colorGrid;
            }
            if (scrollHeight != 0)
            {
                brushDraw.Color = BackColor;
                graphicsBuffer.FillRectangle(brushDraw, 0, ClientSize.Height - scrollHeight - rowgotoHeightVis, ClientSize.Width, scrollHeight + rowgotoHeightVis);
            }
            if(!bdrawAll)
                this.Invalidate(new Rectangle(0, i * lineHeight + heightMain, this.Width, lineHeight + 1));
        }
        /// <summary>
        /// Moves the selection one cell right (next) or left, or to the row end (end); check slots
        /// in CheckLabel columns count as steps. Returns true when the selection moved; false tells
        /// the Enter handler to go to the next row. With first, reaching the right end resets to
        /// the first visible column.
        /// </summary>
        private bool NextCell(bool next, bool end, bool first)
        {
            // Makes the row valid before moving: no selection picks the first (visible) row, an
            // out-of-range one the last.
            if (Items.Count > 0 && selectLine < 0)
            {
                selectLine = 0;
                if (!bVisAllItem)
                {
                    selectLine = GetSelectLineAct(0, 0, true);
                }
            }
            if (selectLine > (Items.Count - 1))
            {
                selectLine = Items.Count - 1;
                if (!bVisAllItem)
                {
                    selectLine = GetSelectLineAct(Items.Count - 1, 0, false);
                }
            }
            if (selectCol > (columns.Count - 1))
                selectCol = columns.Count - 1;
            if (selectCol < 0)
                return false;
            int selNr = selectCol;
            if (next)
            {
                int maxselect = 0;
                if (columns[selectCol].CellType == CellType.CheckLabel && columns[selectCol].ComboList != null)
                {
                    maxselect = columns[selectCol].ComboList.Count;
                }
                // Right movement first walks through the check slots, then to the next visible
                // column; a CheckLabel with 3 entries goes from slot 0 to 3 before leaving.
                if ((selectCol < (columns.Count - 1)) || (selectColTemp < maxselect))
                {
                    if (selectColTemp < maxselect)
                        selectColTemp++;
                    else
                    {
                        selNr++;
                        if (end) selNr = (columns.Count - 1);
                        if (!columns[selNr].Visible)
                        {
                            int direction = 1;
                            if (end)
                                direction = -1;
                            // Invisible columns are skipped in the move direction; if none is
                            // found the column stays.
                            while (!columns[selNr].Visible)
                            {
                                selNr += direction;
                                if (selNr < 0 || selNr >= columns.Count) break;
                            }
                            if (selNr < 0 || selNr >= columns.Count)
                                selNr = selectCol;
                            if (selNr == selectCol)
                            {
                                if (first)
                                {
                                    selNr = 0;
                                    selectColTemp = 0;
                                    if (!columns[selNr].Visible)
                                    {
                                        while (!columns[selNr].Visible)
                                        {
                                            selNr++;
                                            if (selNr < 0 || selNr >= columns.Count) break;
                                        }
                                        if (selNr < 0 || selNr >= columns.Count)
                                            selNr = selectCol;
                                    }
                                    selectCol = selNr;
                                }
                                // false lets the caller advance the row; with first the column has
                                // already been reset.
                                return false;
                            }
                        }
                        selectCol = selNr;
                        selectColTemp = 0;
                    }
                    // After a move: change event, horizontal scroll, row repaint, then the editor
                    // for the new cell.
                    CellChangeFire();
                    HScrollAuto();
                    InvalidateItem(selectLine);
                    CheckControl(selectLine, selectCol);
                    return true;
                }
                else
                {
                    if (first)
                    {
                        selNr = 0;
                        selectColTemp = 0;
                        if (!columns[selNr].Visible)
                        {
                            while (!columns[selNr].Visible)
                            {
                                selNr++;
                                if (selNr < 0 || selNr >= columns.Count) break;
                            }
                            if (selNr < 0 || selNr >= columns.Count)
                                selNr = selectCol;
                        }
                        selectCol = selNr;
                    }
                }
            }
            else
            {
                // Left movement walks the check slots down to 0, then to the previous visible
                // column; entering a CheckLabel from the right lands on slot count − 1.
                if (selectCol > 0 || selectColTemp > 0)
                {
                    if (selectColTemp > 0)
                        selectColTemp--;
                    else
                    {
                        selNr--;
                        if (end) selNr = 0;
                        if (!columns[selNr].Visible)
                        {
                            int direction = -1;
                            if (end)
                                direction = 1;
                            while (!columns[selNr].Visible)
                            {
                                selNr += direction;
                                if (selNr < 0 || selNr >= columns.Count) break;
                            }
                            if (selNr < 0 || selNr >= columns.Count) return false;
                            if (selNr == selectCol) return false;
                        }
                        selectCol = selNr;
                        if (columns[selectCol].CellType == CellType.CheckLabel && columns[selectCol].ComboList != null)
                        {
                            selectColTemp = columns[selectCol].ComboList.Count - 1;
                        }
                        else
                            selectColTemp = 0;
                    }
                    CellChangeFire();
                    HScrollAuto();
                    InvalidateItem(selectLine);
                    CheckControl(selectLine, selectCol);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// MultiTouchMove event of the control
        /// </summary>
        /// <param name="control">The control of the event</param>
        /// <param name="type">0:MouseMove, about 1,2,3... for touch actions</param>
        /// <param name="movex"></param>
        /// <param name="movey"></param>
        public override void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            try
            {
                if (type < 1)
                {
                    bTouchMoved = false;
                    moveSumY = 0;
                    saveSVValue = vscrollValue;
                    moveSumX = 0;
                    saveSHValue = hscrollValue;
                    if (type == 0 && bMouseMove == false)
                    {
                        // For this start step movex and movey carry a screen position, converted
                        // here to client coordinates.
                        Point p = this.PointToClient(new Point(movex, movey));
                        mousePoint = p;
                        if (p.Y < heightMain)
                        {
                            if (mouseMovePos == 0)
                            {
                                bool bv = false;
                                bMouseMove = false;
                                widthCol = widthMain - hscrollValue;
                                for (int i = 0; i < columns.Count; i++)
                                {
                                    bv = columns[i].Visible;
                                    if (ishowOnlyOneColumn >= 0 & bv)
                                    {
                                        bv = ishowOnlyOneColumn == i;
                                    }
                                    if (bv)
                                    {
                                        widthCol += columns[i].Width;
                                        if ((p.X >= widthCol - 5) && (p.X <= widthCol + 5))
                                        {
                                            selindex = i;
                                            bMouseMove = true;
                                            mouseMovePos = widthCol;
                                            getControlWidth = columns[selindex].Width;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return;
                }
                if (!bTouchMoved)
                {
                    if (movex != 0 || movey != 0)
                    {
                        bTouchMoved = true;
                    }
                }
                if (bMouseMove)
                {
                    // During a resize movex updates the pointer x, and the invalidate lets OnPaint
                    // draw the guide line.
                    mousePoint.X += movex;
                    if (type == 255)
                    {
                        bTouchMoved = false;
                        // Same width rule as OnMouseUp, with the same minimum.
                        if (columns[selindex].Width != (getControlWidth + mousePoint.X - mouseMovePos))
                        {
                            if ((getControlWidth + mousePoint.X - mouseMovePos) > minCellwidth)
                            {
                                columns[selindex].Width = (getControlWidth + mousePoint.X - mouseMovePos);
                            }
                            else
                            {
                                columns[selindex].Width = minCellwidth;
                            }
                            if (eColWChanged != null) eColWChanged(this, selindex);
                            ReCalculateItems(0);
                            ScrollBarOptions(true);
                            CheckControlLocation();
                            InvalidateAll();
                        }
                        mouseMovePos = 0;
                        bMouseMove = false;
                    }
                    else
                    {
                        if(movex != 0)
                            this.Invalidate();
                    }
                    return;
                }
                else if (mousePoint.Y < heightMain)
                {
                    return;
                }
                moveSumX += movex;
                moveSumY += movey;
                if (vScrollBar != null && lineHeight != 0 && bTouchMoved)
                {
                    // Vertical pan example: lineHeight 32 and a 100-pixel drag down give 3, moving
                    // the start position 3 rows back so the content follows the finger.
                    int moveval = moveSumY / lineHeight;
                    int newscrollpos = saveSVValue - moveval;
                    if (vScrollBar.Maximum > 0)
                    {
                        if (newscrollpos > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                        {
                            newscrollpos = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                        }
                    }
                    else if (newscrollpos > vScrollBar.Maximum)
                    {
                        newscrollpos = vScrollBar.Maximum;
                    }
                    if (newscrollpos < vScrollBar.Minimum)
                    {
                        newscrollpos = vScrollBar.Minimum;
                    }
                    if (newscrollpos != vScrollBar.Value)
                    {
                        vScrollBar.Value = newscrollpos;
                    }
                }
                if (hScrollBar != null && bTouchMoved)
                {
                    // Horizontal pan works in pixels, then converts to bar units; start 200 and a
                    // drag of −55 give 255 / 10 = 25.
                    int moveval = moveSumX;
                    int newscrollpos = saveSHValue - moveval;
                    newscrollpos /= 10;
                    if (hScrollBar.Maximum > 0)
                    {
                        if (newscrollpos > hScrollBar.Maximum - hScrollBar.LargeChange + 1)
                        {
                            newscrollpos = hScrollBar.Maximum - hScrollBar.LargeChange + 1;
                        }
                    }
                    else if (newscrollpos > hScrollBar.Maximum)
                    {
                        newscrollpos = hScrollBar.Maximum;
                    }
                    if (newscrollpos < hScrollBar.Minimum)
                    {
                        newscrollpos = hScrollBar.Minimum;
                    }
                    if (newscrollpos != hScrollBar.Value)
                    {
                        hScrollBar.Value = newscrollpos;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are reported through VELRETOREventClass instead of propagating to the
                // caller.
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "dlistview multitouch: " + e.Message);
            }
            // The base call is reached when none of the early returns above was taken.
            base.MultiTouchMove(control, type, movex, movey);
        }

        /// <summary>
        /// Maps the last pointer x to a column index, counting CheckLabel slots as part of their
        /// column, and raises EventClickOnColumn with it. A click past the last column reports
        /// columns.Count.
        /// </summary>
        private void GetColumsClick()
        {
            Point p;
            p = mousePoint;
            int xpos = 0;
            int columnNr = -1;
            int xclick = p.X - widthMain;
            if (xclick > -1)
            {
                xclick += hscrollValue;
                columnNr = 0;
            }
            bool bv = false;
            foreach (DataColumnItem columnsItem in columns)
            {
                bv = columnsItem.Visible;
                if (ishowOnlyOneColumn > -1 & bv)
                {
                    bv = ishowOnlyOneColumn == columnNr;
                }
                if (bv)
                {
                    xpos += columnsItem.Width;
                    if ((xpos < xclick) == false)
                    {
                        break;
                    }
                    if (columnsItem.CellType == CellType.CheckLabel)
                    {
                        int wcheckboxs = checkwidth * (columnsItem.ComboList.Count);
                        if ((xpos + wcheckboxs < xclick) == false)
                        {
                            break;
                        }
                        xpos += wcheckboxs;
                    }
                }
                columnNr++;
            }
            if (eClickCol != null) eClickCol(this, columnNr);
        }
        /// <summary>
        /// Has the Focus or the Inner Control´s again
        /// </summary>
        /// <returns>The result by true or false</returns>
        public bool GetFocused()
        {
            bool retval = false;
            try
            {
                retval = this.Focused || (textboxFocus != null && textboxFocus.Focused);
                if (!retval)
                {
                    if (textbox != null && this.Controls.Contains(textbox))
                    {
                        retval = textbox.Focused;
                    }
                    if (combobox != null && this.Controls.Contains(combobox))
                    {
                        retval = combobox.Focused;
                    }
                }
            }
            catch { }

            return retval;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            InvalidateAll();
            base.OnEnabledChanged(e);
        }
        #region mouseevent

        /// <summary>
        /// Selects the row and column under mousePoint. Focus goes to the grid, or to the hidden
        /// focus box when the grid did not take it.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (!this.Focused && !(textboxFocus != null && textboxFocus.Focused))
            {
                this.Focus();
            }
            if (!this.Focused && textboxFocus != null && !textboxFocus.Focused)
            {
                textboxFocus.Focus();
            }
            if (selectCol > columns.Count - 1) return;
            bClickIsColumn = false;
            // A click in the lowest lineHeightCap pixels of the caption-and-header area counts as
            // a header click, unless a border drag is active.
            if (mousePoint.Y >= heightMain - lineHeightCap && mousePoint.Y < heightMain && !bMouseMove)
            {
                bClickIsColumn = true;
                GetColumsClick();
            }
            // Screen line to row: line plus vscrollValue, then the hidden items before that line
            // are added.
            int y = mousePoint.Y - heightMain;
            if (y >= 0)
            {
                y = y / lineHeight + vscrollValue;
            }
            if (bMouseMove)
            {
                y = -1;
            }
            bLimitIn = false;
            if (y >= 0 && Items.Count > y)
            {
                int oldSelectLine = selectLine;
                selectLine = y;
                int hidelinesl = GetHideLinesAct(y - vscrollValue);
                selectLine += hidelinesl;
                int hidelinesc = GetHideLinesCount(oldSelectLine);
                y = mousePoint.X - widthMain;
                if (y > -1)
                {
                    y += hscrollValue;
                }
                else
                {
                    selectCol = -1;
                    if (selectLine > -1) bLimitIn = true;
                    if (selectLine != oldSelectLine)
                    {
                        CellChangeFire();
                    }
                    if (selectLine != oldSelectLine)
                        DrawItem(graphicsBuffer, oldSelectLine - hidelinesc - vscrollValue, oldSelectLine);
                    DrawItem(graphicsBuffer, selectLine - hidelinesl - vscrollValue, selectLine);
                    CheckControl(selectLine, selectCol);
                    base.OnClick(e);
                    return;
                }
                int j = 0;
                int i = 0;
                int checklen = 0;
                bool bv = false;
                // Walks the visible columns adding right edges until one reaches the click x.
                // Inside a CheckLabel's slots checklen becomes the one-based slot (edge 140, x 175
                // and slot width 30 give 2); in the text part it stays 0.
                foreach (DataColumnItem columnsItem in columns)
                {
                    bv = columnsItem.Visible;
                    if (ishowOnlyOneColumn >= 0)
                    {
                        bv = ((ishowOnlyOneColumn == i) && columnsItem.Visible);
                    }
                    if (bv)
                    {
                        j += columnsItem.Width;
                        if ((j < y) == false)
                        {
                            break;
                        }
                        if (columnsItem.CellType == CellType.CheckLabel)
                        {
                            int wcheckboxs = checkwidth * (columnsItem.ComboList.Count);
                            if ((j + wcheckboxs < y) == false)
                            {
                                checklen = (y - j) / checkwidth + 1;
                                break;
                            }
                            j += wcheckboxs;
                        }
                    }
                    i++;
                }
                bool bfire = false;
                // A click past the last column keeps the previous column and disables double-click
                // handling for rows.
                if (i < columns.Count)
                {
                    bLimitIn = true;
                    if (selectCol != i)
                    {
                        bfire = true;
                        selectCol = i;
                    }
                }
                else bLimitIn = false;
                if ((bfire || (selectLine != oldSelectLine)))
                {
                    CellChangeFire();
                }
                // The slot selection changes only in CheckLabel columns and when not read-only.
                if (selectLine > -1 && selectCol > -1 && !bReadOnly)
                    if (columns[selectCol].CellType == CellType.CheckLabel && selectColTemp != checklen)
                    {
                        selectColTemp = checklen;
                        bfire = true;
                    }
                // If the vertical scroll moved, its handler already repainted; otherwise the
                // editor is placed and, unless horizontal scrolling repainted, the changed rows
                // are redrawn.
                if (!ScrollAuto(selectLine, false, false))
                {
                    CheckControl(selectLine, selectCol);
                    if (!this.HScrollAuto())
                    {
                        if (selectLine != oldSelectLine)
                        {
                            DrawItem(graphicsBuffer, oldSelectLine - hidelinesc - vscrollValue, oldSelectLine);
                            DrawItem(graphicsBuffer, selectLine - hidelinesl - vscrollValue, selectLine);
                        }
                        else if (bfire)
                        {
                            DrawItem(graphicsBuffer, selectLine - hidelinesl - vscrollValue, selectLine);
                        }
                    }
                }
                else
                {
                    CheckControl(selectLine, selectCol);
                }
            }
            base.OnClick(e);
        }

        /// <summary>
        /// Acts on a row click or header click recorded by OnClick. Shows and focuses the open
        /// editor, raises EventDoubleClick for row-header, header and cell double clicks, and
        /// toggles CheckBox and CheckLabel cells.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            if (!bLimitIn && !bClickIsColumn) return;
            try
            {
                if (this.Controls.Contains(textbox) && !bClickIsColumn)
                {
                    bConFocus = false;
                    textbox.Visible = true;
                    textbox.Focus();
                    textbox.SelectAll();
                }
                if (this.Controls.Contains(combobox) && !bClickIsColumn)
                {
                    bConFocus = false;
                    combobox.Visible = true;
                    if (combobox.Enabled)
                    {
                        combobox.DroppedDown = true;
                    }
                    combobox.Focus();
                }
                if (selectLine > -1 && selectCol == -1)
                {
                    if (eDoubleClick != null) eDoubleClick(this, new EventArgs());
                }
                // A header double click clears the row selection before raising the event.
                if (selectCol > -1 && bClickIsColumn)
                {
                    if (selectLine > -1)
                    {
                        int oldSelect = selectLine;
                        selectLine = -1;
                        InvalidateItem(oldSelect);
                    }
                    if (eDoubleClick != null) eDoubleClick(this, new EventArgs());
                }
                if (selectLine > -1 && selectCol > -1 && columns.Count > selectCol && !bReadOnly)
                {
                    if (eDoubleClick != null) eDoubleClick(this, new EventArgs());
                    if (columns[selectCol].CellType == CellType.CheckBox)
                    {
                        // Toggle: "1" becomes 0 and any other text 1; the new value is also passed
                        // as the validation id.
                        int val = 1;
                        if (Items[selectLine].SubItems[selectCol].Text == "1")
                            val = 0;
                        if (DataCorrect(val.ToString(), val))
                        {
                            Items[selectLine].SubItems[selectCol].Text = val.ToString();
                        }
                    }
                    if (columns[selectCol].CellType == CellType.CheckLabel && selectColTemp != 0)
                    {
                        // Example: 3 entries, text "1" and slot 1: padded "001", entry 2 is
                        // checked for text, the first digit flips to give "101". Leading zeros are
                        // then trimmed, and a result of zeros is stored as "0". Entries with empty
                        // text cannot be toggled.
                        string check = Items[selectLine].SubItems[selectCol].Text;
                        check = check.PadLeft(columns[selectCol].ComboList.Count, '0');

                        int reihe = columns[selectCol].ComboList.Count - selectColTemp;
                        if (columns[selectCol].ComboList[reihe].Text != "")
                        {
                            string replace = "1";
                            if (check[selectColTemp - 1] == '1')
                                replace = "0";
                            check = check.Remove(selectColTemp - 1, 1);
                            check = check.Insert(selectColTemp - 1, replace);
                            check = check.TrimStart(new char[] { '0' });
                            if (check.Length == 0) check = "0";
                            if (DataCorrect(check, 11))
                            {
                                Items[selectLine].SubItems[selectCol].Text = check;
                            }
                        }
                    }
                }
            }
            catch (Exception et)
            {
                // The error report carries the selection and the collection sizes, and a message
                // box then shows the text.
                int drLines = -1;
                int drLineMax = -1;
                int ddrLines = -1;
                if (Items != null)
                {
                    drLines = Items.Count;
                    if (Items.Count > selectLine && selectLine > -1 && Items[selectLine].SubItems != null)
                        ddrLines=Items[selectLine].SubItems.Count;
                }
                if (columns != null)
                {
                    drLineMax = columns.Count;
                }
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, et.Message + " selL-C-2:" + selectLine + "_" + selectCol + "_" + selectColTemp + " MaxL-C-real:" + drLines + "_" + drLineMax + "_" + ddrLines);
                MessageBox.Show(et.Message);
            }
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// A new handle allows OnResize to build the buffer again.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            bCreate = true;
            base.OnHandleCreated(e);
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Disposes every drawing object and child control, and sets Items and Columns to null.
            // The assigned BindingSource is disposed as well. bCreate false stops OnResize from
            // building a new buffer. Nothing is released while the handle is only being recreated.
            if (RecreatingHandle)
            {
                base.OnHandleDestroyed(e);
                return;
            }
            bCreate = false;
            if (this.bitmapBuffer != null)
                this.bitmapBuffer.Dispose();
            this.bitmapBuffer = null;
            if (this.graphicsBuffer != null)
                this.graphicsBuffer.Dispose();
            this.graphicsBuffer = null;
            if (this.vScrollBar != null)
                this.vScrollBar.Dispose();
            this.vScrollBar = null;
            if (this.hScrollBar != null)
                this.hScrollBar.Dispose();
            this.hScrollBar = null;
            // The handlers CheckControl attached are detached before the textbox is disposed.
            if (this.textbox != null)
            {
                this.textbox.KeyDown -= new KeyEventHandler(this.textbox_KeyDown);
                textbox.KeyUp -= new KeyEventHandler(textbox_KeyUp);
                textbox.TextChanged -= new EventHandler(textbox_TextChanged);
                textbox.GotFocus -= new EventHandler(textbox_GotFocus);
                textbox.LostFocus -= new EventHandler(textbox_LostFocus);
                this.textbox.Dispose();
            }
            this.textbox = null;
            if (this.combobox != null)
            {
                combobox.KeyDown -= new KeyEventHandler(combobox_KeyDown);
                combobox.KeyUp -= new KeyEventHandler(combobox_KeyUp);
                combobox.GotFocus -= new EventHandler(combobox_GotFocus);
                combobox.LostFocus -= new EventHandler(combobox_LostFocus);
                combobox.SelectedIndexChanged -= new EventHandler(combobox_SelectedIndexChanged);
                this.combobox.Dispose();
            }
            this.combobox = null;
            if(this.labelRowGoto !=null)
                this.labelRowGoto.Dispose();
            this.labelRowGoto = null;
            if (this.panelRowGoto != null)
            {
                panelRowGoto.GotFocus-=new EventHandler(panelRowGoto_GotFocus);
                this.panelRowGoto.Dispose();
            }
            this.panelRowGoto = null;
            if (this.textboxFocus != null)
            {
                textboxFocus.GotFocus -= new EventHandler(textboxFocus_GotFocus);
                textboxFocus.LostFocus -= new EventHandler(textboxFocus_LostFocus);
                textboxFocus.KeyDown -= new KeyEventHandler(textboxFocus_KeyDown);
                textboxFocus.KeyPress -= new KeyPressEventHandler(textboxFocus_KeyPress);
                this.textboxFocus.Dispose();
            }
            this.textboxFocus = null;
            if (this.textboxRowGoto != null)
            {
                textboxRowGoto.GotFocus -= new EventHandler(textboxRowGoto_GotFocus);
                textboxRowGoto.TextChanged -= new EventHandler(textboxRowGoto_TextChanged);
                this.textboxRowGoto.Dispose();
            }
            this.textboxRowGoto = null;
            if (this.sf != null)
                this.sf.Dispose();
            this.sf = null;
            if (this.fontColumn != null)
                this.fontColumn.Dispose();
            this.fontColumn = null;
            if (this.measfont != null)
                this.measfont.Dispose();
            this.measfont = null;
            if (this.brushText != null)
                this.brushText.Dispose();
            this.brushText = null;
            if (this.brushTextSelect != null)
                this.brushTextSelect.Dispose();
            this.brushTextSelect = null;
            if (this.brushBackSelect != null)
                this.brushBackSelect.Dispose();
            this.brushBackSelect = null;
            if (this.penGrid != null)
                this.penGrid.Dispose();
            this.penGrid = null;
            if (this.penControl != null)
                this.penControl.Dispose();
            this.penControl = null;
            if (this.penCheck != null)
                this.penCheck.Dispose();
            this.penCheck = null;
            if (this.brushTextCol != null)
                this.brushTextCol.Dispose();
            this.brushTextCol = null;
            if (this.Items != null)
                this.Items.Clear();
            this.Items = null;
            if (this.columns != null)
                this.columns.Clear();
            this.columns = null;
            if (this.listID != null)
                this.listID.Clear();
            this.listID = null;
            if (this.bsource != null)
                this.bsource.Dispose();
            this.bsource = null;
            if (this.brushWhite != null)
                this.brushWhite.Dispose();
            this.brushWhite = null;
            if (this.brushDraw != null)
                this.brushDraw.Dispose();
            this.brushDraw = null;
            if (this.penWhite != null)
                this.penWhite.Dispose();
            this.penWhite = null;
            if (this.brushCommon != null)
                this.brushCommon.Dispose();
            this.brushCommon = null;
            if (this.brushColumn != null)
                this.brushColumn.Dispose();
            this.brushColumn = null;
            if (this.brushCapBack != null)
                this.brushCapBack.Dispose();
            this.brushCapBack = null;
            if (this.brushCapFore != null)
                this.brushCapFore.Dispose();
            this.brushCapFore = null;
            this.colorBackAlt = Color.Empty;
            this.colorBackMain = Color.Empty;
            this.colorSelect = Color.Empty;
            this.colorSelectActiv = Color.Empty;
            this.colorSelectInactiv = Color.Empty;
            this.strFix = null;
            this.strCaption = null;
            this.strCaptionInit = null;
            this.strMaxText = null;
            this.strRowGotoText = null;
            if(this.imAttr != null)
                this.imAttr.Dispose();
            this.imAttr = null;
            this.imTypeList = null;
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Switches the selection to the active colour and redraws the selected row, doing so only
        /// when the colour actually changes.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            bConFocus = true;
            if (colorSelect != colorSelectActiv)
            {
                bActive = true;
                colorSelect = colorSelectActiv;
                brushBackSelect.Color = colorSelectActiv;
                InvalidateItem(selectLine);
            }
            base.OnGotFocus(e);
        }
        /// <summary>
        /// Switches the selection back to the inactive colour after the base handler has run, and
        /// redraws the selected row.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            bConFocus = false;
            base.OnLostFocus(e);
            if (colorSelect != colorSelectInactiv)
            {
                bActive = false;
                colorSelect = colorSelectInactiv;
                brushBackSelect.Color = colorSelectInactiv;
                InvalidateItem(selectLine);
            }
        }
        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
        }

        /// <summary>
        /// Mouse moves generated from touch are left to the touch handlers. In the header it looks
        /// for a column border to offer resizing while no button is down; in the rows it
        /// drag-scrolls by row difference and pixel difference while pressed.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (MouseEventFromTouch) return;
            mousePoint = new Point(e.X, e.Y);
            if (e.Y < heightMain)
            {
                if (mouseMovePos == 0 && bDown==false)
                {
                    bMouseMove = false;
                    bool bv = false;
                    widthCol = widthMain - hscrollValue;
                    for (int i = 0; i < columns.Count; i++)
                    {
                        bv = columns[i].Visible;
                        if (ishowOnlyOneColumn >= 0 & bv)
                        {
                            bv = ishowOnlyOneColumn == i;
                        }

                        if (bv)
                        {
                            widthCol += columns[i].Width;
                            if ((e.X > widthCol - 5) && (e.X < widthCol + 5))
                            {
                                selindex = i;
                                bMouseMove = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                int curindex = (e.Y - heightMain) / lineHeight + vscrollValue;
                if ((oldIndex != curindex) && (bDown))
                {
                    ScrollMove(oldIndex - curindex);
                }
                if (bDown)
                {
                    ScrollMoveX(e.X + hscrollValue - oldX);
                }
                if (mouseMovePos == 0)
                {
                    bMouseMove = false;
                }
            }
            // During a resize each move repaints so OnPaint draws the guide line at the pointer.
            if (mouseMovePos != 0) this.Invalidate();
            base.OnMouseMove(e);
            if (bMouseMove)
            {
                // The west-east sizing cursor is set through WinCEAPI while the pointer is over a
                // border.
                WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, WinCEAPI.IDC_SIZEWE));
            }
            else
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Starts a resize when the pointer is over a border, recording its x and the column width;
        /// otherwise records the row and content x for drag scrolling.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            mousePoint = new Point(e.X, e.Y);
            if (IsTouchEvent && MouseEventFromTouch) return;
            bDown = true;
            if (bMouseMove)
            {
                mouseMovePos = widthCol;
                getControlWidth = columns[selindex].Width;
                WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, WinCEAPI.IDC_SIZEWE));
            }
            else
            {
                mousePoint = new Point(e.X, e.Y);
                int y = e.Y - heightMain;
                oldX = e.X + hscrollValue;
                if (y >= 0)
                {
                    oldIndex = y / lineHeight + vscrollValue;
                }

            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Ends a resize: width = start width + (release x − border x), at least minCellwidth; 60
        /// grabbed at 150 and released at 100 gives 10. Then the event fires, content width and
        /// bars are recomputed, the editor realigned and the buffer repainted.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            bDown = false;
            if (IsTouchEvent && MouseEventFromTouch) return;
            if (bMouseMove)
            {
                if (columns[selindex].Width != (getControlWidth + e.X - mouseMovePos))
                {
                    if ((getControlWidth + e.X - mouseMovePos) > minCellwidth)
                    {
                        columns[selindex].Width = (getControlWidth + e.X - mouseMovePos);
                    }
                    else
                    {
                        columns[selindex].Width = minCellwidth;
                    }
                    if (eColWChanged != null) eColWChanged(this, selindex);
                    ReCalculateItems(0);
                    ScrollBarOptions(true);
                    CheckControlLocation();
                    InvalidateAll();
                }
                mouseMovePos = 0;
                bMouseMove = false;
            }
            mouseMovePos = 0;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Primary contact only: same preparation as OnMouseDown, also searching the header for a
        /// border to resize.
        /// </summary>
        protected override void OnTouchDown(TouchEventArgs e)
        {
            if (e.IsPrimaryContact)
            {
                bDown = true;
                mouseMovePos = 0;
                bMouseMove = false;
                mousePoint = PointToClient(e.Location);
                int y = mousePoint.Y - heightMain;
                oldX = mousePoint.X + hscrollValue;
                if (y >= 0)
                {
                    oldIndex = y / lineHeight + vscrollValue;
                }
                
                if (mousePoint.Y < heightMain)
                {
                    if (mouseMovePos == 0)
                    {
                        bool bv = false;
                        bMouseMove = false;
                        widthCol = widthMain - hscrollValue;
                        for (int i = 0; i < columns.Count; i++)
                        {
                            bv = columns[i].Visible;
                            if (ishowOnlyOneColumn >= 0 & bv)
                            {
                                bv = ishowOnlyOneColumn == i;
                            }
                            if (bv)
                            {
                                widthCol += columns[i].Width;
                                if ((mousePoint.X > widthCol - 5) && (mousePoint.X < widthCol + 5))
                                {
                                    selindex = i;
                                    bMouseMove = true;
                                    mouseMovePos = widthCol;
                                    getControlWidth = columns[selindex].Width;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            base.OnTouchDown(e);           
        }

        /// <summary>
        /// Primary contact only: finishes a resize with the same width rule as OnMouseUp.
        /// </summary>
        protected override void OnTouchUp(TouchEventArgs e)
        {
            if (e.IsPrimaryContact)
            {
                bDown = false;
                mousePoint = PointToClient(e.Location);
                if (bMouseMove)
                {
                    if (columns[selindex].Width != (getControlWidth + mousePoint.X - mouseMovePos))
                    {
                        if ((getControlWidth + mousePoint.X - mouseMovePos) > minCellwidth)
                        {
                            columns[selindex].Width = (getControlWidth + mousePoint.X - mouseMovePos);
                        }
                        else
                        {
                            columns[selindex].Width = minCellwidth;
                        }
                        if (eColWChanged != null) eColWChanged(this, selindex);
                        ReCalculateItems(0);
                        ScrollBarOptions(true);
                        CheckControlLocation();
                        InvalidateAll();
                    }
                    mouseMovePos = 0;
                    bMouseMove = false;
                }
            }
            base.OnTouchUp(e);
        }

        /// <summary>
        /// While the textbox editor is shown and writable, a typed character replaces its text.
        /// Without AllEnabled, digits pass, '.' or ',' become "." if decimals are allowed, '-' or
        /// 'm' become "-", 'i' or 'I' become "I", and others are dropped.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (this.Controls.Contains(textbox) && textbox.Visible && !textbox.ReadOnly)
            {
                string check = e.KeyChar.ToString();
                if (!textbox.AllEnabled)
                {
                    if (e.KeyChar >= '0' && e.KeyChar <= '9')
                    {
                    }
                    else if (e.KeyChar == '.' || e.KeyChar == ',')
                    {
                        if (!textbox.VisibleDecimal)
                            check = "";
                        else
                            check = ".";
                    }
                    else if (e.KeyChar == '-' || e.KeyChar == 'm')
                    {
                        if (!textbox.VisibleNegative)
                            check = "";
                        else
                            check = "-";
                    }
                    else if (e.KeyChar == 'i' || e.KeyChar == 'I')
                    {
                        if (!textbox.VisibleIncrement)
                            check = "";
                        else
                            check = "I";
                    }
                    else
                        check = "";
                }
                if (check.Length > 0)
                {
                    // The caret moves to the end so further typing in the textbox appends.
                    textbox.Text = check;
                    textbox.SelectionStart = textbox.Text.Length;
                    return;
                }
            }
            else
            {
                base.OnKeyPress(e);
            }
        }

        /// <summary>
        /// Keyboard navigation and editing. Exceptions are swallowed, and the base handler runs
        /// afterwards except when an editor was just opened.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                // With SearchNextNoLabel, a letter or digit key on a LabelString cell jumps to the
                // next visible non-label column, wrapping to the start.
                if (bSearchNextNoLabel && (int)e.KeyCode >= 48 && (int)e.KeyCode <= 90 && selectCol > -1 && columns.Count > selectCol && (int)columns[selectCol].CellType == (int)CellType.LabelString)
                {
                    int selCol = -1;
                    bool bv = false;
                    for (int i = selectCol + 1; i < columns.Count; i++)
                    {
                        bv = columns[i].Visible;
                        if (ishowOnlyOneColumn >= 0)
                        {
                            bv = ((ishowOnlyOneColumn == i) && columns[i].Visible);
                        }
                        if ((int)columns[i].CellType != (int)CellType.LabelString && bv)
                        {
                            selCol = i;
                            break;
                        }
                    }
                    if (selCol == -1)
                    {
                        for (int i = 0; i < selectCol; i++)
                        {
                            bv = columns[i].Visible;
                            if (ishowOnlyOneColumn >= 0)
                            {
                                bv = ((ishowOnlyOneColumn == i) && columns[i].Visible);
                            }
                            if ((int)columns[i].CellType != (int)CellType.LabelString && bv)
                            {
                                selCol = i;
                                break;
                            }
                        }
                    }
                    if (selCol > -1)
                    {
                        selectCol = selCol;
                        CheckControl(selectLine, selectCol);
                        HScrollAuto();
                    }
                }
                // A non-navigation key with the textbox hidden opens it, selecting its text and
                // clearing it when writable.
                if (this.Controls.Contains(textbox) && !textbox.Visible && e.KeyCode != Keys.Escape && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Left && e.KeyCode != Keys.Home && e.KeyCode != Keys.End && e.KeyCode != Keys.Right && e.KeyCode != Keys.Next && e.KeyCode != Keys.Prior && e.KeyCode != Keys.Tab && e.KeyCode != Keys.Return && e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.F11)
                {
                    bConFocus = false;
                    textbox.Visible = true;
                    textbox.Focus();
                    textbox.SelectAll();
                    if (!textbox.ReadOnly)
                    {
                        textbox.Text = "";
                    }
                    return;
                }
                else if (this.Controls.Contains(combobox) && !combobox.Visible && e.KeyCode != Keys.Escape && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Left && e.KeyCode != Keys.Home && e.KeyCode != Keys.End && e.KeyCode != Keys.Right && e.KeyCode != Keys.Next && e.KeyCode != Keys.Prior && e.KeyCode != Keys.Tab && e.KeyCode != Keys.Return && e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.F11)
                {
                    bConFocus = false;
                    combobox.Visible = true;
                    combobox.Focus();
                    WinCEAPI.SendMessage(combobox.Handle, WinCEAPI.WM_CHAR, e.KeyValue, 0);
                    return;
                }
                else if (e.KeyCode == Keys.Return && e.Alt == false)
                {
                    if (Items.Count == 0)
                    {
                        return;
                    }
                    int temp = selectCol;
                    // Enter with EnterToNext tries the next cell first; at the row end, or without
                    // EnterToNext, it moves down one row, wrapping from the last row to row 0.
                    if (!bEnterToNext || !NextCell(true, false, true))
                    {
                        int oldselectLine = selectLine;
                        if (selectLine < 0)
                        {
                            selectLine = 0;
                        }
                        else
                            if (selectLine < Items.Count - 1)
                            {
                                selectLine++;
                            }
                            else
                            {
                                selectLine = 0;
                            }
                        if (!bVisAllItem)
                        {
                            // With hidden rows the next visible row after the old one is taken
                            // instead.
                            selectLine = GetSelectLineAct(oldselectLine, 1, true);
                        }
                        CellChangeFire();
                        if (temp != selectCol)
                        {
                            HScrollAuto();
                        }
                        if (!ScrollAuto(selectLine, false, false))
                        {
                            InvalidateItem(oldselectLine);
                            InvalidateItem(selectLine);
                        }
                        CheckControl(selectLine, selectCol);
                    }
                }
                else if (e.KeyCode == Keys.Space && selectLine > -1 && selectCol > -1 && columns.Count > selectCol && !bReadOnly)
                {
                    if (columns[selectCol].CellType == CellType.CheckBox)
                    {
                        int val = 1;
                        if (Items[selectLine].SubItems[selectCol].Text == "1")
                            val = 0;
                        if (DataCorrect(val.ToString(), val))
                        {
                            Items[selectLine].SubItems[selectCol].Text = val.ToString();
                            InvalidateItem(selectLine);
                        }
                    }
                    if (columns[selectCol].CellType == CellType.CheckLabel && selectColTemp != 0)
                    {
                        string check = Items[selectLine].SubItems[selectCol].Text;
                        check = check.PadLeft(columns[selectCol].ComboList.Count, '0');

                        int reihe = columns[selectCol].ComboList.Count - selectColTemp;
                        if (columns[selectCol].ComboList[reihe].Text != "")
                        {
                            string replace = "1";
                            if (check[selectColTemp - 1] == '1')
                                replace = "0";
                            check = check.Remove(selectColTemp - 1, 1);
                            check = check.Insert(selectColTemp - 1, replace);
                            check = check.TrimStart(new char[] { '0' });
                            if (check.Length == 0) check = "0";
                            if (DataCorrect(check, 11))
                            {
                                Items[selectLine].SubItems[selectCol].Text = check;
                                InvalidateItem(selectLine);
                            }
                        }
                    }
                }
                else if (e.KeyCode == Keys.Up && selectLine > 0)
                {
                    int oldselectLine = selectLine;
                    selectLine--;
                    if (!bVisAllItem)
                    {
                        selectLine = GetSelectLineAct(selectLine, 0, false);
                    }
                    CellChangeFire();
                    if (!ScrollAuto(selectLine, false, false))
                    {
                        InvalidateItem(oldselectLine);
                        InvalidateItem(selectLine);
                    }
                    CheckControl(selectLine, selectCol);
                }
                else if (e.KeyCode == Keys.Down && selectLine < Items.Count - 1)
                {
                    int oldselectLine = selectLine;
                    selectLine++;
                    if (oldselectLine < 0)
                    {
                        selectLine = 0;
                    }
                    if (!bVisAllItem)
                    {
                        selectLine = GetSelectLineAct(selectLine, 0, true);
                    }
                    CellChangeFire();
                    if (!ScrollAuto(selectLine, false, false))
                    {
                        InvalidateItem(oldselectLine);
                        InvalidateItem(selectLine);
                    }
                    CheckControl(selectLine, selectCol);
                }
                else if (e.KeyCode == Keys.Left)
                {
                    NextCell(false, false, false);
                }
                else if (e.KeyCode == Keys.Right)
                {
                    NextCell(true, false, false);
                }
                else if (e.KeyCode == Keys.Next && e.Control == false && selectLine < Items.Count - 1)
                {
                    // Page down moves lineNumber − 1 rows; from row 5 with 7 lines that is row 11,
                    // or the last row when that passes the end.
                    int oldselectLine = selectLine;
                    if (bVisAllItem)
                    {
                        if ((selectLine + lineNumber - 1) < Items.Count)
                        {
                            selectLine += lineNumber - 1;
                        }
                        else
                        {
                            selectLine = Items.Count - 1;
                        }
                    }
                    else
                    {
                        selectLine = GetSelectLineAct(oldselectLine, lineNumber-1, true);
                    }

                    CellChangeFire();
                    if (!ScrollAuto(selectLine, false, false))
                    {
                        InvalidateItem(oldselectLine);
                        InvalidateItem(selectLine);
                    }
                    CheckControl(selectLine, selectCol);
                }
                else if (e.KeyCode == Keys.Prior && e.Control == false && selectLine > 0)
                {
                    // Page up subtracts lineNumber − 1 when the row is above lineNumber + 1; row
                    // 20 with 7 lines gives 14, row 8 gives 0.
                    int oldselectLine = selectLine;
                    if (bVisAllItem)
                    {
                        if ((selectLine - lineNumber - 1) > 0)
                        {
                            selectLine -= lineNumber - 1;
                        }
                        else
                        {
                            selectLine = 0;
                        }
                    }
                    else
                    {
                        selectLine = GetSelectLineAct(oldselectLine, lineNumber - 1, false);
                    }


                    CellChangeFire();
                    if (!ScrollAuto(selectLine, false, false))
                    {
                        InvalidateItem(oldselectLine);
                        InvalidateItem(selectLine);
                    }
                    CheckControl(selectLine, selectCol);
                }
                else if (e.KeyCode == Keys.Home)
                {
                    // Ctrl+Home goes to the first (visible) row; Home alone goes to the first
                    // column.
                    if (e.Control == true)
                    {
                        if (selectLine != 0)
                        {
                            int oldselectLine = selectLine;
                            selectLine = 0;
                            if (!bVisAllItem)
                            {
                                selectLine = GetSelectLineAct(0, 0, true);
                            }
                            CellChangeFire();
                            if (!ScrollAuto(selectLine, false, false))
                            {
                                InvalidateItem(oldselectLine);
                                InvalidateItem(selectLine);
                            }
                            CheckControl(selectLine, selectCol);
                        }
                    }
                    else
                    {
                        NextCell(false, true, false);
                    }
                }
                else if (e.KeyCode == Keys.End)
                {
                    // Ctrl+End goes to the last (visible) row; End alone goes to the last column.
                    if (e.Control == true)
                    {
                        if (selectLine != (Items.Count - 1))
                        {
                            int oldselectLine = selectLine;
                            selectLine = Items.Count - 1;
                            if (!bVisAllItem)
                            {
                                selectLine = GetSelectLineAct(Items.Count - 1, 0, false);
                            }

                            CellChangeFire();
                            if (!ScrollAuto(selectLine, false, false))
                            {
                                InvalidateItem(oldselectLine);
                                InvalidateItem(selectLine);
                            }
                            CheckControl(selectLine, selectCol);
                        }
                    }
                    else
                    {
                        NextCell(true, true, false);
                    }
                }
            }
            catch
            {

            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        #endregion
        /// <summary>
        /// Copies the buffer, then draws the resize guide line at the pointer, or at the minimum
        /// position when the column would become 2 pixels or narrower.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            bPaint = true;
            e.Graphics.DrawImage(bitmapBuffer, 0, 0);
            if (bMouseMove && mouseMovePos != 0)
            {
                if ((getControlWidth + mousePoint.X - mouseMovePos) > 2)
                {
                    e.Graphics.DrawLine(penControl, mousePoint.X, heightMain, mousePoint.X, ClientSize.Height);
                }
                else
                {
                    // Example: border 150 and width 60 keep the line at 150 − 60 + 2 = 92.
                    e.Graphics.DrawLine(penControl, (mouseMovePos - getControlWidth) + 2, heightMain, (mouseMovePos - getControlWidth) + 2, ClientSize.Height);
                }
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// The buffer covers the client area, so the background is not painted separately.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the buffer at the new size, recomputes lines, places the bars and row-goto
        /// strip, and repaints. The size is kept at least 10 by 10, and no buffer is built after
        /// the handle was destroyed.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (oldWidth != Width || oldHeight != Height)
            {
                oldWidth = Width;
                oldHeight = Height;
                if (bitmapBuffer != null)
                {
                    bitmapBuffer.Dispose();
                    bitmapBuffer = null;
                }
                if (graphicsBuffer != null)
                {
                    graphicsBuffer.Dispose();
                    graphicsBuffer = null;
                }
                if (Width < 10) Width = 10;
                if (Height < 10) Height = 10;
                if (bCreate)
                {
                    bitmapBuffer = new Bitmap(Width, Height);
                    graphicsBuffer = Graphics.FromImage(bitmapBuffer);
                }
                SetLineNumber();
                if (hScrollBar != null)
                {
                    hScrollBar.Bounds = new Rectangle(widthMain, Height - scrollsize - rowgotoHeightVis, ClientSize.Width - scrollWidth - widthMain, scrollsize);
                }
                if (vScrollBar != null)
                {
                    int vscrollDist = 0;
                    if (bVisCaption) vscrollDist = lineHeightCap;
                    if (!ScrollBarVTop)
                        vscrollDist = heightMain;
                    vScrollBar.Bounds = new Rectangle(Width - scrollsize, vscrollDist, scrollsize, Height - vscrollDist - scrollHeight - rowgotoHeightVis);
                    // ScrollBarOptions runs after the bounds change because row and column fit
                    // depend on the new size.
                    ScrollBarOptions(true);
                }
                if (panelRowGoto != null && textboxRowGoto != null)
                {
                    panelRowGoto.Bounds = new Rectangle(0, Height - textboxRowGoto.Height, Width, textboxRowGoto.Height);
                }
                base.OnResize(e);
                InvalidateAll();
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// A value indicating whether managed resources should
        /// be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components; the drawing objects are released in
            // OnHandleDestroyed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Required method for Designer support <c> do not</c> modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
        #endregion

        /// <summary>
        /// Datacollection class for one cell.
        /// </summary>
        public class DataComboListItem
        {
            /// <summary>
            /// One combo or check entry: display Text, an ID passed to validation when the entry is
            /// chosen, and an optional Image drawn in the owner-drawn list.
            /// </summary>
            public string Text = "";
            public int ID;
            public Image Image;
            public DataComboListItem()
            {
                Text = "";
                ID = 0;
                Image = null;
            }
            public DataComboListItem(string item)
            {
                Text = item;
                ID = 0;
                Image = null;
            }
            public DataComboListItem(string item, int id)
            {
                Text = item;
                ID = id;
                Image = null;
            }
            public DataComboListItem(string item, int id, Image im)
            {
                Text = item;
                ID = id;
                Image = im;
            }
        }

        /// <summary>
        /// Datacollection class for one cell.
        /// </summary>
        public class DataComboList : List<DataComboListItem>
        {
            /// <summary>
            /// Add overloads build entries from text, ID and image.
            /// </summary>
            public new void Add(DataComboListItem item)
            {
                base.Add(item);
            }
            public void Add(string text)
            {
                DataComboListItem newitem = new DataComboListItem(text);
                base.Add(newitem);
            }
            public void Add(string text, int id)
            {
                DataComboListItem newitem = new DataComboListItem(text, id);
                base.Add(newitem);
            }
            public void Add(string text, int id, Image im)
            {
                DataComboListItem newitem = new DataComboListItem(text, id, im);
                base.Add(newitem);
            }
        }

        /// <summary>
        /// Datacollection class for the rows.
        /// </summary>
        public class DataListViewItemCollection : List<DataListViewItem>
        {
            /// <summary>
            /// Row list that forwards row change events as (row, column) pairs; the two Add
            /// overloads attach the handler, other List methods do not.
            /// </summary>
            public delegate void EventValueChangeDelegate(object sender, int row, int col);
            private EventValueChangeDelegate _r;

            public new void Add(DataListViewItem data)
            {
                if(data != null)
                data.EventValueChange += new DataListViewItem.EventValueChangeDelegate(item_EventValueChange);
                base.Add(data);
            }
            public void Add(string text)
            {
                DataListViewItem data = new DataListViewItem(text);
                data.EventValueChange += new DataListViewItem.EventValueChangeDelegate(item_EventValueChange);
                base.Add(data);
            }

            void item_EventValueChange(object sender, int index)
            {
                // Finds the row by IndexOf, a linear search; an item no longer in the list gives
                // row -1.
                int row = this.IndexOf((DataListViewItem)sender);
                if (_r != null)
                {
                    _r(this, row, index);
                }
            }
            public event EventValueChangeDelegate EventValueChange
            {
                add { _r += value; }
                remove { _r -= value; }
            }
        }

        /// <summary>
        /// Datacollection class for columns.
        /// </summary>
        public class DataColumnItem
        {
            /// <summary>
            /// Column definition: width (default 60, at least minCellwidth), visibility, header
            /// text, optional format string, alignment, cell type and the list used by combo,
            /// check-label and textbox options.
            /// </summary>
            public int Width
            {
                get
                {
                    return width;
                }
                set
                {
                    // Example: 4 becomes 10.
                    if (value < minCellwidth)
                        width = minCellwidth;
                    else
                        width = value;
                }
            }

            private int width = 60;
            public bool Visible = true;
            public string Text = "";
            public string TextFormat = "";
            public TextAlignH TextAlign;
            public CellType CellType;
            public DataComboList ComboList = new DataComboList();
        }

        /// <summary>
        /// Datacollection class for columns.
        /// </summary>
        public class DataColumnItemCollection : List<DataColumnItem>
        {
            /// <summary>
            /// for further features
            /// </summary>
            /// <param name="data"></param>
            public new void Add(DataColumnItem data)
            {
                base.Add(data);
            }
            public void Add(string text)
            {
                DataColumnItem newcol = new DataColumnItem();
                newcol.Text = text;
                base.Add(newcol);
            }
            public void Add(string text, CellType cellType)
            {
                DataColumnItem newcol = new DataColumnItem();
                newcol.Text = text;
                newcol.CellType = cellType;
                base.Add(newcol);
            }
        }

        /// <summary>
        /// Delegate-Funktion for the Validating Event
        /// </summary>
        /// <param name="sender">ist das exportierende Objekt</param>
        /// <param name="value">ist der Wert vom Control</param>
        /// <param name="id">entspricht dem DatalistviewItem.DataElementId</param>
        /// <param name="e">Cancel=true, die Übernahme ist canceled</param>
        public delegate void CancelDataEventHandler(object sender, string value, int id, int row, int col, CancelEventArgs e);


        /// <summary>
        /// Smallest column width in pixels, used by the Width setter, AddButton and drag resizing.
        /// </summary>
        private static readonly int minCellwidth = 10;
        /// <summary>
        /// For draw too the empty area behind the lines for move the scroll bar 
        /// </summary>
        public class SeparatorItem
        {
            /// <summary>
            /// Wraps an object and shows its ToString text, falling back to the type name when the
            /// object is null.
            /// </summary>
            private object data;
            public SeparatorItem(object data)
            {
                this.data = data;
            }

            public override string ToString()
            {
                if (data != null)
                    return data.ToString();
                else
                    return base.ToString();
            }
        }
    }
}
