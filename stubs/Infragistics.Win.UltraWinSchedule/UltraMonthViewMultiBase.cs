// Stand-in for the multi-month calendar control base (UltraMonthViewMulti, UltraCalendarCombo): the grid of visible months, its settings, metrics, scrolling, appearances, month popup, day tooltips and day selection.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.MonthViewMulti;

namespace Infragistics.Win.UltraWinSchedule
{
    public abstract class UltraMonthViewMultiBase : UltraScheduleControlBase, ISelectionManager
    {
        private Control monthCalendarControl;

        /// <summary>How the multi-month control sizes itself (the combo's drop-down always fits its months).</summary>
        protected ResizeMode resizeModeValue = ResizeMode.SizeToCalendar;
        private MetricInfo monthSizeInfo;
        private VisibleMonths visibleMonths;
        private DateTime firstMonthDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        private Size monthDimensions = new Size(1, 1);
        private int metricsVersion;
        private MonthOrientation monthOrientation = MonthOrientation.AcrossThenDown;
        private bool trailingDaysVisible = true, placeHoldersVisible, weekNumbersVisible, monthHeadersVisible = true, scrollButtonsVisible = true;
        private bool allowMonthPopup = true, useAlternateMonthAppearances;
        private bool? allowMonthSelection, allowWeekSelection;
        private DayDisplayStyle dayDisplayStyle = DayDisplayStyle.DayNumber;
        private DayOfWeekDisplayStyle dayOfWeekDisplayStyle = DayOfWeekDisplayStyle.FirstRow;
        private DayOfWeekCaptionStyle dayOfWeekCaptionStyle = DayOfWeekCaptionStyle.FirstLetter;
        private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
        private UIElementBorderStyle borderStyleCalendar = UIElementBorderStyle.Default, borderStyleDay = UIElementBorderStyle.Default;
        private UIElementBorderStyle borderStyleMonthHeader = UIElementBorderStyle.Default, borderStyleMonthPopup = UIElementBorderStyle.Default;
        private bool overrideFontSettings;
        private AppearanceHolder monthPopupAppearance, scrollButtonAppearance;
        private UltraMonthPopupControl monthPopup;
        private VisibleMonth monthPopupMonth;
        private System.Windows.Forms.ToolTip toolTip;
        private Infragistics.Win.ToolTip dayToolTip;
        private readonly CalendarItemSelection selection;

        /// <summary>The day element the left button went down on, and the one last right-clicked.</summary>
        internal DayUIElement mdDayElement, rcDayUIElement;

        protected UltraMonthViewMultiBase()
        {
            this.selection = new CalendarItemSelection(this, () => this.CalendarInfo);
        }

        /// <summary>The actions the month calendar behind both controls performs.</summary>
        public enum MonthCalendarAction
        {
            PreviousDay, NextDay, PreviousDayKeepSelection, NextDayKeepSelection,
            SameDayInPreviousWeek, SameDayInNextWeek, SameDayInPreviousWeekKeepSelection, SameDayInNextWeekKeepSelection,
            SameDayInPreviousMonth, SameDayInNextMonth, SameDayInPreviousMonthKeepSelection, SameDayInNextMonthKeepSelection,
            FirstVisibleDayOfWeek, LastVisibleDayOfWeek, FirstVisibleDayOfWeekKeepSelection, LastVisibleDayOfWeekKeepSelection,
            FirstVisibleDay, LastVisibleDay, FirstVisibleDayKeepSelection, LastVisibleDayKeepSelection,
            FirstDayOfMonth, LastDayOfMonth, FirstDayOfMonthKeepSelection, LastDayOfMonthKeepSelection,
            ScrollPrevious, ScrollNext, ToggleDaySelection, PreviousControl, NextControl, CloseMonthPopup
        }

        #region Hooks the two controls fill in

        protected virtual void CalendarInfoChanged(object sender, CalendarInfoChangedEventArgs e) { }
        protected virtual void CalendarLookChanged(object sender, CalendarLookChangedEventArgs e) { }
        protected virtual bool ShouldCalendarReceiveFocus() { return this.CanFocus && !this.Focused; }
        protected virtual void AdjustSizeIfPossible() { }
        protected virtual void InvalidateCalendarControlUIElement() { }
        protected virtual void DirtyCalendarElements() { }
        protected virtual UIElementBorderStyle CalendarControlBorderStyleResolved() { return UIElementBorderStyle.None; }
        protected virtual void VerifyScrollButtonsEnabled() { }
        protected internal virtual ControlUIElementBase CalendarControlUIElement() { return this.ControlUIElement; }
        protected internal virtual void ResolveCalendarAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps) { }
        protected internal virtual void InitializeFontOverride(ref AppearanceData appearance) { }
        protected virtual void OnBeforeDisplayDayToolTip(DayToolTipEventArgs e) { }
        protected virtual void OnBeforeMonthScroll(BeforeMonthScrollEventArgs e) { }
        protected virtual void OnAfterMonthScroll(EventArgs e) { }
        protected virtual void OnVisibleMonthsChanged(EventArgs e) { }
        protected virtual void OnBeforeDisplayMonthPopup(BeforeDisplayMonthPopupEventArgs e) { }
        protected virtual void OnAfterDisplayMonthPopup(AfterDisplayMonthPopupEventArgs e) { }
        protected virtual void OnSelectionMouseUp(ref MouseMessageInfo msginfo) { }
        /// <summary>True when the calendar's border comes from the control's own border setting (the combo's drop-down border).</summary>
        protected internal virtual bool UseCalendarBorderStyle { get { return false; } }
        protected virtual bool AllowWeekSelectionDefault { get { return true; } }
        protected virtual bool AllowMonthSelectionDefault { get { return true; } }

