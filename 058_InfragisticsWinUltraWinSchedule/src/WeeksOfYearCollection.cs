using System;

namespace Infragistics.Win.UltraWinSchedule
{
    using Infragistics.Shared;
    using System.Runtime.Serialization;

    /// <summary>
    /// Wraps the weeks for a standard number of the UltraCalendarInfo.
    /// </summary>
    /// <seealso cref="WeekOfYear"/>
    /// <seealso cref="UltraCalendarInfo"/>
    [Serializable()]
    public class WeeksOfYearCollection : UltraScheduleInfoArray, ISerializable
    {
        #region Constants

        #region Defaults

        /// <summary>
        /// There are 54 slots, indexed 1 to 54 because ArrayBase is 1. This matches
        /// WeekOfYear.maxWeekNumber; the two must change together.
        /// </summary>
        private const int NumberOfWeeks = 54;

        #endregion Defaults

        #endregion Constants

        #region Constructor

        internal WeeksOfYearCollection(UltraCalendarInfo owningCalendarInfo) 
            : base(owningCalendarInfo, WeeksOfYearCollection.NumberOfWeeks)
        {
            // This makes the indexes one-based, so this[1] is the first week and a week's
            // WeekNumber equals its slot.
            this.ArrayBase = 1;
        }
        #endregion Constructor
        #region Serialization
        /// <summary>
        /// Initializes a new instance of <see cref="Infragistics.Win.UltraWinSchedule.WeeksOfYearCollection"/>
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> that contains all the information required to serialize the <see cref="Infragistics.Win.UltraWinSchedule.WeeksOfYearCollection"/></param>
        /// <param name="context">A <see cref="StreamingContext"/> that specifies the source and destination of the <see cref="Infragistics.Win.UltraWinSchedule.WeeksOfYearCollection"/> objec</param>
        protected WeeksOfYearCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
        
        #endregion Serialization
        #region Operators

        #region Item

        #region [int]

        /// <summary>
        /// Returns the SubObject at the specified index.
        /// </summary>
        /// <param name="index">One relative index identifying the item to return.</param>
        public WeekOfYear this[int index]
        {
            get
            {
                // Index 0 and 55 or higher throw ArgumentOutOfRangeException here, before the base
                // class is asked for the item.
                if (index < 1 || index > WeeksOfYearCollection.NumberOfWeeks)
                {
                    throw new ArgumentOutOfRangeException(SR.GetString("LER_Exception_363"),index,SR.GetString("LER_Exception_364",1,WeeksOfYearCollection.NumberOfWeeks));	
                }

                // The true argument asks GetItem to create the item on demand through
                // CreateSubObject. Which slots already exist is tracked by the base class.
                return (WeekOfYear)this.GetItem(index, true);
            }
        }

        #endregion [int]


        #endregion Item
        #endregion Operators

        #region Methods

        #region CreateSubObject
        /// <summary>
        /// For internal use only 
        /// </summary>
        protected override SubObjectBase CreateSubObject(int index)
        {
            // The slot index becomes the week number, which keeps GetSubObjectPosition consistent
            // with where the item is stored.
            return new WeekOfYear(this.CalendarInfo, index); 
        }
        #endregion CreateSubObject

        #region InitializeSubObject
        /// <summary>
        /// For internal use only 
        /// </summary>
        protected override void InitializeSubObject(SubObjectBase subObject, UltraCalendarInfo owningCalendarInfo)
        {
            // Items that are not a WeekOfYear are skipped without any error.
            WeekOfYear week = subObject as WeekOfYear;

            if ( week != null)
                week.InitCalendarInfo(owningCalendarInfo);
        }
        #endregion InitializeSubObject
        #region OnSubObjectPropChanged
        /// <summary>
        /// For internal use only.  Bubbles up sub object prop change notifications
        /// and bubbles them to the owner object
        /// </summary>
        /// <param name="propChange"></param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Every change inside a week is reported upward as WeekOfYear and carries the inner
            // PropChangeInfo, so listeners can still see which property changed.
            base.NotifyPropChange(PropertyIds.WeekOfYear, propChange); 
        }
        #endregion OnSubObjectPropChanged
        #region ArrayChanged
        /// <summary>
        /// Sub-classes must implement this method to notify their owning object of its change.
        /// <seealso cref="Infragistics.Shared.PropertyIds"/>
        /// </summary>
        protected override void ArrayChanged()
        {
            base.NotifyPropChange(PropertyIds.WeekOfYear);
        }
        #endregion ArrayChanged

        #region GetSubObjectPosition

        /// <summary>
        /// For internal use only.  Returns the relative position of a subobject in the collection..
        /// </summary>
        protected override int GetSubObjectPosition(SubObjectBase subObject)
        {         
            WeekOfYear week = subObject as WeekOfYear;
            // The stored week number is the slot position. An item therefore goes back to the same
            // one-based index it was created for.
            return week.WeekNumber;
        }
        #endregion GetSubObjectPosition

        #region GetEnumerator
        /// <summary>
        /// Returns an enumerator that can iterate through the member collection.
        /// </summary>
        /// <returns></returns>
        public new WeekOfYearEnumerator GetEnumerator()
        {
            // The new keyword hides the base enumerator so that foreach yields typed WeekOfYear
            // items.
            return new WeekOfYearEnumerator(this);
        }
        #endregion GetEnumerator
        #region ShouldSerializeSubObject

        /// <summary>
        /// For internal use only 
        /// </summary>
        protected override bool ShouldSerializeSubObject(SubObjectBase subObject)
        {
            // A null slot is one that was never created, and it is never serialized.
            if (subObject == null)
                return false;

            // Only weeks that differ from their defaults are persisted.
            return ((WeekOfYear)subObject).ShouldSerialize();
        }
        #endregion ShouldSerializeSubObject
        #region ResetSubItem

        /// <summary>
        /// For internal use only 
        /// </summary>
        protected override void ResetSubItem(SubObjectBase subObject)
        {
            WeekOfYear week = subObject as WeekOfYear;

            if (week != null)
                week.Reset();

        }
        #endregion ResetSubItem
        #region CopyTo

        /// <summary>
        /// Copies the members of the collection to an array.
        /// </summary>
        public void CopyTo(WeekOfYear[] array, int index)
        {
            // This adds a typed signature over the base copy, and the copying itself is done by
            // the base class.
            base.CopyTo(array, index);
        }
        #endregion CopyTo

        #endregion Methods
    }
}
