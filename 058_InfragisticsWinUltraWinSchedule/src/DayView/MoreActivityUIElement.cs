/*
 * A bare UI element that adds nothing to the base UIElement.
 */
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	public class MoreActivityUIElement : UIElement
	{
		public MoreActivityUIElement(UIElement parent) : base (parent)
		{
		}
	}
}
