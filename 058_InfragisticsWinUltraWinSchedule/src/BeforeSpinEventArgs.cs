using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	

    #region BeforeSpinEvenetArgs Class

    /// <summary>
	/// Argument sent by the BeforeSpin event.
	/// </summary>
	public class BeforeSpinEventArgs : CancelEventArgs
	{
		/// <summary>
		/// Held as object because the current value may be empty rather than a date.
		/// </summary>
		private object currentValue;
		/// <summary>
		/// Always a DateTime; the spin target is a concrete date even when the current value is
		/// empty.
		/// </summary>
		private DateTime newDate;
        private ScrollButton direction;

		/// <summary>
		/// Initializes a new instance of the BeforeSpinEventArgs class
		/// </summary>
		/// <param name="currentValue">The value that is to be replaced.</param>
		/// <param name="newDate">The new date that is to replace the current value.</param>
		/// <param name="direction">The direction the spin button was clicked.</param>
        public BeforeSpinEventArgs(object currentValue, DateTime newDate, ScrollButton direction)
		{
            // Cancelling through the CancelEventArgs base leaves CurrentValue in place; NewDate is
            // only the proposed replacement.
            this.currentValue = currentValue;
            this.newDate = newDate;
			this.direction = direction;
        }

		/// <summary>
		/// Gets value of the current datetime.
		/// </summary>
        public object CurrentValue
		{
            get { return this.currentValue; }
        }
		
		/// <summary>
		/// Gets the new datetime value as a <b>DateTime</b>.
		/// </summary>
        public DateTime NewDate
		{
            get { return this.newDate; }
        }

		/// <summary>
		/// Gets direction the spin buttons were clicked: up, or down.
		/// </summary>
        public ScrollButton SpinDirection
		{
			get { return this.direction; }
		}
    }
    #endregion BeforeSpinEvenetArgs Class
}
