// Stand-in for DevExpress.Web.RequiredFieldValidationPattern: whether an editor needs a value, and the text if it has none.
namespace DevExpress.Web {
	public class RequiredFieldValidationPattern {
		public bool IsRequired { get; set; }
		public string ErrorText { get; set; }
	}
}
