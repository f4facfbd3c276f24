using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    /// <summary>
    /// UI element for the area inside day of week area
    /// </summary>
    public class DayOfWeekHeaderAreaUIElement : UIElement
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        public DayOfWeekHeaderAreaUIElement(UIElement parent)
            : base(parent) { }

        /// <summary>
        /// Does not draw a back color.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }

        /// <summary>
        /// Positions child elements
        /// </summary>
        protected override void PositionChildElements()
        {
            if (this.childElementsCollection != null)
            {
                this.childElementsCollection.Clear();
            }

            this.AddDayOfWeekHeaderUIElements();
        }


        void AddDayOfWeekHeaderUIElements()
        {
            UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;

            int numOfDays = monthView.GetNumberOfVisibleHeaders();

            if (numOfDays < 1)
                return;

            int height = this.RectInsideBorders.Height;
            // Computed in tenths before dividing. For example, width 700, pre-week 70 and 7 days
            // give 630*10/7=900, then 90. Any remainder is left for the last column.
            int width = (this.RectInsideBorders.Width - monthView.GetPreWeekAreaWidth()) * 10 / numOfDays;
            width /= 10;

			System.DayOfWeek dayOfWeek = monthView.GetFirstVisibleDayAsDateTime( ).DayOfWeek;
			// Relies on DayOfWeekEnum sharing the System.DayOfWeek numbering, Sunday=0.
			DayOfWeek day = monthView.CalendarInfo.DaysOfWeek[ (DayOfWeekEnum)dayOfWeek ];

            if (day == null)
                return;

			// If weekend days are hidden, then find the first visible day.
			// 
			if ( Infragistics.Win.UltraWinSchedule.MonthViewSingle.DayOfWeekUIElementsArea.WeekendDisplayStyleAbsentDays == monthView.InternalGetWeekendDisplayStyle( ) )
			{
				// If the week starts with Sat or Sun and weekend days are hidden, then skip them.
				// They are guaranteed to be invisible since we already asserted that
				// weekend days are hidden.
				// 
				if ( DayOfWeekEnum.Saturday == day.DayOfTheWeek || DayOfWeekEnum.Sunday == day.DayOfTheWeek )
				{
					// Scans from Monday (1) upward. It never revisits Sunday (0). If no day 1-6 is
					// visible, it ends on the last one checked.
					for ( int j = 1; j < 7; j++ )
					{
						day = monthView.CalendarInfo.DaysOfWeek[ (DayOfWeekEnum)j ];
						if ( day.Visible )
							break;
					}
				}
			}

            int left = this.RectInsideBorders.Left;



            for (int i = 0; i < numOfDays; i++)
            {
                // The last column takes whatever is left, so rounding loss lands there. Rect width
                // is used here, not RectInsideBorders width.
                if( i == numOfDays - 1 )
                {
                    // Use the plain old Rect property for the width. Rect property 
                    // has precedence over the Width property when set.
                    // 
                    width = this.Rect.Width - width * (numOfDays - 1) - monthView.GetPreWeekAreaWidth();
                }
                DayOfWeekHeaderUIElement dayOfWeekHeaderElement = new DayOfWeekHeaderUIElement(this, ref day, i);

				// The first column is widened to cover the pre-week area, then restored after
				// placement so later columns keep the base width.
				if ( 0 == i )
					width += monthView.GetPreWeekAreaWidth();

                Rectangle rect = new Rectangle(left, this.RectInsideBorders.Top, width, height);
                dayOfWeekHeaderElement.Rect = rect;

                this.ChildElements.Add(dayOfWeekHeaderElement);
                left += width;

				if ( 0 == i )
					width -= monthView.GetPreWeekAreaWidth();

                day = monthView.CalendarInfo.DaysOfWeek.GetNextVisibleDay(day.DayOfTheWeek);

				// If week starts with Sat or Sun and weekend days are hidden then we'll
				// skip them and specifically check for the weekend days. In the view
				// navigation/pagination we check to see if the first day of the month
				// is Sunday (as a min value for the min first day of the month) when
				// weekends are hidden. If the month starts from fri, the second day of
				// the month would be Sat. We need to skip the Sat and not output Sat in
				// the days of week area.
				// 
				if ( Infragistics.Win.UltraWinSchedule.MonthViewSingle.DayOfWeekUIElementsArea.WeekendDisplayStyleAbsentDays == monthView.InternalGetWeekendDisplayStyle( )
					&& DayOfWeekEnum.Sunday == day.DayOfTheWeek )
				{
					day = monthView.CalendarInfo.DaysOfWeek.GetNextVisibleDay( day.DayOfTheWeek );
				}
            }
        }

        internal bool CanMergeAdjacentBorders()
        {
            UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
            UIElementBorderStyle resolvedBorderType = monthView.GetResolvedBorderStyleDayOfWeekHeader();
            // Only these three styles allow merged borders. Other styles, such as raised or inset,
            // draw their own edges.
            if (resolvedBorderType == UIElementBorderStyle.Dashed ||
                resolvedBorderType == UIElementBorderStyle.Dotted ||
                resolvedBorderType == UIElementBorderStyle.Solid)
                return true;
            return false;
        }


    }
}
