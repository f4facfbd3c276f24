// Stand-in for the VSTO runtime's start-up marker (Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute) on an add-in class.
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; }
    }
}
