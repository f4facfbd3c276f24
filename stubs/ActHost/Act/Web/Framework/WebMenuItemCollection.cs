// Stand-in for the CRM web program's menu items of one level; the indexer finds a key on this level or below.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Act.Web.Framework
{
    public class WebMenuItemCollection : IEnumerable<IWebMenuItem>
    {
        private readonly List<IWebMenuItem> items = new List<IWebMenuItem>();

        /// <summary>The item with that key on this level or any level below it, or null.</summary>
        public IWebMenuItem this[string key] => items.FirstOrDefault(i => i.Key == key) ?? items.Select(i => i.Items[key]).FirstOrDefault(i => i != null);

        public int Count => items.Count;

        /// <summary>The item at that place on this level.</summary>
        public IWebMenuItem this[int index] => items[index];

        public void RemoveAt(int index) => items.RemoveAt(index);

        public IWebMenuItem Add(string key, string caption, ActionType actionType, string action, bool visible) => AddAt(items.Count, key, caption, actionType, action, visible);

        public IWebMenuItem AddAt(int index, string key, string caption, ActionType actionType, string action, bool visible)
        {
            IWebMenuItem item = new WebMenuItem(key, caption, actionType, action, visible);
            items.Insert(System.Math.Max(0, System.Math.Min(index, items.Count)), item);
            return item;
        }

        /// <summary>Removes the item with that key from this level.</summary>
        public void Remove(string key) => items.RemoveAll(i => i.Key == key);

        public IEnumerator<IWebMenuItem> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
