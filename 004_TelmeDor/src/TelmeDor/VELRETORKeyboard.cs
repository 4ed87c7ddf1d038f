/*
 * Shows an on-screen character keyboard. Its 30 character buttons take their labels from one of
 * the strings in charList, chosen by the mode buttons on the bottom row. Pressing a character
 * button sends message 261, carrying that character, to this form's own window handle. A mode
 * button sets listIndex and calls SetButtonText, which relabels the grid and highlights the active
 * mode. Strings longer than the grid are paged: selecting the same string again advances repeat,
 * and CreateKeyEvent adds repeat * 30 to the button index so the character sent matches the label
 * shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices ;

using AlnoTo;
namespace TelmeDor
{
    public class VELRETORKeyboard : VELRETORFormBase
    {
        private IContainer components;
        /// <summary>
        /// Indexes 0–29 are character keys, 30 is created but never shown, 31 is Space, and 32–35
        /// are the four mode buttons; CreateKeyEvent and SetButtonText both rely on these
        /// positions.
        /// </summary>
        private VELRETORButton[] keyButton = new VELRETORButton[36];
        private List<string> charList = new List<string>();
        /// <summary>
        /// listIndex is the active mode (0 to 3). In mode 3, langIndex is added to pick a later
        /// string, oldIndex records the last string shown, and repeat is the current 30-character
        /// page.
        /// </summary>
        private int listIndex;
        private int langIndex;
        private int oldIndex;
        private int repeat = 0;

        public VELRETORKeyboard()
        {
            InitializeComponent();

            int ySize = DisplayScreen.ClientRectangle.Height / 18;
            this.ClientSize = new System.Drawing.Size(ClientSize.Width, ySize * 10);

            // lower-case, upper-case, special abc, country list,language list
            charList.Add("/ONGXYZRIJKFABCMUVWSHDETPQL,()");
            // Lists 0, 1 and 2 hold exactly 30 characters each, one per character button. The
            // spaces in list 2 appear as blank buttons but still send a space.
            charList.Add("/ongxyzrijkfabcmuvwshdetpql,()");
            charList.Add("#=_ +-*/  |\\.,:;?!'\"<>%@{}& []");
            charList.Add("ÁáÉéÍíÖöÚúÜüŰű");
            // Entries from index 3 onward are reached only as 3 + langIndex. This one is empty, so
            // every button would be blank and send nothing.
            charList.Add("");
            charList.Add("ÖöÜüÄäß");
            charList.Add("ľščťžýáíéúäôň");
            charList.Add("ёйцукенгшщзхъфывапролджэячсмитьбю ЁЙЦУКЕНГШЩЗХЪФЫВАПРОЛДЖЭЯЧСМИТЬБЮ");

            int x = 0;
            int y = 0;
            float fontsize = DisplayScreen.ScreenSize.Height / 50;
            for (int i = 0; i < 32; i++)
            {
                keyButton[i] = new VELRETORButton();
                keyButton[i].Name = "Button" + (i).ToString();
                keyButton[i].MouseDown += new MouseEventHandler(keyButton_MouseDown);
                keyButton[i].MouseUp += new MouseEventHandler(keyButton_MouseUp);
                keyButton[i].Size = new Size(50, ySize);
                keyButton[i].Font = new Font(Font.Name, fontsize, FontStyle.Bold);
                keyButton[i].Location = new Point(x * 50, y * ySize);
                if (i != 31)
                {
                    keyButton[i].Text = "";
                }
                else
                {
                    keyButton[i].Text = "Space";
                    keyButton[i].Font = new Font(Font.Name, Font.Size, FontStyle.Bold);
                    // Space, button 31, falls in column 3 of row 7; moving it one column left and
                    // doubling its width makes it cover column 2, where button 30 is left off the
                    // form.
                    keyButton[i].Bounds = new Rectangle((x - 1) * 50, y * ySize, 100, ySize);
                }
                x++;
                if (x % 4 == 0)
                {
                    y++;
                    x = 0;
                }

                if (i != 30)
                {
                    Controls.Add(keyButton[i]);
                }
            }

            // After the grid loop, x is back at 0 and y is at 8, so the mode buttons continue on a
            // ninth row, one per column, within the ten rows the window provides.
            for (int i = 32; i < 36; i++)
            {
                keyButton[i] = new VELRETORButton();
                keyButton[i].Name = "Button" + (i).ToString();
                keyButton[i].MouseDown += new MouseEventHandler(keyButton_MouseDown);
                keyButton[i].MouseUp += new MouseEventHandler(keyButton_MouseUp);
                keyButton[i].Size = new Size(50, ySize);
                keyButton[i].Font = new Font(Font.Name, Font.Size, FontStyle.Bold);
                keyButton[i].Location = new Point(x * 50, y * ySize);
                if (i == 32)
                {
                    keyButton[i].Text = "Nagy";
                }
                if (i == 33)
                {
                    keyButton[i].Text = "Kis";
                }
                if (i == 34)
                {
                    keyButton[i].Text = "Spec.";
                }
                if (i == 35)
                {
                    keyButton[i].Text = "Nemz.";
                }
                x++;
                Controls.Add(keyButton[i]);
            }

            SetButtonText();
            EnableNoActiv = true;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Once the form is closed, charList is null and the buttons are disposed, so no key
            // handling can run on this form afterwards. Unsubscribing with new delegates works
            // because delegate equality matches the same target and method.
            if (charList != null)
            {
                charList.Clear();
            }
            charList = null;
            foreach (VELRETORButton but in keyButton)
            {
                if (but != null)
                {
                    but.MouseDown -= new MouseEventHandler(keyButton_MouseDown);
                    but.MouseUp -= new MouseEventHandler(keyButton_MouseUp);
                    but.Dispose();
                }
            }
        }

        private void keyButton_MouseUp(object sender, MouseEventArgs e)
        {
            int index = Convert.ToInt32(((System.Windows.Forms.Control)sender).Name.Remove(0,6));
            // MouseUp passes true and MouseDown passes false, and CreateKeyEvent acts only when up
            // is false, so characters are sent on press and a release does nothing.
            CreateKeyEvent(true,index);
        }

        private void keyButton_MouseDown(object sender, MouseEventArgs e)
        {
            int index = Convert.ToInt32(((System.Windows.Forms.Control)sender).Name.Remove(0,6));
            CreateKeyEvent(false,index);

            // Mode buttons also reach CreateKeyEvent, which ignores indexes of 32 and above; here
            // they switch listIndex instead (button 32 selects 0, button 35 selects 3).
            if (index >= 32 && index < 36)
            {
                listIndex = index - 32;
                SetButtonText();
            }
        }

        private void keyButton_Click(object sender, EventArgs e)
        {
        }

        private void CreateKeyEvent(bool up, int index)
        {
            if (!up && index < 32)
            {
                int nAlt = 0;
                if (listIndex == 3)
                {
                    nAlt = langIndex;
                }
                // Example: on the second page (repeat 1), button 5 sends character 35 of the
                // string. A position past the end of the string sends nothing, and Space always
                // sends ' '.
                int pos = index + (repeat * 30);
                if (index == 31)
                {
                    WinCEAPI.SendMessage(Handle, 261, (int)' ', 0);
                }
                else if (pos < charList[listIndex + nAlt].Length)
                {
                    WinCEAPI.SendMessage(Handle, 261, (int)charList[listIndex + nAlt][pos], 0);
                }
            }
        }

        private void SetButtonText()
        {
            // Only buttons 32–34 show a held-down state for the active list; button 35 is not
            // changed here.
            if (listIndex == 0)
            {
                keyButton[32].ButtonState = VELRETORButton.tButtonState.StayDown;
            }
            else
            {
                keyButton[32].ButtonState = VELRETORButton.tButtonState.StayUp;
            }
            if (listIndex == 1)
            {
                keyButton[33].ButtonState = VELRETORButton.tButtonState.StayDown;
            }
            else
            {
                keyButton[33].ButtonState = VELRETORButton.tButtonState.StayUp;
            }
            if (listIndex == 2)
            {
                keyButton[34].ButtonState = VELRETORButton.tButtonState.StayDown;
            }
            else
            {
                keyButton[34].ButtonState = VELRETORButton.tButtonState.StayUp;
            }

            int index = 0;
            int nAlt = 0;

            if (listIndex == 3)
            {
                nAlt = langIndex;
            }

            // Paging happens only when the same string is selected again and it is longer than 32
            // characters. With a 67-character string, pages start at 0, 30 and 60: the third page
            // fills 7 buttons and leaves 23 blank, and the next selection wraps back to page 0.
            if (oldIndex == listIndex + nAlt &&
                charList[listIndex + nAlt].Length > keyButton.Length - 4)
            {
                repeat++;
                if (((repeat) * 30) >= charList[listIndex + nAlt].Length)
                {
                    repeat = 0;
                }
                for (index = 0; index < 30; index++)
                {
                    if ((charList[listIndex + nAlt].Length) > index + (repeat * 30))
                    {
                        keyButton[index].Text = charList[listIndex + nAlt][index + (repeat * 30)].ToString();
                    }
                    else
                    {
                        keyButton[index].Text = "";
                    }
                }
                oldIndex = listIndex + nAlt;
                return;
            }

            // Any other selection starts at page 0. The fill covers buttons 0–30, one more than
            // the reachable character keys, and then clears whatever remains.
            repeat = 0;
            oldIndex = listIndex+nAlt;
            index = 0;
            foreach (var ch in charList[listIndex+nAlt])
            {
                if(index >= keyButton.Length-5)
                {
                    break;
                }
                if (ch != ' ')
                {
                    keyButton[index].Text = ch.ToString();
                }
                else
                {
                    keyButton[index].Text = "";
                }
                index++;
            }

            if (index < keyButton.Length - 5)
            {
                for (; index < keyButton.Length - 5; index++)
                {
                    keyButton[index].Text = "";
                }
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(200, 272);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VELRETORKeyboard";
            this.ResumeLayout(false);
        }
    }
}
