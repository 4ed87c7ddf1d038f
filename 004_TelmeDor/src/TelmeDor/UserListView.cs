/*
 * Owner-drawn ListView that draws each item as a white tile with its image from LargeImageList
 * scaled into a centred square and its text centred underneath. The constructor builds a 180×180
 * semi-transparent blue bitmap and a centre-aligned StringFormat. OnDrawItem uses them for the
 * selection overlay and the caption, and OnHandleDestroyed disposes both. The custom drawing runs
 * only when OwnerDraw is set. The mouse, paint and selection overrides pass straight to the base
 * class.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


namespace TelmeDor
{
    /// <summary>
    /// ListView расширенный
    /// </summary>
	public class UserListView : System.Windows.Forms.ListView
	{

        public HorizontalAlignment ItemAligment;
        /// <summary> Изображение, которое рисуется на иконке, когда она находится в фокусе</summary>
        Image selectIm = null;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Centre-aligned format shared by every caption drawn in OnDrawItem. It lives as long as
		/// the handle does.
		/// </summary>
		private StringFormat sf = new StringFormat();
		
		public UserListView()
		{
			InitializeComponent();

            // Double buffering keeps the per-item fills and overlays from flickering while items
            // repaint.
            this.DoubleBuffered = true;

            sf.Alignment = StringAlignment.Center;
                     

            // Overlay image that is stretched over a selected tile's bounds in OnDrawItem, so its
            // own size only sets the source rectangle.
            selectIm = new Bitmap(180, 180);
            using (Graphics g = Graphics.FromImage(selectIm))
            {
                g.Clear(Color.FromArgb(220, 0, 128, 255));
                g.Clear(Color.FromArgb(220, 50, 150, 255));

                g.Dispose();
            }
		}

        /// <summary>
        /// Освобождение ресурсов отрисовки при уничтожении дескриптора
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // While the handle is only being recreated the control keeps drawing, so the overlay
            // and format must survive. They are released only on final destruction.
            if (!RecreatingHandle)
            {
                if (selectIm != null)
                    selectIm.Dispose();
                selectIm = null;

                if (sf != null)
                    sf.Dispose();
                sf = null;
            }

            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Rисует отдельные элементы списка
        /// </summary>
		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{
			if (OwnerDraw)
			{
                // When HideSelection is false, the item's state flag is ignored. Only the first
                // entry of SelectedItems counts as selected, so in a multi-selection only one tile
                // is highlighted.
                bool s = ((e.State & ListViewItemStates.Selected) != 0);
                if (!HideSelection)
                {
                    s = false;
                    if (SelectedItems != null && SelectedItems.Count > 0)
                        s = (SelectedItems[0].Index == e.ItemIndex);
                }

                Rectangle r = e.Bounds;
                Rectangle rc = e.Bounds;
                int wi = e.Bounds.Width;
                int x = 0;

                // Tile geometry example: with ImageSize 160×160 and bounds 200 wide, r moves 20 px
                // right and 10 px down. Then wi = 130 and x = 15, so the picture is 130×130, inset
                // 15 px across and 7 px down.
                if (LargeImageList != null)
                {
                    r.Size = LargeImageList.ImageSize;
                    r.X = r.X + (e.Bounds.Width - r.Width) / 2;
                    r.Y += 10;

                    if (LargeImageList.ImageSize.Width > 140)
                        wi = LargeImageList.ImageSize.Width - 30;
                    else
                        wi = LargeImageList.ImageSize.Width - 15;

                    // Example for smaller images: with ImageSize 100, wi = 85 and x = 7, because
                    // integer division drops the half pixel.
                    x = (LargeImageList.ImageSize.Width - wi) / 2;
                    r.Height += 10;
                    rc = r;
                }

                //Закрашиваем фон
                e.Graphics.FillRectangle(Brushes.White, r);



                // Without an image list, x is 0 and wi is the full bounds width, so rc becomes a
                // square at the item's top-left corner.
                rc.Size = new System.Drawing.Size(wi, wi);
                rc.X += x;
                rc.Y += x/2;
                // A selected tile is drawn in two passes: the picture first, then the overlay
                // stretched over the whole r with gamma 0.5, which tints the picture and the
                // background together.
                if (s)
                {
                    if (LargeImageList!=null && e.Item.ImageIndex > -1 )
                        e.Graphics.DrawImage(LargeImageList.Images[e.Item.ImageIndex], rc);


                    System.Drawing.Imaging.ImageAttributes att = new System.Drawing.Imaging.ImageAttributes();
                    att.SetGamma(0.5f);
                    e.Graphics.DrawImage(selectIm, r, 0, 0, selectIm.Width, selectIm.Height, GraphicsUnit.Pixel, att);
                }
                else if (LargeImageList != null && e.Item.ImageIndex > -1)
                    e.Graphics.DrawImage(LargeImageList.Images[e.Item.ImageIndex], rc);
                // b is the gap between the picture's bottom edge and the caption. It becomes -3 so
                // that an over-tall selected caption starts slightly over the picture.
                int b = 3;
                if (View != System.Windows.Forms.View.Details && e.Item.Text.Length > 0)
                {
                    int h = e.Item.Font.Height + 5;
                    // A selected tile with images may use all the height below the image for its
                    // caption. Otherwise the caption gets one font line.
                    if (LargeImageList != null & s)
                        h = e.Bounds.Height - LargeImageList.ImageSize.Height;
                    else
                        h = e.Item.Font.Height;
        
                    // For the selected item the text is measured wrapped to the tile width, and
                    // the layout box grows to the measured height so the full caption shows.
                    if (s)
                    {
                        SizeF sizeF = e.Graphics.MeasureString(e.Item.Text, e.Item.Font, r.Width);
                        if (sizeF.Height > h)
                            b = -3;
                        h = Convert.ToInt32(sizeF.Height) + 1;
                    }

                    e.Graphics.DrawString(e.Item.Text, e.Item.Font, Brushes.Black, new System.Drawing.Rectangle(r.Left, rc.Top + rc.Height+b, r.Width, h), sf);
                }
                
			}
			// Raises the DrawItem event after the custom drawing, so any subscribed handlers draw
			// on top of it.
			base.OnDrawItem(e);
		}


		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
		}



		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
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
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The overlay and format are released in
            // OnHandleDestroyed.
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
	
}
