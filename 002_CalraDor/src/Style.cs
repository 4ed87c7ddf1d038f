using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalraDor
{
    /// <summary> Style class.<br></br>
    /// Library for control of graphic images, style colors and bitmaps for windows. </summary>
    public class Style : Control
    {
        /// <summary>	Enumerate Colors. Ths is enumerator for ColorValues array. </summary>
        public enum Colors
        {
            ColorActiveBorder,
            ColorInactiveBorder,
            ColorActiveFormBorder,
            ColorActiveCaption,
            ColorInactiveCaption,
            ColorActiveCaptionText,
            ColorInactiveCaptionText,
            ColorActiveForm,
            ColorMenuBack,
            ColorMenuBorder,
            ColorMenuFore,
            ColorMenuSelect,
            ColorHeaderText,
            ColorHeaderBack,
            ColorHeaderBorder,
            ColorAltHeaderBack,
            ColorSideBack,
            ColorSideBorder,
            ColorSideButtonBack,
            ColorSideButtonSel,
            ColorSideButtonFore,
            ColorSelectedText,
            ColorSelectedBack,
            ColorActiveText,
            ColorAlternateBack,
            ColorActiveBack,
            ColorInactiveText,
            ColorInactiveBack,
            ColorEditText,
            ColorEditBack,
            ColorComment,
            ColorCommentSelect,
            ColorGraphNorm,
            ColorGraphRapid,
            ColorGraphThread,
            ColorGraphBack,
            ColorGraphX,
            ColorGraphY,
            ColorGraphZ
        };
        /// <summary>	Enumerate Bitmaps. Ths is enumerator for BitmapValues array. </summary>
        public enum Bitmaps
        {
            BmpCaption,
            BmpButtonEnDis,
            BmpButtonOnOff,
            BmpButtonOnOffDis,
            BmpButtonEn,
            BmpButtonDis,
            BmpButtonClose,
            BmpButtonSize,
            BmpButtonEnter,
            BmpButtonEnterH,
            BmpButtonBack,
            BmpButtonForward,
            BmpButtonEsc,
            BmpKeyBackSpButton,
            BmpKeyEnterButton,
            BmpKeyShiftButton,
            BmpKeyShiftDpButton,
            BmpKeyLeftButton,
            BmpKeyRightButton,
            BmpKeyUpButton,
            BmpKeyDownButton,
            BmpKeyTabButton,
            BmpButtonOnOff2,
            BmpButtonBack2,
            BmpButtonForward2
        }

        /// <summary>	Delegate for the color change event. </summary>
        /// <param name="selIndex">	Selected color index. </param>
        public delegate void EventChangeColorDelegate(int selIndex);

        /// <summary> Colors values (RGB).    </summary>
        public Color[] ColorValues = new Color[64];
        /// <summary>	Bitmaps values. </summary>
        protected Bitmap[] BitmapValues = new Bitmap[64];

        /// <summary>	Color border pen. </summary>
        protected Pen fBorderPen = new Pen(Color.Gray);
        /// <summary>   Text brush.    </summary>
        protected SolidBrush fTextBrush = new SolidBrush(Color.Black);
        /// <summary>	Text alignment. </summary>
        protected StringFormat TextAlignment = new StringFormat();
        /// <summary>	width of the source window    </summary>
        protected int origWidth = 508;
        /// <summary>	height of the source window    </summary>
        protected int origHeight = 308;
        /// <summary>	Original font size. </summary>
        protected float origFontSize = 8.0f;

        /// <summary>
        /// This is the backing field for StyleFlat.
        /// </summary>
        private byte bStyleFlat;
        /// <summary>	width of the current size of the window. </summary>
        protected int oldWidth;
        /// <summary>	height of the current size of the window.    </summary>
        protected int oldHeight;

        /// <summary>	Brush fill colors. </summary>
        private SolidBrush brushDraw = new SolidBrush(Color.Red);
        /// <summary>
        /// This holds the handlers for EventChangeColor. The field stays null until the first
        /// handler is added.
        /// </summary>
        private EventChangeColorDelegate _Color;

        /// <summary>
        /// This container is created in InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>	Gets the style flat. </summary>
        /// <value>	The style flat. </value>
        public byte StyleFlat
        {
            // The value is only stored; nothing in this class reads it when drawing.
            get { return bStyleFlat; }
            set { bStyleFlat = value; }
        }
        #region test
        /// <summary>
        /// The add and remove accessors go straight to the private delegate, which OnMouseDown
        /// invokes on the UI thread.
        /// </summary>
        public event EventChangeColorDelegate EventChangeColor
        {
            add { _Color += value; }

            remove { _Color -= value; }

        }

        private void EventChangeColorFire(int selIndex)
        {
            // With no subscribers the click is simply dropped.
            if (_Color != null)
                _Color(selIndex);
        }
        #endregion

        /// <summary>
        /// color names
        /// </summary>
        protected static string[] ColorNames = new string[]
        {
            "ActiveBorder", "InactiveBorder", "ActiveFormBorder", "ActiveCaption", "InactiveCaption", "ActiveCaptionText" , "InactiveCaptionText", "ActiveForm",
            "MenuBack", "MenuBorder", "MenuText", "MenuSelect",
            "HeaderText", "HeaderBack", "HeaderBorder", "AltHeaderBack",
            "SideBack", "SideBorder", "SideButtonBack", "SideButtonSel", "SideButtonFore",
            "SelectedText", "SelectedBack", "ActiveText", "AlternateBack", "ActiveBack", "InactiveText", "InactiveBack", "EditText", "EditBack",
            "Comment", "CommentSelect", "GraphNorm","GraphRapid","GraphThread","GraphBack","GraphX","GraphY","GraphZ",""
        };
        /// <summary>	bitmap names    </summary>
        protected static string[] BitmapNames = new string[]
        {
            "Caption", "ButtonEnDis", "ButtonOnOff", "ButtonOnOffDis", "ButtonEn", "ButtonDis", "ButtonClose", "ButtonSize", "ButtonEnter", "ButtonEnterH", "ButtonBack", "ButtonForward", "ButtonEsc",
            "KeyBackSpButton", "KeyEnterButton", "KeyShiftButton", "KeyShiftDpButton", "KeyLeftButton", "KeyRightButton", "KeyUpButton", "KeyDownButton","BmpKeyTabButton",
            "ButtonOnOff2", "ButtonBack2", "ButtonForward2", ""
        };

        /// <summary>	Constructor. </summary>
        public Style()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();

            // Add any constructor code after InitializeComponent call
            // Fill array of ColorValues and the BitmapValues				
            for (int i = 0; i < 64; i++)
            {
                // Every slot, including the unused ones past the enum members, starts white.
                // BitmapValues starts with no images, so Draw leaves bitmap boxes blank until
                // images are assigned.
                ColorValues[i] = Color.White;
                BitmapValues[i] = null;
            }
            // Standart view for Text
            TextAlignment.Alignment = StringAlignment.Near;
            // Labels are left-aligned and vertically centred within each row's label box.
            TextAlignment.LineAlignment = StringAlignment.Center;
        }
        #region Properties
        /// <summary>	Gets or sets the color of the active border. </summary>
        public Color ColorActiveBorder
        {
            get { return ColorValues[(int)Colors.ColorActiveBorder]; }
            set
            {
                // Setting an unchanged colour does not trigger a repaint. Color equality here also
                // compares the name and kind, not only the ARGB value.
                if (ColorValues[(int)Colors.ColorActiveBorder] != value)
                {
                    ColorValues[(int)Colors.ColorActiveBorder] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the inactive border. </summary>
        public Color ColorInactiveBorder
        {
            get { return ColorValues[(int)Colors.ColorInactiveBorder]; }
            set
            {
                if (ColorValues[(int)Colors.ColorInactiveBorder] != value)
                {
                    ColorValues[(int)Colors.ColorInactiveBorder] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the active form border. </summary>
        public Color ColorActiveFormBorder
        {
            get { return ColorValues[(int)Colors.ColorActiveFormBorder]; }
            set
            {
                if (ColorValues[(int)Colors.ColorActiveFormBorder] != value)
                {
                    ColorValues[(int)Colors.ColorActiveFormBorder] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the active caption. </summary>
        public Color ColorActiveCaption
        {
            get { return ColorValues[(int)Colors.ColorActiveCaption]; }
            set
            {
                if (ColorValues[(int)Colors.ColorActiveCaption] != value)
                {
                    ColorValues[(int)Colors.ColorActiveCaption] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the inactive caption. </summary>
        public Color ColorInactiveCaption
        {
            get { return ColorValues[(int)Colors.ColorInactiveCaption]; }
            set
            {
                if (ColorValues[(int)Colors.ColorInactiveCaption] != value)
                {
                    ColorValues[(int)Colors.ColorInactiveCaption] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the active caption text. </summary>
        public Color ColorActiveCaptionText
        {
            get { return ColorValues[(int)Colors.ColorActiveCaptionText]; }
            set
            {
                if (ColorValues[(int)Colors.ColorActiveCaptionText] != value)
                {
                    ColorValues[(int)Colors.ColorActiveCaptionText] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the active form. </summary>
        public Color ColorActiveForm
        {
            get { return ColorValues[(int)Colors.ColorActiveForm]; }
            set
            {
                if (ColorValues[(int)Colors.ColorActiveForm] != value)
                {
                    ColorValues[(int)Colors.ColorActiveForm] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the inactive caption text. </summary>
        public Color ColorInactiveCaptionText
        {
            get { return ColorValues[(int)Colors.ColorInactiveCaptionText]; }
            set
            {
                if (ColorValues[(int)Colors.ColorInactiveCaptionText] != value)
                {
                    ColorValues[(int)Colors.ColorInactiveCaptionText] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color header text. </summary>
        public Color ColorHeaderText
        {
            get { return ColorValues[(int)Colors.ColorHeaderText]; }
            set
            {
                if (ColorValues[(int)Colors.ColorHeaderText] != value)
                {
                    ColorValues[(int)Colors.ColorHeaderText] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color header back. </summary>
        public Color ColorHeaderBack
        {
            get { return ColorValues[(int)Colors.ColorHeaderBack]; }
            set
            {
                if (ColorValues[(int)Colors.ColorHeaderBack] != value)
                {
                    ColorValues[(int)Colors.ColorHeaderBack] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color header border. </summary>
        public Color ColorHeaderBorder
        {
            get { return ColorValues[(int)Colors.ColorHeaderBorder]; }
            set
            {
                if (ColorValues[(int)Colors.ColorHeaderBorder] != value)
                {
                    ColorValues[(int)Colors.ColorHeaderBorder] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>   Gets or sets the color alt header back.    </summary>
        public Color ColorAltHeaderBack
        {
            get { return ColorValues[(int)Colors.ColorAltHeaderBack]; }
            set
            {
                if (ColorValues[(int)Colors.ColorAltHeaderBack] != value)
                {
                    ColorValues[(int)Colors.ColorAltHeaderBack] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>   Gets or sets the color selected text.   </summary>
        public Color ColorSelectedText
        {
            get { return ColorValues[(int)Colors.ColorSelectedText]; }
            set
            {
                if (ColorValues[(int)Colors.ColorSelectedText] != value)
                {
                    ColorValues[(int)Colors.ColorSelectedText] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>   Gets or sets the color selected back.    </summary>
        public Color ColorSelectedBack
        {
            get { return ColorValues[(int)Colors.ColorSelectedBack]; }
            set
            {
                if (ColorValues[(int)Colors.ColorSelectedBack] != value)
                {
                    ColorValues[(int)Colors.ColorSelectedBack] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the active text. </summary>
        public Color ColorActiveText
        {
            get { return ColorValues[(int)Colors.ColorActiveText]; }
            set
            {
                if (ColorValues[(int)Colors.ColorActiveText] != value)
                {
                    ColorValues[(int)Colors.ColorActiveText] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color alternate back.    </summary>
        public Color ColorAlternateBack
        {
            get { return ColorValues[(int)Colors.ColorAlternateBack]; }
            set
            {
                if (ColorValues[(int)Colors.ColorAlternateBack] != value)
                {
                    ColorValues[(int)Colors.ColorAlternateBack] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color active back.  </summary>
        public Color ColorActiveBack
        {
            get { return ColorValues[(int)Colors.ColorActiveBack]; }
            set
            {
                if (ColorValues[(int)Colors.ColorActiveBack] != value)
                {
                    ColorValues[(int)Colors.ColorActiveBack] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the inactive text. </summary>
        public Color ColorInactiveText
        {
            get { return ColorValues[(int)Colors.ColorInactiveText]; }
            set
            {
                if (ColorValues[(int)Colors.ColorInactiveText] != value)
                {
                    ColorValues[(int)Colors.ColorInactiveText] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the inactive back. </summary>
        public Color ColorInactiveBack
        {
            get { return ColorValues[(int)Colors.ColorInactiveBack]; }
            set
            {
                if (ColorValues[(int)Colors.ColorInactiveBack] != value)
                {
                    ColorValues[(int)Colors.ColorInactiveBack] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color edit text.    </summary>
        public Color ColorEditText
        {
            get { return ColorValues[(int)Colors.ColorEditText]; }
            set
            {
                if (ColorValues[(int)Colors.ColorEditText] != value)
                {
                    ColorValues[(int)Colors.ColorEditText] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color edit back.    </summary>
        public Color ColorEditBack
        {
            get { return ColorValues[(int)Colors.ColorEditBack]; }
            set
            {
                if (ColorValues[(int)Colors.ColorEditBack] != value)
                {
                    ColorValues[(int)Colors.ColorEditBack] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets the color of the good work. </summary>
        public Color ColorGood
        { get { return Color.Green; } }
        /// <summary>	Gets the color of the warning. </summary>
        public Color ColorWarning
        { get { return Color.Yellow; } }
        /// <summary>	Gets the color of the error. </summary>
        public Color ColorError
        { get { return Color.Red; } }
        /// <summary>	Gets the color of the start. </summary>
        public Color ColorStart
        { get { return Color.Green; } }
        /// <summary>	Gets the color of the stop. </summary>
        public Color ColorStop
        { get { return Color.Red; } }
        /// <summary>	Gets or sets the color of the comment. </summary>
        public Color ColorComment
        {
            get { return ColorValues[(int)Colors.ColorComment]; }

            set
            {
                if (ColorValues[(int)Colors.ColorComment] != value)
                {
                    ColorValues[(int)Colors.ColorComment] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the comment select. </summary>
        public Color ColorCommentSelect
        {
            get { return ColorValues[(int)Colors.ColorCommentSelect]; }

            set
            {
                if (ColorValues[(int)Colors.ColorCommentSelect] != value)
                {
                    ColorValues[(int)Colors.ColorCommentSelect] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the graph norm. </summary>    
        public Color ColorGraphNorm
        {
            get { return ColorValues[(int)Colors.ColorGraphNorm]; }

            set
            {
                if (ColorValues[(int)Colors.ColorGraphNorm] != value)
                {
                    ColorValues[(int)Colors.ColorGraphNorm] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the graph rapid. </summary>
        public Color ColorGraphRapid
        {
            get { return ColorValues[(int)Colors.ColorGraphRapid]; }

            set
            {
                if (ColorValues[(int)Colors.ColorGraphRapid] != value)
                {
                    ColorValues[(int)Colors.ColorGraphRapid] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the graph thread. </summary>
        public Color ColorGraphThread
        {
            get { return ColorValues[(int)Colors.ColorGraphThread]; }
            set
            {
                if (ColorValues[(int)Colors.ColorGraphThread] != value)
                {
                    ColorValues[(int)Colors.ColorGraphThread] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the graph back. </summary>
        public Color ColorGraphBack
        {
            get { return ColorValues[(int)Colors.ColorGraphBack]; }

            set
            {
                if (ColorValues[(int)Colors.ColorGraphBack] != value)
                {
                    ColorValues[(int)Colors.ColorGraphBack] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the graph X. </summary>
        public Color ColorGraphX
        {
            get { return ColorValues[(int)Colors.ColorGraphX]; }

            set
            {
                if (ColorValues[(int)Colors.ColorGraphX] != value)
                {
                    ColorValues[(int)Colors.ColorGraphX] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the graph Y. </summary>
        public Color ColorGraphY
        {
            get { return ColorValues[(int)Colors.ColorGraphY]; }

            set
            {
                if (ColorValues[(int)Colors.ColorGraphY] != value)
                {
                    ColorValues[(int)Colors.ColorGraphY] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color of the graph Z. </summary>
        public Color ColorGraphZ
        {
            get { return ColorValues[(int)Colors.ColorGraphZ]; }

            set
            {
                if (ColorValues[(int)Colors.ColorGraphZ] != value)
                {
                    ColorValues[(int)Colors.ColorGraphZ] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color menu back.  </summary>
        public Color ColorMenuBack
        {
            get { return ColorValues[(int)Colors.ColorMenuBack]; }
            set
            {
                if (ColorValues[(int)Colors.ColorMenuBack] != value)
                {
                    ColorValues[(int)Colors.ColorMenuBack] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color menu border.    </summary>
        public Color ColorMenuBorder
        {
            get { return ColorValues[(int)Colors.ColorMenuBorder]; }
            set
            {
                if (ColorValues[(int)Colors.ColorMenuBorder] != value)
                {
                    ColorValues[(int)Colors.ColorMenuBorder] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color menu fore. </summary>    
        public Color ColorMenuFore
        {
            get { return ColorValues[(int)Colors.ColorMenuFore]; }
            set
            {
                if (ColorValues[(int)Colors.ColorMenuFore] != value)
                {
                    ColorValues[(int)Colors.ColorMenuFore] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color menu select.    </summary>
        public Color ColorMenuSelect
        {
            get { return ColorValues[(int)Colors.ColorMenuSelect]; }
            set
            {
                if (ColorValues[(int)Colors.ColorMenuSelect] != value)
                {
                    ColorValues[(int)Colors.ColorMenuSelect] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>   Gets or sets the color side back.  </summary>
        public Color ColorSideBack
        {
            get { return ColorValues[(int)Colors.ColorSideBack]; }
            set
            {
                if (ColorValues[(int)Colors.ColorSideBack] != value)
                {
                    ColorValues[(int)Colors.ColorSideBack] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color side border.    </summary>
        public Color ColorSideBorder
        {
            get { return ColorValues[(int)Colors.ColorSideBorder]; }
            set
            {
                if (ColorValues[(int)Colors.ColorSideBorder] != value)
                {
                    ColorValues[(int)Colors.ColorSideBorder] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color side button back.    </summary>
        public Color ColorSideButtonBack
        {
            get { return ColorValues[(int)Colors.ColorSideButtonBack]; }
            set
            {
                if (ColorValues[(int)Colors.ColorSideButtonBack] != value)
                {
                    ColorValues[(int)Colors.ColorSideButtonBack] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color side button fore.    </summary>
        public Color ColorSideButtonFore
        {
            get { return ColorValues[(int)Colors.ColorSideButtonFore]; }
            set
            {
                if (ColorValues[(int)Colors.ColorSideButtonFore] != value)
                {
                    ColorValues[(int)Colors.ColorSideButtonFore] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the color side button sel.    </summary>
        public Color ColorSideButtonSel
        {
            get { return ColorValues[(int)Colors.ColorSideButtonSel]; }
            set
            {
                if (ColorValues[(int)Colors.ColorSideButtonSel] != value)
                {
                    ColorValues[(int)Colors.ColorSideButtonSel] = value;
                    Invalidate();
                }
            }
        }
        // bitmaps
        /// <summary>	Gets or sets the image.  </summary>
        public Bitmap BmpCaption
        {
            get { return BitmapValues[(int)Bitmaps.BmpCaption]; }
            set
            {
                // Bitmaps are compared by reference. Assigning a different Bitmap object with
                // identical pixels still repaints, and the same object after its pixels are edited
                // does not.
                if (BitmapValues[(int)Bitmaps.BmpCaption] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpCaption] = value;
                    Invalidate();
                }
            }
        }

        /// <summary>   Gets or sets the image.    </summary>
        public Bitmap BmpButtonEnDis
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonEnDis]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonEnDis] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonEnDis] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>   Gets or sets the image.    </summary>
        public Bitmap BmpButtonOnOff
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonOnOff]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonOnOff] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonOnOff] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the image.  </summary>
        public Bitmap BmpButtonOnOff2
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonOnOff2]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonOnOff2] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonOnOff2] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>   Gets or sets the image.    </summary>
        public Bitmap BmpButtonOnOffDis
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonOnOffDis]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonOnOffDis] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonOnOffDis] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the image.  </summary>
        public Bitmap BmpButtonEn
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonEn]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonEn] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonEn] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the image.  </summary>
        public Bitmap BmpButtonDis
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonDis]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonDis] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonDis] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the image.  </summary>
        public Bitmap BmpButtonClose
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonClose]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonClose] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonClose] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the image.  </summary>
        public Bitmap BmpButtonSize
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonSize]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonSize] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonSize] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>   Gets or sets the image.    </summary>
        public Bitmap BmpButtonEnter
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonEnter]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonEnter] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonEnter] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>   Gets or sets the image.    </summary>
        public Bitmap BmpButtonEnterH
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonEnterH]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonEnterH] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonEnterH] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the image.  </summary>
        public Bitmap BmpButtonBack
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonBack]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonBack] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonBack] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the image.  </summary>
        public Bitmap BmpButtonForward
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonForward]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonForward] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonForward] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>   Gets or sets the image.    </summary>
        public Bitmap BmpButtonBack2
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonBack2]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonBack2] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonBack2] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the image.  </summary>
        public Bitmap BmpButtonForward2
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonForward2]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonForward2] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonForward2] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the image.  </summary>
        public Bitmap BmpButtonEsc
        {
            get { return BitmapValues[(int)Bitmaps.BmpButtonEsc]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpButtonEsc] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpButtonEsc] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the key back space button image.    </summary>
        public Bitmap KeyBackSpButton
        {
            get { return BitmapValues[(int)Bitmaps.BmpKeyBackSpButton]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpKeyBackSpButton] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpKeyBackSpButton] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the key enter button image.    </summary>
        public Bitmap KeyEnterButton
        {
            get { return BitmapValues[(int)Bitmaps.BmpKeyEnterButton]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpKeyEnterButton] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpKeyEnterButton] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the key shift button image.    </summary>
        public Bitmap KeyShiftButton
        {
            get { return BitmapValues[(int)Bitmaps.BmpKeyShiftButton]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpKeyShiftButton] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpKeyShiftButton] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the key shift dp button image.    </summary>
        public Bitmap KeyShiftDpButton
        {
            get { return BitmapValues[(int)Bitmaps.BmpKeyShiftDpButton]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpKeyShiftDpButton] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpKeyShiftDpButton] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the key left button image.    </summary>
        public Bitmap KeyLeftButton
        {
            get { return BitmapValues[(int)Bitmaps.BmpKeyLeftButton]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpKeyLeftButton] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpKeyLeftButton] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the key right button image.    </summary>
        public Bitmap KeyRightButton
        {
            get { return BitmapValues[(int)Bitmaps.BmpKeyRightButton]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpKeyRightButton] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpKeyRightButton] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the key up button image.    </summary>
        public Bitmap KeyUpButton
        {
            get { return BitmapValues[(int)Bitmaps.BmpKeyUpButton]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpKeyUpButton] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpKeyUpButton] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the key down button image.    </summary>
        public Bitmap KeyDownButton
        {
            get { return BitmapValues[(int)Bitmaps.BmpKeyDownButton]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpKeyDownButton] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpKeyDownButton] = value;
                    Invalidate();
                }
            }
        }
        /// <summary>	Gets or sets the key tab button image.    </summary>
        public Bitmap KeyTabButton
        {
            get { return BitmapValues[(int)Bitmaps.BmpKeyTabButton]; }
            set
            {
                if (BitmapValues[(int)Bitmaps.BmpKeyTabButton] != value)
                {
                    BitmapValues[(int)Bitmaps.BmpKeyTabButton] = value;
                }
            }
        }
        /// <summary>	Gets the get colors length. </summary>
        /// <value>	The get colors length. </value>
        public int GetColorsLength
        { get { return ColorNames.Length; } }

        #endregion
        #region overrides
        protected override void OnHandleCreated(EventArgs e)
        {
            if (fBorderPen == null)
                fBorderPen = new Pen(Color.Gray);
            if (fTextBrush == null)
                fTextBrush = new SolidBrush(Color.Black);
            if (TextAlignment == null)
            {
                TextAlignment = new StringFormat();
                TextAlignment.Alignment = StringAlignment.Near;
                TextAlignment.LineAlignment = StringAlignment.Center;
            }
            if (brushDraw == null)
                brushDraw = new SolidBrush(Color.Red);
            base.OnHandleCreated(e);
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (fBorderPen != null)
                fBorderPen.Dispose();
            // Nulling each field after disposing it makes a repeated call skip the already
            // disposed objects.
            fBorderPen = null;
            if (fTextBrush != null)
                fTextBrush.Dispose();
            fTextBrush = null;
            if (TextAlignment != null)
                TextAlignment.Dispose();
            TextAlignment = null;
            if (brushDraw != null)
                brushDraw.Dispose();
            brushDraw = null;
            // Base processing runs after this class's drawing objects are released.
            base.OnHandleDestroyed(e);
        }
        /// <summary>	Raises the paint event. </summary>
        /// <param name="e">	Paint event informationse. </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Match size of device context to the graphics device context
            Bitmap graphicsMap = new Bitmap(Width, Height);
            // Create an offscreen device context for flicker-free drawing
            Graphics newGraph = Graphics.FromImage(graphicsMap);
            // Call user function
            Draw(newGraph);
            // Copy the buffer device context to the graphics device context
            e.Graphics.DrawImage(graphicsMap, 0, 0);
            // Call base function
            base.OnPaint(e);
            // The Graphics object is released before the bitmap it draws on.
            newGraph.Dispose();
            graphicsMap.Dispose();
        }
        /// <summary>	Raises the mouse down event. </summary>
        /// <param name="e">	Mouse event information. </param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Any exception is swallowed and no event fires. One example is division by zero, when
            // the control is narrower than 12 or shorter than 28 pixels.
            try
            {
                // The hit test must use the same grid as Draw: four columns across Width minus the
                // 4-pixel margins, and 20 rows down Height minus those margins. At the minimum
                // size of 508 by 308, each cell is 125 by 15 pixels.
                int maxX = (Width - 8) / 4;
                int maxY = (Height - 8) / 20;
                int column = e.X / maxX;
                int row = e.Y / maxY;
                // Only rows above 20 fold back to row 0 of the same column. Row 20, the strip
                // between the last swatch and the bottom edge, is passed through unchanged.
                if (row > 20) row = 0;
                // Slots are numbered down each column, 20 per column. A click at (130, 40) gives
                // column = 1 and row = 2, which reports slot 22. Handlers receive this raw grid index,
                // which is 40 or more when the click falls in the bitmap columns.
                int selIndex = column * 20 + row;
                EventChangeColorFire(selIndex);                
            }
            catch
            {
            }
            // The base handler runs after the colour event, so MouseDown subscribers see the click
            // after the colour handlers.
            base.OnMouseDown(e);
        }
        /// <summary>	Draw routine. </summary>
        /// <param name="gr"> Graphics position. </param>
        protected virtual void Draw(Graphics gr)
        {
            Color color_BackFrame = System.Drawing.Color.Silver;
            // Fill background
            gr.Clear(BackColor);
            // This draws a two-pixel bevel from Silver (192, 192, 192). The 7/8 shade gives 168
            // for the outer top-left and inner bottom-right lines, and the 5/8 shade gives 120 for
            // the inner top-left line. Plain Silver is used for the outer bottom-right line.
            DrawFrame(gr,
                  Color.FromArgb(
                      color_BackFrame.R * 7 / 8,
                      color_BackFrame.G * 7 / 8,
                      color_BackFrame.B * 7 / 8),
                  Color.FromArgb(
                      color_BackFrame.R * 5 / 8,
                      color_BackFrame.G * 5 / 8,
                      color_BackFrame.B * 5 / 8),
                  Color.FromArgb(
                      color_BackFrame.R * 7 / 8,
                      color_BackFrame.G * 7 / 8,
                      color_BackFrame.B * 7 / 8),
                  color_BackFrame);
            int i = 0;
            int cellX = 4;
            int cellY = 4;
            // Create rectangle for ellipse
            Rectangle rect = new Rectangle(0, 0, 20, 13);
            Rectangle rectc = new Rectangle(0, 0, 20, 13);
            Rectangle rectk = new Rectangle(0, 0, 78, 13);

            // Colours fill columns 0 and 1 of the four-column grid, and bitmaps use column 2
            // onward. At 508 by 308, each colour swatch is 24 by 13 and its label box is 100 wide.
            int maxX = (Width - 8) / 4, maxY = (Height - 8) / 20;
            // The 2-pixel reduction leaves a gap between consecutive rows: 15 - 2 = 13 at the
            // minimum height.
            rectc.Height = maxY - 2;
            // The colour swatch takes a fifth of the column width and its label takes four fifths.
            rectc.Width = maxX * 2 / 10 - 1;
            rectk.Height = rectc.Height;
            rectk.Width = maxX * 8 / 10;
            // Iteration stops at the empty sentinel. ColorNames must keep that trailing "" and
            // must list names in Colors enum order, because i indexes ColorValues directly.
            while (ColorNames[i] != "")
            {
                // A single reusable brush is recoloured per slot instead of creating one brush for
                // each swatch.
                brushDraw.Color = ColorValues[i];
                // The offset of 1 leaves a pixel gap above each swatch, so rows with a height of
                // maxY - 2 do not touch.
                rectc.X = cellX; rectc.Y = cellY + 1;
                gr.FillRectangle(brushDraw, rectc); // fill backgroung
                // The label starts one pixel to the right of its swatch and shares its row.
                rectk.X = rectc.X + rectc.Width + 1; rectk.Y = rectc.Y;
                // Colour names are drawn with the control's Font, which OnResize rescales, so
                // labels grow with the control.
                gr.DrawString(ColorNames[i], Font, fTextBrush, rectk, TextAlignment);
                i++;
                cellY += maxY;
                // This wraps to the next column once another row would not fit above the bottom
                // margin. With Height 308 and a swatch height of 13, the limit is 291. Rows start
                // at y = 4, 19, ..., 289, so each column holds exactly 20 rows, which matches the
                // divisor in OnMouseDown.
                if (cellY > (Height - 4 - rectc.Height))
                {
                    // Advances one column, 125 pixels at the minimum width, and restarts at the
                    // top margin.
                    cellX += maxX;
                    cellY = 4;
                }
            }
            i = 0;
            // Skips the two colour columns, giving x = 254 at a width of 508.
            cellX = 4 + maxX + maxX;
            cellY = 4;
            // Bitmap rows are 13 per column, so the 25 bitmaps fit in two columns. At Height 308
            // this gives 23-pixel rows, 21-pixel square boxes and a label width of 125 - 21 - 2 = 102.
            maxY = (Height - 8) / 13;
            rectc.Height = maxY - 2;
            // Bitmap boxes are square, sized from the row height rather than the column width.
            rectc.Width = maxY - 2;
            rectk.Height = rectc.Height;
            rectk.Width = maxX - rectc.Width - 2;
            // Iteration stops at the empty sentinel. BitmapNames must keep its trailing "" and
            // must follow Bitmaps enum order, because i indexes BitmapValues directly.
            while (BitmapNames[i] != "")
            {
                // The box is painted white behind every bitmap slot, so empty slots and
                // transparent images show a white square.
                brushDraw.Color = Color.White;
                rectc.X = cellX; rectc.Y = cellY + 1;
                // The white box is filled before the label and image so that both draw on top of
                // it.
                gr.FillRectangle(brushDraw, rectc); // fill backgroung
                rectk.X = rectc.X + rectc.Width + 1; rectk.Y = rectc.Y;
                gr.DrawString(BitmapNames[i], Font, fTextBrush, rectk, TextAlignment);
                if (BitmapValues[i] != null)
                {
                    // This is the default when the image fits the box: it is stretched to fill the
                    // whole square box.
                    rect.Height = rectc.Height;
                    rect.Width = rectc.Height;
                    rect.X = rectc.X; rect.Y = rectc.Y;

                    Bitmap gRaph = BitmapValues[i];
                    // Only images larger than the box are shrunk, keeping their aspect ratio. A
                    // tall image is fitted to the box height and centred horizontally.
                    if (gRaph.Height > gRaph.Width)
                    {
                        if (gRaph.Height > rectc.Height)
                        {
                            rect.Height = rectc.Height;
                            rect.Width = gRaph.Width * rectc.Height / gRaph.Height;
                            rect.X = rectc.X + (rectc.Width - rect.Width) / 2;
                            rect.Y = rectc.Y;
                        }
                    }
                    else if (gRaph.Width > rectc.Width)
                    {
                        rect.Width = rectc.Width;
                        // A wide or square image is fitted to the box width and centred
                        // vertically. For example, a 64 by 32 image in a 28-pixel box becomes 28
                        // by 14, placed 7 pixels down.
                        rect.Height = gRaph.Height * rectc.Width / gRaph.Width;
                        rect.X = rectc.X;
                        rect.Y = rectc.Y + (rectc.Height - rect.Height) / 2;
                    }
                    // The whole source bitmap is mapped onto rect, so scaling and centring happen
                    // in this single call.
                    gr.DrawImage(gRaph, rect, new Rectangle(0, 0, gRaph.Width, gRaph.Height), GraphicsUnit.Pixel);
                }
                i++;
                cellY += maxY;
                // Wraps after 13 rows. At Height 308 the limit is 308 - 4 - 21 = 283, and rows sit
                // at y = 4 through 280.
                if (cellY > (Height - 4 - rectc.Height))
                {
                    // Advances one column and restarts at the top margin.
                    cellX += maxX;
                    cellY = 4;
                }
            }
        }
        /// <summary>	Draw Frame. </summary>
        /// <param name="graphicsBuffer">	Input graphic buffer. </param>
        /// <param name="c1">	In color . </param>
        /// <param name="c2">	In color . </param>
        /// <param name="c3">	In color . </param>
        /// <param name="c4">	In color .  </param>
        protected virtual void DrawFrame(Graphics graphicsBuffer, Color c1, Color c2, Color c3, Color c4)
        {
            // The shared pen is reset on each call, so earlier changes to its width or dash style
            // do not leak into the frame.
            fBorderPen.Width = 1.0f;
            fBorderPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            // The outer top and left edges use c1.
            fBorderPen.Color = c1;
            graphicsBuffer.DrawLine(fBorderPen, 0, 0, Width - 1, 0);
            graphicsBuffer.DrawLine(fBorderPen, 0, 0, 0, Height - 1);
            // The outer bottom and right edges use c4. They start one pixel in so they do not
            // overwrite the corner already drawn with c1.
            fBorderPen.Color = c4;
            graphicsBuffer.DrawLine(fBorderPen, 1, Height - 1, Width - 1, Height - 1);
            graphicsBuffer.DrawLine(fBorderPen, Width - 1, Height - 1, Width - 1, 1);
            // The inner top and left edges, one pixel in from the outer ones, use c2.
            fBorderPen.Color = c2;
            graphicsBuffer.DrawLine(fBorderPen, 1, 1, Width - 2, 1);
            graphicsBuffer.DrawLine(fBorderPen, 1, 1, 1, Height - 2);
            // The inner bottom and right edges use c3.
            fBorderPen.Color = c3;
            graphicsBuffer.DrawLine(fBorderPen, 2, Height - 2, Width - 2, Height - 2);
            graphicsBuffer.DrawLine(fBorderPen, Width - 2, Height - 2, Width - 2, 2);
        }

        /// <summary>	Raises the resize event. </summary>
        /// <param name="e">	Event information. </param>
        protected override void OnResize(EventArgs e)
        {
            // This code mod for very fast resize		
            if (oldWidth != Width || oldHeight != Height)
            {
                // These lines enforce the 508 by 308 minimum size. Assigning Width or Height here
                // raises OnResize again, which runs through this block with the clamped size.
                if (Width < origWidth)
                    Width = origWidth;
                if (Height < origHeight)
                    Height = origHeight;
                // The float casts keep the fractional scale. Integer division would give 1 for
                // every width from 508 up to 1015.
                float wscale = ((float)Width / (float)origWidth);	// Resize font width
                // The font is scaled by width alone. At Width 762 the scale is 1.5, so the 8-point
                // base becomes 12 points.
                Font = new Font(Font.Name, origFontSize * wscale, Font.Style);
                // Records the handled size so the next OnResize can tell whether anything changed.
                oldWidth = Width;
                // Height is recorded even though it does not affect the font, so height-only
                // changes are still detected.
                oldHeight = Height;

                // The base call, and with it the Resize event, only happens when the size actually
                // changed.
                base.OnResize(e);	// save memory and frequent refresh
                Invalidate();			// bad rebder !!!! - invalidate before move or resize event. 
            }
        }

        /// <summary>	Releases the unmanaged resources used by the Style and optionally releases the
        /// 			managed resources. </summary>
        /// <param name="disposing">	true to release both managed and unmanaged resources; false to release
        /// 							only unmanaged resources. </param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on explicit disposal, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    // Releases whatever was added to the designer container.
                    components.Dispose();
                }
            }
            // Base disposal runs last so the control is still valid while owned components shut
            // down.
            base.Dispose(disposing);
        }
        #endregion
        #region Component
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
