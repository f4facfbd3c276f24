// Stand-in for the vendor's dashboard week view: one week laid out as a grid of day cells (DashboardUltraWeekViewUIElement and the WeekView dashboard elements), scrolled by weeks, with the week view's keys and states.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.WeekView;

namespace Infragistics.Win.UltraWinSchedule
{
    [LicenseProvider(typeof(UltraLicenseProvider))]
    public class DashboardUltraWeekView : UltraMonthViewSingleBase, IUltraLicensedComponent
    {
        private readonly DashboardUltraWeekViewUIElement mainElement;
        private WeekView.KeyActionMappings keyActionMappings;
        private DateTime visibleDate = DateTime.Today;
        private int scrollChangeLarge = 1;

        public DashboardUltraWeekView()
        {
            this.license = LicenseManager.Validate(typeof(DashboardUltraWeekView), this) as UltraLicense;
            this.mainElement = new DashboardUltraWeekViewUIElement(this);
            this.SetBoundsCore(0, 0, 300, 225, BoundsSpecified.All);
        }

        UltraLicense IUltraLicensedComponent.License { get { return this.license; } }

        protected override ControlUIElementBase ControlUIElement { get { return this.mainElement; } }

        #region Week shown

        /// <summary>The week shown.</summary>
        [Browsable(false)]
        public Week VisibleWeek
        {
            get { return this.CalendarInfo.GetWeek(this.GetFirstVisibleDayAsDateTime()); }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                this.visibleDate = value.FirstDate;
                this.DirtyControlChildElements(true);
            }
        }

        public override Day FirstVisibleDay { get { return this.CalendarInfo.GetDay(this.GetFirstVisibleDayAsDateTime(), true); } }

        internal DateTime GetFirstVisibleDayAsDateTime()
        {
            return this.GetFirstVisibleDateInWeekFromDate(this.visibleDate);
        }

        /// <summary>The week's first visible day on or before the date; the weekend share the week's last cell, so a week never starts on them.</summary>
        protected override DateTime GetFirstVisibleDateInWeekFromDate(DateTime date)
        {
            DaysOfWeekCollection days = this.CalendarInfo.DaysOfWeek;
            DayOfWeek first = days.GetFirstVisibleDay();
            if (first != null && (first.DayOfTheWeek == DayOfWeekEnum.Saturday || first.DayOfTheWeek == DayOfWeekEnum.Sunday))
                first = days.GetNextVisibleDay(DayOfWeekEnum.Sunday);
            if (first == null)
                return date.Date;
            for (int i = 0; i < 7 && date.DayOfWeek != (System.DayOfWeek)first.DayOfTheWeek && date.Date > DateTime.MinValue.Date; i++)
                date = date.AddDays(-1);
            return date.Date;
        }

        #endregion

        #region Scrolling

        public override int ScrollChangeLarge
        {
            get { return this.scrollChangeLarge; }
            set
            {
                if (value < 1)
                    throw new ArgumentOutOfRangeException("value");
                this.scrollChangeLarge = value;
                this.scrollBar.LargeChange = value;
            }
        }

        /// <summary>A year of weeks either side of the week shown; the thumb starts in the middle.</summary>
        protected override void InitializeScrollbar()
        {
            this.scrollBar.SmallChange = this.ScrollChangeSmall;
            this.scrollBar.LargeChange = this.ScrollChangeLarge;
            this.scrollBar.Minimum = 0;
            this.scrollBar.Maximum = 52;
            this.scrollBar.Value = (this.scrollBar.Maximum - this.scrollBar.Minimum) / 2;
            this.lastScrollValue = this.scrollBar.Value;
            this.firstScrollDate = this.GetFirstVisibleDayAsDateTime();
        }

        protected override bool IsScrollDateWithinRange(DateTime date, bool backward)
        {
            DateTime first = this.GetFirstVisibleDateInWeekFromDate(date);
            if (backward)
                return first >= this.GetFirstVisibleDateInWeekFromDate(this.CalendarInfo.MinDate);
            return first.AddDays(7) <= this.GetFirstVisibleDateInWeekFromDate(this.CalendarInfo.MaxDate).AddDays(7);
        }

