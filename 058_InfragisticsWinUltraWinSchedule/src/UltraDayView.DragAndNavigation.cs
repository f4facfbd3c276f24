using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinSchedule.DayView;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// A control that provides functionality for displaying day-oriented schedule information.
	/// </summary>
	public partial class UltraDayView : UltraScheduleControlBase, Infragistics.Shared.IUltraLicensedComponent, ISelectionManager, IInPlaceTextBoxOwner, ISupportInitialize, ISilentTextBoxOwner
	{
		#region Properties

		#region Internal Properties

		#region TimeSlotNearestPoint

		internal TimeSlotUIElement TimeSlotNearestPoint( Point point
			, bool restrictPointToTimeSlotArea )
		{
			// Return null if we couldn't determine the 
			// day or time slot instead of trying to calc the index
			DayAreaUIElement dayAreaUIElement = 
				ControlUIElement.GetDescendant( typeof( DayAreaUIElement ) )
				as DayAreaUIElement;

			if ( dayAreaUIElement == null )
				return null;

			DayUIElement dayUIElement = DayNearestPoint( point );

			if ( dayUIElement == null )
				return null;

			// If the restrictPointToTimeSlotArea parameter is false, then it's ok
			// for the point to be outside the control's area. Otherwise the point
			// has to be inside the day area, excluding the scroll bar.
			//
			if ( restrictPointToTimeSlotArea )
			{
				// The area uses the control's inner width minus the scroll bar and the day area's
				// vertical extent, so points over the headers or the scroll bar are rejected.
				Rectangle timeSlotAreaRect = this.ControlUIElement.RectInsideBorders;
				timeSlotAreaRect.Width -= this.ScrollBarWidth;
				timeSlotAreaRect.Y = dayAreaUIElement.RectInsideBorders.Y;
				timeSlotAreaRect.Height = dayAreaUIElement.RectInsideBorders.Height;

				if ( ! timeSlotAreaRect.Contains( point ) )
					return null;
			}

			// Initialize index to -1 so we can easily tell if we were
			// able to determine it
			int visibleIndex = -1;

			// Examine the elements in the day element hiearchy looking for
			// time slot ui elements (not counting the busy time slot elements.
			for ( int i = 0; i < dayUIElement.ChildElements.Count; i++ )
			{
				// Matches the exact type, so subclasses of TimeSlotUIElement (such as the busy
				// time slot elements) are not counted toward visibleIndex.
				if ( dayUIElement.ChildElements[i].GetType() == typeof( TimeSlotUIElement ) )
				{
					visibleIndex++;
					// if we are on the first time slot and the point is above it
					// then pick it.
					if ( visibleIndex == 0 && point.Y < dayUIElement.ChildElements[i].Rect.Top )
						return (TimeSlotUIElement)dayUIElement.ChildElements[i];

					// if we are on the last time slot and the point is below it
					// then pick it.
					if ( visibleIndex == this.TotalVisibleTimeSlots - 1 &&
						point.Y > dayUIElement.ChildElements[i].Rect.Bottom )
						return (TimeSlotUIElement)dayUIElement.ChildElements[i];

					// Top and Bottom are both treated as inside, so a point on the shared edge of
					// two slots picks the upper one.
					if ( point.Y < dayUIElement.ChildElements[i].Rect.Top )
						continue;

					if ( point.Y > dayUIElement.ChildElements[i].Rect.Bottom )
						continue;

					return (TimeSlotUIElement)dayUIElement.ChildElements[i];
				}
			}

			// Reached when the point falls in a gap between slots or on a child that is not a time
			// slot.
			return null;
		}

		#endregion //TimeSlotNearestPoint

		#endregion Internal Properties

		#endregion Properties

		#region Methods
	
		#region Private Methods

		#region ClearSelections

		private void ClearSelections( bool repaint
			, bool clearTimeSlotSelections
			, bool clearVisibleDaySelections
			, bool clearAppointmentSelections
			, bool clearHolidaySelections
			 )
		{
			if ( clearVisibleDaySelections && this.SelectedVisibleDays.Count > 0 )
			{
				this.SelectedVisibleDays.Clear();

				if ( repaint )
					this.ControlUIElement.GetDescendant( typeof( HeadingAreaUIElement ) ).Invalidate( true );
			}

			if ( clearAppointmentSelections )
			{
				// Call end current edit on the in-place appt edit manager.
				//
				this.InPlaceApptEditManager.EndCurrentEdit( true );

				if ( this.CalendarInfo.SelectedAppointments.Count > 0 )
				{
					this.CalendarInfo.SelectedAppointments.Clear();

					if ( repaint )
						this.ControlUIElement.GetDescendant( typeof( DayAreaUIElement ) ).Invalidate( true );
				}

			}

			if ( clearTimeSlotSelections && null != selectedTimeSlotRange )
			{
				this.selectedTimeSlotRange = null;

				if ( repaint )
				{
					this.ControlUIElement.GetDescendant( typeof( DayAreaUIElement ) ).Invalidate( true );
				}
			}

			if ( clearHolidaySelections && this.CalendarInfo.SelectedHolidays.Count > 0 )
			{
				this.CalendarInfo.SelectedHolidays.Clear();

				if ( repaint )
				{
					this.ControlUIElement.GetDescendant( typeof( DayAreaUIElement ) ).Invalidate( true );
				}
			}
		}

		#endregion ClearSelections

		#region DayNearestPoint

		/// <summary>
		/// Searches in the heirarchy for the element that the point is closest to
		/// </summary>
		/// <param name="point">Point object which will be compared against the elements within the control's UI elements</param>
		private DayUIElement DayNearestPoint( Point point )
		{
			DayAreaUIElement dayAreaElement = this.ControlUIElement.GetDescendant( typeof( DayAreaUIElement ) ) as DayAreaUIElement;
			if ( null != dayAreaElement )
			{
				DayUIElement dayElement = null;

				for ( int i = 0; i < dayAreaElement.ChildElements.Count; i++ )
				{
					dayElement = dayAreaElement.ChildElements[i] as DayUIElement;

					// The i == 0 and last-index checks use the child index, so a non-day child at
					// either end turns off that edge snap.
					if ( null == dayElement )
						continue;

					// A point left of the first day belongs to the first day.
					if ( i == 0 && point.X < dayElement.Rect.Left )
						return dayElement;

					// A point right of the last day belongs to the last day.
					if ( i == dayAreaElement.ChildElements.Count - 1 && point.X > dayElement.Rect.Right )
						return dayElement;

					if ( dayElement.IsXCoordinateInElement( point.X ) )
						return dayElement;
				}
			}
			
			return null;
		}

		#endregion //DayNearestPoint

		#region DragAppointments



		private void DragAppointments( 
			MouseMessageInfo msginfo
			)
		{
			this.HideAppointmentToolTip();

			// Let's see if they moved our appointment to the all-day event area.
			//
			bool isInAllDayArea = false;

			// If the all-day event area is visible, check to see if the 
			// appointment was dragged to the all-day event area.
			AllDayEventAreaUIElement allDayEventAreaUIElement = 
				this.ControlUIElement.GetDescendant( typeof( AllDayEventAreaUIElement ) )
				as AllDayEventAreaUIElement;
			if ( allDayEventAreaUIElement != null &&
				allDayEventAreaUIElement.PointInElement( new Point( msginfo.X, msginfo.Y ) ) )
				isInAllDayArea = true;

			if (isInAllDayArea)
			{
				this.DragAppointmentsIntoAllDayEventArea( msginfo );
			}
			else
			{
				this.DragAppointmentsToTimeSlot( msginfo );
			}

		}
		



		#endregion DragAppointments



		#region DragAppointmentsIntoAllDayEventArea

		private void DragAppointmentsIntoAllDayEventArea(  MouseMessageInfo msginfo )
		{
			// The result is used without a null check; the cursor is in the all-day area here,
			// which lies above the day columns.
			DayUIElement  dayUIElement = DayNearestPoint( new Point( msginfo.X, msginfo.Y ) );

			// Cleared so the next drag back into the day area counts as an initial time slot drag
			// and is processed even if the slot is unchanged.
			this.appointmentDragData.ReceivedInitialTimeSlotDrag = false;

			// Skips repeat mouse moves over the same day so the before and after move events fire
			// only once per day change.
			if ( this.appointmentDragData.LastAllDayEventAreaDragDate.Date == dayUIElement.Date )
			{
				if ( this.debugging )
					Debug.WriteLine( "Returning, Appt-AE" );
				return;
			}

			// Fire BeforeAppointmentsMoved event
			//
			CancelableAppointmentsEventArgs e = new CancelableAppointmentsEventArgs( CalendarInfo.SelectedAppointments.SelectedAppointmentsArray );

			this.FireEvent( DayViewEventIds.BeforeAppointmentsMoved, e );

			// If the event was cancelled, then get outta here
			//
			if ( e.Cancel || ! this.IsStateActive( UltraDayViewState.DraggingAppointments ) )
				return;

			if ( this.debugging )
				Debug.WriteLine( "Dragging Appt-AE" );


			// Determine whether the previous position (where the drag was initiated) 
			// is in the all-day event area
			//
			bool originalDirectionIsAllDayEventArea = 
				this.DisplayAppointmentInAllDayEventArea( this.appointmentDragData.PrimaryAppointment );

			// It's in the all day event area, so we need to offset the days first and
			// then the times
			//
			TimeSpan allDayEventAreaOffset = new TimeSpan( 0 );

			if ( originalDirectionIsAllDayEventArea )
			{
				// The offset is in whole days, since both operands are dates; it stays zero when
				// the primary appointment started in the day area.
				allDayEventAreaOffset = dayUIElement.Date - this.appointmentDragData.PrimaryAppointment.StartDateTime.Date; 
			}
			
			object[] appointments = CalendarInfo.SelectedAppointments.All;
			Appointment appointment = null;

			// Let's go through the selected appointments and see of there are any that need to
			// me moved into the all-day event area (for example, week-long appointments.)
			//
			foreach ( object oAppointment in appointments )
			{
				appointment = oAppointment as Appointment;

				if ( this.debugging )
					Debug.WriteLine( "appointment: " + appointment.Subject );

				// Don't bother with appointments that are locked.
				//
				if ( ! appointment.Locked )
				{
					// Next, let's get the AppointmentInfo for 
					// easier manipulation
					//
					AppointmentInfo appointmentInfo = this.appointmentDragData.GetAppointmentInfo( appointment );

					// Display the appointment in the all-day event area if applicable.
					//
					bool displayInAllDayEventArea = this.DisplayAppointmentInAllDayEventArea( appointment );

					if ( displayInAllDayEventArea )
					{
						// If it should appear in the all-day event area, offset the date only and don't
						// change the original string because
						// we will need it if they drag the appointment back to the day area.
						//
						appointment.OffsetStartTime( allDayEventAreaOffset );
					}
					else
					{
						// The appointment would normally appear in the day area, but because
						// it spans more than a day, it will be shown in the all-day event area
						//
						appointment.AllDayEvent = true;

						// If the appointment is not already in the all-day event area,
						// start the AllDayEvent at midnight, if they are already displayed
						// in the all-day event area, they are picking up their
						// last position.
						//
						if ( appointment.StartDateTime.Date != appointmentInfo.LastExplicitDate.Date )
						{
							// Move the start DateTime up to midnight
							//
							appointment.StartDateTime = new DateTime( 
								appointmentInfo.LastExplicitDate.Year,
								appointmentInfo.LastExplicitDate.Month,
								appointmentInfo.LastExplicitDate.Day,
								0,
								0,
								0 );

							// Preserver the span
							//
							TimeSpan span = appointmentInfo.OriginalEndDateTime - appointmentInfo.OriginalStartDateTime;
							appointment.EndDateTime = appointment.StartDateTime.Add(span);

							// Save off this info for when they drag it back out of the all-day event 
							// area
							//
							appointmentInfo.DatesAdjusted = true;
						}
					} // if ( displayInAllDayEventArea )

					// Reset LastExplicitDate to that of the appt we're on. The code below
					// uses the LastExplicitDate so we need to update it.
					appointmentInfo.LastExplicitDate = appointment.StartDateTime.Date;

				} // if ( !appointment.Locked )

			} // foreach


			// Make sure the positions are set appropriately and repaint the view
			//
			this.ControlUIElement.DirtyChildElements( false );

			this.ControlUIElement.Invalidate( true );

			// Fire AfterAppointmentsMoved event
			//
			AfterAppointmentsMovedEventArgs e2 = new AfterAppointmentsMovedEventArgs( CalendarInfo.SelectedAppointments.SelectedAppointmentsArray );

			this.FireEvent( DayViewEventIds.AfterAppointmentsMoved, e2 );

			// Checked again because the after event handler may have ended the drag.
			if ( this.IsStateActive( UltraDayViewState.DraggingAppointments ) )
			{
				this.appointmentDragData.LastAllDayEventAreaDragDate = dayUIElement.Date;

				// If the last time slot and the day returned by the DayNearestPoint method are in
				// different days, get the corresponding timeslot in the current day. This is
				// so that consecutive drags will know that they were already on the clicked
				// day area element and don't need to be readded to the all-day event area 
				// confusing the user.
				DayUIElement oldDayElement = appointmentDragData.LastTimeSlot.GetAncestor( typeof( DayUIElement ) ) as DayUIElement;
				// LastTimeSlot is switched to the slot with the same index in the new day, so a
				// later drag into the day area measures its time difference from the right day.
				if ( oldDayElement.Date != dayUIElement.Date )
				{
					TimeSlotUIElement timeSlotUIElement = null;
					for( int i=0; i<dayUIElement.ChildElements.Count; ++i )
					{
						timeSlotUIElement = dayUIElement.ChildElements[i] as TimeSlotUIElement;
						if ( timeSlotUIElement != null && timeSlotUIElement.TimeSlotIndex == appointmentDragData.LastTimeSlot.TimeSlotIndex )
						{
							appointmentDragData.LastTimeSlot = timeSlotUIElement;
							break;
						}
					}
				}
			}
		}
		



		#endregion DragAppointmentsIntoAllDayEventArea



		#region DragAppointmentsToTimeSlot

		private void DragAppointmentsToTimeSlot(  MouseMessageInfo msginfo )
		{
			// The last AllDayEvent area drag date no longer applies
			this.appointmentDragData.LastAllDayEventAreaDragDate = new DateTime( 1, 1, 1 );

			TimeSlotUIElement timeSlotUIElement = this.TimeSlotNearestPoint( new Point(msginfo.X, msginfo.Y), true );

			// The first slot drag is always processed, even when it lands on the slot the drag
			// began in, so appointments leaving the all-day area are restored.
			if ( timeSlotUIElement != null &&
				( this.appointmentDragData.ReceivedInitialTimeSlotDrag == false ||
				this.appointmentDragData.LastTimeSlot.StartDateTime != timeSlotUIElement.StartDateTime ) )
			{
				// Since this isn't the first drag, we can begin to save offset values
				this.appointmentDragData.ReceivedInitialTimeSlotDrag = true;

				if ( this.debugging )
					Debug.WriteLine( "Processing Appt" );

				// Get the time difference between the last mouse time and the new mouse time.
				TimeSpan timeDifference = timeSlotUIElement.StartDateTime - this.appointmentDragData.LastTimeSlot.StartDateTime;

				// With no time change, only an all-day primary appointment still needs processing,
				// to bring it back out of the all-day area.
				if ( timeDifference.TotalMinutes == 0
					&& null != appointmentDragData.PrimaryAppointment
					&& ! appointmentDragData.PrimaryAppointment.AllDayEvent )
					return;

				// Fire the BeforeAppointmentsMoved event
				//
				CancelableAppointmentsEventArgs e = new CancelableAppointmentsEventArgs( CalendarInfo.SelectedAppointments.SelectedAppointmentsArray );

				this.FireEvent( DayViewEventIds.BeforeAppointmentsMoved, e);

				// If the event was cancelled, then get outta here
				//
				if ( e.Cancel || ! this.IsStateActive( UltraDayViewState.DraggingAppointments ) )
					return;

				if ( this.debugging )
					Debug.WriteLine( "Dragging Appt" );

				// Get all the selected appointments
				//
				object[] appointments = CalendarInfo.SelectedAppointments.All;

				// Make sure the primary appointment is the first item in the array(so it gets
				// displayed in the proper column when all the selected appointments are being dragged
				//
				this.EnsurePrimaryAppointmentIsFirst( ref appointments, this.appointmentDragData.PrimaryAppointment );

				Appointment appointment = null;

				// Let's go through the selected appointments and see of there are any that need to
				// me moved into the all-day event area (for example, week-long appointments.)
				//
				foreach ( object oAppointment in appointments )
				{
					appointment = oAppointment as Appointment;

					// Don't bother with appointments that are locked.
					//
					if ( ! appointment.Locked )
					{
						// Next, let's get the AppointmentInfo for 
						// easier manipulation
						//
						AppointmentInfo appointmentInfo = this.appointmentDragData.GetAppointmentInfo( appointment );

						// Display in the all-day event area if applicable.
						//
						bool displayInAllDayEventArea = this.DisplayAppointmentInAllDayEventArea( appointment );

						// Let's deal with appointments that are already being displayed
						// in the all-day event area first.
						//
						if ( displayInAllDayEventArea )
						{
							if ( appointment.AllDayEvent )
							{
								// If this is the primary appointment, we're dragging it's time slot,
								// not an offset amount
								//
								if ( this.appointmentDragData.PrimaryAppointment.Equals( appointment ) )
								{
									appointment.StartDateTime = timeSlotUIElement.StartDateTime;

									TimeSpan span = appointmentInfo.OriginalEndDateTime - appointmentInfo.OriginalStartDateTime;
									appointment.EndDateTime = appointment.StartDateTime.Add(span);
								}
								else if (appointmentInfo.DatesAdjusted)
								{
									// Restore the original times if they are still in the all-day
									// event area, but have been moved back into the 
									appointment.StartDateTime = this.appointmentDragData.PrimaryAppointment.StartDateTime.Add( appointmentInfo.OriginalOffsetFromPrimaryAppointment );
									TimeSpan span = appointmentInfo.OriginalEndDateTime - appointmentInfo.OriginalStartDateTime;
									appointment.EndDateTime = appointment.StartDateTime.Add(span);

									appointmentInfo.DatesAdjusted = false;
								}
								else
								{
									// Offset the date only and don't
									// change the original string because
									// we will need it if they drag the appointment back to the day area.
									//
									appointment.OffsetStartTime( timeDifference );
								}

								appointment.AllDayEvent = false;
							}
							else 
							{
								// Do not offset these appointments, because they are not being dragged now.
								// Their offsets will be updated when we initially drag them back into the day
								// element however.
								//
								if ( appointment.Equals( this.appointmentDragData.PrimaryAppointment ) )
								{
									// If the initial position that they started dragging from was in the
									// allday event area, we really don't have the appointment's correct 
									// date information (it's with the Primary appointment).  So we need
									// to update the start date first.
									//
									appointment.StartDateTime = timeSlotUIElement.StartDateTime;
									// A fixed 30-minute length is set whatever the time slot
									// interval is.
									appointment.EndDateTime = appointment.StartDateTime.AddMinutes(30);
								}
								else
								{
									// Set the start and end to the primary's so we can always show blank space
									//
									appointment.StartDateTime = this.appointmentDragData.PrimaryAppointment.StartDateTime;
									appointment.EndDateTime = appointment.StartDateTime.AddMinutes(30);
								}
							}
						}
						else
						{
							// Offset the date only 
							//
							appointment.OffsetStartTime( timeDifference );
						}

						// If the last time slot and the one returned by the TimeSlotNearestPoint method are in
						// different days, get the new day.
						if ( appointmentDragData.LastTimeSlot.StartDateTime.Date != timeSlotUIElement.StartDateTime.Date )
							appointmentInfo.LastExplicitDate = appointment.StartDateTime.Date;

					} // if ( ! appointment.Locked )

				} // foreach

				// Make sure the positions are set appropriately and repaint the view
				//
				this.ControlUIElement.DirtyChildElements( false );

				this.ControlUIElement.GetDescendant( typeof( DayAreaUIElement ) ).Invalidate( true );

				// Fire the AfterAppointmentsMoved event
				//
				AfterAppointmentsMovedEventArgs e2 = new AfterAppointmentsMovedEventArgs( CalendarInfo.SelectedAppointments.SelectedAppointmentsArray );

				this.FireEvent( DayViewEventIds.AfterAppointmentsMoved, e2);

				// Checked again because the after event handler may have ended the drag.
				if ( this.IsStateActive( UltraDayViewState.DraggingAppointments ) )
					this.appointmentDragData.LastTimeSlot = timeSlotUIElement;
			} 
			else // This is an approximation...we got no time slot
			{
				// Need to make sure that if the mouse is moved off of the control horizontally:
				// a)If we're still in the all-day event area, we don't reset the last explicit date
				// b)If the appt we're dragging was in the all-day event area before dragging, we don't reset the last explicit date
				// c)If the appt we're dragging is now in our control, but we're off of the day areas horizontally(to the left or right), 
				//   we should reset the last explicit date to the last time slot point's date.

				bool modifyDates = false;
				foreach ( Appointment apptMove in CalendarInfo.SelectedAppointments.All )
				{
					if ( apptMove.Locked ) 
						continue;

					// With no slot under the mouse, all-day flags set during this drag are cleared
					// so the appointments draw in the day area again.
					if ( apptMove.AllDayEvent )
					{
						apptMove.AllDayEvent = false;
						modifyDates = true;
					}
				}

				if (modifyDates)
				{
					// Make sure the positions are set appropriately and repaint the view
					//
					this.ControlUIElement.DirtyChildElements( false );

					this.ControlUIElement.GetDescendant( typeof( DayAreaUIElement ) ).Invalidate( true );
				}
			}
		}
		



		#endregion DragAppointmentsToTimeSlot



		#region EnsureDayExtraWidthUpdated

		private void EnsureDayExtraWidthUpdated()
		{
			// The map depends only on the visible day count and the inner width, so it is rebuilt
			// only when one of them changes.
			if ( dayExtraWidthBasedOnCount == this.VisibleDays.Count
				&& dayExtraWidthBasedOnControlWidth == this.ControlUIElement.RectInsideBorders.Width )
				return;

			// Clear the whole map
			for ( int i = 0; i < VisibleDaysCollection.MAX_VISIBLE_DAYS; i++ )
				dayExtraWidth[i] = 0;

			// Run through the visible day elements and set each 'day extra' to 1 where
			// needed.
			int remainder = 0;
			if ( this.VisibleDays.Count > 0 )
				remainder = this.DayAreaWidth % this.VisibleDays.Count;

			if ( remainder > 0 )
			{	
				// The remainder is always less than the day count, so only the first remainder
				// entries are set.
				for ( int i = 0; i < remainder; i++ )
					dayExtraWidth[i] = 1;	
			}

			// Update the 'count' and 'width' change values
			this.dayExtraWidthBasedOnCount = visibleDays.Count;
			this.dayExtraWidthBasedOnControlWidth = this.ControlUIElement.RectInsideBorders.Width;
			
		}
		



		#endregion EnsureDayExtraWidthUpdated



		#region EnsurePrimaryAppointmentIsFirst

		private void EnsurePrimaryAppointmentIsFirst( ref object[] selectedAppts, Appointment primaryAppointment )
		{
			// If the zeroth item is already the primary appointment, no need to swap
			//
			if ( ((Appointment)selectedAppts[0]).Equals( primaryAppointment ) )
				return;

			// Grab a copy of the zeroth's appointment
			//
			Appointment nonPrimary = selectedAppts[0] as Appointment;
			
			// Look for the primary appointment in the array.  When it's found,
			// swap the zeroth place with the zeroth appointment.
			//
			for( int i=1; i < selectedAppts.Length; i++ )
			{
				if ( ((Appointment)selectedAppts[i]).Equals( primaryAppointment) )
				{
					selectedAppts[i] = nonPrimary;
					selectedAppts[0] = primaryAppointment;
				}
			}
		}
		



		#endregion EnsurePrimaryAppointmentIsFirst



		#region PerformActionSelectNextAppt

		private bool PerformActionSelectNextAppt( bool shift, bool control )
		{
			// Check for a CalendarInfo.
			//
			if ( this.CalendarInfo == null )
				return false;
			
			// If we're just being used as an item in a combo control, just advance to the next control
			// and don't advance to another appointment
			//
			if ( this.useAsTimeSelectionComboControl )
			{
				// In time selection combo mode, Tab moves focus to the next control instead of
				// moving between appointments.
				this.Parent.SelectNextControl ( this, true, true, true, true );

				return false;
			}
			
			// Check to see if there are no appointments
			//
			if ( CalendarInfo.Appointments.Count == 0 )
				return false;
			
			// Initialize the appointmentIndex to 0
			int appointmentIndex = 0;

			// Check to see if there are any items in the selected appts collection.
			//
			if ( CalendarInfo.SelectedAppointments.Count != 0 )
			{
				// If there are selected items, get the index of the first one in the collection
				int idx = CalendarInfo.Appointments.IndexOf( CalendarInfo.SelectedAppointments[0] );

				// if the index is within the bounds of the appointments items
				//
				if ( idx < CalendarInfo.Appointments.Count )
					appointmentIndex = idx;
			}
			
			bool selectNewAppointment = false;
			bool failed = false;
			int count2 = 0;

			while ( !selectNewAppointment && !failed )
			{
				Appointment aAppointment = CalendarInfo.Appointments[appointmentIndex];
				
				// Only visible, unselected, timed appointments within the first selected date
				// range can be chosen.
				if ( aAppointment.Visible 
					&& !aAppointment.Selected 
					&& !aAppointment.AllDayEvent
					// If the appt is outside the date range of the selected visible days, we don't want
					// to select it.
					//
					&& InOkDateRange( aAppointment ) )
				{
					this.CalendarInfo.SelectedAppointments.Clear();
					aAppointment.Selected = true;
					selectNewAppointment = true;
				}
				
				appointmentIndex += 1;
				// Wraps to the start; after the second wrap the search stops, so at most about two
				// full passes are made when nothing qualifies.
				if ( appointmentIndex >= this.CalendarInfo.Appointments.Count )
				{
					appointmentIndex= 0;
					count2 += 1;
					if (count2 > 1)
						failed = true;  
				}
			}
			// Yes they have pressed the select next appointment key
			return true;
		}
		



		#endregion PerformActionSelectNextAppt



		#region InOkDateRange

		private bool InOkDateRange( Appointment appt )
		{
			DateTime apptStart = appt.StartDateTime;
			DateTime apptEnd = appt.EndDateTime;

			// If they didn't specify a day range, the appointment is not in an ok range
			if ( CalendarInfo.SelectedDateRanges.Count == 0 )
				return false;

			DateTime rangeStart = CalendarInfo.SelectedDateRanges[0].StartDate;
			// The first selected range is read only after the Count check above, so an empty
			// SelectedDateRanges collection returns false.
			DateTime rangeEnd	= CalendarInfo.SelectedDateRanges[0].EndDate;

			// Want end date to be last date of the range, so add 23 hours, 59 mins, 59 secs to it
			rangeEnd = new DateTime( rangeEnd.Year, rangeEnd.Month, rangeEnd.Day, 23, 59, 59 );

			// If they didn't specify a day range, the appointment is not in an ok range
			if ( CalendarInfo.SelectedDateRanges.Count == 0  )
				return false;

			// If the start date is in range, return true
			if ( apptStart >= rangeStart && apptStart <= rangeEnd )
				return true;

			// If the end date in range, return true
			if ( apptEnd >= rangeStart && apptEnd <= rangeEnd )
				return true;
			
			// If the appt starts before the range AND ends after the range, return true
			return ( apptStart < rangeStart && apptEnd > rangeEnd );
		}
		



		#endregion InOkDateRange



		#region PerformActionNextTimeSlot
		
		private bool PerformActionNextTimeSlot(bool shift,bool control)
		{
			// Run first so that the time slot elements for the selected range's days exist before
			// they are looked up.
			this.VerifyAllDaysInSelectedTimeSlotRangeVisible();

			int timeSlotIndex = selectedTimeSlotRange.EndDateTimeSlotIndexAsSelectedByUser;

			selectingTimeSlots = true;
			
			if( this.CalendarInfo.SelectedAppointments.Count == 0 )
			{
				// Without selected appointments, the next slot is scrolled into view; on the last
				// slot of the day nothing moves and false is returned.
				if(  timeSlotIndex < this.TotalTimeSlots - 1 )
				{
					this.EnsureTimeSlotVisible( timeSlotIndex + 1, false);
				}
				else
				{
					this.EnsureTimeSlotVisible( timeSlotIndex, false);

					selectingTimeSlots = false;

					return false;
				}

			}
			
			if (!shift)
				this.timeSlotPivot = null;

			int startTimeSlotIndex = selectedTimeSlotRange.StartDateTimeSlotIndexAsSelectedByUser;

			// With Shift only the user's end of the range moves; without it the start slot moves
			// down one and becomes the new single selection.
			TimeSlotUIElement tsUIElement = shift
				? this.TimeSlotFromDateAndIndex( selectedTimeSlotRange.EndDateTimeAsSelectedByUser.Date, timeSlotIndex + 1 )
				: this.TimeSlotFromDateAndIndex( selectedTimeSlotRange.StartDateTimeAsSelectedByUser.Date, startTimeSlotIndex + 1 );

			// The lookup fails when the target slot is scrolled out of view, so the slot is worked
			// out from the appointment pivot's times.
			if (tsUIElement == null && this.CalendarInfo.SelectedAppointments.Count > 0 )
			{
				// For those instances where the timeslots are not visible and the user
				// uses the keyboard to select appointments.

				// Use the appointment pivot
				Appointment appt = appointmentPivot;
				
				// The number of minutes per time slot
				int t = (int) this.TimeSlotInterval;
				
				// Get the times of the last visible time
				int lastH = FirstVisibleTimeSlot.EndTime.Hour;
				int lastM = FirstVisibleTimeSlot.EndTime.Minute;

				// Use the date of the pivots end time to create the last visible DayTime
				// that we can use for subtraction
				DateTime lastVisTime = new DateTime( appt.EndDateTime.Year, 
													 appt.EndDateTime.Month, 
													 appt.EndDateTime.Day, 
													 lastH, lastM, 0 );
					
				// Figure out how much we need to add....
				// Subtract the last visible from when the pivot should end
				TimeSpan diffTime;
				
				diffTime = appt.EndDateTime.Subtract( lastVisTime );
				
				int minutes = (int)diffTime.TotalMinutes;
				
				// Get the first visible slot, then add the current number of visslots,
				// add 1 more to that to get the end of the pivot...
				int nextVisSlot = this.FirstVisibleTimeSlotIndex + (minutes / t ) + 1;

				// If the pivot spans the change from 11:30pm to 12:00am then this algorithm
				// makes it 1 "slot" short.  If it does, then add 1 more slot to the above calc.
				// IF there are less than 2 visible slots, we want to adjust by the time slot difference which will always
				// be 0...don't want that bc we'll if the pivot is small and wraps around midnight,
				// we can see an infinite loop
				if ( appt.StartDateTime == appt.EndDateTime &&
					 ( nextVisSlot - this.FirstVisibleTimeSlotIndex ) > 1 )
						nextVisSlot ++;

				// Ensure this slot visible so we can grab it, then go get it....
				tsUIElement = this.TimeSlotFromDateAndIndex( appt.EndDateTime, nextVisSlot );
				this.EnsureTimeSlotVisible( nextVisSlot, false );
			}

			SelectableTimeSlot timeSlot = null;

			if ( tsUIElement != null )
				timeSlot = (SelectableTimeSlot)tsUIElement.SelectableItem;

			if ( timeSlot != null)
			{

				ISelectionStrategy selStrategy = new SelectionStrategyContiguous(this);
				selStrategy.ProcessKeyBoardItem( timeSlot, shift, control );
			}

			// Reset on every path so later selection changes outside keyboard moves are not
			// treated as keyboard ones.
			selectingTimeSlots = false;
			
			return true;

		}
		#endregion PerformActionNextTimeSlot

		#region PerformActionPreviousTimeSlot

		private bool PerformActionPreviousTimeSlot(bool shift,bool control)
		{
			this.VerifyAllDaysInSelectedTimeSlotRangeVisible();

			int timeSlotIndex = selectedTimeSlotRange.EndDateTimeSlotIndexAsSelectedByUser;
            int startTimeSlotIndex = selectedTimeSlotRange.StartDateTimeSlotIndexAsSelectedByUser;

			selectingTimeSlots = true;
			
			// Without selected appointments, the slot above the start is scrolled into view; at
			// slot 0 nothing moves and false is returned.
			if( this.CalendarInfo.SelectedAppointments.Count == 0 )
			{
                if( startTimeSlotIndex > 0)
				{
					this.EnsureTimeSlotVisible( startTimeSlotIndex - 1, false);
				}
				else
				{
					this.EnsureTimeSlotVisible( startTimeSlotIndex, false);

					selectingTimeSlots = false;

					return false;
				}

			}
			
			if (!shift)
				this.timeSlotPivot = null;

			TimeSlotUIElement tsUIElement = shift
				? this.TimeSlotFromDateAndIndex( selectedTimeSlotRange.EndDateTimeAsSelectedByUser.Date, timeSlotIndex - 1 )
                : this.TimeSlotFromDateAndIndex(selectedTimeSlotRange.StartDateTimeAsSelectedByUser.Date, startTimeSlotIndex - 1);

			if (tsUIElement == null && this.CalendarInfo.SelectedAppointments.Count > 0 )
			{
				// For those instances where the timeslots are not visible and the user
				// uses the keyboard to select appointments.

				// Use the appointment pivot
				Appointment appt = appointmentPivot;
				
				// The number of minutes per time slot
				int t = (int) this.TimeSlotInterval;
				
				// Get the times of the last visible time
				int lastH = FirstVisibleTimeSlot.EndTime.Hour;
				int lastM = FirstVisibleTimeSlot.EndTime.Minute;

				// Use the date of the pivots start time to create the last visible DayTime
				// that we can use for subtraction
				DateTime lastVisTime = new DateTime( appt.StartDateTime.Year, 
					appt.StartDateTime.Month, 
					appt.StartDateTime.Day, 
					lastH, lastM, 0 );
					
				// Figure out how much we need to add....
				// Subtract the last visible from when the pivot starts
				TimeSpan diffTime;
				
				diffTime = appt.StartDateTime.Subtract( lastVisTime );
				
				int minutes = (int)diffTime.TotalMinutes;
				
				// Get the first visible slot, then add the current number of visslots
				int nextVisSlot = this.FirstVisibleTimeSlotIndex + ( minutes / t  );

				// Ensure this slot visible so we can grab it, then go get it....
				tsUIElement = this.TimeSlotFromDateAndIndex( appt.EndDateTime, nextVisSlot );
				this.EnsureTimeSlotVisible( nextVisSlot, false );
			}
			
			SelectableTimeSlot timeSlot = null;
			if ( tsUIElement != null )
				timeSlot = (SelectableTimeSlot)tsUIElement.SelectableItem;

			if ( timeSlot != null)
			{
				ISelectionStrategy selStrategy = new SelectionStrategyContiguous(this);
				selStrategy.ProcessKeyBoardItem( timeSlot, shift, control );
			}

			selectingTimeSlots = false;
			
			return true;

		}
		#endregion PerformActionPreviousTimeSlot

		#region PerformActionSameTimeSlotNextDay

		private bool PerformActionSameTimeSlotNextDay(bool shift, bool control)
		{
			this.VerifyAllDaysInSelectedTimeSlotRangeVisible();

			DateTime date;

			// If shift is pressed, We want to make sure we only "offset" one end of the time slot range...
			if ( shift )
			{
				// If we're selecting the offsetting the first visible date, make sure that the first visible day
				// is visible before we offset...
				date = selectedTimeSlotRange.StartDateTime;
				// When the range starts on the first visible day and ends on the last, growing it
				// by a day needs the visible days scrolled first.
				if ( date.Date == this.VisibleDays.FirstVisibleDay.Date )
				{
					// The final result of the shift "offset" can make the end date either off screen or on screen.
					// We need to check it...
					date = selectedTimeSlotRange.EndDateTime;
					if ( date.Date == this.VisibleDays.LastVisibleDay.Date )
					{
						// we are going to be pushing off a new day to the right, so scroll visible days

						// Create a new DayTimeRange so the *caller* can cancel the change if they wish.
						// this creates a 'new' selected time slot range so we can get all our *pieces* and just 
						// offset one end of it...
						SelectedTimeSlotRange newSelectedTimeSlotRange = new SelectedTimeSlotRange( this,
							selectedTimeSlotRange.StartDateTime,
							selectedTimeSlotRange.StartDateTime.AddMinutes( (int)this.TimeSlotInterval - 1) );

						// Now we just offset the one that we need to
						newSelectedTimeSlotRange.OffsetStartAndEndDates( 1 );

						// fire before event
						BeforeTimeSlotSelectionChangedEventArgs e = 
							new BeforeTimeSlotSelectionChangedEventArgs( this.selectedTimeSlotRange, newSelectedTimeSlotRange );

						this.FireEvent( DayViewEventIds.BeforeTimeSlotSelectionChanged,e);

						// If the event was cancelled, do not carry on
						if ( ! e.Cancel )
						{
							// Make sure we update the selectedtimeslotrange before we scroll bc we need it up to date 
							this.selectedTimeSlotRange = newSelectedTimeSlotRange;

							// Pass 'false' to the SelectDayRange parm so that the day ranges stay in tact and just 
							// move the start and end of the slot ranges
							ScrollVisibleDays( true, false, false);

							// Update the pivot...
							if ( this.timeSlotPivot != null )
								this.timeSlotPivot.OffsetTimeSlot( 1 );

							FireEvent(DayViewEventIds.AfterTimeSlotSelectionChanged,new EventArgs() );
						}
						else
						{
							return false;
						}
						
						// the scrolling handled all the updates, so repaint and exit
						this.ControlUIElement.DirtyChildElements();
						return true;
					}
				}
				// If the end is the last visible day and they are trying to deselect time by shifting
				// make sure the last visible day is visible before we need it...
				date = selectedTimeSlotRange.EndDateTimeAsSelectedByUser;
				if ( date.Date == this.VisibleDays.LastVisibleDay.Date )
				{
					// this properly selects the visible days so the user can deselect a time...
					this.ScrollVisibleDays( true, false, false );

					this.ControlUIElement.GetDescendant( typeof( DayAreaUIElement ) ).DirtyChildElements( false );
					// The day area is rebuilt at once so the newly scrolled day's slot elements
					// can be found below.
					this.ControlUIElement.GetDescendant( typeof( DayAreaUIElement ) ).VerifyChildElements( true );
				}
				
				// Grab the date...
				date = selectedTimeSlotRange.EndDateTimeAsSelectedByUser;
				date = date.AddDays(1);


				TimeSlotUIElement tsUIElement = this.TimeSlotFromDateAndIndex( 
					date.Date,
					selectedTimeSlotRange.EndDateTimeSlotIndexAsSelectedByUser );

				if ( tsUIElement != null )
				{
					SelectableTimeSlot timeSlot = (SelectableTimeSlot)tsUIElement.SelectableItem;
					if ( timeSlot != null)
					{
						ISelectionStrategy selStrategy = new SelectionStrategyContiguous(this);
						selStrategy.ProcessKeyBoardItem( timeSlot, shift, control );
					}
				}
			}
			else
			{
				// If shift isn't pressed, we just need to offset the whole range
				// Create a new DayTimeRange so the *caller* can cancel the change if they wish
				SelectedTimeSlotRange newSelectedTimeSlotRange = selectedTimeSlotRange.Clone();

				// Now we just offset the one that we need to	
				newSelectedTimeSlotRange.OffsetStartAndEndDates( 1 );

				// fire before event
				BeforeTimeSlotSelectionChangedEventArgs e = 
					new BeforeTimeSlotSelectionChangedEventArgs( this.selectedTimeSlotRange, newSelectedTimeSlotRange );
					
				this.FireEvent( DayViewEventIds.BeforeTimeSlotSelectionChanged,e);

				// If the event was cancelled, do not carry on
				if ( ! e.Cancel )
				{
					// Check to see if we need to offset the visible days bc we selected a day at the end of the view
					date = this.SelectedTimeSlotRange.EndDateTime;
					// The check uses the range before it is replaced, so a range ending on the
					// last visible day scrolls before it moves past it.
					if ( date.Date == this.VisibleDays.LastVisibleDay.Date )
						this.ScrollVisibleDays( true, false, false);

					// Make sure we update before we modify the pivot bc it uses this...
					this.selectedTimeSlotRange = newSelectedTimeSlotRange;
				
					// Adjust the pivot if needed....
					if ( this.timeSlotPivot != null )
						this.timeSlotPivot.OffsetTimeSlot( 1 );

					FireEvent(DayViewEventIds.AfterTimeSlotSelectionChanged,new EventArgs() );
				}
				else
				{
					return false;
				}
			}

			this.ControlUIElement.DirtyChildElements();
			return true;

		}
		#endregion PerformActionSameTimeSlotNextDay

		#endregion Private Methods

		#endregion Methods
    }
}
