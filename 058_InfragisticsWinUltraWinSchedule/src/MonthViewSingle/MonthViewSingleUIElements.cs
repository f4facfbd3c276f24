using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinSchedule.WeekView;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    public class SingleDayAppointmentUIElement : ResizableMultiDayActivityUIElement
    {

        bool isResizing = false;
        const int IMAGE_PAD = 2;

        private ActivityDragInfo dragInfo = new ActivityDragInfo();

        /// <summary>
        /// Initializes a new <see cref="SingleDayAppointmentUIElement"/>
        /// </summary>
        /// <param name="parent"></param>
        public SingleDayAppointmentUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Initializes a new <see cref="SingleDayAppointmentUIElement"/> 
        /// in the PrimaryContextMode.Instance mode.
        /// </summary> 
        /// <param name="parent">The parent UIElement.</param>
        /// <param name="appointment">The activity associated with this element.</param>
        public SingleDayAppointmentUIElement(UIElement parent, Appointment appointment)
            : base(parent)
        {
            this.PrimaryContext = appointment;
        }

        /// <summary>
        /// Returns the associated <b>SelectableItem</b>.
        /// </summary>
        /// <remarks>
        /// This method returns the <b>Appointment</b> associated with this element.
        /// </remarks>
        public override ISelectableItem SelectableItem
        {
            get { return Appointment; }
        }

        /// <summary>
        /// Returns the <see cref="Appointment"/> associated with this element
        /// </summary> 
        /// <remarks>
        /// <b>Appointment</b>'s can be associated with multiple elements. 
        /// </remarks>
        public Appointment Appointment
        {
            get { return (Appointment)PrimaryContext; }
        }

        /// <summary>
        /// Determines the border style used when the element is drawn. Read-only.        
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                if (Appointment.AllDayEvent)
                    return UIElementBorderStyle.Solid;
                else
                    return UIElementBorderStyle.None;
            }
        }

        /// <summary>
        /// Determines if the children are clipped.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// When true the Rect of the child element is intersected with the ContentRect of this element allowing painting of the child element falling outside the ContentRect to be clipped. 
        /// </para>
        /// <para class="body">
        /// The <b>ClipChildren</b> property always returns true for the <b>MonthViewSingle</b> activity elements.
        /// </para>
        /// </remarks>
        protected override bool ClipChildren
        {
            get { return true; }			// we need clipping here!
        }


        /// <summary>
        /// Constructs the child elements of the current element
        /// </summary>        
        /// <remarks>
        /// This virtual method should be overriden by any UIElement class that contains child elements.
        /// </remarks>
        protected override void PositionChildElements()
        {
            if (this.childElementsCollection != null)
                this.childElementsCollection.Clear();

            AddChildUIElements();
        }


        /// <summary>
        /// Resolves the <see cref="AppearanceData"/> for the current UIElement. 
        /// </summary>
        /// <param name="appearance">Receives the merged <see cref="AppearanceData"/>.</param>
        /// <param name="requestedProps">Indicates which properties are unresolved.</param>
        protected override void InitAppearance(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            UltraMonthViewSingleBase ctl = (UltraMonthViewSingleBase)this.Control;
            ctl.ResolveAppointmentAppearance(this.Appointment, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Determines if it is currently appropriate for the user to be able to resize the activity being represented by this element
        /// </summary>
        public override bool Adjustable
        {
            get
            {
                // the things that aren't adjustable about a multi-day activity element 
                // is that it's the wrong kind of appointment, it's readonly, and that
                // we aren't in the resize area - this last one is handled in the UIElement
                // MouseDown event.
                //
                UltraMonthViewSingleBase ctl = (UltraMonthViewSingleBase)this.Control;
                // Only all-day appointments that are not locked can be resized. Whether the cursor
                // is over the resize edge is decided in OnMouseDown through adjustableArea.
                if (this.Appointment.Locked || this.Appointment.AllDayEvent == false)
                    return false;

                Point pt = Cursor.Position;
                pt = ctl.PointToClient(pt);

                return true;
            }
        }

        #region Child Addition to element

        private void AddChildUIElements()
        {
            //we could be on a Month or a Week View.  let's figure out what we will do
            if (this.Parent.GetType() == typeof(DayUIElement))
            {
                BuildMonthViewSingleAppt();
            }
            else
            {
                BuildWeekViewSingleAppt();
            }
        }

        private void BuildMonthViewSingleAppt()
        {
            //
            //IMAGE
            //
            Image img = this.Appointment.calendarTypeImage;
            Image privateImg = this.Appointment.calendarPrivateImage;

			// Use the private image if any otherwise use the normal type image.
            Image selectedImg = (privateImg != null) ? privateImg : img;

            int leftImg = this.RectInsideBorders.X;
            int rightImg = this.Rect.Y;

            // The width and height come from the type image even when the private image is the one
            // drawn. The type image must therefore be non-null.
            int width = img.Width;
            int height = img.Height;

            ImageUIElement imgElem = new ImageUIElement(this, selectedImg);
            imgElem.Rect = new Rectangle(leftImg, rightImg, width, height);

            this.ChildElements.Add(imgElem);

            //
            //TEXT (subject)
            //
            TextUIElement txtElem = new TextUIElement(this, this.Appointment.calendarDescription);

            // The text begins after the image plus IMAGE_PAD. With a 16 px image the text is 18 px
            // right of the inner left edge and 18 px narrower than the inner width.
            int pos = width + IMAGE_PAD;

            int textLeft = leftImg + pos;

            txtElem.Rect = new Rectangle(
                textLeft,
                this.RectInsideBorders.Y,
                this.RectInsideBorders.Width - pos,
                this.RectInsideBorders.Height);

            this.ChildElements.Add(txtElem);


        }

        private void BuildWeekViewSingleAppt()
        {

            int pos = 0;
            //
            //IMAGES -> Start by adding all images, then adding the TEXT after they have all been added.
			Image imgRecurring = this.Appointment.calendarRecurringImage;
            Image imgType = this.Appointment.calendarTypeImage;
            Image imgAlarm = this.Appointment.calendarAlarmImage;
            Image imgDetails = this.Appointment.calendarDetailsImage;
            Image imgPrivate = this.Appointment.calendarPrivateImage;

            int left = this.RectInsideBorders.X;
            int top = this.RectInsideBorders.Y;
            int width = imgType.Width;
            int height = imgType.Height;

            ImageList imgList = new ImageList();

            //  if there is a private icon, then all others should
            //  have been ignored when the appointment was saved. so,
            //  just add the private icon
            if (imgPrivate != null)
            {
                imgList.Images.Add(imgPrivate);
            }
            else
            {
                // The type image is always added and its size is read unconditionally above. The
                // appointment must carry a non-null type image, or a NullReferenceException is
                // thrown.
                imgList.Images.Add(imgType);	//anything here is populated

				if (imgRecurring != null)
					imgList.Images.Add(imgRecurring);

                if (imgAlarm != null)
                    imgList.Images.Add(imgAlarm);

                if (imgDetails != null)
                    imgList.Images.Add(imgDetails);
            }
            int predicate = 0;
            string startTime, txt;
            TextUIElement txtElem;
            int textLeft, textTop;

            foreach (Image img in imgList.Images)
            {

                // Each image is offset by its index times (its own width + IMAGE_PAD). Every image
                // is still given the type image's width and height, so icons of any other size are
                // scaled or clipped to that box.
                pos = left + predicate * (img.Width + IMAGE_PAD);

                int imgTop = top + IMAGE_PAD;

                ImageUIElement imgElem = new ImageUIElement(this, img);

                imgElem.Rect = new Rectangle(pos, imgTop, width, height);

                this.ChildElements.Add(imgElem);

                predicate++;
            }

            //
            //TEXT
            //
            startTime = (this.Appointment.timeOverrideText == string.Empty) ? this.Appointment.StartDateTime.ToString(LocalizedShortTimeFormat) : this.Appointment.timeOverrideText;

            txt = startTime + " " + this.Appointment.calendarDescription;

            // The location is appended only when it contains something other than whitespace.
            if (this.Appointment.calendarLocation != null && this.Appointment.calendarLocation.Trim() != string.Empty)
                txt += " - " + this.Appointment.calendarLocation;


            txtElem = new TextUIElement(this, txt);

            // textLeft is the width taken up by the icons. With 3 icons 16 px wide it is 3 * (16 +
            // 2) = 54. The text starts 54 px right of the inner left edge and is 54 px narrower.
            textLeft = imgList.Images.Count * (width + IMAGE_PAD);
            // textTop is actually the text's left X coordinate, found by adding the icon strip
            // width to the inner left edge.
            textTop = left + textLeft;

            txtElem.Rect = new Rectangle(textTop,
                this.RectInsideBorders.Y,
                this.RectInsideBorders.Width - textLeft,
                this.RectInsideBorders.Height);

            this.ChildElements.Add(txtElem);
        }
        #endregion



        /// <summary>
        /// Returns the Short Time format pattern.
        /// </summary>
        /// <remarks>
        /// The short time pattern of the current culture is adjusted 
        /// so that its hour format and AM/PM designator match 
        /// the long time pattern of the current culture.
        /// </remarks>
        public static string LocalizedShortTimeFormat
        {
            get
            {
                //Access the current culture.
                string strLongTimePattern = DateTimeFormatInfo.CurrentInfo.LongTimePattern;
                string strShortTimePattern = DateTimeFormatInfo.CurrentInfo.ShortTimePattern;

                //Adjust short time pattern based on the long pattern.
                if (strLongTimePattern.IndexOf("HH") >= 0)
                {
                    // Hour tokens are rewritten so the short pattern matches the long pattern's
                    // clock style. "hh" is replaced before "h", so a two-letter token is converted
                    // once and not matched again as two single letters. For example, a short
                    // pattern of "h:mm tt" under a long pattern of "HH:mm:ss" becomes "HH:mm tt".
                    // The AM/PM step below then drops the "tt".
                    strShortTimePattern = strShortTimePattern.Replace("hh", "HH");
                    strShortTimePattern = strShortTimePattern.Replace("h", "HH");
                }
                else if (strLongTimePattern.IndexOf("H") >= 0)
                {
                    strShortTimePattern = strShortTimePattern.Replace("hh", "H");
                    strShortTimePattern = strShortTimePattern.Replace("h", "H");
                }
                else if (strLongTimePattern.IndexOf("hh") >= 0)
                {
                    strShortTimePattern = strShortTimePattern.Replace("HH", "hh");
                    strShortTimePattern = strShortTimePattern.Replace("H", "hh");
                }
                else if (strLongTimePattern.IndexOf("h") >= 0)
                {
                    strShortTimePattern = strShortTimePattern.Replace("HH", "h");
                    strShortTimePattern = strShortTimePattern.Replace("H", "h");
                }

                //Remove AM/PM designator as required.
                if (strLongTimePattern.IndexOf("tt") < 0 &&
                    strShortTimePattern.IndexOf("tt") >= 0)
                {
                    // Only the first "tt" is removed. The single-letter "t" branch runs only when
                    // no "tt" was found, so a "tt" is never cut down to a lone "t".
                    strShortTimePattern =
                        strShortTimePattern.Remove(strShortTimePattern.IndexOf("tt"), 2);
                }
                else if (strLongTimePattern.IndexOf("t") < 0 &&
                    strShortTimePattern.IndexOf("t") >= 0)
                {
                    strShortTimePattern =
                        strShortTimePattern.Remove(strShortTimePattern.IndexOf("t"), 1);
                }

                //Add AM/PM designator as required.
                if (strLongTimePattern.IndexOf("tt") >= 0 &&
                    strShortTimePattern.IndexOf("tt") < 0)
                {
                    // A designator is added only when the long pattern has one and the short
                    // pattern lacks it. Combined with the removal above, the short pattern ends up
                    // with AM/PM exactly when the long pattern does.
                    strShortTimePattern += " tt";
                }
                else if (strLongTimePattern.IndexOf("t") >= 0 &&
                    strShortTimePattern.IndexOf("t") < 0)
                {
                    strShortTimePattern += " t";
                }

                return strShortTimePattern;
            }
        }

        #region ShouldTimeRangeUIElementBeDrawn



        private bool ShouldTimeRangeUIElementBeDrawn()
        {
            if (this.Appointment.AllDayEvent) return false;

            UltraMonthViewSingleBase ctl = (UltraMonthViewSingleBase)this.Control;
            if (ctl.TimeDisplayStyle == TimeDisplayStyleEnum.None)
                return false;

            if (ctl.TimeDisplayStyle != TimeDisplayStyleEnum.Clock)
            {
                Size requestedTimeSize = ctl.MeasureString(this.GetTimeRangeDisplayString(false), this);
                // The time is drawn only when the element is more than twice as wide as the time
                // text, which leaves room for the subject.
                if (this.RectInsideBorders.Width > (requestedTimeSize.Width * 2))
                {
                    return true;
                }
                else
                    return false;

            }
            else	//clock
            {
                // In clock mode the same rule uses the clock image size. For example, a 16 px
                // clock needs a width of more than 33 px.
                if (this.RectInsideBorders.Width > (ctl.GetClockImageSizeConst() * 2) + 1)
                    return true;
                else
                    return false;
            }
        }

        #endregion


        internal string GetTimeRangeDisplayString(bool ignoreControlProperties)
        {

            UltraMonthViewSingleBase ctrl = (UltraMonthViewSingleBase)this.Control;
            // UseSystemSetting returns before ignoreControlProperties is checked, so that flag has
            // no effect in this mode.
            if (ctrl.TimeDisplayStyle == TimeDisplayStyleEnum.UseSystemSetting)
            {
                if (ctrl.AppointmentEndTimeVisible)
                {
                    return UltraScheduleControlBase.GetFormattedAppointmentTime(this.Appointment, false) + "-" + UltraScheduleControlBase.GetFormattedAppointmentTime(this.Appointment, true);
                }
                else
                {
                    return UltraScheduleControlBase.GetFormattedAppointmentTime(this.Appointment, false);
                }

            }


            string sStartTime = "";
            string sEndTime = "";
            string sSplit = "";
            bool showAmPm = true;


            if (ignoreControlProperties)
            {
                sStartTime = ctrl.GetTimeWithAMPMDesignator(this.Appointment.StartDateTime, true);
                sEndTime = ctrl.GetTimeWithAMPMDesignator(this.Appointment.EndDateTime, true);
                return sStartTime + "-" + sEndTime;
            }

            if (ctrl.TimeDisplayStyle == TimeDisplayStyleEnum.Clock)
            {
                // In clock mode no time text is produced, because the time is shown as an image
                // instead.
                return String.Empty;
            }
            else if (ctrl.TimeDisplayStyle == TimeDisplayStyleEnum.Time24Hour)
                showAmPm = false;

            if (showAmPm)
            {
                sStartTime = ctrl.GetTimeWithAMPMDesignator(this.Appointment.StartDateTime, true);
            }
            else
            {
                // Time24Hour uses a fixed "HH:mm" pattern whatever the culture is.
                sStartTime = this.Appointment.StartDateTime.ToString("HH:mm");
            }
            if (ctrl.AppointmentEndTimeVisible)
            {
                if (showAmPm)
                {
                    sEndTime = ctrl.GetTimeWithAMPMDesignator(this.Appointment.EndDateTime, true);
                }
                else
                {
                    sEndTime = this.Appointment.EndDateTime.ToString("HH:mm");
                }

                sSplit = "-";
            }
            return sStartTime + sSplit + sEndTime;
        }


        internal Rectangle GetEditControlRect()
        {

            UltraMonthViewSingleBase ctrl = (UltraMonthViewSingleBase)this.Control;

            int left = this.Rect.Left + ctrl.GetDefaultPaddingConst(); // default.
            int width;

            // The edit box starts just after the subject child when there is one. Otherwise it
            // starts a default padding in from the element's left edge.
            for (int i = 0; i < this.ChildElements.Count; i++)
            {
                if (this.ChildElements[i] is SingleDayAppointmentSubjectUIElement)
                {
                    SingleDayAppointmentSubjectUIElement subjectElement = (SingleDayAppointmentSubjectUIElement)this.ChildElements[i];
                    left = subjectElement.Rect.Left + ctrl.GetDefaultPaddingConst();
                    break;
                }
            }

            // The top is inset by 2 px and the height reduced by 4 px, leaving 2 px free at both
            // top and bottom.
            int top = this.Rect.Top + 2; //pad the top by 2			
            int height = this.Rect.Height - 4; //pad the bottom by 2
            width = RectInsideBorders.Right - left;

            return new Rectangle(left, top, width, height);
        }



        #region UIElement Overrides


        protected override bool OnMouseDown(MouseEventArgs args, bool adjustableArea, ref UIElement captureMouseForElement)
        {

            // Resizing starts only on a left-button press in the adjustable area. Capturing the
            // mouse keeps move and up events coming to this element while the pointer crosses
            // other days.
            if (args.Button == MouseButtons.Left & adjustableArea == true)
            {
                captureMouseForElement = this;


                this.isResizing = true;
                UltraMonthViewSingleBase ctrl = (UltraMonthViewSingleBase)this.Control;

                DateTime startDate = this.Appointment.StartDateTime.Date;

                Point pt = new Point(args.X, args.Y);

                // A press that is not in the right adjustable area is treated as a left-edge
                // resize.
                if (this.PointInRightAdjustableArea(pt) == true)
                {
                    this.IsRightResize = true;
                    this.IsLeftResize = false;
                }
                else
                {
                    this.IsRightResize = false;
                    this.IsLeftResize = true;
                }


                // Both drag dates start at the appointment's start date. The first move onto any
                // other day therefore counts as a change.
                this.dragInfo.StartDragDate = startDate;
                this.dragInfo.LastDragDate = startDate;
                return true;
            }

            return base.OnMouseDown(args, adjustableArea, ref captureMouseForElement);
        }

        protected override void OnMouseMove(MouseEventArgs args)
        {
            if (this.isResizing == true)
            {
                UltraMonthViewSingleBase ctrl = (UltraMonthViewSingleBase)this.Control;

                //retrieve DayUIElement at position
                //
                DateTime d;
                if (ctrl is UltraMonthViewSingle)
                {
                    UltraMonthViewSingle ctrl2 = (UltraMonthViewSingle)ctrl;
                    DayUIElement day = ctrl2.GetDayUIElementFromPoint(args.X, args.Y);
                    // When the pointer is over no day element, the move is ignored and the
                    // appointment keeps its last resized dates.
                    if (day == null)
                        return;
                    d = day.Date;
                }
                else if (ctrl is DashboardUltraWeekView)
                {
                    DashboardUltraWeekView ctrl2 = (DashboardUltraWeekView)ctrl;
                    DashboardDayUIElement day = ctrl2.GetDayUIElementFromPoint(args.X, args.Y);
                    if (day == null)
                        return;
                    d = day.Date;
                }
                else
                {
                    // Any control that is neither a month view nor a dashboard week view is
                    // assumed to be an UltraWeekView. Any other type throws an
                    // InvalidCastException here.
                    UltraWeekView ctrl2 = (UltraWeekView)ctrl;
                    Infragistics.Win.UltraWinSchedule.WeekView.DayUIElement day = ctrl2.GetDayUIElementFromPoint(args.X, args.Y);
                    if (day == null)
                        return;
                    d = day.Date;
                }

                // The appointment changes only when the pointer has moved to a different date than
                // the last one handled. This avoids relayout on every pixel of movement within a
                // day.
                if (ctrl.RemoveTime(d) != this.dragInfo.LastDragDate)
                {
                    //
                    //in here, resize the activity...if it's a valid thing to do.
                    //
                    Point pt = new Point(args.X, args.Y);

                    if (this.IsRightResize)
                    {
                        DateTime endDateTime = this.Appointment.EndDateTime;
                        Appointment a = this.Appointment;
                        // Only the date part comes from the day under the pointer. The time of day
                        // is kept, while milliseconds are dropped.
                        a.EndDateTime = new DateTime(d.Year, d.Month, d.Day, endDateTime.Hour, endDateTime.Minute, endDateTime.Second);
                    }
                    else
                    {
                        DateTime startDateTime = this.Appointment.StartDateTime;
                        Appointment a = this.Appointment;
                        a.StartDateTime = new DateTime(d.Year, d.Month, d.Day, startDateTime.Hour, startDateTime.Minute, startDateTime.Second);
                    }

                    // Child elements are dirtied across the whole control so that every day cell
                    // showing this appointment lays out again with its new span.
                    ctrl.GetControlUIElement().DirtyChildElements(true);

                    // The date part is stored so that the comparison above against RemoveTime(d)
                    // stays date-only.
                    this.dragInfo.LastDragDate = d.Date;
                }
            }
        }
        protected override bool OnMouseUp(MouseEventArgs args)
        {
            if (this.isResizing == true)
            {
                // The mouse-up is consumed so the base class does not treat the end of a resize as
                // a click.
                this.isResizing = false;
                return true;
            }

            return base.OnMouseUp(args);
        }



        #endregion
    }

    #region SingleDayHolidayUIElement

    public class SingleDayHolidayUIElement : UIElement
    {

        #region Constructors

        public SingleDayHolidayUIElement(UIElement parent, Holiday holiday)
            : base(parent)
        {
            this.PrimaryContext = holiday;
        }

        #endregion

        #region Properties

        public Holiday Holiday
        {
            get
            {
                return (Holiday)this.PrimaryContext;
            }
        }

        #endregion

        #region Overridden Properties


        public override ISelectableItem SelectableItem
        {
            get
            {
                return this.Holiday;
            }
        }


        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.Solid;
            }
        }

        protected override bool ClipChildren
        {
            get { return true; }			// we need clipping here!
        }

        protected override void PositionChildElements()
        {
            if (this.childElementsCollection != null)
                this.childElementsCollection.Clear();

            AddChildUIElements();
        }

        protected override void InitAppearance(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            UltraMonthViewSingleBase ctl = (UltraMonthViewSingleBase)this.Control;
            ctl.ResolveHolidayAppearance(this.Holiday, ref appearance, ref requestedProps);
        }

        #endregion

        #region Child Addition to element/Painting code

        private void AddChildUIElements()
        {
            UltraMonthViewSingleBase ctl = (UltraMonthViewSingleBase)this.Control;

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedProps = 0;

            // Font data is left out of the request, so the font is built separately below from
            // HasFontData.
            requestedProps = AppearancePropFlags.AllRenderFlags & ~AppearancePropFlags.FontData;
            ctl.ResolveHolidayAppearance(this.Holiday, ref appearance, ref requestedProps);


            ImageUIElement imgElement = null;
            // When an image property is set but is not an image, no image element is added.
            if (appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
            {
                Image img = appearance.Image as Image;
                if (img != null)
                {
                    imgElement = new ImageUIElement(this, img);
                    this.ChildElements.Add(imgElement);

                    ctl.AlignImageUIElement(imgElement, ctl.ConvertHAlignVAlignToContentAlignment(appearance.ImageHAlign, appearance.ImageVAlign));
                }
            }

            Font f = ctl.Font;
            Font fontCreatedFromAppearanceData = null;
            if (appearance.HasFontData)
            {
                fontCreatedFromAppearanceData = appearance.CreateFont(f);
                if (fontCreatedFromAppearanceData != null)
                    f = fontCreatedFromAppearanceData;
            }
            TextUIElement txtElement = new TextUIElement(this, ctl.GetFirstLineOfString(this.Holiday.Name));
            Size textSize = ctl.MeasureString(this.Holiday.Name, this.Holiday);
            // Text that does not fit within the width less padding on both sides is left-aligned,
            // so its start stays visible.
            if (textSize.Width >= this.Rect.Width - ctl.GetHolidayPaddingConst() * 2)
                appearance.TextHAlign = HAlign.Left;
            if (imgElement == null)
                txtElement.Rect = this.RectInsideBorders;
            else
            {
                int left = this.RectInsideBorders.Left;
                int top = this.RectInsideBorders.Top;
                int width = this.RectInsideBorders.Width;
                int height = this.RectInsideBorders.Height;

                // The text is narrowed by the image width on the image's side. A centred image
                // leaves the text at full width, so the two may overlap.
                if (appearance.ImageHAlign == HAlign.Left)
                {
                    left += imgElement.Rect.Width;
                    width -= imgElement.Rect.Width;
                }
                else if (appearance.ImageHAlign == HAlign.Right)
                    width -= imgElement.Rect.Width;

                txtElement.Rect = new Rectangle(left, top, width, height);
            }
            this.ChildElements.Add(txtElement);

            // The font made from appearance data is owned here and disposed once layout is done.
            // The control's own font is never disposed.
            if (fontCreatedFromAppearanceData != null)
                fontCreatedFromAppearanceData.Dispose();
        }
        #endregion
    }

    #endregion SingleDayHolidayUIElement

    #region WeekNumberUIElement UI Element.

    public class WeekNumberUIElement : UIElement
    {
        #region Private Members

        // the first visible day of this week
        //
        private DateTime firstVisibleDayInWeek;

        // stores the week number for this week...
        //
        private int weekNumber = -1;

        // the 0 base position relative to the control's presentable area
        private int visiblePosition = -1;
        #endregion Private Members

        #region Constructor
        // ---------------------------------------------------------------------
        public WeekNumberUIElement(UIElement parent)
            : base(parent)
        {
        }

        // ---------------------------------------------------------------------
        public WeekNumberUIElement(UIElement parent, int weekNumber, DateTime firstVisibleDayInWeek, int visiblePosition)
            : base(parent)
        {
            this.weekNumber = weekNumber;
            this.firstVisibleDayInWeek = firstVisibleDayInWeek;
            // visiblePosition is 0 for the top-most visible week. The border logic compares it
            // with 0 and with VisibleWeeks - 1.
            this.visiblePosition = visiblePosition;
        }
        #endregion Constructor

        #region Overrides

        // ---------------------------------------------------------------------
        public override Border3DSide BorderSides
        {
            get
            {
                // If there is no border, there are no border sides to merge.
                // 
                if (UIElementBorderStyle.None == this.BorderStyle)
                    return 0;

                return this.GetBorderSides();
            }
        }

        #region GetBorderSides

        private Border3DSide GetBorderSides()
        {
            UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
            PreWeekAreaUIElement preWeekElement = (PreWeekAreaUIElement)this.Parent;

            // go ahead and set all the sides to be visible
            Border3DSide returnSide = Border3DSide.All;

            // if the parent doesn't allow the sides to be merged, disregard 'thinking' about edge boundaries
            // and merging week number border sides.
            // -------------------------------------------------------------------
            if (!preWeekElement.CanMergeAdjacentBorders())
                return returnSide;

            //
            //Top border: I need to turn off the top border if this is the top-most week.
            //
            if (this.visiblePosition == 0)
            {
                // turn off top border
                returnSide &= ~Border3DSide.Top;
            }

            //
            //Left border: if the border style is none, 
            //then I have to leave the left border turned on otherwise, I can turn it off
            //
            if (control.BorderStyle != UIElementBorderStyle.None)
            {
                // turn off left border
                returnSide &= ~Border3DSide.Left;
            }

            //
            //Bottom border: it stays turned on only for the last week when the 
            //control has no border
            //
            if (this.visiblePosition != control.VisibleWeeks - 1 || control.BorderStyle != UIElementBorderStyle.None)
            {
                returnSide &= ~Border3DSide.Bottom;
            }


            return returnSide;
        }
        #endregion GetBorderSides

        /// <summary>
        /// Determines the border style used when the element is drawn. Read-only.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            // return the control z-border style, could be none
            // -----------------------------------------------------------------
            get
            {
                UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;
                return control.GetResolvedBorderStyleWeekNumber();
            }
        }


        /// <summary>
        /// Constructs the child elements of the current element.
        /// </summary>
        protected override void PositionChildElements()
        {
            if (this.childElementsCollection != null)
                this.childElementsCollection.Clear();

            AddChildUIElements();
        }

        /// <summary>
        /// Resolves the <see cref="AppearanceData"/> for the current UIElement. 
        /// </summary>
        /// <param name="appearance">Receives the merged <see cref="AppearanceData"/>.</param>
        /// <param name="requestedProps">Indicates which properties are unresolved.</param>
        protected override void InitAppearance(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            UltraMonthViewSingle ctrl = (UltraMonthViewSingle)this.Control;
            ctrl.ResolveWeekHeaderAppearance(this.firstVisibleDayInWeek, ref appearance, ref requestedProps);
        }

        #endregion Overrides

        #region Public

        // ---------------------------------------------------------------------
        public int WeekNumber
        {
            get
            {
                return weekNumber;
            }
        }

        internal DateTime FirstVisibleDayInWeek
        {
            get
            {
                return firstVisibleDayInWeek;
            }
        }
        #endregion Public

        #region Private

        #region AddChildUIElements
        private void AddChildUIElements()
        {
            UltraMonthViewSingle control = (UltraMonthViewSingle)this.Control;

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedProps = default(AppearancePropFlags);

            requestedProps = AppearancePropFlags.AllRenderFlags & ~AppearancePropFlags.FontData;
            control.ResolveWeekHeaderAppearance(this.firstVisibleDayInWeek.Date, ref appearance, ref requestedProps);

            //add the image element first, so the text always comes after it
            //
            if (appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
            {
                ImageUIElement imgElem = null;

                Image img = appearance.Image as Image;

                if (img != null)
                {
                    imgElem = new ImageUIElement(this, img);

                    this.ChildElements.Add(imgElem);
                    control.AlignImageUIElement(imgElem,
                        control.ConvertHAlignVAlignToContentAlignment(appearance.ImageHAlign, appearance.ImageVAlign));
                }
            }

            TextUIElement txtElem = new TextUIElement(this, this.weekNumber.ToString());

            Font f = control.Font;
            Font fontCreatedFromAppearanceData = null;
            if (appearance.HasFontData)
            {
                fontCreatedFromAppearanceData = appearance.CreateFont(f);
                if (fontCreatedFromAppearanceData != null)
                    f = fontCreatedFromAppearanceData;
            }
            control.AlignTextUIElement(txtElem, f, control.ConvertHAlignVAlignToContentAlignment(appearance.TextHAlign, appearance.TextVAlign));
            this.ChildElements.Add(txtElem);

            if (fontCreatedFromAppearanceData != null)
                fontCreatedFromAppearanceData.Dispose();
        }
        #endregion AddChildUIElements

        #endregion Private

        #region SelectableItem
        public override ISelectableItem SelectableItem
        {
            get
            {
                UltraMonthViewSingle ctrl = (UltraMonthViewSingle)this.Control;
                // The week is looked up by number and by the year of the first visible day. Near a
                // year boundary, that year may not be the year the week number belongs to.
                Week w =
                    ctrl.CalendarInfo.GetWeek(
                    this.weekNumber, firstVisibleDayInWeek.Year);

                return w;
            }
        }
        #endregion SelectableItem

    }

    #endregion WeekNumberUIElement UI Element.
}
