using System;
using System.Drawing;


namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    /// <summary>
    /// UIElement for the area to the left (LTR) of the month that is used
    /// to show the week numbers.
    /// </summary>
    public class PreWeekAreaUIElement : UIElement
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">The parent UIElement of this element.</param>
        public PreWeekAreaUIElement(UIElement parent) : base(parent)
        {
        }
        #endregion //Constructor

        #region DrawBackColor
        //
        /// <summary>
        /// Called to draw the back color ourselves
        /// </summary>
        /// <param name="drawParams">A structure containing information about the graphics object that should be used for drawing the background.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }
        #endregion //DrawBackColor

        #region PositionChildElements
        /// <summary>
        /// Used internally for child element positioning. Does not cause repainting or invalidation of the control.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Recreate the child element list
            if ( this.childElementsCollection != null )
                this.childElementsCollection.Clear();
            
            this.AddWeekNumberUIElements();

        }
        #endregion // PositionChildElements

        #region AddWeekNumberUIElements
        //
        // Create or reuse the week number ui elements.
        //
        private void AddWeekNumberUIElements()
        {
            UltraMonthViewSingle control        = (UltraMonthViewSingle)Control;
            int          numberOfVisibleWeeks   = control.VisibleWeeks;
            
            // With no visible weeks there is nothing to lay out, and the check also prevents
            // dividing by zero below.
            if( numberOfVisibleWeeks < 1 )
                return;

            // Initialize the size and postion for the week number ui elements
            int weekWidth            = this.RectInsideBorders.Width;
            // Multiplying by 10 and then dividing by 10 gives the same result as plain integer
            // division. For example, a height of 100 over 6 weeks gives 16 pixels per row.
            int weekHeight           = (this.RectInsideBorders.Height * 10 / numberOfVisibleWeeks) / 10;
            int weekTop              = this.RectInsideBorders.Top;

            // Get hold of the first visible day
            System.DateTime datetime = control.GetFirstVisibleDayAsDateTime();
 

            for( int count = 0; count < numberOfVisibleWeeks; count++  )
            {
                // The last row takes whatever height is left, so rounding gaps are filled. In the
                // example above, the last row is 100 - 16*5 = 20 pixels.
                if(count == (numberOfVisibleWeeks - 1))
                {
                    // We have to make sure all space is covered
                    //
                    weekHeight = this.RectInsideBorders.Height - (weekHeight * (numberOfVisibleWeeks - 1));
                }

                // Get the week number
                int weekNumber = control.CalendarInfo.GetWeek(datetime).WeekNumber;

                WeekNumberUIElement weekUIElement = new WeekNumberUIElement(this, weekNumber, datetime, count);

                Rectangle rect = new Rectangle(this.RectInsideBorders.Left, weekTop, weekWidth, weekHeight);

                weekUIElement.Rect = rect;

                // Add the week number UIElement to the child element collection
                //
                this.ChildElements.Add(weekUIElement);

                // Set up children for next iteration
                weekTop += weekHeight;
                // Each row starts 7 days after the previous one, beginning from the first visible
                // day.
                datetime = datetime.AddDays(7);
            }
        }
        #endregion   //AddWeekNumberUIElements

        #region CanMergeAdjacentBorders

        internal bool CanMergeAdjacentBorders()
        {
            UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
            UIElementBorderStyle borderStyle = control.GetResolvedBorderStyleWeekNumber();
            // Only solid, dashed and dotted week-number borders allow neighbouring borders to be
            // merged.
            if (
                borderStyle == UIElementBorderStyle.Dashed ||
                borderStyle == UIElementBorderStyle.Dotted ||
                borderStyle == UIElementBorderStyle.Solid)
            {
                return true;
            }

            return false;
        } 
        #endregion CanMergeAdjacentBorders
    }
}
