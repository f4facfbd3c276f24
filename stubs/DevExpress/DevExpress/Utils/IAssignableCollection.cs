// Stand-in for DevExpress.Utils.IAssignableCollection: a collection that takes over another's entries.
using System.Collections;
namespace DevExpress.Utils {
	public interface IAssignableCollection : IEnumerable {
		void Assign(IAssignableCollection source);
	}
}
