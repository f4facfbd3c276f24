namespace Infragistics.Win.UltraWinSchedule.DayView
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

	/// <summary>
	/// All Day appointment.
	/// </summary>
	public class AllDayEventUIElement : UIElement
	{
        #region Member Variables

        // Fonts
        internal static readonly System.String FONT_NAME = AppointmentUIElement.FONT_NAME;
        internal static readonly System.Int32 FONT_SIZE = AppointmentUIElement.FONT_SIZE;
        internal static readonly DefaultableBoolean FONT_BOLD = AppointmentUIElement.FONT_BOLD;
        internal static readonly DefaultableBoolean FONT_ITALIC = AppointmentUIElement.FONT_ITALIC;
        internal static readonly DefaultableBoolean FONT_UNDERLINE = AppointmentUIElement.FONT_UNDERLINE;
        internal static readonly DefaultableBoolean FONT_STRIKEOUT = AppointmentUIElement.FONT_STRIKEOUT;
        private int startDay;
        private int endDay;

        #endregion //Member Variables

        #region constructor

		/// <summary>
		/// Creates an AllDayEventUIElement object
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		/// <param name="allDayEvent">AllDayEvent Object</param>
		/// <param name="startDay">The startday this event appears on</param>
		/// <param name="endDay">the endday this event appears on</param>
		public AllDayEventUIElement(UIElement parent, Object allDayEvent, int startDay, int endDay) : base(parent)
		{			
			this.startDay = startDay;
			this.endDay = endDay;
			this.PrimaryContext = allDayEvent;
		}

        #endregion //constructor

        #region Properties

        /// <summary>
		/// Gets the clip children value for this element. We want to turn on clipping to clip the actual image within the bounds.
		/// </summary>
        protected override bool ClipChildren
        {
            get { return true; } 
        }

        #endregion //Properties

        #region Base class overrides

        /// <summary>
        /// Override DrawForeground so we don't draw the shadow
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
        }

        /// <summary>
        /// Specifies the border style to be drawn on this element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.Solid;
            }
        }

        /// <summary>
        /// Specifies which sides of the element border will be drawn.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                Border3DSide borderSide = Border3DSide.Top | Border3DSide.Bottom;

                // Only appointments get partial borders; any other all-day item (such as a
                // holiday) is always boxed on all four sides.
                if ( this.IsAppointment )
                {
                    Appointment appt = (Appointment)AllDayEvent;

                    // Add Left border
                    if ( appt.StartDateTime.Date == DayView.VisibleDays[StartDay].Date )
                    {
                        borderSide |= Border3DSide.Left;
                    }

                    // EndDay indexes VisibleDays, so it must lie within the visible range or this
                    // throws.
                    DateTime visibleEndDateTime = DayView.VisibleDays[EndDay].Date;

                    // Add Right border
                    if ( appt.EndDateTime.Date  == visibleEndDateTime || 
                        (appt.EndDateTime == appt.EndDateTime.Date &&
                        appt.EndDateTime.AddDays(-1) == visibleEndDateTime))
                    {
                        borderSide |= Border3DSide.Right;
                    }
                }
                else
                {
                    borderSide = Border3DSide.All;
                }

                return borderSide;
            }
        }

        /// <summary>
        /// Initializes the specified appearance data structure with the 
        /// attribute values of the element.
        /// </summary>
        /// <param name="appearance">Must specify the caller's appearance structure.</param>
        /// <param name="requestedProps">Must specify a reference to a combination of AppearancePropFlags to indicate which values are being requested. Must be non-zero on input and will be updated to only reflect which values have not been copied into the appearance structure.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // Resolve the appearance
            this.DayView.ResolveAllDayEventAppearance( this.AllDayEvent, ref appearance, ref requestedProps );
        }

        /// <summary>
		/// Overridden. Called when the element is double-clicked.
		/// </summary>
		/// <param name="adjustableArea">If true indicates the user clicked on an element which is marked as being in an 'adjustable' area, for example the border of a window being in the area where the default user behavior is to allow the mouse to resize the element</param>
		protected override void OnDoubleClick(bool adjustableArea)
		{
			base.OnDoubleClick (adjustableArea);

            // Non-appointment events never open the dialog; any in-place edit is committed first
            // so the dialog sees the edited values.
            if (this.IsAppointment && this.DayView.AutoAppointmentDialog)
            {
                this.DayView.InPlaceApptEditManager.EndCurrentEdit(true);
                this.DayView.CalendarInfo.DisplayAppointmentDialog((Appointment)this.AllDayEvent);
            }
		}

        /// <summary>
        /// Populates the ChildElements collection in the proper sequence.
        /// </summary>
        protected override void PositionChildElements()
        { 
			// Set the AllDayEvent rectangle to the height of the appointment text plus a fixed margin that we will use to define where the separating lines between AllDay events exist.
			Rect = new Rectangle( Rect.Location, new Size ( Rect.Width, 18 ) );

            Appointment appt;

            // Only appointments get child elements; for anything else the method returns before
            // the old children are cleared, so they stay as they were.
            if ( this.IsAppointment )
            {
                appt = (Appointment)AllDayEvent;
            }
            else
            {
                return;
            }

            this.ChildElements.Clear();

            // calendarTypeImage is dereferenced for its size with no null check, so every
            // appointment must carry one.
            Image calendarTypeImage = appt.calendarTypeImage;
            Image calendarPrivateImage = appt.calendarPrivateImage;

            int calendarTypeImageHeight = calendarTypeImage.Height;
            int calendarTypeImageWidth = calendarTypeImage.Width;

            int beginX = this.RectInsideBorders.X + 2;
            int beginY = this.RectInsideBorders.Y;

            int leftOffset = 2;
            int imageCol = 0;
            // With imageCol fixed at 0 the single image always sits at beginX, two pixels inside
            // the border.
            int imageLeft = beginX + imageCol * (calendarTypeImageWidth + 2);
            int imageTop = beginY;

            ImageUIElement image;
            // A private image replaces the type image; either way it is laid out with the type
            // image's size.
            if (calendarPrivateImage != null)
            {
                image = new ImageUIElement(this, calendarPrivateImage);
            }
            else
            {
                image = new ImageUIElement(this, calendarTypeImage);
            }
            image.Rect = new Rectangle(imageLeft, imageTop, calendarTypeImageWidth, calendarTypeImageHeight);
            this.ChildElements.Add(image);

            // The text starts after the image plus a 2-pixel gap, e.g. a 16-pixel image gives a
            // text offset of 2 + 16 + 2 = 20.
            leftOffset += calendarTypeImageWidth + 2;

            TextUIElement text = new TextUIElement(this, appt.calendarDescription);
            text.Rect = new Rectangle(new Point(RectInsideBorders.Left + leftOffset, beginY), new Size(RectInsideBorders.Width - leftOffset, RectInsideBorders.Height));
            this.ChildElements.Add(text);
        }

        #endregion //Base class overrides

        #region Properties
        internal UltraDayView DayView
		{
			// Valid only while the owning control is an UltraDayView; the cast throws otherwise.
			get { return (UltraDayView)this.Control; }
		}

        /// <summary>
        /// Sets or gets the Appointment on this UIElement
        /// </summary>
        internal Object AllDayEvent
        {
            get { return this.PrimaryContext; }
            set { this.PrimaryContext = value; }
        }

        /// <summary>
        /// Sets or gets the StartDay index this appointment appears on
        /// </summary>
        internal int StartDay
        {
            get { return startDay; }
            set { startDay = value; }
        }

        /// <summary>
        /// Sets or gets the EndDay index this appointment appears on
        /// </summary>
        internal int EndDay
        {
            get { return endDay; }
            set { endDay = value; }
        }

		/// <summary>
		/// Gets a rectangle defining the area that InPlaceEdit controls will be in.
		/// </summary>
        internal Rectangle InPlaceEditorBounds
        {
			get
			{
				Point	location = this.InPlaceEditorLocation;
				Size	size	 = this.InPlaceEditorSize;

				return new Rectangle ( location.X, location.Y, size.Width, size.Height );
            }
        }

		/// <summary>
		/// Gets the location of any embeddable editor which is displayed in the element.
		/// </summary>
		internal Point InPlaceEditorLocation
		{
			get
			{
                // The editor is inset 3 pixels from the left and 1 from the top so it sits inside
                // the drawn border.
                return new Point(this.RectInsideBorders.Left + 3, this.RectInsideBorders.Y + 1);
			}
		}

		/// <summary>
		/// Gets the size of any embeddable editor currently displayed in the element.
		/// </summary>
		internal Size InPlaceEditorSize
		{
			get
			{
                return new Size(this.RectInsideBorders.Width - 3, this.RectInsideBorders.Height - 1);
			}
		}


        internal bool IsAppointment
        {
            // Unlike IsHoliday, this also accepts subclasses of Appointment.
            get { return this.AllDayEvent is Appointment; }
        }

        internal bool IsHoliday
        {
            // Exact type test, so a subclass of Holiday does not count.
            get { return this.AllDayEvent.GetType() == typeof(Holiday); }
        }
        #endregion //Properties
    }
}
