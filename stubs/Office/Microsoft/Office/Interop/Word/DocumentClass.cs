// Stand-in for an open Word document: in-memory text and variables; prints are counted, saving writes the text to the file.
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Word
{
    public class DocumentClass : Document, IPersistFile
    {
        private readonly VariablesObject variables = new VariablesObject();

        public DocumentClass(string name)
        {
            Name = name;
            FullName = name;
        }

        public string Name { get; private set; }

        public string FullName { get; private set; }

        public bool Saved { get; set; } = true;

        public string Text { get; set; } = "";

        // The document's custom properties; a new document has none.
        public object CustomDocumentProperties { get; } = new ArrayList();

        public Variables Variables => variables;

        // What was sent to the printer, in copies.
        public int PrintedCopies { get; private set; }

        public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName, ref object From, ref object To,
            ref object Item, ref object Copies, ref object Pages, ref object PageType, ref object PrintToFile, ref object Collate,
            ref object ActivePrinterMacGX, ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            PrintedCopies += Copies is int n ? n : 1;
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles,
            ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat,
            ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions,
            ref object LineEnding, ref object AddBiDiMarks)
        {
            string path = (string)FileName;
            File.WriteAllText(path, Text);
            FullName = Path.GetFullPath(path);
            Name = Path.GetFileName(path);
            Saved = true;
        }

        public void GetClassID(out Guid pClassID) => pClassID = Guid.Empty;

        public int IsDirty() => Saved ? 1 : 0;

        // Opens the file: the document takes its text and its name.
        public void Load(string pszFileName, int dwMode)
        {
            Text = File.ReadAllText(pszFileName);
            FullName = Path.GetFullPath(pszFileName);
            Name = Path.GetFileName(pszFileName);
        }

        // Writes a copy; with fRemember the document takes the new name.
        public void Save(string pszFileName, bool fRemember)
        {
            File.WriteAllText(pszFileName, Text);
            if (!fRemember) return;
            FullName = Path.GetFullPath(pszFileName);
            Name = Path.GetFileName(pszFileName);
            Saved = true;
        }

        public void SaveCompleted(string pszFileName)
        {
        }

        public void GetCurFile(out string ppszFileName) => ppszFileName = FullName;
    }
}
