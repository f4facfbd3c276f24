namespace ActMailmerge.Logging
{
    /// <summary>How serious a logged line is.</summary>
    public enum LogLevel
    {
        Info,
        Error
    }
}
