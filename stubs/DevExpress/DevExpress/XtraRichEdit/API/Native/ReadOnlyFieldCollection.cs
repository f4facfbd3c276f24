// Stand-in for DevExpress.XtraRichEdit.API.Native.ReadOnlyFieldCollection: fields of a document in their order.
using System.Collections;
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.API.Native {
	public class ReadOnlyFieldCollection : IEnumerable<Field> {
		protected readonly List<Model.Field> fields;
		internal ReadOnlyFieldCollection(IEnumerable<Model.Field> fields) { this.fields = new List<Model.Field>(fields); }
		public int Count { get { return fields.Count; } }
		public Field this[int index] { get { return new Field(fields[index]); } }
		public IEnumerator<Field> GetEnumerator() { foreach (Model.Field field in fields) yield return new Field(field); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
