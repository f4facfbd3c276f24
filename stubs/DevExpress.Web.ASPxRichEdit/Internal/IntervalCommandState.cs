// Stand-in for the web rich edit's IntervalCommandState: a command's range of the document (position and length) and its value.
using System;
using System.Collections;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public class IntervalCommandState {
		public DocumentLogPosition Position { get; set; }
		public int Length { get; set; }
		public object Value { get; set; }
		public void Load(Hashtable state) {
			Position = new DocumentLogPosition(Convert.ToInt32(state["position"]));
			Length = Convert.ToInt32(state["length"]);
			Value = state["value"];
		}
	}
}
