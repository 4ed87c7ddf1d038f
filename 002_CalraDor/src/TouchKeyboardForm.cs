/*
 * Touch form whose placement depends on the keyboard layout and the display shape. Without QWERTY
 * mode it is placed as a vertical strip beside the sidebar, on the left or right according to
 * Lefthand. With QWERTY mode it becomes a horizontal strip: a rotated strip on wide displays, or a
 * full-width band at the bottom edge of the full-screen rectangle otherwise. ResizeToDisplay
 * snapshots the current layout, sets new Bounds, and then rescales the child controls through the
 * base-class resize logic.
 */
namespace CalraDor
{
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  using AlnoTo;
  using TelmeDor;
	/// <summary>
	/// Zusammfassung für TouchKeyboardForm.
	/// </summary>
	public class TouchKeyboardForm : TouchSideForm
	{
    /// <summary>
    /// Static, so the setting is shared by every instance.
    /// </summary>
    private static bool bEnableQwerty = false;

    public static bool EnableQwerty
    {
      get
      {
        // Non-wide displays always report true here, whatever was stored. The setter only stores
        // the flag.
        return bEnableQwerty ||(! DisplayConfig.DisplayWide);
      }
      set
      {
        if (bEnableQwerty != value)
        {
          bEnableQwerty = value;
        }
      }
    }
    /// <summary>
		/// Required designer variable.
		/// </summary>
    private IContainer components;

		public TouchKeyboardForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

      // Runs this class's own styling after the base constructor has already loaded the Display
      // colors.
      this.SetMyFormStyle();
		}

    /// <summary>
    /// Applies this class's styling first, then the base reloads the Display colors and
    /// invalidates.
    /// </summary>
    public override void SetFormStyle()
    {
      this.SetMyFormStyle();
      base.SetFormStyle();
    }

    private void SetMyFormStyle()
    {
    }

    protected void SetFormBorderStyle()
    {
      // Reads the raw field, not EnableQwerty. A non-wide display with the flag false therefore
      // reaches the else branch, which also yields None.
      if (bEnableQwerty)
      {
        this.MaximizeBox = false;
        this.MinimizeBox = true;
        if (DisplayConfig.DisplayWide)
        {
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        }
        else
        {
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        }
      }
      else
      {
        this.FormBorderStyle = FormBorderStyle.None;
      }
    }

    public override void ResizeToDisplay()
    {
      // The snapshot is taken before Bounds changes, so DoResizeControls at the end scales the
      // controls from the old size to the new one.
      this.StoreOriginalSizes();

      int iSidebarHeight = Display.SideBarHeight;

      if (EnableQwerty)
      {
        // Width and height are swapped compared with the side layout. The width is the user screen
        // height minus the sidebar height plus SideBarHeightPlus, and the height is SideFormWidth.
        if (DisplayConfig.DisplayWide)
        {
          if (Display.Lefthand)
          {
            this.Bounds = new Rectangle(
              Display.FullScreen.Left + Display.FullScreenDifX + Display.UserScreenLeft,
              Display.FullScreen.Top + Display.FullScreenDifY + Display.UserScreen.Y + iSidebarHeight,
              Display.UserScreen.Height - iSidebarHeight + Display.SideBarHeightPlus,
              Display.SideFormWidth);
          }
          else
          {
            this.Bounds = new Rectangle(
              Display.FullScreen.Left + Display.FullScreenDifX + Display.UserScreen.X + Display.FullScreen.Width - Display.SideBarWidth -
              (Display.UserScreen.Height - iSidebarHeight + Display.SideBarHeightPlus),
              Display.FullScreen.Top + Display.FullScreenDifY + Display.UserScreen.Y + iSidebarHeight,
              Display.UserScreen.Height - iSidebarHeight + Display.SideBarHeightPlus,
              Display.SideFormWidth);
          }
        }
        else if (DisplayConfig.DisplayVerticalNotFill)
        {
          // Y is FullScreen.Top plus FullScreen.Height, which places the form at the bottom edge
          // of the full-screen rectangle. This case is 20 pixels taller than the next one.
          this.Bounds = new Rectangle(
            Display.FullScreen.Left + Display.FullScreenDifX + Display.UserScreen.X,
            Display.FullScreen.Top + Display.FullScreenDifY + Display.FullScreen.Height,
            Display.FullScreen.Width,
            Display.SideFormWidth + 20);
        }
        else
        {
          this.Bounds = new Rectangle(Display.FullScreen.Left + Display.FullScreenDifX + Display.UserScreen.X, 
            Display.FullScreen.Top + Display.FullScreenDifY + Display.FullScreen.Height,
            Display.FullScreen.Width,
            Display.SideFormWidth);
        }
      }
      else
      {
        if (Display.Lefthand)
        {
          this.Bounds = new Rectangle(
            Display.FullScreen.Left + Display.FullScreenDifX + Display.UserScreenLeft,
            Display.FullScreen.Top + Display.FullScreenDifY + Display.UserScreen.Y+ iSidebarHeight,
            Display.SideFormWidth,
            Display.UserScreen.Height - iSidebarHeight + Display.SideBarHeightPlus);
        }
        else
        {
          // The right-hand strip sits left of the sidebar: full width minus SideBarWidth minus
          // SideFormWidth.
          this.Bounds = new Rectangle(
            Display.FullScreen.Left + Display.FullScreenDifX + Display.UserScreen.X + Display.FullScreen.Width-Display.SideBarWidth-Display.SideFormWidth,
            Display.FullScreen.Top + Display.FullScreenDifY + Display.UserScreen.Y + iSidebarHeight,
            Display.SideFormWidth,
            Display.UserScreen.Height-iSidebarHeight + Display.SideBarHeightPlus);
        }
      }

      this.DoResizeControls();
    }

    /// <summary>
    /// Disponiert alle verwendeten Ressourcen.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // TouchKeyboardForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = false;
      this.ClientSize = new System.Drawing.Size(164, 500);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "TouchKeyboardForm";
      this.Text = "KeyboardForm";
      this.ResumeLayout(false);

    }
    #endregion
  }
}
