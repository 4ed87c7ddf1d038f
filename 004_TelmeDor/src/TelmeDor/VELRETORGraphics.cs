/*
 * Draws a straight line onto a bitmap with SetPixel, stepping one pixel at a time along the axis
 * that changes more and deriving the other coordinate by integer interpolation from the start
 * point. The end point itself is never drawn, because each loop stops on reaching it.
 */
using System.Drawing;

namespace TelmeDor
{
    public static class VELRETORGraphics
    {
        public static void DrawLine2P(Bitmap picture, Point lastP, Point newP, Color color)
        {
            int x, y, mal, mal_do, y_zac, nextx, prevx;
            // Ties go to the horizontal branch, so two identical points give a step of zero and a
            // loop that never runs.
            if (System.Math.Abs(newP.X - lastP.X) < System.Math.Abs(newP.Y - lastP.Y))
            {
                mal = System.Math.Sign(newP.Y - lastP.Y);
                y_zac = lastP.Y;
                mal_do = newP.Y;
                // Only the stepping axis is clamped to the bitmap, while the other coordinate is
                // bounds-checked pixel by pixel.
                if (lastP.Y < 0) y_zac = 0;
                if (lastP.Y >= picture.Height) y_zac = picture.Height - 1;
                if (newP.Y < 0) mal_do = 0;
                if (newP.Y >= picture.Height) mal_do = picture.Height - 1;
                for (y = y_zac; y != mal_do; y += mal)
                {
                    x = ((newP.X - lastP.X) * (y - lastP.Y)) / (newP.Y - lastP.Y) + lastP.X;
                    if ((x >= 0) && (x < picture.Width)) picture.SetPixel(x, y, color);
                    else
                        mal = System.Math.Sign(newP.Y - lastP.Y);
                }
            }
            else
            {
                mal = System.Math.Sign(newP.X - lastP.X);
                prevx = lastP.X;
                nextx = newP.X;
                if (lastP.X < 0) prevx = 0;
                if (lastP.X >= picture.Width) prevx = picture.Width - 1;
                if (newP.X < 0) nextx = 0;
                if (newP.X >= picture.Width) nextx = picture.Width - 1;
                for (x = prevx; x != nextx; x += mal)
                {
                    // From (0,0) to (4,2), x runs 0 to 3 and gives y = 2*x/4 = 0,0,1,1, since
                    // integer division truncates toward zero.
                    y = ((newP.Y - lastP.Y) * (x - lastP.X)) / (newP.X - lastP.X) + lastP.Y;
                    if ((y >= 0) && (y < picture.Height))
                        picture.SetPixel(x, y, color);
                }
            }
        }
    }
}
