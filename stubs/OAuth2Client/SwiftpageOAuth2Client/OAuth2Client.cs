// Stand-in for the e-marketing vendor's OAuth2 client library: gets a client-credentials token from a token endpoint and
// writes a bearer Authorization header.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace SwiftpageOAuth2Client
{
    public class OAuth2Client
    {
        private readonly string tokenEndpoint, clientIdentifier, clientSecret;

        public OAuth2Client(string tokenEndpoint, string clientIdentifier, string clientSecret)
        {
            this.tokenEndpoint = tokenEndpoint;
            this.clientIdentifier = clientIdentifier;
            this.clientSecret = clientSecret;
        }

        /// <summary>Asks the token endpoint for a client-credentials token (RFC 6749, 4.4) for the scopes.</summary>
        public IOAuth2AuthorizationState GetClientCredentialsAuthorizationToken(IEnumerable<string> scopes)
        {
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(clientIdentifier + ":" + clientSecret));
                web.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                string reply = web.UploadString(tokenEndpoint, "grant_type=client_credentials&scope=" + Uri.EscapeDataString(string.Join(" ", scopes ?? new string[0])));
                var token = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(reply);
                return new AuthorizationState((string)token["access_token"]);
            }
        }

        public void AuthorizeRequest(WebHeaderCollection headers, IOAuth2AuthorizationState authorization)
        {
            headers[HttpRequestHeader.Authorization] = "Bearer " + authorization.AccessToken;
        }
    }
}
