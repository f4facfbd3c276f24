using System;

namespace ActMailmerge.Core.Configuration
{
    /// <summary>The tokens of a Google or Microsoft account, as the token service answers them (JSON).</summary>
    public class OAuthTokens
    {
        public DateTimeOffset ExpiryTime { get; set; }

        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }
    }
}
