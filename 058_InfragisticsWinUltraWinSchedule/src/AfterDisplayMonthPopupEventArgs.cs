using System;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// EventArgs for <see cref="UltraMonthViewMulti.AfterDisplayMonthPopup"/>
	/// </summary>
	public class AfterDisplayMonthPopupEventArgs : System.EventArgs
	{
		private Month monthClickedUpon = null;
		private Month monthToScrollTo = null;

		/// <summary>
		/// Only the clicked month must be non-null; the target month may be null and is stored as
		/// given.
		/// </summary>
		public AfterDisplayMonthPopupEventArgs(Month monthClickedOn, Month monthScrollingTo)
		{
			if (monthClickedOn == null)
				throw new ArgumentNullException();
			this.monthClickedUpon = monthClickedOn;
			this.monthToScrollTo = monthScrollingTo;
		}

		/// <summary>
		/// This is the displayed month upon which the popup button was clicked.
		/// </summary>
		public Month Month
		{ get { return this.monthClickedUpon; } }

		/// <summary>
		/// This is the month to scroll to that was selected from the popup
		/// button.
		/// </summary>
		public Month MonthScrollingTo 
		{ get { return this.monthToScrollTo; } }

	}
}
