/*
 * Asks the user for a file name to save under, in the same two ways as the open dialog: the
 * standard SaveFileDialog when Config.EnableWinOpen is set, otherwise a TouchOpenForm switched to
 * save mode through WindowOpen = false. Settings are kept in fields and copied into the dialog by
 * ShowDialog and CreateForm. The FileName property joins the stored folder with a bare name, and
 * its setter splits a full path into folder and name. As with the open dialog, a null own folder
 * means the shared Config.DialogDefInitDirectory is used, and that default is updated on OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using TelmeDor;

namespace CalraDor
{
	//---------------------------------------------------------
	// Class for new dialog window for opening or saving files
	//---------------------------------------------------------
	/// <summary>
	/// Summary description for FileDialogSaveNew.
	/// </summary>
	public class FileDialogSaveNew : System.ComponentModel.Component
	{
		private string		strFilter = "";
		private string		strFileName = "";
		private int			iFilterindex = 0;
		/// <summary>
		/// Null selects the shared default folder; the FileName setter also fills it from a full
		/// path.
		/// </summary>
		private string		strInitDir = null;

		/// <summary>
		/// Built lazily and reused across shows; it is not written by the FileName setter, so a new
		/// name reaches it only through CreateForm.
		/// </summary>
		private TouchOpenForm saveForm = null;

		private VELRETORFormBase parentFormS = null;
		private VELRETORFormPanelBase parentPanelS = null;

		private System.ComponentModel.IContainer components = null;

		public FileDialogSaveNew()
		{
			InitializeComponent();	
		}

		public FileDialogSaveNew(IContainer container)
		{
			container.Add(this);

			InitializeComponent();	
		}

		public FileDialogSaveNew(VELRETORFormBase parentForm)
		{
			parentFormS = parentForm;
			parentPanelS = null;
			InitializeComponent();	
		}

		public FileDialogSaveNew(VELRETORFormPanelBase parentPanel)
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
			if (disposing)
			{
				if(saveForm != null) saveForm.Dispose();
				saveForm = null;
				parentFormS = null;
				parentPanelS = null;
				strFilter = null;
				strInitDir = null;
				strFileName = null;
			}
			base.Dispose(disposing);
		}

		public void SetParentForm(VELRETORFormBase parentForm)
		{
			parentFormS = parentForm;
		}
		
		public void SetParentForm(VELRETORFormPanelBase parentPanel)
		{
			parentPanelS = parentPanel;
		}
		
		/// <summary>
		/// WindowOpen is set to false on every call, so the form is in save mode whichever
		/// constructor built it.
		/// </summary>
		private void CreateForm(VELRETORFormPanelBase parentPanel)
		{
			parentPanelS = parentPanel;
			if(saveForm == null || saveForm.DisposedForm)
			{
				if(saveForm != null)
				{
					saveForm.Dispose();
					saveForm = null;
				}
				saveForm = new TouchOpenForm(parentPanel);
			}

			saveForm.WindowOpen = false;
			saveForm.Filter = strFilter;
			saveForm.FilterIndex = iFilterindex;

			if(strInitDir == null)
				saveForm.InitialDirectory = Config.DialogDefInitDirectory;
			else
				saveForm.InitialDirectory = strInitDir;

			saveForm.FileName = strFileName;
		}
		private void CreateForm(VELRETORFormBase parentForm)
		{
			parentFormS = parentForm;
			if(saveForm == null || saveForm.DisposedForm)
			{
				if(saveForm != null)
				{
					saveForm.Dispose();
					saveForm = null;
				}
				saveForm = new TouchOpenForm(parentForm);
			}

			saveForm.WindowOpen = false;
			saveForm.Filter = strFilter;
			saveForm.FilterIndex = iFilterindex;

			if(strInitDir == null)
				saveForm.InitialDirectory = Config.DialogDefInitDirectory;
			else
				saveForm.InitialDirectory = strInitDir;

			saveForm.FileName = strFileName;
		}
		private void CreateForm()
		{
			if(parentFormS != null)
				CreateForm(parentFormS);
			else
				CreateForm(parentPanelS);
		}

		/// <summary>
		/// Windows path: the standard SaveFileDialog receives the stored settings and is disposed
		/// before returning.
		/// </summary>
		public DialogResult ShowDialog()
		{
			DialogResult _res;
			if(Config.EnableWinOpen)
			{
				SaveFileDialog _saveFileDialog = new SaveFileDialog();
				
				_saveFileDialog.Filter = strFilter;
				_saveFileDialog.FilterIndex = iFilterindex;
				_saveFileDialog.InitialDirectory = (strInitDir == null) ? Config.DialogDefInitDirectory : strInitDir;
				_saveFileDialog.FileName = strFileName;

				if(!Config.InhibitKeyboard)
					VELRETOREventClass.EventShowHideTextboxFire(null, true,false);
				_res = _saveFileDialog.ShowDialog();
				if(!Config.InhibitKeyboard)
					VELRETOREventClass.EventShowHideTextboxFire(null, false,false);

				// This is the dialog's full path, stored even on Cancel; the FileName getter
				// returns such a rooted path unchanged.
				strFileName = _saveFileDialog.FileName;
				if(_res == DialogResult.OK)
				{
					iFilterindex = _saveFileDialog.FilterIndex;
					// With an own folder set, OK stores the dialog's InitialDirectory property,
					// not the folder of the chosen file as the shared-default branch does.
					if(strInitDir == null)
						Config.DialogDefInitDirectory = Path.GetDirectoryName(_saveFileDialog.FileName);
					else
						strInitDir = _saveFileDialog.InitialDirectory;
				}
				_saveFileDialog.Dispose();
			}
			else
			{
				CreateForm();

				// The touch path copies no file name back; the FileName getter reads saveForm
				// directly.
				_res = saveForm.ShowDialog();
				if(_res == DialogResult.OK)
					iFilterindex = saveForm.FilterIndex;
				if(strInitDir == null)
				{
					if(_res == DialogResult.OK) 
						Config.DialogDefInitDirectory = saveForm.InitialDirectory;
				}
				else
					strInitDir = saveForm.InitialDirectory;
			}
			return _res;
		}
		/// <summary>
		/// Three cases: Windows dialog, an existing touch form, or stored fields only.
		/// </summary>
		public string FileName
		{
			get
			{
				if(Config.EnableWinOpen)
				{
					// With the Windows dialog a bare file name is joined with the stored folder,
					// adding one "\\" only when the folder does not already end in one; e.g.
					// "C:\\Prog" and "a.nc" give "C:\\Prog\\a.nc".
					// A full path of this machine (e.g. "/tmp/a.nc") is returned as it is.
					if(strInitDir != null && strInitDir.Length > 0 && strFileName != null && strFileName.IndexOf("\\") == -1 && !Path.IsPathRooted(strFileName))
					{
						string		_str = "";
						if(strInitDir.Length > 0 && strInitDir[strInitDir.Length - 1] != '\\') _str = "\\";
						return strInitDir + _str + strFileName;
					}
					else return strFileName;
				}
				else
				{
					// A name that already contains "\\", or that begins with the form's folder
					// (case ignored), is returned as it is. Otherwise folder and name are joined,
					// e.g. "D:\\Out" and "b.nc" give "D:\\Out\\b.nc". Any exception, such as a
					// null FileName, falls back to strFileName.
					if(saveForm != null)
					{
						try
						{
							if(saveForm.FileName.IndexOf("\\") != -1)
								return saveForm.FileName;
							else
							{
								if(saveForm.FileName.ToLower().IndexOf(saveForm.InitialDirectory.ToLower()) == 0)
									return saveForm.FileName;
								else
								{
									string		_str = "";
									if(saveForm.InitialDirectory.Length > 0 && saveForm.InitialDirectory[saveForm.InitialDirectory.Length - 1] != '\\') _str = "\\";
									return saveForm.InitialDirectory + _str + saveForm.FileName;
								}
							}
						}
						catch
						{
							return strFileName;
						}
					}
					else
					{
						// Without a touch form the same prefix test runs against strInitDir; with
						// no own folder the bare name is returned.
						if(strInitDir != null && strInitDir.Length > 0)
						{ 
							if(strFileName.ToLower().IndexOf(strInitDir.ToLower()) == 0)
								return strFileName;
							else
							{
								string		_str = "";
								if(strInitDir.Length > 0 && strInitDir[strInitDir.Length - 1] != '\\') _str = "\\";
								return strInitDir + _str + strFileName;
							}
						}
						else return strFileName;
					}
				}
			}

			// Null becomes "". A name without "\\" replaces only the name and keeps the folder. A
			// path with "\\" is split by FileInfo, e.g. "C:\\Prog\\a.nc" sets the folder to
			// "C:\\Prog" and the name to "a.nc".
			set
			{
				if(value != null)
				{
					if(value.IndexOf("\\") == -1)
						strFileName = value;
					else
					{
						try
						{
							// If the FileInfo constructor throws, both fields keep their previous
							// values.
							FileInfo _fi = new FileInfo(value);
							strInitDir = _fi.DirectoryName;
							strFileName = _fi.Name;
						}
						catch(Exception _exc) 
						{
							string _str = _exc.Message;
						}
					}
				}
				else
					strFileName = "";
			}
		}
		/// <summary>
		/// "" and null are treated alike: both store null and read back as "".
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
