// Stand-in for the CRM web program's menu item.
namespace Act.Web.Framework
{
    internal class WebMenuItem : IWebMenuItem
    {
        internal WebMenuItem(string key, string caption, ActionType actionType, string action, bool visible)
        {
            Key = key;
            Caption = caption;
            ActionType = actionType;
            Action = action;
            Visible = visible;
        }

        public string Key { get; }
        public string Caption { get; set; }
        public ActionType ActionType { get; set; }
        public string Action { get; set; }
        public bool Visible { get; set; }
        public WebMenuItemCollection Items { get; } = new WebMenuItemCollection();
    }
}
