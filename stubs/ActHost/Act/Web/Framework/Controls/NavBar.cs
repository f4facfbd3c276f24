// Stand-in for the CRM web program's navigation bar: the button providers plug-ins add, and the buttons they give.
using System.Collections.Generic;

namespace Act.Web.Framework.Controls
{
    public delegate bool CustomNavBarItemProvider(ACTSessionManager session, out string id, out string action, out string cssclass, out string imgUrl, out string width, out string height, out string caption);

    public class NavBar
    {
        private readonly ACTSessionManager session;
        private readonly List<CustomNavBarItemProvider> providers = new List<CustomNavBarItemProvider>();

        internal NavBar(ACTSessionManager session)
        {
            this.session = session;
        }

        public void AddCustomNavBarItemProvider(CustomNavBarItemProvider provider)
        {
            providers.Add(provider);
        }

        /// <summary>The buttons (id, caption, action) the providers give, in order; a provider that answers false gives none.</summary>
        public IEnumerable<string[]> GetButtons()
        {
            foreach (CustomNavBarItemProvider provider in providers)
            {
                string id, action, cssclass, imgUrl, width, height, caption;
                if (provider(session, out id, out action, out cssclass, out imgUrl, out width, out height, out caption)) yield return new[] { id, caption, action };
            }
        }
    }
}
