// Stand-in for Word itself: an in-memory application with one open document and its built-in dialogs.
namespace Microsoft.Office.Interop.Word
{
    public class ApplicationClass : _Application
    {
        private readonly DialogsObject dialogs;

        public ApplicationClass()
        {
            ActiveDocument = new DocumentClass("Document1");
            dialogs = new DialogsObject(this);
        }

        public string Name => "Microsoft Word";

        public Document ActiveDocument { get; }

        public Dialogs Dialogs => dialogs;

        // The old macro object; nothing here answers its late-bound calls.
        public object WordBasic { get; } = new object();
    }
}
