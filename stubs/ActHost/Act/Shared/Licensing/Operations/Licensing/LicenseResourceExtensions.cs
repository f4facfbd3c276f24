// Stand-in for the CRM SDK's hidden licence-resource lookup (an enum member names a hidden text): returns the member's number as text ("#2"), decodes nothing.
using System;

namespace Act.Shared.Licensing.Operations.Licensing
{
    public static class LicenseResourceExtensions
    {
        public static string GetLicenseResourceString(this Enum resource)
        {
            return "#" + Convert.ToInt32(resource);
        }
    }
}
