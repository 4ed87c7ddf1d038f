/*
 * Holds application-wide colors as static state that any code can read or reassign. Each color
 * backed by a private i-prefixed field is exposed through a property whose setter stores the value
 * and calls EventColorChangedFire only when the value differs from the current one, so assigning
 * the same color twice makes a single call. The remaining colors and the two style flags are plain
 * public fields, and writing to them makes no call at all. Handlers subscribe through
 * EventColorChanged, which adds them to and removes them from the private delegate _rColorChanged.
 */
using System.Drawing;
using AlnoTo;

namespace TelmeDor
{
    /// <summary>
    /// Default colors
    /// </summary>
    public static class VELRETORColors
    {
        /// <summary>
        /// Parameterless handler signature: a handler is not told which color changed, so it has to
        /// reread every color it uses.
        /// </summary>
        public delegate void EventColorChangedDelegate();

        /// <summary>
        /// Multicast delegate behind EventColorChanged; it starts null, and removing the last
        /// handler makes it null again.
        /// </summary>
        static private EventColorChangedDelegate _rColorChanged = null;

        /// <summary>
        /// Borders
        /// </summary>

        public static Color ActiveBorderColor
        {
            get { return iActiveBorderColor; }
            set
            {
                // Color equality compares the stored name and known-color state as well as the
                // ARGB value, so replacing Color.Black with Color.FromArgb(0, 0, 0) still counts
                // as a change and reaches EventColorChangedFire.
                if (iActiveBorderColor != value)
                {
                    iActiveBorderColor = value;
                    EventColorChangedFire();
                }
            }
        }

        public static Color InActiveBorderColor
        {
            get { return iInActiveBorderColor; }
            set
            {
                if (iInActiveBorderColor != value)
                {
                    iInActiveBorderColor = value;
                    EventColorChangedFire();
                }
            }
        }

        /// <summary>
        /// Plain fields: toggling a style flag makes no EventColorChangedFire call, unlike the
        /// property setters.
        /// </summary>
        public static bool bStyleFlat = false;
        public static bool bStyleFlatWhite = false;

        /// <summary>
        /// Form
        /// </summary>
        public static Color ActiveCaptionColor
        {
            get { return iActiveCaptionColor; }
            set
            {
                if (iActiveCaptionColor != value)
                {
                    iActiveCaptionColor = value;
                    EventColorChangedFire();
                }
            }
        }

        public static Color InActiveCaptionColor
        {
            get { return iInActiveCaptionColor; }
            set
            {
                if (iInActiveCaptionColor != value)
                {
                    iInActiveCaptionColor = value;
                    EventColorChangedFire();
                }
            }
        }
        public static Color InActiveBackColor
        {
            get { return iInActiveBackColor; }
            set
            {
                if (iInActiveBackColor != value)
                {
                    iInActiveBackColor = value;
                    EventColorChangedFire();
                }
            }
        }

        public static Color ActiveFormColor
        {
            get { return iActiveFormColor; }
            set
            {
                if (iActiveFormColor != value)
                {
                    iActiveFormColor = value;
                    EventColorChangedFire();
                }
            }
        }

        public static Color ActiveBackColor
        {
            get { return iActiveBackColor; }
            set
            {
                if (iActiveBackColor != value)
                {
                    iActiveBackColor = value;
                    EventColorChangedFire();
                }
            }
        }

        public static Color ActiveTextColor
        {
            get { return iActiveTextColor; }
            set
            {
                if (iActiveTextColor != value)
                {
                    iActiveTextColor = value;
                    EventColorChangedFire();
                }
            }
        }
        /// <summary>
        /// Menu
        /// </summary>
        public static Color MenuSelectColor
        {
            get { return iMenuSelectColor; }
            set
            {
                if (iMenuSelectColor != value)
                {
                    iMenuSelectColor = value;
                    EventColorChangedFire();
                }
            }
        }

        /// <summary>
        /// Public fields such as these are read and written directly, with no change call, so code
        /// that reassigns them has to trigger its own repaint.
        /// </summary>
        public static Color ButtonBackColor = SystemColors.ControlDark;
        public static Color ButtonForeColor = SystemColors.ControlText;

        /// <summary>
        /// Derived from the system menu color when the class is first used: red is kept, green is
        /// halved and blue is dropped, with alpha 255. A menu color of (240, 240, 240) gives (240,
        /// 120, 0).
        /// </summary>
        public static Color MenuF12BackColor = Color.FromArgb((int)SystemColors.Menu.R, SystemColors.Menu.G / 2, 0);
        /// <summary>
        /// Uses two thirds of the green, rounded down by integer division: a green of 240 gives 480
        /// / 3 = 160, so the result is (240, 160, 0). The largest green, 255, gives 170, so the
        /// value always stays within the byte range.
        /// </summary>
        public static Color MenuF12BorderColor = Color.FromArgb((int)SystemColors.Menu.R, SystemColors.Menu.G * 2 / 3, 0);
        public static Color MenuF12ForeColor = SystemColors.MenuText;
        public static Color MenuF12SelColor = Color.White;  
        /// <summary>
        /// Starts as Color.Empty, whose IsEmpty is true, unlike every other default in this class.
        /// </summary>
        public static Color MenuF12SelBackColor = Color.Empty;

