// Stand-in for the CRM SDK's items of a pick list.
using System;
using System.Collections.Generic;

namespace Act.Framework.PickLists
{
    public class PickListItemCollection : List<PickListItem>
    {
        internal PickListItemCollection(IEnumerable<PickListItem> items) : base(items) { }

        /// <summary>The first item whose value is that text (case ignored when asked), or null.</summary>
        public PickListItem FindByStringValue(string value, bool ignoreCase) =>
            Find(i => string.Equals(i.Value, value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
    }
}
