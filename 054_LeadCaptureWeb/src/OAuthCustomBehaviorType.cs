namespace LeadCaptureWeb
{
    /// <summary>
    /// Which token OAuthCustomBehavior puts in a request's Authorization header: the application's own (client
    /// credentials) or the connected user's account token.
    /// </summary>
    public enum OAuthCustomBehaviorType
    {
        Client,
        User
    }
}
