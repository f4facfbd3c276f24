// Stand-in for DevExpress.XtraEditors.Controls.EditorButton: a button shown in a button editor, of a predefined kind (or
// a glyph with a caption and image), on its left or right; a click raises Click.
namespace DevExpress.XtraEditors.Controls {
	public class EditorButton {
		public EditorButton(ButtonPredefines kind) { Kind = kind; }
		public ButtonPredefines Kind { get; set; }
		public string Caption { get; set; }
		public bool IsLeft { get; set; }
		public DevExpress.Utils.SuperToolTip SuperTip { get; set; }
		public System.Drawing.Image Image { get; set; }
		public event System.EventHandler Click;
		public void PerformClick() { Click?.Invoke(this, System.EventArgs.Empty); }
	}
}
