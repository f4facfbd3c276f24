using System;
using System.Linq;
using System.Net;
using System.Threading;
using Act.Security.Cryptography;
using Act.Shared.Sync;
using Act.WebAPI;
using Act.WebAPI.Contracts;
using Act.WebAPI.Repository;
using Microsoft.Win32;

namespace Act.Outlook.Sync.Common
{
    using Security = Act.Security.Cryptography.Security;

    /// <summary>
    /// The CRM application through its web API: logs the first address book's user on
    /// (HKCU\Software\ACT\APFWOutlookAddressBooks\1) and keeps the user's sync settings as the user's preferences.
    /// </summary>
    public class WebApplicationService : IApplicationService
    {
        public const string AddressBooks = @"ACT\APFWOutlookAddressBooks";

        private ApiClient client;

        public IValidationService ValidationService => null;

        public bool IsLoggedOn => client != null;

        /// <summary>The client of the log-on (logging on first when needed); null while the log-on fails.</summary>
        public ApiClient Client => LogOn().Success ? client : null;

        public ServiceOperationResult LogOn()
        {
            if (client != null) return new ServiceOperationResult { Success = true };
            try
            {
                var configuration = new ActDatabaseConfiguration(AddressBooks, 1);
                var apiClient = new ApiClient(configuration, null);
                ApiResponse<string> answer = apiClient.RefreshAuthenticationTokenAsync().Result;
                if (answer.StatusCode != HttpStatusCode.OK)
                    return new ServiceOperationResult { Message = "Log-on to " + configuration.ActDatabaseName + ": " + answer.StatusCode };
                configuration.BearerToken = (_BearerToken)answer.Result;
                client = apiClient;
                return new ServiceOperationResult { Success = true };
            }
            catch (Exception e)
            {
                Exception cause = e.GetBaseException();
                return new ServiceOperationResult { ExceptionType = cause.GetType().FullName, Message = cause.Message };
            }
        }

        public void Logoff()
        {
            client = null;
        }

        /// <summary>Stores the address book's user and password (encrypted, as the address books keep it), then logs on again.</summary>
        public ServiceOperationResult SaveLogOn(string user, string password)
        {
            var security = new Security();
            DebugHelper.InitDebugSession(ref security);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + AddressBooks + @"\1"))
            {
                key.SetValue("user", user ?? "");
                key.SetValue("password", security.Encrypt(password ?? ""));
            }
            Logoff();
            return LogOn();
        }

        /// <summary>The user's preference "&lt;user id&gt;_&lt;name&gt;", or null.</summary>
        public string GetPreference(string userId, string name)
        {
            if (string.IsNullOrEmpty(userId) || Client == null) return null;
            string id = userId + "_" + name;
            Preference found = client.PreferencesGetAsync(null, CancellationToken.None).Result.Result
                .FirstOrDefault(p => string.Equals(p.Name, id, StringComparison.OrdinalIgnoreCase));
            return found?.Value?.ToString();
        }

        public void SetPreference(string userId, string name, string value)
        {
            if (string.IsNullOrEmpty(userId) || Client == null) return;
            string id = userId + "_" + name;
            client.PreferencesPutAsync(id, new Preference { Id = id, Name = id, Value = value }, CancellationToken.None).Wait();
        }
    }
}
