namespace Act.Outlook.Service.Interfaces
{
    /// <summary>Which addresses of an e-mail a quick attach records it to.</summary>
    public enum QuickAttachContactType
    {
        NoQuickAttach,
        SenderOnly,
        ToAndSender,
        CcAndSender,
        ToAndCcAndSender
    }
}
