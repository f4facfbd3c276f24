using System;

namespace Infragistics.Win.UltraWinTabs
{
    #region TabScrolledEventArgs Class

    /// <summary>
    /// The event arguments that are passed to the subscribers of the TabScrolled event.
    /// </summary>
    public class TabScrolledEventArgs : EventArgs
    {
		#region Member Vars
		
		/// <summary>
		/// Set once by the constructor and never changed, so a handler sees the same scroll that
		/// was carried out.
		/// </summary>
		private ScrollType scrollType;
		private int scrollIncrement;
        #endregion Member Vars

        #region Constructor

        /// <summary>
        /// Initializes a new <b>TabScrolledEventArgs</b>
        /// </summary>
        /// <param name="scrollType">The scroll type that was performed on the tab collection.</param>
        /// <param name="scrollIncrement">The number of tabs the tab collection was scrolled.</param>
        public TabScrolledEventArgs( ScrollType scrollType, int scrollIncrement )
        {
			this.scrollType = scrollType;
			this.scrollIncrement = scrollIncrement;
        }

        #endregion Constructor

        #region Properties

		/// <summary>
		/// Returns the scroll type.
		/// </summary>
		public ScrollType ScrollType
		{
			get { return this.scrollType; }
		}
		
		/// <summary>
		/// Returns the number of tabs the tab collection was scrolled.
		/// </summary>
		public int ScrollIncrement
		{
			// This is the count of tabs moved, which is not a pixel distance.
			get { return this.scrollIncrement; }
		}
		
        #endregion Properties
	}
    #endregion TabScrolledEventArgs Class
}
