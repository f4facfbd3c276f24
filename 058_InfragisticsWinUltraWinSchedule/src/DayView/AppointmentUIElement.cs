namespace Infragistics.Win.UltraWinSchedule.DayView
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// User-interface element that represents a calendar appointment in the calendar body. (Any appointments on day, time, week, and month views)
    /// </summary>
    public class AppointmentUIElement : UIElement
    {
        #region Private Variables

        // Fonts
        internal static readonly System.String FONT_NAME = "Tahoma";
        internal static readonly System.Int32 FONT_SIZE = 8;
        internal static readonly DefaultableBoolean FONT_BOLD = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean FONT_ITALIC = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean FONT_UNDERLINE = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean FONT_STRIKEOUT = DefaultableBoolean.False;

        // Margins
        internal static readonly int LEFT_MARGIN = TimeSlotUIElement.COLOR_BAR_WIDTH + 2;

        // Mouse state
        private bool appointmentTextFits;
        private Rectangle appointmentTextRect;

        // for double-click logic
        private MouseButtons        lastMouseDownButton;

        // Mouse adjustable area state
        private bool                operationIsResize;
        private bool                resizingFromBottom;
        #endregion //Private Variables

        #region Constructor
        /// <summary>
        /// Creates an instance of the AppointmentUIElement
        /// </summary>
        /// <param name="parent">Parent UIElement</param>
        /// <param name="appointment">The appointment object for this context</param>
        public AppointmentUIElement(UIElement parent, Appointment appointment) : base(parent)
        {
            this.PrimaryContext = appointment;
        }
        #endregion //Constructor

        #region Base Class Overrides
        /// <summary>
        /// Populates the ChildElements collection in the proper sequence.
        /// </summary>
        protected override void PositionChildElements()
        {
            this.ChildElements.Clear();

            // We want have to create an imageList that we can use to 'simulate' what a resized appointment image would look like.
            ImageList appointmentImages = new ImageList();

            // calendarTypeImage must be non-null because its size is read unconditionally.
            Image calendarTypeImage = this.Appointment.calendarTypeImage;
            Image calendarRecurringImage = this.Appointment.calendarRecurringImage;
            Image reminderSetImage = this.Appointment.calendarAlarmImage;
            Image containsNotesImage = this.Appointment.calendarDetailsImage;
            Image calendarPrivateImage = this.Appointment.calendarPrivateImage;

            int calendarTypeImageHeight = calendarTypeImage.Height;
            int calendarTypeImageWidth = calendarTypeImage.Width;

            // Add the images in the primary sequence
            if (calendarPrivateImage != null)
            {
                appointmentImages.Images.Add(calendarPrivateImage);
            }
            else
            {
                appointmentImages.Images.Add(calendarTypeImage);
                if (calendarRecurringImage != null)
                {
                    appointmentImages.Images.Add(calendarRecurringImage);
                }

                if (reminderSetImage != null)
                {
                    appointmentImages.Images.Add(reminderSetImage);
                }

                if (containsNotesImage != null)
                {
                    appointmentImages.Images.Add(containsNotesImage);
                }
            }

            //Figure out how to deal with multiple rows.
            int slotMinutes = 0;
            int apptMinutes = 0;
            GetVisibleApptAndSlotMinutes(out slotMinutes, out apptMinutes);

            // Rows are the number of whole time slots the visible part spans, e.g. slotMinutes 59
            // with a 30-minute interval gives (59 + 1) / 30 = 2 rows; a span shorter than one
            // interval gives 0 and the division below throws.
            int numberOfRows = (slotMinutes + 1) / (int)this.DayView.TimeSlotInterval;
            int appointmentTextSize = appointmentImages.Images.Count / numberOfRows;
            // Columns are the ceiling of images over rows, e.g. 4 images over 3 rows gives 1 + 1 =
            // 2 columns.
            int appointmentTextSizeRemainder = (appointmentImages.Images.Count % numberOfRows) == 0 ? 0 : 1;

            int numUIEImageColumns = appointmentTextSize + appointmentTextSizeRemainder;

            // Begin laying out the images.
            int beginX = this.RectInsideBorders.X + LEFT_MARGIN;
            int beginY = this.RectInsideBorders.Y + 2;

            int imageRow = 0;

            // Images fill row by row; the inner break stops mid-row once all are placed, so the
            // last row may be short.
            for (int imageIndex = 0; imageIndex < appointmentImages.Images.Count; )
            {
                for (int j = 0; j < numUIEImageColumns; j++)
                {
                    int imageLeft = beginX + j * (appointmentImages.ImageSize.Width + 2);
                    int imageTop = beginY + imageRow * (appointmentImages.ImageSize.Height + 2);
                    
                    ImageUIElement image = new ImageUIElement(this, appointmentImages.Images[imageIndex]);
                    // Each image is placed on an ImageSize grid but sized to the type image's
                    // size.
                    image.Rect = new Rectangle(imageLeft, imageTop, calendarTypeImageWidth, calendarTypeImageHeight);
                    this.ChildElements.Add(image);

                    imageIndex++;
                    if (imageIndex >= appointmentImages.Images.Count)
                        break;
                }
                imageRow++;
            }

            // Layout the appointment description, subject and location
            string description = this.Appointment.calendarDescription == null ? String.Empty : this.Appointment.calendarDescription;
            // The subject is dropped when the description already contains it, to avoid showing it
            // twice; a null Subject would throw here.
            string subject = description.IndexOf(this.Appointment.Subject) != -1 ? String.Empty : this.Appointment.Subject;
            string location = this.Appointment.calendarLocation == null ? String.Empty : this.Appointment.calendarLocation;
            StringBuilder textToDisplayBuilder = new StringBuilder();
            bool textAdded = false;
            string separator;

            int linesAdded = 0;

            // Only one row is available, so put the subject on the same line as the description.
            if ( numberOfRows == 1 && description != String.Empty && subject != String.Empty )
            { 
                description = description + " - " + subject;
                subject = String.Empty;
            }

            if ( description != String.Empty )
            {
                textToDisplayBuilder.Append(description);
                linesAdded ++;
                textAdded = true;
            }

            // Each part is added only while rows remain, so with one row only the description line
            // shows.
            if ( subject != String.Empty && linesAdded < numberOfRows )
            {
                separator = textAdded ? "\n" : String.Empty;
                textToDisplayBuilder.Append(separator);
                textToDisplayBuilder.Append(subject);
                linesAdded ++;
                textAdded = true;
            }

            if ( location != String.Empty && linesAdded < numberOfRows )
            {
                separator = textAdded ? "\n" : String.Empty;
                textToDisplayBuilder.Append(separator);
                textToDisplayBuilder.Append(location);
            }

            // Text begins after the color bar margin and all image columns, each image counting
            // its width plus a 2-pixel gap.
            int left = LEFT_MARGIN + numUIEImageColumns * (calendarTypeImageWidth + 2);
            int textLeft = RectInsideBorders.X + left;
            int textTop = RectInsideBorders.Y + 2;
            // The text gets a 2-pixel margin at top and bottom.
            int textHeight = RectInsideBorders.Height - 2 * 2;
            int textWidth = RectInsideBorders.Width - left;

            Rectangle textRect = new Rectangle(textLeft, textTop, textWidth, textHeight);

            TextUIElement text = new TextUIElement(this, textToDisplayBuilder.ToString());
            text.Rect = textRect;
            text.MultiLine = true;
            text.WrapText = true;

            this.ChildElements.Add(text);
        }

        /// <summary>
        /// Gets the clip children value for this element. We want to set this to true to clip the appointment
        /// to the correct dimensions.
        /// </summary>
        protected override bool ClipChildren
        {
            get { return true; } 
        }

        /// <summary>
        /// Override so when are properly positioning and resizing our AppointmentSelectedUIElement.
        /// </summary>
        /// <param name="drawParams">Contains drawing parameters</param>
        protected override void DrawBorders( ref UIElementDrawParams drawParams )
        {
        }

        /// <summary>
        /// Initializes the specified appearance data structure with the 
        /// attribute values of the element.
        /// </summary>
        /// <param name="appearance">Must specify the caller's appearance structure.</param>
        /// <param name="requestedProps">Must specify a reference to a combination of AppearancePropFlags to indicate which values are being requested. Must be non-zero on input and will be updated to only reflect which values have not been copied into the appearance structure.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            this.DayView.ResolveAppointmentAppearance(this.Appointment, ref appearance, ref requestedProps);				
            base.InitAppearance (ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Called when the this element is to draw the 'foreground' portion of the element's image.
        /// </summary>
        /// <param name="drawParams">Contains drawing parameters</param>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {

            Pen drawPen = drawParams.GetPen(DrawCache.PenType.Solid, SystemColors.ControlDarkDark);

            Rectangle outlineRect = this.RectInsideBorders;
            outlineRect.X = outlineRect.X+1;
            // The bar spans the color bar width minus 1, starting one pixel inside the left
            // border.
            outlineRect.Width = TimeSlotUIElement.COLOR_BAR_WIDTH-1;

            // The idle background is inset one pixel at the top so the outline edge stays visible.
            Rectangle idleTimeRect = outlineRect;
            idleTimeRect.Y++;
            idleTimeRect.Height--;

            SolidBrush solidBrush = drawParams.CreateSolidBrush(this.DayView.IdleTimeBarColor);
            drawParams.Graphics.FillRectangle(solidBrush, idleTimeRect);
            solidBrush.Dispose();

            int slotMinutes, apptMinutes;
            GetVisibleApptAndSlotMinutes(out slotMinutes, out apptMinutes);

            // Zero visible minutes draws only a small triangle at the top of the bar instead of a
            // filled bar.
            if (apptMinutes == 0)
            {
                Point[] points = new Point[]{
                    new Point(outlineRect.X-1, outlineRect.Y),
                    new Point(outlineRect.Right, outlineRect.Y),
                    new Point(outlineRect.Right, outlineRect.Y + 6)};

                SolidBrush brush = drawParams.CreateSolidBrush(this.Appointment.BarColor);

                drawParams.Graphics.FillPolygon(brush, points);
                drawParams.Graphics.DrawPolygon(drawPen, points);

                brush.Dispose();
            }
            else
            {
                // When the appointment fills every visible slot (apptMinutes equals slotMinutes,
                // which already has 1 subtracted), the bar covers the full height; otherwise it is
                // scaled to the visible fraction.
                if (apptMinutes != slotMinutes - 1)
                {
                    float percent = 0f;
                    // Percentage (in mins) of appt that is visible
                    if (apptMinutes > slotMinutes)
                    {
                        percent = 1.0f;
                    }
                    else
                    {
                        // For example 45 visible minutes in a 59-minute span gives a bar about 76%
                        // of the height.
                        percent = (float)apptMinutes / (float)slotMinutes;
                    }

                    // The bar moves down by the appointment's offset into its first slot; if that
                    // pushes it past the bottom it is shifted back up to end at the bottom.
                    outlineRect.Y += this.GetPixelOffsetIntoTimeSlot();
                    outlineRect.Height = Convert.ToInt32(outlineRect.Height * percent);

                    if (outlineRect.Y + outlineRect.Height > RectInsideBorders.Bottom)
                        outlineRect.Y = RectInsideBorders.Bottom - outlineRect.Height;
                }

                // draw background
                Brush clrBrush;
                // A hashed bar uses white diagonals over the bar color.
                if (this.Appointment.useHashedBar)
                {
                    clrBrush = new HatchBrush(HatchStyle.BackwardDiagonal, Color.White, this.Appointment.BarColor);
                }
                else
                {
                    clrBrush = new SolidBrush(this.Appointment.BarColor);
                }
                drawParams.Graphics.FillRectangle(clrBrush, outlineRect);
                clrBrush.Dispose();

                // draw box across the top indicating appt.color
                SolidBrush apptClrBrush = new SolidBrush(this.Appointment.AppointmentColor);
                // A 3-pixel strip in the appointment color is drawn on top of the left edge.
                Rectangle apptRect = new Rectangle(RectInsideBorders.Left, RectInsideBorders.Top, 3, RectInsideBorders.Height);
                drawParams.Graphics.FillRectangle(apptClrBrush, apptRect);
                apptClrBrush.Dispose();
            }

        }

        /// <summary>
        /// Overridden to handle mouse enter processing. This method is called as a result of the mouse moving over the element.
        /// </summary>
        protected override void OnMouseEnter()
        {
            base.OnMouseEnter();
        }

        /// <summary>
        /// Overriden to handle mouse leave processing.
        /// </summary>
        protected override void OnMouseLeave()
        {
            base.OnMouseLeave();

            // The tooltip is hidden only when the text did not fit, the case where one is shown.
            if (!this.AppointmentTextFits)
            {
                this.DayView.HideAppointmentToolTip();
            }
        }

        /// <summary>
        /// Called when the element is double-clicked.
        /// </summary>
        /// <param name="adjustableArea">If true indicates the user clicked on an element which is marked as being in an 'adjustable' area, for example the border of a window being in the area where the default user behavior is to allow the mouse to resize the element</param>
        protected override void OnDoubleClick(bool adjustableArea)
        {
            base.OnDoubleClick(adjustableArea);

            // Only a left-button double-click opens the dialog; lastMouseDownButton is recorded in
            // OnMouseDown.
            if (this.DayView.AutoAppointmentDialog && 
                this.lastMouseDownButton == MouseButtons.Left)
            {
                this.DayView.InPlaceApptEditManager.EndCurrentEdit(true);
                this.DayView.CalendarInfo.DisplayAppointmentDialog(this.Appointment);
            }
        }

        /// <summary>
        /// Called when the mouse goes down on the element. Derived UIElements should override this method, handle mouse down
        /// events, and determine how to proceed with dragging before calling the base class. If <b>captureMouseForElement</b> is
        /// not set to a UIElement then mouse events will no longer be sent to this element until the mouse goes up. If some condition
        /// is met where mouse processing should continue then simply return false to stop processing the mouse.
        /// </summary>
        /// <param name="e">MouseEventArgs instance that describes the mouse event</param>
        /// <param name="adjustableArea">If true indicates the user clicked in an area where mouse activation would allow the end user to resize this element</param>
        /// <param name="captureMouseForElement">If set to a UIElement then mouse events will be sent to the indicated UIElement regardless of whether the mouse is directly over it.</param>
        /// <returns>A boolean value determining whether any further mouse event processing should be performed.<b>True</b> indicates that the UI element was affected by the event and no further processing should be performed. <b>False</b> indicates that no further changes were made and that subsequent processing can continue.</returns>
        protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
            // If adjustableArea is true then the user clicked within a sizable area of the box and wishes to resize.
            // For this object we hardcode this assumption as it's sizeable from top and bottom.
            this.operationIsResize = this.PointInAdjustableArea( new Point( e.X, e.Y ), out this.resizingFromBottom );

            bool result = base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

            this.lastMouseDownButton = e.Button;

            return result;
        }

        /// <summary>
        /// Called when the mouse goes up on the element. Derived UIElements should override this method, handle mouse up
        /// events, and determine whether to continue processing or reset the mouse capture.
        /// </summary>
        /// <param name="e">MouseEventArgs instance that describes the mouse event</param>
        /// <returns>A boolean value determining whether any further mouse event processing should be performed.<b>True</b> indicates that the UI element was affected by the event and no further processing should be performed. <b>False</b> indicates that no further changes were made and that subsequent processing can continue.</returns>
        protected override bool OnMouseUp( MouseEventArgs e )
        {
            this.Appointment.OnMouseUp( this, e );

            return base.OnMouseUp( e );
        }
        #endregion //Base Class Overrides

        #region Properties
        /// <summary>
        /// Gets or sets the cursor that should be displayed when the mouse is hovering over the element.
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                // Locked appointments show the default cursor and never offer resize or move
                // cursors.
                if (this.Appointment.Locked)
                {
                    return base.Cursor;
                }

                // The cursor is tested against the live mouse position converted to the control's
                // client coordinates.
                Point ptMouse = ((Control)this.DayView).PointToClient(Cursor.Position);
				bool  pointInLower = false;

                if (this.PointInAdjustableArea(ptMouse, out pointInLower))
                {
                    return Cursors.SizeNS;
                }
                else if (this.PointInColorBar(ptMouse))
                {
                    return Cursors.SizeAll;
                }

                return base.Cursor;

            }
        }

		/// <summary>
		/// Called when an element is dragged or double-clicked; used to determine which object (if any) will be sent to the control's Click events.
		/// Note that only elements which have a non-NULL FocusItem property are eligible.
		/// </summary>
        public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
                // During a resize the selected item is a time slot next to the dragged edge, not
                // the appointment.
                if (this.operationIsResize)
                {
                    // Get the timeslot at the value of which end we're resizing from
                    // (one pixel in from the actual border)
                    TimeSlotUIElement timeSlotItem;
                    if (resizingFromBottom)
                    {
                        // The probe point lies 3 pixels inside the edge so it falls in the slot
                        // the edge belongs to, not the neighbouring one.
                        timeSlotItem = this.DayView.TimeSlotNearestPoint(new Point(RectInsideBorders.X + 3, RectInsideBorders.Bottom - 3), true);
                    }
                    else
                    {
                        timeSlotItem = this.DayView.TimeSlotNearestPoint(new Point(RectInsideBorders.X + 3, RectInsideBorders.Y + 3), true);
                    }
                    
                    // If the item is null or not a timeSlotItem, then don't resize the appointment
                    if (timeSlotItem == null)
                    {
                        return null;
                    }

                    // Note that we didn't drag and call StartDrag, since we are actually resizing and not dragging
                    this.DayView.AppointmentResizeData.StartResize(resizingFromBottom, this.Appointment, timeSlotItem.OverallPosition);
                    return new SelectableTimeSlot(this.DayView, timeSlotItem.StartDateTime, timeSlotItem.EndDateTime, SelectableTimeSlotType.AppointmentResizing, timeSlotItem.OverallPosition);
                }
                else
                {
                    // Otherwise return the appointment as a selected item
				    return this.Appointment;
                }
			}
		}
        #endregion //Properties

        #region Private Methods

        private void GetVisibleApptAndSlotMinutes(out int slotMinutes, out int apptMinutes)
        {
            // The parent must carry a DateTime context: the day this element is drawn on.
            DateTime thisDate = (DateTime)this.Parent.GetContext(typeof(DateTime));

            // Slot indexes are clamped to the visible range, so only the on-screen part of the
            // appointment is measured.
            int firstIndex = Math.Max(this.DayView.GetStartingTimeSlotIndexForAppointmentOnDate(this.Appointment, thisDate), this.DayView.FirstVisibleTimeSlotIndex);
            int lastIndex = Math.Min(this.DayView.GetEndingTimeSlotIndexForAppointmentOnDate(this.Appointment, thisDate), this.DayView.LastVisibleTimeSlotIndex);

            DateTime firstTime = this.DayView.GetStartingDateTimeForAppointmentOnDay(this.Appointment, thisDate);
            // Times are clamped to the clamped slots' boundaries on this date.
            if (firstTime < this.DayView.TimeSlots[firstIndex].GetStartDateTimeOnDate(thisDate))
                firstTime = this.DayView.TimeSlots[firstIndex].GetStartDateTimeOnDate(thisDate);

            DateTime lastTime = this.DayView.GetEndingDateTimeForAppointmentOnDay(this.Appointment, thisDate);
            if (lastTime > this.DayView.TimeSlots[lastIndex].GetEndDateTimeOnDate(thisDate))
                lastTime = this.DayView.TimeSlots[lastIndex].GetEndDateTimeOnDate(thisDate);

            TimeSpan visibleSpan = lastTime - firstTime;
            apptMinutes = Convert.ToInt32(visibleSpan.TotalMinutes);

            //Subtract 1 to make apptRect and slotRect overlap correctly
            slotMinutes = ((lastIndex - firstIndex) + 1) * (int)this.DayView.TimeSlotInterval - 1;

        }

        private int GetPixelOffsetIntoTimeSlot()
        {
            // The offset applies only on the appointment's start day; on later days it starts at
            // the top of its slot.
            int timeSlotIndex = this.DayView.TimeSlots.GetTimeSlotFromTime(this.Appointment.StartDateTime);
            DateTime startTimeSlot = new DateTime(this.Appointment.StartDateTime.Year, this.Appointment.StartDateTime.Month, this.Appointment.StartDateTime.Day, this.DayView.TimeSlots[timeSlotIndex].StartTime.Hour, this.DayView.TimeSlots[timeSlotIndex].StartTime.Minute, 0);            
                
            TimeSpan offset = new TimeSpan(0L);

            if ( this.Appointment.StartDateTime.Date == (DateTime)this.Parent.GetContext(typeof( DateTime ) ))
            {
                offset = this.Appointment.StartDateTime - startTimeSlot;
            }

            // Minutes are converted to slots, then pixels, e.g. 15 minutes into a 30-minute slot
            // with 20-pixel slots gives 10.
            float convertedTimeSlotMinutes = (float)offset.TotalMinutes / (int)this.DayView.TimeSlotInterval;

            return Convert.ToInt32(convertedTimeSlotMinutes * this.DayView.TimeSlotHeight);
        }

        private void MeasureAppointmentText(string apptText, System.Drawing.Rectangle availableRect)
        {
            System.Drawing.SizeF size = new System.Drawing.SizeF();
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.AllRenderAndCursor;
            bool cleanupFont;

            Graphics graphics = DrawUtility.CreateReferenceGraphics(this.DayView);

            // Resolve the appearance
            this.DayView.ResolveAppointmentAppearance(this.Appointment, ref appearance, ref requestedProps);

            // A font created from the appearance is disposed afterwards; the control's own font is
            // used in its place and never disposed.
            System.Drawing.Font font = appearance.CreateFont(this.DayView.Font);
            if (font == null)
            {
                // The appearance doesn't have a font so we'll use the control's font
                font = this.DayView.Font;
                cleanupFont = false;
            }
            else
            {
                cleanupFont = true;
            }
            
            size = graphics.MeasureString(apptText, font, availableRect.Width);

            // Text fits when the wrapped height at the available width is no taller than the
            // available height.
            this.appointmentTextFits = (Convert.ToInt32(size.Height) <= availableRect.Height);

            // if it doesn't fit, set the rect for the tooltip window
            if (!this.AppointmentTextFits)
            {
                // When it doesn't fit, the tooltip rect is remeasured at a width widened by the
                // color bar plus 5 pixels.
                int width = (this.RectInsideBorders.Width + (TimeSlotUIElement.COLOR_BAR_WIDTH + 5));
                size = graphics.MeasureString(apptText, font, width);
            
                this.appointmentTextRect = this.RectInsideBorders;

                this.appointmentTextRect.X = this.appointmentTextRect.X + TimeSlotUIElement.COLOR_BAR_WIDTH;
                this.appointmentTextRect.Width  = width;
                this.appointmentTextRect.Height = Convert.ToInt32(size.Height);
            }

            graphics.Dispose();
            if (cleanupFont)
            {
                font.Dispose();
            }
        }

        /// <summary>
		/// Determines if the specified point is in the adjustable area of the element.
		/// </summary>
		/// <param name="mouseLoc">Location in global coordinates which is to be tested.</param>
		/// <param name="pointInLowerAdjustableArea">Returns true if specified point is in the lower adjustable area of the AppointmentUIElement.</param>
		/// <returns>True if specified point is in adjustable area.</returns>
		private bool PointInAdjustableArea(Point mouseLoc, out bool pointInLowerAdjustableArea)
		{
            Rectangle upperAdjustableArea = this.RectInsideBorders;
            upperAdjustableArea.X += TimeSlotUIElement.COLOR_BAR_WIDTH; // don't resize from the left edge
            upperAdjustableArea.Width -= TimeSlotUIElement.COLOR_BAR_WIDTH; // don't resize from the right edge
            // Each grip band is 8 pixels tall, centred on the top or bottom edge, so it reaches 4
            // pixels outside the element.
            upperAdjustableArea.Offset(0, -4);
            upperAdjustableArea.Height = 8;

            Rectangle lowerAdjustableArea = this.RectInsideBorders;
            lowerAdjustableArea.X += TimeSlotUIElement.COLOR_BAR_WIDTH;  // don't resize from the left edge
            lowerAdjustableArea.Width -= TimeSlotUIElement.COLOR_BAR_WIDTH; // don't resize from the right edge
            lowerAdjustableArea.Offset(0, lowerAdjustableArea.Height-4);
            lowerAdjustableArea.Height = 8;

            // When the bands overlap on a short appointment, a point in both counts as the lower
            // band.
            pointInLowerAdjustableArea = lowerAdjustableArea.Contains(mouseLoc);

			return upperAdjustableArea.Contains(mouseLoc) || 
                   lowerAdjustableArea.Contains(mouseLoc);

		}

        /// <summary>
        /// Determines if the specified point is within the area containing the 
        /// colored bar
        /// </summary>
        internal bool PointInColorBar(Point point) 
        {
            Rectangle  boundingArea = this.RectInsideBorders;

            // The color bar area covers the bar plus its 2-pixel margin; PointInBodyArea covers
            // the rest.
            boundingArea.Width = AppointmentUIElement.LEFT_MARGIN;

            return boundingArea.Contains(point);
        }

        /// <summary>
        /// Determines if the specified point is within the area containing the 
        /// body of the appointment element.
        /// </summary>
        internal bool PointInBodyArea(Point point)
        {
            Rectangle  boundingArea = this.RectInsideBorders;

            boundingArea.X     += AppointmentUIElement.LEFT_MARGIN;
            boundingArea.Width -= AppointmentUIElement.LEFT_MARGIN;

            return boundingArea.Contains(point);
        }
        #endregion //Private Methods

        #region Properties

		internal UltraDayView DayView
		{
			get { return (UltraDayView)this.Control; }
		}

        internal Appointment Appointment
        {
            get { return (Appointment)this.PrimaryContext; }
            set { this.PrimaryContext = value; }
        }

        internal bool AppointmentTextFits
        {
            get { return appointmentTextFits; }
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
                return new Point(this.RectInsideBorders.Left + AppointmentUIElement.LEFT_MARGIN, this.RectInsideBorders.Y + 1);
			}
		}

		/// <summary>
		/// Gets the size of any embeddable editor currently displayed in the element.
		/// </summary>
		internal Size InPlaceEditorSize
		{
			get
			{
                // The width removes the color bar and its 2-pixel margin to match the editor's
                // left offset.
                return new Size(this.RectInsideBorders.Width - (TimeSlotUIElement.COLOR_BAR_WIDTH + 2), this.RectInsideBorders.Height - 1);
			}
		}

        #endregion //Properties
    }
}
