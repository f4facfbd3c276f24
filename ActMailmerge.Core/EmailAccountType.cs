namespace ActMailmerge.Core
{
    /// <summary>
    /// The kind of account EmailEngine sends through. The order is that of the settings page's account list (and of
    /// EmailType), which callers cast to it.
    /// </summary>
    public enum EmailAccountType
    {
        SMTP,
        Google,
        Microsoft
    }
}
