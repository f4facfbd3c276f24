using System;
using System.Diagnostics;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Shared;
using Act.Shared.Diagnostics;
using Trace = Act.Shared.Diagnostics.Trace;

namespace Infragistics.Win 
{
	public partial class DropDownManager  
	{
        /// <summary>
        /// Partial trust pop up form. It closes its drop down when it loses activation, unless
        /// focus moved to a form it owns or to a window of the drop down.
        /// </summary>
        public class DropDownFormBase : Form
        {
            #region Member Variables
            
            private DropDownManager dropDownManager;
            private Form formWithActivation;

            #endregion //Member Variables

            #region Constructor

            public DropDownFormBase(DropDownManager dropDownManager)
            {
                this.dropDownManager = dropDownManager;
            }

            #endregion //Constructor

            #region Base Class Overrides

            /// <summary>
            /// On disposing, unhooks events that were hooked when performing auto 
            /// close the dropdown.
            /// </summary>
            /// <param name="disposing"></param>
            protected override void Dispose(bool disposing)
            {
                // If we hooked into the deactivate event in the DelayedCloseOnDeactivate, 
                // then unhook now.
                this.UnhookFormWithActivation();

                // Finally call the base Dispose.
                base.Dispose(disposing);
            }

            protected override void OnDeactivate(EventArgs e)
            {
                base.OnDeactivate(e);

                // Closing is deferred through BeginInvoke so activation has finished changing
                // before the active and foreground windows are examined.
                if (this.dropDownManager != null && !this.TopMost && !DropDownManager.AutoCloseUpSuspended && !this.IsDisposed && !this.Disposing && this.IsHandleCreated)
                {
                    this.BeginInvoke(new MethodInvoker(this.DelayedCloseOnDeactivate));
                }
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                // Alt+F4 is consumed so it neither closes the pop up nor passes to the parent
                // form.
                if (keyData == (Keys.F4 | Keys.Alt))
                {
                    // we kept getting an exception because we didn't have window permission to show the form
                    // so the ALT+F4 was passed to the parent form
                    return true;
                }
                return base.ProcessDialogKey(keyData);
            }

            #endregion // Base Class Overrides

            #region Private/Internal Methods/Props

            protected internal virtual bool IsFullTrust
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// Closes the dropdown unless the active form is this dropdown or one of the
            /// forms it owns, or the foreground window belongs to the dropdown.
            /// </summary>
            private void DelayedCloseOnDeactivate()
            {
                if (this.dropDownManager.form == null)
                    return;

                if (DropDownManager.suspendCloseOnDeactivate)
                    return;

                // If this fails then just skip this code
                try
                {
                    // Since the interaction with this form was done in such a way that a modeless Non Modal
                    // form was shown (i.e. result of clicking a drop-down in Infragistics.Win.Editors.ListDropDown)
                    // and that form caused the focus to move to it, re-opening it may still be valid.  So we 
                    // will not close it up.
                    //
                    Form activeForm = Form.ActiveForm;
                    // If the newly active form is owned, directly or through its owners, by this
                    // pop up, closing is postponed until that form is itself deactivated.
                    while (activeForm != null)
                    {
                        if (activeForm == this)
                        {
                            this.formWithActivation = Form.ActiveForm;
                            this.formWithActivation.Deactivate += new EventHandler(this.OnFormWithActivationDeactivate);
                            this.formWithActivation.Disposed += new EventHandler(this.OnFormWithActivationDisposed);

                            return;
                        }                            

                        activeForm = activeForm.Owner;
                    }

                    // When the foreground window belongs to the dropdown (like in the case of a 
                    // popup menu) we should not close the dropdown.
                    SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
                    sp.Assert();

                    IntPtr focusHwnd = NativeWindowMethods.GetForegroundWindowApi();
                    if (focusHwnd != IntPtr.Zero)
                    {
                        IntPtr owner = focusHwnd;
                        while (owner != IntPtr.Zero)
                        {
                            if (this.dropDownManager.dropdownControl.Handle == owner ||
                                this.Handle == owner ||
                                DropDownManager.IsChildControl(this.dropDownManager.dropdownControl, owner))
                                return;

                            owner = (IntPtr)NativeWindowMethods.GetWindowLong(owner, NativeWindowMethods.GWL_HWNDPARENT);
                        }
                    }
                    CodeAccessPermission.RevertAssert();
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);
                }
                finally
                {
                    Debug.IndentLevel--;
                }

                DropDownManager.CloseDropDown(this.dropDownManager.owner);
            }

            private void OnFormWithActivationDeactivate(object sender, EventArgs e)
            {
                if (this.formWithActivation == null)
                    return;

                this.UnhookFormWithActivation();

                // Waits for the next deactivation; unlike OnDeactivate, this does not check
                // AutoCloseUpSuspended.
                if (this.dropDownManager != null && !this.TopMost)
                {
                    this.BeginInvoke(new MethodInvoker(this.DelayedCloseOnDeactivate));
                }
            }

            private void OnFormWithActivationDisposed(object sender, EventArgs e)
            {
                this.UnhookFormWithActivation();
            }

            private void UnhookFormWithActivation()
            {
                if (this.formWithActivation == null)
                    return;

                this.formWithActivation.Deactivate -= new EventHandler(this.OnFormWithActivationDeactivate);
                this.formWithActivation.Disposed -= new EventHandler(this.OnFormWithActivationDisposed);

                this.formWithActivation = null;
            }

            #endregion // Private/Internal Methods/Props
        }
    }
}
