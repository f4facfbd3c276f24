// Stand-in for DevExpress.Web.FileManagerFile: a file a file manager lists, by its path under the manager's root.
using System.IO;
namespace DevExpress.Web {
	public class FileManagerFile {
		public FileManagerFile(string rootFolder, string relativeName) { RelativeName = relativeName; FullName = Path.Combine(rootFolder ?? "", relativeName); }
		public string RelativeName { get; private set; }
		public string FullName { get; private set; }
		public string Name { get { return Path.GetFileName(FullName); } }
		public string Extension { get { return Path.GetExtension(FullName); } }
	}
}
