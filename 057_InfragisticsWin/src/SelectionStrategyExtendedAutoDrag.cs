using System.Windows.Forms;
using System.Timers;

using Act.Shared.Diagnostics;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Extended selection strategy which supports selection of multiple items including discontiguous 
	/// items and which does not differentitate between multi row selection and layout dragging.
	/// </summary>
	public class SelectionStrategyExtendedAutoDrag : SelectionStrategyExtended
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="selectionManager">The selection manager that will control this strategy</param>
		public SelectionStrategyExtendedAutoDrag ( ISelectionManager selectionManager ) 
			: base ( selectionManager )
		{
		}

		#endregion // Constructor

		#region SelectionStrategyExtended Overrides

		/// <summary>
		/// Called when the mouse clicks on a given item.  This method keeps track of the
		/// selection and navigation states of the items. The item is always handled as one
		/// that may be dragged.
		/// </summary>
		/// <param name="item">The item under the mouse.  The mouse is assumed to be down 
		/// on this item.</param>
		/// <param name="msginfo">Additional information about the mouse message.</param>
		/// <returns></returns>
		public override bool OnMouseDown ( ISelectableItem item, ref MouseMessageInfo msginfo )
		{
			// Every pressed item is treated as draggable, so dragging a selection never needs it
			// to be selected first.
			return this.OnMouseDown( item, ref msginfo, true );
		}

		#endregion // SelectionStrategyExtended Overrides
	}
}
