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
    #region MultiDayAppointmentUIElement

    /// <summary>
    /// This <see cref="UIElement"/>-derived class represents a multiday Appointment
    /// </summary>
    public class MultiDayAppointmentUIElement : ResizableMultiDayActivityUIElement
    {
        #region Private Variables

        /// <summary>
        /// These are false when the appointment's start or end falls outside this element's span.
        /// The left or right border and the resize handle are hidden on that side.
        /// </summary>
        private bool hasStartDate;
        private bool hasEndDate;

		private bool isResizing = false;		// true while the element is being resized.
		/// <summary>
		/// This holds the day where the resize began and the last day applied, so the appointment
		/// is only changed when the pointer crosses into another day.
		/// </summary>
		ActivityDragInfo dragInfo = new ActivityDragInfo();	// structure used during adjustment.

        #endregion // Private Variables
        
		#region Constructor

		/// <summary>
        /// Initializes a new <see cref="MultiDayAppointmentUIElement"/>
        /// </summary>
        /// <param name="parent">The parent for this UIElement.</param>
        /// <param name="appointment"><see cref="Appointment"/> this element represents.</param>
        /// <param name="hasStartDate">indicates whether the Activity has a start date within settings time zone.</param>
        /// <param name="hasEndDate">indicates whether the Activity has an end date within settings time zone.</param>
        public MultiDayAppointmentUIElement(UIElement parent, Appointment appointment, bool hasStartDate, bool hasEndDate)
            : base(parent)
        {
            base.PrimaryContext = appointment;

            this.hasStartDate = hasStartDate;
            this.hasEndDate = hasEndDate;

        }

        #endregion //Constructor

		#region SelectableItem

        /// <summary>
        /// Returns the <see cref="ISelectableItem"/> corresponding to this element.
        /// </summary>
		public override ISelectableItem SelectableItem
		{
			get
			{
				return this.Appointment;
			}
		}

        #endregion //SelectableItem

		#region Appointment

        /// <summary>
        /// Returns the <see cref="Appointment"/> associated with this element
        /// </summary>
		public Appointment Appointment
		{
			get
			{
				return (Appointment)base.PrimaryContext;
			}
		}

        #endregion // Appointment

		#region HasStartDate

        /// <summary>
        /// Gets/sets whether the Activity has a start date within settings time zone.
        /// </summary>
        public bool HasStartDate
        {
            get
            {
                return this.hasStartDate;
            }
            set
            {
                this.hasStartDate = value;
            }
        }

        #endregion // HasStartDate

		#region HasEndDate

        /// <summary>
        /// Gets/sets whether the Activity has an end date within settings time zone.
        /// </summary>
        public bool HasEndDate
        {
            get
            {
                return this.hasEndDate;
            }
            set
            {
                this.hasEndDate = value;
            }
        }

        #endregion //HasEndDate

		#region BorderSides

        /// <summary>
        /// Returns a combination of flags indicating which borders to draw for this element.
        /// </summary>
        public override Border3DSide BorderSides
        {
            // While the areas for multi-day appointments look like one continuous area,
            // they are actually individual, non-connected areas.
            //
            get
            {
                // The segments of an appointment that spans weeks are drawn apart. Dropping the
                // inner borders makes them read as one bar.
                Border3DSide retVal = 0;

                // initially turn all borders on..
                //
                retVal = Border3DSide.All;

                // and then turn off the appropriate ones
                //

                if (!this.HasStartDate)
                    retVal = retVal & (~Border3DSide.Left);

                if (!this.HasEndDate)
                    retVal = retVal & (~Border3DSide.Right);

                return retVal;
            }
        }

        #endregion //BorderSides

		#region BorderStyle

        /// <summary>
        /// Gets the border style for this element. This is called by the base class during object construction.
        /// </summary>
        /// <returns>Overriden. Must return the desired border style for this element.</returns>
        public override Infragistics.Win.UIElementBorderStyle BorderStyle
        {
            get
            {
                return Infragistics.Win.UIElementBorderStyle.Raised;
            }
        }

        #endregion //BorderStyle

		#region ClipChildren

		/// <summary>
        /// Gets a value indicating whether the child elements are clipped to the rect of the element.
        /// </summary>
        protected override bool ClipChildren
        {
            get
            {
                return true;
            }
        }

        #endregion //ClipChildren

		#region PositionChildElements

		/// <summary>
        /// Overrides the <see cref="PositionChildElements"/> method.
        /// </summary>
        protected override void PositionChildElements()
        {
            if (this.childElementsCollection != null)
                this.childElementsCollection.Clear();

            this.AddChildUIElements();
        }

        #endregion //PositionChildElements

		#region InitAppearance

		/// <summary>
        /// Method called when an element needs to resolve its appearance
        /// (which happens in the OnPrepareElementToDraw method.
        /// 
        /// This is a new callback provided by the developer that allows for dynamically changing
        /// the appearance of elements in the scheduling control.  
        /// </summary>
        /// <param name="appearance">Returned
        ///<see cref="AppearanceData"/> instance treated as an out parameter.
        ///</param>
        /// <param name="requestedProps"><see cref="AppearancePropFlags"/> indicating which
        /// properties are needed. Typically passed in from the <b>OnDraw</b> method of the
        /// element.
        /// </param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraMonthViewSingleBase monthViewSingle = (UltraMonthViewSingleBase)this.Control;
            monthViewSingle.ResolveAppointmentAppearance(this.Appointment, ref appearance, ref requestedProps);
        }

        #endregion //InitAppearance

		#region Adjustable

        /// <summary>
        /// Overrides the <see cref="Adjustable"/> property.
        /// </summary>
        /// <remarks>
        /// <p class="body">Appointment are resizable</p>
		/// </remarks>
        public override bool Adjustable
        {
            get
            {
            	UltraMonthViewSingleBase monthViewSingle = (UltraMonthViewSingleBase)this.Control;
                // A locked appointment, or a segment with neither end inside it, can never be
                // resized.
                if (this.Appointment.Locked)
                    return false;

                // if both dates are outside of the visible area we can't resize them.
                if (HasStartDate == false && this.HasEndDate == false)
	                return false;

                // The mouse position is read from the screen cursor here, not from event args, and
                // converted to control coordinates. An edge counts as adjustable only if this
                // segment owns that end.
                Point mousePoint = Cursor.Position;
                mousePoint = ((Control)monthViewSingle).PointToClient(mousePoint);

                //if resizing left, return false if the element does not have a start date
                if (PointInLeftAdjustableArea(mousePoint) && HasStartDate == false)
	                return false;

                //if resizing right, return false if the element does not have a end date
                if (PointInRightAdjustableArea(mousePoint) && HasEndDate == false)
	                return false;

                return true;
            }
        }

        #endregion //Adjustable

		#region OnMouseDown

        /// <summary>
        /// Called when mouse goes down on the element.
        /// </summary>
        /// <param name="args">MouseEventArgs instance</param>
        /// <param name="adjustableArea">Indicates whether the mouse went down in the Adjustable area for this UIElement.</param>
        /// <param name="captureMouseForElement">UIelement used to capture the mouse event that you do not want ot pass on to the control's UIElement</param>
        /// <returns>true if message is not to be passed on to base UIElements - false otherwise.</returns>
        protected override bool OnMouseDown(MouseEventArgs args, bool adjustableArea, ref UIElement captureMouseForElement)
        {
			// Only a left-button press in the adjustable area starts a resize. This element then
			// captures the mouse until release.
			if (args.Button.Equals(System.Windows.Forms.MouseButtons.Left) && adjustableArea)
			{
				captureMouseForElement = this;
				isResizing = true;
				
				UltraMonthViewSingleBase monthViewSingle = (UltraMonthViewSingleBase)this.Control;

                DateTime dragDate;

                // if the control to which the element belongs is month view, then the parent
                // could b a Day UIElement or a MoreActivityIndicator UIElement
                if (monthViewSingle is UltraMonthViewSingle)
                {
                    UltraMonthViewSingle monthView = (UltraMonthViewSingle)monthViewSingle;
                    DayUIElement dayUIElem = (DayUIElement)monthView.GetDayUIElementFromPoint(args.X, args.Y);
                    // A point outside any day still swallows the message, but isResizing is
                    // already true, so moves continue the resize.
                    if (dayUIElem == null)
                        return true;
                    dragDate = dayUIElem.Date;
                }
                else
                {
                    // In week views the day comes from the parent element, not from hit testing.
                    if (!(this.Parent is Infragistics.Win.UltraWinSchedule.WeekView.DayUIElement))
                        return true;
				
                    Infragistics.Win.UltraWinSchedule.WeekView.DayUIElement dayUIElem = (Infragistics.Win.UltraWinSchedule.WeekView.DayUIElement)this.Parent;
					
                    dragDate = dayUIElem.Date;
                }

                Point pt = new Point(args.X, args.Y);
				// Any point outside the right handle is treated as a left resize.
				if (this.PointInRightAdjustableArea(pt))
				{
					this.IsRightResize = true;
					this.IsLeftResize = false;
				}
				else
				{
					this.IsRightResize = false;
					this.IsLeftResize = true;
				}

				this.dragInfo.StartDragDate = dragDate;
				this.dragInfo.LastDragDate = dragDate;

				return true;
			}

			return base.OnMouseDown(args, adjustableArea, ref captureMouseForElement);
		}

        #endregion //OnMouseDown
		
		#region OnMouseMove

		/// <summary>
        /// Overriden. Called when mouse is being moved over this element.
        /// </summary>
        /// <param name="args">MouseEventArgs instance</param>
        protected override void OnMouseMove(MouseEventArgs args)
        {
			if (isResizing)
			{
				UltraMonthViewSingleBase monthViewSingle = (UltraMonthViewSingleBase)this.Control;

                DateTime dragDate;

                // if the control to which the element belongs is month view, then the parent
                // could b a Day UIElement or a MoreActivityIndicator UIElement
                if (monthViewSingle is UltraMonthViewSingle)
                {
                    UltraMonthViewSingle monthView = (UltraMonthViewSingle)monthViewSingle;
                    DayUIElement dayUIElem = (DayUIElement)monthView.GetDayUIElementFromPoint(args.X, args.Y);
                    if (dayUIElem == null)
                        return;
                    dragDate = dayUIElem.Date;
                }
                else if (monthViewSingle is DashboardUltraWeekView)
                {
                    DashboardUltraWeekView weekView = (DashboardUltraWeekView)monthViewSingle;
					Infragistics.Win.UltraWinSchedule.WeekView.DashboardDayUIElement dayUIElem = (Infragistics.Win.UltraWinSchedule.WeekView.DashboardDayUIElement)weekView.GetDayUIElementFromPoint(args.X, args.Y);
                    if (dayUIElem == null)
                        return;
                    dragDate = dayUIElem.Date;
                }
                else
                {
                    UltraWeekView weekView = (UltraWeekView)monthViewSingle;
                    Infragistics.Win.UltraWinSchedule.WeekView.DayUIElement dayUIElem = (Infragistics.Win.UltraWinSchedule.WeekView.DayUIElement)weekView.GetDayUIElementFromPoint(args.X, args.Y);
					if (dayUIElem == null)
                        return;
                    dragDate = dayUIElem.Date;
                }
                
                // The change applies only when the pointer enters a different day. Only the date
                // part changes and the time of day is kept; seconds are kept but milliseconds are
                // dropped. Example: an end of 3 May 14:30 dragged to 5 May becomes 5 May 14:30.
                if (monthViewSingle.RemoveTime(dragDate) != this.dragInfo.LastDragDate)
				{
					Point pt = new Point(args.X, args.Y);
					if (this.IsRightResize)
					{
						this.Appointment.EndDateTime = new DateTime(dragDate.Year, dragDate.Month, dragDate.Day,
							this.Appointment.EndDateTime.Hour, this.Appointment.EndDateTime.Minute, this.Appointment.EndDateTime.Second);
					}
					else
						this.Appointment.StartDateTime = new DateTime(dragDate.Year, dragDate.Month, dragDate.Day,
						this.Appointment.StartDateTime.Hour, this.Appointment.StartDateTime.Minute, this.Appointment.StartDateTime.Second);

					// cause a re-paint
					monthViewSingle.GetControlUIElement().DirtyChildElements(true);
				
					// The stored date has no time part, so the next comparison against
					// RemoveTime(dragDate) matches on date alone.
					this.dragInfo.LastDragDate = monthViewSingle.RemoveTime(dragDate);						
				}
			}
		}

        #endregion //OnMouseMove

		#region OnMouseUp

		/// <summary>
        /// Called when mouse goes up on the element.
        /// </summary>
        /// <param name="args">MouseEventArgs instance</param>
        /// <returns>true if message is not to be passed on to base UIElements - false otherwise.</returns>
        protected override bool OnMouseUp(MouseEventArgs args)
        {
			if (isResizing)
			{
				// Releasing the mouse only ends the resize. The appointment was already updated
				// during the moves.
				this.isResizing = false;

				return true;
			}

			return base.OnMouseUp(args);
		}

        #endregion //OnMouseUp
        		
		#region AddChildUIElements

		private void AddChildUIElements()
		{
			this.ChildElements.Clear();

			TextUIElement textUIElement = new TextUIElement(this, Appointment.calendarDescription);

			ImageList iml = new ImageList();
			Image typeImage = Appointment.calendarTypeImage;
			Image recurringImage = Appointment.calendarRecurringImage;
			Image privateImage = Appointment.calendarPrivateImage;
			bool isPrivateImageSpecified = privateImage != null;

			// The image size comes from the type image, so a null calendarTypeImage throws here.
			// All images are laid out at that size.
			int	imageHeight = typeImage.Height;
			int	imageWidth = typeImage.Width;

			iml.Images.Add(isPrivateImageSpecified ? privateImage : typeImage);
			// The recurring icon is added only outside plain month Day and Week parents, and only
			// when no private image replaces the type image.
			if (this.Parent.GetType() != typeof(DayUIElement) &&
				this.Parent.GetType() != typeof(WeekUIElement) &&
				recurringImage != null && isPrivateImageSpecified == false)
				iml.Images.Add(recurringImage);

			int	imageLeft = this.RectInsideBorders.X + 2;
			int	imageTop = this.RectInsideBorders.Y;
			int	textLeft = 0;

			for (int i = 0; i < iml.Images.Count; i++)
			{
				// The images sit side by side with a 2 pixel gap. Example: with 16 pixel images,
				// the second starts at left + 2 + 18.
				int	adjustedImageLeft = imageLeft + (i * (iml.ImageSize.Width + 2));
				int	adjustedImageTop = imageTop;

				ImageUIElement activityImageUIElement = new ImageUIElement(this, iml.Images[i]);
				activityImageUIElement.Rect = new Rectangle(adjustedImageLeft, adjustedImageTop, imageWidth, imageHeight);

				this.ChildElements.Add(activityImageUIElement);

	            textLeft = adjustedImageLeft + iml.ImageSize.Width + 2;
			}

			// The text starts after the last image. With no images textLeft would be 0, but the
			// list always holds at least one.
			textUIElement.Rect = new Rectangle(
				new Point(textLeft, imageTop),
				new Size(this.RectInsideBorders.Width - (iml.Images.Count * (iml.ImageSize.Width + 2)), this.RectInsideBorders.Height));

			this.ChildElements.Add(textUIElement);
        }

        #endregion //AddChildUIElements

		#region GetEditControlRect

		internal Rectangle GetEditControlRect()
        {
            UltraMonthViewSingleBase monthViewSingle = (UltraMonthViewSingleBase)this.Control;
            int adjustedTop = this.Rect.Top + 2;

            // This is inset 2 pixels top and bottom from the full Rect, while keeping the
            // horizontal bounds inside the borders.
            int height = this.Rect.Height - 4; // padding of 2 on both sides

            return new Rectangle(
                this.RectInsideBorders.Left,
                adjustedTop,
                this.RectInsideBorders.Width,
                height);            
        }

        #endregion //GetEditControlRect
	}

    #endregion //MultiDayAppointmentUIElement
}
