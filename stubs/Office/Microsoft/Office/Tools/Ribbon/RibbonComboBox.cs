// Stand-in for a VSTO ribbon combo box (Microsoft.Office.Tools.Ribbon.RibbonComboBox); the ribbon manager sets Text and raises TextChanged.
using System.Collections.Generic;

namespace Microsoft.Office.Tools.Ribbon
{
    public sealed class RibbonComboBox : RibbonControl
    {
        public IList<RibbonDropDownItem> Items { get; } = new List<RibbonDropDownItem>();

        public string Text { get; set; }

        public string SizeString { get; set; }

        public event RibbonControlEventHandler TextChanged;

        internal void OnChange(string text)
        {
            Text = text;
            TextChanged?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }
}
