namespace ValroTix.Shared
{
    public static class Constants
    {
        public static string STR_CHARTINGNAVBAR
        {
            get { return "CHARTINGNAVBAR"; }
        }
        // link field key should start with "@"
        // A log line's class and method separator, and the folder of the mail merge's work files under the temp folder.
        public const string METHOD_SEPARATOR = " - ";
        public const string TEMP_XML_FOLDER = "ValroTixMerge\\";

        public const string STR_CONTACT_LINK = "@ContactLink";
        public const string STR_COMPANY_LINK = "@CompanyLink";
        public const string STR_GROUP_LINK = "@GroupLink";
        public const string STR_OPPORTUNITY_LINK = "@OpportunityLink";

        /// <summary>
        /// Uses a "#" prefix rather than "@", so it is kept apart from the link field keys.
        /// </summary>
        public const string STR_CHILDRECORDS = "#ChildRecordsFor";
    }
}
