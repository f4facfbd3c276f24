// Stand-in for Infragistics.Web.UI.ListControls.DropDownSelectionChangedEventArgs: a drop-down's selection before and after
// a change: the selected index (one selection) or the selected items (several).
using System;
namespace Infragistics.Web.UI.ListControls {
	public class DropDownSelectionChangedEventArgs : EventArgs {
		public DropDownSelectionChangedEventArgs(object oldSelection, object newSelection) { OldSelection = oldSelection; NewSelection = newSelection; }
		public object OldSelection { get; private set; }
		public object NewSelection { get; private set; }
	}
	public delegate void DropDownSelectionChangedEventHandler(object sender, DropDownSelectionChangedEventArgs e);
}
