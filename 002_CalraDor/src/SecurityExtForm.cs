/*
 * Shows an 18-character code produced by State.ExtGen and collects an 18-character reply typed
 * into three 6-character boxes. Each box upper-cases its text, and the first two hand focus to the
 * next box once they are full. Every edit re-runs Check, which joins the boxes and enables OK only
 * when State.ExtGen returns 0 for the joined string. Clicking OK calls ExtGen again with its third
 * flag false, and on 0 closes the form with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo.Direct.Common;

namespace CalraDor
{
	public class SecurityExtForm : TouchRealForm
	{
		#region VELRETOR Variables
		/// <summary>
		/// Set on the first paint so that focus is sent to the first box only once.
		/// </summary>
		private bool		bPaint = false;

		private VELRETORLabel 		velretorLabel1;
		private NumericTextBox 	numericTextBox3;
		private NumericTextBox 	numericTextBox2;
		private NumericTextBox 	numericTextBox1;
		private VELRETORButton 		btn_OK;

		#endregion


		public SecurityExtForm()
		{
			// Требуется для поддержки конструктора форм Windows.Forms
			InitializeComponent();

			// Инициализация переменных


			this.captionBar.Text	= ResourceMain.Security_lAddTime;
			this.CloseReally		= true;
			this.captionBar.Visible		= true;
			this.captionBar.MoveBtnVisible	= false;

			this.SetMultiChannel= false;
			this.MultiChannel	= false;
			this.AutoDrawCaption= false;

			numericTextBox1.AllEnabled	= true;
			numericTextBox2.AllEnabled	= true;
			numericTextBox3.AllEnabled	= true;
			velretorLabel1.BackColor			= ClientPanel.BackColor;
			numericTextBox1.MaxLength	= 6;
			numericTextBox2.MaxLength	= 6;
			numericTextBox3.MaxLength	= 6;

			// Buffer of 18 characters that ExtGen fills through ref.
			string			stFull= "000000000000000000";
			int		l;

			l	= State.ExtGen(ref	stFull, false, false);
			// Dashes are added only when ExtGen returns 0: i=1 inserts at 6 and i=2 at 13, so the
			// 18 characters show as three groups of 6, like "AAAAAA-BBBBBB-CCCCCC".
			if( l == 0 )
				for(int i=1; i<3; i++)
					stFull	= stFull.Insert(i*6+(i-1),"-");

			velretorLabel1.Text		= stFull;
			btn_OK.Enabled		= false;
		}

		#region VELRETOR Events

		protected override void OnPaint(PaintEventArgs e)
		{
			if( bPaint == false )
			{
				bPaint	= true;
				numericTextBox1.Focus();
			}
			base.OnPaint (e);
		}

		#endregion


		#region Windows Controls Events

		private void numericTextBox1_TextChanged(object sender, EventArgs e)
		{
			numericTextBox1.Text	= numericTextBox1.Text.ToUpper();
			// Reassigning Text can move the caret, so it is put back at the end to let typing
			// continue.
			numericTextBox1.Select(numericTextBox1.Text.Length, 0);
			numericTextBox1.ScrollToCaret();
			if( numericTextBox1.Text.Length == 6 )
			{
				numericTextBox2.Focus();
				// Check needs all three boxes to be full, so this is true only if the other boxes
				// were already filled.
				btn_OK.Enabled	= Check();
			}
			else
				btn_OK.Enabled	= false;
		}
		private void numericTextBox2_TextChanged(object sender, EventArgs e)
		{
			numericTextBox2.Text	= numericTextBox2.Text.ToUpper();
			numericTextBox2.Select(numericTextBox2.Text.Length, 0);
			if( numericTextBox2.Text.Length == 6 )
			{
				numericTextBox3.Focus();
				btn_OK.Enabled	= Check();
			}
			else
				btn_OK.Enabled	= false;
		}

		private void numericTextBox3_TextChanged(object sender, EventArgs e)
		{
			try
			{
				numericTextBox3.Text= numericTextBox3.Text.ToUpper();
				numericTextBox3.Select(numericTextBox3.Text.Length, 0);
				btn_OK.Enabled		= Check();
			}
			catch{}
		}
		#endregion

		/// <summary>
		/// Returns true only when each box holds exactly 6 characters and ExtGen returns 0 for
		/// their joined text; any exception counts as false.
		/// </summary>
		bool Check()
		{
			try
			{
				if( numericTextBox1.Text.Length == 6 && numericTextBox2.Text.Length == 6 && numericTextBox3.Text.Length == 6 )
				{
					string	stFull= numericTextBox1.Text + numericTextBox2.Text + numericTextBox3.Text;
					if( State.ExtGen(ref	stFull, true, true) == 0 )
						return true;
					return false;
				}
				else
					return false;
			}
			catch
			{
				return false;
			}
		}

		private void velretorButton1_Click(object sender, EventArgs e)
		{
			if( numericTextBox1.Text.Length == 6 && numericTextBox2.Text.Length == 6 && numericTextBox3.Text.Length == 6 )
			{
				string	stFull= numericTextBox1.Text + numericTextBox2.Text + numericTextBox3.Text;
				// Unlike Check, this call passes false as the third flag; a nonzero result
				// disables OK until the next edit re-runs Check.
				if( State.ExtGen(ref	stFull, true, false) == 0 )
				{
					this.DialogResult	= DialogResult.OK;
					Close();
				}
				else
					btn_OK.Enabled	= false;
			}
			else
				btn_OK.Enabled	= false;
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
			base.Dispose( disposing );
		}



		#region Windows Forms Designer generated code
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The three boxes sit side by side at y=44 with OK below them, and the TextChanged and
		/// Click handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.velretorLabel1 = new TelmeDor.VELRETORLabel();
			this.numericTextBox1 = new TelmeDor.NumericTextBox();
			this.numericTextBox2 = new TelmeDor.NumericTextBox();
			this.numericTextBox3 = new TelmeDor.NumericTextBox();
			this.btn_OK = new TelmeDor.VELRETORButton();
			this.ClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.captionBar.Size = new System.Drawing.Size(215, 22);
			this.captionBar.Text = "SecurityExtForm";
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.btn_OK);
			this.ClientPanel.Controls.Add(this.numericTextBox3);
			this.ClientPanel.Controls.Add(this.numericTextBox2);
			this.ClientPanel.Controls.Add(this.numericTextBox1);
			this.ClientPanel.Controls.Add(this.velretorLabel1);
			this.ClientPanel.Size = new System.Drawing.Size(215, 107);
			// 
			// velretorLabel1
			// 
			this.velretorLabel1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
			this.velretorLabel1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.velretorLabel1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.velretorLabel1.Location = new System.Drawing.Point(3, 6);
			this.velretorLabel1.MultiLine = false;
			this.velretorLabel1.Name = "velretorLabel1";
			this.velretorLabel1.ScrollEnable = false;
			this.velretorLabel1.Size = new System.Drawing.Size(209, 23);
			this.velretorLabel1.TabIndex = 0;
			this.velretorLabel1.Text = "velretorLabel1";
			this.velretorLabel1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
			this.velretorLabel1.VisibleAllText = true;
			// 
			// numericTextBox1
			// 
			this.numericTextBox1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.numericTextBox1.Location = new System.Drawing.Point(5, 44);
			this.numericTextBox1.Name = "numericTextBox1";
			this.numericTextBox1.Size = new System.Drawing.Size(65, 20);
			this.numericTextBox1.TabIndex = 1;
			this.numericTextBox1.TextChanged += new System.EventHandler(this.numericTextBox1_TextChanged);
			// 
			// numericTextBox2
			// 
			this.numericTextBox2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.numericTextBox2.Location = new System.Drawing.Point(76, 44);
			this.numericTextBox2.Name = "numericTextBox2";
			this.numericTextBox2.Size = new System.Drawing.Size(65, 20);
			this.numericTextBox2.TabIndex = 3;
			this.numericTextBox2.TextChanged += new System.EventHandler(this.numericTextBox2_TextChanged);
			// 
			// numericTextBox3
			// 
			this.numericTextBox3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.numericTextBox3.Location = new System.Drawing.Point(147, 44);
			this.numericTextBox3.Name = "numericTextBox3";
			this.numericTextBox3.Size = new System.Drawing.Size(65, 20);
			this.numericTextBox3.TabIndex = 4;
			this.numericTextBox3.TextChanged += new System.EventHandler(this.numericTextBox3_TextChanged);
			// 
			// btn_OK
			// 
			this.btn_OK.BorderColor = System.Drawing.SystemColors.GrayText;
			this.btn_OK.BorderRounded = true;
			this.btn_OK.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.BallRise;
			this.btn_OK.ButtonState = TelmeDor.VELRETORButton.tButtonState.MenuButton;
			this.btn_OK.CaptureFocus = true;
			this.btn_OK.EnableBeepByDown = false;
			this.btn_OK.EnableStay = false;
			this.btn_OK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btn_OK.GlyphImage = null;
			this.btn_OK.ImageChangeClick = true;
			this.btn_OK.ImageChecked = false;
			this.btn_OK.ImageFromTwoBitmap = false;
			this.btn_OK.ImageNextText = false;
			this.btn_OK.ImageZoomFit = false;
			this.btn_OK.Inactiv = false;
			this.btn_OK.InactivVisible = false;
			this.btn_OK.Location = new System.Drawing.Point(64, 70);
			this.btn_OK.Multiline = false;
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.btn_OK.Size = new System.Drawing.Size(87, 28);
			this.btn_OK.TabIndex = 5;
			this.btn_OK.Text = "OK";
			this.btn_OK.VisibleFocus = true;
			this.btn_OK.Click += new System.EventHandler(this.velretorButton1_Click);
			// 
			// SecurityExtForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(219, 133);
			this.ClientSizeMain = new System.Drawing.Size(215, 107);
			this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "SecurityExtForm";
			this.Text = "Extend";
			this.ClientPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
