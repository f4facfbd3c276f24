/*
 * Ways of including display characters, with Default as the zero value.
 */
namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum DisplayCharIncludeMethod
	{
		Default = 0,
		Always = 1,
		Never = 2,
	}
}
