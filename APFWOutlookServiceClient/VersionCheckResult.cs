namespace APFWOutlookServiceClient
{
    /// <summary>What the history service says of this client's version.</summary>
    public enum VersionCheckResult
    {
        upToDate,
        updateOptional,
        updateRequired
    }
}
