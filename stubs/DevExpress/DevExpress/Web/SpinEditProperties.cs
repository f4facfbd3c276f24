// Stand-in for DevExpress.Web.SpinEditProperties: a spin editor's range, step, decimals and display format.
namespace DevExpress.Web {
	public class SpinEditProperties : EditPropertiesBase {
		public int DecimalPlaces { get; set; }
		public decimal Increment { get; set; } = 1;
		public decimal MinValue { get; set; }
		public decimal MaxValue { get; set; }
	}
}
