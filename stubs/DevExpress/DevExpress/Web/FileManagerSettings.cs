// Stand-in for DevExpress.Web.FileManagerSettings: the folder a file selector shows (its root and the folder it opens
// first), the file extensions it lists and whether several files may be picked.
namespace DevExpress.Web {
	public class FileManagerSettings : PropertiesBase {
		public FileManagerSettings(IPropertiesOwner owner) : base(owner) { }
		public string InitialFolder {
			get { return GetStringProperty("InitialFolder", string.Empty); }
			set { SetStringProperty("InitialFolder", string.Empty, value); }
		}
		public string RootFolder {
			get { return GetStringProperty("RootFolder", string.Empty); }
			set { SetStringProperty("RootFolder", string.Empty, value); }
		}
		/// <summary>Extensions with their dot (".docx"); empty lists every file.</summary>
		public string[] AllowedFileExtensions {
			get { return (string[])GetObjectProperty("AllowedFileExtensions", new string[0]); }
			set { SetObjectProperty("AllowedFileExtensions", null, value); }
		}
		public bool EnableMultiSelect {
			get { return GetBoolProperty("EnableMultiSelect", false); }
			set { SetBoolProperty("EnableMultiSelect", false, value); }
		}
	}
}
