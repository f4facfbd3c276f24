// Stand-in for DevExpress.XtraRichEdit.AutoCorrectOptions: what is corrected while typing.
using DevExpress.Utils.Controls;
namespace DevExpress.XtraRichEdit {
	public class AutoCorrectOptions : BaseOptions {
		public virtual bool CorrectTwoInitialCapitals { get; set; }
		public virtual bool DetectUrls { get; set; }
		public virtual bool ReplaceTextAsYouType { get; set; }
		public virtual bool UseSpellCheckerSuggestions { get; set; }
		public override void Assign(BaseOptions options) {
			AutoCorrectOptions source = options as AutoCorrectOptions;
			if (source == null) return;
			CorrectTwoInitialCapitals = source.CorrectTwoInitialCapitals;
			DetectUrls = source.DetectUrls;
			ReplaceTextAsYouType = source.ReplaceTextAsYouType;
			UseSpellCheckerSuggestions = source.UseSpellCheckerSuggestions;
		}
	}
}
