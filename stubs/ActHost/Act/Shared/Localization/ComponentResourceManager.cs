// Stand-in for the CRM host's localized resource manager (Act.Shared.Localization.ComponentResourceManager): reads the type's own resources, as the framework's does.
using System;

namespace Act.Shared.Localization
{
    public class ComponentResourceManager : System.ComponentModel.ComponentResourceManager
    {
        public ComponentResourceManager(Type t) : base(t)
        {
        }

        /// <summary>The culture the host is installed in: the stand-in's host is installed in the machine's culture.</summary>
        public string GetInstalledCulture() => System.Globalization.CultureInfo.InstalledUICulture.Name;
    }
}
