namespace APFWOutlookServiceClient
{
    /// <summary>The kind of database ABAddDatabase sets up: one reached through a web server.</summary>
    public enum DBAddOptions
    {
        Web
    }
}
