// Stand-in for the single-month and week view control base (UltraMonthViewSingle, UltraWeekView, DashboardUltraWeekView): the week scroll bar, the shared display settings, activity measures and appearances, in-place editing and the selection of days and activities.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinSchedule
{
    public abstract class UltraMonthViewSingleBase : UltraScheduleControlBase, ISelectionManager
    {
        private const int ClockImageSize = 12;

        /// <summary>The licence the derived control was granted.</summary>
        protected UltraLicense license;

        /// <summary>The week scroll bar; its thumb rests in the middle, at firstScrollDate.</summary>
        protected internal ScrollBarInfo scrollBar;
        protected DateTime firstScrollDate;
        protected int lastScrollValue;
        protected bool scrollActionCanceled;
        protected bool isDraggingScrollThumb;
        protected DateTime previousActiveDay;
        protected UIElementBorderStyle borderStyleValue = UIElementBorderStyle.Default;
        protected UIElementBorderStyle borderStyleDayValue = UIElementBorderStyle.Default;

        /// <summary>True while an activity is dragged (no tooltips then).</summary>
        internal bool isDraggingActivity;

        private readonly CalendarItemSelection selection;
        private Infragistics.Win.ToolTip activityToolTip, scrollToolTip;
        private InPlaceEditor editControl;
        private UltraMonthViewSingleEventManager eventManager;
        private bool isInEditMode;
        private int scrollChangeSmall = 1;
        private bool scrollbarVisible = true, autoAppointmentDialog = true, appointmentEndTimeVisible, showActivityToolTips = true;
        private ActivityDisplayStyleEnum activityDisplayStyle = ActivityDisplayStyleEnum.All;
        private DayDisplayStyleEnum dayDisplayStyle = DayDisplayStyleEnum.Auto;
        private TimeDisplayStyleEnum timeDisplayStyle = TimeDisplayStyleEnum.UseSystemSetting;
        private AppearanceHolder appearance;

        protected UltraMonthViewSingleBase()
        {
            this.selection = new CalendarItemSelection(this, () => this.CalendarInfo);
            this.scrollBar = new ScrollBarInfo(this, Orientation.Vertical, null);
            this.scrollBar.ValueChanged += this.ScrollValueChanged;
            this.scrollBar.Scroll += this.InternalScroll;
        }

        #region Hooks the derived views fill in

        public virtual Day FirstVisibleDay { get { return null; } }
        public virtual int ScrollChangeLarge { get { return 1; } set { } }
        public virtual Day GetDayFromPoint(int x, int y) { return null; }
        public virtual Week GetWeekFromPoint(int x, int y) { return null; }
        public virtual Appointment GetAppointmentFromPoint(int x, int y) { return null; }
        public virtual Holiday GetHolidayFromPoint(int x, int y) { return null; }
        public virtual Note GetNoteFromPoint(int x, int y) { return null; }
        public virtual DayOfWeek GetDayOfWeekFromPoint(int x, int y) { return null; }
        protected virtual void InitializeScrollbar() { }
        protected virtual UIElement GetUIElementFromAppointment(Appointment appointment) { return null; }
        protected virtual UIElement GetUIElementFromHoliday(Holiday holiday) { return null; }
        protected virtual UIElement GetUIElementFromNote(Note note) { return null; }
        protected virtual bool IsScrollDateWithinRange(DateTime date, bool backward) { return date >= this.CalendarInfo.MinDate && date <= this.CalendarInfo.MaxDate; }
        protected virtual DateTime GetFirstVisibleDateInWeekFromDate(DateTime date) { return date; }
        protected virtual UIElement GetAppointmentTimeFromPoint(int x, int y) { return null; }
        protected internal virtual void ScrollControl(int numberOfWeeks, bool backward, ScrollEventType scrollEventType, bool fireEvents) { }
        protected internal virtual void ResolveDayOfWeekHeaderAppearance(ref DayOfWeek dayOfWeek, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            this.CalendarLook.ResolveDayOfWeekHeaderAppearance(dayOfWeek.DayOfTheWeek, ref appData, ref requestedProps, false);
            this.ResolveRemainingFontSettings(ref appData, ref requestedProps);
        }
        protected internal virtual void ResolveDayAppearance(DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            this.CalendarLook.ResolveDayAppearance(date, ref appData, ref requestedProps, false, this.IsDayActive(date), false, false, this.CalendarInfo, false);
            this.ResolveRemainingFontSettings(ref appData, ref requestedProps);
        }
        protected internal virtual void ResolveDayHeaderAppearance(DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            this.CalendarLook.ResolveDayHeaderAppearance(date, ref appData, ref requestedProps, false, this.IsDayActive(date), false, this.CalendarInfo, false);
            this.ResolveRemainingFontSettings(ref appData, ref requestedProps);
        }
        protected internal virtual void ResolveSelectedDayHeaderAppearance(DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            this.CalendarLook.ResolveDayHeaderAppearance(date, ref appData, ref requestedProps, true, this.IsDayActive(date), false, this.CalendarInfo, false);
            this.ResolveRemainingFontSettings(ref appData, ref requestedProps);
        }
        protected internal virtual void ResolveSelectedDayAppearance(DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            this.CalendarLook.ResolveDayAppearance(date, ref appData, ref requestedProps, true, this.IsDayActive(date), false, false, this.CalendarInfo, false);
            this.ResolveRemainingFontSettings(ref appData, ref requestedProps);
        }
        protected virtual void DirtyControlChildElements(bool invalidate) { this.ControlUIElement.DirtyChildElements(invalidate); }
        protected virtual void OnCalendarLookChanged(object sender, CalendarLookChangedEventArgs args) { }
        protected virtual void OnCalendarInfoChanged(object sender, CalendarInfoChangedEventArgs args) { }
        protected virtual void OnScrollValueChanged(object sender, EventArgs args) { }
        protected virtual void OnInternalScroll(object sender, ScrollEventArgs args) { }
        protected internal virtual Rectangle GetGenericHeaderRect() { return Rectangle.Empty; }
        protected internal virtual int GetRequiredHeaderHeight() { return 0; }
        protected internal virtual int GetPreWeekAreaWidth() { return 0; }

        private void ScrollValueChanged(object sender, EventArgs args) { this.OnScrollValueChanged(sender, args); }

        private void InternalScroll(object sender, ScrollEventArgs args) { this.OnInternalScroll(sender, args); }

        #endregion

        #region Calendar info and look

        protected override void OnCalendarInfoAttach(UltraCalendarInfo newInfo, UltraCalendarInfo oldInfo)
        {
            if (oldInfo != null)
                oldInfo.CalendarInfoChanged -= this.CalendarInfoChanged;
            if (newInfo != null)
                newInfo.CalendarInfoChanged += this.CalendarInfoChanged;
            this.selection.ResetDayStrategy();
            this.selection.ResetActivityStrategy();
            this.selection.PivotItem = null;
            base.OnCalendarInfoAttach(newInfo, oldInfo);
        }

        protected override void OnCalendarLookAttach(UltraCalendarLook newLook, UltraCalendarLook oldLook)
        {
            if (oldLook != null)
                oldLook.CalendarLookChanged -= this.CalendarLookChanged;
            if (newLook != null)
            {
                newLook.CalendarLookChanged += this.CalendarLookChanged;
                this.scrollBar.ScrollBarLook = newLook.ScrollBarLook;
            }
            base.OnCalendarLookAttach(newLook, oldLook);
        }

        private void CalendarInfoChanged(object sender, CalendarInfoChangedEventArgs e) { this.OnCalendarInfoChanged(sender, e); }

        private void CalendarLookChanged(object sender, CalendarLookChangedEventArgs e) { this.OnCalendarLookChanged(sender, e); }

        /// <summary>The scroll bar is set up once the control is created, from its first visible day.</summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            this.scrollBar.ScrollBarLook = this.CalendarLook.ScrollBarLook;
            this.InitializeScrollbar();
        }

        #endregion

        #region Settings

        [Browsable(false)]
        public UltraMonthViewSingleEventManager EventManager
        {
            get
            {
                if (this.eventManager == null)
                    this.eventManager = new UltraMonthViewSingleEventManager(this);
                return this.eventManager;
            }
        }

        public UIElementBorderStyle BorderStyle
        {
            get { return this.borderStyleValue; }
            set { this.SetLayout(ref this.borderStyleValue, value, PropertyIds.BorderStyle); }
        }

        public UIElementBorderStyle BorderStyleDay
        {
            get { return this.borderStyleDayValue; }
            set { this.SetLayout(ref this.borderStyleDayValue, value, PropertyIds.BorderStyle); }
        }

        public ActivityDisplayStyleEnum ActivityDisplayStyle { get { return this.activityDisplayStyle; } set { this.SetLayout(ref this.activityDisplayStyle, value); } }

        public DayDisplayStyleEnum DayDisplayStyle { get { return this.dayDisplayStyle; } set { this.SetLayout(ref this.dayDisplayStyle, value); } }

        public TimeDisplayStyleEnum TimeDisplayStyle { get { return this.timeDisplayStyle; } set { this.SetLayout(ref this.timeDisplayStyle, value); } }

        /// <summary>True to show an appointment's end time beside its start time when there is room.</summary>
        public bool AppointmentEndTimeVisible { get { return this.appointmentEndTimeVisible; } set { this.SetLayout(ref this.appointmentEndTimeVisible, value); } }

        /// <summary>True to open the appointment dialog for an activity on Enter.</summary>
        public bool AutoAppointmentDialog { get { return this.autoAppointmentDialog; } set { this.autoAppointmentDialog = value; this.NotifyPropChange(PropertyIds.AutoAppointmentDialog); } }

        public bool ScrollbarVisible { get { return this.scrollbarVisible; } set { this.SetLayout(ref this.scrollbarVisible, value, PropertyIds.ScrollbarVisible); } }

        /// <summary>Weeks scrolled by an arrow of the scroll bar.</summary>
        public int ScrollChangeSmall
        {
            get { return this.scrollChangeSmall; }
            set
            {
                if (value < 1)
                    throw new ArgumentOutOfRangeException("value");
                this.scrollChangeSmall = value;
                this.scrollBar.SmallChange = value;
            }
        }

        /// <summary>True to show a tooltip over an appointment or note whose text does not fit.</summary>
        public bool ShowActivityToolTips { get { return this.showActivityToolTips; } set { this.showActivityToolTips = value; } }

        internal bool ShouldDisplayAppointmentTooltips { get { return this.showActivityToolTips; } }

        internal bool ShouldDisplayNoteTooltips { get { return this.showActivityToolTips; } }

        public AppearanceBase Appearance
        {
            get
            {
                if (this.appearance == null)
                {
                    this.appearance = new AppearanceHolder();
                    this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                this.appearance.Collection = this.Appearances;
                return this.appearance.Appearance;
            }
            set
            {
                AppearanceBase current = this.Appearance;
                if (current != value)
                {
                    this.appearance.Appearance = value;
                    this.NotifyPropChange(PropertyIds.Appearance);
                }
            }
        }

        [Browsable(false)]
        public bool HasAppearance { get { return this.appearance != null && this.appearance.HasAppearance; } }

        internal UIElementBorderStyle GetResolvedBorderStyle()
        {
            return this.borderStyleValue == UIElementBorderStyle.Default ? UIElementBorderStyle.Solid : this.borderStyleValue;
        }

        internal UIElementBorderStyle GetResolvedBorderStyleDay()
        {
            return this.borderStyleDayValue == UIElementBorderStyle.Default ? UIElementBorderStyle.Solid : this.borderStyleDayValue;
        }

        private void SetLayout<T>(ref T field, T value)
        {
            this.SetLayout(ref field, value, null);
        }

        private void SetLayout<T>(ref T field, T value, Enum id)
        {
            if (object.Equals(field, value))
                return;
            field = value;
            this.DirtyControlChildElements(true);
            if (id != null)
                this.NotifyPropChange(id);
        }

        #endregion

        #region Scrolling

        public int GetScrollbarWidth() { return SystemInformation.VerticalScrollBarWidth; }

        /// <summary>The first visible day the thumb stands for at its minimum: one week per step below the middle.</summary>
        internal DateTime GetEarliestThumbDate()
        {
            int steps = (this.scrollBar.Maximum - this.scrollBar.Minimum) / 2;
            return AddDaysWithin(this.firstScrollDate, -7L * steps);
        }

        /// <summary>The first visible day the thumb stands for at its maximum.</summary>
        internal DateTime GetLatestThumbDate()
        {
            int steps = this.scrollBar.Maximum - this.scrollBar.Minimum - (this.scrollBar.Maximum - this.scrollBar.Minimum) / 2;
            return AddDaysWithin(this.firstScrollDate, 7L * steps);
        }

        private static DateTime AddDaysWithin(DateTime date, long days)
        {
            if (days < 0 && (date - DateTime.MinValue).TotalDays < -days)
                return DateTime.MinValue.Date;
            if (days > 0 && (DateTime.MaxValue - date).TotalDays < days)
                return DateTime.MaxValue.Date;
            return date.AddDays(days);
        }

        /// <summary>The tooltip that shows the date the scroll thumb stands for.</summary>
        internal Infragistics.Win.ToolTip scrollTip
        {
            get
            {
                if (this.scrollToolTip == null)
                    this.scrollToolTip = new Infragistics.Win.ToolTip(this);
                return this.scrollToolTip;
            }
        }

        /// <summary>The tooltip of an activity whose text does not fit.</summary>
        internal Infragistics.Win.ToolTip toolTip
        {
            get
            {
                if (this.activityToolTip == null)
                    this.activityToolTip = new Infragistics.Win.ToolTip(this);
                return this.activityToolTip;
            }
        }

        public event BeforeScrollEventHandler BeforeScroll;

        public event AfterScrollEventHandler AfterScroll;

        protected internal virtual void OnBeforeScroll(BeforeScrollEventArgs e)
        {
            if (this.BeforeScroll != null)
                this.BeforeScroll(this, e);
        }

        protected internal virtual void OnAfterScroll(AfterScrollEventArgs e)
        {
            if (this.AfterScroll != null)
                this.AfterScroll(this, e);
        }

        #endregion

        #region Days

        internal DateTime RemoveTime(DateTime date) { return date.Date; }

        internal bool IsDayActive(DateTime date)
        {
            Day active = this.CalendarInfo.ActiveDay;
            return active != null && active.Date.Date == date.Date;
        }

        internal bool IsDaySelected(DateTime date) { return this.CalendarInfo.SelectedDateRanges.Exists(date.Date); }

        /// <summary>The days of the week that show.</summary>
        internal int GetNumberOfVisibleDays()
        {
            int count = 0;
            foreach (DayOfWeek dayOfWeek in this.CalendarInfo.DaysOfWeek)
                if (dayOfWeek.Visible)
                    count++;
            return count;
        }

        /// <summary>The next date after the date whose day of the week shows (the date itself when none shows).</summary>
        internal DateTime GetNextVisibleDay(DateTime date) { return this.StepToVisibleDay(date, 1); }

        internal DateTime GetPreviousVisibleDay(DateTime date) { return this.StepToVisibleDay(date, -1); }

        private DateTime StepToVisibleDay(DateTime date, int step)
        {
            DaysOfWeekCollection days = this.CalendarInfo.DaysOfWeek;
            DateTime next = date;
            for (int i = 0; i < 7; i++)
            {
                if ((step < 0 && next.Date <= DateTime.MinValue.Date) || (step > 0 && next.Date >= DateTime.MaxValue.Date))
                    return date;
                next = next.AddDays(step);
                if (days[next.DayOfWeek].Visible)
                    return next;
            }
            return date;
        }

        internal bool IsMultiDayAppointment(Appointment appointment)
        {
            DateTime end = appointment.EndDateTime;
            if (end > appointment.StartDateTime && end.TimeOfDay == TimeSpan.Zero)
                end = end.AddTicks(-1);
            return end.Date > appointment.StartDateTime.Date;
        }

        internal bool IsMultiDayHoliday(Holiday holiday) { return holiday.NumberOfDays > 1; }

        #endregion

        #region Measures and alignment

        internal int GetDefaultPaddingConst() { return 2; }
        internal int GetInterActivityPaddingConst() { return 1; }
        internal int GetDayNumberBorderPaddingConst() { return 1; }
        internal int GetDayNumberHeightPaddingConst() { return 2; }
        internal int GetAppointmentPaddingConst() { return 4; }
        internal int GetHolidayPaddingConst() { return 2; }
        internal int GetClockImageSizeConst() { return ClockImageSize; }

        internal UIElement GetControlUIElement() { return this.ControlUIElement; }

        /// <summary>The size of the text in the font of the context: an element's appearance, a day of the week's header, a holiday, else the control's font.</summary>
        internal Size MeasureString(string text, object context)
        {
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.FontData;
            if (context is UIElement)
                ((UIElement)context).ResolveAppearance(ref appData, ref flags);
            else if (context is DayOfWeek)
            {
                DayOfWeek dayOfWeek = (DayOfWeek)context;
                this.ResolveDayOfWeekHeaderAppearance(ref dayOfWeek, ref appData, ref flags);
            }
            else if (context is Holiday)
                this.ResolveHolidayAppearance((Holiday)context, ref appData, ref flags);
            return this.MeasureString(text, ref appData);
        }

        private Size MeasureString(string text, ref AppearanceData appData)
        {
            Font font = this.Font;
            Font created = appData.HasFontData ? appData.CreateFont(font) : null;
            try
            {
                using (Graphics graphics = DrawUtility.CreateReferenceGraphics(this))
                {
                    SizeF size = graphics.MeasureString(string.IsNullOrEmpty(text) ? " " : text, created ?? font);
                    return new Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
                }
            }
            finally
            {
                if (created != null)
                    created.Dispose();
            }
        }

        /// <summary>The height of one line of the activity in its font, with padding.</summary>
        internal int GetAppointmentRectHeight(Appointment appointment)
        {
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.FontData;
            this.ResolveAppointmentAppearance(appointment, ref appData, ref flags);
            return Math.Max(this.MeasureString("Wj", ref appData).Height, ClockImageSize) + this.GetDefaultPaddingConst();
        }

        internal int GetHolidayRectHeight(Holiday holiday)
        {
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.FontData;
            this.ResolveHolidayAppearance(holiday, ref appData, ref flags);
            return this.MeasureString("Wj", ref appData).Height + this.GetDefaultPaddingConst();
        }

        internal int GetNoteRectHeight(Note note)
        {
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.FontData;
            this.ResolveNoteAppearance(note, ref appData, ref flags);
            return this.MeasureString("Wj", ref appData).Height + this.GetDefaultPaddingConst();
        }

        /// <summary>True when the appointment has a reminder that is on.</summary>
        internal bool ShowReminder(Appointment appointment)
        {
            return appointment != null && appointment.Reminder != null && appointment.Reminder.Enabled;
        }

        /// <summary>The size of the reminder mark: the letter "A" of the symbol font at the appointment's font size.</summary>
        internal Size GetAppointmentReminderSize(Appointment appointment)
        {
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.FontData;
            this.ResolveAppointmentAppearance(appointment, ref appData, ref flags);
            appData.FontData.Name = "MS Outlook";
            return this.MeasureString("A", ref appData);
        }

        /// <summary>The text up to its first line break.</summary>
        internal string GetFirstLineOfString(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            int end = text.IndexOfAny(new char[] { '\r', '\n' });
            return end < 0 ? text : text.Substring(0, end);
        }

        /// <summary>The time in the short time pattern, or hours and minutes with the AM/PM designator.</summary>
        internal string GetTimeWithAMPMDesignator(DateTime time, bool includeDesignator)
        {
            DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
            string text = time.ToString("h:mm", format);
            if (includeDesignator)
                text += (time.Hour < 12 ? format.AMDesignator : format.PMDesignator).ToLower(CultureInfo.CurrentCulture);
            return text;
        }

        internal ContentAlignment ConvertHAlignVAlignToContentAlignment(HAlign hAlign, VAlign vAlign)
        {
            return AppearanceData.ContentAlignmentFromHVAlign(hAlign, vAlign);
        }

        /// <summary>Places the image element at its image's size within its parent, as the alignment says.</summary>
        internal void AlignImageUIElement(ImageUIElement imageElement, ContentAlignment alignment)
        {
            if (imageElement == null || imageElement.Image == null || imageElement.Parent == null)
                return;
            Size size = ((Image)imageElement.Image).Size;
            imageElement.Rect = Align(new Rectangle(Point.Empty, size), imageElement.Parent.RectInsideBorders, alignment);
        }

        /// <summary>Places the text element at its text's size in the font within its parent, as the alignment says.</summary>
        internal void AlignTextUIElement(TextUIElement textElement, Font font, ContentAlignment alignment)
        {
            if (textElement == null || textElement.Parent == null)
                return;
            Size size;
            using (Graphics graphics = DrawUtility.CreateReferenceGraphics(this))
                size = Size.Ceiling(graphics.MeasureString(string.IsNullOrEmpty(textElement.Text) ? " " : textElement.Text, font ?? this.Font));
            Rectangle outer = textElement.Parent.RectInsideBorders;
            size = new Size(Math.Min(size.Width, outer.Width), Math.Min(size.Height, outer.Height));
            textElement.Rect = Align(new Rectangle(Point.Empty, size), outer, alignment);
        }

        private static Rectangle Align(Rectangle inner, Rectangle outer, ContentAlignment alignment)
        {
            HAlign hAlign;
            VAlign vAlign;
            AppearanceData.HVAlignFromContentAlignment(alignment, out hAlign, out vAlign);
            inner.Location = outer.Location;
            DrawUtility.AdjustHAlign(hAlign, ref inner, outer);
            DrawUtility.AdjustVAlign(vAlign, ref inner, outer);
            return inner;
        }

        #endregion

        #region Appearances

        /// <summary>The control's own appearance, then its colours, font and background image.</summary>
        internal void ResolveControlAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            if (this.HasAppearance)
                this.Appearance.MergeData(ref appData, ref requestedProps);
            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appData.BackColor = this.BackColor;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
            if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                appData.ForeColor = this.ForeColor;
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }
            if ((requestedProps & AppearancePropFlags.ImageBackground) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.ImageBackground) && this.BackgroundImage != null)
            {
                appData.ImageBackground = this.BackgroundImage;
                requestedProps &= ~AppearancePropFlags.ImageBackground;
            }
            this.ResolveRemainingFontSettings(ref appData, ref requestedProps);
        }

        /// <summary>Font name and size not yet set come from the control's font.</summary>
        internal void ResolveRemainingFontSettings(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            if ((requestedProps & AppearancePropFlags.FontName) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.FontName))
            {
                appData.FontData.Name = this.Font.Name;
                requestedProps &= ~AppearancePropFlags.FontName;
            }
            if ((requestedProps & AppearancePropFlags.FontSizeInPoints) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.FontSizeInPoints))
            {
                appData.FontData.SizeInPoints = this.Font.SizeInPoints;
                requestedProps &= ~AppearancePropFlags.FontSizeInPoints;
            }
        }

        internal void ResolveAppointmentAppearance(Appointment appointment, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            this.CalendarLook.ResolveAppointmentAppearance(appointment, ref appData, ref requestedProps, appointment.Selected);
            this.ResolveRemainingFontSettings(ref appData, ref requestedProps);
        }

        internal void ResolveHolidayAppearance(Holiday holiday, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            this.CalendarLook.ResolveHolidayAppearance(holiday, ref appData, ref requestedProps, holiday.Selected);
            this.ResolveRemainingFontSettings(ref appData, ref requestedProps);
        }

        internal void ResolveNoteAppearance(Note note, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            this.CalendarLook.ResolveNoteAppearance(note, ref appData, ref requestedProps, note.Selected);
            this.ResolveRemainingFontSettings(ref appData, ref requestedProps);
        }

        #endregion

        #region Activities and editing

        public event BeforeAppointmentEditEventHandler BeforeAppointmentEdit;
        public event AfterAppointmentEditEventHandler AfterAppointmentEdit;
        public event BeforeNoteEditEventHandler BeforeNoteEdit;
        public event AfterNoteEditEventHandler AfterNoteEdit;
        public event MoreActivityIndicatorClickedEventHandler MoreActivityIndicatorClicked;
        public event BeforeActivitiesDeletedEventHandler BeforeActivitiesDeleted;
        public event AfterActivitiesDeletedEventHandler AfterActivitiesDeleted;

        protected internal virtual void OnBeforeAppointmentEdit(BeforeAppointmentEditEventArgs e) { if (this.BeforeAppointmentEdit != null) this.BeforeAppointmentEdit(this, e); }
        protected internal virtual void OnAfterAppointmentEdit(AfterAppointmentEditEventArgs e) { if (this.AfterAppointmentEdit != null) this.AfterAppointmentEdit(this, e); }
        protected internal virtual void OnBeforeNoteEdit(BeforeNoteEditEventArgs e) { if (this.BeforeNoteEdit != null) this.BeforeNoteEdit(this, e); }
        protected internal virtual void OnAfterNoteEdit(AfterNoteEditEventArgs e) { if (this.AfterNoteEdit != null) this.AfterNoteEdit(this, e); }
        protected internal virtual void OnMoreActivityIndicatorClicked(MoreActivityIndicatorClickedEventArgs e) { if (this.MoreActivityIndicatorClicked != null) this.MoreActivityIndicatorClicked(this, e); }

        /// <summary>True while an appointment or note is edited in place.</summary>
        [Browsable(false)]
        public bool IsInEditMode { get { return this.isInEditMode; } internal set { this.isInEditMode = value; } }

        internal InPlaceEditor EditControl
        {
            get
            {
                if (this.editControl == null)
                    this.editControl = new InPlaceEditor(this);
                return this.editControl;
            }
        }

        /// <summary>Edits the subject of an unlocked appointment, or the text of an unlocked note, in place.</summary>
        internal void EditActivity(ISelectableItem item)
        {
            UIElement element = null;
            Appointment appointment = item as Appointment;
            Note note = item as Note;
            if (appointment != null && !appointment.Locked)
                element = this.GetUIElementFromAppointment(appointment);
            else if (note != null && !note.Locked)
                element = this.GetUIElementFromNote(note);
            if (element != null)
                this.EditControl.Attach(element, note != null);
        }

        /// <summary>Opens the appointment dialog for the pivot appointment.</summary>
        internal void DisplayAppointmentDialog()
        {
            Appointment appointment = this.pivotItem as Appointment;
            if (appointment != null)
                this.CalendarInfo.DisplayAppointmentDialog(appointment);
        }

        /// <summary>Opens the appointment dialog for a new all-day appointment over the selected days (or the active day).</summary>
        internal void AddNewAppointmentForSelectedDays()
        {
            UltraCalendarInfo info = this.CalendarInfo;
            DateTime start = DateTime.MaxValue, end = DateTime.MinValue;
            foreach (DateRange range in info.SelectedDateRanges)
            {
                if (range.StartDate < start)
                    start = range.StartDate;
                if (range.EndDate > end)
                    end = range.EndDate;
            }
            if (start > end)
            {
                if (info.ActiveDay == null)
                    return;
                start = end = info.ActiveDay.Date;
            }
            info.DisplayAppointmentDialog(start.Date, end.Date.AddDays(1), true);
        }

        /// <summary>Removes the selected appointments, notes and holidays that are not locked, unless a BeforeActivitiesDeleted handler cancels.</summary>
        internal void RemoveSelectedActivities()
        {
            UltraCalendarInfo info = this.CalendarInfo;
            BeforeActivitiesDeletedEventArgs before = new BeforeActivitiesDeletedEventArgs(this);
            if (this.BeforeActivitiesDeleted != null)
                this.BeforeActivitiesDeleted(this, before);
            if (before.Cancel)
                return;
            foreach (Appointment appointment in info.SelectedAppointments.All)
                if (!appointment.Locked)
                    info.Appointments.Remove(appointment);
            foreach (Note note in info.SelectedNotes.All)
                if (!note.Locked)
                    info.Notes.Remove(note);
            foreach (Holiday holiday in info.SelectedHolidays.All)
                info.Holidays.Remove(holiday);
            this.selection.PivotItem = null;
            if (this.AfterActivitiesDeleted != null)
                this.AfterActivitiesDeleted(this, EventArgs.Empty);
        }

        #endregion

        #region Selection

        /// <summary>The item a range selection, and keyboard moves, start from.</summary>
        protected ISelectableItem pivotItem
        {
            get { return this.selection.PivotItem; }
            set { this.selection.PivotItem = value; }
        }

        internal void ResetSelectionStrategyDay() { this.selection.ResetDayStrategy(); }

        internal void ResetSelectionStrategyActivity() { this.selection.ResetActivityStrategy(); }

        ISelectionStrategy ISelectionManager.GetSelectionStrategy(ISelectableItem item) { return this.selection.GetSelectionStrategy(this, item); }
        Control ISelectionManager.GetControl() { return this; }
        bool ISelectionManager.ActivateItem(ISelectableItem item) { return this.selection.ActivateItem(item); }
        bool ISelectionManager.SelectItem(ISelectableItem item, bool clearExistingSelection) { return this.selection.SelectItem(item, clearExistingSelection); }
        bool ISelectionManager.SelectRange(ISelectableItem item, bool clearExistingSelection) { return this.selection.SelectRange(item, clearExistingSelection); }
        void ISelectionManager.UnselectItem(ISelectableItem item, bool clearExistingSelection) { this.selection.UnselectItem(item, clearExistingSelection); }
        void ISelectionManager.UnselectRange(ISelectableItem item, bool clearExistingSelection) { this.selection.UnselectRange(item, clearExistingSelection); }
        ISelectableItem ISelectionManager.GetPivotItem(ISelectableItem item) { return this.selection.GetPivotItem(item); }
        void ISelectionManager.SetPivotItem(ISelectableItem item, bool isRangeSelect) { this.selection.SetPivotItem(item, isRangeSelect); }
        void ISelectionManager.SetInitialSelection(ISelectableItem item) { this.selection.SetInitialSelection(item); }
        void ISelectionManager.ClearInitialSelection() { this.selection.ClearInitialSelection(); }
        bool ISelectionManager.IsItemSelectableWithCurrentSelection(ISelectableItem item) { return this.selection.IsItemSelectableWithCurrentSelection(item); }
        bool ISelectionManager.IsMaxSelectedItemsExceeded(ISelectableItem item) { return this.selection.IsMaxSelectedItemsExceeded(item); }
        ISelectableItem ISelectionManager.ItemNearestPoint(Point point, ISelectableItem lastItem) { return CalendarItemSelection.ItemNearestPoint(this.ControlUIElement, point, lastItem); }
        void ISelectionManager.TranslateItem(ref ISelectableItem item) { }
        void ISelectionManager.EnterSnakingMode(ISelectableItem item) { }
        bool ISelectionManager.OnDragStart(ISelectableItem item, Point mousePosition) { return false; }
        void ISelectionManager.OnDragMove(ref MouseMessageInfo msgInfo) { }
        void ISelectionManager.OnDragEnd(bool cancelled) { this.isDraggingActivity = false; }
        void ISelectionManager.OnMouseUp(ref MouseMessageInfo msgInfo) { }
        bool ISelectionManager.DoesDragNeedScrollHorizontal(Point mousePosition, ref int timerInterval) { return false; }
        bool ISelectionManager.DoesDragNeedScrollVertical(Point mousePosition, ref int timerInterval) { return false; }
        void ISelectionManager.DoDragScrollHorizontal(int timerInterval) { }
        void ISelectionManager.DoDragScrollVertical(int timerInterval) { }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.activityToolTip != null)
                    this.activityToolTip.Dispose();
                if (this.scrollToolTip != null)
                    this.scrollToolTip.Dispose();
                if (this.editControl != null)
                    this.editControl.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
