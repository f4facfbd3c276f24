using System.Configuration;

namespace EVLEVAN.OAuth;

/// <summary>
/// Addresses of the sign-in servers, read once from the program's appSettings under the member
/// names; an unset one is empty.
/// </summary>
public static class ApiRoutes
{
    public static readonly string GOOGLE_BASE_AUTH_API = Setting(nameof(GOOGLE_BASE_AUTH_API));

    public static readonly string GOOGLE_OAUTH_REDIRECT_URL = Setting(nameof(GOOGLE_OAUTH_REDIRECT_URL));

    public static readonly string TABLES4_OAUTH_API = Setting(nameof(TABLES4_OAUTH_API));

    /// <summary>
    /// Put in front of the local address that the server sends the tokens back to.
    /// </summary>
    public static readonly string OAUTH_CALLBACK_URL = Setting(nameof(OAUTH_CALLBACK_URL));

    private static string Setting(string key) => ConfigurationManager.AppSettings[key] ?? string.Empty;
}
