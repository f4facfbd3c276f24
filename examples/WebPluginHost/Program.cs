// Example: plays the CRM web program's part for a web plug-in. It makes the session, logs it on, calls Init on the
// plug-in and prints the menu items, layout tabs and navigation bar buttons the plug-in added.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Act.Web.Framework;
using Act.Web.Framework.Core.Layouts;

static class WebPluginHost
{
    // WebPluginHost <plug-in assembly> <pad> <user> <password> [<UI culture>]
    static int Main(string[] args)
    {
        if (args.Length < 4)
        {
            Console.WriteLine("Usage: WebPluginHost <plug-in assembly> <pad> <user> <password> [<UI culture>]");
            return 1;
        }
        if (args.Length > 4)
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = Culture(args[4]);
        var session = new ACTSessionManager();
        session.Framework.LogOn(args[1], args[2], args[3]);
        Console.WriteLine("Logged on as " + session.Framework.CurrentUser.UserLogOn);
        foreach (var type in Assembly.LoadFrom(args[0]).GetTypes().Where(t => typeof(IWebPlugin).IsAssignableFrom(t) && !t.IsAbstract))
        {
            Console.WriteLine("Init " + type.FullName);
            try { ((IWebPlugin)Activator.CreateInstance(type)).Init(session); }
            catch (Exception e) { Console.WriteLine("  Init threw " + e); }
        }
        Console.WriteLine("Menu:");
        Print(session.Menu.Items, "  ");
        foreach (LayoutType layout in Enum.GetValues(typeof(LayoutType)))
            foreach (var tab in session.LayoutTabs.GetTabs(layout))
                Console.WriteLine("Tab on " + layout + ": " + tab.Key + " -> " + tab.Value);
        foreach (string[] button in session.NavBar.GetButtons())
            Console.WriteLine("Navbar button " + button[0] + " \"" + button[1] + "\" " + button[2]);
        return 0;
    }

    // Windows makes a culture for any well-formed name (e.g. "dk"); Mono knows only its own list, so a name it does not
    // know becomes the invariant culture under that name.
    static CultureInfo Culture(string name)
    {
        try { return new CultureInfo(name); }
        catch (CultureNotFoundException) { return new NamedCulture(name); }
    }

    sealed class NamedCulture : CultureInfo
    {
        private readonly string name;
        public NamedCulture(string name) : base("") { this.name = name; }
        public override string Name => name;
        public override string TwoLetterISOLanguageName => name.Split('-')[0];
        public override CultureInfo Parent => InvariantCulture;
    }

    static void Print(WebMenuItemCollection items, string indent)
    {
        foreach (var item in items)
        {
            Console.WriteLine(indent + item.Key + " \"" + item.Caption + "\" " + item.ActionType + " " + item.Action + (item.Visible ? "" : " (hidden)"));
            Print(item.Items, indent + "  ");
        }
    }
}
