// Stand-in for DevExpress.XtraPivotGrid.PivotGridFieldCollection: a pivot grid's fields.
using System.Collections.ObjectModel;
namespace DevExpress.XtraPivotGrid {
	public class PivotGridFieldCollection : Collection<PivotGridField> {
		public void AddRange(PivotGridField[] fields) { foreach (PivotGridField field in fields) Add(field); }
	}
}
