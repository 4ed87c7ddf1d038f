/*
 * Runs a modal VELRETORFontForm and records the font the user confirms. Each ShowDialog call
 * disposes the previous form and builds a new one for the current owner. Only the latest form
 * stays alive, until the next call or Dispose.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelmeDor
{
	/// <summary>
	/// Wraps VELRETORFontForm as a component. The owner is a form or a panel, never both.
	/// FontSelect keeps the chosen font between calls.
	/// </summary>
	public class VELRETORFontDialog : System.ComponentModel.Component
	{
		VELRETORFontForm	fontForm = null;
		VELRETORFormBase parentForm = null;
		VELRETORFormPanelBase parentPanel = null;

		/// <summary>
		/// Updated only when the dialog returns OK. Cancel keeps the previous choice.
		/// </summary>
		private	System.Drawing.Font		selectFont = null;

		private System.ComponentModel.IContainer components = null;

		public	System.Drawing.Font	FontSelect
		{
			get
			{
				return selectFont;
			}
			set
			{
				selectFont = value;
			}
		}

		public VELRETORFontDialog()
		{
			InitializeComponent();
		}

		public VELRETORFontDialog(System.ComponentModel.IContainer container)
		{
			///
			/// Windows フォーム コンポーネント サポートに必要です。
			///
			container.Add(this);
			InitializeComponent();
		}
		public VELRETORFontDialog(VELRETORFormBase ParentForm)
		{
			InitializeComponent();
			parentForm = ParentForm;
			parentPanel = null;
		}
		public VELRETORFontDialog(VELRETORFormPanelBase ParentPanel)
		{
			InitializeComponent();
			parentForm = null;
			parentPanel = ParentPanel;
		}

		/// 
		/// 使用されているリソースに後処理を実行します。
		/// 
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			// Also drops the owner references and disposes the last font form, which ShowDialog
			// leaves alive after it closes.
			if( disposing )
			{
				parentForm = null;
				parentPanel = null;
				if( fontForm != null )
				{
					fontForm.Dispose();
				}
				fontForm = null;
			}
			base.Dispose( disposing );
		}

		public DialogResult ShowDialog()
		{
			if( fontForm != null )
			{
				fontForm.Dispose();
			}
			DialogResult rt = DialogResult.Cancel;
			if( parentForm != null )
			{
				fontForm = new VELRETORFontForm( parentForm );
				rt = fontForm.ShowDialog();
				if( rt == DialogResult.OK )
				{
					selectFont = fontForm.GetFont;
				}
				// Once the modal form closes, the owner is shown again unless it reports that it
				// is disposed.
				if( parentForm != null && ! parentForm.DisposedForm )
				{
					parentForm.ShowWindow();
				}
			}
			else
			{
				fontForm = new VELRETORFontForm( parentPanel );
				// Only an ownerless dialog preloads the stored font into the form. With a panel
				// owner, the stored font is not passed in.
				if( parentPanel == null )
				{
					fontForm.SetFont = selectFont;
				}
				rt = fontForm.ShowDialog();
				if( rt == DialogResult.OK )
				{
					selectFont = fontForm.GetFont;
				}
				if( parentPanel != null&& ! parentPanel.DisposedForm )
				{
					parentPanel.ShowWindow();
				}
			}
			return rt;
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
