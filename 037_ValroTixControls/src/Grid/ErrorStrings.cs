namespace ValroTix.Controls
{
    /// <summary>The names of the add-on's error texts the grid shows (read from ValroTix.Lang's strings).</summary>
    public static class ErrorStrings
    {
        public const string REASSIGNING_ERROR = "REASSIGNING_ERROR";
        public const string MAILMERGE_ERROR = "MAILMERGE_ERROR";
    }
}
