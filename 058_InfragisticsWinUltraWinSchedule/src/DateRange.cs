using System;
using System.ComponentModel;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Represents a custom range in the UltraCalendarInfo.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// UltraCalendarInfo.CustomRanges keeps the collection of DateRange objects. Only dates within the ranges are visible by default.
	/// </p>
	/// <p class="body">To add a range call <see cref="CustomRanges"/>.Add() method</p>        
	/// <p class="body">The following code snippet illustrates.</p>
	/// <code>
	/// UltraCalendarInfo.CustomRanges.Add( new DateTime( 2002, 4, 1 ), new DateTime( 2002, 4, 20 ) );
	/// </code>
	/// </remarks>
	public class DateRange : SubObjectBase
	{	
		/// <summary>
		/// A date range with both ends stored without time; first, last and the list of days are
		/// computed lazily and cached.
		/// </summary>
		private UltraCalendarInfo owningCalendarInfo;
		private DateTime startDate = DateTime.MinValue;
		private DateTime endDate = DateTime.MaxValue;
		private Day firstDay;
		private Day lastDay;
		private DaysCollection days;

		internal DateRange( UltraCalendarInfo owningCalendarInfo, DateTime startDate, DateTime endDate )
		{
			// Every range needs an owning calendar info, since day lookups go through it.
			if ( owningCalendarInfo == null )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_7") );

			this.owningCalendarInfo = owningCalendarInfo;

			this.Reset( startDate, endDate );
		}

		#region FirstDay

		/// <summary>
		/// Gets the first day of the DateRange object.
		/// </summary>
		/// <seealso cref="EndDate"/>
		/// <seealso cref="LastDay"/>
		public Day FirstDay
		{
			get
			{
				if ( this.firstDay == null )
					this.firstDay = this.owningCalendarInfo.GetDay( this.startDate, true );
					
				return this.firstDay;
			}
		}






		#endregion // FirstDay

		#region LastDay

		/// <summary>
		/// Gets the last day of the DateRange object.
		/// </summary>
		/// <seealso cref="EndDate"/>
		/// <seealso cref="LastDay"/>
		public Day LastDay
		{
			get
			{
				if ( this.lastDay == null )
					this.lastDay = this.owningCalendarInfo.GetDay( this.endDate, true );

				return this.lastDay;
			}
		}
		#endregion // LastDay

		#region EndDate
		
		/// <summary>
		/// Gets the last date of the DateRange object.
		/// </summary>
		/// <seealso cref="EndDate"/>
		/// <seealso cref="LastDay"/>
		public DateTime EndDate
		{
			get
			{
				return this.endDate;
			}
		}
		#endregion // EndDate

		#region StartDate
		
		/// <summary>
		/// Gets the first date of the DateRange object.
		/// </summary>
		/// <seealso cref="EndDate"/>
		/// <seealso cref="LastDay"/>
		public DateTime StartDate
		{
			get
			{
				return this.startDate;
			}
		}
		#endregion // StartDate

		internal void Reset( DateTime startDate, DateTime endDate )
		{
			// Accepts the bounds in either order; swapped so start is never later than end, e.g.
			// (10th, 3rd) becomes 3rd to 10th.
			if ( startDate <= endDate )
			{
				this.startDate = UltraCalendarInfo.RemoveTime( startDate );
				this.endDate = UltraCalendarInfo.RemoveTime( endDate );
			}
			else
			{
				this.endDate = UltraCalendarInfo.RemoveTime( startDate );
				this.startDate = UltraCalendarInfo.RemoveTime( endDate );
			}

			// Cached days refer to the old bounds, so they are dropped to be rebuilt on demand.
			this.firstDay = null;
			this.lastDay = null;
			this.days = null;
		}

		#region Days

		/// <summary>
		/// Gets the DaysCollection specifying the days contained in this DateRange object.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is not serialized to code.</p>
		/// </remarks>
		/// <seealso cref="Appointments"/>
		/// <seealso cref="Appointments"/>
		/// <seealso cref="Notes"/>
		/// <seealso cref="First"/>
		/// <seealso cref="Last"/>
		public DaysCollection Days
		{
			get
			{
				if ( this.days == null )
				{
					this.days = new DaysCollection(this.CalendarInfo);

					// Walks every date from start to end inclusive; dates the calendar info does
					// not accept as selectable are skipped, so the collection can be shorter than
					// the range.
					for ( DateTime date = startDate; date <= endDate; date = date.AddDays( 1 ) )
					{
						if ( this.CalendarInfo.IsDateSelectable( date ) )
							this.days.Add( this.CalendarInfo.GetDay( date, true ) );
					}

					// Notifies listeners once, when the collection has just been built.
					this.NotifyPropChange( PropertyIds.SelectedDays );
				}

				return this.days;
			}
		}

		#endregion // Days

		internal bool IsDateInRange( DateTime date )
		{
			// Time is stripped so any time on the end date still counts as inside the range.
			DateTime tempDate = UltraCalendarInfo.RemoveTime( date );
			if (
				(tempDate >= this.startDate ) &&
				(tempDate <= this.endDate)
				)
				return true;
			return false;
		}

		#region CalendarInfo	

		/// <summary>
		/// Gets the UltraCalendarInfo instance to which this object belongs.
		/// </summary>
		[ Browsable(false), EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public UltraCalendarInfo CalendarInfo
		{
			get { return this.owningCalendarInfo; }
		}

		#endregion // CalendarInfo

		/// <summary>
		/// Forces Days to be rebuilt on next access, e.g. after selectability changes.
		/// </summary>
		internal void ClearDaysCollection( )
		{
			this.days = null;
		}
	}
}
