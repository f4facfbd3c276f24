/*
 * Delegate signatures taking a button and flag, a message string, or a progress increment.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace Prereq
{
    internal delegate void _UpdateButton(Button b, bool bFlag);
    internal delegate void _UpdateUI(string Msg);
    internal delegate void _UpdateProgressBar(int Increment);

}
