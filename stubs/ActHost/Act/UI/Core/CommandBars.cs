// Stand-in for the CRM desktop program's command bars: the main menu bar, then the bars of the loaded views.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Act.UI.Core
{
    public class CommandBars : IEnumerable
    {
        private readonly List<CommandBar> bars = new List<CommandBar>();

        internal CommandBars(ActApplication application)
        {
            Application = application;
        }

        internal ActApplication Application { get; }

        /// <summary>Raised when a bar, or an item on one, changes (the main window redraws its menus).</summary>
        internal event EventHandler Changed;

        /// <summary>The bar of that name, or null.</summary>
        public CommandBar this[string name] => bars.FirstOrDefault(b => b.Name == name);

        public CommandBar this[int index] => bars[index];

        public int Count => bars.Count;

        /// <summary>The item with that command (URN) on any bar, or null.</summary>
        public CommandBarControl GetBarControl(string command) => bars.Select(b => b.ControlCollection[command]).FirstOrDefault(c => c != null);

        public IEnumerator GetEnumerator() => bars.GetEnumerator();

        internal void Add(CommandBar bar)
        {
            bar.Owner = this;
            bars.Add(bar);
            OnChanged();
        }

        internal void Remove(CommandBar bar)
        {
            bars.Remove(bar);
            bar.Owner = null;
            OnChanged();
        }

        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }
}
