namespace Act.Office.Outlook.Addin
{
    /// <summary>The add-in's dialog texts (Act_Office_Outlook_Addin.resx), by name.</summary>
    internal class Act_Office_Outlook_Addin
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Act.Office.Outlook.Addin.Act_Office_Outlook_Addin", typeof(Act_Office_Outlook_Addin).Assembly));

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string AutoAttachDialogDescription => ResourceManager.GetString("AutoAttachDialogDescription", Culture);
        internal static string AutoAttachSelectDescription => ResourceManager.GetString("AutoAttachSelectDescription", Culture);
        internal static string createContactButtonText => ResourceManager.GetString("createContactButtonText", Culture);
        internal static string attachText => ResourceManager.GetString("attachText", Culture);
        internal static string OKButtonText => ResourceManager.GetString("OKButtonText", Culture);
        internal static string HeaderText => ResourceManager.GetString("HeaderText", Culture);
        internal static string SelectText => ResourceManager.GetString("SelectText", Culture);
        internal static string QuickAttachMatchedText => ResourceManager.GetString("QuickAttachMatchedText", Culture);
        internal static string QuickAttachUnmatchedText => ResourceManager.GetString("QuickAttachUnmatchedText", Culture);
        internal static string ManageUnmatchedButtonText => ResourceManager.GetString("ManageUnmatchedButtonText", Culture);
    }
}