        /// <summary>The months' sizes depend on fonts, borders and settings: a new version makes the metrics measure again.</summary>
        protected virtual void MetricsChanged()
        {
            this.metricsVersion++;
        }

        #endregion

        #region Calendar info and look

        protected override void OnCalendarInfoAttach(UltraCalendarInfo newInfo, UltraCalendarInfo oldInfo)
        {
            if (oldInfo != null)
                oldInfo.CalendarInfoChanged -= this.OnCalendarInfoChanged;
            if (newInfo != null)
                newInfo.CalendarInfoChanged += this.OnCalendarInfoChanged;
            this.selection.ResetDayStrategy();
            this.selection.PivotItem = null;
            base.OnCalendarInfoAttach(newInfo, oldInfo);
        }

        protected override void OnCalendarLookAttach(UltraCalendarLook newLook, UltraCalendarLook oldLook)
        {
            if (oldLook != null)
                oldLook.CalendarLookChanged -= this.OnCalendarLookChanged;
            if (newLook != null)
                newLook.CalendarLookChanged += this.OnCalendarLookChanged;
            this.MetricsChanged();
            base.OnCalendarLookAttach(newLook, oldLook);
        }

        private void OnCalendarInfoChanged(object sender, CalendarInfoChangedEventArgs e) { this.CalendarInfoChanged(sender, e); }

        private void OnCalendarLookChanged(object sender, CalendarLookChangedEventArgs e) { this.CalendarLookChanged(sender, e); }

        #endregion

        #region Layout and metrics

        /// <summary>The control the months are drawn on: the control itself, or the combo's drop-down.</summary>
        [Browsable(false)]
        public Control MonthCalendarControl
        {
            get { return this.monthCalendarControl ?? this; }
            set { this.monthCalendarControl = value; }
        }

        [Browsable(false)]
        public MetricInfo MonthSizeInfo
        {
            get
            {
                if (this.monthSizeInfo == null)
                    this.monthSizeInfo = new MetricInfo(this);
                return this.monthSizeInfo;
            }
            set { this.monthSizeInfo = value; }
        }

        [Browsable(false)]
        public int MetricsVersion { get { return this.metricsVersion; } }

        [Browsable(false)]
        public VisibleMonths VisibleMonths
        {
            get
            {
                if (this.visibleMonths == null)
                {
                    this.visibleMonths = new VisibleMonths(this);
                    this.visibleMonths.Reset();
                }
                return this.visibleMonths;
            }
        }

        /// <summary>The first month shown.</summary>
        [Browsable(false)]
        public Month FirstMonth { get { return this.CalendarInfo.GetMonth(this.firstMonthDate.Month, this.firstMonthDate.Year); } }

        /// <summary>Months across and down.</summary>
        [Browsable(false)]
        public Size MonthDimensionsResolved { get { return this.monthDimensions; } }

        internal void ResetMonthDimensions(Size dimensions)
        {
            dimensions = new Size(Math.Max(1, dimensions.Width), Math.Max(1, dimensions.Height));
            if (dimensions == this.monthDimensions)
                return;
            this.monthDimensions = dimensions;
            this.ResetVisibleMonths();
        }

        private void ResetVisibleMonths()
        {
            if (this.visibleMonths != null)
                this.visibleMonths.Reset();
            this.DirtyCalendarElements();
        }

        internal void FireOnVisibleMonthsChanged()
        {
            this.VerifyScrollButtonsEnabled();
            this.OnVisibleMonthsChanged(EventArgs.Empty);
        }

        public MonthOrientation MonthOrientation
        {
            get { return this.monthOrientation; }
            set { this.SetLayout(ref this.monthOrientation, value); }
        }

        public bool TrailingDaysVisible { get { return this.trailingDaysVisible; } set { this.SetLayout(ref this.trailingDaysVisible, value); } }

        public bool PlaceHoldersVisible { get { return this.placeHoldersVisible; } set { this.SetLayout(ref this.placeHoldersVisible, value); } }

        public bool WeekNumbersVisible { get { return this.weekNumbersVisible; } set { this.SetMetrics(ref this.weekNumbersVisible, value); } }

        public bool MonthHeadersVisible { get { return this.monthHeadersVisible; } set { this.SetMetrics(ref this.monthHeadersVisible, value); } }

        public bool ScrollButtonsVisible { get { return this.scrollButtonsVisible; } set { this.SetLayout(ref this.scrollButtonsVisible, value); } }

        public bool AllowMonthPopup { get { return this.allowMonthPopup; } set { this.allowMonthPopup = value; } }

        public bool AllowMonthSelection { get { return this.allowMonthSelection ?? this.AllowMonthSelectionDefault; } set { this.allowMonthSelection = value; } }

        public bool AllowWeekSelection { get { return this.allowWeekSelection ?? this.AllowWeekSelectionDefault; } set { this.allowWeekSelection = value; } }

        public bool UseAlternateMonthAppearances { get { return this.useAlternateMonthAppearances; } set { this.SetLayout(ref this.useAlternateMonthAppearances, value); } }

