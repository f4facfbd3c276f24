// Stand-in for the Infragistics.Win editor renderer control for tooltips: the renderer control made transparent to the mouse, so the pointer reaches what lies under the tooltip.
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class EmbeddableEditorRendererControlEx : EmbeddableEditorRendererControl
    {
        private const int WM_NCHITTEST = 0x0084;
        private const int HTTRANSPARENT = -1;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_NCHITTEST)
            {
                m.Result = (System.IntPtr)HTTRANSPARENT;
                return;
            }
            base.WndProc(ref m);
        }
    }
}
