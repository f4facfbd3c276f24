using Infragistics.Shared;

using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// An enumerator used for the Appointments Collection class.
	/// </summary>
	public class AppointmentEnumerator : DisposableObjectEnumeratorBase
	{	
		internal AppointmentEnumerator(AppointmentsCollection appointments) : base(appointments)
		{
		}

		internal AppointmentEnumerator(SelectedAppointmentsCollection appointments) : base(appointments)
		{
		}							
		
		/// <summary>Gets the current element in the collection.</summary>
		/// <returns>The current element in the collection.</returns>
		public Appointment Current
		{
			get
			{
				// A typed wrapper over the base Current; the collection has already been sorted
				// when this enumerator is created.
				return (Appointment)((System.Collections.IEnumerator)this).Current;
			}
		}
	}
}
