/*
 * Dialog that lists PLC symbols in Symbolic, Value and Symbol Remark columns and returns the
 * chosen row through Picked, phys and remark once OK sets DialogResult.OK. The constructor taking
 * a LadderDiagramCtrl fills the list from its program's SymbolicView, while the parameterless one
 * walks CPlcSymbTable directly. Static fields carry column widths, position and size from one
 * instance to the next: PickForm_Closing stores them and the constructors apply them. OnLoad
 * preselects the row matching any Picked value set before the dialog is shown. Edit passes the
 * selected name to EditSymbolEvent subscribers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PlcSymb;
using TelmeDor;
using CalraDor;

namespace MelbeDor
{
	/// <summary>
	/// Summary description for PickForm.
	/// </summary>
	public class PickForm : AcceptForm
	{
		private System.ComponentModel.IContainer components;
		private CancelAcceptButton OKButton;
		private CancelAcceptButton CancelBut;

		/// <summary>
		/// Start at -1, which a ListView column treats as sizing to its widest item, until a closed
		/// instance stores real widths.
		/// </summary>
		public static int h1Width	= -1;
		public static int h2Width	= -1;
		public static int h3Width	= -1;
		public static int LocX		= -1;
		public static int LocY		= -1;
		public static int pWidth	= -1;
		public static int pHeight	= -1;

		public string Picked = "";
		public string phys = "";
		public string remark = "";
		private System.Windows.Forms.ColumnHeader h1 = new ColumnHeader();
		private System.Windows.Forms.ColumnHeader h2 = new ColumnHeader();
		private System.Windows.Forms.ColumnHeader h3 = new ColumnHeader();
		private SymbolicListView SymView;
		private System.Windows.Forms.Button EditButton;

		public PickForm(LadderDiagramCtrl ldc)
		{
			InitializeComponent();
			this.AcceptButton = OKButton;
			this.CancelButton = CancelBut;
			this.CloseReally = true;
            this.MoveEnabled = true;
            this.captionBar.MoveBtnVisible = true;

			SymView.View = View.Details;
			SymView.FullRowSelect = true;
			h1.Text = "Symbolic";
			h2.Text = "Value";
			h3.Text = "Symbol Remark";

			SymView.Columns.Add(h1);
			SymView.Columns.Add(h2);
			SymView.Columns.Add(h3);

			SymView.Columns[0].Width=h1Width;
			SymView.Columns[1].Width=h2Width;
			SymView.Columns[2].Width=h3Width;

			ldc.PlcProgram.SymbolicView.FillPickformList(SymView);
			
			CloseReally = true;
			// The PC variant drops the touch caption bar for a normal sizable, bordered window and
			// shrinks by the menu bar height; otherwise the touch style is applied.
			if (PlcForm.PCVersion)
			{
				this.isTouchForm = false;
				this.Controls.Remove(captionBar);
				ClientPanel.Dock = DockStyle.Fill;
				ClientPanel.BackColor = System.Drawing.SystemColors.Control;
				this.FormBorderStyle = FormBorderStyle.Sizable;
				OffsetSoftkeyHeight = -4;
				OffsetStatusHeight = -4;
				this.ControlBox = true;
				this.MinimizeBox = false;
				this.MaximizeBox = false;
				this.XPLocationExamine = false;

				//SetSize
				this.Height = this.Height - CalraDor.Display.MenuBarHeight;
			}
			else
			{
				this.SetFormStyle();
			}
			// Restores the saved bounds only after a previous instance has stored them; a saved
			// position with a negative coordinate is not restored.
			if(LocX > -1 && LocY > -1 && pWidth > 0 && pHeight > 0)
			{
				Location = new Point(LocX,LocY);
				Size = new Size(pWidth, pHeight);
			}
		}

		public PickForm()
		{
			InitializeComponent();
			this.AcceptButton = OKButton;
			this.CancelButton = CancelBut;
			this.CloseReally = true;
			this.MoveEnabled = true;
            this.captionBar.MoveBtnVisible = true;

			SymView.View = View.Details;
			SymView.FullRowSelect = true;
			h1.Text = "Symbolic";
			h2.Text = "Value";
			h3.Text = "Symbol Remark";

			SymView.Columns.Add(h1);
			SymView.Columns.Add(h2);
			SymView.Columns.Add(h3);

			SymView.Columns[0].Width=h1Width;
			SymView.Columns[1].Width=h2Width;
			SymView.Columns[2].Width=h3Width;

			// GetBySymbInit resets the table cursor, then GetBySymbNext fills the same tps by ref
			// for each entry until it returns false; BeginUpdate and EndUpdate hold repainting
			// until all rows are in.
			tPlcSymb tps = new tPlcSymb(CPlcSymbTable.PlcSymbTable);
			CPlcSymbTable.PlcSymbTable.GetBySymbInit();
			SymView.BeginUpdate();
			while ( CPlcSymbTable.PlcSymbTable.GetBySymbNext(ref tps) )
			{
				SymView.AddItems(tps);
			}
			SymView.EndUpdate();
			
			if (PlcForm.PCVersion)
			{
				this.isTouchForm = false;
				this.Controls.Remove(captionBar);
				ClientPanel.Dock = DockStyle.Fill;
				ClientPanel.BackColor = System.Drawing.SystemColors.Control;
				this.FormBorderStyle = FormBorderStyle.Sizable;
				OffsetSoftkeyHeight = -4;
				OffsetStatusHeight = -4;
				this.ControlBox = true;
				this.MinimizeBox = false;
				this.MaximizeBox = false;
				this.XPLocationExamine = false;
				this.CloseReally = true;

				//SetSize
				this.Height = this.Height - CalraDor.Display.MenuBarHeight;
			}
			else
			{
				this.SetFormStyle();
			}
			if(LocX > -1 && LocY > -1 && pWidth > 0 && pHeight > 0)
			{
				Location = new Point(LocX,LocY);
				Size = new Size(pWidth, pHeight);
			}
		}

		public override void SetFormStyle()
		{
			base.SetFormStyle();
			this.SetMyFormStyle();
		}
		private void SetMyFormStyle()
		{
			this.SuspendLayout();
			
			this.ResumeLayout();
		}
		public override void SetControlsColor()
		{
			// base.SetControlsColor runs only on the touch variant.
			if(!PlcForm.PCVersion)
			{
				base.SetControlsColor();
			}
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			if(this.Picked != null && this.Picked.Length > 0)
			{
				SymView.BeginUpdate();
				try
				{
					// A dot in Picked means it is matched against the Value column; otherwise
					// everything from the first comma on is cut and the Symbolic column is
					// searched, so "Motor1,2" looks for "Motor1".
					int itm=0;
					if(Picked.IndexOf(".") > -1)
						itm=1;
					else
					{
						itm = this.Picked.IndexOf(",");
						if(itm > -1)
							Picked = Picked.Substring(0, itm);
						itm = 0;
					}
					
					this.SymView.FullRowSelect = true;
					
					// Only the first matching row is selected and scrolled into view; with no
					// match nothing is selected.
					for(int i=0;i<SymView.Items.Count;i++)
					{
						if(SymView.Items[i].SubItems[itm].Text == this.Picked)
						{
							SymView.Items[i].Focused = true;
							SymView.Items[i].Selected = true;
							SymView.FocusedItem = SymView.Items[i];
							SymView.EnsureVisible(i);
							SymView.Select();
							break;
						}
					}
				}
				catch{}
				// Exceptions from the search are swallowed above, so EndUpdate still balances
				// BeginUpdate.
				SymView.EndUpdate();
			}
		}
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			// Paired with the false call in PickForm_Closing.
			VELRETOREventClass.EventShowHideTextboxFire(null, true, true);
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// Without exactly one selected row the click is ignored and the dialog stays open.
			if(SymView.SelectedIndices.Count != 1)
				return;

			ListViewItem lvi = SymView.Items[SymView.SelectedIndices[0]];
			Picked = lvi.SubItems[0].Text;
			phys = lvi.SubItems[1].Text;
			remark = lvi.SubItems[2].Text;

			this.DialogResult = DialogResult.OK;
		
			this.Close();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.OKButton = new MelbeDor.CancelAcceptButton();
            this.CancelBut = new MelbeDor.CancelAcceptButton();
            this.SymView = new MelbeDor.SymbolicListView();
            this.EditButton = new System.Windows.Forms.Button();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 10F);
            this.captionBar.Size = new System.Drawing.Size(456, 22);
            this.captionBar.Text = "PickForm";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.EditButton);
            this.ClientPanel.Controls.Add(this.SymView);
            this.ClientPanel.Controls.Add(this.CancelBut);
            this.ClientPanel.Controls.Add(this.OKButton);
            this.ClientPanel.Size = new System.Drawing.Size(456, 294);
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.OKButton.Location = new System.Drawing.Point(11, 260);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(72, 26);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelBut
            // 
            this.CancelBut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CancelBut.Location = new System.Drawing.Point(98, 260);
            this.CancelBut.Name = "CancelBut";
            this.CancelBut.Size = new System.Drawing.Size(72, 26);
            this.CancelBut.TabIndex = 1;
            this.CancelBut.Text = "Cancel";
            this.CancelBut.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // SymView
            // 
            this.SymView.Activation = System.Windows.Forms.ItemActivation.TwoClick;
            this.SymView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SymView.Location = new System.Drawing.Point(0, 0);
            this.SymView.Name = "SymView";
            this.SymView.Size = new System.Drawing.Size(456, 249);
            this.SymView.TabIndex = 2;
            this.SymView.View = System.Windows.Forms.View.Details;
            this.SymView.ItemActivate += new System.EventHandler(this.SymView_ItemActivate);
            this.SymView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.SymView_ColumnClick);
            // 
            // EditButton
            // 
            this.EditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.EditButton.Location = new System.Drawing.Point(372, 260);
            this.EditButton.Name = "EditButton";
            this.EditButton.Size = new System.Drawing.Size(72, 26);
            this.EditButton.TabIndex = 3;
            this.EditButton.Text = "Edit";
            this.EditButton.Click += new System.EventHandler(this.EditButton_Click);
            // 
            // PickForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(460, 320);
            this.ClientSizeMain = new System.Drawing.Size(456, 294);
            this.Name = "PickForm";
            this.Text = "PickForm";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PickForm_Closing);
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;

			this.Close();
		}

		private void SymView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Column 0 switches to ShowBySymb and column 1 to ShowByPhys; clicks on the remark
			// column do nothing.
			switch(e.Column)
			{
				case 0:
					SymView.ShowBySymb();
					break;
				case 1:
					SymView.ShowByPhys();
					break;
				default:
					break;
			}
		}

		private void PickForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Saves the bounds and column widths into the static fields so the next PickForm opens
			// with the same layout.
			pWidth = this.Width;
			pHeight = this.Height;
			LocX=Location.X;
			LocY=Location.Y;
			VELRETOREventClass.EventShowHideTextboxFire(null, false, true);

			h1Width=SymView.Columns[0].Width;
			h2Width=SymView.Columns[1].Width;
			h3Width=SymView.Columns[2].Width;
		}
		
		public delegate void EditSymbolDel(string name);
		public event EditSymbolDel EditSymbolEvent;

		private void EditButton_Click(object sender, System.EventArgs e)
		{
			// Only a single selection is forwarded, and only if a handler is subscribed.
			if(SymView.SelectedIndices.Count != 1)
				return;
			if(this.EditSymbolEvent != null)
			{
				this.EditSymbolEvent(SymView.Items[SymView.SelectedIndices[0]].SubItems[0].Text);
			}
		}

		private void SymView_ItemActivate(object sender, System.EventArgs e)
		{
			// Activating a row acts like OK, returning that row and closing the dialog.
			this.OKButton_Click(sender,e);
		}
	}
}
