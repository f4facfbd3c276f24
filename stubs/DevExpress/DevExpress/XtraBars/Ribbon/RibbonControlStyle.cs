// Stand-in for DevExpress.XtraBars.Ribbon.RibbonControlStyle: the ribbon's look.
namespace DevExpress.XtraBars.Ribbon {
	public enum RibbonControlStyle { Default, MacOffice, Office2013 }
}
