// Stand-in for the CRM web program's session manager: the session, its framework, the menu, the layout tabs and the navigation bar plug-ins add.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using Act.Web.Framework.Controls;
using Act.Web.Framework.Core;
using Act.Web.Framework.Core.Layouts;

namespace Act.Web.Framework
{
    /// <summary>
    /// Outside a web server, a start makes one (new ACTSessionManager()), logs its Framework on and calls each plug-in's
    /// Init; Current then gives it. Plug-ins run in the web program's log-on request, so outside a web server the session
    /// manager makes that request (http://localhost/Default.aspx, with an in-memory ASP.NET session) the thread's current
    /// HTTP context. Under ASP.NET, Current keeps one per HTTP session: the first request logs it on with
    /// the appSettings ActHost.Pad, ActHost.User and ActHost.Password and calls Init of the IWebPlugin classes (public or not) of the
    /// assemblies that ActHost.WebPlugins lists (comma-separated names, loaded from bin).
    /// </summary>
    public class ACTSessionManager : SessionManager
    {
        private const string SessionKey = "ActHost.ACTSessionManager";
        private static ACTSessionManager current;

        public ACTSessionManager() : this(LogOnRequest().Session, "/")
        {
            current = this;
            ACTSession[SessionKey] = this;
        }

        private ACTSessionManager(HttpSessionState session, string appPath) : base(session, appPath)
        {
            LayoutTabs = new LayoutTabs(this);
            NavBar = new NavBar(this);
        }

        private static HttpContext LogOnRequest()
        {
            // Mono's System.Web reads its settings for the current request from the request's web application: outside a
            // web server that is this program's folder at the root.
            if (HttpRuntime.AppDomainAppVirtualPath == null)
            {
                AppDomain.CurrentDomain.SetData(".appVPath", "/");
                AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            }
            var context = new HttpContext(new HttpRequest("Default.aspx", "http://localhost/Default.aspx", ""), new HttpResponse(TextWriter.Null));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"), new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            return HttpContext.Current = context;
        }

        public WebMenu Menu { get; } = new WebMenu();
        public LayoutTabs LayoutTabs { get; }
        public NavBar NavBar { get; }

        private string currentContactID;

        /// <summary>The id of the contact the user has open; the user's own record (as after log-on) until set.</summary>
        public string CurrentContactID
        {
            get { return currentContactID ?? (Framework.IsLoggedOn ? Framework.CurrentUser.Contact?.ID.ToString() : null); }
            set { currentContactID = value; }
        }

        /// <summary>The contacts the user is looking at (the current lookup).</summary>
        private ContactLookup contacts;
        public ContactLookup Contacts => contacts ?? (contacts = new ContactLookup(Framework));
        /// <summary>The user's calendar settings (time zone).</summary>
        public CalendarInfo CalendarInfo { get; } = new CalendarInfo();
        /// <summary>The group the user has open.</summary>
        public SessionGroups Groups { get; } = new SessionGroups();
        /// <summary>The company the user has open.</summary>
        public SessionCompanies Companies { get; } = new SessionCompanies();
        /// <summary>The opportunities the user is looking at.</summary>
        public SessionOpportunities Opportunities { get; } = new SessionOpportunities();
        /// <summary>The name of the view the user has open: Contacts (as after log-on) until set.</summary>
        public string CurrentView { get; set; } = "Contacts";

        /// <summary>The session manager of the current HTTP session, else the last one made outside a web server.</summary>
        public static ACTSessionManager Current
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context?.Session == null) return current;
                ACTSessionManager manager = context.Session[SessionKey] as ACTSessionManager;
                if (manager == null)
                {
                    manager = new ACTSessionManager(context.Session, VirtualPathUtility.AppendTrailingSlash(context.Request.ApplicationPath));
                    context.Session[SessionKey] = manager;
                    manager.StartFromSettings(context);
                }
                return manager;
            }
        }

        private void StartFromSettings(HttpContext context)
        {
            string pad = ConfigurationManager.AppSettings["ActHost.Pad"];
            if (string.IsNullOrEmpty(pad)) return;
            Framework.LogOn(context.Server.MapPath(pad), ConfigurationManager.AppSettings["ActHost.User"], ConfigurationManager.AppSettings["ActHost.Password"] ?? "");
            foreach (string name in (ConfigurationManager.AppSettings["ActHost.WebPlugins"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                foreach (Type type in Assembly.Load(name.Trim()).GetTypes().Where(t => typeof(IWebPlugin).IsAssignableFrom(t) && !t.IsAbstract))
                    ((IWebPlugin)Activator.CreateInstance(type)).Init(this);
        }
    }
}
