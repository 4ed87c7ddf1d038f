/*
 * Shows a 32-button numeric and navigation pad that injects keystrokes into the system rather than
 * into a particular control. The constructor builds the buttons from keyList in a four-column grid
 * and names each one "Button" plus its index. The mouse handlers turn that name back into the
 * index, and SendButton maps the index to a key code and calls keybd_event: a press on MouseDown
 * and a release on MouseUp, so holding a button down holds the key down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlnoTo;
namespace TelmeDor
{
    public class VELRETORKeyNum : VELRETORFormBase
    {
        private IContainer components;
        /// <summary>
        /// The index in this array, the position in keyList, the numeric suffix of the button name
        /// and the SendButton case number all have to stay aligned.
        /// </summary>
        private VELRETORButton[] keyButton = new VELRETORButton[32];
        List<string> keyList = new List<string>();

        public VELRETORKeyNum()
        {
            InitializeComponent();

            // Row height is one eighteenth of the screen's client height, and the window is nine
            // rows tall. For example, a 480-pixel client area gives 26-pixel rows and a 234-pixel
            // window.
            int ySize = DisplayScreen.ClientRectangle.Height / 18;
            this.ClientSize = new System.Drawing.Size(ClientSize.Width, ySize * 9);
            keyList.Add("7");
            keyList.Add("8");
            keyList.Add("9");
            keyList.Add("Back");
            keyList.Add("4");
            keyList.Add("5");
            keyList.Add("6");
            keyList.Add("Tab");
            keyList.Add("1");
            keyList.Add("2");
            keyList.Add("3");
            keyList.Add("I");
            keyList.Add("0");
            keyList.Add(".");
            keyList.Add("-");
            keyList.Add("Print");
            keyList.Add("Insert");
            keyList.Add("Home");
            keyList.Add("PageUp");
            keyList.Add("Ctrl");
            keyList.Add("Del");
            keyList.Add("End");
            keyList.Add("PgDown");
            keyList.Add("Alt");
            keyList.Add("Shift");
            keyList.Add("Up");
            keyList.Add("Enter");
            // Position 27 is a placeholder: the loop creates its button but never adds it to the
            // form, and SendButton leaves its key code at 0.
            keyList.Add("");
            keyList.Add("Left");
            keyList.Add("Down");
            keyList.Add("Right");
            keyList.Add("Esc");

            int x = 0;
            int y = 0;
            int k = 0;
            // Buttons fill rows of four 50-pixel columns, so the row is i / 4 and the column is i
            // % 4. The extra 10- and 20-pixel offsets set from indexes 16 and 24 open gaps before
            // those two blocks of buttons.
            for (int i = 0; i < 32; i++)
            {
                if (i == 16)
                {
                    k = 10;
                }
                if (i == 24)
                {
                    k = 20;
                }
                keyButton[i] = new VELRETORButton();
                keyButton[i].Name = "Button" + (i).ToString();
                keyButton[i].MouseDown += new MouseEventHandler(keyButton_MouseDown);
                keyButton[i].MouseUp += new MouseEventHandler(keyButton_MouseUp);
                keyButton[i].Size = new Size(50, ySize);
                keyButton[i].Text = keyList[i].ToString();
                keyButton[i].Location = new Point(x * 50, y * ySize + k);


                // Enter sits in column 2 of row 6; doubling its width to 100 pixels makes it cover
                // column 3, where button 27 would otherwise be.
                if (i == 26)
                {
                    keyButton[i].Size = new Size(100, ySize);
                }
                x++;
                if (x % 4 == 0)
                {
                    y++;
                    x = 0;
                }

                if (i != 27)
                {
                    Controls.Add(keyButton[i]);
                }
            }
            EnableNoActiv = true;
        }

        private void keyButton_MouseUp(object sender, MouseEventArgs e)
        {
            // Strips the six characters of "Button" to recover the index; a name with any other
            // prefix would make Convert.ToInt32 throw.
            Int32 index = Convert.ToInt32(((System.Windows.Forms.Control)sender).Name.Remove(0,6));
            SendButton(false,index);
        }

        private void keyButton_MouseDown(object sender, MouseEventArgs e)
        {
            int index = Convert.ToInt32(((System.Windows.Forms.Control)sender).Name.Remove(0,6));
            SendButton(true,index);
        }
        private void SendButton(bool down, int index)
        {
            // Indexes outside 0–31 send nothing. Each case picks the Windows virtual-key code that
            // matches the button label: for example, button 0 "7" sends 0x37 and button 26 "Enter"
            // sends 0x0D.
            if (index < 32)
            {
                byte key = 0;
                switch (index)
                {
                    case 0:
                        key = 0x37;
                        break;
                    case 1:
                        key = 0x38;
                        break;
                    case 2:
                        key = 0x39;
                        break;

                    case 3:
                        key = 0x08;
                        break;

                    case 4:
                        key = 0x34;
                        break;
                    case 5:
                        key = 0x35;
                        break;
                    case 6:
                        key = 0x36;
                        break;

                    case 7:
                        key = 0x9;
                        break;

                    case 8:
                        key = 0x31;
                        break;
                    case 9:
                        key = 0x32;
                        break;
                    case 10:
                        key = 0x33;
                        break;

                    case 11:
                        key = 0x49;
                        break;

                    case 12:
                        key = 0x30;
                        break;

                    case 13:
                        key = 0x6e;
                        break;

                    case 14:
                        key = 0x6d;
                        break;

                    case 15:
                        key = 0x2a;
                        break;

                    case 16:
                        key = 0x2D;
                        break;

                    case 17:
                        key = 0x24;
                        break;

                    case 18:
                        key = 0x21;
                        break;

                    case 19:
                        key = 0x11;
                        break;

                    case 20:
                        key = 0x2E;
                        break;

                    case 21:
                        key = 0x23;
                        break;

                    case 22:
                        key = 0x22;
                        break;

                    case 23:
                        key = 0x12;
                        break;

                    case 24:
                        key = 0xA0;
                        break;

                    case 25:
                        key = 0x26;
                        break;

                    case 26:
                        key = 0x0D;
                        break;

                    case 27:
                        break;

                    case 28:
                        key = 0x25;
                        break;

                    case 29:
                        key = 0x28;
                        break;

                    case 30:
                        key = 0x27;
                        break;
                    case 31:
                        key = 0x1B;
                        break;
                }
                // The third keybd_event argument is the flag word: 0 presses the key and 2
                // (KEYEVENTF_KEYUP) releases it. A press that never gets its MouseUp leaves the
                // key held down.
                if (down)
                {
                    WinCEAPI.keybd_event(key, 0, 0, (UIntPtr)0);
                }
                else
                {
                    WinCEAPI.keybd_event(key, 0, 2, (UIntPtr)0);
                }
            }
        }

        private void keyButton_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer defaults: the 200-pixel width is exactly four 50-pixel columns, and the
        /// constructor replaces the 288-pixel height with nine rows derived from the screen size.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(200, 288);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VELRETORKeyNum";
            this.ResumeLayout(false);
        }
    }
}
