using System.ComponentModel;

namespace Infragistics.Win.UltraWinTabs
{
    #region TabScrollingEventArgs Class

    /// <summary>
    /// The event arguments that are passed to the subscribers of the TabScrolling event.
    /// </summary>
    public class TabScrollingEventArgs : CancelEventArgs
    {
		#region Member Vars
		
		/// <summary>
		/// Both values are read-only, so a handler can only cancel the scroll through Cancel and
		/// cannot change its kind or size.
		/// </summary>
		private ScrollType scrollType;
		private int scrollIncrement;
        #endregion Member Vars

        #region Constructor

        /// <summary>
        /// Initializes a new <b>TabScrollingEventArgs</b>
        /// </summary>
        /// <param name="scrollType">The scroll type that is going to be performed on the tab collection.</param>
        /// <param name="scrollIncrement">The number of tabs to scroll.</param>
        public TabScrollingEventArgs( ScrollType scrollType, int scrollIncrement )
        {
			this.scrollType = scrollType;
			this.scrollIncrement = scrollIncrement;
        }

        #endregion Constructor

        #region Properties

		/// <summary>
		/// Specifies the scroll type.
		/// </summary>
		public ScrollType ScrollType
		{
			get { return this.scrollType; }
		}
		
		/// <summary>
		/// Specifies the number of tabs to scroll.
		/// </summary>
		public int ScrollIncrement
		{
			// This is the count of tabs that will be scrolled if no handler sets Cancel.
			get { return this.scrollIncrement; }
		}
		
        #endregion Properties
	}
    #endregion TabScrollingEventArgs Class
}
