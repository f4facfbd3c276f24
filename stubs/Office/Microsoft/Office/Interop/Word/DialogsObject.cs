// Stand-in for Word's built-in dialogs: nobody sits at the screen, so Display answers OK (-1) and the print dialog's Execute prints the active document once.
namespace Microsoft.Office.Interop.Word
{
    internal sealed class DialogsObject : Dialogs
    {
        private readonly ApplicationClass app;

        internal DialogsObject(ApplicationClass app)
        {
            this.app = app;
        }

        public Dialog this[WdWordDialog Index] => new PrintDialog(app);

        private sealed class PrintDialog : Dialog
        {
            private readonly ApplicationClass app;

            internal PrintDialog(ApplicationClass app)
            {
                this.app = app;
            }

            public int Display(ref object TimeOut) => -1;

            public void Execute()
            {
                object m = System.Reflection.Missing.Value, copies = 1;
                app.ActiveDocument.PrintOut(ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref copies, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
            }
        }
    }
}
