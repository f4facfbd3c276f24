// Stand-in for DevExpress.Spreadsheet.WorksheetCollection: the sheets of a workbook, by position or name.
using System.Collections.Generic;
using System.Linq;
namespace DevExpress.Spreadsheet {
	public class WorksheetCollection : List<Worksheet> {
		public Worksheet this[string name] { get { return this.FirstOrDefault(w => w.Name == name); } }
	}
}
