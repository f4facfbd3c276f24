// Stand-in for the CRM host's trace text formatter: it holds no translations, so texts and enum names are shown as they are.
using System;

namespace Act.Shared.Diagnostics
{
    public static class TraceFormatter
    {
        public static string FormatMsg(string message)
        {
            return message;
        }

        public static string FormatEnum(Type enumType, object value)
        {
            return Enum.GetName(enumType, value);
        }
    }
}
