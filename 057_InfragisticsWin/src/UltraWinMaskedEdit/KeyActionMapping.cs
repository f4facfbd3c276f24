using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Represents a mapping between a key press, the special keys that are currently pressed and the 
	/// action to take place.
	/// </summary>
	public class KeyActionMapping : KeyActionMappingBase
	{
		#region Constructor

		/// <summary>
		/// Constructs a new instance of KeyActionMapping.
		/// </summary>
		/// <param name="keyCode">Key that is supposed to have been pressed (such as Keys.Down, Keys.Left).</param>
		/// <param name="actionCode">MaskedEditAction code specifying the action to take place 
		/// when the KeyCode is supposed to be performed.
		/// </param>
		/// <param name="stateDisallowed">The state that the editor should not be in.</param>
		/// <param name="stateRequired">The state that the editor should be in.</param>
		/// <param name="specialKeysDisallowed">The special keys that should not be pressed.</param>
		/// <param name="specialKeysRequired">The special keys that should be pressed.</param>
		public KeyActionMapping( Keys keyCode, MaskedEditAction actionCode, MaskedEditState stateDisallowed, MaskedEditState stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired )
			: base( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired )
		{
		}

		#endregion Constructor

		#region ActionCode

		/// <summary>
		/// MaskedEditAction code specifying the action to take place 
		/// when the KeyCode is supposed to be performed.
		/// </summary>
		public new MaskedEditAction ActionCode
		{
			get { return (MaskedEditAction)base.ActionCode; }
			set { base.ActionCode = value; }
		}

		#endregion ActionCode

		#region StateDisallowed

		/// <summary>
		/// The state that the editor should not be in.
		/// </summary>
		public new MaskedEditState StateDisallowed
		{
			get { return (MaskedEditState)base.StateDisallowed; }
			// The base value is int, so the state flags are narrowed to int when set, although the
			// constructor passes them as long.
			set { base.StateDisallowed = (int)value; }
		}

		#endregion StateDisallowed

		#region StateRequired

		/// <summary>
		/// The state that the editor should be in.
		/// </summary>
		public new MaskedEditState StateRequired
		{
			get { return (MaskedEditState)base.StateRequired; }
			// Narrowed to int the same way as StateDisallowed.
			set { base.StateRequired = (int)value; }
		}

		#endregion StateRequired
	}
}
