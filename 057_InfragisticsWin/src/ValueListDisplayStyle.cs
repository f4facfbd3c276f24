/*
 * Value list display modes numbered 0 to 5, with Default as the zero value.
 */
namespace Infragistics.Win
{
	public enum ValueListDisplayStyle
	{
		Default = 0,
		DataValue				= 1,
		DataValueAndPicture		= 2,
		DisplayText				= 3,
		DisplayTextAndPicture	= 4,
		Picture					= 5,
	}
}
