namespace Act.Outlook.Service.Interfaces
{
    /// <summary>
    /// How an e-mail came to be recorded: None records a plain history; Attach, an e-mail attached to contacts the
    /// user chose; QuickAttach, to the contacts its addresses match; FolderAttach, an e-mail filed from a folder.
    /// </summary>
    public enum OutlookHistoryType
    {
        None = 0,
        Attach = 1,
        QuickAttach = 2,
        FolderAttach = 3
    }
}
