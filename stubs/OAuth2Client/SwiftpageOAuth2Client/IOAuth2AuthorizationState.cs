// Stand-in for the e-marketing vendor's OAuth2 client library: an authorization (its access token).
namespace SwiftpageOAuth2Client
{
    public interface IOAuth2AuthorizationState
    {
        string AccessToken { get; }
    }
}
