using System.Collections.Generic;

namespace ValroTix.Web.Controls
{
    /// <summary>Adds several items to a set at once (the grid collects the ids linked to its records so).</summary>
    internal static class HashSetExtensions
    {
        public static void AddRange<T>(this HashSet<T> set, IEnumerable<T> items)
        {
            set.UnionWith(items);
        }
    }
}
