// Stand-in for the calendar look's days of the year: one DayLook per day (1 to 366, February 29 counted), found by month and day.
using System;
using System.Runtime.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
    [Serializable]
    public class DaysOfYearLookCollection : UltraScheduleLookArray, ISerializable
    {
        private const int NumberOfDays = 366;

        internal DaysOfYearLookCollection(UltraCalendarLook owningCalendarLook) : base(owningCalendarLook, NumberOfDays)
        {
            this.ArrayBase = 1;
        }

        protected DaysOfYearLookCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public DayLook this[int month, int day] { get { return (DayLook)this.GetItem(DaysOfYearCollection.DayNumberOf(month, day), true); } }

        internal bool Exists(int month, int day)
        {
            return this.Exists(DaysOfYearCollection.DayNumberOf(month, day));
        }

        public DayLookEnumerator GetEnumerator()
        {
            return new DayLookEnumerator(this);
        }

        protected override SubObjectBase CreateSubObject(int index)
        {
            return new DayLook(this.CalendarLook, index);
        }

        protected override void InitializeSubObject(SubObjectBase subObject, UltraCalendarLook owningCalendarLook)
        {
            DayLook day = subObject as DayLook;
            if (day != null)
                day.InitCalendarLook(owningCalendarLook);
        }

        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            this.NotifyPropChange(PropertyIds.DaysOfYearLook, propChange);
        }

        protected override void ArrayChanged()
        {
            this.NotifyPropChange(PropertyIds.DaysOfYearLook);
        }

        protected override int GetSubObjectPosition(SubObjectBase subObject)
        {
            return ((DayLook)subObject).DayNumber;
        }

        protected override bool ShouldSerializeSubObject(SubObjectBase subObject)
        {
            return subObject != null && ((DayLook)subObject).ShouldSerialize();
        }

        protected override void ResetSubItem(SubObjectBase subObject)
        {
            DayLook day = subObject as DayLook;
            if (day != null)
                day.Reset();
        }
    }
}
