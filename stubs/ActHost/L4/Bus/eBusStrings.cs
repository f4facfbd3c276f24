// Stand-in for the host's bus string resource names (read through GetLicenseResourceString).
namespace L4.Bus
{
    public enum eBusStrings
    {
        liiSalsPartneringActTeam,
        liiSalsPartneringActTeamAdmin,
        liiSalsPartneringTeamsAdmin
    }
}
