// Stand-in for the schedule controls' silent text box owner: the control that takes the keys its in-place text box or editor passes on.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
    public interface ISilentTextBoxOwner
    {
        void OnKeyDown(KeyEventArgs e);
        void OnKeyPress(KeyPressEventArgs e);
        void OnKeyUp(KeyEventArgs e);
        bool ShouldProcessDialogKey(Keys keyData);
    }
}
