// Stand-in for the CRM web program's plug-in contract: called once a user's session is logged on, to add menus and tabs.
namespace Act.Web.Framework
{
    public interface IWebPlugin
    {
        void Init(ACTSessionManager session);
    }
}
