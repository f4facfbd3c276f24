/*
 * The popup form used when unmanaged code permission is available; CreateDropDownForm chooses it
 * over the plain DropDownFormBase. Its WndProc answers WM_MOUSEACTIVATE with MA_NOACTIVATE, so
 * clicking the dropdown does not take activation from the owner form. It also post-processes
 * WM_GETMINMAXINFO to lower the minimum tracking size to 1x1, so the borderless window can be
 * sized smaller than the system default. All other messages go to the base class.
 */
using System;
using System.Windows.Forms;

using System.Runtime.InteropServices;

using Infragistics.Shared;
using Act.Shared.Diagnostics;

namespace Infragistics.Win 
{
	public partial class DropDownManager  
	{
        public class DropDownForm : DropDownFormBase
        {
            public DropDownForm(DropDownManager dropDownManager)
                : base(dropDownManager)
            {
            }


            protected override void WndProc(ref Message message)
            {
                // Override several window messages since we are full trust
                switch (message.Msg)
                {
                    case NativeWindowMethods.WM_MOUSEACTIVATE:
                        // Prevent dropdown from being activated
                        message.Result = (IntPtr)NativeWindowMethods.MA_NOACTIVATE;
                        return;

                    case NativeWindowMethods.WM_GETMINMAXINFO:
                        // Add default implementation so we can change min track
                        // size
                        base.WndProc(ref message);

                        // The default handling fills MINMAXINFO first. Only ptMinTrackSize is then
                        // changed, and the struct is written back to the same memory Windows reads
                        // once the message returns.
                        NativeWindowMethods.MINMAXINFO mmi = (NativeWindowMethods.MINMAXINFO)Marshal.PtrToStructure(
                            message.LParam,
                            typeof(NativeWindowMethods.MINMAXINFO));

                        mmi.ptMinTrackSize = new NativeWindowMethods.POINT(1, 1);

                        Marshal.StructureToPtr(mmi, message.LParam, true);

                        // A zero result tells Windows the message was processed.
                        message.Result = IntPtr.Zero;
                        return;

                    default:
                        break;
                }

                base.WndProc(ref message);

            }

            /// <summary>
            /// Reporting full trust makes InitializeMinimumSize skip its partial-trust MinimumSize
            /// change, because the 1x1 track size set above already covers it.
            /// </summary>
            protected internal override bool IsFullTrust
            {
                get 
                { 
                    // since we wouldn't have even been created unless we
                    // had full trust
                    return true;
                }
            }
        }
    }
}
