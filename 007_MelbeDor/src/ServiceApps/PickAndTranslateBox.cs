/*
 * Provides a WinForms control with a drop-down list, a symbol text box and two number boxes (word
 * and bit) for choosing a PLC symbol. Items 1 to 6 of the list put it in symbol mode: the typed or
 * picked symbol is translated through MelbeDor.CPlcSymbTable.PlcSymbTable into the two numbers.
 * Item 0 and items above 6 switch to direct entry, and translation is skipped. TranslateButton
 * does the resolving: it sets DataIsGood, colours the symbol box green or pink, and shows one
 * error message per failure. The Validated handlers compare against the stored old texts, so the
 * control's own Validated event fires only on real edits.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic; 

namespace ServiceApps
{
    /// <summary>
    /// Unit to choose plc symbol in a drop down list
    /// </summary>
    public class PickAndTranslateBox : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Backing field for ToRed, the error-highlight state of the two number boxes.
        /// </summary>
        private bool fToRed;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the symbol text, optionally followed by ",index"; "-" and empty are treated as no
        /// symbol and are never flagged as errors.
        /// </summary>
        public TelmeDor.NumericTextBox SymbolicLab;
        private System.Windows.Forms.Button pickButton;
        private TelmeDor.VELRETORComboBox SetBitBox;
        public TelmeDor.NumericTextBox p1box;
        public TelmeDor.NumericTextBox p2box;
        private System.Windows.Forms.Label labelPoint;

        public event System.EventHandler Validated;

        /// <summary>
        /// True paints both number boxes pink. False restores the Window colour only on editable
        /// boxes, and leaves the symbol box alone when it is read-only or LightGreen/SpringGreen,
        /// so a success mark survives clearing the error state.
        /// </summary>
        public bool ToRed
        {
            get
            {
                return fToRed;
            }
            set
            {

                fToRed = value;

                if (value)
                {
                    p1box.BackColor = Color.Pink;
                    p2box.BackColor = Color.Pink;
                }
                else
                {
                    if (!p1box.ReadOnly) p1box.BackColor = SystemColors.Window;
                    if (!p2box.ReadOnly) p2box.BackColor = SystemColors.Window;

                    if (!SymbolicLab.ReadOnly &&
                        SymbolicLab.BackColor != Color.LightGreen &&
                        SymbolicLab.BackColor != Color.SpringGreen)
                        SymbolicLab.BackColor = SystemColors.Window;
                }
            }
        }


        public string SetBitBoxText
        {
            get
            {
                return SetBitBox.Text;
            }
            set
            {
                SetBitBox.Text = value;
            }
        }

        /// <summary>
        /// Replaces every item and selects the first one when the list is not empty, which raises
        /// SelectedIndexChanged and so sets the edit layout for item 0.
        /// </summary>
        public List<string> SetBitBoxItems
        {
            set
            {
               SetBitBox.Items.Clear();
               foreach (string ss in value)
               {
                   SetBitBox.Items.Add(ss);
               }
               if (SetBitBox.Items.Count > 0)
               {
                   SetBitBox.SelectedIndex = 0;
               }
            }
        }

        /// <summary>
        /// Standard ComboBox value: -1 while nothing is selected.
        /// </summary>
        public int GetBitBoxIndex
        {
            get
            {
                return SetBitBox.SelectedIndex;
            }
        }

        /// <summary>
        /// If in this control is some problem with define 
        /// plc symbol can be problem shown
        /// </summary>
        public bool NoWarning = true;

        /// <summary>
        /// Shown if plc symbol was define correctly
        /// </summary>
        private bool bGood = true;

        /// <summary>
        /// Last texts the Validated handlers have seen; they let a handler tell a real edit from a
        /// repeated validation. oldSetBitBox starts empty, so the first validation with any item
        /// text counts as a change.
        /// </summary>
        private string oldP1box = "";
        private string oldP2box = "";
        private string oldSetBitBox = "";

        public PickAndTranslateBox()
        {
            InitializeComponent();
            // Centres each child vertically: with the control 32 high and the combo box 30, Top =
            // (32 - 30) / 2 = 1.
            this.SetBitBox.Top = (this.Height - this.SetBitBox.Height) / 2;
            // DropDownList stops the user from typing free text, so the selected index, which
            // every method branches on, always comes from an item.
            this.SetBitBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SymbolicLab.Top = (this.Height - this.SymbolicLab.Height) / 2;
            this.p1box.Top = (this.Height - this.p1box.Height) / 2;
            this.p2box.Top = (this.Height - this.p2box.Height) / 2;                       
        }

        private void SetBitBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Items 1 to 6 inclusive mean symbol mode: the symbol box is editable and the numbers
            // are read-only output. Item 0 and anything above 6 reverse this. TranslateButton,
            // pickButton_Click, both Open overloads and SetBitBox_Validated use the same split.
            if ((SetBitBox.SelectedIndex > 0) && (SetBitBox.SelectedIndex < 7)) // Normal Symbol
            {
                this.p1box.BackColor = System.Drawing.SystemColors.Control;
                this.p2box.BackColor = System.Drawing.SystemColors.Control;
                this.SymbolicLab.ReadOnly = false;
                this.p1box.ReadOnly = true;
                this.p2box.ReadOnly = true;
                this.SymbolicLab.BackColor = System.Drawing.SystemColors.Window;
            }
            else  // Direct adress
            {
                this.SymbolicLab.BackColor = System.Drawing.SystemColors.Control;
                this.SymbolicLab.ReadOnly = true;
                this.p1box.ReadOnly = false;
                this.p2box.ReadOnly = false;
                this.p1box.BackColor = System.Drawing.SystemColors.Window;
                this.p2box.BackColor = System.Drawing.SystemColors.Window;
            }
        }

        /// <summary>
        /// If cursor is in field with plc define field and press enter key button for translate field has clicked, 
        /// it means that you can able to enter symbol by keyboard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SymbolicLab_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter without Alt runs translation at once, with null EventArgs, instead of waiting
            // for focus to leave the box.
            if ((e.KeyCode == Keys.Return) && (!e.Alt))
            {
                this.TranslateButton(sender, null);
            }
        }

        
        public string P1BoxText
        {
            get
            {
                return p1box.Text;
            }
            set
            {
                // Syncing oldP1box keeps P1Box_Validated from treating a value set in code as a
                // user edit.
                p1box.Text = value;
                oldP1box = value;
            }
        }

        /// <summary>
        /// Starts true. It turns false as soon as a translation begins, and true again only when a
        /// translation succeeds.
        /// </summary>
        public bool DataIsGood
        {
            get
            {
                return bGood;
            }
        }


        /// <summary>
        /// Button methode for set plc symbol
        /// </summary>
        /// <param name="sender">Not important</param>
        /// <param name="e">Not important</param>
        private void TranslateButton(object sender, System.EventArgs e)
        {
            // If is selected default, than all line are clear plc symbol and show None
            if (SetBitBox.SelectedIndex == 0 || SetBitBox.SelectedIndex > 6)
            {
                // Outside symbol mode nothing is cleared, and bGood and the colours keep their
                // state.
                return;
            }

            String s1 = "";
            // The boxes are cleared and bGood is reset before any work. Any early return or
            // exception therefore leaves empty numbers and a failed state, which the finally block
            // reports.
            p1box.Text = ""; p2box.Text = "";
            bGood = false;
            try
            {
                // Read from field place symbol that must be translate
                s1 = this.SymbolicLab.Text;
                // Filled by GetReferenceData. Below, s[0] is used as the symbol name, s[1] as the
                // word index added to the symbol's Index, and s[2] as the bit index.
                String[] s = new String[3] { "", "", "" };
                PlcSymb.tPlcSymb ssymb = new PlcSymb.tPlcSymb(MelbeDor.CPlcSymbTable.PlcSymbTable);

                // Add new indexed symbols
                string[] stmp = s1.Split(',');
                // For "name,idx" where idx is not a '#' literal, a Type -4 symbol idx is replaced
                // by its AddStr when it has a BaseName, otherwise by "#" plus its value. For
                // example, with K a constant of 5 and no base name, "abc,K" becomes "abc,#5".
                if (stmp.Length == 2 && stmp[1].Length > 0 && stmp[1][0] != '#')
                {
                    PlcSymb.tPlcSymb index_symb = MelbeDor.CPlcSymbTable.PlcSymbTable.GetSymb(stmp[1]);
                    if (index_symb != null && index_symb.Type == -4) // Is plc constant
                    {
                        if (index_symb.BaseName != null && index_symb.BaseName != "")
                        {
                            s1 = stmp[0] + "," + index_symb.AddStr;
                        }
                        else
                        {
                            s1 = stmp[0] + ",#" + index_symb.intConstant.ToString();
                        }
                    }
                }

                // A negative result means the text is not a known reference, so it is normalised
                // as a physical address "word.bit[,idx][.more]". "12.3" becomes "0012.03". A
                // non-numeric word or bit makes Convert.ToInt32 throw, which the outer catch
                // records as a failure.
                if (ssymb.GetReferenceData(s1, ref s) < 0)
                {
                    // Before it check if it is physical name
                    String[] zs1 = s1.Split('.');
                    bool bIndexOut = false;
                    if (zs1.Length > 0)
                    {
                        s1 = Convert.ToInt32(zs1[0]).ToString("D4");
                        if (zs1.Length > 1)
                        {
                            s1 = s1 + ".";
                            String[] zzs1 = zs1[1].Split(',');
                            if (zzs1.Length > 0)
                            {
                                int iBitNo = Convert.ToInt32(zzs1[0]);
                                // Bit numbers outside 0..31 are still formatted first, so s1 holds
                                // the normalised text ("7.40" becomes "0007.40") when the
                                // exception below reaches the error message.
                                if (iBitNo > 31 || iBitNo < 0) bIndexOut = true;
                                s1 = s1 + iBitNo.ToString("D2");
                                for (int i = 1; i < zzs1.Length; i++)
                                {
                                    s1 = s1 + ',' + zzs1[i];
                                }
                            }
                        }
                        for (int i = 2; i < zs1.Length; i++)
                            s1 = s1 + "." + zs1[i];
                    }
                    if (bIndexOut) throw new IndexOutOfRangeException();
                    // If it is not physical name than have to check new symbol
                    if (!MelbeDor.AddSymbolForm.CheckNewTextStatic(s1)) return;  // if new symbol is not in right format - stop

                    // Symbol is not defined than not need to test if have to use index
                }
                
                // Test if used symb is index symbol and test has used index
                // if yes break with error message in catche and show message
                PlcSymb.tPlcSymb Symb = null;
                // A non-empty s[0] means the reference resolved to a named symbol. s1 is cleared
                // so any error message falls back to the typed text.
                if (s[0] != "")
                {
                    // Symbol has been used
                    Symb = MelbeDor.CPlcSymbTable.PlcSymbTable.GetSymb(s[0]);
                    if (Symb == null) return;

                    s1 = "";
                    bool bIndexError = false;
                    try
                    {
                        // test if is index is correct number
                        string sIndex = s[1];
                        // The index must be all digits, and index plus Symb.Index must stay below
                        // NumberPlcMemSize. With a size of 1000 and Symb.Index 990, index 12 gives
                        // 1002 and is rejected.
                        for (int i = 0; i < sIndex.Length; i++)
                        {
                            if (sIndex[i] < '0' || '9' < sIndex[i])
                            {
                                bIndexError = true;
                            }
                        }
                        if (!bIndexError && (TelmeDor.Config.NumberPlcMemSize <= Convert.ToInt32(s[1]) + Symb.Index))// Is index used given field
                        {
                            bIndexError = true;
                        }
                    }
                    catch
                    {
                        bIndexError = true;
                    }
                    if (bIndexError) return;

                    // Test if the index of code symbol is between 0-31
                    // In case it is a negative value this procedure checks if the SUM of the negative value and the data type value is between 0-31
                    bool bCodeIndexError = false;
                    try
                    {
                        // test if is index is correct number
                        if (s[2] != null && s[2] != "")
                        {
                            // "-1" is turned into an empty string so that FillSymb receives no bit
                            // index.
                            if (s[2] == "-1")
                            {
                                // Index -1 means that no index is used
                                s[2] = "";
                            }
                            else
                            {
                                // For Type >= 0 the bit is offset by Type: bit 5 with Type 16
                                // gives 21 and passes, bit 20 gives 36 and fails. For negative
                                // types only the bit itself is checked against 0..31.
                                int iIndexSymbol = Convert.ToInt32(s[2]);
                                int Type = Convert.ToInt32(Symb.Type);    // -3 -4 -7 16 8 
                                int iIndexMemoryAdress = iIndexSymbol;
                                if (0 <= Type) iIndexMemoryAdress = iIndexSymbol + Type;
                                if (iIndexSymbol < 0 || iIndexSymbol > 31 || iIndexMemoryAdress < 0 || iIndexMemoryAdress > 31) bCodeIndexError = true;
                            }
                        }
                    }
                    catch
                    {
                        bCodeIndexError = true;
                    }
                    if (bCodeIndexError) return;
                }

                // Builds ssymb from the resolved parts. A false result leaves bGood false, so the
                // finally block reports the error.
                if (ssymb.FillSymb("", s1, "", s[0], s[1], s[2], PlcSymb.tPlcSymb.GroupEnum.Normal))
                {
                    // If is not symbol constant
                    if (ssymb.Type != -3 && ssymb.Type != -4)
                    {
                        // The address splits at '.': an AddStr of "0012.03" puts "0012" in p1box
                        // and "03" in p2box. A missing bit part becomes "0".
                        String[] zs1 = ssymb.AddStr.Split('.');
                        p1box.Text = zs1[0];
                        if (zs1.Length > 1)
                        {
                            if (zs1[1] != null)
                            {
                                p2box.Text = zs1[1];
                            }
                        }
                        if (p2box.Text == "")
                        {
                            p2box.Text = "0";
                        }
                        bGood = true;
                        // On this path the event is raised only after success. The green mark
                        // appears only when the symbol text is a real symbol.
                        if (Validated != null)
                        {
                            Validated(sender, e);
                        }
                        if (SymbolicLab.Text != "-" && SymbolicLab.Text != "")
                            SymbolicLab.BackColor = Color.LightGreen;
                    }
                    else
                    {
                        // Constants (types -3 and -4) cannot fill the boxes, so bGood stays false
                        // and the message shows the constant's AddStr.
                        s1 = ssymb.AddStr;
                    }
                }
            }
            catch
            {
                bGood = false;
            }
            finally
            {
                // The popup appears once per error state: it is skipped while the box is already
                // pink or when NoWarning is false. The pink colour is set either way.
                if (!bGood && SymbolicLab.Text != "-" && SymbolicLab.Text != "")
                {
                    // Show pupup window with error
                    if (SymbolicLab.BackColor != Color.Pink && NoWarning)
                    {
                        if (s1 == "")
                        {
                            TelmeDor.VELRETORMessageBox.Show(MelbeDor.PLC_Language.pick_Transl_Err + SymbolicLab.Text);
                        }
                        else
                        {
                            TelmeDor.VELRETORMessageBox.Show(MelbeDor.PLC_Language.pick_Transl_Err + s1);
                        }
                    }

                    SymbolicLab.BackColor = Color.Pink; // Set backcolor
                }
            }
        }

        /// <summary>
        /// The host supplies the PlcForm on demand. With several subscribers, the multicast call
        /// returns the last handler's result.
        /// </summary>
        public delegate MelbeDor.PlcForm delGetPlcForm();

        public event delGetPlcForm GetPlcForm;

        /// <summary>
        /// Because here is used MelbeDor.dll has to obtain pointer on PlcForm class that is part of library
        /// </summary>
        public MelbeDor.PlcForm PlcForm
        {
            get
            {
                // Returns null when no host has subscribed.
                if (GetPlcForm == null)
                    return null;
                return GetPlcForm();
            }
        }

        /// <summary>
        /// Pick button for choosing plc symbol. 
        /// </summary>
        /// <param name="sender">Not important</param>
        /// <param name="e">Not important</param>
        private void pickButton_Click(object sender, System.EventArgs e)
        {
            // Picking, like translating, only applies in symbol mode.
            if (SetBitBox.SelectedIndex == 0 || SetBitBox.SelectedIndex > 6)
            {
                return;
            }

            String s1 = "";
            try
            {
                // Clearing any pink first lets a new failure show its message again.
                if (!SymbolicLab.ReadOnly)
                    SymbolicLab.BackColor = SystemColors.Window;
                else
                    SymbolicLab.BackColor = SystemColors.Control;

                MelbeDor.PickForm pf = new MelbeDor.PickForm();
                // The current text is preselected, and only OK replaces it. After Cancel the
                // existing text is still looked up and translated.
                pf.Picked = SymbolicLab.Text;

                pf.TopMost = true;
                if (pf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    SymbolicLab.Text = pf.Picked;
                pf.Dispose();
                s1 = SymbolicLab.Text;
                // An empty physical name is turned into an exception, so the catch shows the
                // message together with the picked text.
                if (MelbeDor.CPlcSymbTable.PlcSymbTable.FindPhysicalName(s1) == "")
                {
                    throw new System.ArgumentNullException();
                }
                // TranslateButton catches its own failures, so this catch handles the dialog and
                // the lookup.
                this.TranslateButton(this, null);

            }
            catch
            {
                if (SymbolicLab.BackColor != Color.Pink)
                {
                    TelmeDor.VELRETORMessageBox.Show(MelbeDor.PLC_Language.pick_Transl_Err + s1);
                }
                this.SymbolicLab.BackColor = Color.Pink;
            }
            ((Control)sender).Name = this.Name;
            // Raised in every case, whether the pick succeeded, failed or was cancelled.
            if (Validated != null)
            {
                Validated(sender, e);
            }
        }
        /// <summary>
        /// Save textbox data into file
        /// </summary>
        /// <param name="sw"></param>
        public void Save(System.IO.StreamWriter sw)
        {
            // Four lines in a fixed order (item text, word, bit, symbol); Open(StreamReader) reads
            // them back in the same order.
            sw.WriteLine(SetBitBox.Text);
            sw.WriteLine(p1box.Text);
            sw.WriteLine(p2box.Text);
            sw.WriteLine(SymbolicLab.Text);
        }
        /// <summary>
        /// Open textbox data from file
        /// </summary>
        /// <param name="sr"></param>
        public void Open(System.IO.StreamReader sr)
        {
            SetBitBox.Text = sr.ReadLine();
            p1box.Text = sr.ReadLine();
            p2box.Text = sr.ReadLine();
            // Old values are synced so the next validation of the boxes is not taken as a user
            // change.
            oldP1box = p1box.Text;
            oldP2box = p2box.Text;
            SymbolicLab.Text = sr.ReadLine();
            // In symbol mode, an empty or placeholder symbol is rebuilt from the saved numbers.
            // For example, "12" and "3" give "12.3", which translation then normalises and
            // resolves again.
            if (SetBitBox.SelectedIndex > 0 && SetBitBox.SelectedIndex <= 6)
            {
                if (SymbolicLab.Text == "" || SymbolicLab.Text == "-" || SymbolicLab.Text == "," || SymbolicLab.Text == "-,")
                {
                    SymbolicLab.Text = p1box.Text + "." + p2box.Text;
                }
                this.TranslateButton(this, null);
            }
        }

        /// <summary>
        /// Shows one scope channel. With translate (a channel read from a file, which holds no
        /// id) the symbol is translated as in Open(StreamReader), and the channel takes back the
        /// 0-based type index, word, bit and symbol.
        /// </summary>
        public void Open(ref OscChannelData channel, bool translate)
        {
            SetBitBox.Text = channel.SetBitBox;
            p1box.Text = channel.Addr;
            p2box.Text = channel.Addr2;
            oldP1box = p1box.Text;
            oldP2box = p2box.Text;
            SymbolicLab.Text = channel.SymbolName;
            // Applied before translation, so the translation's own colouring of the symbol box
            // comes last.
            ToRed = channel.ToRed;
            if (translate)
            {
                if (SetBitBox.SelectedIndex > 0 && SetBitBox.SelectedIndex <= 6)
                {
                    if (SymbolicLab.Text == "" || SymbolicLab.Text == "-" || SymbolicLab.Text == "," || SymbolicLab.Text == "-,")
                    {
                        SymbolicLab.Text = p1box.Text + "." + p2box.Text;
                    }
                    this.TranslateButton(this, null);
                }
                // Shifts the index down by one so that "None" at index 0 becomes -1 and item 3
                // becomes 2.
                channel.id = GetBitBoxIndex - 1;
                channel.Addr = p1box.Text;
                channel.Addr2 = p2box.Text;
                channel.SymbolName = SymbolicLab.Text;
            }
        }

        /// <summary>
        /// The symbol as typed, with its index after the comma ("name,index").
        /// </summary>
        public string SymbolicLabAndIndex
        {
            get
            {
                return SymbolicLab.Text;
            }
        }

        /// <summary>
        /// Resets the item to "None", clears both numbers with their remembered values, and drops
        /// the red highlight.
        /// </summary>
        public void SetInitControls()
        {
            SetBitBox.Text = "None";
            p1box.Text = ""; p2box.Text = "";
            oldP1box = ""; oldP2box = "";
            ToRed = false;
        }



        #region window events& -----------------------------------------------

        /// <summary>
        /// The chosen item replaces the current one, empty numbers default to "0", and
        /// SetBitBox_Validated then applies the mode-specific reset. Validated is raised even after
        /// Cancel.
        /// </summary>
        private void PickScopeDefButton_Click(object sender, System.EventArgs e)
        {
            MelbeDor.PickScopeDef psf = new MelbeDor.PickScopeDef();
            psf.TopMost = true;
            if (psf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SetBitBox.Text = psf.Selected;
                if (p1box.Text == "") p1box.Text = "0";
                if (p2box.Text == "") p2box.Text = "0";
                SetBitBox_Validated(sender, e);
            }
            ((Control)sender).Name = this.Name;
            psf.Dispose();

            if (Validated != null)
            {
                Validated(sender, e);
            }
        }

      
        private void SetBitBox_Validated(object sender, System.EventArgs e)
        {
            // Runs only when the item text differs from the last validated one, so refocusing the
            // list raises no event.
            if (SetBitBox.Text != oldSetBitBox)
            {
                oldSetBitBox = SetBitBox.Text;
                ((Control)sender).Name = this.Name;

                // Item 0 clears the numbers, the symbol and the red state.
                if (SetBitBox.SelectedIndex == 0) // Not defined symbol
                {
                    p1box.Text = ""; oldP1box = "";
                    p2box.Text = ""; oldP2box = "";
                    this.SymbolicLab.Text = "";
                    this.ToRed = false;
                }
                else if (SetBitBox.SelectedIndex > 6) //D register mean Scope D symbol
                {
                    // Items above 6 reset the word and bit to "0" and clear the symbol.
                    this.ToRed = false;
                    p1box.Text = "0"; oldP1box = "0";
                    p2box.Text = "0"; oldP2box = "0";
                    SymbolicLab.Text = "";
                }
                else // Normal symbol 
                {
                    // In symbol mode existing numbers are kept. Only empty ones become "0", and a
                    // "-" symbol is marked pink.
                    if (p1box.Text == "")
                    {
                        p1box.Text = "0"; oldP1box = "0";
                    }
                    if (p2box.Text == "")
                    {
                        p2box.Text = "0"; oldP2box = "0";
                    }

                    if (SymbolicLab.Text == "-")
                    {
                        SymbolicLab.BackColor = Color.Pink;
                    }
                }

                if (Validated != null) Validated(sender, e);
            }
        }
      
        private void SymbolicLab_Validated(object sender, System.EventArgs e)
        {
            // Leaving the symbol box translates it, so typing and then tabbing away has the same
            // effect as pressing Enter.
            this.TranslateButton(sender, e);
        }

        private void SymbolicIndex_Validated(object sender, System.EventArgs e)
        {
            this.TranslateButton(sender, e);
        }

        /// <summary>
        /// Changed event for p1box
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The Event Arguments</param>
        private void P1Box_Validated(object sender, System.EventArgs e)
        {
            // Clamps the word to NumberPlcMemSize - 1; text that is not a number also becomes that
            // maximum. With a size of 1000, "1500" and "abc" both become "999".
            if (p1box.Text != oldP1box)
            {
                if (p1box.Text != "")
                {
                    int i = TelmeDor.Config.NumberPlcMemSize - 1;
                    try
                    {
                        i = Convert.ToInt32(p1box.Text);
                        if (i > TelmeDor.Config.NumberPlcMemSize - 1) i = TelmeDor.Config.NumberPlcMemSize - 1;
                    }
                    catch
                    {
                        i = TelmeDor.Config.NumberPlcMemSize - 1;
                    }
                    p1box.Text = i.ToString();
                }

                ((Control)sender).Name = this.Name;
                // Stored after clamping, so the clamped text counts as already seen. The sender is
                // renamed to this control's name before the event, so subscribers can tell which
                // control changed.
                oldP1box = p1box.Text;
                if (Validated != null)
                {
                    Validated(sender, e);
                }
            }
        }

        /// <summary>
        /// Changed event for p2box
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The Event Arguments</param>
        private void p2box_Validated(object sender, System.EventArgs e)
        {
            if (p2box.Text != oldP2box)
            {
                // Unlike the word, the bit is not range-checked here.
                oldP2box = p2box.Text;
                ((Control)sender).Name = this.Name;
                if (Validated != null)
                {
                    Validated(sender, e);
                }
            }
        }

        /// <summary>
        /// Reset background color with change of text.
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The Event Arguments</param>
        private void SymbolicLab_TextChanged(object sender, System.EventArgs e)
        {
            // Any edit drops the green or pink mark. That also re-enables the error popup, which
            // is suppressed while the box is pink.
            if (!SymbolicLab.ReadOnly)
                SymbolicLab.BackColor = SystemColors.Window;
            else
                SymbolicLab.BackColor = SystemColors.Control;
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, then the base control with its child controls.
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
        /// Lays out the list, the Pick button, the symbol box and the word "." bit boxes in a 398 x
        /// 32 strip. It wires the symbol box to TextChanged, KeyDown and Validated, and the other
        /// inputs to their Validated or Click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.SymbolicLab = new TelmeDor.NumericTextBox();
            this.pickButton = new System.Windows.Forms.Button();
            this.SetBitBox = new TelmeDor.VELRETORComboBox();
            this.p1box = new TelmeDor.NumericTextBox();
            this.p2box = new TelmeDor.NumericTextBox();
            this.labelPoint = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // SymbolicLab
            // 
            this.SymbolicLab.AllEnabled = true;
            this.SymbolicLab.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.SymbolicLab.Location = new System.Drawing.Point(168, 2);
            this.SymbolicLab.Name = "SymbolicLab";
            this.SymbolicLab.Size = new System.Drawing.Size(120, 28);
            this.SymbolicLab.TabIndex = 5;
            this.SymbolicLab.Text = "";
            this.SymbolicLab.TextChanged += new System.EventHandler(this.SymbolicLab_TextChanged);
            this.SymbolicLab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SymbolicLab_KeyDown);
            this.SymbolicLab.Validated += new System.EventHandler(this.SymbolicLab_Validated);
            // 
            // pickButton
            // 
            this.pickButton.Location = new System.Drawing.Point(122, 1);
            this.pickButton.Name = "pickButton";
            this.pickButton.Size = new System.Drawing.Size(44, 30);
            this.pickButton.TabIndex = 4;
            this.pickButton.Text = "Pick";
            this.pickButton.Click += new System.EventHandler(this.pickButton_Click);
            // 
            // SetBitBox
            // 
            this.SetBitBox.Location = new System.Drawing.Point(1, 1);
            this.SetBitBox.Name = "SetBitBox";
            this.SetBitBox.Size = new System.Drawing.Size(120, 30);
            this.SetBitBox.TabIndex = 1;
            this.SetBitBox.ItemHeight = 24;
            this.SetBitBox.MaxDropDownItems = 7;
            this.SetBitBox.SelectedIndexChanged += new EventHandler(SetBitBox_SelectedIndexChanged);
            this.SetBitBox.Validated += new System.EventHandler(this.SetBitBox_Validated);
            // 
            // p1box
            // 
            this.p1box.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.p1box.AllEnabled = false;
            this.p1box.Location = new System.Drawing.Point(290, 2);
            this.p1box.Name = "p1box";
            this.p1box.Size = new System.Drawing.Size(60, 28);
            this.p1box.TabIndex = 7;
            this.p1box.VisibleDecimal = false;
            this.p1box.VisibleNegative = false;
            this.p1box.Validated += new System.EventHandler(this.P1Box_Validated);
            // 
            // p2box
            // 
            this.p2box.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.p2box.AllEnabled = false;
            this.p2box.Location = new System.Drawing.Point(360, 2);
            this.p2box.Name = "p2box";
            this.p2box.Size = new System.Drawing.Size(35, 28);
            this.p2box.TabIndex = 8;
            this.p2box.VisibleDecimal = false;
            this.p2box.VisibleNegative = false;
            this.p2box.Validated += new System.EventHandler(this.p2box_Validated);
            // 
            // labelPoint
            // 
            this.labelPoint.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.labelPoint.Location = new System.Drawing.Point(350, 6);
            this.labelPoint.Name = "labelPoint";
            this.labelPoint.Size = new System.Drawing.Size(40, 23);
            this.labelPoint.Text = ".";
            // 
            // PickAndTranslateBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.p2box);
            this.Controls.Add(this.labelPoint);
            this.Controls.Add(this.p1box);
            this.Controls.Add(this.SymbolicLab);
            this.Controls.Add(this.pickButton);
            this.Controls.Add(this.SetBitBox);
            this.Name = "PickAndTranslateBox";
            this.Size = new System.Drawing.Size(398, 32);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
