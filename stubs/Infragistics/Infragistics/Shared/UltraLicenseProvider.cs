// Stand-in for the Infragistics licence provider: no licence can be had here, so it refuses every component that asks.
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
    public class UltraLicenseProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (allowExceptions)
                throw new LicenseException(type, instance, "No valid licence was found for " + type.FullName + ": the licence provider refuses every component.");
            return null;
        }
    }
}
