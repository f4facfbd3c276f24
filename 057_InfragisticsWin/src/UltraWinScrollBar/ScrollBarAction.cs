/*
 * Six scroll actions, each with its own value from 0 to 5.
 */
namespace Infragistics.Win.UltraWinScrollBar
{
	public enum ScrollBarAction
	{
		First				= 0,
		Last				= 1,
		SmallIncrement		= 2,
		SmallDecrement		= 3,
		LargeIncrement		= 4,
		LargeDecrement		= 5,
	}
}
