/*
 * Hosts three bitmap arrays and buttons that load, delete, export and snapshot pictures. The box
 * passed to SetSelectedBox is the target of load, delete and export, while Deselect, Compile and
 * the snapshot walk each child control that is a BitmapArray. Save writes the bitmap size and spec
 * length, then the three arrays in a fixed order that Open reads back in the same order. Change
 * events from the arrays are forwarded to this control's own Eventmodify subscribers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using TelmeDor;
using CalraDor;

namespace RaldeRex
{
    public partial class newKeyboard : PlcAddins
    {
        private PlcMessageView.ClassCallback CallBack;
        private BitmapBox SelectedBox;
        /// <summary>
        /// Control size captured right after InitializeComponent; it sets the size of the snapshot
        /// bitmap.
        /// </summary>
        private System.Drawing.Size OriSize;
        private int fBmpSize = 40;
        private int  SpecLength = 20;
        private FileDialogOpenNew velretorOpenFileDialog1 = new CalraDor.FileDialogOpenNew();

        public void SetCallBack(PlcMessageView.ClassCallback callback)
        {
            CallBack = callback;
        }

        public void SetFatherForm(VELRETORFormPanel iFatherForm)
        {
            parentPlcForm = iFatherForm;
        }

        public void Compile(string fileName, ProgressBar pBar)
        {
            // Strips a trailing ".plc" so the extension is not doubled, e.g. "a.plc" becomes "a";
            // the check only looks at the last three characters, and a name of four characters or
            // fewer is left as is.
            if (fileName.Length > 4 && fileName.Substring(fileName.Length - 3, 3).ToLower() == "plc")
            {
                fileName = fileName.Remove(fileName.Length - 4, 4);
            }

            // The FileInfo is only used to find the target directory, which is created if it does
            // not exist.
            FileInfo info = new FileInfo(fileName +".plc");
            DirectoryInfo direInfo = info.Directory;

            // With the constants shown, sumBits is 29, so oneBack is true and sumBits becomes 98 /
            // 29 = 3 in integer division before it is passed to each array's Compile.
            int sumBits = 15 * 2 - 1;
            bool oneBack = sumBits < 98;
            if (oneBack) sumBits = 98 / sumBits;
            else sumBits = sumBits / 98 + 1;

            if (direInfo.Exists == false) direInfo.Create();

            foreach (Control con in this.Controls)
            {
                if (con is BitmapArray)
                {
                    (con as BitmapArray).Compile(fileName, pBar, sumBits, oneBack);
                }
            }
        }

        public int BmpSize
        {
            get { return fBmpSize; }
            // Setting the size also pushes it into all three arrays, so Open gets them sized
            // through this setter.
            set
            {
                fBmpSize = value;
                axBitmaps1.BmpSize = value;
                spec8Bitmaps1.BmpSize = value;
                spec12Bitmap1.BmpSize = value;
            }
        }

        public void Save(BinaryWriter bw, string fileName)
        {
            bw.Write(BmpSize);
            bw.Write(SpecLength);
            axBitmaps1.Save(bw);
            spec8Bitmaps1.Save(bw);
            spec12Bitmap1.Save(bw);
        }

        public newKeyboard()
        {
            InitializeComponent();
            // Taken before any scrolling or resizing, so snapshots always use the designer size.
            OriSize = new System.Drawing.Size(this.Size.Width, this.Size.Height);
            // Each array's change event is relayed through EventmodifyFire, so a listener on this
            // control hears changes from any array.
            axBitmaps1.Eventmodify += new BitmapArray.EventmodifyDelegate(Bitmaps_Eventmodify);
            spec8Bitmaps1.Eventmodify += new BitmapArray.EventmodifyDelegate(Bitmaps_Eventmodify);
            spec12Bitmap1.Eventmodify += new BitmapArray.EventmodifyDelegate(Bitmaps_Eventmodify);
        }

        void Bitmaps_Eventmodify(EventArgs e)
        {
            EventmodifyFire();
        }

        public void SetSelectedBox(BitmapBox iSel)
        {
            SelectedBox = iSel;
        }

        public void Deselect()
        {
            foreach (Control con in this.Controls)
            {
                if (con is BitmapArray)
                {
                    (con as BitmapArray).Deselect();
                }
            }
        }

        public override void Open(BinaryReader br, int fileVersion)
        {
            // Files older than version 21 are rejected before anything is read from the stream.
            if (fileVersion < 21)
            {
                VELRETORMessageBox.Show("Too old version, sorry");
                return;
            }
            this.BmpSize = br.ReadInt32();
            SpecLength = br.ReadInt32();
            // Only a spec length of 20 is accepted; otherwise the arrays are not read, though the
            // two integers have already been consumed.
            if (SpecLength != 20)
            {
                VELRETORMessageBox.Show("Invalid SpecLength");
                return;
            }
            // Read order must match Save: ax, then spec8, then spec12.
            axBitmaps1.Open(br, fileVersion);
            spec8Bitmaps1.Open(br, fileVersion);
            spec12Bitmap1.Open(br, fileVersion);
        }

        public bool EditDisabled
        {
            // Editing counts as disabled when no callback is set; otherwise the callback's result
            // decides.
            get { return CallBack == null || CallBack(); }
            set { SetEditDisabled(value); }
        }

        public void SetEditDisabled(bool iDisable)
        {
        }

        public void Clear()
        {
            try
            {
                // Setting each array's size to 0 clears it; any exception thrown while doing so is
                // discarded.
                axBitmaps1.BmpSize = 0;
                spec8Bitmaps1.BmpSize = 0;
                spec12Bitmap1.BmpSize = 0;
            }
            catch (Exception)
            {
            }
        }

        public void BLoadDClick()
        {
            Bload();
        }

        private void Bload()
        {
            FileDialogOpenNew openFileDialog = new CalraDor.FileDialogOpenNew();
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // A null SelectedBox shows up here as a NullReferenceException and is reported
                    // as no selection; any other exception is dropped without a message.
                    SelectedBox.LoadImage(openFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    if (ex is System.NullReferenceException)
                    { System.Windows.Forms.MessageBox.Show("No Button Selected"); }
                }
            }
        }

        private void BLoad_Click(object sender, EventArgs e)
        {
            Bload();
        }

        private void BDel_Click(object sender, EventArgs e)
        {
            // Deletion needs editing enabled and a selected box; otherwise the click does nothing.
            if (!EditDisabled && SelectedBox != null)
            {
                SelectedBox.Delete();
            }
        }

        private void BSavePicture_Click(object sender, EventArgs e)
        {
            FileDialogSaveNew saveFileDialog1 = new CalraDor.FileDialogSaveNew();
            if (velretorOpenFileDialog1.InitialDirectory.Length > 3)
            {
                saveFileDialog1.InitialDirectory = velretorOpenFileDialog1.InitialDirectory;
            }
            saveFileDialog1.Filter = CommonText.TextFilesFilterBmp;

            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The snapshot starts as a bitmap of the original control size filled with the
                // active background colour, and each array then draws its pictures onto it through
                // SaveClick.
                System.Drawing.Bitmap b = new Bitmap(OriSize.Width, OriSize.Height);
                Graphics g = Graphics.FromImage(b);
                g.FillRectangle(new SolidBrush(VELRETORColors.ActiveBackColor),0,0,OriSize.Width,OriSize.Height);
                g.Dispose();
                foreach (Control con in this.Controls)
                {
                    if (con is BitmapArray)
                    {
                        (con as BitmapArray).SaveClick(b);
                    }
                }
                // Appends ".bmp" when the name is shorter than five characters or does not already
                // end in it, e.g. "ab" becomes "ab.bmp".
                if (saveFileDialog1.FileName.Length < 5 ||
                    saveFileDialog1.FileName.Substring(saveFileDialog1.FileName.Length - 4).ToLower() != ".bmp")
                {
                    saveFileDialog1.FileName = saveFileDialog1.FileName + ".bmp";
                }
                b.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            saveFileDialog1.Dispose();
        }

        private void BExport_Click(object sender, EventArgs e)
        {
            if (EditDisabled || SelectedBox == null)
                return;

            FileDialogSaveNew saveFileDialog1 = new CalraDor.FileDialogSaveNew();
            if (velretorOpenFileDialog1.InitialDirectory.Length > 3)
            {
                saveFileDialog1.InitialDirectory = velretorOpenFileDialog1.InitialDirectory;
            }
            saveFileDialog1.Filter = CommonText.TextFilesFilterBmp;

            // The default file name comes from the box's parent array and its number padded to two
            // digits, e.g. box 7 in spec8Bitmaps1 gives "ExportSpec807.bmp".
            if (SelectedBox.Parent == axBitmaps1)
            {
                saveFileDialog1.FileName = "ExportAx" + SelectedBox.Number.ToString().PadLeft(2, '0') + ".bmp";
            }
            if (SelectedBox.Parent == spec8Bitmaps1)
            {
                saveFileDialog1.FileName = "ExportSpec8" + SelectedBox.Number.ToString().PadLeft(2, '0') + ".bmp";
            }
            if (SelectedBox.Parent == spec12Bitmap1)
            {
                saveFileDialog1.FileName = "ExportSpec12" + SelectedBox.Number.ToString().PadLeft(2, '0') + ".bmp";
            }

            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SelectedBox.Export(saveFileDialog1.FileName);
            }
            saveFileDialog1.Dispose();
        }

        public void ScrollWheel(int Clicks, int Delta)
        {

        }
    }
}
