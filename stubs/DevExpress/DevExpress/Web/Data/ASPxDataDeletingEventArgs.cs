// Stand-in for DevExpress.Web.Data.ASPxDataDeletingEventArgs: the key and the field values of a grid row being deleted
// (Cancel keeps it).
using System.Collections.Specialized;
namespace DevExpress.Web.Data {
	public class ASPxDataDeletingEventArgs : System.ComponentModel.CancelEventArgs {
		public ASPxDataDeletingEventArgs(OrderedDictionary keys, OrderedDictionary values) { Keys = keys; Values = values; }
		public OrderedDictionary Keys { get; private set; }
		public OrderedDictionary Values { get; private set; }
	}
	public delegate void ASPxDataDeletingEventHandler(object sender, ASPxDataDeletingEventArgs e);
}
