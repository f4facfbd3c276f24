using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using Infragistics.Shared;
using System.Diagnostics.CodeAnalysis;

using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Infragistics.Win
{
    /// <summary>
    /// Our custom tool tip form. It is used instead of the WinForms tooltip.
    /// </summary>
    internal class ToolTipFormEx : ToolTipForm
    {
        private const int CS_DROPSHADOW = 0x00020000;

        // Hit test result that makes the window transparent to the mouse.
        private const int HTTRANSPARENT = -1;

        /// <summary>
        /// Initializes a new instance of the ToolTipFormEx class.
        /// </summary>
        /// <param name="toolTip">Owning ToolTip instance.</param>
        /// <param name="owningControl">Control the owns the tooltip.</param>
        public ToolTipFormEx(ToolTip toolTip, Control owningControl) 
            : base(toolTip, owningControl)
        {
        }

        /// <summary>
        /// Handle notification that the window handle has been created.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Make the tooltip topmost window control without activating it. We need
            // this because if we don't use Show method to display the tooltip, for some
            // reason the above is not enough and the tooltip appears behind other windows.
            NativeWindowMethods.MakeTopMost(this, true, false);
        }

        /// <summary>
        /// Message handler for all messages.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Any mouse press on the form hides it and is swallowed, so the base never sees it.
            switch ( m.Msg )
            {
                case NativeWindowMethods.WM_NCLBUTTONDOWN:
                case NativeWindowMethods.WM_NCMBUTTONDOWN:
                case NativeWindowMethods.WM_NCRBUTTONDOWN:
                case NativeWindowMethods.WM_LBUTTONDOWN:
                case NativeWindowMethods.WM_MBUTTONDOWN:
                case NativeWindowMethods.WM_RBUTTONDOWN:
                    // If the user does a left, middle or right mouse click, hide the tooltip.
                    this.Hide();
                    return;
                case NativeWindowMethods.WM_NCHITTEST:
                    // For security, return Non Client Hit Test Transparent, which eliminates
                    // the tooltip from receiving any messages.
                    if ( this.canAddMessageFilter )
                    {
                        // While the message filter is usable, hit tests report transparent and
                        // mouse input goes to the window beneath. Once adding the filter has
                        // failed, normal hit testing lets the form receive the press itself and
                        // hide.
                        m.Result = new IntPtr(HTTRANSPARENT);
                        return;
                    }
                    break;
                case NativeWindowMethods.WM_GETMINMAXINFO:
                    {
                        // To prevent a win form from failing set the min tooltip size to 1x1.
                        // This can happen when in a windows sorted listview the user right clicks
                        // to bring up a context menu at which point, since we cannot use the Show
                        // method to show our tooltip because it activates the form, the form fails.
                        base.WndProc(ref m);
                        NativeWindowMethods.MINMAXINFO minMaxInfo =
                            (NativeWindowMethods.MINMAXINFO)Marshal.PtrToStructure(m.LParam, typeof(NativeWindowMethods.MINMAXINFO));
                        minMaxInfo.ptMinTrackSize = new NativeWindowMethods.POINT(1, 1);
                        Marshal.StructureToPtr(minMaxInfo, m.LParam, true);
                        m.Result = IntPtr.Zero;
                        return;
                    }
            }
            base.WndProc (ref m);
        }

        /// <summary>
        /// True if the host is full trust.
        /// </summary>
        protected override bool IsFullTrust
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the required creation parameters when the control handle is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;

                OperatingSystem os = Environment.OSVersion;
                // Version 5.0 is excluded, while 5.1 and any 6.x or later get the drop shadow.
                if (os.Platform == PlatformID.Win32NT && (os.Version.Major > 5 || (os.Version.Major == 5 && os.Version.Minor >= 1)))
                    cp.ClassStyle |= CS_DROPSHADOW; // Supports drop shadow on XP and later.

                return cp;
            }
        }
    }

    /// <summary>
    /// Our custom tool tip form. It is used instead of the WinForms tooltip.
    /// </summary>
    internal class ToolTipForm : Form, IMessageFilter
    {
        private ToolTip toolTip;
        private Control owningControl;
        private bool filterAdded;

        /// <summary>
        /// False once adding the message filter has failed.
        /// </summary>
        protected bool canAddMessageFilter = true;

        /// <summary>
        /// Initializes a new instance of the ToolTipForm class.
        /// </summary>
        /// <param name="toolTip">Owning ToolTip instance.</param>
        /// <param name="owningControl">Control the owns the tooltip.</param>
        public ToolTipForm(ToolTip toolTip, Control owningControl)
        {
            this.toolTip = toolTip;
            this.owningControl = owningControl;

            // Configure the form.
            //
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            MinimizeBox = false;
            MaximizeBox = false;
            ControlBox = false;
            // Only the base form, which reports false here, clears MinimumSize; the derived form
            // reports true.
            if (!IsFullTrust)
                this.MinimumSize = Size.Empty;

            // Set the style of the form.
            //
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.DoubleBuffer, true);

            // Seems to be needed in .NET Framework 2.0 so the tooltip actually displays properly.
            Visible = false;

            // Ensure that our handle created otherwise all messages posted to us will get lost
            CreateControl();
            // CreateControl forces the handle to exist, which triggers AddFilter, and Hide then
            // keeps the form invisible.
            Hide();
        }

        /// <summary>
        /// OnPaintBackground override.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// OnMouseDown override.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
			// This hides the owning ToolTip, not just this form.
			if ( this.toolTip != null )
				toolTip.Hide();
        }

        /// <summary>
        /// OnPaint override.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
			Rectangle bounds = this.ClientRectangle;

			// Call our tooltip's OnPaint method.
			//
			this.toolTip.OnPaint( e.Graphics, bounds );
        }

        /// <summary>
        /// Gets the owner control.
        /// </summary>
        public Control OwningControl
        {
            get { return owningControl; }
        }

        #region Code for reducing number of messages coming to tool tip form

        #region AddFilter
        private void AddFilter()
        {
            // The filter is added at most once. It is never retried after a failure and never
            // added to a disposed form.
            if (this.filterAdded)
                return;

            if (!canAddMessageFilter)
                return;

            if (IsDisposed || Disposing)
                return;

            try
            {
                // the call to AddMEssageFilter below can throw an exception so take 
                // a secuirty permission for unmanaged code
                //
                System.Security.Permissions.SecurityPermission p = new
                    System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
				// Any failure here permanently sets canAddMessageFilter to false, and that also
				// changes the hit-test handling in ToolTipFormEx.
				p.Assert();

                Application.AddMessageFilter(this);
            }
            catch (Exception)
            {
                this.canAddMessageFilter = false;
                return;
            }
            // This is set only after AddMessageFilter has succeeded.
            this.filterAdded = true;
        }
        #endregion //AddFilter
    
        #region RemoveFilter
        private void RemoveFilter()
        {
            // Skip if already removed
            if (!this.filterAdded)
                return;

            // Reset test flag
            this.filterAdded = false;

            // Remove filter
            Application.RemoveMessageFilter(this);
        }
        #endregion //RemoveFilter

        #region PreFilterMessage
        /// <summary>
        /// Preprocesses messages to filter unwanted messages.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case NativeWindowMethods.WM_NCLBUTTONDOWN:
                case NativeWindowMethods.WM_NCMBUTTONDOWN:
                case NativeWindowMethods.WM_NCRBUTTONDOWN:
                case NativeWindowMethods.WM_LBUTTONDOWN:
                case NativeWindowMethods.WM_MBUTTONDOWN:
                case NativeWindowMethods.WM_RBUTTONDOWN:
                    {
                        // User has clicked the left, middle or right mouse.
                        // So exit the form
                        //
                        // This will already cause RemoveFilter to get called (indirectly), so no need to do it explicitly here
                        this.Hide();
                        break;
                    }
            }
            // This always returns false, so every message still reaches its target; the filter
            // only observes presses.
            return false;
        }
        #endregion //PreFilterMessage

        #region OnClosed
        /// <summary>
        /// Called to notify the object that its being closed.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnClosed(EventArgs e)
        {
            this.RemoveFilter();
            base.OnClosed(e);
        }
        #endregion //OnClosed

        #region OnLoad
        /// <summary>
        /// Called to notify the object that its being loaded.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnLoad(EventArgs e)
        {
            this.AddFilter();
            base.OnLoad(e);
        }
        #endregion //OnLoad

        #region OnVisibleChanged
        /// <summary>
        /// Called to notify the object that it visible property has changed.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Means the form has been redisplayed
            if (this.Visible)
                this.AddFilter();

                // The filter is removed only when the form has been hidden
                // and its handle is created.
                // 
            else if (this.filterAdded && this.IsHandleCreated)
            {
                // Removal is deferred with BeginInvoke so it happens after the current message,
                // which may be PreFilterMessage itself calling Hide. BeginInvoke needs a handle,
                // hence the IsHandleCreated check.
                this.BeginInvoke(new MethodInvoker(RemoveFilter));
            }

            base.OnVisibleChanged(e);
        }
        #endregion //OnVisibleChanged

        #region OnHandleDestroyed
        /// <summary>
        /// Raises the HanddleDestroyed event.
        /// </summary>
        /// <param name="e">An EventArgs object that contains the event data.</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            this.RemoveFilter();
            base.OnHandleDestroyed(e);
        }
        #endregion //OnHandleDestroyed

        #region OnHandleCreated
        /// <summary>
        /// Raises the HanddleCreated event.
        /// </summary>
        /// <param name="e">An EventArgs object that contains the event data.</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated (e);
            // The filter is added after the base call, so the handle already exists by then.
            this.AddFilter();
        }
        #endregion //OnHandleCreated

        #endregion Code for reducing number of messages coming to tool tip form

        /// <summary>
        /// True if the host is full trust.
        /// </summary>
        protected virtual bool IsFullTrust
        {
            get { return false; }
        }
    }
}
