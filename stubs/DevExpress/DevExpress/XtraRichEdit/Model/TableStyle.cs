// Stand-in for the rich-edit model's TableStyle: a named table look: the cell properties it sets and its conditional parts.
namespace DevExpress.XtraRichEdit.Model {
	public class TableStyle : StyleBase {
		public TableStyle(DocumentModel documentModel, string styleName) : base(documentModel, styleName) {
			TableCellProperties = new TableCellProperties();
			ConditionalStyleProperties = new TableConditionalStyleProperties();
		}
		public TableCellProperties TableCellProperties { get; private set; }
		public TableConditionalStyleProperties ConditionalStyleProperties { get; private set; }
		public int Copy(DocumentModel target) {
			int index = target.TableStyles.GetStyleIndexByName(StyleName);
			if (index >= 0) return index;
			TableStyle copy = new TableStyle(target, StyleName);
			copy.TableCellProperties.CopyFrom(TableCellProperties);
			copy.ConditionalStyleProperties.CopyFrom(ConditionalStyleProperties);
			target.TableStyles.Add(copy);
			return target.TableStyles.Count - 1;
		}
	}
}
