// Stand-in for the CRM host's Win32 window calls (Act.Shared.Win32.User32): windows of this process only (Mono has no window messages between processes); SendMessage runs the window's WndProc on its own thread, as Windows does.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Act.Shared.Win32
{
    public static class User32
    {
        /// <summary>The handle of the top-level window with that title (the class name is not looked at), or IntPtr.Zero.</summary>
        public static IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowName)
        {
            Form form = parent != IntPtr.Zero ? null : Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated && f.Text == windowName);
            return form == null ? IntPtr.Zero : (IntPtr)form.Invoke(new Func<IntPtr>(() => form.Handle));
        }

        /// <summary>Hands the message to the window's WndProc on the window's thread and returns its result (0 for no such window).</summary>
        public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            Control window = Control.FromHandle(hWnd);
            if (window == null) return 0;
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Message).MakeByRefType() }, null);
            return (int)window.Invoke(new Func<int>(() =>
            {
                object[] args = { Message.Create(hWnd, msg, (IntPtr)wParam, (IntPtr)lParam) };
                wndProc.Invoke(window, args);
                return ((Message)args[0]).Result.ToInt32();
            }));
        }
    }
}
