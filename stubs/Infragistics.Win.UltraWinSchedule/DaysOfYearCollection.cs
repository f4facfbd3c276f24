// Stand-in for the calendar's days of the year: one DayOfYear per day (1 to 366, February 29 counted), found by number or by month and day.
using System;
using System.Runtime.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
    [Serializable]
    public class DaysOfYearCollection : UltraScheduleInfoArray, ISerializable
    {
        private const int NumberOfDays = 366;

        internal DaysOfYearCollection(UltraCalendarInfo owningCalendarInfo) : base(owningCalendarInfo, NumberOfDays)
        {
            this.ArrayBase = 1;
        }

        protected DaysOfYearCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public DayOfYear this[int dayNumber] { get { return (DayOfYear)this.GetItem(dayNumber, true); } }

        public DayOfYear this[int month, int day] { get { return this[DayNumberOf(month, day)]; } }

        internal bool Exists(int month, int day)
        {
            return this.Exists(DayNumberOf(month, day));
        }

        /// <summary>The day's number in a leap year, so that February 29 has its own day and March 1 is always 61.</summary>
        internal static int DayNumberOf(int month, int day)
        {
            return new DateTime(2000, month, day).DayOfYear;
        }

        protected override SubObjectBase CreateSubObject(int index)
        {
            return new DayOfYear(this.CalendarInfo, index);
        }

        protected override void InitializeSubObject(SubObjectBase subObject, UltraCalendarInfo owningCalendarInfo)
        {
            DayOfYear day = subObject as DayOfYear;
            if (day != null)
                day.InitCalendarInfo(owningCalendarInfo);
        }

        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            this.NotifyPropChange(PropertyIds.DaysOfYear, propChange);
        }

        protected override void ArrayChanged()
        {
            this.NotifyPropChange(PropertyIds.DaysOfYear);
        }

        protected override int GetSubObjectPosition(SubObjectBase subObject)
        {
            return ((DayOfYear)subObject).DayNumber;
        }

        protected override bool ShouldSerializeSubObject(SubObjectBase subObject)
        {
            return subObject != null && ((DayOfYear)subObject).ShouldSerialize();
        }

        protected override void ResetSubItem(SubObjectBase subObject)
        {
            DayOfYear day = subObject as DayOfYear;
            if (day != null)
                day.Reset();
        }
    }
}
