using System;
using System.Windows.Forms;
using System.Text;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Maps a key code to an <see cref="UltraMonthViewSingleAction"/> and a state constraints the must be satisfied to execute the action.
	/// </summary>
	public class KeyActionMapping : Infragistics.Win.KeyActionMappingBase
	{
		/// <summary>
		/// Initializes and new instance of the <see cref="KeyActionMapping"/> class.
		/// </summary>
		/// <param name="keyCode">Specifies the virtual key code for which to perform the specified action.</param>
		/// <param name="actionCode">Specifies the <see cref="UltraMonthViewSingleAction"/> to be performed.</param>
		/// <param name="stateDisallowed">Specifies the <see cref="UltraMonthViewSingleState"/> that must <b>not</b> be present for the specified action to be performed.</param>
		/// <param name="stateRequired">Specifies the <see cref="UltraMonthViewSingleState"/> that must be present for the specified action to be performed.</param>
		/// <param name="specialKeysDisallowed">Specifies the <see cref="SpecialKeys"/> that can <b>not</b> be pressed when the <see cref="KeyActionMapping.KeyCode"/> is pressed for the specified action to be performed.</param>
		/// <param name="specialKeysRequired">Specifies the <see cref="SpecialKeys"/> that must be pressed when the <see cref="KeyActionMapping.KeyCode"/> is pressed for the specified action to be performed.</param>
		public KeyActionMapping( System.Windows.Forms.Keys keyCode,
			UltraMonthViewSingleAction actionCode,
			UltraMonthViewSingleState stateDisallowed,
			UltraMonthViewSingleState stateRequired,
			SpecialKeys specialKeysDisallowed,
			SpecialKeys specialKeysRequired ) :
			base(	keyCode,
					actionCode,
					(long)stateDisallowed,
					(long)stateRequired,
					specialKeysDisallowed,
					specialKeysRequired )
		{}

		/// <summary>
		/// Gets or sets the constant value which specifies the action to be performed.
		/// </summary>
		public new UltraMonthViewSingleAction ActionCode
		{
			get { return (UltraMonthViewSingleAction)base.ActionCode; }
			set
			{
				// Only named enum values are accepted; combined or out-of-range values throw.
				if ( !Enum.IsDefined( typeof( UltraMonthViewSingleAction ), value ) )
				{
					throw new ArgumentException( SR.GetString( "LE_ArgumentException_98" ) );
				}
				
				base.ActionCode = value; 
			}
		}

		/// <summary>
		/// Gets or sets the state that must be false to allow the current key to perform the associated action.
		/// </summary>
		public new UltraMonthViewSingleState StateDisallowed
		{
			get { return (UltraMonthViewSingleState)base.StateDisallowed; }
			// States are stored as long in the base class, so the flag values round-trip through
			// the cast.
			set { base.StateDisallowed = (long)value; }
		}

		/// <summary>
		/// Gets or sets the state that must be true to allow the current key to perform the associated action.
		/// </summary>
		public new UltraMonthViewSingleState StateRequired
		{
			get { return (UltraMonthViewSingleState)base.StateRequired; }
			set { base.StateRequired = (long)value; }
		}
	}
}
