// Stand-in for DevExpress.Web.ValidationSettings: an editor's validation texts (required value, pattern).
namespace DevExpress.Web {
	public class ValidationSettings {
		public string ErrorText { get; set; }
		public RequiredFieldValidationPattern RequiredField { get; } = new RequiredFieldValidationPattern();
		public RegularExpressionValidationPattern RegularExpression { get; } = new RegularExpressionValidationPattern();
	}
}
