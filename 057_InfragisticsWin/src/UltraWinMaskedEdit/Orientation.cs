/*
 * Two text directions, with LeftToRight as the zero value.
 */
namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum Orientation
	{
		LeftToRight = 0,
		RightToLeft = 1,
	}
}
