/*
 * Internal subclass of the shared localization manager; SetLocalizedCulture uses it for
 * GetInstalledCulture.
 */
using System;
using Act.Shared.Localization;

namespace System.ComponentModel
{
    internal class ComponentResourceManager : Act.Shared.Localization.ComponentResourceManager
    {
        public ComponentResourceManager(Type type)
          : base(type)
        {
        }
    }
}
