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
        FATAL,
        // The spellings the callers use, each the same level as its upper-case name.
        Debug = DEBUG,
        debug = DEBUG,
        Info = INFO,
        INFORMATION = INFO,
        Warning = WARNING,
        Severity_Low = WARNING,
        Error = ERROR,
        Fatal = FATAL,
        Critical = FATAL
    }
}
