// Stand-in for the Infragistics.Win interface for a source of a button's draw state.
using System.Windows.Forms;

namespace Infragistics.Win
{
    public interface IButtonDrawStateSource
    {
        ButtonState ButtonDrawState { get; }
        CheckState CheckState { get; }
        UIElementButtonState ElementButtonState { get; }
    }
}
