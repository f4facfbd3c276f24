// Stand-in for DevExpress.XtraEditors.SpinEdit: a number editor (a text box showing the number); its value is a decimal
// kept between the minimum and maximum when both are set.
using System;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
	public class SpinEdit : TextEdit {
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }
		public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
		public decimal Value {
			get { try { return Convert.ToDecimal(EditValue ?? 0m); } catch (FormatException) { return 0m; } }
			set { EditValue = value; }
		}
		protected override object ParseText(string text) {
			decimal number;
			if (!decimal.TryParse(text, out number)) return null;
			if (Properties.MinValue < Properties.MaxValue) number = Math.Max(Properties.MinValue, Math.Min(Properties.MaxValue, number));
			return number;
		}
	}
}
