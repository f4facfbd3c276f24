// Stand-in for the CRM desktop program's items of a command bar; the indexer finds an item by URN among all items and sub-items.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Act.UI.Core
{
    public class CommandBarControls : IEnumerable
    {
        private readonly CommandBar bar;
        private readonly List<CommandBarControl> items = new List<CommandBarControl>();

        internal CommandBarControls(CommandBar bar)
        {
            this.bar = bar;
        }

        /// <summary>The item with that command (URN) anywhere on the bar, or null.</summary>
        public CommandBarControl this[string command] => All.FirstOrDefault(c => c.Command == command);

        public CommandBarControl this[int index] => items[index];

        public int Count => items.Count;

        public int Add(CommandBarControl item)
        {
            item.Bar = bar;
            items.Add(item);
            bar.Changed();
            return items.Count - 1;
        }

        public void Remove(CommandBarControl item)
        {
            if (items.Remove(item)) bar.Changed();
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        internal IEnumerable<CommandBarControl> All => items.SelectMany(i => i.SelfAndDescendants());
    }
}
