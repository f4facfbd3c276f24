using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    #region MoreActivityIndicatorUIElement class

    /// <summary>
    /// UIElement-derived class that is positionned in the bottom right
    /// corner of a day if their are more activities then could fit in
    /// the day's display area.
    /// </summary>
    public class MoreActivityIndicatorUIElement : UIElement
    {
        #region Private Members

        /// <summary>
        /// This is the day this marker belongs to. The position and the click event argument are
        /// both derived from it.
        /// </summary>
        DateTime date;

        #endregion //Private Members

        #region Constructor
        /// <summary>
        /// Initialies a new <see cref="MoreActivityIndicatorUIElement"/>.
        /// </summary>
        /// <param name="parent">Parent UIElement</param> 
		/// <param name="date">The indicator is shown on this date.</param>
		public MoreActivityIndicatorUIElement(UIElement parent, DateTime date)
			: base(parent)
		{
			this.date = date;
		}
        #endregion //Constructor

        #region OnClick

        /// <summary>
        /// For handling the 'OnClick' event for this element.
        /// </summary>
        protected override void OnClick()
        {
            UltraMonthViewSingleBase monthViewSingle = (UltraMonthViewSingleBase)this.Control;

            MoreActivityIndicatorClickedEventArgs e = new MoreActivityIndicatorClickedEventArgs(monthViewSingle, this.Date);

            // The control event is raised before the base click handling runs.
            monthViewSingle.OnMoreActivityIndicatorClicked(e);

            base.OnClick();
        }

        #endregion //OnClick

        #region PositionChildElements
        /// <summary>
		/// Positions the child elements (in the ChildElements collection) after giving them a chance to
		/// resolve their logical sizes if necessary. This method is called after the information for this
		/// element's logical size has been reset (see NeedsPositionAndSizing).
		/// </summary>
		/// <remarks>
		/// <p class="body">Derived classes should call the base class method if they override it.</p>
		/// </remarks>
		protected override void PositionChildElements()
		{
            // The image child is rebuilt on every layout pass, so stale image elements never pile
            // up.
            if (this.childElementsCollection != null)
                this.childElementsCollection.Clear();

            // The indicator's own Rect is set here from the day's rect, not by the parent, so it
            // moves whenever the day it belongs to moves.
            Image indicatorImage = MoreActivityIndicator.GetMoreActivityIndicator(true);

            ImageUIElement imageUIElem = new ImageUIElement(this, indicatorImage);

            // Calculate the rect for this element
            Rectangle rect = new Rectangle(
                GetDayUIElementRectInsideBorders().Right - indicatorImage.Width,
                GetDayUIElementRectInsideBorders().Bottom - indicatorImage.Height,
                indicatorImage.Width, indicatorImage.Height);

            // The day is looked up on each call. If it is not found the empty Rectangle is used,
            // which puts the marker at the origin with a negative offset of the image size.
            this.Rect = rect;
            // The image fills this element, which is sized to the image.
            imageUIElem.Rect = this.RectInsideBorders;

            this.ChildElements.Add(imageUIElem);
        }
        #endregion //PositionChildElements

        #region Date

        /// <summary>
        /// The date the indicator should appear on.
        /// </summary>
        public DateTime Date
        {
            get { return this.date; }
        }

        #endregion //Date

        #region GetDayUIElementRectInsideBorders

        private Rectangle GetDayUIElementRectInsideBorders()
        {
            // find the day UIElement on the parent by date.
            UIElement dayUIElement = null;

    		// The lookup depends on the control type. Any control other than the month view or the
    		// dashboard week view is cast to UltraWeekView.
    		if (this.Control is UltraMonthViewSingle)
			{
				UltraMonthViewSingle monthView = this.Control as UltraMonthViewSingle;
				dayUIElement = monthView.FindDayUIElement(this.Date);
			}
			else if (this.Control is DashboardUltraWeekView)
			{
				DashboardUltraWeekView weekView = this.Control as DashboardUltraWeekView;
				dayUIElement = weekView.FindDayUIElement(this.Date);
			}
			else
			{
				UltraWeekView weekView = this.Control as UltraWeekView;
				dayUIElement = weekView.FindDayUIElement(this.Date);
			}

            if (dayUIElement != null)
                return dayUIElement.RectInsideBorders;

            // This empty rectangle is returned when no day element matches Date, for example when
            // the date is not visible.
            return new Rectangle();
        }

        #endregion //GetDayUIElementRectInsideBorders
    }
    #endregion //MoreActivityIndicatorUIElement class
}
