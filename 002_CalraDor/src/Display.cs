/*
 * Keeps the application's screen layout and visual style in one static place. It derives a working
 * full-screen rectangle from the monitor and splits it into a top band, a bottom band, and a user
 * area beside an optional side bar and side form. It also exposes the colors and button bitmaps of
 * the current Style. The static constructor sets the defaults; SetFullScreenValues,
 * SetFullScreenCorrected, SetFullScreenLoc and the Lefthand, OpenedSideFormWidth and band-height
 * setters change the layout. Each of these ends in SetUserScreen, which rebuilds the user
 * rectangles and hands them to DisplayScreen. The setters and SetFullScreenValues then raise
 * UserScreenChanged; SetFullScreenLoc and SetFullScreenCorrected do not, and replacing
 * CurrentStyle raises StyleChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
    /// <summary>
    /// All fields are static, so every caller reads and changes one shared layout and one shared
    /// style.
    /// </summary>
    public static class Display
    {
        /// <summary>
        /// Raised by the CurrentStyle setter when a different style is assigned, and by
        /// SetChangeStyle; the sender is always null.
        /// </summary>
        public static event EventHandler StyleChanged;

        /// <summary>
        /// A single EventArgs instance is reused for every StyleChanged raise instead of allocating
        /// one per call.
        /// </summary>
        private static EventArgs fStyleEvent = new EventArgs();
        private static void OnStyleChanged()
        {
            if (StyleChanged != null)
            {
                StyleChanged(null, fStyleEvent);
            }
        }

        /// <summary>
        /// Lets callers announce edits made inside the current style, such as the ColorMenu*
        /// setters below, which the CurrentStyle setter cannot detect because the style reference
        /// does not change.
        /// </summary>
        public static void SetChangeStyle()
        {
            OnStyleChanged();
        }

        /// <summary>
        /// Raised after the user rectangles are rebuilt by SetFullScreenValues, Lefthand,
        /// OpenedSideFormWidth, TopScreenHeight or BottomScreenHeight; the sender is always null.
        /// </summary>
        public static event EventHandler UserScreenChanged;

        /// <summary>
        /// Shared EventArgs instance reused for every UserScreenChanged raise.
        /// </summary>
        private static EventArgs fScreenEvent = new EventArgs();
        private static void OnUserScreenChanged()
        {
            if (UserScreenChanged != null)
            {
                UserScreenChanged(null, fScreenEvent);
            }
        }

        /// <summary>
        /// When true, SetUserScreen puts the side bar and side form on the left and shifts the user
        /// area right; when false, the user area starts at X 0.
        /// </summary>
        private static bool fLefthand = false;
        /// <summary>
        /// Width reserved for the opened side form; 0 means closed, which the OpenedSideFormWidth
        /// setter only accepts in vertical side-bar mode.
        /// </summary>
        private static int fOpenedSideFormWidth = 0;
        /// <summary>
        /// Side bar thickness, reported as a width when the side bar is vertical and as a height
        /// when it is horizontal (see SideBarWidth and SideBarHeight).
        /// </summary>
        private static int fSideBarWidth = 0;
        private static int fSideFormWidth = 0;
        private static int fMenuBarHeight = 0;
        /// <summary>
        /// Working area that all bands and user rectangles are cut from; its height is kept at most
        /// its width on creation, and in portrait mode SetFullScreenValues can extend it again.
        /// </summary>
        private static Rectangle fFullScreen;
        private static Rectangle fFullScreenPanel;
        /// <summary>
        /// Monitor rectangle before any square clamp; SetFullScreenValues compares it with
        /// fFullScreen to find the unused portrait strip.
        /// </summary>
        private static Rectangle fFullScreenReal;
        private static Rectangle fTopScreen;
        private static Rectangle fBottomScreen;
        private static Rectangle fUserScreen;
        /// <summary>
        /// Same as fUserScreen but sized as if the side form were closed; the placement helpers
        /// center and align against it.
        /// </summary>
        private static Rectangle fUserScreenClosedSideForm;
        private static int fSideBarHeightPlus = 0;
        /// <summary>
        /// Extra height added to fFullScreen in portrait mode; GetHeightForFont subtracts it back
        /// out.
        /// </summary>
        private static int heightReduceForFont = 0;

        private static Style fCurrentStyle = new Style();

        /// <summary>
        /// Runs once before the first use of any Display member, so touching Display also pushes an
        /// initial layout into DisplayScreen through SetUserScreen.
        /// </summary>
        static Display()
        {
            ResourceMain.Culture = Language.Culture;

            fFullScreen = Config.ActFullScreenMonitor;
            // On non-CE platforms, the primary screen's working area (the screen minus taskbars)
            // replaces the monitor rectangle from Config.
            if (!Config.GetPlatformCE)
            {
                fFullScreen = Screen.PrimaryScreen.WorkingArea;
            }

            // Copied before the clamp below, so it still holds the full portrait height.
            fFullScreenReal = fFullScreen;
            // Portrait areas are cut to a square, e.g. 1080x1920 becomes 1080x1080.
            if (fFullScreen.Height > fFullScreen.Width)
                fFullScreen.Height = fFullScreen.Width;
            fFullScreenPanel = fFullScreen;
            // The panel rectangle has the same size but sits at the origin, for use in client
            // coordinates.
            fFullScreenPanel.Location = new Point(0, 0);

            fLefthand = false;
            fOpenedSideFormWidth = 0;
            fMenuBarHeight = DisplayConfig.UserMenuBarHeight;
            // Band heights scale with the screen height, e.g. height 1080, margin 64 and default
            // height 768 give 1080*64/768 = 90 in integer arithmetic.
            int tscreenheight = fFullScreen.Height * DisplayConfig.UserScreenTopMargin / DisplayConfig.DefaultScreenHeight;
            int bscreenheight = fFullScreen.Height * DisplayConfig.UserScreenBottomMargin / DisplayConfig.DefaultScreenHeight;
            // This reads DisplayWide as it stands at this point; it is only reassigned further
            // down.
            if (!DisplayConfig.DisplayWide)
            {
                tscreenheight = tscreenheight * 3 / 4;
                bscreenheight = bscreenheight * 3 / 4;
            }
            // Drops an odd pixel so the bottom band height is always even, e.g. 91 becomes 90.
            bscreenheight -= bscreenheight % 2;
            int deftotalheight = DisplayConfig.DefaultScreenHeight - DisplayConfig.UserScreenTopMargin - DisplayConfig.UserScreenBottomMargin;
            int acttotalheight = fFullScreen.Height - tscreenheight - bscreenheight;

            fSideBarWidth = DisplayConfig.UserSideBarWidth;
            fSideFormWidth = DisplayConfig.UserSideFormWidth * acttotalheight / deftotalheight;
            DisplayConfig.DisplayWide = true;

            // The side form width follows the monitor's shorter side: the width in portrait, which
            // also clears DisplayWide, and the height otherwise.
            if (Config.ActFullScreenMonitor.Height > Config.ActFullScreenMonitor.Width)
            {
                DisplayConfig.DisplayWide = false;
                fSideFormWidth = DisplayConfig.UserSideFormWidth * Config.ActFullScreenMonitor.Width / DisplayConfig.DefaultScreenHeight;
            }
            else
            {
                fSideFormWidth = DisplayConfig.UserSideFormWidth * Config.ActFullScreenMonitor.Height / DisplayConfig.DefaultScreenHeight;
            }
            // Rounds down so that width minus 2 is a multiple of 4, e.g. 181 becomes 178. The
            // quarter (width-2)/4 used for tall side bars is then exact. Widths 0 and 1 become 2,
            // because C# remainders keep the sign.
            fSideFormWidth -= (fSideFormWidth - 2) % 4;

            // The top band starts at the full screen's Left/Top; the bottom band's Y is Height
            // minus its height and is not offset by Top.
            fTopScreen = new Rectangle(fFullScreen.Left, fFullScreen.Top, fFullScreen.Width, tscreenheight);
            fBottomScreen = new Rectangle(fFullScreen.Left, fFullScreen.Height - bscreenheight, fFullScreen.Width, bscreenheight);
            
            // Must come after both bands are built, because the user area height is the full
            // height minus their heights.
            SetUserScreen();

            // Default colors come from the system palette; Style members not assigned here keep
            // whatever the Style constructor gives them.
            fCurrentStyle.ColorActiveBorder = SystemColors.ActiveBorder;
            fCurrentStyle.ColorInactiveBorder = SystemColors.InactiveBorder;
            fCurrentStyle.ColorActiveFormBorder = SystemColors.ActiveBorder;
            fCurrentStyle.ColorActiveCaption = SystemColors.ActiveCaption;
            fCurrentStyle.ColorInactiveCaption = SystemColors.InactiveCaption;
            fCurrentStyle.ColorActiveCaptionText = SystemColors.ActiveCaptionText;
            fCurrentStyle.ColorInactiveCaptionText = SystemColors.InactiveCaptionText;
            fCurrentStyle.ColorActiveForm = SystemColors.ControlLightLight;

            fCurrentStyle.ColorHeaderText = SystemColors.WindowText;
            fCurrentStyle.ColorHeaderBack = SystemColors.Control;
            fCurrentStyle.ColorHeaderBorder = SystemColors.ControlDark;
            fCurrentStyle.ColorAltHeaderBack = SystemColors.ControlLight;

            fCurrentStyle.ColorSelectedText = SystemColors.HighlightText;
            fCurrentStyle.ColorSelectedBack = SystemColors.Highlight;

            fCurrentStyle.ColorActiveText = SystemColors.WindowText;
            fCurrentStyle.ColorActiveBack = SystemColors.ControlLight;
            fCurrentStyle.ColorAlternateBack = SystemColors.ControlLightLight;
            fCurrentStyle.ColorInactiveText = SystemColors.GrayText;
            fCurrentStyle.ColorInactiveBack = SystemColors.ControlLight;

            fCurrentStyle.ColorEditText = SystemColors.WindowText;
            fCurrentStyle.ColorEditBack = SystemColors.Window;

            fCurrentStyle.ColorComment = Color.Green;
            fCurrentStyle.ColorCommentSelect = Color.GreenYellow;

            fCurrentStyle.ColorGraphNorm = Color.Green;
            fCurrentStyle.ColorGraphRapid = Color.Red;
            fCurrentStyle.ColorGraphThread = Color.Yellow;
            fCurrentStyle.ColorGraphBack = SystemColors.ControlDarkDark;
            fCurrentStyle.ColorGraphX = Color.Red;
            fCurrentStyle.ColorGraphY = Color.Green;
            fCurrentStyle.ColorGraphZ = Color.Blue;

            // No caption bitmap by default; the button bitmaps come from the Style_Gray resources.
            fCurrentStyle.BmpCaption = null;
            fCurrentStyle.BmpButtonEn = Style_Gray.button_en;
            fCurrentStyle.BmpButtonDis = Style_Gray.button_dis;
            fCurrentStyle.BmpButtonEnDis = Style_Gray.button_EnDis;
            fCurrentStyle.BmpButtonOnOff = Style_Gray.button_OnOff;
            fCurrentStyle.BmpButtonOnOffDis = Style_Gray.button_OnOffDis;
            fCurrentStyle.BmpButtonClose = Style_Gray.button_close2bmp1;
            fCurrentStyle.BmpButtonSize = Style_Gray.button_size21bmp;
            fCurrentStyle.BmpButtonEnter = Style_Gray.button_ent;
            fCurrentStyle.BmpButtonEnterH = Style_Gray.button_entH;
            fCurrentStyle.BmpButtonBack = Style_Gray.button_back;
            fCurrentStyle.BmpButtonEsc = Style_Gray.button_esc;
        }

        /// <summary>
        /// fFullScreen.Height includes the portrait extension added by SetFullScreenValues;
        /// subtracting heightReduceForFont returns the height before that extension.
        /// </summary>
        public static int GetHeightForFont
        {
            get { return fFullScreen.Height - heightReduceForFont; }
        }

        /// <summary>
        /// Rebuilds both user rectangles from the current bands, side-bar mode, side-form width and
        /// handedness, then hands them to DisplayScreen. The rectangles do not add
        /// fFullScreen.Left/Top, so they are relative to the full-screen area's origin. Both always
        /// share Y (the top band height) and Height (full height minus both bands).
        /// </summary>
        private static void SetUserScreen()
        {
            // SideBarWidth is 0 for a horizontal side bar, so only a vertical side bar takes a
            // column out of the width.
            int corrfullsidebarcol = SideBarWidth;
            int corrfullsideformspace = 0;
            // With a horizontal side bar, the closed-form rectangle also loses the side form
            // width, so it matches fUserScreen; with a vertical one it gains that width back.
            if (!DisplayConfig.SidebarVertical)
            {
                corrfullsideformspace = fOpenedSideFormWidth;
            }
            int corrleftspace = fOpenedSideFormWidth;
            // On a non-wide (portrait) screen, nothing is reserved at the side and both rectangles
            // span the full width.
            if (!DisplayConfig.DisplayWide)
            {
                corrleftspace = 0;
                corrfullsideformspace = 0;
                corrfullsidebarcol = 0;
            }


            // Left-handed example with a vertical side bar 64 wide, an opened form 178 wide and a
            // full width of 1280: the user area is X 242, width 1038, and the closed-form area is
            // X 64, width 1216.
            if (fLefthand)
            {
                fUserScreen = new Rectangle(
                    corrfullsidebarcol + corrleftspace,
                    fTopScreen.Height,
                    fFullScreen.Width - corrfullsidebarcol - corrleftspace,
                    fFullScreen.Height - fTopScreen.Height - fBottomScreen.Height);
                fUserScreenClosedSideForm = new Rectangle(
                    corrfullsidebarcol + corrfullsideformspace,
                    fTopScreen.Height,
                    fFullScreen.Width - corrfullsidebarcol - corrfullsideformspace,
                    fFullScreen.Height - fTopScreen.Height - fBottomScreen.Height);
            }
            else
            {
                // Right-handed, both rectangles start at X 0 and only their width shrinks by the
                // reserved side space.
                fUserScreen = new Rectangle(
                    0,
                    fTopScreen.Height,
                    fFullScreen.Width - corrfullsidebarcol - corrleftspace,
                    fFullScreen.Height - fTopScreen.Height - fBottomScreen.Height);
                fUserScreenClosedSideForm = new Rectangle(
                    0,
                    fTopScreen.Height,
                    fFullScreen.Width - corrfullsidebarcol - corrfullsideformspace,
                    fFullScreen.Height - fTopScreen.Height - fBottomScreen.Height);
            }

            // With full height enabled, the side bar may extend over the bottom band and
            // DisplayScreen is told to reduce its screen by the opened side form width.
            if (DisplayConfig.FullHeightEnabled)
            {
                fSideBarHeightPlus = fBottomScreen.Height;
                DisplayScreen.ScreenReduce = fOpenedSideFormWidth;
            }
            else
            {
                fSideBarHeightPlus = 0;
                DisplayScreen.ScreenReduce = 0;
            }


            // DisplayScreen receives the user rectangle first, then the unclamped and the working
            // full-screen rectangles.
            DisplayScreen.ClientRectangle = fUserScreen;
            DisplayScreen.SetScreenSizeReal(fFullScreenReal);
            DisplayScreen.SetScreenSize(fFullScreen);
        }

        /// <summary>
        /// Moves the working area to the requested top-left corner, clamped so it stays within the
        /// monitor. Example: monitor 1920x1080 at 0,0 and area 1280x800; a request for 900,400
        /// becomes 640,280. The lower bounds are applied first, so an area larger than the monitor
        /// ends up pushed past its left or top edge. The user rectangles do not depend on the
        /// location, so the effect of the SetUserScreen call is to hand the moved area to
        /// DisplayScreen.
        /// </summary>
        public static void SetFullScreenLoc(int hleft, int vtop)
        {
            int acttotalheight = Config.ActFullScreenMonitor.Height;
            // In portrait mode, the usable height is the monitor width plus the extension
            // SetFullScreenValues added to fFullScreen.Height.
            if (Config.ActFullScreenMonitor.Height > Config.ActFullScreenMonitor.Width)
            {
                acttotalheight = Config.ActFullScreenMonitor.Width;
                acttotalheight += heightReduceForFont;
            }

            if (hleft < Config.ActFullScreenMonitor.Left) hleft = Config.ActFullScreenMonitor.Left;
            if (vtop < Config.ActFullScreenMonitor.Top) vtop = Config.ActFullScreenMonitor.Top;
            if ((hleft + fFullScreen.Width) > (Config.ActFullScreenMonitor.Left + Config.ActFullScreenMonitor.Width))
                hleft = Config.ActFullScreenMonitor.Left + Config.ActFullScreenMonitor.Width - fFullScreen.Width;
            if ((vtop + fFullScreen.Height) > (Config.ActFullScreenMonitor.Top + acttotalheight))
                vtop = Config.ActFullScreenMonitor.Top + acttotalheight - fFullScreen.Height;
            // Nothing is recomputed or passed on when the clamped location equals the current one.
            if (fFullScreen.Left != hleft || fFullScreen.Top != vtop)
            {
                fFullScreen.Location = new Point(hleft, vtop);
                SetUserScreen();
            }
        }

        /// <summary>
        /// Resizes the working area and recomputes the bands, side bar and side form, then raises
        /// UserScreenChanged. For each axis, -1 means the whole monitor extent and -2 to -7 mean
        /// that extent divided by the number; -8 and -9 also give the whole extent. A positive
        /// value is capped at the base size, and 0 stays 0. If either argument is -10 or lower, the
        /// size is kept and only the menu bar height and side bar width are reloaded.
        /// </summary>
        public static void SetFullScreenValues(Int32 hmax, Int32 vmax)
        {
            int acttotalheight = Config.ActFullScreenMonitor.Height;
            // The real rectangle is reset to the monitor on every call, so the portrait strip
            // computed below is measured against the current monitor.
            fFullScreenReal = Config.ActFullScreenMonitor;
            DisplayConfig.DisplayWide = true;

            if (Config.ActFullScreenMonitor.Height > Config.ActFullScreenMonitor.Width)
            {
                DisplayConfig.DisplayWide = false;
                acttotalheight = Config.ActFullScreenMonitor.Width;
            }

            if (hmax > (Int32)(-10) && vmax > (Int32)(-10))
            {
                // The base size is the monitor, or on desktop the selected entry of
                // Config.ScreenExtListWork when ScreenExtListIndex is set.
                fFullScreen.Size = Config.ActFullScreenMonitor.Size;
                if (!Config.GetPlatformCE)
                {
                    if (Config.ScreenExtListIndex > -1)
                    {
                        fFullScreen.Size = Config.ScreenExtListWork[Config.ScreenExtListIndex].Size;
                    }
                }
                if (fFullScreen.Height > fFullScreen.Width)
                    fFullScreen.Height = fFullScreen.Width;

                // Example: hmax -2 on a 1920-wide monitor gives width 960, and the area is moved
                // to the monitor's left edge.
                if (hmax < 0)
                {
                    int divhmax = Math.Abs(hmax);
                    hmax = Config.ActFullScreenMonitor.Width;
                    if (divhmax > 1 && divhmax < 8)
                        hmax = hmax / divhmax;
                    fFullScreen = new Rectangle(Config.ActFullScreenMonitor.Left, fFullScreen.Top, hmax, fFullScreen.Height);
                }
                else if (hmax > fFullScreen.Width)
                {
                    hmax = fFullScreen.Width;
                }
                if (vmax < 0)
                {
                    int divvmax = Math.Abs(vmax);
                    vmax = acttotalheight;
                    if (divvmax > 1 && divvmax < 8)
                        vmax = vmax / divvmax;
                    fFullScreen = new Rectangle(fFullScreen.Left, Config.ActFullScreenMonitor.Top, fFullScreen.Width, vmax);
                }
                else if (vmax > fFullScreen.Height)
                {
                    vmax = fFullScreen.Height;
                }

                // Centers the area in the space left before the monitor's right and bottom edges,
                // measured from its current position. Example: Left 0, width 1280, monitor 0 to
                // 1920: (0+1280-1920)/2 = -320, so Left becomes 320. A positive value means the
                // area overflows; it is reset to 0 so no shift happens.
                int corrhleft = (fFullScreen.Left + hmax - (Config.ActFullScreenMonitor.Left + Config.ActFullScreenMonitor.Width)) / 2;
                if (corrhleft > 0) corrhleft = 0;
                int corrvtop = (fFullScreen.Top + vmax - (Config.ActFullScreenMonitor.Top + acttotalheight)) / 2;
                if (corrvtop > 0) corrvtop = 0;
                fFullScreen = new Rectangle(fFullScreen.Left - corrhleft, fFullScreen.Top - corrvtop, hmax, vmax);
                fFullScreenPanel = fFullScreen;
                fFullScreenPanel.Location = new Point(0, 0);
            }
            else
            {
                // Either argument at -10 or lower keeps the current area and only reloads these
                // two values from DisplayConfig.
                fMenuBarHeight = DisplayConfig.UserMenuBarHeight;
                fSideBarWidth = DisplayConfig.UserSideBarWidth;
            }
            // The bands are sized from the height before any portrait extension further down.
            int tscreenheight = fFullScreen.Height * DisplayConfig.UserScreenTopMargin / DisplayConfig.DefaultScreenHeight;
            int bscreenheight = fFullScreen.Height * DisplayConfig.UserScreenBottomMargin / DisplayConfig.DefaultScreenHeight;
            if (!DisplayConfig.DisplayWide)
            {
                tscreenheight = tscreenheight * 3 / 4;
                bscreenheight = bscreenheight * 3 / 4;
            }
            bscreenheight -= bscreenheight % 2;
            int deftotalheight = DisplayConfig.DefaultScreenHeight - DisplayConfig.UserScreenTopMargin - DisplayConfig.UserScreenBottomMargin;
            int acttotalheight1 = fFullScreen.Height - tscreenheight - bscreenheight;

            fSideBarWidth = DisplayConfig.UserSideBarWidth;
            fSideFormWidth = DisplayConfig.UserSideFormWidth * acttotalheight1 / deftotalheight;

            // The side form scales with the monitor's total height when the area spans the
            // monitor's full width or height, and with the area's own height otherwise; portrait
            // screens always use the monitor width.
            int acttotalheight2 = fFullScreen.Height;
            if (fFullScreen.Width == Config.ActFullScreenMonitor.Width ||
                fFullScreen.Height == acttotalheight)
            {
                acttotalheight2 = acttotalheight;
            }

            if (!DisplayConfig.DisplayWide)
              acttotalheight2 = Config.ActFullScreenMonitor.Width;

            // Float division, then Convert.ToInt32, which rounds half to even. Example:
            // 128*1080/768 = 180.0 gives 180, and the rounding below turns it into 178.
            fSideFormWidth = Convert.ToInt32(((float)(DisplayConfig.UserSideFormWidth * acttotalheight2)) / ((float)DisplayConfig.DefaultScreenHeight));
            fSideFormWidth -= (fSideFormWidth - 2) % 4;

            // A 1024-wide monitor with a total height between 701 and 767 gets a fixed side form
            // width of 178, which already satisfies the multiple-of-4 rule.
            if (acttotalheight < 768 && acttotalheight > 700 && Config.ActFullScreenMonitor.Width == 1024)
            {
                fSideFormWidth = 178;
            }

            // The portrait strip left over below the square area, minus room for two side forms.
            // Example: monitor 1080x1920, area 1080x1080, side form 178: 1920-1080-356 = 484.
            int heightReduceForFontKMx = (FullScreenReal.Height - FullScreen.Height - fSideFormWidth - fSideFormWidth);

            if (DisplayConfig.DisplayVerticalNotFill)
            {
                // Reserves one side form plus three quarters of one plus 20 pixels instead, e.g.
                // 1920-1080-178-133-20 = 509.
                heightReduceForFontKMx = (FullScreenReal.Height - FullScreen.Height - fSideFormWidth - ((fSideFormWidth * 3) / 4) - 20);
            }

            // Reset on every call so a switch back to landscape, or to a visible MOP panel,
            // removes an earlier extension.
            heightReduceForFont = 0;
            if (!DisplayConfig.DisplayWide &&
                !DisplayConfig.DisplayMOPvisible)
            {
                // The area grows by the strip, e.g. 1080 + 484 = 1564; the bottom band below is
                // placed from this new height.
                fFullScreen.Height += heightReduceForFontKMx;
                heightReduceForFont = heightReduceForFontKMx;
            }

            // A horizontal side bar scales with the total height against a base of 1024, e.g.
            // 60*1080/1024 = 63.28, which gives 63.
            if (!DisplayConfig.SidebarVertical)
            {
                fSideBarWidth = Convert.ToInt32(fSideBarWidth * acttotalheight2 / 1024.0f);
            }

            // A tall horizontal side bar is at least a quarter of the side form minus 2, e.g.
            // (178-2)/4 = 44.
            if (DisplayConfig.SidebarTall &&
              !DisplayConfig.SidebarVertical &&
               fSideBarWidth < ((fSideFormWidth - 2) / 4))
            {
                fSideBarWidth = (fSideFormWidth - 2) / 4;
            }

            // The opened width follows the new side form width, except in vertical mode while the
            // form is closed (0), where it stays closed.
            if (!DisplayConfig.SidebarVertical || fOpenedSideFormWidth > 0)
            {
                fOpenedSideFormWidth = fSideFormWidth;
            }

            // Unlike in the static constructor, both bands are rebuilt at the origin here.
            fTopScreen = new Rectangle(0, 0, fFullScreen.Width, tscreenheight);
            fBottomScreen = new Rectangle(0, fFullScreen.Height - bscreenheight, fFullScreen.Width, bscreenheight);
            SetUserScreen();

            OnUserScreenChanged();
        }

        /// <summary>
        /// Sets the area size directly and redoes the band and side-form arithmetic of
        /// SetFullScreenValues. There is no clamping, no portrait extension, no fixed 178 case and
        /// no portrait override of the scaling height, and no UserScreenChanged is raised. The
        /// location and heightReduceForFont keep their current values.
        /// </summary>
        public static void SetFullScreenCorrected(int corrwidth, int corrheight)
        {
            int acttotalheight = Config.ActFullScreenMonitor.Height;
            DisplayConfig.DisplayWide = true;

            if (Config.ActFullScreenMonitor.Height > Config.ActFullScreenMonitor.Width)
            {
                DisplayConfig.DisplayWide = false;
                acttotalheight = Config.ActFullScreenMonitor.Width;
            }

            // Only the size changes; the location set earlier is kept.
            fFullScreen.Size = new Size(corrwidth, corrheight);

            int tscreenheight = fFullScreen.Height * DisplayConfig.UserScreenTopMargin / DisplayConfig.DefaultScreenHeight;
            int bscreenheight = fFullScreen.Height * DisplayConfig.UserScreenBottomMargin / DisplayConfig.DefaultScreenHeight;
            if (!DisplayConfig.DisplayWide)
            {
                tscreenheight = tscreenheight * 3 / 4;
                bscreenheight = bscreenheight * 3 / 4;
            }
            bscreenheight -= bscreenheight % 2;
            int deftotalheight = DisplayConfig.DefaultScreenHeight - DisplayConfig.UserScreenTopMargin - DisplayConfig.UserScreenBottomMargin;
            int acttotalheight1 = fFullScreen.Height - tscreenheight - bscreenheight;

            fSideBarWidth = DisplayConfig.UserSideBarWidth;
            fSideFormWidth = DisplayConfig.UserSideFormWidth * acttotalheight1 / deftotalheight;

            // Same choice of scaling height as in SetFullScreenValues, without the portrait
            // override.
            int acttotalheight2 = fFullScreen.Height;
            if (fFullScreen.Width == Config.ActFullScreenMonitor.Width ||
                fFullScreen.Height == acttotalheight)
            {
                acttotalheight2 = acttotalheight;
            }
            fSideFormWidth = Convert.ToInt32(((float)(DisplayConfig.UserSideFormWidth * acttotalheight2)) / ((float)DisplayConfig.DefaultScreenHeight));
            fSideFormWidth -= (fSideFormWidth - 2) % 4;

            if (!DisplayConfig.SidebarVertical)
            {
                fSideBarWidth = Convert.ToInt32(fSideBarWidth * acttotalheight2 / 1024.0f);
            }

            if (DisplayConfig.SidebarTall &&
              !DisplayConfig.SidebarVertical &&
               fSideBarWidth < ((fSideFormWidth - 2) / 4))
            {
                fSideBarWidth = (fSideFormWidth - 2) / 4;
            }

            if (!DisplayConfig.SidebarVertical || fOpenedSideFormWidth > 0)
            {
                fOpenedSideFormWidth = fSideFormWidth;
            }

            fTopScreen = new Rectangle(0, 0, fFullScreen.Width, tscreenheight);
            fBottomScreen = new Rectangle(0, fFullScreen.Height - bscreenheight, fFullScreen.Width, bscreenheight);
            SetUserScreen();
        }

        /// <summary>
        /// Changing the side swaps where the reserved side space goes, so the user area is rebuilt
        /// and listeners are told; assigning the current value does nothing.
        /// </summary>
        public static bool Lefthand
        {
            get { return fLefthand; }
            set
            {
                if (fLefthand != value)
                {
                    fLefthand = value;
                    SetUserScreen();
                    OnUserScreenChanged();
                }
            }
        }

        /// <summary>
        /// Ignored on non-wide screens and when the value is unchanged. A horizontal side bar only
        /// accepts positive widths, so its form cannot be closed to 0; a vertical one accepts any
        /// value, including 0 for closed.
        /// </summary>
        public static Int32 OpenedSideFormWidth
        {
            get { return fOpenedSideFormWidth; }
            set
            {
                if (DisplayConfig.DisplayWide && fOpenedSideFormWidth != value)
                {
                    if (DisplayConfig.SidebarVertical || value > 0)
                    {
                        fOpenedSideFormWidth = value;
                        SetUserScreen();
                        OnUserScreenChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Only a vertical side bar takes the side form's width out of the horizontal space, so the
        /// horizontal mode reports 0.
        /// </summary>
        public static Int32 OpenedSideFormActWidth
        {
            get
            {
                if (DisplayConfig.SidebarVertical)
                {
                    return fOpenedSideFormWidth;
                }
                return 0;
            }
        }

        /// <summary>
        /// Only the band height changes, not its Y, and the user area height is recomputed from it.
        /// </summary>
        public static Int32 TopScreenHeight
        {
            get { return fTopScreen.Height; }
            set
            {
                if (fTopScreen.Height != value)
                {
                    fTopScreen.Height = value;
                    SetUserScreen();
                    OnUserScreenChanged();
                }
            }
        }

        /// <summary>
        /// Changes only the height; the band's Y stays where SetFullScreenValues or the constructor
        /// placed it.
        /// </summary>
        public static Int32 BottomScreenHeight
        {
            get { return fBottomScreen.Height; }
            set
            {
                if (fBottomScreen.Height != value)
                {
                    fBottomScreen.Height = value;
                    SetUserScreen();
                    OnUserScreenChanged();
                }
            }
        }

        /// <summary>
        /// In horizontal mode, the fixed width is the opened side form width rather than the side
        /// bar thickness.
        /// </summary>
        public static Int32 SideBarFixWidth
        {
            get
            {
                if (!DisplayConfig.SidebarVertical)
                    return fOpenedSideFormWidth;
                return fSideBarWidth;
            }
        }

        /// <summary>
        /// Nonzero only for a vertical side bar; SetUserScreen uses it as the column taken from the
        /// width.
        /// </summary>
        public static Int32 SideBarWidth
        {
            get
            {
                if (!DisplayConfig.SidebarVertical)
                    return 0;
                return fSideBarWidth;
            }
        }

        /// <summary>
        /// Nonzero only for a horizontal side bar, where the same thickness field is a height.
        /// </summary>
        public static Int32 SideBarHeight
        {
            get
            {
                if (DisplayConfig.SidebarVertical)
                    return 0;
                return fSideBarWidth;
            }
        }

        public static Int32 SideBarWidthReal
        {
            get
            {
                return fSideBarWidth;
            }
        }

        /// <summary>
        /// Equals the bottom band height when FullHeightEnabled was set at the last SetUserScreen,
        /// otherwise 0.
        /// </summary>
        public static Int32 SideBarHeightPlus
        {
            get { return fSideBarHeightPlus; }
        }

        public static Int32 SideFormWidth
        {
            get { return fSideFormWidth; }
        }

        public static Int32 MenuBarHeight
        {
            get { return fMenuBarHeight; }
        }

        public static Rectangle FullScreen
        {
            get { return fFullScreen; }
        }

        public static Rectangle FullScreenReal
        {
            get { return fFullScreenReal; }
        }

        public static Rectangle FullScreenPanel
        {
            get { return fFullScreenPanel; }
        }

        /// <summary>
        /// Horizontal offset of the main form's client area from the working area. While the form
        /// is visible, half the width difference between the window and its client area is taken as
        /// one side border, e.g. window 1296 and client 1280 give 8. Returns 0 when there is no
        /// main form.
        /// </summary>
        public static Int32 FullScreenDifX
        {
            get
            {
                if (Config.MainForm != null)
                {
                    if (Config.MainForm.Visible)
                    {
                        return Config.MainForm.Left + ((Config.MainForm.Width - Config.MainForm.ClientSize.Width) / 2) - FullScreen.Left;
                    }
                    else
                    {
                        return Config.MainForm.Left - FullScreen.Left;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Vertical offset of the client area: the total non-client height minus one side border
        /// gives caption plus top border, e.g. (838-800)-(1296-1280)/2 = 30 added to Top.
        /// </summary>
        public static Int32 FullScreenDifY
        {
            get
            {
                if (Config.MainForm != null)
                {
                    if (Config.MainForm.Visible)
                    {
                        return Config.MainForm.Top + (Config.MainForm.Height - Config.MainForm.ClientSize.Height) - ((Config.MainForm.Width - Config.MainForm.ClientSize.Width) / 2) - FullScreen.Top;
                    }
                    else
                    {
                        return Config.MainForm.Top - FullScreen.Top;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Same as FullScreenDifX without subtracting the working area's Left, so it is in screen
        /// coordinates.
        /// </summary>
        public static Int32 FullScreenDifXwithLeft
        {
            get
            {
                if (Config.MainForm != null)
                {
                    if (Config.MainForm.Visible)
                    {
                        return Config.MainForm.Left + ((Config.MainForm.Width - Config.MainForm.ClientSize.Width) / 2);
                    }
                    else
                    {
                        return Config.MainForm.Left;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Same as FullScreenDifY without subtracting the working area's Top.
        /// </summary>
        public static Int32 FullScreenDifYwithTop
        {
            get
            {
                if (Config.MainForm != null)
                {
                    if (Config.MainForm.Visible)
                    {
                        return Config.MainForm.Top + (Config.MainForm.Height - Config.MainForm.ClientSize.Height) - ((Config.MainForm.Width - Config.MainForm.ClientSize.Width) / 2);
                    }
                    else
                    {
                        return Config.MainForm.Top;
                    }
                }
                return 0;
            }
        }

        public static Rectangle TopScreen
        {
            get { return fTopScreen; }
        }

        public static Rectangle BottomScreen
        {
            get { return fBottomScreen; }
        }

        public static Rectangle UserScreen
        {
            get { return fUserScreen; }
        }

        public static Rectangle UserScreenClosedSideForm
        {
            get { return fUserScreenClosedSideForm; }
        }

        /// <summary>
        /// With a horizontal side bar, the opened side form width is taken back off, e.g.
        /// left-handed with a form 178 wide: X 178 gives 0; right-handed, X 0 gives -178.
        /// </summary>
        public static Int32 UserScreenLeft
        {
            get
            {
                if (!DisplayConfig.SidebarVertical)
                {
                    return fUserScreenClosedSideForm.X - fOpenedSideFormWidth;
                }
                return fUserScreenClosedSideForm.X;
            }            
        }

        /// <summary>
        /// The placement helpers align a form of the given size to the corners and edges of the
        /// closed-form user area. The (1,1) in the constructor is always overwritten by the
        /// initializer, and a form larger than the area gets coordinates outside it.
        /// </summary>
        public static Point LeftUp(Size FormSize)
        {
            return new System.Drawing.Point(1, 1)
            {
                X = fUserScreenClosedSideForm.X,
                Y = fUserScreenClosedSideForm.Y
            };
        }

        /// <summary>
        /// Bottom edge: the area's Y plus its height minus the form height; fUserScreen and the
        /// closed-form rectangle share Y and Height, so mixing them gives the same result.
        /// </summary>
        public static System.Drawing.Point LeftDown(System.Drawing.Size FormSize)
        {
            return new System.Drawing.Point(1, 1)
            {
                X = fUserScreenClosedSideForm.X,
                Y = fUserScreen.Y + (fUserScreenClosedSideForm.Height - FormSize.Height)
            };
        }

        public static System.Drawing.Point RightUp(System.Drawing.Size FormSize)
        {
            return new System.Drawing.Point(1, 1)
            {
                X = fUserScreenClosedSideForm.X + (fUserScreenClosedSideForm.Width - FormSize.Width), 
                Y = fUserScreen.Y
            };
        }

        public static Point RightDown(Size FormSize)
        {
            return new System.Drawing.Point(1, 1)
            {
                X = fUserScreenClosedSideForm.X + (fUserScreenClosedSideForm.Width - FormSize.Width),
                Y = fUserScreen.Y + (fUserScreenClosedSideForm.Height - FormSize.Height)
            };
        }

        /// <summary>
        /// For a Form, when a main form exists, the result is offset by the main form's position
        /// plus half its non-client height; other controls get coordinates relative to the area.
        /// Horizontal centering uses integer division, e.g. X 64, width 1216 and form 400 give 64 +
        /// 408 = 472.
        /// </summary>
        public static System.Drawing.Point CenterUp(System.Windows.Forms.Control control)
        {
            Size FormSize = control.Size;

            Point loc = new Point(0, 0);
            if (control is System.Windows.Forms.Form && Config.MainForm != null)
            {
                loc = new Point(Config.MainForm.Left, Config.MainForm.Top + (Config.MainForm.Height - Config.MainForm.ClientSize.Height) / 2);
            }
            loc.X += fUserScreenClosedSideForm.X + (fUserScreenClosedSideForm.Width - FormSize.Width) / 2;
            loc.Y += fUserScreen.Y;
            return loc;
        }

        public static Point CenterDown(Size FormSize)
        {
            return new System.Drawing.Point(1, 1)
            {
                X = fUserScreenClosedSideForm.X + (fUserScreenClosedSideForm.Width - FormSize.Width) / 2, 
                Y = fUserScreen.Y + (fUserScreenClosedSideForm.Height - FormSize.Height)
            };
        }

        public static Point CenterLeft(Size FormSize)
        {
            return new System.Drawing.Point(1, 1)
            {
                X = fUserScreenClosedSideForm.X,
                Y = fUserScreen.Y + (fUserScreenClosedSideForm.Height - FormSize.Height) / 2
            };
        }

        public static Point CenterRight(Size FormSize)
        {
            return new System.Drawing.Point(1, 1)
            {
                X = fUserScreenClosedSideForm.X + (fUserScreenClosedSideForm.Width - FormSize.Width),
                Y = fUserScreen.Y + (fUserScreenClosedSideForm.Height - FormSize.Height) / 2
            };
        }

        /// <summary>
        /// Pure area coordinates; an odd spare width or height puts the extra pixel right of or
        /// below the form.
        /// </summary>
        public static Point Center(Size FormSize)
        {
            Point loc = new Point(0, 0);
            loc.X += fUserScreenClosedSideForm.X + (fUserScreenClosedSideForm.Width - FormSize.Width) / 2;
            loc.Y += fUserScreen.Y + (fUserScreenClosedSideForm.Height - FormSize.Height) / 2;
            return loc;
        }

        /// <summary>
        /// For a Form, starts from the main form's Top/Left and, once GetAfterLoad reports true and
        /// the form has a border (window and client widths differ), adds its whole non-client
        /// height before centering.
        /// </summary>
        public static System.Drawing.Point Center(System.Windows.Forms.Control control)
        {
            Size FormSize = control.Size;

            Point loc = new Point(0, 0);
            if (control is System.Windows.Forms.Form && Config.MainForm != null)
            {
                loc = new Point(Config.MainForm.Left, Config.MainForm.Top);
                if (Config.MainForm.GetAfterLoad())
                {
                    if (Config.MainForm.Width != Config.MainForm.ClientSize.Width)
                    {
                        loc.Y += Config.MainForm.Height - Config.MainForm.ClientSize.Height;
                    }
                }
            }
            loc.X += fUserScreenClosedSideForm.X + (fUserScreenClosedSideForm.Width - FormSize.Width) / 2;
            loc.Y += fUserScreen.Y + (fUserScreenClosedSideForm.Height - FormSize.Height) / 2;
            return loc;
        }

        public static int TouchMoveThreshold
        {
            get { return DisplayConfig.Touch_move_threshold; }
        }

        public static int TouchTimeThreshold
        {
            get { return DisplayConfig.Touch_time_threshold; }
        }

        /// <summary>
        /// True only when at least the time threshold has passed and either axis moved at least the
        /// move threshold. Example: thresholds 10 and 50, dx 3, dy -12, dt 60 gives true; dt 40
        /// gives false. Math.Abs throws OverflowException for int.MinValue.
        /// </summary>
        public static bool TouchMoved(int dx, int dy, int dt)
        {
            return (((dt >= DisplayConfig.Touch_time_threshold) && ((Math.Abs(dx) >= DisplayConfig.Touch_move_threshold) || !(Math.Abs(dy) < DisplayConfig.Touch_move_threshold))));
        }

        /// <summary>
        /// Assigning a different style raises StyleChanged; assigning the one already held raises
        /// nothing.
        /// </summary>
        public static Style CurrentStyle
        {
            get { return fCurrentStyle; }
            set
            {
                if (fCurrentStyle != value)
                {
                    fCurrentStyle = value;
                    OnStyleChanged();
                }
            }
        }

        /// <summary>
        /// Each color and bitmap getter reads fCurrentStyle at call time, so a replaced style takes
        /// effect on the next read.
        /// </summary>
        public static Color ColorActiveBorder
        {
            get { return fCurrentStyle.ColorActiveBorder; }
        }

        public static Color ColorActiveFormBorder
        {
            get { return fCurrentStyle.ColorActiveFormBorder; }
        }

        public static Color ColorInactiveBorder
        {
            get { return fCurrentStyle.ColorInactiveBorder; }
        }

        public static Color ColorActiveCaption
        {
            get { return fCurrentStyle.ColorActiveCaption; }
        }

        public static Color ColorInactiveCaption
        {
            get { return fCurrentStyle.ColorInactiveCaption; }
        }

        public static Color ColorActiveCaptionText
        {
            get { return fCurrentStyle.ColorActiveCaptionText; }
        }

        public static Color ColorInactiveCaptionText
        {
            get { return fCurrentStyle.ColorInactiveCaptionText; }
        }

        public static Color ColorHeaderText
        {
            get { return fCurrentStyle.ColorHeaderText; }
        }

        public static Color ColorHeaderBack
        {
            get { return fCurrentStyle.ColorHeaderBack; }
        }

        public static Color ColorHeaderBorder
        {
            get { return fCurrentStyle.ColorHeaderBorder; }
        }

        public static Color ColorAltHeaderBack
        {
            get { return fCurrentStyle.ColorAltHeaderBack; }
        }

        public static Color ColorSelectedText
        {
            get { return fCurrentStyle.ColorSelectedText; }
        }

        public static Color ColorSelectedBack
        {
            get { return fCurrentStyle.ColorSelectedBack; }
        }

        public static Color ColorActiveText
        {
            get { return fCurrentStyle.ColorActiveText; }
        }

        public static Color ColorComment
        {
            get { return fCurrentStyle.ColorComment; }
        }

        public static Color ColorCommentSelect
        {
            get { return fCurrentStyle.ColorCommentSelect; }
        }

        public static Color ColorAlternateBack
        {
            get { return fCurrentStyle.ColorAlternateBack; }
        }

        public static Color ColorActiveForm
        {
            get { return fCurrentStyle.ColorActiveForm; }
        }

        public static Color ColorActiveBack
        {
            get { return fCurrentStyle.ColorActiveBack; }
        }

        public static Color ColorInactiveText
        {
            get { return fCurrentStyle.ColorInactiveText; }
        }

        public static Color ColorInactiveBack
        {
            get { return fCurrentStyle.ColorInactiveBack; }
        }

        public static Color ColorEditText
        {
            get { return fCurrentStyle.ColorEditText; }
        }

        public static Color ColorEditBack
        {
            get { return fCurrentStyle.ColorEditBack; }
        }

        /// <summary>
        /// The side, status and menu colors are not assigned in the static constructor, so they
        /// return what the Style instance supplies.
        /// </summary>
        public static Color ColorSideBack
        {
            get { return fCurrentStyle.ColorSideBack; }
        }

        public static Color ColorSideBorder
        {
            get { return fCurrentStyle.ColorSideBorder; }
        }

        public static Color ColorSideButtonBack
        {
            get { return fCurrentStyle.ColorSideButtonBack; }
        }

        public static Color ColorSideButtonSel
        {
            get { return fCurrentStyle.ColorSideButtonSel; }
        }

        public static Color ColorSideButtonFore
        {
            get { return fCurrentStyle.ColorSideButtonFore; }
        }

        public static Color ColorGood
        {
            get { return fCurrentStyle.ColorGood; }
        }

        public static Color ColorStart
        {
            get { return fCurrentStyle.ColorStart; }
        }

        public static Color ColorStop
        {
            get { return fCurrentStyle.ColorStop; }
        }

        public static Color ColorWarning
        {
            get { return fCurrentStyle.ColorWarning; }
        }

        public static Color ColorError
        {
            get { return fCurrentStyle.ColorError; }
        }

        /// <summary>
        /// These setters write into the current style without raising StyleChanged; call
        /// SetChangeStyle afterwards if listeners must repaint.
        /// </summary>
        public static Color ColorMenuBack
        {
            get { return fCurrentStyle.ColorMenuBack; }
            set { fCurrentStyle.ColorMenuBack = value; }
        }

        public static Color ColorMenuBorder
        {
            get { return fCurrentStyle.ColorMenuBorder; }
            set { fCurrentStyle.ColorMenuBorder = value; }
        }

        public static Color ColorMenuFore
        {
            get { return fCurrentStyle.ColorMenuFore; }
            set { fCurrentStyle.ColorMenuFore = value; }
        }

        public static Color ColorMenuSelect
        {
            get { return fCurrentStyle.ColorMenuSelect; }
            set { fCurrentStyle.ColorMenuSelect = value; }
        }

        /// <summary>
        /// The graph colors default to green, red and yellow traces on a dark system background,
        /// with X, Y and Z drawn in red, green and blue.
        /// </summary>
        public static Color ColorGraphNorm
        {
            get { return fCurrentStyle.ColorGraphNorm; }
        }

        public static Color ColorGraphRapid
        {
            get { return fCurrentStyle.ColorGraphRapid; }
        }

        public static Color ColorGraphThread
        {
            get { return fCurrentStyle.ColorGraphThread; }
        }

        public static Color ColorGraphBack
        {
            get { return fCurrentStyle.ColorGraphBack; }
        }

        public static Color ColorGraphX
        {
            get { return fCurrentStyle.ColorGraphX; }
        }

        public static Color ColorGraphY
        {
            get { return fCurrentStyle.ColorGraphY; }
        }

        public static Color ColorGraphZ
        {
            get { return fCurrentStyle.ColorGraphZ; }
        }

        /// <summary>
        /// Null unless a style that supplies a caption bitmap has been assigned.
        /// </summary>
        public static Bitmap CaptionBmp
        {
            get { return fCurrentStyle.BmpCaption; }
        }

        public static Bitmap ButtonEnBmp
        {
            get { return fCurrentStyle.BmpButtonEn; }
        }

        public static Bitmap ButtonDisBmp
        {
            get { return fCurrentStyle.BmpButtonDis; }
        }

        public static Bitmap ButtonEnDisBmp
        {
            get { return fCurrentStyle.BmpButtonEnDis; }
        }

        public static Bitmap ButtonOnOffBmp
        {
            get { return fCurrentStyle.BmpButtonOnOff; }
        }

        /// <summary>
        /// Not set in the static constructor, so this returns what the Style instance holds by
        /// default.
        /// </summary>
        public static Bitmap ButtonOnOff2Bmp
        {
            get { return fCurrentStyle.BmpButtonOnOff2; }
        }

        public static Bitmap ButtonOnOffDisBmp
        {
            get { return fCurrentStyle.BmpButtonOnOffDis; }
        }

        public static Bitmap ButtonCloseBmp
        {
            get { return fCurrentStyle.BmpButtonClose; }
        }

        public static Bitmap ButtonSizeBmp
        {
            get { return fCurrentStyle.BmpButtonSize; }
        }

        public static Bitmap ButtonEnterBmp
        {
            get { return fCurrentStyle.BmpButtonEnter; }
        }

        public static Bitmap ButtonEnterHBmp
        {
            get { return fCurrentStyle.BmpButtonEnterH; }
        }

        public static Bitmap ButtonBackBmp
        {
            get { return fCurrentStyle.BmpButtonBack; }
        }

        /// <summary>
        /// The forward and second back/forward bitmaps are likewise not assigned by the static
        /// constructor.
        /// </summary>
        public static Bitmap ButtonForwardBmp
        {
            get { return fCurrentStyle.BmpButtonForward; }
        }

        public static Bitmap ButtonBack2Bmp
        {
            get { return fCurrentStyle.BmpButtonBack2; }
        }

        public static Bitmap ButtonForward2Bmp
        {
            get { return fCurrentStyle.BmpButtonForward2; }
        }

        public static Bitmap ButtonEscBmp
        {
            get { return fCurrentStyle.BmpButtonEsc; }
        }

        /// <summary>
        /// The key bitmaps all pass through from the current style and are not set in the static
        /// constructor.
        /// </summary>
        public static Bitmap KeyBackSpButton
        {
            get { return fCurrentStyle.KeyBackSpButton; }
        }

        public static Bitmap KeyDownButton
        {
            get { return fCurrentStyle.KeyDownButton; }
        }

        public static Bitmap KeyEnterButton
        {
            get { return fCurrentStyle.KeyEnterButton; }
        }

        public static Bitmap KeyLeftButton
        {
            get { return fCurrentStyle.KeyLeftButton; }
        }

        public static Bitmap KeyRightButton
        {
            get { return fCurrentStyle.KeyRightButton; }
        }

        public static Bitmap KeyShiftButton
        {
            get { return fCurrentStyle.KeyShiftButton; }
        }

        public static Bitmap KeyShiftDpButton
        {
            get { return fCurrentStyle.KeyShiftDpButton; }
        }

        public static Bitmap KeyUpButton
        {
            get { return fCurrentStyle.KeyUpButton; }
        }

        public static Bitmap KeyTabButton
        {
            get { return fCurrentStyle.KeyTabButton; }
        }
    }
}
