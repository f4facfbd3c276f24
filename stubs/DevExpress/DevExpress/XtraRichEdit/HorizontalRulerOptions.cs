// Stand-in for DevExpress.XtraRichEdit.HorizontalRulerOptions: what the horizontal ruler shows.
using DevExpress.Utils.Controls;
namespace DevExpress.XtraRichEdit {
	public class HorizontalRulerOptions : BaseOptions {
		public virtual RichEditRulerVisibility Visibility { get; set; }
		public virtual bool ShowLeftIndent { get; set; }
		public virtual bool ShowRightIndent { get; set; }
		public virtual bool ShowTabs { get; set; }
	}
}
