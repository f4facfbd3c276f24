using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// The logical element which represents the area of the UltraMonthViewMulti which houses all of the <see cref="DayUIElement"/> instances.
	/// </summary>
	public class DayAreaUIElement : UIElement
	{
		private int visibleWeekNumber;
		private UltraMonthViewMultiBase monthViewMulti;

		/// <summary>
		/// Initializes a new instance of the <see cref="DayAreaUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent element of this element.</param>
		/// <param name="visibleWeekNumber">The visible week number of this day element.</param>
		public DayAreaUIElement( UIElement parent, int visibleWeekNumber ) : base( parent )
		{
			this.visibleWeekNumber = visibleWeekNumber;
			monthViewMulti = (UltraMonthViewMultiBase)this.ControlElement.UltraControl;
		}

		/// <summary>
		/// Resets the element for reuse.
		/// </summary>
		/// <param name="visibleWeekNumber">The visible week number of this element.</param>
		internal void Reset( int visibleWeekNumber )
		{
			this.visibleWeekNumber = visibleWeekNumber;
		}

		/// <summary>
		/// Gets the <see cref="VisibleMonth"/> object which the element is bound to.
		/// </summary>
		private VisibleMonth VisibleMonth
		{
			get
			{
				return this.GetContext( typeof( VisibleMonth ), true ) as VisibleMonth;
			}
		}

		/// <summary>
		/// Gets the <see cref="Week"/> object wich the element is bound to.
		/// </summary>
		private Week Week
		{
			get
			{
				return ( (WeekUIElement)this.GetAncestor( typeof( WeekUIElement ) ) ).Week;
			}
		}

		///<summary>
		/// Positions child elements such as embedded buttons, scroll bars, popup elements, etc.
		/// </summary>
		///<remarks>
		/// <p class="body">This method is called only when the associated <b>Rect</b> property is changed.</p>
		///</remarks>
		protected override void PositionChildElements()
		{
			// The old children are detached so that matching elements can be pulled out and reused
			// below; any left in oldElements after the loop are dropped.
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			VisibleMonth visibleMonth = this.VisibleMonth;

			// make sure we're not trying to reference out of range for the displayed days
			if ( this.visibleWeekNumber > visibleMonth.Weeks.GetUpperBound( 0 ) 
				|| this.visibleWeekNumber < visibleMonth.Weeks.GetLowerBound( 0 ) )
				return;

			// Same control as the cached monthViewMulti field, fetched again here.
			UltraMonthViewMultiBase monthViewMonthly = (UltraMonthViewMultiBase)this.ControlElement.UltraControl;
			UltraCalendarInfo calendarInfo = monthViewMonthly.CalendarInfo;
			Rectangle innerRect = this.RectInsideBorders;
			Week week = this.Week;
			DateTime firstDate = week.FirstDate;
			Size daySize = monthViewMonthly.MonthSizeInfo.DaySize;
			int monthNumber = visibleMonth.Month.MonthNumber;
			// currNumber always holds the displayed month, while monthNumber and nextNumber are
			// widened to admit leading or trailing dates in the first and other rows.
			int currNumber = monthNumber;
			int nextNumber = monthNumber;

			// for the first row, factor leading days in if appropriate
			if ( this.visibleWeekNumber == 0 && visibleMonth.ShowsLeadingDays )
			{
				// In the first row the leading dates belong to the week's first month, so that
				// month is also accepted.
				monthNumber = firstDate.Month;
			}
				// for the last row, factor trailing days in if appropriate
			else if ( visibleMonth.ShowsTrailingDays )
			{
				// Any row after the first may hold trailing dates from the following month;
				// December wraps to January, so a row holding Dec 29 to Jan 4 accepts both months.
				nextNumber++;
				if ( nextNumber > 12 )
				{
					nextNumber = 1;
				}
			}

			// With no visible weekday there is nothing to lay out, and the row is left without
			// children.
			DayOfWeek dayOfWeek = calendarInfo.DaysOfWeek.GetFirstVisibleDay();
			if ( dayOfWeek == null )
				return;

			// Remembered so the loop can stop once the visible weekdays wrap back to the first
			// one.
			DayOfWeek startingDay = dayOfWeek;
			int daysBefore = 0;

			// Each pass places one column: a day when the date belongs to this row, otherwise a
			// placeholder if placeholders are shown, otherwise an empty gap of one day width.
			do
			{
				// skip the dates that fall on days of the week which are not visible
				while ( (int)firstDate.DayOfWeek != (int)dayOfWeek.DayOfTheWeek )
				{
					// Dates on hidden weekdays are skipped, so each column lines up with its
					// header weekday.
					firstDate = firstDate.AddDays( 1 );
				}

				// make sure the day belongs in this row
				if ( ( firstDate.Month == monthNumber ) || ( firstDate.Month == nextNumber ) || ( firstDate.Month == currNumber ) )
				{
					DayUIElement day = (DayUIElement)DayAreaUIElement.ExtractExistingElement( oldElements, typeof( DayUIElement ), true );
					if ( day == null )
					{
						day = new DayUIElement( this, firstDate, this.visibleWeekNumber );
					}
					else
					{
						day.Reset( firstDate, this.visibleWeekNumber );
					}

					// There is special handling for the first day of the month to make it fit within the display rect
					// the first day may not have any day placeholders displayed
					if ( this.visibleWeekNumber == 0 && firstDate.Day == 1 && !monthViewMonthly.PlaceHoldersVisible && !visibleMonth.ShowsLeadingDays
						&& firstDate.DayOfWeek != monthViewMonthly.MonthSizeInfo.FirstVisibleDayOfWeek && monthViewMonthly.MonthSizeInfo.IsPartialDayBorder )
					{
						// The first date of a month with no leading days or placeholders, starting
						// mid-row, is widened one pixel to the left so its left border overlaps
						// the blank area's edge instead of doubling it.
						day.Rect = new Rectangle( innerRect.Location.X - 1, innerRect.Location.Y,
							daySize.Width + 1, innerRect.Height );
					}
					else
					{
						day.Rect = new Rectangle( innerRect.Location.X, innerRect.Location.Y, daySize.Width, innerRect.Height );
					}
					this.ChildElements.Add( day );

				}
				else if ( monthViewMonthly.PlaceHoldersVisible )
				{
					DayPlaceHolderUIElement placeHolder = (DayPlaceHolderUIElement)DayAreaUIElement.ExtractExistingElement( oldElements, typeof( DayPlaceHolderUIElement ), true );

					if ( placeHolder == null )
					{
						placeHolder = new DayPlaceHolderUIElement( this, daysBefore, this.visibleWeekNumber );
					}
					else
					{
						placeHolder.Reset( daysBefore, this.visibleWeekNumber );
					}
					placeHolder.Rect = new Rectangle( innerRect.Location.X, innerRect.Location.Y, daySize.Width, innerRect.Height );
					this.ChildElements.Add( placeHolder );
				}
				// daysBefore counts columns, filled or not, so a placeholder knows its column
				// index; index 0 is the one that can get a left border.
				daysBefore++;
				innerRect.X += daySize.Width;
				firstDate = firstDate.AddDays( 1 );
				dayOfWeek = calendarInfo.DaysOfWeek.GetNextVisibleDay( dayOfWeek.DayOfTheWeek );
			} while ( ( dayOfWeek != startingDay ) && ( firstDate <= week.LastDate ) );
		}

		/// <summary>
		/// Gets the object represented by the UI element for selection purposes. Return
		/// null if the element doesn't represent any object that can be selected.
		/// </summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
				VisibleMonth visibleMonth = this.VisibleMonth;

				// The first row selects from its first shown date, and every other row from its
				// last, clamped to the month when leading or trailing days are hidden.
				if ( this.visibleWeekNumber == 0 )
				{
					if ( visibleMonth.ShowsLeadingDays )
					{
						return this.monthViewMulti.CalendarInfo.GetDay( this.Week.FirstDate, true );
					}
					else
					{
						DateTime firstOfMonth = new DateTime( visibleMonth.Month.Year.YearNumber, visibleMonth.Month.MonthNumber, 1 );
						return this.monthViewMulti.CalendarInfo.GetDay( firstOfMonth, true );
					}
				}
				else
				{
					if ( visibleMonth.ShowsTrailingDays )
					{
						return this.monthViewMulti.CalendarInfo.GetDay( this.Week.LastDate, true );
					}
					else
					{
						DateTime lastOfMonth = new DateTime( visibleMonth.Month.Year.YearNumber, visibleMonth.Month.MonthNumber, visibleMonth.Month.DaysInMonth );
						return this.monthViewMulti.CalendarInfo.GetDay( lastOfMonth, true );
					}
				}

			}
		}

		/// <summary>
		/// Draws the backcolor of the element.
		/// </summary>
		/// <param name="drawParams">A structure containing common drawing parameters</param>
		/// <remarks>
		/// <p class="body">This method is called internally to draw the background of an element. This method must be overridden by classes that need to
		/// draw a background that is different than the standard background.</p>
		/// </remarks>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}
	}
}
