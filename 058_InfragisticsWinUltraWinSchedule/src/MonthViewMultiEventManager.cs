using System;
using System.Windows.Forms;
using Infragistics.Shared;
using System.ComponentModel;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Summary description for MonthViewMultiEventManager.
	/// </summary>
	public class MonthViewMultiEventManager : EventManagerBase 
	{
		#region Fields

		/// <summary>
		/// Set once by the constructor and never reassigned, so the manager stays tied to one
		/// control.
		/// </summary>
		private UltraMonthViewMulti monthViewMulti = null;

		/// <summary>
		/// Static and built lazily, so every instance shares one array per group; callers must not
		/// modify these arrays.
		/// </summary>
		private static int[] beforeEventIndexes = null;
		private static int[] afterEventIndexes  = null;

		#endregion

		static MonthViewMultiEventManager()
		{
		}

		#region Constructor
		/// <summary>
		/// One slot per value of MonthViewMultiEventIds, so adding an enum member grows the slot
		/// count without other changes here.
		/// </summary>
		public MonthViewMultiEventManager(UltraMonthViewMulti owningControl) : base(Enum.GetValues(typeof(MonthViewMultiEventIds)).Length)
		{
			this.monthViewMulti = owningControl;
		}
		#endregion 

		#region Properties

		/// <summary>
		/// Returns the owner of this eventmanager
		/// </summary>
		[Browsable(false)]
		public UltraMonthViewMulti MonthViewMulti
		{
			get { return monthViewMulti; }
		}

		#endregion 
	    
		#region Public Functions
		/// <summary>
		/// The typed overloads only cast to int and defer to the base, so enum values must stay
		/// valid slot indexes.
		/// </summary>
		public bool InProgress(MonthViewMultiEventIds eventid)
		{
			return base.InProgress((int)eventid);
		}

		public bool IsEnabled(MonthViewMultiEventIds eventid)
		{
			return base.IsEnabled((int)eventid);
		}

		public void SetEnabled(MonthViewMultiEventIds eventid, bool enabled)
		{
			base.SetEnabled((int)eventid, enabled);
		}

		/// <summary>
		/// A group not listed in the switch reports false rather than throwing.
		/// </summary>
		public bool IsEnabled(MonthViewMultiEventGroups group)
		{
			switch (group)
			{
				case MonthViewMultiEventGroups.AllEvents:
					// AllEvents reads the base's global switch, not the Before and After arrays.
					return this.AllEventsEnabled;
				case MonthViewMultiEventGroups.BeforeEvents:
					return base.IsEnabled(this.BeforeEventIndexes);
				case MonthViewMultiEventGroups.AfterEvents:
					return base.IsEnabled(this.AfterEventIndexes);
			}

			return false;
		}

		/// <summary>
		/// An unlisted group is ignored silently; nothing changes.
		/// </summary>
		public void SetEnabled(MonthViewMultiEventGroups group, bool enabled)
		{
			switch (group)
			{
				case MonthViewMultiEventGroups.AllEvents:
					this.AllEventsEnabled = enabled;
					break;
				case MonthViewMultiEventGroups.BeforeEvents:
					base.SetEnabled(this.BeforeEventIndexes, enabled);
					break;
				case MonthViewMultiEventGroups.AfterEvents:
					base.SetEnabled(this.AfterEventIndexes, enabled);
					break;
			}
		}
		#endregion

		#region Protected Properties

		/// <summary>
		/// The four After ids here must mirror the four Before ids below, or the two groups will
		/// toggle different sets of events.
		/// </summary>
		protected int[] AfterEventIndexes
		{
			get 
			{ 
				// Two threads may both build the array on first use; both results hold the same
				// ids, so either one may win.
				if (afterEventIndexes == null)
				{
					afterEventIndexes = new int[] { 
												(int)MonthViewMultiEventIds.AfterGotoNextMonth,
												(int)MonthViewMultiEventIds.AfterGotoPrevMonth,
												(int)MonthViewMultiEventIds.AfterDisplayMonthPopup,
												(int)MonthViewMultiEventIds.AfterMonthScroll 
											};
				}

				return afterEventIndexes; 
			}
		}

		protected int[] BeforeEventIndexes
		{
			get 
			{ 
				if (beforeEventIndexes == null)
				{
					beforeEventIndexes = new int[] { (int)MonthViewMultiEventIds.BeforeGotoNextMonth,
														(int)MonthViewMultiEventIds.BeforeGotoPrevMonth,
														(int)MonthViewMultiEventIds.BeforeDisplayMonthPopup,
														(int)MonthViewMultiEventIds.BeforeMonthScroll
													};
															
				}
				
				return beforeEventIndexes; 
			}
		}

		#endregion 
	    
		#region Internal Methods

		#region IncrementInProgress
		/// <summary>
		/// Increment and decrement calls must be paired around each event raise, or InProgress
		/// stays true.
		/// </summary>
		internal void IncrementInProgress(MonthViewMultiEventIds eventid)
		{
			base.IncrementInProgress((int)eventid);
		} 
		#endregion

		#region DecrementInProgress
		internal void DecrementInProgress(MonthViewMultiEventIds eventid)
		{
			base.DecrementInProgress((int)eventid);
		} 
		#endregion 
    
		#endregion

		#region Public Methods

		/// <summary>
		/// Determines whether or not we can fire the specified event
		/// </summary>
		/// <param name="eventid">event id to check if enabled</param>
		/// <returns>True if enabled; otherwise false</returns>
		public bool CanFireEvent(MonthViewMultiEventIds eventid)
		{
			// we aren't going to check if the event is in progress because that
			// seems confusing - i.e. if the app calls an api to scroll the range
			// when its calling back to us to advance rows/columns, then we'll stay
			// in our loop and grab those additional scroll events - let the
			// app throw an exception otherwise
			return this.IsEnabled(eventid);

		}
		#endregion 
	}
}
