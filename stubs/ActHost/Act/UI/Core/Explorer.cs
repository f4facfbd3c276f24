// Stand-in for the CRM desktop program's explorer: its command bars, starting with the main menu bar and its standard menus.
using System;

namespace Act.UI.Core
{
    public class Explorer
    {
        /// <summary>The name of the main menu bar.</summary>
        public string CONNECTED_MENUBAR => "Connected Menus";
        private const string Menu = "act-ui://com.act/application/menu/";

        internal Explorer(ActApplication application)
        {
            CommandBarCollection = new CommandBars(application);
            CommandBar menus = new CommandBar("Connected Menus");
            menus.ControlCollection.Add(new CommandBarControl("&File", Menu + "file"));
            menus.ControlCollection.Add(new CommandBarControl("&Tools", Menu + "tools"));
            CommandBarControl help = new CommandBarControl("&Help", Menu + "help");
            help.AddSubItem(new CommandBarControl("Online Manuals", Menu + "help/onlinemanuals"));
            menus.ControlCollection.Add(help);
            CommandBarCollection.Add(menus);
        }

        public CommandBars CommandBarCollection { get; }

        /// <summary>Raised when the bars are rebuilt (at log-on), so plug-ins add their items again.</summary>
        public event EventHandler BarsReset;

        public void SetActButtonItemEnabled(string command, bool enabled)
        {
            CommandBarControl item = CommandBarCollection.GetBarControl(command);
            if (item != null) item.Enabled = enabled;
        }

        internal void OnBarsReset() => BarsReset?.Invoke(this, EventArgs.Empty);
    }
}
