// Stand-in for the Infragistics.Shared localized description: a property grid description named by a resource key.
using System;

namespace Infragistics.Shared
{
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        public LocalizedDescriptionAttribute(string key) : base(key) { }
    }
}
