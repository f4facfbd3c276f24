using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>
	/// Summary description for KeyActionMapping.
	/// </summary>
	public class KeyActionMapping : KeyActionMappingBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public KeyActionMapping( Keys keyCode, CalendarComboAction actionCode,
			CalendarComboState stateDisallowed, CalendarComboState stateRequired,
			SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
			: base( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired)
		{
		}

		/// <summary>
		/// Action to perform when the specified keys are pressed.
		/// </summary>
		public new CalendarComboAction ActionCode
		{
			get 
			{
				return (CalendarComboAction)base.ActionCode;
			}
			set
			{
				base.ActionCode = value;
			}
		}

		/// <summary>
		/// Disallowed calendar combo states.
		/// </summary>
		public new CalendarComboState StateDisallowed
		{
			get 
			{
				return (CalendarComboState)base.StateDisallowed;
			}
			set
			{
				// Stored as long in the base; the getter casts back, so values must fit
				// CalendarComboState.
				base.StateDisallowed = (long)value;
			}
		}

		/// <summary>
		/// Required calendar combo states.
		/// </summary>
		public new CalendarComboState StateRequired
		{
			get 
			{
				return (CalendarComboState)base.StateRequired;
			}
			set
			{
				base.StateRequired = (long)value;
			}
		}		
	}
}
