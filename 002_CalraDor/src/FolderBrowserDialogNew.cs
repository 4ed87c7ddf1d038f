/*
 * Lets the user pick a folder, and only through a TouchOpenForm; there is no branch to a Windows
 * dialog. Each ShowDialog calls CreateForm, which builds or reuses the form, clears any file
 * filter, switches it to directories only, and sets whether a create-folder button appears. The
 * starting folder is InitFolder or, when that is unset, the shared Config.DialogDefInitDirectory,
 * and the folder the form ends in is written back afterwards. The result is read through
 * SelectedPath.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
	//---------------------------------------------------------
	// Class for new dialog window for selecting a folder
	//---------------------------------------------------------

	/// <summary>
	/// Summary description for FolderBrowserDialogNew.
	/// </summary>
	public class FolderBrowserDialogNew : System.ComponentModel.Component
	{
		private string		strDirName = "";
		private string		strInitDir = null;
		/// <summary>
		/// Copied into the form's WindowCreateBtn on each CreateForm, so a change applies from the
		/// next show.
		/// </summary>
		private bool		bNeedCreateBtn = true;

		/// <summary>
		/// When both owners are set, CreateForm() prefers the form over the panel.
		/// </summary>
		private VELRETORFormBase  parentFormS = null;
		private VELRETORFormPanelBase parentPanelS = null;

		private TouchOpenForm openForm = null;

		private System.ComponentModel.IContainer components = null;

		public FolderBrowserDialogNew()
		{
			InitializeComponent();	
		}

		public FolderBrowserDialogNew(IContainer container)
		{
			container.Add(this);

			InitializeComponent();
		}

		public FolderBrowserDialogNew(VELRETORFormBase parentForm)
		{
			parentFormS = parentForm;
			parentPanelS = null;
			InitializeComponent();	
		}

		public FolderBrowserDialogNew(VELRETORFormPanelBase parentPanel)
		{
			parentFormS = null;
			parentPanelS = parentPanel;
			InitializeComponent();	
		}

		public bool ShowNewFolderButton
		{
			get
			{
				return bNeedCreateBtn;
			}
			set
			{
				bNeedCreateBtn = value;
			}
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
			if (disposing)
			{
				if(openForm != null) openForm.Dispose();
				openForm = null;
				parentFormS = null;
				parentPanelS = null;
				strInitDir = null;
				strDirName = null;
			}
			base.Dispose(disposing);
		}

		public void SetParentForm(VELRETORFormBase parentForm)
		{
			parentFormS = parentForm;
		}
		
		public void SetParentForm(VELRETORFormPanelBase parentForm)
		{
			parentPanelS = parentForm;
		}
		
		/// <summary>
		/// Filter null and index -1 are reset on every call along with WindowOnlyDir, so a form
		/// reused from an earlier show keeps no old file filter.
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
			openForm.Filter = null;
			openForm.FilterIndex = -1;
			openForm.WindowOnlyDir = true;
			openForm.WindowCreateBtn = bNeedCreateBtn;

			if(strInitDir == null)
				openForm.InitialDirectory = Config.DialogDefInitDirectory;
			else
				openForm.InitialDirectory = strInitDir;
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
			openForm.Filter = null;
			openForm.FilterIndex = -1;
			openForm.WindowOnlyDir = true;
			openForm.WindowCreateBtn = bNeedCreateBtn;

			if(strInitDir == null)
				openForm.InitialDirectory = Config.DialogDefInitDirectory;
			else
				openForm.InitialDirectory = strInitDir;
		}
		private void CreateForm()
		{
			if(parentFormS != null)
				CreateForm(parentFormS);
			else
				CreateForm(parentPanelS);
		}

		/// <summary>
		/// strInitDir follows the form's folder whatever the result, while the shared default
		/// changes only on OK.
		/// </summary>
		public DialogResult ShowDialog()
		{
			CreateForm();

			DialogResult _res = openForm.ShowDialog();
			if(strInitDir == null)
			{
				if(_res == DialogResult.OK) 
					Config.DialogDefInitDirectory = openForm.InitialDirectory;
			}
			else
				strInitDir = openForm.InitialDirectory;
			return _res;
		}

		/// <summary>
		/// The getter reads the form's SelectedName once the form exists. The setter writes either
		/// the form or strDirName, never both, and CreateForm does not pass strDirName on, so a
		/// path set before the first show is not given to the form.
		/// </summary>
		public string SelectedPath
		{
			get
			{
				if(openForm != null)
					return openForm.SelectedName;
				return strDirName;
			}
			set
			{
				if(openForm != null)
					openForm.SelectedName = value;
				else
					strDirName = value;
			}
		}
		/// <summary>
		/// Assigning "" or null makes the next show start in the shared default folder.
		/// </summary>
		public string InitFolder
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
