using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// EventArgs for the InvalidChar event.
	/// </summary>
	public class InvalidCharEventArgs : EventArgs
	{
		#region Data Members

		/// <summary>
		/// The rejected character and the DisplayChar it was aimed at are fixed at construction;
		/// only Beep can be changed.
		/// </summary>
		private char c;

		private DisplayCharBase dc;

		/// <summary>
		/// Beeping is on by default; a handler sets it to false to silence the beep.
		/// </summary>
		private bool beep = true;

		#endregion Data Members

		#region Constructor

		internal InvalidCharEventArgs( char c, DisplayCharBase dc )
		{
			this.c = c;

			this.dc = dc;
		}

		#endregion Constructor

		#region Char

		/// <summary>
		/// The character being typed into the DisplayChar.
		/// </summary>
		public char Char
		{
			get { return this.c; }
		}

		#endregion Char

		#region DisplayChar

		/// <summary>
		/// The DisplayChar that the user is attempting to type to.
		/// </summary>
		public DisplayCharBase DisplayChar
		{
			get { return this.dc; }
		}

		#endregion DisplayChar

		#region Beep

		/// <summary>
		/// Determines whether the masked edit will Beep in response to the input of the invalid character.
		/// The default is true.
		/// </summary>
		public bool Beep
		{
			get { return this.beep; }
			set { this.beep = value; }
		}

		#endregion Beep
	}
}
