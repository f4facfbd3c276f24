// Stand-in for the CRM SDK's kinds of supplemental file named in the synchronisation log.
namespace Act.Framework.SupplementalFiles
{
    public enum SupplementalFileType
    {
        Attachment, Layout, Template, Report, Query, Other
    }
}
