using System.Windows.Forms;
using System.Timers;

using Act.Shared.Diagnostics;

namespace Infragistics.Win
{
	/// <summary>
	/// Default extended selection strategy.  This strategy supports selection of multiple items
	/// that are contiguous.
	/// </summary>
	public class SelectionStrategyContiguous : SelectionStrategyExtended
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="selectionManager">The selection manager that will control this strategy</param>
		public SelectionStrategyContiguous (ISelectionManager selectionManager) :
			base (selectionManager)
		{
		}

		#region IsDiscontiguousAllowed
		/// <summary>
		/// Returns true if multiple items that are not contiguous can be selected.
		/// </summary>
		public override bool IsDiscontiguousAllowed
		{
			get
			{
				// Turns off Control-key toggling, so only ranges and single items can be selected.
				return false;
			}
		}
		#endregion
	}
}
