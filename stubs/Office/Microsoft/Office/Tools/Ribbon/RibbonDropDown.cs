// Stand-in for a VSTO ribbon drop-down (Microsoft.Office.Tools.Ribbon.RibbonDropDown); the ribbon manager selects an item and raises SelectionChanged.
using System.Collections.Generic;

namespace Microsoft.Office.Tools.Ribbon
{
    public sealed class RibbonDropDown : RibbonControl
    {
        public IList<RibbonDropDownItem> Items { get; } = new List<RibbonDropDownItem>();

        public RibbonDropDownItem SelectedItem { get; set; }

        public bool ShowLabel { get; set; } = true;

        public string SizeString { get; set; }

        public event RibbonControlEventHandler SelectionChanged;

        internal void OnSelect(int index)
        {
            SelectedItem = Items[index];
            SelectionChanged?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }
}
