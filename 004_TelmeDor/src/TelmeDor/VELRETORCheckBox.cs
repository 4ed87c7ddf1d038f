/*
 * Paints a flat check box by hand. OnPaint clears the control to BackColor and draws a square box
 * at the left edge, sized to the client height minus 2. It then draws Text, vertically centred, in
 * the system control-text colour to the right of the box. For a 24 px tall control the box is
 * 22x22 at (0,1) and the text area starts at x=22.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System;

namespace TelmeDor
{
    public class VELRETORCheckBox : CheckBox
    {
        private static bool drawBase = false;

        private System.ComponentModel.IContainer components;

        public VELRETORCheckBox()
        {
            InitializeComponent();
            this.TextAlign = ContentAlignment.MiddleRight;
            FlatStyle = FlatStyle.Flat;
        }

        /// <summary>
        /// The setter ignores the value and always sets AutoSize to false, keeping the height that
        /// OnPaint sizes the box from.
        /// </summary>
        public override Boolean AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = false;
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            if (drawBase)
            {
                base.OnPaint(e);
            }
            Rectangle chkrect;
            int size = ClientSize.Height - 2;

            chkrect = new Rectangle(new Point(0, 1), new Size(size, size));

            // Draw the CheckBox at the new location.
            if (!drawBase)
                e.Graphics.Clear(BackColor);

            ControlPaint.DrawCheckBox(e.Graphics, chkrect, Checked ?
                ButtonState.Checked : ButtonState.Normal);


            // Paint the text next to the CheckBox.
            if (!drawBase && Text != String.Empty)
            {
                TextFormatFlags flags = TextFormatFlags.VerticalCenter;

                Rectangle textRect =
                    new Rectangle(size, 1, Width - size, Height - 2);
                TextRenderer.DrawText(e.Graphics, Text, Font, textRect,
                    SystemColors.ControlText, flags);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
