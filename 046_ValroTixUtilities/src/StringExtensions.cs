using System;

namespace ValroTix.Utilities
{
    /// <summary>Text comparisons the add-on's forms use.</summary>
    public static class StringExtensions
    {
        /// <summary>Whether two texts are the same, ignoring case.</summary>
        public static bool EqualsTo(this string text, string other)
        {
            return string.Equals(text, other, StringComparison.OrdinalIgnoreCase);
        }
    }
}
