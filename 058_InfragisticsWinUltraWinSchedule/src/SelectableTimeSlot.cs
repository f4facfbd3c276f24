/*
 * Represents one selectable time slot in a day view, holding its start and end, its slot type and
 * its overall position. Equality compares only the start and end, and whether the slot is selected
 * is asked of the owning day view. OffsetTimeSlot moves the slot in place.
 */
using System;
using Infragistics.Shared;


namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Summary description for SelectableTimeSlot.
	/// </summary>
	public class SelectableTimeSlot : ISelectableItem
	{
		private UltraDayView dayView;
		private DateTime startDateTime;
		private DateTime endDateTime;
		private SelectableTimeSlotType type;
		private int overallPosition;

		internal SelectableTimeSlot( UltraDayView dayView, 
			DateTime startDateTime, DateTime endDateTime, 
			SelectableTimeSlotType type, int overallPosition )
		{
			this.dayView = dayView;
			this.startDateTime = startDateTime;
			this.endDateTime = endDateTime;
			this.type = type;
			this.overallPosition = overallPosition;
		}

		/// <summary>
		/// Only an object whose exact type is SelectableTimeSlot can be equal, so a subclass
		/// instance never is; the comparison is passed on to the == operator.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj != null
				&& obj.GetType() == typeof( SelectableTimeSlot ) 
				&& (SelectableTimeSlot)obj == this;
		}

		/// <summary>
		/// Slot type and overall position are ignored, so two 9:00–9:30 slots of different types
		/// compare equal; two nulls are equal.
		/// </summary>
		public static bool operator == ( Infragistics.Win.UltraWinSchedule.SelectableTimeSlot a, object b ) 
		{
			if ( b == null )
				return ( (object)a == null );

			// Different types are unequal. A null left side with a non-null right side
			// is unequal as well.
			if ( (object)a == null )
				return false;

			if ( b.GetType() != typeof( SelectableTimeSlot ) )
				return false;

			return a.StartDateTime == ( (SelectableTimeSlot)b ).StartDateTime
				&& a.EndDateTime == ( (SelectableTimeSlot)b ).EndDateTime;; 
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}


		/// <summary>
		/// Each case here gives the negation of the matching case in the == operator.
		/// </summary>
		public static bool operator != ( Infragistics.Win.UltraWinSchedule.SelectableTimeSlot a, object b ) 
		{
			if ( b == null )
				return ( (object)a != null );

			if ( (object)a == null )
				return true;

			if ( b.GetType() != typeof( SelectableTimeSlot ) )
				return true;

			return a.StartDateTime != ( (SelectableTimeSlot)b ).StartDateTime
				|| a.EndDateTime != ( (SelectableTimeSlot)b ).EndDateTime;; 
		}


		#region ISelectableItem Implementation

		bool ISelectableItem.IsSelectable
		{
			get { return true; }
		}

		bool ISelectableItem.IsTabStop
		{
			get { return true; }
		}

		bool ISelectableItem.IsDraggable
		{
			get { return false; }
		}

		bool ISelectableItem.IsSelected
		{
			// Only the start is tested against the day view's selected range; the end is not
			// checked.
			get { return this.dayView.IsDateTimeInSelectedTimeSlotRange( this.StartDateTime ); }
		}

		#endregion

		internal DateTime StartDateTime
		{
			get { return this.startDateTime; }
		}

		internal DateTime EndDateTime
		{
			get { return this.endDateTime; }
		}

		internal SelectableTimeSlotType Type
		{
			get { return this.type; }
			set { this.type = value; }
		}

		internal int OverallPosition
		{
			get { return this.overallPosition; }
		}

		/// <summary>
		/// Both ends move by the same amount, so the length is kept; 0.5 shifts the slot by 12
		/// hours.
		/// </summary>
		internal void OffsetTimeSlot( double numberOfDaysToOffset )
		{
			this.startDateTime = this.startDateTime.AddDays( numberOfDaysToOffset );
			this.endDateTime = this.endDateTime.AddDays( numberOfDaysToOffset );
		}
	}
}
