/*
 * Bit flags for a button element's state. MouseDownAndOver is MouseDown OR-ed with MouseOver, and
 * Normal is 0 with no bit set, so test members with a mask rather than with equality.
 */
using System;

namespace Infragistics.Win
{
	[Flags]
	public enum UIElementButtonState
	{
		Normal = 0x00,
		MouseDown = 0x01,
		MouseOver = 0x02,
		MouseDownAndOver = MouseDown | MouseOver,
		Inactive = 0x04,
		StateButtonDown = 0x08,
		Indeterminate = 0x10
	}
}
