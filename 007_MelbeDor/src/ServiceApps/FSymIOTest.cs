/*
 * A service form lists symbols loaded into a SymbolicSetView and lets the user write a PLC
 * register or a single bit for the focused symbol. On Load each item gets five empty subitems, the
 * first item is focused and the timer starts. Each TimerTick then mirrors the focused symbol's
 * value into either the checkbox or the text box. Selection changes decide which of those editors
 * is shown. The SetEnabled and TextBoxRefreshEnable flags stop values set by code from being
 * written back to the PLC, and stop the timer from overwriting text while the user types.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TelmeDor;
using MelbeDor;
using System.Collections.Generic;

namespace ServiceApps
{
	public class FSymIOTest : CalraDor.TouchForm
	{
		/// <summary>
		/// Index of the focused item, set by the timer and by the selection handler; the write
		/// handlers use it to read the register address from subitem 6.
		/// </summary>
		private int SelectedIndex;
		private System.ComponentModel.IContainer components;
		private VelretorMenuItem miSIO1;
		private VelretorMenuItem miSIO2;
		private VelretorMenuItem miSIO3;
		private VelretorMenuItem miSIO4;
		private VelretorMenuItem miSIO5;
		private VelretorMenuItem miSIO6;
		private VelretorMenuItem miSIO7;
		private VelretorMenuItem miSIO8;
		private VelretorMenuItem miSIO9;
		private SymbolicSetView symbolicSetView1;
		private VELRETORLabel LSymName;
		private NumericTextBox TextBox1;
		private VELRETORButton BSetButton;
		private VELRETORButton BHexaSetButton;
		/// <summary>
		/// Cleared while code assigns checkbox or text box values, so CheckStateChanged and the Set
		/// handlers skip the PLC write.
		/// </summary>
		private bool SetEnabled = true;
		/// <summary>
		/// Cleared on any key press in the text box so the timer stops replacing typed text;
		/// restored after a Set or Hex set click or a selection change.
		/// </summary>
		private bool TextBoxRefreshEnable = true;
		private CheckBox checkBox1;
				
		public FSymIOTest(int initIndex, int initChIndex, FormClassEnum initFormclass, String initComment)
		{
			Index = initIndex;
			FormClass = initFormclass;
			ChannelIndex = initChIndex;
			Comment = initComment;
			// The passed channel and form class are replaced, so the form always runs with no
			// channel and its own form class.
			ChannelIndex = -1;
			FormClass = FormClassEnum.P_FSYMIOTEST;

			InitializeComponent();
			SetMultiChannel = false;
            base.MultiChannel = false;
			AutoDrawCaption = false;
			this.captionBar.MoveBtnVisible = true;
			miSIO1.Enabled = false;

			this.Text = "Full Symbolic IO test";
			symbolicSetView1.Size = new Size(this.ClientSizeMain.Width, this.ClientSizeMain.Height - 2 * TextBox1.Height);
			// With a client width of 635 and control widths 115 + 101 + 89 + 89 = 394, the gap is
			// (635 - 394) / 5 = 48 pixels, placed before each of the four controls; the row sits
			// 3/2 of a text box height above the bottom, e.g. 34 px for a 23 px box.
			int interval = (ClientSizeMain.Width - LSymName.Width - TextBox1.Width - BSetButton.Width - BHexaSetButton.Width) / 5;
			LSymName.Location = new Point(interval, ClientSizeMain.Height - 3 * TextBox1.Height / 2);
			TextBox1.Location = new Point((LSymName.Location.X + LSymName.Width + interval),LSymName.Location.Y);
			// The checkbox takes the text box's slot; the selection handler shows only one of them
			// at a time.
			checkBox1.Location  = new Point((LSymName.Location.X + LSymName.Width + interval), LSymName.Location.Y);
			BSetButton.Location = new Point((TextBox1.Location.X + TextBox1.Width + interval), TextBox1.Location.Y);
			BHexaSetButton.Location = new Point((BSetButton.Location.X + BSetButton.Width + interval), BSetButton.Location.Y);
			
			HideEventTick += new VELRETORFormPanel.HideEvent(FSymIOTest_HideEventTick);
			EventFirstActivated += new VELRETORFormPanel.EventFirstActivatedDelegate(FSymIOTest_EventFirstActivated);
			symbolicSetView1.SelectedIndexChanged +=new EventHandler(symbolicSetView1_SelectedIndexChanged);
			TimerTick += new VELRETORFormPanel.TimerEvent(FSymIOTest_TimerTick);
			ServiceWindow = true;
			SetMyFormStyle();
		}

		public override void DoResizeControls()
		{
		}
		public override void StoreOriginalSizes()
		{
		}
		public override void SetFormStyle()
		{
			base.SetFormStyle();
			SetMyFormStyle();
		}

		private void SetMyFormStyle()
		{
		    this.SuspendLayout();
			symbolicSetView1.BackColor = CalraDor.Display.ColorEditBack;
			symbolicSetView1.ForeColor = CalraDor.Display.ColorEditText;
			BSetButton.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
			BHexaSetButton.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
			TextBox1.BackColor = CalraDor.Display.ColorEditBack;
			TextBox1.ForeColor = CalraDor.Display.ColorEditText;
			LSymName.SetColors(this.BackColor, this.ForeColor, CalraDor.Display.ColorActiveBorder);
			checkBox1.BackColor = this.BackColor;
			checkBox1.ForeColor = this.ForeColor;
			this.ResumeLayout();
		}

		private void FSymIOTest_TimerTick(object sender, EventArgs e)
		{
			// Before the focused item is read, the view's SetAnotherValue runs on each tick.
			symbolicSetView1.SetAnotherValue();
			if (symbolicSetView1.FocusedItem != null)
			{
				SelectedIndex = symbolicSetView1.FocusedItem.Index;
				String[] SelectedSym = symbolicSetView1.StringExtract(SelectedIndex);
				// A non-empty first element marks a bit symbol. A null element also passes this
				// test, and Convert.ToBoolean(null) returns false.
				if (SelectedSym[0] != "")
				{
					bool FullValue = Convert.ToBoolean(SelectedSym[0]);
					if (checkBox1.Checked != FullValue)
					{
						SetEnabled = false;
						checkBox1.Checked = FullValue;
						SetEnabled = true;
					}
				}
				else if (TextBox1.Text != SelectedSym[2] && TextBoxRefreshEnable)
				{
					// For register symbols the text only changes when it differs and the user is
					// not typing; SetEnabled is cleared around the assignment so no write follows.
					SetEnabled = false;
					TextBox1.Text = SelectedSym[2];
					SetEnabled = true;
				}
			}
		}

		/// <summary>
		/// Both flags stay cleared for the whole handler so that loading the new symbol's value
		/// into the editors writes nothing to the PLC.
		/// </summary>
		private void symbolicSetView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			TextBoxRefreshEnable = false;
			SetEnabled = false;
			if (((SymbolicSetView)sender).FocusedItem != null)
			{
				SelectedIndex = symbolicSetView1.FocusedItem.Index;
				LSymName.Text = symbolicSetView1.Items[SelectedIndex].SubItems[0].Text;
				String[] SelectedSym = symbolicSetView1.StringExtract(SelectedIndex);
				if (SelectedSym[0] != "")
				{
					// A null first element hides every editor, so the symbol can only be viewed.
					if (SelectedSym[0] == null)
						checkBox1.Visible = false;
					else
					{
						checkBox1.Visible = true;
						checkBox1.Checked = Convert.ToBoolean(SelectedSym[0]);
					}
					BHexaSetButton.Visible = false;
					BSetButton.Visible = false;
					TextBox1.Visible = false;
				}
				else
				{
					checkBox1.Visible = false;
					BHexaSetButton.Visible = true;
					BSetButton.Visible = true;
					TextBox1.Visible = true;
					TextBox1.Text = SelectedSym[2];
				}
			}
			SetEnabled = true;
			TextBoxRefreshEnable = true;
		}

		private void FSymIOTest_EventFirstActivated(Control sender)
		{
			// The Contains check keeps each form handle in the shared PLC list at most once; the
			// hide handler removes it again.
			if (!AlnoTo.PLC.PLCStates.PlcMemFormList.Contains(Handle))
				AlnoTo.PLC.PLCStates.PlcMemFormList.Add(Handle);
		}

		private void FSymIOTest_HideEventTick(object sender, EventArgs e)
		{
			if (AlnoTo.PLC.PLCStates.PlcMemFormList.Contains(Handle))
				AlnoTo.PLC.PLCStates.PlcMemFormList.Remove(Handle);
		}
		protected override void OnResize(EventArgs e)
		{
			// Resize can fire before InitializeComponent has assigned the view. The layout repeats
			// the constructor's gap calculation.
			if (symbolicSetView1 != null)
			{
				symbolicSetView1.Size = new Size(this.ClientSizeMain.Width, this.ClientSizeMain.Height - 2 * TextBox1.Height);
				int interval = (ClientSizeMain.Width - LSymName.Width - TextBox1.Width - BSetButton.Width - BHexaSetButton.Width) / 5;
				LSymName.Location = new Point(interval, ClientSizeMain.Height - 3 * TextBox1.Height / 2);
				TextBox1.Location = new Point((LSymName.Location.X + LSymName.Width + interval), LSymName.Location.Y);
				checkBox1.Location = new Point((LSymName.Location.X + LSymName.Width + interval), LSymName.Location.Y);
				BSetButton.Location = new Point((TextBox1.Location.X + TextBox1.Width + interval), TextBox1.Location.Y);
				BHexaSetButton.Location = new Point((BSetButton.Location.X + BSetButton.Width + interval), BSetButton.Location.Y);
			}
			base.OnResize(e);
		}
		private void miSIO1_Command()
		{
			EventNewWindowFire(FormClassEnum.S_FSYMIO, "SIOTest", ChannelIndex, ViewParam, null);
		}
		private void FSymIOTest_Load(object sender, EventArgs e)
		{
			// Inserting empty subitems at positions 1 to 5 moves any subitems that follow the name
			// up by five, and the write handlers read subitem 6. An item that throws is skipped
			// and the loop continues.
			symbolicSetView1.LoadNCSymbols();
			for (int i = 0; i < symbolicSetView1.Items.Count; i++)
			{
				try
				{
					symbolicSetView1.Items[i].SubItems.Insert(1, new ListViewItem.ListViewSubItem());
					symbolicSetView1.Items[i].SubItems.Insert(2, new ListViewItem.ListViewSubItem());
					symbolicSetView1.Items[i].SubItems.Insert(3, new ListViewItem.ListViewSubItem());
					symbolicSetView1.Items[i].SubItems.Insert(4, new ListViewItem.ListViewSubItem());
					symbolicSetView1.Items[i].SubItems.Insert(5, new ListViewItem.ListViewSubItem());
				}
				catch { }
				symbolicSetView1.Refresh();
				symbolicSetView1.Invalidate();
			}
			if (symbolicSetView1.Items.Count >0)
			{
				// Focusing the first item gives the timer a FocusedItem to mirror as soon as it
				// starts.
				symbolicSetView1.Items[0].Focused = true;
				symbolicSetView1.Items[0].Selected = true;
			}
			TimerEnabled = true;
		}

        /// <summary>
        /// Subitem 6 holds "register.bit". For "12.3" the register is 12, the mask is 2^3 = 8, and
        /// the state is 1 when checked and 0 when unchecked.
        /// </summary>
        private void checkBox1_CheckStateChanged(object sender, EventArgs e)
        {
		    try
			{
				if (SetEnabled)
				{
					// While this access-protection flag is set, nothing is written and only the
					// message is shown.
					if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.PlcAccessGroups.Task12_Somethinginmainacquisitionloop])
					{
						VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc12_SVRC);
						return;
					}
					String[] strArray = symbolicSetView1.Items[SelectedIndex].SubItems[6].Text.Split('.');
					int regNumber = Convert.ToInt32(strArray[0]);
					int bitMask = (int)Math.Pow(2, Convert.ToInt32(strArray[1]));
					int bitState = Convert.ToInt32(checkBox1.Checked);
					AlnoTo.Direct.PLC.Registers.PlcSetBit(regNumber, bitMask, bitState);
				}
			}
			catch (Exception ex)
			{
				VELRETORMessageBox.Show(this, ex.Message);
			}	
		}
		private void BSetButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (SetEnabled)
				{
					if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.PlcAccessGroups.Task12_Somethinginmainacquisitionloop])
					{
						VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc12_SVRC);
						return;
					}
					// Both values are parsed as decimal; text that is not numeric throws, and the
					// catch shows the message.
					int regNumber = Convert.ToInt32(symbolicSetView1.Items[SelectedIndex].SubItems[6].Text);
					int value = Convert.ToInt32(TextBox1.Text);
					AlnoTo.Direct.PLC.Registers.PlcSetReg(regNumber, value);
				}
			}
			catch (Exception ex)
			{
				VELRETORMessageBox.Show(this, ex.Message);
			}
			// Runs even after a failed or blocked write, so the timer resumes refreshing the text.
			TextBoxRefreshEnable = true;
		}
		private void BHexaSetButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (SetEnabled)
				{
					if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.PlcAccessGroups.Task12_Somethinginmainacquisitionloop])
					{
						VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc12_SVRC);
						return;
					}
					int regNumber = Convert.ToInt32(symbolicSetView1.Items[SelectedIndex].SubItems[6].Text);
					// The same path as Set, except that the entered text goes through
					// CMath.HexToInt first.
					int value = Convert.ToInt32(TelmeDor.CMath.HexToInt(TextBox1.Text));
					AlnoTo.Direct.PLC.Registers.PlcSetReg(regNumber, value);
				}
			}
			catch (Exception ex)
			{
				VELRETORMessageBox.Show(this, ex.Message);
			}
			TextBoxRefreshEnable = true;
		}

		private void TextBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			TextBoxRefreshEnable = false;
		}
		#region KeyDown
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// For A to Z the KeyCode value equals the uppercase character code. Focus moves to the
			// first item whose name starts with that uppercase letter, and names starting in
			// lowercase never match.
			if (symbolicSetView1.Focused && (int)Keys.A <= (int)e.KeyCode && (int)e.KeyCode <= (int)Keys.Z)
			{
				char pismeno = Convert.ToChar((Byte)e.KeyCode);
				for (int i = 0; i < symbolicSetView1.Items.Count; i++)
					if (symbolicSetView1.Items[i].SubItems[0].Text[0] == pismeno)
					{	
						symbolicSetView1.Items[i].Focused = true; 
						break;
					}
			}
			base.OnKeyDown(e);
		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Only miSIO1 gets a command handler; the other eight menu items are blank buttons.
		/// </summary>
		private void InitializeComponent()
		{
            this.miSIO1 = new TelmeDor.VelretorMenuItem();
            this.miSIO2 = new TelmeDor.VelretorMenuItem();
            this.miSIO3 = new TelmeDor.VelretorMenuItem();
            this.miSIO4 = new TelmeDor.VelretorMenuItem();
            this.miSIO5 = new TelmeDor.VelretorMenuItem();
            this.miSIO6 = new TelmeDor.VelretorMenuItem();
            this.miSIO7 = new TelmeDor.VelretorMenuItem();
            this.miSIO8 = new TelmeDor.VelretorMenuItem();
            this.miSIO9 = new TelmeDor.VelretorMenuItem();
            this.LSymName = new TelmeDor.VELRETORLabel();
            this.TextBox1 = new TelmeDor.NumericTextBox();
            this.BSetButton = new TelmeDor.VELRETORButton();
            this.BHexaSetButton = new TelmeDor.VELRETORButton();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.symbolicSetView1 = new MelbeDor.SymbolicSetView();
            this.SuspendLayout();
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.miSIO1);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSIO2);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSIO3);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSIO4);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSIO5);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSIO6);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSIO7);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSIO8);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSIO9);
            // 
            // miSIO1
            // 
            this.miSIO1.MenuImage = null;
            this.miSIO1.Text = "New";
            this.miSIO1.Type = TelmeDor.VelretorMenuItem.tItemMode.Button;
            this.miSIO1.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miSIO1_Command);
            // 
            // miSIO2
            // 
            this.miSIO2.MenuImage = null;
            this.miSIO2.Text = "";
            this.miSIO2.Type = TelmeDor.VelretorMenuItem.tItemMode.Button;
            // 
            // miSIO3
            // 
            this.miSIO3.MenuImage = null;
            this.miSIO3.Text = "";
            this.miSIO3.Type = TelmeDor.VelretorMenuItem.tItemMode.Button;
            // 
            // miSIO4
            // 
            this.miSIO4.MenuImage = null;
            this.miSIO4.Text = "";
            this.miSIO4.Type = TelmeDor.VelretorMenuItem.tItemMode.Button;
            // 
            // miSIO5
            // 
            this.miSIO5.MenuImage = null;
            this.miSIO5.Text = "";
            this.miSIO5.Type = TelmeDor.VelretorMenuItem.tItemMode.Button;
            // 
            // miSIO6
            // 
            this.miSIO6.MenuImage = null;
            this.miSIO6.Text = "";
            this.miSIO6.Type = TelmeDor.VelretorMenuItem.tItemMode.Button;
            // 
            // miSIO7
            // 
            this.miSIO7.MenuImage = null;
            this.miSIO7.Text = "";
            this.miSIO7.Type = TelmeDor.VelretorMenuItem.tItemMode.Button;
            // 
            // miSIO8
            // 
            this.miSIO8.MenuImage = null;
            this.miSIO8.Text = "";
            this.miSIO8.Type = TelmeDor.VelretorMenuItem.tItemMode.Button;
            // 
            // miSIO9
            // 
            this.miSIO9.MenuImage = null;
            this.miSIO9.Text = "";
            this.miSIO9.Type = TelmeDor.VelretorMenuItem.tItemMode.Button;
            // 
            // LSymName
            // 
            this.LSymName.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LSymName.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.LSymName.Location = new System.Drawing.Point(61, 412);
            this.LSymName.MultiLine = false;
            this.LSymName.Name = "LSymName";
            this.LSymName.ScrollEnable = false;
            this.LSymName.Size = new System.Drawing.Size(115, 23);
            this.LSymName.TabIndex = 1;
            this.LSymName.Text = "SymName";
            this.LSymName.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCentre;
            this.LSymName.VisibleAllText = true;
            // 
            // TextBox1
            // 
            this.TextBox1.AllEnabled = true;
            this.TextBox1.Location = new System.Drawing.Point(217, 412);
            this.TextBox1.Name = "TextBox1";
            this.TextBox1.Size = new System.Drawing.Size(101, 23);
            this.TextBox1.TabIndex = 2;
            this.TextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox1_KeyPress);
            // 
            // BSetButton
            // 
            this.BSetButton.BorderColor = System.Drawing.SystemColors.GrayText;
            this.BSetButton.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.BSetButton.GlyphImage = null;
            this.BSetButton.ImageChangeClick = true;
            this.BSetButton.ImageChecked = false;
            this.BSetButton.ImageFromTwoBitmap = false;
            this.BSetButton.ImageNextText = false;
            this.BSetButton.Location = new System.Drawing.Point(359, 412);
            this.BSetButton.Multiline = false;
            this.BSetButton.Name = "BSetButton";
            this.BSetButton.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.BSetButton.Size = new System.Drawing.Size(89, 23);
            this.BSetButton.TabIndex = 3;
            this.BSetButton.Text = "Set";
            this.BSetButton.VisibleFocus = true;
            this.BSetButton.Click += new System.EventHandler(this.BSetButton_Click);
            // 
            // BHexaSetButton
            // 
            this.BHexaSetButton.BorderColor = System.Drawing.SystemColors.GrayText;
            this.BHexaSetButton.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.BHexaSetButton.GlyphImage = null;
            this.BHexaSetButton.ImageChangeClick = true;
            this.BHexaSetButton.ImageChecked = false;
            this.BHexaSetButton.ImageFromTwoBitmap = false;
            this.BHexaSetButton.ImageNextText = false;
            this.BHexaSetButton.Location = new System.Drawing.Point(489, 412);
            this.BHexaSetButton.Multiline = false;
            this.BHexaSetButton.Name = "BHexaSetButton";
            this.BHexaSetButton.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.BHexaSetButton.Size = new System.Drawing.Size(89, 23);
            this.BHexaSetButton.TabIndex = 4;
            this.BHexaSetButton.Text = "Hex set";
            this.BHexaSetButton.VisibleFocus = true;
            this.BHexaSetButton.Click += new System.EventHandler(this.BHexaSetButton_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(217, 412);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(23, 23);
            this.checkBox1.TabIndex = 5;
            this.checkBox1.CheckStateChanged += new System.EventHandler(this.checkBox1_CheckStateChanged);
            // 
            // symbolicSetView1
            // 
            this.symbolicSetView1.FullRowSelect = true;
            this.symbolicSetView1.Location = new System.Drawing.Point(0, 0);
            this.symbolicSetView1.Name = "symbolicSetView1";
            this.symbolicSetView1.Size = new System.Drawing.Size(635, 386);
            this.symbolicSetView1.TabIndex = 0;
            // 
            // FSymIOTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ClientPanel.Controls.Add(this.checkBox1);
            this.ClientPanel.Controls.Add(this.BHexaSetButton);
            this.ClientPanel.Controls.Add(this.BSetButton);
            this.ClientPanel.Controls.Add(this.TextBox1);
            this.ClientPanel.Controls.Add(this.LSymName);
            this.ClientPanel.Controls.Add(this.symbolicSetView1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FSymIOTest";
            this.Text = "FSymIOTest";
            this.Load += new System.EventHandler(this.FSymIOTest_Load);
            this.ResumeLayout(false);

		}		
		#endregion
	}

	#region Vypocty indexu ------------------------------------------
	/// <summary>
	/// Tracks which of a fixed number of indices have been marked. Marking an index twice counts
	/// once, and an index outside 0 to width-1 throws.
	/// </summary>
	internal class IndexReady
	{
		private bool[] arr;
		private int counter;

		public IndexReady(int width)
		{
			Resize(width);
		}
		/// <summary>
		/// Allocates a fresh array, so all earlier marks are lost.
		/// </summary>
		public void Resize(int width)
		{
			arr = new bool[width];
			Reset();
		}
		public void Reset()
		{
			for (int i = 0; i < arr.Length; i++)
				arr[i] = false;
			counter = 0;
		}
		/// <summary>
		/// With width 3, AddPoint(0), AddPoint(0) and AddPoint(2) return false with the counter at
		/// 2; AddPoint(1) then returns true, and every later call keeps returning true until Reset.
		/// </summary>
		public bool AddPoint(int index)
		{
			if (!arr[index])
			{
				arr[index] = true;
				counter++;
			}
			return counter == arr.Length;
		}
	}
	#endregion
}
