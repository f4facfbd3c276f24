// Stand-in for the rich-edit model's IOverrideListLevelCollection: the levels of a list.
namespace DevExpress.XtraRichEdit.Model {
	public interface IOverrideListLevelCollection {
		int Count { get; }
		IOverrideListLevel this[int index] { get; }
		void Add(IOverrideListLevel level);
	}
}
