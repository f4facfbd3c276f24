// Stand-in for the Excel application (Microsoft.Office.Interop.Excel._Application); ApplicationClass is the in-memory one.
namespace Microsoft.Office.Interop.Excel
{
    public interface _Application
    {
        string Name { get; }

        Workbook ActiveWorkbook { get; }
    }
}
