// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel). Excel is a host program this machine
// lacks; this assembly keeps the names QuareLin uses and reads/writes real .xls files through NPOI.
// The event delegates of the Application and Workbook events QuareLin handles.
namespace Microsoft.Office.Interop.Excel
{
    public delegate void WorkbookEvents_NewSheetEventHandler(object Sh);

    public delegate void WorkbookEvents_BeforeCloseEventHandler(ref bool Cancel);

    public delegate void AppEvents_SheetActivateEventHandler(object Sh);

    public delegate void AppEvents_SheetChangeEventHandler(object Sh, Range Target);
}
