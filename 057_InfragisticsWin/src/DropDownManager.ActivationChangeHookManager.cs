/*
 * Installs a Windows WH_CALLWNDPROC hook on the current thread and republishes activation messages
 * through DropDownManager's static ActivationChanged event. The event's add and remove accessors
 * drive SetHook and ReleaseHook. The hook procedure reads each sent message from its CWPSTRUCT. It
 * turns WM_ACTIVATE, WM_ACTIVATEAPP and WM_MDIACTIVATE into ActivationChangedEventArgs with the
 * handles of the windows gaining and losing activation, then passes every message down the hook
 * chain. A failed install sets a flag that blocks all later installs and releases for that
 * instance.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;

using Infragistics.Shared;
using Act.Shared.Diagnostics;
using Trace = Act.Shared.Diagnostics.Trace;

namespace Infragistics.Win 
{
	public partial class DropDownManager
	{
        #region ActivationChangeHookManager Class

        private class ActivationChangeHookManager
        {
            #region Private Members

            /// <summary>
            /// Handle returned by SetWindowsHookEx. Zero means no hook is installed, and SetHook
            /// and ReleaseHook test it so that repeated calls are harmless.
            /// </summary>
            private IntPtr hookHandle = IntPtr.Zero;
            /// <summary>
            /// Once set, it is never cleared, so SetHook and ReleaseHook return at once for the
            /// rest of this instance's life.
            /// </summary>
            private bool hookfailed;
            /// <summary>
            /// Kept in a field so the delegate stays reachable for as long as native code holds a
            /// pointer to it. A delegate referenced only by the call could be garbage collected
            /// while the hook is still installed.
            /// </summary>
            private NativeWindowMethods.HookProc hookProc;

            #endregion //Private Members

            #region Constructor

            internal ActivationChangeHookManager()
            {
                // Created once per manager and reused by every SetHook call.
                this.hookProc = new NativeWindowMethods.HookProc(this.HookProc);
            }
            
            #endregion //Constructor

            #region Methods

            internal void SetHook()
            {
                // Returns without a second install when a hook already exists, so repeated
                // subscriptions to ActivationChanged share one hook.
                if (this.hookfailed || this.hookHandle != IntPtr.Zero)
                    return;

                try
                {
                    SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                    sp.Assert();
                    // A module handle of 0 together with the current thread id makes the hook see
                    // only messages sent on this thread.
                    this.hookHandle = NativeWindowMethods.SetWindowsHookEx(NativeWindowMethods.WH_CALLWNDPROC, this.hookProc, 0, AppDomain.GetCurrentThreadId());
                    CodeAccessPermission.RevertAssert();
                }
                catch (Exception)
                {
                    // Any exception, including a failed permission assert, disables hooking for
                    // this instance from then on.
                    this.hookfailed = true;
                }
            }

            internal void ReleaseHook()
            {
                // Nothing to release if the hook was never installed or has already been released.
                if (this.hookfailed || this.hookHandle == IntPtr.Zero)
                    return;

                try
                {
                    SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                    sp.Assert();

                    if (this.hookHandle != IntPtr.Zero)
                    {
						NativeWindowMethods.UnhookWindowsHookEx(this.hookHandle);
						// Cleared so that a later SetHook can install a fresh hook.
						this.hookHandle = IntPtr.Zero;
					}
					
					CodeAccessPermission.RevertAssert();
                }
                catch (Exception e)
                {
                    // A failed release is only traced.
                    Trace.WriteLine(e, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);
                }
            }

            private int HookProc(int ncode, IntPtr wParam, IntPtr lParam)
            {
                // lParam points at a CWPSTRUCT for the message being sent. Its own wParam and
                // lParam fields are that message's parameters, not the hook's.
                NativeWindowMethods.CWPSTRUCT cwp = (NativeWindowMethods.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(NativeWindowMethods.CWPSTRUCT));

                switch (cwp.message)
                {
                    case NativeWindowMethods.WM_ACTIVATE:
                        IntPtr hwndActivated = IntPtr.Zero;
                        IntPtr hwndDeactivated = IntPtr.Zero;

                        // The low word of WM_ACTIVATE's wParam holds the activation state, and the
                        // high word is masked off. Example: 0x00010001 masks to 1, which is
                        // WA_ACTIVE.
                        int loWord = (int)cwp.wParam & 0x0000ffff;

                        // For active or click-active, cwp.hwnd is gaining activation and lParam is
                        // losing it. For the inactive state the two roles swap.
                        if (loWord == NativeWindowMethods.WA_ACTIVE || loWord == NativeWindowMethods.WA_CLICKACTIVE)
                        {
                            hwndActivated = cwp.hwnd;
                            hwndDeactivated = cwp.lParam;
                        }
                        else
                        {
                            hwndActivated = cwp.lParam;
                            hwndDeactivated = cwp.hwnd;
                        }

                        DropDownManager.RaiseActivationChangedEvent(new DropDownManager.ActivationChangedEventArgs(
                            ncode,
                            DropDownManager.ActivationChangeType.Activate,
                            hwndActivated,
                            hwndDeactivated));
                        break;

                    case NativeWindowMethods.WM_ACTIVATEAPP:
                        IntPtr hwndActivateApp = IntPtr.Zero;
                        IntPtr hwndActivateAppDeactivated = IntPtr.Zero;

                        // For WM_ACTIVATEAPP, a zero wParam means the window's application is
                        // losing activation. Only one of the two handles is filled; the other
                        // stays IntPtr.Zero.
                        if (cwp.wParam == IntPtr.Zero)
                        {
                            hwndActivateAppDeactivated = cwp.hwnd;
                        }
                        else
                        {
                            hwndActivateApp = cwp.hwnd;
                        }

                        DropDownManager.RaiseActivationChangedEvent(new DropDownManager.ActivationChangedEventArgs(
                            ncode,
                            DropDownManager.ActivationChangeType.ActivateApp,
                            hwndActivateApp,
                            hwndActivateAppDeactivated));
                        break;

                    case NativeWindowMethods.WM_MDIACTIVATE:
                        // For WM_MDIACTIVATE, cwp.lParam is reported as the activated window and
                        // cwp.wParam as the deactivated one.
                        DropDownManager.RaiseActivationChangedEvent(new DropDownManager.ActivationChangedEventArgs(
                            ncode,
                            DropDownManager.ActivationChangeType.MDIActivate,
                            cwp.lParam,
                            cwp.wParam));
                         break;
                    default:
                        break;
                }

                // Every message, whether handled or not, is passed on with the original hook
                // arguments so later hooks in the chain still see it.
                return NativeWindowMethods.CallNextHookEx(this.hookHandle, ncode, wParam, lParam);

            }

            #endregion //Methods
        }

        #endregion // ActivationChangeHookManager Class
    }
}
