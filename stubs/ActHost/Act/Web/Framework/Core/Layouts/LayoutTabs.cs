// Stand-in for the CRM web program's layout tabs: the tab providers plug-ins add per layout, and the tabs they give.
using System.Collections.Generic;
using System.Linq;

namespace Act.Web.Framework.Core.Layouts
{
    public class LayoutTabs
    {
        private readonly ACTSessionManager session;
        private readonly List<KeyValuePair<LayoutType, CustomTabProvider>> providers = new List<KeyValuePair<LayoutType, CustomTabProvider>>();

        internal LayoutTabs(ACTSessionManager session)
        {
            this.session = session;
        }

        public void AddCustomTabProvider(LayoutType layout, CustomTabProvider provider)
        {
            providers.Add(new KeyValuePair<LayoutType, CustomTabProvider>(layout, provider));
        }

        /// <summary>The tabs (name and page) the providers give for a layout; a provider that answers false gives none.</summary>
        public IEnumerable<KeyValuePair<string, string>> GetTabs(LayoutType layout)
        {
            foreach (var p in providers.Where(p => p.Key == layout))
            {
                string name, url;
                if (p.Value(session, out name, out url)) yield return new KeyValuePair<string, string>(name, url);
            }
        }
    }
}
