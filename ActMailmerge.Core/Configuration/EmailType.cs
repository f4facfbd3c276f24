namespace ActMailmerge.Core.Configuration
{
    /// <summary>The kind of e-mail account the settings keep, in the order of the settings page's account list.</summary>
    public enum EmailType
    {
        SMTP,
        Google,
        Microsoft
    }
}
