// Stand-in for DevExpress.XtraBars.LinksInfo: the links a bar or menu holds, in order.
using System.Collections.ObjectModel;
namespace DevExpress.XtraBars {
	public class LinksInfo : Collection<LinkPersistInfo> {
		public void AddRange(LinkPersistInfo[] links) { foreach (LinkPersistInfo link in links) Add(link); }
	}
}
