using System;

namespace ValroTix.Core
{
    /// <summary>
    /// OAuthManager stores this object as JSON by property name, so renaming a property drops that
    /// value from files saved earlier.
    /// </summary>
    public class OAuthTokens
    {
        /// <summary>
        /// DateTimeOffset keeps its offset through JSON, so the stored expiry instant stays
        /// unambiguous.
        /// </summary>
        private DateTimeOffset _expiryTime;
        /// <summary>
        /// Gets or sets the expiry time.
        /// </summary>
        /// <value>
        /// The expiry time.
        /// </value>
        public DateTimeOffset ExpiryTime
        {
            get { return _expiryTime; }
            set { _expiryTime = value; }
        }

        private string _accessToken;
        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        /// <value>
        /// The access token.
        /// </value>
        public string AccessToken
        {
            get { return _accessToken; }
            set { _accessToken = value; }
        }

        private string _refreshToken;
        /// <summary>
        /// Gets or sets the refresh token.
        /// </summary>
        /// <value>
        /// The refresh token.
        /// </value>
        public string RefreshToken
        {
            get { return _refreshToken; }
            set { _refreshToken = value; }
        }
    }
}
