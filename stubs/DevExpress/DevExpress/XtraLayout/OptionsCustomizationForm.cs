// Stand-in for DevExpress.XtraLayout.OptionsCustomizationForm: where a layout control's customization form opens.
namespace DevExpress.XtraLayout {
	public class OptionsCustomizationForm {
		public System.Drawing.Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
	}
}
