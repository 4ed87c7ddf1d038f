/*
 * Plain add-in control whose only logic is a callback that decides whether editing is disabled;
 * everything else comes from the base class.
 */
using TelmeDor;
using System.Windows.Forms;
using System.Security.Permissions;
using CalraDor;

namespace RaldeRex
{
    public partial class newPlcButtons : PlcAddins
    {
        private PlcMessageView.ClassCallback CallBack;

        public newPlcButtons()
        {
            InitializeComponent();
        }

        public bool EditDisabled
        {
            // Editing counts as disabled unless a callback is set and returns false.
            get { return CallBack == null || CallBack(); }
            set { SetEditDisabled(value); }
        }

        public void SetEditDisabled(bool iDisable)
        {
            
        }

        public void SetCallBack(PlcMessageView.ClassCallback callback)
        {
            CallBack = callback;
        }
    }
}
