// Stand-in for DevExpress.Web.ItemImagePropertiesBase: the image an item shows, by icon id or by url.
namespace DevExpress.Web {
	public class ItemImagePropertiesBase {
		public string IconID { get; set; }
		public string Url { get; set; }
		public bool IsEmpty { get { return string.IsNullOrEmpty(IconID) && string.IsNullOrEmpty(Url); } }
	}
}
