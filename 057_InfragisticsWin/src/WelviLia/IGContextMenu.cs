using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Permissions;

using Infragistics.Win;
using Infragistics.Shared;

using Act.Shared.Diagnostics;
using Trace = Act.Shared.Diagnostics.Trace;

namespace Infragistics.Win.WelviLia
{
	#region IGContextMenu Implementation

	/// <summary>
	/// Provides support for displaying a shortcut menu.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// Add a IGContextMenu control to your project by dragging it from the <b>Toolbox</b> and dropping it on a Form. 
	/// For information on how to add menu and menu items to the IGContextMenu control, see topic <b>MenuStrip Overview</b>.
	/// </para>
    /// <para class="note"><b>Note:</b> When the user right-clicks (or simulates a right-click) it first checks to see which Control is at the designated location. If the Control 
    /// has its <b>ContextMenuStrip</b> property set it will display that <see cref="IGContextMenu"/>. If none is found it checks all of the parent controls for an associated 
    /// ContextMenuStrip. If none is found it will check to see if the Form has an associated IGContextMenu.</para>
	/// <para class="body">
	/// At design-time, you can use the <b>Context-Menu Designer</b> to add and edit the individual menus that make up your IGContextMenu.
	/// </para>
	/// </remarks>
	/// <seealso cref="System.Windows.Forms.ContextMenu"/>
	[System.ComponentModel.ToolboxItem(false)]
	public class IGContextMenu : System.Windows.Forms.ContextMenu
	{
		private const bool ShowShortcutsDefault = false;

		/// <summary>
		/// Hook type passed to SetWindowsHookEx; it sees messages sent to windows on this thread,
		/// including the creation of the menu window.
		/// </summary>
		private const int WH_CALLWNDPROC = 4;
		private const int WM_CREATE = 0x0001;

		private bool showShortcuts	= ShowShortcutsDefault;
		private DefaultableBoolean		highlightDisableItems;

		internal static readonly Size ImageSizeDefault = new Size(16,16);

		private MenuStyle	menuStyle	= MenuStyle.OfficeXP;
		private Size		imageSize	= ImageSizeDefault;
		private ImageList	imageList	= null;

		private IntPtr hookHandle	= IntPtr.Zero;
		/// <summary>
		/// Held in a field so the delegate passed to native code is not garbage collected while the
		/// hook is installed.
		/// </summary>
		private NativeWindowMethods.HookProc hookCallBack;
		/// <summary>
		/// True from install until the first WM_ENTERMENULOOP, so that first notification leaves
		/// the hook in place.
		/// </summary>
		private bool pendingMenuLoopInit;

		#region Constructors and Destructor
		/// <summary>
		/// Creates an instance of <see cref="IGContextMenu"/>
		/// </summary>
		public IGContextMenu() : base() {}

		/// <summary>
		/// Creates an instance of <see cref="IGContextMenu"/>
		/// </summary>
		public IGContextMenu(MenuItem[] menuItems) : base(menuItems) {}

		#endregion //Constructors and Destructor

		#region Style

		/// <summary>
		/// Specifies the style of the menu.
		/// </summary>
		/// <remarks>
		/// <para class="body">The possible values are:
		/// <UL>
		///		<LI>Standard</LI>
		///		<LI>Office2000</LI>
		///		<LI>OfficeXP</LI>
		///		<LI>Office2003</LI>
		/// </UL>
		/// </para>
		/// </remarks>
		public MenuStyle Style
		{
			get
			{
				return this.menuStyle;
			}
			set
			{
				this.menuStyle = value;
			}
		}

		/// <summary>
		/// Returns the actual style that will be used by the menu.
		/// </summary>
		public MenuStyle StyleResolved
		{
			get
			{
				// Without an installed hook the menu window is never subclassed, so painting falls
				// back to the standard look whatever Style says.
				if( hookHandle == IntPtr.Zero )
					return MenuStyle.Standard;
                
				return this.Style;
			}
		}

		#endregion Style

