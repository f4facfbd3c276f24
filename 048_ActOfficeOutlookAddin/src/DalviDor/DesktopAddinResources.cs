using Act.Outlook.Addin.Shared;

namespace DalviDor
{
    /// <summary>The desktop add-in's name, its buttons (id, caption, tip) and its options page.</summary>
    internal class DesktopAddinResources : IACTAddinResources
    {
        public string ACT => "ACT";
        public string NoContactsNotification => "No contacts were chosen: the e-mail is not recorded.";
        public string OptionsPageClassName => typeof(HistoryOptions).FullName;
        public string OptionsPageTitle => "History Options";
        public string AttachToContactButtonCaption => "Attach to Contacts";
        public string AttachToContactButtonToolTip => "Record the selected e-mails as history for the contacts you pick";
        public string AttachToContactTag => "AttachToContact";
        public string QuickAttachButtonCaption => "Quick Attach";
        public string QuickAttachButtonToolTip => "Record the selected e-mails as history for the contacts their addresses match";
        public string QuickAttachTag => "QuickAttach";
        public string CreateContactButtonCaption => "Create Contact";
        public string CreateContactButtonToolTip => "Create contacts for the senders of the selected e-mails";
        public string CreateContactTag => "CreateContact";
        public string CreateActivityButtonCaption => "Schedule Activity";
        public string CreateActivityButtonToolTip => "Schedule an activity from the selected e-mail";
        public string CreateActivityTag => "CreateActivity";

        // The desktop add-in has no sync buttons.
        public string SyncContactsButtonCaption => null;
        public string SyncContactsButtonToolTip => null;
        public string SyncContactsTag => null;
        public string SyncCalendarButtonCaption => null;
        public string SyncCalendarButtonToolTip => null;
        public string SyncCalendarTag => null;
    }
}
