// Stand-in for DevExpress.Web.Data.ASPxDataUpdatingEventArgs: the key, old and new field values of a grid row being
// changed (Cancel: the handler saved it itself).
using System.Collections.Specialized;
namespace DevExpress.Web.Data {
	public class ASPxDataUpdatingEventArgs : System.ComponentModel.CancelEventArgs {
		public ASPxDataUpdatingEventArgs(OrderedDictionary keys, OrderedDictionary oldValues, OrderedDictionary newValues) { Keys = keys; OldValues = oldValues; NewValues = newValues; }
		public OrderedDictionary Keys { get; private set; }
		public OrderedDictionary OldValues { get; private set; }
		public OrderedDictionary NewValues { get; private set; }
	}
	public delegate void ASPxDataUpdatingEventHandler(object sender, ASPxDataUpdatingEventArgs e);
}
