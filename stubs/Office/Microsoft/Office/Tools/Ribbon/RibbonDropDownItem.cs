// Stand-in for an entry of a VSTO ribbon drop-down or combo box (Microsoft.Office.Tools.Ribbon.RibbonDropDownItem).
namespace Microsoft.Office.Tools.Ribbon
{
    public sealed class RibbonDropDownItem
    {
        internal RibbonDropDownItem()
        {
        }

        public string Label { get; set; }

        public object Tag { get; set; }
    }
}
