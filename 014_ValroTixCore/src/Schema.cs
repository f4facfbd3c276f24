namespace ValroTix.Core
{
    /// <summary>
    /// The add-on's folder under the user's application data folder (as OAuthManager names it).
    /// </summary>
    internal static class Schema
    {
        internal const string ApplicationPath = @"\ValroTix";
    }
}
