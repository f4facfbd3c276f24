// Stand-in for the Infragistics.Win interface for the listener of an embeddable text box: gets its key, mouse wheel and text events.
using System.Windows.Forms;

namespace Infragistics.Win
{
    public interface IEmbeddableTextBoxListener
    {
        void OnKeyDown(KeyEventArgs e);
        void OnKeyPress(KeyPressEventArgs e);
        void OnKeyUp(KeyEventArgs e);
        void OnLeave();
        void OnMouseWheel(MouseEventArgs e);
        void OnTextChanged();
    }
}
