/*
 * Shows a horizontal row of text items, each a separate child control placed right after the
 * previous one. Double-clicking an item whose text is a number scrolls the owning form's active
 * ladder to that vertical position.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MelbeDor
{
	public class CrossReference : UserControl
	{
		/// <summary>
		/// X position where the next item starts; ClearItems resets it to 0.
		/// </summary>
		private int lastPos;
		private System.ComponentModel.IContainer components;

		public CrossReference()
		{
			InitializeComponent();
		}
		public void ClearItems()
		{
			Controls.Clear(); 
			lastPos=0;
		}

		public void AddItem(string s)
		{
			// Every item after the first is prefixed with ", ", which the double-click handler
			// strips again.
			if(Controls.Count>0 ) s = ", "+s;

			CrossReferenceItem item = new CrossReferenceItem(s);

			// Each item is sized to its measured text width, and lastPos advances by that width.
			Graphics g = CreateGraphics();
			SizeF sf=g.MeasureString(s, Font);
			g.Dispose();

			item.Location = new Point(lastPos, 0);
			item.Size = new Size((int)(sf.Width), (int)(sf.Height));
			lastPos+=(int)(sf.Width);

			Controls.Add(item);
			this.Refresh();
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose(); 
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		}
		#endregion
	}

	public class CrossReferenceItem : UserControl
	{
		string fText;

		public CrossReferenceItem(string s)
		{
			fText = s;
			DoubleClick+=CrossReferenceItem_DoubleClick;
		}

		private void CrossReferenceItem_DoubleClick(object sender, EventArgs e)
		{
			string s=fText;
			// Drops the ", " prefix. Text that does not parse as an integer makes the double-click
			// do nothing.
			if(fText[0]==',') s=fText.Substring(2);
			int i=0;
			try {i=Convert.ToInt32(s);}
			catch{return;}
			((PlcForm)Parent.Parent).ActiveLadder.AutoScrollPosition= new Point(0, i);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(this.BackColor);

			SolidBrush sb=new SolidBrush(Color.Black);
			e.Graphics.DrawString(fText, Font, sb, 0, 0);
			sb.Dispose();

			base.OnPaint (e);
		}
	}
}
