/*
 * Handles keyboard navigation of the day view's time-slot and day selections, rebuilds the visible
 * days from the calendar's selected date ranges, resizes an appointment as the pointer crosses
 * time slots, and resolves appearances for time-slot descriptors and appointments. Navigation
 * scrolls by editing CalendarInfo.SelectedDateRanges in ScrollVisibleDays, which then calls
 * ReloadVisibleDays to rebuild VisibleDays and prune SelectedVisibleDays. UI elements are found by
 * date and slot index, so callers dirty and verify the day area after a scroll and before
 * searching it with TimeSlotFromDateAndIndex. The methods share selectedTimeSlotRange,
 * timeSlotPivot, visibleDayPivot and the first and last selected visible day fields, which must
 * match VisibleDays again after each reload. Selection and resize changes are wrapped in a
 * cancelable Before event and an After event.
 */
namespace Infragistics.Win.UltraWinSchedule
{
	// System
	using System;
	using System.Drawing;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win.UltraWinSchedule.CalendarCoreEvent;
    using Infragistics.Win.UltraWinSchedule.DayView;

	public partial class UltraDayView : UltraScheduleControlBase,
        Infragistics.Shared.IUltraLicensedComponent,
		ISelectionManager,
		IInPlaceTextBoxOwner,
		System.ComponentModel.ISupportInitialize,
        ISilentTextBoxOwner
	{
		#region Performing action methods

		/// <summary>
		/// Moves the time-slot selection back one day; returns false only when a
		/// BeforeTimeSlotSelectionChanged handler cancels, otherwise true after a full repaint.
		/// </summary>
		private bool PerformActionSameTimeSlotPreviousDay( bool shift, bool control )
		{
			// A range that reaches into days no longer visible is first collapsed to one slot, so
			// the date comparisons below only see visible dates.
			VerifyAllDaysInSelectedTimeSlotRangeVisible();

			if ( shift )
			{
				DateTime	startOfSelectedTimeSlotRange = this.SelectedTimeSlotRange.StartDateTimeAsSelectedByUser;
				DateTime	endOfSelectedTimeSlotRange = this.SelectedTimeSlotRange.EndDateTimeAsSelectedByUser;

				// Start on the last visible day and end on the first means the user extended the
				// selection backwards across every visible day; there is no earlier visible day to
				// extend to, so the selection collapses to one slot one day earlier.
				if ( startOfSelectedTimeSlotRange.Date == this.VisibleDays.LastVisibleDay.Date &&
					 endOfSelectedTimeSlotRange.Date == this.VisibleDays.FirstVisibleDay.Date )
				{
					// The new range is a single slot: with a 30 minute interval and a selected end
					// of 09:00 it runs 09:00 to 09:29, and is then moved back one day.
					SelectedTimeSlotRange	newSelectedTimeSlotRange = 
						new SelectedTimeSlotRange( this,
												   this.SelectedTimeSlotRange.EndDateTimeAsSelectedByUser,
												   this.SelectedTimeSlotRange.EndDateTimeAsSelectedByUser.AddMinutes( ( int )this.TimeSlotInterval - 1 ) );
					newSelectedTimeSlotRange.OffsetStartAndEndDates( -1 );

					BeforeTimeSlotSelectionChangedEventArgs	args = 
						new BeforeTimeSlotSelectionChangedEventArgs( this.selectedTimeSlotRange, newSelectedTimeSlotRange );

					FireEvent( DayViewEventIds.BeforeTimeSlotSelectionChanged, args );
				
					if ( ! args.Cancel )
					{
						// Scrolls back one day before the range is assigned; verification is off
						// so the reload does not adjust the old range.
						ScrollVisibleDays( false, false, false );
		
						this.selectedTimeSlotRange = newSelectedTimeSlotRange;

						// The day area is rebuilt right away because the pivot lookup below
						// searches its child elements, which still show the old days.
						this.ControlUIElement.GetDescendant( typeof( DayView.DayAreaUIElement ) ).DirtyChildElements( false );
						this.ControlUIElement.GetDescendant( typeof( DayView.DayAreaUIElement ) ).VerifyChildElements( true );
						
						// After the scroll the pivot is reset to the slot element at the new
						// start, so later shift moves extend from it; if no element is found the
						// old pivot is kept.
						startOfSelectedTimeSlotRange = this.SelectedTimeSlotRange.StartDateTimeAsSelectedByUser;

						UIElement			timeSlotElement = TimeSlotFromDateAndIndex( startOfSelectedTimeSlotRange.Date, 
							this.SelectedTimeSlotRange.StartDateTimeSlotIndexAsSelectedByUser );
						
						if ( timeSlotElement != null )
							this.timeSlotPivot = ( SelectableTimeSlot )timeSlotElement.SelectableItem;

						FireEvent( DayViewEventIds.AfterTimeSlotSelectionChanged, new EventArgs( ) );
					}
					else
						return false;
				}
				else
				{
					// If the end is on the first visible day, the earlier day must be scrolled in
					// and its elements built before it can be found.
					if ( endOfSelectedTimeSlotRange.Date == this.VisibleDays.FirstVisibleDay.Date )
					{
						ScrollVisibleDays( false, false, false );
					
						this.ControlUIElement.GetDescendant( typeof( DayView.DayAreaUIElement ) ).DirtyChildElements( false );
						this.ControlUIElement.GetDescendant( typeof( DayView.DayAreaUIElement ) ).VerifyChildElements( true );
					}
				
					// The target is the same slot index on the day before the current end, and the
					// contiguous selection strategy extends the range to it with the shift flag.
					endOfSelectedTimeSlotRange = this.SelectedTimeSlotRange.EndDateTimeAsSelectedByUser.AddDays( -1 );

					UIElement			timeSlotElement = TimeSlotFromDateAndIndex( endOfSelectedTimeSlotRange.Date, 
						this.SelectedTimeSlotRange.EndDateTimeSlotIndexAsSelectedByUser );
						
					if ( timeSlotElement != null )
					{
						SelectableTimeSlot		nextTimeSlot = ( SelectableTimeSlot )timeSlotElement.SelectableItem;

						if ( nextTimeSlot != null )
						{
							// A null element or selectable item leaves the selection unchanged,
							// yet the method still returns true.
							ISelectionStrategy	strategy = new SelectionStrategyContiguous( this );
							strategy.ProcessKeyBoardItem( nextTimeSlot, shift, control );
						}
					}
				}
			}
			else
			{
				// Try to create new time slot selection
				//
				SelectedTimeSlotRange	newSelectedTimeSlotRange = this.selectedTimeSlotRange.Clone( );
				// Without shift, the whole range, whatever its length, moves back one day with its
				// times kept.
				newSelectedTimeSlotRange.OffsetStartAndEndDates( -1 );

				BeforeTimeSlotSelectionChangedEventArgs	args = 
					new BeforeTimeSlotSelectionChangedEventArgs( this.selectedTimeSlotRange, newSelectedTimeSlotRange );

				FireEvent( DayViewEventIds.BeforeTimeSlotSelectionChanged, args );
				
				if ( ! args.Cancel )
				{
					DateTime		startOfSelectedTimeSlotRange = this.SelectedTimeSlotRange.StartDateTime;

					// Scrolling is needed only when the range already starts on the first visible
					// day; otherwise the earlier day is on screen.
					if ( startOfSelectedTimeSlotRange.Date == this.VisibleDays.FirstVisibleDay.Date )
					{
						ScrollVisibleDays( false, false, false );
					}
		
					this.selectedTimeSlotRange = newSelectedTimeSlotRange;

					// The pivot is moved by the same one-day offset so a following shift move
					// still extends from the matching slot.
					if ( this.timeSlotPivot != null )
						this.timeSlotPivot.OffsetTimeSlot( -1 );
								
					FireEvent( DayViewEventIds.AfterTimeSlotSelectionChanged, new EventArgs( ) );
				}
				else
					return false;
			}

			// Every accepted branch ends here, so the whole control is re-laid out and repainted.
			this.ControlUIElement.DirtyChildElements( false );
			this.ControlUIElement.Invalidate( true );
			
			return true;
		}

		/// <summary>
		/// Collapses the selection to the single slot that starts at the working-day start or end
		/// of the selected day; shift and control are not used.
		/// </summary>
		private bool PerformActionWorkingHourTimeSlot( bool firstWorkingHour, bool shift, bool control )
		{
            DateTime startOfSelectedTimeSlotRange = this.SelectedTimeSlotRange.StartDateTime;

            // Working hours come from the calendar's per-weekday settings, looked up by the
            // weekday of the current selection's start.
            DayOfWeek dayOfWeek = this.CalendarInfo.DaysOfWeek[ startOfSelectedTimeSlotRange.DayOfWeek ];

            DateTime newTimeSlotStartDateTime;

            if ( firstWorkingHour )
                newTimeSlotStartDateTime = new DateTime( startOfSelectedTimeSlotRange.Year, 
                    startOfSelectedTimeSlotRange.Month, 
                    startOfSelectedTimeSlotRange.Day, 
                    dayOfWeek.WorkDayStartTime.Hour,
                    dayOfWeek.WorkDayStartTime.Minute,
                    0 );
            else
                newTimeSlotStartDateTime = new DateTime( startOfSelectedTimeSlotRange.Year, 
                    startOfSelectedTimeSlotRange.Month, 
                    startOfSelectedTimeSlotRange.Day, 
                    dayOfWeek.WorkDayEndTime.Hour,
                    dayOfWeek.WorkDayEndTime.Minute,
                    0 );

            // Seconds are zeroed and the range spans one interval less a minute, e.g. an end time
            // of 17:00 with a 15 minute interval gives 17:00 to 17:14. No Before or After
            // selection event is fired here.
            this.selectedTimeSlotRange = new SelectedTimeSlotRange( this, 
                newTimeSlotStartDateTime, 
                newTimeSlotStartDateTime.AddMinutes( ( int )this.TimeSlotInterval - 1 ) );
            
            int newSelectedTimeSlotIndex = this.SelectedTimeSlotRange.StartDateTimeSlotIndex;

			// When EnsureTimeSlotVisible returns false, the day area is dirtied and invalidated
			// here so the new selection is drawn.
			if ( ! EnsureTimeSlotVisible( newSelectedTimeSlotIndex, false ) )
			{
				((UIElement)this.ControlUIElement).GetDescendant( typeof( DayView.DayAreaUIElement ) ).DirtyChildElements( false );
				((UIElement)this.ControlUIElement).GetDescendant( typeof( DayView.DayAreaUIElement ) ).Invalidate( true );
			}

			return true;
		}

		/// <summary>
		/// Scrolls up by one screen of time slots; the selection is not changed.
		/// </summary>
		private bool PerformActionPageUp( bool shift, bool control )
		{
			this.ScrollBy( -1 * this.TotalVisibleTimeSlots );
			return true;
		}

		private bool PerformActionPageDown( bool shift, bool control )
		{
			this.ScrollBy( this.TotalVisibleTimeSlots );
			return true;
		}

		/// <summary>
		/// Moves or extends the day selection one visible day forward, scrolling the visible days
		/// forward by one when the selection is at the right edge.
		/// </summary>
		private bool PerformActionNextVisibleDay( bool shift, bool control )
		{
			if ( shift )
			{
				// All days selected and anchored at the first visible day means the selection
				// already spans the screen forward, so after scrolling only the new last day stays
				// selected.
				if ( this.SelectedVisibleDays.Count == this.VisibleDays.Count && this.firstVisibleDaySelected.Date == this.VisibleDays.FirstVisibleDay.Date )
				{
						this.ScrollVisibleDays( true, false, false );

						this.SelectedVisibleDays.Clear( );
						this.SelectedVisibleDays.Add( this.VisibleDays.LastVisibleDay );

						this.visibleDayPivot = this.VisibleDays.LastVisibleDay;
						this.firstVisibleDaySelected = this.VisibleDays.LastVisibleDay;
						this.lastVisibleDaySelected = this.VisibleDays.LastVisibleDay;
				}
				else
				{
					// Scrolling shifts every visible day one position left, so the pivot and
					// selection bounds are saved as indexes and re-read from the reloaded
					// collection one position lower. With five days and Wednesday to Friday
					// selected, indexes 2 and 4 become 1 and 3, and the new fifth day is Saturday.
					if ( this.lastVisibleDaySelected.Date == this.VisibleDays.LastVisibleDay.Date )
					{
						int		pivotDayIndex = this.VisibleDays.GetIndexOf( this.visibleDayPivot );
						int		firstVisibleDayIndex = this.VisibleDays.GetIndexOf( this.firstVisibleDaySelected );
						int		lastVisibleDayIndex = this.VisibleDays.GetIndexOf( this.lastVisibleDaySelected );

						this.ScrollVisibleDays( true, false, false );

						// These lookups expect each bound to be above index 0, which holds because
						// the selection is not anchored at the first visible day in this branch.
						this.visibleDayPivot = this.VisibleDays[ pivotDayIndex - 1 ];
						this.firstVisibleDaySelected = this.VisibleDays[ firstVisibleDayIndex - 1 ];
						this.lastVisibleDaySelected = this.VisibleDays[ lastVisibleDayIndex - 1 ];

						this.ControlUIElement.GetDescendant( typeof( DayView.AllDayEventAreaUIElement ) ).DirtyChildElements( false );
						this.ControlUIElement.GetDescendant( typeof( DayView.AllDayEventAreaUIElement ) ).VerifyChildElements( true );
					}					

					// The day after the last selected one is passed to the contiguous strategy
					// with shift, which extends the selection from the pivot.
					VisibleDay	nextVisibleDay = this.VisibleDays[ this.VisibleDays.GetIndexOf( this.lastVisibleDaySelected ) + 1 ];

					ISelectionStrategy	strategy = new SelectionStrategyContiguous( this );
					strategy.ProcessKeyBoardItem( nextVisibleDay, shift, control );
				}
			}
			else
			{
				// Without shift, stepping past the last visible day scrolls forward and selects
				// only the newly shown day; otherwise the strategy moves a single selection one
				// day right.
				if ( this.lastVisibleDaySelected.Date == this.VisibleDays.LastVisibleDay.Date )
				{
					this.ScrollVisibleDays( true, false, false );

					this.SelectedVisibleDays.Clear( );
					this.SelectedVisibleDays.Add( this.VisibleDays.LastVisibleDay );

					this.visibleDayPivot = this.VisibleDays.LastVisibleDay;
					this.firstVisibleDaySelected = this.VisibleDays.LastVisibleDay;
					this.lastVisibleDaySelected = this.VisibleDays.LastVisibleDay;
				}
				else
				{
					VisibleDay	nextVisibleDay = this.VisibleDays[ this.VisibleDays.GetIndexOf( this.lastVisibleDaySelected ) + 1 ];

					ISelectionStrategy	strategy = new SelectionStrategyContiguous( this );
					strategy.ProcessKeyBoardItem( nextVisibleDay, shift, control );
				}
			}

			// The whole element tree is dirtied so the changed day headers and selection are
			// redrawn.
			this.ControlUIElement.DirtyChildElements( );

			return true;
		}

		/// <summary>
		/// Mirror of PerformActionNextVisibleDay: moves or extends the day selection one visible
		/// day back, scrolling back when at the left edge.
		/// </summary>
		private bool PerformActionPreviousVisibleDay( bool shift, bool control )
		{
			if ( shift )
			{
				// All days selected with the first selected day at the right edge means the
				// selection was extended backwards over the whole screen, so after scrolling only
				// the new first day stays selected.
				if ( this.SelectedVisibleDays.Count == this.VisibleDays.Count && this.firstVisibleDaySelected.Date == this.VisibleDays.LastVisibleDay.Date )
				{
					this.ScrollVisibleDays( false, false, false );

					this.SelectedVisibleDays.Clear( );
					this.SelectedVisibleDays.Add( this.VisibleDays.FirstVisibleDay );

					this.visibleDayPivot = this.VisibleDays.FirstVisibleDay;
					this.firstVisibleDaySelected = this.VisibleDays.FirstVisibleDay;
					this.lastVisibleDaySelected = this.VisibleDays.FirstVisibleDay;
				}
				else
				{
					// Scrolling back moves every visible day one position right, so saved indexes
					// are re-read one position higher.
					if ( this.lastVisibleDaySelected.Date == this.VisibleDays.FirstVisibleDay.Date )
					{
						int		pivotDayIndex = this.VisibleDays.GetIndexOf( this.visibleDayPivot );
						int		firstVisibleDayIndex = this.VisibleDays.GetIndexOf( this.firstVisibleDaySelected );
						int		lastVisibleDayIndex = this.VisibleDays.GetIndexOf( this.lastVisibleDaySelected );

						this.ScrollVisibleDays( false, false, false );

						// The reloaded collection is assumed to have the same number of days, so
						// index plus one stays in range for the shifted bounds.
						this.visibleDayPivot = this.VisibleDays[ pivotDayIndex + 1 ];
						this.firstVisibleDaySelected = this.VisibleDays[ firstVisibleDayIndex + 1 ];
						this.lastVisibleDaySelected = this.VisibleDays[ lastVisibleDayIndex + 1 ];

						this.ControlUIElement.GetDescendant( typeof( DayView.AllDayEventAreaUIElement ) ).DirtyChildElements( false );
						this.ControlUIElement.GetDescendant( typeof( DayView.AllDayEventAreaUIElement ) ).VerifyChildElements( true );
					}

					// The day before the last selected one becomes the strategy's target,
					// extending the selection backwards from the pivot.
					VisibleDay	nextVisibleDay = this.VisibleDays[ this.VisibleDays.GetIndexOf( this.lastVisibleDaySelected ) - 1 ];

					ISelectionStrategy	strategy = new SelectionStrategyContiguous( this );
					strategy.ProcessKeyBoardItem( nextVisibleDay, shift, control );
				}
			}
			else
			{
				// Without shift, stepping past the first visible day scrolls back and selects only
				// that day.
				if ( this.lastVisibleDaySelected.Date == this.VisibleDays.FirstVisibleDay.Date )
				{
					this.ScrollVisibleDays( false, false, false );

					this.SelectedVisibleDays.Clear( );
					this.SelectedVisibleDays.Add( this.VisibleDays.FirstVisibleDay );

					this.visibleDayPivot = this.VisibleDays.FirstVisibleDay;
					this.firstVisibleDaySelected = this.VisibleDays.FirstVisibleDay;
					this.lastVisibleDaySelected = this.VisibleDays.FirstVisibleDay;
				}
				else
				{
					VisibleDay	nextVisibleDay = this.VisibleDays[ this.VisibleDays.GetIndexOf( this.lastVisibleDaySelected ) - 1 ];

					ISelectionStrategy	strategy = new SelectionStrategyContiguous( this );
					strategy.ProcessKeyBoardItem( nextVisibleDay, shift, control );
				}
			}

			this.ControlUIElement.DirtyChildElements( );

			return true;
		}

		private bool PerformActionDeleteSelectedAppointments( bool shift, bool control )
		{
			return false;
		}

		#endregion Performing action methods

		#region Appointment dragging and sizing methods

		private void ProcessAppointmentDragControlKey( bool down )
		{
			AppointmentDragData	dragData = this.appointmentDragData;
		}

		#endregion Appointment dragging and sizing methods

		#region Miscellaneous private methods

		/// <summary>
		/// Rebuilds VisibleDays from the calendar's selected date ranges, keeps only selected
		/// visible days that still exist, and optionally re-checks the time-slot range and
		/// repaints.
		/// </summary>
		private void ReloadVisibleDays( bool verifySelectedTimeSlotRange, bool updateUI )
		{
			// Any in-place appointment edit is ended first, before the days under it are cleared.
			this.InPlaceApptEditManager.EndCurrentEdit(false);

			this.VisibleDays.Clear( );

			// Add new visible days
			//
			if ( this.CalendarInfo.SelectedDateRanges.Count > 0 )
			{
				// Ranges are walked in collection order and only dates the calendar reports as
				// enabled are added.
				foreach ( DateRange dateRange in this.CalendarInfo.SelectedDateRanges )
				{
					for ( DateTime date = dateRange.StartDate; date <= dateRange.EndDate; date = date.AddDays( 1 ) )
					{
						// Both loops stop at MAX_VISIBLE_DAYS, so extra dates in later ranges are
						// ignored.
						if ( this.VisibleDays.Count >= VisibleDaysCollection.MAX_VISIBLE_DAYS )
							break;

						if ( this.CalendarInfo.IsDateEnabled( date ) )
							this.VisibleDays.Add( date );
					}

					if ( this.VisibleDays.Count >= VisibleDaysCollection.MAX_VISIBLE_DAYS )
						break;
				}
			}

			// Always show atleast one day
			//
			if ( this.VisibleDays.Count == 0 )
				this.VisibleDays.Add( this.CalendarInfo.ActiveDay );

			// Verify the selected visible days
			//
			// Cache the current collection of all of the selected visible days
			object[ ]		cachedVisibleDays = this.SelectedVisibleDays.All;

			// Only previously selected days whose dates are still visible are added back; the rest
			// are dropped from the selection.
			this.SelectedVisibleDays.Clear( );
			
			for ( int i = 0; i < cachedVisibleDays.Length; i++ )
			{
				if ( this.VisibleDays.Exists( ( ( VisibleDay )cachedVisibleDays[ i ] ).Date ) )
					this.SelectedVisibleDays.Add( ( VisibleDay )cachedVisibleDays[ i ] );
			}

			// Verify the selected time slot interval
			//
			if ( verifySelectedTimeSlotRange )
				this.VerifySelectedTimeSlotRange( );

			// All-day events are laid out per visible day, so their manager is marked dirty after
			// every reload.
			this.AllDayEventManager.Dirty = true;
			
			if ( updateUI )
			{
				this.ControlUIElement.DirtyChildElements( false );
				this.ControlUIElement.Invalidate( true );
			}
		}

		/// <summary>
		/// Puts every unlocked selected appointment back to the start and end times recorded in the
		/// drag data; locked appointments are not touched.
		/// </summary>
		private void RestoreAppointmentsToPreDragPositions( )
		{
			this.ProcessAppointmentDragControlKey( false );

			object[]			selectedAppointments = this.CalendarInfo.SelectedAppointments.All;
			Appointment		appointment = null;
			
			// A snapshot array is iterated, so changing appointment times cannot disturb the loop
			// over the selection.
			foreach ( object appt in selectedAppointments )
			{
				appointment = appt as Appointment;
				
				// Each unlocked appointment is expected to have an entry in appointmentDragData.
				if ( ! appointment.Locked )
				{
					AppointmentInfo		appointmentInfo = this.appointmentDragData.GetAppointmentInfo( appointment );
					
					appointment.StartDateTime = appointmentInfo.OriginalStartDateTime;
					appointment.EndDateTime = appointmentInfo.OriginalEndDateTime;
				}
			}
		}

		/// <summary>
		/// If no visible day falls between the range's start and end dates, the range is shifted by
		/// whole days so it starts on the first visible day.
		/// </summary>
		private void VerifySelectedTimeSlotRange( )
		{
			bool	startVisible = false;

			foreach ( VisibleDay visibleDay in this.VisibleDays )
			{
				if ( visibleDay.Date >= this.SelectedTimeSlotRange.StartDateTime.Date &&
					 visibleDay.Date <= this.SelectedTimeSlotRange.EndDateTime.Date )
				{
					startVisible = true;
					break;
				}
			}

			if ( ! startVisible )
			{
				// E.g. a range starting on day 3 with the first visible day on day 10 gives 7, so
				// both ends move seven days forward; a negative difference moves it back.
				TimeSpan	timeSpan = this.VisibleDays.FirstVisibleDay.Date - this.SelectedTimeSlotRange.StartDateTime.Date;

				this.SelectedTimeSlotRange.OffsetStartAndEndDates( timeSpan.TotalDays );
			}
		}

		/// <summary>
		/// The default is an empty range at midnight on the first day of year 1, with start and end
		/// equal.
		/// </summary>
		private void SetDefaultSelectedTimeSlotRange( )
		{
			DateTime	startDateTime = new DateTime( 1, 1, 1, 0, 0, 0 );

			this.selectedTimeSlotRange = new SelectedTimeSlotRange( this, startDateTime, startDateTime );
		}

		/// <summary>
		/// Finds the time slot element for a date and slot index by searching the direct children
		/// of each day element in the day area; returns null when the day or slot has no element,
		/// so callers rebuild the area first after a scroll.
		/// </summary>
		private DayView.TimeSlotUIElement TimeSlotFromDateAndIndex( DateTime targetDate, int targetTimeSlotIndex )
		{
			DayView.DayAreaUIElement			dayAreaElement = ((UIElement)this.ControlUIElement).GetDescendant( typeof ( DayView.DayAreaUIElement ) ) as DayView.DayAreaUIElement;
			DayView.DayUIElement				dayElement = null;
			DayView.TimeSlotUIElement			timeSlotAreaElement = null;

			// Only children that are DayUIElement are matched against the date; other child
			// elements are skipped.
			for ( int i = 0; i < dayAreaElement.ChildElements.Count; i++ )
			{
				dayElement = dayAreaElement.ChildElements[ i ] as DayView.DayUIElement;

				if ( dayElement != null )
				{
					if ( dayElement.Date == targetDate.Date )
					{
						for ( int j = 0; j < dayElement.ChildElements.Count; j++ )
						{
							timeSlotAreaElement = dayElement.ChildElements[ j ] as DayView.TimeSlotUIElement;

							if ( timeSlotAreaElement != null )
							{
								if ( timeSlotAreaElement.TimeSlotIndex == targetTimeSlotIndex )
								{
									return timeSlotAreaElement;
								}
							}
						}
					}
				}
			}
	
			return null;
		}

		#endregion Miscellaneous private methods

		#region Private sizing/resizing methods

		/// <summary>
		/// Collapses the time-slot range to its first slot as soon as any date in it is not among
		/// the visible days; a range that is fully visible is left as is.
		/// </summary>
		private void VerifyAllDaysInSelectedTimeSlotRangeVisible( )
		{
			for ( DateTime date = this.SelectedTimeSlotRange.StartDateTime.Date; date <= this.SelectedTimeSlotRange.EndDateTime.Date; date = date.AddDays( 1 ) )
			{
				if ( ! this.VisibleDays.Exists( date ) )
				{
					// With a 30 minute interval the collapsed range runs from the old start to
					// start plus 29 minutes.
					this.selectedTimeSlotRange = 
						new SelectedTimeSlotRange( this, this.selectedTimeSlotRange.StartDateTime, 
						this.selectedTimeSlotRange.StartDateTime.AddMinutes( ( int )this.TimeSlotInterval - 1 ) );
					return;
				}
			}
		}

		/// <summary>
		/// Scrolls the visible days one step by adding the next enabled date beyond one edge to the
		/// calendar's selected date ranges and removing the date at the other edge, then reloads.
		/// </summary>
		private void ScrollVisibleDays( bool forward, bool verifySelectedTimeSlotRange, bool updateUI )
		{
			// The flag is raised only while the date ranges are edited and lowered again before
			// the reload.
			this.selectedDaysChangeTriggeredInternally = true;

			if ( forward )
			{
				// Forward adds the nearest enabled date after the last visible day and drops the
				// first visible day, keeping the day count.
				this.CalendarInfo.SelectedDateRanges.Add( this.GetNearestEnabledDate( this.VisibleDays.LastVisibleDay.Date, true ) );
				this.CalendarInfo.SelectedDateRanges.Remove( this.VisibleDays.FirstVisibleDay.Date );
			}
			else
			{
				this.CalendarInfo.SelectedDateRanges.Add( this.GetNearestEnabledDate( this.VisibleDays.FirstVisibleDay.Date, false ) );
				this.CalendarInfo.SelectedDateRanges.Remove( this.VisibleDays.LastVisibleDay.Date );
			}

			this.selectedDaysChangeTriggeredInternally = false;

			// Reloading rebuilds VisibleDays from the edited ranges, so callers must re-read
			// VisibleDays entries after this call.
			this.ReloadVisibleDays( verifySelectedTimeSlotRange, updateUI );
		}

		/// <summary>
		/// Asks the calendar for the closest selectable date after or before the given date.
		/// </summary>
		private DateTime GetNearestEnabledDate( DateTime date, bool directionForward )
		{
			// Starts as the input date, so it is returned unchanged if the calendar call does not
			// set it.
			DateTime	dateToReturn = date;

			ClosestDayToReturn	eClosestDayToReturn =	directionForward ? ClosestDayToReturn.After : 
														ClosestDayToReturn.Before;

			CalendarInfo.GetClosestSelectableDate( date, eClosestDayToReturn, ref dateToReturn );

			return dateToReturn;
		}

		/// <summary>
		/// Moves one edge of the appointment being resized by whole time slots as the pointer
		/// moves; does nothing unless a resize is in progress.
		/// </summary>
		private void ResizeAppointment( SelectableTimeSlot selectableTimeSlot )
		{
			if ( ! this.AppointmentResizeData.Resizing )
				return;

			// Span is measured from the pivot slot where the resize began, e.g. pivot at position
			// 20 and pointer at 23 gives 3 slots.
			int			totalTimeSlotsSpanned = selectableTimeSlot.OverallPosition - this.AppointmentResizeData.PivotTimeSlotOverallPosition;

			// Events fire only when the span differs from the last one handled, so pointer moves
			// within one slot do nothing.
			if ( totalTimeSlotsSpanned != this.AppointmentResizeData.LastTotalTimeSlotsSpanned  )
			{
				if ( this.AppointmentResizeData.ResizingFromBottom )
				{
					DateTime		newEndDateTime = 
						this.AppointmentResizeData.OriginalAppointmentEndTime.AddMinutes( totalTimeSlotsSpanned * ( int )this.TimeSlotInterval );

					// With a 30 minute interval, an original end of 10:00 and a span of 3, the new
					// end is 11:30; an end at or before the original start is clamped to the
					// start, giving a zero-length appointment.
					if ( newEndDateTime <= this.AppointmentResizeData.OriginalAppointmentStartTime )
						newEndDateTime = this.AppointmentResizeData.OriginalAppointmentStartTime;

					// Make sure the end time has changed
					//
					if ( newEndDateTime == this.AppointmentResizeData.Appointment.EndDateTime )
						return;

					// The event carries the original start and the proposed end; if a handler
					// cancels, the appointment keeps its times but the span below is still
					// recorded.
					BeforeAppointmentResizedEventArgs		e = 
						new BeforeAppointmentResizedEventArgs( this.AppointmentResizeData.Appointment,
															   this.AppointmentResizeData.OriginalAppointmentStartTime,
															   newEndDateTime );

					FireEvent( DayViewEventIds.BeforeAppointmentResized, e );

					if ( ! e.Cancel )
					{
						this.AppointmentResizeData.Appointment.EndDateTime = newEndDateTime;

						AppointmentEventArgs	apptArgs = new AppointmentEventArgs( this.AppointmentResizeData.Appointment );

						FireEvent( DayViewEventIds.AfterAppointmentResized, apptArgs );
					}
				}
				else
				{
					// Top-edge resizing moves the start by the span, clamped so it never passes
					// the original end.
					DateTime		newStartDateTime = 
						this.AppointmentResizeData.OriginalAppointmentStartTime.AddMinutes( totalTimeSlotsSpanned * ( int )this.TimeSlotInterval );

					// The clamp makes the start equal the end rather than after it, mirroring the
					// bottom-edge case.
					if ( newStartDateTime >= this.AppointmentResizeData.OriginalAppointmentEndTime )
						newStartDateTime = this.AppointmentResizeData.OriginalAppointmentEndTime;

					// Make sure the start time has changed
					//
					if ( newStartDateTime == this.AppointmentResizeData.Appointment.StartDateTime )
						return;

					BeforeAppointmentResizedEventArgs		e = 
						new BeforeAppointmentResizedEventArgs( this.AppointmentResizeData.Appointment,
															   newStartDateTime,
															   this.AppointmentResizeData.OriginalAppointmentEndTime );

					FireEvent( DayViewEventIds.BeforeAppointmentResized, e );

					if ( ! e.Cancel )
					{
						this.AppointmentResizeData.Appointment.StartDateTime = newStartDateTime;

						AppointmentEventArgs	apptArgs = new AppointmentEventArgs( this.AppointmentResizeData.Appointment );

						FireEvent( DayViewEventIds.AfterAppointmentResized, apptArgs );
					}
				}
					
				// Not reached when the computed time equals the current one, since that case
				// returns earlier.
				this.AppointmentResizeData.LastTotalTimeSlotsSpanned = totalTimeSlotsSpanned;
			}
		}

		#endregion Private sizing/resizing methods

		#region Private helper methods

		/// <summary>
		/// Hit-tests the control and walks up from the hit element to its first ancestor that is an
		/// appointment element or an all-day event element that represents an appointment; null if
		/// none.
		/// </summary>
		private UIElement GetAppointmentUIElementFromPoint( Point point )
		{
			UIElement	elementFromPoint = ((UIElement)this.ControlUIElement).ElementFromPoint( point );

			if ( elementFromPoint != null )
			{
				// The walk starts at the hit element itself, so clicking directly on an
				// appointment returns that element.
				for ( UIElement parent = elementFromPoint; parent != null; parent = parent.Parent )
				{
					if ( parent is DayView.AppointmentUIElement )
						return parent;

					if ( parent is DayView.AllDayEventUIElement && ((DayView.AllDayEventUIElement)parent).IsAppointment )
						return parent;
				}
			}

			return null;
		}

		/// <summary>
		/// Same upward walk as GetAppointmentUIElementFromPoint but returns the enclosing time slot
		/// element, or null.
		/// </summary>
		private DayView.TimeSlotUIElement GetTimeSlotUIElementFromPoint( Point point )
		{
			UIElement elementFromPoint = ((UIElement)this.ControlUIElement).ElementFromPoint( point );

			if ( elementFromPoint != null )
			{
				for ( UIElement parent = elementFromPoint; parent != null; parent = parent.Parent )
				{
					if ( parent is DayView.TimeSlotUIElement )
						return ( DayView.TimeSlotUIElement )parent;
				}
			}

			return null;
		}
		
		#endregion Private helper methods

		#region UIElement methods

		/// <summary>
		/// Resolves the time-slot descriptor appearance: the descriptor appearance is merged first,
		/// then the control appearance, then fixed defaults fill any requested property still
		/// unset.
		/// </summary>
		internal void ResolveTimeSlotDescriptorAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
		{	
			if ( this.HasTimeSlotDescriptorAppearance )
				this.timeSlotDescriptorAppearanceHolder.Appearance.MergeData( ref appearanceData, ref requestedProps );

			// Font flags are removed from the request while the control appearance is merged, so
			// the control's font never reaches the descriptor.
			AppearancePropFlags fontProps = requestedProps & AppearancePropFlags.FontData;
			if ( (int)( fontProps ) != 0 )
				requestedProps &= ~AppearancePropFlags.FontData;

			if ( this.HasAppearance )
				appearanceHolder.Appearance.MergeData( ref appearanceData, ref requestedProps );

			// The font flags are restored so the defaults below fill them with the large-font
			// constants.
			requestedProps |= fontProps;

			// When neither back color nor its alpha has been set, the alpha is set to use the
			// alpha level before the back color falls back to the control's own.
			if ( ( int )( requestedProps & AppearancePropFlags.BackColorAlpha ) != 0 )
			{
				if ( ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColorAlpha ) )
				{
					if ( ( int )( requestedProps & AppearancePropFlags.BackColor ) != 0 )
					{
						if ( ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
						{
							appearanceData.BackColorAlpha = Alpha.UseAlphaLevel;
						}
					}
				}
			}

			// If reading the control's BackColor throws, the system control color is used instead;
			// the flag is cleared once the color is set.
			if ( (int)( requestedProps & AppearancePropFlags.BackColor ) != 0 && ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				try
				{
					appearanceData.BackColor = this.BackColor;
				}
				catch
				{
					appearanceData.BackColor = System.Drawing.SystemColors.Control;
				}
				
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( (int)( requestedProps & AppearancePropFlags.ForeColor ) != 0 && ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				try
				{
					appearanceData.ForeColor = this.ForeColor;
				}
				catch
				{
					appearanceData.ForeColor = System.Drawing.SystemColors.ControlText;
				}
				
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			// Each font property still requested and unset gets the matching large-font constant
			// and its flag is cleared.
			if ( (int)( requestedProps & AppearancePropFlags.FontName ) != 0 && ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.FontName ) )
			{
                appearanceData.FontData.Name = TimeSlotDescriptorUIElement.LARGE_FONT_NAME;
				requestedProps &= ~AppearancePropFlags.FontName;
			}

			if ( (int)( requestedProps & AppearancePropFlags.FontSizeInPoints ) != 0 && ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.FontSizeInPoints ) )
			{
                appearanceData.FontData.SizeInPoints = (float)TimeSlotDescriptorUIElement.LARGE_FONT_SIZE;
				requestedProps &= ~AppearancePropFlags.FontSizeInPoints;
			}

			if ( (int)( requestedProps & AppearancePropFlags.FontBold ) != 0 && ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.FontBold ) )
			{
                appearanceData.FontData.Bold = TimeSlotDescriptorUIElement.LARGE_FONT_BOLD;
				requestedProps &= ~AppearancePropFlags.FontBold;
			}

			if ( (int)( requestedProps & AppearancePropFlags.FontItalic ) != 0 && ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.FontItalic ) )
			{
                appearanceData.FontData.Italic = TimeSlotDescriptorUIElement.LARGE_FONT_ITALIC;
                requestedProps &= ~AppearancePropFlags.FontItalic;
			}

