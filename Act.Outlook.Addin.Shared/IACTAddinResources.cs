namespace Act.Outlook.Addin.Shared
{
    /// <summary>The texts a flavour of the add-in gives the shared add-in code: its name, its buttons, its options page.</summary>
    public interface IACTAddinResources
    {
        string ACT { get; }
        string NoContactsNotification { get; }
        string OptionsPageClassName { get; }
        string OptionsPageTitle { get; }
        string AttachToContactButtonCaption { get; }
        string AttachToContactButtonToolTip { get; }
        string AttachToContactTag { get; }
        string QuickAttachButtonCaption { get; }
        string QuickAttachButtonToolTip { get; }
        string QuickAttachTag { get; }
        string CreateContactButtonCaption { get; }
        string CreateContactButtonToolTip { get; }
        string CreateContactTag { get; }
        string CreateActivityButtonCaption { get; }
        string CreateActivityButtonToolTip { get; }
        string CreateActivityTag { get; }

        /// <summary>The sync buttons' texts and tags (null tag: the flavour has no such button).</summary>
        string SyncContactsButtonCaption { get; }
        string SyncContactsButtonToolTip { get; }
        string SyncContactsTag { get; }
        string SyncCalendarButtonCaption { get; }
        string SyncCalendarButtonToolTip { get; }
        string SyncCalendarTag { get; }
    }
}
