// Stand-in for the CRM SDK's built-in history types (E-mail Sent is 16 and Mail Merge 5, as callers cast them).
namespace Act.Framework.Histories
{
    public enum SystemHistoryType
    {
        Note = 1,
        GeneralEmail = 2,
        WordMailMerge = 3,
        MessageAddedToContact = 4,
        MailMerge = 5,
        Letter = 6,
        IncomingEmail = 7,
        GeneralHistoryGeneric = 8,
        GeneralHistoryEMailTransmitted = 9,
        GeneralHistoryEMail = 10,
        FutureEmail = 11,
        EmailMessageAddedToContact = 12,
        EmailSent = 16
    }
}
