// Stand-in for the CRM web API server behind the client library: log-ons kept by bearer token, each an ActFramework
// on the in-memory database that the .pad files name (stubs/ActHost), and the answers the clients build from it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Act.Framework;
using Act.WebAPI.Exceptions;

namespace Act.WebAPI.Repository
{
    internal static class WebApiServer
    {
        private static readonly Dictionary<string, ActFramework> Sessions = new Dictionary<string, ActFramework>();

        /// <summary>Logs the configuration's user on to its database; the answer's result is the new bearer token.</summary>
        internal static ApiResponse<string> LogOn(ActDatabaseConfiguration configuration)
        {
            var framework = new ActFramework();
            try
            {
                framework.LogOn(configuration.User, configuration.Password, configuration.Host, configuration.ActDatabaseName);
            }
            catch (InvalidLogonException)
            {
                return new ApiResponse<string>(HttpStatusCode.Unauthorized, null);
            }
            catch (MissingDatabaseException)
            {
                return new ApiResponse<string>(HttpStatusCode.NotFound, null);
            }
            string token = Guid.NewGuid().ToString("N");
            lock (Sessions) Sessions[token] = framework;
            return new ApiResponse<string>(HttpStatusCode.OK, token);
        }

        /// <summary>The log-on the configuration's bearer token stands for; without one the request is refused (401).</summary>
        internal static ActFramework Of(ActDatabaseConfiguration configuration)
        {
            string token = configuration?.BearerToken;
            ActFramework framework = null;
            lock (Sessions)
                if (token == null || !Sessions.TryGetValue(token, out framework))
                    throw new WebApiException(401, "Unauthorized: no valid bearer token.");
            return framework;
        }

        internal static Task<ApiResponse<T>> Answer<T>(T result, HttpStatusCode status = HttpStatusCode.OK) =>
            Task.FromResult(new ApiResponse<T>(status, result));

        /// <summary>A record id of a request; one that is not a record id is a bad request (400).</summary>
        internal static Guid Id(string id)
        {
            Guid guid;
            if (!Guid.TryParse(id, out guid)) throw new WebApiException(400, "Bad request: '" + id + "' is not a record id.");
            return guid;
        }
    }
}
