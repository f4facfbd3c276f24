namespace Infragistics.Win.UltraWinSchedule
{
    /// <summary>
    /// Supports iteration of a collection
    /// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinSchedule.WeeksOfYearCollection"/>
    /// <seealso cref="Infragistics.Win.UltraWinSchedule.WeekOfYear"/>
    public class WeekOfYearEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
    {
        #region Constructor
		/// <summary>
		/// The constructor is internal, so this enumerator can only be obtained through
		/// WeeksOfYearCollection.GetEnumerator.
		/// </summary>
		internal WeekOfYearEnumerator(WeeksOfYearCollection weeks)
			: base(weeks) { }
        #endregion Constructor
        #region Properties

        #region Current

        /// <summary>
        /// Returns the current week in the enumeration
        /// </summary>
        public new WeekOfYear Current
        {
            get
            {
                // The cast goes through the base IEnumerator.Current, and this typed property
                // hides it.
                return (WeekOfYear)((System.Collections.IEnumerator)this).Current;
            }
        }

        #endregion Current

        #endregion Properties
    }
}
