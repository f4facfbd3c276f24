// Stand-in for the CRM SDK's e-mail preference choices (how e-mail is recorded as history, Outlook invitations, new records).
namespace Act.Framework.Preferences.Enums
{
    public enum EmailCreateHistoryType
    {
        None,
        SubjectOnly,
        SubjectAndMessage
    }

    public enum EmailHistoryFormatOptions
    {
        None,
        SubjectOnly,
        SubjectAndMessage,
        AttachEmail
    }

    public enum EmailHistoryContactType
    {
        From,
        FromTo,
        FromCC,
        AllContacts,
        RecipientsOnly,
        SenderAndRecipients,
        Unspecified
    }

    public enum OutlookInvitationAlarmsType
    {
        ACT
    }

    public enum OutlookInvitationAlarmsOptions
    {
        ACT
    }

    public enum OutlookInvitationCreateActivityOptions
    {
        EditAndCreate
    }

    public enum RecordCreationOptions
    {
        Public,
        Private
    }
}
