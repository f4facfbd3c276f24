/*
 * Keeps the priority-docked children of registered parent controls in a fixed child order. A
 * static Hashtable maps each parent to one ControlDockingManager. That manager is created by the
 * first RegisterDockingAreaParent call and dropped when its register count falls below one or the
 * parent is disposed. While it is registered, the manager handles the parent's Layout event: it
 * sorts the qualifying children by priority level and then by current index. If they are not
 * already the last children in that order, it moves them so the highest level ends at the last
 * child index.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;

using Act.Shared.Diagnostics;
using Trace = Act.Shared.Diagnostics.Trace;

namespace Infragistics.Win.UltraWinDock
{
    public sealed class DockingAreaManager
    {
		/// <summary>
		/// Docked window priority level
		/// </summary>
		public static readonly int PRIORITY_LEVEL_DOCKED_WINDOW					= 100;
		/// <summary>
		/// Horizontal oriented unpinned tab area priority level
		/// </summary>
        public static readonly int PRIORITY_LEVEL_UNPINNED_TAB_AREA_HORIZONTAL	= 200;
		/// <summary>
		/// Vertical oriented unpinned tab area priority level
		/// </summary>
		public static readonly int PRIORITY_LEVEL_UNPINNED_TAB_AREA_VERTICAL	= 300;
		/// <summary>
		/// Vertical oriented toolbar priority level
		/// </summary>
		public static readonly int PRIORITY_LEVEL_TOOLBAR_VERTICAL				= 400;
		/// <summary>
		/// Horizontal oriented toolbar priority level
		/// </summary>
		public static readonly int PRIORITY_LEVEL_TOOLBAR_HORIZONTAL			= 500;
		/// <summary>
		/// Statusbar priority level
		/// </summary>
		public static readonly int PRIORITY_LEVEL_STATUSBAR						= 600;
		
		// Hashtable that contains all ControlDockingManagers
		private static Hashtable controlDockingManagersHash = null;

		
		// Method that returns hashtable of ControlDockingManagers.
		// When the hashTable is currently null, it will create new Hashtable
		// and sets the content of variable controlDockingManagersHash.
		private static Hashtable GetControlDockingManagersHash()
		{
			if ( controlDockingManagersHash == null )
			{
				lock( typeof(DockingAreaManager) )
				{
					// Checked again inside the lock so two threads that both pass the first test
					// still create only one table.
					if ( controlDockingManagersHash == null )
					{
						controlDockingManagersHash = new Hashtable();
					}
				}
				
			}
			return controlDockingManagersHash;
		}

		// Method that returns ControlDockingManager for given Form. 
		// When there is no ControlDockingManager found and createIfNotFound
		// is true, Method creates new ControlDockingManager and adds the 
		// instance to ControlDockingManagersHash.
		private static ControlDockingManager GetControlDockingManager(Control dockingAreaParent, bool createIfNotFound)
		{
			ControlDockingManager manager = null;
			Hashtable hash = GetControlDockingManagersHash();
			if ( hash != null )
			{
				lock( typeof( DockingAreaManager ) )
				{
					manager = hash[dockingAreaParent] as ControlDockingManager;

					// With createIfNotFound false, an unknown parent yields null, so unregistering
					// a parent that was never registered, or whose manager is already gone, does
					// nothing.
					if ( manager == null &&
						 createIfNotFound )
					{
						manager = new ControlDockingManager(dockingAreaParent);
						hash.Add( dockingAreaParent, manager );
					}
				}
			}
			return manager;
		}

		// Method that removes ControlDockingManager instance from hastable 
		// ControlDockingManagersHash.
		private static void RemoveControlDockingManager(ControlDockingManager manager)
		{
			Hashtable hash = GetControlDockingManagersHash();
			if( hash != null )
			{
				lock( typeof( DockingAreaManager ) )
				{
					try
					{
						// Keyed by the parent, so this must run before Dispose clears
						// dockingAreaParent; a null key makes Hashtable.Remove throw, which is
						// caught and traced at Info level.
						hash.Remove( manager.DockingAreaParent );
					}
					catch( Exception ex )
					{
						Trace.WriteLine(ex, TraceCategory.Framework, TraceLevel.Info);
					}
				}
			}
		}

		public static void RegisterDockingAreaParent(Control dockingAreaParent)
		{
			// Each call adds one to the manager's register count, so it must be balanced by one
			// UnregisterDockingAreaParent call.
			ControlDockingManager manager = GetControlDockingManager(dockingAreaParent, true);
			if ( manager != null )
				manager.Register();
		}

		public static void UnregisterDockingAreaParent(Control dockingAreaParent)
		{
			ControlDockingManager manager = GetControlDockingManager(dockingAreaParent, false);
			if ( manager != null )
				manager.Unregister();
		}

		public static int GetPriorityLevel(Control control)
		{
			// Controls that report their own level win; otherwise only ToolBar and StatusBar get a
			// level from their Dock value, and any other control or dock style yields 0, which
			// keeps the control out of reordering.
			if ( ( control as IDockingArea ) != null )
				return ((IDockingArea)control).PriorityLevel;

			if ( control as ToolBar != null )
			{
				switch ( control.Dock )
				{
					case DockStyle.Left:
					case DockStyle.Right:
						return DockingAreaManager.PRIORITY_LEVEL_TOOLBAR_VERTICAL;
					case DockStyle.Top:
					case DockStyle.Bottom:
						return DockingAreaManager.PRIORITY_LEVEL_TOOLBAR_HORIZONTAL;
					default:
						return 0;
				}
			}

			if ( control as StatusBar != null )
			{
				// A status bar that fills the parent or is not docked is not at an edge, so it is
				// left out.
				if ( control.Dock == DockStyle.Fill ||
					 control.Dock == DockStyle.None )
					return 0;

				return DockingAreaManager.PRIORITY_LEVEL_STATUSBAR;
			}

			return 0;
		}

		#region ControlDockingManager Class

		private sealed class ControlDockingManager
		{
			private Control dockingAreaParent							= null;
			/// <summary>
			/// Number of unbalanced Register calls; Unregister disposes the manager once it drops
			/// below 1.
			/// </summary>
			private int     registerCount								= 0;
			private bool    eventsHooked								= false;
			/// <summary>
			/// Set while children are being moved, so the Layout raised by that move does not
			/// re-enter EnsureDockingOrder.
			/// </summary>
			private bool	adjustingDockPosition						= false;

			internal ControlDockingManager(Control dockingAreaParent)
			{
				this.dockingAreaParent = dockingAreaParent;
			}

			internal Control DockingAreaParent
			{
				get
				{
					return dockingAreaParent;
				}
			}

			private void HookEvents()
			{
				// Hooks only once per manager, and EnsureDockingOrder runs only on the call that
				// finds the events unhooked; later Register calls just raise the count.
				if ( eventsHooked == false &&
					 dockingAreaParent != null )
				{
					lock( typeof(DockingAreaManager) )
					{
						try
						{
							if ( eventsHooked == false &&
								 dockingAreaParent != null )
							{
								eventsHooked = true;
								dockingAreaParent.Layout	+= new LayoutEventHandler(this.OnLayout);
								dockingAreaParent.Disposed	+= new EventHandler(this.OnControlDispose);
							}
						}
						catch ( Exception ex )
						{
							Trace.WriteLine(ex, TraceCategory.Framework, TraceLevel.Info);
						}
					}

					if ( eventsHooked &&
						 dockingAreaParent != null )
					{
						this.EnsureDockingOrder();
					}
				}
			}

			private void UnhookEvents()
			{
				if ( eventsHooked == true )
				{
					eventsHooked = false;
					dockingAreaParent.Layout	-= new LayoutEventHandler(OnLayout);
					dockingAreaParent.Disposed	-= new EventHandler(this.OnControlDispose);
				}
			}

			private void OnLayout(object sender, LayoutEventArgs e)
			{
				this.EnsureDockingOrder();
			}

			private void EnsureDockingOrder()
			{
				// Returns early while a reorder is running, after Dispose has cleared the parent,
				// or when there are fewer than two children.
				if ( this.adjustingDockPosition ||
					 this.dockingAreaParent == null ||
					 this.dockingAreaParent.Controls.Count < 2 )
					return;
				
				DockOrderHolder dockOrderHolder;

				ArrayList controlList = new ArrayList( this.dockingAreaParent.Controls.Count );

				int i;
				for ( i = 0; i < this.dockingAreaParent.Controls.Count; i++ )
				{
					Control control = this.dockingAreaParent.Controls[i];

					IDockingArea dockingArea = GetDockingArea(control);

					// Only children with level 1 or more are collected; their current index is
					// kept for the order check and as the sort tie-breaker.
					if ( dockingArea != null &&
						 dockingArea.PriorityLevel >= 1 )
					{
						dockOrderHolder = new DockOrderHolder( dockingArea, i, control );
						controlList.Add( dockOrderHolder );
					}
				}

				if ( controlList.Count > 1 )
					controlList.Sort();

				bool hasChanged = false;
				for ( i = 0; i < controlList.Count; i++ )
				{
					dockOrderHolder = controlList[i] as DockOrderHolder;

					// The sorted entries belong in the last controlList.Count slots. With 5
					// children and sorted entries at 3 and 4, the expected positions are 5+0-2=3
					// and 5+1-2=4, so nothing moves; an entry at index 1 would fail this test.
					if ( this.dockingAreaParent.Controls.Count + i - controlList.Count != dockOrderHolder.OriginalOrder )
					{
						hasChanged = true;
						break;
					}
				}

				if ( hasChanged == false )
					return;

				try
				{
					this.adjustingDockPosition = true;

					this.dockingAreaParent.SuspendLayout();

					for ( i = 0; i < controlList.Count; i++ )
					{
						dockOrderHolder = controlList[i] as DockOrderHolder;

						Control control = dockOrderHolder.Control;

						if ( control != null )
							this.dockingAreaParent.Controls.SetChildIndex( control, this.dockingAreaParent.Controls.Count - 1 );
					}
				}
				finally
				{
					// The flag is cleared only after ResumeLayout, so any layout pass that
					// ResumeLayout performs sees it set and returns at once.
					this.dockingAreaParent.ResumeLayout();

					this.adjustingDockPosition = false;
				}
			}

			private static IDockingArea GetDockingArea(Control control)
			{
				IDockingArea dockingArea = control as IDockingArea;

				if ( dockingArea != null )
					return dockingArea;
					
				int priorityLevel = DockingAreaManager.GetPriorityLevel( control );

				if ( priorityLevel <= 0 )
					return null;

				// Wraps a ToolBar or StatusBar with its computed level so it sorts alongside real
				// IDockingArea children.
				return new SurrogateDockingArea( control, priorityLevel );
			}

			#region SurrogateDockingArea Class

			private class SurrogateDockingArea : IDockingArea
			{
				private Control control;
				private int priority;

				internal SurrogateDockingArea( Control control, int priority )
				{
					this.control = control;
					this.priority = priority;
				}

				internal Control Control
				{
					get { return this.control; }
				}

				int IDockingArea.PriorityLevel
				{
				
					get { return this.priority; }
				}
			}

			#endregion // SurrogateDockingArea Class

			private void OnControlDispose(object sender, EventArgs e)
			{
				Dispose();
			}

			internal void Register()
			{
				registerCount++;
				HookEvents();
			}

			internal void Unregister()
			{
				registerCount--;

				// Example: two Register calls and then one Unregister leave the count at 1 with
				// the handlers still attached; the second Unregister disposes the manager.
				if ( registerCount < 1 )
					Dispose();
			}

			private void Dispose()
			{
				lock( typeof(DockingAreaManager) )
				{
					try
					{
						DockingAreaManager.RemoveControlDockingManager(this);
						UnhookEvents();
					}
					catch ( Exception ex )
					{
						Trace.WriteLine(ex, TraceCategory.Framework, TraceLevel.Info);
					}
				}
				// Cleared after removal from the table, and HookEvents tests this field, so a
				// disposed manager never hooks again; a later Register creates a new manager.
				dockingAreaParent = null;
			}

			#region DockOrderHolder Class

			private sealed class DockOrderHolder : IComparable
			{
				private IDockingArea	dockingArea;
				private int				originalOrder;
				private Control			control;

				internal DockOrderHolder( IDockingArea dockingArea, int originalOrder, Control control )
				{
					this.dockingArea = dockingArea;

					this.originalOrder = originalOrder;

					this.control = control;
				}

				internal IDockingArea DockingArea
				{
					get { return this.dockingArea; }
				}

				internal int OriginalOrder
				{
					get { return this.originalOrder; }
				}

				internal Control Control
				{
					get { return this.control; }
				}

				#region IComparable Members

				int IComparable.CompareTo( object obj )
				{
					DockOrderHolder dohObj = obj as DockOrderHolder;

					if ( dohObj == null )
						throw new ArgumentException( SR.GetString("LE_ArgumentException_8") );

					// Sorting is ascending by level, so the lowest level is moved to the end first
					// and the highest level is moved last.
					if ( this.dockingArea.PriorityLevel < dohObj.DockingArea.PriorityLevel )
						return -1;

					if ( this.dockingArea.PriorityLevel > dohObj.DockingArea.PriorityLevel )
						return 1;

					// Ties fall back to the original child index. Only an entry compared with
					// itself has the same index, and that compares as 0.
					if ( this.originalOrder > dohObj.originalOrder )
						return 1;

					if ( this.originalOrder < dohObj.originalOrder )
						return -1;

					return 0;
				}

				#endregion // IComparable Members
			}

			#endregion // DockOrderHolder Class
		}

		#endregion
	}
}