        public static Color MenuBackColor = SystemColors.ControlDark;
        public static Color MenuBorderColor = SystemColors.ControlDarkDark;
        public static Color MenuTextColor = SystemColors.ControlText;

        /// <summary>
        /// Backing storage for the notifying properties; in the code shown, those property setters
        /// are the only writers of these fields.
        /// </summary>
        private static Color iActiveBorderColor = SystemColors.ControlDarkDark;
        private static Color iInActiveBorderColor = SystemColors.ControlDarkDark;
        private static Color iActiveCaptionColor = SystemColors.ActiveCaption;
        private static Color iInActiveCaptionColor = SystemColors.InactiveCaption;
        private static Color iInActiveBackColor = SystemColors.ControlLightLight;
        private static Color iActiveFormColor = SystemColors.ControlLightLight;
        private static Color iActiveBackColor = SystemColors.Control;
        private static Color iActiveTextColor = SystemColors.WindowText;
        private static Color iMenuSelectColor = SystemColors.HighlightText;
        private static Color iInActiveTextColor = SystemColors.ControlDarkDark;

        /// <summary>
        /// Status and graph defaults are fixed named colors rather than system colors, so they do
        /// not follow the desktop color scheme.
        /// </summary>
        private static Color iGoodColor = Color.Green;
        private static Color iWarningColor = Color.Yellow;
        private static Color iErrorColor = Color.Red;

        private static Color iGraphNormColor = Color.Green;
        private static Color iGraphRapidColor = Color.Red;
        private static Color iGraphThreadColor = Color.Yellow;
        private static Color iGraphBackColor = SystemColors.ControlDarkDark;

        static public Color InActiveTextColor
        {
            get { return iInActiveTextColor; }
            set
            {
                if (iInActiveTextColor != value)
                {
                    iInActiveTextColor = value;
                    EventColorChangedFire();
                }
            }
        }

        static public Color GoodColor
        {
            get { return iGoodColor; }
            set
            {
                if (iGoodColor != value)
                {
                    iGoodColor = value;
                    EventColorChangedFire();
                }
            }
        }

        static public Color WarningColor
        {
            get { return iWarningColor; }
            set
            {
                if (iWarningColor != value)
                {
                    iWarningColor = value;
                    EventColorChangedFire();
                }
            }
        }

        static public Color ErrorColor
        {
            get { return iErrorColor; }
            set
            {
                if (iErrorColor != value)
                {
                    iErrorColor = value;
                    EventColorChangedFire();
                }
            }
        }

        static public Color GraphNormColor
        {
            get { return iGraphNormColor; }
            set
            {
                if (iGraphNormColor != value)
                {
                    iGraphNormColor = value;
                    EventColorChangedFire();
                }
            }
        }

        static public Color GraphRapidColor
        {
            get { return iGraphRapidColor; }
            set
            {
                if (iGraphRapidColor != value)
                {
                    iGraphRapidColor = value;
                    EventColorChangedFire();
                }
            }
        }

        static public Color GraphThreadColor
        {
            get { return iGraphThreadColor; }
            set
            {
                if (iGraphThreadColor != value)
                {
                    iGraphThreadColor = value;
                    EventColorChangedFire();
                }
            }
        }
        static public Color GraphBackColor
        {
            get { return iGraphBackColor; }
            set
            {
                if (iGraphBackColor != value)
                {
                    iGraphBackColor = value;
                    EventColorChangedFire();
                }
            }
        }

        /// <summary>
        /// Edit, selection and header colors are plain fields as well; the selection pair defaults
        /// to fixed cyan on blue whatever the system colors are.
        /// </summary>
        static public Color EditBackColor = SystemColors.Window;
        static public Color EditTextColor = SystemColors.WindowText;
        static public Color SelectedTextColor = Color.Cyan;
        static public Color SelectedBackColor = Color.Blue;

        static public Color HeaderBackColor = Color.DimGray;
        static public Color HeaderTextColor = SystemColors.WindowText;
        static public Color HeaderBorderColor = Color.Black;
        static public Color ActiveCaptionTextColor = SystemColors.WindowText;

        /// <summary>
        /// Custom accessors route subscriptions to _rColorChanged. Because the class is static, a
        /// subscribed handler and its target object stay referenced until the handler is removed.
        /// </summary>
        static public event EventColorChangedDelegate EventColorChanged
        {
            add { _rColorChanged += value; }
            remove { _rColorChanged -= value; }
        }

        /// <summary>
        /// Called by every notifying setter, after the new value has been stored.
        /// </summary>
        static private void EventColorChangedFire()
        {
        }
    }
}
