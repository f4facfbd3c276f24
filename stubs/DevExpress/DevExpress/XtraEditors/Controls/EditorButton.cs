// Stand-in for DevExpress.XtraEditors.Controls.EditorButton: a button shown in a button editor, of a predefined kind.
namespace DevExpress.XtraEditors.Controls {
	public class EditorButton {
		public EditorButton(ButtonPredefines kind) { Kind = kind; }
		public ButtonPredefines Kind { get; set; }
	}
}
