namespace ValroTix.Web.Controls
{
    /// <summary>The template browser's request key (spreadsheets instead of templates), file extensions and start folders.</summary>
    internal static class ValroTixConstants
    {
        public const string OnlyDir = "OnlyDir";
        public const string DotExcelFileExtension = ".xlsx";
        public const string Dot = ".";
        /// <summary>Mail-merge templates are Word documents (the template editor opens them as such).</summary>
        public const string TemplateFileExtension = ".doc";
        public const string TemplateInitialFolder = "Templates";
    }
}
