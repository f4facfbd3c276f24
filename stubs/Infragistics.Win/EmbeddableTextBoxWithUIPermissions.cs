// Stand-in for the Infragistics.Win embeddable text box with UI permissions: the editor's text box that may cancel its mouse mode and place its caret from a click.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class EmbeddableTextBoxWithUIPermissions : EmbeddableTextBox
    {
        private const int WM_CANCELMODE = 0x001F;

        public EmbeddableTextBoxWithUIPermissions(EditorWithText owningEditor) : base(owningEditor) { }

        /// <summary>Ends a mouse selection in progress.</summary>
        public void CancelMode()
        {
            if (this.IsHandleCreated)
                this.SendToSelf(WM_CANCELMODE, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>Sends the text box a left button press at the mouse position, so the caret goes where the user clicked.</summary>
        public void SimulateLButtonDown()
        {
            if (!this.IsHandleCreated)
                return;
            Point point = this.PointToClient(Control.MousePosition);
            this.SendToSelf(NativeWindowMethods.WM_LBUTTONDOWN, (IntPtr)1, (IntPtr)((point.Y << 16) | (point.X & 0xFFFF)));
        }

        private void SendToSelf(int msg, IntPtr wParam, IntPtr lParam)
        {
            Message m = Message.Create(this.Handle, msg, wParam, lParam);
            this.WndProc(ref m);
        }
    }
}
