/*
 * Lays out a variable number of rows, each made of a PickAndTranslateBox and two checkboxes headed
 * "Trig" and "True", below a 20-pixel header of six column labels. Changing NrOfBoxes rebuilds
 * every row, and changing Lead only moves the existing rows. Save writes the rows to a text stream
 * and Open reads them back in the same order. Any edit in a row is turned into one Validated event
 * that carries the row index. Each box's requests for a PlcForm go to this control's GetPlcForm
 * event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using TelmeDor;
using MelbeDor;

namespace ServiceApps
{
    internal class AnalPickBoxes : Control
    {
        /// <summary>
        /// Boxes, Trigs and Trues are parallel arrays indexed by row. InitBoxes replaces all three
        /// at once with new arrays, so a reference to an old array no longer matches the shown
        /// controls after NrOfBoxes changes.
        /// </summary>
        public PickAndTranslateBox[] Boxes = new PickAndTranslateBox[1];
        public TelmeDor.VELRETORCheckBox[] Trigs = new VELRETORCheckBox[1];
        public TelmeDor.VELRETORCheckBox[] Trues = new VELRETORCheckBox[1];

        private Label[] labels = new Label[6];
        /// <summary>
        /// The row count starts at 1, so the constructor builds one row. fLead starts at 0, so
        /// until Lead is set every row sits at y=20.
        /// </summary>
        private int fNrOfBoxes = 1;
        private int fLead;
        private bool bHex = false;

        private Size BoxSize;
        private Size CheckSize;

        public AnalPickBoxes()
        {
            SuspendLayout();
            // The box size is divided by Config.ScaleDPI and rounded. With ScaleDPI 1.25, the
            // height 32/1.25=25.6 becomes 26 and the width becomes 320.
            BoxSize    = new Size(Convert.ToInt32(400f / Config.ScaleDPI), Convert.ToInt32(32f / Config.ScaleDPI));
            CheckSize  = new Size(30, 30);

            // These six labels are the column headers. They fill the top 20 pixels, which is why
            // every row is placed at y offset 20.
            for (int i = 0; i < 6; i++)
            {
                labels[i] = new Label();
                Controls.Add(labels[i]);
            }
            InitBoxes();
            labels[0].Bounds = new Rectangle(0, 0, 138, 20);
            labels[1].Bounds = new Rectangle(140, 0, 132, 20);
            labels[2].Bounds = new Rectangle(275, 0, 65, 20);
            labels[3].Bounds = new Rectangle(340, 0, 46, 20);
            labels[4].Bounds = new Rectangle(399, 0, 30, 20);
            labels[5].Bounds = new Rectangle(426, 0, 30, 20);
            labels[0].Text = "  SetBitBox";
            labels[0].TextAlign = ContentAlignment.TopLeft;
            labels[1].Text = "SymbolicLabel";
            labels[1].TextAlign = ContentAlignment.TopCenter;
            labels[2].Text = "Address";
            labels[2].TextAlign = ContentAlignment.TopCenter;
            labels[3].Text = "Bit";
            labels[3].TextAlign = ContentAlignment.TopCenter;
            // bHex is still false here, so a new control always starts with the Trig/True captions
            // until VisibleHex is set.
            if (bHex)
            {
                labels[4].Text = "Hex";
                labels[5].Text = "";
            }
            else
            {
                labels[4].Text = "Trig";
                labels[5].Text = "True";
            }
            ResumeLayout();
        }

        /// <summary>
        /// Open expects the layout Save wrote for the same NrOfBoxes: each box's own data, then one
        /// Trig line and one True line. A box loads with NoWarning true only while every earlier
        /// box reported DataIsGood. Once one earlier box is bad, each later box loads with
        /// NoWarning false. Each box is set back to NoWarning true after the next row is read.
        /// </summary>
        public void Open(StreamReader sr)
        {
            bool allGood = true;
            for (int i = 0; i < NrOfBoxes; i++)
            {
                if (i == 0)
                {
                    Boxes[i].NoWarning = true;
                }
                else
                {
                    allGood = allGood && Boxes[i - 1].DataIsGood;
                    Boxes[i].NoWarning = allGood;
                }
                Boxes[i].Open(sr);
                // Convert.ToBoolean accepts "True"/"False" in any case and returns false for a
                // null line at the end of the stream. Any other text throws FormatException.
                Trigs[i].Checked  = Convert.ToBoolean(sr.ReadLine());
                Trues[i].Checked  = Convert.ToBoolean(sr.ReadLine());
                if (i > 0) Boxes[i - 1].NoWarning = true;
            }
            if (NrOfBoxes > 0) Boxes[NrOfBoxes - 1].NoWarning = true;
            // The sender is this control, so the index raised is -1 unless this control's own Name
            // parses as an integer.
            AnalPickBoxes_Validated(this, new EventArgs());
        }
        /// <summary>
        /// Clearing a checkbox that was checked raises CheckStateChanged, so a Validated event may
        /// fire for that row before the final call.
        /// </summary>
        public void SetInitControls()
        {
            for (int i = 0; i < NrOfBoxes; i++)
            {
                Boxes[i].SetInitControls();
                Trigs[i].Checked = false;
                Trues[i].Checked = false;
            }
            AnalPickBoxes_Validated(this, new EventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (PickAndTranslateBox box in Boxes) if (box != null) box.Dispose();
                foreach (CheckBox chk in Trigs) if (chk != null) chk.Dispose();
                foreach (CheckBox chk in Trues) if (chk != null) chk.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The row count itself is not written, so a reader must set NrOfBoxes to the same value
        /// before calling Open.
        /// </summary>
        public void Save(StreamWriter sw)
        {
            for (int i = 0; i < NrOfBoxes; i++)
            {
                Boxes[i].Save(sw);
                sw.WriteLine(Trigs[i].Checked.ToString());
                sw.WriteLine(Trues[i].Checked.ToString());
            }
        }

        /// <summary>
        /// Setting this discards every existing row, including its contents, and builds fresh,
        /// empty ones at the current Lead spacing.
        /// </summary>
        public int NrOfBoxes
        {
            get
            {
                return fNrOfBoxes;
            }
            set
            {
                fNrOfBoxes = value;
                SuspendLayout();
                InitBoxes();
                ResumeLayout();
                Refresh();
            }
        }
        public int Lead
        {
            // The getter returns fLead, the row spacing used by InitBoxes and SetSizes.
            get { return fLead; }
            // This moves the existing rows without recreating them. With Lead 34, row index 2
            // lands at y = 2*34+20 = 88.
            set
            {
                fLead = value;
                SuspendLayout();
                SetSizes();
                ResumeLayout();
                Refresh();
            }
        }
        /// <summary>
        /// Only the captions of header columns 4 and 5 change. The checkbox columns stay in place.
        /// </summary>
        public bool VisibleHex
        {
            set
            {
                bHex = value;
                if (bHex)
                {
                    labels[4].Text = "Hex";
                    labels[5].Text = "";
                }
                else
                {
                    labels[4].Text = "Trig";
                    labels[5].Text = "True";
                }
            }
            get { return bHex; }
        }
        /// <summary>
        /// The colour goes to the labels and boxes but not to the checkboxes. Rows that InitBoxes
        /// creates later keep their default colour unless BackColor is set again.
        /// </summary>
        public override Color BackColor {
            get { return base.BackColor; }
            set { 
                base.BackColor = value;
                foreach (Label lab in labels) lab.BackColor = value;
                foreach (PickAndTranslateBox box in Boxes) box.BackColor = value;
            }
        }
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                foreach (Label lab in labels) lab.ForeColor = value;
                foreach (PickAndTranslateBox box in Boxes) box.ForeColor = value;
            }
        }

        public event PickAndTranslateBox.delGetPlcForm GetPlcForm;
        /// <summary>
        /// Bridges each box's request to this control's subscriber and returns null when there is
        /// none.
        /// </summary>
        private PlcForm AnalPickBoxes_GetPlcForm()
        {
            if (GetPlcForm != null) return GetPlcForm();
            return null;
        }

        /// <summary>
        /// Uses the same geometry as InitBoxes, which places rows fLead pixels apart below the
        /// header.
        /// </summary>
        private void SetSizes()
        {
            for (int i = 0; i < fNrOfBoxes; i++)
            {
                Boxes[i].Bounds = new Rectangle(0, i * fLead + 20, BoxSize.Width, BoxSize.Height);
                // Each checkbox is centred on its box: with a box height of 32 and a check height
                // of 30, the top is i*fLead + 1 + 20.
                Trigs[i].Bounds = new Rectangle(BoxSize.Width + 5, i * fLead + (BoxSize.Height - CheckSize.Height)/2 + 20, CheckSize.Width, CheckSize.Height);
                Trues[i].Bounds = new Rectangle(BoxSize.Width + 5 + CheckSize.Width, i * fLead + (BoxSize.Height - CheckSize.Height) / 2 + 20, CheckSize.Width, CheckSize.Height);
            }
        }
        private void InitBoxes()
        {
            // Takes the previous rows out of Controls before the arrays are replaced, so old and
            // new rows never appear together.
            foreach (Control ctrl in Boxes) Controls.Remove(ctrl);
            foreach (Control ctrl in Trigs) Controls.Remove(ctrl);
            foreach (Control ctrl in Trues) Controls.Remove(ctrl);

            Boxes = new PickAndTranslateBox[fNrOfBoxes];
            Trigs = new VELRETORCheckBox[fNrOfBoxes];
            Trues = new VELRETORCheckBox[fNrOfBoxes];

            for (int i = 0; i < fNrOfBoxes; i++)
            {
                Boxes[i] = new PickAndTranslateBox();
                Boxes[i].Bounds = new Rectangle(0, i * fLead + 20, BoxSize.Width, BoxSize.Height);
                // Every box shares one handler, which passes the request up through this control's
                // GetPlcForm event.
                Boxes[i].GetPlcForm += new PickAndTranslateBox.delGetPlcForm(AnalPickBoxes_GetPlcForm);

                Trigs[i] = new VELRETORCheckBox();
                Trigs[i].Text     = "";
                Trigs[i].Bounds = new Rectangle(BoxSize.Width + 5, i * fLead + (BoxSize.Height - CheckSize.Height) / 2 + 20, CheckSize.Width, CheckSize.Height);

                Trues[i] = new VELRETORCheckBox();
                Trues[i].Text     = "";
                Trues[i].Bounds = new Rectangle(BoxSize.Width + 5 + CheckSize.Width, i * fLead + (BoxSize.Height - CheckSize.Height) / 2 + 20, CheckSize.Width, CheckSize.Height);

                Boxes[i].Validated += new EventHandler(AnalPickBoxes_Validated);
                // All three controls in a row carry the row index as their Name, which lets the
                // shared handler work out the row from the sender.
                Boxes[i].Name = i.ToString();
                Trigs[i].CheckStateChanged += new EventHandler(AnalPickBoxes_Validated);
                Trigs[i].Name = i.ToString();
                Trues[i].CheckStateChanged += new EventHandler(AnalPickBoxes_Validated);
                Trues[i].Name = i.ToString();

                Controls.Add(Boxes[i]);
                Controls.Add(Trigs[i]);
                Controls.Add(Trues[i]);
            }
        }

        /// <summary>
        /// Turns any row's Validated or CheckStateChanged into one Validated(index) event. A sender
        /// whose Name is not numeric gives -1.
        /// </summary>
        private void AnalPickBoxes_Validated(object sender, EventArgs e)
        {
            int index = -1;
            try
            {
                index = Convert.ToInt32(((Control)sender).Name);
            }
            catch
            { }
            if (Validated != null) Validated(index);
        }

        public delegate void ValidatedDelegate(int index);
        public event ValidatedDelegate Validated;
    }
}
