using System;
using System.Drawing;
using System.Windows.Forms;


namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    /// <summary>
    /// UIElement used to render the time range for a  single day appointment.
    /// </summary>
    public class SingleDayAppointmentTimeRangeUIElement : UIElement
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">The parent UIElement of this element.</param>
        public SingleDayAppointmentTimeRangeUIElement(UIElement parent) : base(parent)
        {
            // The layout runs in the constructor, so the parent must already be a
            // SingleDayAppointmentUIElement with its inner rectangle set.
            UltraMonthViewSingleBase mvControl = (UltraMonthViewSingleBase)Control;
            SingleDayAppointmentUIElement appointmentUIElement = (SingleDayAppointmentUIElement)Parent;

            int width = mvControl.GetClockImageSizeConst();
            int height = mvControl.GetClockImageSizeConst();
            int horizontalPadding = mvControl.GetAppointmentPaddingConst();

            // Add an extra clock width if the end time is visible
            if (mvControl.TimeDisplayStyle != TimeDisplayStyleEnum.Clock)
            {
                // In text mode the width and height come from the measured time string, and the
                // clock sizes are ignored.
                string displayString = appointmentUIElement.GetTimeRangeDisplayString(false);

                // Since we sometime set the fonts to be bold we need to account for 
                // this when we measure the text's width.
                // 
                Size size = mvControl.MeasureString(displayString, Parent);
                
                width = size.Width;
                height = size.Height;
            }
            else if (mvControl.AppointmentEndTimeVisible && appointmentUIElement.RectInsideBorders.Width > width * 4)
            {
                // For example, with a 16-pixel clock and 4 pixels of padding, the width is 16*2 +
                // 2 = 34 pixels.
                width = width*2 + horizontalPadding / 2;
            }
            else
            {
                width = width + horizontalPadding / 2;
            }

           // set the top and left to the top and left of the parent.
           // 
            Rect = new Rectangle(appointmentUIElement.RectInsideBorders.Left,
                                 appointmentUIElement.RectInsideBorders.Top , 
                                 width, 
                                 appointmentUIElement.RectInsideBorders.Height);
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


        #region BorderStyle
        //
        /// <summary>
        /// Returns the border that should be drawn for the UIElement.
        /// </summary>
        public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.None; } }
        #endregion //BorderStyle

        #region ClipChildren
        /// <summary>
        /// UIElement override that indicates whether the clipping area for the child elements should 
        /// be clipped to this elements clipping region.
        /// </summary>
        protected override bool ClipChildren { get { return true; } }
        #endregion //ClipChildren

        #region PositionChildElements
        /// <summary>
        /// Used internally for child element positioning. Does not cause repainting or invalidation of the control.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Recreate the child element list
            if ( this.childElementsCollection != null )
                this.childElementsCollection.Clear();
            
            this.AddChildUIElements();
        }
        #endregion // PositionChildElements

        #region Cursor
        /// <summary>
        /// Retrieves the cursor for the element.
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                UltraMonthViewSingleBase control = ( UltraMonthViewSingleBase )this.Control;
                SingleDayAppointmentUIElement appUIElement = ( SingleDayAppointmentUIElement )this.Parent;

                AppearanceData appData = new AppearanceData();
                AppearancePropFlags requestedProps = AppearancePropFlags.Cursor;

                control.ResolveAppointmentAppearance( appUIElement.Appointment, ref appData, ref requestedProps );

                // A cursor from the appointment appearance overrides the default. Otherwise the
                // move cursor is used.
                if (appData.Cursor != null)
                    return appData.Cursor; 

                return Cursors.SizeAll;
            }
        }
        #endregion //Cursor

        #region AddChildUIElements
        //
        // Create or reuse the image and text child elements.
        //
        private void AddChildUIElements()
        {
            UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)Control;

            SingleDayAppointmentUIElement appointmenUIElement = (SingleDayAppointmentUIElement)this.Parent;

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = (AppearancePropFlags)0L;

            flags = (AppearancePropFlags)0x3FFFFFFFFL;

            control.ResolveAppointmentAppearance( appointmenUIElement.Appointment, ref appData, ref flags );

            Font ourFontCached = Control.Font;
            Font ourOriginalFont = null;


            if (appData.HasFontData)
            {
                // we're going to dispose this new font in the recreate child ui elements
                ourOriginalFont = appData.CreateFont(ourFontCached);
                
                if (ourOriginalFont != null)
                    ourFontCached = ourOriginalFont;  
            }

            // Check to see if we are in clock mode. If we are dealing
            // in text then create a text element; otherwise create the clock images.
            //
            if (control.TimeDisplayStyle != TimeDisplayStyleEnum.Clock)
            {
                TextUIElement textElement = new TextUIElement(this, appointmenUIElement.GetTimeRangeDisplayString(false));
                this.ChildElements.Add(textElement);

                // Since we sometime set the fonts to be bold we need to account for 
                // this when we measure the text's width.
                // 
                Size size = control.MeasureString(appointmenUIElement.GetTimeRangeDisplayString(false), Parent);

                control.AlignTextUIElement(textElement, ourFontCached, control.ConvertHAlignVAlignToContentAlignment(appData.TextHAlign, appData.TextVAlign));
            }
            else
            {
                int clockSize = control.GetClockImageSizeConst();

                //get the start and end time and display appropriately.
                SingleDayAppointmentUIElement appUIElement = (SingleDayAppointmentUIElement)this.Parent;
                Appointment appointment = appUIElement.Appointment;

                AppearanceData appDataTmp = appData;

                // A transparent back color on an unselected appointment is replaced with the
                // window color for the clock images. Only the copy in appDataTmp is changed.
                if (appData.BackColor == Color.Transparent && appointmenUIElement.Appointment.Selected == false)
                    appDataTmp.BackColor = SystemColors.Window;

                ImageUIElement imgStartElem = new ImageUIElement(this, Clock.GetClockImage(appointment.StartDateTime, appDataTmp));
                this.ChildElements.Add(imgStartElem);
                ImageUIElement imgEndElem = null;

                if (control.AppointmentEndTimeVisible && appUIElement.RectInsideBorders.Width > clockSize * 4)
                {
                    if (appData.BackColor == Color.Transparent && appointmenUIElement.Appointment.Selected == false)
                        appDataTmp.BackColor = SystemColors.Window;

                    imgEndElem = new ImageUIElement(this, Clock.GetClockImage(appointment.EndDateTime, appDataTmp));
                    this.ChildElements.Add(imgEndElem);
                }

                int left = RectInsideBorders.Left + control.GetAppointmentPaddingConst() / 2;
                // The divisions are integer divisions done before Ceiling, so each value is
                // already truncated. For example, an inner height of 15 and a clock size of 11
                // give 15 + 7 - 5 + 1, so the clock is 3 pixels below the inner top.
                int top = RectInsideBorders.Top + (int)(Math.Ceiling((double)(RectInsideBorders.Height / 2)) - Math.Ceiling((double)(clockSize / 2))) + 1;

                imgStartElem.Rect = new Rectangle(left, top, clockSize, clockSize);

                if (imgEndElem != null)
                    imgEndElem.Rect = new Rectangle(imgStartElem.Rect.Right + 1, top, clockSize, clockSize);
            }

            // The font from the appearance data is disposed here. The text alignment above has
            // already used it.
            if (ourOriginalFont != null)
                ourOriginalFont.Dispose();
        }
        #endregion //AddChildUIElements
    }
}
