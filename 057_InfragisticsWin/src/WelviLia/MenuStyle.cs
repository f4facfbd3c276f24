/*
 * Menu styles without explicit values, so Standard is 0 and Office2003 is 3.
 */
namespace Infragistics.Win.WelviLia
{
	public enum MenuStyle
	{
		Standard,
		Office2000,
		OfficeXP,
		Office2003,
	}
}
