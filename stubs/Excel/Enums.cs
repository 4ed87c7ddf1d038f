// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel). Excel is a host program this machine
// lacks; this assembly keeps the names QuareLin uses and reads/writes real .xls files through NPOI.
// The enum members QuareLin uses, with Excel's own values.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlRangeValueDataType
    {
        xlRangeValueDefault = 10
    }

    public enum XlEnableSelection
    {
        xlNoSelection = -4142
    }

    public enum XlWindowState
    {
        xlNormal = -4143
    }
}
