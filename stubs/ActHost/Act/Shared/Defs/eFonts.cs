// Stand-in for the CRM SDK's font resource names (read through GetLicenseResourceString).
namespace Act.Shared.Defs
{
    public enum eFonts
    {
        SegoesUI
    }
}
