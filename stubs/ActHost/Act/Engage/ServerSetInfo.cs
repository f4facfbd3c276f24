// Stand-in for the CRM host's e-marketing server set: the data services' base address and the sign-in client's settings
// (the host's own client registration is not there: its identifier, secret and scopes are empty).
using System;
using System.ServiceModel;

namespace Act.Engage
{
    public class ServerSetInfo
    {
        internal ServerSetInfo(string dataApi)
        {
            DataApi = dataApi;
        }

        internal string DataApi { get; }
        public BasicHttpSecurityMode DataApiSecurityMode => DataApi.StartsWith("https:", StringComparison.OrdinalIgnoreCase) ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None;
        public string OAuthServerTokenEndpoint => DataApi.TrimEnd('/') + "/token";
        public string OAuthClientIdentifier => "";
        public string OAuthClientSecret => "";
        public string[] RequestedScopesClient => new string[0];
    }
}
