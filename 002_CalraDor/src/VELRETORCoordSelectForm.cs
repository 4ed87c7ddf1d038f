/*
 * A dialog where the user ticks, per channel, which axes to include, and sets a G53 flag and a
 * line-feed option. The caller passes one AxisNameSelect list per channel. The combo lists only
 * channels that have axes, ComboToChannel maps a combo position back to its channel, and the
 * selection handler fills the two-column grid from that channel's list. Grid edits and the
 * select-all and deselect-all commands write straight into the caller's lists. OK saves both
 * checkbox states in static fields shared by every instance and reports the current channel's
 * flags through SetFormProperties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using TelmeDor;

namespace CalraDor
{
    public class VELRETORCoordSelectForm : VELRETORFormBase
    {
        /// <summary>
        /// Static, so the value outlives the dialog and is shared by every instance; OnLoad uses it
        /// to preset the G53 box, so each new dialog starts from the last confirmed choice (false
        /// before any).
        /// </summary>
        static private bool bG53state = false;
        /// <summary>
        /// Static like bG53state; starts true, and only miOk_Command and nothing else here changes
        /// it.
        /// </summary>
        static private bool bNewLine = true;
        private VELRETORFormBase fParentForm;
        private VELRETORFormPanelBase fParentPanel;
        /// <summary>
        /// Outer index is the channel position, inner index the axis row. This is the caller's own
        /// list object, so edits made here are visible to the caller after the dialog closes.
        /// </summary>
        private List<List<AxisNameSelect>> chAxisNameSelectList;

        /// <summary>
        /// Builds only the designer controls; InitForm is not run, so columns, colors, texts and
        /// the combo handler are not set up, and no channel list is stored.
        /// </summary>
        public VELRETORCoordSelectForm()
            : base()
        {
            InitializeComponent();
        }

        public VELRETORCoordSelectForm(VELRETORFormBase parentForm, List<List<AxisNameSelect>> chAxisNameSelList, List<string> chNameList)
            : base()
        {
            // InitForm hooks SelectedIndexChanged, and the list is stored before the combo gets a
            // selection, because that handler reads chAxisNameSelectList to fill the grid.
            InitForm();
            chAxisNameSelectList = chAxisNameSelList;
            fParentForm = parentForm;
            fParentPanel = null;
            // Set again here because InitForm ran while both parent fields were still unassigned.
            skeyAllMenu.ParentForm = fParentForm;
            skeyAllMenu.ParentPanel = fParentPanel;

            comboListCH.Items.Clear();
            // cCH counts every channel, including those without axes, so chNameList is indexed by
            // channel position; names of empty channels are skipped, not shifted.
            int cCH = 0;
            foreach (List<AxisNameSelect> aList in chAxisNameSelectList)
            {
                if (aList.Count > 0)
                    comboListCH.Items.Add(chNameList[cCH]);
                cCH++;
            }
            if (cCH != 0)
                comboListCH.SelectedIndex = 0;

            // Centers the dialog over the parent form, e.g. parent at X=100 with width 800 and a
            // 348-wide dialog gives 100 + (800-348)/2 = 326.
            if (parentForm != null)
                Location = new Point(parentForm.Location.X + (parentForm.Width - Width) / 2, parentForm.Location.Y + (parentForm.Height - Height) / 2);
        }

        public VELRETORCoordSelectForm(VELRETORFormPanelBase parentPanel, List<List<AxisNameSelect>> chAxisNameSelList, List<string> chNameList)
            : base()
        {
            InitForm();
            chAxisNameSelectList = chAxisNameSelList;
            fParentForm = null;
            fParentPanel = parentPanel;
            // Same wiring as the form constructor, but the soft-key menu is tied to the panel
            // instead.
            skeyAllMenu.ParentForm = fParentForm;
            skeyAllMenu.ParentPanel = fParentPanel;

            comboListCH.Items.Clear();
            int cCH = 0;
            foreach (List<AxisNameSelect> aList in chAxisNameSelectList)
            {
                if (aList.Count > 0)
                    comboListCH.Items.Add(chNameList[cCH]);
                cCH++;
            }
            if (cCH != 0)
                comboListCH.SelectedIndex = 0;
            if (parentPanel != null)
            {
                int left = 0;
                int top = 0;
                // A panel's Location is relative to its container, so the top-level control's
                // Left/Top are added to turn the centered point into screen coordinates; without a
                // top-level control the offset stays 0.
                if (parentPanel.TopLevelControl != null)
                {
                    left = parentPanel.TopLevelControl.Left;
                    top = parentPanel.TopLevelControl.Top;
                }
                Location = new Point(parentPanel.Location.X + (parentPanel.Width - Width) / 2 + left, parentPanel.Location.Y + (parentPanel.Height - Height) / 2 + top);
            }
        }

        /// <summary>
        /// The setter writes the static field, so it changes the preset for every later dialog, not
        /// just this one.
        /// </summary>
        public bool DataIsG53
        {
            get
            {
                return (bG53state);
            }
            set
            {
                bG53state = value;
            }
        }

        /// <summary>
        /// Read-only; it reflects the new-line box as of the last OK.
        /// </summary>
        public bool DataIsNewLine
        {
            get
            {
                return (bNewLine);
            }
        }


        private void InitForm()
        {
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // DropDownList stops free typing, so SelectedIndex always refers to a channel name
            // that was added.
            comboListCH.DropDownStyle = ComboBoxStyle.DropDownList;

            AutoDrawCaption = false;
            MultiChannel = false;

            //hook up code for button backcolor
            skeyAllMenu.ButtonBackColor = Display.ColorMenuBack;
            skeyAllMenu.ButtonBorderColor = Display.ColorMenuBorder;
            skeyAllMenu.ButtonForeColor = Display.ColorMenuFore;
            skeyAllMenu.ButtonSelectedColor = Display.ColorMenuSelect;
            //dataListView
            comboListCH.SelectedIndexChanged += new EventHandler(comboListCH_SelectedIndexChanged);
            // Column 0 holds the axis name; column 1 is an enum text cell holding "1" or "0" for
            // the selection, matching what the selection handler and SelectAll write.
            dataListView.Columns.Add(new DataListView.DataColumnItem());
            dataListView.Columns[0].Text = ResourceMain.TextCoordAxis;
            dataListView.Columns[0].TextAlign = TextAlignH.Center;
            dataListView.Columns[0].Width = 110;
            dataListView.Columns.Add(new DataListView.DataColumnItem());
            dataListView.Columns[1].Text = ResourceMain.EditorInsert;
            dataListView.Columns[1].CellType = CellType.Text_Enum;
            dataListView.Columns[1].Width = 80;
            dataListView.ValidatingData += new DataListView.CancelDataEventHandler(dataListView_ValidatingData);

            skeyAllMenu.ThisForm = this;
            skeyAllMenu.ParentForm = fParentForm;
            skeyAllMenu.ParentPanel = fParentPanel;

            //colors
            BackColor = Display.ColorActiveForm;
            ForeColor = Display.ColorActiveText;
            buttonCancel.SetColors(Display.ColorActiveBack, ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
            buttonDeselect.SetColors(Display.ColorActiveBack, ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
            buttonSelect.SetColors(Display.ColorActiveBack, ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
            buttonOk.SetColors(Display.ColorActiveBack, ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
            comboListCH.BackColor = this.BackColor;
            comboListCH.ForeColor = this.ForeColor;
            dataListView.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack,
                                  Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm,
                                  Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder,
                                  Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);

            //resource
            miCancel.Text = ResourceMain.miCancel;
            miOk.Text = ResourceMain.miOK;
            buttonCancel.Text = ResourceMain.miCancel;
            buttonOk.Text = ResourceMain.miOK;
            buttonDeselect.Text = ResourceMain.miDeselectAll;
            miDeselect.Text = ResourceMain.miDeselectAll;
            buttonSelect.Text = ResourceMain.miSelectAll;
            miSelectAll.Text = ResourceMain.miSelectAll;
            checkNewLine.Text = ResourceMain.EditorLFtoEnd;
            Text = ResourceMain.TextCoordPaste;
        }

        /// <summary>
        /// Turns an edited cell back into the model: only the string "1" counts as selected, any
        /// other value clears the flag. row indexes the current channel's axis list, since the grid
        /// is rebuilt in the same order. e is never cancelled, so every edit is accepted.
        /// </summary>
        private void dataListView_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
        {
            bool buse = false;
            //check
            if (value == "1")
                buse = true;
            //store
            int indexCH = ComboToChannel(comboListCH.SelectedIndex);
            // The slot is overwritten with a freshly built value carrying the same name and index,
            // rather than changing the stored element's Select field.
            AxisNameSelect axisSelect = new AxisNameSelect();
            axisSelect.AxisName = chAxisNameSelectList[indexCH][row].AxisName; //Axis name
            axisSelect.AxisIndex = chAxisNameSelectList[indexCH][row].AxisIndex;
            axisSelect.Select = buse;
            chAxisNameSelectList[indexCH][row] = axisSelect;
        }

        private void comboListCH_SelectedIndexChanged(object sender, EventArgs e)
        {
            //display
            int indexCH = ComboToChannel(comboListCH.SelectedIndex);
            // ChannelIndex is what miOk_Command later reads, so the channel reported on OK is the
            // one last chosen here.
            ChannelIndex = indexCH;
            // The grid is rebuilt from scratch, so row c always matches entry c of the channel's
            // list; SelectAll relies on this when it writes SubItems[1].
            dataListView.Items.Clear();
            int c = 0;
            foreach (AxisNameSelect axisNameSelect in chAxisNameSelectList[indexCH])
            {
                dataListView.Items.Add(new DataListViewItem());
                dataListView.Items[c].SubItems.Add(axisNameSelect.AxisName);
                if (axisNameSelect.Select == true)
                    dataListView.Items[c].SubItems.Add("1");
                else
                    dataListView.Items[c].SubItems.Add("0");
                c++;
            }
            dataListView.InvalidateColumn();
        }

        /// <summary>
        /// Maps a combo position to the channel position, skipping channels with no axes.
        /// </summary>
        private int ComboToChannel(int comboIndex)
        {
            // n counts only channels with axes; the && short-circuit keeps ++n from running for
            // empty ones. Example: axis counts [2,0,3] give combo items for channels 0 and 2, and
            // combo index 1 gives n=0 at i=0, skips i=1, n=1 at i=2, so it returns 2.
            int n = -1;
            for (int i = 0; i < chAxisNameSelectList.Count; i++)
            {
                if (chAxisNameSelectList[i].Count > 0 && ++n == comboIndex)
                    return i;
            }
            // Reached when no non-empty channel matches, e.g. comboIndex -1 when nothing is
            // selected, since n reaches 0 before it can equal -1.
            return comboIndex;
        }

        #region Form
        protected override void OnLoad(EventArgs e)
        {
            //Default value
            try
            {
                // Presets the boxes from the static fields, so the dialog reopens with the last
                // confirmed choices; any exception here is swallowed.
                checkG53.Checked = bG53state;
                checkNewLine.Checked = bNewLine;
            }
            catch { }

            if (fParentForm != null)
            {
                // Centering is recomputed at load; only the X coordinate is then clamped to the
                // screen's client rectangle, and Y is left as computed.
                int PosX = fParentForm.Location.X + (fParentForm.Width - Width) / 2;
                int PosY = fParentForm.Location.Y + (fParentForm.Height - Height) / 2;
                //keep inside the screen
                if (PosX < DisplayScreen.ClientRectangle.Left)
                    PosX = DisplayScreen.ClientRectangle.Left;
                // If the right edge would pass the screen's right edge, the dialog is shifted left
                // so it ends exactly there.
                if (PosX + Width > DisplayScreen.ClientRectangle.Left + DisplayScreen.ClientRectangle.Width)
                    PosX = DisplayScreen.ClientRectangle.Left + DisplayScreen.ClientRectangle.Width - Width;
                Location = new Point(PosX, PosY);

                // The dialog borrows the parent's soft-key form; the parent menu is filled in from
                // the parent's active menu only if nothing set it earlier.
                softkeyForm = fParentForm.softkeyForm;
                if (skeyAllMenu.ParentMenu == null)
                    skeyAllMenu.ParentMenu = fParentForm.skeyAllMenu.ActiveMenu;
            }

            if (fParentPanel != null)
            {
                int left = 0;
                int top = 0;
                if (fParentPanel.TopLevelControl != null)
                {
                    left = fParentPanel.TopLevelControl.Left;
                    top = fParentPanel.TopLevelControl.Top;
                }
                int PosX = fParentPanel.Left + (fParentPanel.Width - Width) / 2;
                int PosY = fParentPanel.Top + (fParentPanel.Height - Height) / 2;
                //keep inside the screen
                if (PosX < DisplayScreen.ClientRectangle.Left)
                    PosX = DisplayScreen.ClientRectangle.Left;
                if (PosX + Width > DisplayScreen.ClientRectangle.Left + DisplayScreen.ClientRectangle.Width)
                    PosX = DisplayScreen.ClientRectangle.Left + DisplayScreen.ClientRectangle.Width - Width;
                // Clamping is done in panel-relative terms, and the top-level control's offset is
                // added only afterwards.
                Location = new Point(PosX + left, PosY + top);

                softkeyForm = fParentPanel.softkeyForm;
                if (skeyAllMenu.ParentMenu == null)
                    skeyAllMenu.ParentMenu = fParentPanel.skeyAllMenu.ActiveMenu;
            }
            // Points the shared soft-key bar at this dialog's menu while it is open.
            if (softkeyForm != null)
                softkeyForm.softkey.Menu = skeyAllMenu;
            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Brings the owning form or panel back when the dialog closes, unless that owner has
            // already been disposed.
            if (skeyAllMenu.ParentForm != null && skeyAllMenu.ParentForm.DisposedForm == false)
                skeyAllMenu.ParentForm.ShowWindow();
            if (skeyAllMenu.ParentPanel != null && skeyAllMenu.ParentPanel.DisposedForm == false)
                skeyAllMenu.ParentPanel.ShowWindow();
            base.OnClosed(e);
        }
        #endregion

        #region Commands
        /// <summary>
        /// Sets or clears every axis of the current channel. Only rows whose flag differs are
        /// rewritten in both the model and the grid's column-1 text, and the grid is repainted once
        /// at the end.
        /// </summary>
        private void SelectAll(bool value)
        {
            int c = 0;
            int indexCH = ComboToChannel(comboListCH.SelectedIndex);
            for (c = 0; c < chAxisNameSelectList[indexCH].Count; c++)
            {
                if (chAxisNameSelectList[indexCH][c].Select != value)
                {
                    //store
                    AxisNameSelect axisSelect = new AxisNameSelect();
                    axisSelect.AxisName = chAxisNameSelectList[indexCH][c].AxisName; //Axis name
                    axisSelect.AxisIndex = chAxisNameSelectList[indexCH][c].AxisIndex;
                    axisSelect.Select = value;
                    chAxisNameSelectList[indexCH][c] = axisSelect;
                    //display
                    if (value == true)
                        dataListView.Items[c].SubItems[1].Text = "1";
                    else
                        dataListView.Items[c].SubItems[1].Text = "0";
                }
            }
            dataListView.InvalidateData();
        }

        /// <summary>
        /// Saves both checkboxes into the static fields, then reports one property per axis of
        /// ChannelIndex. Each property's id is the row number and its value is bool.ToString
        /// ("True"/"False"). Other channels' edits stay only in the shared list.
        /// </summary>
        private void miOk_Command()
        {
            bG53state = checkG53.Checked;
            bNewLine = checkNewLine.Checked;
            // Clears old properties first, so only this run's per-axis entries remain.
            SetFormPropertiesClear();
            for (int c = 0; c < chAxisNameSelectList[ChannelIndex].Count; c++)
            {
                int id = c; //index and ID
                AxisNameSelect axisSelect = chAxisNameSelectList[ChannelIndex][c];
                SetFormProperties(id, axisSelect.Select.ToString());
            }
            DialogResult = DialogResult.OK;
            // Close is skipped when GetCallClosed is set.
            if (!GetCallClosed)
                Close();
        }

        private void miCancel_Command()
        {
            // Properties are cleared so a cancelled dialog reports no axis values.
            SetFormPropertiesClear();
            DialogResult = DialogResult.Cancel;
            if (!GetCallClosed)
                Close();
        }

        private void miSelectAll_Command()
        {
            SelectAll(true);
        }

        private void miDeselect_Command()
        {
            SelectAll(false);
        }
        #endregion

        #region Events
        private void buttonOk_Click(object sender, EventArgs e)
        {
            miOk_Command();
        }

        private void buttonOk_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys F1–F10 go to the soft-key form; Return or Space runs the button's command, the
            // keyboard equivalent of clicking it.
            if (softkeyForm != null && e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10)
                softkeyForm.OnKeyDown(sender, e);
            if (e.KeyCode == Keys.Return ||
                e.KeyCode == Keys.Space)
            {
                miOk_Command();
            }
        }

        private void buttonOk_KeyUp(object sender, KeyEventArgs e)
        {
            if (softkeyForm != null && e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10)
                softkeyForm.OnKeyUp(sender, e);
            // Escape closes the dialog directly, without running the cancel command.
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            miCancel_Command();
        }

        private void buttonCancel_KeyDown(object sender, KeyEventArgs e)
        {
            if (softkeyForm != null && e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10)
                softkeyForm.OnKeyDown(sender, e);
            if (e.KeyCode == Keys.Return ||
                e.KeyCode == Keys.Space)
            {
                miCancel_Command();
            }
        }

        private void buttonCancel_KeyUp(object sender, KeyEventArgs e)
        {
            // Same pattern as the other KeyUp handlers: Escape closes, F1–F10 are forwarded to the
            // soft-key form.
            if (e.KeyCode == Keys.Escape)
                Close();

            if (softkeyForm != null && e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10)
                softkeyForm.OnKeyUp(sender, e);
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            miSelectAll_Command();
        }

        private void buttonSelect_KeyDown(object sender, KeyEventArgs e)
        {
            if (softkeyForm != null && e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10)
                softkeyForm.OnKeyDown(sender, e);
            if (e.KeyCode == Keys.Return ||
                e.KeyCode == Keys.Space)
            {
                miSelectAll_Command();
            }
        }

        private void buttonSelect_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();

            if (softkeyForm != null && e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10)
                softkeyForm.OnKeyUp(sender, e);
        }

        private void buttonDeselect_Click(object sender, EventArgs e)
        {
            miDeselect_Command();
        }

        private void buttonDeselect_KeyDown(object sender, KeyEventArgs e)
        {
            if (softkeyForm != null && e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10)
                softkeyForm.OnKeyDown(sender, e);
            if (e.KeyCode == Keys.Return ||
                e.KeyCode == Keys.Space)
            {
                miDeselect_Command();
            }
        }

        private void buttonDeselect_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();

            if (softkeyForm != null && e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10)
                softkeyForm.OnKeyUp(sender, e);
        }

        private void comboListCH_KeyDown(object sender, KeyEventArgs e)
        {
            // The combo and grid forward only soft keys on key-down, so their own navigation keys
            // keep working.
            if (softkeyForm != null && e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10)
                softkeyForm.OnKeyDown(sender, e);
        }

        private void comboListCH_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();

            if (softkeyForm != null && e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10)
                softkeyForm.OnKeyUp(sender, e);
        }

        private void dataListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (softkeyForm != null && e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10)
                softkeyForm.OnKeyDown(sender, e);
        }

        private void dataListView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();

            if (softkeyForm != null && e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10)
                softkeyForm.OnKeyUp(sender, e);
        }
        #endregion

        #region Generic Control Designer Initialization

        private System.ComponentModel.IContainer components;

        private ComboBox comboListCH;
        private CheckBox checkG53;
        private CheckBox checkNewLine;
        private DataListView dataListView;
        private VELRETORButton buttonOk;
        private VELRETORButton buttonCancel;
        private VELRETORButton buttonSelect;
        private VELRETORButton buttonDeselect;
        private VelretorMenuItem miOk;
        private VelretorMenuItem miCancel;
        private VelretorMenuItem miSelectAll;
        private VelretorMenuItem miDeselect;
        /// <summary>
        /// miSel5 to miSel9 have empty text and no Command handler; they are added to the main menu
        /// after the four command items.
        /// </summary>
        private VelretorMenuItem miSel5;
        private VelretorMenuItem miSel6;
        private VelretorMenuItem miSel7;
        private VelretorMenuItem miSel8;
        private VelretorMenuItem miSel9;

        /// <summary>
        /// Pulisci le risorse in uso.
        /// </summary>
        /// <param name="disposing">true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            comboListCH = new ComboBox();
            checkG53 = new CheckBox();
            checkNewLine = new CheckBox();
            dataListView = new DataListView();
            buttonOk = new VELRETORButton();
            buttonCancel = new VELRETORButton();
            buttonSelect = new VELRETORButton();
            buttonDeselect = new VELRETORButton();
            miOk = new VelretorMenuItem();
            miCancel = new VelretorMenuItem();
            miSelectAll = new VelretorMenuItem();
            miDeselect = new VelretorMenuItem();
            miSel5 = new VelretorMenuItem();
            miSel6 = new VelretorMenuItem();
            miSel7 = new VelretorMenuItem();
            miSel8 = new VelretorMenuItem();
            miSel9 = new VelretorMenuItem();
            this.SuspendLayout();
            mainMenuVELRETOR.MenuItems.Add(miOk);
            mainMenuVELRETOR.MenuItems.Add(miCancel);
            mainMenuVELRETOR.MenuItems.Add(miSelectAll);
            mainMenuVELRETOR.MenuItems.Add(miDeselect);
            mainMenuVELRETOR.MenuItems.Add(miSel5);
            mainMenuVELRETOR.MenuItems.Add(miSel6);
            mainMenuVELRETOR.MenuItems.Add(miSel7);
            mainMenuVELRETOR.MenuItems.Add(miSel8);
            mainMenuVELRETOR.MenuItems.Add(miSel9);
            comboListCH.Font = new System.Drawing.Font(Config.FontNameForm, 12F);
            comboListCH.Location = new System.Drawing.Point(2, 4);
            comboListCH.Name = "comboListCH";
            comboListCH.Size = new System.Drawing.Size(160, 25);
            comboListCH.TabIndex = 0;
            comboListCH.KeyUp += new KeyEventHandler(comboListCH_KeyUp);
            comboListCH.KeyDown += new KeyEventHandler(comboListCH_KeyDown);
            checkG53.Font = new System.Drawing.Font(Config.FontNameForm, 12F);
            checkG53.Location = new System.Drawing.Point(165, 7);
            checkG53.Name = "checkG53";
            checkG53.Size = new System.Drawing.Size(60, 25);
            checkG53.TabIndex = 3;
            checkG53.Text = "G53";
            // 
            // dataListView
            // 
            dataListView.BackColor = System.Drawing.SystemColors.Window;
            dataListView.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            dataListView.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            dataListView.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataListView.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataListView.CaptionText = "";
            dataListView.CaptionTextUnit = "";
            dataListView.CaptionVisible = false;
            dataListView.CurrentRowIndex = -1;
            dataListView.Font = new System.Drawing.Font(global::TelmeDor.Config.FontNameForm, 12F);
            dataListView.Location = new System.Drawing.Point(2, 35);
            dataListView.Name = "dataListView";
            dataListView.ReadOnly = false;
            dataListView.RowHeadersCommon = global::TelmeDor.TextRowHeader.CellValue;
            dataListView.RowHeadersTextMax = "";
            dataListView.RowHeadersVisible = false;
            dataListView.SelectFullRow = false;
            dataListView.Size = new System.Drawing.Size(220, 180);
            dataListView.TabIndex = 2;
            dataListView.KeyUp += new KeyEventHandler(dataListView_KeyUp);
            dataListView.KeyDown += new KeyEventHandler(dataListView_KeyDown);
            // 
            // buttonOk
            // 
            buttonOk.Font = new System.Drawing.Font(Config.FontNameForm, 12F);
            buttonOk.Location = new System.Drawing.Point(230, 10);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(110, 30);
            buttonOk.TabIndex = 1;
            buttonOk.Text = "Ok";
            buttonOk.Click += new EventHandler(buttonOk_Click);
            buttonOk.KeyUp += new KeyEventHandler(buttonOk_KeyUp);
            buttonOk.KeyDown += new KeyEventHandler(buttonOk_KeyDown);
            // 
            // buttonCancel
            // 
            buttonCancel.Font = new System.Drawing.Font(Config.FontNameForm, 12F);
            buttonCancel.Location = new System.Drawing.Point(230, 50);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(110, 30);
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "Cancel";
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            buttonCancel.KeyUp += new KeyEventHandler(buttonCancel_KeyUp);
            buttonCancel.KeyDown += new KeyEventHandler(buttonCancel_KeyDown);
            // 
            // checkNewLine
            // 
            checkNewLine.Font = new System.Drawing.Font(Config.FontNameForm, 12F);
            checkNewLine.Location = new System.Drawing.Point(225, 80);
            checkNewLine.Name = "checkNewLine";
            checkNewLine.Size = new System.Drawing.Size(132, 50);
            checkNewLine.TabIndex = 10;
            checkNewLine.Text = "Line feed to the end";
            // 
            // buttonSelect
            // 
            buttonSelect.Font = new System.Drawing.Font(Config.FontNameForm, 12F);
            buttonSelect.Location = new System.Drawing.Point(225, 135);
            buttonSelect.Name = "buttonSelect";
            buttonSelect.Size = new System.Drawing.Size(120, 30);
            buttonSelect.TabIndex = 5;
            buttonSelect.Text = "Select all";
            buttonSelect.Click += new EventHandler(buttonSelect_Click);
            buttonSelect.KeyUp += new KeyEventHandler(buttonSelect_KeyUp);
            buttonSelect.KeyDown += new KeyEventHandler(buttonSelect_KeyDown);
            // 
            // buttonDeselect
            // 
            buttonDeselect.Font = new System.Drawing.Font(Config.FontNameForm, 12F);
            buttonDeselect.Location = new System.Drawing.Point(225, 175);
            buttonDeselect.Name = "buttonDeselect";
            buttonDeselect.Size = new System.Drawing.Size(120, 30);
            buttonDeselect.TabIndex = 6;
            buttonDeselect.Text = "Deselect all";
            buttonDeselect.Click += new EventHandler(buttonDeselect_Click);
            buttonDeselect.KeyUp += new KeyEventHandler(buttonDeselect_KeyUp);
            buttonDeselect.KeyDown += new KeyEventHandler(buttonDeselect_KeyDown);
            miOk.MenuImage = null;
            miOk.Text = "Ok";
            miOk.Type = VelretorMenuItem.tItemMode.Normal;
            miOk.Command += new VelretorMenuItem.tCommand(miOk_Command);
            miCancel.MenuImage = null;
            miCancel.Text = "Cancel";
            miCancel.Type = VelretorMenuItem.tItemMode.Normal;
            miCancel.Command += new VelretorMenuItem.tCommand(miCancel_Command);
            miSelectAll.MenuImage = null;
            miSelectAll.Text = "Select all";
            miSelectAll.Type = VelretorMenuItem.tItemMode.Normal;
            miSelectAll.Command += new VelretorMenuItem.tCommand(miSelectAll_Command);
            miDeselect.MenuImage = null;
            miDeselect.Text = "Deselect all"; ;
            miDeselect.Type = VelretorMenuItem.tItemMode.Normal;
            miDeselect.Command += new VelretorMenuItem.tCommand(miDeselect_Command);
            miSel5.MenuImage = null;
            miSel5.Text = "";
            miSel5.Type = VelretorMenuItem.tItemMode.Normal;
            miSel6.MenuImage = null;
            miSel6.Text = "";
            miSel6.Type = VelretorMenuItem.tItemMode.Normal;
            miSel7.MenuImage = null;
            miSel7.Text = "";
            miSel7.Type = VelretorMenuItem.tItemMode.Normal;
            miSel8.MenuImage = null;
            miSel8.Text = "";
            miSel8.Type = VelretorMenuItem.tItemMode.Normal;
            miSel9.MenuImage = null;
            miSel9.Text = "";
            miSel9.Type = VelretorMenuItem.tItemMode.Normal;
            // 
            // VELRETORCoordSelectForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(348, 220);
            Controls.Add(checkNewLine);
            Controls.Add(buttonDeselect);
            Controls.Add(buttonSelect);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            Controls.Add(dataListView);
            Controls.Add(comboListCH);
            Controls.Add(checkG53);
            Font = new System.Drawing.Font(Config.FontNameForm, 12F);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "VELRETORCoordSelectForm";
            Text = "Select coordinate";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
