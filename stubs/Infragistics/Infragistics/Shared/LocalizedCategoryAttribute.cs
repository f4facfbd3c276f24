// Stand-in for the Infragistics.Shared localized category: a property grid category named by a resource key.
using System;

namespace Infragistics.Shared
{
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
    {
        public LocalizedCategoryAttribute(string key) : base(key) { }
    }
}
