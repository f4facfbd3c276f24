/*
 * Supplies default preference values in two ways: typed constants for email history, Outlook
 * invitation and record-creation settings, and string defaults looked up by preference key in a
 * resource table. Lookups go through a resource manager that is created on first use and then
 * reused.
 */
namespace Act.Framework.Preferences
{
    public class Defaults
    {
        public const Enums.EmailCreateHistoryType  Email_ActEmail_HistoryOption                             = Enums.EmailCreateHistoryType.SubjectAndMessage;
        public const Enums.EmailHistoryFormatOptions  Email_ActEmail_HistoryReceiveOption                   = Enums.EmailHistoryFormatOptions.None;
        public const Enums.EmailHistoryFormatOptions  Email_ActEmail_HistoryAttachOption                    = Enums.EmailHistoryFormatOptions.SubjectAndMessage;
        public const Enums.EmailHistoryContactType Email_ActEmail_HistoryAttachContactType          = Enums.EmailHistoryContactType.From;
        public const bool                          Email_ActEmail_HistoryAttachCreateContacts       = false;
        public const bool                          Email_ActEmail_OutlookInvitationCreateContacts   = false;
        public const Enums.OutlookInvitationAlarmsType Email_ActEmail_Outlook_Invitation_AlarmsType                 = Enums.OutlookInvitationAlarmsType.ACT;
        public const Enums.OutlookInvitationAlarmsOptions Email_ActEmail_Outlook_Invitation_AlarmsAppOptions         = Enums.OutlookInvitationAlarmsOptions.ACT;
        public const Enums.OutlookInvitationCreateActivityOptions Email_ActEmail_Outlook_Invitation_CreateActivityOptions = Enums.OutlookInvitationCreateActivityOptions.EditAndCreate;
        public const Enums.EmailCreateHistoryType  MailMerge_EmailOptions_HistoryOption                     = Enums.EmailCreateHistoryType.None;
        public const Enums.RecordCreationOptions RCOType = Enums.RecordCreationOptions.Public;
        /// <summary>
        /// Tries the uppercased text after the last slash first, then the whole uppercased key if
        /// that gives null or empty. For example, "Email/ActEmail/HistoryOption" tries
        /// "HISTORYOPTION", then "EMAIL/ACTEMAIL/HISTORYOPTION". A key without a slash gets only
        /// the second lookup, and a null key throws at IndexOf.
        /// </summary>
        public static string GetDefaultValue(string preferenceKey)
        {
            string res = null;
            if (preferenceKey.IndexOf("/") > -1)
                res = ResourceManager.GetString(preferenceKey.ToUpper().Substring(preferenceKey.LastIndexOf("/") + 1));
            if (string.IsNullOrEmpty(res))
                res = ResourceManager.GetString(preferenceKey.ToUpper());
            return res;
        }
        /// <summary>
        /// Built on first access over the "PreferenceDefaults" resources in this assembly, then
        /// cached in _resourceMgr for later calls.
        /// </summary>
        private static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (null == _resourceMgr)
                    _resourceMgr = new Act.Shared.Localization.ActResourceManager("Act.Framework.Preferences.PreferenceDefaults", typeof(Defaults).Assembly);
                return _resourceMgr;
            }
        }
        static System.Resources.ResourceManager _resourceMgr;
    }
}
