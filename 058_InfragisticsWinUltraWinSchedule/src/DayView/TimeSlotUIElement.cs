using System;
using System.Drawing;
using System.Windows.Forms;
using Act.Shared.Diagnostics;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
    /// <summary>
    /// The drawing element for a <see cref="UltraDayView"/> time slot.
    /// </summary>
    /// <remarks>
    /// <para class="note"><b>Note:</b> For more information on ui element objects, see <see cref="UIElement"/>.</para>
    /// </remarks>
    public class TimeSlotUIElement : UIElement
    {
        /// <summary>
        /// Width in pixels of the colour bar at the left of each slot. The top and bottom lines
        /// start just past it, and the bar fill is one pixel narrower than this value, so with 1
        /// the fill rectangle has zero width and only the all-day portion can show.
        /// </summary>
        internal static readonly int COLOR_BAR_WIDTH = 1;

        #region Private Members

        private int timeSlotIndex = 0;
        private bool isFirstTimeSlot = false;
        private bool inFirstVisibleDay = false;
        /// <summary>
        /// Colour of the one-pixel line that marks the current time inside today's slot.
        /// </summary>
        private Color CurrentTimeColor = Color.FromArgb(0, 177, 158);
        /// <summary>
        /// Remembered from the last mouse down so that a double click opens the appointment dialog
        /// only when the left button was used.
        /// </summary>
        private MouseButtons lastMouseDownButton = System.Windows.Forms.MouseButtons.None;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Creates an instance of a <see cref="TimeSlotUIElement"/>.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="timeSlotIndex"></param>
        /// <param name="isFirstTimeSlot"></param>
        /// <param name="inFirstVisibleDay"></param>
        public TimeSlotUIElement(UIElement parent, int timeSlotIndex, bool isFirstTimeSlot, bool inFirstVisibleDay) : base(parent)
        {
            this.timeSlotIndex = timeSlotIndex;
            this.isFirstTimeSlot = isFirstTimeSlot;
            this.inFirstVisibleDay = inFirstVisibleDay;

            // The slot index must be valid for DayView.TimeSlots, otherwise the indexer fails here
            // while the element is being built.
            this.PrimaryContext = this.DayView.TimeSlots[timeSlotIndex];
        }

        #endregion Constructor

        #region DrawImageBackground

        /// <summary>
        /// Called to draw the background image.
        /// </summary>
        /// <param name="drawParams">Contains information necessary for drawing.</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            // The background image is drawn only when InitAppearance gives nothing back. Every
            // branch of InitAppearance clears the ImageBackground flag, so this base call normally
            // does not run.
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.ImageBackground;
            this.InitAppearance(ref appearance, ref flags);
            if ( flags == 0 )
				base.DrawImageBackground(ref drawParams);
		}

		#endregion DrawImageBackground

		#region DrawBorders
		
		/// <summary>
        /// Called to draw the borders.
        /// </summary>
        /// <param name="drawParams">Contains information necessary for drawing.</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            //Do nothing
        }

        #endregion DrawBorders

        #region InitAppearance

        /// <summary>
        /// Initializes an AppearanceData object and sets the flags to unresolved.
        /// </summary>
        /// <param name="appearance">The appearance which is to be initialized.</param>
        /// <param name="requestedProps">The requested properties which are already set.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Selection takes priority over the working-hour colours. Each branch merges the
            // slot's appearance first, then the control's, then applies defaults, and only then
            // merges the general Appearance, so the defaults win over it for back colour and
            // gradient.
            if ( this.IsSelected )
            {
				// First check the UltraDayView
                //
                if ( this.DayView.HasSelectedTimeSlotAppearance )
                    this.DayView.SelectedTimeSlotAppearance.MergeData(ref appearance, ref requestedProps);

				// Now the TimeSlot object
                //
                if ( this.TimeSlot.HasSelectedAppearance )
                    this.TimeSlot.SelectedAppearance.MergeData(ref appearance, ref requestedProps);

                // These flags still have not been set, set some defaults
                //
                if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
                {
                    appearance.BackColor = Color.MidnightBlue;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }
                if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) )
                {
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }
                if ( ( requestedProps & AppearancePropFlags.ImageBackground ) != 0 )
                {
                    requestedProps &= ~AppearancePropFlags.ImageBackground;
                }

				// Now check the main appearance which is on every calendar
                //
				if ( this.DayView.HasAppearance )
					this.DayView.Appearance.MergeData(ref appearance, ref requestedProps);
            }
            else
            {
				// Is this within the working hours?
                // This determines whether the work hour or non-work hour appearance is merged
                //
                DateTime time = new DateTime(1,1,1,this.TimeSlot.StartTime.Hour,this.TimeSlot.StartTime.Minute,0);
                // Use the date of the current visible day
                //
                DateTime dt = (DateTime)((DayUIElement)this.Parent).GetContext(typeof(DateTime));
                // Check the IsWorkDay flag on the DayOfWeek object
                //
				DayOfWeek dayOfWeek = this.DayView.CalendarInfo.DaysOfWeek[dt.DayOfWeek];
				// Use the same date part for all the compared times
				DateTime workDayPerDayStartTime = new DateTime( 1, 1, 1, dayOfWeek.WorkDayStartTime.Hour, dayOfWeek.WorkDayStartTime.Minute, 0 );
				// A minute is taken off the work-day end so that a slot starting exactly at the
				// end time counts as non-work. For example, with an end of 17:00 the last work
				// slot is one that starts at 16:59 or earlier, and the 17:00 slot is non-work.
				DateTime workDayPerDayEndTime = new DateTime( 1, 1, 1, ( dayOfWeek.WorkDayEndTime.AddMinutes( -1 ) ).Hour, ( dayOfWeek.WorkDayEndTime.AddMinutes(-1) ).Minute, 0 );
                // When the day is not a work day, every slot on it uses the non-working appearance
                // whatever the time.
                bool isWorkHour = ( !dayOfWeek.IsWorkDay ? false : ( time >= workDayPerDayStartTime && time <= workDayPerDayEndTime ) ? true : false );
                if ( isWorkHour )
                {
                    // First check the work hour appearance on the timeslot object
                    //
                    if ( this.TimeSlot.HasWorkingHourAppearance )
                        this.TimeSlot.WorkingHourAppearance.MergeData(ref appearance, ref requestedProps);

                    // If still not found, check the work hour appearance on the UltraDayView
                    //
                    if ( this.DayView.HasWorkingHourTimeSlotAppearance )
                        this.DayView.WorkingHourTimeSlotAppearance.MergeData(ref appearance, ref requestedProps);

                    // These flags still have not been set, set some defaults
                    //
                    if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
                    {
                        appearance.BackColor = Color.FromArgb( 255, 255, 191 );
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) )
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                    if ( ( requestedProps & AppearancePropFlags.ImageBackground ) != 0 )
                    {
                        requestedProps &= ~AppearancePropFlags.ImageBackground;
                    }

                    // Now check the work hour appearance which is on every calendar
                    //
                    if ( this.DayView.HasAppearance )
                        this.DayView.Appearance.MergeData(ref appearance, ref requestedProps);
                }
                else
                {
                    // First check the non work hour appearance on the timeslot object
                    //
                    if ( this.TimeSlot.HasNonWorkingHourAppearance )
                        this.TimeSlot.NonWorkingHourAppearance.MergeData(ref appearance, ref requestedProps);

                    // If still not found, check the non work hour appearance on the UltraDayView
                    //
                    if ( this.DayView.HasNonWorkingHourTimeSlotAppearance )
                        this.DayView.NonWorkingHourTimeSlotAppearance.MergeData(ref appearance, ref requestedProps);

                    // These flags still have not been set, set some defaults
                    //
                    if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
                    {
                        appearance.BackColor = Color.FromArgb( 181, 181, 0 );
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) )
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                    if ( ( requestedProps & AppearancePropFlags.ImageBackground ) != 0 )
                    {
                        requestedProps &= ~AppearancePropFlags.ImageBackground;
                    }

                    // Now check the non work hour appearance which is on every calendar
                    //
                    if ( this.DayView.HasAppearance )
                        this.DayView.Appearance.MergeData(ref appearance, ref requestedProps);
                }
            }

            // Now merge in the base class behavior which will merge in any properties
            // specified on the control itself
            //
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region DrawForeground

        /// <summary>
        /// Called to draw the foreground.
        /// </summary>
        /// <param name="drawParams">Contains information necessary for drawing.</param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            // Color.Empty means no border colour was resolved, and the lines below then fall back
            // to the system ControlDark pens.
            Color timeSlotBorderColor = Color.Empty;
            Pen controlDarkPen, controlDarkDarkPen, colorPen;
            controlDarkPen = controlDarkDarkPen = colorPen = null;
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.BorderColor;
            this.InitAppearance(ref appearance, ref flags);
            if ( appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
            {
                timeSlotBorderColor = appearance.BorderColor;
                colorPen = drawParams.GetPen( DrawCache.PenType.Control, timeSlotBorderColor);
            }
            controlDarkPen = drawParams.GetPen(DrawCache.PenType.ControlDark, SystemColors.ControlDark);
            controlDarkDarkPen = drawParams.GetPen(DrawCache.PenType.ControlDarkDark, SystemColors.ControlDarkDark);

            // Draw the line at the top and bottom of the time slot rectangle
            //
            if ( timeSlotBorderColor != Color.Empty )
                drawParams.Graphics.DrawLine(colorPen, new Point(this.RectInsideBorders.Left + COLOR_BAR_WIDTH + 1, this.RectInsideBorders.Top - 1), new Point(this.RectInsideBorders.Right - 1, this.RectInsideBorders.Top - 1));
            else
                drawParams.Graphics.DrawLine(controlDarkPen, new Point(this.RectInsideBorders.Left + COLOR_BAR_WIDTH + 1, this.RectInsideBorders.Top - 1), new Point(this.RectInsideBorders.Right - 1, this.RectInsideBorders.Top - 1));
            // This bottom line is drawn at Bottom - 1, inside the rectangle, while the top line
            // sits one pixel above RectInsideBorders.
            if ( timeSlotBorderColor != Color.Empty )
                drawParams.Graphics.DrawLine(colorPen, new Point(this.RectInsideBorders.Left + COLOR_BAR_WIDTH + 1, this.RectInsideBorders.Bottom - 1), new Point(this.RectInsideBorders.Right - 1, this.RectInsideBorders.Bottom - 1));
            else
                drawParams.Graphics.DrawLine(controlDarkPen, new Point(this.RectInsideBorders.Left + COLOR_BAR_WIDTH + 1, this.RectInsideBorders.Bottom - 1), new Point(this.RectInsideBorders.Right - 1, this.RectInsideBorders.Bottom - 1));

            // Draw the line at the left of the time slot rectangle. A lighter line is drawn if the time slot element is in the first visible day
            //
            if ( this.InFirstVisibleDay )
                drawParams.Graphics.DrawLine(controlDarkPen, new Point(this.RectInsideBorders.Left, this.RectInsideBorders.Top), new Point(this.RectInsideBorders.Left, this.RectInsideBorders.Bottom));
            else if ( timeSlotBorderColor != Color.Empty )
                drawParams.Graphics.DrawLine(colorPen, new Point(this.RectInsideBorders.Left, this.RectInsideBorders.Top), new Point(this.RectInsideBorders.Left, this.RectInsideBorders.Bottom));
            else
                drawParams.Graphics.DrawLine(controlDarkDarkPen, new Point(this.RectInsideBorders.Left, this.RectInsideBorders.Top), new Point(this.RectInsideBorders.Left, this.RectInsideBorders.Bottom));

			// Now do stuff with the color bar
            //
            // Adjust the rectangle
            Rectangle colorBarRect = this.RectInsideBorders;
			// The colour bar starts one pixel right of the left edge so that the vertical border
			// line drawn above stays visible.
			colorBarRect.X = colorBarRect.X + 1;
			colorBarRect.Width = COLOR_BAR_WIDTH - 1;

			// Fill the color bar with the idle time color
			Brush brush = drawParams.CreateSolidBrush( this.DayView.IdleTimeBarColor );
			drawParams.Graphics.FillRectangle(brush, colorBarRect);
			brush.Dispose();

            // See if the time slot falls within an all day appt and this color coding is
            // the first time slot is to be drawn
            //
            int startPortion = 0, endPortion = 0;
            // The blue overlay covers only the part of the slot that timed appointments shown in
            // the all-day area actually occupy, measured in pixels from the top of the slot.
            if ( this.GetPortionOfTimeSlotUsedByAllDayEvents( ref startPortion, ref endPortion ) )
            {
                colorBarRect.Y += startPortion;
                // The end pixel is inclusive, which is why one is added. For example, a start of 0
                // and an end of 14 give a height of 15.
                colorBarRect.Height = ( endPortion - startPortion ) + 1;
                Brush blueBrush = drawParams.CreateSolidBrush(Color.Blue);
                drawParams.Graphics.FillRectangle(blueBrush, colorBarRect);
                blueBrush.Dispose();
            }

            // Is the time slot in the visible day that are todays date?
            //
            DateTime dt = DateTime.MinValue;
            // This is a direct cast, so a parent that is not a DayUIElement throws here and the
            // null check only guards against a missing parent. When there is no parent, dt stays
            // at MinValue and never matches today.
            DayUIElement dayElement = (DayUIElement)this.Parent;
            if ( dayElement != null )
                dt = dayElement.Date;
			// The current-time line is drawn only in the column for today's date.
			if ( dt.Date == System.DateTime.Now.Date )
			{
                DateTime now = System.DateTime.Now;
				// Is the current time within this timeslot?
				if ( ( IsTimeEarlier(TimeSlot.StartTime, now) && IsTimeEarlier(now, TimeSlot.EndTime))
						|| IsTimeEqual(now, TimeSlot.StartTime) || IsTimeEqual(now, TimeSlot.EndTime) )
				{
					// Determine what % of the timeslotinterval we should render
					int interval = (int)(TimeSlot.EndTime.TimeOfDay - TimeSlot.StartTime.TimeOfDay).TotalMinutes;
					// A slot that ends at or past midnight has an end time-of-day that is not
					// after its start, so a full day is added. For example, a slot from 23:30 to
					// 00:00 gives -1410 minutes plus 1440, which is 30.
					if ( interval <= 0 )
						interval += 24 * 60;
					// The elapsed minutes are truncated, so the line moves in whole-minute steps.
					// With a 30-minute slot and 15 elapsed, it sits halfway down the slot.
					int elapsed = (int)(now.TimeOfDay - TimeSlot.StartTime.TimeOfDay).TotalMinutes;
					float procent = (float)elapsed / (float)interval;
					int height = (int)(procent * Rect.Height);
					// Get the rectangle
					Rectangle r = Rect;
					r.Y += height;
					r.Height = 1;
					Brush currentTimeBrush = drawParams.CreateSolidBrush(CurrentTimeColor);
					drawParams.Graphics.FillRectangle(currentTimeBrush, r);
					currentTimeBrush.Dispose();
					// The rectangle is kept on the control, which uses it later outside this draw
					// call.
					this.DayView.CurrentTimeRectangle = r;					
				}

			}
        }

		#endregion DrawForeground

		#region Timeslot Helper Functions

		/// <summary>
		/// Compares only the time of day (hour, minute, second), so two DateTimes on different
		/// dates can still be compared. The test is inclusive, meaning equal times count as
		/// earlier.
		/// </summary>
		private bool IsTimeEarlier(DateTime time1, DateTime time2)
		{
			// Don't Remove this method
			// I tried to get this to work with only one
			// call to DatetTime.Compare using the 
			// notion of Day is always (1) but that 
			// didn't work because there maybe some cases
			// in which timeslot1 and timeslot2 are positions
			// in different days.
			DateTime time1Date = new DateTime(1, 1, 1, time1.Hour, time1.Minute, time1.Second);
			DateTime time2Date = new DateTime(1, 1, 1, time2.Hour, time2.Minute, time2.Second);
			// Because the test uses <=, the caller's extra equality checks repeat a case already
			// covered by these calls.
			return time1Date <= time2Date;
		}

		// Checks if the times of day match
		private bool IsTimeEqual(DateTime time1, DateTime time2)
		{

			// Don't Remove this method
			// I tried to get this to work with only one
			// call to DatetTime.Compare using the 
			// notion of Day is always (1) but that 
			// didn't work because there maybe some cases
			// in which timeslot1 and timeslot2 are positions
			// in different days.

			DateTime time1Date = new DateTime(1, 1, 1, time1.Hour, time1.Minute, time1.Second);
			DateTime time2Date = new DateTime(1, 1, 1, time2.Hour, time2.Minute, time2.Second);
			return time1Date == time2Date;
		}


		#endregion
		
		#region SelectableItem

		/// <summary>
		/// Returns the associated selectable item.
		/// </summary>
		/// <remarks>
		/// <p class="body">In the Calculations section it is documented that the overall position is calculated as</p>
		/// <list type="number">
        /// <item>The index of the first <see cref="VisibleDay"/> <i>on the screen</i> containing the X,Y pixel</item>
        /// <item>The index of the <see cref="TimeSlot"/> (or the <see cref="TimeSlotUIElement"/>)containing the X,Y pixel</item>
        /// <item>A calculation based on the total number of time slots <i>per day</i> and the index of the time slot as calculated immediately above</item>
		/// </list>
		/// <p class="code">Second Step, Line 1: <code>OverallPosition = (FirstVisibleDayIndex * this.DayView.TotalTimeSlots) + TimeSlotElementIndex</code></p>
		/// <p class="body">For example, if there are 48 total timeslots and the X,Y pixel is in the Wednesday timeslot, overallposition would be = (2 * 48) + 3 == 99</p>
		/// <p class="body">Calculating the Start/End times of the associated SelectableTimeSlot object</p>
		/// <list type="number">
		/// <item>Get the First visible day as in calculating the OverallPosition step 1.</item>
		/// <item>Get the TimeSlot object from the UltraDayView.TimeSlots collection by using the TimeSlotElementIndex calculated in the above code.</item>
		/// <item>Create a new DateTime object from the First visible day and StartTime from the TimeSlot object</item>
		/// <item>Calculate the EndTime from the new DateTime and the TimeSlotInterval</item>
		/// </list></remarks>
		/// <seealso cref="UltraDayView.TimeSlots"/>
		/// <seealso cref="VisibleDays"/>
		/// <seealso cref="SelectableTimeSlot"/>
		/// <seealso cref="UIElement.Rect"/>
		public override ISelectableItem SelectableItem 
        {
            // A new SelectableTimeSlot is built on every access, so callers should not rely on
            // getting the same instance twice.
            get
            {
                // Create and return our SelectableTimeSlot
                //
                return new SelectableTimeSlot(this.DayView, this.StartDateTime, this.EndDateTime, SelectableTimeSlotType.TimeSlotSelection, this.OverallPosition);
            }
        }

        #endregion SelectableItem

		#region OnDoubleClick
		
		/// <summary>
		/// Handles the <see cref="UltraDayView.DoubleClick"/> event.
		/// </summary>
		/// <param name="adjustableArea">Indicates whether the UIElement that receieved the mouse down is resizable.</param>
		/// <seealso cref="UltraDayView.DoubleClick"/>
		/// <seealso cref="UltraDayView.Click"/>
		protected override void OnDoubleClick(bool adjustableArea)
		{
			// The base handling runs first. After that, the dialog opens only for a left-button
			// double click, since the button is taken from the last mouse down.
			base.OnDoubleClick(adjustableArea);
			
			// Only open AppointmentDialog if someone
			// doubleclicked with the left button
			if (DayView.AutoAppointmentDialog 
				&& ( lastMouseDownButton == System.Windows.Forms.MouseButtons.Left ))
			{
				// Any in-place appointment edit is ended (with true passed) before the dialog
				// opens for this slot's start time.
				DayView.InPlaceApptEditManager.EndCurrentEdit(true);
				DayView.DisplayAppointmentDialog(false, this.StartDateTime);											
			}
				
		}

		#endregion OnDoubleClick


		#region OnMouseDown

		/// <summary>
		/// Handles the <see cref="UIElement.MouseDown"/> event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		/// <param name="adjustableArea">Indicates whether the UIElement that receieved the mouse down is resizable.</param>
		/// <param name="captureMouseForElement">When this method returns, this value indicates whether the control should capture the mouse for this element.</param>
		/// <seealso cref="OnMouseDown"/>
		/// <seealso cref="UltraDayView.MouseDown"/>
		/// <seealso cref="MouseEventArgs"/>
		/// <returns>if true, no further processing will occur for this event.</returns>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			bool returnVal = base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

			// The button is saved after the base call, so the base handling does not see the new
			// value.
			this.lastMouseDownButton = e.Button;

			return returnVal;
		}

		#endregion OnMouseDown


		#region OnMouseUp

		/// <summary>
		/// Handles the <see cref="UIElement.MouseUp"/> event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		/// <returns>if true, no further processing will occur for this event.</returns>
		protected override bool OnMouseUp(MouseEventArgs e)
		{
			// The control is told about the mouse up before the base processing runs.
			this.DayView.OnTimeSlotMouseUp();
			return base.OnMouseUp (e);
		}

		#endregion OnMouseUp

		#region DayView

		/// <summary>
		/// Returns the <see cref="UltraDayView"/> associated with this user interface element.
		/// <para class="note">As stated in the overview section, the <see cref="UIElement"/> is mapped to a user interface 
		/// control of the containing user control.  By utilizing this property, a ui element can get access the parent Control or one of its 
		/// properties.</para>
		/// </summary>
		/// <remarks>
		/// <para class="body">Example:</para>
		/// <p class="code"><b>In the OnMouseDown override:</b><code><br>
		/// this.DayView.TimeSlots[this.TimeSlotIndex]</code>
		/// <br>Retrieves the TimeSlot object.</p>
		/// </remarks>
		/// <seealso cref="TimeSlot"/>
		/// <seealso cref="UltraDayView"/>
		internal UltraDayView DayView 
		{ 
			get
			{
                return (UltraDayView)this.Control;
			}
		}


		#endregion DayView

		#region TimeSlotIndex

		/// <summary>
		/// Returns or sets the index of the <see cref="TimeSlot"/> object from the UltraDayView.TimeSlots collection.
		/// </summary>
		internal int TimeSlotIndex
		{ 
			get
			{
				return this.timeSlotIndex;
			}
			// The setter returns early for an unchanged index so that PrimaryContext is not
			// reassigned needlessly. The new index must be valid for TimeSlots.
			set
			{
				// If nothing changed, get out
				//
				if ( value == this.timeSlotIndex )
					return;

				// Keep the new value
				//
				this.timeSlotIndex = value;

				// Update the primary context
				//
				this.PrimaryContext = this.DayView.TimeSlots[this.timeSlotIndex];
			}

		}

		#endregion TimeSlotIndex

		#region OverallPosition

		/// <summary>
		/// Returns the position of the time slot element from the top left corner of the main ui element.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property does not give the index of the TimeSlotUIElement in relation to all the TimeSlots
		/// on the <see cref="UltraDayView"/>.  Instead it returns the logical position of the time slot if all time slots were in a single column.</p>
		/// <p class="body">It is calculated by the <see cref="VisibleDay.Index"/> times the TimeSlotInterval as determined from <see cref="UltraDayView.TimeSlotInterval"/>.</p>
		/// <p class="code">Calculations for Overall Position<br>
		/// <code>VisibleDayIndex = this.DayView.VisibleDays.GetIndexOf(this.VisibleDay);<br>
		/// OverallPosition = ((VisibleDayIndex * this.DayView.TotalTimeSlots) + TimeSlotIndex;</code></p>
		/// <p class="body">For Example: If there are 48 <see cref="DayOfWeek.TotalHours"/>, and the TimeSlotElementIndex is 2 (meaning third day), and the TimeSlotIndex
		/// of the TimeSlotElement is 1, this property would return (2 * 48 + 1) == 97.</p>
		/// </remarks>
		/// <para class="note">As stated in the overview section, the position of a time slot is calculated from the Top Left corner of the MainUIElement.</para>
		/// <seealso cref="UltraDayView.TimeSlotInterval"/>
		/// <seealso cref="VisibleDay.Index"/>
		/// <seealso cref="VisibleDays.GetIndexOf"/>
		/// <seealso cref="DayOfWeek.TotalHours"/>
		/// <seealso cref="DayView"/>
		internal int OverallPosition 
		{ 
			get
			{
                int visibleDayIndex = this.DayView.VisibleDays.GetIndexOf(this.VisibleDay);
                // The index is flattened as if all days were stacked in one column. For example,
                // with 48 slots per day, visible day 2 and slot 1 give 2 * 48 + 1 = 97.
                return ( visibleDayIndex * this.DayView.TotalTimeSlots ) + this.TimeSlotIndex;
			}
		}

        #endregion OverallPosition

        #region TimeSlot

        /// <summary>
		/// Returns the <see cref="TimeSlot"/> object used to get the start time of this time slot.
		/// </summary>
        /// <seealso cref="UltraDayView.TimeSlots"/>
		/// <seealso cref="TimeSlotIndex"/>
		/// <seealso cref="TimeSlot"/>
        internal TimeSlot TimeSlot
        {
            get
            {
                return this.DayView.TimeSlots[this.TimeSlotIndex];
            }
        }

		#endregion TimeSlot


		#region IsFirstTimeSlot
		
		/// <summary>
		/// Returns or sets a boolean indicating whether this is the first of multiple time slot user interface elements.
		/// </summary>
		/// <remarks>
		/// <para class="body">For each <see cref="DayView"/> visible day, there is usually more one than time slot.  There 
		/// is a column of them usually down the left of the days on the view.  This property is set as each time slot
		/// ui element is added to the <see cref="UIElement.ChildElements"/>.  The <see cref="MainUIElement"/> is responsible for setting this value.</para>
		/// <para class="body">For example, if there are 48 timeslots in a day, there will 48 TimeSlotUIElements for each day.  The IsFirstTimeSlot will be
		/// set if the index of the time slot element is 0.</para>
		/// </remarks>
		internal bool IsFirstTimeSlot 
		{ 
			get
			{
				return this.isFirstTimeSlot;
			}
			set
			{
				this.isFirstTimeSlot = value;
			}
		}

		#endregion IsFirstTimeSlot

		#region InFirstVisibleDay
		
		/// <summary>
		/// Returns or sets a boolean indicating whether this is the time slot belongs to the first of multiple columns or rows.
		/// </summary>
		/// <remarks>
		/// <para class="body">For each <see cref="DayView"/> visible day, there is usually more one than time slot.  There 
		/// is a column of them usually down the left of the days on the view.  This property is set as each time slot
		/// ui element is added to the <see cref="UIElement.ChildElements"/>.  The <see cref="MainUIElement"/> is responsible for setting this value.</para>
		/// <para class="body">For example, if the days are listed across like the typical days view, the InFirstVisibleDay will be
		/// set for every time slot belonging to the first <see cref="VisibleDay"/> that is being displayed.</para>
		/// </remarks>        
		/// <seealso cref="MainUIElement"/>
		/// <seealso cref="VisibleDay"/>
		/// <seealso cref="IsFirstTimeSlot"/>
		/// <seealso cref="TimeSlotIndex"/>
		/// <seealso cref="DayView"/>
		internal bool InFirstVisibleDay 
		{ 
			get
			{
				return this.inFirstVisibleDay;
			}
			set
			{
				this.inFirstVisibleDay = value;
			}
		}

        #endregion InFirstVisibleDay

        #region StartDateTime

        /// <summary>
        /// Returns a DateTime object indicating the start time of this particular timeslot.
        /// </summary>
        internal DateTime StartDateTime
        {
            get
            {
                // The date comes from the parent's DateTime context and the time from the slot.
                // Seconds are always zero.
                DateTime tmpParent = (DateTime)this.Parent.GetContext( typeof(DateTime) );
                return new DateTime( tmpParent.Year, tmpParent.Month, tmpParent.Day, this.TimeSlot.StartTime.Hour, this.TimeSlot.StartTime.Minute, 0 );
            }
        }

        #endregion StartDateTime
        
        #region EndDateTime

        /// <summary>
        /// Returns a DateTime object indicating the ending time of this particular timeslot.
        /// </summary>
        internal DateTime EndDateTime
        {
            get
            {
                DateTime tmpParent = (DateTime)this.Parent.GetContext( typeof(DateTime) );
                // The end time is put on the same date as the parent, so a slot ending at midnight
                // gets an end time earlier than its start.
                return new DateTime( tmpParent.Year, tmpParent.Month, tmpParent.Day, this.TimeSlot.EndTime.Hour, this.TimeSlot.EndTime.Minute, 0 );
            }
        }

        #endregion EndDateTime

        #region IsSelected

        /// <summary>
		/// Returns a boolean indicating if the <see cref="TimeSlot"/> has been selected.
		/// </summary>
        internal bool IsSelected
        {
            get
            {
                // just use the DayView's IsDateTimeInSelectedTimeSlotRange method
				// passing in the StartDateTime on this object
				//
				return this.DayView.IsDateTimeInSelectedTimeSlotRange( this.StartDateTime );
            }
        }
        #endregion IsSelected

        #region VisibleDay

        /// <summary>
        /// Returns the <see cref="VisibleDay"/> this time slot belongs.
        /// </summary>
        internal VisibleDay VisibleDay
        {
            get
            {
                // Looks up the visible day by this slot's start date.
                return this.DayView.VisibleDays[this.StartDateTime.Date];
            }
        }
        #endregion VisibleDay

        #region PortionOfTimeSlotUsedByAllDayEvents

        /// <summary>
		/// Returns true if all day events are used with this timeslot.  It resolves that start and end y-pixel coordinatesof the color coding to the out paramenters.
		/// </summary>
		/// <param name="returnStartPixel">This is the y-pixel coordinate of the beginning of the color coding.</param>
		/// <param name="returnEndPixel">This is the y-pixel coordinate of the end of the color coding.</param>
        internal bool GetPortionOfTimeSlotUsedByAllDayEvents(ref int returnStartPixel, ref int returnEndPixel)
        {
			// used for the calculation
			int startIdentifier = 99;
			// The sentinels are 99 for the start and -1 for the end. The start keeps the smallest
			// offset found and the end keeps the largest, both in minutes from the slot start.
			int endIdentifier = -1;

			// for speed, I want to break out of the loop once I find 0 for the starttime
			// and the timeslot interval for the endtime, basically meaning that the entire timeslot is used
			foreach ( AllDayEvent tmpAllDayEvent in this.DayView.AllDayEventManager.Events )
			{
                // Only appointments that are not flagged AllDayEvent but are still shown in the
                // all-day area count here.
                if ( tmpAllDayEvent.EventReference is Appointment && !((Appointment)tmpAllDayEvent.EventReference).AllDayEvent &&
                    this.DayView.DisplayAppointmentInAllDayEventArea( (Appointment)tmpAllDayEvent.EventReference ) )
				{
					// first determine that this allday event is actually being used with this timeslot
					//
					// Both the starttime and the endtime are checked because if the allday came before
					// the timeslot, we don't want it color coded
					//
                    if ( ( this.StartDateTime >= tmpAllDayEvent.StartTime &&
                            this.StartDateTime <= tmpAllDayEvent.EndTime ) ||
                        ( this.EndDateTime >= tmpAllDayEvent.StartTime &&
                        this.EndDateTime <= tmpAllDayEvent.EndTime ) )
                    {
						// find the correct starttime
						// there is the situation where the starttime of the appt comes after the timeslot, thus the 'correct' starttime is
						// the starttime of the timeslot
						if ( tmpAllDayEvent.StartTime <= this.StartDateTime )
							startIdentifier = 0;
						else
						{
							// The start offset is rounded to whole minutes and kept only when it
							// is below 99 and below any earlier offset.
							TimeSpan span = tmpAllDayEvent.StartTime - this.StartDateTime;					
							if ( span.TotalMinutes < startIdentifier )
								startIdentifier = Convert.ToInt32(span.TotalMinutes);
						}
						// next determine the endtime, keep in mind that the the appt may encompass the entire day, in which instance the
						// starttime and your endtime, after analysis, should equal 0 and (timeslot interval - 1), respectively
						if ( tmpAllDayEvent.EndTime >= this.EndDateTime )
						{
							// if the allday appt encompasses this entire timeslot, the endtime will equal the (timeslot interval - 1)
							endIdentifier = (int)this.DayView.TimeSlotInterval - 1;
						}
						else						
						{
							TimeSpan span = tmpAllDayEvent.EndTime - this.StartDateTime;
							if ( span.TotalMinutes > endIdentifier )
								endIdentifier = Convert.ToInt32(span.TotalMinutes);
						}
						// Once the whole slot, from 0 to interval - 1, is covered, the rest of the
						// events cannot change the result.
						if ( startIdentifier == 0 && endIdentifier == (int)this.DayView.TimeSlotInterval - 1 )
							break;
					}
				}
			}

			// if both are still default, then resolve that there is no use of allday events in this timeslot
			if ( startIdentifier != 99 && endIdentifier != -1 )
			{
                // Minutes are converted to pixels in proportion to the slot height. For example,
                // with a 30-minute interval and a height of 20, minute 15 maps to pixel 10.
                float procent = (float)startIdentifier / (float)this.DayView.TimeSlotInterval;
				returnStartPixel = Convert.ToInt32(procent * this.DayView.TimeSlotHeight);
				procent = (float)endIdentifier / (float)this.DayView.TimeSlotInterval;
				returnEndPixel = Convert.ToInt32(procent * this.DayView.TimeSlotHeight);
				return true;
			}
			return false;
        }

        #endregion PortionOfTimeSlotUsedByAllDayEvents


		#region IsXCoordinateInElement
		// Added for Cell Drag and Drop
		/// <summary>
		/// Checks if a x-coordinate is inside the bounds of a given element. No adjustments are made.
		/// </summary>
		/// <param name="xCoordinate"></param>
		/// <returns>True if we have a hit else False</returns>
		internal bool IsXCoordinateInElement(int xCoordinate)
		{
			Rectangle rect = Rect;
			// Only the x coordinate is tested. The y coordinate is pinned to the rectangle's own
			// top.
			return rect.Contains(xCoordinate, rect.Top);
		}
		#endregion


		#region IsYCoordinateInElement
		// Added for Cell Drag and Drop
		/// <summary>
		/// Checks if a y-coordinate is inside the bounds of a given element. No adjustments are made.
		/// </summary>
		/// <param name="yCoordinate"></param>
		/// <returns>True if we have a hit else False</returns>
		internal bool IsYCoordinateInElement(int yCoordinate)
		{
			Rectangle rect = Rect;
			// Only the y coordinate is tested. The x coordinate is pinned to the rectangle's own
			// left.
			return rect.Contains(rect.Left, yCoordinate);
		}
		#endregion


	}
}
