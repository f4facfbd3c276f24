// Stand-in for DevExpress.Web.Data.ASPxDataInsertingEventArgs: the field values of a grid row being added (Cancel: the
// handler saved it itself).
using System.Collections.Specialized;
namespace DevExpress.Web.Data {
	public class ASPxDataInsertingEventArgs : System.ComponentModel.CancelEventArgs {
		public ASPxDataInsertingEventArgs(OrderedDictionary newValues) { NewValues = newValues; }
		public OrderedDictionary NewValues { get; private set; }
	}
	public delegate void ASPxDataInsertingEventHandler(object sender, ASPxDataInsertingEventArgs e);
}
