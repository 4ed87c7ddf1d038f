/*
 * Base control that keeps a parent panel reference and the file version passed to Open, and raises
 * Eventmodify through EventmodifyFire; the event's accessors store handlers in _rmodify, and
 * firing does nothing when no handler is attached.
 */
using System;
using System.Windows.Forms;
using System.IO;
using TelmeDor;

namespace RaldeRex
{
    public class PlcAddins : UserControl
    {
        protected VELRETORFormPanel parentPlcForm;
        public delegate void EventmodifyDelegate(EventArgs e);
        protected EventmodifyDelegate _rmodify;
        protected int FileVer;

        private bool Modified { set { EventmodifyFire(); } }

        protected void EventmodifyFire()
        {
            if (_rmodify != null) { _rmodify(new EventArgs()); }
        }

        public event EventmodifyDelegate Eventmodify
        {
            add { _rmodify += value; }
            remove { _rmodify -= value; }
        }

        public virtual void Open(BinaryReader br, int fileVersion) {FileVer = fileVersion;}

    }
}
