// Stand-in for the CRM web program's session: the user's logged-on framework and the ASP.NET session values pages keep.
using System.Web.SessionState;
using Act.Framework;

namespace Act.Web.Framework.Core
{
    public class SessionManager
    {
        internal SessionManager(HttpSessionState session, string appPath)
        {
            ACTSession = session;
            AppPath = appPath;
            Framework = new ActFramework();
        }

        public ActFramework Framework { get; }
        /// <summary>The ASP.NET session (outside a web server, that of the log-on request the session manager makes).</summary>
        public HttpSessionState ACTSession { get; }
        /// <summary>The web application's root path, ending in /.</summary>
        public string AppPath { get; }
    }
}
