// Stand-in for the selection rules the month and week controls share: days go into the calendar's selected date ranges (from the pivot day), activities into its selected appointments, notes or holidays.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
    internal sealed class CalendarItemSelection
    {
        private readonly Control control;
        private readonly Func<UltraCalendarInfo> calendarInfo;
        private ISelectionStrategy dayStrategy;
        private ISelectionStrategy activityStrategy;
        private SelectedDateRanges initialSelection;

        internal CalendarItemSelection(Control control, Func<UltraCalendarInfo> calendarInfo)
        {
            this.control = control;
            this.calendarInfo = calendarInfo;
        }

        /// <summary>The item a range selection starts from.</summary>
        internal ISelectableItem PivotItem;

        private UltraCalendarInfo CalendarInfo { get { return this.calendarInfo(); } }

        internal void ResetDayStrategy() { this.dayStrategy = null; }

        internal void ResetActivityStrategy() { this.activityStrategy = null; }

        /// <summary>The strategy of the calendar's select type for days (Day items) or for activities (all others).</summary>
        internal ISelectionStrategy GetSelectionStrategy(ISelectionManager manager, ISelectableItem item)
        {
            if (item is Day)
                return this.GetDayStrategy(manager);
            if (this.activityStrategy == null)
                this.activityStrategy = CreateStrategy(manager, this.CalendarInfo.SelectTypeActivity);
            return this.activityStrategy;
        }

        /// <summary>The strategy of the calendar's select type for days.</summary>
        internal ISelectionStrategy GetDayStrategy(ISelectionManager manager)
        {
            if (this.dayStrategy == null)
                this.dayStrategy = CreateStrategy(manager, this.CalendarInfo.SelectTypeDay);
            return this.dayStrategy;
        }

        private static ISelectionStrategy CreateStrategy(ISelectionManager manager, SelectType selectType)
        {
            switch (selectType)
            {
                case SelectType.None: return new SelectionStrategyNone(manager);
                case SelectType.Single: return new SelectionStrategySingle(manager);
                case SelectType.ExtendedAutoDrag: return new SelectionStrategyExtendedAutoDrag(manager);
                default: return new SelectionStrategyExtended(manager);
            }
        }

        /// <summary>A day becomes the active day; the control takes the focus. Nothing is cancelled.</summary>
        internal bool ActivateItem(ISelectableItem item)
        {
            Day day = item as Day;
            if (day != null)
                this.CalendarInfo.ActiveDay = day;
            if (this.control.CanFocus && !this.control.Focused)
                this.control.Focus();
            return false;
        }

        internal bool SelectItem(ISelectableItem item, bool clearExistingSelection)
        {
            Day day = item as Day;
            if (day != null)
            {
                bool exceeded = false;
                SelectedDateRanges ranges = this.CalendarInfo.SelectedDateRanges;
                return ranges.ApplySelectionChange(clearExistingSelection ? null : ranges.CreateSnapShot(), day.Date, day.Date, true, clearExistingSelection, ref exceeded);
            }
            if (clearExistingSelection)
                this.ClearActivities();
            SetSelected(item, true);
            return false;
        }

        /// <summary>Days from the pivot day to the item; an activity alone.</summary>
        internal bool SelectRange(ISelectableItem item, bool clearExistingSelection)
        {
            Day day = item as Day;
            if (day == null)
                return this.SelectItem(item, clearExistingSelection);
            Day pivot = this.PivotItem as Day ?? day;
            bool exceeded = false;
            return this.CalendarInfo.SelectedDateRanges.ApplySelectionChange(this.initialSelection, pivot.Date, day.Date, true, clearExistingSelection, ref exceeded);
        }

        internal void UnselectItem(ISelectableItem item, bool clearExistingSelection)
        {
            if (clearExistingSelection)
            {
                this.CalendarInfo.SelectedDateRanges.Clear();
                this.ClearActivities();
            }
            SetSelected(item, false);
        }

        internal void UnselectRange(ISelectableItem item, bool clearExistingSelection)
        {
            Day day = item as Day;
            if (day == null)
            {
                this.UnselectItem(item, clearExistingSelection);
                return;
            }
            Day pivot = this.PivotItem as Day ?? day;
            bool exceeded = false;
            this.CalendarInfo.SelectedDateRanges.ApplySelectionChange(this.initialSelection, pivot.Date, day.Date, false, clearExistingSelection, ref exceeded);
        }

        /// <summary>The pivot when it is the same kind of item (a day for a day, an activity for an activity).</summary>
        internal ISelectableItem GetPivotItem(ISelectableItem item)
        {
            if (this.PivotItem == null || item == null || (item is Day) == (this.PivotItem is Day))
                return this.PivotItem;
            return null;
        }

        internal void SetPivotItem(ISelectableItem item, bool isRangeSelect)
        {
            this.PivotItem = item;
            if (!isRangeSelect)
                this.SetInitialSelection(item);
        }

        /// <summary>Keeps the selected days as they are now, so that a range from the pivot adds to them.</summary>
        internal void SetInitialSelection(ISelectableItem item)
        {
            this.initialSelection = this.CalendarInfo.SelectedDateRanges.CreateSnapShot();
        }

        internal void ClearInitialSelection()
        {
            this.initialSelection = null;
        }

        /// <summary>Days and activities are never selected together.</summary>
        internal bool IsItemSelectableWithCurrentSelection(ISelectableItem item)
        {
            UltraCalendarInfo info = this.CalendarInfo;
            bool activitiesSelected = info.SelectedAppointments.Count > 0 || info.SelectedNotes.Count > 0 || info.SelectedHolidays.Count > 0;
            if (item is Day)
                return !activitiesSelected;
            return info.SelectedDateRanges.SelectedDaysCount == 0;
        }

        internal bool IsMaxSelectedItemsExceeded(ISelectableItem item)
        {
            UltraCalendarInfo info = this.CalendarInfo;
            return item is Day && info.MaxSelectedDays > 0 && info.SelectedDateRanges.SelectedDaysCount > info.MaxSelectedDays;
        }

        /// <summary>The item of the element under the point, else the last item.</summary>
        internal static ISelectableItem ItemNearestPoint(UIElement controlElement, Point point, ISelectableItem lastItem)
        {
            UIElement element = controlElement == null ? null : controlElement.ElementFromPoint(point);
            for (; element != null; element = element.Parent)
                if (element.SelectableItem != null)
                    return element.SelectableItem;
            return lastItem;
        }

        private void ClearActivities()
        {
            UltraCalendarInfo info = this.CalendarInfo;
            info.SelectedAppointments.Clear();
            info.SelectedNotes.Clear();
            info.SelectedHolidays.Clear();
        }

        private static void SetSelected(ISelectableItem item, bool selected)
        {
            if (item is Day)
                ((Day)item).Selected = selected;
            else if (item is Appointment)
                ((Appointment)item).Selected = selected;
            else if (item is Note)
                ((Note)item).Selected = selected;
            else if (item is Holiday)
                ((Holiday)item).Selected = selected;
        }
    }
}
