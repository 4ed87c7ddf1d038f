using System.Drawing;

namespace TelmeDor
{
    /// <summary>An icon and the text it stands before in a VELRETORLabel.</summary>
    public struct TextIconStruct
    {
        public Bitmap BitmapIcon;
        public string Text;
    }
}
