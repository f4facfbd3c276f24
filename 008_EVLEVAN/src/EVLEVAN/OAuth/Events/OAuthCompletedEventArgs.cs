using System;

namespace EVLEVAN.OAuth.Events;

/// <summary>
/// EventArgs to generate once OAuth has completed
/// </summary>
public class OAuthCompletedEventArgs : EventArgs
{
    /// <summary>
    /// Determines if the OAuth failed
    /// </summary>
    public bool IsError { get; set; }

    /// <summary>
    /// If IsError is true, this property will be set with the error details Json
    /// </summary>
    public string ErrorDetailsJson { get; set; }

    /// <summary>
    /// The OAuth token
    /// </summary>
    public OAuthTokens OAuthTokens { get; set; }
}
