// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel). Excel is a host program this machine
// lacks; this assembly keeps the names QuareLin uses and reads/writes real .xls files through NPOI.
// Application: no Excel process and no window; Visible and WindowState are only kept.
namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private readonly Workbooks fWorkbooks;

        public Application()
        {
            fWorkbooks = new Workbooks(this);
        }

        public Workbooks Workbooks
        {
            get { return fWorkbooks; }
        }

        public bool Visible { get; set; }

        public XlWindowState WindowState { get; set; } = XlWindowState.xlNormal;

        public event AppEvents_SheetActivateEventHandler SheetActivate;

        public event AppEvents_SheetChangeEventHandler SheetChange;

        /// <summary>
        /// No window and no file is kept open (a workbook is read whole), so there is nothing to close.
        /// </summary>
        public void Quit()
        {
        }

        internal void OnSheetActivate(Worksheet sheet)
        {
            if (SheetActivate != null)
                SheetActivate(sheet);
        }

        internal void OnSheetChange(Worksheet sheet, Range target)
        {
            if (SheetChange != null)
                SheetChange(sheet, target);
        }
    }
}
