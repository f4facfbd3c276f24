// Stand-in for the rest of the day view that its partial files do not hold: the selection manager (time slots, visible days, appointments and holidays; appointment dragging and resizing), the in-place text box focus answers, component initialization, and two layout constants.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.DayView;

namespace Infragistics.Win.UltraWinSchedule
{
    public partial class UltraDayView
    {
        /// <summary>The all-day event area's height when it holds no event.</summary>
        internal const int DEFAULT_ALL_DAY_EVENT_AREA_HEIGHT = 20;

        /// <summary>The rows of the all-day event area.</summary>
        internal const int MAX_ALL_DAY_EVENT_ROWS = 32;

        private ISelectionStrategy timeSlotStrategy, visibleDayStrategy, activityStrategy;
        private SelectType activityStrategySelectType;

        #region ISelectionManager

        /// <summary>Time slots select as one contiguous range; visible days by extension; appointments and holidays as the calendar's activity select type says.</summary>
        ISelectionStrategy ISelectionManager.GetSelectionStrategy(ISelectableItem item)
        {
            if (item is SelectableTimeSlot)
                return this.timeSlotStrategy ?? (this.timeSlotStrategy = new SelectionStrategyContiguous(this));
            if (item is VisibleDay)
                return this.visibleDayStrategy ?? (this.visibleDayStrategy = new SelectionStrategyExtended(this));
            SelectType selectType = this.CalendarInfo.SelectTypeActivity;
            if (this.activityStrategy == null || this.activityStrategySelectType != selectType)
            {
                this.activityStrategySelectType = selectType;
                switch (selectType)
                {
                    case SelectType.None: this.activityStrategy = new SelectionStrategyNone(this); break;
                    case SelectType.Single: this.activityStrategy = new SelectionStrategySingle(this); break;
                    case SelectType.Extended: this.activityStrategy = new SelectionStrategyExtended(this); break;
                    default: this.activityStrategy = new SelectionStrategyExtendedAutoDrag(this); break;
                }
            }
            return this.activityStrategy;
        }

        Control ISelectionManager.GetControl() { return this; }

        bool ISelectionManager.SelectItem(ISelectableItem item, bool clearExistingSelection)
        {
            SelectableTimeSlot timeSlot = item as SelectableTimeSlot;
            if (timeSlot != null)
            {
                if (timeSlot.Type == SelectableTimeSlotType.AppointmentResizing)
                {
                    this.ResizeAppointment(timeSlot);
                    return false;
                }
                if (clearExistingSelection)
                    this.ClearSelections(true, false, true, true, true);
                return this.ChangeSelectedTimeSlotRange(new SelectedTimeSlotRange(this, timeSlot.StartDateTime, timeSlot.EndDateTime), timeSlot);
            }
            if (clearExistingSelection)
                this.ClearSelections(true, true, true, true, true);
            VisibleDay visibleDay = item as VisibleDay;
            if (visibleDay != null)
            {
                if (!this.SelectedVisibleDays.Exists(visibleDay.Date))
                    this.SelectedVisibleDays.Add(visibleDay);
                this.firstVisibleDaySelected = this.firstVisibleDaySelected ?? visibleDay;
                this.lastVisibleDaySelected = visibleDay;
                this.ControlUIElement.Invalidate(true);
                return false;
            }
            Appointment appointment = item as Appointment;
            if (appointment != null)
            {
                this.selectAppointmentReceived = true;
                appointment.Selected = true;
            }
            Holiday holiday = item as Holiday;
            if (holiday != null)
                holiday.Selected = true;
            this.ControlUIElement.Invalidate(true);
            return false;
        }

