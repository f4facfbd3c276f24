// Stand-in for DevExpress.XtraEditors.DateEdit: a date editor (a text box showing the date); its value is a DateTime or null.
using System;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
	public class DateEdit : PopupBaseEdit {
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }
		public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }
		public DateTime DateTime {
			get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
			set { EditValue = value; }
		}
		protected override string FormatValue(object value) { return GetDisplayText(value); }
		protected override object ParseText(string text) {
			DateTime date;
			return DateTime.TryParse(text, out date) ? (object)date : null;
		}
	}
}
