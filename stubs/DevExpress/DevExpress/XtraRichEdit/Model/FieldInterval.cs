// Stand-in for the rich-edit model's FieldInterval: where a part of a field (its code or its result) starts and ends.
namespace DevExpress.XtraRichEdit.Model {
	public class FieldInterval {
		public DocumentLogPosition Start { get; set; }
		public DocumentLogPosition End { get; set; }
	}
}
