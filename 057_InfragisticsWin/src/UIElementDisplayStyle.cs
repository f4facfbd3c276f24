/*
 * Three display styles, with Default as the zero value.
 */
namespace Infragistics.Win
{
	public enum UIElementDisplayStyle
	{
		Default = 0,
		Standard = 1,
		Flat = 2
	}
}
