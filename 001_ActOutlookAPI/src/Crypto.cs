/*
 * Reads stored connection settings from a per-user registry key and returns them as a dynamic
 * object whose password has passed through Decrypt. When the key is missing, the returned
 * ExpandoObject has no members, so reading a member such as User from it throws
 * RuntimeBinderException. Any value that is absent becomes an empty string, and Decrypt is called
 * even on an empty password.
 */
using Act.Security.Cryptography;
using Microsoft.Win32;
using System.Dynamic;

namespace Act.Outlook.API
{
    using Security = Act.Security.Cryptography.Security;

    static class Crypto
    {
        internal static string Decrypt(string inPassword)
        {
            var owner_security = new Security();

            // Passed by ref, so Decrypt runs on whatever object InitDebugSession leaves in the
            // variable.
            DebugHelper.InitDebugSession(ref owner_security);

            return owner_security.Decrypt(inPassword);
        }

        internal static dynamic GetAuthBundle()
        {
            dynamic authBundle = new ExpandoObject();

            // OpenSubKey with a single argument opens the key read-only.
            var authKey = Registry.CurrentUser.OpenSubKey(@"Software\ACT\APFWOutlookAddressBooks\1");
            if (authKey is null)
            {
                return authBundle;
            }

            var userValue = authKey.GetValue("user");
            var user = userValue is null ? string.Empty : userValue.ToString();

            userValue = authKey.GetValue("password");
            var pw = userValue is null ? string.Empty : userValue.ToString();
            pw = Decrypt(pw);

            userValue = authKey.GetValue("host");
            var host = userValue is null ? string.Empty : userValue.ToString();

            userValue = authKey.GetValue("database");
            var db = userValue is null ? string.Empty : userValue.ToString();

            userValue = authKey.GetValue("WebAPIURL");
            var apiUrl = userValue is null ? string.Empty : userValue.ToString();


            authBundle.User = user;
            authBundle.Password = pw;
            authBundle.Host = host;
            authBundle.Database = db;
            authBundle.WebAPIUrl = apiUrl;
            return authBundle;

        }

    }

}
