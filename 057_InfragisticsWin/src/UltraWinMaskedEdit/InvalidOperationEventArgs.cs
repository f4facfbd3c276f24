using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// EventArgs for the InvalidOperation event.
	/// </summary>
	public class InvalidOperationEventArgs : EventArgs
	{
		#region Data Members

		private string message;

		/// <summary>
		/// Beeping is on by default; a handler sets it to false to silence the beep.
		/// </summary>
		private bool beep = true;

		#endregion Data Members

		#region Constructor

		internal InvalidOperationEventArgs( string message )
		{
			this.message = message;
		}

		#endregion Constructor

		#region Message

		/// <summary>
		/// This is the message that will be displayed in the tooltip next to the DisplayChar.
		/// </summary>
		public string Message
		{
			// A null message is handed out as an empty string, so callers never see null.
			get { return null != this.message ? this.message : string.Empty; }
		}

		#endregion Message

		#region Beep
		
		/// <summary>
		/// This determines whether the masked edit will beep in response to the user's action.
		/// The default value is true.
		/// </summary>
		public bool Beep
		{
			get { return this.beep; }
			set { this.beep = value; }
		}
		
		#endregion Beep
	}	
}
