using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
    /// <summary>
	/// Provides a UI element for displaying a <see cref="WeekUIElement"/> for each <see cref="Week"/> 
    /// in a <see cref="VisibleMonth"/>.
	/// </summary>
	public class WeekAreaUIElement : UIElement
	{
        
        private UltraMonthViewMultiBase	monthViewMulti				= null;

		#region WeekAreaUIElement
		/// <summary>
		/// Initializes a new <see cref="WeekAreaUIElement"/>
		/// </summary>
		/// <param name="parent">Parent of this UI element.</param>
		public WeekAreaUIElement( UIElement parent )
			: base( parent )
		{
			this.monthViewMulti = (UltraMonthViewMultiBase)this.ControlElement.UltraControl;
		}
		#endregion //WeekAreaUIElement

		#region Private Properties
		
		#region VisibleMonth
		private VisibleMonth VisibleMonth
        {
            get
            {
                return this.GetContext( typeof( VisibleMonth ), true ) as VisibleMonth;
            }
        }
        #endregion //VisibleMonth

        #endregion //Private Properties	

		#region Base Overrides
		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The old children are captured and the collection is cleared, so existing
			// WeekUIElements can be reused through ExtractExistingElement instead of being
			// recreated.
			UIElementsCollection oldElems = this.ChildElements;
			this.childElementsCollection = null;

            // Relies on a VisibleMonth being in this element's context chain.
            VisibleMonth visibleMonth = this.VisibleMonth;

            Rectangle rect = this.RectInsideBorders;

            UltraMonthViewMultiBase.MetricInfo sizeInfo = this.monthViewMulti.MonthSizeInfo;

			Size weekAreaSize      = sizeInfo.WeekAreaSize;

            //determine whether we are going to need the day of week area
            bool hasDayHeader       = visibleMonth.HasDayOfWeekHeader;

            //determine whether we are going to show beyond the boundaries of the month
            bool isPaddingNeeded    = (visibleMonth.ShowsLeadingDays || this.monthViewMulti.PlaceHoldersVisible);

            //determine whether we need to use an intersection border or not
            bool isPartialDayBorder = sizeInfo.IsPartialDayBorder;

            // One row is created per week. The row count therefore follows the month's Weeks
            // array, including any extra leading or trailing weeks.
            for (int i = 0; i <= visibleMonth.Weeks.GetUpperBound(0); i++ )
            {
				WeekUIElement week = (WeekUIElement)UIElement.ExtractExistingElement(oldElems, typeof(WeekUIElement), true);

				if (null == week)
					week = new WeekUIElement(this, visibleMonth.Weeks[i], i);
				else
					week.Reset(visibleMonth.Weeks[i], i);

                Rectangle weekRect = new Rectangle(rect.Location, weekAreaSize);

                //adjust the rect based up the new situations we could face because of 
                //1. partial day border
                //2. padding days
                //3. day of week header
                if (isPartialDayBorder)
                {
                    // These one-pixel adjustments apply with partial day borders. With a header
                    // and no padding, row 0 loses 1 and row 1 gains 1, so the total height is
                    // unchanged. Without a header, padding adds 1 to row 0, so the area grows by
                    // 1.
                    if (hasDayHeader)
                    {
                        if (!isPaddingNeeded && i == 0)
                        {
                            //we need to shrink this week's height
                            weekRect.Height -= 1;
                        }
                        else if (!isPaddingNeeded && i == 1)
                        {
                            //we need to expand this week's height
                            weekRect.Height += 1;
                        }
                    }
                    else
                    {
                        if ( isPaddingNeeded && i == 0 )
                        {
                            //we need to expand this week's height
                            weekRect.Height += 1;
                        }
                        else if (!isPaddingNeeded && i == 1)
                        {
                            //we need to expand this week's height
                            weekRect.Height += 1;
                        }
                    }
                }

                week.Rect = weekRect;

                //adjust the drawing coordinates of the next element to be added
                rect.Y += weekRect.Height;

                //add these elements to the actual list of child elements
                this.ChildElements.Add(week);
            }
		}
		#endregion //PositionChildElements

        #region DrawBackColor
		/// <summary>
		/// Specialized backcolor drawing for days.
		/// </summary>
		/// <param name="drawParams">An object containing information for drawing the BackColor area</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            //the base class will draw the background for the whole month, but we want to offset the boundaries
            //because we will actually draw the background around the elements of a month itself
        }
        #endregion //DrawBackColor

	}
}
