using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace TelmeDor
{
	/// <summary>
	/// VELRETOR Interface Suite: VELRETORColumnHeaderSub Control
	/// This is Container control for VELRETORColumnHeader.
	/// Control could be resized to widt of all items
	/// </summary>
	public class VELRETORColumnHeaderSub : UserControl
	{
		/// <summary>
		/// Item list
		/// </summary>
		public ArrayList controlList;

		private int oldWidth;
		private int oldHeight;

		public int lastindexOf = -1;

		#region resize
		
		public int oLeft;
		public int oTop;
		public int oWidth;
		public int oHeight;
		
		/// <summary>
		/// Struct to store original control properties
		/// </summary>
		public struct tControlOriginals
		{
			/// <summary>
			/// Control referance
			/// </summary>
			public Control ControlReference;
			/// <summary>
			/// Original location on the left
			/// </summary>
			public int Left;
			/// <summary>
			/// Original location on the Top
			/// </summary>
			public int Top;
			/// <summary>
			/// Original width
			/// </summary>
			public int Width;
			/// <summary>
			/// Original height
			/// </summary>
			public int Height;
			/// <summary>
			/// Original Font size
			/// </summary>
			public float Fontsize;
		}
		/// <summary>
		/// Array of VELRETORColumnHeaderSub control properties
		/// </summary>
		private ArrayList ControlOriginals = new ArrayList();
		#endregion

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Constructor of the control
		/// </summary>
		public VELRETORColumnHeaderSub()
		{
			//Minimum height is 10
			if(this.Height < 10) this.Height = 10;
			//Minimum width is 10
			if(this.Width < 10) this.Width = 10;
			InitializeComponent();
			//Create list to store items.
			controlList = new ArrayList();
			this.TabStop = false;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Name = "VELRETORColumnHeaderSub";
			this.Size = new Size(50, 20);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Add item to the control
		/// </summary>
		/// <param name="value">Item to add</param>
		/// <returns>Number of item added</returns>
		public int Add(VELRETORColumnHeader value)
		{
			// Handlers are attached before the header joins Controls. controlList and Controls are
			// kept in step by Add, Insert, Remove and Clear.
			PrepareItemToAdd(value);
			//add item to Control Controls collaction 
			//so it will be repainted automaticaly
			this.Controls.Add(value);
			//in order to store information about all items
			//add new item to ArrayList in addition
			//method returns number of item added
			int indexAdded = controlList.Add(value);
			//font of the control is as font of each item
			value.Font = this.Font;
			//height of the control is as height of the each item
			//this could be change by user (easier design)
			if(indexAdded == 0) itemHeight = value.Height;	
			else value.Height = this.itemHeight;	
			//position of all items could change so has to be recalculated
			ReCalculateItems();
			//in ResizeControl mode store new size of control
			StoreOriginalSizes();
			return indexAdded;
		}
		
		/// <summary>
		/// Get number of items
		/// </summary>
		public int Count
		{
			get{return controlList.Count;}
		}
		
		public void CopyTo(Array array, int index)
		{
			for(int i=0; i<array.Length;i++)
			{
				// Every filled slot already in the target array must hold a header.
				if(array.GetValue(i) != null && !(array.GetValue(i) is VELRETORColumnHeader))
				{
					throw new Exception("Only VELRETORColumnHeader class is expected");
				}
			}
			this.Controls.CopyTo (array, index);
			this.controlList.CopyTo(array, index);
		}
		/// <summary>
		/// Position of VELRETORColumnHeader control in container.
		/// </summary>
		/// <param name="value">Item - column header </param>
		/// <returns>Index of VELRETORColumnHeader control</returns>
		public int IndexOf(VELRETORColumnHeader value)
		{
			return controlList.IndexOf(value);
		}
		/// <summary>
		/// Clear whole list of items
		/// </summary>
		public void Clear()
		{
			controlList.Clear();
			this.Controls.Clear();
			// AdjustWidth shrinks the empty container to 50.
			lastindexOf = -1;

			ReCalculateItems();
			StoreOriginalSizes();
		}
		/// <summary>
		/// Insert VELRETORColumnHeader control to position.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		public void Insert(int index, VELRETORColumnHeader value)
		{
			//add event handlers
			PrepareItemToAdd(value);
			//Controls repaingint
			this.Controls.Add(value);
			//items operation
			controlList.Insert(index, value);
			//Size and position recalculation and store original control size (if in use)
			ReCalculateItems();
			StoreOriginalSizes();
		}
		/// <summary>
		/// Get VELRETORColumnHeader position
		/// </summary>
		public VELRETORColumnHeader this[int index]
		{
			get
			{
				return ((VELRETORColumnHeader)(controlList[index]));
			}
			set
			{
				this.Controls.Remove((VELRETORColumnHeader)(controlList[index]));
				PrepareItemToAdd(value);
				this.Controls.Add(value);
				controlList[index] = value;
				ReCalculateItems();
				StoreOriginalSizes();
			}
		}
		/// <summary>
		/// Remove item on index position
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt(int index)
		{
			Remove((VELRETORColumnHeader)(controlList[index]));
		}
		/// <summary>
		/// Remove VELRETORColumnHeader from list.
		/// </summary>
		/// <param name="value"></param>
		public void Remove(VELRETORColumnHeader value)
		{
			controlList.Remove(value);
			this.Controls.Remove(value);
			//recalculation of each control position and width of the control and
			ReCalculateItems();
			//original control size if in use.
			StoreOriginalSizes();
		}

		/// <summary>
		/// Recalulablation method -> position, size ...
		/// </summary>
		public void ReCalculateItems()
		{
			this.SuspendLayout();
			// Items are placed in list order. Each location reads the already moved previous item:
			// widths 40, 60 and 30 give X of 0, 40 and 100.
			for(int i=0, ni = controlList.Count; i<ni; i++)
			{
				VELRETORColumnHeader lItem = (VELRETORColumnHeader)(controlList[i]);
				lItem.Location = this.GetItemLocation(i);
				if(lItem.Height != this[0].Height) lItem.Height = this[0].Height;
			}
			AdjustWidth();
			//chec if all has the same size (fix to prevent stacking)
			//ensures the same size (height 
			if(controlList.Count > 1 && this.Height != this[0].Height)this.Height = this[0].Height;
			this.ResumeLayout();
		}
		/// <summary>
		/// Ajust width of the control to show all items
		/// </summary>
		private void AdjustWidth()
		{
			if(Count == 0)
			{
				this.Width = 50;
				return;
			}
			int inWidth = 20;
			inWidth = WidthToShowAll;
			//only changed if Width of the control is not the same
			if(this.Width != inWidth)
			{
				this.Width = inWidth;
			}
		}
		/// <summary>
		/// Property get the width to fit all items
		/// </summary>
		public int WidthToShowAll
		{
			get
			{
					// Needs at least one item, since index -1 would throw. AdjustWidth returns
					// before reaching this when empty. With the widths above, this gives 100 + 30
					// = 130.
					return GetItemLocation(controlList.Count-1).X + this[controlList.Count-1].Width;
			}
		}

		/// <summary>
		/// Get new(x,y) location of the item in index position
		/// </summary>
		/// <param name="index">Item position</param>
		/// <returns>x, y position where VELRETORColumHeader is placed within the control</returns>
		private Point GetItemLocation(int index)
		{
			Point newPoint = new Point(0,0);
			if(index != 0)
			{
				newPoint.X =this[index-1].Location.X;
				newPoint.X = newPoint.X + this[index-1].Size.Width;
			}
			return newPoint;
		}
		private int itemHeight = 20;

		/// <summary>
		/// Font setter and getter.
		/// </summary>
		public override Font Font
		{
			get{
				return base.Font;
			}
			set{
				// When Config.GetPlatformCE is false, every assignment is applied. Otherwise it is
				// applied only if the name, size or style differ.
				if(!Config.GetPlatformCE || base.Font.Name != value.Name  || 
										 base.Font.Size != value.Size ||
										  base.Font.Style != value.Style)
				{
						
					base.Font = value;
					for( int i=0; i<this.controlList.Count; i++)
					{
						((VELRETORColumnHeader)(this.controlList[i])).Font = value;
					}
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// Header drag and drop support helper colunm
		/// </summary>
		/// <param name="lItem">Added item</param>
		private void PrepareItemToAdd(VELRETORColumnHeader lItem)
		{
			lItem.MouseUp+=new MouseEventHandler(this.lItem_MouseUp);
			lItem.MouseDown+=new MouseEventHandler(this.lItem_MouseDown);
			lItem.Click += new EventHandler(this.lItem_Click);
			lItem.Resize +=new EventHandler(this.lItem_Resize);
		}

		private void lItem_Resize(object sender, System.EventArgs e)
		{
		}

		private void lItem_Click(object sender, System.EventArgs e)
		{
		}
		private void lItem_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
		private void lItem_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The header has already applied its dragged width by the time MouseUp is raised.
			// Relayout then shifts the items to its right, and the index of the resized header is
			// remembered.
			if( ((TelmeDor.VELRETORColumnHeader)sender).MoveMousePos == true)
			{
				lastindexOf = this.IndexOf((TelmeDor.VELRETORColumnHeader)sender);
				ReCalculateItems();
			}
			else
			{
				lastindexOf = -1;
			}
		}
		/// <summary>
		/// Remembers the new size of the control while resized
		/// </summary>
		/// <param name="e">Event argument</param>
		protected override void OnResize(System.EventArgs e)
		{
			// base.OnResize, and with it the Resize event, runs only on a real size change.
			if(oldWidth != this.Width || oldHeight != this.Height)
			{
				oldWidth = this.Width;
				oldHeight = this.Height;
				base.OnResize(e);
			}
		}
		/// <summary>
		/// Custom paint event. Event that occurs when a control is redrawn.
		/// </summary>
		/// <param name="e">Event argument</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}
		/// <summary>
		/// Custom OnPaintBackground event. Event that occurs when 
		/// a control’s background should be painted. 
		/// </summary>
		/// <param name="e">Event argument</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
		}
		#region ResizeControl
			/// <summary>
			/// store original control sizes for control used in ResizeControl mode
			/// </summary>
		public void StoreOriginalSizes()
		{
			// This snapshot is the baseline for ResizeControls. Take it again after any layout
			// change, or scaling restores old bounds.
			this.oTop = this.Top;
			this.oLeft = this.Left;
			this.oHeight = this.Height;
			this.oWidth = this.Width;

			if( this.ControlOriginals.Count > 0) this.ControlOriginals.Clear();

			foreach(Control xx in this.Controls)
			{
				//store control rectangle
				tControlOriginals ctrl = new tControlOriginals();
				ctrl.ControlReference = xx;
				ctrl.Left = xx.Left;
				ctrl.Top = xx.Top;
				ctrl.Width = xx.Width;
				ctrl.Height = xx.Height;
				try
				{
					ctrl.Fontsize = xx.Font.Size;
				}
				catch
				{
					// 0 marks a font that ResizeControls must not scale.
					ctrl.Fontsize = 0;
				}
				//add original control dimensions to ArrayList
				this.ControlOriginals.Add(ctrl);
			}
		}
		/// <summary>
		/// Forcing control to resize itself and its inner-controls.
		/// </summary>
		public void ResizeControls()
		{
			// StoreOriginalSizes must have run first, or oWidth and oHeight are 0. The larger
			// ratio scales both axes. From 200x20 to 300x25, dx is 1.5 and dy is 1.25, so ds is
			// 1.5. An item at Left 40 and Width 60 becomes 60 and 90, and font size 8 becomes 12.
			float dx = Convert.ToSingle(this.Width)/ Convert.ToSingle(oWidth);
			float dy = Convert.ToSingle(this.Height)/ Convert.ToSingle(oHeight);

			float ds;
			if(dx < dy) 
			{
				ds = dy;
			}
			else
			{
				ds = dx;
			}

			this.SuspendLayout();

			foreach(tControlOriginals ctl in this.ControlOriginals) 
			{
				ctl.ControlReference.SuspendLayout();
				// Scaling starts from the stored originals, not the current bounds, so repeated
				// calls do not compound.
				ctl.ControlReference.Bounds = new Rectangle( (int)(ctl.Left*ds),(int)(ctl.Top*ds),
                    (int)(ctl.Width*ds),(int)(ctl.Height*ds)); 

				if(ctl.Fontsize > 0)
				{
					try
					{
						ctl.ControlReference.Font = new Font(ctl.ControlReference.Font.Name,ctl.Fontsize * ds, ctl.ControlReference.Font.Style);
					}
					catch{}
				}
				ctl.ControlReference.ResumeLayout(false);
			}
			this.Invalidate();
			this.ResumeLayout();
		}
		#endregion
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
	}
}
