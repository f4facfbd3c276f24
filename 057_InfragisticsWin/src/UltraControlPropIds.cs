/*
 * Control property ids numbered 1 to 7, so no member has value 0.
 */
namespace Infragistics.Win
{
	public enum UltraControlPropIds
	{
		AlphaBlendEnabled	= 1,
		CreationFilter		= 2,
		CursorFilter		= 3,
		DrawFilter			= 4,
		FlatMode			= 5,
		SupportThemes		= 6,
		AlphaBlendMode = 7,		
	}
}
