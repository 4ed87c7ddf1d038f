/*
 * Exposes ResourceBitmap.NCReady through a static NCReady property.
 */
using System.Drawing;

namespace TelmeDor
{
    public class CommonImage
    {
        public static Bitmap NCReady
        {
            get{return ResourceBitmap.NCReady;}
        }
    }
}
