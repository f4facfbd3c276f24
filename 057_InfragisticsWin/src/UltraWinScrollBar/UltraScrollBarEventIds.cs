/*
 * Four scroll bar event ids, numbered 0 to 3.
 */
namespace Infragistics.Win.UltraWinScrollBar
{
	public enum UltraScrollBarEventIds
	{
		MouseEnterElement	= 0,
		MouseLeaveElement	= 1,
		ValueChanged		= 2,
		Scroll				= 3,
	}
}
