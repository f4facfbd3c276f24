// Stand-in for the CRM host's shared culture holder (Act.Shared.Utilities.AysncThreadCultureInfo): the UI culture the program's other threads take on.
using System.Globalization;

namespace Act.Shared.Utilities
{
    public static class AysncThreadCultureInfo
    {
        public static CultureInfo ThreadUICultureInfo { get; set; }
    }
}
