using System;
using System.Collections;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
    /// <summary>
	/// Represents a month in a MonthViewMulti object.
	/// </summary>
	/// <remarks>
	/// <p class="body">The VisibleMonth class encapsulates the necessary information to determine which <see cref="Month">month</see> is currently being displayed, which <see cref="Week">weeks</see> are	in the month and the <see cref="MonthUIElement">UI element</see> for the month.
	/// </p>
	/// <p class="body">
	/// To access the VisibleMonth objects, see the <see cref="UltraMonthViewMultiBase.VisibleMonths">VisibleMonths</see> property of the MonthViewMulti object.
	/// </p>
	/// </remarks>
	public class VisibleMonth : SubObjectBase
	{
		/// <summary>
		/// State held per displayed slot. The Month and index are replaced by Reset when the
		/// control scrolls, so the same VisibleMonth object can stand for different months over its
		/// lifetime.
		/// </summary>
		private Month					month					= null;
		private UltraMonthViewMultiBase	owningControl			= null;
		private Week[]					weeks					= null;
		private bool					isAlternateMonth		= false;
		private int						index					= -1;

		#region internal VisibleMonth(Month month, int index, UltraMonthViewMultiBase owningControl)
		/// <summary>
		/// A null month is rejected here. The alternate flag is computed once at construction, not
		/// on each read, so it only changes when Reset runs.
		/// </summary>
		internal VisibleMonth(Month month, int index, UltraMonthViewMultiBase owningControl)
		{
			if (month == null)
				throw new ArgumentNullException();

			this.month = month;
            this.index = index;
			this.owningControl = owningControl;
			isAlternateMonth = CheckIfIsAlternateMonth();
		}
        #endregion //internal VisibleMonth(Month month, int index, UltraMonthViewMultiBase owningControl)

		#region Reset
		internal void Reset(Month month, int index)
		{
			if (month == null)
				throw new ArgumentNullException();

			this.index = index;
			// Clearing the cached weeks makes the Weeks getter rebuild them for the new month on
			// next access. Otherwise the old month's weeks would be kept.
			this.weeks = null;
			this.month = month;
			// Recomputed because the month number may have changed parity.
			this.isAlternateMonth = this.CheckIfIsAlternateMonth();
		}
        #endregion Reset

        #region Month

        /// <summary>
        /// Returns the Month object that is associated with this VisibleMonth object.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use this property to access information such as the number of days in the month and the default name for the month. Changes made to the Month
        /// object will be reflected the next time the calendar recalculates the layout of the Month object, for example when a property changes on the control
        /// that will affect all displayed month, such a <see cref="UltraMonthViewMultiBase.DayHeaderStyle"/> or <see cref="UltraMonthViewMultiBase.MonthSize"/>.
        /// </p>
        /// </remarks>
        public Month Month
        {
            get
            {
                return this.month;
            }
        }
        #endregion //Month

        #region Row

        /// <summary>
        /// Returns the row that this Month object is laid out at, based on the <see cref="UltraMonthViewMultiBase.MonthOrientation"/>. (Read Only)
        /// </summary>
        /// <value>An integer value that is greater than zero and less than the height of the <see cref="UltraMonthViewMultiBase.MonthDimensions">MonthDimensions</see>.</value>
        /// <remarks>
        /// <p class="body">Setting the <see cref="UltraMonthViewMultiBase.MonthOrientation"/> to <b>Horizontal</b> will position the Month objects from left to right and then from top to bottom. Therefore,
        /// the row and col for the actual date of the first day of the month is relative to location within time of the month. This property is used by
        /// the various drawing elements to determine their location as well which day is the first one, which is the last one and the the various visual
        /// elements that are part of a month.
        /// </p>
        /// </remarks>
        public int Row
        {
            get
            {
                // For Horizontal, months fill rows first. With Width 3, index 4 gives row 4/3 = 1.
                // For Vertical, months fill columns first. With Height 2, index 3 gives row 3%2 =
                // 1.
                Size monthDimensions = this.owningControl.MonthDimensionsResolved;
                if (this.owningControl.MonthOrientation == MonthOrientation.AcrossThenDown)
                    return this.Index / monthDimensions.Width;
                else
                    return this.Index % monthDimensions.Height;
            }
        }
        #endregion //Row

        #region Col

        /// <summary>
        /// Returns the column that this Month object is laid out at, based on the <see cref="UltraMonthViewMultiBase.MonthOrientation"/>. (Read Only)
        /// </summary>
        /// <value>An integer value that is greater than zero and less than the width of the <see cref="UltraMonthViewMultiBase.MonthDimensions">MonthDimensions</see>.</value>
        /// <remarks>
        /// <p class="body">Setting the <see cref="UltraMonthViewMultiBase.MonthOrientation"/> to <b>Vertical</b> will position the Month objects from top to bottom and then from left to right. Therefore,
        /// the row and col for the actual date of the first day of the month is relative to location within time of the month. This property is used by
        /// the various drawing elements to determine their location as well which day is the first one, which is the last one and the the various visual
        /// elements that are part of a month.
        /// </p>
        /// </remarks>
        public int Col
        {
            get
            {
                // This mirrors Row. Horizontal with Width 3 and index 4 gives column 4%3 = 1.
                // Vertical with Height 2 and index 3 gives column 3/2 = 1.
                Size monthDimensions = this.owningControl.MonthDimensionsResolved;
                if (this.owningControl.MonthOrientation == MonthOrientation.AcrossThenDown)
                    return this.Index % monthDimensions.Width;
                else
                    return this.Index / monthDimensions.Height;
            }
        }
        #endregion //Col	

        #region UIElement
        /// <summary>
        /// Returns the <see cref="MonthUIElement"/> that is used to display on the calendar display area.
        /// </summary>
        public MonthUIElement UIElement
        {
            get
            {
                // Searches the control's element tree for the MonthUIElement whose context is this
                // object. It depends on the element tree having been built.
                return (MonthUIElement)((UIElement)(this.owningControl.CalendarControlUIElement())).GetDescendant(typeof(MonthUIElement), this);
            }
        }
        #endregion //UIElement

        #region Index
        /// <summary>
        /// Returns the Index that is associated with this VisibleMonth. (Read Only)
        /// </summary>
        /// <value>A zero based integer value, representing the index of the visible month object. </value>
        /// <remarks>Use this property to get the index into the <see cref="UltraMonthViewMultiBase.VisibleMonths">VisibleMonths</see> collection.
        /// Use the <see cref="VisibleMonths"> collection's</see> indexer to get he corresponding month that is associated with this index.</remarks>
        public int Index
        {
            get { return this.index; }
        }
        #endregion //Index

        #region Weeks
        /// <summary>
        /// Returns an array of the weeks that are included in this VisibleMonth. (Read Only)
        /// </summary>
        /// <value>An array of <see cref="Week"/> objects.</value>
        public Week[] Weeks
        {
            get
            {
                // Built lazily and cached until Reset clears it.
                if (this.weeks == null)
                    this.weeks = this.GetWeeks();

                return this.weeks;
            }
        }
        #endregion //Weeks
	
		#region ShowsTrailingDays

		/// <summary>
		/// Determines if this visible month will show trailing days. (Read Only)
		/// </summary>
		/// <value>A Boolean value indicating if this visible month will show the trailing days from the next month</value>
		/// <remarks><p class="body">Returns true if the <see cref="UltraMonthViewMultiBase.TrailingDaysVisible"/> is true and this Visible Month is the last visible month.</p></remarks>
		public bool ShowsTrailingDays
		{
			// Only the last slot in the collection can show trailing days.
			get { return this.owningControl.TrailingDaysVisible && this.owningControl.VisibleMonths.Count - 1 == this.index; }
		}
		#endregion //ShowsTrailingDays

		#region ShowsLeadingDays

		/// <summary>
		/// Determines if this visible month will show leading days. (Read Only)
		/// </summary>
		/// <value>A Boolean value indicating if this visible month will show the leading days from the previous month</value>
		/// <remarks><p class="body">Returns true if the <see cref="UltraMonthViewMultiBase.TrailingDaysVisible"/> is true and this Visible Month is the first visible month.</p></remarks> 
		/// <seealso cref="UltraMonthViewMulti.TrailingDaysVisible"/>
		/// <seealso cref="VisibleMonth.UIElement"/>
		public bool ShowsLeadingDays
		{
			// Leading days use the same TrailingDaysVisible switch, but apply only to the first
			// slot.
			get { return this.owningControl.TrailingDaysVisible && this.index == 0; }
		}
		#endregion //ShowsLeadingDays

		#region HasDayOfWeekHeader
	
		/// <summary>
		/// Determines if this monthh is configured to show the day of week header
		/// </summary>
		/// <value>Returns a boolean color indicating if the <see cref="UltraMonthViewMultiBase.DayOfWeekDisplayStyle"/> is set to display on the first row and this month resides on the first row 
		/// or if the property is set to display the header on all months.</value>
		public bool HasDayOfWeekHeader
		{
			get
			{
				switch (this.owningControl.DayOfWeekDisplayStyle)
				{
					case DayOfWeekDisplayStyle.None:
						return false; 
						
					case DayOfWeekDisplayStyle.AllMonths:
						return true; 

					case DayOfWeekDisplayStyle.FirstRow:
						return this.Row == 0;
				}
					
				// Any value not matched above is treated the same as FirstRow.
				return this.Row == 0;
			}
		}
		#endregion //HasDayOfWeekHeader
		
		#region IsAlternateMonth

        /// <summary>
        /// Determines whether the control should highlight this visible month with its alternate month colors
        /// </summary>
		/// <remarks>
        /// <para class="body">All visible months which are even numbered
		/// in reference to the current month will have <see cref="IsAlternateMonth"/> set to true. For example if the current month is July, 
		/// then June, April and February will have this property set to true.</para>
		/// </remarks>
		public bool IsAlternateMonth
		{
			get { return this.isAlternateMonth; }
		}

		#region OnDispose
		/// <summary>
		/// Releases the month reference held by this object.
		/// </summary>
		protected override void OnDispose()
		{
			this.month = null;
			base.OnDispose();
			// Finalization is suppressed once disposal has run.
			GC.SuppressFinalize(this);
		}
		#endregion //OnDispose

		/// <summary>
		/// Determines whether or not the specified month is an 'alternate' month - relevant to today's date
		/// </summary>
		/// <param name="month">Integer representing the month to be checked</param>
		/// <returns>Boolean representing whether or not the month is an alternate month</returns>
		public static bool IsMonthAlternate(int month)
		{
			// Number the months from today sequentially. If the month number is even
			// then it is the alternate month.
			// 
			DateTime today = DateTime.Today;
			// Only the parity of the month numbers is compared; the year is ignored. If today is
			// July (7%2 = 1), month 6 gives 0 and is alternate, while month 5 gives 1 and is not.
			int todayOffset = today.Month % 2;
			int monthOffset = month % 2;
			return todayOffset != monthOffset;
		}
		#endregion //IsAlternateMonth
	
        #region CheckIfIsAlternateMonth

        private bool CheckIfIsAlternateMonth()
        {
            int newMonth = month.MonthNumber;

			return VisibleMonth.IsMonthAlternate(newMonth);
        }
        #endregion //CheckIfIsAlternateMonth	

        #region GetWeeks

        private Week[] GetWeeks()
        {
			// A custom first-week-of-year setting takes a separate path. None of the leading or
			// trailing adjustments below apply to it.
			if (this.owningControl.CalendarInfo.UseActSpecificFirstWeekOfYearValues)
				return this.GetWeeksForActCustomFWOYRule();

            int month = this.Month.MonthNumber;
            int year = this.Month.Year.YearNumber;
			UltraCalendarInfo calendarInfo = this.owningControl.CalendarInfo;

            // Week numbers are year-relative. A month that crosses a year boundary can therefore
            // have an end week lower than its start week.
            int startWeekNumber = calendarInfo.GetWeekNumberForFirstDayOfMonth(month, year);
            int endWeekNumber = calendarInfo.GetWeekNumberForLastDayOfMonth(month, year);

			int lastWeekOfYear;

			// Check for month = 1 because the first weeks of January may really be the last weeks of
			// the previous year, while the last week of January will always be the first week of the
			// subsequent year.
			lastWeekOfYear = (month == 1)
                     ? calendarInfo.LastWeekNumberInYear(year -1)
                     : calendarInfo.LastWeekNumberInYear(year);
            //for the midnight of december 31st as well as january 1 week numbers vary big time. 
            //startweek for one gregorian month somehow becomes less than that of the previous gregorian
            //months. Depending on a lot of factors e.g, control region, firstdayofweek, firstweekofyear
            //etc.



			// get the count weeks in this month.
            // But watch out for the case when a month crosses year boundaries at the end of the year.
			// In that case endWeek is after startWeek, but less than the count of weeks in the month.
            int weekCount = (endWeekNumber > startWeekNumber)
							? endWeekNumber - startWeekNumber
							: endWeekNumber + (lastWeekOfYear - startWeekNumber);
			weekCount++;

			if (this.ShowsLeadingDays && this.index == 0)
			{
				// this will show the last week of the prev year in case it is the first month we display and leading days were set to true

				// check if the first day of this month is the first day of the week. Only in
				// that case the first week holds no days of the previous month, so the previous
				// week is added to show the leading days.
				//
				if (calendarInfo.IsDateFirstDayOfWeek(new DateTime(year, month, 1)))
				{
					startWeekNumber = startWeekNumber == 1 
								? calendarInfo.LastWeekNumberInYear(year - 1)
								: startWeekNumber - 1;
					weekCount++;
				}
			}

			if (this.ShowsTrailingDays && this.index == this.owningControl.VisibleMonths.Count - 1)
			{
				// this will show at least 5 weeks of the next year in case it is the last month we display and trailing days were set to true
				// if the week area coords point below the border of the calendar display area the extra stuff will be clipped

				weekCount = 6; // if we are displaying trailing the days of the month display 6 weeks. We probably end up with and extra empty week.
				if (month == 12)
				{
					if (lastWeekOfYear - startWeekNumber < 5)
						endWeekNumber = 5 - (lastWeekOfYear - startWeekNumber);
				}
				else if (month == 1)
				{
					if (endWeekNumber < startWeekNumber)
						endWeekNumber = 5 - (calendarInfo.LastWeekNumberInYear(year - 1) - startWeekNumber);
					else 
						endWeekNumber = startWeekNumber + 5;
				}
				else
					endWeekNumber = startWeekNumber + 5;

			}

			// if our month spans year boundaries, then set back the year.
			if (startWeekNumber > endWeekNumber && month == 1)
				year--;

			int weekNumber = startWeekNumber;
            ArrayList result  = new ArrayList(5);

			// The week number wraps past lastWeekOfYear to week 1 of the next year. lastWeekOfYear
			// is fixed before the loop, so only one wrap per month is handled correctly.
			for (int i = 0; i < weekCount; i++)
			{
                result.Add(calendarInfo.GetWeek(weekNumber, year));
				weekNumber++;
				if (weekNumber > lastWeekOfYear)
				{
					weekNumber = 1;
					year++;
				}
			}

            return (Week[])result.ToArray(typeof(Week));
        }
        #endregion //GetWeeks

		#region GetWeeksForActCustomFWOYRule

		private Week[] GetWeeksForActCustomFWOYRule()
		{
			int month = this.Month.MonthNumber;
            int year = this.Month.Year.YearNumber;
			UltraCalendarInfo calendarInfo = this.owningControl.CalendarInfo;

            int startWeekNumber = calendarInfo.GetWeekNumberForFirstDayOfMonth( month, year );
            int endWeekNumber   = calendarInfo.GetWeekNumberForLastDayOfMonth( month, year );

			// Under the custom rule, a month before the first-week-of-year month belongs to the
			// previous week-year.
			int firstWeekOfYearMonth = calendarInfo.FirstWeekOfYearMonth;
			bool adjustYear = false;
			if ( month < firstWeekOfYearMonth )
				adjustYear = true;
			else if ( month == firstWeekOfYearMonth && startWeekNumber > endWeekNumber )
				adjustYear = true;

			// The same step-back applies when the first-week month itself starts in weeks left
			// over from the previous week-year.
			year = adjustYear ? year - 1 : year;

			// Always choose the number of weeks for the first month of a year. For example, consider
			// the following: FWOY = Jan, LWOY = Jan, FWOY Rule = LengthBased. In that case the end
			// week for Jan 1 2002 is going to be 0 (because Jan 1 2002 will fall in the last week in
			// 2001 because it is an odd day and odd days are assigned to the previous year) even
			// though the last week of 2002 extends to Jan 5 2002.
			// 
			int lastWeekOfYear = calendarInfo.LastWeekNumberInYear( year );
           
            int weekCount = endWeekNumber > startWeekNumber ?
				endWeekNumber - startWeekNumber :
				endWeekNumber + (lastWeekOfYear - startWeekNumber);

			weekCount++;

			int weekNumber = startWeekNumber;
            ArrayList result = new ArrayList( );

			// This loop wraps the same way as the one in GetWeeks, using the last week number of
			// the adjusted year.
			for(int i=0; i<weekCount; i++)
			{
				Week week = calendarInfo.GetWeek( weekNumber, year );
				result.Add( week );

				weekNumber++;
				if ( weekNumber > lastWeekOfYear )
				{
					weekNumber = 1;
					year++;
				}
			}

			return (Week[])result.ToArray( typeof( Week ) );
		}

		#endregion // GetWeeksForActCustomFWOYRule
    }
}
