using System;

namespace Infragistics.Win.UltraWinSchedule
{
    using Infragistics.Shared;
    using System.Runtime.Serialization;

    #region WeeksOfYearLookCollection

    /// <summary>
    /// Wraps the collection of weeks that comprises the week 
    /// </summary>
    /// <seealso cref="WeekLook"/>
    /// <seealso cref="UltraCalendarLook"/>
    [Serializable()]
    public class WeeksOfYearLookCollection : UltraScheduleLookArray, ISerializable
    {
        #region Constants

        /// <summary>
        /// This is the same 54 as WeeksOfYearCollection, so every week that can be enabled or
        /// disabled also has a style slot.
        /// </summary>
        private const int numberOfWeeks = 54;

        #endregion Constants

        #region Constructor

        internal WeeksOfYearLookCollection(UltraCalendarLook owningCalendarLook)
            : base(owningCalendarLook, WeeksOfYearLookCollection.numberOfWeeks)
        {
            // Indexes are one-based, so each slot equals the WeekLook.WeekNumber created for it.
            this.ArrayBase = 1;
        }
        #region Serialization
        /// <summary>
        /// Initializes a new instance of <see cref="Infragistics.Win.UltraWinSchedule.WeeksOfYearLookCollection"/>
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> that contains all the information required to serialize the <see cref="Infragistics.Win.UltraWinSchedule.WeeksOfYearLookCollection"/></param>
        /// <param name="context">A <see cref="StreamingContext"/> that specifies the source and destination of the <see cref="Infragistics.Win.UltraWinSchedule.WeeksOfYearLookCollection"/> objec</param>
        protected WeeksOfYearLookCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
        #endregion Serialization
        #endregion Constructor
        #region Operators

        #region Item

        #region [int]
        /// <summary>
        /// Returns the SubObject at the specified index.
        /// </summary>
        /// <param name="index">One relative index identifying the item to return.</param>
        public WeekLook this[int index]
        {
            get
            {
                 // The true argument creates the WeekLook on first access through CreateSubObject.
                 // Any range check is left to GetItem.
                 return (WeekLook)this.GetItem(index, true);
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
            // Items created here are given the owner immediately, so their appearances share
            // CalendarLook.Appearances.
            return new WeekLook(this.CalendarLook, index);
        }
        #endregion CreateSubObject
        #region InitializeSubObject
        /// <summary>
        /// For internal use only 
        /// </summary>
        protected override void InitializeSubObject(SubObjectBase subObject, UltraCalendarLook owningCalendarLook)
        {
            // This attaches the owner to items that were deserialized or created by the designer,
            // which were built without one.
            WeekLook weekLook = subObject as WeekLook;

            if (weekLook != null)
                weekLook.InitCalendarLook(owningCalendarLook);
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
            // Changes to any week's appearance are reported upward as WeekLook and keep the inner
            // change details.
            base.NotifyPropChange(PropertyIds.WeekLook, propChange);
        }
        #endregion OnSubObjectPropChanged


        #region ArrayChanged
        /// <summary>
        /// Sub-classes must implement this method to notify their owning object of its change.
        /// <seealso cref="Infragistics.Shared.PropertyIds"/>
        /// </summary>
        protected override void ArrayChanged()
        {
            base.NotifyPropChange(PropertyIds.WeekLook);
        }
        #endregion ArrayChanged

        #region GetSubObjectPosition

        /// <summary>
        /// For internal use only.  Returns the relative position of a subobject in the collection..
        /// </summary>
        protected override int GetSubObjectPosition(SubObjectBase subObject)
        {
            WeekLook weekLook = subObject as WeekLook;
            // The week number decides which slot a deserialized or designer-built WeekLook goes
            // back into.
            return weekLook.WeekNumber;
        }
        #endregion GetSubObjectPosition

        #region GetEnumerator
        /// <summary>
        /// Returns an enumerator that can iterate through the member collection.
        /// </summary>
        /// <returns></returns>
        public new WeekLookEnumerator GetEnumerator()
        {
            // The new keyword hides the base enumerator so that foreach yields typed WeekLook
            // items.
            return new WeekLookEnumerator(this);
        }
        #endregion GetEnumerator
        #region ShouldSerializeSubObject

        /// <summary>
        /// For internal use only 
        /// </summary>
        protected override bool ShouldSerializeSubObject(SubObjectBase subObject)
        {
            if (subObject == null)
                return false;

            // A week is persisted only when its Tag or one of its appearances is set.
            return ((WeekLook)subObject).ShouldSerialize();
        }
        #endregion ShouldSerializeSubObject

        #region ResetSubItem
        /// <summary>
        /// For internal use only 
        /// </summary>
        protected override void ResetSubItem(SubObjectBase subObject)
        {

            WeekLook weekLook = subObject as WeekLook;

            if (weekLook != null)
                weekLook.Reset();

        }
        #endregion ResetSubItem

        #region CopyTo

        /// <summary>
        /// Copies the members of the collection to an array.
        /// </summary>
        public void CopyTo(WeekLook[] array, int index)
        {
            base.CopyTo(array, index);
        }
        #endregion CopyTo

        #endregion Methods
    }

    #endregion WeeksOfYearLookCollection
}
