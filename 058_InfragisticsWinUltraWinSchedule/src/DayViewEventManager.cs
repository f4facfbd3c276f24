using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Used by <see cref="UltraDayView"/> to manage event registration and firing.
	/// </summary>
	public class DayViewEventManager : EventManagerBase
    {
		#region Member Variables

		private UltraDayView				dayView;

		/// <summary>
		/// Both arrays are static and created lazily, so every DayViewEventManager shares the same
		/// group lists. They are not rebuilt per control.
		/// </summary>
		private static int[]				beforeEventIndexes;
		private static int[]				afterEventIndexes;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <b>DayViewEventManager</b>.
		/// </summary>
		/// <param name="owningControl"><see cref="UltraDayView"/> owning the collection.</param>
		public DayViewEventManager( UltraDayView owningControl ) : base( Enum.GetValues( typeof( DayViewEventIds ) ).Length )
		{
			// The base slot count comes from the number of DayViewEventIds members. That assumes
			// the enum values run 0..n-1, because each value is cast to int and used as an index.
			this.dayView = owningControl;
		}

		#endregion Constructor

		#region Base Overrides

		/// <summary>
		/// Determines if the specified event can be fired.
		/// </summary>
		/// <param name="eventid">The <see cref="DayViewEventIds"/> member associated with the event.</param>
		/// <returns>True if the event is enabled.</returns>
		public bool CanFireEvent( DayViewEventIds eventid )
		{
			// This only reports whether the event is enabled. It does not check InProgress, so
			// callers must do that themselves if they need to avoid re-entrant firing.
			return this.IsEnabled( eventid );
		}

		#endregion Base Overrides

		#region Props

		/// <summary>
		/// Returns the <see cref="UltraDayView"/> instarnce for which this 
		/// <b>DayViewEventManager</b> was created.
		/// </summary>
		[ Browsable( false ) ]
		public UltraDayView DayView
		{
			get { return this.dayView; }
		}

		#region IndexArrays
		/// <summary>
		/// The event indexes assicated with AfterXXX
		/// </summary>
		protected int[] AfterEventIndexes
		{
			get 
			{
				// This lazy creation has no locking, so two threads may both build the array. The
				// contents are identical either way, so whichever write lands last is harmless.
				// The After group does not include every After event: for example, the tooltip and
				// resize events have no After counterpart listed here.
				if ( afterEventIndexes == null )
					afterEventIndexes = new int[] { (int)DayViewEventIds.AfterSelectionChanged, (int)DayViewEventIds.AfterActiveDateChanged, (int)DayViewEventIds.AfterDayViewScroll, (int)DayViewEventIds.AfterTimeSlotSelectionChanged, (int)DayViewEventIds.AfterAppointmentsMoved };

				return afterEventIndexes;
			}
		}

		/// <summary>
		/// The event indexes assicated with BeforeXXX
		/// </summary>
		protected int[] BeforeEventIndexes
		{
			get 
			{
				// Only these six ids form the Before group. BeforeAppointmentToolTipDisplayed, for
				// example, is not included, so disabling BeforeEvents leaves it enabled.
				if ( beforeEventIndexes == null )
					beforeEventIndexes = new int[] { (int)DayViewEventIds.BeforeSelectionChanged, (int)DayViewEventIds.BeforeActiveDateChanged, (int)DayViewEventIds.BeforeAppointmentResized, (int)DayViewEventIds.BeforeAppointmentsDeleted, (int)DayViewEventIds.BeforeDayViewScroll, (int)DayViewEventIds.BeforeTimeSlotSelectionChanged };

				return beforeEventIndexes;
			}
		}
		#endregion //IndexArrays

		#endregion Props

		#region Methods

		/// <summary>
		/// Determines if the specified event is currently in progress.
		/// </summary>
		/// <param name="eventid">The <see cref="DayViewEventIds"/> member associated with the event.</param>
		/// <returns>True if the event is in progress.</returns>
		public bool InProgress( DayViewEventIds eventid )
		{
			return base.InProgress( (int)eventid );
		}

		/// <summary>
		/// Determines if the specified event has been enabled.
		/// </summary>
		/// <param name="eventid">The <see cref="DayViewEventIds"/> member associated with the event.</param>
		/// <returns>True if the event is enabled.</returns>
		public bool IsEnabled( DayViewEventIds eventid )
		{
			return base.IsEnabled( (int)eventid );
		}

		/// <summary>
		/// Enables/disables the specified event.
		/// </summary>
		/// <param name="eventid">The <see cref="DayViewEventIds"/> member associated with the event.</param>
		/// <param name="enabled">Specify true to enable the event, false otherwise.</param>
		public void SetEnabled( DayViewEventIds eventid, bool enabled )
		{
			base.SetEnabled( (int)eventid, enabled );
		}

		/// <summary>
		/// Determines if the specified event group has been enabled.
		/// </summary>
		/// <param name="group">Enumerated value identifying the event group.</param>
		/// <returns>True if the event group is enabled.</returns>
		public bool IsEnabled( DayViewEventGroups group )
		{
			switch ( group )
			{
				case DayViewEventGroups.AllEvents:
					// AllEvents reflects only the global switch, not the individual Before/After
					// flags.
					return base.AllEventsEnabled;
				case DayViewEventGroups.BeforeEvents:
					// The base checks the whole index list. A group whose members are enabled
					// unevenly is reported as a single answer from the base.
					return base.IsEnabled( this.BeforeEventIndexes );
				case DayViewEventGroups.AfterEvents:
					return base.IsEnabled( this.AfterEventIndexes );
			}

			// Any value outside the three known groups reports false rather than throwing.
			return false;
		}

		/// <summary>
		/// Enables/disables the specified group of events.
		/// </summary>
		/// <param name="group">Enumerated value identifying the event group.</param>
		/// <param name="enabled">Specify true to enable the event group, false otherwise.</param>
		public void SetEnabled( DayViewEventGroups group, bool enabled )
		{
			switch ( group )
			{
				case DayViewEventGroups.AllEvents:
					// This sets only the global switch. The per-event flags of the Before and
					// After groups keep their own values.
					base.AllEventsEnabled = enabled;
					break;
				case DayViewEventGroups.BeforeEvents:
					base.SetEnabled( BeforeEventIndexes, enabled );
					break;
				case DayViewEventGroups.AfterEvents:
					base.SetEnabled( AfterEventIndexes, enabled );
					// An unknown group value falls through every case and does nothing.
					break;
			}
		}

		/// <summary>
		/// Increment and Decrement must be paired around each firing. A missed decrement leaves
		/// InProgress stuck at true for that event.
		/// </summary>
		internal void IncrementInProgress( DayViewEventIds eventid )
		{
			base.IncrementInProgress( (int)eventid );
		}

		internal void DecrementInProgress( DayViewEventIds eventid )
		{
			base.DecrementInProgress( (int)eventid );
		}
        #endregion Methods
    } // DayViewEventManager

    #region CancelableAppointmentsEventArgs
	/// <summary>
	/// Argument passed to cancels events involving <see cref="Appointment">Appointments</see>.
	/// </summary>
	/// 
	/// <seealso cref="CancelableAppointmentEventArgs"/>
	public class CancelableAppointmentsEventArgs : CancelEventArgs
	{
		private Appointment[] appointments;
		
		/// <summary>
		/// Initializes a new <b>CancelableAppointmentsEventArgs</b>.
		/// </summary>
		/// <param name="appointments">Array of appointments associated with the event.</param>
		public CancelableAppointmentsEventArgs( Appointment[] appointments )
		{
			// The array is stored as given, so handlers and the caller share the same instance,
			// and a null array is passed through unchanged.
			this.appointments = appointments;
		}

		/// <summary>
		/// Array of <see cref="Appointment">Appointments</see> associated with the event.
		/// </summary>
		public Appointment[] Appointments
		{
			get { return this.appointments; }
		}
	}

	#endregion // CancelableAppointmentsEventArgs

	#region AfterAppointmentsMovedEventArgs
	/// <summary>
	/// Used to communicate state information from the <see cref="UltraDayView.AfterAppointmentsMoved"/> event.
	/// </summary>
	public class AfterAppointmentsMovedEventArgs : EventArgs
	{
		#region Memebers

		private Appointment[] appointments;

		#endregion // Memebers

		/// <summary>
		/// Creates an instance of AfterAppointmentsMovedEventArgs.
		/// </summary>
		/// <param name="appointments">Array of appointments affected by the move.</param>
		public AfterAppointmentsMovedEventArgs( Appointment[] appointments )
		{
			// The same reference is kept as given, with no copy and no null check.
			this.appointments = appointments;
		}

		#region Properties

		/// <summary>
		/// Array of appointments affected by the move.
		/// </summary>
		public Appointment[] Appointments
		{
			get{ return this.appointments; }
		}

		#endregion // Properties
	}

	#endregion // AfterAppointmentsMovedEventArgs

	#region BeforeAppointmentResizedEventArgs
	/// <summary>
	/// Used to communicate state information from the <see cref="UltraDayView.BeforeAppointmentResized"/> event.
	/// </summary>
	public class BeforeAppointmentResizedEventArgs : CancelableAppointmentEventArgs
	{
		#region Memebers

		private DateTime newStartTime;
		private DateTime newEndTime;

		#endregion // Memebers

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public BeforeAppointmentResizedEventArgs( Appointment appointment, DateTime newStartTime, DateTime newEndTime ) : base( appointment )
		{
			// Both times are read-only, so a handler can only accept the resize or cancel it
			// through the base class. It cannot alter the proposed times here.
			this.newStartTime = newStartTime;
			this.newEndTime = newEndTime;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The new start time being proposed.
		/// </summary>
		public DateTime NewStartTime
		{
			get{ return this.newStartTime; }
		}

		/// <summary>
		/// The new end time being proposed.
		/// </summary>
		public DateTime NewEndTime
		{
			get{ return this.newEndTime; }
		}

		#endregion // Properties
	}

	#endregion // BeforeAppointmentResizedEventArgs

	#region BeforeTimeSlotSelectionChangedEventArgs
	/// <summary>
	/// Event arguments associated with  <see cref="UltraDayView.BeforeTimeSlotSelectionChanged"/>.
	/// </summary>
	/// <seealso cref="UltraDayView.BeforeTimeSlotSelectionChanged"/>
	/// <seealso cref="CancelEventHandler"/>
	/// 
	/// <remarks>
	/// <para><see cref="CancelEventArgs.Cancel"/> can be set to true to prevent the selection from changing.</para>
	/// </remarks>
	public class BeforeTimeSlotSelectionChangedEventArgs : CancelEventArgs
	{
		#region Members

		private SelectedTimeSlotRange	oldSelectedTimeSlotRange;
		private SelectedTimeSlotRange	newSelectedTimeSlotRange;

		#endregion // Members

		#region Constructor / Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public BeforeTimeSlotSelectionChangedEventArgs( SelectedTimeSlotRange oldSelectedTimeSlotRange, SelectedTimeSlotRange newSelectedTimeSlotRange )
		{
			// Both ranges are read-only. A handler can only cancel the change, not redirect it to
			// another range.
			this.oldSelectedTimeSlotRange = oldSelectedTimeSlotRange;
			this.newSelectedTimeSlotRange = newSelectedTimeSlotRange;
		}

		#endregion // Constructor / Destructor

		#region Properties

		/// <summary>
		/// The currently selected TimeSlotRange.
		/// </summary>
		public SelectedTimeSlotRange OldSelectedTimeSlotRange 
		{
			get{ return this.oldSelectedTimeSlotRange; }
		}

		/// <summary>
		/// The new TimeSlotRange to be selected.
		/// </summary>
		public SelectedTimeSlotRange NewSelectedTimeSlotRange 
		{
			get{ return this.newSelectedTimeSlotRange; }
		}

		#endregion // Properties
	}

	#endregion // BeforeTimeSlotSelectionChangedEventArgs

	#region BeforeAppointmentToolTipDisplayedEventArgs
	/// <summary>
	/// Used to communicate state information from the <see cref="UltraDayView.BeforeAppointmentToolTipDisplayed"/> event.
	/// </summary>
	public class BeforeAppointmentToolTipDisplayedEventArgs : CancelableAppointmentEventArgs
	{
		#region Memebers

		private string toolTipText;

		#endregion // Members

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public BeforeAppointmentToolTipDisplayedEventArgs( Appointment appointment, string toolTipText ) : base( appointment )
		{
			this.toolTipText = toolTipText;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The text to be displayed as the tooltip.
		/// </summary>
		public string ToolTipText
		{
			get{ return this.toolTipText; }
			// Settable so that a handler can replace the text before the tooltip is shown.
			set{ this.toolTipText = value; }
		}

		#endregion // Properties
	}

	#endregion // BeforeAppointmentToolTipDisplayedEventArgs

	#region BeforeAppointmentsDeletedEventArgs
	/// <summary>
	/// Used to communicate state information from the <see cref="UltraDayView.BeforeAppointmentsDeleted"/> event.
	/// </summary>
	public class BeforeAppointmentsDeletedEventArgs : CancelableAppointmentsEventArgs
	{
		#region Memebers

		private bool displayPromptMsg;

		#endregion // Memebers

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public BeforeAppointmentsDeletedEventArgs( Appointment[] appointments, bool displayPromptMsg ) : base( appointments )
		{
			this.displayPromptMsg = displayPromptMsg;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Indicates whether a delete prompt should be displayed.
		/// </summary>
		public bool DisplayPromptMsg
		{
			get{ return this.displayPromptMsg; }
			// Settable so that a handler can suppress or force the delete prompt while still
			// letting the deletion go ahead.
			set{ this.displayPromptMsg = value; }
		}

		#endregion // Properties
	}

	#endregion // BeforeAppointmentsDeletedEventArgs

	#region BeforeDayViewScrollEventArgs
	/// <summary>
	/// Used to communicate state information from the <see cref="UltraDayView.BeforeDayViewScroll"/> event.
	/// </summary>
	public class BeforeDayViewScrollEventArgs : CancelEventArgs
	{
		#region Memebers

		private TimeSlot timeSlot;

		#endregion // Memebers

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public BeforeDayViewScrollEventArgs( TimeSlot timeSlot )
		{
			this.timeSlot = timeSlot;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The TimeSlot that is currently at the top of the DayView.
		/// </summary>
		public TimeSlot TimeSlot
		{
			get{ return this.timeSlot; }
		}

		#endregion // Properties
	}

	#endregion // BeforeDayViewScrollEventArgs

	#region AfterDayViewScrollEventArgs
	/// <summary>
	/// Used to communicate state information from the <see cref="UltraDayView.AfterDayViewScroll"/> event.
	/// </summary>
	public class AfterDayViewScrollEventArgs : EventArgs
	{
		#region Memebers

		private TimeSlot timeSlot;

		#endregion // Memebers

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public AfterDayViewScrollEventArgs( TimeSlot timeSlot )
		{
			this.timeSlot = timeSlot;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The TimeSlot that is currently at the top of the DayView.
		/// </summary>
		public TimeSlot TimeSlot
		{
			get{ return this.timeSlot; }
		}

		#endregion // Properties
	}

	#endregion // AfterDayViewScrollEventArgs
}
