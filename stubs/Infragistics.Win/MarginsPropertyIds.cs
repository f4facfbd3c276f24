// Stand-in for the Infragistics.Win margins property ids: which side of a Margins changed.
namespace Infragistics.Win
{
    public enum MarginsPropertyIds { Left, Top, Right, Bottom }
}