        public DayDisplayStyle DayDisplayStyle { get { return this.dayDisplayStyle; } set { this.SetLayout(ref this.dayDisplayStyle, value); } }

        public DayOfWeekDisplayStyle DayOfWeekDisplayStyle { get { return this.dayOfWeekDisplayStyle; } set { this.SetMetrics(ref this.dayOfWeekDisplayStyle, value); } }

        public DayOfWeekCaptionStyle DayOfWeekCaptionStyle { get { return this.dayOfWeekCaptionStyle; } set { this.SetMetrics(ref this.dayOfWeekCaptionStyle, value); } }

        public UIElementButtonStyle ButtonStyle { get { return this.buttonStyle; } set { this.SetLayout(ref this.buttonStyle, value); } }

        /// <summary>True when the fonts of the control's appearance override those of the calendar look.</summary>
        public bool OverrideFontSettings { get { return this.overrideFontSettings; } set { this.SetMetrics(ref this.overrideFontSettings, value); } }

        public UIElementBorderStyle BorderStyleCalendar { get { return this.borderStyleCalendar; } set { this.SetMetrics(ref this.borderStyleCalendar, value, PropertyIds.BorderStyle); } }

        public UIElementBorderStyle BorderStyleDay { get { return this.borderStyleDay; } set { this.SetMetrics(ref this.borderStyleDay, value, PropertyIds.BorderStyle); } }

        public UIElementBorderStyle BorderStyleMonthHeader { get { return this.borderStyleMonthHeader; } set { this.SetMetrics(ref this.borderStyleMonthHeader, value, PropertyIds.BorderStyle); } }

        public UIElementBorderStyle BorderStyleMonthPopup { get { return this.borderStyleMonthPopup; } set { this.borderStyleMonthPopup = value; } }

        [Browsable(false)]
        public UIElementBorderStyle BorderStyleCalendarResolved
        {
            get { return this.UseCalendarBorderStyle ? this.CalendarControlBorderStyleResolved() : Resolve(this.borderStyleCalendar, UIElementBorderStyle.None); }
        }

        [Browsable(false)]
        public UIElementBorderStyle BorderStyleDayResolved { get { return Resolve(this.borderStyleDay, UIElementBorderStyle.None); } }

        [Browsable(false)]
        public UIElementBorderStyle BorderStyleMonthHeaderResolved { get { return Resolve(this.borderStyleMonthHeader, UIElementBorderStyle.RaisedSoft); } }

        [Browsable(false)]
        public UIElementBorderStyle BorderStyleMonthPopupResolved { get { return Resolve(this.borderStyleMonthPopup, UIElementBorderStyle.Solid); } }

        private static UIElementBorderStyle Resolve(UIElementBorderStyle style, UIElementBorderStyle defaultStyle)
        {
            return style == UIElementBorderStyle.Default ? defaultStyle : style;
        }

        /// <summary>True in the designer.</summary>
        [Browsable(false)]
        public bool IsDesignMode { get { return this.DesignMode; } }

        private void SetLayout<T>(ref T field, T value)
        {
            if (object.Equals(field, value))
                return;
            field = value;
            this.ResetVisibleMonths();
        }

        private void SetMetrics<T>(ref T field, T value)
        {
            this.SetMetrics(ref field, value, null);
        }

        private void SetMetrics<T>(ref T field, T value, Enum id)
        {
            if (object.Equals(field, value))
                return;
            field = value;
            this.MetricsChanged();
            this.AdjustSizeIfPossible();
            this.DirtyCalendarElements();
            if (id != null)
                this.NotifyPropChange(id);
        }

        #endregion

        #region Captions

