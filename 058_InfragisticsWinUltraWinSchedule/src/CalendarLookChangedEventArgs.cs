using System;
using System.ComponentModel;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	#region PropertyChangedEventArgs
	/// <summary>
	/// Event Arguments for the PropertyChanged event.
	/// </summary>
	public class CalendarLookChangedEventArgs : System.EventArgs
	{
		#region private variables
		private Infragistics.Shared.PropChangeInfo propChangeInfo = null;
		#endregion // private variables
	
		#region Constructor
		internal CalendarLookChangedEventArgs( Infragistics.Shared.PropChangeInfo propChangeInfo )
		{
			// Stored as given; handlers read it to find out which property changed.
			this.propChangeInfo = propChangeInfo;
		}
		#endregion // Consttructor
		
		#region Properties
		/// <summary>
		/// Returns a reference to the <see cref="Infragistics.Shared.PropChangeInfo"/> object associated
		/// with the NotifyPropChange message that caused the PropertyChanged event.
		/// </summary>
		public Infragistics.Shared.PropChangeInfo PropChangeInfo
		{
			get
			{
				return this.propChangeInfo;
			}
		}
		#endregion // Properties
	}		
	#endregion // PropertyChangedEventArgs
}
