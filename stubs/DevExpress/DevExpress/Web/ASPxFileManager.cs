// Stand-in for DevExpress.Web.ASPxFileManager: a file browser over a folder: lists the files of its root folder (from the
// initial folder down) with the allowed extensions as links; a click posts back, selects the file and raises
// SelectedFileOpened.
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
namespace DevExpress.Web {
	public class ASPxFileManager : ASPxWebControl, IPropertiesOwner, IPostBackEventHandler {
		public ASPxFileManager() { Settings = new FileManagerSettings(this); }
		public FileManagerSettings Settings { get; private set; }
		public FileManagerSettingsFileList SettingsFileList { get; } = new FileManagerSettingsFileList();
		public FileManagerSettingsAdaptivity SettingsAdaptivity { get; } = new FileManagerSettingsAdaptivity();
		public FileManagerSettingsUpload SettingsUpload { get; } = new FileManagerSettingsUpload();
		public FileManagerFile SelectedFile { get; set; }
		public event FileManagerFileOpenedEventHandler SelectedFileOpened;
		void IPropertiesOwner.Changed(PropertiesBase properties) { }

		/// <summary>The files listed, by their paths under the root folder.</summary>
		public string[] GetFileNames() {
			string root = Settings.RootFolder ?? "";
			string start = Path.Combine(root, Settings.InitialFolder ?? "");
			if (!Directory.Exists(start)) return new string[0];
			string[] extensions = Settings.AllowedFileExtensions ?? new string[0];
			return Directory.GetFiles(start, "*", SearchOption.AllDirectories)
				.Where(f => extensions.Length == 0 || extensions.Any(x => f.EndsWith(x, StringComparison.OrdinalIgnoreCase)))
				.Select(f => f.Substring(root.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
				.OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToArray();
		}
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument) {
			if (!GetFileNames().Contains(eventArgument)) return;
			SelectedFile = new FileManagerFile(Settings.RootFolder, eventArgument);
			SelectedFileOpened?.Invoke(this, new FileManagerFileOpenedEventArgs(SelectedFile));
		}
		protected override void RenderContents(HtmlTextWriter writer) {
			writer.Write("<ul>");
			foreach (string name in GetFileNames())
				writer.Write("<li><a href=\"javascript:" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackEventReference(this, name)) + "\">" + HttpUtility.HtmlEncode(name) + "</a></li>");
			writer.Write("</ul>");
		}
	}
}
