/*
 * Draws a one-pixel line across a Bitmap in one colour: a column when vertical, otherwise a row.
 * Its pixel position is derived from a value, an offset and a scale, measured from the bitmap's
 * centre. Before drawing, the pixels under the line are copied into backgr so that RemoveMarker
 * can restore them, and onPicture records whether the line is drawn now. DrawMarker saves, moves
 * and draws in one call; SaveBackGround and DrawMark do the saving and the drawing separately.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;

namespace ServiceApps
{
    internal class Marker
    {
        /// <summary>
        /// Gates every drawing path; position is kept in the caller's units, not pixels.
        /// </summary>
        private bool visible = false;
        private Boolean onPicture = false;
        private Double position = 0;
        public Double Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }
        /// <summary>
        /// Column for vertical lines, or row otherwise, where the line was last placed; -1 after
        /// the line moves off the picture.
        /// </summary>
        private Int32 pixelPos = 0;
        public Int32 PixelPos
        {
            get
            {
                return pixelPos;
            }
        }
        Color markColor = System.Drawing.Color.Magenta;
        /// <summary>
        /// Colours under the line, indexed by row for vertical lines and by column otherwise;
        /// resized to the picture as needed.
        /// </summary>
        Color[] backgr = new Color[1];
        /// <summary>
        /// Forgets that the line is drawn without touching pixels, so RemoveMarker restores nothing
        /// and the next DrawMarker saves the background again.
        /// </summary>
        public void ResPicture()
        {
            onPicture = false;
        }
        /// <summary>
        /// Pixel is (position + offset) * calc plus half the picture's width or height. Example:
        /// position 2, offset 0, calc 10 and width 200 give column 120. Conversion errors give 0,
        /// and nothing is saved when the pixel falls outside the picture.
        /// </summary>
        public void SaveBackGround(Bitmap picture, Double offset, Double calc)
        {
            if (visible)
            {
                try
                {
                    pixelPos = Convert.ToInt32((position + offset) * calc);
                    if (vertical)
                    {
                        pixelPos += Convert.ToInt32(picture.Width / 2);
                    }
                    else
                    {
                        pixelPos += Convert.ToInt32(picture.Height / 2);
                    }
                }
                catch
                {
                    pixelPos = 0;
                }

                if (pixelPos >= 0 && ((vertical && pixelPos < picture.Width) || (!vertical && pixelPos < picture.Height)))
                {
                    if (vertical)
                    {
                        if (picture.Height != backgr.Length)
                        {
                            backgr = new Color[picture.Height];
                        }
                    }
                    else
                    {
                        if (picture.Width != backgr.Length)
                        {
                            backgr = new Color[picture.Width];
                        }
                    }

                    Color pix = markColor;
                    for (Int32 i = 0; i < backgr.Length; i++)
                    {
                        if (vertical)
                        {
                            pix = picture.GetPixel(pixelPos, i);
                        }
                        else
                        {
                            pix = picture.GetPixel(i, pixelPos);
                        }
                        // A pixel already in the marker colour keeps its earlier entry, so the
                        // line's own pixels are not taken for background.
                        if (pix != markColor)
                        {
                            backgr[i] = pix;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same copy at the current pixelPos. Any exception is swallowed, which can leave backgr
        /// only partly filled.
        /// </summary>
        private void saveBackGround(Bitmap picture)
        {
            try
            {
                if (vertical)
                {
                    if (picture.Height != backgr.Length)
                    {
                        backgr = new Color[picture.Height];
                    }
                }
                else
                {
                    if (picture.Width != backgr.Length)
                    {
                        backgr = new Color[picture.Width];
                    }
                }

                Color pix = markColor;
                for (Int32 i = 0; i < backgr.Length; i++)
                {
                    if (vertical)
                    {
                        pix = picture.GetPixel(pixelPos, i);
                    }
                    else
                    {
                        pix = picture.GetPixel(i, pixelPos);
                    }
                    if (pix != markColor)
                    {
                        backgr[i] = pix;
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Writes the saved colours back along the line. onPicture is cleared in finally, even if a
        /// SetPixel fails.
        /// </summary>
        public void RemoveMarker(Bitmap picture)
        {
            try
            {
                if (this.onPicture && pixelPos >= 0)
                {
                    for (Int32 i = 0; i < backgr.Length; i++)
                    {
                        if (vertical)
                        {
                            picture.SetPixel(pixelPos, i, backgr[i]);
                        }
                        else
                        {
                            picture.SetPixel(i, pixelPos, backgr[i]);
                        }
                    }
                }
            }
            catch
            {

            }
            finally
            {
                this.onPicture = false;
            }
        }
        public Boolean IsVisible
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
            }
        }
        /// <summary>
        /// The target pixel is computed as in SaveBackGround. On a move, the old line is restored
        /// unless needSave, and the background at the new place is saved; at the same place it is
        /// saved again when needSave is set or nothing is drawn. When invisible or off the picture,
        /// a drawn line is removed and pixelPos becomes -1.
        /// </summary>
        public void DrawMarker(Double xOffset, Double calc, Bitmap picture, Boolean needSave)
        {
            Int32 i = 0;
            try
            {
                i=Convert.ToInt32((this.position + xOffset) * calc);
                if (vertical)
                {
                    i += Convert.ToInt32(picture.Width / 2);
                }
                else
                {
                    i += Convert.ToInt32(picture.Height / 2);
                }
            }
            catch
            {
                i = 0;
            }

            try
            {
                if (this.visible && i >= 0 && ((vertical && i < picture.Width)||(!vertical && i < picture.Height)))
                {
                    if (i != this.pixelPos)
                    {
                        if (!needSave)
                        {
                            this.RemoveMarker(picture);
                        }
                        this.pixelPos = i;
                        this.saveBackGround(picture);
                    }
                    else if (needSave || !this.onPicture)
                    {
                        this.saveBackGround(picture);
                    }
                    // Line length is the picture height for vertical lines, otherwise the width.
                    Int32 Direction = picture.Width;
                    if (vertical)
                    {
                        Direction = picture.Height;
                    }
                    for (Int32 j = 0; j < Direction; j++)
                    {
                        if (vertical)
                        {
                            picture.SetPixel(pixelPos, j, this.markColor);
                        }
                        else
                        {
                            picture.SetPixel(j, pixelPos, this.markColor);
                        }
                    }

                    this.onPicture = true;
                }
                else
                {
                    if (this.onPicture)
                    {
                        this.RemoveMarker(picture);
                        this.pixelPos = -1;
                    }
                }
            }
            catch
            {

            }
        }
        public Marker(Color _color, Boolean _vertical)
        {
            this.markColor = _color;
            this.vertical = _vertical;
        }
        private Boolean vertical = true;
        /// <summary>
        /// Redraws at the stored pixelPos without saving. The length comes from backgr, so it
        /// matches the last saved line.
        /// </summary>
        public void DrawMark(Bitmap picture)
        {
            if (visible && pixelPos >= 0 && ((vertical && pixelPos < picture.Width) || (!vertical && pixelPos < picture.Height)))
            {
                for (Int32 j = 0; j < backgr.Length; j++)
                {
                    if (vertical)
                    {
                        picture.SetPixel(pixelPos, j, this.markColor);
                    }
                    else
                    {
                        picture.SetPixel(j, pixelPos, this.markColor);
                    }
                }

                this.onPicture = true;
            }
        }
        /// <summary>
        /// The getter returns a copy, and the setter stores the given array itself. Its length then
        /// sets how far DrawMark draws and RemoveMarker restores.
        /// </summary>
        public Color[] BackRGB
        {
            get
            {
                return (Color[])backgr.Clone();
            }
            set
            {
                backgr = value;
            }
        }
    }


}
