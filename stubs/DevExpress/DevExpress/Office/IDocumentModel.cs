// Stand-in for DevExpress.Office.IDocumentModel: a document model that images and other office parts belong to.
namespace DevExpress.Office {
	public interface IDocumentModel { }
}
