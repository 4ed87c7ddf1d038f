/*
 * A top-most side bar form that places a keyboard form and a single current side panel
 * (ActiveSideForm) next to itself, using Display and DisplayConfig geometry. On wide displays the
 * bar sits at the left or right screen edge; on other displays it is placed by SideBarHeight and
 * SideFormWidth. Showing the keyboard hides the panel unless QWERTY mode is on, and on wide
 * displays a panel request is ignored while the keyboard is visible. Display.OpenedSideFormWidth
 * holds the width of whichever of the two is open, or 0 when neither is. ToLeft and ToRight move
 * the bar and any visible panel or keyboard. Its DoResizeControls replaces the base's proportional
 * scaling with a single column.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
	/// <summary>
	/// Summary description for TouchSideButtonsForm.
	/// </summary>
	public class TouchSideButtonsForm : TouchFormBase
	{
		/// <summary>
		/// Keyboard form belongs to TouchSideForm
		/// </summary>
		protected TouchKeyboardForm KeyboardForm;
		/// <summary>
		/// Active opened form from sidebar
		/// </summary>
		protected TouchSideFormPanel ActiveSideForm;
		/// <summary>
		/// All opened forms from sidebar
		/// </summary>
		public TouchSideFormPanel ActiveSideFormOpened;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TouchSideButtonsForm()
		{
			// Required designer support
			InitializeComponent();

			// Clears the inherited SendShowKeyboard flag after designer setup.
			SendShowKeyboard = false;
		}


        //--------------------------------------------------------------
		public virtual void ShowKeyboardForm()
		{
			// Acts only when a keyboard exists and is hidden; a visible keyboard is left
			// untouched.
			if ((KeyboardForm!=null) && (!KeyboardForm.Visible))
			{
				// Outside QWERTY mode, a visible panel is hidden but kept as ActiveSideForm, and
				// the keyboard's width becomes the opened width. In QWERTY mode both the panel and
				// the width stay as they are.
				if (!TouchKeyboardForm.EnableQwerty)
					{
						if ((ActiveSideForm!=null) && (ActiveSideForm.Visible)) ActiveSideForm.HideWindow();
						Display.OpenedSideFormWidth=KeyboardForm.Width;
					}
				// Top is difY plus isY. isY is the bar's bottom edge for a horizontal bar on a
				// wide display, the screen height on other displays, and otherwise the bar's top.
				int difY=Display.FullScreenDifYwithTop;
				int isY=this.Top;
				
				if (DisplayConfig.DisplayWide)
				{
					if (!DisplayConfig.SidebarVertical)
					{
						isY=isY + this.Height;
					}
					if (Display.Lefthand)
					{
						KeyboardForm.Left = KeyboardForm.ActiveLeft + Display.SideBarWidth;
					}
					else
					{
						// Right-hand placement puts the keyboard's right edge against the bar.
						// With screen width 1280, SideBarWidth 80, keyboard width 400 and
						// ActiveLeft 0, Left is 800.
						KeyboardForm.Left = KeyboardForm.ActiveLeft + Display.FullScreen.Width - Display.SideBarWidth-KeyboardForm.Width;
					}
				}
				else 
				{
					KeyboardForm.Left = KeyboardForm.ActiveLeft;
					isY=Display.FullScreen.Height;
				}

				// Top is set only for IsForm keyboards, and is marshalled through Invoke when this
				// method runs off the UI thread.
				if (KeyboardForm.IsForm) 
				{
					if (this.InvokeRequired)
					{
						this.Invoke(new Action( () => { KeyboardForm.Top = difY+isY; }));
					}
					else
					{
						KeyboardForm.Top = difY+isY;
					}
				}
				KeyboardForm.Show(this,true);
				// Hook for subclasses; it is empty here.
				KeyboardFormShowHide(true);
			}
		}
        //--------------------------------------------------------------
		public virtual void CloseKeyboardForm()
		{
			// Does nothing on non-wide displays, so the keyboard stays open there.
			if (!DisplayConfig.DisplayWide) return;
			if ((KeyboardForm!=null) && (KeyboardForm.Visible))
			{
				KeyboardForm.HideWindow();
				// Brings back the panel that ShowKeyboardForm hid, placing it against the bar
				// again.
				if (ActiveSideForm!=null)
				{
					Display.OpenedSideFormWidth=ActiveSideForm.Width;
					if (Display.Lefthand)
					{
						ActiveSideForm.Left = ActiveSideForm.ActiveLeft + Display.SideBarWidth;
					}
					else
					{
						ActiveSideForm.Left = ActiveSideForm.ActiveLeft + Display.FullScreen.Width - Display.SideBarWidth-ActiveSideForm.Width;
					}
					ActiveSideForm.ShowWindow();
				}
				else 
				{
					Display.OpenedSideFormWidth=0;
				}
				KeyboardFormShowHide(false);
			}
		}
		public virtual void ShowSideForm(TouchSideFormPanel sideform)
		{
			if (sideform!=null)
			{
				// On wide displays a visible keyboard blocks the request. A different current
				// panel is closed before being replaced; passing the current panel again re-places
				// and re-shows it.
				if (((KeyboardForm==null) || (!KeyboardForm.Visible)) || (!DisplayConfig.DisplayWide))
					{
						if ((ActiveSideForm!=null) && (ActiveSideForm!=sideform)) 
							ActiveSideForm.Close();
						ActiveSideForm=sideform;
					Display.OpenedSideFormWidth=ActiveSideForm.Width;
					int difY=Display.FullScreenDifYwithTop;
					int isY=this.Top;
					if (!DisplayConfig.SidebarVertical)
					{
						isY=isY + this.Height;
					}
					if (DisplayConfig.DisplayWide)
					{
						if (Display.Lefthand)
						{
							ActiveSideForm.Left = ActiveSideForm.ActiveLeft + Display.SideBarWidth;
						}
						else
						{
							ActiveSideForm.Left = ActiveSideForm.ActiveLeft + Display.FullScreen.Width - Display.SideBarWidth-ActiveSideForm.Width;
						}
					}
					else
					{
						// Non-wide left-hand placement offsets by SideBarHeight; right-hand
						// placement uses ActiveLeft alone.
						if (Display.Lefthand)
						{
							ActiveSideForm.Left = ActiveSideForm.ActiveLeft + Display.SideBarHeight;
						}
						else
						{
							ActiveSideForm.Left = ActiveSideForm.ActiveLeft;
						}
					}

					if (ActiveSideForm.IsForm) ActiveSideForm.Top = difY+isY;
					ActiveSideForm.Show(this,false);
				}
			}
		}

        //--------------------------------------------------------------
		public virtual void ShowSideForm(Control sideform)
		{
			if (sideform!=null)
			{
				// Unlike the overload above, a visible keyboard blocks the request on any display,
				// and placement always uses the wide-display rules. sideform must be a
				// TouchSideFormPanel, or the cast throws.
				if ((KeyboardForm==null) || (!KeyboardForm.Visible)) 
					{
						if ((ActiveSideForm!=null)  && (ActiveSideForm!=sideform)) 
							ActiveSideForm.Close();
						ActiveSideForm=(TouchSideFormPanel)sideform;
					Display.OpenedSideFormWidth=ActiveSideForm.Width;
					int difY=Display.FullScreenDifYwithTop;
					int isY=this.Top;
					if (!DisplayConfig.SidebarVertical)
					{
						isY=isY + this.Height;
					}
					if (Display.Lefthand)
					{
						ActiveSideForm.Left = ActiveSideForm.ActiveLeft + Display.SideBarWidth;
					}
					else
					{
						ActiveSideForm.Left = ActiveSideForm.ActiveLeft + Display.FullScreen.Width - Display.SideBarWidth-ActiveSideForm.Width;
					}

					if (ActiveSideForm.IsForm) ActiveSideForm.Top = difY+isY;
					ActiveSideForm.Show(this,false);
				}
			}
		}
        //--------------------------------------------------------------
		public virtual void CloseSideForm()
		{
			// Only a visible panel is closed. The opened width then falls back to the keyboard's
			// width if the keyboard is visible, otherwise 0.
			if ((ActiveSideForm!=null) && (ActiveSideForm.Visible))
			{
					ActiveSideForm.HideWindow();
					ActiveSideForm.Close();
					ActiveSideForm=null;
					if ((KeyboardForm!=null) && (KeyboardForm.Visible))
					{
						Display.OpenedSideFormWidth=KeyboardForm.Width;
					}
					else 
					{
						Display.OpenedSideFormWidth=0;
					}
			}
		}
        //--------------------------------------------------------------
		public virtual void ToLeft()
		{
			// Lefthand is set first so that later placement code uses the left side. The keyboard
			// is always offset by SideBarWidth.
			Display.Lefthand=true;
			this.Left=Display.FullScreenPanel.Left;
			if (DisplayConfig.DisplayWide)
			{
				if ((ActiveSideForm!=null) && (ActiveSideForm.Visible))	ActiveSideForm.Left = ActiveSideForm.ActiveLeft + Display.SideBarWidth;
			}
			else
			{
				if ((ActiveSideForm!=null) && (ActiveSideForm.Visible)) ActiveSideForm.Left = ActiveSideForm.ActiveLeft + Display.SideBarHeight;
			}
			if ((KeyboardForm!=null) && (KeyboardForm.Visible)) KeyboardForm.Left = KeyboardForm.ActiveLeft+Display.SideBarWidth;
		}
        //--------------------------------------------------------------
		public virtual void ToRight()
		{
			Display.Lefthand=false;
			// A visible panel is offset by SideBarHeight on non-wide displays and by SideBarWidth
			// otherwise; the keyboard always uses SideBarWidth.
			int sidebarwidth=Display.SideBarWidth;
			if (DisplayConfig.DisplayWide)
			{
				if (DisplayConfig.SidebarVertical)
				{
					// If SideBarWidth is 0, the bar is placed by its own width instead.
					if (Display.SideBarWidth>0) 
					{
						this.Left=Display.FullScreenPanel.Left+Display.FullScreen.Width-Display.SideBarWidth;
					}
					else
					{
						this.Left=Display.FullScreenPanel.Left+Display.FullScreen.Width-this.Width;
					}
				}
				else
				{
					this.Left=Display.FullScreenPanel.Left+Display.FullScreen.Width- Display.SideFormWidth;
				}
			}
			else 
			{
				this.Left=Display.FullScreenPanel.Left+Display.FullScreen.Width-Display.SideBarHeight;
				sidebarwidth=Display.SideBarHeight;
			}
			if ((ActiveSideForm!=null) && (ActiveSideForm.Visible)) ActiveSideForm.Left = ActiveSideForm.ActiveLeft + Display.FullScreen.Width- sidebarwidth-ActiveSideForm.Width;

			
			if ((KeyboardForm!=null) && (KeyboardForm.Visible)) KeyboardForm.Left = KeyboardForm.ActiveLeft + Display.FullScreen.Width- Display.SideBarWidth-KeyboardForm.Width;
		}
        /// <param name="show"></param>
        //--------------------------------------------------------------
		protected virtual void KeyboardFormShowHide(bool show)
		{
		}
        //--------------------------------------------------------------
		public virtual void ResizeToDisplay()
		{
			// Sets the bar's bounds for the current layout and then restacks its controls.
			// Non-wide: y is screen height plus SideFormWidth, plus 20 when not filling. In that
			// case height is 3/4 of SideFormWidth, so 200 gives 150.
			if (DisplayConfig.DisplayWide) 
			{
				if (DisplayConfig.SidebarVertical)
				{
					if (Display.Lefthand) 
					{
						this.Bounds=new Rectangle(Display.FullScreenPanel.Left,Display.UserScreen.Y,Display.SideBarWidthReal,Display.UserScreen.Height+Display.SideBarHeightPlus);
					}
					else 
					{
						this.Bounds=new Rectangle(Display.FullScreenPanel.Left+Display.FullScreen.Width- Display.SideBarWidthReal,Display.UserScreen.Y,Display.SideBarWidthReal,Display.UserScreen.Height+Display.SideBarHeightPlus);

					}
				}
				else
				{
					if (Display.Lefthand) 
					{
						this.Bounds=new Rectangle(Display.FullScreenPanel.Left,Display.UserScreen.Y,Display.SideFormWidth,Display.SideBarHeight);
					}
					else
					{
						this.Bounds=new Rectangle(Display.FullScreenPanel.Left+Display.FullScreen.Width- Display.SideFormWidth,Display.UserScreen.Y,Display.SideFormWidth,Display.SideBarHeight);
					}
				}
			}
			else
			{
				if (DisplayConfig.DisplayVerticalNotFill)
				{
					this.Bounds=new Rectangle(Display.FullScreen.Width-Display.SideBarHeight,Display.FullScreen.Height+Display.SideFormWidth+20,Display.SideBarHeight,Display.SideFormWidth*3/4);
				}
				else 
				{
					this.Bounds=new Rectangle(Display.FullScreen.Width-Display.SideBarHeight,Display.FullScreen.Height+Display.SideFormWidth,Display.SideBarHeight,Display.SideFormWidth);
				}
			}

			DoResizeControls();
		}

        //--------------------------------------------------------------
        public override void DoResizeControls()
        {
            // Ignores height changes and stacks every recorded control in one column starting at
            // y=2, each spanning Width minus 4. Heights scale by Width/oldWidth, and the list is
            // walked from its end, so the last entry is on top. With oldWidth 100, Width 150 and
            // heights 40 (last) and 20, the rows are y=2 h=60, then y=62 h=30.
            float ratiox = 0;
            int yback = 2;

            ratiox = (float)this.Width / (float)oldWidth;

            this.SuspendLayout();
            int ifc;
            for (ifc = ControlOriginals.Count - 1; ifc >= 0; ifc--)
            {
                tControlOriginals actControl = (tControlOriginals)this.ControlOriginals[ifc];
                actControl.ControlReference.SuspendLayout();
                actControl.ControlReference.Bounds = new Rectangle(2, yback, this.Width - 4, actControl.Height * this.Width / oldWidth);
                // The next row starts after the scaled height.
                yback = yback + actControl.Height * this.Width / oldWidth;
                // Fonts scale by the width ratio with no 1pt floor; failures are ignored.
                if (actControl.Fontsize > 0f)
                {
                    try { actControl.ControlReference.Font = new Font(actControl.ControlReference.Font.Name, actControl.Fontsize * ratiox, actControl.ControlReference.Font.Style); }
                    catch { }
                }
                actControl.ControlReference.ResumeLayout(false);
            }
            this.Invalidate();
            this.ResumeLayout();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        /// <param name="e"></param>
        //--------------------------------------------------------------
        protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Set after base.OnLoad, so the bar stays above other forms.
			TopMost=true;
		}
        /// <param name="e"></param>
        //--------------------------------------------------------------
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// These closes run before base.OnClosing raises Closing, so they happen even if a
			// handler then sets e.Cancel.
			if ((KeyboardForm!=null) && (KeyboardForm.Visible))
			{
				KeyboardForm.Close();	
			}
			if ((ActiveSideForm!=null) && (ActiveSideForm.Visible))
			{
				ActiveSideForm.Close();	
			}
			Display.OpenedSideFormWidth=0;
			base.OnClosing (e);
		}	
		#region Overrides
        //--------------------------------------------------------------
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // F1 to F24, Escape and Print Screen are forwarded to softkeyForm when it exists; base
            // handling always runs afterwards.
            if (((e.KeyCode >= Keys.F1) && (e.KeyCode <= System.Windows.Forms.Keys.F24)) || ((e.KeyCode==System.Windows.Forms.Keys.Escape)||(e.KeyCode==System.Windows.Forms.Keys.Snapshot)))
            {
		        if (softkeyForm!=null) softkeyForm.OnKeyDown(this,e);
            }
			base.OnKeyDown (e);
		}
        //--------------------------------------------------------------
		protected override void OnKeyUp(KeyEventArgs e)
		{
            if (((e.KeyCode >= Keys.F1) && (e.KeyCode <= System.Windows.Forms.Keys.F24)) || ((e.KeyCode == System.Windows.Forms.Keys.Escape) || (e.KeyCode == System.Windows.Forms.Keys.Snapshot)))
            {
 
                // Forwards the same key set on release, so softkeyForm sees matching down and up
                // events.
                if (softkeyForm != null) softkeyForm.OnKeyUp(this, e);
            }
		
			base.OnKeyUp (e);
		}

		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        //--------------------------------------------------------------
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        //--------------------------------------------------------------
        private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // TouchSideButtonsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TouchSideButtonsForm";
            this.Text = "TouchSideButtonsForm";
            this.ResumeLayout(false);

        }
		#endregion
	}
}
