// Stand-in for the rich-edit model's DocumentProtectionType: what a protected document still allows.
namespace DevExpress.XtraRichEdit.Model {
	public enum DocumentProtectionType { None, ReadOnly, AllowComments, TrackedChanges, Forms }
}
