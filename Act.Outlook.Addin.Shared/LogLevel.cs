namespace Act.Outlook.Addin.Shared
{
    /// <summary>How serious a line of the add-in's trace is.</summary>
    public enum LogLevel
    {
        INFO,
        ERROR,
        CRITICAL
    }
}
