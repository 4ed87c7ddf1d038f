/*
 * Asks the user for a file to open through one ShowDialog call. Config.EnableWinOpen decides
 * whether the standard Windows Forms OpenFileDialog is shown or a TouchOpenForm owned by a parent
 * form or panel. Filter, filter index, initial folder and file name live in fields: they are
 * copied into whichever dialog is shown and read back after it closes. When no own initial folder
 * is set, the shared Config.DialogDefInitDirectory is used, and it is updated on OK, so the next
 * dialog starts where this one ended. The TouchOpenForm is built on the first touch-mode show,
 * rebuilt once it reports DisposedForm, and released by Dispose.
 */
using System.ComponentModel;
using System.Windows.Forms;

using TelmeDor;

namespace CalraDor
{
//---------------------------------------------------------
// Class for new dialog window for opening or saving files
//---------------------------------------------------------

	/// <summary>
	/// Summary description for FileDialogOpenNew.
	/// </summary>
	public class FileDialogOpenNew : System.ComponentModel.Component
	{
		private string		strFilter = "";
		private string		strFileName = "";
		private int			iFilterindex = 0;
		/// <summary>
		/// Null means the shared Config.DialogDefInitDirectory is used; the InitialDirectory setter
		/// turns "" into null.
		/// </summary>
		private string		strInitDir = null;

		/// <summary>
		/// Only one owner is used: CreateForm() takes parentFormS when it is set and falls back to
		/// parentPanelS otherwise.
		/// </summary>
		private VELRETORFormBase parentFormS = null;
		private VELRETORFormPanelBase parentPanelS = null;

		/// <summary>
		/// Null until the first touch-mode ShowDialog; once it exists the FileName property reads
		/// from and writes to it directly.
		/// </summary>
		private TouchOpenForm openForm = null;

		private System.ComponentModel.IContainer components = null;

		public FileDialogOpenNew()
		{
			InitializeComponent();	
		}

		public FileDialogOpenNew(IContainer container)
		{
			container.Add(this);

			InitializeComponent();
		}

		public FileDialogOpenNew(VELRETORFormBase parentForm)
		{
			parentFormS = parentForm;
			parentPanelS = null;
			InitializeComponent();	
		}

