// Stand-in for DevExpress.Web.Internal.IRibbonInternalItem: marks a ribbon item that a control adds by itself.
namespace DevExpress.Web.Internal {
	public interface IRibbonInternalItem { }
}