        /// <summary>Time slots from the pivot slot to the item (one range), visible days from the pivot day; an activity alone.</summary>
        bool ISelectionManager.SelectRange(ISelectableItem item, bool clearExistingSelection)
        {
            SelectableTimeSlot timeSlot = item as SelectableTimeSlot;
            if (timeSlot != null)
            {
                if (timeSlot.Type == SelectableTimeSlotType.AppointmentResizing)
                {
                    this.ResizeAppointment(timeSlot);
                    return false;
                }
                SelectableTimeSlot pivot = this.timeSlotPivot ?? timeSlot;
                SelectedTimeSlotRange range = timeSlot.StartDateTime < pivot.StartDateTime
                    ? new SelectedTimeSlotRange(this, pivot.EndDateTime, timeSlot.StartDateTime)
                    : new SelectedTimeSlotRange(this, pivot.StartDateTime, timeSlot.EndDateTime);
                return this.ChangeSelectedTimeSlotRange(range, timeSlot);
            }
            VisibleDay visibleDay = item as VisibleDay;
            if (visibleDay != null)
            {
                if (clearExistingSelection)
                    this.ClearSelections(true, true, true, true, true);
                VisibleDay pivot = this.visibleDayPivot ?? visibleDay;
                DateTime first = pivot.Date < visibleDay.Date ? pivot.Date : visibleDay.Date;
                DateTime last = pivot.Date < visibleDay.Date ? visibleDay.Date : pivot.Date;
                foreach (VisibleDay day in this.VisibleDays)
                    if (day.Date >= first && day.Date <= last && !this.SelectedVisibleDays.Exists(day.Date))
                        this.SelectedVisibleDays.Add(day);
                this.firstVisibleDaySelected = pivot;
                this.lastVisibleDaySelected = visibleDay;
                this.ControlUIElement.Invalidate(true);
                return false;
            }
            return ((ISelectionManager)this).SelectItem(item, clearExistingSelection);
        }

        private bool ChangeSelectedTimeSlotRange(SelectedTimeSlotRange range, SelectableTimeSlot timeSlot)
        {
            BeforeTimeSlotSelectionChangedEventArgs before = new BeforeTimeSlotSelectionChangedEventArgs(this.selectedTimeSlotRange, range);
            this.FireEvent(DayViewEventIds.BeforeTimeSlotSelectionChanged, before);
            if (before.Cancel)
                return true;
            this.selectedTimeSlotRange = range;
            this.lastTimeSlotSelectedViaDrag = timeSlot;
            this.FireEvent(DayViewEventIds.AfterTimeSlotSelectionChanged, new EventArgs());
            this.ControlUIElement.Invalidate(true);
            return false;
        }

        void ISelectionManager.UnselectItem(ISelectableItem item, bool clearExistingSelection)
        {
            if (item is VisibleDay)
                this.SelectedVisibleDays.Remove((VisibleDay)item);
            else if (item is Appointment)
                ((Appointment)item).Selected = false;
            else if (item is Holiday)
                ((Holiday)item).Selected = false;
            this.ControlUIElement.Invalidate(true);
        }

        void ISelectionManager.UnselectRange(ISelectableItem item, bool clearExistingSelection)
        {
            ((ISelectionManager)this).UnselectItem(item, clearExistingSelection);
        }

        ISelectableItem ISelectionManager.GetPivotItem(ISelectableItem item)
        {
            if (item is SelectableTimeSlot)
                return this.timeSlotPivot;
            if (item is VisibleDay)
                return this.visibleDayPivot;
            if (item is Holiday)
                return this.holidayPivot;
            return this.appointmentPivot;
        }

        void ISelectionManager.SetPivotItem(ISelectableItem item, bool isRangeSelect)
        {
            if (item is SelectableTimeSlot)
                this.timeSlotPivot = (SelectableTimeSlot)item;
            else if (item is VisibleDay)
                this.visibleDayPivot = (VisibleDay)item;
            else if (item is Appointment)
                this.appointmentPivot = (Appointment)item;
            else if (item is Holiday)
                this.holidayPivot = (Holiday)item;
        }

        void ISelectionManager.SetInitialSelection(ISelectableItem item)
        {
            // Every selection here is a contiguous range from its pivot, so there is no earlier selection to keep.
        }

        /// <summary>Time slots are not selected together with appointments.</summary>
        bool ISelectionManager.IsItemSelectableWithCurrentSelection(ISelectableItem item)
        {
            if (item is SelectableTimeSlot)
                return this.CalendarInfo.SelectedAppointments.Count == 0;
            return true;
        }

        bool ISelectionManager.IsMaxSelectedItemsExceeded(ISelectableItem item) { return false; }

        /// <summary>The time slot nearest the point (kept of the kind the last one was, selecting or resizing), else the last item.</summary>
        ISelectableItem ISelectionManager.ItemNearestPoint(Point point, ISelectableItem lastItem)
        {
            SelectableTimeSlot last = lastItem as SelectableTimeSlot;
            if (last == null)
                return lastItem;
            TimeSlotUIElement element = this.TimeSlotNearestPoint(point, false);
            SelectableTimeSlot nearest = element == null ? null : element.SelectableItem as SelectableTimeSlot;
            if (nearest == null)
                return lastItem;
            nearest.Type = last.Type;
            return nearest;
        }

