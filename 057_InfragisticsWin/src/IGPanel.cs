using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// A panel that implements UI optimization properties and methods
    /// </summary>
	[ToolboxItem(false)]
    public class IGPanel : Panel
    {
		#region Member Variables

		/// <summary>
		/// PanelSubClasser, created on first activation and then only switched on and off.
		/// </summary>
		private object  subClasser;
		/// <summary>
		/// Once set, subclassing is never attempted again for this panel.
		/// </summary>
		private bool    securityExceptionEncountered;

		#endregion Member Variables 

		#region Constructor

		/// <summary>
		/// Creates an instance of the IGPanel control.
		/// </summary>
		public IGPanel() : base()
		{
			// Together with double buffering, these styles have all painting done in WM_PAINT,
			// which reduces flicker.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
		}

		#endregion Constructor 

		#region Base Class Overrides

		#region AutoScroll
		/// <summary>
		/// Determines whether the control will AutoScroll
		/// </summary>
		/// <remarks>
		/// <p class="body">This member overrides <b>Control.AutoScroll</b>.</p>
		/// <seealso cref="System.Windows.Forms.Control.AutoScroll"/>
		/// </remarks>
		public override bool AutoScroll
		{
			get
			{
				return base.AutoScroll;
			}
			set
			{
				base.AutoScroll = value;
				// Rechecks after each change because the subclasser is needed only while the panel
				// can scroll.
				this.VerifyAutoScroll();
			}
		}
		#endregion AutoScroll

		#region Dispose
		/// <summary>
		/// Releases the unmanaged resources used by the panel and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		/// <remarks>
		/// <para class="body">This member overrides <see cref="System.Windows.Forms.Control.Dispose(bool)" qualify="true"/>.</para>
		/// </remarks>
		protected override void Dispose( bool disposing )
		{
			// Only the managed dispose path releases the subclasser. A security failure here is
			// traced and disposal continues.
			if ( disposing )
			{
				// deactivate the sub classer if disposed while subclassed
				//
				if ( null != this.subClasser )
				{
					try
					{
						System.Security.Permissions.SecurityPermission sp = new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
						sp.Assert();
						this.DeactivateSubClasser();
						this.subClasser = null;
						System.Security.CodeAccessPermission.RevertAssert();
					}
					catch (System.Security.SecurityException e)
					{
						global::Act.Shared.Diagnostics.Trace.WriteLine(e, global::Act.Shared.Diagnostics.TraceCategory.Design, System.Diagnostics.TraceLevel.Info);
					}
				}
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region OnCreateControl
		/// <summary>
		/// Called when the control is created.
		/// </summary>
		/// <seealso cref="System.Windows.Forms.Control.OnCreateControl()" qualify="true"/>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// The handle now exists, so the subclasser can attach to it.
			this.VerifyAutoScroll();
		}
		#endregion OnCreateControl

		#region OnVisibleChanged
		/// <summary>
		/// Raises the <see cref="System.Windows.Forms.Control.VisibleChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			this.VerifyAutoScroll();
		}
		#endregion OnVisibleChanged

		#endregion Base Class Overrides

		#region Properties
		/// <summary>
		/// Returns true if the control can be scrolled
		/// </summary>
		protected virtual bool CanScroll
		{
			// Subclassing requires a live, visible, handle-backed panel at run time with
			// AutoScroll on.
			get{ return (!this.DesignMode && 
							   !this.IsDisposed &&
							   !this.Disposing &&
							   this.Visible &&
							   this.IsHandleCreated &&
							   this.AutoScroll ); }
		}

		/// <summary>
		/// Determines whether the control can be subclassed
		/// </summary>
		protected bool CanSubclass
		{
			get{ return !this.securityExceptionEncountered; }
		}
		#endregion Properties

		#region Methods

		#region VerifyAutoScroll
		/// <summary>
		/// Verifies whether the current state requires subclassing
		/// </summary>
		protected void VerifyAutoScroll( )
		{
			if ( this.securityExceptionEncountered )
				return;

			bool    canScroll;

			// if the panel can't scroll and we aren't subclassed then exit
			//
			if (!(canScroll = this.CanScroll) && null == this.subClasser)
				return;

			try
			{
				// we need to assert unmanaged code permissions to subclass
				//
				System.Security.PermissionSet set = new System.Security.PermissionSet( null );
				set.AddPermission( new System.Security.Permissions.SecurityPermission( System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode  ) );

				// since subclassing needs to look at the parent window's caption,
				// we need to assert TopLevelWindow permission
				//
				set.AddPermission( new System.Security.Permissions.UIPermission( System.Security.Permissions.UIPermissionWindow.SafeTopLevelWindows  ) );

				set.Assert();

				if ( ! canScroll )
				{
					// if the control can't scroll and it is currently subclassed then
					// deactivate the subclasser. We don't actually want to remove the subclasser
					// because we assume the panel will be toggled back on and off visible while
					// scrolling etc.
					//
					this.DeactivateSubClasser();
				}
				else
				{
					this.ActivateSubClasser();
				}

				System.Security.CodeAccessPermission.RevertAssert();
				System.Security.CodeAccessPermission.RevertAssert();
			}
			catch ( System.Security.SecurityException )
			{
				// Marks subclassing as unavailable so later checks return at once.
				this.securityExceptionEncountered = true;
			}
		}

		#endregion VerifyAutoScroll

		#region ActivateSubClasser
		/// <summary>
		/// Activates the subclasser
		/// </summary>
		private void ActivateSubClasser()
		{
			// The subclasser attaches to the current handle when it is created.
			if ( null == this.subClasser )
				this.subClasser = new PanelSubClasser(this);

			PanelSubClasser subClasser = this.subClasser as PanelSubClasser;

			subClasser.Active = true;
		}

		#endregion ActivateSubClasser

		#region DeactivateSubClasser
		/// <summary>
		/// Deactivates the subclasser
		/// </summary>
		private void DeactivateSubClasser()
		{
			PanelSubClasser subClasser = this.subClasser as PanelSubClasser;

			if ( null != subClasser )
				subClasser.Active = false;
		}
		#endregion DeactivateSubClasser

		#endregion Methods

		#region PanelSubClasser class
		/// <summary>
		/// Class to hook into the panel's window to prevent
		/// flicker while scrolling.
		/// </summary>
		[System.Security.SuppressUnmanagedCodeSecurity()]
		#region ComVisible
		[ComVisible(false)]
		#endregion ComVisible
		private class PanelSubClasser : System.Windows.Forms.NativeWindow
		{
			#region Constants
			private const int WM_SETREDRAW = 0x000B;
			private const int WM_HSCROLL = 0x0114;
			private const int WM_VSCROLL = 0x0115;

			private const uint RDW_INVALIDATE = 0x0001;
			private const uint RDW_INTERNALPAINT = 0x0002;
			private const uint RDW_ERASE = 0x0004;
			private const uint RDW_ALLCHILDREN = 0x0080;
			private const uint RDW_UPDATENOW = 0x0100;
			private const uint RDW_FRAME = 0x0400;
			#endregion Constants

			#region Member Variables
			private IGPanel panel = null;
			private bool    active = false;
			#endregion Member Variables

			#region Constructors

			internal PanelSubClasser( IGPanel panel ) 
			{ 
				this.panel = panel;

				this.AssignHandle( panel.Handle );

				this.active = true;
			}
			#endregion Constructors

			#region Properties
			internal bool Active
			{
				get{ return this.active; }
				set{ this.active = value; }
			}

			#endregion Properties

			#region Implementation
			/// <summary>
			/// Only scroll messages are wrapped, and only while active. Everything else goes
			/// straight through.
			/// </summary>
			[System.Security.Permissions.SecurityPermission(
				 System.Security.Permissions.SecurityAction.LinkDemand,
				 UnmanagedCode=true)]
			protected override void WndProc(ref System.Windows.Forms.Message m)
			{
				if ( this.active )
				{
					// Handling WM_HSCROLL and WM_VSCROLL messages.
					// 
					int msg = m.Msg;
					if ( WM_HSCROLL == msg || WM_VSCROLL == msg )
					{
						// Suspend redrawing while the scroll is processed.
						// 
						NativeWindowMethods.SendMessageApi( m.HWnd,
							WM_SETREDRAW, NativeWindowMethods.FALSE, IntPtr.Zero );				

						base.WndProc( ref m );
				
						// Resume redrawing.
						// 
						NativeWindowMethods.SendMessageApi( m.HWnd,
							WM_SETREDRAW, NativeWindowMethods.TRUE, IntPtr.Zero );			

						// Force a full repaint including the frame and child windows
						// 
						NativeWindowMethods.RedrawWindowApi( m.HWnd, IntPtr.Zero, IntPtr.Zero,   
							RDW_INVALIDATE | RDW_INTERNALPAINT | RDW_ERASE |
							RDW_ALLCHILDREN | RDW_UPDATENOW | RDW_FRAME );	
						return;
					}
				}
		
				// otherwise just pass it on as is
				//
				base.WndProc( ref m );
			}

			#endregion Implementation
		}
		#endregion PanelSubClasser class
	}
}
