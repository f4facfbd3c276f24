using System;
using System.Text;

namespace Infragistics.Win.UltraWinSchedule
{
	#region DateValidationErrorEventArgs

	/// <summary>
	/// Argument sent by the DateValidationError event.
	/// </summary>
	/// <seealso cref="DateValidationError"/>
	public class DateValidationErrorEventArgs : System.EventArgs
	{
		/// <summary>
		/// Required to be non-null so NewValue can check AllowNull and validate dates against the
		/// owning control.
		/// </summary>
		private UltraCalendarCombo owningControl;

		private object previousValue;
		private object errorValue;
		private object newValue;
		private DateValidationError errorCode;

		/// <summary>
		/// Initializes a new instance of an DateValidationError event arg.
		/// </summary>
		/// <param name="owningControl">The owner of this DateValidationError event arg.</param>
		/// <param name="previousValue">The previous value is the DateTime.</param>
		/// <param name="errorValue">The value that was incorrect.</param>
		/// <param name="errorCode">Date Validation Error Code.</param>
		public DateValidationErrorEventArgs( UltraCalendarCombo owningControl, object previousValue, object errorValue, DateValidationError errorCode)
		{
			if (owningControl == null)
				throw new ArgumentNullException();
			this.owningControl = owningControl;

			this.previousValue = previousValue;
			this.errorValue = errorValue;
			// NewValue starts as the previous value, so a handler that leaves it alone reverts the
			// control to its last good date.
			this.newValue = previousValue;
			this.errorCode = errorCode;
		}

		
		/// <summary>
		/// The Date Validation Error code.
		/// </summary>
		public DateValidationError ErrorCode { get { return this.errorCode; } }
		
		/// <summary>
		/// Returns the previous DateTime.
		/// </summary>
		public object PreviousValue { get { return this.previousValue; } }
		
		/// <summary>
		/// Returns the error value that was incorrect.
		/// </summary>
		public object ErrorValue { get { return this.errorValue; } }
		
		/// <summary>
		/// Gets or sets the new value, by default the new value
		/// is set to the previous value.
		/// </summary>
		public object NewValue
		{
			get { return this.newValue; }

			set
			{
				// Reference equality: a boxed DateTime equal in value but a different object still
				// goes through validation.
				if (value == this.newValue) // Value didn't changed
					return;

				// Null and DBNull are accepted only when the owner allows null; otherwise they
				// fall through to date validation.
				if (value == null || value == DBNull.Value)  // Empty value
				{
					if (this.owningControl.AllowNull)
					{
						this.newValue = value;
						return;
					}
				}

				// Default error code, overwritten by IsDateValid when it finds a more specific
				// reason.
				DateValidationError dateValidError = DateValidationError.UnableToParseValue;

				// An invalid value throws and leaves NewValue unchanged, with the error code
				// placed in the message.
				if (!this.owningControl.IsDateValid(value, false, ref dateValidError))
					throw new ArgumentException(Infragistics.Shared.SR.GetString("LER_Exception_371", new object[] { dateValidError.ToString() }));

				this.newValue = value;
			}
		}
	}

	#endregion DateValidationErrorEventArgs
}
