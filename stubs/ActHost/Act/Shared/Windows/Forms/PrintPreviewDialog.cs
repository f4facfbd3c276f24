// Stand-in for the CRM program's print preview window: the WinForms print preview dialog.
namespace Act.Shared.Windows.Forms
{
    public class PrintPreviewDialog : System.Windows.Forms.PrintPreviewDialog
    {
    }
}
