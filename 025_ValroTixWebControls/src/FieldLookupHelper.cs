using ValroTix.Core;

namespace ValroTix.Web.Controls
{
    /// <summary>EditRecord's lookups of a table's special fields: their names (hidden strings) and which layout is the default.</summary>
    internal static class FieldLookupHelper
    {
        public static object GetResourceString(int index)
        {
            return ResourceLookup.ResourceStrings.GetString(index);
        }

        public static bool ReadIsDefault(CustomTableLayout layout)
        {
            return layout.IsDefault;
        }
    }
}
