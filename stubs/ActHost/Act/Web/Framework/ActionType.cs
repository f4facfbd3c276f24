// Stand-in for the CRM web program's menu item actions (callers spell JavaScript two ways; both are kept).
namespace Act.Web.Framework
{
    public enum ActionType
    {
        None, Caption, Folder, PageLoad, AutoPostBack, JavaScript, Javascript, JavaScriptFunction
    }
}