        /// <summary>Shows the week the number of weeks earlier or later; BeforeScroll may cancel.</summary>
        protected internal override void ScrollControl(int numberOfWeeks, bool backward, ScrollEventType scrollEventType, bool fireEvents)
        {
            if (this.IsInEditMode)
                this.EditControl.Detach(true);
            DateTime first = this.GetFirstVisibleDayAsDateTime();
            DateTime target;
            try
            {
                target = first.AddDays((backward ? -7 : 7) * numberOfWeeks);
            }
            catch (ArgumentOutOfRangeException)
            {
                this.scrollActionCanceled = true;
                return;
            }
            if (!this.IsScrollDateWithinRange(target, backward))
            {
                this.scrollActionCanceled = true;
                return;
            }
            if (fireEvents)
            {
                BeforeScrollEventArgs before = new BeforeScrollEventArgs(this, scrollEventType);
                this.OnBeforeScroll(before);
                if (before.Cancel)
                    return;
            }
            int previous = this.scrollBar.Value;
            int value = previous + (backward ? -numberOfWeeks : numberOfWeeks);
            this.scrollBar.Value = Math.Max(this.scrollBar.Minimum, Math.Min(this.scrollBar.Maximum, value));
            this.lastScrollValue = previous;
            this.visibleDate = target;
            this.DirtyControlChildElements(true);
            if (fireEvents)
                this.OnAfterScroll(new AfterScrollEventArgs(this, scrollEventType));
        }

        protected override void OnScrollValueChanged(object sender, EventArgs args)
        {
            if (this.scrollActionCanceled)
            {
                this.scrollActionCanceled = false;
                this.scrollBar.Value = this.lastScrollValue;
            }
        }

        /// <summary>Arrows, track clicks and the thumb move the week; BeforeScroll may cancel, AfterScroll follows.</summary>
        protected override void OnInternalScroll(object sender, ScrollEventArgs args)
        {
            int middle = (this.scrollBar.Maximum - this.scrollBar.Minimum) / 2;
            switch (args.Type)
            {
                case ScrollEventType.SmallIncrement: this.ScrollControl(this.ScrollChangeSmall, false, args.Type, true); break;
                case ScrollEventType.SmallDecrement: this.ScrollControl(this.ScrollChangeSmall, true, args.Type, true); break;
                case ScrollEventType.LargeIncrement: this.ScrollControl(this.ScrollChangeLarge, false, args.Type, true); break;
                case ScrollEventType.LargeDecrement: this.ScrollControl(this.ScrollChangeLarge, true, args.Type, true); break;
                case ScrollEventType.ThumbPosition:
                {
                    DateTime date = this.firstScrollDate.AddDays(7 * (args.NewValue - middle));
                    if (date >= this.CalendarInfo.MinDate && date <= this.CalendarInfo.MaxDate)
                    {
                        this.visibleDate = date;
                        this.DirtyControlChildElements(true);
                    }
                    break;
                }
                case ScrollEventType.ThumbTrack:
                {
                    this.scrollTip.ToolTipText = this.firstScrollDate.AddDays(7 * (args.NewValue - middle)).ToShortDateString();
                    if (!this.isDraggingScrollThumb)
                        this.scrollTip.Show(Cursor.Position);
                    this.isDraggingScrollThumb = true;
                    break;
                }
                case ScrollEventType.EndScroll:
                    if (this.isDraggingScrollThumb)
                    {
                        this.scrollTip.Hide();
                        this.isDraggingScrollThumb = false;
                    }
                    break;
            }
            args.NewValue = this.scrollBar.Value;
        }

        #endregion

        #region Elements and hit testing

        internal DashboardDayUIElement FindDayUIElement(DateTime date)
        {
            return this.FindElement(e => e is DashboardDayUIElement && ((DashboardDayUIElement)e).Date.Date == date.Date) as DashboardDayUIElement;
        }

        internal DashboardDayUIElement GetDayUIElementFromPoint(int x, int y)
        {
            UIElement element = this.ControlUIElement.ElementFromPoint(new Point(x, y));
            while (element != null && !(element is DashboardDayUIElement))
                element = element.Parent;
            return element as DashboardDayUIElement;
        }

        private UIElement FindElement(Predicate<UIElement> match)
        {
            return FindElement(this.ControlUIElement, match);
        }

