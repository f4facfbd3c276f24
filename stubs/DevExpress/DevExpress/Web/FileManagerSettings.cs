// Stand-in for DevExpress.Web.FileManagerSettings: the folder a file selector opens first.
namespace DevExpress.Web {
	public class FileManagerSettings : PropertiesBase {
		public FileManagerSettings(IPropertiesOwner owner) : base(owner) { }
		public string InitialFolder {
			get { return GetStringProperty("InitialFolder", string.Empty); }
			set { SetStringProperty("InitialFolder", string.Empty, value); }
		}
	}
}
