using System;

namespace EVLEVAN.OAuth;

/// <summary>
/// Model class for OAuthTokens
/// </summary>
public class OAuthTokens
{
    /// <summary>
    /// Expiry time of the Access token
    /// </summary>
    public DateTimeOffset ExpiryTime { get; set; }

    /// <summary>
    /// Access Token
    /// </summary>
    public string AccessToken { get; set; }

    /// <summary>
    /// Refresh Token
    /// </summary>
    public string RefreshToken { get; set; }
}
