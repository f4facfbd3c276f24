// Stand-in for the external sync tool's window: titled as the CRM's helpers look for it, it logs each sync message (0x0A3A or WM_USER+90: wParam command, lParam version).
using System.Windows.Forms;

namespace QUAREVAN
{
    class SyncWindow : Form
    {
        public SyncWindow()
        {
            Text = "ActQUAREVANDlg";
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0A3A || m.Msg == 0x0400 + 90)
                Program.Log(string.Format("message 0x{0:X4} command {1} version {2}", m.Msg, (long)m.WParam, (long)m.LParam));
            base.WndProc(ref m);
        }
    }
}
