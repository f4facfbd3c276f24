// Stand-in for a VSTO ribbon button (Microsoft.Office.Tools.Ribbon.RibbonButton); the ribbon manager raises Click.
using System.Drawing;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public sealed class RibbonButton : RibbonControl
    {
        public Image Image { get; set; }

        public bool ShowImage { get; set; }

        public bool ShowLabel { get; set; } = true;

        public RibbonControlSize ControlSize { get; set; }

        public event RibbonControlEventHandler Click;

        internal void OnClick() => Click?.Invoke(this, new RibbonControlEventArgs(this));
    }
}
