using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Indicates the direction scrolling is occurring
	/// </summary>
	public enum ScrollType
	{
		/// <summary> Single Tab Scroll towards last visible Tab </summary>
		Next = 0, 

		/// <summary> Single Tab Scroll towards first visible tab</summary>
		Previous = 1, 

		/// <summary> Maximumally scroll towards last visible Tab </summary>
		NextPage = 2, 

		/// <summary> Maximumally scroll towards first visible tab</summary>
		PreviousPage = 3, 

		/// <summary> Minimal scroll towards first tab</summary>
		First = 4, 

		/// <summary> Maximumal scroll towards last tab</summary>
		Last = 5, 

		/// <summary> NOT USED FROM WITHIN UTABS. Please use SetScrollPosition if scrolling by an offset is required, 
		/// otherwise the other possible option is ScrollTabs if you require scrolling to a specific tab.<p></p>
		/// This value will be used if the user (or the developer) calls SetScrollPosition passing an offset from the current scroll position.</summary>
		Other = 6, 

	}
}
