/*
 * A Panel that owns a component container, created in the constructor and released in Dispose;
 * painting is left to the base Panel.
 */
using System.Windows.Forms;

namespace CalraDor
{
    #region TouchPanel
    public class TouchPanel : Panel
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public TouchPanel()
        {
            InitializeComponent();
        }

        #region OnPaint
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The container is only disposed on explicit disposal, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
    #endregion
}
