/*
 * A WinForms user control that lists spindles in scrollable rows. Each row has a large
 * VELRETORPosLabel for the value, a line of small labels (override, programmed value, unit, two M
 * states), optional position labels, an optional tool label and an optional dB_DisplayCtrl fed
 * with CurrentValue. Callers push state per local spindle index through the Set methods, which
 * keep one record per spindle in a sorted list. CalcViewControlList picks the enabled spindles.
 * RefreshAll recomputes fonts, sizes, row count, scroll range and positions, in that order.
 * vScroll_ValueChanged rebinds the visible rows to the scrolled window, and one numeric text box
 * edits a row's value in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using AlnoTo;
using AlnoTo.Parameters;

namespace TelmeDor
{
    /// <summary>
    /// Three kinds of index appear throughout: the local spindle index, which keys
    /// VELRETORPosLabelList; the list position, an index into ViewControlList; and the row, an
    /// index into the control arrays. A row and a list position are tied by row = list position -
    /// vScroll.Value. Most methods take a local index and convert it with CalcControlIndex before
    /// touching any control.
    /// </summary>
    public class VELRETORSpindleControl : UserControl
    {
        #region Private Fields

        /// <summary>
        /// When true, the unit text is shown in the separate Llabel column 7 beside the main label,
        /// and the main label's own TextUnit is kept empty. When false, the main label carries the
        /// unit itself.
        /// </summary>
        private bool SameLabelUnit = true;
        /// <summary>
        /// Two-line mode. When true, the position labels are laid over the second line of the row,
        /// on the spots of columns 2 to 4, instead of taking a line of their own. Row heights then
        /// do not count an extra position line.
        /// </summary>
        private bool disp2line = true;

        /// <summary>
        /// Selects the SetControlLocation branch that right-aligns the programmed value under the
        /// main label's text box when column 2 is hidden, and right-aligns the position value to
        /// it.
        /// </summary>
        private bool bNewLoc = true;
        /// <summary>
        /// Scale of the small labels' font relative to the main font. For example, a 40 pt main
        /// font gives the small labels 18 pt in AddNewControl.
        /// </summary>
        private double dscale = 0.45;
        /// <summary>
        /// Upper limit in pixels for the dB_DisplayCtrl height. The font of that control is capped
        /// at two thirds of this value, which is 20 pt with 30.
        /// </summary>
        private int maxCurrentHeight = 30;
        /// <summary>
        /// Pen for the separator lines drawn in OnPaint. OnHandleDestroyed disposes it and sets it
        /// to null.
        /// </summary>
        private Pen penBorder = new Pen(Color.Gray);
        /// <summary>
        /// Width reserved at the right edge for the scroll bar. The layout code subtracts it plus
        /// one pixel, or only one pixel when the scroll bar is turned off.
        /// </summary>
        private readonly int scrollsize = Config.SizeScroll;

        /// <summary>
        /// Only CloseTextBox sets this back to true; any key pressed in the editor clears it.
        /// SetValue rewrites the editor text only while it is true.
        /// </summary>
        private bool Valuerefresh = true;
        /*useful for not refreshing value when the data is changed in text box*/

        private bool bRefreshAll;
        /// <summary>
        /// Sum of the row heights plus one pixel per row, recomputed on every SetControlLocation
        /// and read through MinimumHeight.
        /// </summary>
        private int minHeight;
        /// <summary>
        /// The single in-place editor. It is created on the first double-click and reused
        /// afterwards. It is null before that and again after OnHandleDestroyed.
        /// </summary>
        private NumericTextBox textBox1;
        /// <summary>
        /// Length of the longest spindle text among the listed spindles, reset to zero and
        /// recomputed by each CalcViewControlList.
        /// </summary>
        private int SpindleNameNumber;
        /// <summary>
        /// Whether the rows' dB_DisplayCtrl controls are added to Controls. Row height and row
        /// count include the bar height when this flag or iCurrentControlPlaceEnabled is set.
        /// </summary>
        private bool iCurrentControlEnabled;
        private bool iCurrentControlPlaceEnabled;
        /// <summary>
        /// Per-row bit set read by SetPosControlEnabled and AddNewControl. Bit i lets row i show
        /// its three position labels. IntNumber &gt; 0 means at least one row uses them.
        /// </summary>
        private CMath.IntBits iPosControlEnabled;
        /// <summary>
        /// Reserves room for position labels in the layout even when no row currently shows them.
        /// </summary>
        private bool iPosControlPlaceEnabled;
        /// <summary>
        /// Number of rows that are built and placed. Rows 0 to LastControlNumber - 1 have their
        /// controls in Controls. It changes through the ControlNumber setter.
        /// </summary>
        private int LastControlNumber;

        /// <summary>
        /// One entry per listed spindle, with name and both indexes. CalcViewControlList rebuilds
        /// it in the same order as ViewControlList.
        /// </summary>
        private List<ViewSpindleListProp> ViewSpindleList = new List<ViewSpindleListProp>();

        #endregion Private Fields

        #region Public Structs

        /// <summary>
        /// Name and indexes of one listed spindle, as collected by CalcViewControlList.
        /// </summary>
        public struct ViewSpindleListProp
        {
            public int LocalSpindleIndex;
            public int GlobalSpindleIndex;
            public string SpindleName;
        }

        #endregion Public Structs

        #region Private Structs

        /// <summary>
        /// Stored state of one spindle, keyed by its local index. Rows read it whenever they are
        /// rebound after scrolling. A value set for a spindle that is out of view therefore appears
        /// once it scrolls back in.
        /// </summary>
        private struct VELRETORPosLabelProperties
        {
            public int CurrentValue;
            public bool Enabled;
            public bool EnabledGraph;
            public Color ForeColor;
            public int GlobalSpindleIndex;
            public int LengthSpindleName;
            public int LengthChannel;
            public int LengthFrac;
            public int LengthReal;
            public double ProgValue;
            public int RotatedState;
            public int GearState;
            public int Overridevalue;
            public int LocalSpindleIndex;
            public bool PropertyAny;
            public byte PropertyBraked;
            public bool PropertyNoloop;
            public bool PropertyRefOK;
            public bool SignEnabled;
            public string TextSpindle;
            public bool TextBoxEnabled;
            public string TextChannel;
            public string TextUnit;
            public double Value;
            public bool Visible;
            public int WidthFullSpindleName;
            public double PosValue;
            public string PosName;
            public string PosType;
            public bool PosVisible;
            public bool OverrideDisable;
            public double ToolValue;
        }

        /// <summary>
        /// Snapshot of the open editor. vScroll_ValueChanged uses it to reopen the editor with the
        /// same text and selection on whichever row now shows the same spindle.
        /// </summary>
        private struct STextBoxProperties
        {
            public int ControlIndex;
            public string EditBoxText;
            /// <summary>
            /// False when the editor opens and true after the first key. While it is false,
            /// SetValue may replace the editor text with live values.
            /// </summary>
            public bool Edited;
            public int LocalSpindleIndex;
            public int SelectionLength;
            public int SelectionStart;
            public int ViewControlListIndex;
            public bool Visible;
        }

        #endregion Private Structs

        #region Public Fields

        /// <summary>
        /// When true, the main font follows the control width through FontSizeCalc. When false, the
        /// font comes only from SetTextFont, and SetLSpindlelabelproperties copies this.Font's size
        /// into each main label.
        /// </summary>
        public bool CalcFontEnabled = true;

        private char Decimal = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];

        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// Local indexes of the listed spindles, in ascending order. Row r shows the spindle at
        /// ViewControlList[r + vScroll.Value].
        /// </summary>
        private List<int> ViewControlList = new List<int>();
        /// <summary>
        /// Last size handled by OnResize. It starts at 1x1, so the first real resize is always
        /// processed.
        /// </summary>
        private Size ControlSize = new Size(1, 1);

        public int ChannelIndex = -1;

        /// <summary>
        /// FontSizeCalc rewrites this at the end of each run, so the next run starts close to the
        /// last fitted size.
        /// </summary>
        private float FontRatio = 11f; //FontSize = screen Width/FontRatio

        /// <summary>
        /// When false, the scroll bar is never shown and the layout reserves only one pixel for it.
        /// </summary>
        private bool iVscrollVisible = true;

        /// <summary>
        /// Control arrays indexed by row and sized for the most spindles. AddNewControl fills the
        /// entries lazily. Removing rows only detaches them from Controls, so the same objects are
        /// reused when the row count grows again.
        /// </summary>
        private VELRETORPosLabel[] LSpindlelabel = new VELRETORPosLabel[Config.NumberOfSpindles];
        /// <summary>
        /// Tool labels are created only while tool display is on (visibleTool &gt; 0). Entries stay
        /// null until then, so every use checks for null.
        /// </summary>
        private VELRETORPosLabel[] LSpindleTool = new VELRETORPosLabel[Config.NumberOfSpindles];
        private dB_DisplayCtrl[] dB_DisplayCtrl = new dB_DisplayCtrl[Config.NumberOfSpindles];

        /// <summary>
        /// Number of Llabel columns. It has to match the second dimension of Llabel below.
        /// </summary>
        private readonly int nrLlabel = 8;
        /// <summary>
        /// Eight small labels per row: 0 override value, 1 "%", 2 spindle text, 3 programmed value,
        /// 4 unit, 5 "M" plus the rotation state, 6 "M" plus the gear state, and 7 the unit placed
        /// beside the main label.
        /// </summary>
        private VELRETORLabel[,] Llabel = new VELRETORLabel[Config.NumberOfSpindles, 8];

        /// <summary>
        /// Three position labels per row: 0 position name, 1 position value, 2 position type.
        /// </summary>
        private VELRETORLabel[,] LClabel = new VELRETORLabel[Config.NumberOfSpindles, 3];

        /// <summary>
        /// Sorted by local index, so CalcViewControlList lists spindles in ascending order. Each
        /// Set call removes a record and adds it back (see CheckProperties).
        /// </summary>
        private SortedList<int, VELRETORPosLabelProperties> VELRETORPosLabelList =
            new SortedList<int, VELRETORPosLabelProperties>();

        #endregion Private Fields

        #region Public Constructors

        public VELRETORSpindleControl()
            : base()
        {
            // Double buffering depends on configuration and is set before the child scroll bar is
            // created.
            DoubleBuffered = Config.DoubleBuffered;

            // InitializeComponent has to run first because it creates vScroll, which the next
            // statement positions.
            InitializeComponent();

            // The scroll bar sits along the right edge and stops scrollsize pixels above the
            // bottom. OnResize repeats this sizing whenever the control's size changes.
            vScroll.Bounds = new Rectangle(
                                 Width - scrollsize
                                 , 0
                                 , scrollsize
                                 , Height - scrollsize
                                 );

            // This assignment goes through the overridden Font setter, which raises
            // EventFontReSize and runs RefreshAll when the new font differs from the current one.
            this.Font = new Font(Config.FontNameOnlyNr, 12, Config.FontStyleForNumber);
            // Goes through the VScrollValue setter. That setter ignores values equal to the
            // current one or outside the allowed range.
            this.VScrollValue = 0;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Base font of the control. The main labels use it directly, and the small labels are
        /// derived from its size.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // A refresh runs only when name, size or style actually change. RefreshAll itself
                // sets Font through CalcControlFont, and an unchanged font therefore causes no
                // further event or refresh.
                if (Font.Name != value.Name
                    || Font.Size != value.Size
                    || Font.Style != value.Style)
                {
                    base.Font = value;
                    // Subscribers hear about the new font before the layout is redone.
                    EventFontReSizeFire(this.Font);
                    RefreshAll();
                }
            }
        }

        /// <summary>
        /// Font of row 0's override label, or null while no row has been built yet.
        /// </summary>
        public Font FontControl
        {
            get
            {
                if (Llabel.Length > 0 && Llabel[0, 0] != null)
                { return Llabel[0, 0].Font; }

                return null;
            }
        }

        /// <summary>
        /// Total height that all rows need, as computed by the last SetControlLocation.
        /// </summary>
        public int MinimumHeight { get { return minHeight; } }

        /// <summary>
        /// Values equal to the current one, below Minimum or above Maximum - 9 are ignored
        /// silently. An accepted value raises vScroll.ValueChanged, and vScroll_ValueChanged then
        /// rebinds every row.
        /// </summary>
        public int VScrollValue
        {
            set
            {
                if (vScroll != null)
                {
                    if (vScroll.Value != value)
                    {
                        if (value >= vScroll.Minimum
                            && value <= vScroll.Maximum - 9)
                        {
                            vScroll.Value = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Allows or forbids the scroll bar. Changing it redoes the layout because the reserved
        /// width changes.
        /// </summary>
        public bool VscrollVisible
        {
            set
            {
                if (iVscrollVisible != value)
                {
                    iVscrollVisible = value;

                    RefreshAll();
                }
            }
        }

        /// <summary>
        /// Turning this on or off also sets the place flag to the same value. It adds or removes
        /// the dB_DisplayCtrl of the rows that already exist. Rows built later get theirs added in
        /// AddNewControl while the flag is set.
        /// </summary>
        public bool CurrentControlEnabled
        {
            set
            {
                if (iCurrentControlEnabled != value)
                {
                    iCurrentControlEnabled = value;
                    iCurrentControlPlaceEnabled = value;
                    if (value)
                    {
                        for (int i = 0; i < LastControlNumber; i++)
                        {
                            if (!Controls.Contains(dB_DisplayCtrl[i]))
                                Controls.Add(dB_DisplayCtrl[i]);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < LastControlNumber; i++)
                        {
                            if (Controls.Contains(dB_DisplayCtrl[i]))
                                Controls.Remove(dB_DisplayCtrl[i]);
                        }
                    }
                    RefreshAll();
                }
            }
        }

        /// <summary>
        /// Reserves bar space in row height and row count without adding the bar controls.
        /// </summary>
        public bool CurrentControlPlaceEnabled
        {
            set
            {
                if (iCurrentControlPlaceEnabled != value)
                {
                    iCurrentControlPlaceEnabled = value;
                    RefreshAll();
                }
            }
        }

        /// <summary>
        /// Reserves a position line in the layout. In two-line mode it also places the position
        /// labels over the second line.
        /// </summary>
        public bool PosControlPlaceEnabled
        {
            set
            {
                if (iPosControlPlaceEnabled != value)
                {
                    iPosControlPlaceEnabled = value;
                    RefreshAll();
                }
            }
        }

        /// <summary>
        /// Sets the number of rows. Growing builds the missing rows; shrinking detaches the surplus
        /// rows' controls from Controls but keeps them in the arrays.
        /// </summary>
        private int ControlNumber
        {
            set
            {
                // At least one row is always kept, even when no spindle is listed.
                if (value < 1)
                    value = 1;

                if (LastControlNumber != value)
                {
                    int lastValue = LastControlNumber;

                    // LastControlNumber is raised before the loop on purpose. AddNewControl adds a
                    // row's controls to Controls only when LastControlNumber is greater than that
                    // row's index.
                    LastControlNumber = value;

                    if (value > lastValue)
                    {
                        for (int i = lastValue; i < value; i++)
                        {
                            AddNewControl(i);
                        }
                    }
                    else
                    {
                        // For example, going from 5 rows to 3 detaches rows 3 and 4 and leaves
                        // rows 0 to 2 untouched.
                        for (int i = value; i < lastValue; i++)
                        {
                            Controls.Remove(LSpindlelabel[i]);

                            for (int j = 0; j < nrLlabel; j++)
                            {
                                Controls.Remove(Llabel[i, j]);
                            }
                            for (int j = 0; j < 3; j++)
                            {
                                if (LClabel[i, j] != null && Controls.Contains(LClabel[i, j]))
                                    Controls.Remove(LClabel[i, j]);
                            }
                            if (dB_DisplayCtrl[i] != null && Controls.Contains(dB_DisplayCtrl[i]))
                            {
                                Controls.Remove(dB_DisplayCtrl[i]);
                            }

                            if (LSpindleTool[i] != null && Controls.Contains(LSpindleTool[i]))
                            {
                                Controls.Remove(LSpindleTool[i]);
                            }
                        }
                    }

                    LastControlNumber = value;

                    // Only the step from zero rows triggers work here. Outside a refresh, a full
                    // RefreshAll runs. Inside one, only the fonts are applied to the new row,
                    // because the running refresh goes on with sizing and placement.
                    if (lastValue == 0)
                    {
                        if (!bRefreshAll)
                        {
                            RefreshAll();
                        }
                        else
                        {
                            SetControlFont();
                        }
                    }
                }
            }
        }

        #endregion Public Properties

        #region Private Properties

        /// <summary>
        /// Bit set over channels. Any value above zero shows the tool labels. The bit for channel n
        /// (1-based) also makes that channel's tool label show the spindle text instead of the
        /// channel text; see SetLSpindlelabelproperties.
        /// </summary>
        private int visibleTool = 0;

        /// <summary>
        /// Returns 0 once vScroll is gone, as it is after OnHandleDestroyed.
        /// </summary>
        private int vScrollValue
        {
            get
            {
                if (vScroll != null)
                {
                    return vScroll.Value;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion Private Properties

        #region Public Methods

        /// <summary>
        /// The new color is passed to every created main label, small label, position label and
        /// dB_DisplayCtrl.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;

                // Every array slot is visited, not only the visible rows, so detached rows come
                // back with the current color. Controls created later copy BackColor in
                // AddNewControl.
                for (int i = 0; i < LSpindlelabel.Length; i++)
                {
                    if (LSpindlelabel[i] != null)
                    {
                        LSpindlelabel[i].BackColor = value;

                        for (int j = 0; j < nrLlabel; j++)
                        {
                            if (Llabel[i, j] != null)
                                Llabel[i, j].BackColor = value;
                        }

                        for (int j = 0; j < 3; j++)
                        {
                            if (LClabel[i, j] != null)
                                LClabel[i, j].BackColor = value;
                        }
                    }
                    if (dB_DisplayCtrl[i] != null)
                    {
                        dB_DisplayCtrl[i].BackColor = value;
                    }
                }
            }
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        #endregion Public Methods

        #region Set Public Methods

        /// <summary>
        /// Every Set method follows one pattern. CheckProperties takes the stored record out, or
        /// builds a default for a new index. The field is compared and replaced, and the record is
        /// added back. CalcViewControlList runs only for a new index. The row showing that spindle
        /// is touched only when the value changed. Here the bar Position is updated only while bars
        /// are enabled; otherwise the value reaches the bar on the next rebind.
        /// </summary>
        public void SetCurrentValue(int localSpindleIndex, int iCurrentValue)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            // TempBool is true only when this local index had no record before this call.
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.CurrentValue == iCurrentValue)
                hasChanged = false;
            TempProperties.CurrentValue = iCurrentValue;
            // The record has to be added back on every path. CheckProperties removed it, and a
            // missing record would lose the spindle's state; Add would also throw if the key were
            // still there.
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                if (iCurrentControlEnabled)
                {
                    // A negative result means the spindle is not listed or is scrolled above the
                    // window.
                    int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                    if (LocalControlIndex >= 0 && dB_DisplayCtrl[LocalControlIndex] != null)
                        dB_DisplayCtrl[LocalControlIndex].Position = iCurrentValue;
                }
            }
        }

        /// <summary>
        /// Shows or hides the three position labels of each row according to the bits of
        /// PosEnabled. Nothing happens if the bit set has not changed.
        /// </summary>
        public void SetPosControlEnabled(CMath.IntBits PosEnabled)
        {
            if (iPosControlEnabled.IntNumber != PosEnabled.IntNumber)
            {
                // This method only ever turns the place flag on; clearing every bit leaves it set.
                if (PosEnabled.IntNumber > 0)
                    iPosControlPlaceEnabled = true;

                iPosControlEnabled.IntNumber = PosEnabled.IntNumber;

                for (int i = 0; i < LastControlNumber; i++)
                {
                    // PosEnabled[i] is read per row i, not per spindle, so after scrolling the
                    // bits apply to whichever spindles those rows now show.
                    if (PosEnabled[i])
                    {
                        LClabel[i, 0].Visible = true;
                        LClabel[i, 1].Visible = true;
                        LClabel[i, 2].Visible = true;
                        if (!Controls.Contains(LClabel[i, 0]))
                        {
                            Controls.Add(LClabel[i, 0]);
                            LClabel[i, 0].BringToFront();
                        }
                        if (!Controls.Contains(LClabel[i, 1]))
                        {
                            Controls.Add(LClabel[i, 1]);
                            LClabel[i, 1].BringToFront();
                        }
                        if (!Controls.Contains(LClabel[i, 2]))
                        {
                            Controls.Add(LClabel[i, 2]);
                            LClabel[i, 2].BringToFront();
                        }
                    }
                    else
                    {
                        LClabel[i, 0].Visible = false;
                        LClabel[i, 1].Visible = false;
                        LClabel[i, 2].Visible = false;
                    }
                }

                RefreshAll();
            }
        }

        /// <summary>
        /// Enabled decides whether a spindle is listed at all. Unlike the other setters, a change
        /// always recomputes the list. The controls are relocated if the count changed, and all
        /// rows are rebound through vScroll_ValueChanged. Passing null as the event args keeps that
        /// handler from taking focus.
        /// </summary>
        public void SetEnabled(int localSpindleIndex, bool iEnabled)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.Enabled == iEnabled)
                hasChanged = false;
            TempProperties.Enabled = iEnabled;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (hasChanged)
            {
                if (CalcViewControlList())
                    SetControlLocation();
                vScroll_ValueChanged(VScroll, null);
            }
        }

        /// <summary>
        /// Stores the graph flag and pushes it to the visible row's main label, then runs a full
        /// refresh, because the label's size may change.
        /// </summary>
        public void SetEnabledGraph(int localSpindleIndex, bool iEnabledGraph)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.EnabledGraph == iEnabledGraph)
                hasChanged = false;
            TempProperties.EnabledGraph = iEnabledGraph;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].EnabledGraph = iEnabledGraph;
                }

                RefreshAll();
            }
        }

        /// <summary>
        /// Pushes the color to every control of the visible row: main label, all small labels,
        /// position labels and bar. SetOverrideDisable recolors columns 0 and 1 again when the row
        /// is rebound.
        /// </summary>
        public void SetForeColor(int localSpindleIndex, Color iForeColor)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.ForeColor == iForeColor)
                hasChanged = false;
            TempProperties.ForeColor = iForeColor;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].ForeColor = iForeColor;

                    for (int i = 0; i < nrLlabel; i++)
                        Llabel[LocalControlIndex, i].ForeColor = iForeColor;

                    for (int i = 0; i < 3; i++)
                        LClabel[LocalControlIndex, i].ForeColor = iForeColor;

                    dB_DisplayCtrl[LocalControlIndex].ForeColor = iForeColor;
                }
            }
        }

        /// <summary>
        /// The global index selects Params.Spindle for the number of decimals of the programmed
        /// value. Nothing on screen changes here; the effect shows on the next SetProgvalue or
        /// rebind.
        /// </summary>
        public void SetGlobalSpindleIndex(int localSpindleIndex, int iGlobalSpindleIndex)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            TempProperties.GlobalSpindleIndex = iGlobalSpindleIndex;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
        }

        /// <summary>
        /// Length of the name part of the main label. A change resizes that label, so a full
        /// refresh follows.
        /// </summary>
        public void SetLengthSpindleName(int localSpindleIndex, int iLengthSpindleName)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.LengthSpindleName == iLengthSpindleName)
                hasChanged = false;
            TempProperties.LengthSpindleName = iLengthSpindleName;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].LengthAxisName = iLengthSpindleName;
                }

                RefreshAll();
            }
        }

        /// <summary>
        /// Length of the channel part of the main label. A change resizes the label, so a full
        /// refresh follows.
        /// </summary>
        public void SetLengthChannel(int localSpindleIndex, int iLengthChannel)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.LengthChannel == iLengthChannel)
                hasChanged = false;
            TempProperties.LengthChannel = iLengthChannel;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].LengthChannel = iLengthChannel;
                }

                RefreshAll();
            }
        }

        /// <summary>
        /// Number of decimals of the main value. The editor also uses it when it formats the value
        /// it opens with.
        /// </summary>
        public void SetLengthFrac(int localSpindleIndex, int iLengthFrac)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.LengthFrac == iLengthFrac)
                hasChanged = false;
            TempProperties.LengthFrac = iLengthFrac;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].LengthFrac = iLengthFrac;
                }

                RefreshAll();
            }
        }

        /// <summary>
        /// Number of integer digits of the main value. A change alters the label width, so a full
        /// refresh follows.
        /// </summary>
        public void SetLengthReal(int localSpindleIndex, int iLengthReal)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.LengthReal == iLengthReal)
                hasChanged = false;
            TempProperties.LengthReal = iLengthReal;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].LengthReal = iLengthReal;
                }

                RefreshAll();
            }
        }

        /// <summary>
        /// Writes the programmed value into column 3 with as many decimals as the spindle's
        /// Increment. For example, Increment 2 and 1500 give "1500.00", with any comma from the
        /// culture turned into a dot. Increment 0 or less gives "1500".
        /// </summary>
        public void SetProgvalue(int localSpindleIndex, double iProgvalue)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.ProgValue == iProgvalue)
                hasChanged = false;
            TempProperties.ProgValue = iProgvalue;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && Llabel[LocalControlIndex, 3] != null)
                {
                    int inc = 0;
                    // With a negative global index the value is shown without decimals.
                    if (TempProperties.GlobalSpindleIndex > -1)
                        inc = Params.Spindle[TempProperties.GlobalSpindleIndex].Increment;
                    if (inc > 0)
                    {
                        Llabel[LocalControlIndex, 3].Text = string.Format("{0:F"
                            + inc + "}", iProgvalue).Replace(",", ".");
                    }
                    else
                    {
                        Llabel[LocalControlIndex, 3].Text = string.Format("{0:F0}", iProgvalue);
                    }
                }
            }
        }

        /// <summary>
        /// Column 6 shows "M" and the gear state, for example 41 becomes "M41".
        /// </summary>
        public void SetGearState(int localSpindleIndex, int iGearState)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.GearState == iGearState)
                hasChanged = false;
            TempProperties.GearState = iGearState;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && Llabel[LocalControlIndex, 6] != null)
                    Llabel[LocalControlIndex, 6].Text = string.Format("M{0:F0}", iGearState);
            }
        }

        /// <summary>
        /// Column 0 shows the override rounded to an integer. Column 1 beside it holds the fixed
        /// "%" set in AddNewControl.
        /// </summary>
        public void SetOverridevalue(int localSpindleIndex, int iOverridevalue)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.Overridevalue == iOverridevalue)
                hasChanged = false;
            TempProperties.Overridevalue = iOverridevalue;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && Llabel[LocalControlIndex, 0] != null)
                    Llabel[LocalControlIndex, 0].Text = string.Format("{0:F0}", iOverridevalue);
            }
        }

        /// <summary>
        /// Column 5 shows "M" and the rotation state, for example 3 becomes "M3".
        /// </summary>
        public void SetRotatedState(int localSpindleIndex, int iRotatedState)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.RotatedState == iRotatedState)
                hasChanged = false;
            TempProperties.RotatedState = iRotatedState;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && Llabel[LocalControlIndex, 5] != null)
                    Llabel[LocalControlIndex, 5].Text = string.Format("M{0:F0}", iRotatedState);
            }
        }

        /// <summary>
        /// Resets rotation, programmed value, gear and override to zero, and the visible row's
        /// labels to "0" and "M0". The defaults of a new record are different (rotation 5, gear
        /// 11), so a first call on a new index counts as a change.
        /// </summary>
        public void SetInitDefault(int localSpindleIndex)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            // A change is counted unless all four fields are already zero.
            if (TempProperties.RotatedState == 0 && TempProperties.ProgValue == 0
                && TempProperties.GearState == 0 && TempProperties.Overridevalue == 0)
                hasChanged = false;
            TempProperties.RotatedState = 0;
            TempProperties.ProgValue = 0;
            TempProperties.GearState = 0;
            TempProperties.Overridevalue = 0;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0)
                {
                    if (Llabel[LocalControlIndex, 0] != null)
                        Llabel[LocalControlIndex, 0].Text = "0";
                    if (Llabel[LocalControlIndex, 3] != null)
                        Llabel[LocalControlIndex, 3].Text = "0";
                    if (Llabel[LocalControlIndex, 5] != null)
                        Llabel[LocalControlIndex, 5].Text = "M0";
                    if (Llabel[LocalControlIndex, 6] != null)
                        Llabel[LocalControlIndex, 6].Text = "M0";
                }
            }
        }

        /// <summary>
        /// Stores the local index in the record and in the visible row's main and tool labels. The
        /// double-click and editor code read a row's spindle from the label's LocalAxisIndex.
        /// </summary>
        public void SetLocalSpindleIndex(int localSpindleIndex)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            TempProperties.LocalSpindleIndex = localSpindleIndex;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            int LocalControlIndex = CalcControlIndex(localSpindleIndex);
            if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
            {
                LSpindlelabel[LocalControlIndex].LocalAxisIndex = localSpindleIndex;
                if (LSpindleTool[LocalControlIndex] != null)
                    LSpindleTool[LocalControlIndex].LocalAxisIndex = localSpindleIndex;
            }
        }

        /// <summary>
        /// Flag passed to the main label; the label does not change size, so no refresh runs.
        /// </summary>
        public void SetPropertyAny(int localSpindleIndex, bool iPropertyAny)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.PropertyAny == iPropertyAny)
                hasChanged = false;
            TempProperties.PropertyAny = iPropertyAny;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                    LSpindlelabel[LocalControlIndex].PropertyAny = iPropertyAny;
            }
        }

        /// <summary>
        /// Byte value passed to the main label's PropertyBraked; no refresh runs.
        /// </summary>
        public void SetPropertyBraked(int localSpindleIndex, byte iPropertyBraked)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.PropertyBraked == iPropertyBraked)
                hasChanged = false;
            TempProperties.PropertyBraked = iPropertyBraked;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                    LSpindlelabel[LocalControlIndex].PropertyBraked = iPropertyBraked;
            }
        }

        /// <summary>
        /// Flag passed to the main label's PropertyNoloop; no refresh runs.
        /// </summary>
        public void SetPropertyNoloop(int localSpindleIndex, bool iPropertyNoloop)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.PropertyNoloop == iPropertyNoloop)
                hasChanged = false;
            TempProperties.PropertyNoloop = iPropertyNoloop;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                    LSpindlelabel[LocalControlIndex].PropertyNoloop = iPropertyNoloop;
            }
        }

        /// <summary>
        /// Formats the position value with digit decimals, or with 3 when digit is negative. For
        /// example, 12.345 with digit 1 gives "12.3". Rebinding always uses 3 decimals.
        /// </summary>
        public void SetPosValue(int localSpindleIndex, double iPosValue, int digit)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.PosValue == iPosValue)
                hasChanged = false;
            TempProperties.PosValue = iPosValue;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                string three = "{0:F3}";
                if (digit > -1)
                    three = "{0:F" + digit + "}";
                // The label is written only when it is in Controls. Otherwise the stored value
                // appears on the next rebind.
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber
                        && Controls.Contains(LClabel[LocalControlIndex, 1]))
                {
                    LClabel[LocalControlIndex, 1].Text = string.Format(three, iPosValue).Replace(",", ".");
                }
            }
        }

        /// <summary>
        /// Stores position name and type. An empty type marks the position labels as hidden for
        /// this spindle; SetVisible and rebinding apply that flag.
        /// </summary>
        public void SetPosName(int localSpindleIndex, string iPosName, string iPosType)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.PosName == iPosName)
                hasChanged = false;
            TempProperties.PosName = iPosName;
            // A different type also counts as a change, even when the name is the same.
            if (TempProperties.PosType != iPosType && !hasChanged)
                hasChanged = true;
            TempProperties.PosType = iPosType;
            if (iPosType == "")
                TempProperties.PosVisible = false;
            else
                TempProperties.PosVisible = true;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber
                        && Controls.Contains(LClabel[LocalControlIndex, 0]))
                {
                    LClabel[LocalControlIndex, 0].Text = iPosName;
                    LClabel[LocalControlIndex, 2].Text = iPosType;
                }
            }
        }

        public void SetPropertyRefOK(int localSpindleIndex, bool iPropertyRefOK)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.PropertyRefOK == iPropertyRefOK)
                hasChanged = false;
            TempProperties.PropertyRefOK = iPropertyRefOK;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                    LSpindlelabel[LocalControlIndex].PropertyRefOK = iPropertyRefOK;
            }
        }

        public void SetSignEnabled(int localSpindleIndex, bool iSignEnabled)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.SignEnabled == iSignEnabled)
                hasChanged = false;
            TempProperties.SignEnabled = iSignEnabled;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].SignEnabled = iSignEnabled;
                }
                RefreshAll();
            }
        }

        /// <summary>
        /// Null is treated as an empty name. The text goes to the main label and to column 2, and
        /// the bar's name text is cleared.
        /// </summary>
        public void SetTextSpindle(int localSpindleIndex, string iTextSpindle)
        {
            if (iTextSpindle == null)
                iTextSpindle = "";
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.TextSpindle == iTextSpindle)
                hasChanged = false;
            bool hasChangedlength = true;
            // The refresh decision compares the new text length with the stored LengthSpindleName,
            // not with the old text. For example, with stored length 1, setting "S1" (two
            // characters) triggers a full refresh even if the text did not change.
            if (TempProperties.LengthSpindleName == iTextSpindle.Length)
                hasChangedlength = false;
            TempProperties.TextSpindle = iTextSpindle;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].TextAxis = iTextSpindle;
                    Llabel[LocalControlIndex, 2].Text = iTextSpindle;

                    dB_DisplayCtrl[LocalControlIndex].TextIName = "";
                }
            }
            if (hasChangedlength)
            {
                RefreshAll();
            }
        }

        /// <summary>
        /// Allows or forbids in-place editing for one spindle. Forbidding it while the editor is
        /// open on that spindle closes the editor.
        /// </summary>
        public void SetTextBoxEnable(int localSpindleIndex, bool iTextBoxEnable)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            TempProperties.TextBoxEnabled = iTextBoxEnable;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if ((!TempProperties.TextBoxEnabled)
                && TextBoxProperties.Visible && TextBoxProperties.LocalSpindleIndex == localSpindleIndex)
                CloseTextBox(false);
        }

        public void SetTextChannel(int localSpindleIndex, string iTextChannel)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.TextChannel == iTextChannel)
                hasChanged = false;
            TempProperties.TextChannel = iTextChannel;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].TextChannel = iTextChannel;
                }
                RefreshAll();
            }
        }

        /// <summary>
        /// Only takes effect while automatic font sizing is off. Otherwise the next width-based
        /// calculation would override the font.
        /// </summary>
        public void SetTextFont(Font iTextFont)
        {
            if (!CalcFontEnabled)
            {
                Font = iTextFont;
            }
        }

        /// <summary>
        /// The unit is always written to column 7. It also goes into the main label only when
        /// SameLabelUnit is false. A full refresh follows because widths may change.
        /// </summary>
        public void SetTextUnit(int localSpindleIndex, string iTextUnit)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.TextUnit == iTextUnit)
                hasChanged = false;
            TempProperties.TextUnit = iTextUnit;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    if (!SameLabelUnit)
                    {
                        LSpindlelabel[LocalControlIndex].TextUnit = iTextUnit;
                    }
                    Llabel[LocalControlIndex, 7].Text = iTextUnit;
                }
                RefreshAll();
            }
        }

        /// <summary>
        /// Updates the main label's value, and the open editor's text too. The editor is updated
        /// only while the user has typed nothing, the editor sits on this row, and Valuerefresh is
        /// set.
        /// </summary>
        public void SetValue(int localSpindleIndex, double iValue)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.Value == iValue)
                hasChanged = false;
            TempProperties.Value = iValue;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].Value = iValue;

                    if (Controls.Contains(textBox1))
                    {
                        if (!TextBoxProperties.Edited && textBox1.Visible)
                        {
                            // The editor's row is found by matching its Top with the label's text
                            // box Y position.
                            if (textBox1.Top == LSpindlelabel[LocalControlIndex].TextBoxLocation.Y)
                            {
                                // Formats with the label's LengthFrac decimals and a dot, the same
                                // as when the editor opens.
                                string tmpString = string.Format("{0:F" + LSpindlelabel[LocalControlIndex].LengthFrac + "}", LSpindlelabel[LocalControlIndex].Value).Replace(',', '.');
                                if (textBox1.Text != tmpString && Valuerefresh)
                                {
                                    textBox1.Text = tmpString;
                                    textBox1.SelectAll();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides all controls of the visible row. Column 7 follows SameLabelUnit, and the
        /// position labels need PosVisible as well.
        /// </summary>
        public void SetVisible(int localSpindleIndex, bool iVisible)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.Visible == iVisible)
                hasChanged = false;
            TempProperties.Visible = iVisible;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].Visible = iVisible;
                    for (int i = 0; i < nrLlabel; i++)
                    {
                        Llabel[LocalControlIndex, i].Visible = iVisible;
                    }
                    // Column 7 ignores iVisible and shows exactly when SameLabelUnit is set.
                    Llabel[LocalControlIndex, 7].Visible = SameLabelUnit;
                    for (int i = 0; i < 3; i++)
                    {
                        // For example, a spindle with an empty position type keeps its position
                        // labels hidden even when it becomes visible.
                        LClabel[LocalControlIndex, i].Visible = iVisible & TempProperties.PosVisible;
                    }
                    dB_DisplayCtrl[LocalControlIndex].Visible = iVisible;
                    if (LSpindleTool[LocalControlIndex] != null)
                        LSpindleTool[LocalControlIndex].Visible = iVisible;
                }
            }
        }

        /// <summary>
        /// Turns tool labels on for a value above zero and off for zero. It redoes the layout,
        /// since each row gains or loses one main-label height.
        /// </summary>
        public int SetToolVisible
        {
            set
            {
                if (visibleTool != value)
                {
                    visibleTool = value;
                    AddRemoveControl(value > 0);
                    RefreshAll();
                }
            }
        }

        /// <summary>
        /// Shows the tool value. The number of integer digits is derived as (int)log10(v) + 1, for
        /// example 1234 gives 4, 5 gives 1 and 0.5 gives 1. The fallback of 4 is kept if the call
        /// throws.
        /// </summary>
        public void SetToolValue(int localSpindleIndex, double iPosValue)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.ToolValue == iPosValue)
                hasChanged = false;
            TempProperties.ToolValue = iPosValue;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber
                        && Controls.Contains(LSpindleTool[LocalControlIndex]))
                {
                    int lth = 4;
                    try
                    {
                        lth = (int)Math.Log10(iPosValue) + 1;
                    }
                    catch { }
                    LSpindleTool[LocalControlIndex].LengthReal = lth;
                    LSpindleTool[LocalControlIndex].Value = iPosValue;
                }
            }
        }

        /// <summary>
        /// Fixed width for the main label's name part, passed on to the label. A full refresh
        /// follows because the label width changes.
        /// </summary>
        public void SetWidthFullSpindleName(int localSpindleIndex, int iWidthFullSpindleName)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.WidthFullSpindleName == iWidthFullSpindleName)
                hasChanged = false;
            TempProperties.WidthFullSpindleName = iWidthFullSpindleName;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].WidthFullAxisName = iWidthFullSpindleName;
                }
                RefreshAll();
            }
        }

        #endregion Set Public Methods

        #region Private Methods

        /// <summary>
        /// Creates the missing tool labels of the current rows and attaches them, or only detaches
        /// them. Detached tool labels stay in LSpindleTool for later reuse.
        /// </summary>
        private void AddRemoveControl(bool add)
        {
            if (add)
            {
                for (int i = 0; i < LastControlNumber; i++)
                {
                    if (LSpindleTool[i] == null)
                    {
                        LSpindleTool[i] = new VELRETORPosLabel();
                        LSpindleTool[i].Click += VELRETORSpindleControl_Click;
                        LSpindleTool[i].KeyDown += VELRETORSpindleControl_KeyDown;
                        LSpindleTool[i].KeyUp += VELRETORSpindleControl_KeyUp;
                        LSpindleTool[i].MouseDown += VELRETORSpindleControl_MouseDown;
                        LSpindleTool[i].MouseUp += VELRETORSpindleControl_MouseUp;
                        LSpindleTool[i].MouseMove += VELRETORSpindleControl_MouseMove;
                        LSpindleTool[i].BackColor = BackColor;
                        LSpindleTool[i].ForeColor = ForeColor;
                    }
                    if (!Controls.Contains(LSpindleTool[i]) && LastControlNumber > i)
                    {
                        Controls.Add(LSpindleTool[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < LastControlNumber; i++)
                {
                    if (LSpindleTool[i] != null && Controls.Contains(LSpindleTool[i]) && LastControlNumber > i)
                    {
                        Controls.Remove(LSpindleTool[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Builds or reuses the controls of one row and hooks mouse, key and click forwarding for
        /// each of them. Only the main label gets the double-click that opens the editor. Controls
        /// are added to Controls only while the row index is below LastControlNumber. At the end
        /// the row is bound to its spindle's stored values.
        /// </summary>
        private void AddNewControl(int LocalControlIndex)
        {
            if (visibleTool > 0)
            {
                if (LSpindleTool[LocalControlIndex] == null)
                {
                    LSpindleTool[LocalControlIndex] = new VELRETORPosLabel();
                    LSpindleTool[LocalControlIndex].Click += VELRETORSpindleControl_Click;
                    LSpindleTool[LocalControlIndex].KeyDown += VELRETORSpindleControl_KeyDown;
                    LSpindleTool[LocalControlIndex].KeyUp += VELRETORSpindleControl_KeyUp;
                    LSpindleTool[LocalControlIndex].MouseDown += VELRETORSpindleControl_MouseDown;
                    LSpindleTool[LocalControlIndex].MouseUp += VELRETORSpindleControl_MouseUp;
                    LSpindleTool[LocalControlIndex].MouseMove += VELRETORSpindleControl_MouseMove;
                    LSpindleTool[LocalControlIndex].BackColor = BackColor;
                    LSpindleTool[LocalControlIndex].ForeColor = ForeColor;
                }
                LSpindleTool[LocalControlIndex].Font = Font;
                if (!Controls.Contains(LSpindleTool[LocalControlIndex]) && LastControlNumber > LocalControlIndex)
                {
                    Controls.Add(LSpindleTool[LocalControlIndex]);
                }
            }

            if (LSpindlelabel[LocalControlIndex] == null)
            {
                LSpindlelabel[LocalControlIndex] = new VELRETORPosLabel();
                LSpindlelabel[LocalControlIndex].DoubleClick += VELRETORSpindleControl_DoubleClick;
                LSpindlelabel[LocalControlIndex].Click += VELRETORSpindleControl_Click;
                LSpindlelabel[LocalControlIndex].KeyDown += VELRETORSpindleControl_KeyDown;
                LSpindlelabel[LocalControlIndex].KeyUp += VELRETORSpindleControl_KeyUp;
                LSpindlelabel[LocalControlIndex].MouseDown += VELRETORSpindleControl_MouseDown;
                LSpindlelabel[LocalControlIndex].MouseUp += VELRETORSpindleControl_MouseUp;
                LSpindlelabel[LocalControlIndex].MouseMove += VELRETORSpindleControl_MouseMove;
                LSpindlelabel[LocalControlIndex].BackColor = BackColor;
                LSpindlelabel[LocalControlIndex].ForeColor = ForeColor;
            }
            LSpindlelabel[LocalControlIndex].Font = Font;
            if (!Controls.Contains(LSpindlelabel[LocalControlIndex]) && LastControlNumber > LocalControlIndex)
            {
                Controls.Add(LSpindlelabel[LocalControlIndex]);
            }

            for (int i = 0; i < nrLlabel; i++)
            {
                if (Llabel[LocalControlIndex, i] == null)
                {
                    Llabel[LocalControlIndex, i] = new VELRETORLabel();
                    Llabel[LocalControlIndex, i].Click += VELRETORSpindleControl_Click;
                    Llabel[LocalControlIndex, i].KeyDown += VELRETORSpindleControl_KeyDown;
                    Llabel[LocalControlIndex, i].KeyUp += VELRETORSpindleControl_KeyUp;
                    Llabel[LocalControlIndex, i].MouseDown += VELRETORSpindleControl_MouseDown;
                    Llabel[LocalControlIndex, i].MouseUp += VELRETORSpindleControl_MouseUp;
                    Llabel[LocalControlIndex, i].MouseMove += VELRETORSpindleControl_MouseMove;
                    Llabel[LocalControlIndex, i].BackColor = BackColor;
                    Llabel[LocalControlIndex, i].ForeColor = ForeColor;
                }

                // The small font is the main font times dscale, for example 18 pt from 40 pt. If
                // that product is below 1 pt, the main font is used unchanged.
                if ((Font.Size * dscale) >= 1d)
                {
                    Llabel[LocalControlIndex, i].Font = new Font(Font.Name, (float)(Font.Size * dscale), Font.Style);
                }
                else
                {
                    Llabel[LocalControlIndex, i].Font = Font;
                }

                if (!Controls.Contains(Llabel[LocalControlIndex, i]) && LastControlNumber > LocalControlIndex)
                {
                    Controls.Add(Llabel[LocalControlIndex, i]);
                }
            }
            // Column 7 is visible exactly when the unit sits beside the main label.
            Llabel[LocalControlIndex, 7].Visible = SameLabelUnit;

            Llabel[LocalControlIndex, 0].TextAlign = VELRETORLabel.tTextAlign.MiddleRight;
            Llabel[LocalControlIndex, 1].TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            Llabel[LocalControlIndex, 2].TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            Llabel[LocalControlIndex, 3].TextAlign = VELRETORLabel.tTextAlign.MiddleRight;
            Llabel[LocalControlIndex, 4].TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            Llabel[LocalControlIndex, 7].TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;

            // Column 1 holds the fixed "%" shown after the override value.
            Llabel[LocalControlIndex, 1].Text = "%";

            for (int i = 0; i < 3; i++)
            {
                if (LClabel[LocalControlIndex, i] == null)
                {
                    LClabel[LocalControlIndex, i] = new VELRETORLabel();
                    LClabel[LocalControlIndex, i].Click += VELRETORSpindleControl_Click;
                    LClabel[LocalControlIndex, i].KeyDown += VELRETORSpindleControl_KeyDown;
                    LClabel[LocalControlIndex, i].KeyUp += VELRETORSpindleControl_KeyUp;
                    LClabel[LocalControlIndex, i].MouseDown += VELRETORSpindleControl_MouseDown;
                    LClabel[LocalControlIndex, i].MouseUp += VELRETORSpindleControl_MouseUp;
                    LClabel[LocalControlIndex, i].MouseMove += VELRETORSpindleControl_MouseMove;
                    LClabel[LocalControlIndex, i].BackColor = BackColor;
                    LClabel[LocalControlIndex, i].ForeColor = ForeColor;
                }
                if ((Font.Size * dscale) >= 1d)
                {
                    LClabel[LocalControlIndex, i].Font = new Font(Font.Name, (float)(Font.Size * dscale), Font.Style);
                }
                else
                {
                    LClabel[LocalControlIndex, i].Font = Font;
                }
                // Position labels join Controls only when this row's bit in iPosControlEnabled is
                // set.
                if (iPosControlEnabled[LocalControlIndex] &&
                    !Controls.Contains(LClabel[LocalControlIndex, i]) && LastControlNumber > LocalControlIndex)
                {
                    Controls.Add(LClabel[LocalControlIndex, i]);
                }
            }
            LClabel[LocalControlIndex, 0].TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            LClabel[LocalControlIndex, 1].TextAlign = VELRETORLabel.tTextAlign.MiddleRight;

            if (dB_DisplayCtrl[LocalControlIndex] == null)
            {
                dB_DisplayCtrl[LocalControlIndex] = new dB_DisplayCtrl();

                dB_DisplayCtrl[LocalControlIndex].Click += VELRETORSpindleControl_Click;
                dB_DisplayCtrl[LocalControlIndex].KeyDown += VELRETORSpindleControl_KeyDown;
                dB_DisplayCtrl[LocalControlIndex].KeyUp += VELRETORSpindleControl_KeyUp;
                dB_DisplayCtrl[LocalControlIndex].MouseDown += VELRETORSpindleControl_MouseDown;
                dB_DisplayCtrl[LocalControlIndex].MouseUp += VELRETORSpindleControl_MouseUp;
                dB_DisplayCtrl[LocalControlIndex].MouseMove += VELRETORSpindleControl_MouseMove;
                dB_DisplayCtrl[LocalControlIndex].BackColor = BackColor;
                dB_DisplayCtrl[LocalControlIndex].ForeColor = ForeColor;
                // A new bar starts hidden; binding sets Visible from the spindle's Visible flag.
                dB_DisplayCtrl[LocalControlIndex].Visible = false;
                // Transparent except when debugging is configured.
                dB_DisplayCtrl[LocalControlIndex].Transparent = !Config.GetDebug;
                dB_DisplayCtrl[LocalControlIndex].ShowMaxValue = true;
            }

            if ((Font.Size * dscale) >= 1d)
            {
                float FontSize = (float)(Font.Size * dscale);

                // The bar font is capped at two thirds of maxCurrentHeight. For example, a 50 pt
                // main font gives 22.5 pt, which is capped to 20.
                if (FontSize > (maxCurrentHeight * 2.0f / 3.0f))
                    FontSize = (maxCurrentHeight * 2.0f / 3.0f);
                dB_DisplayCtrl[LocalControlIndex].Font = new Font(Font.Name, FontSize, Config.FontStyleForNumber);
            }
            else
            {
                dB_DisplayCtrl[LocalControlIndex].Font = Font;
            }
            if (!Controls.Contains(dB_DisplayCtrl[LocalControlIndex])
                && iCurrentControlEnabled && LastControlNumber > LocalControlIndex)
            {
                Controls.Add(dB_DisplayCtrl[LocalControlIndex]);
            }

            // Binding runs last, once every control of the row exists. It needs vScroll.Value and
            // ViewControlList to find the spindle for this row.
            SetLSpindlelabelproperties(LocalControlIndex);
            SetdB_DisplayCtrlProperties(LocalControlIndex);
        }

        #endregion Private Methods

        #region Event Methods

        /// <summary>
        /// Re-raises a child's mouse event on this control. Child coordinates are shifted by the
        /// child's position, so a move at (5,3) on a child located at (10,50) arrives as (15,53).
        /// The click count is 1 and the wheel delta 0.
        /// </summary>
        private void VELRETORSpindleControl_MouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMove(new MouseEventArgs(
                    e.Button,
                    1,
                    e.X + ((Control)sender).Left,
                    e.Y + ((Control)sender).Top,
                    0));
        }

        /// <summary>
        /// Same coordinate shift as the move handler, for mouse-up.
        /// </summary>
        private void VELRETORSpindleControl_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(new MouseEventArgs(
                    e.Button,
                    1,
                    e.X + ((Control)sender).Left,
                    e.Y + ((Control)sender).Top,
                    0));
        }

        /// <summary>
        /// Same coordinate shift as the move handler, for mouse-down.
        /// </summary>
        private void VELRETORSpindleControl_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(new MouseEventArgs(
                    e.Button,
                    1,
                    e.X + ((Control)sender).Left,
                    e.Y + ((Control)sender).Top,
                    0));
        }

        /// <summary>
        /// Child key events are re-raised as this control's KeyUp. The sender check skips calls
        /// whose sender is this control itself.
        /// </summary>
        private void VELRETORSpindleControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (sender != this)
                base.OnKeyUp(e);
        }

        /// <summary>
        /// Child key events are re-raised as this control's KeyDown, skipping calls whose sender is
        /// this control.
        /// </summary>
        private void VELRETORSpindleControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender != this)
                base.OnKeyDown(e);
        }

        /// <summary>
        /// Any click on a child first closes the editor without keeping it for restore, then
        /// re-raises Click on this control.
        /// </summary>
        private void VELRETORSpindleControl_Click(object sender, EventArgs e)
        {
            CloseTextBox(false);
            if (sender != this)
                base.OnClick(e);
        }

        /// <summary>
        /// Double-click opens the in-place editor on a spindle's main label. Only LSpindlelabel
        /// instances subscribe to this handler, so the cast to VELRETORPosLabel holds. One
        /// NumericTextBox is created on first use and reused afterwards.
        /// </summary>
        private void VELRETORSpindleControl_DoubleClick(object sender, EventArgs e)
        {
            if (VELRETORPosLabelList[((VELRETORPosLabel)sender).LocalAxisIndex].TextBoxEnabled)
            {
                if (textBox1 == null)
                {
                    textBox1 = new NumericTextBox();
                    textBox1.TextAlign = HorizontalAlignment.Right;
                    textBox1.BorderStyle = BorderStyle.None;
                    textBox1.KeyDown += textBox1_KeyDown;
                    textBox1.KeyUp += textBox1_KeyUp;
                    textBox1.LostFocus += textBox1_LostFocus;
                    textBox1.Leave += textBox1_Leave;
                }
                // Subscribers learn the spindle before the editor is positioned and filled.
                EventOpenTextBoxFire(((VELRETORPosLabel)sender).LocalAxisIndex);

                // Until the first key, live values may still replace the editor text; see
                // SetValue.
                TextBoxProperties.Edited = false;

                // The editor covers the label's text box area and uses the label's font, so it
                // lines up with the digits.
                textBox1.Location = ((VELRETORPosLabel)sender).TextBoxLocation;
                textBox1.Font = ((VELRETORPosLabel)sender).Font;
                textBox1.Size = ((VELRETORPosLabel)sender).TextBoxSize;
                if (!Controls.Contains(textBox1)) Controls.Add(textBox1);
                textBox1.Visible = true;
                textBox1.BringToFront();
                string three = "{0:F" + ((VELRETORPosLabel)sender).LengthFrac + "}";
                // The value is formatted with LengthFrac decimals, and a comma becomes a dot. For
                // example, 12.345 with LengthFrac 2 shows "12.35".
                textBox1.Text = string.Format(three, ((VELRETORPosLabel)sender).Value).Replace(',', '.');
                textBox1.Focus();

                // If focusing hid the editor or removed it, it is added and shown once more.
                if (!textBox1.Visible || !Controls.Contains(textBox1))
                {
                    if (!Controls.Contains(textBox1)) Controls.Add(textBox1);
                    textBox1.Visible = true;
                    textBox1.BringToFront();
                    textBox1.Focus();
                }
                textBox1.SelectAll();
                // Saves text, selection and row so that scrolling can restore the editor.
                SetTextBoxProperties();
            }
            else
            {
                // Diagnostic output of the fonts and the height, shown only when the debugger
                // option is configured.
                if (Config.EnabledDebugger)
                    MessageBox.Show(":" + Llabel[0, 0].Font + " h:" + Height + " " + LSpindlelabel[0].Font);

                CloseTextBox(false);
            }
            if (sender != this)
                base.OnDoubleClick(e);
        }

        /// <summary>
        /// Opens the editor for a local spindle and scrolls it into view first if needed. For
        /// example, with 3 rows, scroll value 0 and the spindle at list position 4, the scroll
        /// value becomes 4 - 3 + 1 = 2, and the spindle ends on row 2. Returns false if the spindle
        /// is unknown, not listed or not editable.
        /// </summary>
        public bool OpenTextBox(int LocalSpindleIndex)
        {
            bool retb = false;
            if (VELRETORPosLabelList.ContainsKey(LocalSpindleIndex) && VELRETORPosLabelList[LocalSpindleIndex].TextBoxEnabled)
            {
                for (int i = 0; i < ViewControlList.Count; i++)
                {
                    if (ViewControlList[i] == LocalSpindleIndex)
                    {
                        if (i < vScroll.Value)//go up
                        {
                            // The spindle is above the window, so it is scrolled to the top row.
                            VScrollValue = i;
                        }
                        if (vScroll.Value + LastControlNumber <= i)
                        {
                            VScrollValue = i - LastControlNumber + 1;
                        }

                        int LocalControlIndex = i - vScroll.Value;
                        if ((0 <= LocalControlIndex) && (LocalControlIndex < LastControlNumber))
                        {
                            retb = true;
                            // Click comes first so that any editor already open is closed before
                            // DoubleClick opens the new one.
                            VELRETORSpindleControl_Click(LSpindlelabel[LocalControlIndex], new EventArgs());
                            VELRETORSpindleControl_DoubleClick(LSpindlelabel[LocalControlIndex], new EventArgs());
                            break;
                        }
                    }
                }
            }
            return retb;
        }

        /// <summary>
        /// Moves the editor to the next editable spindle by local index and wraps to the lowest
        /// index. For example, with listed spindles [1,3,4] and the editor on 4, the first loop
        /// finds nothing and the wrap opens 1. Unlisted indexes are skipped because OpenTextBox
        /// returns false for them.
        /// </summary>
        public bool OpenNextTextBox()
        {
            bool retb = false;
            if (TextBoxProperties.Visible)
            {
                // The last entry of ViewControlList is the highest listed local index, since the
                // list is built in ascending order.
                for (int i = TextBoxProperties.LocalSpindleIndex + 1; i <= ViewControlList.LastOrDefault(); i++)
                {
                    if (OpenTextBox(i))
                    {
                        retb = true;
                        break;
                    }
                }
                if (!retb)
                {
                    for (int i = 0; i < TextBoxProperties.LocalSpindleIndex; i++)
                    {
                        if (OpenTextBox(i))
                        {
                            retb = true;
                            break;
                        }
                    }
                }
            }
            return retb;
        }

        /// <summary>
        /// Mirror of OpenNextTextBox. It goes downward from the current index and wraps to the
        /// highest listed index.
        /// </summary>
        public bool OpenPreviousTextBox()
        {
            bool retb = false;
            if (TextBoxProperties.Visible)
            {
                for (int i = TextBoxProperties.LocalSpindleIndex - 1; i >= 0; i--)
                {
                    if (OpenTextBox(i))
                    {
                        retb = true;
                        break;
                    }
                }
                if (!retb)
                {
                    for (int i = ViewControlList.LastOrDefault(); i > TextBoxProperties.LocalSpindleIndex; i--)
                    {
                        if (OpenTextBox(i))
                        {
                            retb = true;
                            break;
                        }
                    }
                }
            }
            return retb;
        }

        private void textBox1_LostFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Leaving the editor closes it and does not keep it for restore.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            CloseTextBox(false);
        }

        /// <summary>
        /// Return and Escape are handled in KeyDown and are not passed on; every other key-up
        /// reaches this control's KeyUp.
        /// </summary>
        private void textBox1_KeyUp(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode != Keys.Return) && (e.KeyCode != Keys.Escape))
            {
                OnKeyUp(e);
            }
        }

        /// <summary>
        /// Any key stops live value updates from overwriting the text for the rest of this edit.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // From the first key on, live values no longer overwrite the editor until it closes.
            Valuerefresh = false;
            TextBoxProperties.Edited = true;

            switch (e.KeyCode)
            {
                case Keys.Return:
                    {
                        try
                        {
                            double tmpdbl = 0;
                            // Upper-casing lets a lower-case 'i' prefix work as well.
                            string snr = textBox1.Text.ToUpper();

                            if (Decimal != '.')
                                snr = snr.Replace('.', Decimal);
                            if (Decimal != ',')
                                snr = snr.Replace(',', Decimal);
                            // A leading 'I' marks an increment. The rest is added to the stored
                            // value, so "I2.5" with a current value of 10 sends 12.5.
                            if (snr[0] == 'I')
                            {
                                snr = snr.Substring(1);
                                tmpdbl = VELRETORPosLabelList[TextBoxProperties.LocalSpindleIndex].Value;
                            }
                            // Subscribers can cancel. A cancelled value leaves the editor open
                            // with the error color; an accepted one closes it.
                            if (EventTextBoxEnterFire(TextBoxProperties.LocalSpindleIndex, Convert.ToDouble(snr) + tmpdbl))
                            {
                                textBox1.BackColor = VELRETORColors.EditBackColor;

                                CloseTextBox(false);
                            }
                            else
                            {
                                textBox1.BackColor = VELRETORColors.ErrorColor;
                            }
                        }
                        catch
                        {
                            // Text that cannot be parsed, including empty text (snr[0] throws), is
                            // reported with index -1 and value 0, and the editor closes.
                            EventTextBoxEnterFire(-1, 0);
                            CloseTextBox(false);
                        }
                    }
                    break;

                case Keys.Escape:
                    {
                        CloseTextBox(false);
                    }
                    // Escape returns before the switch ends, so it is not passed on as a key-down.
                    return;
                default:
                    // Every other key reaches this control's KeyDown, for example for navigation
                    // handled by the owner.
                    OnKeyDown(e);
                    break;
            };
        }

        #endregion Event Methods

        #region Private Methods

        /// <summary>
        /// Configures one row's bar: range 0 to 200 with limits at 100 and 150, and a width of
        /// client width - reserved scroll - 10. Its height is half the main label's full height,
        /// capped at maxCurrentHeight; for example, 50 gives 25 and 80 gives 30. Color and Position
        /// are then copied from the spindle this row shows.
        /// </summary>
        private void SetdB_DisplayCtrlProperties(int LocalControlIndex)
        {
            if (dB_DisplayCtrl[LocalControlIndex] != null)
            {
                dB_DisplayCtrl[LocalControlIndex].MaxValue = 200;
                dB_DisplayCtrl[LocalControlIndex].MaxValueLimiteYellow = 150;
                dB_DisplayCtrl[LocalControlIndex].MaxValueLimitGreen = 100;
                dB_DisplayCtrl[LocalControlIndex].MinValue = 0;
                dB_DisplayCtrl[LocalControlIndex].TextI = "";
                // Reserved width: scrollsize + 1 by default, 1 when the scroll bar is not allowed,
                // and exactly scrollsize while it is showing.
                int scroll = scrollsize + 1;
                if (!iVscrollVisible)
                {
                    scroll = 1;
                }
                if (vScroll.Visible)
                    scroll = scrollsize;
                Int32 cheight = Convert.ToInt32(LSpindlelabel[LocalControlIndex].FullHeight * 0.50);
                if (cheight > maxCurrentHeight)
                    cheight = maxCurrentHeight;
                dB_DisplayCtrl[LocalControlIndex].Size = new Size(
                    ClientRectangle.Width - scroll - 10
                    , cheight
                    );
                // Rows past the end of the list keep their previous binding.
                if (LocalControlIndex + vScroll.Value < ViewControlList.Count)
                {
                    int VelretorListIndex = ViewControlList[LocalControlIndex + vScroll.Value];
                    if (VELRETORPosLabelList.ContainsKey(VelretorListIndex))
                    {
                        dB_DisplayCtrl[LocalControlIndex].TextIName = "";
                        dB_DisplayCtrl[LocalControlIndex].ForeColor = VELRETORPosLabelList[VelretorListIndex].ForeColor;
                        dB_DisplayCtrl[LocalControlIndex].Position = VELRETORPosLabelList[VelretorListIndex].CurrentValue;
                    }
                }
            }
        }

        /// <summary>
        /// Record used for a local index seen for the first time. New spindles start disabled and
        /// invisible, in the error color, with one-character name and channel and six integer
        /// digits. CheckProperties then replaces LocalSpindleIndex -1 with the real index.
        /// </summary>
        private VELRETORPosLabelProperties DefaultProperty()
        {
            return new VELRETORPosLabelProperties()
            {
                CurrentValue = 0,
                Enabled = false,
                EnabledGraph = false,
                ForeColor = VELRETORColors.ErrorColor,
                GearState = 11,
                GlobalSpindleIndex = 0,
                LengthSpindleName = 1,
                LengthChannel = 1,
                LengthFrac = 0,
                LengthReal = 6,
                LocalSpindleIndex = -1,
                Overridevalue = 0,
                ProgValue = 0,
                PropertyAny = false,
                PropertyBraked = 0,
                PropertyNoloop = false,
                PropertyRefOK = false,
                RotatedState = 5,
                SignEnabled = false,
                TextSpindle = "S",
                TextBoxEnabled = false,
                TextChannel = "1",
                TextUnit = "/perc",
                Value = 0,
                Visible = false,
                WidthFullSpindleName = -1,

                PosValue = 0,
                PosName = "SC1",
                PosType = "fok",
                PosVisible = false,

                ToolValue = 0,
            };
        }

        /// <summary>
        /// Height of row 0 including its bar, written by CheckControlNumber and then by
        /// SetControlLocation. OnPaint uses it to space the separator lines.
        /// </summary>
        private int oneControlHeight;
        /// <summary>
        /// Vertical gap inserted above each row so that the rows spread over the client height.
        /// </summary>
        private int offset;

        /// <summary>
        /// Places every control of every row from top to bottom, with the tool label, the main
        /// label with unit and override, the second line, optional positions and the bar. It calls
        /// SetControlSize first because all positions depend on measured widths and heights.
        /// lastCtrl carries each row's bottom to the next row.
        /// </summary>
        private void SetControlLocation()
        {
            int scroll = scrollsize + 1;

            if (!iVscrollVisible)
            {
                scroll = 1;
            }

            int tmpTop = 0;
            int tmpLeft = 0;
            int lastCtrl = 0;

            SetControlSize();
            minHeight = 0;
            int toolFullH = 0, i15 = 0;

            for (int i = 0; i < LastControlNumber; i++)
            {
                // Row height is taken from row 0's main label and bar, so all rows are laid out
                // with one common height.
                int all = LSpindlelabel[0].FullHeight
                    + Llabel[i, 3].Height;
                if (iCurrentControlPlaceEnabled || iCurrentControlEnabled)
                    all += dB_DisplayCtrl[0].Height;
                if (!disp2line)
                    if (iPosControlPlaceEnabled || iPosControlEnabled.IntNumber > 0)
                        all += LClabel[i, 0].Height;

                if (visibleTool > 0)
                {
                    all += LSpindlelabel[0].FullHeight;
                    toolFullH = LSpindlelabel[0].FullHeight;
                }
                minHeight += all + 1;
                int dx = 0;
                if (!disp2line && iPosControlPlaceEnabled)
                    dx = 1;
                // The spare height is shared among the gaps. For example, with client height 400,
                // row height 100, 3 rows, bar space reserved and dx 0, the divisor is 3 * (2 + 1 +
                // 0) + 1 = 10 and the offset (400 - 300) / 10 = 10. A negative result becomes 0.
                offset = ((ClientRectangle.Height - all * LastControlNumber)
                    / (LastControlNumber * (2 + Convert.ToInt32(iCurrentControlPlaceEnabled) + dx) + 1));

                if (offset <= 0)
                    offset = 0;
                tmpTop = offset;
                // The left margin is a third of the spare width, kept between 1 and 10. For
                // example, (400 - 21 - 300 - 30 - 15) / 3 = 11 is cut to 10.
                tmpLeft = (ClientSize.Width - scroll - LSpindlelabel[i].FullWidth
                        - Llabel[i, 0].Width - Llabel[i, 1].Width) / 3;
                if (tmpLeft < 1)
                    tmpLeft = 1;
                if (tmpLeft > 10)
                    tmpLeft = 10;
                // i15 keeps this margin, because tmpLeft is reused later for other spacing.
                i15 = tmpLeft;

                if (LSpindleTool[i] != null)
                {
                    // The tool label takes the top of the row, and the main label is shifted down
                    // by one main-label height.
                    LSpindleTool[i].Location = new Point(tmpLeft,
                        lastCtrl + tmpTop);
                }
                LSpindlelabel[i].Location = new Point(tmpLeft,
                    lastCtrl + tmpTop + toolFullH);
                int extraHeight = 0;
                // extraHeight is the label's height beyond its FullHeight. It keeps the unit
                // label aligned with the text baseline.
                if (LSpindlelabel[i].Height != LSpindlelabel[i].FullHeight)
                    extraHeight = LSpindlelabel[i].Height - LSpindlelabel[i].FullHeight;
                // The unit label sits at the right end of the main label's full width,
                // bottom-aligned with its text. It is corrected by half the label's FontDifY and
                // by any extra height.
                Llabel[i, 7].Location = new Point(LSpindlelabel[i].Left + LSpindlelabel[i].FullWidth - 1,
                    LSpindlelabel[i].Top + LSpindlelabel[i].FullHeight
                    - Llabel[i, 7].Height - LSpindlelabel[i].FontDifY / 2 + extraHeight);
                int fontDifY = LSpindlelabel[i].FontDifY;
                // Override value and "%" are right-aligned against the reserved scroll width, at
                // the height of the main label's text.
                Llabel[i, 0].Location = new Point(ClientSize.Width - scroll - Llabel[i, 1].Width
                        - Llabel[i, 0].Width,
                    LSpindlelabel[i].Top
                    + (LSpindlelabel[i].FullHeight - Llabel[i, 0].Height - fontDifY / 2));
                // nw is half the difference in non-text height between the two labels. It aligns
                // the smaller "%" with the number. For example, heights 24 and 16 with fonts 12
                // and 8 give (12 - 8) / 2 = 2.
                Int32 nw = Convert.ToInt32(Llabel[i, 0].Height - Llabel[i, 0].Font.Size
                    - (Llabel[i, 1].Height - Llabel[i, 1].Font.Size));
                if (nw < 0)
                    nw = 0;
                nw /= 2;
                Llabel[i, 1].Location = new Point(ClientSize.Width - scroll - Llabel[i, 1].Width,
                            Llabel[i, 0].Top + (Llabel[i, 0].Height - Llabel[i, 1].Height) - nw);

                // cheight is the top of the next line, one gap below the main label.
                int cheight = LSpindlelabel[i].Top + LSpindlelabel[i].FullHeight + tmpTop;
                // With a separate position line, name, value and type are centred first and then
                // the name is moved back to the left margin. The second line then starts one gap
                // below the position line.
                if (iPosControlPlaceEnabled && !disp2line)
                {
                    tmpLeft = (ClientSize.Width - scroll - LClabel[i, 0].Width - LClabel[i, 1].Width - LClabel[i, 2].Width) / 2;
                    LClabel[i, 0].Location = new Point(
                        tmpLeft - 4, cheight);
                    LClabel[i, 1].Location = new Point(
                        LClabel[i, 0].Left + LClabel[i, 0].Width + 4
                        , LClabel[i, 0].Top);
                    LClabel[i, 2].Location = new Point(
                        LClabel[i, 1].Left + LClabel[i, 1].Width + 4
                        , LClabel[i, 1].Top);
                    LClabel[i, 0].Location = new Point(
                        i15, cheight);
                    cheight = LClabel[i, 0].Top + LClabel[i, 0].Height + tmpTop;
                }
                // Spacing for the M labels: half of what is left of the line after the margin and
                // the label widths. bNewLoc recalculates it below.
                if (Llabel[i, 2].Visible)
                    tmpLeft = (ClientSize.Width - i15 - scroll - Llabel[i, 2].Width - Llabel[i, 3].Width
                        - Llabel[i, 4].Width
                        - Llabel[i, 5].Width - Llabel[i, 6].Width) / 2;
                else
                    tmpLeft = (ClientSize.Width - i15 - scroll - Llabel[i, 3].Width
                        - Llabel[i, 4].Width
                        - Llabel[i, 5].Width - Llabel[i, 6].Width) / 2;

                Llabel[i, 2].Location = new Point(i15, cheight);
                // Computes the M-label spacing from the width to the right of the main label's
                // text box. Without column 2, the programmed value is right-aligned under that
                // text box.
                if (bNewLoc)
                {
                    tmpLeft = (ClientSize.Width - LSpindlelabel[i].TextBoxBounds.Left - LSpindlelabel[i].TextBoxBounds.Width
                        - scroll - Llabel[i, 4].Width - Llabel[i, 5].Width - Llabel[i, 6].Width) / 2;
                    if (tmpLeft < 0)
                        tmpLeft = 0;
                    if (Llabel[i, 2].Visible)
                        Llabel[i, 3].Location = new Point(Llabel[i, 2].Left + Llabel[i, 2].Width, Llabel[i, 2].Top);
                    else
                        Llabel[i, 3].Location = new Point(LSpindlelabel[i].TextBoxBounds.Left +
                            LSpindlelabel[i].TextBoxBounds.Width - Llabel[i, 3].Width, Llabel[i, 2].Top);
                }
                else
                {
                    if (Llabel[i, 2].Visible)
                        Llabel[i, 3].Location = new Point(Llabel[i, 2].Left + Llabel[i, 2].Width, Llabel[i, 2].Top);
                    else
                        Llabel[i, 3].Location = new Point(Llabel[i, 2].Left, Llabel[i, 2].Top);
                }

                Llabel[i, 4].Location = new Point(Llabel[i, 3].Left + Llabel[i, 3].Width, Llabel[i, 3].Top);

                // In two-line mode, the position labels are laid over columns 2 to 4. Name on
                // column 2's spot, value after it, type on the unit's spot.
                if (disp2line && iPosControlPlaceEnabled)
                {
                    LClabel[i, 0].Location = Llabel[i, 2].Location;
                    LClabel[i, 1].Location = new Point(Llabel[i, 2].Left + Llabel[i, 2].Width, Llabel[i, 2].Top);
                    if (bNewLoc)
                    {
                        // The position value is right-aligned with the programmed value. If that
                        // leaves a gap after the name, the value label starts right after the name
                        // and is widened by the gap, so its right edge stays aligned.
                        LClabel[i, 1].Left = Llabel[i, 3].Left + Llabel[i, 3].Width - LClabel[i, 1].Width;
                        if (LClabel[i, 1].Left != LClabel[i, 0].Left + LClabel[i, 0].Width)
                        {
                            int dd = LClabel[i, 1].Left - LClabel[i, 0].Left - LClabel[i, 0].Width;
                            if (dd > 0)
                            {
                                LClabel[i, 1].Left = LClabel[i, 0].Left + LClabel[i, 0].Width;
                                LClabel[i, 1].Width += dd;
                            }
                        }
                    }
                    LClabel[i, 2].Location = Llabel[i, 4].Location;
                }
                // Rotation and gear labels follow the unit with tmpLeft between them.
                Llabel[i, 5].Location = new Point(Llabel[i, 4].Left + Llabel[i, 4].Width + tmpLeft, Llabel[i, 4].Top);
                Llabel[i, 6].Location = new Point(Llabel[i, 5].Left + Llabel[i, 5].Width + tmpLeft, Llabel[i, 5].Top);
                cheight = Llabel[i, 2].Top + Llabel[i, 2].Height;
                // The bar goes one gap below the second line and counts toward the row bottom only
                // while bars are enabled.
                if (iCurrentControlEnabled)
                {
                    dB_DisplayCtrl[i].Location = new Point(i15, cheight + tmpTop);
                    cheight = dB_DisplayCtrl[i].Top + dB_DisplayCtrl[i].Height;
                }
                lastCtrl = cheight;
                // Row 0's bottom becomes oneControlHeight for the separator lines in OnPaint.
                if (i == 0)
                {
                    oneControlHeight = cheight;
                }
                // If the control cannot hold even the first row with five pixels to spare, it
                // grows to fit that row.
                if (i == 0 && Height < lastCtrl + 5)
                {
                    Height = lastCtrl;
                }
            }
            // Repaints so that the separator lines follow the new positions.
            Invalidate();
        }

        /// <summary>
        /// Sizes each row's controls by measuring sample strings with 4 px extra width. "000" for
        /// the override, "000000" for the programmed value, "M24" and "M18" for the M labels,
        /// "360.000" and "CSC" for the position value and name. The main labels take their own
        /// FullWidth and FullHeight.
        /// </summary>
        private void SetControlSize()
        {
            Graphics g = CreateGraphics();

            for (int i = 0; i < LastControlNumber; i++)
            {
                if (LSpindleTool[i] != null)
                    LSpindleTool[i].Size = new Size(
                        LSpindlelabel[i].FullWidth,
                        LSpindlelabel[i].FullHeight);

                LSpindlelabel[i].Size = new Size(
                    LSpindlelabel[i].FullWidth,
                    LSpindlelabel[i].FullHeight);

                SizeF newHeight = g.MeasureString("CSC", LClabel[i, 0].Font);
                LClabel[i, 0].Size = new Size((int)newHeight.Width + 4, (int)newHeight.Height);
                newHeight = g.MeasureString("360.000", LClabel[i, 1].Font);
                LClabel[i, 1].Size = new Size((int)newHeight.Width + 4, (int)newHeight.Height);
                newHeight = g.MeasureString(ResourceDirectory.UnitDeg, LClabel[i, 2].Font);
                LClabel[i, 2].Size = new Size((int)newHeight.Width + 4, (int)newHeight.Height);

                newHeight = g.MeasureString("000", Llabel[i, 0].Font);
                Llabel[i, 0].Size = new Size((int)newHeight.Width + 4, (int)newHeight.Height);
                newHeight = g.MeasureString("%", Llabel[i, 1].Font);
                Llabel[i, 1].Size = new Size((int)newHeight.Width + 4, (int)newHeight.Height);
                newHeight = g.MeasureString("SWW", Llabel[i, 2].Font);
                Llabel[i, 2].Size = new Size((int)newHeight.Width + 4, (int)newHeight.Height);
                newHeight = g.MeasureString("000000", Llabel[i, 3].Font);
                Llabel[i, 3].Size = new Size((int)newHeight.Width + 4, (int)newHeight.Height);
                // The unit label is measured from its current text, and column 7 copies that size.
                newHeight = g.MeasureString(Llabel[i, 4].Text, Llabel[i, 2].Font);
                Llabel[i, 4].Size = new Size((int)newHeight.Width + 4, (int)newHeight.Height);
                Llabel[i, 7].Size = Llabel[i, 4].Size;
                // In two-line mode the position type label is widened to the unit label's width,
                // so that it covers the unit it is laid over.
                if (disp2line && LClabel[i, 2].Width < Llabel[i, 4].Width)
                    LClabel[i, 2].Width = Llabel[i, 4].Width;
                newHeight = g.MeasureString("M24", Llabel[i, 5].Font);
                Llabel[i, 5].Size = new Size((int)newHeight.Width + 4, (int)newHeight.Height);
                newHeight = g.MeasureString("M18", Llabel[i, 6].Font);
                Llabel[i, 6].Size = new Size((int)newHeight.Width + 4, (int)newHeight.Height);
                // A hidden column 2 gives its width to the programmed value.
                if (!Llabel[i, 2].Visible)
                    Llabel[i, 3].Width += Llabel[i, 2].Width;

                newHeight = g.MeasureString("S", dB_DisplayCtrl[i].Font);
                int scroll = scrollsize + 1;
                if (!iVscrollVisible)
                {
                    scroll = 1;
                }

                // The bar height is the height of an "S" in the bar font, capped at
                // maxCurrentHeight.
                if (newHeight.Height > maxCurrentHeight)
                {
                    dB_DisplayCtrl[i].Size = new Size(
                        ClientRectangle.Width - scroll - 10,
                        maxCurrentHeight);
                }
                else
                    dB_DisplayCtrl[i].Size = new Size(
                        ClientRectangle.Width - scroll - 10,
                        (int)newHeight.Height);
            }
            // The Graphics from CreateGraphics is disposed once all rows are measured.
            g.Dispose();
        }

        /// <summary>
        /// Rebuilds the display order from scratch. It walks VELRETORPosLabelList in ascending key
        /// order and lists only spindles that are Enabled and have a non-negative local index.
        /// SpindleNameNumber ends as the longest spindle text among them. A full refresh runs, and
        /// true is returned, only when the number of listed spindles changed. A change inside the
        /// list with the same count does not relayout here.
        /// </summary>
        private bool CalcViewControlList()
        {
            int lastCount = 0;
            if (ViewControlList != null)
                lastCount = ViewControlList.Count;

            SpindleNameNumber = 0;
            if (ViewControlList != null)
            {
                ViewControlList.Clear();
            }
            else
            {
                ViewControlList = new List<int>();
            }

            ViewSpindleListProp TempSCL = new ViewSpindleListProp();
            if (ViewSpindleList != null)
            {
                ViewSpindleList.Clear();
            }
            else
            {
                ViewSpindleList = new List<ViewSpindleListProp>();
            }
            IEnumerator<KeyValuePair<int, VELRETORPosLabelProperties>>
                key = VELRETORPosLabelList.GetEnumerator();
            for (int i = 0; i < VELRETORPosLabelList.Count; i++)
            {
                if (key.MoveNext())
                {
                    VELRETORPosLabelProperties keyc = key.Current.Value;
                    if (keyc.Enabled && keyc.LocalSpindleIndex >= 0)
                    {
                        ViewControlList.Add(keyc.LocalSpindleIndex);
                        // Creates controls for this list position if missing. They are attached
                        // only later, when the row count reaches this position.
                        if (LSpindlelabel[ViewControlList.Count - 1] == null)
                        {
                            AddNewControl(ViewControlList.Count - 1);
                        }
                        // The record is looked up again by LocalSpindleIndex, which relies on each
                        // record's LocalSpindleIndex equalling its key, as CheckProperties and
                        // SetLocalSpindleIndex keep it.
                        TempSCL.SpindleName = VELRETORPosLabelList[keyc.LocalSpindleIndex].TextSpindle;
                        TempSCL.GlobalSpindleIndex = VELRETORPosLabelList[keyc.LocalSpindleIndex].GlobalSpindleIndex;
                        TempSCL.LocalSpindleIndex = keyc.LocalSpindleIndex;
                        ViewSpindleList.Add(TempSCL);
                        if (keyc.TextSpindle.Length > SpindleNameNumber)
                        {
                            SpindleNameNumber = keyc.TextSpindle.Length;
                        }
                    }
                }
            }

            if (lastCount != ViewControlList.Count)
            {
                RefreshAll();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fits the row count to the list and to the client height, then sets the scroll range. The
        /// bar is shown only when more spindles are listed than rows fit.
        /// </summary>
        private void CalcVScroll()
        {
            if (LastControlNumber != CheckControlNumber(ViewControlList.Count))
            { ControlNumber = CheckControlNumber(ViewControlList.Count); }

            if (ViewControlList.Count <= LastControlNumber || !iVscrollVisible
                || LastControlNumber < 1)
            {
                vScroll.Visible = false;
                if (ViewControlList.Count == LastControlNumber)
                {
                    // When every spindle fits exactly, the window is reset to the top.
                    VScrollValue = 0;
                }
            }
            else
            {
                vScroll.Visible = true;
            }

            vScroll.Minimum = 0;
            // Maximum is chosen so that the highest value the bar reaches, Maximum - LargeChange +
            // 1, equals count - rows. For example, 7 spindles, 3 rows and LargeChange 10 give
            // Maximum 13 and a top value of 4, which shows positions 4 to 6.
            int cMaximum = ViewControlList.Count - LastControlNumber + vScroll.LargeChange - 1;
            // A value beyond the new range is pulled back first, at least to Minimum, before
            // Maximum is lowered.
            if (vScroll.Value > ViewControlList.Count - LastControlNumber)
            {
                int goodValue = ViewControlList.Count - LastControlNumber;
                if (goodValue < vScroll.Minimum)
                    goodValue = vScroll.Minimum;
                vScroll.Value = goodValue;
            }
            vScroll.Maximum = cMaximum;
        }

        /// <summary>
        /// Finds the main font size at which row 0's main label fills three quarters of the width
        /// left of the scroll bar. It returns 1 when no row exists yet and never less than 2
        /// otherwise.
        /// </summary>
        private float FontSizeCalc()
        {
            float FontSize = 1f;

            if (LSpindlelabel[0] != null)
            {
                int scroll = scrollsize + 1;
                if (!iVscrollVisible)
                {
                    scroll = 1;
                }

                // The measuring is done on a copy, so the visible label never changes during the
                // search.
                VELRETORPosLabel TempLabel = VELRETORPosLabelProp.CopyVELRETORPosLabelProp(LSpindlelabel[0]);
                if (SameLabelUnit)
                    TempLabel.TextUnit = Llabel[0, 7].Text;
                // The start size is the usable width divided by FontRatio, rounded to a tenth. For
                // example, (400 - 21) / 11 = 34.45, which becomes 34.5.
                FontSize = (ClientSize.Width - scroll) / FontRatio;
                FontSize = Convert.ToInt32(FontSize * 10f) / 10f;

                if (FontSize < 2f)
                {
                    FontSize = 2f;
                }
                TempLabel.Font = new Font(Font.Name, FontSize, Config.FontStyleForNumber);
                // The created font may round the requested size, so the size actually used is read
                // back.
                if (TempLabel.Font.Size != FontSize)
                    FontSize = TempLabel.Font.Size;
                // Three passes. Steps of 1 pt down until the label fits, steps of 1 pt up until it
                // no longer fits, then steps of 0.1 pt down until it fits again. The result is the
                // largest size, to a tenth, that fits.
                while (TempLabel.FullWidth > (Width - scroll) * 0.75)
                {
                    FontSize--;

                    if (FontSize < 2f)
                    {
                        FontSize = 2f;
                        break;
                    }
                    TempLabel.Font = new Font(Font.Name, FontSize, Config.FontStyleForNumber);
                }
                while (TempLabel.FullWidth < (Width - scroll) * 0.75)
                {
                    FontSize++;
                    TempLabel.Font = new Font(Font.Name, FontSize, Config.FontStyleForNumber);
                }
                while (TempLabel.FullWidth > (Width - scroll) * 0.75)
                {
                    FontSize -= 0.1f;
                    if (FontSize < 2f)
                    {
                        FontSize = 2f;
                        break;
                    }
                    TempLabel.Font = new Font(Font.Name, FontSize, Config.FontStyleForNumber);
                    if (TempLabel.Font.Size != FontSize)
                        FontSize = TempLabel.Font.Size;
                }

                if (FontSize < 2f)
                {
                    FontSize = 2f;
                }

                // The ratio of width to the fitted size is stored, so the next call starts near
                // this result.
                FontRatio = (ClientSize.Width - scroll) / FontSize;
                TempLabel.Dispose();
            }
            return FontSize;
        }

        /// <summary>
        /// Returns the smaller of the requested count and the number of rows that fit the client
        /// height. For example, height 300 with a main label of 60, a small label of 20 and a bar
        /// of 15 gives 300 / 95 = 3 rows. Missing controls count as height 1.
        /// </summary>
        private int CheckControlNumber(int Value)
        {
            int h = 0;
            int lth = 1;
            int ltu = 1;
            int ltd = 1;
            if (LSpindlelabel[0] != null)
                lth = LSpindlelabel[0].FullHeight;
            if (Llabel[0, 0] != null)
                ltu = Llabel[0, 0].Height;
            if (dB_DisplayCtrl[0] != null)
                ltd = dB_DisplayCtrl[0].Height;
            int h2l = lth + ltu;
            if (iCurrentControlEnabled || iCurrentControlPlaceEnabled)
                h2l += ltd;
            // In one-line mode, a position line adds one more bar height to the row.
            if (!disp2line)
                if (iPosControlPlaceEnabled || iPosControlEnabled.IntNumber > 0)
                    h2l += ltd;
            if (visibleTool > 0)
                h2l += lth;
            // The row height found here is later replaced by SetControlLocation's measured value.
            oneControlHeight = h2l;
            h = ClientRectangle.Height / h2l;
            if (h < Value)
                Value = h;
            return Value;
        }

        /// <summary>
        /// Copies the stored record of the spindle at list position row + scroll value into every
        /// control of that row. Rows beyond the list, and positions without a record, are left as
        /// they are.
        /// </summary>
        private void SetLSpindlelabelproperties(int LocalControlIndex)
        {
            if (LocalControlIndex + vScroll.Value < ViewControlList.Count)
            {
                int VelretorListIndex = ViewControlList[LocalControlIndex + vScroll.Value];
                if (VELRETORPosLabelList.ContainsKey(VelretorListIndex))
                {
                    VELRETORPosLabelProperties TempProperties = VELRETORPosLabelList[VelretorListIndex];
                    LSpindlelabel[LocalControlIndex].EnabledGraph = TempProperties.EnabledGraph;
                    // With automatic sizing off, the main label takes this.Font's size with the
                    // number style.
                    if (!CalcFontEnabled)
                    {
                        LSpindlelabel[LocalControlIndex].Font = new Font(Font.Name, Font.Size, Config.FontStyleForNumber);
                    }
                    LSpindlelabel[LocalControlIndex].ForeColor = TempProperties.ForeColor;
                    LSpindlelabel[LocalControlIndex].LengthAxisName = TempProperties.LengthSpindleName;
                    LSpindlelabel[LocalControlIndex].LengthChannel = TempProperties.LengthChannel;
                    LSpindlelabel[LocalControlIndex].LengthFrac = TempProperties.LengthFrac;
                    LSpindlelabel[LocalControlIndex].LengthReal = TempProperties.LengthReal;
                    LSpindlelabel[LocalControlIndex].LocalAxisIndex = TempProperties.LocalSpindleIndex;
                    LSpindlelabel[LocalControlIndex].PropertyAny = TempProperties.PropertyAny;
                    LSpindlelabel[LocalControlIndex].PropertyBraked = TempProperties.PropertyBraked;
                    LSpindlelabel[LocalControlIndex].PropertyNoloop = TempProperties.PropertyNoloop;
                    LSpindlelabel[LocalControlIndex].PropertyRefOK = TempProperties.PropertyRefOK;
                    LSpindlelabel[LocalControlIndex].SignEnabled = TempProperties.SignEnabled;
                    LSpindlelabel[LocalControlIndex].TextAxis = TempProperties.TextSpindle;
                    LSpindlelabel[LocalControlIndex].TextChannel = TempProperties.TextChannel;
                    if (SameLabelUnit)
                    {
                        LSpindlelabel[LocalControlIndex].TextUnit = "";
                    }
                    else
                    {
                        LSpindlelabel[LocalControlIndex].TextUnit = TempProperties.TextUnit;
                    }
                    Llabel[LocalControlIndex, 7].Text = TempProperties.TextUnit;
                    LSpindlelabel[LocalControlIndex].Value = TempProperties.Value;
                    LSpindlelabel[LocalControlIndex].Visible = TempProperties.Visible;

                    if (LSpindleTool[LocalControlIndex] != null)
                    {
                        LSpindleTool[LocalControlIndex].Visible = TempProperties.Visible;
                        LSpindleTool[LocalControlIndex].TextAxis = "T";
                        LSpindleTool[LocalControlIndex].SignEnabled = false;
                        // TextChannel is 1-based, so "2" selects channel index 1. Text that does
                        // not convert keeps channel 0.
                        int channel = 0;
                        try
                        {
                            if (TempProperties.TextChannel.Length > 0)
                                channel = Convert.ToInt32(TempProperties.TextChannel) - 1;
                        }
                        catch { }
                        // If this channel's bit is set in visibleTool, the tool label shows the
                        // spindle text in its channel part; otherwise it shows the channel text.
                        if (channel >= 0 && channel < Config.NumberOfChannels
                            && (visibleTool & (1 << channel)) != 0)
                        {
                            LSpindleTool[LocalControlIndex].TextChannel = TempProperties.TextSpindle;
                            LSpindleTool[LocalControlIndex].LengthChannel = TempProperties.TextSpindle.Length;
                        }
                        else
                        {
                            LSpindleTool[LocalControlIndex].TextChannel = TempProperties.TextChannel;
                            LSpindleTool[LocalControlIndex].LengthChannel = TempProperties.TextChannel.Length;
                        }
                        int lth = 4;
                        try
                        {
                            lth = (int)Math.Log10(TempProperties.ToolValue) + 1;
                        }
                        catch { }
                        // Values below 1, such as a tool value of 0.5, still get one integer
                        // digit.
                        if (lth < 1)
                            lth = 1;
                        LSpindleTool[LocalControlIndex].LengthFrac = 0;
                        LSpindleTool[LocalControlIndex].LengthReal = lth;
                        LSpindleTool[LocalControlIndex].TextUnit = "";
                        LSpindleTool[LocalControlIndex].ForeColor = TempProperties.ForeColor;
                        LSpindleTool[LocalControlIndex].LocalAxisIndex = TempProperties.LocalSpindleIndex;
                        LSpindleTool[LocalControlIndex].Value = TempProperties.ToolValue;
                    }
                    for (int i = 0; i < nrLlabel; i++)
                    {
                        Llabel[LocalControlIndex, i].Visible = TempProperties.Visible;
                        Llabel[LocalControlIndex, i].ForeColor = TempProperties.ForeColor;
                    }
                    // Column 7 follows SameLabelUnit, overriding the Visible flag set in the loop
                    // above.
                    Llabel[LocalControlIndex, 7].Visible = SameLabelUnit;
                    for (int i = 0; i < 3; i++)
                    {
                        LClabel[LocalControlIndex, i].Visible = TempProperties.PosVisible;
                        LClabel[LocalControlIndex, i].ForeColor = TempProperties.ForeColor;
                    }
                    // The override colors are applied after the loop, which gave every small label
                    // the spindle color. Columns 0 and 1 then end in the active or inactive color.
                    SetOvrColor(TempProperties.OverrideDisable, LocalControlIndex);
                    dB_DisplayCtrl[LocalControlIndex].Visible = TempProperties.Visible;
                    LSpindlelabel[LocalControlIndex].WidthFullAxisName = TempProperties.WidthFullSpindleName;
                    Llabel[LocalControlIndex, 0].Text = string.Format("{0:F0}", TempProperties.Overridevalue);
                    Llabel[LocalControlIndex, 2].Text = TempProperties.TextSpindle;
                    // Column 2 is always hidden when a row is bound, which lets the layout widen
                    // column 3 instead.
                    Llabel[LocalControlIndex, 2].Visible = false;
                    int inc = 0;
                    // The global index is checked against Params.Spindle here; outside that range
                    // the programmed value has no decimals.
                    if (TempProperties.GlobalSpindleIndex > -1
                        && TempProperties.GlobalSpindleIndex < Params.Spindle.Length)
                        inc = Params.Spindle[TempProperties.GlobalSpindleIndex].Increment;
                    Llabel[LocalControlIndex, 3].Text = string.Format("{0:F" + inc + "}", TempProperties.ProgValue);
                    if (inc > 0)
                        Llabel[LocalControlIndex, 3].Text = Llabel[LocalControlIndex, 3].Text.Replace(",", ".");
                    Llabel[LocalControlIndex, 4].Text = TempProperties.TextUnit;
                    Llabel[LocalControlIndex, 5].Text = string.Format("M{0:F0}", TempProperties.RotatedState);
                    Llabel[LocalControlIndex, 6].Text = string.Format("M{0:F0}", TempProperties.GearState);
                    LClabel[LocalControlIndex, 0].Text = TempProperties.PosName;
                    // Rebinding always shows the position with 3 decimals, whatever digit
                    // SetPosValue last used.
                    LClabel[LocalControlIndex, 1].Text = string.Format("{0:F3}", TempProperties.PosValue).Replace(",", ".");
                    LClabel[LocalControlIndex, 2].Text = TempProperties.PosType;
                }
            }
        }

        #endregion Private Methods

        #region Control

        #region Overriden Member Functions

        /// <summary>
        /// Raises the <see cref="Control.HandleDestroyed" /> event.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Unhooks and disposes every child this control created and clears its lists. Set
            // methods and layout need these lists and the scroll bar, so they cannot run on this
            // instance afterwards.
            if (penBorder != null)
                penBorder.Dispose();
            penBorder = null;

            if (textBox1 != null)
            {
                textBox1.KeyDown -= textBox1_KeyDown;
                textBox1.KeyUp -= textBox1_KeyUp;
                textBox1.LostFocus -= textBox1_LostFocus;
                textBox1.Leave -= textBox1_Leave;
                textBox1.Dispose();
            }
            textBox1 = null;

            if (ViewControlList != null)
                ViewControlList.Clear();
            ViewControlList = null;

            if (ViewSpindleList != null)
                ViewSpindleList.Clear();
            ViewSpindleList = null;

            if (VELRETORPosLabelList != null)
                VELRETORPosLabelList.Clear();
            VELRETORPosLabelList = null;

            if (vScroll != null)
            {
                vScroll.ValueChanged -= this.vScroll_ValueChanged;
                vScroll.Dispose();
            }
            vScroll = null;

            for (int i = 0; i < LSpindlelabel.Length; i++)
            {
                if (LSpindlelabel[i] != null)
                {
                    LSpindlelabel[i].DoubleClick -= VELRETORSpindleControl_DoubleClick;
                    LSpindlelabel[i].Click -= VELRETORSpindleControl_Click;
                    LSpindlelabel[i].KeyDown -= VELRETORSpindleControl_KeyDown;
                    LSpindlelabel[i].KeyUp -= VELRETORSpindleControl_KeyUp;
                    LSpindlelabel[i].MouseDown -= VELRETORSpindleControl_MouseDown;
                    LSpindlelabel[i].MouseUp -= VELRETORSpindleControl_MouseUp;
                    LSpindlelabel[i].MouseMove -= VELRETORSpindleControl_MouseMove;
                    LSpindlelabel[i].Dispose();
                }
                LSpindlelabel[i] = null;
            }

            for (int i = 0; i < LSpindleTool.Length; i++)
            {
                if (LSpindleTool[i] != null)
                {
                    LSpindleTool[i].Click -= VELRETORSpindleControl_Click;
                    LSpindleTool[i].KeyDown -= VELRETORSpindleControl_KeyDown;
                    LSpindleTool[i].KeyUp -= VELRETORSpindleControl_KeyUp;
                    LSpindleTool[i].MouseDown -= VELRETORSpindleControl_MouseDown;
                    LSpindleTool[i].MouseUp -= VELRETORSpindleControl_MouseUp;
                    LSpindleTool[i].MouseMove -= VELRETORSpindleControl_MouseMove;
                    LSpindleTool[i].Dispose();
                }
                LSpindleTool[i] = null;
            }

            for (int i = 0; i < dB_DisplayCtrl.Length; i++)
            {
                if (dB_DisplayCtrl[i] != null)
                {
                    dB_DisplayCtrl[i].Click -= VELRETORSpindleControl_Click;
                    dB_DisplayCtrl[i].KeyDown -= VELRETORSpindleControl_KeyDown;
                    dB_DisplayCtrl[i].KeyUp -= VELRETORSpindleControl_KeyUp;
                    dB_DisplayCtrl[i].MouseDown -= VELRETORSpindleControl_MouseDown;
                    dB_DisplayCtrl[i].MouseUp -= VELRETORSpindleControl_MouseUp;
                    dB_DisplayCtrl[i].MouseMove -= VELRETORSpindleControl_MouseMove;
                    dB_DisplayCtrl[i].Dispose();
                }
                dB_DisplayCtrl[i] = null;
            }
            int NrSpindlelabel;
            // The number of columns is derived from the array size. For example, 32 entries with 4
            // spindles give 8.
            NrSpindlelabel = Llabel.Length / Config.NumberOfSpindles;
            for (int i = 0; i < Config.NumberOfSpindles; i++)
            {
                for (int j = 0; j < NrSpindlelabel; j++)
                {
                    if (Llabel[i, j] != null)
                    {
                        Llabel[i, j].Click -= VELRETORSpindleControl_Click;
                        Llabel[i, j].KeyDown -= VELRETORSpindleControl_KeyDown;
                        Llabel[i, j].KeyUp -= VELRETORSpindleControl_KeyUp;
                        Llabel[i, j].MouseDown -= VELRETORSpindleControl_MouseDown;
                        Llabel[i, j].MouseUp -= VELRETORSpindleControl_MouseUp;
                        Llabel[i, j].MouseMove -= VELRETORSpindleControl_MouseMove;
                        Llabel[i, j].Dispose();
                    }
                    Llabel[i, j] = null;
                }
            }
            NrSpindlelabel = LClabel.Length / Config.NumberOfSpindles;
            for (int i = 0; i < Config.NumberOfSpindles; i++)
            {
                for (int j = 0; j < NrSpindlelabel; j++)
                {
                    if (LClabel[i, j] != null)
                    {
                        LClabel[i, j].Click -= VELRETORSpindleControl_Click;
                        LClabel[i, j].KeyDown -= VELRETORSpindleControl_KeyDown;
                        LClabel[i, j].KeyUp -= VELRETORSpindleControl_KeyUp;
                        LClabel[i, j].MouseDown -= VELRETORSpindleControl_MouseDown;
                        LClabel[i, j].MouseUp -= VELRETORSpindleControl_MouseUp;
                        LClabel[i, j].MouseMove -= VELRETORSpindleControl_MouseMove;
                        LClabel[i, j].Dispose();
                    }
                    LClabel[i, j] = null;
                }
            }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// With more than one row, draws a line under each row at (i + 1) * oneControlHeight +
        /// offset - 1. For example, height 100 and offset 10 put lines at 109, 209 and so on.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (LastControlNumber > 1)
            {
                penBorder.Color = VELRETORColors.InActiveBorderColor;
                for (int i = 0; i < LastControlNumber; i++)
                {
                    e.Graphics.DrawLine(penBorder, 0, ((i + 1) * oneControlHeight) + offset - 1,
                    Width, ((i + 1) * oneControlHeight) + offset - 1);
                }
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// A click on the control's own background closes the editor as well.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            CloseTextBox(false);
            base.OnClick(e);
        }

        /// <summary>
        /// A width change recomputes the main font; if the font changes, the Font setter runs
        /// RefreshAll. A height change always runs RefreshAll, because the number of rows that fit
        /// may change. The scroll bar is resized in both cases.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (ControlSize.Width != Width || ControlSize.Height != Height)
            {
                vScroll.Bounds = new Rectangle(
                                     ClientSize.Width - scrollsize
                                     , 0
                                     , scrollsize
                                     , ClientRectangle.Height - scrollsize
                                     );
                if (LastControlNumber > 0)
                {
                    if (ControlSize.Width != Width)
                    {
                        CalcControlFont();
                    }
                    if (ControlSize.Height != Height)
                    {
                        RefreshAll();
                        vScroll.Size = new Size(scrollsize,
                            ClientRectangle.Height - scrollsize);
                    }
                }
                // Stores the handled size so that repeated resizes to the same size do nothing.
                ControlSize = this.Size;
            }

            base.OnResize(e);
        }

        /// <summary>
        /// Applies the width-based font size when automatic sizing is on. The Font setter only acts
        /// when the size really differs.
        /// </summary>
        private void CalcControlFont()
        {
            if (CalcFontEnabled)
            {
                float FontSize = 1f;

                FontSize = FontSizeCalc();

                if (Font.Size != FontSize)
                {
                    Font = new Font(Font.Name, FontSize, Config.FontStyleForNumber);
                }
            }
        }

        /// <summary>
        /// Full relayout in a fixed order. The font is computed and applied, controls are measured,
        /// the row count and scroll range are fitted, everything is placed, and the rows are
        /// rebound. Each step needs the results of the ones before it. bRefreshAll makes nested
        /// calls, for example from the Font setter, return at once.
        /// </summary>
        public void RefreshAll()
        {
            if (!bRefreshAll)
            {
                bRefreshAll = true;

                SuspendLayout();

                CalcControlFont();

                SetControlFont();

                SetControlSize();

                CalcVScroll();

                SetControlLocation();

                // Rebinds all rows to the new window; null event args keep it from taking focus.
                vScroll_ValueChanged(VScroll, null);

                ResumeLayout(false);

                bRefreshAll = false;
            }
        }

        #endregion Overriden Member Functions

        #endregion Control

        #region Event EventVScrollValue

        /// <summary>
        /// Raised after every rebind with the current scroll value.
        /// </summary>
        public delegate void EventVScrollValueDelegate(int vscrollvalue, object sender, EventArgs e);

        public event EventVScrollValueDelegate EventVScrollValue;

        private void EventVScrollValueFire(int vscrollvalue)
        {
            if (EventVScrollValue != null)
                EventVScrollValue(vscrollvalue, this, new EventArgs());
        }
        #endregion Event EventVScrollValue

        #region Event EventOpenTextBox

        /// <summary>
        /// Raised with the local spindle index each time the editor opens or is restored after
        /// scrolling.
        /// </summary>
        public delegate void EventOpenTextBoxDelegate(int LocalSpindleNumber, object sender, EventArgs e);

        public event EventOpenTextBoxDelegate EventOpenTextBox;

        private void EventOpenTextBoxFire(int LocalSpindleNumber)
        {
            if (EventOpenTextBox != null)
                EventOpenTextBox(LocalSpindleNumber, this, new EventArgs());
        }
        #endregion Event EventOpenTextBox

        #region Event EventFontReSize

        /// <summary>
        /// Raised by the Font setter with the new font before the layout is redone.
        /// </summary>
        public delegate void EventFontReSizeDelegate(Font FontSize, object sender);

        public event EventFontReSizeDelegate EventFontReSize;

        private void EventFontReSizeFire(Font FontSize)
        {
            if (EventFontReSize != null)
                EventFontReSize(FontSize, this);
        }
        #endregion Event EventFontReSize

        #region TextBox

        /// <summary>
        /// Hides the editor and takes it out of Controls. With Hide false the edit is ended. With
        /// Hide true the saved state stays marked visible, so vScroll_ValueChanged can restore the
        /// editor when its spindle scrolls back into view.
        /// </summary>
        public void CloseTextBox(bool Hide)
        {
            Valuerefresh = true;

            if (textBox1 != null)
            {
                // Focus moves back to this control before the focused editor is hidden.
                if (textBox1.Focused)
                    this.Focus();
                textBox1.Visible = false;
                if (Controls.Contains(textBox1))
                {
                    Controls.Remove(textBox1);
                }
            }

            if (!Hide)
                TextBoxProperties.Visible = false;
        }

        /// <summary>
        /// State of the editor, written by SetTextBoxProperties and read when scrolling and by the
        /// OpenNext/OpenPrevious methods.
        /// </summary>
        private STextBoxProperties TextBoxProperties;

        /// <summary>
        /// Records text, selection, row and spindle of the open editor. The row is found by
        /// matching the editor's Top with each main label's text box Y.
        /// </summary>
        private void SetTextBoxProperties()
        {
            TextBoxProperties.EditBoxText = textBox1.Text;
            TextBoxProperties.SelectionStart = textBox1.SelectionStart;
            TextBoxProperties.SelectionLength = textBox1.SelectionLength;
            for (int key = 0; key < LastControlNumber; key++)
            {
                if (LSpindlelabel[key].TextBoxLocation.Y == textBox1.Top)
                {
                    TextBoxProperties.ControlIndex = key;
                    TextBoxProperties.LocalSpindleIndex = LSpindlelabel[key].LocalAxisIndex;
                }
            }
            for (int key = 0; key < LastControlNumber; key++)
            {
                if (ViewControlList[key] == TextBoxProperties.LocalSpindleIndex)
                {
                    TextBoxProperties.ViewControlListIndex = key;
                }
            }
            TextBoxProperties.Visible = textBox1.Visible;
        }

        #endregion TextBox

        #region Event EventTextBoxEnter

        public delegate void EventTextBoxEnterDelegate(int LocalSpindleIndex, double Value, CancelEventArgs e);

        public event EventTextBoxEnterDelegate EventTextBoxEnter;

        /// <summary>
        /// Returns true when there is no subscriber or none set Cancel. For example, a subscriber
        /// that rejects a value makes the Return handler keep the editor open.
        /// </summary>
        private bool EventTextBoxEnterFire(int LocalSpindleIndex, double Value)
        {
            CancelEventArgs e = new CancelEventArgs();
            if (EventTextBoxEnter != null)
                EventTextBoxEnter(LocalSpindleIndex, Value, e);
            return !e.Cancel;
        }
        #endregion Event EventTextBoxEnter

        #region EventControlNumberChanged

        public delegate void EventControlNumberChangedDelegate(int iConrolNumber, EventArgs e);
        public event EventControlNumberChangedDelegate EventControlNumberChanged;

        private void EventControlNumberChangedFire(int iConrolNumber)
        {
            if (EventControlNumberChanged != null)
                EventControlNumberChanged(iConrolNumber, new EventArgs());
        }

        #endregion EventControlNumberChanged

        /// <summary>
        /// When the control gains focus while the editor is showing, focus is passed on to the
        /// editor with its text selected.
        /// </summary>
        private void VELRETORSpindleControl_GotFocus(object sender, EventArgs e)
        {
            if (textBox1 != null)
                if (Controls.Contains(textBox1) && textBox1.Visible)
                {
                    textBox1.Focus();
                    textBox1.SelectAll();
                }
        }

        /// <summary>
        /// Drops every stored spindle record, or recreates the list if it was cleared to null.
        /// </summary>
        public void VELRETORPosLabelListClearAll()
        {
            if (VELRETORPosLabelList != null)
                VELRETORPosLabelList.Clear();
            else
                VELRETORPosLabelList = new SortedList<int, VELRETORPosLabelProperties>();
        }

        /// <summary>
        /// Applies the main font to the main and tool labels and derives the small fonts from it.
        /// The small size is the main size times dscale, but at least 6 pt. The bar font is further
        /// capped at two thirds of maxCurrentHeight.
        /// </summary>
        private void SetControlFont()
        {
            for (int i = 0; i < LastControlNumber; i++)
            {
                LSpindlelabel[i].Font = this.Font;
                if (LSpindleTool[i] != null)
                    LSpindleTool[i].Font = LSpindlelabel[i].Font;
                float FontSize = (float)(Font.Size * dscale);
                FontSize = FontSize * 10f / 10.0f;
                if (FontSize < 6f)
                {
                    FontSize = 6f;
                }

                if (FontSize >= 1d)
                {
                    for (int j = 0; j < nrLlabel; j++)
                    {
                        // Below 25 pt the override value uses a size between the main size and the
                        // small size: main * (10 - 6 * (main - 15) / 10) / 10. For example, 20 pt
                        // gives 14 pt and 15 pt gives 15 pt. From 25 pt on it uses the plain small
                        // size.
                        if (j == 0)
                        {
                            float ask = FontSize;
                            if (Font.Size < 25)
                            {
                                if (FontSize < 6f)
                                {
                                    ask = Font.Size;
                                }
                                else
                                {
                                    float df = 10f;
                                    float value = (10f - 6f * (Font.Size - 15f) / df) / 10f;
                                    ask = Font.Size * value;
                                }
                            }
                            Llabel[i, j].Font = new Font(Font.Name, ask, FontStyle.Regular);
                        }
                        else
                            Llabel[i, j].Font = new Font(Font.Name, FontSize, FontStyle.Regular);
                    }
                    for (int j = 0; j < 3; j++)
                    {
                        // The position type uses the regular style, while position name and value
                        // use the number style.
                        if (j == 2)
                            LClabel[i, j].Font = new Font(Font.Name, FontSize, FontStyle.Regular);
                        else
                            LClabel[i, j].Font = new Font(Font.Name, FontSize, Config.FontStyleForNumber);
                    }
                    if (FontSize > (maxCurrentHeight * 2.0f / 3.0f))
                        FontSize = (maxCurrentHeight * 2.0f / 3.0f);
                    dB_DisplayCtrl[i].Font = new Font(Font.Name, FontSize, Config.FontStyleText);
                }
                else
                {
                    dB_DisplayCtrl[i].Font = new Font(Font.Name, Font.Size, Config.FontStyleText);
                    for (int j = 0; j < nrLlabel; j++)
                    {
                        Llabel[i, j].Font = new Font(Font.Name, Font.Size, FontStyle.Regular);
                    }
                    for (int j = 0; j < 3; j++)
                    {
                        if (j == 2)
                            LClabel[i, j].Font = Llabel[i, 0].Font;
                        else
                            LClabel[i, j].Font = Font;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the window by one row per call, against the sign of Delta. For example, a positive
        /// wheel delta with value 2 gives 1. A target outside the reachable range snaps to Minimum
        /// or to the highest reachable value, Maximum - LargeChange + 1.
        /// </summary>
        public void ScrollWheel(int Clicks, int Delta)
        {
            if (this.vScroll != null)
            {
                if (Delta != 0)
                { Delta = -1 * Delta / Math.Abs(Delta); }
                int wantedValue = this.vScroll.Value + Delta;

                if ((wantedValue >= vScroll.Minimum)
                        && (wantedValue < (vScroll.Maximum - vScroll.LargeChange + 1)))
                {
                    this.vScroll.Value = this.vScroll.Value + Delta;
                }
                else if (wantedValue < 0)
                {
                    this.vScroll.Value = this.vScroll.Minimum;
                }
                else if ((vScroll.Maximum - vScroll.LargeChange + 1) > vScroll.Minimum)
                {
                    this.vScroll.Value = this.vScroll.Maximum - vScroll.LargeChange + 1;
                }
                else
                {
                    this.vScroll.Value = this.vScroll.Minimum;
                }
            }
        }

        /// <summary>
        /// Runs on user scrolling (with event args) and on internal calls (with null). Only user
        /// scrolling pulls focus to this control. Every row is rebound to list position row + value
        /// and subscribers are told the value.
        /// </summary>
        private void vScroll_ValueChanged(object sender, EventArgs e)
        {
            if (e != null && !Focused)
                Focus();
            VScrollValue = vScroll.Value;
            for (int i = 0; i < LastControlNumber; i++)
            {
                SetLSpindlelabelproperties(i);
                SetdB_DisplayCtrlProperties(i);
            }
            EventVScrollValueFire(vScroll.Value);

            // If an edit was active, the editor is rebuilt on the row that now shows the same
            // spindle. It keeps the saved text and selection, so typed input survives scrolling.
            if (TextBoxProperties.Visible)
            {
                bool retb = false;
                for (int LocalControlIndex = 0; LocalControlIndex < LastControlNumber; LocalControlIndex++)
                {
                    if (LSpindlelabel[LocalControlIndex].LocalAxisIndex == TextBoxProperties.LocalSpindleIndex)
                    {
                        CloseTextBox(false);
                        if (textBox1 == null)
                        {
                            textBox1 = new NumericTextBox();
                            textBox1.TextAlign = HorizontalAlignment.Right;
                            textBox1.KeyDown += new KeyEventHandler(textBox1_KeyDown);
                            textBox1.KeyUp += new KeyEventHandler(textBox1_KeyUp);
                            textBox1.LostFocus += new EventHandler(textBox1_LostFocus);
                            textBox1.Leave += new EventHandler(textBox1_Leave);
                            textBox1.BorderStyle = BorderStyle.None;
                        }
                        EventOpenTextBoxFire(LSpindlelabel[LocalControlIndex].LocalAxisIndex);

                        textBox1.Location = LSpindlelabel[LocalControlIndex].TextBoxLocation;
                        textBox1.Font = LSpindlelabel[LocalControlIndex].Font;
                        textBox1.Size = LSpindlelabel[LocalControlIndex].TextBoxSize;
                        if (!Controls.Contains(textBox1)) Controls.Add(textBox1);
                        textBox1.Visible = true;
                        textBox1.BringToFront();
                        string three = "{0:F" + LSpindlelabel[LocalControlIndex].LengthFrac + "}";
                        // The saved text is used instead of a freshly formatted value, to keep
                        // what the user typed.
                        textBox1.Text = TextBoxProperties.EditBoxText;
                        textBox1.Focus();

                        if (!textBox1.Visible)
                        {
                            textBox1.Visible = true;
                            textBox1.Focus();
                        }
                        textBox1.SelectionStart = TextBoxProperties.SelectionStart;
                        textBox1.SelectionLength = TextBoxProperties.SelectionLength;
                        SetTextBoxProperties();
                        retb = true;
                        break;
                    }
                }
                // If the spindle has scrolled out of view, the editor is only hidden. Its state
                // stays visible so that scrolling back restores it.
                if (!retb)
                    CloseTextBox(true);
            }
        }
        /// <summary>
        /// Stores whether the override is disabled and recolors the visible row's override value
        /// and "%" right away.
        /// </summary>
        public void SetOverrideDisable(int localSpindleIndex, bool OvrDis)
        {
            VELRETORPosLabelProperties TempProperties = new VELRETORPosLabelProperties();
            bool TempBool = CheckProperties(localSpindleIndex, ref TempProperties);
            bool hasChanged = true;
            if (TempProperties.OverrideDisable == OvrDis)
                hasChanged = false;
            TempProperties.OverrideDisable = OvrDis;
            VELRETORPosLabelList.Add(localSpindleIndex, TempProperties);
            if (TempBool)
                CalcViewControlList();
            if (hasChanged)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && Llabel[LocalControlIndex, 0] != null)
                    SetOvrColor(OvrDis, LocalControlIndex);
            }

        }
        /// <summary>
        /// Disabled overrides show columns 0 and 1 in the inactive caption color, enabled ones in
        /// the active text color.
        /// </summary>
        private void SetOvrColor(bool OvrDis, int ControlIndex)
        {
            if (OvrDis)
            {
                Llabel[ControlIndex, 0].ForeColor = VELRETORColors.InActiveCaptionColor;
                Llabel[ControlIndex, 1].ForeColor = VELRETORColors.InActiveCaptionColor;
            }
            else
            {
                Llabel[ControlIndex, 0].ForeColor = VELRETORColors.ActiveTextColor;
                Llabel[ControlIndex, 1].ForeColor = VELRETORColors.ActiveTextColor;
            }

        }

        #region Calc ControlIndex

        /// <summary>
        /// Converts a local index to a row by finding its list position and subtracting the scroll
        /// value. For example, with list [0,2,5] and scroll value 1, spindle 5 maps to row 1 and
        /// spindle 0 to -1. An unlisted spindle gives -1 minus the scroll value. Results at or
        /// above the row count mean the spindle is below the window.
        /// </summary>
        private int CalcControlIndex(int localSpindleIndex)
        {
            int LocalControlIndex = -1;
            for (int i = 0; i < ViewControlList.Count; i++)
            {
                if (ViewControlList[i] == localSpindleIndex)
                {
                    LocalControlIndex = i;
                    break;
                }
            }
            LocalControlIndex -= vScroll.Value;
            return LocalControlIndex;
        }

        #endregion Calc ControlIndex

        #region Check properties

        /// <summary>
        /// Moves the stored record for the index into TempProperties and removes it from the list.
        /// A new index gets DefaultProperty with its own index and returns true. The caller has to
        /// add the record back.
        /// </summary>
        private bool CheckProperties(int localSpindleIndex, ref VELRETORPosLabelProperties TempProperties)
        {
            bool TempBool = false;
            if (VELRETORPosLabelList.ContainsKey(localSpindleIndex))
            {
                TempProperties = VELRETORPosLabelList[localSpindleIndex];
                VELRETORPosLabelList.Remove(localSpindleIndex);
                TempBool = false;
            }
            else
            {
                TempProperties = DefaultProperty();
                TempProperties.LocalSpindleIndex = localSpindleIndex;
                TempBool = true;
            }
            return TempBool;
        }

        #endregion Check properties

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private VScrollBar vScroll;

        /// <summary>
        /// Disposes the designer container. Child controls and the pen are released in
        /// OnHandleDestroyed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the scroll bar with its ValueChanged handler and hooks GotFocus. The constructor
        /// then positions the scroll bar to fit the control's size.
        /// </summary>
        private void InitializeComponent()
        {
            this.vScroll = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // vScroll
            // 
            this.vScroll.Location = new System.Drawing.Point(131, 0);
            this.vScroll.Name = "vScroll";
            this.vScroll.Size = new System.Drawing.Size(18, 150);
            this.vScroll.TabIndex = 0;
            this.vScroll.ValueChanged += new System.EventHandler(this.vScroll_ValueChanged);
            // 
            // VELRETORSpindleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.vScroll);
            this.Name = "VELRETORSpindleControl";
            this.GotFocus += new System.EventHandler(this.VELRETORSpindleControl_GotFocus);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
