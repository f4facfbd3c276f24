/*
 * Named button drawing styles numbered 0 to 16 with no gaps, with Default at 0. The enum has no
 * Flags attribute, so each member is a single choice and members are not combined as bits.
 */
namespace Infragistics.Win
{
	public enum UIElementButtonStyle
	{
		Default = 0,
		Button = 1,
		ButtonSoft = 2,
		Flat = 3,
		FlatBorderless = 4,
		PopupSoft = 5,
		PopupSoftBorderless = 6,
		Popup = 7,
		PopupBorderless = 8,
		Borderless = 9,
		Button3D = 10,
		ButtonSoftExtended = 11,
		OfficeXPToolbarButton = 12,
		Button3DOldStyle = 13,
		WindowsXPCommandButton = 14,
		Office2003ToolbarButton = 15,
		Office2007RibbonButton = 16,
	}
}
