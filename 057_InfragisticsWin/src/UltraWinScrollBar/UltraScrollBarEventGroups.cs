/*
 * Event groups, with AllEvents at 0, BeforeEvents at 1 and AfterEvents at 2.
 */
namespace Infragistics.Win.UltraWinScrollBar
{
	public enum UltraScrollBarEventGroups
	{
        AllEvents		= 0,
        BeforeEvents	= 1,
        AfterEvents		= 2,
	}
}
