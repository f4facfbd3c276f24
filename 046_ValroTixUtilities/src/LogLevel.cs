namespace ValroTix.Utilities
{
    /// <summary>
    /// Members rely on default ordering, DEBUG is 0 up to FATAL at 4.
    /// </summary>
    public enum LogLevel
    {
        DEBUG,
        INFO,
        WARNING,
        ERROR,
        FATAL
    }
}
