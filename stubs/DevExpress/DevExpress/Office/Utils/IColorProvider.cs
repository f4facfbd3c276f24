// Stand-in for DevExpress.Office.Utils.IColorProvider: the document whose colours a painter resolves.
namespace DevExpress.Office.Utils {
	public interface IColorProvider { }
}
