// Stand-in for the e-marketing vendor's OAuth2 client library: an authorization the sign-in service granted.
namespace SwiftpageOAuth2Client
{
    public class AuthorizationState : IOAuth2AuthorizationState
    {
        public AuthorizationState(string accessToken)
        {
            AccessToken = accessToken;
        }

        public string AccessToken { get; }
    }
}
