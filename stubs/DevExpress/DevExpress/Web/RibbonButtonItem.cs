// Stand-in for DevExpress.Web.RibbonButtonItem: a ribbon button with a small and a large image.
namespace DevExpress.Web {
	public class RibbonButtonItem : RibbonItemBase {
		readonly ItemImagePropertiesBase smallImage = new ItemImagePropertiesBase();
		readonly ItemImagePropertiesBase largeImage = new ItemImagePropertiesBase();
		public RibbonButtonItem() { }
		public RibbonButtonItem(string name, RibbonItemSize size) : base(name, size) { }
		public ItemImagePropertiesBase SmallImage { get { return smallImage; } }
		public ItemImagePropertiesBase LargeImage { get { return largeImage; } }
		protected virtual ItemImagePropertiesBase GetSmallImage() { return SmallImage; }
		protected virtual ItemImagePropertiesBase GetLargeImage() { return LargeImage; }
	}
}
