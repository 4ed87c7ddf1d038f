/*
 * Lets the user choose the signals for a logic analyzer, start and stop a capture, watch its
 * progress, and scroll through the captured samples. Edits in the pick boxes are pushed to the
 * analyzer service through analPickBoxes1_Validated. Start arms the capture and turns on timer1.
 * Each tick polls the service and, once a trigger or the end of the capture is reported, sets the
 * scroll bar range with calcMin and calcMax. The scroll bar value is the plot offset in samples,
 * and sampleT turns it into the seconds shown on the labels. Signal settings are loaded and saved
 * as text files, and the last path used is kept in the registry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using CalraDor;
using TelmeDor;
using AlnoTo;
using AlnoTo.Common;
using RaldeRex;
using Direct = AlnoTo.Direct;
using Language = AlnoTo.Language;

namespace ServiceApps {
	/// <summary>
	/// A single-channel service window: the pick boxes sit on the left, the plot and its scroll bar
	/// on the right, and the status checkboxes and sampling-rate selector at the bottom.
	/// </summary>
	public class NewAnalForm : TouchForm {

		#region Declarations

		/// <summary>
		/// Both dialogs are created in the constructor and disposed in DisposeAll, so they live as
		/// long as the form.
		/// </summary>
		FileDialogOpenNew ofd;
		FileDialogSaveNew sfd;
		
		private System.ComponentModel.IContainer components;
        private AnalPickBoxes analPickBoxes1;
        private AnalCtrl analCtrl1;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private VelretorMenuItem menuitemStart;
        private VelretorMenuItem menuItemStop;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.CheckBox startBox;
        private System.Windows.Forms.CheckBox trigBox;
        private System.Windows.Forms.CheckBox readyBox;
        private VelretorMenuItem openItem;
        private VelretorMenuItem saveItem;
        private VelretorMenuItem miAnalNew;
        private VelretorMenuItem miAnal7;
        private VelretorMenuItem miAnal8;
        private VelretorMenuItem miAnalSaveBmp;
        private Label OffsetLabel;
        private TouchSplitter splitter1;
        private Panel panel1;
        private VelretorMenuItem marker1Item;
        private Panel panel2;
        private Panel panel3;
        private VelretorMenuItem miSetMark;
        private VelretorMenuItem miMark1px;
        private VelretorMenuItem miMark5px;
        private VelretorMenuItem miMark10px;
        private VelretorMenuItem miMark25px;
        private Label Markerlabel;

        /// <summary>
        /// True until a settings file is opened; the image export pre-fills its file name from
        /// strPathFile only when this is false.
        /// </summary>
        bool bNew = true;
        /// <summary>
        /// Full path of the last settings file, filled from the registry at startup. An empty value
        /// means the dialogs open with no starting folder or name.
        /// </summary>
        string strPathFile = "";

        /// <summary>
        /// Number of pixels the marker moves per arrow key; the marker submenu radio items set it
        /// to 1, 5, 10 or 25.
        /// </summary>
        int markPx = 1;
        private System.Windows.Forms.ComboBox comboSampleT;
        private Label label1;
        private Label labelSampleT;
        /// <summary>
        /// Seconds per sample, used to turn sample offsets into the "[sec]" label text. It starts
        /// at the PLC-cycle value that matches combo index 0.
        /// </summary>
        double sampleT = Config.RT_PlcPeriod * 0.001;

		
		#endregion Declarations



		#region Constructors
		public NewAnalForm() {
            ChannelIndex = -1; //Channel is set to -1
            InitializeComponent();

            // DropDownList limits the combo to its two listed items, so SelectedIndex is always 0
            // or 1 once it has been set.
            comboSampleT.DropDownStyle = ComboBoxStyle.DropDownList;

            // The analyzer parameters are reset before the combo selection below sends
            // SetAnalTime, so the chosen clock is applied to a clean setup.
            Direct.Service.LogicAnalyzer.ResetAnalParameters();

			// Makes this form "non multichannel".
			SetMultiChannel = false;
			MultiChannel = false;
			this.AutoDrawCaption = false;

			captionBar.MoveBtnVisible=true;

			Caption = "Analyser";
					analPickBoxes1.Lead = analCtrl1.Lead;
			this.SuspendLayout();
			// Every pick box gets the same symbol list to choose its signal from.
			for (int i = 0; i < analPickBoxes1.Boxes.Length; i++) {
				analPickBoxes1.Boxes[i].SetBitBoxItems = Config.ListPlcScopeSymb;
			}
			this.ResumeLayout(false);

            // Lets the plot report drag movements as scroll deltas; OnClosed removes this handler.
            analCtrl1.SetScrollValue += new AnalCtrl.delSetScrollVal(analCtrl1_SetScrollValue);

            // Setting index 0 raises SelectedIndexChanged, which sets sampleT, calls
            // SetAnalTime(true) and fills labelSampleT.
            comboSampleT.SelectedIndex = 0;

            ofd = new FileDialogOpenNew(this);
			ofd.Filter = CommonText.TextFilesFilterAna + "|" + CommonText.TextFilesFilterAll;
            sfd = new FileDialogSaveNew(this);
			sfd.Filter=CommonText.TextFilesFilterAna;
			// Must run before any open, save or export, because those read strPathFile to prefill
			// their dialogs.
			RegistryRead();
			
            SetMyFormStyle();
			SendShowKeyboardVisible = true;
			ServiceWindow = true;
			EnableCaptionTextCutoff = true;
		}
		#endregion Constructors


		#region Override/helper methods
		/// <summary>Called on Resize</summary>
		public override void DoResizeControls() {  }

		/// <summary>Called for storing original control sizes for later use.</summary>
		public override void StoreOriginalSizes() { }
        #endregion Override/helper methods


        #region FormStyle
        /// <summary>
        /// Applies the base style first and then the form's own colors, so the plot background
        /// stays black after a theme change.
        /// </summary>
        public override void SetFormStyle() {
            base.SetFormStyle();
            SetMyFormStyle();
        }

        /// <summary>
        /// Copies the form's current colors onto the panels and onto every control in the bottom
        /// status strip.
        /// </summary>
        private void SetMyFormStyle() {
            this.SuspendLayout();
            analCtrl1.BackColor = Color.Black;
            analPickBoxes1.BackColor = BackColor;
            analPickBoxes1.ForeColor = ForeColor;
            panel1.BackColor = BackColor;
            panel2.BackColor = BackColor;
            panel3.BackColor = BackColor;

            foreach (Control c in panel3.Controls) {
                c.BackColor = BackColor;
                c.ForeColor = ForeColor;
            }
            this.ResumeLayout();
        }
        #endregion FormStyle


        #region File Handling
        /// <summary>
        /// Looks for the stored path under RkeyMain first. If RkeyMain is not CurrentUser and its
        /// value is empty, it falls back to the same key under CurrentUser. CreateSubKey creates
        /// missing keys. Any exception is swallowed, which leaves strPathFile as it was.
        /// </summary>
        private void RegistryRead() {
			try {
				if (Config.RkeyMain != Microsoft.Win32.Registry.CurrentUser) {
					Microsoft.Win32.RegistryKey rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
					rkey.OpenSubKey(Config.RegistryPathName, true);
					rkey = rkey.CreateSubKey("Programs");
					rkey.OpenSubKey("Programs", true);
					strPathFile = rkey.GetValue("PathAnalisator", "").ToString();
					rkey.Close();
					//if multiuser value didn't exist, then read from CurrentUser
					if (strPathFile == "") {
						rkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Config.RegistryPathName);
						rkey.OpenSubKey(Config.RegistryPathName, true);
						rkey = rkey.CreateSubKey("Programs");
						rkey.OpenSubKey("Programs", true);
						strPathFile = rkey.GetValue("PathAnalisator", "").ToString();
						rkey.Close();
					}
				} else {
					Microsoft.Win32.RegistryKey rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
					rkey.OpenSubKey(Config.RegistryPathName, true);
					rkey = rkey.CreateSubKey("Programs");
					rkey.OpenSubKey("Programs", true);
					strPathFile = rkey.GetValue("PathAnalisator", "").ToString();
					rkey.Close();
				}
			}
			catch { }
		}

		/// <summary>
		/// Writes only under RkeyMain. strPathFile is updated after SetValue, so if writing fails
		/// the old in-memory path is kept.
		/// </summary>
		private void RegistryWrite(string pathname) {
			try {
				Microsoft.Win32.RegistryKey rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
				rkey.OpenSubKey(Config.RegistryPathName, true);
				Microsoft.Win32.RegistryKey rkeyProg = rkey.CreateSubKey("Programs");
				rkeyProg.OpenSubKey("Programs", true);
				rkeyProg.SetValue("PathAnalisator", pathname);
				rkeyProg.Close();
				strPathFile = pathname;
			} catch { }
		}
		#endregion File Handling


		#region Event handlers--Analysator
		/// <summary>
		/// A negative index revalidates every box; any other index revalidates only that box. For
		/// example, index 3 gives the range 3 to 4, and -1 with 18 boxes gives 0 to 18.
		/// </summary>
		private void analPickBoxes1_Validated(int index) {
			int start = index;
			int stop = analPickBoxes1.NrOfBoxes;
			if (index < 0) {
				start = 0;
			} else {
				stop = start+1;
			}

			int p1 = 0;
			int p2 = 0;

			for (int i = start; i < stop; i++) {
				// A box counts as a source only if its symbol is not "None" and the box reports
				// its data as good. Every other box is cleared with scope id -1.
				if ((analPickBoxes1.Boxes[i].SetBitBoxText != "None") && (analPickBoxes1.Boxes[i].DataIsGood)) {
					try {
						// p1 and p2 must parse as integers. A parse or service failure turns the
						// box red and clears its source instead of leaving stale settings.
						p1 = System.Convert.ToInt32(analPickBoxes1.Boxes[i].p1box.Text);
						p2 = System.Convert.ToInt32(analPickBoxes1.Boxes[i].p2box.Text);
						Direct.Service.LogicAnalyzer.SetAnalSource(i,
							Direct.Service.Oscilloscope.GetScopeId(analPickBoxes1.Boxes[i].SetBitBoxText),
															p1,
															p2,
							analPickBoxes1.Trigs[i].Checked,
							analPickBoxes1.Trues[i].Checked);
						analPickBoxes1.Boxes[i].ToRed = false;
					} catch {
						analPickBoxes1.Boxes[i].ToRed = true;
						Direct.Service.LogicAnalyzer.SetAnalSource(i
							, -1, 0, 0, false, false);
					}
				} else {
					Direct.Service.LogicAnalyzer.SetAnalSource(i
						, -1, 0, 0, false, false);
				}
			}
		}

        /// <summary>
        /// The status boxes are cleared first, so the first tick that reports a trigger or ready
        /// can tell it is new by comparing with them.
        /// </summary>
        private void menuitemStart_Command() {

            startBox.Checked = false;
            trigBox.Checked = false;
            readyBox.Checked = false;

            Direct.Service.LogicAnalyzer.StartAnal();
            analCtrl1.Offset = 0;
            analCtrl1.DrawCont = true;
            // The range is 0 to 0 and scrolling is off until timer1_Tick learns the real limits
            // from the service.
            hScrollBar1.Enabled = false;
            hScrollBar1.Minimum = 0;
            hScrollBar1.Maximum = 0;
            OffsetLabel.Text = "0 [sec]";
            OffsetLabel.Visible = true;
            timer1.Enabled = true;
            // The sampling rate is locked during a capture; the tick re-enables it once the
            // capture is ready.
            comboSampleT.Enabled = false;
            // Unchecking and then running the handler hides the marker and its label and resets
            // the label to 0.
            miSetMark.Checked = false;
            miSetMark_Command();
            analCtrl1.ClearScreen();


            // Start stays disabled until a tick reports the capture ready.
            menuitemStart.Enabled = false;
            if ((softkeyForm != null) && (Activ)) {
                softkeyForm.softkey.ChangeText();
            }
        }

        private void menuitemStart_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Stops the capture and continuous drawing but leaves timer1 running, so the ready state
        /// is still picked up by the next ticks.
        /// </summary>
        private void menuItemStop_Command() {

            Direct.Service.LogicAnalyzer.StopAnal();
            analCtrl1.DrawCont = false;
        }
        private void menuItemStop_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Upper end of the scroll range in samples. With a trigger it is the count of samples
        /// after the trigger, for example analTime 5000 and trigger time 1200 give 3800; without a
        /// trigger it is analTime.
        /// </summary>
        int calcMax(bool trig) {
            int analTime = Direct.Service.LogicAnalyzer.GetAnalTime();
            int analTrigTime = Direct.Service.LogicAnalyzer.GetAnalTrigTime();
            int analPuffSize = Direct.Service.LogicAnalyzer.GetSizeOfAnalPuff();
            if (trig) {
                return analTime - analTrigTime;
            } else {
                return analTime;
            }
        }

        /// <summary>
        /// Lower end of the scroll range, which is the oldest sample still held in the buffer,
        /// relative to the trigger when one fired.
        /// </summary>
        int calcMin(bool analTrig) {
            int analTime = Direct.Service.LogicAnalyzer.GetAnalTime();
            int analTrigTime = Direct.Service.LogicAnalyzer.GetAnalTrigTime();
            int analPuffSize = Direct.Service.LogicAnalyzer.GetSizeOfAnalPuff();
            if (analTrig) {
                // With buffer size 4000, trigger time 3000 and analTime 5000, only
                // 4000-(5000-3000)=2000 samples before the trigger survive, so the result is
                // -2000. With trigger time 1000 it is simply -1000.
                if (analTrigTime > analPuffSize / 2) {
                    if (analTime > analPuffSize) {
                        return -1 * (analPuffSize - (analTime - analTrigTime));
                    } else {
                        return -1 * analTrigTime;
                    }
                } else {
                    return -1 * analTrigTime;
                }
            } else {
                // Without a trigger the range starts at the oldest kept sample. For example, 5000
                // samples in a 4000 buffer give 1000, and 3000 samples give 0.
                if (analTime > analPuffSize) {
                    return analTime - analPuffSize;
                } else {
                    return 0;
                }
            }
        }



		private void timer1_Tick(object sender, System.EventArgs e) {
			int filledData = 0;
			bool trigDone = false, analReady=false;
			int isStarted=0;
            bool startSignal = false;

            // All five status values are filled in one call, so each tick works from a single
            // consistent snapshot.
            Direct.Service.LogicAnalyzer.GetAnalTimeAndPos(ref filledData, ref isStarted, ref trigDone, ref analReady, ref startSignal);

			if (trigDone) {
                // The extra 10 gives headroom at the top of the range; the clamps elsewhere treat
                // Maximum-10 as the last usable position.
                hScrollBar1.Maximum = calcMax(trigDone) + 10;
                hScrollBar1.Minimum = calcMin(trigDone);
				hScrollBar1.Enabled = true;
				if ((trigDone) && (!trigBox.Checked))
					OffsetLabel.Text = "0 [sec]";
			}
			// readyBox still holds the previous tick's value here, so this block runs only on the
			// first tick that sees ready.
			if ((analReady) && (!readyBox.Checked)) {
                hScrollBar1.Maximum = calcMax(trigDone) + 10;
                hScrollBar1.Minimum = calcMin(trigDone);
				hScrollBar1.Enabled = true;
				if (!trigDone) {
                    // Without a trigger the view jumps to the newest data by placing it half a
                    // plot width before the end. For example, Maximum 5010 and width 471 give
                    // 5010-235=4775, clamped to Minimum.
                    int maxVal = (hScrollBar1.Maximum - (analCtrl1.Width / 2));
                    if (maxVal < hScrollBar1.Minimum) maxVal = hScrollBar1.Minimum;
					hScrollBar1.Value = maxVal;
				}
                menuitemStart.Enabled = true;
                if ((softkeyForm != null) && (Activ)) {
                    softkeyForm.softkey.ChangeText();
                }
			}
            // Polling stops once ready, and the sampling rate can be changed again.
            if (analReady) {
                timer1.Enabled = false;
				hScrollBar1.Enabled = true;
                comboSampleT.Enabled = true;
			}
			// The checkboxes are updated only after the tests above, which rely on their old
			// values to detect first-time transitions.
			trigBox.Checked = trigDone;
			readyBox.Checked = analReady;
			if ((!trigDone) && (!analReady))
				OffsetLabel.Text = ((double)filledData * sampleT).ToString(new NumberFormatInfo()) + " [sec]";
			startBox.Checked = startSignal;
        }

        /// <summary>
        /// The plot passes a movement delta in samples, which is subtracted from the scroll value.
        /// The result is kept between Minimum and Maximum-9, and the value is assigned only when it
        /// actually changes.
        /// </summary>
        void analCtrl1_SetScrollValue(int value) {
            int temp;
            temp = hScrollBar1.Value;
            temp -= value;

            if (temp > hScrollBar1.Maximum-10)
                temp = hScrollBar1.Maximum-9;
            if (temp < hScrollBar1.Minimum)
                temp = hScrollBar1.Minimum;
            if (hScrollBar1.Value != temp) {
                hScrollBar1.Value = temp;
            }
        }

        /// <summary>
        /// The scroll value becomes the plot offset in samples. The marker time is -(marker
        /// position + offset)*sampleT; for example, position 100, offset -200 and sampleT 0.01 give
        /// 1 sec.
        /// </summary>
        private void hScrollBar1_ValueChanged(object sender, System.EventArgs e) {
            int temp = hScrollBar1.Value;
            analCtrl1.Offset = hScrollBar1.Value;
            OffsetLabel.Text = ((double)temp * sampleT).ToString(new NumberFormatInfo()) + " [sec]";

            Markerlabel.Text = (-1 * ((double)(analCtrl1.MarkerVertical_Position + analCtrl1.Offset)) * sampleT).ToString(new NumberFormatInfo()) + " [sec]";

            // The screen is cleared so the plot redraws at the new offset.
            analCtrl1.ClearScreen();
        }

        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta) {
            if (hScrollBar1 != null) {
                // Each wheel event moves one sample regardless of how far the wheel turned. A
                // positive Delta lowers the value.
                int newValue = hScrollBar1.Value - (Delta / Math.Abs(Delta));
                if (newValue > hScrollBar1.Maximum) {
                    newValue = hScrollBar1.Maximum;
                }
                if (newValue < hScrollBar1.Minimum) {
                    newValue = hScrollBar1.Minimum;
                }
                hScrollBar1.Value = newValue;
            }
            base.MouseWheelEvent(e, Clicks, Delta);
        }



		#endregion Event handlers--Analysator

		#region Form specific stuff
		/// <summary>
		/// Releases the two file dialogs created in the constructor before the base cleanup.
		/// </summary>
		protected override void DisposeAll() {
			if (ofd != null)
				ofd.Dispose();
			ofd = null;
			if (sfd != null)
				sfd.Dispose();
			sfd = null;
			base.DisposeAll();
		}

		protected override void OnActivated(EventArgs e) {
			base.OnActivated(e);
		}

		protected override void OnDeactivate(EventArgs e) {
			base.OnDeactivate(e);
		}
		
		protected override void OnClosed(System.EventArgs e) {
			// Polling is stopped before the plot's thread is killed, so no tick reaches a control
			// that has already shut down.
			timer1.Enabled = false;
			analCtrl1.KillThread();
            analCtrl1.SetScrollValue -= new AnalCtrl.delSetScrollVal(analCtrl1_SetScrollValue);
			base.OnClosed(e);
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			OffsetLabel.BackColor=Color.Black;
			OffsetLabel.ForeColor=Color.Yellow;


            Markerlabel.BackColor = Color.Black;
            Markerlabel.ForeColor = Color.Magenta;
			splitter1.BackColor=SystemColors.ActiveCaption;

			analCtrl1.MarkerLabelColor();
		}

        /// <summary>
        /// Keeps both labels 14 px above the bottom of the plot panel, offset on the left and
        /// marker on the right. The null checks cover resize calls made before the labels exist.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            if (OffsetLabel != null) {
                OffsetLabel.Location = new Point(3, (panel1.Height - OffsetLabel.Height) - 14);
            }
            if (Markerlabel != null) {
                Markerlabel.Location = new Point(analCtrl1.Width - Markerlabel.Width, (panel1.Height - Markerlabel.Height) - 14);
            }
            base.OnResize(e);
        }

		/// <summary>
		/// Resets the pick boxes, and marks the setup as not loaded from a file again.
		/// </summary>
		private void miAnalNew_Command() {
			analPickBoxes1.SetInitControls();
			bNew = true;
			Text = "Logic Analyser";
		}

		private void miAnalNew_Click(object sender, System.EventArgs e) {
			
		}

        /// <summary>
        /// Pre-fills the dialog from the last path when there is one. Any read or parse error from
        /// analPickBoxes1.Open shows one generic message. The path is written to the registry only
        /// when it differs from the stored one.
        /// </summary>
        private void openItem_Command() {
            if (strPathFile != "") {
                FileInfo fi = new FileInfo(strPathFile);
                ofd.InitialDirectory = fi.DirectoryName;
                ofd.FileName = fi.Name;
            } else {
                ofd.InitialDirectory = strPathFile;
                ofd.FileName = "";
            }
            if (ofd.ShowDialog() == DialogResult.OK) {
                try {
                    using (StreamReader sr = new StreamReader(ofd.FileName)) {
                        analPickBoxes1.Open(sr);
                        bNew = false;
                        Text = "Logic Analyser - " + ofd.FileName;
                    }
                    if (strPathFile != ofd.FileName)
                        RegistryWrite(ofd.FileName);
                } catch {
                    VELRETORMessageBox.Show(this, "Analisator: File open error");
                }
            }

        }
        /// <summary>
        /// An existing file is not overwritten while access protection index 0 is set. After a
        /// successful write, the file-modified event reports whether the file already existed.
        /// </summary>
        private void saveItem_Command() {
            if (strPathFile != "") {
                FileInfo fi = new FileInfo(strPathFile);
                sfd.InitialDirectory = fi.DirectoryName;
                sfd.FileName = fi.Name;
            } else {
                sfd.InitialDirectory = strPathFile;
                sfd.FileName = "";
            }
            if (sfd.ShowDialog() == DialogResult.OK) {
                try {
                    bool bFileExist = (new FileInfo(sfd.FileName)).Exists;
                    if (bFileExist && State.NCAccessProtect[0]) { VELRETORMessageBox.Show(this,Language.AccessPlc + "\r\n" + Language.AccessPlc00_DIR); return; }
                    using (StreamWriter sw = new StreamWriter(sfd.FileName)) {
                        analPickBoxes1.Save(sw);
                        this.Text = "Logic Analyser - " + sfd.FileName;
                    }
                    VELRETOREventClass.EventFileModifiedFire(sfd.FileName, bFileExist);

                } catch {
                    VELRETORMessageBox.Show(this, "Analisator: File save error");
                }
            }

		}

        private void openItem_Click(object sender, System.EventArgs e) {

        }
        private void saveItem_Click(object sender, System.EventArgs e) {
        }

		/// <summary>
		/// The label is reset to 0 rather than the real marker time; it shows the real time again
		/// after the next scroll or marker move.
		/// </summary>
		private void miSetMark_Command() {
			analCtrl1.MarkerVertical_IsVisible = miSetMark.Checked;
            Markerlabel.Visible = miSetMark.Checked;
            Markerlabel.Text = (0).ToString() + " [sec]";
		}

        /// <summary>
        /// The default file name is the caption. Once a settings file is loaded, its name without
        /// extension is used instead, for example "run.ana" becomes "run".
        /// </summary>
        private void miAnalSaveBmp_Command() {

            FileDialogSaveNew sfdbmp=new FileDialogSaveNew(this);
            sfdbmp.FileName=Caption;
            sfdbmp.Filter=CommonText.TextFilesFilterBmp+"|"+CommonText.TextFilesFilterJpg+"|"+CommonText.TextFilesFilterGif+"|"+CommonText.TextFilesFilterPng;
            if (strPathFile != "") {
                FileInfo fi = new FileInfo(strPathFile);
                sfdbmp.InitialDirectory = fi.DirectoryName;
                if(!bNew)
                    sfdbmp.FileName = fi.Name.Remove(fi.Name.Length - fi.Extension.Length, fi.Extension.Length);
            } else {
                sfdbmp.InitialDirectory = strPathFile;
            }
            if (sfdbmp.ShowDialog() == DialogResult.OK) {
                string strwrite = sfdbmp.FileName;
                bool bFileExist = (new FileInfo(strwrite)).Exists;
                if (bFileExist && State.NCAccessProtect[0]) { VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc00_DIR); return; }
                ImageFormat format;
                // FilterIndex is 1-based and follows the filter order built above: 2 is JPEG, 3 is
                // GIF, 4 is PNG, and 1 or anything else is BMP.
                switch (sfdbmp.FilterIndex) {
                    case 2:
                        format = System.Drawing.Imaging.ImageFormat.Jpeg;
                        break;
                    case 3:
                        format = System.Drawing.Imaging.ImageFormat.Gif;
                        break;
                    case 4:
                        format = System.Drawing.Imaging.ImageFormat.Png;
                        break;
                    default:
                        format = System.Drawing.Imaging.ImageFormat.Bmp;
                        break;
                }

                // Repaints first so the captured screen image shows the current plot and labels.
                Refresh();
                Bitmap img = WinCEAPI.GetDesktopImage(this);

                if (img != null) {
                    try {
                        img.Save(strwrite, format);
                        VELRETOREventClass.EventFileModifiedFire(strwrite, bFileExist);
                    } catch {
                        VELRETORMessageBox.Show(this, "Analisator: File save error");
                    }
                }
            }
            sfdbmp.Dispose();
        }


        private void NewAnalForm_KeyDown(object sender, KeyEventArgs e) {

            // With the marker on, arrow keys move the marker by markPx. Right lowers its position,
            // which raises the shown time by markPx*sampleT. Without the marker, the arrow keys
            // scroll by one sample.
            if (e.KeyCode == Keys.Right) {
                if (miSetMark.Checked) {
                    analCtrl1.MarkerVertical_Position -= markPx;
                    Markerlabel.Text = (-1 * ((double)(analCtrl1.MarkerVertical_Position + analCtrl1.Offset)) * sampleT).ToString(new NumberFormatInfo()) + " [sec]";
                } else {
                    int temp = hScrollBar1.Value + 1;
                    if (temp > hScrollBar1.Maximum - 10)
                        temp = hScrollBar1.Maximum - 9;
                    if (temp < hScrollBar1.Minimum)
                        temp = hScrollBar1.Minimum;
                    if (hScrollBar1.Value != temp) {
                        hScrollBar1.Value = temp;

                    }
                }
                e.Handled = true;
            } else if (e.KeyCode == Keys.Left) {
                if (miSetMark.Checked) {
                    analCtrl1.MarkerVertical_Position += markPx;
                    Markerlabel.Text = (-1 * ((double)(analCtrl1.MarkerVertical_Position + analCtrl1.Offset)) * sampleT).ToString(new NumberFormatInfo()) + " [sec]";
                } else {
                    int temp = hScrollBar1.Value - 1;
                    if (temp < hScrollBar1.Minimum)
                        temp = hScrollBar1.Minimum;
                    if (hScrollBar1.Value != temp) {
                        hScrollBar1.Value = temp;
                    }
                }
                e.Handled = true;
            } else if (e.KeyCode == Keys.PageDown) {
                try {
                    int temp = hScrollBar1.Value;
                    temp += analCtrl1.Width;
                    if (temp > hScrollBar1.Maximum - 10)
                        temp = hScrollBar1.Maximum - 9;
                    if (temp < hScrollBar1.Minimum)
                        temp = hScrollBar1.Minimum;
                    if (hScrollBar1.Value != temp) {
                        hScrollBar1.Value = temp;
                    }
                    e.Handled = true;
                } catch { }
            } else if (e.KeyCode == Keys.PageUp) {
                try {
                    int temp = hScrollBar1.Value;
                    temp -= analCtrl1.Width;
                    if (temp < hScrollBar1.Minimum)
                        temp = hScrollBar1.Minimum;
                    if (hScrollBar1.Value != temp) {
                        hScrollBar1.Value = temp;
                    }
                    e.Handled = true;
                } catch { }
            } else if (e.KeyCode == Keys.Home) {
                try {

                    if (hScrollBar1.Value != hScrollBar1.Minimum) {
                        hScrollBar1.Value = hScrollBar1.Minimum;
                    }
                    e.Handled = true;
                } catch { }
            } else if (e.KeyCode == Keys.End) {
                try {
                    int temp = hScrollBar1.Maximum - 10;
                    if (temp > hScrollBar1.Maximum - 10)
                        temp = hScrollBar1.Maximum - 9;
                    if (temp < hScrollBar1.Minimum)
                        temp = hScrollBar1.Minimum;
                    if (hScrollBar1.Value != temp) {
                        hScrollBar1.Value = temp;
                    }

                    e.Handled = true;
                } catch { }
            }
        }

        /// <summary>
        /// These four handlers back the radio items and only set the step size used by the arrow
        /// keys.
        /// </summary>
        private void miMark1px_Command() {
            markPx = 1;
        }

        private void miMark5px_Command() {
            markPx = 5;
        }

        private void miMark10px_Command() {
            markPx = 10;
        }

        private void miMark25px_Command() {
            markPx = 25;
        }
        #endregion Form specific stuff

        #region Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
			if ( disposing && (components != null) ) {
                components.Dispose();
			}
            base.Dispose ( disposing );
		}

        #region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent() {
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.menuitemStart = new VelretorMenuItem();
            this.menuItemStop = new VelretorMenuItem();
            this.timer1 = new System.Windows.Forms.Timer();
            this.startBox = new System.Windows.Forms.CheckBox();
            this.trigBox = new System.Windows.Forms.CheckBox();
            this.readyBox = new System.Windows.Forms.CheckBox();
            this.openItem = new VelretorMenuItem();
            this.saveItem = new VelretorMenuItem();
            this.miAnalNew = new VelretorMenuItem();
            this.miAnal7 = new VelretorMenuItem();
            this.miAnal8 = new VelretorMenuItem();
            this.miAnalSaveBmp = new VelretorMenuItem();
            this.OffsetLabel = new System.Windows.Forms.Label();
            this.splitter1 = new TelmeDor.TouchSplitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Markerlabel = new System.Windows.Forms.Label();
            this.analCtrl1 = new ServiceApps.AnalCtrl();
            this.marker1Item = new VelretorMenuItem();
            this.miSetMark = new VelretorMenuItem();
            this.miMark1px = new VelretorMenuItem();
            this.miMark5px = new VelretorMenuItem();
            this.miMark10px = new VelretorMenuItem();
            this.miMark25px = new VelretorMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.analPickBoxes1 = new ServiceApps.AnalPickBoxes();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelSampleT = new System.Windows.Forms.Label();
            this.comboSampleT = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.miAnalNew);
            this.mainMenuVELRETOR.MenuItems.Add(this.openItem);
            this.mainMenuVELRETOR.MenuItems.Add(this.saveItem);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuitemStart);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItemStop);
            this.mainMenuVELRETOR.MenuItems.Add(this.marker1Item);
            this.mainMenuVELRETOR.MenuItems.Add(this.miAnal7);
            this.mainMenuVELRETOR.MenuItems.Add(this.miAnal8);
            this.mainMenuVELRETOR.MenuItems.Add(this.miAnalSaveBmp);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar1.Enabled = false;
            this.hScrollBar1.Location = new System.Drawing.Point(0, 587);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(471, 13);
            this.hScrollBar1.TabIndex = 2;
            this.hScrollBar1.ValueChanged += new System.EventHandler(this.hScrollBar1_ValueChanged);
            // 
            // menuitemStart
            // 
            this.menuitemStart.MenuImage = null;
            this.menuitemStart.Text = "Start";
            this.menuitemStart.Type = VelretorMenuItem.tItemMode.normal;
            this.menuitemStart.Click += new System.EventHandler(this.menuitemStart_Click);
            this.menuitemStart.Command += new VelretorMenuItem.tCommand(this.menuitemStart_Command);
            // 
            // menuItemStop
            // 
            this.menuItemStop.MenuImage = null;
            this.menuItemStop.Text = "Stop";
            this.menuItemStop.Type = VelretorMenuItem.tItemMode.normal;
            this.menuItemStop.Click += new System.EventHandler(this.menuItemStop_Click);
            this.menuItemStop.Command += new VelretorMenuItem.tCommand(this.menuItemStop_Command);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // startBox
            // 
            this.startBox.Enabled = false;
            this.startBox.Location = new System.Drawing.Point(3, 5);
            this.startBox.Name = "startBox";
            this.startBox.Size = new System.Drawing.Size(59, 20);
            this.startBox.TabIndex = 3;
            this.startBox.Text = "Start";
            // 
            // trigBox
            // 
            this.trigBox.Enabled = false;
            this.trigBox.Location = new System.Drawing.Point(68, 5);
            this.trigBox.Name = "trigBox";
            this.trigBox.Size = new System.Drawing.Size(52, 20);
            this.trigBox.TabIndex = 4;
            this.trigBox.Text = "Trig";
            // 
            // readyBox
            // 
            this.readyBox.Enabled = false;
            this.readyBox.Location = new System.Drawing.Point(126, 5);
            this.readyBox.Name = "readyBox";
            this.readyBox.Size = new System.Drawing.Size(67, 20);
            this.readyBox.TabIndex = 5;
            this.readyBox.Text = "Ready";
            // 
            // openItem
            // 
            this.openItem.MenuImage = null;
            this.openItem.Text = "Open Set.";
            this.openItem.Type = VelretorMenuItem.tItemMode.normal;
            this.openItem.Click += new System.EventHandler(this.openItem_Click);
            this.openItem.Command += new VelretorMenuItem.tCommand(this.openItem_Command);
            // 
            // saveItem
            // 
            this.saveItem.MenuImage = null;
            this.saveItem.Text = "Save Set.";
            this.saveItem.Type = VelretorMenuItem.tItemMode.normal;
            this.saveItem.Click += new System.EventHandler(this.saveItem_Click);
            this.saveItem.Command += new VelretorMenuItem.tCommand(this.saveItem_Command);
            // 
            // miAnalNew
            // 
            this.miAnalNew.MenuImage = null;
            this.miAnalNew.Text = "New";
            this.miAnalNew.Type = VelretorMenuItem.tItemMode.normal;
            this.miAnalNew.Click += new System.EventHandler(this.miAnalNew_Click);
            this.miAnalNew.Command += new VelretorMenuItem.tCommand(this.miAnalNew_Command);
            // 
            // miAnal7
            // 
            this.miAnal7.MenuImage = null;
            this.miAnal7.Text = "";
            this.miAnal7.Type = VelretorMenuItem.tItemMode.normal;
            // 
            // miAnal8
            // 
            this.miAnal8.MenuImage = null;
            this.miAnal8.Text = "";
            this.miAnal8.Type = VelretorMenuItem.tItemMode.normal;
            // 
            // miAnalSaveBmp
            // 
            this.miAnalSaveBmp.MenuImage = null;
            this.miAnalSaveBmp.Text = "Save Bmp";
            this.miAnalSaveBmp.Type = VelretorMenuItem.tItemMode.normal;
            this.miAnalSaveBmp.Command += new VelretorMenuItem.tCommand(this.miAnalSaveBmp_Command);
            // 
            // OffsetLabel
            // 
            this.OffsetLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.OffsetLabel.BackColor = System.Drawing.Color.Black;
            this.OffsetLabel.ForeColor = System.Drawing.Color.Yellow;
            this.OffsetLabel.Location = new System.Drawing.Point(3, 550);
            this.OffsetLabel.Name = "OffsetLabel";
            this.OffsetLabel.Size = new System.Drawing.Size(87, 20);
            this.OffsetLabel.Text = "Offset";
            this.OffsetLabel.Visible = false;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.splitter1.Location = new System.Drawing.Point(500, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(10, 600);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Markerlabel);
            this.panel1.Controls.Add(this.OffsetLabel);
            this.panel1.Controls.Add(this.analCtrl1);
            this.panel1.Controls.Add(this.hScrollBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(503, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(471, 600);
            // 
            // Markerlabel
            // 
            this.Markerlabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Markerlabel.BackColor = System.Drawing.Color.Black;
            this.Markerlabel.ForeColor = System.Drawing.Color.Magenta;
            this.Markerlabel.Location = new System.Drawing.Point(382, 550);
            this.Markerlabel.Name = "Markerlabel";
            this.Markerlabel.Size = new System.Drawing.Size(87, 20);
            this.Markerlabel.Text = "Marker";
            this.Markerlabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.Markerlabel.Visible = false;
            // 
            // analCtrl1
            // 
            this.analCtrl1.BackColor = System.Drawing.Color.Black;
            this.analCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analCtrl1.Location = new System.Drawing.Point(0, 0);
            this.analCtrl1.Name = "analCtrl1";
            this.analCtrl1.TabIndex = 1;
            this.analCtrl1.Text = "analCtrl1";
            this.analCtrl1.NrOfLines = 18;
            this.analCtrl1.Size = new System.Drawing.Size(471, 587);
            // 
            // marker1Item
            // 
            this.marker1Item.MenuImage = null;
            this.marker1Item.MenuItems.Add(this.miSetMark);
            this.marker1Item.MenuItems.Add(this.miMark1px);
            this.marker1Item.MenuItems.Add(this.miMark5px);
            this.marker1Item.MenuItems.Add(this.miMark10px);
            this.marker1Item.MenuItems.Add(this.miMark25px);
            this.marker1Item.Text = "Marker";
            this.marker1Item.Type = VelretorMenuItem.tItemMode.submenu;
            // 
            // miSetMark
            // 
            this.miSetMark.MenuImage = null;
            this.miSetMark.Text = "Set Marker";
            this.miSetMark.Type = VelretorMenuItem.tItemMode.checkable;
            this.miSetMark.Command += new VelretorMenuItem.tCommand(this.miSetMark_Command);
            // 
            // miMark1px
            // 
            this.miMark1px.Checked = true;
            this.miMark1px.MenuImage = null;
            this.miMark1px.Text = "1 px";
            this.miMark1px.Type = VelretorMenuItem.tItemMode.radioButton;
            this.miMark1px.Command += new VelretorMenuItem.tCommand(this.miMark1px_Command);
            // 
            // miMark5px
            // 
            this.miMark5px.MenuImage = null;
            this.miMark5px.Text = "5 px";
            this.miMark5px.Type = VelretorMenuItem.tItemMode.radioButton;
            this.miMark5px.Command += new VelretorMenuItem.tCommand(this.miMark5px_Command);
            // 
            // miMark10px
            // 
            this.miMark10px.MenuImage = null;
            this.miMark10px.Text = "10 px";
            this.miMark10px.Type = VelretorMenuItem.tItemMode.radioButton;
            this.miMark10px.Command += new VelretorMenuItem.tCommand(this.miMark10px_Command);
            // 
            // miMark25px
            // 
            this.miMark25px.MenuImage = null;
            this.miMark25px.Text = "25 px";
            this.miMark25px.Type = VelretorMenuItem.tItemMode.radioButton;
            this.miMark25px.Command += new VelretorMenuItem.tCommand(this.miMark25px_Command);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.analPickBoxes1);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(500, 600);
            // 
            // analPickBoxes1
            // 
            this.analPickBoxes1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analPickBoxes1.Location = new System.Drawing.Point(0, 0);
            this.analPickBoxes1.Name = "analPickBoxes1";
            this.analPickBoxes1.TabIndex = 0;
            this.analPickBoxes1.Text = "analPickBoxes1";
            this.analPickBoxes1.NrOfBoxes = 18;
            this.analPickBoxes1.Size = new System.Drawing.Size(500, 572);
            this.analPickBoxes1.Validated += new ServiceApps.AnalPickBoxes.ValidatedDelegate(this.analPickBoxes1_Validated);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.labelSampleT);
            this.panel3.Controls.Add(this.comboSampleT);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.startBox);
            this.panel3.Controls.Add(this.trigBox);
            this.panel3.Controls.Add(this.readyBox);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 572);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(500, 28);
            // 
            // labelSampleT
            // 
            this.labelSampleT.Location = new System.Drawing.Point(438, 5);
            this.labelSampleT.Name = "labelSampleT";
            this.labelSampleT.Size = new System.Drawing.Size(101, 20);
            this.labelSampleT.Text = "0.01 sec";
            // 
            // comboSampleT
            // 
            this.comboSampleT.Items.Add("PLC cycle");
            this.comboSampleT.Items.Add("NC cycle");
            this.comboSampleT.Location = new System.Drawing.Point(336, 2);
            this.comboSampleT.Name = "comboSampleT";
            this.comboSampleT.Size = new System.Drawing.Size(100, 23);
            this.comboSampleT.TabIndex = 6;
            this.comboSampleT.SelectedIndexChanged += new System.EventHandler(this.comboSampleT_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(240, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 20);
            this.label1.Text = "Sampling Rate:";
            // 
            // NewAnalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(974, 620);
            this.ClientPanel.Controls.Add(this.panel1);
            this.ClientPanel.Controls.Add(this.splitter1);
            this.ClientPanel.Controls.Add(this.panel2);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "NewAnalForm";
            this.Text = "Logic Analyser";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NewAnalForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		#endregion Designer generated code

        /// <summary>
        /// Index 0 uses the PLC period scaled by 0.001 and tells the analyzer to sample on the PLC
        /// clock (true). Index 1 uses the time slice scaled by 0.000001. Commas are replaced so the
        /// label always shows a dot, for example "0.01 sec".
        /// </summary>
        private void comboSampleT_SelectedIndexChanged(object sender, EventArgs e) {
            if (comboSampleT.SelectedIndex == 0) {
                sampleT = Config.RT_PlcPeriod * 0.001;
                Direct.Service.LogicAnalyzer.SetAnalTime(true);
                labelSampleT.Text = sampleT.ToString().Replace(",",".") + " sec";
            } else {
                sampleT = Config.RT_TimeSlice * 0.000001; 
                Direct.Service.LogicAnalyzer.SetAnalTime(false);
                labelSampleT.Text = sampleT.ToString().Replace(",", ".") + " sec";
            }
        }
	}
}
