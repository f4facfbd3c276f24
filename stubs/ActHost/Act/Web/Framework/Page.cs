// Stand-in for the CRM web program's page base: an ASP.NET page that reads the user's session manager.
namespace Act.Web.Framework
{
    public class Page : System.Web.UI.Page
    {
        private ACTSessionManager manager;

        /// <summary>The user's session manager, which the page keeps from its start (its background work has no HTTP context).</summary>
        public ACTSessionManager ACTSessionManager => manager ?? (manager = ACTSessionManager.Current);

        protected override void OnInit(System.EventArgs e)
        {
            manager = ACTSessionManager.Current;
            base.OnInit(e);
        }
    }
}
