// Stand-in for the schedule library's own window-message constants (Infragistics.Win keeps its copy internal): the messages its in-place editors watch.
namespace Infragistics.Win.UltraWinSchedule
{
    internal static class NativeWindowMethods
    {
        internal enum WindowMessages
        {
            WM_KEYDOWN = 0x0100,
            WM_KEYUP = 0x0101,
            WM_CHAR = 0x0102,
            WM_LBUTTONDOWN = 0x0201,
            WM_RBUTTONDOWN = 0x0204
        }
    }
}
