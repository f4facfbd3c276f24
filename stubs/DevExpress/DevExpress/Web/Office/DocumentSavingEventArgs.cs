// Stand-in for DevExpress.Web.Office.DocumentSavingEventArgs: the document a control is about to save (its id is its file path), and whether a handler saved it instead.
using System;
namespace DevExpress.Web.Office {
	public class DocumentSavingEventArgs : EventArgs {
		public DocumentSavingEventArgs(string documentID) { DocumentID = documentID; }
		public string DocumentID { get; private set; }
		public bool Handled { get; set; }
	}
	public delegate void DocumentSavingEventHandler(object sender, DocumentSavingEventArgs e);
}
