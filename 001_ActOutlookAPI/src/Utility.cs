/*
 * Returns the text after the '@' of an email address, or an empty string when the input is empty
 * or does not contain exactly one '@'.
 */
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;

namespace Act.Outlook.API
{
    public static class Utility
    {
        public static string GetDomainFromEmail(string senderEmailAddress)
        {
            if (string.IsNullOrEmpty(senderEmailAddress))
            {
                return string.Empty;
            }

            var parts = senderEmailAddress.Split(new char[] { '@' });
            if (parts.Length != 2)
            {
                return string.Empty;
            }

            return parts[1];
        }

    }
}
