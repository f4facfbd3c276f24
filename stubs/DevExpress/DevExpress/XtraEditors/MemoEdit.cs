// Stand-in for DevExpress.XtraEditors.MemoEdit: a text editor of several lines.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
	public class MemoEdit : TextEdit {
		public MemoEdit() { Height = 60; }
		protected override Control CreateBox() { return new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true }; }
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }
		public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
	}
}
