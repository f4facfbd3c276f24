/*
 * Holds the state of a single appointment resize between StartResize and EndResize. StartResize
 * records the appointment, which edge is being dragged, the pivot time slot position and the
 * appointment's start and end times as they were before any change. EndResize only clears the
 * resizing flag and the appointment reference, so the original times, pivot and edge flag keep
 * their last values. Before any StartResize, ResizingFromBottom reads true.
 */
using System;

namespace Infragistics.Win.UltraWinSchedule
{
	#region AppointmentResizeData Internal Class
	/// <summary>
	/// Internal class to hold data regarding the resizing of an
	/// appointment.
	/// </summary>
	internal class AppointmentResizeData
	{
		private int lastTotalTimeSlotsSpanned;
		private bool resizing;
		private DateTime originalApptStartTime;
		private DateTime originalApptEndTime;
		private Appointment appointment;
		private int pivotTimeSlotOverallPosition;
		private bool resizingFromBottom = true;

		// ************************************************************************
		// Constructor
		// ************************************************************************
		internal AppointmentResizeData()
		{
		}

		// ************************************************************************
		// Public methods
		// ************************************************************************
		internal void StartResize( bool resizingFromBottom, Appointment appointment, int pivotTimeSlotOverallPosition )
		{
			this.resizing = true;
			this.resizingFromBottom = resizingFromBottom;
			this.appointment = appointment;
			// Times are read before the resize alters the appointment, so these stay as the
			// pre-resize values for the whole operation.
			this.originalApptStartTime = appointment.StartDateTime;
			this.originalApptEndTime = appointment.EndDateTime;
			this.pivotTimeSlotOverallPosition = pivotTimeSlotOverallPosition;
		}

		internal void EndResize()
		{
			this.resizing = false;
			// After this, Appointment returns null, but the other properties still report the
			// finished resize.
			this.appointment = null;
		}

		// ************************************************************************
		// Public properties
		// ************************************************************************
		internal Appointment Appointment
		{
			get
			{
				return this.appointment;
			}
		}

		/// <summary>
		/// Neither StartResize nor EndResize resets this count, so the caller must set it at the
		/// start of each resize.
		/// </summary>
		internal int LastTotalTimeSlotsSpanned 
		{
			get
			{
				return this.lastTotalTimeSlotsSpanned;                                                         
			}
			set
			{
				this.lastTotalTimeSlotsSpanned = value;                                                         
			}
		}

		internal bool Resizing 
		{
			get
			{
				return this.resizing;                                                         
			}
		}

		internal bool ResizingFromBottom 
		{
			get
			{
				return this.resizingFromBottom;
			}
		}

		internal DateTime OriginalAppointmentStartTime 
		{
			get
			{
				return this.originalApptStartTime;                                                         
			}
		}

		internal DateTime OriginalAppointmentEndTime 
		{
			get
			{
				return this.originalApptEndTime;                                                         
			}
		}

		internal int PivotTimeSlotOverallPosition
		{
			get
			{
				return this.pivotTimeSlotOverallPosition;
			}
		}

	}
	#endregion AppointmentResizeData Internal Class

}
