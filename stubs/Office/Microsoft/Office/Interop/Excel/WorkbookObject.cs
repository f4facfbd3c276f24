// Stand-in for an open Excel workbook: an in-memory workbook whose copy is written as an empty file.
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    internal sealed class WorkbookObject : Workbook
    {
        internal WorkbookObject(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string FullName => Name;

        public bool Saved { get; set; } = true;

        public void SaveCopyAs(object Filename) => File.WriteAllBytes((string)Filename, new byte[0]);
    }
}
