/*
 * Turns a caption with an ampersand marker into display text plus an access key for ASP.NET
 * controls. Both public helpers call FormattedControlText, which finds the first ampersand and
 * reports the character after it. Buttons get plain text with every ampersand removed, while
 * labels get that key wrapped in underline markup.
 */
namespace DataChartContent
{
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Utility class for handling shortuts.
    /// </summary>
    public class AccessKeyHelper
    {
        public static void InitHtmlInputButton(HtmlInputButton button, string rawText)
        {
            string text = rawText.Replace("&", "");

            bool hasShortcut;
            string shortcut;
            // Only the out values are used here; the underlined string is dropped, so the button
            // shows the ampersand-stripped text instead.
            FormattedControlText(rawText, out hasShortcut, out shortcut);

            button.Value = text;
            if (hasShortcut)
            {
                button.Attributes["accesskey"] = shortcut;
            }
        }

        public static void InitLabel(Label label, WebControl ctrl, string rawText)
        {
            bool hasShortcut;
            string shortcut;
            string text = FormattedControlText(rawText, out hasShortcut, out shortcut);

            label.Text = text;
            if (hasShortcut)
            {
                ctrl.AccessKey = shortcut;
            }
        }

        /// <summary>
        /// Adds underscore markup to the control text if it has the "&" shortcut character. 
        /// </summary>
        private static string FormattedControlText(string rawText, out bool hasShortcut, out string accessKey)
        {
            hasShortcut = false;        // Does the text have a short cut
            accessKey = string.Empty;   // The keyboard shortcut key
            int ampIdx = rawText.IndexOf("&");
            if (ampIdx != -1)
            {
                hasShortcut = true;
                // Takes the ampersand plus the next character, so rawText needs a character after
                // its first ampersand or Substring throws. For "&Save", origKey is "&S" and the
                // key is "S"; every "&S" then becomes "<u>S</u>", giving "<u>S</u>ave".
                string origKey = rawText.Substring(ampIdx, 2);
                string keyOnly = origKey.Replace("&", string.Empty);
                accessKey = keyOnly;
                keyOnly = "<u>" + keyOnly + "</u>";
                rawText = rawText.Replace(origKey, keyOnly);
            }

            return rawText;
        }
    }
}
