/*
 * A WinForms control that shows a row of function-key buttons for the items of a SoftkeyMenu's
 * active menu and turns clicks and F1–F10 presses into menu actions. The row has a left edge
 * button (F11, back to the general menu), the numbered keys split into two halves with a narrow
 * ESC button between them, and a right edge button (F12, the operation menu). Assigning Menu
 * copies the menu's colors and appends a close item. ChangeText then writes labels onto the keys,
 * paging with "<<" and ">>" when there are more items than keys. ButtonAction and
 * CreateUpDownEvent map a key index back to a menu item through the same paging offset and
 * right-aligned placement. State shared across these paths is softMenu, the per-menu ButtonOffset,
 * bCtrl from the last key event, and the bMouseButton and bWasClick pair.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using AlnoTo;

namespace TelmeDor
{
	/// <summary>
	/// Child buttons are created in the constructor and rebuilt when NumOfKeys changes, so most
	/// members can assume softKeyButtons, escButton, f11Button and f12Button exist. Layout is
	/// recomputed on every real size change.
	/// </summary>
	public class SoftKey : Control
	{

		#region Atributes
		/// <summary>
		/// Default key colors are derived from the system menu color: the back color is scaled to
		/// 3/4 and the border to 83/100 per channel, so a channel of 240 gives 180 and 199. These
		/// hold until a Menu is assigned.
		/// </summary>
		Color fButtonBackColor   = Color.FromArgb(SystemColors.Menu.R*3/4, SystemColors.Menu.G*3/4, SystemColors.Menu.B*3/4);
		Color fButtonForeColor   = SystemColors.MenuText;
		Color fButtonSelectColor = Color.White;
		Color fButtonBorderColor = Color.FromArgb(SystemColors.Menu.R*83/100, SystemColors.Menu.G*83/100, SystemColors.Menu.B*83/100);

		/// <summary>
		/// Colors for the ESC, F11 and F12 buttons, and for all keys while the operation (F12) menu
		/// is active. The defaults keep the menu red, halve or two-thirds the green, and drop blue.
		/// </summary>
		Color fButtonBackColorF12 = Color.FromArgb(SystemColors.Menu.R, SystemColors.Menu.G/2, 0);
		Color fButtonForeColorF12 = SystemColors.MenuText;
		Color fButtonSelectColorF12 = Color.White;
		Color fButtonBackSelectColorF12 = Color.Empty;
		Color fButtonBorderColorF12 = Color.FromArgb(SystemColors.Menu.R, SystemColors.Menu.G*2/3, 0);
		/// <summary>
		/// Number of numbered keys. Key index i is labelled F(i+1), and the keyboard handlers map
		/// F1..F10 to indexes 0..9.
		/// </summary>
		int fNumOfKeys = 10;

		/// <summary>
		/// Recomputed from the control's size by CreateButtons and ResizeButtons; the initial
		/// values are only placeholders.
		/// </summary>
		int buttonWidthValue     = 40;
		int buttonHeightValue    = 40;

		int fHorizontalOffset =  3;
		int fVerticalOffset   =  3;
		/// <summary>
		/// Ctrl state from the latest key event. When it is set, the paging keys scroll by one item
		/// instead of a page, and this also applies to mouse clicks that follow the key event.
		/// </summary>
		bool bCtrl = false;

		SoftKeyButton[]  softKeyButtons = null;
		VELRETORButton escButton = null;
		VELRETORButton f11Button = null;
		VELRETORButton f12Button = null;

		/// <summary>
		/// Set by ButtonClick so that Button_MouseUp does not fire FireUp a second time for a press
		/// that Click already handled.
		/// </summary>
		bool bWasClick = false;
		/// <summary>
		/// Cleared by a right mouse press so that the following Click on a key acts as Escape. It
		/// is set again on the next left press.
		/// </summary>
		bool bMouseButton = true;
		/// <summary>
		/// Close item appended to the assigned menu. The Menu setter replaces it with a fresh
		/// instance whenever it adds one.
		/// </summary>
		VelretorMenuItem miClose = new VelretorMenuItem();
		SoftkeyMenu  softMenu;
		/// <summary>
		/// Paging offset used when the active menu is missing or empty. Otherwise ButtonOffset is
		/// kept on the first item of the active menu.
		/// </summary>
		int MainButtonOffset = 0;
		int FullWidth;
		int oldWidth;
		int oldHeight;

		/// <summary>
		/// Factor that shrinks the font of the ESC, F11 and F12 buttons relative to the control
		/// font.
		/// </summary>
		float fFontReduce = 0.8f;

		/// <summary>
		/// The handler delegates are kept in fields so that DeleteButtons can unsubscribe the same
		/// instances it subscribed.
		/// </summary>
		KeyEventHandler  eOnKeyDown;
		KeyEventHandler  eOnKeyUp;
		EventHandler     eButtonClick;
		EventHandler     eButtonEscClick;
		EventHandler     eButtonF11Click;
		EventHandler     eButtonF12Click;

		System.ComponentModel.IContainer components;

		#endregion Atributes
		#region Constructor

		/// <summary>
		/// The delegates must exist before CreateButtons runs, because CreateButtons subscribes
		/// them to every child button.
		/// </summary>
		public SoftKey() 
		{
			miClose.Text = ResourceDirectory.miClose;
			eButtonClick    = new EventHandler(ButtonClick);
			eOnKeyDown      = new KeyEventHandler(OnKeyDown);
			eOnKeyUp        = new KeyEventHandler(OnKeyUp);
			eButtonEscClick = new EventHandler(ButtonEscClick);
			eButtonF11Click = new EventHandler(ButtonF11Click);
			eButtonF12Click = new EventHandler(ButtonF12Click);
			Name="Softkey";
			CreateButtons();
		}

		#endregion Constructor
		#region Getters and Setters for Properties

		/// <summary>
		/// Assigning null is ignored. A non-null menu is only accepted once buttons exist. The
		/// menu's colors become the control's stored colors, so they survive a later rebuild
		/// through NumOfKeys.
		/// </summary>
		public SoftkeyMenu Menu
		{	
			get { return softMenu; }
			set { if (value != null) {
					if (softKeyButtons == null) return;

					softMenu = value;
					// The close item is appended only when the menu asks for it and its last item
					// does not already carry the close text, so assigning the same menu twice does
					// not add a second close item.
					if (softMenu.MenuValue != null && softMenu.CloseLetItBe) {
						if (softMenu.MenuValue.MenuItems.Count == 0 ||
							softMenu.MenuValue.MenuItems[softMenu.MenuValue.MenuItems.Count - 1].Text != ResourceDirectory.miClose) {
							miClose = new VelretorMenuItem();
							softMenu.MenuValue.MenuItems.Add (miClose);
							miClose.Text = ResourceDirectory.miClose;
							miClose.Command += new VelretorMenuItem.tCommand (miClose_Command);
							miClose.Click += new EventHandler (miClose_Click);
							// Both the form check and the panel check can disable the item. Each
							// requires the owner to have saved windows and the freezing option to
							// be on.
							if (softMenu.ThisForm != null && softMenu.ThisForm.SavedWindows && Config.EnabledFreezingSaveWindows)
								miClose.Enabled = false;
							if (softMenu.ThisPanel != null && softMenu.ThisPanel.SavedWindows && Config.EnabledFreezingSaveWindows)
								miClose.Enabled = false;
						} else if (softMenu.MenuValue.MenuItems.Count > 0 &&
							softMenu.MenuValue.MenuItems[softMenu.MenuValue.MenuItems.Count - 1].Text == miClose.Text) {
							if (softMenu.ThisForm != null && softMenu.ThisForm.SavedWindows && Config.EnabledFreezingSaveWindows)
								softMenu.MenuValue.MenuItems[softMenu.MenuValue.MenuItems.Count - 1].Enabled = false;
							if (softMenu.ThisPanel != null && softMenu.ThisPanel.SavedWindows && Config.EnabledFreezingSaveWindows)
								softMenu.MenuValue.MenuItems[softMenu.MenuValue.MenuItems.Count - 1].Enabled = false;
						}
					}

					// Copies the normal colors to every key, then the F12 color set to ESC, F11
					// and F12. fButtonSelectColorF12 is still the previous value when escButton is
					// colored, and the new value when F11 and F12 are colored.
					fButtonBackColor = softMenu.ButtonBackColor;
					fButtonBorderColor = softMenu.ButtonBorderColor;
					fButtonForeColor = softMenu.ButtonForeColor;
					fButtonSelectColor = softMenu.ButtonSelectedColor;
					foreach(SoftKeyButton button in softKeyButtons) {
						button.SetColors (fButtonBackColor, fButtonForeColor, fButtonBorderColor, fButtonSelectColor);
					}	
					escButton.SetColors (softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12, softMenu.ButtonBorderColorF12, fButtonSelectColorF12, fButtonBackSelectColorF12);
					fButtonBackColorF12 = softMenu.ButtonBackColorF12;
					fButtonBorderColorF12 = softMenu.ButtonBorderColorF12;
					fButtonForeColorF12 = softMenu.ButtonForeColorF12;
					fButtonSelectColorF12 = softMenu.ButtonSelectedColorF12;
					fButtonBackSelectColorF12 = softMenu.ButtonSelectedBackColorF12;
					f11Button.SetColors (softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12, softMenu.ButtonBorderColorF12, fButtonSelectColorF12, fButtonBackSelectColorF12);
					f12Button.SetColors (softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12, softMenu.ButtonBorderColorF12, fButtonSelectColorF12, fButtonBackSelectColorF12);
					ChangeText();
				}
			}
		}

		/// <summary>
		/// Returns true only when the given item is the first item of the active menu. A missing
		/// menu, a missing active menu or an empty active menu yields false.
		/// </summary>
		public bool GetFirstMenuItem (VelretorMenuItem miitem)
		{
			bool bFirst = false;
			if (softMenu != null && softMenu.ActiveMenu != null  && softMenu.ActiveMenu.MenuItems.Count > 0) {
				bFirst = (softMenu.ActiveMenu.MenuItems[0] == miitem);
			}
			return bFirst;
		}

		void miClose_Command ()
		{
		}

		/// <summary>
		/// Closes whichever of the owning form and panel is set. When both are set, both are
		/// closed.
		/// </summary>
		void miClose_Click (object sender, EventArgs e)
		{
			if (softMenu != null && softMenu.ThisForm != null)
				softMenu.ThisForm.Close();
			if (softMenu != null && softMenu.ThisPanel != null)
				softMenu.ThisPanel.Close();
		}

		public Menu GetActiveMenu {
			get { if (softMenu != null) return  softMenu.ActiveMenu; return null; }
		}
		/// <summary>
		/// These color setters write the value back to the assigned menu, then to every key and to
		/// ESC. F11 and F12 keep their own colors.
		/// </summary>
		public  Color ButtonBackColor 
		{	
			get { return fButtonBackColor; }
			set { fButtonBackColor = value; 
				  if (Menu != null)   Menu.ButtonBackColor = fButtonBackColor;
				  foreach(SoftKeyButton button in softKeyButtons) {
					  button.BackColor = fButtonBackColor;
				  }	
				  escButton.BackColor = fButtonBackColor;
			}
		}

		public  Color ButtonForeColor 
		{	
			get { return fButtonForeColor; }
			set { fButtonForeColor = value; 
				  if (Menu != null)   Menu.ButtonForeColor = fButtonForeColor;
				  foreach(SoftKeyButton button in softKeyButtons) {
					  button.ForeColor = fButtonForeColor;
				  }
				  escButton.ForeColor = fButtonForeColor;
			}
		}

		public  Color ButtonSelectColor 
		{	
			get { return fButtonSelectColor; }
			set { fButtonSelectColor = value; 
				  if (Menu != null)   Menu.ButtonSelectedColor = fButtonSelectColor;
				  foreach(SoftKeyButton button in softKeyButtons) {
					  button.SelectedColor = fButtonSelectColor;
				  }	
				  escButton.SelectedColor = fButtonSelectColor;
			}
		}

		public  Color ButtonBorderColor 
		{	
			get { return fButtonBorderColor; }
			set { fButtonBorderColor = value; 
				  if (Menu != null)   Menu.ButtonBorderColor = fButtonBorderColor;
				  foreach(SoftKeyButton button in softKeyButtons) {
					  button.BorderColor = fButtonBorderColor;
				  }
				  escButton.BorderColor = fButtonBorderColor;
			}
		}

		/// <summary>
		/// Pushes the offset to every key and repaints only on a change. The same applies to
		/// VerticalOffset.
		/// </summary>
		public int HorizontalOffset
		{
			get { return fHorizontalOffset; }
			set { if (fHorizontalOffset != value) {
				    fHorizontalOffset = value;
					foreach(SoftKeyButton button in softKeyButtons) {
						button.HorizontalOffset = value;
					}
					Invalidate();
				}
			}
		}

		public int VerticalOffset
		{
			get { return fVerticalOffset; }
			set { if (fVerticalOffset != value) {
					fVerticalOffset = value;
					foreach(SoftKeyButton button in softKeyButtons) {
						button.VerticalOffset = value;
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Keys get the font as given. ESC, F11 and F12 get a copy reduced by fFontReduce unless
		/// that would be 4 points or less: 10pt gives 8pt, while 5pt gives 4.0, which is not above
		/// 4, so those buttons keep 5pt.
		/// </summary>
		public override Font Font 
		{
			get {
				  return base.Font;
			}
			set {
				if ((!Font.Equals(value) ||
					(escButton != null && !escButton.Font.Equals(value)))) {
					base.Font = value;
					foreach(SoftKeyButton button in softKeyButtons) {
						button.Font = value;
					}

					if(value.Size * fFontReduce > 4)
					{
						escButton.Font = new Font(value.Name, value.Size * fFontReduce, value.Style);
					}
					else
					{
						escButton.Font = value;
					}
					f11Button.Font = escButton.Font;
					f12Button.Font = escButton.Font;
				}
			}
		}

		/// <summary>
		/// Paging offset of the active menu. It is stored on its first item, cast to
		/// VelretorMenuItem, so each submenu remembers its own page. It falls back to
		/// MainButtonOffset when there is no active menu or it is empty.
		/// </summary>
		int ButtonOffset {
			get {
					if (softMenu == null || softMenu.ActiveMenu == null || softMenu.ActiveMenu.MenuItems.Count == 0)
						return MainButtonOffset;
					return ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[0]).ButtonOffset;
				}
			set {
					if (softMenu == null || softMenu.ActiveMenu == null || softMenu.ActiveMenu.MenuItems.Count == 0) {
						MainButtonOffset = value;
						return;
					}
					((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[0]).ButtonOffset = value;
				}
		}

		#endregion Getters and Setters for Properties

		#region buttonmethods

		/// <summary>
		/// In flat style, switches every button to single borders and shows arrow glyphs on F11 and
		/// F12 in place of their text. Nothing happens before the buttons exist, and exceptions are
		/// swallowed.
		/// </summary>
		public void ChangeBorder()
		{			
			try
			{
				if (VELRETORColors.bStyleFlat)
				{
					if (escButton == null) return;

					VELRETORButton.tBorderStyle borderStyle = VELRETORButton.tBorderStyle.Once;
						for(int i = 0; i < fNumOfKeys; i++)
						{
							if (softKeyButtons[i] != null)
							{
								softKeyButtons[i].BorderStyle = borderStyle;						
							}
						}
					escButton.BorderStyle = borderStyle;
					f11Button.BorderStyle = borderStyle;
					f12Button.BorderStyle = borderStyle;
					f11Button.GlyphImage = ResourceBitmap.arrow;
					f11Button.Text="";
					f12Button.GlyphImage = ResourceBitmap.arrowRight;
					f12Button.Text="";
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Rebuilds every key from the active menu: it clears each key, applies the normal or
		/// operation color set, then fills labels either directly or with paging. Any exception
		/// ends the update silently.
		/// </summary>
		public void ChangeText()
		{
			try
			{
				if (softMenu != null && softMenu.ActiveMenu != null)
				{
					if (softKeyButtons == null) return;

					SuspendLayout();
					// Every key starts blank, enabled, without glyph and released, so keys with no
					// matching item stay empty.
					foreach(SoftKeyButton button in softKeyButtons) {
						button.Text ="";
						button.Enabled = true;
						button.GlyphImage = null;
						button.ButtonState = VELRETORButton.tButtonState.Up;
						button.OperationIs = softMenu.bOperation;
						// Each color is compared before it is set, so buttons that already match
						// are not touched.
						if (softMenu.bOperation) {
							if (button.BackColor != softMenu.ButtonBackColorF12)
								button.SetColors (softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12, softMenu.ButtonBorderColorF12, softMenu.ButtonSelectedColorF12, softMenu.ButtonSelectedBackColorF12);
							if (button.ForeColor != softMenu.ButtonForeColorF12)
								button.ForeColor = softMenu.ButtonForeColorF12;
							if (button.BorderColor != softMenu.ButtonBorderColorF12)
								button.BorderColor = softMenu.ButtonBorderColorF12;
							if (button.SelectedColor != softMenu.ButtonSelectedColorF12)
								button.SelectedColor = softMenu.ButtonSelectedColorF12;
						} else {
							if (button.BackColor != softMenu.ButtonBackColor)
								button.SetColors (softMenu.ButtonBackColor, softMenu.ButtonForeColor, softMenu.ButtonBorderColor, softMenu.ButtonSelectedColor);
							if (button.ForeColor != softMenu.ButtonForeColor)
								button.ForeColor = softMenu.ButtonForeColor;
							if (button.BorderColor != softMenu.ButtonBorderColor)
								button.BorderColor = softMenu.ButtonBorderColor;
							if (button.SelectedColor != softMenu.ButtonSelectedColor)
								button.SelectedColor = softMenu.ButtonSelectedColor;
						}
					}	
					// ESC always uses the F12 colors. In operation mode its fore, border and
					// selected colors are checked one by one as well.
					if (softMenu.bOperation) {
						if (escButton.BackColor != softMenu.ButtonBackColorF12)
							escButton.SetColors (softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12, softMenu.ButtonBorderColorF12, softMenu.ButtonSelectedColorF12, softMenu.ButtonSelectedBackColorF12);
						if (escButton.ForeColor != softMenu.ButtonForeColorF12)
							escButton.ForeColor = softMenu.ButtonForeColorF12;
						if (escButton.BorderColor != softMenu.ButtonBorderColorF12)
							escButton.BorderColor = softMenu.ButtonBorderColorF12;
						if (escButton.SelectedColor != softMenu.ButtonSelectedColorF12)
							escButton.SelectedColor = softMenu.ButtonSelectedColorF12;
					} else {
						if (escButton.BackColor != softMenu.ButtonBackColorF12)
							escButton.SetColors (softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12, softMenu.ButtonBorderColorF12, softMenu.ButtonSelectedColorF12, softMenu.ButtonSelectedBackColorF12);
					}
					if (f11Button.BackColor != softMenu.ButtonBackColorF12)
						f11Button.SetColors (softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12, softMenu.ButtonBorderColorF12, softMenu.ButtonSelectedColorF12, softMenu.ButtonSelectedBackColorF12);
					// Items fit on the keys. Left-aligned items take the key with their own index,
					// and right-aligned items are packed against the last key.
					if (NumOfKeys >= softMenu.ActiveMenu.MenuItems.Count) { 
						for(int i=0; i < softMenu.ActiveMenu.MenuItems.Count; i++) {
							bool bExt = (softMenu.ActiveMenu.MenuItems[i] is VelretorMenuItem);
							bool bRight = false;
							if (bExt) bRight = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[i]).RightAlign;
							if (!bRight) {
								softKeyButtons[i].Text = softMenu.ActiveMenu.MenuItems[i].Text;
								softKeyButtons[i].Enabled = softMenu.ActiveMenu.MenuItems[i].Enabled;
								if (bExt) {
									softKeyButtons[i].GlyphImage = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[i]).MenuImage;
									softKeyButtons[i].ImageMiddle = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[i]).ImageVerticalMiddle;
								}
								if (softMenu.ActiveMenu.MenuItems[i].Checked) {
									softKeyButtons[i].ButtonState = VELRETORButton.tButtonState.StayDown;
								} else {
									softKeyButtons[i].ButtonState = VELRETORButton.tButtonState.Up;
								}
							}
						}	
						// Walks the items and keys from the end. Item j lands on key j +
						// fNumOfKeys - count: with 10 keys and 4 items whose last is
						// right-aligned, items 0..2 show on F1..F3 and item 3 on F10. This lines
						// up when the right-aligned items are the last ones.
						for(int i=0; i < softMenu.ActiveMenu.MenuItems.Count; i++) {
							int j = softMenu.ActiveMenu.MenuItems.Count - 1 - i;
							int k = fNumOfKeys - 1 - i;
							bool bExt = (softMenu.ActiveMenu.MenuItems[j] is VelretorMenuItem);
							bool bRight = false;
							if (bExt) bRight = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[j]).RightAlign;
							if (bRight) {
								softKeyButtons[k].Text = softMenu.ActiveMenu.MenuItems[j].Text;
								softKeyButtons[k].Enabled = softMenu.ActiveMenu.MenuItems[j].Enabled;
								if (bExt) {
									softKeyButtons[k].GlyphImage = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[j]).MenuImage;
									softKeyButtons[k].ImageMiddle = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[j]).ImageVerticalMiddle;
								}
								if (softMenu.ActiveMenu.MenuItems[j].Checked) {
									softKeyButtons[k].ButtonState = VELRETORButton.tButtonState.StayDown;
								} else {
									softKeyButtons[k].ButtonState = VELRETORButton.tButtonState.Up;
								}
							}
						}	
					} else {
						// Paging: the first key shows "<<" and the last ">>", and the fNumOfKeys -
						// 2 keys between them show items starting at ButtonOffset.
						int startwith = 0;
						int endwith = 0;
						softKeyButtons[0].Text = "<<";
						softKeyButtons[0].Enabled = true;
						softKeyButtons[0].GlyphImage = null;
						startwith = 1;
						// "<<" is disabled on the first page.
						if(ButtonOffset == 0)
						{
							softKeyButtons[0].Enabled = false;
						}

						softKeyButtons[fNumOfKeys-1].Text = ">>";
						softKeyButtons[fNumOfKeys-1].Enabled = true;
						softKeyButtons[fNumOfKeys-1].GlyphImage	= null;
						endwith = 1;
						// ">>" is disabled at the last offset, count - fNumOfKeys + 2. With 10
						// keys and 12 items, 8 slots are shown and the offset runs from 0 to 4, so
						// ">>" goes grey at 4.
						if(ButtonOffset == softMenu.ActiveMenu.MenuItems.Count - fNumOfKeys +1 + startwith)
						{
							softKeyButtons[fNumOfKeys-1].Enabled = false;
						}
						// Pulls an offset that would run past the end back to the last full page.
						// With 12 items and 10 keys, an offset of 6 becomes 4. This can happen
						// after the menu shrinks.
						if(ButtonOffset + fNumOfKeys - startwith - endwith > softMenu.ActiveMenu.MenuItems.Count )
						{
							ButtonOffset = softMenu.ActiveMenu.MenuItems.Count - fNumOfKeys + startwith + endwith;
						}
						for(int i=0; i < fNumOfKeys - startwith - endwith ; i++) {
							bool bExt = (softMenu.ActiveMenu.MenuItems[i+ButtonOffset] is VelretorMenuItem);
							softKeyButtons[i+startwith].Text = softMenu.ActiveMenu.MenuItems[i + ButtonOffset].Text;
							softKeyButtons[i+startwith].Enabled = softMenu.ActiveMenu.MenuItems[i + ButtonOffset].Enabled;
							if (bExt) {
								softKeyButtons[i+startwith].GlyphImage = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[i + ButtonOffset]).MenuImage;
								softKeyButtons[i+startwith].ImageMiddle = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[i + ButtonOffset]).ImageVerticalMiddle;
							}
							if (softMenu.ActiveMenu.MenuItems[i+ButtonOffset].Checked) {
								softKeyButtons[i+startwith].ButtonState = VELRETORButton.tButtonState.StayDown;
							} else {
								softKeyButtons[i+startwith].ButtonState = VELRETORButton.tButtonState.Up;
							}
						}
					}
					ResumeLayout();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Hides the base Size so that the width is also kept in FullWidth. This only applies when
		/// the property is accessed through the SoftKey type.
		/// </summary>
		public new Size Size
		{
			get { return base.Size; }
			set { 
				base.Size = value;
				FullWidth = value.Width;
			}
		}

		/// <summary>
		/// Layout is redone, and the Resize event raised, only when width or height actually
		/// changed.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (oldWidth != Width || oldHeight != Height) {
				oldWidth = Width;
				oldHeight = Height;
				ResizeButtons();	
				base.OnResize(e);
			}
		}

		/// <summary>
		/// Zero, negative or unchanged values are ignored. Any other value disposes all buttons and
		/// builds a new set with the stored colors.
		/// </summary>
		public int NumOfKeys
		{
			get { return fNumOfKeys; }
			set { if (value > 0 && fNumOfKeys != value) {
				 	fNumOfKeys = value;
					DeleteButtons();
					CreateButtons();
				}
			}
		}

		/// <summary>
		/// Detaches, unsubscribes and disposes each child button, then nulls the references. It
		/// tolerates buttons that were never created.
		/// </summary>
		private void DeleteButtons()
		{
			if (escButton != null)
			{
				Controls.Remove(escButton);
				escButton.Click -= eButtonEscClick;
				// A freshly created delegate removes the one added in CreateButtons, because
				// delegates compare equal by target and method.
				escButton.DoubleClick -= new EventHandler(Button_DoubleClick);
				escButton.KeyDown -= eOnKeyDown;
				escButton.KeyUp   -= eOnKeyUp;
				escButton.Dispose();
			}
			escButton = null;
			if (f11Button != null)
			{
				Controls.Remove(f11Button);
				f11Button.Click -= eButtonF11Click;
				f11Button.DoubleClick -= new EventHandler(Button_DoubleClick);
				f11Button.KeyDown -= eOnKeyDown;
				f11Button.KeyUp   -= eOnKeyUp;
				f11Button.Dispose();
			}
			f11Button = null;
			if (f12Button != null)
			{
				Controls.Remove(f12Button);
				f12Button.Click -= eButtonF12Click;
				f12Button.DoubleClick -= new EventHandler(Button_DoubleClick);
				f12Button.KeyDown -= eOnKeyDown;
				f12Button.KeyUp   -= eOnKeyUp;
				f12Button.Dispose();
			}
			f12Button = null;
			if (softKeyButtons != null)
			{
				foreach(SoftKeyButton button in softKeyButtons) {
					Controls.Remove(button);
					button.Click -= eButtonClick;
					button.DoubleClick -= new EventHandler(Button_DoubleClick);
					button.MouseDown -= new MouseEventHandler(Button_MouseDown);
					button.MouseUp   -= new MouseEventHandler(Button_MouseUp);
					button.KeyDown -= eOnKeyDown;
					button.KeyUp   -= eOnKeyUp;
					button.Dispose();
				}
			}
			softKeyButtons = null;
		}

		/// <summary>
		/// Builds the keys, ESC, F11 and F12 from the current size, wires all handlers, then fills
		/// labels through ChangeText.
		/// </summary>
		private void CreateButtons()
		{
			SuspendLayout();			
			softKeyButtons = new SoftKeyButton[fNumOfKeys];
			buttonHeightValue = Size.Height;
			// The width is divided by a double, and Convert.ToInt32 rounds to the nearest integer:
			// 800 pixels and 10 keys give 800 / 11.5 = 69.57, so 70.
			buttonWidthValue  = Convert.ToInt32(Size.Width / (fNumOfKeys + 1.5));
			int distanceOutside = 0;
			int placeholder     = 0;
			
			VELRETORButton.tBorderStyle borderStyle = VELRETORButton.tBorderStyle.Double;
			if (VELRETORColors.bStyleFlat)
				borderStyle = VELRETORButton.tBorderStyle.Once;

			// The edge and ESC buttons are a third of a key wide, 23 pixels in the example above.
			distanceOutside = buttonWidthValue/3;
			for(int i = 0; i < fNumOfKeys; i++) {
				softKeyButtons[i] = new SoftKeyButton();
				// From the middle key on, each key shifts right by one ESC width to leave room for
				// ESC. With 10 keys that is from index 5.
				if (i >= fNumOfKeys/2) 
					placeholder  = distanceOutside;

				softKeyButtons[i].Click += eButtonClick;
				softKeyButtons[i].DoubleClick += new EventHandler(Button_DoubleClick);
				softKeyButtons[i].MouseDown += new MouseEventHandler(Button_MouseDown);
				softKeyButtons[i].MouseUp += new MouseEventHandler(Button_MouseUp);
				softKeyButtons[i].KeyDown += eOnKeyDown;
				softKeyButtons[i].KeyUp   += eOnKeyUp;
				softKeyButtons[i].CaptureFocus = false;
				softKeyButtons[i].Location = new Point(i * buttonWidthValue + placeholder + distanceOutside, 0);
				softKeyButtons[i].Size = new Size(buttonWidthValue, buttonHeightValue);
				softKeyButtons[i].Font = Font;
				softKeyButtons[i].BorderStyle = borderStyle;
				// The F-number is 1-based, so index 0 is labelled F1.
				softKeyButtons[i].FNumber = "F"+(i+1).ToString();
				softKeyButtons[i].VerticalOffset = fVerticalOffset;
				softKeyButtons[i].HorizontalOffset = fHorizontalOffset;
				softKeyButtons[i].SetColors (fButtonBackColor, fButtonForeColor, fButtonBorderColor, fButtonSelectColor);
				Controls.Add(softKeyButtons[i]);
			}

			escButton = new VELRETORButton();
			escButton.Click += eButtonEscClick;
			escButton.DoubleClick += new EventHandler(Button_DoubleClick);
			escButton.KeyDown += eOnKeyDown;
			escButton.KeyUp   += eOnKeyUp;
			escButton.CaptureFocus = false;
			// ESC sits right after the first half of the keys: 5 * 70 + 23 = 373 in the example.
			escButton.Location = new Point(fNumOfKeys/2 * buttonWidthValue + distanceOutside, 0);
			escButton.Size = new Size(distanceOutside, buttonHeightValue);
			if (Font.Size * fFontReduce > 4)
				escButton.Font = new Font (Font.Name, Font.Size * fFontReduce, Font.Style);
			else
				escButton.Font = Font;
			escButton.Multiline = true;
			escButton.BorderStyle = borderStyle;
			escButton.Text = "E\r\nS\r\nC";
			escButton.SetColors (fButtonBackColorF12, fButtonForeColorF12, fButtonBorderColorF12, fButtonSelectColorF12);
			Controls.Add(escButton);

			f11Button = new VELRETORButton();
			f11Button.Click += eButtonF11Click;
			f11Button.DoubleClick += new EventHandler(Button_DoubleClick);
			f11Button.KeyDown += eOnKeyDown;
			f11Button.KeyUp   += eOnKeyUp;
			f11Button.CaptureFocus = false;
			f11Button.Location = new Point(0, 0);
			f11Button.Size = new Size(distanceOutside, buttonHeightValue);
			f11Button.Font = escButton.Font;
			f11Button.Multiline = true;
			f11Button.ImageMiddle = true;
			f11Button.ImageTransparent = true;
			f11Button.GlyphImage = ResourceBitmap.arrow;
			f11Button.BorderStyle = borderStyle;
			// Text is used only when the arrow image is unavailable.
			if (f11Button.GlyphImage == null)
				f11Button.Text = "<\r\n<\r\n<";
			f11Button.SetColors (fButtonBackColorF12, fButtonForeColorF12, fButtonBorderColorF12, fButtonSelectColorF12);
			Controls.Add(f11Button);

			f12Button = new VELRETORButton();
			f12Button.Click += eButtonF12Click;
			f12Button.DoubleClick += new EventHandler(Button_DoubleClick);
			f12Button.KeyDown += eOnKeyDown;
			f12Button.KeyUp   += eOnKeyUp;
			f12Button.CaptureFocus = false;
			// Anchored to the right edge. With the rounded key width this can leave a gap before
			// it, which ResizeButtons closes.
			f12Button.Location = new Point(Size.Width - distanceOutside, 0);
			f12Button.Size = new Size(distanceOutside, buttonHeightValue);
			f12Button.Font = escButton.Font;
			f12Button.Multiline = true;
			f12Button.ImageMiddle = true;
			f12Button.ImageTransparent = true;
			f12Button.GlyphImage = ResourceBitmap.arrowRight;
			f12Button.BorderStyle = borderStyle;
			if (f12Button.GlyphImage == null)
				f12Button.Text = "F\r\n1\r\n2";
			f12Button.SetColors (fButtonBackColorF12, fButtonForeColorF12, fButtonBorderColorF12, fButtonSelectColorF12);
			Controls.Add(f12Button);

			ResumeLayout();
			ChangeText();
		}

		/// <summary>
		/// Same layout as CreateButtons, except that the three narrow buttons absorb the rounding
		/// so the row fills the width exactly. It also refreshes fonts and labels.
		/// </summary>
		private void ResizeButtons()
		{
			SuspendLayout();			
			buttonHeightValue = Size.Height;
			buttonWidthValue  = Convert.ToInt32(Size.Width / (fNumOfKeys + 1.5));
			int distanceOutside = 0;
			int placeholder = 0;
			int resto = 0;
			distanceOutside = buttonWidthValue/3;
			// With 800 pixels, 10 keys of 70 and 3 * 23 make 769, so the narrow width becomes (800
			// - 700) / 3 = 33.
			if ((buttonWidthValue * fNumOfKeys) + (3*distanceOutside) != Size.Width) {
				distanceOutside = Size.Width - (buttonWidthValue * fNumOfKeys);
				distanceOutside /= 3;
			}
			// The integer division can still leave 1 or 2 pixels: 700 + 99 = 799 leaves resto = 1.
			if ((buttonWidthValue * fNumOfKeys) + (3*distanceOutside) != Size.Width) {
				resto = Size.Width - (buttonWidthValue * fNumOfKeys) - (3*distanceOutside);
			}
			for(int i = 0; i < fNumOfKeys; i++) {
				if (i >= fNumOfKeys/2) placeholder  = distanceOutside;
	  
				softKeyButtons[i].Location = new Point(i * buttonWidthValue + placeholder + distanceOutside, 0);
				softKeyButtons[i].Size = new Size(buttonWidthValue, buttonHeightValue);
				if (softKeyButtons[i].Font.Size != Font.Size) 
					softKeyButtons[i].Font = Font;
			}	
			escButton.Size = new Size(distanceOutside, buttonHeightValue);
			escButton.Location = new Point(fNumOfKeys/2 * buttonWidthValue + distanceOutside, 0);
			f11Button.Size = new Size(distanceOutside, buttonHeightValue);
			f11Button.Location = new Point(0, 0);
			// F12 takes the leftover pixels: in the example it starts at 766 and is 34 wide,
			// ending at 800.
			f12Button.Size = new Size(distanceOutside + resto, buttonHeightValue);
			f12Button.Location = new Point(Size.Width - distanceOutside - resto, 0);
			ResumeLayout();
			ChangeText();
		}

		#endregion buttonmethods

		#region EventHandler

		/// <summary>
		/// A left press fires FireDown on the mapped item right away. A right press only marks that
		/// the coming Click should act as Escape.
		/// </summary>
		void Button_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right) {   // right click go ESC
				bMouseButton = false;
			} else {
				bMouseButton = true;
				bWasClick = false;
				CreateUpDownEvent (Array.IndexOf<SoftKeyButton>(softKeyButtons, (SoftKeyButton)sender), false);
			}
		}

		/// <summary>
		/// FireUp is fired here only when no Click ran for this press. ButtonAction already fires
		/// FireUp on a click.
		/// </summary>
		void Button_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!bWasClick)
				CreateUpDownEvent (Array.IndexOf<SoftKeyButton>(softKeyButtons, (SoftKeyButton)sender), true);
		}

		/// <summary>
		/// A double click is handled like one more click on the same button, so quick repeated
		/// presses are not lost.
		/// </summary>
		void Button_DoubleClick(object sender, EventArgs e)
		{

			if (sender == escButton) {
				ButtonEscClick(sender, e);
				return;}
			if (sender == f11Button) {
				ButtonF11Click(sender, e);
				return;}
			if (sender == f12Button) {
				ButtonF12Click(sender, e);
				return;}
			ButtonClick (sender, e);
		}

		/// <summary>
		/// In operation mode, ESC leaves the F12 root for the general menu or climbs one submenu
		/// level. In general mode it climbs a level, or from the root returns to the parent form or
		/// panel.
		/// </summary>
		private void ButtonEscClick(object sender, EventArgs e)
		{
			if (softMenu != null) {
				if (softMenu.bOperation) {
					if (softMenu.ActiveMenu == softMenu.MenuValueF12) {
						ChangeGeneral();
					} else {
						PerformEscape();
					}
				} else {
					// On the general root the parent form takes priority, and the parent panel is
					// used only when there is no parent form.
					if (softMenu.ActiveMenu == softMenu.MenuValue) {
						{
							VELRETORFormBase formLast = softMenu.ParentForm;
							if (formLast != null)
							{
								// A live, visible parent gets its menu and window back, and the
								// active menu switches to ParentMenu. A closed or hidden parent
								// only has its softkeyForm menu restored.
								if (!formLast.DisposedForm && !formLast.GetCallClosed && formLast.Visible )
								{
									// ParentMenu is read before SetMenu and ShowWindow run, and
									// applied afterwards if present.
									Menu menHol = softMenu.ParentMenu;
									CheckFormFocus();
									try
									{
										formLast.SetMenu();
										formLast.ShowWindow();
									}
									catch
									{
									}
									if (menHol != null) {
										softMenu.ActiveMenu = menHol;
										ChangeText(); 
									}
								} else  if (formLast.softkeyForm != null) {
									formLast.softkeyForm.SetMenu();
								}
							} else {
								VELRETORFormPanelBase panelLast = softMenu.ParentPanel;
								if (panelLast != null) {
								if (!panelLast.DisposedForm && !panelLast.GetCallClosed && panelLast.Visible )
								{
									Menu menHol = softMenu.ParentMenu;
									CheckFormFocus();
									try
									{
										panelLast.SetMenu();
										panelLast.ShowWindow();
									}
									catch
									{
									}
									if (menHol != null) {
										softMenu.ActiveMenu = menHol;
										ChangeText(); 
									}
								} else  if (panelLast.softkeyForm != null) {
									panelLast.softkeyForm.SetMenu();
								}}
							}
						}
					} else {
						PerformEscape();
					}
				}
				ClickFocus();
			}
		}

		/// <summary>
		/// Gives focus back to the owner's control, trying the panel before the form. Errors are
		/// ignored.
		/// </summary>
		private void CheckFormFocus()
		{
			try {
				if (softMenu != null) {
					if (softMenu.ThisPanel != null)
						softMenu.ThisPanel.SetFocusControlToForm ();
					else if (softMenu.ThisForm != null)
						softMenu.ThisForm.SetFocusControlToForm ();
				}
			}
			catch
			{
			}
		}

		private void ButtonF11Click(object sender, EventArgs e)
		{
			ChangeGeneral();
			ClickFocus();
		}

		/// <summary>
		/// Forwards the click focus to the owner, trying the form before the panel. Errors are
		/// reported with message, inner message and stack trace.
		/// </summary>
		private void  ClickFocus()
		{
			try
			{
				if (softMenu != null) {
					if (softMenu.ThisForm != null)
						softMenu.ThisForm.ClickFocus();
					else if (softMenu.ThisPanel != null)
						softMenu.ThisPanel.ClickFocus();
				}
			}			
			catch (System.Exception Ex)
			{
				try {
					string strError = Ex.Message;
					if (Ex.InnerException != null) {
						strError += " - " + Ex.InnerException.Message;
					}
					strError += " - " + Ex.StackTrace;
					VELRETOREventClass.EventSetMsgFromCSharpFire (0, 9, 902, "ClickFocus_error: " + strError);
				}
				catch
				{
				}
			}
		}

		private void ButtonF12Click(object sender, EventArgs e)
		{
			ChangeOperation();
			ClickFocus();
		}
				
		/// <summary>
		/// Switches to the general root menu. A submenu that is not one of the two roots gets its
		/// escape event first, and the keys return to the normal colors.
		/// </summary>
		private void ChangeGeneral() 
		{
			try {
				if (softMenu != null) {
					if (softMenu.ActiveMenu != softMenu.MenuValue && softMenu.ActiveMenu != softMenu.MenuValueF12) {
						((VelretorMenuItem)softMenu.ActiveMenu).EscapePressedFire();
					}
					softMenu.ActiveMenu = softMenu.MenuValue;

					foreach(SoftKeyButton button in softKeyButtons) {
						button.SetColors (fButtonBackColor, fButtonForeColor, fButtonBorderColor, fButtonSelectColor);
					}	
					escButton.SetColors (fButtonBackColorF12, fButtonForeColorF12, fButtonBorderColorF12, fButtonSelectColorF12, fButtonBackSelectColorF12);
					softMenu.bOperation = false;
					ChangeText();
				}
			}
			catch (System.Exception Ex)
			{
				try {
					string strError = Ex.Message;
					if (Ex.InnerException != null) {
						strError += " - " + Ex.InnerException.Message;
					}
					strError += " - " + Ex.StackTrace;
					VELRETOREventClass.EventSetMsgFromCSharpFire (0, 9, 902, "Softkey_error: " + strError);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Switches to the operation (F12) menu only when it exists and has items. Otherwise the
		/// press does nothing.
		/// </summary>
		private void ChangeOperation() 
		{
			try {
				if (softMenu != null && softMenu.MenuValueF12 != null && softMenu.MenuValueF12.MenuItems.Count != 0) {
					try {
						if (softMenu.ActiveMenu != softMenu.MenuValue && softMenu.ActiveMenu != softMenu.MenuValueF12) {
							((VelretorMenuItem)softMenu.ActiveMenu).EscapePressedFire();
						}
					} catch (System.Exception er) {
						// The error report lists the item count and the texts of at most the first
						// five items (indexes 0..4).
						string sMsg = " ";
						for(int i=0; i < softMenu.ActiveMenu.MenuItems.Count; i++) {
							if (i > 4) break;
							sMsg += softMenu.ActiveMenu.MenuItems[i].Text + ": ";
						}
						string strError = softMenu.ActiveMenu.MenuItems.Count + sMsg + " " + er.Message;
						if (er.InnerException != null) {
							strError += " - " + er.InnerException.Message;
						}
						strError += " - " + er.StackTrace;
						VELRETOREventClass.EventSetMsgFromCSharpFire (0, 9, 902, "Softkey_error:2 " + strError);
					}
					// The switch still happens when firing the escape event failed, because that
					// failure is caught and reported above.
					softMenu.ActiveMenu = softMenu.MenuValueF12;

					foreach(SoftKeyButton button in softKeyButtons) {
						button.SetColors (fButtonBackColorF12, fButtonForeColorF12, fButtonBorderColorF12, fButtonSelectColorF12, fButtonBackSelectColorF12);
					}	
					escButton.SetColors (fButtonBackColorF12, fButtonForeColorF12, fButtonBorderColorF12, fButtonSelectColorF12, fButtonBackSelectColorF12);
					softMenu.bOperation = true;
					ChangeText();
				}
			}
			catch (System.Exception Ex)
			{
				try {
					string strError = Ex.Message;
					if (Ex.InnerException != null) {
						strError += " - " + Ex.InnerException.Message;
					}
					strError += " - " + Ex.StackTrace;
					VELRETOREventClass.EventSetMsgFromCSharpFire (0, 9, 902, "Softkey_error:1 " + strError);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Left-button clicks run the mapped item action. A click after a right press is treated as
		/// Escape. Focus then goes back to the owner.
		/// </summary>
		private void ButtonClick(object sender, EventArgs e)
		{
			if (bMouseButton) {
				bWasClick = true;
				if (softKeyButtons != null)
					ButtonAction (Array.IndexOf<SoftKeyButton>(softKeyButtons, (SoftKeyButton)sender));
			} else {
				ButtonEscClick (sender, e);
			}
			ClickFocus();
		}

		/// <summary>
		/// Turns a key index into a menu item and runs it. The paging keys scroll instead, and keys
		/// that fall in the gap before right-aligned items do nothing.
		/// </summary>
		private void ButtonAction (int index)
		{
			try {
				if (softMenu != null && softMenu.ActiveMenu != null)
				{
					if (fNumOfKeys < softMenu.ActiveMenu.MenuItems.Count) {
						// "<<" normally jumps a page of fNumOfKeys - 2 items back, clamped at 0;
						// with Ctrl it steps back one. With 10 keys, offset 4 goes to 0, or to 3
						// with Ctrl.
						if (index == 0) {
							int numPage = ButtonOffset;
							numPage -= fNumOfKeys - 1 - 1;
							if (numPage < 0)
								numPage = 0;
							if(ButtonOffset > 1) {
								ButtonOffset -= 1;
							}
							else {
								ButtonOffset = 0;
							}
							if (!bCtrl)
								ButtonOffset = numPage;
							ChangeText();
							return;
						}
						// ">>" jumps a page forward, clamped to count - fNumOfKeys + 2; with Ctrl
						// it steps one. With 12 items and 10 keys, offset 0 goes to 4, or to 1
						// with Ctrl. At the last offset the key falls through and maps past the
						// end, so nothing runs.
						if ((index == (fNumOfKeys - 1)) && 
							(ButtonOffset < softMenu.ActiveMenu.MenuItems.Count - fNumOfKeys + 1 + 1)) {
							int numPage = ButtonOffset;
							numPage += fNumOfKeys - 1 - 1;
							if (numPage> softMenu.ActiveMenu.MenuItems.Count - fNumOfKeys + 1 + 1)
								numPage = softMenu.ActiveMenu.MenuItems.Count - fNumOfKeys + 1 + 1;
							if(ButtonOffset < softMenu.ActiveMenu.MenuItems.Count - fNumOfKeys + 1 + 1) {
								ButtonOffset += 1;
							}
							if (!bCtrl)
								ButtonOffset = numPage;
							ChangeText();
							return;
						}
						// A middle key while paging: key 1 at offset 4 selects item 4.
						index = index -1 + ButtonOffset;
					}
					int rightAlignItems = 0;
					foreach (MenuItem mi in softMenu.ActiveMenu.MenuItems) {
						if (mi is VelretorMenuItem && ((VelretorMenuItem)mi).RightAlign) { 
							rightAlignItems++;
						}
					}
					// Reverses ChangeText's right-aligned placement. With 10 keys, 4 items and 1
					// right-aligned, keys 3..8 are empty, and key 9 maps to 9 - 6 = item 3.
					if (rightAlignItems > 0 && NumOfKeys > softMenu.ActiveMenu.MenuItems.Count) {
						int startRight = softMenu.ActiveMenu.MenuItems.Count - rightAlignItems;
						int endRight = NumOfKeys - rightAlignItems;
						if (startRight <= index && index < endRight)
							return;
						if (endRight <= index)
							index -= endRight - startRight;
					}
					
					if (index < softMenu.ActiveMenu.MenuItems.Count) {
						MenuItem miSon = softMenu.ActiveMenu.MenuItems[index];
						bool bExt = miSon is VelretorMenuItem;
						// Disabled items do nothing, but ChangeText still refreshes the labels.
						if (miSon.Enabled) {
							if (bExt) {
								VelretorMenuItem item = (VelretorMenuItem)softMenu.ActiveMenu.MenuItems[index];
								// Check toggles the item, Radio clears every radio item before
								// checking this one, and Command just fires. Each fires FireUp
								// before Fire.
								switch (item.Type) {
								case VelretorMenuItem.tItemMode.Check: 
									softMenu.ActiveMenu.MenuItems[index].Checked = ! softMenu.ActiveMenu.MenuItems[index].Checked; 
									item.FireUp();
									item.Fire();
									break;
								case VelretorMenuItem.tItemMode.Command: 
									item.FireUp();
									item.Fire();
									break;
								case VelretorMenuItem.tItemMode.Radio: 
									foreach (MenuItem mi in softMenu.ActiveMenu.MenuItems) {
										// This cast assumes every item in the menu is a
										// VelretorMenuItem. Otherwise the exception ends the
										// action silently.
										if (((VelretorMenuItem)mi).Type == VelretorMenuItem.tItemMode.Radio) mi.Checked = false;
									}
									softMenu.ActiveMenu.MenuItems[index].Checked = true;
									item.FireUp();
									item.Fire();
									break;
								case VelretorMenuItem.tItemMode.Normal:
								default:
									item.FireUp();
									item.Fire();
									// A Normal item opens as the new active menu, so its children
									// appear on the keys after ChangeText.
									softMenu.ActiveMenu = softMenu.ActiveMenu.MenuItems[index]; 
									break;
								}
							} else {
								// Plain MenuItems that are not VelretorMenuItem only get their
								// click performed.
								miSon.PerformClick();
							}
						}
						ChangeText();
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same key-to-item mapping as ButtonAction, but the paging keys are ignored and only
		/// FireDown or FireUp runs on an enabled VelretorMenuItem.
		/// </summary>
		private void CreateUpDownEvent (int index, bool upEvent)
		{
			try {
				if (softMenu != null && softMenu.ActiveMenu != null)
				{
					if (fNumOfKeys < softMenu.ActiveMenu.MenuItems.Count) {
						if (index == 0) {
							return;
						}
						if ((index == (fNumOfKeys - 1)) && 
							(ButtonOffset < softMenu.ActiveMenu.MenuItems.Count - fNumOfKeys + 1 + 1)) {
							return;
						}
						index = index -1 + ButtonOffset;
					}
					int rightAlignItems = 0;
					foreach (MenuItem mi in softMenu.ActiveMenu.MenuItems) {
						if (mi is VelretorMenuItem && ((VelretorMenuItem)mi).RightAlign) { 
							rightAlignItems++;
						}
					}
					if (rightAlignItems > 0 && NumOfKeys > softMenu.ActiveMenu.MenuItems.Count) {
						int startRight = softMenu.ActiveMenu.MenuItems.Count - rightAlignItems;
						int endRight = NumOfKeys - rightAlignItems;
						if (startRight <= index && index < endRight)
							return;
						if (endRight <= index)
							index -= endRight - startRight;
					}
					if (index < softMenu.ActiveMenu.MenuItems.Count) {
						bool bExt = softMenu.ActiveMenu.MenuItems[index] is VelretorMenuItem;
						if (softMenu.ActiveMenu.MenuItems[index].Enabled) {
							if (bExt) {
								if (upEvent) 
									((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[index]).FireUp();
								else 
									((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[index]).FireDown();
							}
						}
					}
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Fires the escape event on the active submenu and moves up to its parent. On a root menu
		/// that is not a VelretorMenuItem, the cast fails and nothing changes.
		/// </summary>
		public void PerformEscape()
		{
			try
			{
				((VelretorMenuItem)softMenu.ActiveMenu).EscapePressedFire();
				softMenu.ActiveMenu = ((VelretorMenuItem)softMenu.ActiveMenu).Parent;
				ChangeText();
			}
			catch
			{
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Buttons are removed and disposed in Dispose, so they survive handle recreation.
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// Also receives key events from every child button through eOnKeyDown, so keys work
		/// whichever button has focus.
		/// </summary>
		public void OnKeyDown (object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bCtrl = e.Control;
			if (softMenu != null) {
				// Plain Escape follows the ESC button's rules. From a general root with a live
				// parent form, it focuses this control between SetMenu and ShowWindow.
				if((e.KeyCode == System.Windows.Forms.Keys.Escape) && 
				   (e.Alt == false) && (e.Control == false) && (e.Shift == false))
				{
					if (softMenu.bOperation) {
						if (softMenu.ActiveMenu != softMenu.MenuValueF12) {
							PerformEscape();
						} else {
							ChangeGeneral();
						}
					} else if (softMenu.ActiveMenu != softMenu.MenuValue) {
						PerformEscape();
					} else {
						{
							VELRETORFormBase formLast = softMenu.ParentForm;
							if (formLast != null)
							{
								if (!formLast.DisposedForm && !formLast.GetCallClosed && formLast.Visible )
								{
									Menu menHol = softMenu.ParentMenu;
									
									try
									{
										formLast.SetMenu();
										Focus();
										formLast.ShowWindow();
									}
									catch
									{
									}
									if (menHol != null) {
										softMenu.ActiveMenu = menHol;
										ChangeText(); 
									}
								} else  if (formLast.softkeyForm != null) {
									formLast.softkeyForm.SetMenu();
								}
							} else {
								VELRETORFormPanelBase panelLast = softMenu.ParentPanel;
								if (panelLast != null) {
									if (!panelLast.DisposedForm && !panelLast.GetCallClosed && panelLast.Visible )
									{
										Menu menHol = softMenu.ParentMenu;
									
										try
										{
											panelLast.SetMenu();
											panelLast.ShowWindow();
										}
										catch
										{
										}
										if (menHol != null) {
											softMenu.ActiveMenu = menHol;
											ChangeText(); 
										}
									} else  if (panelLast.softkeyForm != null) {
										panelLast.softkeyForm.SetMenu();
									}
								}
							}
						}
					}
				}
				// Shift+Escape always goes straight to the general root menu.
				if((e.KeyCode == System.Windows.Forms.Keys.Escape) && 
					(e.Alt == false) && (e.Control == false) && (e.Shift == true))
				{
					ChangeGeneral();
				}
				if((e.KeyCode == System.Windows.Forms.Keys.F12) && 
					(e.Alt == false) && (e.Control == false) && (e.Shift == false))
				{
					ChangeOperation();
				}
			}
			// Plain F1..F10 presses fire FireDown on the mapped item. The action itself runs on
			// key release.
			if (System.Windows.Forms.Keys.F1 <= e.KeyCode && e.KeyCode <= System.Windows.Forms.Keys.F10 
				&& e.Shift == false && e.Control == false && e.Alt == false) {
				CreateUpDownEvent ((int)e.KeyCode - (int)System.Windows.Forms.Keys.F1, false);
			}
			// Raises this control's KeyDown event so outside subscribers also see keys pressed on
			// child buttons.
			base.OnKeyDown(e);
		}

		/// <summary>
		/// The item action runs on release of a plain F1..F10. With Ctrl held, F1 and F10 reach
		/// ButtonAction as key indexes 0 and 9 and scroll by one when the menu pages.
		/// </summary>
		public void OnKeyUp (object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Key-up events with no key code are ignored, apart from the base call.
			if (e.KeyCode != 0) {
				bCtrl = e.Control;
				bool bNotHandled = true;
				if (System.Windows.Forms.Keys.F1 <= e.KeyCode && e.KeyCode <= System.Windows.Forms.Keys.F10 
					&& e.Shift == false && e.Control == false && e.Alt == false) {
					ButtonAction ((int)e.KeyCode - (int)System.Windows.Forms.Keys.F1);
					bNotHandled = false;
				}
				int numMenusFather = 0;
				if (softMenu != null && softMenu.ActiveMenu != null) {
					numMenusFather = softMenu.ActiveMenu.MenuItems.Count;
				}
				if (bCtrl) {
					if (e.KeyCode == Keys.F1 || e.KeyCode == Keys.F10) {
						if (NumOfKeys < numMenusFather) {
							if (bNotHandled)
								ButtonAction ((int)e.KeyCode - (int)System.Windows.Forms.Keys.F1);
						}
					}
				}
			}
			base.OnKeyUp(e);
		}

		/// <summary>
		/// Key events on the control itself go through the same public handlers as those from the
		/// child buttons.
		/// </summary>
		protected override   void OnKeyDown (System.Windows.Forms.KeyEventArgs e) {
			OnKeyDown (this, e);
		}

		protected override   void OnKeyUp (System.Windows.Forms.KeyEventArgs e) {
			OnKeyUp (this, e);
		}

		#endregion EventHandler
		#region Designer

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The child buttons are unsubscribed and disposed here, not in OnHandleDestroyed.
			if( disposing )
			{
				DeleteButtons();
			}
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion Component Designer generated code

		#endregion Designer
	}
}
