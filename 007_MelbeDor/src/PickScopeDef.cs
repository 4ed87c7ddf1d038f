/*
 * Shows a dialog that lists the entries of Config.ListPlcScopeSymb and hands back the one the user
 * picks. The list is rebuilt each time the form is activated. OK, or activating an item, copies
 * the selected item's text into Selected and closes with DialogResult.OK. Cancel closes with
 * DialogResult.Cancel and leaves Selected as it was. When PlcForm.PCVersion is set, the
 * constructor gives the form a sizable desktop window; otherwise it uses the base form styling.
 */
using CalraDor;
using TelmeDor;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MelbeDor
{
    public partial class PickScopeDef : AcceptForm
    {
        /// <summary>
        /// Stays an empty string until OK succeeds with an item selected.
        /// </summary>
        string fSelected = "";

        /// <summary>
        /// Constructoren
        /// </summary>
        public PickScopeDef()
        {
            InitializeComponent();
            AcceptButton = butOK;
            CancelButton = butCancel;
           CloseReally = true;
            if (PlcForm.PCVersion)
            {

                
                isTouchForm = false;

                // On the PC the caption bar is removed and the panel fills the form, so the
                // standard window frame takes its place.
                Controls.Remove(captionBar);
                ClientPanel.Dock = DockStyle.Fill;
                ClientPanel.BackColor = System.Drawing.SystemColors.Control; // Bakgrundsfärg är blek blågrå
                FormBorderStyle = FormBorderStyle.Sizable;
                OffsetSoftkeyHeight = -4;
                OffsetStatusHeight = -4;
                ControlBox = true;
                MinimizeBox = false;
                MaximizeBox = false;
                XPLocationExamine = false;
                CloseReally = true;

                Height -= Display.MenuBarHeight;

            }
            else
            {
                SetFormStyle();
            }
        }


        /// <summary>
        /// Skriver om setformstyle.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }
        void SetMyFormStyle()
        {
            SuspendLayout();

            ResumeLayout();
        }

        /// <summary>
        /// Skriver över för att hindra färgsättning i PC-versionen.
        /// </summary>
        public override void SetControlsColor()
        {
            if (!PlcForm.PCVersion)
            {
                base.SetControlsColor();
            }
        }


  
        protected override void OnActivated(EventArgs e)
        {
            // Clearing first stops repeated activations from adding duplicates; the list matches
            // the Config contents at the moment of each activation.
            listView1.Items.Clear();
            foreach(string s in Config.ListPlcScopeSymb)
            {
                listView1.Items.Add(new ListViewItem(s));
            }
            base.OnActivated(e);
        }

        public string Selected { get { return fSelected; } }

        private void butOK_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, SelectedIndices[0] throws and the catch returns, so the
                // dialog stays open and Selected keeps its earlier value.
                fSelected = listView1.Items[listView1.SelectedIndices[0]].Text;
            }
            catch
            {
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void listView1_ItemActivate(object sender, EventArgs e)
        {
            // Activating an item takes the same path as pressing OK.
            butOK_Click(sender, e);
        }

    }
}
