/*
 * Arrow button layouts numbered 0 to 4, with OneAtEachEnd as the zero value.
 */
namespace Infragistics.Win.UltraWinScrollBar
{
	public enum ScrollBarArrowStyle
	{
		OneAtEachEnd		= 0,
		BothAtLeftTop		= 1,
		BothAtRightBottom	= 2,
		BothAtEachEnd		= 3,
		None				= 4,
	}
}