        /// <summary>The month's name and the year, e.g. "March 2024".</summary>
        internal string GetMonthCaption(MonthOfYear month, int year)
        {
            return month.LongDescriptionResolved + " " + year.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>The day of week's caption in the caption style.</summary>
        internal string GetDayOfWeekCaption(DayOfWeek dayOfWeek)
        {
            string longText = dayOfWeek.LongDescriptionResolved ?? string.Empty;
            switch (this.DayOfWeekCaptionStyle)
            {
                case DayOfWeekCaptionStyle.FirstLetter: return longText.Length > 0 ? longText.Substring(0, 1) : longText;
                case DayOfWeekCaptionStyle.FirstTwoLetters: return longText.Length > 1 ? longText.Substring(0, 2) : longText;
                case DayOfWeekCaptionStyle.ShortDescription: return dayOfWeek.ShortDescriptionResolved;
                default: return longText;
            }
        }

        /// <summary>The first of the month the given number of months after the month of the year.</summary>
        internal DateTime AddMonths(int month, int year, int count)
        {
            DateTime first = new DateTime(year, month, 1);
            try
            {
                return first.AddMonths(count);
            }
            catch (ArgumentOutOfRangeException)
            {
                return count < 0 ? new DateTime(DateTime.MinValue.Year, 1, 1) : new DateTime(DateTime.MaxValue.Year, 12, 1);
            }
        }

        #endregion

        #region Scrolling

        /// <summary>True when the months can move the way of the button without leaving the calendar's date range.</summary>
        internal bool CanScroll(ScrollButton direction)
        {
            int count = this.VisibleMonths.Count;
            DateTime first = this.firstMonthDate;
            if (direction == ScrollButton.Left || direction == ScrollButton.Up)
                return first > new DateTime(this.CalendarInfo.MinDate.Year, this.CalendarInfo.MinDate.Month, 1);
            DateTime last = this.AddMonths(first.Month, first.Year, Math.Max(count, 1) - 1);
            return last < new DateTime(this.CalendarInfo.MaxDate.Year, this.CalendarInfo.MaxDate.Month, 1);
        }

        /// <summary>A scroll button moves the months by one.</summary>
        internal void ScrollMonths(ScrollButton direction)
        {
            if (this.CanScroll(direction))
                this.InternalScroll(direction == ScrollButton.Left || direction == ScrollButton.Up ? -1 : 1);
        }

        /// <summary>Moves the first month, within the calendar's date range; BeforeMonthScroll may cancel or redirect.</summary>
        internal void InternalScroll(int numberOfMonths)
        {
            if (numberOfMonths == 0)
                return;
            UltraCalendarInfo info = this.CalendarInfo;
            DateTime target = this.AddMonths(this.firstMonthDate.Month, this.firstMonthDate.Year, numberOfMonths);
            DateTime min = new DateTime(info.MinDate.Year, info.MinDate.Month, 1);
            DateTime latestFirst = this.AddMonths(info.MaxDate.Month, info.MaxDate.Year, 1 - Math.Max(1, this.VisibleMonths.Count));
            if (target > latestFirst)
                target = latestFirst;
            if (target < min)
                target = min;
            if (target == this.firstMonthDate)
                return;
            BeforeMonthScrollEventArgs before = new BeforeMonthScrollEventArgs(info.GetMonth(target.Month, target.Year));
            this.OnBeforeMonthScroll(before);
            if (before.Cancel)
                return;
            if (before.NewFirstMonth != null)
                target = new DateTime(before.NewFirstMonth.Year.YearNumber, before.NewFirstMonth.MonthNumber, 1);
            this.firstMonthDate = target;
            this.ResetVisibleMonths();
            this.OnAfterMonthScroll(EventArgs.Empty);
        }

        /// <summary>Scrolls the least number of months that brings the month into view.</summary>
        internal void InternalEnsureVisible(Month month)
        {
            if (month != null)
                this.InternalEnsureVisible(new DateTime(month.Year.YearNumber, month.MonthNumber, 1));
        }

        internal void InternalEnsureVisible(DateTime date)
        {
            DateTime target = new DateTime(date.Year, date.Month, 1);
            int count = Math.Max(1, this.VisibleMonths.Count);
            int offset = (target.Year - this.firstMonthDate.Year) * 12 + target.Month - this.firstMonthDate.Month;
            if (offset < 0)
                this.InternalScroll(offset);
            else if (offset >= count)
                this.InternalScroll(offset - count + 1);
        }

        #endregion

        #region Appearances

        public AppearanceBase MonthPopupAppearance
        {
            get { return this.GetHolder(ref this.monthPopupAppearance).Appearance; }
            set { this.GetHolder(ref this.monthPopupAppearance).Appearance = value; this.NotifyPropChange(PropertyIds.MonthPopupAppearance); }
        }

        [Browsable(false)]
        public bool HasMonthPopupAppearance { get { return this.monthPopupAppearance != null && this.monthPopupAppearance.HasAppearance; } }

        internal AppearanceBase MonthPopupRootAppearance { get { return this.monthPopupAppearance == null ? null : this.monthPopupAppearance.RootAppearance; } }

        public AppearanceBase ScrollButtonAppearance
        {
            get { return this.GetHolder(ref this.scrollButtonAppearance).Appearance; }
            set { this.GetHolder(ref this.scrollButtonAppearance).Appearance = value; this.NotifyPropChange(PropertyIds.ScrollButtonAppearance); }
        }

        [Browsable(false)]
        public bool HasScrollButtonAppearance { get { return this.scrollButtonAppearance != null && this.scrollButtonAppearance.HasAppearance; } }

        internal AppearanceBase ScrollButtonRootAppearance { get { return this.scrollButtonAppearance == null ? null : this.scrollButtonAppearance.RootAppearance; } }

        private AppearanceHolder GetHolder(ref AppearanceHolder holder)
        {
            if (holder == null)
            {
                holder = new AppearanceHolder();
                holder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
            holder.Collection = this.Appearances;
            return holder;
        }

        /// <summary>The day's look: selected, active, trailing (outside its visible month) and alternate-month states come from the calendar.</summary>
        internal void ResolveDayAppearance(DateTime date, VisibleMonth visibleMonth, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool completelyResolve)
        {
            UltraCalendarInfo info = this.CalendarInfo;
            bool selected = info.SelectedDateRanges.Exists(date);
            bool active = info.ActiveDay != null && info.ActiveDay.Date.Date == date.Date;
            bool trailing = visibleMonth != null && (date.Month != visibleMonth.Month.MonthNumber || date.Year != visibleMonth.Month.Year.YearNumber);
            bool alternate = this.UseAlternateMonthAppearances && IsMonthAlternate(date);
            this.CalendarLook.ResolveDayAppearance(date, ref appearance, ref requestedProps, selected, active, trailing, alternate, info, false);
            this.ResolveCalendarFonts(ref appearance, ref requestedProps, completelyResolve);
        }

        internal void ResolveDayOfWeekHeaderAppearance(DayOfWeekEnum dayOfWeek, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool completelyResolve)
        {
            this.CalendarLook.ResolveDayOfWeekHeaderAppearance(dayOfWeek, ref appearance, ref requestedProps, false);
            this.ResolveCalendarFonts(ref appearance, ref requestedProps, completelyResolve);
        }

        internal void ResolveMonthAppearance(VisibleMonth visibleMonth, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            Month month = visibleMonth.Month;
            bool alternate = this.UseAlternateMonthAppearances && visibleMonth.Index % 2 == 1;
            this.CalendarLook.ResolveMonthAppearance((YearMonthEnum)month.MonthNumber, month.Year.YearNumber, ref appearance, ref requestedProps, alternate, false);
            this.ResolveCalendarAppearance(ref appearance, ref requestedProps);
        }

        internal void ResolveMonthHeaderAppearance(VisibleMonth visibleMonth, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool completelyResolve)
        {
            Month month = visibleMonth.Month;
            bool alternate = this.UseAlternateMonthAppearances && visibleMonth.Index % 2 == 1;
            this.CalendarLook.ResolveMonthHeaderAppearance((YearMonthEnum)month.MonthNumber, month.Year.YearNumber, ref appearance, ref requestedProps, alternate, false);
            this.ResolveCalendarFonts(ref appearance, ref requestedProps, completelyResolve);
        }

        internal void ResolveWeekAppearance(Week week, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.CalendarLook.ResolveWeekAppearance(week.WeekNumber, week.Year.YearNumber, ref appearance, ref requestedProps, false);
        }

        internal void ResolveWeekHeaderAppearance(Week week, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool completelyResolve)
        {
            this.CalendarLook.ResolveWeekHeaderAppearance(week.WeekNumber, week.Year.YearNumber, ref appearance, ref requestedProps, false);
            this.ResolveCalendarFonts(ref appearance, ref requestedProps, completelyResolve);
        }

        internal void ResolveMonthPopupAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (this.HasMonthPopupAppearance)
                this.MonthPopupAppearance.MergeData(ref appearance, ref requestedProps);
            this.ResolveCalendarAppearance(ref appearance, ref requestedProps);
        }

        internal void ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (this.HasScrollButtonAppearance)
                this.ScrollButtonAppearance.MergeData(ref appearance, ref requestedProps);
            this.ResolveCalendarAppearance(ref appearance, ref requestedProps);
        }

