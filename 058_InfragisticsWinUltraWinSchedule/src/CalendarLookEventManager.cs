using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Provides a class for tracking 'in-progress' events on a UltraCalendarLook
	/// and also determines whether a given event is enabled.
	/// </summary>
	public class CalendarLookEventManager : EventManagerBase
	{
		#region Private Members

		private UltraCalendarLook calendarLook = null;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// One slot for each CalendarLookEventIds value, so ids cast to int stay in range.
		/// </summary>
		internal CalendarLookEventManager( UltraCalendarLook owningCalendarLook ) : base( System.Enum.GetValues( typeof( CalendarLookEventIds ) ).Length )
		{
			this.calendarLook = owningCalendarLook;
		}

		#endregion // Constructor
		
		#region Public Properties
		
		/// <summary>
		/// Gets a reference to the UltraCalendarLook that is used by this instance.
		/// </summary>
		[Browsable(false)]
		public UltraCalendarLook CalendarLook
		{
			get { return this.calendarLook; }
		}

		#endregion // Public Properties

		#region Methods

		#region Public Methods

		/// <summary>
		/// Determines whether the specified event is in progress or not
		/// </summary>
		/// <param name="eventid">The event id being tested.</param>
		/// <returns>A booelan indicating whether the specified event is in progress or not.</returns>
		public bool InProgress( CalendarLookEventIds eventid )
		{
			return base.InProgress( (int)eventid );
		}

		/// <summary>
		/// Determines whether the specified event is enabled.
		/// </summary>
		/// <param name="eventid">The event id being tested.</param>
		/// <returns>A booelan indicating whether the specified event is enabled or not.</returns>
		public bool IsEnabled( CalendarLookEventIds eventid )
		{
			return base.IsEnabled( (int)eventid );
		}

		/// <summary>
		/// Enable or disable the specified event.
		/// </summary>
		/// <param name="eventid">The event id being set.</param>
		/// <param name="enabled">The new enabled value.</param>
		public void SetEnabled( CalendarLookEventIds eventid, bool enabled )
		{
			base.SetEnabled( (int)eventid, enabled );
		}

		/// <summary>
		/// Determines whether the any event in the specified group is enabled.
		/// </summary>
		/// <param name="group">The event group being checked.</param>
		/// <returns>True if any event in the specified group is enabled; otherwise, false.</returns>
		public bool IsEnabled( CalendarLookEventGroups group )
		{
			switch ( group )
			{
				case CalendarLookEventGroups.AllEvents:
					// AllEvents checks the base class's overall flag, not the event indexes one by
					// one.
					return this.AllEventsEnabled;

				case CalendarLookEventGroups.BeforeEvents:
					return base.IsEnabled( this.BeforeEventIndexes );

				case CalendarLookEventGroups.AfterEvents:
					return base.IsEnabled( this.AfterEventIndexes );
			}

			// Any group value not handled above counts as disabled.
			return false;
		}

		/// <summary>
		/// Enable or disable the events belonging to the specified group.
		/// </summary>
		/// <param name="group">The event group being set.</param>
		/// <param name="enabled">The new enabled value.</param>
		public void SetEnabled( CalendarLookEventGroups group, bool enabled )
		{
			switch ( group )
			{
				case CalendarLookEventGroups.AllEvents:
					base.AllEventsEnabled = enabled;
					break;

				case CalendarLookEventGroups.BeforeEvents:
					base.SetEnabled( this.BeforeEventIndexes, enabled );
					break;

				case CalendarLookEventGroups.AfterEvents:
					base.SetEnabled( this.AfterEventIndexes, enabled );
					break;
			}
		}

		#endregion // Public Methods

		#region Protected Methods

		// AfterEventIndexes
		// BeforeEventIndexes

		protected int[] AfterEventIndexes
		{
			get
			{
				//  Do not add Before* events that are not cancellable
				if ( afterEventIndexes == null )
					afterEventIndexes = new int[] { 0 };
				// The array is static, so it is built once and shared by every instance.
				return afterEventIndexes;
			}
		}
		protected int[] BeforeEventIndexes
		{
			get 
			{
				//  Do not add After* events that are not cancellable
				if ( beforeEventIndexes == null )
					beforeEventIndexes = new int[] { 0 };
				// Shared across instances; the same array is returned each time.
				return beforeEventIndexes;
			}
		}

		#endregion // Protected Methods

		#region Internal Methods

		/// <summary>
		/// Calls to IncrementInProgress and DecrementInProgress must be paired, or InProgress keeps
		/// reporting the event.
		/// </summary>
		internal void IncrementInProgress( CalendarLookEventIds eventid )
		{
			base.IncrementInProgress( (int)eventid );
		}

		internal void DecrementInProgress( CalendarLookEventIds eventid )
		{
			base.DecrementInProgress( (int)eventid );
		}

		#endregion // Internal Methods

		#region Public Methods

		/// <summary>
		/// Determines whether the specified event is enabled, and doesn't increment the progress.
		/// </summary>
		/// <param name="eventid">The event id of the event</param>
		/// <returns>True, if the event can be raised. False otherwise.</returns>
		public bool CanFireEvent( CalendarLookEventIds eventid )
		{
			// Always returns true for CalendarLookEventIds.Invalid.
			//
			if ( CalendarLookEventIds.Invalid == eventid )
				return true;

			// Only the enabled state is checked; an event already in progress can still fire.
			if ( !this.IsEnabled( eventid ) )
				return false;

			return true;
		}

		#endregion // Public Methods

		#endregion // Methods		

		#region Private Data Members

		/// <summary>
		/// Static fields, so every CalendarLookEventManager uses the same index arrays.
		/// </summary>
		static private int[] beforeEventIndexes = null;
		static private int[] afterEventIndexes = null;

		#endregion // Private Data Members
	}
}
