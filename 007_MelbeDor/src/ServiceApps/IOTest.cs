/*
 * Runs a touch-screen service window that lists PLC memory registers in an embedded IOTestCtrl and
 * lets the user read and change them. A timer copies each shown line's value from
 * PLCStates.PlcMemory. It then shows the selected register in hex and, paired with the following
 * register, as signed, unsigned and double values through FloatConverter. Bit and register writes
 * go through IOTestCtrl back into this form's PlcSetBit and PlcSetReg handlers or the bit and hex
 * commands. Each write path here first checks State.NCAccessProtect[12] and shows a message
 * instead of writing when it is set. On load the form records the original bounds of itself and of
 * each child, keyed by TabIndex, and OnResize scales every child from those saved bounds.
 */
namespace ServiceApps
{
    using TelmeDor;
    using CalraDor;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System;
    using AlnoTo;
    using AlnoTo.Common;
    using System.Drawing;
    using AlnoTo.PLC;
    using AlnoTo.Direct.PLC;
    using System.Collections.Generic;
    using MelbeDor;
    using Language = AlnoTo.Language;
    using PLCStates = AlnoTo.PLC.PLCStates;

    /// <summary>
    /// Show a a certain set of plc register addresses which are 
    /// grouped into a user defined names(symbol)
    /// </summary>
    public class IOTest : TouchForm
    {
        #region class var

        /// <summary>
        /// Store here the original size and position of the field controls.     
        /// </summary>
        SortedList<int, Rectangle> OriginalRectangleList = new SortedList<int, Rectangle>();
        
        /// <summary>
        /// the world view of the plc storage (memory) held by melbeDor class.
        /// </summary>
        protected MelbeDor.PlcForm       fPlcForm;

        /// <summary>
        /// Store old setBitBox value for checking if setBitBox.Text value has been change by using validated inspection by user. 
        /// </summary>
        string oldSetBitbox = "";

        /// <summary>
        /// Store last size control
        /// </summary>
        System.Drawing.Size LastSize = new Size(1, 1);
        /// <summary>
        /// Disposed in Dispose(bool) only when it is not null.
        /// </summary>
        private IContainer components;
        #endregion

        #region class refferer

        /// <summary>
        /// Grid that owns the displayed lines, the selected line and its bit cursor; this form
        /// fills its values on every timer tick and handles its write callbacks.
        /// </summary>
        IOTestCtrl ioTestCtrl1;
        /// <summary>
        /// Hex entry whose text StringToHexa parses before it is written to the selected register;
        /// it is refilled with the selected register's value whenever the selected line changes.
        /// </summary>
        NumericTextBox HexaBox;
        VELRETORButton HexaSetButton;
        VELRETORButton JumpButton;
        VelretorMenuItem newwindow;
        VelretorMenuItem miLnDn;
        VelretorMenuItem miLnUp;
        VelretorMenuItem miBitRight;
        VelretorMenuItem miBitLeft;
        VelretorMenuItem miBitSet;
        VelretorMenuItem miBitReset;
        VelretorMenuItem miHexaSet;
        VelretorMenuItem miJump;
        /// <summary>
        /// Radio menu items for the three refresh intervals; SetRefreshTime keeps exactly one of
        /// them checked.
        /// </summary>
        VelretorMenuItem miTimeRefresh1;
        VelretorMenuItem miTimeRefresh2;
        VelretorMenuItem miTimeRefresh3;
        VELRETORLabel label3;
        VELRETORLabel label4;
        VELRETORLabel label5;
        VELRETORLabel SignedValueLab;
        VELRETORLabel HexaValueLab;
        /// <summary>
        /// Shows the double built from two registers; the signed and unsigned labels come from the
        /// same FloatConverter, so they show "err" together with it when that conversion fails.
        /// </summary>
        VELRETORLabel DoubleFloatValueLab;
        VELRETORLabel label6;
        VELRETORLabel UnsignedLab;
        /// <summary>
        /// Pick and Translate are enabled or disabled through the PlcForm setter.
        /// </summary>
        VELRETORButton pickButton;
        VELRETORButton translateButton;
        /// <summary>
        /// Shows the chosen symbolic name, or "-" after a failed lookup or after the user edits the
        /// address text.
        /// </summary>
        VELRETORLabel SymbolicLab;
        /// <summary>
        /// Holds the jump target as "register" or "register.bit" text, and also receives the
        /// physical address found for a symbolic name.
        /// </summary>
        NumericTextBox SetBitBox;
        #endregion

        #region Constructor
        /// <summary>
        /// My constructor.
        /// </summary>
        /// <param name="initIndex">Index of window in workspace.</param>
        /// <param name="initChIndex">Channel number of object to display </param>
        /// <param name="initFormclass">main class </param>
        /// <param name="initComment">form comentar</param>
        public IOTest(int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment)
        {
            // Setup window fields
            this.Index = initIndex;
            // FormClass is fixed to FIOTEST, whatever initFormclass is passed.
            this.FormClass = FormClassEnum.FIOTEST;
            this.ChannelIndex = initChIndex;

            this.Comment = initComment;
            // ChannelIndex ends at -1, and newwindow_Command passes that value on to new IO test
            // windows.
            this.ChannelIndex = -1; //no channel index                    
            // Controls must exist before anything below touches them, so InitializeComponent runs
            // before labels, menu texts and events are set.
            InitializeComponent();
            this.SetMultiChannel = false;
            this.MultiChannel = false;

            AutoDrawCaption = false;
            captionBar.MoveBtnVisible = true;
            this.Caption = "IO test";


            // The four value labels show "err" until the first timer tick fills them.
            DoubleFloatValueLab.Text = "err";
            HexaValueLab.Text = "err";
            SignedValueLab.Text = "err";
            UnsignedLab.Text = "err";

            #region Setup window

            // Load saves the original bounds and picks the default refresh rate; see IOTest_Load.
            this.Load += new EventHandler(IOTest_Load);
            // Captions show the same numbers SetRefreshTime gives TimerInterval; option 1 is twice
            // the configured PLC period, e.g. a period of 50 gives 100.
            this.miTimeRefresh1.Text = "Refr. Time: " + (TelmeDor.Config.RT_PlcPeriod * 2).ToString();
            this.miTimeRefresh2.Text = "Refr. Time: " + (500).ToString();
            this.miTimeRefresh3.Text = "Refr. Time: " + (1000).ToString();
            // 1000 is only the starting value, because IOTest_Load calls SetRefreshTime(2), which
            // switches to 500.
            TimerInterval = 1000;
            TimerEnabled = true;
            TimerTick += new VELRETORFormPanel.TimerEvent(IOTest_TimerTick);

            // IOTestCtrl hands its writes to this form, so the access-protection check in these
            // handlers applies to them.
            ioTestCtrl1.PlcSetBit += new IOTestCtrl.PlcSetBitDelegate(ioTestCtrl1_PlcSetBit);
            ioTestCtrl1.PlcSetReg += new IOTestCtrl.PlcSetRegDelegate(ioTestCtrl1_PlcSetReg);

            // The window's handle is listed in PLCStates.PlcMemFormList from its first activation
            // until it is hidden.
            this.HideEventTick += new VELRETORFormPanel.HideEvent(FIOTest_HideEventTick);
            this.EventFirstActivated += new EventFirstActivatedDelegate(FIOTest_EventFirstActivated);
            // Colours are applied here once and again on every SetFormStyle call.
            SetMyFormStyle();

            // Setup window fields
            ServiceWindow = true;
            #endregion

        }

