// Stand-in for VSTO's ribbon collection (Microsoft.Office.Tools.Ribbon.RibbonCollectionBase): finds the add-in's ribbons by type, optionally for one window.
using System;
using System.Linq;
using System.Reflection;

namespace Microsoft.Office.Tools.Ribbon
{
    public abstract class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;
        private object context;

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            this.factory = factory;
        }

        protected T GetRibbon<T>() where T : RibbonBase
        {
            return factory.Ribbons.OfType<T>().FirstOrDefault(r => context == null || r.Context == context);
        }

        protected T GetRibbonContextCollection<T>(object context) where T : RibbonCollectionBase
        {
            var collection = (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { factory }, null);
            collection.context = context;
            return collection;
        }
    }
}
