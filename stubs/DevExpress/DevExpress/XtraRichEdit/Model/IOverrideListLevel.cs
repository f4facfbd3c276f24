// Stand-in for the rich-edit model's IOverrideListLevel: a level of a list: its own formatting or a reference to its template's level.
namespace DevExpress.XtraRichEdit.Model {
	public interface IOverrideListLevel { }
}
