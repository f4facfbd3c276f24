using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using Act.Security.Cryptography;
using Act.Shared.Diagnostics;
using Act.WebAPI;
using Act.WebAPI.Repository;
using DalviDor;
using Microsoft.Win32;

namespace Act.Outlook.Sync
{
    using Security = Act.Security.Cryptography.Security;
    using Trace = Act.Shared.Diagnostics.Trace;

    /// <summary>
    /// The sync program's link to the CRM web API: the log-on values of the first address book (the "auth bundle",
    /// HKCU\Software\ACT\APFWOutlookAddressBooks\1, the password encrypted), the user and the user's preferences,
    /// and HTTP clients for the calls the client library lacks.
    /// </summary>
    internal static class WebApiOrganiser
    {
        private const string AddressBooks = @"ACT\APFWOutlookAddressBooks";

        /// <summary>The program's thread-detailed debug log.</summary>
        internal static readonly Logger _log = new Logger();

        /// <summary>The logged-on user's id, the first part of the user's preference names; null when the log-on fails.</summary>
        internal static string userID
        {
            get
            {
                ApiClient client;
                return LogOn(out client)
                    ? client.UsersGetAsync(CancellationToken.None).Result.Result
                        .FirstOrDefault(u => string.Equals(u.Username, client.Configuration.User, StringComparison.OrdinalIgnoreCase))?.Id
                    : null;
            }
        }

        /// <summary>The database's preferences and, named "&lt;user id&gt;_&lt;name&gt;", the user's; none when the log-on fails.</summary>
        internal static IDictionary<string, object> Preferences
        {
            get
            {
                ApiClient client;
                return LogOn(out client)
                    ? client.PreferencesGetAsync(null, CancellationToken.None).Result.Result.ToDictionary(p => p.Name, p => p.Value)
                    : new Dictionary<string, object>();
            }
        }

        /// <summary>User, Password (decrypted), Host, Database and WebAPIUrl of the address book; null when there is none.</summary>
        internal static dynamic GetAuthBundle()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\" + AddressBooks + @"\1"))
            {
                if (key == null) return null;
                dynamic authBundle = new ExpandoObject();
                authBundle.User = Value(key, "user");
                authBundle.Password = NewSecurity().Decrypt(Value(key, "password"));
                authBundle.Host = Value(key, "host");
                authBundle.Database = Value(key, "database");
                authBundle.WebAPIUrl = Value(key, "WebAPIURL");
                return authBundle;
            }
        }

        /// <summary>Stores one value of the address book (user, database …); the password is stored encrypted.</summary>
        internal static void SetAuthBundleItem(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + AddressBooks + @"\1"))
                key.SetValue(name, name == "password" ? NewSecurity().Encrypt(value) : value ?? string.Empty);
        }

        /// <summary>A client that sends the address book's user and password (basic, for /authorize/…) or the bearer token of a log-on (for /api/…).</summary>
        internal static HttpClient CreateHttpClient(bool basicAuthentication)
        {
            var client = new HttpClient();
            ApiClient apiClient;
            if (basicAuthentication)
            {
                dynamic authBundle = GetAuthBundle();
                if (authBundle != null)
                {
                    string credentials = authBundle.User + ":" + authBundle.Password;
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials)));
                }
            }
            else if (LogOn(out apiClient))
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", apiClient.Configuration.BearerToken);
            }
            return client;
        }

        private static bool LogOn(out ApiClient client)
        {
            var configuration = new ActDatabaseConfiguration(AddressBooks, 1);
            client = new ApiClient(configuration, null);
            try
            {
                ApiResponse<string> answer = client.RefreshAuthenticationTokenAsync().Result;
                Trace.WriteLine(string.Format("WebApiOrganiser_LogOn_{0}_{1}", configuration.ActDatabaseName, answer.StatusCode), TraceCategory.Debug, TraceLevel.Verbose);
                if (answer.StatusCode != HttpStatusCode.OK) return false;
                configuration.BearerToken = (_BearerToken)answer.Result;
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteLine("WebApiOrganiser_LogOn_Failed_" + e.GetBaseException().Message, TraceCategory.Debug, TraceLevel.Verbose);
                return false;
            }
        }

        private static Security NewSecurity()
        {
            var security = new Security();
            DebugHelper.InitDebugSession(ref security);
            return security;
        }

        private static string Value(RegistryKey key, string name) => key.GetValue(name)?.ToString() ?? string.Empty;
    }
}
