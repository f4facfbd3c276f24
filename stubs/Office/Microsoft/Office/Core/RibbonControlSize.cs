// Stand-in for Office's ribbon control size (Microsoft.Office.Core.RibbonControlSize).
namespace Microsoft.Office.Core
{
    public enum RibbonControlSize
    {
        RibbonControlSizeRegular = 0,
        RibbonControlSizeLarge = 1,
    }
}
