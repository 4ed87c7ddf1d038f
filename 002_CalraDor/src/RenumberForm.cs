/*
 * A dialog that collects a starting number, a step and an option for a trailing blank. On OK it
 * asks the owning editor panel to renumber its text with the letter N. The start and step are
 * static, so each new dialog shows the values last used. A constructor records either a form owner
 * or a panel owner. OnLoad centres the dialog on that owner and links its soft-key menu to the
 * owner's menu, and OnClosed shows the owner again. The text boxes are parsed when they lose
 * focus, and every OK path forces that parse before renumbering.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using TelmeDor;
using static TelmeDor.Config;

namespace CalraDor
{
    /// <summary>
    /// Dialog that renumbers lines of the owning editor panel; works from either a VELRETORForm or
    /// a VELRETORFormPanel owner and is driven by the buttons, keys or the soft-key menu.
    /// </summary>
    public class RenumberForm : VELRETORFormBase
	{
        /// <summary>
        /// These static fields are shared by all instances and outlive each dialog. Init copies
        /// them back into the text boxes, so a second dialog opens with the previous start and
        /// step.
        /// </summary>
        static int istart = 10;
		static int istep = 1;

		private VELRETORForm parentForm;
		/// <summary>
		/// These offsets hold the top-level window's Left and Top. They are added to a panel's
		/// Location, which is relative to its container, to get a screen position.
		/// </summary>
		int offx;
		int offy;

		public RenumberForm(VELRETORForm parent)
		{
			Init();

			parentForm = parent;
			ParentPanel = null;
			if (parentForm != null)
			{
				// Centres the dialog on the owner. For example, an owner at X 100 with width 500
				// and a dialog width of 268 gives 100 + (500 - 268) / 2 = 216.
				Location = new Point(parentForm.Location.X + (parentForm.Width - Width) / 2, parentForm.Location.Y + (parentForm.Height - Height) / 2);
			}
		}

		public RenumberForm(VELRETORFormPanel parent)
		{
			Init();

			parentForm = null;
			ParentPanel = parent;
			if (ParentPanel != null && ParentPanel.TopLevelControl != null)
			{
				offx = ParentPanel.TopLevelControl.Left;
				offy = ParentPanel.TopLevelControl.Top;
			}
			if (ParentPanel != null)
			{
				Location = new Point(ParentPanel.Location.X + (ParentPanel.Width - Width) / 2 + offx, ParentPanel.Location.Y + (ParentPanel.Height - Height) / 2 + offy);
			}
		}

		private void Init()
		{
			InitializeComponent();

			Text = ResourceMain.Renumbering;
			labelCharname.Text = ResourceMain.RenumberingChar;
			labelNStart.Text = ResourceMain.RenumberingStart;
			labelNStep.Text = ResourceMain.RenumberingStep;
			labelSpace.Text = ResourceMain.RenumberingBlank;
			buttonCancel.Text = ResourceMain.miCancel;
			miCancel.Text = ResourceMain.miCancel;
			buttonOk.Text = ResourceMain.miOK;
			miOk.Text = ResourceMain.miOK;

			BackColor = Display.ColorActiveForm;
			ForeColor = Display.ColorActiveText;
			labelChar.BackColor = this.BackColor;
			labelChar.ForeColor = this.ForeColor;
			labelCharname.BackColor = this.BackColor;
			labelCharname.ForeColor = this.ForeColor;
			labelNStart.BackColor = this.BackColor;
			labelNStart.ForeColor = this.ForeColor;
			labelNStep.BackColor = this.BackColor;
			labelNStep.ForeColor = this.ForeColor;
			labelSpace.BackColor = this.BackColor;
			labelSpace.ForeColor = this.ForeColor;
			textBoxStart.BackColor = Display.ColorEditBack;
			textBoxStart.ForeColor = Display.ColorEditText;
			textBoxStep.BackColor = Display.ColorEditBack;
			textBoxStep.ForeColor = Display.ColorEditText;
			checkBoxSpace.BackColor = BackColor;
			checkBoxSpace.ForeColor = ForeColor;

			buttonOk.BackColor = this.BackColor;
			buttonOk.ForeColor = this.ForeColor;
			buttonOk.BorderColor = Display.ColorActiveBorder;
			buttonOk.ButtonImage = Display.ButtonEnterBmp;
			buttonCancel.BackColor = this.BackColor;
			buttonCancel.ForeColor = this.ForeColor;
			buttonCancel.BorderColor = Display.ColorActiveBorder;
			buttonCancel.ButtonImage = Display.ButtonEscBmp;

			skeyAllMenu.ButtonBackColor = Display.ColorMenuBack;
			skeyAllMenu.ButtonBorderColor = Display.ColorMenuBorder;
			skeyAllMenu.ButtonForeColor = Display.ColorMenuFore;
			skeyAllMenu.ButtonSelectedColor = Display.ColorMenuSelect;

			// This overrides the designer's "10" and "1" with the stored static values.
			textBoxStart.Text = istart.ToString();
			textBoxStep.Text = istep.ToString();

			EnabledTopMost = true;
		}

		protected override void OnLoad(System.EventArgs e)
		{
			// Placement is worked out again with the offsets reset to zero. The dialog therefore
			// sits on the owner's position at the time it is shown, not at the time it was built.
			offx = 0;
			offy = 0;
			if (parentForm != null)
			{
				Location = new Point(parentForm.Location.X + (parentForm.Width - Width) / 2, parentForm.Location.Y + (parentForm.Height - Height) / 2);
			}
			if (ParentPanel != null)
			{
				if (ParentPanel.TopLevelControl != null)
				{
					offx = ParentPanel.TopLevelControl.Left;
					offy = ParentPanel.TopLevelControl.Top;
				}
				Location = new Point(ParentPanel.Location.X + (ParentPanel.Width - Width) / 2 + offx, ParentPanel.Location.Y + (ParentPanel.Height - Height) / 2 + offy);
			}
			skeyAllMenu.ThisForm = this;
			skeyAllMenu.ParentForm = parentForm;
			skeyAllMenu.ParentPanel = ParentPanel;
			// The soft-key form comes from whichever owner is set. ParentMenu is filled from the
			// owner's active menu only if it is still empty.
			if (parentForm != null)
			{
				softkeyForm = parentForm.softkeyForm;
				if (skeyAllMenu.ParentMenu == null)
				{
					skeyAllMenu.ParentMenu = parentForm.skeyAllMenu.ActiveMenu;
				}
			}
			if (ParentPanel != null)
			{
				softkeyForm = ParentPanel.softkeyForm;
				if (skeyAllMenu.ParentMenu == null)
				{
					skeyAllMenu.ParentMenu = ParentPanel.skeyAllMenu.ActiveMenu;
				}
			}
			if (softkeyForm != null)
			{
				// From here the shared soft-key bar shows this dialog's menu until the owner is
				// shown again.
				softkeyForm.softkey.Menu = skeyAllMenu;
			}
			base.OnLoad(e);
		}

		protected override void OnClosed(System.EventArgs e)
		{
			buttonOk.ButtonImage = null;
			buttonCancel.ButtonImage = null;
			// A form owner takes precedence over a panel owner. An owner marked DisposedForm is
			// not re-shown.
			if (skeyAllMenu.ParentForm != null && !skeyAllMenu.ParentForm.DisposedForm)
			{
				skeyAllMenu.ParentForm.ShowWindow();
			}
			else if (skeyAllMenu.ParentPanel != null && !skeyAllMenu.ParentPanel.DisposedForm)
			{
				skeyAllMenu.ParentPanel.ShowWindow();
			}
			base.OnClosed(e);
		}

		private void miOk_Command()
		{
			// When OK comes from the menu or the Enter key, the focused box has not yet lost
			// focus. Its text is parsed here so the static value is current.
			if (textBoxStart.Focused)
			{
				textBoxStart_LostFocus(null, null);
			}
			if (textBoxStep.Focused)
			{
				textBoxStep_LostFocus(null, null);
			}
			string spacechar = "";
			if (checkBoxSpace.Checked)
			{
				spacechar = " ";
			}
			if (ParentPanel != null)
			{
				// Only EditorWnd and BigEditorWnd owners are renumbered. With any other owner, OK
				// just closes. The 'N' matches the fixed labelChar text.
				if (ParentPanel is EditorWnd)
				{
					(ParentPanel as EditorWnd).TextRenumbering('N', spacechar, istart, istep);
				}
				else if (ParentPanel is BigEditorWnd)
				{
					(ParentPanel as BigEditorWnd).TextRenumbering('N', spacechar, istart, istep);
				}
			}
			Close();
		}

		private void miCancel_Command()
		{
			Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// Both boxes are parsed unconditionally here. miOk_Command then parses again only
			// whichever box is focused.
			textBoxStart_LostFocus(null, null);
			textBoxStep_LostFocus(null, null);
			miOk_Command();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			miCancel_Command();
		}

		private void textBoxStart_LostFocus(object sender, System.EventArgs e)
		{
			try
			{
				// Empty text resets the start to 10 and rewrites the box. Text that
				// Convert.ToInt32 rejects, such as "abc", or a value beyond the Int32 range
				// throws. That exception is caught and gives the same default. "-5" parses and is
				// kept.
				if (textBoxStart.Text.Length > 0)
				{
					istart = System.Convert.ToInt32(textBoxStart.Text);
				}
				else
				{
					istart = 10;
					textBoxStart.Text = "10";
				}
			}
			catch
			{
				istart = 10;
				textBoxStart.Text = "10";
			}
		}

		private void textBoxStep_LostFocus(object sender, System.EventArgs e)
		{
			try
			{
				// The same rules apply as for the start value, but the default is 1.
				if (textBoxStep.Text.Length > 0)
				{
					istep = System.Convert.ToInt32(textBoxStep.Text);
				}
				else
				{
					istep = 1;
					textBoxStep.Text = "1";
				}
			}
			catch
			{
				istep = 1;
				textBoxStep.Text = "1";
			}
		}

		/// <summary>
		/// This one handler serves both text boxes, the check box and both buttons. Space acts only
		/// when a button has focus. Escape closes the dialog but still falls through and is
		/// forwarded to the soft-key form.
		/// </summary>
		private void textBoxStart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Space)
			{
				if (sender == buttonCancel)
				{
					miCancel_Command();
				}
				if (sender == buttonOk)
				{
					miOk_Command();
				}
			}
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				Close();
			}
			// Enter confirms from every control except Cancel, and returns so that it is not
			// forwarded. Enter on Cancel goes to the soft-key form instead.
			if (e.KeyCode == System.Windows.Forms.Keys.Enter && sender != buttonCancel)
			{
				miOk_Command();
				return;
			}
			// Keys the dialog does not consume are passed on so the soft-key form can act on them.
			if (softkeyForm != null)
			{
				softkeyForm.OnKeyDown(sender, e);
			}
		}

		private void textBoxStart_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (softkeyForm != null)
			{
				softkeyForm.OnKeyUp(sender, e);
			}
		}

		/// <summary> Required designer variable. </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> Clean up any resources being used. </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the two Btn instances created with it, so disposing it releases
			// them.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private System.Windows.Forms.Label labelCharname;
		private System.Windows.Forms.Label labelChar;
		private System.Windows.Forms.Label labelNStart;
		private System.Windows.Forms.Label labelNStep;
		private System.Windows.Forms.Label labelSpace;
		private NumericTextBox textBoxStart;
		private NumericTextBox textBoxStep;
		private System.Windows.Forms.CheckBox checkBoxSpace;

		private Btn buttonOk;
		private Btn buttonCancel;

		private VelretorMenuItem miOk;
		private VelretorMenuItem miCancel;
		/// <summary>
		/// mi2 and mi3 have empty text and no Command handler. They are added to the menu after OK
		/// and Cancel.
		/// </summary>
		private VelretorMenuItem mi2;
		 private VelretorMenuItem mi3;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.labelCharname = new System.Windows.Forms.Label();
			this.labelChar = new System.Windows.Forms.Label();
			this.labelNStart = new System.Windows.Forms.Label();
			this.labelNStep = new System.Windows.Forms.Label();
			this.labelSpace = new System.Windows.Forms.Label();
			this.textBoxStart = new NumericTextBox();
			this.textBoxStep = new NumericTextBox();
			this.checkBoxSpace = new System.Windows.Forms.CheckBox();
			this.buttonOk = new Btn(components);
			this.buttonCancel = new Btn(components);
			this.miOk = new VelretorMenuItem();
			this.miCancel = new VelretorMenuItem();
			this.mi2 = new VelretorMenuItem();
			this.mi3 = new VelretorMenuItem();
			SuspendLayout();
			// 
			// mainMenuVelretor
			// 
			this.mainMenuVELRETOR.MenuItems.Add(miOk);
			this.mainMenuVELRETOR.MenuItems.Add(miCancel);
			this.mainMenuVELRETOR.MenuItems.Add(mi2);
			this.mainMenuVELRETOR.MenuItems.Add(mi3);
			// 
			// labelCharname
			// 
			this.labelCharname.Font = new Font(FontNameForm, 12F, FontStyle.Regular);
			this.labelCharname.Location = new Point(2, 10);
			this.labelCharname.Name = "labelCharname";
			this.labelCharname.Size = new Size(178, 20);
			this.labelCharname.Text = "Character:";
			// 
			// labelChar
			// 
			this.labelChar.Font = new Font(FontNameForm, 12F, FontStyle.Regular);
			this.labelChar.Location = new Point(180, 10);
			this.labelChar.Name = "labelChar";
			this.labelChar.Size = new Size(80, 20);
			this.labelChar.Text = "N";
			// 
			// labelNStart
			// 
			this.labelNStart.Font = new Font(FontNameForm, 12F, FontStyle.Regular);
			this.labelNStart.Location = new Point(2, 42);
			this.labelNStart.Name = "labelNStart";
			this.labelNStart.Size = new Size(178, 20);
			this.labelNStart.Text = "Starting prog. number:";
			// 
			// labelNStep
			// 
			this.labelNStep.Font = new Font(FontNameForm, 12F, FontStyle.Regular);
			this.labelNStep.Location = new Point(2, 74);
			this.labelNStep.Name = "labelNStep";
			this.labelNStep.Size = new Size(178, 20);
			this.labelNStep.Text = "Escapement:";
			// 
			// labelSpace
			// 
			this.labelSpace.Font = new Font(FontNameForm, 12F, FontStyle.Regular);
			this.labelSpace.Location = new Point(2, 108);
			this.labelSpace.Name = "labelSpace";
			this.labelSpace.Size = new Size(178, 20);
			this.labelSpace.Text = "Blank char at the end:";
			// 
			// textBoxStart
			// 
			this.textBoxStart.Font = new Font(FontNameForm, 12F, FontStyle.Regular);
			this.textBoxStart.Location = new Point(180, 42);
			this.textBoxStart.Name = "textBoxStart";
			this.textBoxStart.Size = new Size(80, 20);
			this.textBoxStart.TabIndex = 9;
			this.textBoxStart.Text = "10";
			this.textBoxStart.VisibleDecimal = false;
			this.textBoxStart.LostFocus += new System.EventHandler(this.textBoxStart_LostFocus);
			this.textBoxStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyDown);
			this.textBoxStart.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyUp);
			// 
			// textBoxStep
			// 
			this.textBoxStep.Font = new Font(FontNameForm, 12F, FontStyle.Regular);
			this.textBoxStep.Location = new Point(180, 74);
			this.textBoxStep.Name = "textBoxStep";
			this.textBoxStep.Size = new Size(80, 20);
			this.textBoxStep.TabIndex = 10;
			this.textBoxStep.Text = "1";
			this.textBoxStep.VisibleDecimal = false;
			this.textBoxStep.LostFocus += new System.EventHandler(this.textBoxStep_LostFocus);
			this.textBoxStep.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyDown);
			this.textBoxStep.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyUp);
			// 
			// checkBoxSpace
			// 
			this.checkBoxSpace.Font = new Font(FontNameForm, 12F, FontStyle.Regular);
			this.checkBoxSpace.Location = new Point(180, 108);
			this.checkBoxSpace.Name = "checkBoxSpace";
			this.checkBoxSpace.Size = new Size(80, 20);
			this.checkBoxSpace.TabIndex = 11;
			this.checkBoxSpace.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyUp);
			this.checkBoxSpace.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyDown);
			// 
			// buttonOk
			// 
			this.buttonOk.BorderColor = SystemColors.ControlLight;
			this.buttonOk.ButtonImage = null;
			this.buttonOk.Font = new Font(FontNameForm, 12F, FontStyle.Regular);
			this.buttonOk.InactiveBackColor = SystemColors.ControlLight;
			this.buttonOk.InactiveBorderColor = SystemColors.ControlLight;
			this.buttonOk.InactiveForeColor = SystemColors.GrayText;
			this.buttonOk.Location = new Point(20, 140);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.SelectedBackColor = SystemColors.Highlight;
			this.buttonOk.SelectedForeColor = SystemColors.HighlightText;
			this.buttonOk.Size = new Size(100, 40);
			this.buttonOk.StayDown = false;
			this.buttonOk.TabIndex = 12;
			this.buttonOk.Text = "Ok";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			this.buttonOk.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyUp);
			this.buttonOk.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyDown);
			// 
			// buttonCancel
			// 
			this.buttonCancel.BorderColor = SystemColors.ControlLight;
			this.buttonCancel.ButtonImage = null;
			this.buttonCancel.Font = new Font(FontNameForm, 12F, FontStyle.Regular);
			this.buttonCancel.InactiveBackColor = SystemColors.ControlLight;
			this.buttonCancel.InactiveBorderColor = SystemColors.ControlLight;
			this.buttonCancel.InactiveForeColor = SystemColors.GrayText;
			this.buttonCancel.Location = new Point(150, 140);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.SelectedBackColor = SystemColors.Highlight;
			this.buttonCancel.SelectedForeColor = SystemColors.HighlightText;
			this.buttonCancel.Size = new Size(100, 40);
			this.buttonCancel.StayDown = false;
			this.buttonCancel.TabIndex = 13;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.buttonCancel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyUp);
			this.buttonCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStart_KeyDown);
			// 
			// miOk
			// 
			this.miOk.MenuImage = null;
			this.miOk.Text = "Ok";
			this.miOk.Type = VelretorMenuItem.tItemMode.UserCommand;
			this.miOk.Command += new VelretorMenuItem.tCommand(this.miOk_Command);
			// 
			// miCancel
			// 
			this.miCancel.MenuImage = null;
			this.miCancel.Text = "Cancel";
			this.miCancel.Type = VelretorMenuItem.tItemMode.UserCommand;
			this.miCancel.Command += new VelretorMenuItem.tCommand(this.miCancel_Command);
			// 
			// mi2
			// 
			this.mi2.MenuImage = null;
			this.mi2.Text = "";
			this.mi2.Type = VelretorMenuItem.tItemMode.UserCommand;
			// 
			// mi3
			// 
			this.mi3.MenuImage = null;
			this.mi3.Text = "";
			this.mi3.Type = VelretorMenuItem.tItemMode.UserCommand;
			// 
			// RenumberForm
			// 
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(268, 190);
			Controls.Add(buttonCancel);
			Controls.Add(buttonOk);
			Controls.Add(checkBoxSpace);
			Controls.Add(textBoxStep);
			Controls.Add(textBoxStart);
			Controls.Add(labelSpace);
			Controls.Add(labelNStep);
			Controls.Add(labelNStart);
			Controls.Add(labelChar);
			Controls.Add(labelCharname);
			Font = new Font(FontNameForm, 12F, FontStyle.Regular);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "RenumberForm";
			Text = "Renumbering";
			ResumeLayout(false);

		}
		#endregion
	}
}
