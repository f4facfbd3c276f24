// Stand-in for DevExpress.XtraRichEdit.RichEditRulerVisibility: when a ruler is shown.
namespace DevExpress.XtraRichEdit {
	public enum RichEditRulerVisibility { Auto, Visible, Hidden }
}
