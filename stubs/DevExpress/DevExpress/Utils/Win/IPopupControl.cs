// Stand-in for DevExpress.Utils.Win.IPopupControl: a control with a popup window.
using System.Windows.Forms;
namespace DevExpress.Utils.Win {
	public interface IPopupControl {
		Control PopupWindow { get; }
	}
}