        #endregion

        #region Overrides of my base
        /// <summary>
        /// not implemented
        /// </summary>
        public override void DoResizeControls()
        {

        }
        /// <summary>
        /// not implemented
        /// </summary>
        public override void StoreOriginalSizes()
        {

        }
        /// <summary>
        /// Set color background and foreground value according to windows form property
        /// </summary>
        public override void SetFormStyle()
        {
            // The base style runs first so SetMyFormStyle copies the updated BackColor and
            // ForeColor onto the children.
            base.SetFormStyle();
            SetMyFormStyle();
        }
        #endregion

        #region Private and protected methode

        /// <summary>
        /// Set color back and fore of this window
        /// </summary>
        private void SetMyFormStyle()
        {
            // Layout is suspended while many colours change, so the panel lays out once at
            // ResumeLayout.
            this.SuspendLayout();

            ioTestCtrl1.BackColor = this.BackColor;
            ioTestCtrl1.ForeColor = this.ForeColor;

            // Edit boxes take the shared edit colours rather than the window colours.
            SetBitBox.BackColor = CalraDor.Display.ColorEditBack;
            SetBitBox.ForeColor = CalraDor.Display.ColorEditText;
            HexaBox.BackColor = CalraDor.Display.ColorEditBack;
            HexaBox.ForeColor = CalraDor.Display.ColorEditText;

            this.SymbolicLab.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);

            this.UnsignedLab.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.DoubleFloatValueLab.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.HexaValueLab.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.SignedValueLab.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.label6.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.label5.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.label4.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
            this.label3.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);


            // Buttons get the active background and selected-text colours, while the labels above
            // get only the window colours plus the border colour.
            this.translateButton.SetColors(CalraDor.Display.ColorActiveBack, this.ForeColor, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.pickButton.SetColors(CalraDor.Display.ColorActiveBack, this.ForeColor, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.JumpButton.SetColors(CalraDor.Display.ColorActiveBack, this.ForeColor, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            this.HexaSetButton.SetColors(CalraDor.Display.ColorActiveBack, this.ForeColor, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);

            this.ResumeLayout();

        }

        /// <summary>
        /// Handle plcmemformlist (mananging handle for case that window plc are visible).
        /// </summary>
        /// <param name="sender">Sender control</param>
        private void FIOTest_EventFirstActivated(Control sender)
        {
            // The Contains check keeps the handle from being added twice if the event repeats.
            if (!PLCStates.PlcMemFormList.Contains(Handle))
                PLCStates.PlcMemFormList.Add(Handle);
        }

        /// <summary>
        /// Remove form handle from PlcMemFormlist if form close
        /// </summary>
        /// <param name="sender"> Button control</param>
        /// <param name="e"> Event arrgument</param>
        private void FIOTest_HideEventTick(object sender, EventArgs e)
        {
            // The handle is removed only when present, so a second hide does nothing.
            if (PLCStates.PlcMemFormList.Contains(Handle))
                PLCStates.PlcMemFormList.Remove(Handle);
        }
        /// <summary>
        /// Save dimension position  of control
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">List of arguments</param>
        private void IOTest_Load(object sender, EventArgs e)
        {
            // Key -100 holds the window's own original bounds, and OnResize divides the current
            // client size by its width and height to get the scale factors.
            Rectangle selfSize = new Rectangle(this.Location.X, this.Location.Y, this.Width, this.Height);
            OriginalRectangleList.Add(-100, selfSize);
            foreach (Control controlCh in ClientPanel.Controls)
            {
                selfSize = new Rectangle(controlCh.Location.X, controlCh.Location.Y, controlCh.Width, controlCh.Height);
                // Children are keyed by TabIndex, so Add throws on a repeated TabIndex or on a
                // second Load; the designer values 1, 8, 9, 11 and 20 to 31 are all distinct.
                OriginalRectangleList.Add(controlCh.TabIndex, selfSize);
            }
            // Zeroing the stored height makes the size check in OnResize differ, which forces one
            // scaling pass right after load.
            LastSize.Height = 0;
            OnResize(new EventArgs());
            // Selects the 500 interval option and ticks its menu item.
            SetRefreshTime(2);
        }
        /// <summary>
        /// Set plc register
        /// </summary>
        /// <param name="addr"> Register address</param>
        /// <param name="value"> Value</param>
        /// <returns>-1 if not allowed, otherwise the result of the write</returns>
        private int ioTestCtrl1_PlcSetReg(int addr, int value)
        {
            // When flag 12 of NCAccessProtect is set, nothing is written; a message is shown and
            // -1 goes back to IOTestCtrl.
            if (State.NCAccessProtect[12])
            {
                VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc12_SVRC);
                return -1;
            }

            // Otherwise the return value of Registers.PlcSetReg is passed back unchanged.
            return Registers.PlcSetReg(addr, value);
        }

        /// <summary>
        /// Set plc bit
        /// </summary>
        /// <param name="addr"> Register address</param>
        /// <param name="mask"> Mask value</param>
        /// <param name="value">Value</param>
        /// <returns>-1 if not allowed, otherwise the result of the write</returns>
        private int ioTestCtrl1_PlcSetBit(int addr, int mask, int value)
        {
            // Same guard as ioTestCtrl1_PlcSetReg; addr, mask and value reach Registers.PlcSetBit
            // unchanged.
            if (State.NCAccessProtect[12])
            {
                VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc12_SVRC);
                return -1;
            }

            return Registers.PlcSetBit(addr, mask, value);
        }
        #endregion

        #region Private Events

