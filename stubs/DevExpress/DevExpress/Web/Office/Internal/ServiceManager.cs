// Stand-in for DevExpress.Web.Office.Internal.ServiceManager: whether documents are kept by a remote state service (here they are kept in this process).
namespace DevExpress.Web.Office.Internal {
	public static class ServiceManager {
		public static bool RemoteStateStorageModeOn { get; set; }
	}
}
