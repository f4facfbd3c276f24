using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	#region CalendarInfoEventManager

	/// <summary>
	/// Event manager class that exposes methods to enable/disable events of type CalendarInfoEventIds. 
	/// Any events that are disabled will not be fired anymore until they are enabled again.
	/// </summary>
	public class CalendarInfoEventManager : EventManagerBase
	{                
        private UltraCalendarInfo calendarInfo;

		private static int[] beforeEventIndexes;
		private static int[] afterEventIndexes;

		/// <summary>
		/// The base manager is sized for 34 event ids, so every index in the group tables below
		/// must be less than 34.
		/// </summary>
		internal CalendarInfoEventManager( UltraCalendarInfo calendarInfo ) : base( 34 )
		{
			this.calendarInfo = calendarInfo;
		}

		/// <summary>
		/// Returns the CalendarInfo associated with this object.
		/// </summary>
		[ Browsable( false ) ]
		public UltraCalendarInfo CalendarInfo{ get{ return this.calendarInfo; } }

		/// <summary>
		/// Returns true if the specified event is currently firing its event handler.
		/// </summary>
		/// <param name="eventid">Identifies the event</param>
		/// <returns>True if the specified event is currently firing its event handler.</returns>
		public bool InProgress( CalendarInfoEventIds eventid )
		{
			return base.InProgress( (int)eventid );
		}

		/// <summary>
		/// Determines whether a calendarInfo event is enabled.
		/// </summary>
		/// <param name="eventid">Identifies the event</param>
		/// <returns>True if the specified event is enabled. False if the event is disabled. </returns>
		public bool IsEnabled( CalendarInfoEventIds eventid ) { return base.IsEnabled( (int)eventid ); }

		/// <summary>
		/// Used to disable or enable a calendarInfo event.
		/// </summary>
		/// <param name="eventid">Identifies the event</param>
		/// <param name="enabled">Identifies whether the event is enabled or not. True to enable, false to disable.</param>
		public void SetEnabled( CalendarInfoEventIds eventid, bool enabled ) { base.SetEnabled( (int)eventid, enabled ); }

		/// <summary>
		/// Determines whether a calendarInfo event group is enabled.
		/// </summary>
		/// <param name="group">Identifies the event group</param>
		/// <returns>True if the specified event group is enabled  false if the event group is disabled.</returns>
		/// <remarks>This method determines whether all the events in a group are enabled.</remarks>
		public bool IsEnabled( CalendarInfoEventGroups group ) 
		{
			switch ( group )
			{
				case CalendarInfoEventGroups.AllEvents:
					return this.AllEventsEnabled;

				case CalendarInfoEventGroups.BeforeEvents:
                    // A group counts as enabled only when every event in it is enabled.
                    return base.IsEnabled( this.BeforeEventIndexes );

				case CalendarInfoEventGroups.AfterEvents:
					return base.IsEnabled( this.AfterEventIndexes );
			}
            
			// An unrecognized group value reports disabled, and SetEnabled ignores it.
			return false;
		}

		/// <summary>
		/// Used to enable or disable a calendarInfo event group.
		/// </summary>
		/// <param name="group">Identifies the event group</param>
		/// <param name="enabled">Identifies whether the event group is enabled or not. True to enable, false to disable.</param>
		/// <remarks>This method disables/enables all the group events.</remarks>
		public void SetEnabled( CalendarInfoEventGroups group, bool enabled )
		{
			switch ( group )
			{
				case CalendarInfoEventGroups.AllEvents:
					this.AllEventsEnabled = enabled;
					break;

				case CalendarInfoEventGroups.BeforeEvents:
					this.SetEnabled( this.BeforeEventIndexes, enabled );
					break;

				case CalendarInfoEventGroups.AfterEvents:
					this.SetEnabled( this.AfterEventIndexes, enabled );
					break;
			}
		}

        /// <summary>
		/// Obtains the events that occur after another event or action have been executed..
		/// This property is for internal Use only
		/// </summary>
		protected int[] AfterEventIndexes
		{
			get
			{
				// The tables are static and built lazily, so every manager shares the same arrays.
				if ( CalendarInfoEventManager.afterEventIndexes == null )
				{
					// After events use even ids and before events odd ids; the two lists are
					// separate, and id 33 appears only in the before list.
					CalendarInfoEventManager.afterEventIndexes = new int [] 
					{
						0, 8, 10, 12, 14, 18, 16, 20, 22, 28, 30, 24, 26, 32
					};
				}

				return CalendarInfoEventManager.afterEventIndexes; 
			}
		}

		/// <summary>
		/// Obtains the events that occur before another event or action happens.
		/// This property is for internal use only
		/// </summary>
		protected int[] BeforeEventIndexes
		{
			get
			{
				if ( CalendarInfoEventManager.beforeEventIndexes == null )
				{
					CalendarInfoEventManager.beforeEventIndexes = new int [] 
					{
						1, 7, 9, 11, 13, 17, 15, 19, 21, 27, 29, 23, 25, 31, 33
					};
				}

				return CalendarInfoEventManager.beforeEventIndexes;
			}
		}

		/// <summary>
		/// Increments the value of in progress events flag for the specified event.
		/// This method is for internal use only
		/// </summary>
		internal void IncrementInProgress( CalendarInfoEventIds eventid )
		{
			this.IncrementInProgress( (int)eventid );
		}

		/// <summary>
		/// Decrements the value of in progress events flag for the specified event.
		/// This method is for internal use only
		/// </summary>
		internal void DecrementInProgress( CalendarInfoEventIds eventid )
		{
			this.DecrementInProgress( (int)eventid );
		}

        /// <summary>
		/// Internal use only. Indicates whether event notifications can be posted to the client.
		/// </summary>
		/// <param name="eventid">A <see cref="CalendarInfoEventIds"/> value specifying the event whose notification is being processed.</param>
		/// <returns>True if the event is allowed to fire.</returns>
        public bool CanFireEvent(CalendarInfoEventIds eventid)
		{
			// CalendarInfoChanged always fires, even when it has been disabled individually or as
			// part of a group.
			if (eventid == CalendarInfoEventIds.CalendarInfoChanged)
				return true;
			
			return this.IsEnabled(eventid);
		}
	}
	#endregion //CalendarInfoEventManager

	#region CalendarInfoChangedEventArgs Class

	/// <summary>
	/// The event handlers for the <see cref="UltraCalendarInfo.CalendarInfoChanged"/> event receives an instance of this class.
	/// The propChangeInfo property should be used to determine which automation component
	/// of the calendar caused the change.
	/// </summary>
    public class CalendarInfoChangedEventArgs : EventArgs
    {
		private PropChangeInfo propChangeInfo;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="propChangeInfo"></param>
		public CalendarInfoChangedEventArgs( PropChangeInfo propChangeInfo )
		{
			this.propChangeInfo = propChangeInfo;
		}

		/// <summary>
		/// Indicates the property that changed and the source of the change.
		/// </summary>
        public PropChangeInfo PropChangeInfo
        {
            get { return propChangeInfo; }
        }

    }
	#endregion // CalendarInfoChangedEventArgs Class

	#region InitializeDayEventArgs Class

	/// <summary>
	/// The event handlers for the <see cref="UltraCalendarInfo.InitializeDay"/> event receives an instance of this class.
	/// This event allows the app to customize the day objects.
	/// </summary>
    public class InitializeDayEventArgs : EventArgs
    {
        private Day day;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="day"></param>
        public InitializeDayEventArgs(Day day)
		{
			this.day = day;
		}

		/// <summary>
		/// Returns the day that is being initialized.
		/// </summary>
		public Day Day{ get { return day; } }            
    }
	#endregion // InitializeDayEventArgs Class

	#region InitializeWeekEventArgs Class

	/// <summary>
	/// The event handlers for the <see cref="UltraCalendarInfo.InitializeWeek"/> event receives an instance of this class.
	/// This event allows the app to customize the week objects.
	/// </summary>
    public class InitializeWeekEventArgs : EventArgs
    {
        private Week week;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="week"></param>
        public InitializeWeekEventArgs(Week week)
		{
			this.week = week;
		}

		/// <summary>
		/// Returns the week that is being initialized.
		/// </summary>
		public Week Week{ get { return week; } }
            
    }
	#endregion // InitializeWeekEventArgs Class

	#region InitializeMonthEventArgs Class

	/// <summary>
	/// The event handlers for the <see cref="UltraCalendarInfo.InitializeMonth"/> event receives an instance of this class.
	/// This event allows the app to customize the month objects.
	/// </summary>
    public class InitializeMonthEventArgs : EventArgs
    {
        private Month month;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="month"></param>
        public InitializeMonthEventArgs(Month month)
		{
			this.month = month;
		}

		/// <summary>
		/// Returns the month that is being initialized.
		/// </summary>
		public Month Month{ get { return month; } }
            
    }
	#endregion // InitializeMonthEventArgs Class

	#region InitializeYearEventArgs Class

	/// <summary>
	/// The event handlers for the <see cref="UltraCalendarInfo.InitializeYear"/> event receives an instance of this class.
	/// This event allows the app to customize the year objects.
	/// </summary>
    public class InitializeYearEventArgs : EventArgs
    {
        private Year year;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="year"></param>
        public InitializeYearEventArgs(Year year)
		{
			this.year = year;
		}

		/// <summary>
		/// Returns the year that is being initialized.
		/// </summary>
		public Year Year{ get { return year; } }
            
    }
	#endregion // InitializeYearEventArgs Class
}
