// Stand-in for DevExpress.XtraRichEdit.API.Native.FieldCollection: all fields of a document; Get gives those that start in a range.
using System.Collections.Generic;
using System.Linq;
namespace DevExpress.XtraRichEdit.API.Native {
	public class FieldCollection : ReadOnlyFieldCollection {
		internal FieldCollection(IEnumerable<Model.Field> fields) : base(fields) { }
		public ReadOnlyFieldCollection Get(DocumentRange range) {
			return new ReadOnlyFieldCollection(fields.Where(f => f.Code.Start.ToInt() >= range.Start.ToInt() && f.Code.Start.ToInt() < range.End.ToInt()));
		}
	}
}
