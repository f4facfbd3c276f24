/*
 * Immutable event data for DropDownManager.ActivationChanged. It holds the hook code, the
 * activation type and the handles of the windows gaining and losing activation. All four are set
 * once in the constructor and exposed through read-only properties. Either handle can be
 * IntPtr.Zero, since WM_ACTIVATEAPP fills only one of them.
 */
using System;
using System.Windows.Forms;

using Infragistics.Shared;
using Act.Shared.Diagnostics;

namespace Infragistics.Win 
{
	public partial class DropDownManager  
	{
        #region ActivationChangedEventArgs Class

        public sealed class ActivationChangedEventArgs : EventArgs
        {
            int hookCode;
            ActivationChangeType type;
            IntPtr hwndActivated;
            IntPtr hwndDeactivated;

            public
                ActivationChangedEventArgs(int hookCode,
                ActivationChangeType type,
                IntPtr hwndActivated,
                IntPtr hwndDeactivated)
            {
                this.hookCode = hookCode;
                this.type = type;
                this.hwndActivated = hwndActivated;
                this.hwndDeactivated = hwndDeactivated;
            }

            /// <summary>
            /// The ncode value the hook procedure received, passed through unchanged.
            /// </summary>
            public int HookCode
            {
                get { return this.hookCode; }
            }

            public ActivationChangeType Type
            {
                get { return this.type; }
            }

            public IntPtr HwndActivated
            {
                get { return this.hwndActivated; }
            }

            public IntPtr HwndDeactivated
            {
                get { return this.hwndDeactivated; }
            }
        }
        #endregion // ActivationChangedEventArgs Class
    }
}
