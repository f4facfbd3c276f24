namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Implemented by objects that host an in-place text box and are notified of its focus changes.
	/// </summary>
	internal interface IInPlaceTextBoxOwner
	{
		/// <summary>
		/// Called when the hosted in-place text box gains focus.
		/// </summary>
		bool OnGotFocus();

		/// <summary>
		/// Called when the hosted in-place text box loses focus.
		/// </summary>
		bool OnLostFocus();
	}
}
