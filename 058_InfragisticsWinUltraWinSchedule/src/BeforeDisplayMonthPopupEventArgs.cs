/*
 * Carries the clicked month for a cancelable event raised before the month popup shows; the Cancel
 * flag comes from CancelEventArgs.
 */
using System;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// EventArgs for <see cref="UltraMonthViewMulti.BeforeDisplayMonthPopup"/> event
	/// </summary>
	public class BeforeDisplayMonthPopupEventArgs : System.ComponentModel.CancelEventArgs 
	{
		private Month month = null;

		public BeforeDisplayMonthPopupEventArgs(Month monthClickedOn)
		{
			// Rejecting null here means Month never returns null.
			if (monthClickedOn == null)
				throw new ArgumentNullException();

			this.month = monthClickedOn;
		}

		public Month Month
		{ get { return this.month; } }
	}
}
