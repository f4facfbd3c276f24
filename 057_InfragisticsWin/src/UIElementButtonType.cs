/*
 * Button is an alias of PushButton, so both have value 0 and compare equal.
 */
namespace Infragistics.Win
{
	public enum UIElementButtonType
	{
		PushButton = 0,
		Toggle = 1,
		Button = PushButton,
	}
}
