/*
 * Defines shared string tokens: four "@"-prefixed link markers and one "#"-prefixed marker.
 */
namespace ValroTix.Shared
{
    public static class Constants
    {
        /// <summary>
        /// Being const, these values compile into each referencing assembly, so changing them
        /// requires recompiling those callers.
        /// </summary>
        public const string STR_CONTACT_LINK = "@ContactLink";
        public const string STR_COMPANY_LINK = "@CompanyLink";
        public const string STR_GROUP_LINK = "@GroupLink";
        public const string STR_OPPORTUNITY_LINK = "@OpportunityLink";
        public const string STR_CHILDRECORDS = "#ChildRecordsFor";
    }
}
