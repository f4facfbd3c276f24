// Stand-in for the CRM web program's main menu: its items and the script files pages include for it.
using System.Collections.Generic;

namespace Act.Web.Framework
{
    public class WebMenu
    {
        public WebMenuItemCollection Items { get; } = new WebMenuItemCollection();
        public List<string> JavascriptIncludes { get; } = new List<string>();

        public void AddJavascriptInclude(string path) => JavascriptIncludes.Add(path);
    }
}
