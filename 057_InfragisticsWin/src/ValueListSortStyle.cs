/*
 * Sort styles numbered 0 to 4, with None as the zero value.
 */
namespace Infragistics.Win
{
	public enum ValueListSortStyle
	{
		None				= 0,
		Ascending			= 1,
		Descending			= 2,
		AscendingByValue	= 3,
		DescendingByValue	= 4,
	}
}