        private static UIElement FindElement(UIElement element, Predicate<UIElement> match)
        {
            if (match(element))
                return element;
            if (!element.HasChildElementsCollection)
                return null;
            foreach (UIElement child in element.ChildElements)
            {
                UIElement found = child == null ? null : FindElement(child, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        private ISelectableItem GetItemFromPoint(int x, int y)
        {
            for (UIElement element = this.ControlUIElement.ElementFromPoint(new Point(x, y)); element != null; element = element.Parent)
                if (element.SelectableItem != null)
                    return element.SelectableItem;
            return null;
        }

        public override Day GetDayFromPoint(int x, int y)
        {
            DashboardDayUIElement day = this.GetDayUIElementFromPoint(x, y);
            return day == null ? null : day.Day;
        }

        public override Week GetWeekFromPoint(int x, int y) { return this.GetDayUIElementFromPoint(x, y) == null ? null : this.VisibleWeek; }

        public override Appointment GetAppointmentFromPoint(int x, int y) { return this.GetItemFromPoint(x, y) as Appointment; }

        public override Holiday GetHolidayFromPoint(int x, int y) { return this.GetItemFromPoint(x, y) as Holiday; }

        public override Note GetNoteFromPoint(int x, int y) { return this.GetItemFromPoint(x, y) as Note; }

        public override DayOfWeek GetDayOfWeekFromPoint(int x, int y)
        {
            Day day = this.GetDayFromPoint(x, y);
            return day == null ? null : day.DayOfWeek;
        }

        protected override UIElement GetUIElementFromAppointment(Appointment appointment) { return this.FindElement(e => e.SelectableItem == appointment && e != this.ControlUIElement); }

        protected override UIElement GetUIElementFromHoliday(Holiday holiday) { return this.FindElement(e => e.SelectableItem == holiday && e != this.ControlUIElement); }

        protected override UIElement GetUIElementFromNote(Note note) { return this.FindElement(e => e.SelectableItem == note && e != this.ControlUIElement); }

        protected override UIElement GetAppointmentTimeFromPoint(int x, int y)
        {
            for (UIElement element = this.ControlUIElement.ElementFromPoint(new Point(x, y)); element != null; element = element.Parent)
                if (element is MonthViewSingle.SingleDayAppointmentTimeRangeUIElement || element is MonthViewSingle.MultiDayAppointmentTimeUIElement)
                    return element;
            return null;
        }

        internal void ResolveWeekAppearance(Week week, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            this.CalendarLook.ResolveWeekAppearance(week.WeekNumber, week.Year.YearNumber, ref appData, ref requestedProps, false);
            this.ResolveControlAppearance(ref appData, ref requestedProps);
        }

        #endregion

        #region Changes of the calendar

        protected override void OnCalendarInfoChanged(object sender, CalendarInfoChangedEventArgs args)
        {
            if (args.PropChangeInfo.PropId is PropertyIds)
            {
                switch ((PropertyIds)args.PropChangeInfo.PropId)
                {
                    case PropertyIds.SelectTypeDay: this.ResetSelectionStrategyDay(); return;
                    case PropertyIds.SelectTypeActivity: this.ResetSelectionStrategyActivity(); return;
                    case PropertyIds.ActiveDay:
                        Day active = this.CalendarInfo.ActiveDay;
                        if (active != null && this.FindDayUIElement(active.Date) == null)
                            this.visibleDate = active.Date;
                        if (active != null)
                            this.previousActiveDay = active.Date;
                        break;
                    case PropertyIds.DaysOfWeek:
                    case PropertyIds.FirstDayOfWeek:
                        this.firstScrollDate = this.GetFirstVisibleDayAsDateTime();
                        break;
                }
            }
            this.DirtyControlChildElements(true);
        }

        protected override void OnCalendarLookChanged(object sender, CalendarLookChangedEventArgs args)
        {
            if (args.PropChangeInfo.PropId is PropertyIds && (PropertyIds)args.PropChangeInfo.PropId == PropertyIds.ScrollBarLook && args.PropChangeInfo.Trigger == null)
                this.scrollBar.ScrollBarLook = this.CalendarLook.ScrollBarLook;
            this.DirtyControlChildElements(true);
        }

        #endregion

        #region Keys

        public WeekView.KeyActionMappings KeyActionMappings
        {
            get
            {
                if (this.keyActionMappings == null)
                    this.keyActionMappings = new WeekView.KeyActionMappings();
                return this.keyActionMappings;
            }
        }

        /// <summary>The flags the key mappings test: active day, editing, pivot item, first/last day shown, half-cell days, selections, dialog and lock.</summary>
        [Browsable(false)]
        public UltraWeekViewState CurrentState
        {
            get
            {
                UltraWeekViewState state = UltraWeekViewState.None;
                Day active = this.CalendarInfo.ActiveDay;
                ISelectableItem pivot = this.pivotItem;
                if (active != null)
                {
                    state |= UltraWeekViewState.ActiveDay;
                    if (active.Date.Date == this.GetFirstVisibleDayAsDateTime())
                        state |= UltraWeekViewState.FirstVisibleDayIsActive;
                    if (active.Date.Date == this.GetLastVisibleDayAsDateTime())
                        state |= UltraWeekViewState.LastVisibleDayIsActive;
                }
                if (this.IsInEditMode)
                    state |= UltraWeekViewState.IsEditing;
                if (pivot is Day)
                {
                    state |= UltraWeekViewState.PivotItemIsDay;
                    DashboardDayUIElement element = this.FindDayUIElement(((Day)pivot).Date);
                    if (element != null && element.Position == DaySizeAndPositionInfo.TopHalfOfRow)
                        state |= UltraWeekViewState.TopHalfOfRow;
                    if (element != null && element.Position == DaySizeAndPositionInfo.BottomHalfOfRow)
                        state |= UltraWeekViewState.BottomHalfOfRow;
                }
                else if (pivot != null)
                    state |= UltraWeekViewState.PivotItemExists;
                UltraCalendarInfo info = this.CalendarInfo;
                if (info.SelectedAppointments.Count > 0)
                    state |= UltraWeekViewState.HasSelectedAppointments;
                if (info.SelectedAppointments.Count == 0 && info.SelectedHolidays.Count == 0 && info.SelectedNotes.Count == 0)
                    state |= UltraWeekViewState.NoSelectedActivities;
                if (this.AutoAppointmentDialog)
                    state |= UltraWeekViewState.AutoAppointment;
                if ((pivot is Appointment && ((Appointment)pivot).Locked) || (pivot is Note && ((Note)pivot).Locked))
                    state |= UltraWeekViewState.LockedAppointmentActivity;
                return state;
            }
        }

        private DateTime GetLastVisibleDayAsDateTime()
        {
            DateTime date = this.GetFirstVisibleDayAsDateTime();
            for (int i = 1; i < this.GetNumberOfVisibleDays(); i++)
                date = this.GetNextVisibleDay(date);
            return date;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            if (this.ContainsFocus && this.KeyActionMappings.IsKeyMapped(keyData, (long)this.CurrentState))
                return true;
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            SpecialKeys special = (e.Shift ? SpecialKeys.Shift : SpecialKeys.None) | (e.Control ? SpecialKeys.Ctrl : SpecialKeys.None) | (e.Alt ? SpecialKeys.Alt : SpecialKeys.None);
            foreach (KeyActionMappingBase mapping in this.KeyActionMappings.GetActionMappings(e.KeyCode, (long)this.CurrentState, special))
            {
                if (this.PerformKeyAction(mapping.ActionCode, e.Shift, e.Control))
                {
                    e.Handled = true;
                    break;
                }
            }
        }

        protected internal virtual bool PerformKeyAction(Enum actionCode, bool shiftKeyDown, bool ctlKeyDown)
        {
            return this.KeyActionMappings.IsActionAllowed(actionCode, (long)this.CurrentState)
                && this.PerformAction((UltraWeekViewAction)actionCode, shiftKeyDown, ctlKeyDown);
        }

        /// <summary>Moves the active day, scrolls, tabs through the activities, edits, opens the dialog or removes activities.</summary>
        public virtual bool PerformAction(UltraWeekViewAction actionCode, bool shift, bool control)
        {
            UltraCalendarInfo info = this.CalendarInfo;
            Day active = info.ActiveDay;
            switch (actionCode)
            {
                case UltraWeekViewAction.ScrollPreviousDay: case UltraWeekViewAction.ScrollPreviousWeek: case UltraWeekViewAction.ScrollUpByLargeChange:
                    this.ScrollControl(actionCode == UltraWeekViewAction.ScrollUpByLargeChange ? this.ScrollChangeLarge : 1, true, ScrollEventType.LargeDecrement, true);
                    return true;
                case UltraWeekViewAction.ScrollNextDay: case UltraWeekViewAction.ScrollNextWeek: case UltraWeekViewAction.ScrollDownByLargeChange:
                    this.ScrollControl(actionCode == UltraWeekViewAction.ScrollDownByLargeChange ? this.ScrollChangeLarge : 1, false, ScrollEventType.LargeIncrement, true);
                    return true;
                case UltraWeekViewAction.ScrollPreviousMonth: case UltraWeekViewAction.ScrollNextMonth:
                    this.ScrollControl(4, actionCode == UltraWeekViewAction.ScrollPreviousMonth, ScrollEventType.LargeIncrement, true);
                    return true;
                case UltraWeekViewAction.EnterEditMode:
                    this.EditActivity(this.pivotItem);
                    return true;
                case UltraWeekViewAction.ExitEditModeAndSaveChanges:
                case UltraWeekViewAction.ExitEditModeAndCancelChanges:
                    this.EditControl.Detach(actionCode == UltraWeekViewAction.ExitEditModeAndSaveChanges);
                    return true;
                case UltraWeekViewAction.DisplayAppointmentDialog:
                    this.DisplayAppointmentDialog();
                    return true;
                case UltraWeekViewAction.AddNewAppointment:
                    this.AddNewAppointmentForSelectedDays();
                    return true;
                case UltraWeekViewAction.RemoveSelectedActivities:
                    this.RemoveSelectedActivities();
                    return true;
                case UltraWeekViewAction.NextActivityByTab:
                case UltraWeekViewAction.PreviousActivityByTab:
                    return this.TabToActivity(actionCode == UltraWeekViewAction.PreviousActivityByTab);
            }
            if (active == null)
                return false;
            DateTime date = active.Date.Date;
            int rows = Math.Max(1, (this.GetNumberOfVisibleDays() + 1) / 2);
            switch (actionCode)
            {
                case UltraWeekViewAction.NextDay: date = this.GetNextVisibleDay(date); break;
                case UltraWeekViewAction.PreviousDay: date = this.GetPreviousVisibleDay(date); break;
                case UltraWeekViewAction.DayToTheRight: for (int i = 0; i < rows; i++) date = this.GetNextVisibleDay(date); break;
                case UltraWeekViewAction.DayToTheLeft: for (int i = 0; i < rows; i++) date = this.GetPreviousVisibleDay(date); break;
                case UltraWeekViewAction.FirstDayInWeek: date = this.GetFirstVisibleDayAsDateTime(); break;
                case UltraWeekViewAction.LastDayInWeek: date = this.GetLastVisibleDayAsDateTime(); break;
                case UltraWeekViewAction.ToggleDaySelection: active.Selected = !active.Selected; return true;
                default: return false;
            }
            Day day = info.GetDay(date, true);
            info.ActiveDay = day;
            ISelectionManager manager = this;
            if (shift)
                manager.SelectRange(day, !control);
            else
            {
                manager.SelectItem(day, true);
                manager.SetPivotItem(day, false);
            }
            return true;
        }

        /// <summary>Selects and edits the next (or previous) appointment or note shown, in the order of the days.</summary>
        private bool TabToActivity(bool previous)
        {
            System.Collections.Generic.List<ISelectableItem> items = new System.Collections.Generic.List<ISelectableItem>();
            DateTime date = this.GetFirstVisibleDayAsDateTime();
            for (int i = 0; i < this.GetNumberOfVisibleDays(); i++, date = this.GetNextVisibleDay(date))
            {
                Day day = this.CalendarInfo.GetDay(date, false);
                if (day == null)
                    continue;
                foreach (Appointment appointment in day.Appointments)
                    if (appointment.Visible)
                        items.Add(appointment);
                foreach (Note note in day.Notes)
                    items.Add(note);
            }
            if (items.Count == 0)
                return false;
            int index = items.IndexOf(this.pivotItem);
            index = index < 0 ? (previous ? items.Count - 1 : 0) : (index + (previous ? items.Count - 1 : 1)) % items.Count;
            ISelectionManager manager = this;
            manager.SelectItem(items[index], true);
            manager.SetPivotItem(items[index], false);
            this.EditActivity(items[index]);
            return true;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.license != null)
            {
                this.license.Dispose();
                this.license = null;
            }
            base.Dispose(disposing);
        }
    }
}
