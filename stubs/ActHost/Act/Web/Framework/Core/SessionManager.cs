// Stand-in for the CRM web program's session: the user's logged-on framework and the ASP.NET session values pages keep.
using System.Web;
using Act.Framework;

namespace Act.Web.Framework.Core
{
    public class SessionManager
    {
        internal SessionManager(HttpSessionStateBase session, string appPath)
        {
            ACTSession = session;
            AppPath = appPath;
            Framework = new ActFramework();
        }

        public ActFramework Framework { get; }
        /// <summary>The ASP.NET session (in memory outside a web server).</summary>
        public HttpSessionStateBase ACTSession { get; }
        /// <summary>The web application's root path, ending in /.</summary>
        public string AppPath { get; }
    }
}
