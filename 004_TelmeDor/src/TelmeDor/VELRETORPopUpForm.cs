/*
 * A text-input dialog on VELRETORFormBase with a title label, one edit box and OK and Cancel
 * buttons. It can also add extra label and edit pairs and a read-only, selectable copy of the
 * title. The constructor wires every control's keys and clicks and binds the soft-key menu to
 * either a parent form or a parent panel. OnLoad measures the title, resizes the window, stacks
 * the controls and centres the window; the first paint focuses the box and centres it again. OK
 * and Cancel store the result in strText before closing, because OnClosed disposes the edit box
 * and TextValue then falls back to strText.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Summary description for VELRETORPopUpForm.
    /// </summary>
    public class VELRETORPopUpForm : VELRETORFormBase
    {
        /// <summary>
        /// Starts true and is cleared only by miOK_Command and miCANCEL_Command; while it is still
        /// true, OnClosing empties textBox1, so closing by any other route discards what was typed.
        /// </summary>
        private bool bCloseWithoutEvent = true;
        /// <summary>
        /// Lower bounds that OnResize enforces. OnLoad raises minWidth when the title is too wide
        /// and also uses it as the width of the extra label and edit rows.
        /// </summary>
        private int minWidth = 160;
        private int minHeight = 120;
        /// <summary>
        /// Holds the value TextValue returns once textBox1 has been disposed: the setter writes it,
        /// OK copies the box into it and Cancel empties it.
        /// </summary>
        private string strText = "";

        //----------------
        // NUMERIC VALUE
        //----------------
        private bool onlyNumber;
        /// <summary>
        /// Only has an effect together with onlyNumber: a comma key then inserts a period at the
        /// caret.
        /// </summary>
        private bool decNumber;
        /// <summary>
        /// Set by textBox1_KeyDown, which runs before KeyPress for the same key; true only for
        /// Backspace or a digit key, and KeyPress uses it to let the character through when
        /// onlyNumber is on.
        /// </summary>
        private bool bNumber;

        //-------------------
        // COPY TEXT CONTROL
        //-------------------
        private bool bCopy;
        /// <summary>
        /// Created on first use by EnabledCopyText as a read-only, centred copy of the title that
        /// takes the label's place so the text can be selected.
        /// </summary>
        private NumericTextBox textBoxLabel;

        //--------------------
        // MULTILINE CONTROLS
        //--------------------
        private bool bPaint;
        /// <summary>
        /// Area the window is centred over, computed in OnLoad and recomputed on the first paint.
        /// </summary>
        private Rectangle rectParent;
        /// <summary>
        /// Number of extra label and edit pairs, zero when the arrays are null; GetValueText and
        /// SetValueText check indexes against this count.
        /// </summary>
        private int limitControl;
        /// <summary>
        /// Parallel arrays of length limitControl built by LimitControlNumber, positioned and added
        /// to Controls in OnLoad and disposed in DisposeAll.
        /// </summary>
        private NumericTextBox[] textBoxArray;
        private System.Windows.Forms.Label[] labelArray;

        //--------------------
        // PASSWORD CONTROLS
        //--------------------
        private char chPass;

        /// <summary>
        /// Disposed in Dispose(bool) when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        //--------------------
        // Definición de clases
        //--------------------
        private VELRETORLabel velretorLabel1;
        /// <summary>
        /// Designer-created controls: the title label, the two buttons and the main edit box, which
        /// OnClosed disposes.
        /// </summary>
        private VELRETORButton velretorButtonOK;
        private VELRETORButton velretorButtonCancel;
        private NumericTextBox textBox1;

        //--------------------
        // Fin definición de clases
        //--------------------

        private VelretorMenuItem miOK;
        /// <summary>
        /// Soft-key menu items whose Command events run miOK_Command and miCANCEL_Command; the
        /// constructor replaces their designer text with localized captions.
        /// </summary>
        private VelretorMenuItem miCANCEL;

        /// <summary>
        /// Seven items with empty text added to mainMenuVELRETOR; InitializeComponent attaches no
        /// Command handler to them.
        /// </summary>
        private VelretorMenuItem miPopUp3;
        private VelretorMenuItem miPopUp4;
        private VelretorMenuItem miPopUp5;
        private VelretorMenuItem miPopUp6;
        private VelretorMenuItem miPopUp7;
        private VelretorMenuItem miPopUp8;
        private VelretorMenuItem miPopUp9;

        /// <summary>
        /// Entrada y salida del valor seleccionado
        /// </summary>
        public string TextValue
        {
            // After OnClosed has disposed and nulled textBox1, this returns strText, which holds
            // the value accepted by OK or an empty string after Cancel.
            get
            {
                if (textBox1 != null && !textBox1.IsDisposed)
                {
                    return textBox1.Text;
                }
                else
                {
                    return strText;
                }
            }
            set
            {
                // strText is kept in step with the box so the value is still readable after the
                // box is gone.
                strText = value;

                textBox1.Text = value;
            }
        }

        /// <summary>
        /// Configuración del caracter de Password del cuadro de texto
        /// </summary>
        public char PasswordChar
        {
            set
            {
                // Stored in chPass as well, because OnLoad applies it to the box again after
                // base.OnLoad whenever the box's character differs.
                chPass = value;
                textBox1.PasswordChar = value;
            }
        }

        /// <summary>
        /// Configuración del tamaño máximo del control de edición
        /// </summary>
        public int TextMaxLength
        {
            // Passes straight through to the main edit box.
            get { return textBox1.MaxLength; }
            set { textBox1.MaxLength = value; }
        }

        /// <summary>
        /// Configuración del título
        /// </summary>
        public string TextTitle
        {
            get
            {
                return velretorLabel1.Text;
            }
            set
            {
                // OnLoad measures this text for layout, and a newline in it makes the title
                // multi-line.
                velretorLabel1.Text = value;

                // Keeps the read-only copy in EnabledCopyText mode showing the same title.
                if (textBoxLabel != null)
                    textBoxLabel.Text = value;
            }
        }

        /// <summary>
        /// Configuración del título de la ventana
        /// </summary>
        public string TextCaption
        {
            get
            {
                return this.Text;
            }
            set
            {
                this.Text = value;
            }
        }

        #region MULTILINK PROPERTIES


        /// <summary>
        /// Configuración del Número de controles creados en la parte de arriba del cuadro de edición
        /// </summary>
        public int LimitControlNumber
        {
            get { return limitControl; }
            set
            {
                // A positive value replaces the arrays with fresh controls; for example, 3 builds
                // three edit boxes and three labels, which are not in Controls until OnLoad lays
                // them out, so set it before the form loads.
                if (value > 0)
                {
                    limitControl = value;
                    textBoxArray = new NumericTextBox[limitControl];
                    labelArray = new System.Windows.Forms.Label[limitControl];

                    for (int i = 0; i < limitControl; i++)
                    {
                        textBoxArray[i] = new NumericTextBox();
                        textBoxArray[i].AllEnabled = true;
                        textBoxArray[i].BackColor = VELRETORColors.EditBackColor;
                        textBoxArray[i].ForeColor = VELRETORColors.EditTextColor;

                        labelArray[i] = new System.Windows.Forms.Label();
                        labelArray[i].BackColor = VELRETORColors.ActiveFormColor;
                        labelArray[i].ForeColor = VELRETORColors.ActiveTextColor;
                    }
                }
                else
                {
                    // Zero or a negative value clears both the count and the arrays, so OnLoad
                    // adds no extra rows.
                    limitControl = 0;
                    textBoxArray = null;
                    labelArray = null;
                }
            }
        }

        /// <summary>
        /// Obtener el valor escrito
        /// </summary>
        /// <param name="i">Index del cuadro a obtener</param>
        /// <returns></returns>
        public string GetValueText(int i)
        {
            // Any index outside 0 to limitControl-1, such as -1 or any index when there are no
            // rows, returns null.
            if (i > -1 && i < limitControl)
            {
                return textBoxArray[i].Text;
            }

            return null;
        }

        /// <summary>
        /// Configurar el valor de un cuadro multiedición
        /// </summary>
        /// <param name="i"></param>
        /// <param name="text"></param>
        /// <param name="value"></param>
        /// <returns>True - si ha se ha configurado el valor</returns>
        public bool SetValueText(int i, string text, string value)
        {
            // Sets the row's caption and its edit box together; an out-of-range index changes
            // nothing and returns false.
            bool t = false;

            if (i > -1 && i < limitControl)
            {
                t = true;

                labelArray[i].Text = text;
                textBoxArray[i].Text = value;
            }

            return t;
        }

        #endregion

        /// <summary>
        /// Estado del cuadro de texto para aceptar letras
        /// </summary>
        public bool OnlyNumber
        {
            // Read only by textBox1_KeyPress, which filters typed characters with it.
            get { return onlyNumber; }
            set
            {
                onlyNumber = value;
            }
        }

        /// <summary>
        /// Estado del cuadro de texto para aceptar numero decimales
        /// </summary>
        public bool DecNumber
        {
            get { return decNumber; }
            set
            {
                decNumber = value;
            }
        }


        /// <summary>
        /// Visualizar un cuadro especial de texto cuyo contenido se selecciona y puede estar en varias líneas
        /// </summary>
        public bool EnabledCopyText
        {
            get { return bCopy; }
            set
            {
                // Acts only when the value changes. Turning it on swaps velretorLabel1 for a
                // read-only box with the same font, text and bounds. Turning it off swaps them
                // back and keeps the box for later reuse. TextTitle goes on writing to both
                // controls.
                if (bCopy != value)
                {
                    bCopy = value;

                    if (bCopy)
                    {
                        if (textBoxLabel == null)
                        {
                            textBoxLabel = new NumericTextBox();
                            textBoxLabel.AllEnabled = true;

                            textBoxLabel.KeyDown += textBoxLabel_KeyDown;
                            textBoxLabel.KeyUp += Controls_KeyUp;

                            textBoxLabel.TextAlign = HorizontalAlignment.Center;

                            textBoxLabel.Font = velretorLabel1.Font;
                            textBoxLabel.Text = velretorLabel1.Text;
                            textBoxLabel.Bounds = velretorLabel1.Bounds;

                            textBoxLabel.ReadOnly = true;
                        }

                        if (!Controls.Contains(textBoxLabel))
                            Controls.Add(textBoxLabel);

                        if (Controls.Contains(velretorLabel1))
                            Controls.Remove(velretorLabel1);
                    }
                    else
                    {
                        if (Controls.Contains(textBoxLabel))
                            Controls.Remove(textBoxLabel);

                        if (!Controls.Contains(velretorLabel1))
                            Controls.Add(velretorLabel1);
                    }
                }
            }
        }

        /// <summary>
        /// Gives the read-only title box the same Escape and F1 to F10 handling as the other
        /// controls.
        /// </summary>
        private void textBoxLabel_KeyDown(object sender, KeyEventArgs e)
        {
            KeyProcess(sender, e);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentControl"></param>
        public VELRETORPopUpForm(Control parentControl)
            : base()
        {
            // Must run first, since every later step reads or writes the designer-created
            // controls.
            InitializeComponent();

            //Estilo del borde de la ventana emergente
            FormBorderStyle = FormBorderStyle.FixedDialog;

            //Ventana emergente
            EnabledTopMost = true;

            // The form, buttons and title take colours from VELRETORColors, while the edit boxes
            // keep their own settings.
            this.BackColor = VELRETORColors.ActiveFormColor;
            this.ForeColor = VELRETORColors.ActiveTextColor;

            //Colores de los controles
            velretorButtonOK.SetColors(VELRETORColors.ActiveBackColor, VELRETORColors.ActiveTextColor, VELRETORColors.ActiveBorderColor, VELRETORColors.SelectedTextColor);
            velretorButtonCancel.SetColors(VELRETORColors.ActiveBackColor, VELRETORColors.ActiveTextColor, VELRETORColors.ActiveBorderColor, VELRETORColors.SelectedTextColor);
            velretorLabel1.SetColors(VELRETORColors.ActiveFormColor, VELRETORColors.ActiveTextColor, VELRETORColors.ActiveBorderColor);

            //Definimos referencia al formulario o panel principal
            if (parentControl != null && parentControl is VELRETORFormBase)
            {
                // A VELRETORFormBase parent becomes the owning form. Any other parent is cast to
                // VELRETORFormPanelBase, where null stays null and any other type throws
                // InvalidCastException.
                ParentPanel = null;

                FatherForm = (VELRETORFormBase)parentControl;

                skeyAllMenu.ParentForm = FatherForm;
                skeyAllMenu.ParentPanel = null;

                if (FatherForm != null)
                    softkeyForm = FatherForm.softkeyForm;
            }
            else
            {
                FatherForm = null;

                ParentPanel = (VELRETORFormPanelBase)parentControl;

                skeyAllMenu.ParentForm = null;
                skeyAllMenu.ParentPanel = ParentPanel;

                if (skeyAllMenu.ParentPanel != null)
                    softkeyForm = skeyAllMenu.ParentPanel.softkeyForm;
            }

            // Only the buttons take the font here; the Font override below passes later font
            // changes to the label and edit boxes.
            velretorButtonOK.Font = Font;
            velretorButtonCancel.Font = Font;

            // Localized captions replace the designer's fixed OK and Cancel text on both the
            // buttons and the soft-key items.
            velretorButtonCancel.Text = ResourceDirectory.miCancel;
            velretorButtonOK.Text = ResourceDirectory.miOK;

            miOK.Text = ResourceDirectory.miOK;
            miCANCEL.Text = ResourceDirectory.miCancel;

            // Each control sends KeyDown to KeyProcess for Escape and F-keys and KeyUp to
            // Controls_KeyUp for Return, Space and soft keys; only textBox1 also filters KeyPress.
            textBox1.KeyDown += textBox1_KeyDown;
            textBox1.KeyUp += Controls_KeyUp;
            textBox1.KeyPress += textBox1_KeyPress;

            velretorLabel1.KeyDown += velretorLabel1_KeyDown;
            velretorLabel1.KeyUp += Controls_KeyUp;

            velretorButtonOK.KeyDown += velretorButtonOK_KeyDown;
            velretorButtonOK.KeyUp += Controls_KeyUp;
            velretorButtonOK.Click += velretorButtonOK_Click;

            velretorButtonCancel.KeyDown += velretorButtonCancel_KeyDown;
            velretorButtonCancel.KeyUp += Controls_KeyUp;
            velretorButtonCancel.Click += velretorButtonCancel_Click;

            // Each activation fills in the parent menu and soft-key form again and installs this
            // form's menu on the soft-key bar.
            this.Activated += VELRETORPopUpForm_Activated;
            SendShowKeyboardVisible = true; /* Mostrar teclado virtual */
        }

        /// <summary>
        /// Depends on bNumber from the KeyDown of the same key. With onlyNumber on, a character
        /// passes only after Backspace or a digit key, and then a period is allowed only if the
        /// text has none. For example, typing a period into "12" gives "12.", but a second period
        /// is blocked.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (onlyNumber)
            {
                if (bNumber)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }


                //----------------------
                // INPUT DECIMAL NUMBERS
                //----------------------
                if (e.KeyChar == ',' && decNumber)
                {
                    // Index just past the selection, used to keep the text that follows it.
                    int stText = textBox1.SelectionStart + textBox1.SelectionLength;

                    if (textBox1.Text.IndexOf(".") == -1)
                    {
                        int stNoDecimal = textBox1.SelectionStart;

                        if (textBox1.SelectionLength > 0)
                        {
                            // Removes the selected text first, so the period replaces the
                            // selection. For example, "1234" with "23" selected becomes "14", then
                            // "1.4" with the caret at 2.
                            textBox1.Text =
                                  textBox1.Text.Substring(0, textBox1.SelectionStart)
                                + textBox1.Text.Substring(stText, textBox1.Text.Length - stText);

                            textBox1.SelectionStart = stNoDecimal;
                        }

                        textBox1.Text = textBox1.Text.Insert(textBox1.SelectionStart, ".");
                        // Places the caret right after the inserted period, for example at 3 in
                        // "12.34" when the caret was at 2.
                        textBox1.SelectionStart = stNoDecimal + 1;
                    }
                }

                if (e.KeyChar == '.')
                {
                    if (textBox1.Text.IndexOf(".") != -1)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
            }
            else
            {
                // With numeric filtering off, every character is let through.
                if (e.Handled)
                    e.Handled = false;
            }
        }

        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // On the CE platform the change is skipped when name, size and style all match the
                // current font; elsewhere it is always applied. Only the label and edit boxes
                // follow it, because the constructor sets the buttons' font once.
                if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
                {
                    base.Font = value;

                    velretorLabel1.Font = value;
                    textBox1.Font = value;
                    if (textBoxLabel != null) textBoxLabel.Font = value;
                }
            }
        }

        /// <summary>
        /// The parent form is checked before the panel, and both only fill values that are still
        /// null, so the first source found is kept.
        /// </summary>
        private void VELRETORPopUpForm_Activated(object sender, EventArgs e)
        {
            if (skeyAllMenu.ParentForm != null)
            {
                if (skeyAllMenu.ParentMenu == null)
                    skeyAllMenu.ParentMenu = skeyAllMenu.ParentForm.skeyAllMenu.ActiveMenu;

                if (softkeyForm == null)
                    softkeyForm = skeyAllMenu.ParentForm.softkeyForm;
            }

            if (skeyAllMenu.ParentPanel != null)
            {
                if (skeyAllMenu.ParentMenu == null)
                    skeyAllMenu.ParentMenu = skeyAllMenu.ParentPanel.skeyAllMenu.ActiveMenu;

                if (softkeyForm == null)
                    softkeyForm = skeyAllMenu.ParentPanel.softkeyForm;
            }

            // Points the shared soft-key bar at this popup's menu, so soft keys act on the popup
            // while it is active.
            if (softkeyForm != null)
                softkeyForm.softkey.Menu = skeyAllMenu;
        }

        /// <summary>
        /// Both buttons reach the same commands as the soft-key OK and Cancel items.
        /// </summary>
        private void velretorButtonCancel_Click(object sender, EventArgs e)
        {
            miCANCEL_Command();
        }

        private void velretorButtonOK_Click(object sender, EventArgs e)
        {
            miOK_Command();
        }

        /// <summary>
        /// Escape and F-key handling is the same for every control.
        /// </summary>
        private void velretorButtonCancel_KeyDown(object sender, KeyEventArgs e)
        {
            KeyProcess(sender, e);
        }

        private void velretorButtonOK_KeyDown(object sender, KeyEventArgs e)
        {
            KeyProcess(sender, e);
        }

        private void velretorLabel1_KeyDown(object sender, KeyEventArgs e)
        {
            KeyProcess(sender, e);
        }

        /// <summary>
        /// KeyProcess runs first, so Escape cancels even in the edit box.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            KeyProcess(sender, e);

            // Reset on every key so it reflects only the latest one. Key codes 48 to 57 are
            // Keys.D0 to D9 and 96 to 105 are Keys.NumPad0 to NumPad9.
            bNumber = false;
            if (e.KeyCode == Keys.Back || ((int)e.KeyCode >= 48 && (int)e.KeyCode <= 57) || ((int)e.KeyCode >= 96 && (int)e.KeyCode <= 105))
            {
                bNumber = true;
            }
        }

        /// <summary>
        /// Escape cancels the dialog; F1 to F10 go to the soft-key form's OnKeyDown when one is
        /// bound.
        /// </summary>
        private void KeyProcess(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) // ESCAPE
                miCANCEL_Command();

            //----------------------
            // SOFTKEYS PRESS
            //----------------------
            if (softkeyForm != null && (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10))
            {
                softkeyForm.OnKeyDown(sender, e);
            }
        }

        /// <summary>
        /// Handles commands on key-up. Space runs the command of the focused button, while Return
        /// from any wired control, including the Cancel button, accepts. F1 to F10 and Snapshot go
        /// to the soft-key form's OnKeyUp.
        /// </summary>
        private void Controls_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                if (sender == velretorButtonOK) // Aceptar
                    miOK_Command();

                if (sender == velretorButtonCancel) // CANCELAR
                    miCANCEL_Command();
            }

            if (e.KeyCode == Keys.Return) // Aceptar
                miOK_Command();

            //--------------------
            // SOFTKEYS OPERATIONS
            //--------------------
            if (softkeyForm != null)
            {
                if ((e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F10) || e.KeyCode == Keys.Snapshot)
                {
                    softkeyForm.OnKeyUp(sender, e);
                }
            }
        }

        /// <summary>
        /// Walks up the Parent chain to the top-level control and adds its Left and Top to the
        /// panel's bounds. For example, a panel at (10,20) whose top-level form sits at (100,50)
        /// gives (110,70).
        /// </summary>
        Rectangle GetBoundsToForm(VELRETORFormPanelBase fPanelBase)
        {
            Rectangle rectA = fPanelBase.Bounds;
            int left = 0, top = 0;

            Control ctlGeneric = fPanelBase;

            while (ctlGeneric.Parent != null)
                ctlGeneric = ctlGeneric.Parent;

            if (ctlGeneric != null)
            {
                left = ctlGeneric.Left;
                top = ctlGeneric.Top;

                if (top != 0 || left != 0)
                {
                    rectA.Location = new Point(rectA.Left + left, rectA.Top + top);
                }
            }

            return rectA;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void DisposeAll()
        {
            // Disposes the title copy and every extra control, nulling each slot; the arrays
            // themselves stay allocated, then the base cleanup runs.
            if (textBoxLabel != null) textBoxLabel.Dispose();
            textBoxLabel = null;

            //---------------------
            // MULTILINE VARIABLES
            //---------------------
            if (textBoxArray != null)
            {
                for (int i = 0; i < textBoxArray.Length; i++)
                {
                    if (textBoxArray[i] != null) textBoxArray[i].Dispose();
                    textBoxArray[i] = null;
                }
            }

            if (labelArray != null)
            {
                for (int i = 0; i < labelArray.Length; i++)
                {
                    if (labelArray[i] != null) labelArray[i].Dispose();
                    labelArray[i] = null;
                }
            }

            base.DisposeAll();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Reset so the next first paint focuses the box and centres the window again.
            bPaint = false;

            // Used only for measuring text and disposed before the window is placed.
            Graphics gr = CreateGraphics();
            SizeF szTitle = gr.MeasureString(TextTitle, this.Font);

            bool bMultiline = false;
            // A newline in the title switches the title controls to multi-line.
            if (TextTitle.IndexOf("\n") != -1)
            {
                bMultiline = true;
            }

            if (textBoxLabel != null)
                textBoxLabel.Multiline = bMultiline;

            // Adds 8 pixels of width padding; the height gets the same padding only for a
            // multi-line title, and only then are the title controls' heights changed.
            szTitle.Width = szTitle.Width + 8;

            if (bMultiline)
            {
                szTitle.Height = szTitle.Height + 8;

                velretorLabel1.Height = (int)szTitle.Height;

                if (textBoxLabel != null)
                    textBoxLabel.Height = (int)szTitle.Height;
            }

            // When the title does not fit, the window widens. For example, a title measuring 200
            // becomes 208; if the border takes 6 pixels, minWidth becomes 208 + 2 + 6 = 216.
            if ((szTitle.Width + 2) > this.ClientSize.Width)
            {
                //Cálculo del nuevo tamaño en caso de ser necesario
                minWidth = (int)szTitle.Width + 2 + (this.Width - this.ClientSize.Width);

                velretorLabel1.Size = new Size((int)szTitle.Width, (int)szTitle.Height);

                if (textBoxLabel != null)
                {
                    textBoxLabel.Multiline = bMultiline;
                    textBoxLabel.Size = velretorLabel1.Size;

                    // Keeps the label and the copy box the same size, so swapping them with
                    // EnabledCopyText does not move anything.
                    velretorLabel1.Size = textBoxLabel.Size;
                }

                // Half the width gain, used to shift the edit box and buttons so they stay
                // centred; for example, 216 against a width of 171 shifts them by 22.
                int newWidth = (minWidth - this.Width) / 2;
                textBox1.Location = new Point(textBox1.Location.X + newWidth, velretorLabel1.Top + velretorLabel1.Height + 2);

                //Posición de los botones
                int buttonPosition = textBox1.Location.Y + textBox1.Height;

                // Stacks each label, one or two edit-box heights tall depending on whether its
                // text measures wider than minWidth, with its edit box below. For example, with a
                // height of 23 starting at 54, a one-line label sits at 56, its box at 79 and the
                // next row starts at 102.
                if (limitControl > 0)
                {
                    int lineNumber = 1;

                    for (int i = 0; i < limitControl; i++)
                    {

                        lineNumber = 1;

                        if (gr.MeasureString(labelArray[i].Text, labelArray[i].Font).Width > minWidth)
                            lineNumber = 2;

                        labelArray[i].Bounds = new Rectangle(0, buttonPosition + 2, minWidth, textBox1.Height * lineNumber);
                        buttonPosition += textBox1.Height * lineNumber;

                        textBoxArray[i].Bounds = new Rectangle(0, buttonPosition + 2, minWidth - 4, textBox1.Height);

                        this.Controls.Add(labelArray[i]);
                        this.Controls.Add(textBoxArray[i]);

                        buttonPosition = buttonPosition + textBox1.Height + 2;
                    }

                    velretorButtonCancel.Top = buttonPosition + 2;
                    velretorButtonOK.Top = buttonPosition + 2;
                    // Fits the window height to the buttons plus the non-client height.
                    this.Height = buttonPosition + velretorButtonCancel.Height + 4 + (this.Height - this.ClientSize.Height);
                }
                else
                {
                    // With no extra rows the buttons just sit 5 pixels further down.
                    buttonPosition = buttonPosition + 5;
                }

                velretorButtonCancel.Location = new Point(velretorButtonCancel.Location.X + newWidth, buttonPosition + 2);
                velretorButtonOK.Location = new Point(velretorButtonOK.Location.X + newWidth, buttonPosition + 2);

                this.Width = minWidth;

                // Grows the window only when the buttons would otherwise fall below its bottom
                // edge.
                if (velretorButtonOK.Top + velretorButtonOK.Height + 2 + (this.Height - this.ClientSize.Height) > this.Height)
                {
                    this.Height = velretorButtonOK.Top + velretorButtonOK.Height + 2 + (this.Height - this.ClientSize.Height);
                }
            }
            else
            {
                // Title fits: the edit box keeps its X position and moves just below the label.
                textBox1.Location = new Point(textBox1.Location.X, velretorLabel1.Top + velretorLabel1.Height + 2);

                //Recolocación y cálculo de los controles
                int buttonPosition = textBox1.Location.Y + textBox1.Height;

                if (limitControl > 0)
                {
                    //Cálculo del nuevo tamaño en caso de ser necesario
                    int newWidth = (minWidth - this.Width) / 2;

                    int lineNumber = 1;

                    for (int i = 0; i < limitControl; i++)
                    {
                        lineNumber = 1;

                        if (gr.MeasureString(labelArray[i].Text, labelArray[i].Font).Width > minWidth)
                            lineNumber = 2;

                        labelArray[i].Bounds = new Rectangle(0, buttonPosition + 2, minWidth, textBox1.Height * lineNumber);
                        buttonPosition += textBox1.Height * lineNumber;

                        // Each row's edit box is narrowed by the border width so it fits inside
                        // the client area.
                        textBoxArray[i].Bounds = new Rectangle(1, buttonPosition + 2, minWidth - 2 - (this.Width - this.ClientSize.Width), textBox1.Height);


                        this.Controls.Add(labelArray[i]);
                        this.Controls.Add(textBoxArray[i]);

                        buttonPosition = buttonPosition + textBox1.Height + 2;
                    }

                    velretorButtonCancel.Top = buttonPosition + 2;
                    velretorButtonOK.Top = buttonPosition + 2;
                    this.Height = buttonPosition + velretorButtonCancel.Height + 4 + (this.Height - this.ClientSize.Height);

                    velretorButtonCancel.Location = new Point(velretorButtonCancel.Location.X + newWidth, velretorButtonCancel.Location.Y);
                    velretorButtonOK.Location = new Point(velretorButtonOK.Location.X + newWidth, velretorButtonOK.Location.Y);

                    this.Width = minWidth;
                }
                else
                {
                    // Without extra rows, the window keeps its width and only the buttons move
                    // down.
                    buttonPosition = buttonPosition + 5;
                    velretorButtonCancel.Location = new Point(velretorButtonCancel.Location.X, buttonPosition + 2);
                    velretorButtonOK.Location = new Point(velretorButtonOK.Location.X, buttonPosition + 2);
                }

                if (velretorButtonOK.Top + velretorButtonOK.Height + 2 + (this.Height - this.ClientSize.Height) > this.Height)
                {
                    this.Height = velretorButtonOK.Top + velretorButtonOK.Height + 2 + (this.Height - this.ClientSize.Height);
                }
            }

            gr.Dispose();

            //--------------------------------------
            // Rectángulo basado en el padre activo
            //--------------------------------------
            rectParent = new Rectangle(DisplayScreen.ClientRectangle.X, DisplayScreen.ClientRectangle.Y, 
                DisplayScreen.ClientRectangle.Width, DisplayScreen.ClientRectangle.Height);

            if (Config.MainForm != null && FatherForm == null && ParentPanel == null)
            {
                rectParent.X += Config.MainForm.Left;
                rectParent.Y += Config.MainForm.Top;
            }

            if (FatherForm != null)
                rectParent = FatherForm.Bounds;

            if (ParentPanel != null)
                rectParent = ParentPanel.Bounds;

            // Centres the popup over that area; for example, a 240 by 320 area at the origin and a
            // 171 by 130 popup give (34, 95).
            Point ptLocation = new Point();
            ptLocation.X = rectParent.X + (rectParent.Width - this.Width) / 2;
            ptLocation.Y = rectParent.Y + (rectParent.Height - this.Height) / 2;

            Location = ptLocation;

            //--------------------------------------
            // Menú activo y Softkeys activos
            //--------------------------------------
            if (FatherForm != null)
            {
                if (skeyAllMenu.ParentMenu == null)
                    skeyAllMenu.ParentMenu = FatherForm.skeyAllMenu.ActiveMenu;

                if (softkeyForm == null)
                    softkeyForm = FatherForm.softkeyForm;
            }

            if (ParentPanel != null)
            {
                if (skeyAllMenu.ParentMenu == null)
                    skeyAllMenu.ParentMenu = ParentPanel.skeyAllMenu.ActiveMenu;

                if (softkeyForm == null)
                    softkeyForm = ParentPanel.softkeyForm;
            }

            if (softkeyForm != null)
                softkeyForm.softkey.Menu = skeyAllMenu;

            // PasswordChar is applied again after the base load in case the box's setting changed
            // since the setter ran.
            base.OnLoad(e);

            if (textBox1.PasswordChar != chPass)
                textBox1.PasswordChar = chPass;
        }

        /// <summary>
        /// Disposes the child controls and nulls textBox1, after which TextValue returns strText.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            //-------------------------
            // ELIMINAR LOS CONTROLES
            //-------------------------

            if (textBoxLabel != null)
                textBoxLabel.Dispose();

            textBoxLabel = null;

            if (textBox1 != null) textBox1.Dispose();
            textBox1 = null;
            velretorLabel1.Dispose();
            velretorButtonOK.Dispose();
            velretorButtonCancel.Dispose();

            base.OnClosed(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Clears the box only when neither OK nor Cancel ran.
            if (bCloseWithoutEvent)
                textBox1.Text = "";

            // Shows the parent form or panel again unless it has already been disposed.
            if (skeyAllMenu.ParentForm != null)
            {
                if (!skeyAllMenu.ParentForm.DisposedForm)
                    skeyAllMenu.ParentForm.ShowWindow();
            }

            if (skeyAllMenu.ParentPanel != null)
            {
                if (!skeyAllMenu.ParentPanel.DisposedForm)
                    skeyAllMenu.ParentPanel.ShowWindow();
            }

            base.OnClosing(e);
        }

        protected override void OnResize(EventArgs e)
        {
            // Keeps the window at no less than minWidth by minHeight, including after OnLoad has
            // raised minWidth.
            if (this.Width < minWidth)
            {
                this.Width = minWidth;
            }

            if (this.Height < minHeight)
            {
                this.Height = minHeight;
            }

            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Runs once per load: it focuses the box, selects its text and centres the window
            // again. Panel bounds are first offset by the top-level control's position through
            // GetBoundsToForm.
            if (!bPaint)
            {
                bPaint = true;

                textBox1.Focus();
                textBox1.SelectAll();

                if (FatherForm != null || ParentPanel != null)
                {
                    //--------------------------------------
                    // Rectángulo basado en el padre activo
                    //--------------------------------------
                    if (FatherForm != null) rectParent = FatherForm.Bounds;
                    if (ParentPanel != null) rectParent = GetBoundsToForm(ParentPanel);

                    Point ptLocation = new Point();
                    ptLocation.X = rectParent.X + (rectParent.Width - this.Width) / 2;
                    ptLocation.Y = rectParent.Y + (rectParent.Height - this.Height) / 2;

                    Location = ptLocation;
                }
            }

            base.OnPaint(e);
        }

        private void miOK_Command()
        {
            // Copies the text before closing, because OnClosed disposes the box; clearing
            // bCloseWithoutEvent stops OnClosing from emptying it.
            strText = textBox1.Text;
            bCloseWithoutEvent = false;

            this.DialogResult = DialogResult.OK;

            // Close is called only when GetCallClosed is false; DialogResult is set either way.
            if (!GetCallClosed)
                this.Close();
        }

        private void miCANCEL_Command()
        {
            // Clearing bCloseWithoutEvent before Close lets OnClosing skip its own clearing, since
            // Cancel has already emptied both the box and strText.
            bCloseWithoutEvent = false;

            strText = "";
            textBox1.Text = "";

            this.DialogResult = DialogResult.Cancel;

            if (!GetCallClosed)
                this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose; the base class
            // handles the rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.miOK = new VelretorMenuItem();
            this.miCANCEL = new VelretorMenuItem();
            this.miPopUp3 = new VelretorMenuItem();
            this.miPopUp4 = new VelretorMenuItem();
            this.miPopUp5 = new VelretorMenuItem();
            this.miPopUp6 = new VelretorMenuItem();
            this.miPopUp7 = new VelretorMenuItem();
            this.miPopUp8 = new VelretorMenuItem();
            this.miPopUp9 = new VelretorMenuItem();
            this.textBox1 = new NumericTextBox();
            this.velretorButtonCancel = new VELRETORButton();
            this.velretorButtonOK = new VELRETORButton();
            this.velretorLabel1 = new VELRETORLabel();
            this.SuspendLayout();
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.miOK);
            this.mainMenuVELRETOR.MenuItems.Add(this.miCANCEL);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp3);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp4);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp5);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp6);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp7);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp8);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp9);
            // 
            // miOK
            // 
            this.miOK.MenuImage = null;
            this.miOK.Text = "OK";
            this.miOK.Type = VelretorMenuItem.tItemMode.Command;
            this.miOK.Command += new VelretorMenuItem.tCommand(this.miOK_Command);
            // 
            // miCANCEL
            // 
            this.miCANCEL.MenuImage = null;
            this.miCANCEL.Text = "CANCEL";
            this.miCANCEL.Type = VelretorMenuItem.tItemMode.Command;
            this.miCANCEL.Command += new VelretorMenuItem.tCommand(this.miCANCEL_Command);
            // 
            // miPopUp3
            // 
            this.miPopUp3.MenuImage = null;
            this.miPopUp3.Text = "";
            this.miPopUp3.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // miPopUp4
            // 
            this.miPopUp4.MenuImage = null;
            this.miPopUp4.Text = "";
            this.miPopUp4.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // miPopUp5
            // 
            this.miPopUp5.MenuImage = null;
            this.miPopUp5.Text = "";
            this.miPopUp5.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // miPopUp6
            // 
            this.miPopUp6.MenuImage = null;
            this.miPopUp6.Text = "";
            this.miPopUp6.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // miPopUp7
            // 
            this.miPopUp7.MenuImage = null;
            this.miPopUp7.Text = "";
            this.miPopUp7.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // miPopUp8
            // 
            this.miPopUp8.MenuImage = null;
            this.miPopUp8.Text = "";
            this.miPopUp8.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // miPopUp9
            // 
            this.miPopUp9.MenuImage = null;
            this.miPopUp9.Text = "";
            this.miPopUp9.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // textBox1
            // 
            this.textBox1.AllEnabled = true;
            this.textBox1.Location = new System.Drawing.Point(22, 31);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(117, 23);
            this.textBox1.TabIndex = 3;
            // 
            // velretorButtonCancel
            // 
            this.velretorButtonCancel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButtonCancel.ButtonState = VELRETORButton.tButtonState.Up;
            this.velretorButtonCancel.GlyphImage = null;
            this.velretorButtonCancel.ImageFromTwoBitmap = false;
            this.velretorButtonCancel.ImageNextText = false;
            this.velretorButtonCancel.Location = new Point(90, 65);
            this.velretorButtonCancel.Multiline = false;
            this.velretorButtonCancel.Name = "velretorButtonCancel";
            this.velretorButtonCancel.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButtonCancel.Size = new System.Drawing.Size(70, 28);
            this.velretorButtonCancel.TabIndex = 2;
            this.velretorButtonCancel.Text = "Cancel";
            this.velretorButtonCancel.VisibleFocus = true;
            // 
            // velretorButtonOK
            // 
            this.velretorButtonOK.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButtonOK.ButtonState = VELRETORButton.tButtonState.Up;
            this.velretorButtonOK.GlyphImage = null;
            this.velretorButtonOK.ImageFromTwoBitmap = false;
            this.velretorButtonOK.ImageNextText = false;
            this.velretorButtonOK.Location = new Point(10, 65);
            this.velretorButtonOK.Multiline = false;
            this.velretorButtonOK.Name = "velretorButtonOK";
            this.velretorButtonOK.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButtonOK.Size = new System.Drawing.Size(70, 28);
            this.velretorButtonOK.TabIndex = 1;
            this.velretorButtonOK.Text = "OK";
            this.velretorButtonOK.VisibleFocus = true;
            // 
            // velretorLabel1
            // 
            this.velretorLabel1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorLabel1.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel1.Location = new Point(1, 3);
            this.velretorLabel1.MultiLine = false;
            this.velretorLabel1.Name = "velretorLabel1";
            this.velretorLabel1.Size = new System.Drawing.Size(163, 27);
            this.velretorLabel1.TabIndex = 0;
            this.velretorLabel1.Text = "velretorLabel1";
            this.velretorLabel1.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            // 
            // VELRETORPopUpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(165, 95);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.velretorButtonCancel);
            this.Controls.Add(this.velretorButtonOK);
            this.Controls.Add(this.velretorLabel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VELRETORPopUpForm";
            this.Text = "FileManager";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
