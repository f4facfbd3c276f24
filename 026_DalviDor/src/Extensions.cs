using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace DalviDor
{
    /// <summary>
    /// Small helpers the ribbon uses on texts and on Outlook's selection
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// The text cut to at most maxLength characters; null gives an empty text
        /// </summary>
        public static string TruncateString(this string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            return text.Length <= maxLength ? text : text.Substring(0, maxLength);
        }

        /// <summary>
        /// Whether at least one mail item is selected
        /// </summary>
        public static bool EnsureMailItemsSelected(this Selection selection)
        {
            return selection.Count > 0 && selection.Cast<object>().Any(item => item is MailItem);
        }
    }
}
