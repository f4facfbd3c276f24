// Stand-in for the CRM web program's user control base: an ASP.NET user control that reads the user's session manager.
namespace Act.Web.Framework
{
    public class WebUserControl : System.Web.UI.UserControl
    {
        public ACTSessionManager ACTSessionManager => ACTSessionManager.Current;
    }
}
