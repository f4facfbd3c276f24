// Stand-in for the Infragistics.Win selection type: none, one item, several items, or several with drag selection.
namespace Infragistics.Win
{
    public enum SelectType { None, Single, Extended, ExtendedAutoDrag }
}
