/*
 * Draws and handles input for the scrolling row area of a MultiListView. Rows are painted into an
 * off-screen bitmap that OnPaint copies to the screen, and each row gets an icon chosen from its
 * folder, drive type or file extension, with its text laid out under the parent's header columns.
 * The vertical scroll bar's value, mirrored in vscrollValue, is the index of the first visible
 * item, so every hit test computes Y / lineHeight + vscrollValue. Mouse, touch and multi-touch
 * handlers record the pressed row and the scroll value at the press; OnClick and OnDoubleClick
 * compare these to decide between focusing, toggling, range selection and firing activation events
 * on the parent. Line height and visible row count are recomputed when the font, icon settings or
 * size change, and ScrollBarOptions then resizes the bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Wird im MultiListView benötigt für die Ausgabe und Scroll der einzelnen ListView-Lines
    /// </summary>
    public class ItemArea : TouchEventControl
    {
        ///<summary>Leftside at icon clicked</summary>
        private bool bClickAtIcon = false;
        private int iscrollchangeAtDown = 0;    // change vScroll.Value value at mousedown to mouseup
        /// <summary>
        /// Scroll value captured at mouse or touch down; vScrollBar_ValueChanged subtracts it from
        /// the current value to fill iscrollchangeAtDown.
        /// </summary>
        private int iVscrollAtDown = 0;
        /// <summary>
        /// Sum of vertical multi-touch deltas since the touch started; divided by lineHeight, it
        /// gives how many rows to scroll away from saveSValue.
        /// </summary>
        private int moveSumY;
        /// <summary>
        /// Scroll bar value at touch start, the base that touch scrolling is measured from.
        /// </summary>
        private int saveSValue;
        private bool bstarttouch = false;
        private bool bTouchMoved = false;
        private bool bCopyGesture = false;
        private bool bIsSendCopy = false;
        private bool bLeftSide = true;
        private bool bshift;
        private bool bctrl;
        /// <summary>
        /// Copy of vScrollBar.Value, the index of the item in the top visible row; hit tests and
        /// drawing all add it to a row number.
        /// </summary>
        private int vscrollValue;
        private bool bDown;
        /// <summary>
        /// True while ScrollBarOptions changes the bar itself, so vScrollBar_ValueChanged does not
        /// count those changes as a user scroll.
        /// </summary>
        private bool bset;
        /// <summary>
        /// True when lineNumber was rounded up from Height / lineHeight, so the last counted row is
        /// only partly visible.
        /// </summary>
        private bool bPlusLine;
        /// <summary>
        /// Anchor item index for range selection and drag scrolling; with Shift held it is the
        /// focused index instead of the pressed one.
        /// </summary>
        private int oldIndex;
        private int indexFocused = -1;
        /// <summary>
        /// Item index under the last press, or -1 when the press fell below the last item; a click
        /// only focuses when its row equals this.
        /// </summary>
        private int indexDown = -1;
        /// <summary>
        /// Static, so turning icon-click selection off affects every ItemArea at once.
        /// </summary>
        public static bool EnableSelectClickIcon = true;
        private bool bIconBig = false;
        private int oldWidth;
        private int oldHeight;
        private Bitmap bitmapBuffer = null;
        private Graphics graphicsBuffer = null;
        /// <summary>
        /// lineHeight is the row pitch in pixels, raised to the icon size when icons are shown;
        /// lineHeightReal keeps the measured text height for centering the text in the row.
        /// </summary>
        private int lineHeight, lineHeightReal;
        /// <summary>
        /// Number of rows that fit the control height, rounded to nearest, so it may include one
        /// partial row.
        /// </summary>
        private int lineNumber;
        /// <summary>
        /// Icon width in pixels: 0 with icons off, 16 for small icons, 32 for big ones; it is also
        /// the left indent of the text and of the focus bar.
        /// </summary>
        private int iIco = 16;
        private bool bIcons = true;
        private readonly int scrollsize = Config.SizeScroll;
        NCTVScrollBar vScrollBar = null;
        private MultiListView theParent;
        /// <summary>
        /// Item index hit by the last OnClick; OnDoubleClick fires activation only when it hits the
        /// same index, then resets this to -1.
        /// </summary>
        private int clickIndex = -1;
        private Color colorSelect = Color.Blue;
        private Color colorInSelect = Color.CadetBlue;
        private Point mousePoint, savePoint;
        private SolidBrush textBrush = new SolidBrush(Color.Black),
            whiteBrush = new SolidBrush(Color.White),
            selectBrush = new SolidBrush(Color.Blue),
            focusBrush = new SolidBrush(Color.Red);
        /// <summary>
        /// Colour key set in the constructor so the background colour of the folder bitmap is drawn
        /// transparent for every icon.
        /// </summary>
        private ImageAttributes imageAttr = new ImageAttributes();
        private bool bActiv = false;
        public List<MultiListViewItem> Items = new List<MultiListViewItem>();

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Abfrage, ob der Inhalt verrückt wurde
        /// </summary>
        public bool GetTouchMoved
        {
            // Set once a multi-touch move reports a non-zero delta and cleared at touch start and
            // touch end.
            get { return bTouchMoved; }
        }

        /// <summary>
        /// Ausgabe anstossen
        /// </summary>
        public void RefreshItemControl()
        {
            // Bar ranges are set before the redraw so vscrollValue is already clamped when
            // DrawItems reads it.
            ScrollBarOptions();
            InvalidateAll();
        }

        /// <summary>
        /// Ist das Control aktiv, wo der Fokus liegt
        /// </summary>
        public bool Active
        {
            get
            {
                return bActiv;
            }
            set
            {
                // Repaints only on a real change; the focused row is redrawn because DrawItem
                // picks its highlight colour from this flag.
                if (bActiv != value)
                {
                    bActiv = value;
                    if (theParent != null && theParent.FocusedItem != null)
                        InvalidateItem(theParent.FocusedItem);
                }
            }
        }

        /// <summary>
        /// Maximale Zeilenanzahl abfragen
        /// </summary>
        /// <returns></returns>
        public int GetLineMax()
        {
            // With a partial last row counted, only lineNumber - 1 rows are fully visible.
            if (bPlusLine)
                return lineNumber - 1;
            return lineNumber;
        }

        /// <summary>
        /// Zeilenhöhe abfragen
        /// </summary>
        public int GetLineHeight { get { return lineHeight; } }

        /// <summary>
        /// Welches Item ist Aktiv
        /// </summary>
        public int GetIndexFocused { get { return indexFocused; } }

        /// <summary>
        /// Bereich markieren
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void Select(int start, int end)
        {
            // Out-of-range indices return without changing anything.
            if (start < 0 || end < 0 || start >= Items.Count || end >= Items.Count)
                return;                                                                                 // Just in Case u believe it
            try
            {
                // A single index toggles that item; a range copies the start item's current state
                // onto the other items without toggling the start item itself.
                if (start == end)
                    Items[start].Selected = !Items[start].Selected;
                // Example: Select(2, 5) sets items 3 to 5 to the state of item 2; Select(5, 2)
                // sets items 2 to 4 to the state of item 5.
                if (start < end)
                {
                    for (int i = start + 1; i <= end; i++)
                        Items[i].Selected = Items[start].Selected;
                }
                else
                {
                    for (int i = end; i < start; i++)
                        Items[i].Selected = Items[start].Selected;
                }
            }
            catch (Exception e)
            {
                // Any exception is reported through the application message event with the two
                // indices instead of being thrown.
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "Dir:" + start + "/" + end + " " + e.Message);
            }
        }

        /// <summary>
        /// Setzen der Schrift
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }

            set
            {
                // On the CE platform the font is only replaced, and rows recomputed, when name,
                // size or style differ; on other platforms every set recomputes.
                if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
                {
                    base.Font = value;
                    SetLineNumber();
                }
            }
        }

        /// <summary>
        /// Lineheight autocalc
        /// </summary>
        private void SetLineNumber()
        {
            // Row height comes from measuring a short sample string in the current font on the
            // buffer graphics, so graphicsBuffer must exist when this runs.
            lineHeight = (int)graphicsBuffer.MeasureString("Wy", Font).Height;
            lineHeightReal = lineHeight;
            // With icons on, rows are at least as tall as the icon: 16 pixels, or 32 for big
            // icons; lineHeightReal keeps the text height so DrawItem can center text in the
            // taller row.
            if (bIcons)
            {
                if (lineHeight < 16) lineHeight = 16;
                if (bIconBig && lineHeight < 32) lineHeight = 32;
            }
            CalculateLineNumber();
            RefreshItemControl();
        }

        /// <summary>
        /// Computes how many rows fit, rounded to nearest, and flags with bPlusLine whether that
        /// count was rounded up. Example with lineHeight 16: Height 100 gives 6.25, so 6 rows and
        /// no partial row; Height 110 gives 6.875, so 7 rows and bPlusLine true.
        /// </summary>
        private void CalculateLineNumber()
        {
            // A zero line height leaves lineNumber and bPlusLine unchanged instead of dividing by
            // zero.
            if (lineHeight != 0)
            {
                int xlineNumber = (this.Height / lineHeight);
                // Convert.ToInt32 rounds half to even, so Height 104 with lineHeight 16 (6.5)
                // gives 6 and Height 120 (7.5) gives 8.
                lineNumber = Convert.ToInt32((float)this.Height / (float)lineHeight);
                if (xlineNumber != lineNumber)
                    bPlusLine = true;
                else bPlusLine = false;
            }
        }

        /// <summary>
        /// Icons an oder aus
        /// </summary>
        public bool EnableIcons
        {
            get { return bIcons; }
            set
            {
                // iIco follows both flags: 0 when icons are off, otherwise 16 or 32 depending on
                // EnableIconsBig; row height is then recomputed.
                if (bIcons != value)
                {
                    bIcons = value;
                    if (value)
                    {
                        iIco = 16;
                        if (bIconBig) iIco = 32;
                    }
                    else
                        iIco = 0;
                    SetLineNumber();
                }
            }
        }

        /// <summary>
        /// Icons gross ja nein
        /// </summary>
        public bool EnableIconsBig
        {
            get { return bIconBig; }
            set
            {
                // Changing the big flag while icons are off keeps iIco at 0 but still recomputes
                // the row height.
                if (bIconBig != value)
                {
                    bIconBig = value;
                    if (bIcons)
                    {
                        iIco = 16;
                        if (bIconBig) iIco = 32;
                    }
                    else
                        iIco = 0;
                    SetLineNumber();
                }
            }
        }

        /// <summary>
        /// Wenn es eine Änderung gibt
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Buffers and row count are only rebuilt when the size really changed.
            if (oldWidth != this.Width || oldHeight != this.Height)
            {
                oldWidth = this.Width;
                oldHeight = this.Height;
                // The old bitmap and its Graphics are released before a new pair of the current
                // size is made, since OnPaint copies the whole bitmap at 0,0.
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
                // Sizes below 10 pixels are raised to 10 before the bitmap is created, keeping the
                // buffer at least 10 by 10.
                if (this.Width < 10)
                    this.Width = 10;
                if (this.Height < 10)
                    this.Height = 10;
                bitmapBuffer = new Bitmap(this.Width, this.Height);
                graphicsBuffer = Graphics.FromImage(bitmapBuffer);

                CalculateLineNumber();

                // The bar stays glued to the right edge at full height and its range is
                // recalculated for the new row count.
                if (vScrollBar != null)
                {
                    vScrollBar.Bounds = new Rectangle(this.Width - scrollsize, 0, scrollsize, this.Height);
                    ScrollBarOptions();
                }
                base.OnResize(e);
                // Redraws the buffer for the new size and invalidates the control.
                InvalidateAll();
            }
        }

        /// <summary>
        /// Vertical Scrollbar value set
        /// </summary>
        /// <param name="maxlineNr"></param>
        public void SetScrollMax(int maxlineNr)
        {
            // Shows the bar only when maxlineNr rows are taller than the control, then sets
            // Maximum directly; negative values are ignored.
            if (maxlineNr >= 0)
            {
                if (maxlineNr * lineHeight > this.Height)
                {
                    if (!this.Controls.Contains(vScrollBar))
                        this.Controls.Add(vScrollBar);
                }
                else
                {
                    if (this.Controls.Contains(vScrollBar))
                        this.Controls.Remove(vScrollBar);
                }

                vScrollBar.Maximum = maxlineNr;
            }
        }
        /// <summary>
        /// Scrollbar einstellen
        /// </summary>
        private void ScrollBarOptions()
        {
            // The bar is only needed when all items together are taller than the control.
            if (Items.Count * lineHeight > this.Height)
            {
                bset = true;
                vScrollBar.Minimum = 0;
                // LargeChange is one row less than the visible count, at least 1. With lineNumber
                // greater than 1, llcm is always -2.
                int newl = 1;                                       // Calc large change
                if (lineNumber > 1) newl = lineNumber - 1;
                int llcm = newl - lineNumber - 1;
                int newMinMax = vScrollBar.Maximum;                 // Calc new Min and Max of the bar
                // Example: 50 items, lineNumber 10, no partial row: LargeChange 9, Maximum 48, so
                // the highest value is 48 - 9 + 1 = 40 and items 40 to 49 fill the 10 rows. A
                // partial row adds one more step to Maximum.
                if (Items.Count + llcm > 0)
                {
                    newMinMax = Items.Count + llcm;
                    if (bPlusLine)
                        newMinMax++;
                }
                else
                    newMinMax = 0;

                vScrollBar.LargeChange = newl;                      // Save LC and Value
                vscrollValue = vScrollBar.Value;
                // The value is pulled down to the highest allowed position before Maximum is
                // lowered, so the bar never holds a value beyond its new range.
                if (vScrollBar.Value > newMinMax - vScrollBar.LargeChange + 1)         // Set Value to possible Max, to avoid error
                    vScrollBar.Value = newMinMax - vScrollBar.LargeChange + 1;

                vScrollBar.Maximum = newMinMax;                     // Set new Scroll
                bset = false;
                if (!this.Controls.Contains(vScrollBar))            // if not in then add
                    this.Controls.Add(vScrollBar);
            }
            else
            {
                // No bar needed: it is removed, focus is kept on the area, and the range and
                // vscrollValue go back to 0 so drawing starts at the first item.
                bset = true;
                if (this.Controls.Contains(vScrollBar))             // if in then remove
                {
                    this.Controls.Remove(vScrollBar);
                    this.Focus();
                }
                vScrollBar.Minimum = 0;
                vScrollBar.Maximum = 0;
                vscrollValue = 0;
                bset = false;
            }
        }

        /// <summary>
        /// Creates a ItemArea
        /// </summary>
        public ItemArea(MultiListView parent)
        {
            // Buffering mode comes from Config.
            this.DoubleBuffered = Config.DoubleBuffered;
            InitializeComponent();
            theParent = parent;
            this.BackColor = Color.White;
            // The control is kept at least 10 by 10 and starts with a 10 by 10 buffer so the line
            // height can be measured; OnResize later replaces the buffer with one of the real
            // size.
            if (this.Height < 10)
                this.Height = 10;
            if (this.Width < 10)
                this.Width = 10;

            if (bitmapBuffer == null)
                bitmapBuffer = new Bitmap(10, 10);
            if (graphicsBuffer == null)
                graphicsBuffer = Graphics.FromImage(bitmapBuffer);
            lineHeight = (int)graphicsBuffer.MeasureString("Wy", Font).Height;
            lineHeightReal = lineHeight;
            // Icons are on by default, so the first row height is at least the 16 pixel icon size.
            if (lineHeight < 16)
                lineHeight = 16;
            // The bar sits on the right edge, scrollsize pixels wide; its key and focus events are
            // routed back to this area so keyboard handling stays here.
            vScrollBar = new NCTVScrollBar();
            vScrollBar.TabStop = true;
            vScrollBar.Bounds = new Rectangle(this.Width - scrollsize, 0, scrollsize, this.Height);
            vScrollBar.ValueChanged += vScrollBar_ValueChanged;
            vScrollBar.PreviewKeyDown += VScrollBar_PreviewKeyDown;
            vScrollBar.KeyDown += VScrollBar_KeyDown;
            vScrollBar.KeyUp += VScrollBar_KeyUp;
            vScrollBar.GotFocus += VScrollBar_GotFocus;
            this.Controls.Add(vScrollBar);
            // The top-left pixel of the folder bitmap gives the colour that imageAttr makes
            // transparent for every icon drawn.
            Color backColorOfIconFolder = ResourceBitmap.Folder.GetPixel(0, 0);
            imageAttr.SetColorKey(backColorOfIconFolder, backColorOfIconFolder);
            // Sets the initial bar range and draws the first frame.
            RefreshItemControl();
        }

        /// <summary>
        /// Setzen von Farben
        /// </summary>
        /// <param name="SelectedText"></param>
        /// <param name="SelectedBack"></param>
        /// <param name="InactiveBack"></param>
        /// <param name="cText"></param>
        /// <param name="Back"></param>
        /// <param name="Insert"></param>
        public void SetColors(Color SelectedText, Color SelectedBack, Color InactiveBack, Color cText, Color Back, Color Insert)
        {
            base.BackColor = Back;                                  // has to be BaseClass! on this class a false is returned
            // The two background colours are kept apart from selectBrush because DrawItem sets
            // selectBrush to one of them on each draw, depending on Active.
            colorSelect = SelectedBack;
            colorInSelect = InactiveBack;
            textBrush.Color = cText;
            whiteBrush.Color = SelectedText;
            selectBrush.Color = SelectedBack;
            focusBrush.Color = Insert;
            InvalidateAll();
        }

        /// <summary>
        /// Für die Schalfolgen wichtig um zwischen den Einträgen zu blättern
        /// Wird durch base.IsInputKey(keyData) aufgefangen
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // Arrow keys are declared input keys so Windows Forms delivers them to OnKeyDown
            // instead of using them to move focus to another control.
            if (keyData == Keys.Up ||
                keyData == Keys.Down ||
                keyData == Keys.Left ||
                keyData == Keys.Right)
                return true;
            return base.IsInputKey(keyData);
        }
        /// <summary>
        /// Focus handed to the bar is sent back to the area, so key events keep updating Shift and
        /// Ctrl state here.
        /// </summary>
        private void VScrollBar_GotFocus(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// KeyUp Ereignis
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VScrollBar_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// KeyDown Ereignis
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VScrollBar_KeyDown(object sender, KeyEventArgs e)
        {
            // The key is marked handled so the bar does not scroll by itself, then replayed
            // through this control's OnKeyDown.
            e.Handled = true;
            this.Focus();                                          // transmit to the Area, not the Scrollbar
            OnKeyDown(e);
        }

        /// <summary>
        /// PreviewKeyDown Ereignis
        /// </summary>
        /// <param name="e"></param>
        private void VScrollBar_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// Mouse zurücksetzen falls durch Touch ausgelöst
        /// </summary>
        public void ResetMouseDown()
        {
            // A press that never got its release, as can happen with touch input, is finished by
            // raising a click at the last mouse point, then cleared.
            if (bDown)
            {
                OnClick(new EventArgs());
            }
            bDown = false;
        }

        /// <summary>
        /// Float Menü Handling im Programm ediM2D usw.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="type"></param>
        /// <param name="movex"></param>
        /// <param name="movey"></param>
        public override void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            try
            {
                // Every move event pulls focus to an enabled area that does not already have it.
                if (Enabled)
                {                                                   // 24.01 new focus always onMoveEvent
                    if (!Focused)                                   // 13.04 check windowFocus befor forcing it
                        Focus();
                }
                // Type 0 starts a gesture: move state is cleared and the current scroll value is
                // stored as the base for later moves.
                if (type == 0)
                {                                                   // StartTouch
                    bTouchMoved = false;
                    bstarttouch = true;
                    moveSumY = 0;
                    if (vScrollBar != null)
                        saveSValue = vScrollBar.Value;
                    else
                        saveSValue = 0;
                    return;
                }
                if (!bTouchMoved)
                {
                    if (movex != 0 || movey != 0)
                        bTouchMoved = true;
                }
                // Type 2 with horizontal movement at the start of a touch becomes a copy gesture:
                // the pressed row is dropped and the parent's drag event fires only once per
                // gesture.
                if (type == 2)                                      // copy Gesture
                {
                    if (bstarttouch && movex != 0)
                    {
                        indexDown = -1;
                        bCopyGesture = true;
                        if (!bIsSendCopy)
                        {
                            bIsSendCopy = true;//only be sent one time
                            theParent.FireEventMouseDrag();
                        }
                    }
                }
                // Plain moves scroll the list: the row offset is the summed vertical movement
                // divided by lineHeight and subtracted from the start value, so dragging up
                // scrolls toward later items.
                if (!bCopyGesture && type > 0 && bTouchMoved)
                {                                                   // middle Move, not copy
                    // 21.08 Up->down scroll rotation changed
                    moveSumY += movey;                              // const moveSumY = -DeltaY, vScroll ~ - moveY/lineHeight
                    if (movey != 0)
                        bstarttouch = false;
                    if (vScrollBar != null && lineHeight != 0)
                    {
                        // Example: saveSValue 5, lineHeight 20, summed movey -45: -45 / 20
                        // truncates to -2, so l = 5 + 2 = 7.
                        int l = saveSValue - moveSumY / lineHeight;
                        // The target is clamped to Maximum - LargeChange + 1, the last position
                        // that still fills the view, or to Maximum when the bar range is empty.
                        if (vScrollBar.Maximum > 0)
                        {                                           // 21.08 simpler, newScrollMax:LargeChange 24.01 cleaner!!
                            if (l > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                                l = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                        }
                        else
                        {                                           // 24.01 Scroll invalid if no Items in theParent
                            if (l > vScrollBar.Maximum)
                                l = vScrollBar.Maximum;
                        }
                        if (l < vScrollBar.Minimum)
                            l = vScrollBar.Minimum;
                        // Setting Value raises ValueChanged, which updates vscrollValue and
                        // redraws; an unchanged value skips this.
                        if (l != vScrollBar.Value)
                            vScrollBar.Value = l;
                    }
                }
                // Type 255 ends the gesture and re-arms the copy gesture for the next touch.
                if (type == 255)
                {                                                   // End touchmove
                    bTouchMoved = false;
                    bstarttouch = false;
                    if (bCopyGesture)
                    {                                               // copy
                        bCopyGesture = false;
                        bIsSendCopy = false;
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are reported through the message event; the base handler still runs
                // afterward.
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "ItemArea multitouch: " + e.Message);
            }
            base.MultiTouchMove(control, type, movex, movey);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Redraws the buffer so the rows reflect the new enabled state.
            InvalidateAll();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Maustaste gedrückt
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The point is stored before the touch check so OnClick and OnDoubleClick still see
            // where a touch-generated press landed.
            mousePoint = new Point(e.X, e.Y);
            if (IsTouchEvent && MouseEventFromTouch)
                return;
            bDown = true;
            iscrollchangeAtDown = 0;
            // Remembering the scroll value at the press lets vScrollBar_ValueChanged measure any
            // scroll during the press; a non-zero change blocks the click from focusing.
            iVscrollAtDown = vscrollValue;
            bLeftSide = true;

            mousePoint = new Point(e.X, e.Y);
            savePoint = mousePoint;
            // A press inside the icon column, x from 0 to iIco, marks the click as an icon click
            // that toggles selection.
            if (EnableSelectClickIcon)
                bClickAtIcon = mousePoint.X >= 0 && mousePoint.X < iIco;
            else
                bClickAtIcon = false;
            // Example: Y 45, lineHeight 20, vscrollValue 10 gives row 2, so item 12.
            int index = mousePoint.Y / lineHeight;      // Fehlendes Scroll aufschlag hinzu addiert
            index += vscrollValue;                      // weil sonst das falsche Item getrieben wird, wenn man mit HTI fährt
            oldIndex = index;
            // With Shift held the range anchor stays on the focused item so OnClick selects from
            // there to the clicked item.
            if (bshift)                                 // SHIFT DOWN
                oldIndex = indexFocused;
            // A press below the last item stores -1, so the following click cannot focus anything.
            if (Items.Count > index)
                indexDown = index;
            else
                indexDown = -1;

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Wird aufgerufen bei einer MouseMove Ereignis
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Moves generated from touch are ignored here.
            if (MouseEventFromTouch)
                return;
            mousePoint = new Point(e.X, e.Y);
            // Leaving the icon column during the press cancels the icon click; coming back does
            // not restore it.
            if (bClickAtIcon)
                bClickAtIcon = mousePoint.X >= 0 && mousePoint.X < iIco;

            if (bLeftSide)
            {
                // While the button is down, moving onto another row scrolls by the row difference
                // through ScrollMove, which also shifts oldIndex.
                int moveTo = (e.Y) / lineHeight + vscrollValue;
                if (oldIndex != moveTo && bDown)
                {
                    ScrollMove(oldIndex - moveTo);
                }
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Wird aufgerufen bei einer MouseUp Ereignis
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            bDown = false;
            indexDown = -1;
            // A release far to the side is a horizontal drag: it must be wider than it is tall and
            // wider than half the control. Example: width 200, dx 120, dy 30 fires the parent's
            // drag event.
            int mx = Math.Abs(e.X - savePoint.X);
            if (mx > Math.Abs(e.Y - savePoint.Y) && mx > this.Width / 2)
                theParent.FireEventMouseDrag();
            indexDown = -1;
            base.OnMouseUp(e);
        }

        protected override void OnTouchDown(TouchEventArgs e)
        {
            // Only the primary contact starts a press; it records the same state as OnMouseDown,
            // with the touch location converted to client coordinates.
            if (e.IsPrimaryContact)
            {
                bDown = true;
                iscrollchangeAtDown = 0;
                iVscrollAtDown = vscrollValue;
                bLeftSide = true;

                mousePoint = this.PointToClient(e.Location);
                savePoint = mousePoint;
                if (EnableSelectClickIcon)
                    bClickAtIcon = mousePoint.X >= 0 && mousePoint.X < iIco;
                else
                    bClickAtIcon = false;
                int index = mousePoint.Y / lineHeight;
                index += vscrollValue;
                oldIndex = index;
                if (bshift)                                 // SHIFT DOWN
                    oldIndex = indexFocused;
                if (Items.Count > index)
                    indexDown = index;
                else
                {
                    // Touching below the last item fires the parent's window-activated event with
                    // true.
                    indexDown = -1;
                    if (theParent != null)
                        theParent.FireWindowActivated(true);
                }
            }
            base.OnTouchDown(e);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            if (e.IsPrimaryContact)
            {
                // Stores the release point so the following click uses the final touch position.
                bDown = false;
                mousePoint = this.PointToClient(e.Location);
            }
            base.OnTouchUp(e);
        }

        /// <summary>
        /// Wird aufgerufen bei einem Click Ereignis
        /// Also Wird Programm geöffnet oder ein Element markiert usw.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            int index = 0;
            try
            {
                // The hit item is computed the same way as in OnMouseDown and stored in clickIndex
                // for OnDoubleClick.
                index = mousePoint.Y / lineHeight;
                index += vscrollValue;
                clickIndex = index;
                // Ctrl toggles the clicked item.
                if (Items.Count > index && index > -1 && bctrl)
                    Items[index].Selected = !Items[index].Selected;
                // When the anchor and the clicked item differ, every item between them, both ends
                // included, gets the anchor's state, or true when Shift is held. Example: anchor 3
                // selected, click on 6 selects 3 to 6.
                if (Items.Count > index && oldIndex != index && Items.Count > oldIndex && oldIndex > -1) // Blockadeeinstellung
                {
                    bool setTo = Items[oldIndex].Selected;                              // ger setto
                    if (bshift)                                                         // 30.10 shift -> takes first selectionblock and overwrite all blocks on dragpath
                        setTo = true;
                    if (oldIndex < index)
                    {
                        for (int i = oldIndex; i <= index; i++)
                            Items[i].Selected = setTo;
                    }
                    else
                    {
                        for (int i = index; i <= oldIndex; i++)
                            Items[i].Selected = setTo;
                    }
                }
                if (Items.Count > index && index > -1)                                  // Click-Link auf ein Element beurteilen
                {
                    // Only a click released on the pressed row with no scroll since the press
                    // moves the focus, so a drag that scrolled the list does not focus an item.
                    if (clickIndex == indexDown && iscrollchangeAtDown == 0)            // 21.08 Prevent click on scroll
                    {
                        indexFocused = index;
                        theParent.FocusedItem = Items[index];
                        // An icon-column click also toggles the item's selection.
                        if (bClickAtIcon)
                            Items[index].Selected = !Items[index].Selected;
                    }
                }
                else
                    indexFocused = -1;
            }
            catch (Exception ex)
            {
                // Errors are logged with the index, anchor and item count, then the base click
                // still runs.
                int icount = -1;
                if (Items != null)
                    icount = Items.Count;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "ItemArea click: " + index
                    + " o:" + oldIndex + " c:" + icount + " " + ex.Message);
            }
            base.OnClick(e);
        }

        /// <summary>
        /// Wird aufgerufen bei einem DoubleClick Ereignis
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDoubleClick(EventArgs e)
        {
            int index = 0;
            int icount = -1;
            // plc records the last step reached so the error log shows which parent call failed.
            short plc = 0;
            try
            {
                index = mousePoint.Y / lineHeight;
                index += vscrollValue;
                icount = Items.Count;
                if (icount > index)
                {
                    MultiListViewItem oitem = Items[index];
                    // The double click activates only when it hits the item of the preceding
                    // click; the parent then gets double-click, activate and window-activated
                    // events in that order.
                    if (index == clickIndex)                                   // Aktion, es wird geklickt                                
                    {
                        plc = 1;
                        theParent.FireItemDoubleClick(oitem);
                        plc = 2;
                        theParent.FireItemActivate(oitem);
                        plc = 3;
                        theParent.FireWindowActivated(false);
                    }
                    else if (indexDown == index && indexDown > -1 && iscrollchangeAtDown == 0)  // Keine Aktion, es wird nur ein Active Item gesetzt
                    {
                        indexFocused = index;
                        plc = 4;
                        theParent.FocusedItem = Items[index];
                    }
                }
            }
            catch (Exception ex)
            {
                int icountx = -1;
                if (Items != null)
                    icountx = Items.Count;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "ItemArea dclick: " + index
                    + "(" + plc + ") ci:" + clickIndex + " c:" + icountx + "/" + icount + " " + ex.Message);
            }
            // Reset so that a later double click needs a fresh click on the same item.
            clickIndex = -1;
            base.OnDoubleClick(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // Items is nulled in OnHandleDestroyed unless the handle was only being recreated, so a
            // handle created again after that gets an empty list.
            if (Items == null)
                Items = new List<MultiListViewItem>();
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Unless the handle is only being recreated, buffers, brushes, bar, Items and parent
            // are released here. InvalidateAll then does nothing because graphicsBuffer is null.
            if (RecreatingHandle)
            {
                base.OnHandleDestroyed(e);
                return;
            }
            if (bitmapBuffer != null)
                bitmapBuffer.Dispose();
            bitmapBuffer = null;
            if (graphicsBuffer != null)
                graphicsBuffer.Dispose();
            graphicsBuffer = null;

            if (vScrollBar != null)
            {
                vScrollBar.Dispose();
                // The bar's handlers are detached as well, so none of them runs on this released
                // area.
                vScrollBar.ValueChanged -= vScrollBar_ValueChanged;
                vScrollBar.PreviewKeyDown -= VScrollBar_PreviewKeyDown;
                vScrollBar.KeyDown -= VScrollBar_KeyDown;
                vScrollBar.KeyUp -= VScrollBar_KeyUp;
                vScrollBar.GotFocus -= VScrollBar_GotFocus;
            }
            vScrollBar = null;
            vscrollValue = 0;

            if (textBrush != null)
                textBrush.Dispose();
            textBrush = null;
            if (whiteBrush != null)
                whiteBrush.Dispose();
            whiteBrush = null;
            if (selectBrush != null)
                selectBrush.Dispose();
            selectBrush = null;
            if (focusBrush != null)
                focusBrush.Dispose();
            focusBrush = null;

            if (Items != null)
                Items.Clear();
            Items = null;

            theParent = null;

            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Liste auf der ausgewählten Datei autoscrollen
        /// </summary>
        /// <param name="mItem">Zeile auf welche gescrollt wird</param>
        public void ScrollAuto(MultiListViewItem mItem)
        {
            // Items not in the list leave the scroll value unchanged.
            int mIndex = Items.IndexOf(mItem);
            if (mIndex != -1)
            {
                // ValueAct is the count of fully visible rows, one less than lineNumber when the
                // last row is partial.
                int ValueAct = lineNumber;
                if (bPlusLine && lineNumber > 0)
                    ValueAct--;
                int valueScroll = vScrollBar.Value;
                // Scrolls down just enough to show the item in the last full row. Example: 9 full
                // rows, value 0, item 15 gives value 16 - 9 = 7, showing items 7 to 15.
                if (valueScroll + ValueAct < mIndex + 1)
                    valueScroll = mIndex + 1 - ValueAct;
                // An item above the view becomes the top row instead.
                if (valueScroll > mIndex)
                    valueScroll = mIndex;

                // The result is clamped to the bar's Minimum and Maximum before it is applied.
                if (valueScroll > vScrollBar.Maximum)
                    valueScroll = vScrollBar.Maximum;
                if (valueScroll < vScrollBar.Minimum)
                    valueScroll = vScrollBar.Minimum;

                vScrollBar.Value = valueScroll;
            }
        }

        /// <summary>
        /// Scroll mit dem ScrollWheel auswerten
        /// </summary>
        /// <param name="Clicks"></param>
        /// <param name="Delta"></param>
        public void ScrollWheel(int Clicks, int Delta)
        {
            if (vScrollBar != null)
            {
                // Dividing by -40 turns the wheel delta into rows with the sign reversed, so a
                // standard 120 notch upward gives -3 rows, scrolling toward the start.
                Delta /= -40;
                // A step is capped to one less than the visible rows, at least 1. Example:
                // lineNumber 3 caps a -3 step to -2.
                int scrollstep = lineNumber - 1;
                if (scrollstep < 1) scrollstep = 1;
                if (Math.Abs(Delta) > scrollstep)
                    Delta = Delta / Math.Abs(Delta) * scrollstep;
                int TestValue = vScrollBar.Value + Delta;
                // Inside the range the step is added; otherwise the value goes to Minimum for
                // negative targets or to the last full position, Maximum - LargeChange + 1.
                if (TestValue >= vScrollBar.Minimum &&
                    TestValue < vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                {
                    vScrollBar.Value += Delta;
                }
                else
                {
                    if (TestValue < 0)
                        vScrollBar.Value = vScrollBar.Minimum;
                    else
                    {
                        vScrollBar.Value = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Scrollen innerhalb der Liste
        /// </summary>
        /// <param name="dif"></param>
        private void ScrollMove(int dif)
        {
            // The new value is clamped between Minimum and Maximum - LargeChange + 1, the last
            // position that still fills the view.
            int vnew = vScrollBar.Value + dif;
            if (vnew > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                vnew = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
            if (vnew < vScrollBar.Minimum)
                vnew = vScrollBar.Minimum;
            if (vnew != vScrollBar.Value)
            {
                int vold = vScrollBar.Value;
                vScrollBar.Value = vnew;
                // oldIndex moves by the part of dif the bar could not absorb. Example: value 1,
                // dif -3 clamps to 0, so the bar moves -1 and oldIndex increases by 2; the result
                // is then clamped to a valid item index.
                oldIndex -= (dif - (vnew - vold));
                if (oldIndex < 0)
                    oldIndex = 0;
                if (oldIndex > Items.Count - 1)
                    oldIndex = Items.Count - 1;
            }
        }

        /// <summary>
        /// Bei Änderung der Scroll-Größe das Array neu ausrichten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Only changes from outside ScrollBarOptions count as scrolling during a press.
            if (!bset)
                iscrollchangeAtDown = vScrollBar.Value - iVscrollAtDown;    // 21.08 change calc
            // A user scroll on an inactive area pulls focus to it; the null check lets callers
            // with no sender skip this.
            if (!bset && !Active && sender != null)
            {
                this.Focus();//21.04 with disabled NumericUpdown
            }
            // vscrollValue follows the bar before the redraw so DrawItems starts at the new top
            // item.
            vscrollValue = vScrollBar.Value;
            if (graphicsBuffer != null)
                InvalidateAll();
        }

        /// <summary>
        /// KeyDown Ereignis
        /// </summary>
        /// <param name="e"></param>
        public void OnKeyDownFromOutside(KeyEventArgs e)
        {
            // Lets the parent feed key events in so Shift and Ctrl state stays current even while
            // this area lacks focus.
            OnKeyDown(e);
        }

        /// <summary>
        /// KeyUp Ereignis
        /// </summary>
        /// <param name="e"></param>
        public void OnKeyUpFromOutside(KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }
        // 26.10 Cleaned END --------------------------------------------------------------

        /// <summary>
        /// Behandlung der KeyDown Events im Programm
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only the modifier state is kept; OnMouseDown and OnClick read it for Shift range and
            // Ctrl toggle selection.
            bshift = e.Shift;
            bctrl = e.Control;
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Behandlung der KeyUp Events im Programm
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            bshift = e.Shift;
            bctrl = e.Control;
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Ein Element neu Zeichnen
        /// </summary>
        /// <param name="iItem"></param>
        private void RefreshItem(int iItem)
        {
            // Only items inside the visible window, from vscrollValue to vscrollValue + lineNumber
            // - 1, are invalidated; the area starts at the item's visible row.
            if (iItem > -1 && iItem >= vscrollValue && iItem < vscrollValue + lineNumber)
            {
                int realItemIndex = iItem - vscrollValue;
                this.Invalidate(new Rectangle(0, realItemIndex * lineHeight, this.Width, (realItemIndex + 1) * lineHeight));
            }
        }

        /// <summary>
        /// Invalidate a Item at position
        /// </summary>
        public void InvalidateItem(int iItem)
        {
            // Takes a visible row number, not an item index: the row is cleared with the
            // background colour in the buffer and redrawn, but not pushed to the screen.
            SolidBrush b = new SolidBrush(this.BackColor);
            graphicsBuffer.FillRectangle(b, 0, iItem * lineHeight, this.Bounds.Width, lineHeight);
            b.Dispose();
            DrawItem(graphicsBuffer, iItem);
        }

        /// <summary>
        /// Invalidate a MultiListViewBox at position
        /// </summary>
        public void InvalidateItem(MultiListViewItem miItem)
        {
            // Maps the item to its visible row, redraws that row in the buffer, then invalidates
            // it on screen; items outside the view are skipped.
            int itemIndex = Items.IndexOf(miItem);
            if (itemIndex != -1 && itemIndex >= vscrollValue && itemIndex < vscrollValue + lineNumber)
            {
                InvalidateItem(itemIndex - vscrollValue);
                RefreshItem(itemIndex);
            }
        }

        /// <summary>
        /// OnPaintBackground 10.09.09 gelbockt
        /// Dont Delete, bugfix
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// OnPaint overrides
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The screen is always a copy of the buffer; all drawing happens in InvalidateAll and
            // InvalidateItem.
            e.Graphics.DrawImage(bitmapBuffer, 0, 0);
            base.OnPaint(e);
        }

        /// <summary>
        /// Alle Einträge im Control neu zeichnen
        /// </summary>
        public void InvalidateAll()
        {
            // Does nothing without a buffer, for example after the handle has been destroyed.
            if (graphicsBuffer != null)
            {
                graphicsBuffer.Clear(this.BackColor);
                DrawItems(graphicsBuffer);
                this.Invalidate();
            }
        }


        /// <summary>
        /// All Items on a Canvas im Gfx-Buffer update
        /// </summary>
        /// <param name="gr"></param>
        private void DrawItems(Graphics gr)
        {
            // Draws at most lineNumber rows starting at item vscrollValue and stops at the end of
            // the list.
            for (int i = 0; i < lineNumber; i++)
            {
                if (Items.Count <= i + vscrollValue)
                    break;
                DrawItem(gr, i);
            }
        }

        /// <summary>
        /// A line on a Canvas im Gfx-Buffer update
        /// </summary>
        /// <param name="gr">Graphiccontext</param>
        /// <param name="i">i* lineHeight = Yposition</param>
        private void DrawItem(Graphics gr, int i)
        {
            // i is the visible row; the item is i + vscrollValue and its top edge is i *
            // lineHeight.
            if (Items.Count > i + vscrollValue)
            {
                MultiListViewItem item = Items[i + vscrollValue];
                SolidBrush textColor;
                // The focused row gets a bar from the icon column to the right edge, in the select
                // colour when the area is active and the inactive colour otherwise, with text in
                // the selected-text brush.
                if (item.Focused)                                               // First the focused
                {
                    if (bActiv)
                        selectBrush.Color = colorSelect;
                    else
                        selectBrush.Color = colorInSelect;
                    gr.FillRectangle(selectBrush, new Rectangle(iIco, i * lineHeight, this.Bounds.Width, lineHeight));
                    textColor = whiteBrush;
                }
                else
                    textColor = textBrush;

                // Selection overrides the text colour with the insert colour, also on the focused
                // row.
                if (item.Selected)                                              // than the selected
                    textColor = focusBrush;
                int leftSide = iIco;
                int addedHeightOnTop = 0;
                if (iIco > 0)
                {
                    // Centers the icon vertically. Example: lineHeight 20, iIco 16 gives 2 pixels
                    // on top.
                    addedHeightOnTop = (lineHeight - iIco) / 2;
                    bool bIsUncknownExtension = true;                           // true no extension match found
                    // Folder rows are the parent entry "[..]" and items whose third sub-item is
                    // "<DIR>" or "<DIR2>"; everything else is treated as a file.
                    if (item.Text == "[..]" || (item.Text.Length > 0 && item.SubItems.Count > 2 && (item.SubItems[2] == "<DIR>" || item.SubItems[2] == "<DIR2>")))
                    {                                                           // draw Folderbitmap - with known wconstant flaot margin value
                        if (item.Text == "[..]")
                        {
                            // Big icons copy an iIco-sized source area, small icons a 16 by 16
                            // area, both into an iIco square.
                            if (bIconBig)
                                gr.DrawImage(ResourceBitmap.BBack, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                            else
                                gr.DrawImage(ResourceBitmap.Back, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                        }
                        else
                        {
                            // For folders with a fourth sub-item, the drive type text picks a USB,
                            // network, fixed disc or CD icon; the first match wins.
                            if (item.SubItems.Count > 3)
                            {
                                if (item.SubItems[3] == "USB-DISC" || item.SubItems[3] == "REMOVABLE")
                                {
                                    bIsUncknownExtension = false;
                                    if (bIconBig)
                                        gr.DrawImage(ResourceBitmap.BUSB, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                            0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                    else
                                        gr.DrawImage(ResourceBitmap.USB, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                            0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                                }
                                if (bIsUncknownExtension && item.SubItems[3] == "NETWORK")
                                {
                                    bIsUncknownExtension = false;
                                    if (bIconBig)
                                        gr.DrawImage(ResourceBitmap.BNetwork, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                            0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                    else
                                        gr.DrawImage(ResourceBitmap.Network, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                            0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                                }
                                if (bIsUncknownExtension && item.SubItems[3] == "FIXED")
                                {
                                    bIsUncknownExtension = false;
                                    if (bIconBig)
                                        gr.DrawImage(ResourceBitmap.BDisc, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                            0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                    else
                                        gr.DrawImage(ResourceBitmap.Disc, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                            0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                                }
                                if (bIsUncknownExtension && item.SubItems[3] == "CD-ROM")
                                {
                                    bIsUncknownExtension = false;
                                    if (bIconBig)
                                        gr.DrawImage(ResourceBitmap.BCDrom, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                            0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                    else
                                        gr.DrawImage(ResourceBitmap.CDrom, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                            0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                                }
                            }
                            // Folders with no matching drive type get the plain folder icon.
                            if (bIsUncknownExtension)                           // folder is true ohne extension und disk nicht cd,fix,...
                            {
                                if (bIconBig)
                                    gr.DrawImage(ResourceBitmap.BFolder, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                        0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                else
                                    gr.DrawImage(ResourceBitmap.Folder, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                        0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                            }
                        }
                    }
                    else
                    {                                                   // draw file extension bitmap witjhout dirs/virtual folders
                        // The extension is the second sub-item compared in lower case; items with
                        // fewer sub-items use an empty string and fall through to the generic file
                        // icon.
                        string ext = "";
                        if (item.SubItems.Count > 1)
                            ext = item.SubItems[1].ToLower();
                        if (ext == ".exe")
                        {
                            bIsUncknownExtension = false;
                            if (bIconBig)
                                gr.DrawImage(ResourceBitmap.BFileExe, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                            else
                                gr.DrawImage(ResourceBitmap.FileExe, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                        }
                        if (bIsUncknownExtension && ext == ".dll")
                        {
                            bIsUncknownExtension = false;
                            if (bIconBig)
                                gr.DrawImage(ResourceBitmap.BFileDll, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                            else
                                gr.DrawImage(ResourceBitmap.FileDll, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                        }
                        if (bIsUncknownExtension)
                        {
                            // Several image extensions share one icon.
                            if (ext == ".bmp" || ext == ".jpg" || ext == ".gif" || ext == ".jpeg" || ext == ".tif" || ext == ".png")
                            {
                                bIsUncknownExtension = false;
                                if (bIconBig)
                                    gr.DrawImage(ResourceBitmap.BFileBmp, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                        0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                else
                                    gr.DrawImage(ResourceBitmap.FileBmp, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                        0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                            }
                        }
                        if (bIsUncknownExtension && ext == ".txt")
                        {
                            bIsUncknownExtension = false;
                            if (bIconBig)
                                gr.DrawImage(ResourceBitmap.BFileTxt, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                            else
                                gr.DrawImage(ResourceBitmap.FileTxt, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                        }
                        if (bIsUncknownExtension && ext == ".par")
                        {
                            bIsUncknownExtension = false;
                            if (bIconBig)
                                gr.DrawImage(ResourceBitmap.BFilePar, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                            else
                                gr.DrawImage(ResourceBitmap.FilePar, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                        }
                        if (bIsUncknownExtension && ext == ".plc")
                        {
                            bIsUncknownExtension = false;
                            if (bIconBig)
                                gr.DrawImage(ResourceBitmap.BFilePlc, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                            else
                                gr.DrawImage(ResourceBitmap.FilePlc, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                        }
                        if (bIsUncknownExtension && ext == ".zip")
                        {
                            bIsUncknownExtension = false;
                            if (bIconBig)
                                gr.DrawImage(ResourceBitmap.BFileZip, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                            else
                                gr.DrawImage(ResourceBitmap.FileZip, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                        }
                        if (bIsUncknownExtension)
                        {
                            if (ext == ".velretor" || ext == ".nc" || ext == ".prg")
                            {
                                bIsUncknownExtension = false;
                                if (bIconBig)
                                    gr.DrawImage(ResourceBitmap.BFileNc, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                        0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                else
                                    gr.DrawImage(ResourceBitmap.FileNc, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                        0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                            }
                        }
                        if (bIsUncknownExtension && ext == ".pdf")
                        {
                            bIsUncknownExtension = false;
                            if (bIconBig)
                                gr.DrawImage(ResourceBitmap.BFilePdf, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                            else
                                gr.DrawImage(ResourceBitmap.FilePdf, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                        }
                        // Any extension not matched above gets the generic file icon.
                        if (bIsUncknownExtension)
                        {                                       // std File bitmap
                            if (bIconBig)
                                gr.DrawImage(ResourceBitmap.BFile, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                            else
                                gr.DrawImage(ResourceBitmap.File, new Rectangle(0, (i * lineHeight) + addedHeightOnTop, iIco, iIco),
                                    0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                        }
                    }
                }
                // Centers the text in rows taller than the text. Example: big icons give
                // lineHeight 32, and a text height of 18 gives 7 pixels on top.
                addedHeightOnTop = (lineHeight - lineHeightReal) / 2;       // now add some extra space for text
                if (item.All)
                {
                    // With All set, each sub-item is drawn in the column of the matching header
                    // button; drawing stops when there are more sub-items than buttons.
                    int j = 0;
                    int xpos = 0;
                    foreach (string s in item.SubItems)
                    {
                        j++;
                        if (j > theParent.theHeaderBar.buttons.Count)
                            return;
                        Rectangle rc = theParent.theHeaderBar.buttons[j - 1].Bounds;
                        // Only the first column is indented by the icon width.
                        if (j > 1)
                            leftSide = 0;
                        // Columns 2 and 3 are never shortened, columns 4 and 5 are cut without a
                        // mark, and column 1 and columns from 6 on are cut with "..." added.
                        switch (j)
                        {
                            case 2:
                            case 3:
                                xpos = 0;
                                break;
                            case 4:
                            case 5:
                                xpos = 1;
                                break;
                            default:
                                xpos = 2;
                                break;
                        }
                        string t = Trim(s, rc.Width - 1 - leftSide, xpos);

                        // Column 3 is right-aligned with a 4 pixel margin using a far-aligned
                        // StringFormat; the others are left-aligned 1 pixel in.
                        if (j != 3)                                         // 3 == rightside text 'signcharts:path'
                            gr.DrawString(t, Font, textColor, rc.Left + 1 + leftSide, i * lineHeight + addedHeightOnTop);
                        else
                        {
                            StringFormat sf1 = new StringFormat();
                            sf1.Alignment = StringAlignment.Far;
                            gr.DrawString(t, Font, textColor, rc.Left + rc.Width - 4 + leftSide, i * lineHeight + addedHeightOnTop, sf1);
                        }
                    }
                }
                else
                {
                    // Without All, only the first sub-item is drawn across the whole width,
                    // shortened with "..." when needed.
                    string t = Trim(item.SubItems[0], this.Width - leftSide, 2);
                    gr.DrawString(t, Font, textColor, 1 + leftSide, i * lineHeight + addedHeightOnTop);
                }
            }
        }

        /// <summary>
        /// Text kürzen, wenn zu lang
        /// </summary>
        /// <param name="inputText"></param>
        /// <param name="buttonWidth"></param>
        /// <param name="type">
        /// 0 = don't crop
        /// 1 = crop at the end
        /// 2 = crop at the end, but add "..."
        /// </param>
        /// <returns></returns>
        string Trim(string inputText, int buttonWidth, int type)
        {
            // Type 0 returns the text untouched without measuring.
            if (type == 0)
                return inputText;
            // Without a buffer, a Graphics from CreateGraphics is stored in graphicsBuffer and
            // used for measuring.
            if (graphicsBuffer == null)
                graphicsBuffer = CreateGraphics();
            // Text narrower than the width is returned whole.
            if ((int)graphicsBuffer.MeasureString(inputText, Font).Width < buttonWidth)		// 26.09.09 BIG IconWidth war auf +16 blockiert
                return inputText;
            // Type 2 reserves room for the "..." before cutting. Example: width 100 and "..."
            // measuring 12 leaves 88 pixels for characters.
            if (type == 2)
                buttonWidth -= (int)graphicsBuffer.MeasureString("...", Font).Width;
            string output = "";
            // Characters are added one by one until the next would exceed the width, so the result
            // is the longest prefix that fits.
            foreach (char c in inputText)
            {
                if ((int)graphicsBuffer.MeasureString(output + c, Font).Width > buttonWidth)
                    break;
                output += c;
            }
            if (type == 1)
                return output;
            else
                return output + "...";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the container made in InitializeComponent when disposing; the base class
            // handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the component container and sets DPI-based scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Dpi;
        }
    }
}
