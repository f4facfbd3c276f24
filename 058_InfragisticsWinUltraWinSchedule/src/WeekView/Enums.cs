#region Using directives

using System;
using Infragistics.Shared;

#endregion
    
namespace Infragistics.Win.UltraWinSchedule.WeekView
{
	#region UltraWeekViewAction enum

	/// <summary>
	/// Enum representing action codes that can be invoked on the UltraWeekView.
	/// </summary>
	public enum UltraWeekViewAction
	{

		/// <summary>
		/// Not a valid action 
		/// </summary>
		None,

		/// <summary>
		/// Scroll to the previous day.
		/// </summary>
		ScrollPreviousDay,

		/// <summary>
		/// Scroll to the next day.
		/// </summary>
		ScrollNextDay,
		
		/// <summary>
		/// Scroll to the previous week.
		/// </summary>
		ScrollPreviousWeek,

		/// <summary>
		/// Scroll to the next week.
		/// </summary>
		ScrollNextWeek,

		/// <summary>
		/// Scroll to the previous month.
		/// </summary>
		ScrollPreviousMonth,

		/// <summary>
		/// Scroll to the next month.
		/// </summary>
		ScrollNextMonth
	}
	#endregion // UltraWeekViewAction enum
    
	#region UltraWeekViewState enum

	/// <summary>
	/// Flags having to do with the UltraWeekView state.
	/// </summary>
	[Flags()]
	public enum UltraWeekViewState
	{
		/// <summary>
		/// UltraWeekView is not in any interesting or actionable state
		/// </summary>
		None					= 0,

		/// <summary>
		/// UltraWeekView is ReadOnly
		/// </summary>
		ReadOnly				= 0x0001
	}

	#endregion // UltraWeekViewState
}
