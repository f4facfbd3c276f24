// Stand-in for the CRM host's e-marketing connection: the account's sign-in and the addresses of the e-marketing
// services, from the appSettings ActHost.Emarketing.DataApi (the services' base address) and
// ActHost.Emarketing.AccessToken (the account's token once it is connected; none: not connected).
using System.Configuration;
using SwiftpageOAuth2Client;

namespace Act.Engage
{
    public static class ACTSPE20Plugin_Base
    {
        public static ServerSetInfo ActiveServerSetInfo { get; } = new ServerSetInfo(ConfigurationManager.AppSettings["ActHost.Emarketing.DataApi"] ?? "");

        /// <summary>The connected account's authorization, or null while no account is connected.</summary>
        public static IOAuth2AuthorizationState AccountOAuth { get; set; } =
            string.IsNullOrEmpty(ConfigurationManager.AppSettings["ActHost.Emarketing.AccessToken"]) ? null : new AuthorizationState(ConfigurationManager.AppSettings["ActHost.Emarketing.AccessToken"]);

        /// <summary>The address of a data service (e.g. "Contacts") under the active server set.</summary>
        public static string GetDataApiURL(string service) => ActiveServerSetInfo.DataApi.TrimEnd('/') + "/" + service;
    }
}
