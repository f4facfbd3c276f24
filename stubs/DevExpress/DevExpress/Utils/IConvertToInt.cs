// Stand-in for DevExpress.Utils.IConvertToInt<T>: an index that gives its number.
namespace DevExpress.Utils {
	public interface IConvertToInt<T> where T : struct {
		int ToInt();
	}
}
