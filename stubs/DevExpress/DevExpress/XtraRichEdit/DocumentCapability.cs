// Stand-in for DevExpress.XtraRichEdit.DocumentCapability: whether a feature is on, off, hidden or as the default.
namespace DevExpress.XtraRichEdit {
	public enum DocumentCapability { Default, Disabled, Enabled, Hidden }
}
