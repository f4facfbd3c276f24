/*
 * Bit flags with no zero member, so a state with every bit cleared has no named value.
 */
using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	[Flags]
	public enum ScrollBarState
	{
		ThumbDrag		= 0x0001,
		Vertical		= 0x0002,
		Horizontal		= 0x0004,
    }
}