		#region HighlightDisableItems
        
		/// <summary>
		/// Returns or sets whether or not disabled items are highlighted.
		/// </summary>
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean HighlightDisableItems
		{
			get
			{
				return this.highlightDisableItems;
			}

			set
			{
				this.highlightDisableItems = value;
			}
		}

		/// <summary>
		/// Returns the resolved value of the <see cref="HighlightDisableItems"/> property.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DefaultableBoolean HighlightDisableItemsResolved
		{
			get
			{
				// An explicit True or False wins; otherwise Office2000 and OfficeXP do not
				// highlight disabled items and every other style does.
				if( this.highlightDisableItems != DefaultableBoolean.Default )
					return this.highlightDisableItems;

				switch( this.Style )
				{
					case MenuStyle.Office2000:
					case MenuStyle.OfficeXP:
						return DefaultableBoolean.False;
					default:
						return DefaultableBoolean.True;
				}
			}
		}

		#endregion //HighlightDisableItems

		#region ShowShortcuts

		/// <summary>
		/// Returns or sets whether or not shortcuts are displayed in the menu.
		/// </summary>
		[DefaultValue(false)]
		public bool ShowShortcuts
		{
			get
			{
				return showShortcuts;
			}

			set
			{
				if (showShortcuts == value)
					return;

				showShortcuts = value;
			}
		}

		#endregion //ShowShortcuts

		#region Image

