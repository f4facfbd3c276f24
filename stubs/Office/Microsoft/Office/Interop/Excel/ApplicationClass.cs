// Stand-in for Excel itself: an in-memory application with one open workbook.
namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : _Application
    {
        public string Name => "Microsoft Excel";

        public Workbook ActiveWorkbook { get; } = new WorkbookObject("Book1");
    }
}
