// Stand-in for the Infragistics.Win tooltip item: supplies the tooltip an element shows.
using System.Drawing;

namespace Infragistics.Win
{
    public interface IToolTipItem
    {
        /// <summary>The tooltip for the element at the mouse position; toolTipInfoDefault holds the defaults to start from.</summary>
        ToolTipInfo GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault);
    }
}
