// Stand-in for the CRM SDK's image resource names (read through GetLicenseResourceString).
namespace Act.Shared.Defs
{
    public enum eImages
    {
        R_000_ICO,
        MdiActMaintenanceOrd_Grey,
        R_online_help_32_png
    }
}
