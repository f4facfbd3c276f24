using System;

namespace GmailLauncher
{
    public partial class FormEmail
    {
        /// <summary>
        /// The addresses typed in a box (separated by ';', ',' or spaces) as one comma-separated list, as the
        /// compose address and the history expect them.
        /// </summary>
        private static string FormatAddresses(string text)
        {
            return string.Join(",", (text ?? string.Empty).Split(new[] { ';', ',', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