        private void ResolveCalendarFonts(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool completelyResolve)
        {
            if (this.OverrideFontSettings)
                this.InitializeFontOverride(ref appearance);
            if (completelyResolve)
                this.ResolveCalendarAppearance(ref appearance, ref requestedProps);
        }

        #endregion

        #region Month popup and tooltips

        /// <summary>Drops the month popup down over the month header; a BeforeDisplayMonthPopup handler may cancel.</summary>
        internal void ShowMonthPopup(VisibleMonth visibleMonth, UIElement headerElement)
        {
            BeforeDisplayMonthPopupEventArgs before = new BeforeDisplayMonthPopupEventArgs(visibleMonth.Month);
            this.OnBeforeDisplayMonthPopup(before);
            if (before.Cancel)
                return;
            if (this.monthPopup == null)
                this.monthPopup = new UltraMonthPopupControl(this);
            this.monthPopupMonth = visibleMonth;
            this.monthPopup.Initialize(visibleMonth);
            Size size = this.monthPopup.GetRequiredSize();
            Control host = this.MonthCalendarControl;
            Rectangle header = host.RectangleToScreen(headerElement.Rect);
            Point location = new Point(header.Left + (header.Width - size.Width) / 2, header.Top + (header.Height - size.Height) / 2);
            DropDownManager.DropDown(host, this.monthPopup, null, null, header, size, location, false);
            this.monthPopup.ShowPopup();
        }

        /// <summary>Closes the month popup and scrolls so that the month chosen in it stands where the clicked month stood.</summary>
        internal void CloseMonthPopup()
        {
            if (this.monthPopup == null || this.monthPopupMonth == null)
                return;
            Control host = this.MonthCalendarControl;
            if (DropDownManager.IsDroppedDown(host))
                DropDownManager.CloseDropDown(host);
            VisibleMonth clicked = this.monthPopupMonth;
            this.monthPopupMonth = null;
            Month chosen = this.monthPopup.SelectedMonth;
            this.OnAfterDisplayMonthPopup(new AfterDisplayMonthPopupEventArgs(clicked.Month, chosen));
            if (chosen == null)
                return;
            int offset = (chosen.Year.YearNumber - clicked.Month.Year.YearNumber) * 12 + chosen.MonthNumber - clicked.Month.MonthNumber;
            this.InternalScroll(offset);
        }

        /// <summary>Shows the day's tooltip (the day's activities) unless a BeforeDisplayDayToolTip handler cancels.</summary>
        internal void DisplayDayToolTip(DateTime date)
        {
            Day day = this.CalendarInfo.GetDay(date, false);
            string text = day == null ? string.Empty : GetDayToolTipText(day);
            DayToolTipEventArgs e = new DayToolTipEventArgs(date, text, this);
            this.OnBeforeDisplayDayToolTip(e);
            if (e.Cancel || string.IsNullOrEmpty(e.ToolTip))
                return;
            if (this.dayToolTip == null)
                this.dayToolTip = new Infragistics.Win.ToolTip(this.MonthCalendarControl);
            this.dayToolTip.ToolTipText = e.ToolTip;
            this.dayToolTip.Show();
        }

