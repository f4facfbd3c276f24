// Stand-in for the CRM web program's core page base: a page that reads the user's session as its SessionManager.
namespace Act.Web.Framework.Core
{
    public class PageBase : Page
    {
        public SessionManager SessionManager => ACTSessionManager;
    }
}
