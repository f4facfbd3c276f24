/*
 * Character case filters, with Unchanged as the zero value.
 */
namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum FilterType
	{
		Unchanged = 0,
		LowerCase = 1,
		UpperCase = 2,
	}
}
