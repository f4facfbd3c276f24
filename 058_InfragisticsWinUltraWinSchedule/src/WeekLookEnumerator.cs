namespace Infragistics.Win.UltraWinSchedule
{
    #region WeekLookEnumerator
    /// <summary>
    /// Supports iteration of a collection.
    /// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinSchedule.WeeksOfYearLookCollection"/>
    /// <seealso cref="Infragistics.Win.UltraWinSchedule.WeekLook"/>
    public class WeekLookEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
    { 
        #region Constructor
        /// <summary>
        /// The constructor is internal, so this enumerator is only reached through
        /// WeeksOfYearLookCollection.GetEnumerator.
        /// </summary>
        internal WeekLookEnumerator(WeeksOfYearLookCollection weeks)
            : base(weeks) { }
        #endregion;
        #region Properties

        #region Current

        /// <summary>
        /// Returns the current week in the enumeration.
        /// </summary>
        public new WeekLook Current
        {
            get
            {
                // The base IEnumerator.Current is cast to WeekLook, and this property hides the
                // untyped one.
                return (WeekLook)((System.Collections.IEnumerator)this).Current;
            }
        }

        #endregion Current
        #endregion Properties

    }

    #endregion WeekLookEnumerator
}
