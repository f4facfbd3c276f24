/*
 * Scroll bar property ids numbered 0 to 29, with no gaps or repeats. MinMaxButtonsVisible takes 0,
 * so a default-valued id reads as that property. The Appearances collection and each single
 * appearance have separate ids.
 */
namespace Infragistics.Win.UltraWinScrollBar
{
	public enum ScrollBarPropertyIds
	{
		MinMaxButtonsVisible	= 0,
		Orientation				= 1,
		ScrollBarArrowStyle		= 2,
		Minimum					= 3,
		Maximum					= 4,
		Value					= 5,
		SmallChange				= 6,
		LargeChange				= 7,
		Appearance				= 8,
		NonAutoSize				= 9,
		AutoSize				= 10,
		ThumbAppearance			= 11,
		ButtonAppearance		= 12,
		TrackAppearance			= 13,
		ButtonStyle				= 14,
		UseDefaultContextMenu	= 15,
		Owner					= 16,
		ScrollBarLook			= 17,
		ScrollBarInfo			= 18,
		ScrollButtonSize		= 19,
		RightToLeft				= 20,
		Appearances				= 21,
		Enabled					= 22,		
		ShowsFocus				= 23,
		Visible					= 24,
		ThumbReposition			= 25,
		AutoDisable				= 26,
		CancelScroll			= 27,
		AutoRepeatDelay			= 28,			
		PriorityScrolling		= 29,
	}
}
