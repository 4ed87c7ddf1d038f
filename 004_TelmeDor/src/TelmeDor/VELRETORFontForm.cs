/*
 * A font picker dialog that starts from the owning form's or panel's font. It lists the installed
 * font families, three styles and eighteen fixed sizes, shows the choice in a sample label, and on
 * OK writes a new Font back to the owner. Init copies the owner's font and bounds, places the
 * dialog centred on the owner, fills the lists and preselects the entries nearest the current
 * font. Each list selection change rebuilds the sample through CreateFont, which also rewrites the
 * working font fields. OnLoad re-centres the dialog, wires keys and hooks the softkey menu to the
 * owner's; OnClosed shows the owner window again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public class VELRETORFontForm : VELRETORFormBase
    {
        /// <summary>
        /// Working font family, style and size. They are seeded from the owner in Init or from
        /// SetFont, and CreateFont overwrites them from the list selections whenever a selection
        /// changes.
        /// </summary>
        string strFontName = "";
        FontStyle strFontStyle;
        float fFontSize;
        /// <summary>
        /// Owner location and size used for centring. They default to the origin and the
        /// DisplayScreen client size when no owner is given, and OnLoad reuses them.
        /// </summary>
        Point pLocXY = new Point(0, 0);
        int iSizeWidth;
        int iSizeHeight;
        private System.ComponentModel.IContainer components;

        private VELRETORLabel labelTest;
        private System.Windows.Forms.Label labelSize;
        private System.Windows.Forms.Label labelStyle;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private VELRETORButton velretorButtonCancel;
        private VELRETORButton velretorButtonOk;
        private System.Windows.Forms.ListBox listBoxFSize;
        private System.Windows.Forms.ListBox listBoxFStyle;
        private System.Windows.Forms.ListBox listBoxFName;
        private VelretorMenuItem miFontOk;
        private VelretorMenuItem miFontCancel;
        private VelretorMenuItem miFont3;
        private VelretorMenuItem miFont4;
        private VelretorMenuItem miFont5;
        private VelretorMenuItem miFont6;
        private VelretorMenuItem miFont7;
        private VelretorMenuItem miFont8;
        private VelretorMenuItem miFont9;

        public VELRETORFontForm(VELRETORFormBase parentForm)
        {
            Init(parentForm);
        }

        public VELRETORFontForm(VELRETORFormPanelBase parentPanel)
        {
            Init(parentPanel);
        }

        /// <summary>
        /// Shared by both constructors. The type tests set FatherForm or ParentPanel and clear the
        /// other; a null formControl sets neither and keeps the default bounds.
        /// </summary>
        void Init(Control formControl)
        {
            ChannelIndex = -1;
            // Must run before the Text assignments below, because every label, button, list and
            // menu item is created there.
            InitializeComponent();
            SetMultiChannel = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Stays 0 when there is no owner, so the check near the end leaves labelSize at its
            // designer text.
            float size = 0;

            velretorButtonOk.Text = ResourceDirectory.miOK;
            velretorButtonCancel.Text = ResourceDirectory.FindCancel;
            miFontOk.Text = ResourceDirectory.miOK;
            miFontCancel.Text = ResourceDirectory.FindCancel;
            this.Text = ResourceDirectory.FontName;
            label1.Text = ResourceDirectory.FontName;
            label2.Text = ResourceDirectory.FontStyle;
            label3.Text = ResourceDirectory.FontSize;

            if (formControl is VELRETORFormBase)
            {
                FatherForm = (VELRETORFormBase)formControl;
                ParentPanel = null;
            }
            if (formControl is VELRETORFormPanelBase)
            {
                FatherForm = null;
                ParentPanel = (VELRETORFormPanelBase)formControl;
            }

            if (formControl != null)
            {
                strFontName = formControl.Font.Name;
                strFontStyle = formControl.Font.Style;
                size = formControl.Font.Size;
                fFontSize = size;
                labelTest.Font = formControl.Font;
            }
            pLocXY = new Point(0, 0);
            iSizeWidth = DisplayScreen.ClientRectangle.Width;
            iSizeHeight = DisplayScreen.ClientRectangle.Height;
            if (formControl != null)
            {
                pLocXY = formControl.Location;
                iSizeWidth = formControl.Width;
                iSizeHeight = formControl.Height;
            }

            // Integer centring. With the owner at (100,50), an owner size of 600x400 and a dialog
            // of 360x250: iX = 100 + 240/2 = 220 and iY = 50 + 150/2 = 125. Only iX is clamped to
            // the screen below.
            int iX = pLocXY.X + (iSizeWidth - this.Width) / 2;
            int iY = pLocXY.Y + (iSizeHeight - this.Height) / 2;

            // Pulls the dialog back inside the right edge. With a screen left of 0, width 480 and
            // dialog width 360, iX becomes 120. The left clamp runs afterwards, so a dialog wider
            // than the screen keeps its left edge visible.
            if ((iX + this.Width) >
                (DisplayScreen.ClientRectangle.Left + DisplayScreen.ClientRectangle.Width))
            {
                iX = (DisplayScreen.ClientRectangle.Left + DisplayScreen.ClientRectangle.Width) - this.Width;
            }
            if (iX < DisplayScreen.ClientRectangle.Left) iX = DisplayScreen.ClientRectangle.Left;

            //form border & menu bar
            iX += DisplayScreen.FullScreenDifXwithLeft;
            // These offsets are added after clamping, so the final position can pass the clamped
            // bounds by the offset.
            iY += DisplayScreen.FullScreenDifYwithTop;

            // OnLoad repeats this computation using the form's size at load time.
            this.Location = new Point(iX, iY);

            //Create a list of installed fonts
            System.Drawing.Text.InstalledFontCollection ifc = new System.Drawing.Text.InstalledFontCollection();
            //Add them to the collection
            for (int i = 0; i < ifc.Families.Length; i++)
            {
                // Selecting a family fires listBoxFName_SelectedIndexChanged, which sets
                // labelName. If no family name equals the owner's font name exactly, nothing is
                // selected and CreateFont falls back to the dialog's own Font.
                int iIndex = listBoxFName.Items.Add(ifc.Families[i].Name);
                if (strFontName == ifc.Families[i].Name)
                    listBoxFName.SelectedIndex = iIndex;
            }

            // The order is fixed at 0 Bold, 1 Italic, 2 Regular; CreateFont and SetSelect rely on
            // these indexes.
            listBoxFStyle.Items.Add(ResourceDirectory.FontStyleBold);
            listBoxFStyle.Items.Add(ResourceDirectory.FontStyleItalic);
            listBoxFStyle.Items.Add(ResourceDirectory.FontStyleRegular);
            // An exact comparison, so combined styles such as Bold|Italic, or any underline,
            // select Regular.
            if (FontStyle.Bold == strFontStyle)
            {
                listBoxFStyle.SelectedIndex = 0;
            }
            else
            {
                if (FontStyle.Italic == strFontStyle)
                    listBoxFStyle.SelectedIndex = 1;
                else
                    listBoxFStyle.SelectedIndex = 2;
            }

            // Each threshold is the next entry's value, so the first unselected row whose
            // successor exceeds the size wins: a size is rounded down to a listed size, and
            // anything below 8 maps to 6. For example, 10.5 selects index 3 (10) and 15 selects
            // index 7 (14). Each selection fires the size handler, which rewrites fFontSize
            // through CreateFont once a family is selected.
            listBoxFSize.Items.Add(6);
            if (fFontSize < 8 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 0;
            listBoxFSize.Items.Add(8);
            if (fFontSize < 9 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 1;
            listBoxFSize.Items.Add(9);
            if (fFontSize < 10 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 2;
            listBoxFSize.Items.Add(10);
            if (fFontSize < 11 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 3;
            listBoxFSize.Items.Add(11);
            if (fFontSize < 12 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 4;
            listBoxFSize.Items.Add(12);
            if (fFontSize < 13 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 5;
            listBoxFSize.Items.Add(13);
            if (fFontSize < 14 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 6;
            listBoxFSize.Items.Add(14);
            if (fFontSize < 16 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 7;
            listBoxFSize.Items.Add(16);
            if (fFontSize < 18 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 8;
            listBoxFSize.Items.Add(18);
            if (fFontSize < 20 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 9;
            listBoxFSize.Items.Add(20);
            if (fFontSize < 22 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 10;
            listBoxFSize.Items.Add(22);
            if (fFontSize < 24 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 11;
            listBoxFSize.Items.Add(24);
            if (fFontSize < 26 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 12;
            listBoxFSize.Items.Add(26);
            if (fFontSize < 28 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 13;
            listBoxFSize.Items.Add(28);
            if (fFontSize < 36 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 14;
            listBoxFSize.Items.Add(36);
            if (fFontSize < 48 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 15;
            listBoxFSize.Items.Add(48);
            if (fFontSize < 72 && listBoxFSize.SelectedIndex == -1)
                listBoxFSize.SelectedIndex = 16;
            listBoxFSize.Items.Add(72);
            // Unlike the rows above, this has no SelectedIndex check; 72 and above select the last
            // row.
            if (fFontSize >= 72)
                listBoxFSize.SelectedIndex = 17;

            // Overrides the rounded value that the size handler wrote, so the label shows the
            // owner's exact size, for example 10.5 while the list shows 10.
            if (size != 0)
                labelSize.Text = size.ToString();

            //set colors
            BackColor = VELRETORColors.ActiveBackColor;
            ForeColor = VELRETORColors.ActiveTextColor;
            labelTest.SetColors(BackColor, ForeColor, VELRETORColors.InActiveBorderColor);
            velretorButtonCancel.SetColors(System.Drawing.SystemColors.Control, ForeColor, VELRETORColors.ActiveBorderColor, VELRETORColors.MenuSelectColor);
            velretorButtonOk.SetColors(System.Drawing.SystemColors.Control, ForeColor, VELRETORColors.ActiveBorderColor, VELRETORColors.MenuSelectColor);
        }

        /// <summary>
        /// Each read builds a new Font from the current list selections, or returns the dialog's
        /// own Font when no family or size is selected.
        /// </summary>
        public Font GetFont
        {
            get
            {
                return CreateFont();
            }
        }

        /// <summary>
        /// Stores the parts, then moves the list selections. A family name not in the list leaves
        /// the family selection and labelName unchanged.
        /// </summary>
        public Font SetFont
        {
            set
            {
                fFontSize = value.Size;
                strFontStyle = value.Style;
                strFontName = value.Name;
                SetSelect();
            }
        }

        void SetSelect()
        {
            // Selecting the family fires the name handler, and through CreateFont that overwrites
            // fFontSize and strFontStyle with the old selections. The locals keep the requested
            // values so they can be restored before the style and size are chosen.
            float fSize = fFontSize;
            FontStyle fStyle = strFontStyle;
            for (int i = 0; i < listBoxFName.Items.Count; i++)
            {
                if (strFontName == listBoxFName.Items[i].ToString())
                {
                    labelName.Text = strFontName;
                    listBoxFName.SelectedIndex = i;
                    break;
                }
            }
            fFontSize = fSize;
            strFontStyle = fStyle;

            if (FontStyle.Bold == strFontStyle)
            {
                listBoxFStyle.SelectedIndex = 0;
            }
            else
            {
                if (FontStyle.Italic == strFontStyle)
                    listBoxFStyle.SelectedIndex = 1;
                else
                    listBoxFStyle.SelectedIndex = 2;
            }

            fFontSize = fSize;
            bool bFound = false;
            // The same rounding thresholds as in Init. bFound stops further rows once one is
            // selected; SetSelectIndex returns false only for a row past the end of the list.
            if (fFontSize < 8 && !bFound) bFound = SetSelectIndex(0);
            if (fFontSize < 9 && !bFound) bFound = SetSelectIndex(1);
            if (fFontSize < 10 && !bFound) bFound = SetSelectIndex(2);
            if (fFontSize < 11 && !bFound) bFound = SetSelectIndex(3);
            if (fFontSize < 12 && !bFound) bFound = SetSelectIndex(4);
            if (fFontSize < 13 && !bFound) bFound = SetSelectIndex(5);
            if (fFontSize < 14 && !bFound) bFound = SetSelectIndex(6);
            if (fFontSize < 16 && !bFound) bFound = SetSelectIndex(7);
            if (fFontSize < 18 && !bFound) bFound = SetSelectIndex(8);
            if (fFontSize < 20 && !bFound) bFound = SetSelectIndex(9);
            if (fFontSize < 22 && !bFound) bFound = SetSelectIndex(10);
            if (fFontSize < 24 && !bFound) bFound = SetSelectIndex(11);
            if (fFontSize < 26 && !bFound) bFound = SetSelectIndex(12);
            if (fFontSize < 28 && !bFound) bFound = SetSelectIndex(13);
            if (fFontSize < 36 && !bFound) bFound = SetSelectIndex(14);
            if (fFontSize < 48 && !bFound) bFound = SetSelectIndex(15);
            if (fFontSize < 72 && !bFound) bFound = SetSelectIndex(16);
            if (fFontSize >= 72) bFound = SetSelectIndex(17);
            // Shows the requested size instead of the listed entry that the size handler wrote.
            labelSize.Text = fSize.ToString();
        }
        /// <summary>
        /// Selects actrow and returns true when it exists; otherwise clears the size selection and
        /// returns false.
        /// </summary>
        bool SetSelectIndex(int actrow)
        {
            bool bRetval = true;
            if (actrow < listBoxFSize.Items.Count)
            {
                listBoxFSize.SelectedIndex = actrow;
            }
            else
            {
                bRetval = false;
                listBoxFSize.SelectedIndex = -1;
            }
            return bRetval;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Re-shows the owner that OnLoad recorded in skeyAllMenu, unless that owner has
            // already been disposed.
            if (skeyAllMenu.ParentForm != null && !skeyAllMenu.ParentForm.DisposedForm)
            {
                skeyAllMenu.ParentForm.ShowWindow();
            }
            if (skeyAllMenu.ParentPanel != null && !skeyAllMenu.ParentPanel.DisposedForm)
            {
                skeyAllMenu.ParentPanel.ShowWindow();
            }
        }

        /// <summary>
        /// Centres the dialog again using the bounds stored by Init. It then registers this dialog
        /// in skeyAllMenu, takes softkeyForm from the owner, and keeps an existing ParentMenu.
        /// base.OnLoad runs last, so Load subscribers see this setup.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            int iX = pLocXY.X + (iSizeWidth - this.Width) / 2;
            int iY = pLocXY.Y + (iSizeHeight - this.Height) / 2;

            if ((iX + this.Width) >
                (DisplayScreen.ClientRectangle.Left + DisplayScreen.ClientRectangle.Width))
            {
                iX = (DisplayScreen.ClientRectangle.Left + DisplayScreen.ClientRectangle.Width) - this.Width;
            }
            if (iX < DisplayScreen.ClientRectangle.Left) iX = DisplayScreen.ClientRectangle.Left;

            //form border & menu bar
            iX += DisplayScreen.FullScreenDifXwithLeft;
            iY += DisplayScreen.FullScreenDifYwithTop;

            this.Location = new Point(iX, iY);

            skeyAllMenu.ThisForm = this;
            skeyAllMenu.ThisPanel = null;
            skeyAllMenu.ParentForm = FatherForm;
            skeyAllMenu.ParentPanel = ParentPanel;
            // Only direct children get the handlers, and they are added again on every load.
            foreach (Control nc in Controls)
            {
                nc.KeyDown += new KeyEventHandler(C_KeyDown);
                nc.KeyUp += new KeyEventHandler(C_KeyUp);
            }
            if (FatherForm != null)
            {
                softkeyForm = FatherForm.softkeyForm;
                if (skeyAllMenu.ParentMenu == null)
                    skeyAllMenu.ParentMenu = FatherForm.skeyAllMenu.ActiveMenu;
            }
            if (ParentPanel != null)
            {
                softkeyForm = ParentPanel.softkeyForm;
                // Takes the owner's active menu only when no parent menu is set yet.
                if (skeyAllMenu.ParentMenu == null)
                    skeyAllMenu.ParentMenu = ParentPanel.skeyAllMenu.ActiveMenu;
            }
            if (softkeyForm != null)
                softkeyForm.softkey.Menu = skeyAllMenu;

            base.OnLoad(e);
        }

        /// <summary>
        /// Enforces a minimum of 360x250 before the base resize logic and a repaint.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (this.Height < 250)
                this.Height = 250;
            if (this.Width < 360)
                this.Width = 360;
            base.OnResize(e);
            this.Invalidate();
        }

        /// <summary>
        /// Return confirms; Escape or Cancel cancels; Space confirms or cancels only when released
        /// on the matching button. The command runs first, and every key other than None is then
        /// passed to softkeyForm.
        /// </summary>
        void C_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.None)
            {
                if (e.KeyCode == Keys.Return)
                    miFontOk_Command();
                if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Cancel)
                    miFontCancel_Command();
                else
                {
                    if (e.KeyCode == Keys.Space)
                    {
                        if (sender == velretorButtonOk)
                            miFontOk_Command();
                        if (sender == velretorButtonCancel)
                            miFontCancel_Command();
                    }
                }
                if (softkeyForm != null)
                    softkeyForm.OnKeyUp(sender, e);
            }
        }

        /// <summary>
        /// On key down, Return is consumed and only Cancel is forwarded to softkeyForm; all other
        /// keys go nowhere.
        /// </summary>
        void C_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) { }
            else if (e.KeyCode == Keys.Cancel)
            {
                if (softkeyForm != null)
                    softkeyForm.OnKeyDown(sender, e);
            }
        }

        /// <summary>
        /// Each selection handler updates its caption and rebuilds the sample font. SelectedItem is
        /// read directly, so these handlers assume an item is selected.
        /// </summary>
        private void listBoxFName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            labelName.Text = listBoxFName.SelectedItem.ToString();
            labelTest.Font = CreateFont();
        }

        private void listBoxFStyle_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            labelStyle.Text = listBoxFStyle.SelectedItem.ToString();
            labelTest.Font = CreateFont();
        }

        private void listBoxFSize_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            labelSize.Text = listBoxFSize.SelectedItem.ToString();
            labelTest.Font = CreateFont();
        }

        /// <summary>
        /// Falls back to the dialog's Font until both a family and a size are selected. It writes
        /// the parsed size and mapped style back into the fields. For example, Arial with size item
        /// 12 and style index 1 gives Arial 12pt Italic; no style selected maps to Regular.
        /// </summary>
        Font CreateFont()
        {
            if (listBoxFSize.SelectedItem == null || listBoxFName.SelectedItem == null) return Font;
            string szFontSize = listBoxFSize.SelectedItem.ToString();
            fFontSize = Convert.ToSingle(szFontSize);
            if (listBoxFStyle.SelectedIndex == 0)
                strFontStyle = FontStyle.Bold;
            else if (listBoxFStyle.SelectedIndex == 1)
                strFontStyle = FontStyle.Italic;
            else
                strFontStyle = FontStyle.Regular;
            Font DocFont = new Font(listBoxFName.SelectedItem.ToString(), fFontSize, strFontStyle);
            return DocFont;
        }

        private void velretorButtonOk_Click(object sender, System.EventArgs e)
        {
            miFontOk_Command();
        }

        private void velretorButtonCancel_Click(object sender, System.EventArgs e)
        {
            miFontCancel_Command();
        }

        void miFontOk_Command()
        {
            // One Font instance is built and assigned to whichever owner is set.
            Font NewFont = CreateFont();
            if (FatherForm != null)
            {
                FatherForm.Font = NewFont;
            }
            if (ParentPanel != null)
            {
                ParentPanel.Font = NewFont;
            }
            DialogResult = DialogResult.OK;
            // Close is skipped when GetCallClosed is true.
            if (!GetCallClosed) Close();
        }

        /// <summary>
        /// Leaves the owner's font untouched.
        /// </summary>
        void miFontCancel_Command()
        {
            DialogResult = DialogResult.Cancel;
            if (!GetCallClosed) Close();
        }

        #region Windows-Designer generiertem Code
        /// <summary>
        /// Bereinigung der verwendeten Ressourcen.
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
        /// Builds the controls and menu. The lists start empty and Init fills them. Besides Ok and
        /// Cancel, the menu gets seven items with empty text and no Command handler.
        /// </summary>
        void InitializeComponent()
        {
            this.labelTest = new TelmeDor.VELRETORLabel();
            this.labelSize = new System.Windows.Forms.Label();
            this.labelStyle = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.velretorButtonCancel = new TelmeDor.VELRETORButton();
            this.velretorButtonOk = new TelmeDor.VELRETORButton();
            this.listBoxFSize = new System.Windows.Forms.ListBox();
            this.listBoxFStyle = new System.Windows.Forms.ListBox();
            this.listBoxFName = new System.Windows.Forms.ListBox();
            this.miFontOk = new TelmeDor.VelretorMenuItem();
            this.miFontCancel = new TelmeDor.VelretorMenuItem();
            this.miFont3 = new TelmeDor.VelretorMenuItem();
            this.miFont4 = new TelmeDor.VelretorMenuItem();
            this.miFont5 = new TelmeDor.VelretorMenuItem();
            this.miFont6 = new TelmeDor.VelretorMenuItem();
            this.miFont7 = new TelmeDor.VelretorMenuItem();
            this.miFont8 = new TelmeDor.VelretorMenuItem();
            this.miFont9 = new TelmeDor.VelretorMenuItem();
            this.SuspendLayout();
            // mainMenuVELRETOR
            this.mainMenuVELRETOR.MenuItems.Add(this.miFontOk);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFontCancel);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFont3);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFont4);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFont5);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFont6);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFont7);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFont8);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFont9);
            // labelTest
            this.labelTest.BorderColor = System.Drawing.SystemColors.GrayText;
            this.labelTest.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.labelTest.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labelTest.Location = new System.Drawing.Point(257, 86);
            this.labelTest.MultiLine = true;
            this.labelTest.Name = "labelTest";
            this.labelTest.Size = new System.Drawing.Size(85, 125);
            this.labelTest.TabIndex = 19;
            this.labelTest.TabStop = false;
            this.labelTest.Text = "Aa\r\nBb\r\n123";
            this.labelTest.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            // labelSize
            this.labelSize.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labelSize.Location = new System.Drawing.Point(197, 23);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new System.Drawing.Size(66, 20);
            this.labelSize.Text = "8";
            // labelStyle
            this.labelStyle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labelStyle.Location = new System.Drawing.Point(119, 23);
            this.labelStyle.Name = "labelStyle";
            this.labelStyle.Size = new System.Drawing.Size(72, 20);
            this.labelStyle.Text = "Normal";
            // labelName
            this.labelName.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labelName.Location = new System.Drawing.Point(3, 23);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(110, 38);
            this.labelName.Text = "Arial";
            // label3
            this.label3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(197, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 20);
            this.label3.Text = "FontSize:";
            // label2
            this.label2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(119, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 20);
            this.label2.Text = "FontStyle:";
            // label1
            this.label1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "FontName:";
            // velretorButtonCancel
            this.velretorButtonCancel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButtonCancel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.velretorButtonCancel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.velretorButtonCancel.GlyphImage = null;
            this.velretorButtonCancel.ImageFromTwoBitmap = false;
            this.velretorButtonCancel.ImageNextText = false;
            this.velretorButtonCancel.Location = new System.Drawing.Point(271, 46);
            this.velretorButtonCancel.Multiline = false;
            this.velretorButtonCancel.Name = "velretorButtonCancel";
            this.velretorButtonCancel.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButtonCancel.Size = new System.Drawing.Size(65, 30);
            this.velretorButtonCancel.TabIndex = 18;
            this.velretorButtonCancel.Text = "Cancel";
            this.velretorButtonCancel.VisibleFocus = true;
            this.velretorButtonCancel.Click += new System.EventHandler(this.velretorButtonCancel_Click);
            // velretorButtonOk
            this.velretorButtonOk.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButtonOk.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.velretorButtonOk.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.velretorButtonOk.GlyphImage = null;
            this.velretorButtonOk.ImageFromTwoBitmap = false;
            this.velretorButtonOk.ImageNextText = false;
            this.velretorButtonOk.Location = new System.Drawing.Point(271, 11);
            this.velretorButtonOk.Multiline = false;
            this.velretorButtonOk.Name = "velretorButtonOk";
            this.velretorButtonOk.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButtonOk.Size = new System.Drawing.Size(65, 30);
            this.velretorButtonOk.TabIndex = 17;
            this.velretorButtonOk.Text = "Ok";
            this.velretorButtonOk.VisibleFocus = true;
            this.velretorButtonOk.Click += new System.EventHandler(this.velretorButtonOk_Click);
            // listBoxFSize
            this.listBoxFSize.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.listBoxFSize.Location = new System.Drawing.Point(197, 61);
            this.listBoxFSize.Name = "listBoxFSize";
            this.listBoxFSize.Size = new System.Drawing.Size(55, 152);
            this.listBoxFSize.TabIndex = 16;
            this.listBoxFSize.SelectedIndexChanged += new System.EventHandler(this.listBoxFSize_SelectedIndexChanged);
            // listBoxFStyle
            this.listBoxFStyle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.listBoxFStyle.Location = new System.Drawing.Point(119, 61);
            this.listBoxFStyle.Name = "listBoxFStyle";
            this.listBoxFStyle.Size = new System.Drawing.Size(72, 152);
            this.listBoxFStyle.TabIndex = 15;
            this.listBoxFStyle.SelectedIndexChanged += new System.EventHandler(this.listBoxFStyle_SelectedIndexChanged);
            // listBoxFName
            this.listBoxFName.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.listBoxFName.Location = new System.Drawing.Point(3, 61);
            this.listBoxFName.Name = "listBoxFName";
            this.listBoxFName.Size = new System.Drawing.Size(110, 152);
            this.listBoxFName.TabIndex = 14;
            this.listBoxFName.SelectedIndexChanged += new System.EventHandler(this.listBoxFName_SelectedIndexChanged);
            // miFontOk
            this.miFontOk.MenuImage = null;
            this.miFontOk.Text = "Ok";
            this.miFontOk.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miFontOk.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miFontOk_Command);
            // miFontCancel
            this.miFontCancel.MenuImage = null;
            this.miFontCancel.Text = "Cancel";
            this.miFontCancel.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miFontCancel.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miFontCancel_Command);
            // miFont3
            this.miFont3.MenuImage = null;
            this.miFont3.Text = "";
            this.miFont3.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // miFont4
            this.miFont4.MenuImage = null;
            this.miFont4.Text = "";
            this.miFont4.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // miFont5
            this.miFont5.MenuImage = null;
            this.miFont5.Text = "";
            this.miFont5.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // miFont6
            this.miFont6.MenuImage = null;
            this.miFont6.Text = "";
            this.miFont6.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // miFont7
            this.miFont7.MenuImage = null;
            this.miFont7.Text = "";
            this.miFont7.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // miFont8
            this.miFont8.MenuImage = null;
            this.miFont8.Text = "";
            this.miFont8.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // miFont9
            this.miFont9.MenuImage = null;
            this.miFont9.Text = "";
            this.miFont9.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // VELRETORFontForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(348, 215);
            this.Controls.Add(this.labelTest);
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.labelStyle);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.velretorButtonCancel);
            this.Controls.Add(this.velretorButtonOk);
            this.Controls.Add(this.listBoxFSize);
            this.Controls.Add(this.listBoxFStyle);
            this.Controls.Add(this.listBoxFName);
            this.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VELRETORFontForm";
            this.Text = "FontName";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
