/*
 * Flags for which scroll buttons appear. Members are OR-ed, so NextPrevious | FirstLast gives
 * 0x0A. None is 0, and Default has its own bit, 0x01.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Specifies which scroll buttons are displayed.
	/// </summary>
	[Flags]
	[Editor( typeof( Infragistics.Win.UltraWinTabs.Design.ScrollButtonTypesUITypeEditor ), typeof( UITypeEditor ) )]
	public enum ScrollButtonTypes
	{
		None					= 0x00,
		Default					= 0x01,
		NextPrevious			= 0x02,
		NextPagePreviousPage	= 0x04,
		FirstLast				= 0x08,
		Thumb					= 0x10,
	}
}
