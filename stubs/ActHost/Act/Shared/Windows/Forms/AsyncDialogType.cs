// Stand-in for the CRM program's kinds of wait dialog (AsyncDialog).
namespace Act.Shared.Windows.Forms
{
    public enum AsyncDialogType
    {
        CircularBar
    }
}
