/*
 * Draws a two-line header above a MultiListView: the top line shows disk space text, or a process
 * label, on the left and file and folder counts right-aligned, and the second line holds a row of
 * VELRETORColumnHeader column buttons. AddButton creates the buttons and hooks their events.
 * ReCalculateItems chains them left to right through GetItemLocation and stretches them to fill
 * the bar's width. Key events from the bar and its buttons go to the parent's item area, and Up or
 * Down without modifiers moves the parent's focused item. Header clicks that are not drags raise
 * ButtonClickEventValue.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace TelmeDor
{
	/// <summary>
	/// Summary description for HeaderBar.
	/// </summary>
	public class HeaderBar : UserControl
	{
		string strFileDir="";
		public int NumberMax;
		private int iDirwidth=0;
		private int oldWidth=-1, oldHeight=-1;
		private bool fAll=true;
		private SolidBrush brush;
		private SolidBrush brushBack=new SolidBrush(SystemColors.Control);
		private MultiListView theParent;
		private int buttonPos=0;
		private const int offset=4;
		private int lineHeight;
		private ulong freeBytesAvail=0;
		private ulong totalNumOfBytes=0;
		private ulong totalNumOfFreeBytes=0;
		private string strFreeSpace="0";
		private string strTotalSpace="0";
		private string strAllSpace;
		private int numberFile=0;
		private int numberFolder=0;
		private StringFormat sFormat=new StringFormat();
		private string strProcess="";
		private bool bReadProcess=false;
		private bool bPaint;
		public List<VELRETORColumnHeader> buttons=new List<VELRETORColumnHeader>();
		private bool setbymouse=false;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Measures "W" in the current font to get lineHeight, and makes the bar two lines plus
		/// padding tall; for example, lineHeight 13 gives 13*2+8 = 34. With no parent, key
		/// forwarding, column sizing and item-area moves are all skipped.
		/// </summary>
		public HeaderBar()
		{
			brush=new SolidBrush (ForeColor);
			InitializeComponent();
			sFormat.Alignment=StringAlignment.Far;
			Graphics g=this.CreateGraphics();
			lineHeight=Convert.ToInt32(g.MeasureString("W",Font).Height);
            g.Dispose();
			this.Height=lineHeight*2 +(offset*2);
			strAllSpace=DiskFreeSpace(strFreeSpace,strTotalSpace);
			strProcess=ResourceDirectory.ReadProcess;
			this.Click += new System.EventHandler(HeaderBar_Click);
			this.TabStop=true;
		}
		/// <summary>
		/// Same setup as the parameterless constructor, but it keeps the parent for forwarding and
		/// layout, and it leaves TabStop at its default.
		/// </summary>
		public HeaderBar(MultiListView Parent)
		{
			brush=new SolidBrush (ForeColor);
			InitializeComponent();
			theParent=Parent;
			sFormat.Alignment=StringAlignment.Far;
			Graphics g=this.CreateGraphics();
			lineHeight=Convert.ToInt32(g.MeasureString("W",Font).Height);
            g.Dispose();
			this.Height=lineHeight*2 +(offset*2);
			strAllSpace=DiskFreeSpace(strFreeSpace,strTotalSpace);
			strProcess=ResourceDirectory.ReadProcess;
			this.Click += new System.EventHandler(HeaderBar_Click);
		}
		/// <summary>
		/// The foreach casts every child control to VELRETORColumnHeader, so the bar must hold only
		/// header buttons or the loop throws.
		/// </summary>
		public void SetColors(Color HeaderBack, Color HeaderText, Color HeaderBorder){
			this.BackColor=HeaderBack;
			this.ForeColor=HeaderText;
			brush.Color=HeaderText;
			foreach(VELRETORColumnHeader c in this.Controls){
				c.BorderColor=HeaderBorder;
				c.BackColor=HeaderBack;
				c.ForeColor=HeaderText;
			}
		}
		private void HeaderBar_Click(object sender, System.EventArgs e)
		{
			this.Focus();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(theParent!=null && theParent.theItemArea!=null){
				theParent.theItemArea.OnKeyDownFromOutside(e);
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if(theParent!=null && theParent.theItemArea!=null){
				theParent.theItemArea.OnKeyUpFromOutside(e);
			}
			// Up and Down move the parent's focused item only when Alt, Control and Shift are all
			// released.
			if(!e.Alt && !e.Control && !e.Shift){
				if(e.KeyCode==Keys.Up && theParent!=null)theParent.FocusedItemUp();
				if(e.KeyCode==Keys.Down && theParent!=null)theParent.FocusedItemDown();
			}
			base.OnKeyUp(e);
		}
		/// <summary>
		/// Unless the handle is only being recreated, this unhooks every handler AddButton attached
		/// before disposing the buttons. After that, buttons and theParent are null.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e){
			// A recreated handle belongs to a control that lives on, so its brushes, format and
			// buttons must be kept.
			if(RecreatingHandle){base.OnHandleDestroyed(e);return;}
			if(sFormat!=null)sFormat.Dispose();
			sFormat=null;
			if(brush!=null)brush.Dispose();
			brush=null;
			if(brushBack!=null)brushBack.Dispose();
			brushBack=null;
			if(buttons!=null){
				foreach(VELRETORColumnHeader b in buttons){
					b.MouseUp -= new MouseEventHandler(newButton_MouseUp);
					b.MouseMove -= new MouseEventHandler(newButton_MouseMove);
					b.MouseDown -= new MouseEventHandler(newButton_MouseDown);
					b.KeyDown -= new KeyEventHandler(NewButton_KeyDown);
					b.KeyUp -= new KeyEventHandler(NewButton_KeyUp);
					b.Click -= new EventHandler(newButton_Click);
					b.GotFocus -= new EventHandler(NewButton_GotFocus);
					b.Dispose();
				}
				buttons.Clear();
			}
			buttons=null;
			theParent=null;
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// Unlike the two other byte properties, this one only stores the value and leaves the
		/// displayed text unchanged.
		/// </summary>
		public ulong NumberOfBytesFreeAvail
		{
			get{return freeBytesAvail;}
			set{
				if(freeBytesAvail!=value){
					freeBytesAvail=value;
				}
			}
		}
		/// <summary>
		/// The display strings are rebuilt only when the value changes, so setting the same total
		/// again costs nothing.
		/// </summary>
		public ulong NumberOfBytesTotal
		{
			get{return totalNumOfBytes;}
			set{
				if(totalNumOfBytes!=value){
					totalNumOfBytes=value;
					strTotalSpace=FromByteToKByte(value);
					strAllSpace=DiskFreeSpace(strFreeSpace,strTotalSpace);
				}
			}
		}
		/// <summary>
		/// Setting a count does not invalidate, so the new number shows at the next paint.
		/// </summary>
		public int NumberFile
		{
			get{return numberFile;}
			set{numberFile=value;}
		}
		public int NumberFolder
		{
			get{return numberFolder;}
			set{numberFolder=value;}
		}
		public ulong NumberOfBytesTotalFree
		{
			get{return totalNumOfFreeBytes;}
			set{
				if(totalNumOfFreeBytes!=value){
					totalNumOfFreeBytes=value;
					strFreeSpace=FromByteToKByte(value);
					strAllSpace=DiskFreeSpace(strFreeSpace,strTotalSpace);
				}
			}
		}
		/// <summary>
		/// Truncates to whole kilobytes, then walks the digits right to left and puts a space
		/// before every third digit; 5,000,000 bytes gives 4882, which gives "4 882". When the
		/// digit count is a multiple of three the result starts with a space, so 123456 gives " 123
		/// 456". Any value below 1024 gives "0".
		/// </summary>
		string FromByteToKByte(ulong number)
		{
			string numb=(number/1024).ToString();
			string str="";
			int cont=0;
			for(int iB= numb.Length;iB>0;iB--)
			{
				cont++;
				str=numb[iB-1]+str;
				if(cont %3==0)
				{
					str=" "+str;
				}
			}
			return str;
		}
		/// <summary>
		/// The resource template gets the free value as argument 0 and the total as argument 1.
		/// </summary>
		string DiskFreeSpace(string free, string all)
		{
			string strtmp=ResourceDirectory.DiskSizeFree;
			return string.Format(ResourceDirectory.DiskSizeFree,free,all);
		}
		/// <summary>
		/// False hides every child control except the first button.
		/// </summary>
		public bool All
		{
			get{return fAll;}
			set{
				fAll=value;
				if(fAll){
					foreach(Control b in this.Controls){
						b.Visible=true;
					}
				}else{
					foreach(Control b in this.Controls){
						b.Visible=false;
					}
					if(buttons!=null && buttons.Count>0 && buttons[0]!=null){
						buttons[0].Visible=true;
					}
				}
			}
		}
		/// <summary>
		/// Only setting true repaints, and any exception from Invalidate is swallowed.
		/// </summary>
		public bool ReadProcess
		{
			get{return bReadProcess;}
			set{
				bReadProcess=value;
				try{
					if(bReadProcess)Invalidate();
				}
				catch{}
			}
		}
		/// <summary>
		/// The brush is null after the handle is destroyed, so it is updated only when it still
		/// exists.
		/// </summary>
		public override Color ForeColor
		{
			get{return base.ForeColor;}
			set{
				base.ForeColor=value;
				if(brush!=null)brush.Color=value;
			}
		}
		/// <summary>
		/// On the CE platform a font equal in name, size and style is ignored; elsewhere every set
		/// re-measures. Each child becomes lineHeight+8 tall and the bar 2*(lineHeight+4), the same
		/// total as the constructors give.
		/// </summary>
		public override Font Font
		{
			get{return base.Font;}
			set{
                if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
                {
                    base.Font = value;
                    Graphics g = CreateGraphics();
                    lineHeight = Convert.ToInt32(g.MeasureString("W", value).Height);
                    g.Dispose();
                    foreach (Control c in Controls)
                    {
                        c.Font = value;
                        c.Height = lineHeight + (offset * 2);
                    }
                    Height = 2 * (lineHeight + offset);
                }
			}
		}
		/// <summary>
		/// Layout runs only when the size really changed. The item area is then moved so its top
		/// sits at the bar's bottom edge.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if(oldWidth!=Width || oldHeight!=Height){
				oldWidth=Width;
				oldHeight=Height;
				base.OnResize (e);
				ReCalculateItems();
                if (theParent != null && theParent.theItemArea!=null)
                {
                    if (theParent.theItemArea.Location.Y != Height)
                    {
                        theParent.theItemArea.Location = new System.Drawing.Point(0, Height);
                    }
                }
                Invalidate();
			}
		}
		/// <summary>
		/// Setting bPaint tells ReCalculateItems that a paint has happened, which changes how it
		/// fills spare width. In process mode the right text is "files/NumberMax", otherwise the
		/// counts template.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			bPaint=true;
			if(bReadProcess){
				strFileDir=numberFile + "/" + NumberMax;
			}else{
			strFileDir=string.Format(ResourceDirectory.DiskNumberFileDir,numberFile,numberFolder);
			}
			iDirwidth=Convert.ToInt32(e.Graphics.MeasureString(strFileDir,Font).Width)+2;
			if(bReadProcess){
				e.Graphics.DrawString(strProcess,Font,brush,5,0);
			}else{
				e.Graphics.DrawString(strAllSpace,Font,brush,5,0);
			}
			brushBack.Color=BackColor;
			// Clears a strip as wide as the right-hand text at the top right edge, so it paints
			// over whatever the left-hand text drew there.
			e.Graphics.FillRectangle(brushBack,Width-iDirwidth,0,iDirwidth,lineHeight);
			e.Graphics.DrawString(strFileDir,Font,brush,ClientSize.Width,0,sFormat);
			base.OnPaint (e);
		}
		/// <summary>
		/// For each column, finds the widest measured text among the parent's items: Text for
		/// column 0, SubItems[index] for the others, skipping rows with too few subitems. It adds
		/// the offset, only ever widens a column, and then places the columns one after another at
		/// y=lineHeight.
		/// </summary>
		private void RelocateButtons()
		{
			if(theParent!=null)
			{
				Graphics g=this.CreateGraphics();
				int pos=0;
				int maxWidth;
				int newWidth;
				foreach(Control c in this.Controls)
				{
					maxWidth=0;
					foreach(MultiListViewItem a in theParent.Items)
					{
						string str="";
						int index=this.Controls.IndexOf(c);
						bool okToContinue=true;
						if(index==0){
							str=a.Text;	
						}else if(index<a.SubItems.Count){
							str=a.SubItems[index];
						}else{
							okToContinue=false;
						}
						if(okToContinue)
						{
							newWidth=(int) g.MeasureString(str,Font).Width;
							if(newWidth>maxWidth){
								maxWidth=newWidth;
							}	
						}
					}
					maxWidth=maxWidth+offset;
					if(maxWidth>c.Width)
					{
                        c.Size = new Size(maxWidth, c.Height);
					}
					c.Location=new Point(pos,lineHeight);
					pos=pos+c.Width;
				}
				g.Dispose();
			}
		}
		/// <summary>
		/// A button is its text size plus 8 in each direction, so text 40 wide and 13 high gives
		/// 48x21, placed at x=buttonPos, y=0. The next button starts 48 further right, and the bar
		/// takes the running width.
		/// </summary>
		public void AddButton(string s)
		{
			VELRETORColumnHeader newButton=new VELRETORColumnHeader();
			newButton.TabStop=true;
			newButton.Text=s;
			newButton.MouseUp +=new MouseEventHandler(newButton_MouseUp);
			newButton.MouseMove +=new MouseEventHandler(newButton_MouseMove);
			newButton.MouseDown +=new MouseEventHandler(newButton_MouseDown);
			newButton.KeyDown +=new KeyEventHandler(NewButton_KeyDown);
			newButton.KeyUp += new System.Windows.Forms.KeyEventHandler(NewButton_KeyUp);
			newButton.Click +=new EventHandler(newButton_Click);
			newButton.GotFocus +=new EventHandler(NewButton_GotFocus);
			newButton.BackColor=BackColor;
			newButton.ForeColor=ForeColor;
			newButton.BorderColor=VELRETORColors.ActiveBorderColor;
			buttons.Add(newButton);
			Graphics g=this.CreateGraphics();
			SizeF strwidth=g.MeasureString(s,Font);
			g.Dispose();
            newButton.Size = new System.Drawing.Size((int)strwidth.Width + (offset * 2), (int)strwidth.Height + (offset * 2));
            newButton.Location = new System.Drawing.Point(buttonPos, 0);
			buttonPos+=newButton.Width;
			Controls.Add(newButton);
			this.Size=new Size(buttonPos,newButton.Height+lineHeight);
            if (theParent != null && theParent.theItemArea != null)
                theParent.theItemArea.Location = new Point(0, this.Height);
		}

		private void NewButton_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(theParent!=null && theParent.theItemArea!=null){
				theParent.theItemArea.OnKeyUpFromOutside(e);
			}
			if(!e.Alt && !e.Control && !e.Shift){
				if(e.KeyCode==Keys.Up && theParent!=null)theParent.FocusedItemUp();
				if(e.KeyCode==Keys.Down && theParent!=null)theParent.FocusedItemDown();
			}
		}

		private void NewButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(theParent!=null && theParent.theItemArea!=null){
				theParent.theItemArea.OnKeyDownFromOutside(e);
			}
		}

		private void NewButton_GotFocus(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// A drag on a header sets MoveMousePos, and such a drag is not reported as a click.
		/// </summary>
		private void newButton_Click(object sender, System.EventArgs e)
		{
			if(!((VELRETORColumnHeader) sender).MoveMousePos){
				ButtonClickFire(sender, e);
			}
		}
		public delegate void ButtonClickEvent(object sender, System.EventArgs e);
		public event ButtonClickEvent ButtonClickEventValue;
		void ButtonClickFire(object sender, System.EventArgs e)
		{
			if(ButtonClickEventValue != null)
				ButtonClickEventValue(sender, e);
		}
		/// <summary>
		/// After a drag, relays out with setbymouse so the last column may take the spare width,
		/// then repaints the items.
		/// </summary>
		private void newButton_MouseUp(object sender, MouseEventArgs e)
		{
			if(((VELRETORColumnHeader) sender).MoveMousePos){
				setbymouse=true;
				ReCalculateItems();
				if(theParent!=null){
					theParent.theItemArea.InvalidateAll();
				}
			}
            Focus();
		}

		/// <summary>
		/// Adds the button's location to turn button coordinates into bar coordinates before
		/// re-raising the move on the bar.
		/// </summary>
		private void newButton_MouseMove(object sender, MouseEventArgs e)
		{
			OnMouseMove(new MouseEventArgs(e.Button,1,e.X + ((Control) sender).Location.X,e.Y +((Control) sender).Location.Y ,0));
		}

		private void newButton_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(new MouseEventArgs(e.Button,1,e.X + ((Control) sender).Location.X, e.Y + ((Control) sender).Location.Y ,0));	
		}
		/// <summary>
		/// Before the first paint, or after a mouse resize, the last column is stretched to reach
		/// the right edge. Otherwise the first column absorbs the gap and every position is
		/// recomputed. For example, with Width 300 and the last column at x=200, 60 wide, the first
		/// column grows by 40, so the last column then ends at 300.
		/// </summary>
		public void ReCalculateItems(){
				this.SuspendLayout();
				VELRETORColumnHeader b;
				bool recalculate=false;

				
				for(int i=0;i<buttons.Count;i++){
					b=(VELRETORColumnHeader) buttons[i];
					b.Location=GetItemLocation(i);
					if(i==(buttons.Count-1)){
					if(b.Location.X < Width)
					if(b.Location.X + b.Width < Width){
						if((!bPaint || setbymouse)){
							b.Width=Width-b.Location.X;
						}else{
						recalculate =true;
							buttons[0].Width += Width-(b.Location.X + b.Width);
						}
					}
					}	
				}
				if(recalculate){
					for(int i=0;i<buttons.Count;i++){
						b=(VELRETORColumnHeader) buttons[i];
						b.Location=GetItemLocation(i);
					}
				}
                //Dopo il calcolo della dimensione degli items verifico se l'ultima colonna ha una dimensione valida
                if (setbymouse)
                {
                    // With more than two columns and a visible last column that overflows, it
                    // becomes 50 wide, or wider if that still ends short of the edge. Left 200,
                    // width 150, Width 300 gives 50, and since 250 < 300 it becomes 100.
                    int ultimaColonna = buttons.Count - 1;
                    if (ultimaColonna > 1)
                        if (buttons[ultimaColonna].Visible)
                        {
                            if (buttons[ultimaColonna].Left + buttons[ultimaColonna].Width > Width)
                            {
                                int nuovaDimensione = buttons[ultimaColonna].Width;
                                if (nuovaDimensione > 50) nuovaDimensione = 50;
                                if (buttons[ultimaColonna].Left + nuovaDimensione < Width) nuovaDimensione = Width - buttons[ultimaColonna].Left;
                                if (nuovaDimensione > 49) buttons[ultimaColonna].Width = nuovaDimensione;
                            }
                        }
                }
              setbymouse=false;
              this.ResumeLayout(false);
                

		}
		/// <summary>
		/// Each column starts where the previous one ends, using its current location, so callers
		/// must place columns in index order.
		/// </summary>
		private Point GetItemLocation(int index)	{
			Point Location=new Point(0,lineHeight);
			if (index!=0){
				Location.X=buttons[index-1].Location.X;
				Location.X=Location.X +buttons[index-1].Size.Width;
			}
			return Location;
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Codice generato da Progettazione componenti

		/// <summary> 
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "HeaderBar";
			this.Size = new System.Drawing.Size(150, 25);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
