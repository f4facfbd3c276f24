// Stand-in for the CRM desktop program's menu or toolbar item: text, command (URN), icon, state, sub-items and a Click event.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Act.UI.Core
{
    public class CommandBarControl
    {
        public delegate void ItemClicked(object sender, EventArgs e);

        public enum ItemDisplayStyle
        {
            Text,
            Icon,
            IconAndText
        }

        private readonly List<CommandBarControl> subItems = new List<CommandBarControl>();
        private string text;
        private bool enabled = true;
        private bool visible = true;
        private Icon icon;

        public CommandBarControl(string text, string command)
        {
            this.text = text;
            Command = command;
        }

        public event ItemClicked Click;

        /// <summary>The item's key, the URN its command is registered under.</summary>
        public string Command { get; }
        public string ToolTipText { get; set; }
        public Image Image { get; set; }
        public bool HasSeparator { get; set; }
        public ItemDisplayStyle DisplayStyle { get; set; }
        public string Text { get { return text; } set { text = value; Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public Icon Icon { get { return icon; } set { icon = value; Changed(); } }

        public CommandBarControl[] SubItems => subItems.ToArray();

        /// <summary>The bar the item (or its top-level parent) is on.</summary>
        internal CommandBar Bar { get; set; }
        internal CommandBarControl Parent { get; private set; }

        public void AddSubItem(CommandBarControl item) => AddSubItem(item, subItems.Count);

        public void AddSubItem(CommandBarControl item, int index)
        {
            item.Parent = this;
            subItems.Insert(Math.Max(0, Math.Min(index, subItems.Count)), item);
            Changed();
        }

        public void RemoveSubItem(CommandBarControl item)
        {
            if (subItems.Remove(item))
            {
                item.Parent = null;
                Changed();
            }
        }

        public bool ContainsSubItem(string command) => subItems.Any(i => i.Command == command);

        /// <summary>Clicks the item as a user does: raises Click, then runs the command registered under its URN; a disabled item does nothing.</summary>
        public void PerformClick()
        {
            if (!Enabled) return;
            Click?.Invoke(this, EventArgs.Empty);
            Root.Bar?.Owner?.Application?.ExecuteCommand(Command);
        }

        /// <summary>This item and, depth first, all its sub-items.</summary>
        internal IEnumerable<CommandBarControl> SelfAndDescendants()
        {
            yield return this;
            foreach (CommandBarControl item in subItems)
                foreach (CommandBarControl d in item.SelfAndDescendants())
                    yield return d;
        }

        private CommandBarControl Root => Parent == null ? this : Parent.Root;

        internal void Changed() => Root.Bar?.Changed();
    }
}
