using Infragistics.Shared;

using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// An enumerator used for the Appointment Subset Collection class.
	/// NOTE: Any modification to the Appointment collection will invalidate the Appointment enumerator. Attempting to use it after the collection has been modified will result in exceptions.
	/// </summary>
	public class AppointmentSubsetEnumerator : DisposableObjectEnumeratorBase
	{	
		internal AppointmentSubsetEnumerator( AppointmentsSubsetCollection AppointmentsSubset ) : base ( AppointmentsSubset ) 
		{
		}							
		
		/// <summary>
		/// Returns the current element in the enumeration.
		/// </summary>
		public Appointment Current
		{
			get
			{
				// The subset was brought up to date before this enumerator was created; changes to
				// the main collection during enumeration are not reflected.
				return (Appointment)((System.Collections.IEnumerator)this).Current;
			}
		}
	}
}