		public FileDialogOpenNew(VELRETORFormPanelBase parentPanel)
		{
			parentFormS = null;
			parentPanelS = parentPanel;
			InitializeComponent();	
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			// After this the string fields are null and the cached touch form is gone.
			if (disposing)
			{
				if(openForm != null) openForm.Dispose();
				openForm = null;
				parentFormS = null;
				parentPanelS = null;
				strFilter = null;
				strInitDir = null;
				strFileName = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each overload sets only its own field, so a form set earlier keeps priority over a panel
		/// set here.
		/// </summary>
		public void SetParentForm(VELRETORFormBase parentForm)
		{
			parentFormS = parentForm;
		}
		
		public void SetParentForm(VELRETORFormPanelBase parentForm)
		{
			parentPanelS = parentForm;
		}
		
		/// <summary>
		/// The existing form is reused unless it is null or reports DisposedForm. The stored
		/// settings are pushed into it on every call, so values changed through the properties
		/// since the last show take effect.
		/// </summary>
		private void CreateForm(VELRETORFormPanelBase parentPanel)
		{
			parentPanelS = parentPanel;
			if(openForm == null || openForm.DisposedForm)
			{
				if(openForm != null)
				{
					openForm.Dispose();
					openForm = null;
				}
				openForm = new TouchOpenForm(parentPanel);
			}

			openForm.Filter = strFilter;
			openForm.FilterIndex = iFilterindex;

			// A null own folder falls back to the shared default folder.
			if(strInitDir == null)
				openForm.InitialDirectory = Config.DialogDefInitDirectory;
			else
				openForm.InitialDirectory = strInitDir;

			openForm.FileName = strFileName;
		}
		private void CreateForm(VELRETORFormBase parentForm)
		{
			parentFormS = parentForm;
			if(openForm == null || openForm.DisposedForm)
			{
				if(openForm != null)
				{
					openForm.Dispose();
					openForm = null;
				}
				openForm = new TouchOpenForm(parentForm);
			}

			openForm.Filter = strFilter;
			openForm.FilterIndex = iFilterindex;

			if(strInitDir == null)
				openForm.InitialDirectory = Config.DialogDefInitDirectory;
			else
				openForm.InitialDirectory = strInitDir;

			openForm.FileName = strFileName;
		}
		/// <summary>
		/// The panel overload is reached with a null panel when neither owner was set.
		/// </summary>
		private void CreateForm()
		{
			if(parentFormS != null)
				CreateForm(parentFormS);
			else
				CreateForm(parentPanelS);
		}

		public DialogResult ShowDialog()
		{
			DialogResult _res;
			// Standard Windows dialog path: a new OpenFileDialog is created for each call and
			// disposed after it.
			if(Config.EnableWinOpen)
			{
				OpenFileDialog _openFileDialog = new OpenFileDialog();
				
				_openFileDialog.Filter = strFilter;
				_openFileDialog.FilterIndex = iFilterindex;
				_openFileDialog.InitialDirectory = (strInitDir == null) ? Config.DialogDefInitDirectory : strInitDir;
				_openFileDialog.FileName = strFileName;

				// The show-hide textbox event is fired with true before the modal dialog and with
				// false after it, so the two calls stay paired around ShowDialog.
				if(!Config.InhibitKeyboard)
					VELRETOREventClass.EventShowHideTextboxFire(null, true, false);
				_res = _openFileDialog.ShowDialog();
				if(!Config.InhibitKeyboard)
					VELRETOREventClass.EventShowHideTextboxFire(null, false, false);

				// The file name is copied back even when the user cancels.
				strFileName = _openFileDialog.FileName;
				if(_res == DialogResult.OK)
				{
					iFilterindex = _openFileDialog.FilterIndex;
					// On OK the folder of the chosen file is remembered, in the shared default or
					// in strInitDir; for example "C:\\Data\\a.nc" gives "C:\\Data".
					if(strInitDir == null)
						Config.DialogDefInitDirectory = System.IO.Path.GetDirectoryName(_openFileDialog.FileName);
					else
						strInitDir = System.IO.Path.GetDirectoryName(_openFileDialog.FileName);
				}
				_openFileDialog.Dispose();
			}
			else
			{
				CreateForm();

				_res = openForm.ShowDialog();
				strFileName = openForm.FileName;
				if(_res == DialogResult.OK)
					iFilterindex = openForm.FilterIndex;
				// In the touch path strInitDir takes the form's folder whatever the result, but
				// the shared default changes only on OK.
				if(strInitDir == null)
				{
					if(_res == DialogResult.OK) 
						Config.DialogDefInitDirectory = openForm.InitialDirectory;
				}
				else
					strInitDir = openForm.InitialDirectory;
			}
			return _res;
		}
		/// <summary>
		/// Once the touch form exists, the getter returns its name even after a later
		/// Windows-dialog show, and the setter writes both places.
		/// </summary>
		public string FileName
		{
			get
			{
				if(openForm != null)
					return openForm.FileName;
				return strFileName;
			}
			set
			{
				if(openForm != null)
					openForm.FileName = value;
				strFileName = value;
			}
		}
		/// <summary>
		/// The getter reports a null folder as ""; assigning "" or null brings back the shared
		/// default.
		/// </summary>
		public string InitialDirectory
		{
			get
			{
				if(strInitDir != null)
					return strInitDir;
				else return "";
			}
			set
			{
				strInitDir = value;
				if(value != null && value.Length == 0)
					strInitDir = null;
			}
		}
		public string Filter
		{
			get
			{
				return strFilter;
			}
			set
			{
				strFilter = value;
			}
		}
		public int FilterIndex
		{
			get
			{
				return iFilterindex;
			}
			set
			{
				iFilterindex = value;
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