        void ISelectionManager.TranslateItem(ref ISelectableItem item) { }

        /// <summary>Dragging a selected, unlocked appointment moves all the selected appointments; dragging a time slot selects a range.</summary>
        bool ISelectionManager.OnDragStart(ISelectableItem item, Point mousePosition)
        {
            Appointment appointment = item as Appointment;
            if (appointment != null && !appointment.Locked && item.IsDraggable)
            {
                this.InPlaceApptEditManager.EndCurrentEdit(true);
                this.appointmentDragData = new AppointmentDragData(this, appointment);
                this.appointmentsWereDragged = false;
                return true;
            }
            if (item is SelectableTimeSlot)
            {
                this.selectingTimeSlots = ((SelectableTimeSlot)item).Type == SelectableTimeSlotType.TimeSlotSelection;
                return true;
            }
            return false;
        }

        void ISelectionManager.OnDragMove(ref MouseMessageInfo msgInfo)
        {
            if (this.appointmentDragData != null)
            {
                this.DragAppointments(msgInfo);
                this.appointmentsWereDragged = true;
                this.Cursor = (Control.ModifierKeys & Keys.Control) == Keys.Control ? this.DragPlusCursor : this.DragCursor;
            }
            else if (this.AppointmentResizeData.Resizing)
            {
                TimeSlotUIElement element = this.TimeSlotNearestPoint(new Point(msgInfo.X, msgInfo.Y), false);
                SelectableTimeSlot timeSlot = element == null ? null : element.SelectableItem as SelectableTimeSlot;
                if (timeSlot != null)
                    this.ResizeAppointment(timeSlot);
            }
        }

        /// <summary>A cancelled drag puts the appointments back; either way the drag and resize end.</summary>
        void ISelectionManager.OnDragEnd(bool cancelled)
        {
            if (this.appointmentDragData != null)
            {
                if (cancelled)
                    this.RestoreAppointmentsToPreDragPositions();
                this.appointmentDragData = null;
                this.Cursor = Cursors.Default;
            }
            if (this.AppointmentResizeData.Resizing)
                this.AppointmentResizeData.EndResize();
            this.selectingTimeSlots = false;
        }

        void ISelectionManager.OnMouseUp(ref MouseMessageInfo msgInfo)
        {
            if (this.AppointmentResizeData.Resizing)
                this.AppointmentResizeData.EndResize();
            if (this.selectedTimeSlotRange != null && this.lastTimeSlotSelectedViaDrag != null)
                this.OnTimeSlotMouseUp();
            this.lastTimeSlotSelectedViaDrag = null;
            this.selectingTimeSlots = false;
        }

        bool ISelectionManager.DoesDragNeedScrollHorizontal(Point mousePosition, ref int timerInterval) { return false; }

        /// <summary>While appointments are dragged, resized or slots selected, a point above or below the day area scrolls it.</summary>
        bool ISelectionManager.DoesDragNeedScrollVertical(Point mousePosition, ref int timerInterval)
        {
            if (this.appointmentDragData == null && !this.AppointmentResizeData.Resizing && !this.selectingTimeSlots)
                return false;
            DayAreaUIElement dayArea = this.ControlUIElement.GetDescendant(typeof(DayAreaUIElement)) as DayAreaUIElement;
            if (dayArea == null)
                return false;
            Point client = this.PointToClient(mousePosition);
            bool outside = client.Y < dayArea.Rect.Top + this.TimeSlotHeight || client.Y > dayArea.Rect.Bottom - this.TimeSlotHeight;
            if (outside)
                timerInterval = 100;
            return outside;
        }

        #endregion

        #region IInPlaceTextBoxOwner, ISupportInitialize

        /// <summary>The text box's focus raises its own GotFocus.</summary>
        bool IInPlaceTextBoxOwner.OnGotFocus() { return false; }

        /// <summary>Leaving the text box for another control ends the edit and keeps the text.</summary>
        bool IInPlaceTextBoxOwner.OnLostFocus()
        {
            if (!this.ContainsFocus)
                this.InPlaceApptEditManager.EndCurrentEdit(true);
            return false;
        }

        void System.ComponentModel.ISupportInitialize.BeginInit()
        {
            this.isInitializingComponent = true;
        }

        void System.ComponentModel.ISupportInitialize.EndInit()
        {
            this.isInitializingComponent = false;
            this.ControlUIElement.DirtyChildElements(true);
        }

        #endregion
    }
}
