namespace Act.Outlook.Service.Interfaces
{
    /// <summary>
    /// What a recorded e-mail history holds: date, time and subject; also the message text (HtmlInBody is the same
    /// choice under the name the history service reads); or the message itself as an attached file (AttachFile).
    /// </summary>
    public enum HistoryFormatOptions
    {
        DateTimeSubject = 0,
        DateTimeSubjectMessage = 1,
        HtmlInBody = DateTimeSubjectMessage,
        EmailAsAttachment = 2,
        AttachFile = EmailAsAttachment
    }
}
