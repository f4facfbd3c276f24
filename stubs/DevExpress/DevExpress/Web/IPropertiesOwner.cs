// Stand-in for DevExpress.Web.IPropertiesOwner: the owner told when a settings object changes.
namespace DevExpress.Web {
	public interface IPropertiesOwner {
		void Changed(PropertiesBase properties);
	}
}
