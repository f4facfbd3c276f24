// Stand-in for VSTO's ribbon object marker (Microsoft.Office.Tools.Ribbon.IRibbonExtension): what an add-in hands the ribbon manager.
namespace Microsoft.Office.Tools.Ribbon
{
    public interface IRibbonExtension
    {
    }
}
