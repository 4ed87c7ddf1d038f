/*
 * Wraps a System.Windows.Forms.OpenFileDialog that every constructor creates, and forwards
 * ShowDialog and the FileName, InitialDirectory, Filter and FilterIndex properties straight to it.
 * Disposing the wrapper disposes the inner dialog and clears the field that every forwarding
 * member reads.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace TelmeDor
{
    public class VELRETOROpenFileDialog : System.ComponentModel.Component

    {
        private System.Windows.Forms.OpenFileDialog openForm;
        private System.ComponentModel.IContainer components;

        public VELRETOROpenFileDialog()
        {
            //Required for Windows.Forms Class Composition Designer support
            CreateForm(null);
            InitializeComponent();
        }

        /// <summary>
        /// Adding itself to the container means this component is disposed together with that
        /// container.
        /// </summary>
        public VELRETOROpenFileDialog(System.ComponentModel.IContainer container)
        {
            //Required for Windows.Forms Class Composition Designer support
            container.Add(this);
            CreateForm(null);
            InitializeComponent();
        }

        /// <summary>
        /// This constructor skips InitializeComponent, so components stays null. Dispose allows for
        /// that.
        /// </summary>
        public VELRETOROpenFileDialog(VELRETORFormBase parentForm)
        {
            CreateForm(parentForm);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // The inner dialog is disposed and set to null. After this, ShowDialog and the
            // properties have no dialog to forward to.
            if (disposing)
            {
                if (openForm != null) openForm.Dispose();
                openForm = null;
            }
            base.Dispose(disposing);
        }


        public void SetParentForm(VELRETORFormBase parentForm)
        {
        }

        private void CreateForm(VELRETORFormBase parentForm)
        {
            openForm = new System.Windows.Forms.OpenFileDialog();
        }

        /// <summary>
        /// Returns the inner dialog's result, for example OK or Cancel.
        /// </summary>
        public DialogResult ShowDialog()
        {
            return openForm.ShowDialog();
        }

        public string FileName
        {
            get
            {
                return openForm.FileName;
            }
            set
            {
                openForm.FileName = value;
            }
        }

        public string InitialDirectory
        {
            get
            {
                return openForm.InitialDirectory;
            }
            set 
            {
                openForm.InitialDirectory = value;
            }
        }

        public string Filter
        {
            get
            {
                return openForm.Filter;
            }
            set
            {
                openForm.Filter = value;
            }
        }

        /// <summary>
        /// Forwarded as is. The standard dialog numbers filters from 1 in the order they appear in
        /// Filter.
        /// </summary>
        public int FilterIndex
        {
            get
            {
                return openForm.FilterIndex;
            }
            set
            {
                openForm.FilterIndex = value;
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
