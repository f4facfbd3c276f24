using System;
using System.ComponentModel;
using System.Text;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Represents a selected time slot range.
	/// </summary>
    public class SelectedTimeSlotRange : SubObjectBase
	{
		#region Private members

		private UltraDayView dayView;
		private DateTime	startDateTime;
		private DateTime	endDateTime;
		/// <summary>
		/// True when the caller gave the end before the start. The stored start is always the
		/// earlier time, and the order the user chose is recovered through the AsSelectedByUser
		/// members.
		/// </summary>
		private bool		isReversed;

		#endregion // Private members.

		#region Constructor

		/// <summary>
		/// Initializes a new <b>SelectedTimeSlotRange</b>.
		/// </summary>
		/// <param name="dayView">The owning DayView</param>
		/// <param name="startDateTime">The start of the range</param>
		/// <param name="endDateTime">The end of the range</param>
		internal SelectedTimeSlotRange( UltraDayView dayView, DateTime startDateTime, DateTime endDateTime )
		{
			this.dayView = dayView;

			if ( startDateTime > endDateTime )
			{
				this.startDateTime = endDateTime;

				// May cause the end date to go out of range, so re-calculate it, if necessary:
				DateTime computedEndDateTime = startDateTime.AddMinutes( (Double)this.dayView.TimeSlotInterval - 1 );

				// This try cannot catch the AddMinutes failure, because that failure happens on
				// the line above.
				try
				{
					this.endDateTime = computedEndDateTime;
				}
				catch ( Exception )
				{
					this.endDateTime = startDateTime;
				}

				this.isReversed = true;
			}
			else
			{
				this.startDateTime = startDateTime;
				this.endDateTime = endDateTime;
				this.isReversed = false;
			}
		}	

		#endregion Constructor
		

		#region SetStartDateTime
		/// <summary>
		/// Gets or sets the start date and time.
		/// </summary>
		[LocalizedDescription( "LD_SelectedTimeSlotRange_P_StartDateTime" )]
		[LocalizedCategory( "LC_Data" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DateTime StartDateTime
		{
			get
			{
				return this.startDateTime;
			} 
			set
			{
				if ( value == this.startDateTime )
					return;

				// Only the new value is checked against MinDate. If the swap below makes it the
				// end, it is not checked against MaxDate.
				if ( value < this.dayView.CalendarInfo.MinDate )
					throw new ArgumentException( SR.GetString( "LDR_TimeSlotRange_StartDateTime_Error" ) );

				// A start later than the current end swaps the two, so start <= end is kept. Note
				// that any unswapped set clears isReversed.
				if ( this.endDateTime < value )
				{
					this.startDateTime = this.endDateTime;
					this.endDateTime = value;
					this.isReversed = true;
				}
				else
				{
					this.startDateTime = value;
					this.isReversed = false;
				}

                // Marks the child elements dirty so the selection is drawn again.
                UIElement dayViewUIElement = null == this.dayView ? null : this.dayView.UIElement;
                if ( dayViewUIElement != null )
                    dayViewUIElement.DirtyChildElements();
            }
		}
		#endregion // SetStartDateTime

		#region SetEndDateTime
		/// <summary>
		/// Gets or sets the end date and time.
		/// </summary>
		[LocalizedDescription( "LD_SelectedTimeSlotRange_P_EndDateTime" )]
		[LocalizedCategory( "LC_Data" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DateTime EndDateTime
		{
			get
			{
				return this.endDateTime;
			} 
			set
			{
				if ( value == this.endDateTime )
					return;

				if ( value > this.dayView.CalendarInfo.MaxDate )
					throw new ArgumentException( SR.GetString( "LDR_TimeSlotRange_EndDateTime_Error" ) );

				// An end earlier than the start swaps the two, the mirror of StartDateTime.
				if ( this.startDateTime > value )
				{
					this.endDateTime = this.startDateTime;
					this.startDateTime = value;
					this.isReversed = true;
				}
				else
				{
					this.endDateTime = value;
					this.isReversed = false;
				}

                UIElement dayViewUIElement = null == this.dayView ? null : this.dayView.UIElement;
                if ( dayViewUIElement != null )
                    dayViewUIElement.DirtyChildElements();
            }
		}
		#endregion // SetEndDateTime

		#region NotPublic


		#region SelectedSlotCount
		/// <summary>
		/// Returns the number of time slots in the range.
		/// </summary>
		public int SelectedSlotCount
		{
			get
			{
				// Both endpoints are inclusive. Example: slots 4 through 6 give 3.
				return this.EndDateTimeSlotIndex - this.StartDateTimeSlotIndex + 1;
			}
		}
		#endregion // SelectedSlotCount

		#region SetRange
		/// <summary>
		/// Sets the range of the selection.
		/// </summary>
		/// <param name="startDateTime">The start date and time.</param>
		/// <param name="endDateTime">The end date and time.</param>
		public void SetRange( DateTime startDateTime, DateTime endDateTime )
		{
			DateTime computedStartDateTime = startDateTime; 
			DateTime computedEndDateTime = endDateTime; 
			if ( computedStartDateTime > computedEndDateTime )
			{
				computedStartDateTime = endDateTime;
				computedEndDateTime = startDateTime; 
				// isReversed is set on a swap and cleared when no swap is needed.
				this.isReversed = true;
			}
			else
				this.isReversed = false;

			// Bounds are checked after ordering, so both values are validated whichever order they
			// came in.
			if ( computedStartDateTime < this.dayView.CalendarInfo.MinDate )
				throw new ArgumentException( SR.GetString( "LDR_TimeSlotRange_SetRange_StartDateTime_Error" ) );

			if ( computedEndDateTime > this.dayView.CalendarInfo.MaxDate )
				throw new ArgumentException( SR.GetString( "LDR_TimeSlotRange_SetRange_EndDateTime_Error" ) );

			this.startDateTime = computedStartDateTime;
			this.endDateTime = computedEndDateTime;

            UIElement dayViewUIElement = null == this.dayView ? null : this.dayView.UIElement;
            if ( dayViewUIElement != null )
                dayViewUIElement.DirtyChildElements();
        } 
		#endregion // SetRange

		#region StartDateTimeAsSelectedByUser
		// This returns the true start date unless the selection is reversed,
		// in which case the true end date is returned.
		//
		public DateTime StartDateTimeAsSelectedByUser
		{
			get
			{
				if ( this.IsReversed )
					return this.EndDateTime;
				else
					return this.StartDateTime;
			}
		}

        internal int StartDateTimeSlotIndex
        {
            get
            {
                return this.dayView.TimeSlots.GetTimeSlotFromTime(this.StartDateTime);
            }
        }

		public DateTime EndDateTimeAsSelectedByUser
		{
			get
			{
				if ( this.IsReversed )
					return this.StartDateTime;
				else
					return this.EndDateTime;
			}
		}

        internal int StartDateTimeSlotIndexAsSelectedByUser
        {
            get
            {
                if ( this.IsReversed )
                    return this.dayView.TimeSlots.GetTimeSlotFromTime( this.EndDateTime );
                else
                    return this.dayView.TimeSlots.GetTimeSlotFromTime( this.StartDateTime );
            }
        }

        internal int EndDateTimeSlotIndex
        {
            get
            {
                return this.dayView.TimeSlots.GetTimeSlotFromTime(this.EndDateTime);
            }
        } 


        internal int EndDateTimeSlotIndexAsSelectedByUser
        {
            get
            {
                if ( this.IsReversed )
                    return this.dayView.TimeSlots.GetTimeSlotFromTime( this.StartDateTime );
                else
                    return this.dayView.TimeSlots.GetTimeSlotFromTime( this.EndDateTime );
            }
        }

		#endregion // EndDateTimeAsSelectedByUser

		#region IsReversed
		/// <summary>
		/// Indicates whether the start date is after the end date.
		/// </summary>
		/// <remarks>
		/// If start date is after the end date, when setting the range of <see cref="UltraDayView">UltraDayView.TimeSlots.Selected</see>,
		/// the values will be swapped.
		/// </remarks>
		[LocalizedDescription( "LD_SelectedTimeSlotRange_P_IsReversed" )]
		[LocalizedCategory( "LC_Data" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		internal bool IsReversed
		{
			get
			{
				return this.isReversed;
			}
		}

		#endregion // IsReversed


		#region OffsetStartAndEndDates
		/// <summary>
		/// Shifts both ends by the same amount, keeping the span and the isReversed flag. There is
		/// no MinDate or MaxDate check, and no redraw.
		/// </summary>
		internal void OffsetStartAndEndDates( double numberOfDaysToOffset )
		{
			this.startDateTime = this.startDateTime.AddDays( numberOfDaysToOffset );
			this.endDateTime = this.endDateTime.AddDays( numberOfDaysToOffset );
		}
		#endregion // OffsetStartAndEndDates


		#region Clone
		internal SelectedTimeSlotRange Clone()
		{
			// Passes the stored order, then copies isReversed, so the clone keeps the same range
			// and the same order as selected by the user.
			SelectedTimeSlotRange clone = new SelectedTimeSlotRange( this.dayView, this.StartDateTime, this.EndDateTime );
			clone.isReversed = this.isReversed;
			return clone;
		}
		#endregion Clone


		#endregion // NotPublic

	}
}