		/// <summary>
		/// Returns or sets the size of the image used for the menu items.
		/// </summary>
		public Size ImageSize
		{
			get
			{
				return this.imageSize;
			}

			set
			{
				if(value == this.imageSize)
					return;
				
				// This tests the stored size, not the incoming value, so a negative value is still
				// accepted.
				if(this.imageSize.Width < 0 || this.imageSize.Height < 0)
					throw new System.ArgumentOutOfRangeException("Width and Height must be at least 0.");

				this.imageSize = value;
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the Image Size should be serialized
		/// </summary>
		/// <returns>Indicates whether the Size property must be persisted.</returns>
		protected bool ShouldSerializeImageSize()
		{
			return this.imageSize != ImageSizeDefault;
		}

		/// <summary>
		/// Restores the Size of the menu item image to the default value.
		/// </summary>
		public void ResetImageSize()
		{
			this.ImageSize = ImageSizeDefault;
		}

		/// <summary>
		/// Gets or sets the <see cref="System.Windows.Forms.ImageList"/> to display in the menus.
		/// </summary>
		public ImageList ImageList
		{
			get
			{
				return this.imageList;
			}
			set
			{
				this.imageList = value;
			}
		}
        
		#endregion //Image

		#region OnPopup

		/// <summary>
		/// Raises the Popup event.
		/// </summary>
		/// <param name="e"></param>
		/// <exclude />
		protected override void OnPopup (EventArgs e)
		{
			base.OnPopup (e);
			
			// Only non-standard styles need the window hook for custom painting; a standard menu
			// is left to the system.
			if ( this.Style != MenuStyle.Standard )
				InstallHook();

			// Set the state of the contextual menu items:
			//
			InitializeOwnerDrawState();
		}

		#endregion OnPopup

		#region Dispose

		/// <summary>
		/// Cleans up the object
		/// </summary>
		///
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// The hook must come off before disposal, or native code would keep calling back into
			// a disposed menu.
			this.RemoveHook();
			base.Dispose (disposing);
		}

		#endregion Dispose

		#region GetBorderWidth

		/// <summary>
		/// Returns the border width of the menu
		/// </summary>
		/// <returns></returns>
		protected internal virtual UIElementBorderWidths GetBorderWidth()
		{
			UIElementBorderWidths news = new UIElementBorderWidths();
			switch(this.StyleResolved)
			{
				case MenuStyle.Standard:
				case MenuStyle.Office2000:
				{
                    
					
					// Standard and Office2000 draw a raised 3D border, which needs 3 pixels on
					// every side.
					news.Left = 3;
					news.Right = 3;
					news.Top = 3;
					news.Bottom = 3;
					return news;
				}
			}
            
			// Flat OfficeXP and Office2003 borders use 1 pixel at the sides and 2 at top and
			// bottom.
			news.Left = 1;
			news.Right = 1;
			news.Top = 2;
			news.Bottom = 2;
			return news;
		}

		#endregion GetBorderWidth
		
		#region EraseBackground

		/// <summary>
		/// Erases the background
		/// </summary>
		/// <param name="e"></param>
		protected internal virtual bool EraseBackground(PaintEventArgs e)
		{
			return true;
		}

		#endregion EraseBackground
		
		#region NonClientPaint
        
		/// <summary>
		/// Handles the nonclient painting of the menu
		/// </summary>
		/// <param name="e"></param>
		/// <param name="displayRect"></param>
		protected internal virtual bool NonClientPaint(PaintEventArgs e, Rectangle displayRect)
		{
			// Uses Style, not StyleResolved, because this is only reached from a menu window that
			// was hooked and subclassed.
			MenuStyle style	= this.Style;

			switch(style)
			{
				case MenuStyle.Office2003:
				{
					e.Graphics.Clear(Office2003Colors.MenuDroppedBackColor);

					Color menuPopupBorderColor = Office2003Colors.PopupMenuBorder;

					ControlPaint.DrawBorder(e.Graphics, displayRect,
						menuPopupBorderColor,
						ButtonBorderStyle.Solid);

					break;
				}

				case MenuStyle.OfficeXP:
				{
					e.Graphics.Clear(Infragistics.Shared.XPItemColor.MenuDroppedBackColor);

					Color menuDroppedBorderColor = Infragistics.Shared.XPItemColor.MenuDroppedBorder;

					ControlPaint.DrawBorder(e.Graphics, displayRect,
						menuDroppedBorderColor,
						ButtonBorderStyle.Solid);
					break;
				}

				case MenuStyle.Standard :
				case MenuStyle.Office2000 :
				{
					e.Graphics.Clear(SystemColors.Control);
					ControlPaint.DrawBorder3D(e.Graphics, displayRect, Border3DStyle.Raised, Border3DSide.All);
					break;
				}
			}


			return true;
		}

		#endregion  NonClientPaint

		#region ResetOwnerDrawState
        
		private void ResetOwnerDrawState( bool value, MenuItemCollection items )
		{
			foreach ( MenuItem item in items )
			{	
				if ( item is IGMenuItem )
				{
					// For standard menus, set OwnerDraw = false for the separators.
                    // we need ownerdraw false after menu fade down because there is some black pixil on glass menu
                    // bug 2922
					if ( this.StyleResolved == MenuStyle.Standard &&
						 item.Text == "-" )
					{
						item.OwnerDraw = false;
					}
					else
					{
						item.OwnerDraw = value;
					}
				}
				
				// Recurses so submenus at any depth get the same state.
				this.ResetOwnerDrawState( value, item.MenuItems );
			}
		}

		#endregion ResetOwnerDrawState

		#region InitializeOwnerDrawState

		/// <summary>
		/// This method is used to set the OwnerDrawState based upon whether the context
		/// menu should be painted by the framework.
		/// </summary>
		private void InitializeOwnerDrawState()
		{
			// turn off the ownerdraw state since we need to redraw it
			this.ResetOwnerDrawState(false, this.MenuItems);
			// Switching owner draw off and then on again makes every IGMenuItem redraw itself when
			// the menu opens.
			this.ResetOwnerDrawState(true, this.MenuItems);
		}

		#endregion //InitializeOwnerDrawState

		#region Window Hook Code
		
		#region InstallHook

		private bool InstallHook()
		{
			// Set this flag before the menu loop may be triggered so that the
			// first WM_ENTERMENULOOP notification does not remove the hook.
			this.pendingMenuLoopInit = true;

			try
			{
				// Asserting unmanaged code permission lets the native hook calls run for callers
				// lacking that permission.
				SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				perm.Assert();
				this.InstallHookUnsafe();
				return true;				
			}
			catch
			{
				return false;
			}
		}
		#endregion InstallHook
		
		#region RemoveHook
		private void RemoveHook()
		{
			try
			{
				SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				perm.Assert();
				this.RemoveHookUnsafe();
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex, TraceCategory.Framework, TraceLevel.Info);
			}
		}
		#endregion RemoveHook

