// Stand-in for a VSTO ribbon label (Microsoft.Office.Tools.Ribbon.RibbonLabel).
namespace Microsoft.Office.Tools.Ribbon
{
    public sealed class RibbonLabel : RibbonControl
    {
    }
}
