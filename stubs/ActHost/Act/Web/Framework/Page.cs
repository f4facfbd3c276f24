// Stand-in for the CRM web program's page base: an ASP.NET page that reads the user's session manager.
namespace Act.Web.Framework
{
    public class Page : System.Web.UI.Page
    {
        public ACTSessionManager ACTSessionManager => ACTSessionManager.Current;
    }
}
