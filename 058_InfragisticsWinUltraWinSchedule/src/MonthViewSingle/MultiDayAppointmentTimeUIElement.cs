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
    /// <summary>
    /// UIElement-derived class that is used for drawing time fields
    /// within the multiday Activity UIElement
    /// </summary>
    public class MultiDayAppointmentTimeUIElement : UIElement
    {
        #region Private Variables

        /// <summary>
        /// This defaults to start time. The one-argument constructor leaves it that way and does
        /// not set Rect.
        /// </summary>
        private bool isStartTime = true;

        #endregion // Private Variables

        #region Constructor
        /// <summary>
        /// Initializes a new <see cref="MultiDayAppointmentTimeUIElement"/>
        /// </summary>
        /// <param name="parent">The parent for this UIElement.</param>
		public MultiDayAppointmentTimeUIElement(UIElement parent) : base(parent) { }
        #endregion // Constructor

        #region Constructor

        /// <summary>
        /// Constructor to specify time to display (start or end)
        /// </summary>
        /// <param name="parent">The parent for this UIElement.</param>
        /// <param name="isStartTime">True to display the start time; false to display the end time.</param>
		public MultiDayAppointmentTimeUIElement(UIElement parent, bool isStartTime)
			: base(parent)
		{
			// Rect is computed here in the constructor, so Parent must already be a
			// MultiDayAppointmentUIElement with its Rect set, or the cast and the layout fail.
			this.isStartTime = isStartTime;

			{
				UltraMonthViewSingleBase monthView = (UltraMonthViewSingleBase)this.Control;

				int clockImageSize = monthView.GetClockImageSizeConst();
				int appPadding = monthView.GetAppointmentPaddingConst();
				MultiDayAppointmentUIElement appElem = (MultiDayAppointmentUIElement)base.Parent;

				// to determine proper with we need to measure the text
				//

				// first we need a measurement for the width of the text to be displayed...
				//
				int width = 0;
				Size expectedSize = new Size();

				// For the text styles, the width is the measured time string, formatted the same
				// way AddChildUIElements formats it. The clock style uses the clock image size.
				if (monthView.TimeDisplayStyle != TimeDisplayStyleEnum.Clock)
				{
					DateTime dateTime;

					// TimeDisplayStyle is set to text, so we need the width of the text
					//
					if (this.isStartTime)
					{
						dateTime = appElem.Appointment.StartDateTime;
					}
					else
					{
						dateTime = appElem.Appointment.EndDateTime;
					}

					if (monthView.TimeDisplayStyle == TimeDisplayStyleEnum.Time12Hour)
					{
						expectedSize = monthView.MeasureString(
							monthView.GetTimeWithAMPMDesignator(dateTime, true),
							this.Parent);
					}
					else if (monthView.TimeDisplayStyle == TimeDisplayStyleEnum.Time24Hour)
					{
						expectedSize = monthView.MeasureString(
							dateTime.ToString("HH:mm"),
							this.Parent);
					}
					else if (monthView.TimeDisplayStyle == TimeDisplayStyleEnum.UseSystemSetting)
					{
						expectedSize = monthView.MeasureString(
							UltraScheduleControlBase.GetFormattedAppointmentTime(
								appElem.Appointment,
								!this.isStartTime),
							this.Parent);
					}

					// If TimeDisplayStyle is none of the three text styles, expectedSize stays
					// empty and the width is 0.
					width = expectedSize.Width;
				}
				else
				{
					// TimeDisplayStyle is set to image, so we need the width of the image for proper spacing
					//
					width = clockImageSize;
				}

				// the height for the time ui element will be equal to height of the image plus padding
				// or height of the text plus padding, whichever is greater
				//
				int height = Math.Max(expectedSize.Height, clockImageSize);

				// now decide which side it should be positioned on...
				//
				int left = 0;
				// The start time hugs the left edge and the end time hugs the right edge, each
				// inset by half the padding.
				if (this.isStartTime)
				{
					left = appElem.RectInsideBorders.Left + (appPadding / 2);
				}
				else
				{
					left = appElem.RectInsideBorders.Right - width - (appPadding / 2);
				}

				int widthAdjusted = width + appPadding;
				int heightAdjusted = height + appPadding;

				// Both divisions are integer division before Ceiling, so Ceiling has no effect.
				// Example: a height of 21 with clock size 15 gives top + 10 - 7 + 1 = top + 4.
				int topAligned = appElem.RectInsideBorders.Top + 
					(int)(Math.Ceiling((double)(appElem.RectInsideBorders.Height / 2)) - Math.Ceiling((double)(clockImageSize / 2))) + 1;

				this.Rect = new Rectangle(
					left,
					topAligned,
					widthAdjusted,
					heightAdjusted);
			}
		}

        #endregion // Constructor

		#region DrawBackColor

		/// <summary>
        /// Overriden. Makes sure no background is drawn.
        /// </summary>
        /// <param name="drawParams"><see cref="UIElementDrawParams"/> to use for drawing</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // don't do anything because this is padding that
            // copies that background of the parent UIElement.
        }

        #endregion //DrawBackColor

		#region BorderStyle

		/// <summary>
        /// Gets the border style for this element. This is called by the base class during object construction.
        /// </summary>
        /// <returns>Overriden. Must return the desired border style for this element.</returns>
        public override Infragistics.Win.UIElementBorderStyle BorderStyle
        {
            get
            {
                return Infragistics.Win.UIElementBorderStyle.None;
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

		#region Cursor

		/// <summary>
		/// If an element returns a non-null cursor that cursor is used in lieu of the control's cursor.
		/// An element cursor is typically determined by the operation an element allows based on where the user has
		/// clicked.
		/// </summary>
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				UltraMonthViewSingleBase monthView = (UltraMonthViewSingleBase)this.Control;
				MultiDayAppointmentUIElement appElem = (MultiDayAppointmentUIElement)this.Parent;

				AppearanceData appData = new AppearanceData();
				AppearancePropFlags colorFlags = AppearancePropFlags.Cursor;  

				// Only the Cursor appearance property is resolved here. SizeAll is the fallback,
				// showing the time area as a move handle.
				monthView.ResolveAppointmentAppearance(appElem.Appointment, ref appData, ref colorFlags );

				if (appData.Cursor != null)
					return appData.Cursor;

				return Cursors.SizeAll;
			}
		}

		#endregion //Cursor

		#region AddChildUIElements

		private void AddChildUIElements()
        {
            UltraMonthViewSingleBase monthView = (UltraMonthViewSingleBase)this.Control;
            MultiDayAppointmentUIElement appElem = (MultiDayAppointmentUIElement)this.Parent;
            int appPadding = monthView.GetAppointmentPaddingConst();

            // child UIElements will either be the clock or the text
            //
            if (monthView.TimeDisplayStyle != TimeDisplayStyleEnum.Clock)
            {
                DateTime dateTime;
                // TimeDisplayStyle is set to text, so we will be displaying the time as text here
                //
                if (this.isStartTime)
                {
                    dateTime = appElem.Appointment.StartDateTime;
                }
                else
                {
                    dateTime = appElem.Appointment.EndDateTime;
                }

                string text = "";
                if (monthView.TimeDisplayStyle == TimeDisplayStyleEnum.Time12Hour)
                {
                    text = monthView.GetTimeWithAMPMDesignator(dateTime, true);
                }
                else if (monthView.TimeDisplayStyle == TimeDisplayStyleEnum.Time24Hour)
                {
                    text = dateTime.ToString("HH:mm");
                }
                else if (monthView.TimeDisplayStyle == TimeDisplayStyleEnum.UseSystemSetting)
                {
                    text = UltraScheduleControlBase.GetFormattedAppointmentTime(
                        appElem.Appointment, 
                        !this.isStartTime);
                }

                TextUIElement textUIElement = new TextUIElement(this, text);

				this.ChildElements.Add(textUIElement);

                // The measured size is not used. The text simply fills this element.
                Size expectedSize = monthView.MeasureString(text, Parent);

                textUIElement.Rect = this.RectInsideBorders;
            }
            else
            {
                // TimeDisplayStyle is set to image, so we will be displaying a clock icon here
                //
                int clockImageSize = monthView.GetClockImageSizeConst();

                Appointment app = appElem.Appointment;

                AppearanceData appData = new AppearanceData();
                AppearancePropFlags colorFlags = AppearancePropFlags.AllRender;  

                monthView.ResolveAppointmentAppearance(app, ref appData, ref colorFlags);

                DateTime appointmentTime;
                if (this.isStartTime)
                {
                    appointmentTime = app.StartDateTime;
                }
                else
                {
                    appointmentTime = app.EndDateTime;
                }

                // The clock face is drawn for the start or end time using the resolved appointment
                // appearance.
                ImageUIElement clockImageUIElement = new ImageUIElement(
                    this,
                    Clock.GetClockImage(appointmentTime, appData));

                this.ChildElements.Add(clockImageUIElement);
                clockImageUIElement.Rect = new Rectangle(
                    this.RectInsideBorders.Left,
                    this.RectInsideBorders.Top,
                    this.RectInsideBorders.Width,
                    this.RectInsideBorders.Height);
            }
        }

        #endregion //AddChildUIElements
    }
}
