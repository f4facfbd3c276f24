// Stand-in for the CRM web program's user control base: an ASP.NET user control that reads the user's session manager.
namespace Act.Web.Framework
{
    public class WebUserControl : System.Web.UI.UserControl
    {
        private ACTSessionManager manager;

        /// <summary>The session manager of the current request, unless the page hands the control one.</summary>
        public ACTSessionManager ACTSessionManager
        {
            get { return manager ?? ACTSessionManager.Current; }
            set { manager = value; }
        }
    }
}
