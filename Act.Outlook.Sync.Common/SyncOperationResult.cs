namespace Act.Outlook.Sync.Common
{
    /// <summary>How a synchronization ended, and what it did (or why it failed) in a line.</summary>
    public class SyncOperationResult
    {
        public bool Success { get; set; }

        public bool Canceled { get; set; }

        public string Summary { get; set; }
    }
}
