// Stand-in for the rich-edit model's HeaderFooterCollectionBase: the document's headers or footers.
using System.Collections.Generic;
using DevExpress.Utils;
namespace DevExpress.XtraRichEdit.Model {
	public class HeaderFooterCollectionBase<T, U> : List<T> where T : SectionHeaderFooterBase where U : struct, IConvertToInt<U> {
		public T this[U index] { get { return this[index.ToInt()]; } }
	}
}
