/*
 * A user control that holds arrays sized from the PLC memory size, with cleanup for any check
 * boxes that have been created.
 */
using System.Windows.Forms;

using TelmeDor;

namespace MelbeDor
{
    internal class IoCheckBoxes : UserControl
    {
        private const int widthOfCheckBox = 20;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
            // The array slots start null and nothing here fills them, so each one is checked
            // before it is disposed.
            foreach (CheckBox c in theCheckBoxes)
                {
                    if (c != null)
                    c.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        CheckBox[] theCheckBoxes = new CheckBox[Config.NumberPlcMemSize];
        int[] Inputs = new int[3];
        int[] Outputs = new int[(Config.NumberPlcMemSize - 48) / 16];

        public IoCheckBoxes()
        {
        }

    } // class  IoCheckBoxes: UserControl
  
       
}
