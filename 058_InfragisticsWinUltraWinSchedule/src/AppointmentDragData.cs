/*
 * Records, at the start of a drag, a snapshot of every appointment in the calendar's selected
 * collection so the drag code can move them relative to one primary appointment and restore their
 * original values. Each snapshot, an AppointmentInfo, holds the appointment's starting start and
 * end times, its all-day flag, whether it was shown in the all-day event area, and its start
 * offset from the primary appointment. GetAppointmentInfo finds a snapshot by scanning the list.
 */
using System;
using System.Collections;
using Infragistics.Win.UltraWinSchedule.DayView;
namespace Infragistics.Win.UltraWinSchedule
{
	#region AppointmentDragData Internal Class
	/// <summary>
	/// Internal class used to maintain data about appointments and duplicated appointments during
	/// a drag an drop operation.
	/// </summary>
	internal class AppointmentDragData
	{
		private UltraDayView dayView;

		internal Appointment PrimaryAppointment;
		internal ArrayList DuplicatedAppointments;
		internal ArrayList HoldAppointmentInfo;
		internal DateTime LastAllDayEventAreaDragDate;
		internal TimeSlotUIElement LastTimeSlot;
		internal bool ReceivedInitialTimeSlotDrag;

		internal AppointmentDragData( UltraDayView dayView, Appointment primaryAppointment )
		{
			this.dayView = dayView;
			this.PrimaryAppointment = primaryAppointment;
			// Both lists are sized to the selection count; DuplicatedAppointments starts empty and
			// is filled elsewhere, while HoldAppointmentInfo is filled below.
			this.DuplicatedAppointments = new ArrayList( dayView.CalendarInfo.SelectedAppointments.Count );
			this.HoldAppointmentInfo = new ArrayList( dayView.CalendarInfo.SelectedAppointments.Count );

			// add existing appts
			TimeSpan originalOffsetFromPrimaryAppointment = new TimeSpan( 0 );
			foreach( Appointment appt in dayView.CalendarInfo.SelectedAppointments )
			{
				// Offset is measured from start to start: primary at 9:00 and this appointment at
				// 10:30 gives 1:30, and the primary itself, if selected, gets zero.
				originalOffsetFromPrimaryAppointment = appt.StartDateTime - primaryAppointment.StartDateTime;
				this.HoldAppointmentInfo.Add(
					new AppointmentInfo( 
					appt, 
					appt.StartDateTime, 
					appt.EndDateTime, 
					appt.AllDayEvent, 
					dayView.DisplayAppointmentInAllDayEventArea( appt ), 
					originalOffsetFromPrimaryAppointment ) );
			}
			
			// DateTime(1,1,1) is the earliest DateTime value, so any real drag date differs from
			// it.
			this.LastAllDayEventAreaDragDate = new DateTime( 1, 1, 1 );
			this.ReceivedInitialTimeSlotDrag = false;
		}

		internal AppointmentInfo GetAppointmentInfo( Appointment appt )
		{
			// Linear search using Equals; the first match is returned, and null if the appointment
			// was not selected when the drag began.
			foreach( object holdApptObject in this.HoldAppointmentInfo )
			{
				if ( ((AppointmentInfo)holdApptObject).Appt.Equals( appt ) )
					return holdApptObject as AppointmentInfo;
			}
			return null;
		}
	}
	#endregion AppointmentDragData Internal Class

	#region AppointmentInfo Internal Class
	/// <summary>
	/// Internal class used by AppointmentDragData to keep track of information it needs for
	/// each appointment.
	/// </summary>
	internal class AppointmentInfo
	{
		internal Appointment Appt;
		internal DateTime OriginalStartDateTime;
		internal DateTime OriginalEndDateTime;
		internal bool OriginalAllDayEvent;
		internal bool OriginalDisplayInAllDayEventArea;
		internal TimeSpan OriginalOffsetFromPrimaryAppointment;
		internal DateTime LastExplicitDate;
		internal bool DatesAdjusted;

		internal AppointmentInfo(
			Appointment appt, 
			DateTime startTime, 
			DateTime endTime, 
			bool allDayEvent, 
			bool displayInAllDayEventArea, 
			TimeSpan originalOffsetFromPrimaryAppointment )
		{
			this.Appt = appt;
			this.OriginalStartDateTime = startTime;
			this.OriginalEndDateTime = endTime;
			this.OriginalAllDayEvent = allDayEvent;
			this.OriginalDisplayInAllDayEventArea = displayInAllDayEventArea;
			this.OriginalOffsetFromPrimaryAppointment = originalOffsetFromPrimaryAppointment;
			// LastExplicitDate begins as the original start, and DatesAdjusted begins false.
			this.LastExplicitDate = startTime;
			this.DatesAdjusted = false;
		}
	}
	#endregion AppointmentInfo Internal Class
}
