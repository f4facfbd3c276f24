// Stand-in for DevExpress.Utils.WordWrap and Trimming: whether a text wraps, and how a text too long is cut.
namespace DevExpress.Utils {
	public enum WordWrap { Default, Wrap, NoWrap }
	public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
}
