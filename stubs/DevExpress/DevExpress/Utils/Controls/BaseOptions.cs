// Stand-in for DevExpress.Utils.Controls.BaseOptions: a group of options that can take over another's values.
namespace DevExpress.Utils.Controls {
	public class BaseOptions {
		public virtual void Assign(BaseOptions options) { }
	}
}
