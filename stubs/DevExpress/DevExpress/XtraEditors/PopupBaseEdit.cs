// Stand-in for DevExpress.XtraEditors.PopupBaseEdit: the base of editors that open a drop-down (raises Popup when it opens).
using System;
namespace DevExpress.XtraEditors {
	public class PopupBaseEdit : TextEdit {
		public event EventHandler Popup;
		protected void OnPopup() { Popup?.Invoke(this, EventArgs.Empty); }
	}
}