        internal void HideDayToolTip()
        {
            if (this.dayToolTip != null)
                this.dayToolTip.Hide();
        }

        private static string GetDayToolTipText(Day day)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (Holiday holiday in day.Holidays)
                text.AppendLine(holiday.Name);
            foreach (Appointment appointment in day.Appointments)
                text.AppendLine(appointment.StartDateTime.ToShortTimeString() + " " + appointment.Subject);
            return text.ToString().TrimEnd();
        }

        /// <summary>The tooltip the combo shows over its date buttons.</summary>
        [Browsable(false)]
        public System.Windows.Forms.ToolTip ToolTip
        {
            get
            {
                if (this.toolTip == null)
                    this.toolTip = new System.Windows.Forms.ToolTip();
                return this.toolTip;
            }
        }

        #endregion

        #region Days

        internal Day InternalGetDayFromPoint(Point point, UIElement controlElement)
        {
            UIElement element = controlElement == null ? null : controlElement.ElementFromPoint(point);
            return element == null ? null : element.GetContext(typeof(Day), true) as Day;
        }

        /// <summary>The left button went up over a day: the day becomes the active day and the control takes the focus when it should.</summary>
        internal void OnDayMouseUp(DayUIElement dayElement)
        {
            if (dayElement != this.mdDayElement)
                return;
            this.mdDayElement = null;
            if (this.ShouldCalendarReceiveFocus())
                this.MonthCalendarControl.Focus();
        }

        /// <summary>A right click on a day shows the control's context menu there.</summary>
        internal void OnDayRightClick(MouseEventArgs e)
        {
            ContextMenu menu = this.ContextMenu;
            if (menu != null)
                menu.Show(this.MonthCalendarControl, new Point(e.X, e.Y));
        }

        /// <summary>Moves the active day (and the selection) the way the action says.</summary>
        internal bool PerformCalendarAction(MonthCalendarAction action, bool shift, bool control)
        {
            UltraCalendarInfo info = this.CalendarInfo;
            if (action == MonthCalendarAction.CloseMonthPopup)
            {
                this.CloseMonthPopup();
                return true;
            }
            if (action == MonthCalendarAction.PreviousControl || action == MonthCalendarAction.NextControl)
                return this.Parent != null && this.Parent.SelectNextControl(this, action == MonthCalendarAction.NextControl, true, true, true);
            if (action == MonthCalendarAction.ScrollPrevious || action == MonthCalendarAction.ScrollNext)
            {
                this.InternalScroll(action == MonthCalendarAction.ScrollPrevious ? -1 : 1);
                return true;
            }
            Day active = info.ActiveDay;
            if (active == null || this.VisibleMonths.Count == 0)
                return false;
            if (action == MonthCalendarAction.ToggleDaySelection)
            {
                active.Selected = !active.Selected;
                return true;
            }
            DateTime date = active.Date.Date;
            DateTime firstVisible = this.firstMonthDate;
            DateTime lastVisible = this.AddMonths(firstVisible.Month, firstVisible.Year, this.VisibleMonths.Count).AddDays(-1);
            DateTime target;
            switch (action)
            {
                case MonthCalendarAction.PreviousDay: case MonthCalendarAction.PreviousDayKeepSelection: target = date.AddDays(-1); break;
                case MonthCalendarAction.NextDay: case MonthCalendarAction.NextDayKeepSelection: target = date.AddDays(1); break;
                case MonthCalendarAction.SameDayInPreviousWeek: case MonthCalendarAction.SameDayInPreviousWeekKeepSelection: target = date.AddDays(-7); break;
                case MonthCalendarAction.SameDayInNextWeek: case MonthCalendarAction.SameDayInNextWeekKeepSelection: target = date.AddDays(7); break;
                case MonthCalendarAction.SameDayInPreviousMonth: case MonthCalendarAction.SameDayInPreviousMonthKeepSelection: target = date.AddMonths(-1); break;
                case MonthCalendarAction.SameDayInNextMonth: case MonthCalendarAction.SameDayInNextMonthKeepSelection: target = date.AddMonths(1); break;
                case MonthCalendarAction.FirstDayOfMonth: case MonthCalendarAction.FirstDayOfMonthKeepSelection: target = new DateTime(date.Year, date.Month, 1); break;
                case MonthCalendarAction.LastDayOfMonth: case MonthCalendarAction.LastDayOfMonthKeepSelection: target = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)); break;
                case MonthCalendarAction.FirstVisibleDay: case MonthCalendarAction.FirstVisibleDayKeepSelection: target = firstVisible; break;
                case MonthCalendarAction.LastVisibleDay: case MonthCalendarAction.LastVisibleDayKeepSelection: target = lastVisible; break;
                case MonthCalendarAction.FirstVisibleDayOfWeek: case MonthCalendarAction.FirstVisibleDayOfWeekKeepSelection:
                    target = date.AddDays(-(((int)date.DayOfWeek - (int)info.FirstDayOfWeekResolved + 7) % 7)); break;
                default:
                    target = date.AddDays(6 - (((int)date.DayOfWeek - (int)info.FirstDayOfWeekResolved + 7) % 7)); break;
            }
            if (!info.GetClosestSelectableDate(target, target < date ? ClosestDayToReturn.OnOrBefore : ClosestDayToReturn.OnOrAfter, ref target))
                return false;
            Day day = info.GetDay(target, true);
            info.ActiveDay = day;
            this.InternalEnsureVisible(target);
            bool keepSelection = action.ToString().EndsWith("KeepSelection", StringComparison.Ordinal);
            if (!keepSelection)
            {
                ISelectionManager manager = this;
                if (shift)
                    manager.SelectRange(day, !control);
                else
                {
                    manager.SelectItem(day, true);
                    manager.SetPivotItem(day, false);
                }
            }
            return true;
        }

        /// <summary>The day a range selection starts from.</summary>
        [Browsable(false)]
        public ISelectableItem PivotItem
        {
            get { return this.selection.PivotItem; }
            set { this.selection.PivotItem = value; }
        }

        /// <summary>The day selection strategy in use; null makes the next one follow the calendar's SelectTypeDay.</summary>
        [Browsable(false)]
        public ISelectionStrategy SelectionStrategy
        {
            get { return this.selection.GetDayStrategy(this); }
            set { if (value == null) this.selection.ResetDayStrategy(); }
        }

        #endregion

        #region ISelectionManager

        ISelectionStrategy ISelectionManager.GetSelectionStrategy(ISelectableItem item) { return this.selection.GetSelectionStrategy(this, item); }
        Control ISelectionManager.GetControl() { return this.MonthCalendarControl; }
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
        ISelectableItem ISelectionManager.ItemNearestPoint(Point point, ISelectableItem lastItem) { return CalendarItemSelection.ItemNearestPoint(this.CalendarControlUIElement(), point, lastItem); }
        void ISelectionManager.TranslateItem(ref ISelectableItem item) { }
        void ISelectionManager.EnterSnakingMode(ISelectableItem item) { }
        bool ISelectionManager.OnDragStart(ISelectableItem item, Point mousePosition) { return false; }
        void ISelectionManager.OnDragMove(ref MouseMessageInfo msgInfo) { }
        void ISelectionManager.OnDragEnd(bool cancelled) { }
        void ISelectionManager.OnMouseUp(ref MouseMessageInfo msgInfo) { this.OnSelectionMouseUp(ref msgInfo); }
        bool ISelectionManager.DoesDragNeedScrollHorizontal(Point mousePosition, ref int timerInterval) { return false; }
        bool ISelectionManager.DoesDragNeedScrollVertical(Point mousePosition, ref int timerInterval) { return false; }
        void ISelectionManager.DoDragScrollHorizontal(int timerInterval) { }
        void ISelectionManager.DoDragScrollVertical(int timerInterval) { }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.monthPopup != null)
                    this.monthPopup.Dispose();
                if (this.toolTip != null)
                    this.toolTip.Dispose();
                if (this.dayToolTip != null)
                    this.dayToolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>The measures of one month and of the months together, for the control's fonts, borders and settings.</summary>
        public class MetricInfo
        {
            /// <summary>The week number's font size as a share of the day's.</summary>
            public const float WeekNumberPercent = 0.8f;

            private readonly UltraMonthViewMultiBase control;
            private int version = int.MinValue;
            private Size daySize, weekNumberSize, weekAreaSize, singleMonthWithoutHeader, monthHeaderSize, scrollButtonSize, textAdjustment;

            public MetricInfo(UltraMonthViewMultiBase control)
            {
                this.control = control;
            }

            public Size DaySize { get { this.UpdateSizeCache(); return this.daySize; } }
            public Size WeekNumberSize { get { this.UpdateSizeCache(); return this.weekNumberSize; } }
            /// <summary>One row of days, with the week number cell when week numbers show.</summary>
            public Size WeekAreaSize { get { this.UpdateSizeCache(); return this.weekAreaSize; } }
            public Size SingleMonthWithoutHeader { get { this.UpdateSizeCache(); return this.singleMonthWithoutHeader; } }
            public Size MonthHeaderSize { get { this.UpdateSizeCache(); return this.monthHeaderSize; } }
            public Size ScrollButtonSize { get { this.UpdateSizeCache(); return this.scrollButtonSize; } }
            public Size TextUIElementAdjustment { get { this.UpdateSizeCache(); return this.textAdjustment; } }
            public Size MonthHeaderPadding { get { return new Size(2, 2); } }
            public int DayAreaExtraPaddingOnRight { get { return 4; } }
            public bool ShowWeekNumberArea { get { return this.control.WeekNumbersVisible; } }
            public System.DayOfWeek FirstVisibleDayOfWeek { get { return (System.DayOfWeek)this.control.CalendarInfo.FirstDayOfWeekResolved; } }

            /// <summary>True when neighbouring days share one border line, so that each day draws only part of its border.</summary>
            public bool IsPartialDayBorder
            {
                get
                {
                    UIElementBorderStyle style = this.control.BorderStyleDayResolved;
                    return style == UIElementBorderStyle.Solid || style == UIElementBorderStyle.Dashed || style == UIElementBorderStyle.Dotted;
                }
            }

            /// <summary>All the visible months, without the control's border.</summary>
            public Size MaxMonthAreaSize
            {
                get
                {
                    Size dims = this.control.MonthDimensionsResolved;
                    Size month = this.SingleMonth;
                    return new Size(month.Width * dims.Width, month.Height * dims.Height);
                }
            }

            private Size SingleMonth
            {
                get
                {
                    Size month = this.SingleMonthWithoutHeader;
                    return new Size(month.Width, month.Height + (this.control.MonthHeadersVisible ? this.MonthHeaderSize.Height : 0));
                }
            }

            /// <summary>The control's size that shows all its visible months.</summary>
            public virtual Size SizeToShowAllMonths
            {
                get
                {
                    Size dims = this.control.MonthDimensionsResolved;
                    UIElementBorderStyle controlBorder = this.control.UseCalendarBorderStyle ? UIElementBorderStyle.None : this.control.CalendarControlBorderStyleResolved();
                    return this.GetPotentialControlSize(dims.Width, dims.Height, this.control.DayOfWeekDisplayStyle, ResizeMode.SizeToCalendar,
                        controlBorder, this.control.BorderStyleCalendarResolved);
                }
            }

            public virtual Size GetPotentialControlSize(int columns, int rows, DayOfWeekDisplayStyle dayOfWeekDisplayStyle, ResizeMode resizeMode,
                UIElementBorderStyle borderStyleControl, UIElementBorderStyle borderStyleCalendar)
            {
                Size month = this.SingleMonth;
                if (dayOfWeekDisplayStyle == DayOfWeekDisplayStyle.None)
                    month.Height -= this.WeekAreaSize.Height;
                Size border = this.BorderWidth(borderStyleControl, false) + this.BorderWidth(borderStyleCalendar, false);
                return new Size(month.Width * Math.Max(1, columns) + border.Width, month.Height * Math.Max(1, rows) + border.Height);
            }

            /// <summary>How many months fit across and down the size, and the size of one.</summary>
            public Size GetMaxMonthSize(int width, int height, out int monthsWide, out int monthsHigh)
            {
                return this.internalGetMaxMonthSize(width, height, out monthsWide, out monthsHigh);
            }

            protected virtual Size internalGetMaxMonthSize(int width, int height, out int monthsWide, out int monthsHigh)
            {
                Size border = this.BorderWidth(this.control.CalendarControlBorderStyleResolved(), false) + this.BorderWidth(this.control.BorderStyleCalendarResolved, false);
                Size month = this.SingleMonth;
                monthsWide = Math.Max(1, (width - border.Width) / Math.Max(1, month.Width));
                monthsHigh = Math.Max(1, (height - border.Height) / Math.Max(1, month.Height));
                return month;
            }

            /// <summary>Both borders of the style together (left and right, top and bottom).</summary>
            public Size BorderWidth(UIElementBorderStyle borderStyle, bool includeInnerBorder)
            {
                int width;
                switch (borderStyle)
                {
                    case UIElementBorderStyle.None: case UIElementBorderStyle.Default: width = 0; break;
                    case UIElementBorderStyle.Solid: case UIElementBorderStyle.Dashed: case UIElementBorderStyle.Dotted:
                    case UIElementBorderStyle.Rounded3: width = 1; break;
                    default: width = 2; break;
                }
                if (includeInnerBorder)
                    width++;
                return new Size(width * 2, width * 2);
            }

            public void AdjustSizeForBorder(ref Size size, UIElementBorderStyle borderStyle, bool includeInnerBorder)
            {
                size += this.BorderWidth(borderStyle, includeInnerBorder);
            }

            public Size MeasureString(string text, Font font, Graphics graphics)
            {
                SizeF size = graphics.MeasureString(string.IsNullOrEmpty(text) ? "W" : text, font);
                return new Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
            }

            /// <summary>What a text element adds around its text: the measuring slack of the font.</summary>
            public Size GetTextUIElementAdjustment(Font font, Graphics graphics)
            {
                Size one = this.MeasureString("W", font, graphics);
                Size two = this.MeasureString("WW", font, graphics);
                return new Size(Math.Max(0, 2 * one.Width - two.Width), 0);
            }

            /// <summary>Measures again when the control's metrics version changed.</summary>
            protected void UpdateSizeCache()
            {
                if (this.version == this.control.MetricsVersion)
                    return;
                this.version = this.control.MetricsVersion;
                Font font = this.control.Font;
                using (Graphics graphics = DrawUtility.CreateReferenceGraphics(this.control))
                {
                    Size digits = this.MeasureString("88", font, graphics);
                    this.textAdjustment = this.GetTextUIElementAdjustment(font, graphics);
                    this.daySize = new Size(digits.Width + 6, digits.Height + 2);
                    this.daySize += this.BorderWidth(this.control.BorderStyleDayResolved, false);
                    this.weekNumberSize = this.control.WeekNumbersVisible
                        ? new Size((int)(this.daySize.Width * WeekNumberPercent) + 2, this.daySize.Height) : Size.Empty;
                    int days = 0;
                    foreach (DayOfWeek dayOfWeek in this.control.CalendarInfo.DaysOfWeek)
                        if (dayOfWeek.Visible)
                            days++;
                    this.weekAreaSize = new Size(this.daySize.Width * Math.Max(days, 1) + this.weekNumberSize.Width, this.daySize.Height);
                    this.singleMonthWithoutHeader = new Size(this.weekAreaSize.Width + this.DayAreaExtraPaddingOnRight, this.daySize.Height * 7);
                    Size caption = this.MeasureString("September 8888", font, graphics);
                    this.monthHeaderSize = new Size(this.singleMonthWithoutHeader.Width, caption.Height + this.MonthHeaderPadding.Height * 2)
                        + this.BorderWidth(this.control.BorderStyleMonthHeaderResolved, false);
                    int button = Math.Max(8, this.monthHeaderSize.Height - 4);
                    this.scrollButtonSize = new Size(button, button);
                }
            }
        }
    }
}
