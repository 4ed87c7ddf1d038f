using System;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>A splitter that a touch pan moves as a mouse drag would.</summary>
    public class TouchSplitter : Splitter
    {
        public void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            int move = (Dock == DockStyle.Left || Dock == DockStyle.Right) ? movex : movey;
            if (Dock == DockStyle.Right || Dock == DockStyle.Bottom) move = -move;
            if (move != 0 && SplitPosition >= 0)
                SplitPosition = Math.Max(MinSize, SplitPosition + move);
        }
    }
}
