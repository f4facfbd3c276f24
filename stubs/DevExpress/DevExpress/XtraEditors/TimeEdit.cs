// Stand-in for DevExpress.XtraEditors.TimeEdit: a time editor (a text box showing the time); its value is a DateTime.
using System;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
	public class TimeEdit : TextEdit {
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTimeEdit(); }
		public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)base.Properties; } }
		public DateTime Time {
			get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
			set { EditValue = value; }
		}
		protected override string FormatValue(object value) { return value is DateTime ? ((DateTime)value).ToShortTimeString() : GetDisplayText(value); }
		protected override object ParseText(string text) {
			DateTime time;
			return DateTime.TryParse(text, out time) ? (object)time : null;
		}
	}
}
