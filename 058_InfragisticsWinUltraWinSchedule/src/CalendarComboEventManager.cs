using System;
using System.Windows.Forms;
using System.ComponentModel;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	#region CalendarComboEventManager Class

	/// <summary>
	/// CalendarComboEventManager class.
	/// </summary>
	public class CalendarComboEventManager : Infragistics.Shared.EventManagerBase
	{
		/// <summary>
		/// Set once in the constructor and never null afterwards.
		/// </summary>
		private UltraCalendarCombo owningControl;

		/// <summary>
		/// Static and filled lazily on first use, so every instance shares the same group arrays.
		/// </summary>
		private static int[]	 beforeEventIndexes;
		private static int[]	 afterEventIndexes;

		/// <summary>
		/// Stores the flags for each event.
		/// </summary>
		/// <param name="owningControl">The owner of this CalendarComboEventManager instance.</param>
		public CalendarComboEventManager( UltraCalendarCombo owningControl )
			: base( Enum.GetValues(typeof(CalendarComboEventIds)).Length )
		{
			// A manager must always have an owner; the CalendarCombo property relies on this being
			// non-null.
			if (owningControl == null)
				throw new ArgumentNullException();
			this.owningControl = owningControl;
		}

		/// <summary>
		/// Returns the owning UltraCalendarCombo.
		/// </summary>
		[Browsable(false)]
		public UltraCalendarCombo CalendarCombo
		{
			get {return this.owningControl;}
		}

        /// <summary>
        /// Returns if the specified event is currently in progress.
        /// </summary>
        /// <param name="eventid">Event Id.</param>
        public bool InProgress(CalendarComboEventIds eventid)
        {
            return base.InProgress((int)eventid);
        }

        /// <summary>
        /// Returns if the specified event is currently enabled.
        /// </summary>
        /// <param name="eventid">Event Id.</param>
        public bool IsEnabled(CalendarComboEventIds eventid)
        {
            return base.IsEnabled((int)eventid);
        }

		/// <summary>
		/// Stores the flags for each event.
		/// </summary>
		/// <param name="eventid">Event Id.</param>
		/// <param name="enabled">Enabled state.</param>
		public void SetEnabled(CalendarComboEventIds eventid, bool enabled)
		{
			base.SetEnabled((int)eventid, enabled);
		}

		/// <summary>
		/// Returns if the specified Event Groups is enabled.
		/// </summary>
		/// <param name="group">Event Groups.</param>
		public bool IsEnabled(CalendarComboEventGroups group)
		{
			// Groups map onto the base index sets: AllEvents uses the base all-events flag, the
			// other two check their index arrays.
			switch (group)
			{
				case CalendarComboEventGroups.AllEvents:
					return base.AllEventsEnabled;
				case CalendarComboEventGroups.BeforeEvents:
					return this.IsEnabled(BeforeEventIndexes);
				case CalendarComboEventGroups.AfterEvents:
					return this.IsEnabled(AfterEventIndexes);
			}

			// An unrecognised group value reports as disabled rather than throwing.
			return false;
		}

		/// <summary>
		/// Enables or disables the specified Event Groups.
		/// </summary>
		/// <param name="group">Event Groups.</param>
		/// <param name="enabled">Enabled flags.</param>
		public void SetEnabled(CalendarComboEventGroups group, bool enabled)
		{
			switch (group)
			{
				case CalendarComboEventGroups.AllEvents:
					// Setting AllEvents changes only the base all-events flag and does not walk
					// the index arrays.
					base.AllEventsEnabled = enabled;
					break;
				case CalendarComboEventGroups.BeforeEvents:
					base.SetEnabled(this.BeforeEventIndexes, enabled);
					break;
				case CalendarComboEventGroups.AfterEvents:
					base.SetEnabled(this.AfterEventIndexes, enabled);
					// Any other group value is ignored and nothing changes.
					break;
			}
		}
		#region Index arrays
		
		/// <summary>
		/// Index values for the 'After' events.
		/// </summary>
		protected int[] AfterEventIndexes
		{
			get
			{
				// Built on first request; adding a new After event to CalendarComboEventIds needs
				// an entry here too, or group enabling will skip it.
				if (CalendarComboEventManager.afterEventIndexes == null)
					CalendarComboEventManager.afterEventIndexes = new Int32[]
						{
							(int)CalendarComboEventIds.AfterCloseDropDown,
							(int)CalendarComboEventIds.AfterCloseDropDownCalculator,
							(int)CalendarComboEventIds.AfterCloseUp,
							(int)CalendarComboEventIds.AfterDropDown,
							(int)CalendarComboEventIds.AfterDropDownCalculator,
                            (int)CalendarComboEventIds.AfterEnterEditMode,
							(int)CalendarComboEventIds.AfterExitEditMode,
                            (int)CalendarComboEventIds.AfterSpin  
						};

				return CalendarComboEventManager.afterEventIndexes;
			}
		}

		/// <summary>
		/// Index values for the 'Before' events.
		/// </summary>
		protected int[] BeforeEventIndexes
		{
			get
			{
				// Built on first request; new Before events must be added here for the
				// BeforeEvents group to cover them.
				if (CalendarComboEventManager.beforeEventIndexes == null)
					CalendarComboEventManager.beforeEventIndexes = new Int32[]
						{
							(int)CalendarComboEventIds.BeforeCloseDropDown,
							(int)CalendarComboEventIds.BeforeCloseUp,
                            (int)CalendarComboEventIds.BeforeDropDown,
							(int)CalendarComboEventIds.BeforeEnterEditMode,
							(int)CalendarComboEventIds.BeforeExitEditMode
						};

				return CalendarComboEventManager.beforeEventIndexes;
			}
		}

		#endregion Index arrays
		   
		#region Non-Public Methods

		/// <summary>
		/// Each increment should be matched by a DecrementInProgress for the same id, or InProgress
		/// keeps reporting the event as running.
		/// </summary>
		internal void IncrementInProgress(CalendarComboEventIds eventid)
		{
			base.IncrementInProgress((int)eventid);
		}

		internal void DecrementInProgress(CalendarComboEventIds eventid)
		{
			base.DecrementInProgress((int)eventid);
		}

        /// <summary>
        /// Check if we can fire the event.
        /// </summary>
        /// <param name="eventid">Event Id/</param>
        /// <returns>True if the the event is enabled.</returns>
        public bool CanFireEvent(CalendarComboEventIds eventid)
        {
			// Only checks the enabled flag; an event already in progress is not blocked here.
			return this.IsEnabled(eventid);
        }

		#endregion Non-Public Methods

	}

	#endregion  CalendarComboEventManager Class
}
