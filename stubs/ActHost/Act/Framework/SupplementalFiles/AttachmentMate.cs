// Stand-in for the CRM SDK's kinds of record an attachment is made for.
namespace Act.Framework.SupplementalFiles
{
    public enum AttachmentMate
    {
        None, Contact, History, Activity, Email, HistoryEmail, File, Db, Copy
    }
}
