// Stand-in for the rich-edit model's HeaderFooterType: which pages a header or footer is for.
namespace DevExpress.XtraRichEdit.Model {
	public enum HeaderFooterType { First, Odd, Even }
}
