/*
 * Keeps one NativeContextMenu per popup window handle, so each context menu popup is wrapped only
 * once. Subclass locks on the type, creates the single manager on demand and adds the handle. The
 * entry is removed under the same lock when that wrapper raises DestroyWindow.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Infragistics.Win.WelviLia
{
	/// <summary>
	/// Keeps track of the native popup windows that belong to context menus and subclasses them.
	/// </summary>
	internal class ContextMenuPopupManager
	{
		private static ContextMenuPopupManager manager;
		private Hashtable menus;

		private ContextMenuPopupManager()
		{
		}

		/// <summary>
		/// Cached, so every wrapper subscribes with the same delegate instance.
		/// </summary>
		EventHandler destroyWindowHandler;

		private EventHandler DestroyWindowHandler
		{
			get
			{
				if( this.destroyWindowHandler == null )
					this.destroyWindowHandler = new EventHandler( this.OnDestroyWindow );

				return this.destroyWindowHandler;
			}
		}

		private void OnDestroyWindow(object sender, EventArgs e)
		{
			lock( typeof(ContextMenuPopupManager) )
			{
				NativeContextMenu item = sender as NativeContextMenu;
				if ( item != null )
					this.Menus.Remove( item.Handle );
			}
		}

		private Hashtable Menus
		{
			get
			{
				if (this.menus == null)
					this.menus = new System.Collections.Hashtable(5);
				return this.menus;
			}
		}

		private void AddItem(IGContextMenu contextMenu, IntPtr hwnd)
		{
			if (!NativeWindowMethods.IsWindow(hwnd))
				return;

			// A handle already in the table is skipped, so repeated Subclass calls for one popup
			// create only one wrapper.
			NativeContextMenu cmi = manager.FindItem(hwnd);
			if (cmi != null)
				return;

			cmi = new NativeContextMenu(contextMenu, hwnd);
			this.Menus.Add(hwnd, cmi);
			cmi.DestroyWindow += this.DestroyWindowHandler;
		}

		private NativeContextMenu FindItem(IntPtr hwnd)
		{
			if (!this.Menus.ContainsKey(hwnd))
				return null;

			return this.Menus[hwnd] as NativeContextMenu;
		}

		private static ContextMenuPopupManager GetManager()
		{
			// This takes no lock of its own; its only caller, Subclass, calls it inside its lock.
			if (manager == null)
				manager = new ContextMenuPopupManager();
			return manager;
		}

		internal static void Subclass(IGContextMenu contextMenu, IntPtr hwnd)
		{            
			lock( typeof(ContextMenuPopupManager) )
			{
				ContextMenuPopupManager menuPopupManager = GetManager();
				menuPopupManager.AddItem( contextMenu, hwnd );
			}
		}
	}
}
