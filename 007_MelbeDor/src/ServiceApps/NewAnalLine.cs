/*
 * Declares a class with only an empty constructor and a struct of per-channel string settings,
 * whose Init method fills in default values.
 */
namespace ServiceApps
{
    class NewAnalLine
    {
        public NewAnalLine()
        {
        }


    }
    public struct OscChannelData
    {
        public int id;
        public string SetBitBox;
        public string Addr;
        public string Addr2;
        public string Offs;
        public string Unit;
        public string SymbolName;
        public bool ToRed;
        /// <summary>
        /// A default-constructed struct has null strings and id 0, so Init gives every field a
        /// non-null default, with id -1.
        /// </summary>
        internal void Init()
        {
            this.SetBitBox = "None";
            this.Addr = "";
            this.Addr2 = "";
            this.SymbolName = "";
            this.id = -1;
            this.ToRed = false;
            this.Offs = "0";
            this.Unit = "1";
        }
    }
}
