// Stand-in for the CRM web program's core page base: a page that reads the user's session as its SessionManager.
using System.Web.UI;

namespace Act.Web.Framework.Core
{
    public class PageBase : Page
    {
        public SessionManager SessionManager => ACTSessionManager;

        /// <summary>
        /// Controls a page keeps from an earlier request (in the session) are re-added to this page. .NET's System.Web
        /// hands the new page on to all their children; Mono's keeps the earlier page below the top level, where a
        /// control then fails to render ("must be placed inside a form tag"). The page is handed on before rendering.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            HandOnPage(this);
            base.Render(writer);
        }

        private void HandOnPage(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child.Page != this) child.Page = this;
                HandOnPage(child);
            }
        }
    }
}
