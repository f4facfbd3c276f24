// Stand-in for Office's loaded-ribbon handle (Microsoft.Office.Core.IRibbonUI), handed to the ribbon's onLoad callback.
namespace Microsoft.Office.Core
{
    public interface IRibbonUI
    {
        void Invalidate();

        void InvalidateControl(string ControlID);
    }
}
