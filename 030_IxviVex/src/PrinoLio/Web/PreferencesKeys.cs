namespace PrinoLio.Web
{
    /// <summary>
    /// Keys of the web menu groups and items the plug-in adds to or looks up, also used in its preference names.
    /// </summary>
    internal static class PreferencesKeys
    {
        internal static class Group
        {
            internal const string Extensions = "Extensions";
            internal const string Reports = "Reports";
            internal const string Settings = "Settings";
        }

        internal static class MenuItem
        {
            internal static class Extensions
            {
                /// <summary>The Reports item the plug-in adds (under the Extensions group and at the top level).</summary>
                internal const string Reports = Group.Reports;
            }
        }
    }

    /// <summary>
    /// Keys of the SELRIRO menu group and its items.
    /// </summary>
    internal static class SELRIROPreferences
    {
        internal static class Group
        {
            internal const string SELRIRO = "SELRIRO";
        }

        internal static class MenuItem
        {
            internal const string Sync = "SELRIRO_Sync";
            internal const string Help = "SELRIRO_Help";
        }
    }

    /// <summary>
    /// Ids of the reports the plug-in's menu items open.
    /// </summary>
    internal static class ReportIDs
    {
        internal const string Report_SELRIRO = "Report_SELRIRO";
    }

    /// <summary>
    /// Names of the preferences the pages read.
    /// </summary>
    internal static class Constants
    {
        /// <summary>The database preference that holds the address of the CRM web API (as PrinoLio.GetActWebApiUrl reads it).</summary>
        internal const string PREFERENCE_ACTWEBAPIURL = "Act.ApiUrl";
    }
}
