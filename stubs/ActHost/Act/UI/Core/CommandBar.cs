// Stand-in for the CRM desktop program's command bar: a named menu bar or toolbar and its items.
namespace Act.UI.Core
{
    public class CommandBar
    {
        private bool isVisible = true;

        public CommandBar(string name)
        {
            Name = name;
            ControlCollection = new CommandBarControls(this);
        }

        public string Name { get; }
        public CommandBarControls ControlCollection { get; }
        public bool IsVisible { get { return isVisible; } set { isVisible = value; Changed(); } }

        internal CommandBars Owner { get; set; }

        internal void Changed() => Owner?.OnChanged();
    }
}
