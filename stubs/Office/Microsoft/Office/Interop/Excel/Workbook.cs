// Stand-in for an Excel workbook (Microsoft.Office.Interop.Excel.Workbook): its name, saved state and saving a copy.
namespace Microsoft.Office.Interop.Excel
{
    public interface Workbook
    {
        string Name { get; }

        string FullName { get; }

        bool Saved { get; set; }

        void SaveCopyAs(object Filename);
    }
}
