// Stand-in for DevExpress.XtraRichEdit.RichEditMailMergeOptions: the records a mail merge fills the merge fields from.
namespace DevExpress.XtraRichEdit {
	public class RichEditMailMergeOptions {
		public object DataSource { get; set; }
	}
}
