// Stand-in for the CRM web API client library's bearer token: the text the log-on returns, sent with every later request.
namespace Act.WebAPI
{
    public sealed class _BearerToken
    {
        private readonly string token;

        private _BearerToken(string token)
        {
            this.token = token;
        }

        public static explicit operator _BearerToken(string token) => token == null ? null : new _BearerToken(token);

        public static implicit operator string(_BearerToken token) => token?.token;

        public override string ToString() => token;
    }
}
