/*
 * Window that hosts a LadderComp built from the given file name and PC flag. The ladder is docked
 * to fill the form, and its caption is copied into this window's title bar.
 */
using System.Drawing;
using PlcSymb;
using System.ComponentModel;
using System.Windows.Forms;
using TelmeDor;

namespace MelbeDor
{
	/// <summary>
	/// CompareForm の概要の説明です。
	/// </summary>
	public class CompareForm : VELRETORForm
	{
		private bool bPaint;
		private LadderComp ladder;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public CompareForm(string initFileName, bool iPCVersion)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			CloseReally = true;	// フォームを閉じる
			MaximizeBox = true; // ウインドウ最大化指示

			// ladder クラスはタッチフォームです
			ladder = new LadderComp (initFileName, iPCVersion);

			ladder.XPLocationExamine = false;
			ladder.Dock = DockStyle.Fill;
			ladder.Visible = true;
			Controls.Add(ladder);

		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// bPaint makes the title copy happen once, on the first paint, which comes after the
			// constructor has created and added the ladder.
			if (!bPaint)
			{
				bPaint = true;
				Text = ladder.Text;
			}
			base.OnPaint (e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CompareForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Name = "CompareForm";
			this.Text = "CompareForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
