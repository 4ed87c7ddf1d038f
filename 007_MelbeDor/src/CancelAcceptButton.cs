/*
 * Hides the inherited Click event behind a new one of the same name, raised both from the base
 * button's click and from DoClick, so code can fire the same handlers without a real click.
 */
using System;
using System.Windows.Forms;

namespace MelbeDor
{
    public class CancelAcceptButton : Button
    {
        public event EventHandler Click;

        public CancelAcceptButton()
        {
            base.Click += new EventHandler(VelretorButton_Click);
        }

        void VelretorButton_Click(object sender, EventArgs e)
        {
            DoClick();
        }
        
        public void DoClick()
        {
            if (Click != null)
                Click(this, new EventArgs());
        }
    }
}
