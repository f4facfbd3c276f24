// Stand-in for the CRM SDK's kinds of supplemental file, each kept in its own folder of the workgroup folder.
namespace Act.Framework.SupplementalFiles
{
    public enum SupplementalType
    {
        Attachment, Backup, CheckImage, Clipart, CustomLayout, Document, Editor, EnvelopeSpecifications, ExternalTables,
        FormLetterTemplates, GridStyle, Image, ImportExport, LabelSpecifications, Layouts, Letter, MailMergeTemplate,
        MiscTables, MyADSIQueryFiles, Object, OleTemplates, Print, Queries, Query, query = Query, Report, ReportDefinition, Reports,
        Resource, Scratchpad, Sound, Spelling, Style, Support, Template, Templates, Tip, UserLetterNormal, UserSettings,
        Word, WordDocument, WorkgroupSharedSettings
    }
}