			if ( (int)( requestedProps & AppearancePropFlags.FontStrikeout ) != 0 && ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.FontStrikeout ) )
			{
                appearanceData.FontData.Strikeout = TimeSlotDescriptorUIElement.LARGE_FONT_STRIKEOUT;
                requestedProps &= ~AppearancePropFlags.FontStrikeout;
			}

			if ( (int)( requestedProps & AppearancePropFlags.FontUnderline ) != 0 && ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.FontUnderline ) )
			{
                appearanceData.FontData.Underline = TimeSlotDescriptorUIElement.LARGE_FONT_UNDERLINE;
				requestedProps &= ~AppearancePropFlags.FontUnderline;
			}			
		}

		/// <summary>
		/// Resolves an appointment's appearance: edit, selected, the appointment's own and default
		/// appointment appearances are merged in that order, then fixed defaults and the control
		/// appearance fill what remains.
		/// </summary>
		internal void ResolveAppointmentAppearance( Appointment appointment, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Check the edit appearance
			//
			if ( this.AppointmentInEdit(appointment) && this.HasEditAppearance )
				this.EditAppearance.MergeData( ref appearance, ref requestedProps );

			// Check selected appointment appearance
			//
			if ( appointment.IsSelected && this.CalendarLook.HasSelectedAppointmentAppearance  )
				this.CalendarLook.SelectedAppointmentAppearance.MergeData( ref appearance, ref requestedProps );

			// Check appointment appearance
			//
			if ( appointment.HasAppearance )
				appointment.Appearance.MergeData( ref appearance, ref requestedProps );

			// Check default appointment appearance
			//
			if ( this.CalendarLook.HasAppointmentAppearance )
				this.CalendarLook.AppointmentAppearance.MergeData( ref appearance, ref requestedProps );

			// Back color and alignment defaults are applied before the control appearance is
			// merged and their flags cleared, so the control appearance never supplies those
			// properties.
			if ( (int)( requestedProps & AppearancePropFlags.BackColor ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = System.Drawing.SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			
			if ( (int)( requestedProps & AppearancePropFlags.TextHAlign ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}		

			if ( (int)( requestedProps & AppearancePropFlags.TextVAlign ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Top;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			// The control appearance can still supply fore color and fonts, since their defaults
			// are only applied after this merge.
			if ( this.HasAppearance )
				this.Appearance.MergeData( ref appearance, ref requestedProps );

			// Make sure we got a font name.
			//
			if ( (int)( requestedProps & AppearancePropFlags.FontName ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.FontName ) )
			{
				appearance.FontData.Name = DayView.AppointmentUIElement.FONT_NAME;
				requestedProps &= ~AppearancePropFlags.FontName;
			}

			// Make sure we got a font size.
			//
			if ( (int)( requestedProps & AppearancePropFlags.FontSizeInPoints ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.FontSizeInPoints ) )
			{
				appearance.FontData.SizeInPoints = (float)DayView.AppointmentUIElement.FONT_SIZE;
				requestedProps &= ~AppearancePropFlags.FontSizeInPoints;
			}

			// Make sure we got a fore color
			//
			if ( (int)( requestedProps & AppearancePropFlags.ForeColor ) != 0 && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = System.Drawing.SystemColors.WindowText;
				
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		#endregion UIElement methods
	}
}
