// Stand-in for the CRM web program's menu item: key, caption, action and its sub-items.
namespace Act.Web.Framework
{
    public interface IWebMenuItem
    {
        string Key { get; }
        string Caption { get; set; }
        ActionType ActionType { get; set; }
        string Action { get; set; }
        bool Visible { get; set; }
        WebMenuItemCollection Items { get; }
    }
}
