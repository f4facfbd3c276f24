// Stand-in for a VSTO ribbon check box (Microsoft.Office.Tools.Ribbon.RibbonCheckBox); the ribbon manager sets Checked and raises Click.
namespace Microsoft.Office.Tools.Ribbon
{
    public sealed class RibbonCheckBox : RibbonControl
    {
        public bool Checked { get; set; }

        public event RibbonControlEventHandler Click;

        internal void OnClick(bool pressed)
        {
            Checked = pressed;
            Click?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }
}
