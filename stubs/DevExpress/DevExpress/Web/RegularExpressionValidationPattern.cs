// Stand-in for DevExpress.Web.RegularExpressionValidationPattern: the pattern an editor's text must match, and the text if not.
namespace DevExpress.Web {
	public class RegularExpressionValidationPattern {
		public string ValidationExpression { get; set; }
		public string ErrorText { get; set; }
	}
}
