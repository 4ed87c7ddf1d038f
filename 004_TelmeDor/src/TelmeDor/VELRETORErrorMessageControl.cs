/*
 * Shows a list of messages keyed by number in a drop-down-only combo box that fills the control,
 * and looks up each message text in a resource manager. An ArrayList of ids is kept at the same
 * indexes as the combo items, so every add, replace and remove touches both lists at the same
 * position, and SelectedItemID maps the selected row back to its id. Layout keeps the combo
 * vertically centred whenever the size or font changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Data;

namespace TelmeDor
{
	public class VELRETORErrorMessageControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Last size handled by OnResize. Starting at zero means the first real resize counts as a
		/// change.
		/// </summary>
		int			oldWidth = 0;
		int			oldHeight = 0;
		/// <summary>
		/// Ids in the same order as the combo items. An id appears once at most, because AddItem
		/// replaces an existing entry instead of appending it again.
		/// </summary>
		ArrayList	idList;
		protected	ResourceManager resourceManager;

		private System.Windows.Forms.ComboBox comboBoxMessage;

		/// <summary>
		/// 必要なデザイナ変数。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public VELRETORErrorMessageControl() : base()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
			// DropDownList stops typing, so the items change only through Add, Remove and
			// ClearMessageAll.
			comboBoxMessage.DropDownStyle = ComboBoxStyle.DropDownList;

			idList = new ArrayList();
			resourceManager = ResourceTest.ResourceManager;

			// Forwards keys pressed in the inner combo as this control's own KeyDown.
			comboBoxMessage.KeyDown += new KeyEventHandler(comboBoxMessage_KeyDown);
		}

		private void comboBoxMessage_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		public System.Resources.ResourceManager MainResourceManager
		{
			get
			{
				return resourceManager;
			}
			set
			{
				// Null is ignored and the current manager is kept.
				if( value != null )
				{
					resourceManager = value;
				}
			}
		}

		public int Count{get {return idList.Count;}}
		public string SelectedItem{get{return comboBoxMessage.SelectedItem.ToString();}}
		public int SelectedItemID
		{
			get
			{
				// Gives -1 when nothing is selected, otherwise the id at the selected row. For
				// example, rows for ids 7 and 3 with row 1 selected give 3.
				int rtid = comboBoxMessage.SelectedIndex;
				if( rtid != -1 )
				{
					rtid = (int)idList[rtid];
				}
				return rtid;
			}
		}

		public void ClearMessageAll()
		{
			comboBoxMessage.Items.Clear();
			idList.Clear();
		}
		public void MessageNext()
		{
			if( comboBoxMessage.Items.Count > 0 )
			{
				// Wraps around: with three items, index 2 goes to 0. With nothing selected (-1),
				// this branch moves to 0.
				if( comboBoxMessage.SelectedIndex < comboBoxMessage.Items.Count-1 )
				{
					comboBoxMessage.SelectedIndex++;
				}
				else
				{
					comboBoxMessage.SelectedIndex = 0;
				}
			}
		}
		public void MessagePrevious()
		{
			if( comboBoxMessage.Items.Count > 0 )
			{
				// From index 0, or from -1 when nothing is selected, it jumps to the last item.
				if( comboBoxMessage.SelectedIndex > 0 )
				{
					comboBoxMessage.SelectedIndex--;
				}
				else
				{
					comboBoxMessage.SelectedIndex = comboBoxMessage.Items.Count-1;
				}
			}
		}
		private void AddItem(int id, string strMessage, DateTime dateTime)
		{
			// For a known id, the new text is inserted after the old row and the old row is then
			// removed, so the row is replaced in place and idList is unchanged. Either way the
			// first row ends up selected.
			int index = idList.IndexOf(id);
			if( index != -1 )
			{
				comboBoxMessage.Items.Insert(index+1,id.ToString()+":"+strMessage + " - " + dateTime.ToString());
				comboBoxMessage.Items.RemoveAt(index);
				comboBoxMessage.SelectedIndex = 0;
			}
			else
			{
				idList.Add(id);
				comboBoxMessage.Items.Add(id.ToString()+":"+strMessage + " - " + dateTime.ToString());
				comboBoxMessage.SelectedIndex = 0;
			}
		}
		public void Add(int id, DateTime dateTime)
		{
			string rtstr = null;
			if( resourceManager != null )
			{
				// The key is "C" plus the id, so id 12 reads "C12". If the text or the manager is
				// missing, nothing is added.
				rtstr = resourceManager.GetString("C"+id);
			}
			if( rtstr != null )
			{
				AddItem( id, rtstr, dateTime );
			}
		}
		public void Add(int id, DateTime dateTime, double dbValue)
		{
			string rtstr = null;
			// Unlike the other overload, this one adds an entry even when no text is found, and
			// the entry shows a single space.
			string strMessage = " ";
			if( resourceManager != null )
			{
				rtstr = resourceManager.GetString("C"+id);
			}
			if( rtstr != null )
			{
				try
				{
					strMessage = string.Format(rtstr, dbValue);
				}
				catch
				{
					// If formatting with dbValue throws, the unformatted text is shown.
					strMessage = rtstr;
				}
			}
			AddItem( id, strMessage, dateTime );
		}
		public void Remove(int id)
		{
			// Removes at the same index from both lists so they stay aligned, then selects the
			// first remaining row. An unknown id is ignored.
			int index = idList.IndexOf(id);
			if( index != -1 )
			{
				idList.RemoveAt(index);
				comboBoxMessage.Items.RemoveAt(index);
				if( idList.Count != 0 )
				{
					comboBoxMessage.SelectedIndex = 0;
				}
			}
		}

		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				// On CE the font is applied only when its name, size or style differs. Elsewhere
				// it is always applied. In both cases the control grows to the combo's height and
				// the combo is re-centred.
				if( Config.GetPlatformCE )
				{
					if( base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style )
					{
						base.Font = value;
						comboBoxMessage.Font = value;
						if( this.Height < comboBoxMessage.Height )
						{
							this.Height = comboBoxMessage.Height;
						}
						ComboBoxLocation();
					}
				}
				else
				{
					base.Font = value;
					comboBoxMessage.Font = value;
					if( this.Height < comboBoxMessage.Height )
					{
						this.Height = comboBoxMessage.Height;
					}
					ComboBoxLocation();
				}
			}
		}
		private void ComboBoxLocation()
		{
			// For example, a control height of 30 and a combo height of 23 give y = 3. A combo
			// taller than the control sits at y = 0.
			int y = this.Height - comboBoxMessage.Height;
			if(y < 0 ){y = 0;}
			y /= 2;
			comboBoxMessage.Location = new Point(0,y);
		}

		protected override void OnResize(EventArgs e)
		{
			// Runs only on a real size change, and only then raises base.OnResize.
			if(oldWidth != this.Width || oldHeight != this.Height)
			{
				oldWidth = this.Width;
				oldHeight = this.Height;
				comboBoxMessage.Size = new Size(this.Width,this.Height);
				ComboBoxLocation();
				base.OnResize(e);
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBoxMessage = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// comboBoxMessage
			// 
			this.comboBoxMessage.Location = new System.Drawing.Point(0, 0);
			this.comboBoxMessage.Name = "comboBoxMessage";
			this.comboBoxMessage.Size = new System.Drawing.Size(150, 23);
			this.comboBoxMessage.TabIndex = 0;
			// 
			// VELRETORErrorMessageControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.comboBoxMessage);
			this.Name = "VELRETORErrorMessageControl";
			this.Size = new System.Drawing.Size(150, 23);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
