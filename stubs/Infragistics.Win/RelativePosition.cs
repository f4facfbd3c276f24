// Stand-in for the Infragistics.Win relative position: whether a dropped item goes before or after its target.
namespace Infragistics.Win
{
    public enum RelativePosition { BeforeTarget, AfterTarget }
}