        /// <summary>
        /// Do go to next line
        /// </summary>
        private void miLnDn_Command()
        {
            // Selection moves by absolute line index, and any limit at the first or last line is
            // left to SetAbsolutSelectedLineIndex.
            int lineIndex = ioTestCtrl1.GetAbsolutSelectedLineIndex()+1;
            ioTestCtrl1.SetAbsolutSelectedLineIndex(lineIndex);
        }
        /// <summary>
        /// Do go to prev line
        /// </summary>
        private void miLnUp_Command()
        {
            int lineIndex = ioTestCtrl1.GetAbsolutSelectedLineIndex() - 1;
            ioTestCtrl1.SetAbsolutSelectedLineIndex(lineIndex);
        }
        /// <summary>
        ///  Do move bit cursor to right
        /// </summary>
        private void miBitRight_Command()
        {
            ioTestCtrl1.SelectedLine.Cursor++;
        }
        /// <summary>
        /// Do move cursor to right
        /// </summary>
        /// <param name="sender"> Button</param>
        /// <param name="e"> Event Arg</param>
        private void BitRightButton_Click(object sender, EventArgs e)
        {
            ioTestCtrl1.SelectedLine.Cursor--;
        }
        /// <summary>
        /// Do move bit cursor left
        /// </summary>
        private void miBitLeft_Command()
        {
            ioTestCtrl1.SelectedLine.Cursor--;
        }
        /// <summary>
        /// Do move cursor to left
        /// </summary>
        /// <param name="sender"> Button</param>
        /// <param name="e"> Event Arg</param>
        private void BitLeftButton_Click(object sender, EventArgs e)
        {
            ioTestCtrl1.SelectedLine.Cursor++;
        }
        /// <summary>
        /// Set bit value to 1 on bit position
        /// </summary>
        private void miBitSet_Command()
        {
            // Menu item and button share one path by calling the click handler with null
            // arguments, which it never reads.
            BitSetButton_Click(null, null);
        }
        /// <summary>
        /// Set bit value to 1 on bit position
        /// </summary>
        /// <param name="sender"> Button</param>
        /// <param name="e"> Event Arg</param>
        private void BitSetButton_Click(object sender, EventArgs e)
        {
            // Checked before SetBit, so a blocked request never reaches the selected line.
            if (State.NCAccessProtect[12])
            {
                VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc12_SVRC);
                return;
            }
            // true sets the bit; BitResetButton_Click passes false for the same position.
            ioTestCtrl1.SelectedLine.SetBit(true);
        }
        /// <summary>
        /// Set bit value to 0 on bit position
        /// </summary>
        private void miBitReset_Command()
        {
            BitResetButton_Click(null, null);
        }
        /// <summary>
        /// Set bit value to 0 on bit position
        /// </summary>
        /// <param name="sender"> Button</param>
        /// <param name="e"> Event Arg</param>
        private void BitResetButton_Click(object sender, EventArgs e)
        {
            if (State.NCAccessProtect[12])
            {
                VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc12_SVRC);
                return;
            }

            ioTestCtrl1.SelectedLine.SetBit(false);
        }
        /// <summary>
        /// Write hexa value to register
        /// </summary>
        private void miHexaSet_Command()
        {
            // Only ApplicationException is caught. StringToHexa throws it for more than 8
            // characters or for a non-hex character, so the message is shown and nothing is
            // written.
            try
            {
                if (State.NCAccessProtect[12])
                {
                    VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc12_SVRC);
                    return;
                }
                // Text is parsed before HexaSet runs, so bad input throws first; e.g. "1F" gives
                // 31, and an empty box parses to 0.
                ioTestCtrl1.SelectedLine.HexaSet(StringToHexa(HexaBox.Text));
            }
            catch (System.ApplicationException ex)
            {
                VELRETORMessageBox.Show(this, ex.Message.ToString());
            }
        }


        /// <summary>
        /// Convert from Char to unsigned
        /// </summary>
        /// <param name="c">char value</param>
        /// <returns>unsigned value</returns>
        private UInt32 CharToNum(char c)
        {
            // Accepts 0-9, a-f and A-F, so 'c' and 'C' both give 12; any other character,
            // including spaces and signs, throws ApplicationException.
            if ('a' <= c && c <= 'f')           // lower-case hexa number
                return (uint)(c - 'a' + 10);
            else if ('A' <= c && c <= 'F')      // upper-case hexa number 
                return (uint)(c - 'A' + 10);
            else if ('0' <= c && c <= '9')      // decimal number
                return (uint)(c - '0');
            else
                throw new ApplicationException(PLC_Language.Err_Address_Invalid_hex_numb);
        }

        /// <summary>
        /// Convert string to unsigned
        /// </summary>
        /// <param name="s">string value</param>
        /// <returns>unsigned value</returns>
        private UInt32 StringToHexa(String s)
        {
            // Eight hex digits fill 32 bits, so longer input is rejected to keep the result within
            // a UInt32; leading zeros count toward the limit.
            if (s.Length > 8)
            {
                throw new ApplicationException(PLC_Language.Err_Address_Invalid_hex_numb);
            }

            UInt32 val = 0;

            foreach (char z in s)
            {
                // Shifts the value one hex digit left and adds the new digit; for "1F": 0*16+1 =
                // 1, then 1*16+15 = 31.
                val = val * (UInt32)16 + CharToNum(z);
            }
            return val;
        }
        /// <summary>
        /// Ask hexa write value
        /// </summary>
        /// <param name="sender"> TextBox</param>
        /// <param name="e">Key Event arg</param>
        private void HexaBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter writes the box unless Alt is held; other modifiers are not checked.
            if ((e.Alt == false) && (e.KeyCode == Keys.Enter))
            {
                miHexaSet_Command();
            }
        }
        /// <summary>
        /// Ask hexa write value
        /// </summary>
        /// <param name="sender"> Button</param>
        /// <param name="e"> Event arg</param>
        private void HexaSetButton_Click(object sender, EventArgs e)
        {
            miHexaSet_Command();
        }
        /// <summary>
        /// Convert from unsigned value to char
        /// </summary>
        /// <param name="ui"></param>
        /// <returns></returns>
        private char UintToChar(UInt32 ui)
        {
            // Maps 0-9 to '0'..'9' and 10-15 to 'a'..'f'; HexaToString passes only val % 16, so
            // nothing above 15 arrives here.
            if (ui < 10)
                return (char)(ui + (uint)'0');
            else
                return (char)(ui - 10 + (uint)'a');
        }

        /// <summary>
        ///  Convert unsigned to hexa
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private string HexaToString(UInt32 val)
        {
            // Builds lower-case hex without leading zeros by prepending the low digit and dividing
            // by 16; e.g. 255 gives "f" and then "ff".
            string s = "";

            while (val > 0)
            {
                s = UintToChar(val % 16).ToString() + s;
                val /= 16;
            }

            // Zero never enters the loop, so it is given "0" explicitly instead of an empty
            // string.
            if (s.Length == 0)
                s = "0";

            return s;
        }

        /// <summary>
        /// Write incomming value into hexabox
        /// </summary>
        /// <param name="val"></param>
        private void ioTestCtrl1_SelectedLineChanged(UInt32 val)
        {
            // Pre-fills the hex box with the newly selected register, so a HexaSet without editing
            // writes the value back as it is.
            HexaBox.Text = HexaToString(val);
        }

        /// <summary>
        /// Jump to Reg.[indexMax].[indexMin]
        /// </summary>
        private void miJump_Command()
        {
            try
            {

                // Splits on '.': "12.3" gives register 12 and bit 3, "12" alone becomes "12" and
                // "0", and ".5" gives register 0 and bit 5; parts after the second are ignored.
                string[] str = SetBitBoxText.Split('.');
                if (str.Length < 2)
                {
                    str = new string[2];
                    str[0] = SetBitBoxText;
                    str[1] = "0";
                }

                // Empty halves, as from "12." or an empty box, count as 0.
                if (str[0].Length == 0) str[0] = "0";
                if (str[1].Length == 0) str[1] = "0";

                // Convert.ToInt32 throws on non-numeric text before the call is made, so the catch
                // shows "Invalid format" and the selection is not moved.
                ioTestCtrl1.SetAbsolutSelectedLineIndex(Convert.ToInt32(str[0]), Convert.ToInt32(str[1]));
            }
            catch
            {
                VELRETORMessageBox.Show(this, "Invalid format");
            }
        }


        /// <summary>
        /// Jump to Reg.[indexMax].[indexMin]
        /// </summary>
        /// <param name="sender"> TextBox</param>
        /// <param name="e"> Event arg</param>
        private void JumpButton_Click(object sender, EventArgs e)
        {
            miJump_Command();
        }


        /// <summary>
        /// Select refresh time option 1
        /// </summary>
        private void miTimeRefresh1_Command()
        {
            SetRefreshTime(1);
        }
        /// <summary>
        /// Select refresh time option 2
        /// </summary>
        private void miTimeRefresh2_Command()
        {
            SetRefreshTime(2);
        }
        /// <summary>
        /// Select refresh time option 3
        /// </summary>
        private void miTimeRefresh3_Command()
        {
            SetRefreshTime(3);
        }
        /// <summary>
        /// Set refresh time
        /// </summary>
        /// <param name="option"> Option</param>
        private void SetRefreshTime(int option)
        {

            // All three items are cleared first, so exactly one ends checked.
            this.miTimeRefresh1.Checked = false;
            this.miTimeRefresh2.Checked = false;
            this.miTimeRefresh3.Checked = false;
            // Any option other than 1 or 2 falls through to the 1000 interval.
            if (option == 1)
            {
                this.miTimeRefresh1.Checked = true;
                // Twice the configured PLC period, matching the caption set in the constructor.
                TimerInterval = TelmeDor.Config.RT_PlcPeriod * 2;
            }
            else if (option == 2)
            {
                this.miTimeRefresh2.Checked = true;
                TimerInterval = 500;
            }
            else
            {
                this.miTimeRefresh3.Checked = true;
                TimerInterval = 1000;
            }
        }
       
        /// <summary>
        ///  do refreshing PLC register
        /// </summary>
        /// <param name="sender">  Sender</param>
        /// <param name="e">Event Arg</param>
        private void IOTest_TimerTick(object sender, EventArgs e)
        {
            // The outer catch swallows every failure, so a failing tick keeps only what it wrote
            // before the exception.
            try
            {
                int i = 0;
                // Copies each shown line's register from PlcMemory, indexed by the line's
                // RegisterName.
                for (i = 0; i < ioTestCtrl1.LastNumberOfLines; i++)
                {

                    ioTestCtrl1.Lines[i].RegisterValue = (uint)PLCStates.PlcMemory[ioTestCtrl1.Lines[i].RegisterName];
                }

                i = ioTestCtrl1.GetSelectedLineIndex();
                uint selectedValue = ioTestCtrl1.Lines[i].RegisterValue;

                uint nextValue = 0;
                TelmeDor.FloatConverter converter = null; ;

                try
                {
                    // The double spans the selected register and the next one. When the selected
                    // line is the last shown one, the next register is read straight from
                    // PlcMemory into an extra Lines slot, created on first use. This read is
                    // skipped near the end of memory: with NumberPlcMemSize 1000, register 997
                    // reads 998, but 998 does not.
                    i = ioTestCtrl1.GetSelectedLineIndex() + 1;
                    if ((i >= ioTestCtrl1.LastNumberOfLines) && (ioTestCtrl1.Lines[i - 1].RegisterName < Config.NumberPlcMemSize - 2))
                    {
                        if (ioTestCtrl1.Lines[i] == null)
                            ioTestCtrl1.Lines[i] = new LineCtrl();

                        ioTestCtrl1.Lines[i].RegisterValue = (uint)PLCStates.PlcMemory[(ioTestCtrl1.Lines[i - 1].RegisterName) + 1];
                    }
                    nextValue = ioTestCtrl1.Lines[i].RegisterValue;
                    // Any failure in the two-register read leaves converter null. The double then
                    // shows "err", and the signed and unsigned labels also show "err", while the
                    // hex label still shows the selected register.
                    converter = new TelmeDor.FloatConverter(selectedValue, nextValue);
                    // Commas become dots, so the value reads the same under cultures that use a
                    // comma as the decimal separator.
                    DoubleFloatValueLab.Text = (converter.dVal.ToString()).Replace(",", ".");
                }
                catch
                {
                    DoubleFloatValueLab.Text = "err";
                }

                // Hex shows only the selected register, whatever happened to the pair read.
                HexaValueLab.Text = HexaToString(selectedValue);
                if (converter != null)
                {
                    SignedValueLab.Text = converter.SignedVal.ToString();
                    UnsignedLab.Text = converter.UnsignedVal.ToString();
                }
                else
                {
                    SignedValueLab.Text = "err";
                    UnsignedLab.Text = "err";
                }


            }
            catch { }
        }

        /// <summary>
        /// Handle shortcut key
        /// </summary>
        /// <param name="sender"> Sender</param>
        /// <param name="e">Key event Arg</param>
        private void IOTest_KeyDown(object sender, KeyEventArgs e)
        {
            ioTestCtrl1.GeneralKeyDown(e);
        }

        /// <summary>
        /// Launch a new window
        /// </summary>
        private void newwindow_Command()
        {
            // Opens another IO test window with the same ChannelIndex and view parameters.
            EventNewWindowFire(FormClassEnum.FIOTEST, "IOTest", ChannelIndex, this.ViewParam, null);
        }
        #endregion

        #region Public Property
        /// <summary>
        /// the world view of the plc storage (memory) held by melbeDor class.
        /// </summary>
        public MelbeDor.PlcForm PlcForm
        {
            get
            {
                return fPlcForm;
            }

            set
            {
                // A null value keeps the previous fPlcForm and only disables Pick and Translate.
                if (value != null)
                {
                    fPlcForm = value;
                    this.translateButton.Enabled = true;
                    this.pickButton.Enabled = true;
                }
                else
                {
                    this.translateButton.Enabled = false;
                    this.pickButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Pick Symbolic from list
        /// </summary>
        /// <param name="sender"> Button  Sender</param>
        /// <param name="e"> Event Arg</param>
        private void pickButton_Click(object sender, EventArgs e)
        {
            //Get physical address from the picked symbolic.
            try
            {
                // The dialog opens on the current symbol; OK replaces it with the chosen one, and
                // cancel keeps it.
                MelbeDor.PickForm piForm = new MelbeDor.PickForm();
                piForm.Picked = this.SymbolicLab.Text;
                piForm.TopMost = true;
                if (piForm.ShowDialog() == DialogResult.OK)
                {
                    this.SymbolicLab.Text = piForm.Picked;
                }
                piForm.Dispose();
                // The lookup runs even after cancel, so the address box is refreshed from whatever
                // symbol is shown.
                this.SetBitBox.Text = MelbeDor.CPlcSymbTable.PlcSymbTable.FindPhysicalName(this.SymbolicLab.Text);
            }
            catch
            {
                // On any failure the box is emptied and the label goes back to "-", the same
                // marker used when no symbol applies.
                VELRETORMessageBox.Show(this, "Pick error");
                this.SetBitBox.Text = "";
                this.SymbolicLab.Text = "-";
            }

        }
        /// <summary>
        /// Translate the shown symbolic to its hardware physical address in the Textbox.
        /// </summary>
        /// <param name="sender"> Button Sender</param>
        /// <param name="e"> Event Arg</param>
        private void translateButton_Click(object sender, EventArgs e)
        {
            //Get physical address from symbolic.
            try
            {
                // Same lookup as the last step of pickButton_Click, for the symbol already shown,
                // without opening the dialog.
                this.SetBitBox.Text = MelbeDor.CPlcSymbTable.PlcSymbTable.FindPhysicalName(this.SymbolicLab.Text);
            }
            catch
            {
                VELRETORMessageBox.Show(this, "Pick error");
                this.SetBitBox.Text = "";
                this.SymbolicLab.Text = "-";
            }

        }
        /// <summary>
        /// Get or set current physical plc address 
        /// </summary>
        public string SetBitBoxText
        {
            get
            {
                return this.SetBitBox.Text;
            }
            set
            {
                // Setting through the property also updates oldSetBitbox, so SetBitBox_Validated
                // does not treat this change as a user edit and keeps the symbol label.
                oldSetBitbox = value;
                this.SetBitBox.Text = value;
            }

        }
        
        /// <summary>
        /// Reset the symbolic, after setbitbox value change and loosing focus.
        /// </summary>
        /// <param name="sender"> SetBitBox   Sender</param>
        /// <param name="e"> Event Arg</param>
        private void SetBitBox_Validated(object sender, EventArgs e)
        {
            // Only text that differs from the last recorded value clears the symbol label, since
            // the address no longer matches it; the new text becomes the reference.
            if (SetBitBox.Text != oldSetBitbox)
            {
                SymbolicLab.Text = "-";
                oldSetBitbox = SetBitBox.Text;
            }
        }

        #endregion

        /// <summary>
        /// Give scroll experience when user scolling mousewheel 
        /// </summary>
        /// <param name="e">  Mousevent Arg</param>
        /// <param name="Clicks"> Total mouse wheel clicked</param>
        /// <param name="Delta"> Delta value</param>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            // The grid scrolls first, then the base handling runs.
            ioTestCtrl1.ScrollWheel(Clicks, Delta);
            base.MouseWheelEvent(e, Clicks, Delta);
        }
        /// <summary>
        /// Clear  orginalrectangle list  and fplcform for protecting memory leakage
        /// </summary>
        protected override void DisposeAll()
        {
            // Clearing the saved bounds makes OnResize skip scaling from then on, because it needs
            // a non-empty list.
            if (OriginalRectangleList != null)
                OriginalRectangleList.Clear();
            if (fPlcForm != null)
              fPlcForm = null;
            base.DisposeAll();

        }
        /// <summary>
        /// Redraw all element after  form size changed. all size and its control are comming from origial size store on onloading
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Scaling needs the bounds saved in IOTest_Load. Before load, including when
            // InitializeComponent sets ClientSize, the list is empty and only the base handler
            // runs.
            if ((OriginalRectangleList.Count > 0) && (ioTestCtrl1 != null))
            {
                //samo ako je velicina prave forme promjenjena odnsono je vrijednost LastSize zabiljezena
                if ((this.Width != LastSize.Width) || (this.Height != LastSize.Height))
                {
                    // Resize text size samo ako se visina promijenila
                    bool textSizeConversion = false;
                    if (this.Height != LastSize.Height)
                    {
                        textSizeConversion = true;

                    }
                    // Scale is the current client size over the window size saved at key -100;
                    // e.g. a width of 996 over 498 gives 2.0, so a control at X 418 moves to 836.
                    float scalex = (1.0f * ClientSizeMain.Width) / OriginalRectangleList[-100].Width;   // Note -100 contains original size              
                    float scaley = (1.0f * ClientSizeMain.Height) / OriginalRectangleList[-100].Height; // Note -100 contains original size
                    foreach (Control controlCh in ClientPanel.Controls)
                    {
                        // Push resized  control parameters and only change if it's a valid setting for the control.
                        if (OriginalRectangleList.ContainsKey(controlCh.TabIndex))
                        {
                            
                            // Each bound is scaled from the saved original, not the current
                            // bounds, so repeated resizes do not add up rounding. The int cast
                            // truncates, e.g. 65 * 1.5 = 97.5 gives 97.
                            controlCh.Bounds = new Rectangle(
                                               (int)(OriginalRectangleList[controlCh.TabIndex].Location.X * scalex),
                                               (int)(OriginalRectangleList[controlCh.TabIndex].Location.Y * scaley),
                                               (int)(OriginalRectangleList[controlCh.TabIndex].Width * scalex),
                                               (int)(OriginalRectangleList[controlCh.TabIndex].Height * scaley));
                            // The grid is left out of the font step; other controls get a rebuilt
                            // font only when the height changed.
                            if ((!(controlCh is IOTestCtrl)) & (textSizeConversion ))                                        
                            {                               
                                controlCh.Font = new Font(controlCh.Font.Name, (controlCh.Font.Size), controlCh.Font.Style);
                            }

                        }

                    }
                    // Recording the size stops further scaling until the width or height differs
                    // again.
                    LastSize = this.Size;
                }
            }

            base.OnResize(e);

        }
        /// <summary>
        /// for capturing key shortcut early beefore it's rendered inside textbox or by control child
        /// </summary>
        /// <param name="sender">Combo txt </param>
        /// <param name="e">Key event Arg</param>
        private void SetBitBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter runs the jump unless exactly one of Ctrl, Shift or Alt is held; a combination
            // such as Ctrl+Shift equals none of them, so it still jumps.
            if ((e.Modifiers != Keys.Control) && (e.Modifiers != Keys.Shift) &&
                (e.Modifiers != Keys.Alt) && (e.KeyCode == Keys.Enter))
                miJump_Command();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on explicit disposal, while the base
            // Dispose always runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// This method is auto set by visual studio
        /// </summary>
        private void InitializeComponent()
        {
            this.ioTestCtrl1 = new IOTestCtrl();
            this.HexaBox = new NumericTextBox();
            this.HexaSetButton = new VELRETORButton();
            this.JumpButton = new VELRETORButton();
            this.miLnDn = new VelretorMenuItem();
            this.miLnUp = new VelretorMenuItem();
            this.miBitRight = new VelretorMenuItem();
            this.miBitLeft = new VelretorMenuItem();
            this.miBitSet = new VelretorMenuItem();
            this.miBitReset = new VelretorMenuItem();
            this.miHexaSet = new VelretorMenuItem();
            this.miJump = new VelretorMenuItem();
            this.miTimeRefresh1 = new VelretorMenuItem();
            this.miTimeRefresh2 = new VelretorMenuItem();
            this.miTimeRefresh3 = new VelretorMenuItem();
            this.label3 = new VELRETORLabel();
            this.label4 = new VELRETORLabel();
            this.label5 = new VELRETORLabel();
            this.SignedValueLab = new VELRETORLabel();
            this.HexaValueLab = new VELRETORLabel();
            this.DoubleFloatValueLab = new VELRETORLabel();
            this.label6 = new VELRETORLabel();
            this.UnsignedLab = new VELRETORLabel();
            this.newwindow = new VelretorMenuItem();
            this.pickButton = new VELRETORButton();
            this.translateButton = new VELRETORButton();
            this.SymbolicLab = new VELRETORLabel();
            this.SetBitBox = new NumericTextBox();
            this.SuspendLayout();
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.newwindow);
            this.mainMenuVELRETOR.MenuItems.Add(this.miLnUp);
            this.mainMenuVELRETOR.MenuItems.Add(this.miLnDn);
            this.mainMenuVELRETOR.MenuItems.Add(this.miBitLeft);
            this.mainMenuVELRETOR.MenuItems.Add(this.miBitRight);
            this.mainMenuVELRETOR.MenuItems.Add(this.miBitSet);
            this.mainMenuVELRETOR.MenuItems.Add(this.miBitReset);
            this.mainMenuVELRETOR.MenuItems.Add(this.miHexaSet);
            this.mainMenuVELRETOR.MenuItems.Add(this.miJump);
            // 
            // mainMenuOperation
            // 
            this.mainMenuOperation.MenuItems.Add(this.miTimeRefresh1);
            this.mainMenuOperation.MenuItems.Add(this.miTimeRefresh2);
            this.mainMenuOperation.MenuItems.Add(this.miTimeRefresh3);
            // 
            // HexaBox
            // 
            this.HexaBox.AllEnabled = true;
            this.HexaBox.Location = new System.Drawing.Point(418, 345);
            this.HexaBox.Name = "HexaBox";
            this.HexaBox.Size = new System.Drawing.Size(65, 23);
            this.HexaBox.TabIndex = 8;
            this.HexaBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HexaBox_KeyDown);
            // 
            // HexaSetButton
            // 
            this.HexaSetButton.BorderColor = System.Drawing.SystemColors.GrayText;
            this.HexaSetButton.BorderStyle = VELRETORButton.tBorderStyle.Flat_NotAnimated;
            this.HexaSetButton.ButtonState = VELRETORButton.tButtonState.Released;
            this.HexaSetButton.ImageChangeClick = true;
            this.HexaSetButton.ImageChecked = false;
            this.HexaSetButton.ImageFromTwoBitmap = false;
            this.HexaSetButton.ImageNextText = false;
            this.HexaSetButton.Location = new System.Drawing.Point(418, 370);
            this.HexaSetButton.Multiline = false;
            this.HexaSetButton.Name = "HexaSetButton";
            this.HexaSetButton.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.HexaSetButton.Size = new System.Drawing.Size(65, 23);
            this.HexaSetButton.TabIndex = 9;
            this.HexaSetButton.Text = "HexaSet";
            this.HexaSetButton.VisibleFocus = true;
            this.HexaSetButton.Click += new System.EventHandler(this.HexaSetButton_Click);
            // 
            // JumpButton
            // 
            this.JumpButton.BorderColor = System.Drawing.SystemColors.GrayText;
            this.JumpButton.BorderStyle = VELRETORButton.tBorderStyle.Flat_NotAnimated;
            this.JumpButton.ButtonState = VELRETORButton.tButtonState.Released;
            this.JumpButton.ImageChangeClick = true;
            this.JumpButton.ImageChecked = false;
            this.JumpButton.ImageFromTwoBitmap = false;
            this.JumpButton.ImageNextText = false;
            this.JumpButton.Location = new System.Drawing.Point(348, 400);
            this.JumpButton.Multiline = false;
            this.JumpButton.Name = "JumpButton";
            this.JumpButton.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.JumpButton.Size = new System.Drawing.Size(60, 23);
            this.JumpButton.TabIndex = 11;
            this.JumpButton.Text = "Jump";
            this.JumpButton.VisibleFocus = true;
            this.JumpButton.Click += new System.EventHandler(this.JumpButton_Click);
            // 
            // miLnDn
            // 
            this.miLnDn.Text = "LnDn";
            this.miLnDn.Type = VelretorMenuItem.tItemMode.Normal;
            this.miLnDn.Command += new VelretorMenuItem.tCommand(this.miLnDn_Command);
            // 
            // miLnUp
            // 
            this.miLnUp.Text = "LnUp";
            this.miLnUp.Type = VelretorMenuItem.tItemMode.Normal;
            this.miLnUp.Command += new VelretorMenuItem.tCommand(this.miLnUp_Command);
            // 
            // miBitRight
            // 
            this.miBitRight.Text = "BitRight";
            this.miBitRight.Type = VelretorMenuItem.tItemMode.Normal;
            this.miBitRight.Command += new VelretorMenuItem.tCommand(this.miBitRight_Command);
            // 
            // miBitLeft
            // 
            this.miBitLeft.Text = "BitLeft";
            this.miBitLeft.Type = VelretorMenuItem.tItemMode.Normal;
            this.miBitLeft.Command += new VelretorMenuItem.tCommand(this.miBitLeft_Command);
            // 
            // miBitSet
            // 
            this.miBitSet.Text = "BitSet";
            this.miBitSet.Type = VelretorMenuItem.tItemMode.Normal;
            this.miBitSet.Command += new VelretorMenuItem.tCommand(this.miBitSet_Command);
            // 
            // miBitReset
            // 
            this.miBitReset.Text = "BitReset";
            this.miBitReset.Type = VelretorMenuItem.tItemMode.Normal;
            this.miBitReset.Command += new VelretorMenuItem.tCommand(this.miBitReset_Command);
            // 
            // miHexaSet
            // 
            this.miHexaSet.Text = "HexaSet";
            this.miHexaSet.Type = VelretorMenuItem.tItemMode.Normal;
            this.miHexaSet.Command += new VelretorMenuItem.tCommand(this.miHexaSet_Command);
            // 
            // miJump
            // 
            this.miJump.Text = "Jump";
            this.miJump.Type = VelretorMenuItem.tItemMode.Normal;
            this.miJump.Command += new VelretorMenuItem.tCommand(this.miJump_Command);
            // 
            // miTimeRefresh1
            // 
            this.miTimeRefresh1.Text = "Time: 1";
            this.miTimeRefresh1.Type = VelretorMenuItem.tItemMode.RadioItem;
            this.miTimeRefresh1.Command += new VelretorMenuItem.tCommand(this.miTimeRefresh1_Command);
            // 
            // miTimeRefresh2
            // 
            this.miTimeRefresh2.Text = "Time: 2";
            this.miTimeRefresh2.Type = VelretorMenuItem.tItemMode.RadioItem;
            this.miTimeRefresh2.Command += new VelretorMenuItem.tCommand(this.miTimeRefresh2_Command);
            // 
            // miTimeRefresh3
            // 
            this.miTimeRefresh3.Text = "Time: 3";
            this.miTimeRefresh3.Type = VelretorMenuItem.tItemMode.RadioItem;
            this.miTimeRefresh3.Command += new VelretorMenuItem.tCommand(this.miTimeRefresh3_Command);
            // 
            // label3
            // 
            this.label3.BorderColor = System.Drawing.SystemColors.GrayText;
            this.label3.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.label3.Location = new System.Drawing.Point(16, 346);
            this.label3.MultiLine = false;
            this.label3.Name = "label3";
            this.label3.ScrollEnable = false;
            this.label3.Size = new System.Drawing.Size(60, 20);
            this.label3.TabIndex = 31;
            this.label3.Text = "Signed:";
            this.label3.TextAlign = VELRETORLabel.tTextAlign.Right;
            this.label3.VisibleAllText = true;
            // 
            // label4
            // 
            this.label4.BorderColor = System.Drawing.SystemColors.GrayText;
            this.label4.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.label4.Location = new System.Drawing.Point(204, 346);
            this.label4.MultiLine = false;
            this.label4.Name = "label4";
            this.label4.ScrollEnable = false;
            this.label4.Size = new System.Drawing.Size(40, 20);
            this.label4.TabIndex = 30;
            this.label4.Text = "Hexa:";
            this.label4.TextAlign = VELRETORLabel.tTextAlign.Right;
            this.label4.VisibleAllText = true;
            // 
            // label5
            // 
            this.label5.BorderColor = System.Drawing.SystemColors.GrayText;
            this.label5.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.label5.Location = new System.Drawing.Point(204, 371);
            this.label5.MultiLine = false;
            this.label5.Name = "label5";
            this.label5.ScrollEnable = false;
            this.label5.Size = new System.Drawing.Size(82, 20);
            this.label5.TabIndex = 29;
            this.label5.Text = "DoubleFloat:";
            this.label5.TextAlign = VELRETORLabel.tTextAlign.Right;
            this.label5.VisibleAllText = true;
            // 
            // SignedValueLab
            // 
            this.SignedValueLab.BorderColor = System.Drawing.SystemColors.GrayText;
            this.SignedValueLab.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.SignedValueLab.Location = new System.Drawing.Point(82, 346);
            this.SignedValueLab.MultiLine = false;
            this.SignedValueLab.Name = "SignedValueLab";
            this.SignedValueLab.ScrollEnable = false;
            this.SignedValueLab.Size = new System.Drawing.Size(120, 20);
            this.SignedValueLab.TabIndex = 28;
            this.SignedValueLab.TextAlign = VELRETORLabel.tTextAlign.Left;
            this.SignedValueLab.VisibleAllText = true;
            // 
            // HexaValueLab
            // 
            this.HexaValueLab.BorderColor = System.Drawing.SystemColors.GrayText;
            this.HexaValueLab.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.HexaValueLab.Location = new System.Drawing.Point(292, 346);
            this.HexaValueLab.MultiLine = false;
            this.HexaValueLab.Name = "HexaValueLab";
            this.HexaValueLab.ScrollEnable = false;
            this.HexaValueLab.Size = new System.Drawing.Size(120, 20);
            this.HexaValueLab.TabIndex = 27;
            this.HexaValueLab.TextAlign = VELRETORLabel.tTextAlign.Left;
            this.HexaValueLab.VisibleAllText = true;
            // 
            // DoubleFloatValueLab
            // 
            this.DoubleFloatValueLab.BorderColor = System.Drawing.SystemColors.GrayText;
            this.DoubleFloatValueLab.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.DoubleFloatValueLab.Location = new System.Drawing.Point(292, 371);
            this.DoubleFloatValueLab.MultiLine = false;
            this.DoubleFloatValueLab.Name = "DoubleFloatValueLab";
            this.DoubleFloatValueLab.ScrollEnable = false;
            this.DoubleFloatValueLab.Size = new System.Drawing.Size(120, 20);
            this.DoubleFloatValueLab.TabIndex = 26;
            this.DoubleFloatValueLab.TextAlign = VELRETORLabel.tTextAlign.Left;
            this.DoubleFloatValueLab.VisibleAllText = true;
            // 
            // label6
            // 
            this.label6.BorderColor = System.Drawing.SystemColors.GrayText;
            this.label6.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.label6.Location = new System.Drawing.Point(16, 371);
            this.label6.MultiLine = false;
            this.label6.Name = "label6";
            this.label6.ScrollEnable = false;
            this.label6.Size = new System.Drawing.Size(71, 20);
            this.label6.TabIndex = 25;
            this.label6.Text = "Unsigned:";
            this.label6.TextAlign = VELRETORLabel.tTextAlign.Right;
            this.label6.VisibleAllText = true;
            // 
            // UnsignedLab
            // 
            this.UnsignedLab.BorderColor = System.Drawing.SystemColors.GrayText;
            this.UnsignedLab.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.UnsignedLab.Location = new System.Drawing.Point(82, 371);
            this.UnsignedLab.MultiLine = false;
            this.UnsignedLab.Name = "UnsignedLab";
            this.UnsignedLab.ScrollEnable = false;
            this.UnsignedLab.Size = new System.Drawing.Size(120, 20);
            this.UnsignedLab.TabIndex = 24;
            this.UnsignedLab.TextAlign = VELRETORLabel.tTextAlign.Left;
            this.UnsignedLab.VisibleAllText = true;
            // 
            // newwindow
            // 
            this.newwindow.Text = "New window";
            this.newwindow.Type = VelretorMenuItem.tItemMode.Normal;
            this.newwindow.Command += new VelretorMenuItem.tCommand(this.newwindow_Command);
            // 
            // pickButton
            // 
            this.pickButton.BorderColor = System.Drawing.SystemColors.GrayText;
            this.pickButton.BorderStyle = VELRETORButton.tBorderStyle.Flat_NotAnimated;
            this.pickButton.ButtonState = VELRETORButton.tButtonState.Released;
            this.pickButton.ImageChangeClick = true;
            this.pickButton.ImageChecked = false;
            this.pickButton.ImageFromTwoBitmap = false;
            this.pickButton.ImageNextText = false;
            this.pickButton.Location = new System.Drawing.Point(16, 400);
            this.pickButton.Multiline = false;
            this.pickButton.Name = "pickButton";
            this.pickButton.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.pickButton.Size = new System.Drawing.Size(60, 23);
            this.pickButton.TabIndex = 20;
            this.pickButton.Text = "Pick";
            this.pickButton.VisibleFocus = true;
            this.pickButton.Click += new System.EventHandler(this.pickButton_Click);
            // 
            // translateButton
            // 
            this.translateButton.BorderColor = System.Drawing.SystemColors.GrayText;
            this.translateButton.BorderStyle = VELRETORButton.tBorderStyle.Flat_NotAnimated;
            this.translateButton.ButtonState = VELRETORButton.tButtonState.Released;
            this.translateButton.ImageChangeClick = true;
            this.translateButton.ImageChecked = false;
            this.translateButton.ImageFromTwoBitmap = false;
            this.translateButton.ImageNextText = false;
            this.translateButton.Location = new System.Drawing.Point(84, 400);
            this.translateButton.Multiline = false;
            this.translateButton.Name = "translateButton";
            this.translateButton.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.translateButton.Size = new System.Drawing.Size(60, 23);
            this.translateButton.TabIndex = 21;
            this.translateButton.Text = "Translate";
            this.translateButton.VisibleFocus = true;
            this.translateButton.Click += new System.EventHandler(this.translateButton_Click);
            // 
            // SymbolicLab
            // 
            this.SymbolicLab.BorderColor = System.Drawing.SystemColors.GrayText;
            this.SymbolicLab.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.SymbolicLab.Location = new System.Drawing.Point(220, 400);
            this.SymbolicLab.MultiLine = false;
            this.SymbolicLab.Name = "SymbolicLab";
            this.SymbolicLab.ScrollEnable = false;
            this.SymbolicLab.Size = new System.Drawing.Size(120, 23);
            this.SymbolicLab.TabIndex = 22;
            this.SymbolicLab.Text = "-";
            this.SymbolicLab.TextAlign = VELRETORLabel.tTextAlign.Center;
            this.SymbolicLab.VisibleAllText = true;
            // 
            // SetBitBox
            // 
            this.SetBitBox.AllEnabled = true;
            this.SetBitBox.Location = new System.Drawing.Point(152, 400);
            this.SetBitBox.Name = "SetBitBox";
            this.SetBitBox.Size = new System.Drawing.Size(60, 23);
            this.SetBitBox.TabIndex = 23;
            this.SetBitBox.Validated += new System.EventHandler(this.SetBitBox_Validated);
            this.SetBitBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SetBitBox_KeyUp);
            // 
            // ioTestCtrl1
            // 
            this.ioTestCtrl1.Location = new System.Drawing.Point(0, 0);
            this.ioTestCtrl1.Name = "ioTestCtrl1";
            this.ioTestCtrl1.SelectedBitIndex = -1;
            this.ioTestCtrl1.Size = new System.Drawing.Size(498, 339);
            this.ioTestCtrl1.TabIndex = 1;
            this.ioTestCtrl1.SelectedLineChanged += new IOTestCtrl.SelectedLineChangedDelegate(this.ioTestCtrl1_SelectedLineChanged);
            // 
            // IOTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(498, 425);
            this.ClientPanel.Controls.Add(this.SetBitBox);
            this.ClientPanel.Controls.Add(this.SymbolicLab);
            this.ClientPanel.Controls.Add(this.translateButton);
            this.ClientPanel.Controls.Add(this.pickButton);
            this.ClientPanel.Controls.Add(this.UnsignedLab);
            this.ClientPanel.Controls.Add(this.label6);
            this.ClientPanel.Controls.Add(this.DoubleFloatValueLab);
            this.ClientPanel.Controls.Add(this.HexaValueLab);
            this.ClientPanel.Controls.Add(this.SignedValueLab);
            this.ClientPanel.Controls.Add(this.label5);
            this.ClientPanel.Controls.Add(this.label4);
            this.ClientPanel.Controls.Add(this.label3);
            this.ClientPanel.Controls.Add(this.JumpButton);
            this.ClientPanel.Controls.Add(this.HexaSetButton);
            this.ClientPanel.Controls.Add(this.HexaBox);
            this.ClientPanel.Controls.Add(this.ioTestCtrl1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "IOTest";
            this.Text = "IOTest";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.IOTest_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
