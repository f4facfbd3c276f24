using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
    #region AfterSpinEvenetArgs Class

    /// <summary>
	/// Argument sent by the AfterSpin event.
	/// </summary>
	public class AfterSpinEventArgs : EventArgs
	{
		private ScrollButton direction;

		/// <summary>
		/// Initializes a new instance of the AfterSpinEventArgs class
		/// </summary>
		/// <param name="direction">The direction the spin button was clicked.</param>
        public AfterSpinEventArgs(ScrollButton direction)
		{
			// Carries only the direction; the resulting value is read from the control itself.
			this.direction = direction;
        }

		/// <summary>
		/// Gets direction the spin buttons were clicked: up, or down.
		/// </summary>
        public ScrollButton SpinDirection
		{
			get { return this.direction; }
		}
    }

    #endregion AfterSpinEvenetArgs Class
}
