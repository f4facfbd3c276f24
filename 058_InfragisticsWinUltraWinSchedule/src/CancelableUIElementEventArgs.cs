using System;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// EventArgs used for event such as BeforeAppointmentHint that
	/// provide a cancelable UIElement from the UltraWeekViewMulti
	/// </summary>
	public class CancelableUIElementEventArgs : System.ComponentModel.CancelEventArgs 
	{
		#region Private - Members

		/// <summary>
		/// Null is not rejected, so handlers should check UIElement before using it.
		/// </summary>
		private UIElement element;

		#endregion Private - Members

		public CancelableUIElementEventArgs(UIElement element)
		{
			this.element = element;
		}

		#region UIElement
			
		/// <summary>
		/// Returns the UIElement generating this hint
		/// </summary>
		public UIElement UIElement
		{
			get { return this.element; }
		}
			
		#endregion UIElement
	}
}
