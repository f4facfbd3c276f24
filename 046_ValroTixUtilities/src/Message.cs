namespace ValroTix.Utilities
{
    /// <summary>
    /// Fixed texts of the add-on's message boxes.
    /// </summary>
    public static class Message
    {
        public const string MainMessageCaption = "ValroTix";

        public const string TableNotFoundMessage = "Table not found: ";
    }
}
