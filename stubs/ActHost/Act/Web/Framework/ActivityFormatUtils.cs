// Stand-in for the CRM web program's date formatting settings of a session: the culture its dates are shown in.
using System.Globalization;

namespace Act.Web.Framework
{
    public class ActivityFormatUtils
    {
        /// <summary>The culture of the web program's thread when the session was made, until set.</summary>
        public CultureInfo DateCulture { get; set; } = CultureInfo.CurrentCulture;
    }
}
