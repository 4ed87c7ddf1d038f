/*
 * Element built on ScrElementBase that holds one private ScrElement reference, reachable only
 * inside the class.
 */
namespace ScrollableControl
{
    using System.Windows.Forms;

    public class Bubble : ScrElementBase
    {
        private ScrElement fElem;

        public Bubble(MyScrollableControl par) : base(par)
        {
        }

        private ScrElement Elem
        {
            get
            {
                return this.fElem;
            }
            set
            {
                this.fElem = value;
            }
        }
    }
}
