using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// Used to map <see cref="MonthViewMultiAction"/>s to keys.
	/// </summary>
	public class KeyActionMapping : KeyActionMappingBase
	{
		/// <summary>
		/// Initializes a new instance of <see cref="KeyActionMapping"/>.
		/// </summary>
		/// <param name="keyCode">The <see cref="System.Windows.Forms.Keys"/> to map.</param>
		/// <param name="actionCode">The <see cref="MonthViewMultiAction"/> associated with the key. If this value is null, then the combination is removed from any existing mapping already defined.</param>
		/// <param name="stateDisallowed">Determines if this mapping should be invoked if a certain state in the <see cref="MonthViewMultiState"/> is true.</param>
		/// <param name="stateRequired">Determines if this mapping will ignore a disabled state to allow specific mappings to still function.</param>
		/// <param name="specialKeysDisallowed">The <see cref="SpecialKeys"/> to disallow if the given keys are pressed.</param>
		/// <param name="specialKeysRequired">The <see cref="SpecialKeys"/> to required on the given keys are pressed.</param>
		public KeyActionMapping( Keys keyCode, 
			MonthViewMultiAction actionCode,
			MonthViewMultiState stateDisallowed,
			MonthViewMultiState stateRequired,
			SpecialKeys specialKeysDisallowed, 
			SpecialKeys specialKeysRequired 
			) : base( keyCode, actionCode,(long)stateDisallowed, 
			(long)stateRequired, specialKeysDisallowed, specialKeysRequired )
		{

		}

		/// <summary>
		/// Gets or sets the <see cref="MonthViewMultiAction"/> associated with the key or key combination.
		/// </summary>
		public MonthViewMultiAction ActionCode
		{
			// The base class stores codes as generic values; these wrappers cast them to and from
			// the month view enums, which must keep fitting in a long.
			get {return ( MonthViewMultiAction)base.ActionCode; }
			set {base.ActionCode = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="MonthViewMultiState"/> that, when true, will disallow this mapping.
		/// </summary>
		public MonthViewMultiState StateDisallowed
		{
			get {return(MonthViewMultiState)base.StateDisallowed; }
			// State flags are widened to long for the base class and narrowed back on read.
			set {base.StateDisallowed = (long)value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="MonthViewMultiState"/> that, when true, allows this mapping to override those that are disabled due to state.
		/// </summary>
		public MonthViewMultiState StateRequired
		{
			get{return(MonthViewMultiState)base.StateRequired;}
			set{base.StateRequired = (long)value;}
		}
	}
}
