using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// EventArgs passed to the BeforeMonthScroll event of the 
	/// <see cref="UltraMonthViewMulti"/>
	/// </summary>
	public class BeforeMonthScrollEventArgs : System.ComponentModel.CancelEventArgs 
	{
		#region Private - Members

		private Month newFirstMonth;

		#endregion Private - Members

		#region Constructor
		/// <summary>
		/// The constructor accepts null, but the setter rejects it, so a handler can never clear
		/// the month.
		/// </summary>
		public BeforeMonthScrollEventArgs(Month newFirstMonth)
		{
			this.newFirstMonth = newFirstMonth;
		}
		#endregion Constructor

		#region NewFirstMonth

		/// <summary>
		/// This represents the first displayed month in the current view. Can be used to cancel and change the displayed month.
		/// </summary>
		public Month NewFirstMonth
		{
			get { return this.newFirstMonth; }

			// A handler may replace the month to redirect the scroll instead of cancelling it.
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				this.newFirstMonth = value;
			}
		}

		#endregion NewFirstMonth
	}
}
