using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using AlnoTo;

namespace TelmeDor
{
	/// <summary>
	/// Класс-обертка для SaveFileDialog, предназначен для обеспечения правильной работы строки начального пути
	/// </summary>
	public class VELRETORSaveFileDialog : System.ComponentModel.Component
	{
		private SaveFileDialog saveForm;

		/// <summary>
		/// Необходимая переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public VELRETORSaveFileDialog()
		{
			CreateForm(null);
			// This call is required by the Windows.Forms Component Designer.
			InitializeComponent();
		}

		public VELRETORSaveFileDialog(System.ComponentModel.IContainer container)
		{
			// Required for Windows.Forms Class Composition Designer support
			container.Add(this);
			CreateForm(null);
			// This call is required by the Windows.Forms Component Designer.

			InitializeComponent();
		}

		/// <summary>
		/// This overload never calls InitializeComponent, so components stays null and Dispose
		/// skips it.
		/// </summary>
		public VELRETORSaveFileDialog(VELRETORFormBase parentForm)
		{
			CreateForm(parentForm);
		}

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) {
					components.Dispose();
				}
			}

			if (disposing) {
				if (saveForm != null) {
					saveForm.Dispose();
				}
				saveForm = null;
			}

			base.Dispose(disposing);
		}


		/// <summary>
		/// Возможность изменить родительскую форму.
		/// </summary>
		public void SetParentForm(VELRETORFormBase parentForm)
		{
		}

		/// <summary>
		/// Создает форму.
		/// </summary>
		private void CreateForm(VELRETORFormBase parentForm)
		{
			saveForm = new SaveFileDialog();
		}

		/// <summary>
		/// Отображает диалог.
		/// </summary>
		public DialogResult ShowDialog()
		{
			return saveForm.ShowDialog();
		}

		/// <summary>
		/// Read as a full path: a name with a backslash passes through, otherwise InitialDirectory
		/// is joined in front with one separator, e.g. "C:\Out" + "a.txt" gives "C:\Out\a.txt".
		/// </summary>
		public string FileName {
			get {
				// имя файла содержит полный путь к нему
				if (saveForm.FileName.IndexOf("\\") != -1) {
					return saveForm.FileName;
				}
				// имя файла уже начинается с начального каталога
				if (saveForm.FileName.ToLower().IndexOf(saveForm.InitialDirectory.ToLower()) == 0) {
					return saveForm.FileName;
				}
				string mbs = "";
				// Add a separator only when the folder does not already end in one, so "C:\Out\"
				// does not become "C:\Out\\a.txt".
				if (saveForm.InitialDirectory.Length > 0
				&& saveForm.InitialDirectory[saveForm.InitialDirectory.Length - 1] != '\\')
				{
					mbs = "\\";
				}
				return saveForm.InitialDirectory + mbs + saveForm.FileName;
			}
			set {
				// A bare name replaces only the file name and leaves InitialDirectory as it was.
				if (value.IndexOf("\\") == -1) {
					saveForm.FileName = value;
					return;
				}
				// A path that FileInfo rejects throws here and is swallowed, so the dialog keeps
				// its previous folder and name.
				try {
					FileInfo fi = new FileInfo(value);
					// The path is split so the dialog opens in its folder with just the name
					// filled in, while the getter joins them again.
					saveForm.InitialDirectory = fi.DirectoryName;
					saveForm.FileName = fi.Name;
				} catch {
				}
			}
		}

		public string InitialDirectory {
			get {
				return saveForm.InitialDirectory;
			}
			set {
				saveForm.InitialDirectory = value;
			}
		}

		public string Filter {
			get {
				return saveForm.Filter;
			}
			set {
				saveForm.Filter = value;
			}
		}

		public int FilterIndex {
			get {
				return saveForm.FilterIndex;
			}
			set {
				saveForm.FilterIndex = value;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion


	}
}
