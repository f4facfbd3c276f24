// Stand-in for the CRM SDK's pick list: a named list of items, as the data file gives it
// (<PickList id="…" name="Industry" items="Retail;Services"/>).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Act.Framework.PickLists
{
    public class PickList
    {
        internal PickList(Guid id, string name, IEnumerable<string> items)
        {
            ID = id;
            Name = name;
            Items = new PickListItemCollection(items.Select(v => new PickListItem(DataStore.IdOf(name + "\n" + v), v)));
        }

        internal PickList(PickListType type, string name, string description) : this(DataStore.IdOf(name), name, new string[0])
        {
            Type = type;
            Description = description;
        }

        public Guid ID { get; }
        public string Name { get; }
        public string Description { get; set; }
        public PickListType Type { get; }
        /// <summary>Whether a field bound to the list takes only its items, or many of them.</summary>
        public bool LimitToList { get; set; }
        public bool MultiSelect { get; set; }
        /// <summary>Whether users may add and change the list's items.</summary>
        public bool IsEditable { get; set; }
        /// <summary>Whether a value typed into a bound field that the list lacks is added to it.</summary>
        public bool IsAutoInsert { get; set; }
        public PickListItemCollection Items { get; }
    }
}
