namespace LeadCaptureWeb
{
    /// <summary>The part's localized texts (Strings.resx).</summary>
    internal class Strings
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("LeadCaptureWeb.Strings", typeof(Strings).Assembly));

        internal static string basic => ResourceManager.GetString("basic");
        internal static string btnCreateWebForm => ResourceManager.GetString("btnCreateWebForm");
        internal static string btnPreview => ResourceManager.GetString("btnPreview");
        internal static string cancel => ResourceManager.GetString("cancel");
        internal static string company => ResourceManager.GetString("company");
        internal static string CreateFormTitle => ResourceManager.GetString("CreateFormTitle");
        internal static string createFormLabel => ResourceManager.GetString("createFormLabel");
        internal static string email => ResourceManager.GetString("email");
        internal static string extended => ResourceManager.GetString("extended");
        internal static string firstName => ResourceManager.GetString("firstName");
        internal static string fsDetails => ResourceManager.GetString("fsDetails");
        internal static string fsPreview => ResourceManager.GetString("fsPreview");
        internal static string getLeads => ResourceManager.GetString("getLeads");
        internal static string getLeadsPgrsText => ResourceManager.GetString("getLeadsPgrsText");
        internal static string lastName => ResourceManager.GetString("lastName");
        internal static string lblButton => ResourceManager.GetString("lblButton");
        internal static string lblText => ResourceManager.GetString("lblText");
        internal static string lblTextPreview => ResourceManager.GetString("lblTextPreview");
        internal static string lblTitle => ResourceManager.GetString("lblTitle");
        internal static string lblTitlePreview => ResourceManager.GetString("lblTitlePreview");
        internal static string noWebForms => ResourceManager.GetString("noWebForms");
        internal static string ok => ResourceManager.GetString("ok");
        internal static string phone => ResourceManager.GetString("phone");
        internal static string tabName => ResourceManager.GetString("tabName");
        internal static string viewHTML => ResourceManager.GetString("viewHTML");
        internal static string webforms => ResourceManager.GetString("webforms");
    }
}
