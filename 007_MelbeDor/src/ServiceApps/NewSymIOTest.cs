/*
 * A service form that shows live values for up to 18 symbolic PLC entries chosen in an
 * AnalPickBoxes control, with a value label and an on/off switch for each row in a column to its
 * right. A timer polls every row through GetScopeValRtPlc, using the row's selection and its two
 * parameter texts, and shows either the number or, for bit selections, a switch. Double-clicking a
 * value opens one shared NumericTextBox over that row; Return writes the typed value to the PLC as
 * a bit, a register or a double, and toggling a switch writes a single bit. Both writes are
 * refused while the ServiceRc access bit is set. Menu commands reset, load and save the box setup
 * as text files, and the last opened path is kept in the registry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using TelmeDor;
using CalraDor;
using System.IO;
using Microsoft.Win32;
using AlnoTo;

namespace ServiceApps
{
    public partial class NewSymIOTest : TouchForm
    {
        /// <summary>
        /// Row count; the value arrays below are also sized 18, and the timer loop indexes them
        /// with this count.
        /// </summary>
        readonly int maxNr = 18;
        /// <summary>
        /// Width at which OnResize last laid out the value column; it starts at 0, so the first
        /// resize to a nonzero width always runs the layout.
        /// </summary>
        int saveWidth;
        Label label = new Label();
        /// <summary>
        /// One label per row; its Name holds the row index as text so the double-click handler can
        /// recover the row from the sender.
        /// </summary>
        VELRETORLabel[] labelValue = new VELRETORLabel[18];
        /// <summary>
        /// One switch per row, sharing its label's rectangle; its Name is "switch" plus the row
        /// index, which the check handler parses back by removing the first six characters.
        /// </summary>
        SwitchControl[] bitsValue = new SwitchControl[18];
        /// <summary>
        /// Shared editor, created on the first double-click and then added to or removed from
        /// ClientPanel as editing starts and ends; it stays null until then.
        /// </summary>
        NumericTextBox textBox;

        /// <summary>
        /// Scratch values shared by every GetValue call; id is the row's selection minus one, and
        /// dValue receives the value read back.
        /// </summary>
        UInt32 param1, param2, id;
        double dValue;
        /// <summary>
        /// Row being edited in textBox, set on double-click and read when Return is pressed.
        /// </summary>
        int index;
        /// <summary>
        /// Full path of the last opened setup file, read from and written to the registry; empty
        /// means none is known.
        /// </summary>
        string strPathFile = "";
        /// <summary>
        /// Left edge of the value column; the constructor replaces this default with a DPI-scaled
        /// value.
        /// </summary>
        int widthPBox = 470;

        public NewSymIOTest()
        {
            ChannelIndex = -1;

            this.InitializeComponent();
            this.SuspendLayout();
            this.SetMultiChannel = false;
            MultiChannel = false;
            this.AutoDrawCaption = false;
            this.FormClass = FormClassEnum.AnalPickPlc;

            captionBar.MoveBtnVisible = true;
            this.Text = "Symbolic IO test";

            // Row pitch scaled for DPI: with ScaleDPI 1 it is 32 + 1 = 33 pixels, with ScaleDPI 2
            // it is 16 + 1 = 17.
            int distBox = Convert.ToInt32(32F / Config.ScaleDPI) + 1;

		    analPickBoxes1.Lead = Convert.ToInt32(32F / Config.ScaleDPI) + 1; 
		    analPickBoxes1.NrOfBoxes = maxNr;
		    // 20 pixels of header plus one pitch per row, so 20 + 18 * 33 = 614 at ScaleDPI 1.
		    analPickBoxes1.Height = 20 + maxNr * distBox;
            analPickBoxes1.VisibleHex = true;
            analPickBoxes1.Validated += new AnalPickBoxes.ValidatedDelegate(analPickBoxes1_Validated);

            this.ClientPanel.AutoScroll = true;

            widthPBox = Convert.ToInt32(470F / Config.ScaleDPI);
            // Same 20-pixel header offset as the pick boxes' height, scaled the same way, so value
            // rows line up with box rows.
            int top = Convert.ToInt32(20F / Config.ScaleDPI);


            label.Location = new Point(widthPBox, 1);
            label.Text = "Value";
            label.TextAlign = ContentAlignment.TopCenter;
            this.ClientPanel.Controls.Add(label);

            // Each row's label and switch take the same rectangle, and CheckControlAddRemove shows
            // just one of them; row 2 at ScaleDPI 1 starts at y = 20 + 66 + 1 = 87 and is 30 high,
            // and the 100-pixel width is widened later in OnResize.
            for (var i = 0; i < labelValue.Length; i++)
            {
                labelValue[i] = new VELRETORLabel();
                labelValue[i].Name = i.ToString();
                labelValue[i].Click += new EventHandler(NewSymIOTest_Click);
                labelValue[i].DoubleClick += new EventHandler(labelValue_DoubleClick);
                labelValue[i].TextAlign = VELRETORLabel.tTextAlign.VCenter;
                labelValue[i].Bounds = new Rectangle(widthPBox, top + i * distBox + 1, 100, distBox - 3);
                labelValue[i].Text = "-";
                this.ClientPanel.Controls.Add(labelValue[i]);

                bitsValue[i] = new SwitchControl();
                bitsValue[i].VisibleValue = true;
                bitsValue[i].Name = "switch" + i.ToString();
                bitsValue[i].CheckStateChanged += new System.ComponentModel.CancelEventHandler(NewSymIOTest_CheckStateChanged);
                bitsValue[i].Bounds = new Rectangle(widthPBox, top + i * distBox + 1, 100, distBox - 3);
                bitsValue[i].Text = "-";
                this.ClientPanel.Controls.Add(bitsValue[i]);
            }
            // The pick boxes are 500 wide from x 0 and so reach past widthPBox (470 at ScaleDPI
            // 1); sending them back keeps the value controls drawn on top where they overlap.
            analPickBoxes1.SendToBack();

            ofd.SetParentForm(this);
            sfd.SetParentForm(this);
            sfd.Filter = CommonText.TextFilesFilterAna;
            ofd.Filter = CommonText.TextFilesFilterAna + "|" + CommonText.TextFilesFilterAll;

            // Loads strPathFile so the Open dialog can start at the last used file.
            RegistryRead();
            for(int i = 0; i < analPickBoxes1.Boxes.Length; i++)
            {
                // Each box gets the same symbol list to pick from.
                analPickBoxes1.Boxes[i].SetBitBoxItems = Config.ListPlcScopeSymb;
            }
            this.ResumeLayout(false);
            // Polling is hooked up here but the timer is only switched on in OnLoad.
            this.TimerTick += NewSymIOTest_TimerTick;
            this.SetMyFormStyle();
            ServiceWindow = true;

            this.EnableCaptionTextCutoff = true;
            // This menu item is given its text and handler here rather than in the designer code.
            miSym9.Text = "Clear Service Bounds";
            miSym9.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miSym9_Command);
        }

        /// <summary>
        /// Empty override: this form does nothing on this call; value column width is handled in
        /// OnResize.
        /// </summary>
        public override void DoResizeControls()
        {
        }

        public override void StoreOriginalSizes()
        {
        }

        public override void SetFormStyle()
        {
            // Base styling runs first, then this form's colors are laid over it.
            base.SetFormStyle();
            SetMyFormStyle();
        }

        private void SetMyFormStyle()
        {
            this.SuspendLayout();
            // The editor may not exist yet if no value has been double-clicked.
            if (textBox != null)
            {
                textBox.BackColor = Display.ColorEditBack;
                textBox.ForeColor = Display.ColorEditText;
            }

            for (int i = 0; i < labelValue.Length; i++)
            {
                labelValue[i].SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
            }
            analPickBoxes1.BackColor = this.BackColor;
            analPickBoxes1.ForeColor = this.ForeColor;
            this.ResumeLayout();
        }

        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            base.MouseWheelEvent(e, Clicks, Delta);
        }

        /// <summary>
        /// Disposes the controls and dialogs this form holds and nulls the references, then runs
        /// the base cleanup.
        /// </summary>
        protected override void DisposeAll()
        {
            if (textBox != null) textBox.Dispose();
            textBox = null;
            if (this.label != null) this.label.Dispose();
            this.label = null;
            if (this.ofd != null) this.ofd.Dispose();
            this.ofd = null;
            if (this.sfd != null) this.sfd.Dispose();
            this.sfd = null;
            for (int i = 0; i < labelValue.Length; i++)
            {
                if (labelValue[i] != null) labelValue[i].Dispose();
            }
            for (int i = 0; i < bitsValue.Length; i++)
            {
                if (bitsValue[i] != null) bitsValue[i].Dispose();
            }
            base.DisposeAll();
        }

        void NewSymIOTest_TimerTick(object sender, EventArgs e)
        {
            // Every row is read again on each tick, whether or not it changed.
            for (var i = 0; i < maxNr; i++)
            {
                GetValue(i);
            }
        }

        void GetValue(int index)
        {
            // Selection 0 is the first list entry, which means no symbol; the row shows "-" and
            // nothing is read.
            if(analPickBoxes1.Boxes[index].GetBitBoxIndex < 1)
            {
                labelValue[index].Text = "-"; //ignore start
                return;
            }

            // Selections from 1 upward map to ids from 0 upward; the cast is safe because values
            // below 1 returned above.
            id = (UInt32)analPickBoxes1.Boxes[index].GetBitBoxIndex - 1u; //ignore start
            string[] str = new string[2];
            str[0] = analPickBoxes1.Boxes[index].p1box.Text;
            // With an empty first parameter the method returns at once, so the label keeps
            // whatever it showed before.
            if (str[0] == "") return; //no save value
            str[1] = analPickBoxes1.Boxes[index].p2box.Text;

            // Ids 0 and 3, i.e. selections 1 and 4, are bit entries; the same two selections take
            // the bit branch when a value is typed in.
            bool bit = (id == 0 || id == 3u);
            CheckControlAddRemove(bit, index);

            if (id >= 0)
            {
                try
                {
                    // An empty or non-numeric parameter text makes these conversions throw, which
                    // lands in the catch and shows a red "-".
                    param1 = Convert.ToUInt32(str[0]);
                    param2 = Convert.ToUInt32(str[1]);
                    AlnoTo.Direct.Service.Oscilloscope.GetScopeValRtPlc(id, param1, param2, ref dValue);
                    if (analPickBoxes1.Trigs[index].Checked)
                    {
                        // Hex display: a whole value in int range is shown directly, e.g. 255
                        // gives "xFF"; otherwise the low four bytes of the double are shown, so
                        // 1.5 gives "x0" because its low 32 bits are all zero.
                        long walue = (int)dValue;
                        if (walue != dValue)
                            walue = BitConverter.ToUInt32(BitConverter.GetBytes(dValue), 0);
                        labelValue[index].Text = "x" + String.Format("{0:X}", walue);
                    }
                    else
                    {
                        // The decimal comma of a comma-using culture is shown as a dot.
                        labelValue[index].Text = dValue.ToString().Replace(",", ".");
                    }
                    labelValue[index].ForeColor = Color.Black;
                    if (bit)
                    {
                        // Any nonzero value counts as on.
                        bitsValue[index].Checked = (dValue == 0 ? false : true);
                    }
                }
                catch
                {
                    // On a read error, a bit row's switch is turned off.
                    if (bit)
                    {
                        bitsValue[index].Checked = false;
                    }
                    labelValue[index].Text = "-";
                    labelValue[index].ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Both controls stay in the panel; only their visibility is swapped.
        /// </summary>
        void CheckControlAddRemove(bool add, int index)
        {
            //add or removeBit
            bitsValue[index].Visible = add;
            labelValue[index].Visible = !add;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Polling starts only once the form is loading, after the constructor has built all
            // rows.
            this.TimerEnabled = true;
            base.OnLoad(e);
        }

        protected override void OnResize(EventArgs e)
        {
            // Layout is redone only when the width changes; height changes are left to the panel's
            // auto-scroll.
            if (this.Width != saveWidth)
            {
                saveWidth = this.Width;
                int shift = 100;
                // The value column keeps 100 pixels until the form is wider than its left edge
                // plus 100 plus a 23-pixel margin, then takes all the extra width: with widthPBox
                // 470, space is 593, and a 700-wide form gives shift 207.
                int space = widthPBox + 100 + 23;
                if (this.Width > space)
                    shift = 100 + (this.Width - space);

                // Resize can fire from the designer setup before the constructor has filled the
                // arrays, so the rows are only touched once they exist.
                if (labelValue[0] != null)
                {
                    // The editor is resized only while it is on screen; it keeps the row width it
                    // was given when it opens.
                    if (ClientPanel.Controls.Contains(textBox))
                        textBox.Size = new Size(shift, 23);
                    label.Size = new Size(shift, 20);
                    for (int i = 0; i < labelValue.Length; i++)
                    {
                      labelValue[i].Size = new Size(shift, labelValue[i].Height);
                    }

                    for (int i = 0; i < bitsValue.Length; i++)
                    {
                        bitsValue[i].Size = new Size(shift, bitsValue[i].Height);
                    }

                }
            }
            base.OnResize(e);
        }

        private void analPickBoxes1_Validated(int index)
        {

        }

	    /// <summary>
	    /// A click on the form background ends editing as well.
	    /// </summary>
	    protected override void OnClick(EventArgs e)
	    {
		    base.OnClick(e);
		    RemoveTextbox();
	    }

        /// <summary>
        /// Only moves focus away from the editor; its LostFocus handler then takes it off the
        /// panel.
        /// </summary>
        private void RemoveTextbox()
        {
		    if (textBox != null)
            {
			    if (textBox.Focused)
                {
				    this.Focus();
			    }
		    }
	    }

        private void NewSymIOTest_Click(object sender, EventArgs e)
        {
            RemoveTextbox();
        }

        /// <summary>
        /// Opens the shared editor over the double-clicked row, pre-filled with the shown text and
        /// with input rules chosen by the row's selection.
        /// </summary>
        private void labelValue_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // If the sender's Name is not a number, the previous row index is kept.
                this.index = Convert.ToInt32(((Control)sender).Name);
            }
            catch
            {
            }
            if (textBox == null)
            {
                textBox = new NumericTextBox();
                textBox.BackColor = Display.ColorEditBack;
                textBox.ForeColor = Display.ColorEditText;
                textBox.VisibleNegative = true;
                textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
                textBox.LostFocus += new EventHandler(textBox_LostFocus);
            }
            // Double selections (3 and 6), and register selections (2 and 5) while hex display is
            // on, allow the full character set; every other row is limited to numbers.
            if (analPickBoxes1.Boxes[index].GetBitBoxIndex == 3 || analPickBoxes1.Boxes[index].GetBitBoxIndex == 6 ||
                        (analPickBoxes1.Trigs[index].Checked && (analPickBoxes1.Boxes[index].GetBitBoxIndex == 2 || analPickBoxes1.Boxes[index].GetBitBoxIndex == 5)))
            {
                textBox.AllEnabled = true;
            }
            else
            {
                textBox.AllEnabled = false;
                // Bit rows (selections 1 and 4) take no sign; other numeric rows allow negatives.
                if (analPickBoxes1.Boxes[index].GetBitBoxIndex == 1 || analPickBoxes1.Boxes[index].GetBitBoxIndex == 4)
                {
                    textBox.VisibleNegative = false;
                }
                else
                {
                    textBox.VisibleNegative = true;
                }
            }
            textBox.Bounds = labelValue[index].Bounds;
            // A shorter editor is centered in the row: a 30-high label and a 23-high box move it
            // down by 3.
            if (textBox.Height < labelValue[index].Height)
            {
                textBox.Top += ((labelValue[index].Height - textBox.Height) / 2);
            }
            // The shown text may begin with "x" from hex display, which the Return handler reads
            // as a hex prefix.
            textBox.Text = labelValue[index].Text;
            if (!ClientPanel.Controls.Contains(textBox))
            {
                ClientPanel.Controls.Add(textBox);
            }
            textBox.BringToFront();
            textBox.Focus();
            textBox.SelectAll();
        }

        void textBox_LostFocus(object sender, EventArgs e)
        {
            // Leaving the editor ends editing without writing; a value is only written on Return.
            if(ClientPanel.Controls.Contains(textBox))
            {
                if (textBox.Focused)
                    this.Focus();
                ClientPanel.Controls.Remove(textBox);
            }
        }

        /// <summary>
        /// Writes one PLC bit when the user toggles a row's switch, and cancels the toggle while
        /// the ServiceRc access bit is set.
        /// </summary>
        private void NewSymIOTest_CheckStateChanged(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                SwitchControl bitu = (SwitchControl)sender;
                // Only toggles flagged as made by the user are written; other changes of the
                // switch pass without a PLC write.
                if (bitu.CheckedByUsers)
                {
                    if (AlnoTo.Common.State.NCAccessProtect[(int)Access_Protect.AccessBit.ServiceRc])
                    {
                        TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc12_SVRC);
                        e.Cancel = true;
                        return;
                    }

                    int index = Convert.ToInt32(bitu.Name.Remove(0, 6)); //remove switch
                    int regNr = Convert.ToInt32(analPickBoxes1.Boxes[index].p1box.Text);
                    // The second parameter is the bit number: 0x80000000 shifted right by 31 minus
                    // it equals 1 shifted left by it, e.g. bit 5 gives a shift of 26 and mask
                    // 0x20.
                    int shiftNr = 31 - Convert.ToInt32(analPickBoxes1.Boxes[index].p2box.Text);
                    uint mask = 0x80000000 >> shiftNr;
                    if (bitu.Checked)
                    {
                        AlnoTo.Direct.PLC.Registers.PlcSetBit(regNr, (int)mask, 1);
                    }
                    else
                    {
                        AlnoTo.Direct.PLC.Registers.PlcSetBit(regNr, (int)mask, 0);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// On Return, parses the editor text and writes it to the PLC register named by the row's
        /// first parameter, choosing the write by the row's selection.
        /// </summary>
        void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Alt)
            {
                if (e.KeyCode == Keys.Return)
                {
                    // Only selections 1 to 6 are written; any other selection just closes the
                    // editor below.
                    if (analPickBoxes1.Boxes[index].GetBitBoxIndex >= 1 && analPickBoxes1.Boxes[index].GetBitBoxIndex < 7)
                    {
                        if (AlnoTo.Common.State.NCAccessProtect[(int)Access_Protect.AccessBit.ServiceRc])
                        {
                            TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc12_SVRC);
                            // Returning here or on any parse error leaves the editor open so the
                            // value can be corrected.
                            return;
                        }
                        int type = analPickBoxes1.Boxes[index].GetBitBoxIndex % 3;
                        string smw = textBox.Text;
                        bool hexDecodeEnabled = false;
                        // Empty text writes nothing, but the editor is still closed below.
                        if (smw.Length > 0)
                        {
                            char c = smw[0];
                            // A leading x or X marks the rest of the text as hex, the same form
                            // that hex display produces.
                            if ((c == 'x') || (c == 'X'))
                            {
                                smw = smw.Substring(1, smw.Length - 1);
                                hexDecodeEnabled = true;
                            }

                            int value = 0;
                            int address;
                            if (!Int32.TryParse(analPickBoxes1.Boxes[index].p1box.Text, out address))
                            {
                                VELRETORMessageBox.Show(this, "Error Value");
                                return;
                            }
                            // Bit rows: the typed value only decides on or off.
                            if (analPickBoxes1.Boxes[index].GetBitBoxIndex == 1 || analPickBoxes1.Boxes[index].GetBitBoxIndex == 4)
                            {
                                try
                                {
                                    if (hexDecodeEnabled) value = Convert.ToInt32(CMath.HexToInt(smw));
                                    else value = Convert.ToInt32(smw);
                                }
                                catch
                                {
                                    VELRETORMessageBox.Show(this, "Error Value");
                                    return;
                                }
                                int bitNr;
                                if (!Int32.TryParse(analPickBoxes1.Boxes[index].p2box.Text, out bitNr))
                                {
                                    VELRETORMessageBox.Show(this, "Error Value");
                                    return;
                                }
                                int shiftNr = 31 - bitNr;
                                uint mask = 0x80000000 >> shiftNr;
                                // Zero clears the bit and any other value sets it, using the same
                                // mask rule as the switches.
                                if (value == 0)
                                {
                                    AlnoTo.Direct.PLC.Registers.PlcSetBit(address, (int)mask, 0);
                                }
                                else
                                {
                                    AlnoTo.Direct.PLC.Registers.PlcSetBit(address, (int)mask, 1);
                                }
                            }
                            else if (analPickBoxes1.Boxes[index].GetBitBoxIndex == 3 || analPickBoxes1.Boxes[index].GetBitBoxIndex == 6)
                            {//type == 0
                                double d = 0;
                                try
                                {
                                    if (hexDecodeEnabled) d = CMath.HexToInt(smw);
                                    else d = Convert.ToDouble(smw.Replace(".", TelmeDor.Language.NumberDecimalSeparator));
                                }
                                catch
                                {
                                    VELRETORMessageBox.Show(this, "Error Value");
                                    return;
                                }

                                // Double selections write the whole value as a double to the
                                // address.
                                AlnoTo.Direct.PLC.Registers.PlcSetDouble(address, d);
                            }
                            else
                            {//type == 2
                                try
                                {
                                    if (hexDecodeEnabled) value = Convert.ToInt32(CMath.HexToInt(smw));
                                    else value = Convert.ToInt32(smw);
                                }
                                catch
                                {
                                    VELRETORMessageBox.Show(this, "Error Value");
                                    return;
                                }
                                // Register selections (2 and 5) write the whole integer to the
                                // address.
                                AlnoTo.Direct.PLC.Registers.PlcSetReg(address, value);
                            }
                        }
                    }
                    // Focus moves off first so the later LostFocus does not act on a box that is
                    // no longer in the panel.
                    if (textBox.Focused) this.Focus();
                    ClientPanel.Controls.Remove(textBox);
		        }
	        }
        }

        /// <summary>
        /// Reads the last setup path from the PathSymIO value under a Programs key below
        /// RegistryPathName; when the main root is not CurrentUser and yields nothing, the same
        /// place under CurrentUser is tried. CreateSubKey makes the path key if it is missing, and
        /// any exception leaves strPathFile as it was.
        /// </summary>
        private void RegistryRead()
        {
            try
            {
                if (Config.RkeyMain != Registry.CurrentUser)
                {
                    RegistryKey software = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                    RegistryKey rk0 = software.OpenSubKey(Config.RegistryPathName, true);
                    RegistryKey rk1 = software.OpenSubKey("Programs", false);
                    if (rk1 != null)
                    {
                        // A missing value comes back as the empty default.
                        strPathFile = rk1.GetValue("PathSymIO", "").ToString();
                        rk1.Close();
                    }
                    else
                    {
                        strPathFile = "";
                    }
                    if (strPathFile == "")
                    {
                       RegistryKey rkey0 = Registry.CurrentUser.CreateSubKey(Config.RegistryPathName);
                       RegistryKey rkey1 = rkey0.OpenSubKey(Config.RegistryPathName, true);
                       RegistryKey rkey2 = rkey0.OpenSubKey("Programs", false);
                       if (rkey2 != null)
                       {
                            strPathFile = rkey2.GetValue("PathSymIO", "").ToString();
                            rkey2.Close();
                        }

                    }

                }
                else
                {
                    RegistryKey software = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                    RegistryKey rk0 = software.OpenSubKey(Config.RegistryPathName, true);
                    RegistryKey rk1 = software.OpenSubKey("Programs", false);
                    if (rk1 != null)
                    {
                        strPathFile = rk1.GetValue("PathSymIO", "").ToString();
                        rk1.Close();
                    }
                    else
                    {
                        strPathFile = "";
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the path under the main root, creating the Programs key if needed; strPathFile is
        /// updated only after the write succeeded.
        /// </summary>
        private void RegistryWrite(string pathname)
        {
            try
            {
                RegistryKey software = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                RegistryKey rk0 = software.OpenSubKey(Config.RegistryPathName, true);
                RegistryKey rk1 = software.CreateSubKey("Programs");
                RegistryKey rk2 = rk1.OpenSubKey("Programs", true);
                rk1.SetValue("PathSymIO", pathname);
                rk1.Close();

                strPathFile = pathname;
            }
            catch
            {
            }
        }

        private void miNew_Command()
        {
            // Resets the pick boxes to their initial state; the polled values follow on the next
            // tick.
            analPickBoxes1.SetInitControls();
            this.Text = "Symbolic Analyser";
        }

        private void miOpen_Command()
        {
            // With a known path the dialog starts in that file's folder with its name preselected.
            if (strPathFile != "")
            {
                FileInfo file = new FileInfo(strPathFile); //to cut off the file name
                ofd.InitialDirectory = file.DirectoryName;
                ofd.FileName = file.Name;
            }
            else
            {
                ofd.InitialDirectory = this.strPathFile;
                ofd.FileName = "";
            }
            
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (StreamReader sr = new StreamReader(ofd.FileName))
                    {
                        // The pick boxes parse the whole file themselves; any read or parse
                        // exception shows the open error.
                        analPickBoxes1.Open(sr);
                        this.Text = "Sym Analyser - " + ofd.FileName;
                    }
                    // The registry is written only when a different file was opened.
                    if (strPathFile != ofd.FileName)
                        RegistryWrite(ofd.FileName);
                }
                catch
                {
                    VELRETORMessageBox.Show(this, "Sym Analisator: File open error");
                }
            }
        }

        private void miSave_Command()
        {
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    FileInfo fi = new FileInfo(sfd.FileName);
                    bool exists = fi.Exists;
                    // Replacing an existing file is refused while the eDir access bit is set; new
                    // files may still be saved.
                    if (exists && AlnoTo.Common.State.NCAccessProtect[(int)Access_Protect.AccessBit.eDir])
                    {
                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                        return;
                    }
                    using (StreamWriter sw = new StreamWriter(sfd.FileName))
                    {
                        analPickBoxes1.Save(sw);
                        this.Text = "Sym Analyser - " + sfd.FileName;
                    }
                    // The event is told whether the file existed before, so listeners can tell a
                    // change from a new file.
                    VELRETOREventClass.EventFileModifiedFire(sfd.FileName, exists);
                }
                catch
                {
                    VELRETORMessageBox.Show(this, "Sym Analisator: File save error");
                }
            }
        }

        private void miFullSym_Command()
        {
            // Opens the full symbolic view with this form's channel and view parameters.
            this.EventNewWindowFire(FormClassEnum.FullSymPlc, "SIOTestFull", this.ChannelIndex, this.ViewParam, null);
        }

        private void miSym9_Command()
        {
            // Nothing happens when no softkey form is attached.
            if (this.softkeyForm != null) this.softkeyForm.ClearBoundsService();
        }
    }
}
