// Stand-in for the Infragistics.Shared licensed component: a component that holds the licence it was granted.
namespace Infragistics.Shared
{
    public interface IUltraLicensedComponent
    {
        UltraLicense License { get; }
    }
}