        #region InstallHookUnsafe

        private void InstallHookUnsafe()
		{
			// If we're already hooked, then RemoveHook() first.                 
			if ( hookHandle != IntPtr.Zero )
				this.RemoveHookUnsafe();

			// Hook CBT events.
			if ( this.hookCallBack == null )
				this.hookCallBack = new NativeWindowMethods.HookProc(this.HookProc); 

			// Removing the hook when the UI thread exits keeps a thread-bound hook from outliving
			// its message loop.
			Application.ThreadExit += new EventHandler(this.OnApplicationThreadExit);
			// Hooks only the current thread, so only windows created on the menu's own UI thread
			// are seen.
			this.hookHandle = NativeWindowMethods.SetWindowsHookEx(WH_CALLWNDPROC, 
				this.hookCallBack, 0, 
				AppDomain.GetCurrentThreadId()
				);
		}
		#endregion InstallHookUnsafe

		#region RemoveHookUnsafe
		private void RemoveHookUnsafe()
		{
			if (hookHandle == IntPtr.Zero)
				return;

			Application.ThreadExit -= new EventHandler(this.OnApplicationThreadExit);
			NativeWindowMethods.UnhookWindowsHookEx(this.hookHandle);
			this.hookHandle = IntPtr.Zero;
		}

		#endregion RemoveHookUnsafe

		#region HookProc

		private int HookProc(int ncode, IntPtr wParam, IntPtr lParam)
		{
			NativeWindowMethods.CWPSTRUCT cwp = (NativeWindowMethods.CWPSTRUCT)Marshal.PtrToStructure(lParam,typeof(NativeWindowMethods.CWPSTRUCT));
			switch(cwp.message)
			{
				// Handling WM_CREATE allows us to detect when a popupmenu window is created.
				// Once we determine that the window being created belongs to a context menu, we subclass it.

				case WM_CREATE:
				{

					// Check to make sure the window that we think is our popup menu is actually a contextmenu
					// by checking for the magical window class name.
                    
					System.Text.StringBuilder cname = new System.Text.StringBuilder(40);
					NativeWindowMethods.GetClassName(cwp.hwnd, cname, cname.Capacity);
					// The system menu window class is checked so that only popup menu windows are
					// subclassed, not other windows created while the hook is active.
					if( cname.ToString().Trim() == "#32768" )
						ContextMenuPopupManager.Subclass( this, cwp.hwnd );
				
					break;
				}
						
					
				case NativeWindowMethods.WM_ENTERMENULOOP:
				{
                    // Do not attempt to remove it immediately after the menuloop was
                    // started. Because the hook proc may be called after, we must
                    // wait until we get the WM_ENTERMENULOOP notification.
                    //
                    if (this.pendingMenuLoopInit)
                    {
                        this.pendingMenuLoopInit = false;
                    }
                    else
                        this.RemoveHook();
                            

					break;
				}

				case NativeWindowMethods.WM_EXITMENULOOP:
				{
					// The menu loop has ended, so the hook is no longer needed; it is installed
					// again on the next popup.
					this.RemoveHook();
					break;
				}
			}
			// Passes the message on so other hooks on this thread still see it.
			return NativeWindowMethods.CallNextHookEx(this.hookHandle, ncode, wParam, lParam);
		}

		#endregion HookProc

		#region OnApplicationThreadExit

		private void OnApplicationThreadExit(object sender, EventArgs e)
		{
			this.RemoveHook();
		}

		#endregion OnApplicationThreadExit
		#endregion Window Hook Code
	}

	#endregion IGContextMenu Implementation
}
