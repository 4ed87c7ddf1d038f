/*
 * Provides a dialog for editing one ladder-diagram element. The constructor takes the diagram
 * control and the element, sets the DIFU and tail check boxes from the element, styles the window
 * for PC or touch use, and places it at the last saved bounds or centred on the parent form. The
 * static LocX, LocY, pWidth and pHeight are shared by every instance: the Closing handler writes
 * them, and the next dialog reads them. FocusedBox follows the last name or index box that got
 * focus or had its text changed, and the symbol picker reads from and writes into that box. OK
 * checks the scope selection, then writes the DIFU flag back to the element, puts the parent form
 * into edit mode and closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MelbeDor.Elements;
using TelmeDor;

namespace MelbeDor {
    public class ElementPopUp : AcceptForm {
        #region static
        /// <summary>
        /// A value of -1 means no bounds are saved yet. The constructor reuses the saved bounds
        /// only when both coordinates are above -1 and both sizes are above 0.
        /// </summary>
        public static int LocX = -1;
        public static int LocY = -1;
        public static int pWidth = -1;
        public static int pHeight = -1;
        #endregion

        #region private fields
        /// <summary>
        /// Target box for PickSym_Click. It starts as NameBox and is then moved by the GotFocus and
        /// TextChanged handlers below.
        /// </summary>
        private TextBox FocusedBox;

        public LadderDiagramCtrl ParentDiagram;
        /// <summary>
        /// The element being edited. OK writes RightHandDifu back to it only when it is an
        /// ActiveElements.
        /// </summary>
        private MelbeDor.Elements.LadderElement caller;
        #endregion

        #region controls
        private System.ComponentModel.IContainer components = null;
        private CancelAcceptButton OKButton;
        private CancelAcceptButton CancelBut;
        public TelmeDor.NumericTextBox NameBox;
        public TelmeDor.NumericTextBox IndexBox;
        public TelmeDor.NumericTextBox Index2Box;
        private System.Windows.Forms.Button PickSym;
        private System.Windows.Forms.Label label4;
        public TelmeDor.NumericTextBox RemarkBox;
        public System.Windows.Forms.Label PhNameLab;
        public System.Windows.Forms.Label PhIndexLab;
        public System.Windows.Forms.Label PhIndex2Lab;
        private System.Windows.Forms.CheckBox difuBox;
        public TelmeDor.NumericTextBox Index3Box;
        public System.Windows.Forms.Label PhIndex3Lab;
        public TelmeDor.NumericTextBox Index4Box;
        public System.Windows.Forms.Label PhIndex4Lab;
        public System.Windows.Forms.Label NameLabel;
        public System.Windows.Forms.Label IndexLabel;
        public System.Windows.Forms.Label Index3Label;
        public System.Windows.Forms.Label Index2Label;
        public System.Windows.Forms.Label Index4Label;
        private System.Windows.Forms.CheckBox tailBox;
        public System.Windows.Forms.ComboBox ScopeCombo;
        public System.Windows.Forms.Label ScopeSymLabel;
        private System.Windows.Forms.Button buttonClearRemark;
        #endregion

        #region private methods
        /// <summary>
        /// Returns true at once when ScopeCombo is disabled, and the designer starts it disabled.
        /// Otherwise a non-numeric IndexBox leaves the index at -1. The check passes only if some
        /// ScopeList item has both that id and the combo's text. For example, IndexBox "3" with
        /// combo text "A" passes only if an item (3, "A") exists.
        /// </summary>
        private bool CheckScope() {
            if(!ScopeCombo.Enabled) {
                return true;
            }

            int index = -1;
            try {
                index = Convert.ToInt32(IndexBox.Text);
            } catch {
            }
            
            if(ScopeCombo.Enabled) {
                foreach(ScopeListItem sli in this.ParentDiagram.ParentForm.PlcProgram.ScopeList) {
                    if(sli.id == index && sli.text == ScopeCombo.Text) {
                        return true;
                    }
                }
                
            }

            return false;
        }
        #endregion

        #region ctor
        public ElementPopUp(LadderDiagramCtrl ldc, MelbeDor.Elements.LadderElement le) {
            InitializeComponent();

            FocusedBox = NameBox;

            ParentDiagram = ldc;
            // The box shows the element's current DIFU state but stays disabled, as set in the
            // designer, unless the element has a differentiated form.
            difuBox.Checked = le.RightHandDifu;
            ScopeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelBut;

            this.CloseReally = true;


            if(le.HasDiffrentiatedForm) {
                difuBox.Enabled = true;
            }

            caller = le;

            // Only these two element kinds get an editable tail. For every other element the Tail
            // property reads false.
            if(le is MultiPins || le is InsertDrainIfNoTail) {
                tailBox.Enabled = true;
                tailBox.Checked = le.Tail.Value;
            } else {
                tailBox.Enabled = false;
                tailBox.Checked = false;
            }

            NameBox.AllEnabled = true;
            IndexBox.AllEnabled = true;
            Index2Box.AllEnabled = true;
            RemarkBox.AllEnabled = true;
            Index3Box.AllEnabled = true;
            Index4Box.AllEnabled = true;

			CloseReally = true;
			
            // The PC version drops the caption bar, uses a sizable system border and shrinks the
            // height by the menu bar height. Otherwise the touch styling from SetFormStyle is
            // applied.
            if (PlcForm.PCVersion)
            {
				this.isTouchForm = false;
				this.Controls.Remove(this.captionBar);
                this.ClientPanel.Dock = DockStyle.Fill;
                this.ClientPanel.BackColor = System.Drawing.SystemColors.Control;
                this.FormBorderStyle = FormBorderStyle.Sizable;
                this.OffsetSoftkeyHeight = -4;
                this.OffsetStatusHeight = -4;
                this.ControlBox = true;
                this.MinimizeBox = false;
                this.MaximizeBox = false;
                this.XPLocationExamine= false;
                CloseReally = true;

                this.Height -= CalraDor.Display.MenuBarHeight;

            }
            else 
            {
                SetFormStyle();
            }
            

            // Example of the centred case: with the parent at X=0 and width 800, and the dialog
            // 600 wide, X = 0 + 400 - 300 = 100. The same arithmetic gives Y.
            if(LocX > -1 && LocY > -1 && pWidth > 0 && pHeight > 0) {
                this.Location = new Point(LocX, LocY);
                this.Size = new Size(pWidth, pHeight);
            } else {
                this.Location = new Point(ldc.ParentForm.Location.X + ldc.ParentForm.Width / 2 - this.Width / 2, ldc.ParentForm.Location.Y + ldc.ParentForm.Height / 2 - this.Height / 2);
            }
        }
        #endregion

        #region public method
        /// <summary>
        /// Does nothing in the PC version, so the base touch styling is never applied there.
        /// </summary>
        public override void SetFormStyle() {
            if (!PlcForm.PCVersion)
            {
                base.SetFormStyle();
                SetMyFormStyle();
            }
        }
        #endregion

        #region event handler for ElementPopUp
        /// <summary>
        /// Runs on every close (OK, Cancel or Escape), so the next dialog reopens with the last
        /// bounds.
        /// </summary>
        private void ElementPopUp_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            pWidth = this.Width;
            pHeight = this.Height;
            LocX = this.Location.X;
            LocY = this.Location.Y;
        }

        private void SetMyFormStyle() {
            this.SuspendLayout();

            this.ResumeLayout();
        }

        public override void SetControlsColor() {
            if(!PlcForm.PCVersion) {
                base.SetControlsColor();
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Read by the caller after the dialog closes. It is false whenever the tail box was
        /// disabled in the constructor.
        /// </summary>
        public bool Tail {
            get {
                return tailBox.Checked;
            }
        }
        #endregion

        #region event handler
        protected override void OnActivated(EventArgs e) {
            base.OnActivated(e);
        }

        /// <summary>
        /// Selecting the name text means typing replaces it. The clear button is sized to the
        /// height of the remark box it sits beside.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            NameBox.SelectAll();
            NameBox.Refresh();
            buttonClearRemark.Height = RemarkBox.Height;
            buttonClearRemark.BackColor = System.Drawing.SystemColors.Control;
            OKButton.BackColor= System.Drawing.SystemColors.Control;
            CancelBut.BackColor = System.Drawing.SystemColors.Control;
            PickSym.BackColor = System.Drawing.SystemColors.Control;
        }

        /// <summary>
        /// If the scope check fails, the dialog stays open and shows a question built from the
        /// scope label and index label texts.
        /// </summary>
        private void OKButton_Click(object sender, System.EventArgs e) {
            if(CheckScope()) {
                if(caller is ActiveElements) {
                    caller.RightHandDifu = difuBox.Checked;
                }
                ((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetEditMode();

                DialogResult = DialogResult.OK;
                Close();

            } else {
                VELRETORMessageBox.Show(ScopeSymLabel.Text + " = " + IndexLabel.Text + " ?");
            }
        }

        /// <summary>
        /// DialogResult is set before Close. The edit-mode restore runs only for a PlcForm parent,
        /// and any exception is swallowed so the dialog still closes.
        /// </summary>
        private void CancelButton_Click(object sender, System.EventArgs e) {
            DialogResult = DialogResult.Cancel;
            try {
                if (ParentDiagram.PlcProgram.ParentForm is PlcForm)
                {
                    ((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetEditMode();
                }
            }
            catch (Exception) { 
            }
            this.Close();
        }

        private void NameBox_GotFocus(object sender, System.EventArgs e) {
            FocusedBox = NameBox;
        }

        private void IndexBox_TextChanged(object sender, System.EventArgs e) {
            FocusedBox = IndexBox;
        }

        private void Index2Box_TextChanged(object sender, System.EventArgs e) {
            FocusedBox = Index2Box;
        }

        /// <summary>
        /// pick symbol from catalog
        /// </summary>
        private void PickSym_Click(object sender, System.EventArgs e) {
            // The picker starts on the focused box's text. On OK the picked name goes into the
            // focused box, while the physical label and remark always go to PhNameLab and
            // RemarkBox.
            PickForm list = new PickForm(ParentDiagram);  // make a catalog default name is FocusedBox
            list.Picked = FocusedBox.Text;
            // Lets the picker ask the parent PlcForm to edit a symbol while this dialog stays
            // open.
            list.EditSymbolEvent += new PickForm.EditSymbolDel(pf_EditSymbolEvent);
            list.TopMost = true;
            if(list.ShowDialog() == DialogResult.OK) {
                FocusedBox.Text = list.Picked;
                PhNameLab.Text = list.phys;
                RemarkBox.Text = list.remark;
            }

        }

        private void pf_EditSymbolEvent(string name) {
            ((PlcForm)ParentDiagram.PlcProgram.ParentForm).EditSymbolFromPopup(name);
        }

        private void IndexBox_GotFocus(object sender, System.EventArgs e) {
            FocusedBox = IndexBox;
        }

        private void Index2Box_GotFocus(object sender, System.EventArgs e) {
            FocusedBox = Index2Box;
        }

        private void Index3Box_GotFocus(object sender, EventArgs e) {
            FocusedBox = Index3Box;
        }

        private void Index4Box_GotFocus(object sender, System.EventArgs e) {
            FocusedBox = Index4Box;
        }

        private void ElementPopUp_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// Copies the id of each item whose text matches the combo into IndexBox and PhIndexLab. If
        /// several items match, the last one wins. Setting IndexBox.Text also fires
        /// IndexBox_TextChanged, which moves FocusedBox to IndexBox.
        /// </summary>
        private void ScopeCombo_SelectedValueChanged(object sender, EventArgs e) {
            foreach(ScopeListItem sli in this.ParentDiagram.ParentForm.PlcProgram.ScopeList){
                if (sli.text == ScopeCombo.Text) {
                    IndexBox.Text = sli.id.ToString();
                    PhIndexLab.Text = sli.id.ToString();
                }
            }
        }
        #endregion

        /// <summary>
        /// Escape closes with Cancel only in the PC version. Unlike the Cancel button, this path
        /// does not call SetEditMode.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if((PlcForm.PCVersion == true) && (e.KeyCode == Keys.Escape)){
                DialogResult=DialogResult.Cancel;
                this.Close();
            }
        }

        private void buttonClearRemark_Click(object sender, System.EventArgs e) {
            RemarkBox.Text = "";
        }

        #region control initialize
        /// <summary>
        /// Disposes the designer component container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Code generated by Visual C# Designer
        /// <summary>
        /// All four index boxes, difuBox and ScopeCombo start disabled, and ScopeCombo and its
        /// label also start hidden. The constructor and the element settings decide which of them
        /// become usable.
        /// </summary>
        private void InitializeComponent() {
            this.NameLabel = new System.Windows.Forms.Label();
            this.IndexLabel = new System.Windows.Forms.Label();
            this.Index2Label = new System.Windows.Forms.Label();
            this.NameBox = new TelmeDor.NumericTextBox();
            this.IndexBox = new TelmeDor.NumericTextBox();
            this.Index2Box = new TelmeDor.NumericTextBox();
            this.OKButton = new CancelAcceptButton();
            this.CancelBut = new CancelAcceptButton();
            this.PickSym = new System.Windows.Forms.Button();
            this.RemarkBox = new TelmeDor.NumericTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.PhNameLab = new System.Windows.Forms.Label();
            this.PhIndexLab = new System.Windows.Forms.Label();
            this.PhIndex2Lab = new System.Windows.Forms.Label();
            this.difuBox = new System.Windows.Forms.CheckBox();
            this.Index3Box = new TelmeDor.NumericTextBox();
            this.Index3Label = new System.Windows.Forms.Label();
            this.PhIndex3Lab = new System.Windows.Forms.Label();
            this.Index4Label = new System.Windows.Forms.Label();
            this.Index4Box = new TelmeDor.NumericTextBox();
            this.PhIndex4Lab = new System.Windows.Forms.Label();
            this.tailBox = new System.Windows.Forms.CheckBox();
            this.ScopeCombo = new System.Windows.Forms.ComboBox();
            this.ScopeSymLabel = new System.Windows.Forms.Label();
            this.buttonClearRemark = new System.Windows.Forms.Button();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.captionBar.Size = new System.Drawing.Size(584, 32);
            this.captionBar.Text = "Instruction Editor";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.buttonClearRemark);
            this.ClientPanel.Controls.Add(this.ScopeSymLabel);
            this.ClientPanel.Controls.Add(this.ScopeCombo);
            this.ClientPanel.Controls.Add(this.tailBox);
            this.ClientPanel.Controls.Add(this.PhIndex4Lab);
            this.ClientPanel.Controls.Add(this.Index4Box);
            this.ClientPanel.Controls.Add(this.Index4Label);
            this.ClientPanel.Controls.Add(this.PhIndex3Lab);
            this.ClientPanel.Controls.Add(this.Index3Label);
            this.ClientPanel.Controls.Add(this.Index3Box);
            this.ClientPanel.Controls.Add(this.difuBox);
            this.ClientPanel.Controls.Add(this.PhIndex2Lab);
            this.ClientPanel.Controls.Add(this.PhIndexLab);
            this.ClientPanel.Controls.Add(this.PhNameLab);
            this.ClientPanel.Controls.Add(this.label4);
            this.ClientPanel.Controls.Add(this.RemarkBox);
            this.ClientPanel.Controls.Add(this.PickSym);
            this.ClientPanel.Controls.Add(this.CancelBut);
            this.ClientPanel.Controls.Add(this.OKButton);
            this.ClientPanel.Controls.Add(this.Index2Box);
            this.ClientPanel.Controls.Add(this.IndexBox);
            this.ClientPanel.Controls.Add(this.NameBox);
            this.ClientPanel.Controls.Add(this.Index2Label);
            this.ClientPanel.Controls.Add(this.IndexLabel);
            this.ClientPanel.Controls.Add(this.NameLabel);
            this.ClientPanel.Size = new System.Drawing.Size(584, 269);
            // 
            // NameLabel
            // 
            this.NameLabel.Location = new System.Drawing.Point(16, 23);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(234, 20);
            this.NameLabel.Text = "Name:";
            // 
            // IndexLabel
            // 
            this.IndexLabel.Location = new System.Drawing.Point(16, 87);
            this.IndexLabel.Name = "IndexLabel";
            this.IndexLabel.Size = new System.Drawing.Size(234, 20);
            this.IndexLabel.Text = "Index:";
            // 
            // Index2Label
            // 
            this.Index2Label.Location = new System.Drawing.Point(16, 122);
            this.Index2Label.Name = "Index2Label";
            this.Index2Label.Size = new System.Drawing.Size(234, 20);
            this.Index2Label.Text = "Index2:";
            // 
            // NameBox
            // 
            this.NameBox.Location = new System.Drawing.Point(256, 20);
            this.NameBox.Name = "NameBox";
            this.NameBox.Size = new System.Drawing.Size(100, 23);
            this.NameBox.TabIndex = 3;
            this.NameBox.GotFocus += new System.EventHandler(this.NameBox_GotFocus);
            // 
            // IndexBox
            // 
            this.IndexBox.Enabled = false;
            this.IndexBox.Location = new System.Drawing.Point(256, 86);
            this.IndexBox.Name = "IndexBox";
            this.IndexBox.Size = new System.Drawing.Size(100, 23);
            this.IndexBox.TabIndex = 4;
            this.IndexBox.TextChanged += new System.EventHandler(this.IndexBox_TextChanged);
            this.IndexBox.GotFocus += new System.EventHandler(this.IndexBox_GotFocus);
            // 
            // Index2Box
            // 
            this.Index2Box.Enabled = false;
            this.Index2Box.Location = new System.Drawing.Point(256, 121);
            this.Index2Box.Name = "Index2Box";
            this.Index2Box.Size = new System.Drawing.Size(100, 23);
            this.Index2Box.TabIndex = 5;
            this.Index2Box.TextChanged += new System.EventHandler(this.Index2Box_TextChanged);
            this.Index2Box.GotFocus += new System.EventHandler(this.Index2Box_GotFocus);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(496, 21);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(72, 20);
            this.OKButton.TabIndex = 6;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelBut
            // 
            this.CancelBut.Location = new System.Drawing.Point(496, 47);
            this.CancelBut.Name = "CancelBut";
            this.CancelBut.Size = new System.Drawing.Size(72, 20);
            this.CancelBut.TabIndex = 7;
            this.CancelBut.Text = "Cancel";
            this.CancelBut.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // PickSym
            // 
            this.PickSym.Location = new System.Drawing.Point(496, 73);
            this.PickSym.Name = "PickSym";
            this.PickSym.Size = new System.Drawing.Size(72, 20);
            this.PickSym.TabIndex = 11;
            this.PickSym.Text = "PickSym";
            this.PickSym.Click += new System.EventHandler(this.PickSym_Click);
            // 
            // RemarkBox
            // 
            this.RemarkBox.Location = new System.Drawing.Point(256, 226);
            this.RemarkBox.Name = "RemarkBox";
            this.RemarkBox.Size = new System.Drawing.Size(300, 23);
            this.RemarkBox.TabIndex = 15;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 227);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(234, 20);
            this.label4.Text = "Remark:";
            // 
            // PhNameLab
            // 
            this.PhNameLab.Location = new System.Drawing.Point(370, 23);
            this.PhNameLab.Name = "PhNameLab";
            this.PhNameLab.Size = new System.Drawing.Size(100, 20);
            // 
            // PhIndexLab
            // 
            this.PhIndexLab.Location = new System.Drawing.Point(370, 87);
            this.PhIndexLab.Name = "PhIndexLab";
            this.PhIndexLab.Size = new System.Drawing.Size(100, 20);
            // 
            // PhIndex2Lab
            // 
            this.PhIndex2Lab.Location = new System.Drawing.Point(370, 122);
            this.PhIndex2Lab.Name = "PhIndex2Lab";
            this.PhIndex2Lab.Size = new System.Drawing.Size(100, 20);
            // 
            // difuBox
            // 
            this.difuBox.Enabled = false;
            this.difuBox.Location = new System.Drawing.Point(496, 115);
            this.difuBox.Name = "difuBox";
            this.difuBox.Size = new System.Drawing.Size(67, 20);
            this.difuBox.TabIndex = 19;
            this.difuBox.Text = "DIFU";
            // 
            // Index3Box
            // 
            this.Index3Box.Enabled = false;
            this.Index3Box.Location = new System.Drawing.Point(256, 156);
            this.Index3Box.Name = "Index3Box";
            this.Index3Box.Size = new System.Drawing.Size(100, 23);
            this.Index3Box.TabIndex = 27;
            this.Index3Box.GotFocus += new System.EventHandler(this.Index3Box_GotFocus);
            // 
            // Index3Label
            // 
            this.Index3Label.Location = new System.Drawing.Point(16, 157);
            this.Index3Label.Name = "Index3Label";
            this.Index3Label.Size = new System.Drawing.Size(234, 20);
            this.Index3Label.Text = "Index3:";
            // 
            // PhIndex3Lab
            // 
            this.PhIndex3Lab.Location = new System.Drawing.Point(371, 157);
            this.PhIndex3Lab.Name = "PhIndex3Lab";
            this.PhIndex3Lab.Size = new System.Drawing.Size(100, 20);
            // 
            // Index4Label
            // 
            this.Index4Label.Location = new System.Drawing.Point(16, 192);
            this.Index4Label.Name = "Index4Label";
            this.Index4Label.Size = new System.Drawing.Size(234, 20);
            this.Index4Label.Text = "Index4:";
            // 
            // Index4Box
            // 
            this.Index4Box.Enabled = false;
            this.Index4Box.Location = new System.Drawing.Point(256, 191);
            this.Index4Box.Name = "Index4Box";
            this.Index4Box.Size = new System.Drawing.Size(100, 23);
            this.Index4Box.TabIndex = 36;
            this.Index4Box.GotFocus += new System.EventHandler(this.Index4Box_GotFocus);
            // 
            // PhIndex4Lab
            // 
            this.PhIndex4Lab.Location = new System.Drawing.Point(371, 192);
            this.PhIndex4Lab.Name = "PhIndex4Lab";
            this.PhIndex4Lab.Size = new System.Drawing.Size(100, 20);
            // 
            // tailBox
            // 
            this.tailBox.Location = new System.Drawing.Point(496, 141);
            this.tailBox.Name = "tailBox";
            this.tailBox.Size = new System.Drawing.Size(67, 20);
            this.tailBox.TabIndex = 47;
            this.tailBox.Text = "Output";
            // 
            // ScopeCombo
            // 
            this.ScopeCombo.Enabled = false;
            this.ScopeCombo.Location = new System.Drawing.Point(256, 49);
            this.ScopeCombo.Name = "ScopeCombo";
            this.ScopeCombo.Size = new System.Drawing.Size(100, 23);
            this.ScopeCombo.TabIndex = 59;
            this.ScopeCombo.Visible = false;
            this.ScopeCombo.SelectedValueChanged += new System.EventHandler(this.ScopeCombo_SelectedValueChanged);
            // 
            // ScopeSymLabel
            // 
            this.ScopeSymLabel.Enabled = false;
            this.ScopeSymLabel.Location = new System.Drawing.Point(16, 52);
            this.ScopeSymLabel.Name = "ScopeSymLabel";
            this.ScopeSymLabel.Size = new System.Drawing.Size(100, 20);
            this.ScopeSymLabel.Text = "Scope Symbol:";
            this.ScopeSymLabel.Visible = false;
            // 
            // buttonClearRemark
            // 
            this.buttonClearRemark.Location = new System.Drawing.Point(556, 226);
            this.buttonClearRemark.Name = "buttonClearRemark";
            this.buttonClearRemark.Size = new System.Drawing.Size(25, 23);
            this.buttonClearRemark.TabIndex = 71;
            this.buttonClearRemark.Text = "X";
            this.buttonClearRemark.Click += new System.EventHandler(this.buttonClearRemark_Click);
            // 
            // ElementPopUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(588, 305);
            this.ClientSizeMain = new System.Drawing.Size(584, 269);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ElementPopUp";
            this.SavedBounds = new System.Drawing.Rectangle(15, 64, 588, 305);
            this.Text = "Instruction Editor";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ElementPopUp_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ElementPopUp_Closing);
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
