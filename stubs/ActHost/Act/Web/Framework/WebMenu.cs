// Stand-in for the CRM web program's main menu: its items and the script files pages include for it.
using System.Collections.Generic;

namespace Act.Web.Framework
{
    public class WebMenu
    {
        public WebMenuItemCollection Items { get; } = new WebMenuItemCollection();
        public List<string> JavascriptIncludes { get; } = new List<string>();

        /// <summary>The program's standard top-level menus, which plug-ins add their items to by key.</summary>
        public WebMenu()
        {
            Items.Add("m", "Marketing", ActionType.Folder, "", true);
            Items.Add("Extensions", "Extensions", ActionType.Folder, "", true);
            Items.Add("Settings", "Settings", ActionType.Folder, "", true);
            Items.Add("w", "Write", ActionType.Folder, "", true);
        }

        public void AddJavascriptInclude(string path) => JavascriptIncludes.Add(path);
    }
}
