// Stand-in for the CRM SDK's pick-list item: its id and value.
using System;

namespace Act.Framework.PickLists
{
    public class PickListItem
    {
        internal PickListItem(Guid id, string value)
        {
            ID = id;
            Value = value;
        }

        /// <summary>A new item: its value (as text) and the description shown for it.</summary>
        public PickListItem(object value, string description) : this(Guid.NewGuid(), value?.ToString())
        {
            Description = description;
        }

        public Guid ID { get; }
        public string Value { get; }
        public string Description { get { return description ?? Value; } set { description = value; } }
        private string description;
    }
}
