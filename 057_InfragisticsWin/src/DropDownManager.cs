/*
 * Shows a control as a popup dropdown for an owner control. It closes the dropdown when the user
 * clicks outside it, when the application or owner form deactivates, or when the owner moves or
 * resizes. The static API keeps a stack of open dropdowns: currentManager is the newest, each
 * instance links to the one opened before it through previousManager, and the static methods find
 * an entry by walking that chain by owner. Each instance hosts its control in a borderless owned
 * form when permissions allow, and otherwise reparents it onto the owner's container. Only the top
 * entry keeps an active message filter for outside clicks: opening a dropdown removes the previous
 * entry's filter, and closing it restores that filter. A separate static ActivationChanged event,
 * backed by a thread hook, reports activation messages.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

using System.Diagnostics;
using System.Reflection;
using Infragistics.Shared;
using Act.Shared.Diagnostics;
using Trace = Act.Shared.Diagnostics.Trace;

namespace Infragistics.Win
{
	/// <summary>
	/// DropDownManager manages the drop down list of controls.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public sealed partial class DropDownManager : IMessageFilter
	{
		/// <summary>
		/// Top of the open-dropdown stack, or null when nothing is dropped down. Every static
		/// lookup starts here.
		/// </summary>
		private static DropDownManager		currentManager		= null;
	
		/// <summary>
		/// The popup window hosting the dropdown control. It is null when no form could be created;
		/// in that case the control sits directly on parentform and droprect is in that parent's
		/// client coordinates.
		/// </summary>
		private System.Windows.Forms.Form	    form;
		private System.Windows.Forms.Control	owner;
		private System.Windows.Forms.Control	dropdownControl;
		private System.Windows.Forms.Control	editControl;
		/// <summary>
		/// The parent the dropdown control had before ShowDropDown reparented it. Close puts it
		/// back.
		/// </summary>
		private System.Windows.Forms.Control	originalParent;

		/// <summary>
		/// Raised once from Close. closeUpHandler is kept so it can be unsubscribed after firing.
		/// </summary>
		private event System.EventHandler		CloseUp;
		private System.EventHandler				closeUpHandler;

		/// <summary>
		/// True between a completed ShowDropDown and Close. Close returns early when it is false,
		/// so closing twice is harmless.
		/// </summary>
		private bool							droppedDown;
		/// <summary>
		/// Whether this instance is registered with Application.AddMessageFilter. OnOwnerMovedSized
		/// also reads it to decide whether a move or resize closes the dropdown.
		/// </summary>
		private bool							messageFilterActive;
		/// <summary>
		/// Set while a deferred filter removal is pending, so PreFilterMessage ignores every
		/// message until the removal runs.
		/// </summary>
		private bool							ignoreMessageFilterMessages;
		/// <summary>
		/// The dropdown that was current when this one opened. These links form the stack chain.
		/// </summary>
		private readonly		DropDownManager previousManager;
		/// <summary>
		/// Static and overwritten by every DropDown call, so the setting from the most recently
		/// opened dropdown applies to every filter.
		/// </summary>
		private static bool						autoCloseUp = true;

		/// <summary>
		/// When true, the outside click that closes the dropdown is swallowed instead of reaching
		/// the window under the mouse.
		/// </summary>
		private bool							eatMouseMessageOnAutoCloseup = true;

		/// <summary>
		/// ownerform is the container of the chain's root owner. parentform is where the control is
		/// reparented: the popup form, or ownerform when there is no form.
		/// </summary>
		private System.Windows.Forms.Control	ownerform;
		private System.Windows.Forms.Control	parentform;

		/// <summary>
		/// droprect is the final bounds after clamping. exclusionArea is the screen area the
		/// dropdown avoids covering. requestedRect is the location and size the caller asked for.
		/// </summary>
		private System.Drawing.Rectangle		droprect;
		private System.Drawing.Rectangle		exclusionArea;
		private System.Drawing.Rectangle		requestedRect;

		private DropDownPosition				dropDownPosition;

		private bool							alignRight;
		private bool							ignoreClicksInExclusionArea;

		/// <summary>
		/// The static handler list and hook manager behind ActivationChanged. The hook manager is
		/// created on the first subscription and kept afterwards.
		/// </summary>
		private static DropDownManager.ActivationChangedEventHandler activationChangedDelegate = null;
		private static ActivationChangeHookManager					activationChangeHookManager = null;

		/// <summary>		
		/// Added to allow suspension of Autocloseup behavior temporarily
		/// </summary>
		private static bool						autoCloseUpSuspended = false;
		/// <summary>
		/// Screen position of an outside click that would have closed a dropdown while auto close
		/// up was suspended. ResumeAutoCloseUp returns it and resets it.
		/// </summary>
		private static Point					pendingCloseUpLocation = Point.Empty;

		public delegate void ActivationChangedEventHandler(object sender, DropDownManager.ActivationChangedEventArgs e);

		/// <summary>
		/// Subscribing demands unmanaged code permission and installs the hook. Both accessors lock
		/// on the DropDownManager type object, so handler-list changes and hook install or release
		/// cannot interleave across threads.
		/// </summary>
		public static event ActivationChangedEventHandler ActivationChanged
		{
			add 
			{ 
				SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				sp.Demand();

				Type type = typeof(DropDownManager);
				System.Threading.Monitor.Enter(type);

				try
				{
					if ( DropDownManager.activationChangedDelegate == null )
						DropDownManager.activationChangedDelegate = value;
					else
						DropDownManager.activationChangedDelegate += value;

					if ( DropDownManager.activationChangeHookManager == null )
						DropDownManager.activationChangeHookManager = new ActivationChangeHookManager();
					// Called on every add. SetHook does nothing when a hook is already installed.
					DropDownManager.activationChangeHookManager.SetHook();
				}
				finally
				{
					 System.Threading.Monitor.Exit(type);
				}
			}

			remove 
			{ 
				Type type = typeof(DropDownManager);
				System.Threading.Monitor.Enter(type);
				
				try
				{
					if ( DropDownManager.activationChangedDelegate != null )
						DropDownManager.activationChangedDelegate -= value;
					// The hook is released once the last handler is removed. The hook manager
					// object is kept and reused by the next add.
					if ( DropDownManager.activationChangedDelegate == null )
					{
						if ( DropDownManager.activationChangeHookManager != null )
							DropDownManager.activationChangeHookManager.ReleaseHook();	
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(type);
				}
			}
		}
		
		/// <summary>
		/// Makes DropDownFormBase skip its deactivate-driven close. Calls do not nest: one
		/// ResumeCloseOnDeactivate undoes any number of suspends.
		/// </summary>
		internal static void SuspendCloseOnDeactivate()
		{
			DropDownManager.suspendCloseOnDeactivate = true;
		}
		
		internal static void ResumeCloseOnDeactivate()
		{
			DropDownManager.suspendCloseOnDeactivate = false;
		}
		
		/// <summary>
		/// Called from the hook procedure. Handlers receive a null sender.
		/// </summary>
		internal static void RaiseActivationChangedEvent( ActivationChangedEventArgs e )
		{
			if ( DropDownManager.activationChangedDelegate != null )
				DropDownManager.activationChangedDelegate( null, e ); 
		}

		private static bool applicationExitHooked = false;

		// this is so we can send notification messages 
		private static InvokeHelperForm		beginInvokeHelperForm = null;
		private static bool					suspendCloseOnDeactivate = false;

		/// <summary>
		/// Registered by the first DropDown call. It disposes the shared helper form so its handle
		/// is released at exit.
		/// </summary>
		private static void OnApplicationExit(object sender, System.EventArgs e)
		{
			if (DropDownManager.beginInvokeHelperForm != null)
			{
				DropDownManager.beginInvokeHelperForm.Dispose();
				DropDownManager.beginInvokeHelperForm = null;
			}
		}

		/// <summary>
		/// The static lookups below share one pattern. A null owner, or the top entry's owner,
		/// selects the top entry; otherwise the chain is walked from newest to oldest and the first
		/// manager with that owner answers. Returns false when no open dropdown belongs to owner.
		/// </summary>
		public static bool IsDroppedDown(Control owner)
		{
			if (currentManager != null)
			{
				if (owner == null || owner == currentManager.owner)
					return currentManager.droppedDown;

				DropDownManager manager = currentManager;

				while (manager.previousManager != null)
				{
					manager = manager.previousManager;

					if (owner == manager.owner)
						return manager.droppedDown;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns screen coordinates, or Rectangle.Empty when there is no matching dropdown.
		/// </summary>
		public static Rectangle GetDropDownScreenRect(Control owner)
		{
			if (currentManager != null)
			{
				if (owner == null || owner == currentManager.owner)
					return currentManager.GetDropDownRect();

				DropDownManager manager = currentManager;

				while (manager.previousManager != null)
				{
					manager = manager.previousManager;

					if (owner == manager.owner)
						return manager.GetDropDownRect();
				}
			}

			return Rectangle.Empty;
		}

		public static Rectangle GetExclusionScreenRect(Control owner)
		{
			if (currentManager != null)
			{
				if (owner == null || owner == currentManager.owner)
					return currentManager.GetExclusionRect();

				DropDownManager manager = currentManager;

				while (manager.previousManager != null)
				{
					manager = manager.previousManager;

					if (owner == manager.owner)
						return manager.GetExclusionRect();
				}
			}

			return Rectangle.Empty;
		}

		/// <summary>
		/// Unlike the getters, this does not stop at the first match. It updates the top entry for
		/// a null or matching owner, then every older entry with the same owner. Only the stored
		/// rectangle changes; nothing is repositioned.
		/// </summary>
		public static void SetExclusionScreenRect(Control owner, Rectangle newExclusionRect)
		{
			if (currentManager != null)
			{
				if (owner == null || owner == currentManager.owner)
					currentManager.SetExclusionRect(newExclusionRect);

				DropDownManager manager = currentManager;

				while (manager.previousManager != null)
				{
					manager = manager.previousManager;

					if (owner == manager.owner)
						manager.SetExclusionRect(newExclusionRect);
				}
			}

		}

		/// <summary>
		/// Returns the rectangle built from the location and size passed to DropDown, or the last
		/// value set by ResetDropDownPositionAndSize.
		/// </summary>
		public static Rectangle GetOriginalRequestedScreenRect(Control owner)
		{
			if (currentManager != null)
			{
				if (owner == null || owner == currentManager.owner)
					return currentManager.GetOriginalRequestedRect();

				DropDownManager manager = currentManager;

				while (manager.previousManager != null)
				{
					manager = manager.previousManager;

					if (owner == manager.owner)
						return manager.GetOriginalRequestedRect();
				}
			}

			return Rectangle.Empty;
		}

		/// <summary>
		/// Finds the manager the same way as the getters. It then replaces requestedRect and
		/// exclusionArea with any argument that is non-empty and different, and re-lays out only if
		/// something changed. Passing Rectangle.Empty keeps the current value. Returns the
		/// resulting dropdown rectangle, or Rectangle.Empty when nothing matches.
		/// </summary>
		public static Rectangle ResetDropDownPositionAndSize(Control owner, Rectangle newDropDownRect, Rectangle newExclusionRect)
		{
			if (currentManager == null)
				return Rectangle.Empty;

			DropDownManager manager = null;

			// get the current control 
			if (owner == null || owner == currentManager.owner)
				manager = currentManager;
			else
			{
				DropDownManager tmp = currentManager;

				while (tmp.previousManager != null)
				{
					tmp = tmp.previousManager;

					if (owner == tmp.owner)
					{
						manager = tmp;
						break;
					}
				}
			}

			if (manager == null)
				return Rectangle.Empty;

			// get the new rects
			bool changedRect	= false;
			bool changedExclu	= false;

			// Example: a new drop rect equal to the stored one plus an empty exclusion leaves both
			// flags false, so no re-layout happens.
			if ( newDropDownRect != Rectangle.Empty &&
				 !newDropDownRect.Equals( manager.requestedRect)	)
			{
					manager.requestedRect = newDropDownRect;
					changedRect	= true;
			}

			if ( newExclusionRect != Rectangle.Empty &&
				 !newExclusionRect.Equals( manager.exclusionArea))
			{
				manager.exclusionArea = newExclusionRect;
				changedExclu = true;
			}

			// Position dropdown if anything changed
			if ( changedRect || changedExclu )
				manager.PositionAndSizeDropDown();

			return manager.GetDropDownRect();
		}

		public static bool AutoCloseUpSuspended { get { return DropDownManager.autoCloseUpSuspended; } }

		/// <summary>
		/// A null owner closes every open dropdown. With an owner, nothing happens unless that
		/// owner is somewhere in the stack.
		/// </summary>
		public static void CloseDropDown(Control owner)
		{
			if (currentManager != null)
			{
				if (owner == null)
				{
					DropDownManager.InternalCloseDropDown(null);
				}
				else
				{
					// Only close up when the owner has an open dropdown. Otherwise 
					// pending close ups of other dropdowns could be lost.
					for ( DropDownManager manager = DropDownManager.currentManager; null != manager; manager = manager.previousManager )
					{
						if ( owner == manager.owner )
						{
							DropDownManager.InternalCloseDropDown(owner);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Closes entries from the top of the stack down to and including the first one whose owner
		/// matches. A null owner never matches, so everything closes. Example: with stack C, B, A,
		/// closing B's owner closes C and then B, leaving A current.
		/// </summary>
		private static void InternalCloseDropDown(Control owner)
		{
			if (currentManager == null)
				return;

			DropDownManager manager = currentManager;

			while (manager != null)
			{
				manager.Close();

				if (owner == manager.owner)
					break;

				manager = manager.previousManager;
			}

			// manager is null only when the walk ran off the end of the stack. Either way,
			// currentManager ends at the entry below the last one closed.
			if (manager != null)
				currentManager = manager.previousManager;
			else
				currentManager = null;
		}

		/// <summary>
		/// Convenience overload: clears existing dropdowns, turns auto close up on, does not ignore
		/// exclusion clicks, places the dropdown below the exclusion rect and swallows the closing
		/// click.
		/// </summary>
		public static void DropDown(Control owner, Control dropdownControl, Control editControl, EventHandler closeUpHandler, 
								Rectangle exclusionArea, Size dropDownSize, Point location, bool alignRight)
		{
			DropDown( owner, dropdownControl, editControl, closeUpHandler, exclusionArea, dropDownSize, location, alignRight, true, true, false, DropDownPosition.BelowExclusionRect );
		}

		public static void DropDown(Control owner, Control dropdownControl, Control editControl, EventHandler closeUpHandler, 
					Rectangle exclusionArea, Size dropDownSize, Point location, bool alignRight, bool clearExisting, bool autoCloseUp, bool ignoreClicksInExclusionArea, DropDownPosition dropDownPosition)
		{
			DropDown( owner, dropdownControl, editControl, closeUpHandler, exclusionArea, dropDownSize, location, alignRight, clearExisting, autoCloseUp, ignoreClicksInExclusionArea, dropDownPosition, true );
		}

		/// <summary>
		/// Full overload. If clearExisting is set, open dropdowns are closed unless owner sits on a
		/// DropDownForm. The new manager is then pushed on top of the stack and shown.
		/// </summary>
		public static void DropDown(Control owner, Control dropdownControl, Control editControl, EventHandler closeUpHandler, 
								Rectangle exclusionArea, Size  dropDownSize, Point location, bool alignRight, bool clearExisting, 
								bool autoCloseUp,  bool ignoreClicksInExclusionArea, DropDownPosition dropDownPosition, bool eatMouseMessageOnAutoCloseup )
		{
			if (currentManager != null & clearExisting)
				HandleClosingOfOpenDropDowns(owner);

			DropDownManager.autoCloseUp = autoCloseUp;
			
			// The constructor links the current top as previousManager and removes that entry's
			// filter, so only the new dropdown watches clicks.
			currentManager = new DropDownManager(owner, dropdownControl, editControl, closeUpHandler, currentManager,
				exclusionArea, dropDownSize, location, alignRight, ignoreClicksInExclusionArea, dropDownPosition, eatMouseMessageOnAutoCloseup );

			currentManager.ShowDropDown();

			// ApplicationExit is hooked once per process, to dispose the helper form.
			if (!DropDownManager.applicationExitHooked)
			{
				DropDownManager.applicationExitHooked = true;
				Application.ApplicationExit += new EventHandler(OnApplicationExit);
			}
		}
		
		// Detect if the dropdown has been opened on a control within an
		// existing dropdown, if so don't close the existing one
		private static void HandleClosingOfOpenDropDowns(Control owner)
		{
			// If FindForm fails for any reason, including a null owner, the catch closes every
			// open dropdown.
			try 
			{
				UIPermission wp = new UIPermission(UIPermissionWindow.SafeTopLevelWindows);
				wp.Assert();
				
				// Only a dropdown opened from inside a DropDownForm counts as nested. An owner on
				// a DropDownFormBase or an ordinary form closes the whole stack.
				Form ownerForm = owner.FindForm();

				// a dropdown opened on an existing dropdown keeps the existing ones open
				//
				if ( !(ownerForm is DropDownForm) ) 
					DropDownManager.InternalCloseDropDown(null);
			}
			catch 
			{
				// If this attempt fails then call the InternalCloseDropDown method.
				// This will close open dropdowns whether or not this one is opened
				// on top of one of them
				DropDownManager.InternalCloseDropDown(null);
				return;
			}
			finally 
			{
				CodeAccessPermission.RevertAssert();
			}
		}

		/// <summary>
		/// Hides the top entry for a null or matching owner, and every older entry with that owner,
		/// without closing them. The stack is unchanged, so UnHideDropDown can show them again.
		/// </summary>
		public static void HideDropDown(Control owner)
		{
			if (currentManager != null)
			{
				if (owner == null || owner == currentManager.owner)
					currentManager.HideDropDown();

				DropDownManager manager = currentManager;

				while (manager.previousManager != null)
				{
					manager = manager.previousManager;

					if (owner == manager.owner)
						manager.HideDropDown();
				}
			}
		}

		public static void UnHideDropDown(Control owner)
		{
			if (currentManager != null)
			{
				if (owner == null || owner == currentManager.owner)
					currentManager.UnHideDropDown();

				DropDownManager manager = currentManager;

				while (manager.previousManager != null)
				{
					manager = manager.previousManager;

					if (owner == manager.owner)
						manager.UnHideDropDown();
				}
			}
		}

		/// <summary>		
		/// Added to allow suspension of Autocloseup behavior temporarily
		/// </summary>
		public static Point ResumeAutoCloseUp()
		{
			// Clears the suspension, returns the recorded click position and resets it.
			// Point.Empty means no outside click happened while suspended.
			DropDownManager.autoCloseUpSuspended = false;
			Point result = DropDownManager.pendingCloseUpLocation;
			DropDownManager.pendingCloseUpLocation = Point.Empty;
			return result;
		}

		/// <summary>
		/// While suspended, outside clicks neither close dropdowns nor get swallowed;
		/// PreFilterMessage records the last click's position instead. DropDownFormBase's
		/// deactivate handling also reads this flag through AutoCloseUpSuspended.
		/// </summary>
		public static void SuspendAutoCloseUp()
		{
			DropDownManager.pendingCloseUpLocation = Point.Empty;
			DropDownManager.autoCloseUpSuspended = true;
		}

		/// <summary>
		/// Creates the shared hidden form on first use. OnApplicationExit disposes it, and a later
		/// access creates a new one.
		/// </summary>
		private static Form BeginInvokeHelperForm
		{
			get
			{
				if (DropDownManager.beginInvokeHelperForm == null)
					DropDownManager.beginInvokeHelperForm = new InvokeHelperForm();

				return DropDownManager.beginInvokeHelperForm;
			}
		}

		/// <summary>
		/// Throws if owner or dropdownControl is null. Otherwise it links to
		/// previousDropDownManager, subscribes closeUpHandler and builds the popup form. Nothing is
		/// shown until ShowDropDown.
		/// </summary>
		private DropDownManager(Control owner, Control dropdownControl, Control editControl, EventHandler closeUpHandler, 
			DropDownManager previousDropDownManager, Rectangle exclusionArea, Size  dropDownSize, Point location, 
			bool alignRight, bool ignoreClicksInExclusionArea, DropDownPosition dropDownPosition, bool eatMouseMessageOnAutoCloseup )
		{
			if (owner == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_67"));

			if (dropdownControl == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_12"));

			this.owner = owner;

			this.dropdownControl = dropdownControl;
			this.editControl = editControl;
			this.closeUpHandler = closeUpHandler;
			this.exclusionArea = exclusionArea;
			this.alignRight	= alignRight;
			this.dropDownPosition = dropDownPosition;
			// requestedRect keeps the caller's screen location and size. droprect is recomputed
			// from it on every layout.
			this.requestedRect = new Rectangle(location, dropDownSize);
			this.ignoreClicksInExclusionArea = ignoreClicksInExclusionArea;
			this.eatMouseMessageOnAutoCloseup = eatMouseMessageOnAutoCloseup;

			this.previousManager = previousDropDownManager;
			// Removal of the previous entry's filter is deferred through the helper form's
			// BeginInvoke; see RemoveMessageFilter.
			if (this.previousManager != null)
				this.previousManager.RemoveMessageFilter();

			if (this.closeUpHandler != null)
				CloseUp += this.closeUpHandler;

			CreateForm();
		}

		/// <summary>
		/// Resolves the root owner's container, lays out, reparents the control into the popup form
		/// or container, and shows it without activation. It then installs the message filter and
		/// subscribes to the owner form's deactivate, close, move and resize events. droppedDown
		/// becomes true only at the very end.
		/// </summary>
		private void ShowDropDown()
		{
			// When HasSamePublicKey reports true for the control's type, the needed permissions
			// are asserted. Otherwise they are demanded, and a failed demand ends in the catch
			// blocks below.
			bool assertsAllWindows = dropdownControl != null && DisposableObject.HasSamePublicKey(this.dropdownControl.GetType());
			try
			{
				UIPermission wp = new UIPermission( UIPermissionWindow.AllWindows );

				if ( assertsAllWindows )
					wp.Assert();	// interop
				else
					wp.Demand();
		
				// Nested dropdowns all resolve their container from the first dropdown's owner, so
				// they attach to the same top-level form.
				DropDownManager root = this;
				
				while (root.previousManager != null)
					root = root.previousManager;

				this.ownerform = this.FindContainer(root.owner);
				
				// A missing container is turned into an exception so the catch closes every
				// dropdown and nothing is shown.
				if (this.ownerform == null)
					throw new NullReferenceException();

				if ( assertsAllWindows )
					CodeAccessPermission.RevertAssert();
			}
			catch
			{
				// CloseDropDown(null) unwinds the whole stack. That includes this newly pushed
				// entry, whose Close returns early because droppedDown is still false.
				DropDownManager.CloseDropDown(null);
				return;
			}

			// With a popup form the control is reparented into that form; without one it goes onto
			// the owner container.
			this.parentform = this.form;

			if (this.parentform == null)
				this.parentform = this.ownerform;

			// Must run after parentform is set, because in the formless case layout converts to
			// parentform's client coordinates.
			this.PositionAndSizeDropDown();

			try 
			{
				UIPermission wp = new UIPermission(UIPermissionWindow.AllWindows);
				wp.Assert();
				
				// get original parent
				//
				originalParent = this.dropdownControl.Parent;

				CodeAccessPermission.RevertAssert();
			}
			catch (Exception e) 
			{
				Trace.WriteLine(e, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);
				// we don't need to handle this exception
			}

			// Kept hidden while it moves to its new parent.
			this.dropdownControl.Visible = false;

			this.dropdownControl.Parent = this.parentform;

			if (this.form != null)
			{
				// Explicitly set the dropdown to be visible. Otherwise when the dropdown
				// pops up the dropdown does not show.
				//
				this.dropdownControl.Visible = true;

				// let the dropdown control fill its parent form
				this.dropdownControl.Dock = DockStyle.Fill;

				// BR27937: PerformLayout is also needed for ShowNoActivate, otherwise the droprect isn't placed.
				this.form.PerformLayout();
					
				// we need to handle not being able to elevate permissions
				//
				try 
				{
					SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

					if ( assertsAllWindows )
						sp.Assert();
					else
						sp.Demand();

					// The popup is made topmost only when its owner form is topmost.
					bool topMost = DropDownManager.IsTopMost(this.form.Owner);

					// Shows the form at droprect without taking focus from the owner.
					this.ShowNoActivate( this.form, this.droprect.Location, topMost);

					if ( assertsAllWindows )
						CodeAccessPermission.RevertAssert();
				}
				catch (System.Exception ) 
				{
					// Fallback path: the form is shown through Visible = true, which can activate
					// it, and focus is then handed back to the owner container.
					if ( assertsAllWindows )
						CodeAccessPermission.RevertAssert();

					// handle scenarios where we don't have full trust
					if (DropDownManager.IsTopMost(this.form.Owner))
						this.form.TopMost = true;
					this.form.Visible = true;

					// Auto close up is suspended while focus moves, so the resulting deactivation
					// does not close the new dropdown. The earlier suspension state is restored
					// afterwards.
					bool autoCloseUpSuspend = autoCloseUpSuspended;
					// Temporarily suspend auto close up so the dropdown won't get closed
					// while we are forcing focus back to the ownerform, below
					//
					if ( ! autoCloseUpSuspend )
						autoCloseUpSuspended = true;

					// finally, try to ensure that the owner window gets focus                    
					try 
					{
						if ( assertsAllWindows )
						{
							UIPermission ap = null;
							ap = new UIPermission(UIPermissionWindow.AllWindows);
							ap.Assert();
						}

						ownerform.Focus();
					}
					catch (System.Exception e) 
					{
						Trace.WriteLine(e, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);						
					}
					
					if ( ! autoCloseUpSuspend )
						autoCloseUpSuspended = false;

				}

			}
			else
			{
				// Explicitly set the dropdown to be visible. Otherwise when the dropdown
				// pops up the dropdown does not show.
				//
				this.dropdownControl.Visible = true;

				// Without a form the control is a sibling of the container's other children and
				// must be brought above them.
				this.dropdownControl.BringToFront();
			}

			// The filter is added immediately here, whereas removal is deferred.
			if (!this.messageFilterActive)
			{
				try 
				{
					if ( assertsAllWindows )
					{
						PermissionSet permSet = new PermissionSet(null);

						permSet.AddPermission( new SecurityPermission(SecurityPermissionFlag.UnmanagedCode ) );
						permSet.AddPermission( new UIPermission(UIPermissionWindow.AllWindows) );
						permSet.Assert();
					}
					else
					{
						SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
						sp.Assert();
					}

					Application.AddMessageFilter(this);

					this.messageFilterActive = true;
					this.ignoreMessageFilterMessages = false;

					CodeAccessPermission.RevertAssert();
				}
				catch (System.Exception e) 
				{
					Trace.WriteLine(e, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);
					// we don't need to handle this exception
				}
			}

			Form ownerFormAsForm = ownerform as Form;
			if (ownerFormAsForm != null)
			{
				// Closed is routed to the same handler as Deactivate. Close removes all four
				// subscriptions from the same root container.
				ownerFormAsForm.Deactivate += new EventHandler(this.OnOwnerFormDeactivated);
				ownerFormAsForm.Closed += new EventHandler(this.OnOwnerFormDeactivated);
				ownerFormAsForm.LocationChanged += new EventHandler(this.OnOwnerMovedSized);
				ownerFormAsForm.Resize += new EventHandler(this.OnOwnerMovedSized);
			}

			this.droppedDown = true;
		}

		/// <summary>
		/// Computes droprect from requestedRect and exclusionArea and applies it to the form or the
		/// control. The allowed area is the screen's working area when the request (or the
		/// exclusion, if any) fits inside it, and the full screen bounds otherwise. A rect that
		/// falls outside the area is shrunk to fit and moved according to dropDownPosition.
		/// </summary>
		private void PositionAndSizeDropDown()
		{
			Rectangle	exclusion;
			// With no exclusion area, a 2x2 box at the requested location is used to pick the
			// screen.
			if (this.exclusionArea.IsEmpty)
				exclusion = new Rectangle(this.requestedRect.Location, new Size(2, 2));
			else
				exclusion = this.exclusionArea;

			// Attempt fix for BR02873
			Screen screen = Utilities.ScreenFromRectangle(exclusion);
			Rectangle screenRectForDropDown;
			
			if (((this.exclusionArea.IsEmpty &&
				screen.WorkingArea.Contains(this.requestedRect.Location)) ||
				(!this.exclusionArea.IsEmpty &&
				screen.WorkingArea.Contains(this.exclusionArea))))
				screenRectForDropDown = screen.WorkingArea;
			else
				screenRectForDropDown = screen.Bounds;

			this.droprect = this.requestedRect;

			// Right alignment and left placement treat requestedRect.X as the right edge. Example:
			// X of 500 and width of 200 give a left edge of 300.
			if (this.dropDownPosition == DropDownPosition.LeftOfExclusionRect || this.alignRight)
				this.droprect.X -= this.requestedRect.Width;

			Rectangle exclusion2 = this.exclusionArea;

			// if it's not within a form, the rectangles are relative to the owner
			if (this.form == null)
			{
			    // Without a form, every rectangle is converted to parentform client coordinates
			    // and the allowed area is further clipped to its client rectangle.
			    this.droprect = this.parentform.RectangleToClient(this.droprect);
			    exclusion2 = this.parentform.RectangleToClient(this.exclusionArea);
				screenRectForDropDown = this.parentform.RectangleToClient(screenRectForDropDown);
				screenRectForDropDown.Intersect(parentform.ClientRectangle);
			}

			// need to make sure that we adjust the position in case we are outside
			//  the working area
			if (!screenRectForDropDown.Contains(this.droprect))
			{
				// make sure that our window will fit into the working area
				this.droprect.Height= Math.Min(this.droprect.Height, screenRectForDropDown.Height);
				this.droprect.Width	= Math.Min(this.droprect.Width, screenRectForDropDown.Width);

				// With no exclusion area, the rect is only shifted vertically back into the
				// allowed area.
				if (exclusion2.IsEmpty)
				{
					if (this.droprect.Bottom > screenRectForDropDown.Bottom)
						this.droprect.Y = screenRectForDropDown.Bottom - this.droprect.Height;
					else if (this.droprect.Top < screenRectForDropDown.Top)
						this.droprect.Y = screenRectForDropDown.Top;
				}
				else
				{
					// In below placement, a rect running off the bottom flips above the exclusion
					// if there is more room above, with its height trimmed to that room. Otherwise
					// it stays below with its height cut to the space left. Example: area 0..1000,
					// exclusion 900..920, height 300: 900 above versus 80 below, so it moves to
					// Y=600.
					if (this.dropDownPosition == DropDownPosition.BelowExclusionRect)
					{
						if (this.droprect.Bottom > screenRectForDropDown.Bottom)
						{
							if (exclusion2.Top - screenRectForDropDown.Top >
								screenRectForDropDown.Bottom - exclusion2.Bottom)
							{
								this.droprect.Height = Math.Min(this.droprect.Height, exclusion2.Top - screenRectForDropDown.Top);
								this.droprect.Y = exclusion2.Top - this.droprect.Height;
							}
							else 
								this.droprect.Height = screenRectForDropDown.Bottom - exclusion2.Bottom;
						}
					}
					else if (this.dropDownPosition == DropDownPosition.LeftOfExclusionRect)
					{
						// Left placement moves to the right of the exclusion only when it
						// overflows on the left and there is more room on the right. Right
						// placement below mirrors this.
						if	(this.droprect.Left < screenRectForDropDown.Left && screenRectForDropDown.Right - exclusion2.Right >
							 exclusion2.Left - screenRectForDropDown.Left )
							this.droprect.X = exclusion2.Right;
					}
					else if (this.dropDownPosition == DropDownPosition.RightOfExclusionRect)
					{
						if (this.droprect.Right > screenRectForDropDown.Right && exclusion2.Left - screenRectForDropDown.Left > 
							screenRectForDropDown.Right - exclusion2.Right)
							this.droprect.X = exclusion2.Left - this.droprect.Width;
					}
				}

				// move it so it is inside of the working area
				if (this.dropDownPosition == DropDownPosition.BelowExclusionRect)
				{
					// Horizontal clamp for below placement. For the side placements only the
					// bottom is pulled back.
					if (this.droprect.Right > screenRectForDropDown.Right)
						this.droprect.X = screenRectForDropDown.Right - this.droprect.Width;
					else if (this.droprect.Left < screenRectForDropDown.Left)
						this.droprect.X = screenRectForDropDown.Left;
				}

				if (this.dropDownPosition == DropDownPosition.LeftOfExclusionRect ||
					this.dropDownPosition == DropDownPosition.RightOfExclusionRect)
				{				
					if (this.droprect.Bottom > screenRectForDropDown.Bottom)
					{
						int diff = this.droprect.Bottom - screenRectForDropDown.Bottom;
						// Y is floored at 0, not at the allowed area's top.
						this.droprect.Y = Math.Max(0, this.droprect.Y - diff);							
					}
				}
			}

			if (this.form != null)
			{
				// Initialize min track size just in case user reduces the bounds to smaller
				// than window default
				this.InitializeMinimumSize();

				this.form.Size = this.droprect.Size;
				this.form.Location = this.droprect.Location;

				// BR27937: ShowNoActivate(), specifically its SetWindowPos call,
				//          requires the layout information.
				this.form.PerformLayout();
			}
			else
			{
				// Without a form, droprect is already in parent client coordinates.
				this.dropdownControl.Location = this.droprect.Location;
				this.dropdownControl.Size = this.droprect.Size;
			}
		}

		// Initialize min track size just in case user reduces the bounds to smaller
		// than window default
		private void InitializeMinimumSize()
		{
			// Only a DropDownFormBase without full trust is adjusted. Its MinimumSize becomes 1x1
			// when the drop size is smaller than the minimized window size in either dimension.
			// DropDownForm gets the same effect from WM_GETMINMAXINFO.
			DropDownFormBase ddForm = this.form as DropDownFormBase;

			// only need to set if we are in partial trust
			if (ddForm != null && !ddForm.IsFullTrust )
			{
				System.Drawing.Size mws = SystemInformation.MinimizedWindowSize;
				Size dropDownSize = droprect.Size;

				// here check if the drop down size is less than the mws, then set it to (1, 1)
				if (mws.Width > dropDownSize.Width ||
					mws.Height > dropDownSize.Height )
				{
					ddForm.MinimumSize = new System.Drawing.Size(1, 1);
				}
			}
		}

		/// <summary>
		/// SWP_NOSIZE keeps the size already set, and SW_SHOWNA shows without activating. The
		/// insert-after handle is HWND_TOPMOST when topMost is set, and 0 (HWND_TOP) otherwise.
		/// </summary>
		private void ShowNoActivate(System.Windows.Forms.Form form, Point location, bool topMost)
		{
			int	topMostFlag = topMost ? NativeWindowMethods.HWND_TOPMOST : 0; 

			NativeWindowMethods.SetWindowPos(form.Handle.ToInt32(), topMostFlag, location.X, location.Y, 0, 0, 
								NativeWindowMethods.SWP_NOACTIVATE | NativeWindowMethods.SWP_NOSIZE);

			NativeWindowMethods.ShowWindow(form.Handle.ToInt32(), NativeWindowMethods.SW_SHOWNA);
		}

		/// <summary>
		/// Any failure disposes a half-built form and leaves form null, which switches this manager
		/// to the formless path.
		/// </summary>
		private void CreateForm()
		{
			try
			{
				this.form = this.CreateDropDownForm();

				if (this.form == null)
					return;

				this.form.Visible = false;
				// Owned by the owner's container when that container is a Form; otherwise the
				// owner is null.
				this.form.Owner = this.FindContainer(this.owner) as Form;
				this.form.MaximizeBox = false;
				this.form.MinimizeBox = false;
				this.form.ControlBox = false;
				this.form.FormBorderStyle = FormBorderStyle.None;
				this.form.ShowInTaskbar = false;
				this.form.StartPosition = FormStartPosition.Manual;
				// If the popup form is disposed from elsewhere, the dropdown closes. Close
				// unsubscribes this handler before disposing the form itself.
				this.form.Disposed += new EventHandler(this.OnFormDisposed);
			}
			catch (System.Exception) 
			{
				// fall back to the implementation without a form
				if (this.form != null)
				{
					this.form.Dispose();
					this.form = null;
				}
			}
		}

		/// <summary>
		/// Returns a DropDownForm when unmanaged code permission succeeds, a DropDownFormBase when
		/// only AllWindows UI permission succeeds, and null when neither does, meaning no form.
		/// </summary>
		private Form CreateDropDownForm()
		{
			SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

			// If SecurityPermission fails, check for UIPermission and return a regular form
			// if we have all UI permissions without unmanaged code permission.
			//
			try 
			{
				sp.Assert();		// interop
	    		sp.Demand();
			}
			catch 
			{
				CodeAccessPermission.RevertAssert();
				UIPermission uip = new UIPermission( UIPermissionWindow.AllWindows );
				
				try
				{
					uip.Assert(); // to see if we can create a regular form
					uip.Demand();
				}
				catch
				{
					// creating managed version failed so return null
					return null;
				}

				return new DropDownFormBase(this);
			}

			return this.CreateUnmanagedDropDownForm();
		}

		private Form CreateUnmanagedDropDownForm()
		{
			return new DropDownForm(this);
		}

		/// <summary>
		/// Teardown order: mark closed, defer filter removal, unsubscribe the owner form's events,
		/// hide the form, restore the original parent, dispose the form, repaint the container,
		/// raise CloseUp, pop the stack and re-enable the previous entry's filter.
		/// </summary>
		private void Close()
		{
			// Makes repeated closes no-ops, for example when CloseUp handlers or form disposal
			// call CloseDropDown again.
			if (!this.droppedDown)
				return;

			this.droppedDown = false;

			Control control = null;
						
			// Done first, so the filter ignores messages while the rest of teardown runs.
			this.RemoveMessageFilter();

			try
			{
				UIPermission wp = new UIPermission(UIPermissionWindow.AllWindows);
				wp.Assert();

				DropDownManager root = this;
				 
				while (root.previousManager != null)
					root = root.previousManager;

				// This is the same root container ShowDropDown subscribed on, so the handlers come
				// off the right form.
				control = this.FindContainer(root.owner);
						
				CodeAccessPermission.RevertAssert();
			}
			catch (System.Exception e) 
			{
				Trace.WriteLine(e, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);
			}

			if (control != null)
			{
				Form f = control as Form; 
				if (f != null)
				{
					f.Deactivate -= new EventHandler(this.OnOwnerFormDeactivated);
					f.Closed -= new EventHandler(this.OnOwnerFormDeactivated);
					f.LocationChanged -= new EventHandler(this.OnOwnerMovedSized);
					f.Resize -= new EventHandler(this.OnOwnerMovedSized);
				}
			}

			if (this.form != null)
			{
				// Unsubscribed before disposal, so disposing the form below does not call
				// CloseDropDown again.
				this.form.Disposed -= new EventHandler(this.OnFormDisposed);
				this.form.Hide();

				this.dropdownControl.Dock = DockStyle.None;
			}

			this.dropdownControl.Visible = false;
			
			try 
			{
				UIPermission wp = new UIPermission(UIPermissionWindow.AllWindows);
				wp.Assert();

				// restore the original parent
				dropdownControl.Parent = this.originalParent;

				CodeAccessPermission.RevertAssert();
			}
			catch (System.Exception e) 
			{
				Trace.WriteLine(e, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);
				// its not a problem if we get here
			}
		
			if (this.form != null)
			{
				this.form.Dispose();
				this.form = null;
			}

			// Repaints the area the dropdown covered.
			if (control != null)
				control.Update();

			if (this.CloseUp != null)
			{
				try {
					this.CloseUp(this, new EventArgs());
				}
				finally
				{
					// The handler is removed even if it throws. If this entry is still the top of
					// the stack, currentManager is cleared too.
					CloseUp -= closeUpHandler;

					if (this == currentManager)
						currentManager = null;
				}
			}

			// Pops this entry unconditionally. InternalCloseDropDown sets currentManager again
			// after its loop.
			currentManager = this.previousManager;

			// Re-adds the previous dropdown's filter, which the constructor removed when this one
			// opened, so the previous dropdown watches clicks again.
			if (this.previousManager != null && !this.previousManager.messageFilterActive)
			{
				try
				{
					CodeAccessPermission.RevertAssert();

					SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

					sp.Assert();

					Application.AddMessageFilter(this.previousManager);

					this.previousManager.messageFilterActive = true;
					this.previousManager.ignoreMessageFilterMessages = false;
				}
				catch (System.Exception e) 
				{
					Trace.WriteLine(e, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);
					// we don't need to handle this exception
				}
			}
		}

		/// <summary>
		/// Maps the handle to a managed control, trying the exact handle first and then any control
		/// containing it. Windows with no managed control give false.
		/// </summary>
		private static bool IsChildControl(Control control, IntPtr hWnd)
		{
			Control childControl = Control.FromHandle(hWnd);

			if (childControl == null)
				childControl = Control.FromChildHandle(hWnd);

			if (childControl == null)
				return false;

			return DropDownManager.IsChildControl(control, childControl);
		}

		/// <summary>
		/// Depth-first search of control's descendants. control itself does not count as its own
		/// child.
		/// </summary>
		private static bool IsChildControl(Control control, Control childControl)
		{
			for (int i = 0; i < control.Controls.Count; i++)
			{
				Control ctrl = control.Controls[i];

				if (childControl == ctrl)
					return true;

				if (DropDownManager.IsChildControl(ctrl, childControl))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Handler for the popup form's Disposed event.
		/// </summary>
		private void OnFormDisposed(object sender, EventArgs e)
		{
			DropDownManager.CloseDropDown(this.owner);
		}

		/// <summary>
		/// Closes the dropdown unless activation stayed within the owner. It compares the native
		/// active window with the container and its owner chain, and the managed ActiveForm with
		/// the popup and the container. If that path throws, a managed fallback walks Form.Owner
		/// chains instead.
		/// </summary>
		private void OnOwnerFormDeactivated(object sender, EventArgs e)
		{
			// If the SecurityPermission fails, fall back to the managed
			// active forms below
			try 
			{
				// Demand AllWindows permission on Assert
				PermissionSet permSet = new PermissionSet(null);

				permSet.AddPermission( new SecurityPermission(SecurityPermissionFlag.UnmanagedCode ) );
				permSet.AddPermission( new UIPermission(UIPermissionWindow.AllWindows) );
				permSet.Assert();

				// We should really be checking for the current thread's active window.
				IntPtr hwndActive = IntPtr.Zero;

				hwndActive = NativeWindowMethods.GetActiveWindowApi();

				Control c = FindContainer(owner);
				
				IntPtr hwndOwner = c == null ? IntPtr.Zero : c.Handle;

				// check the whole ownership tree for all 
                IntPtr hwndNextOwner = c == null ? IntPtr.Zero : NativeWindowMethods.GetWindowApi(hwndOwner, NativeWindowMethods.GW_OWNER);

                // Checks each window of the owner chain except the last one; the test below covers
                // that final window.
                while (hwndNextOwner != IntPtr.Zero)
                {
                    if (hwndOwner == hwndActive)
                        return;

                    hwndOwner = hwndNextOwner;

                    hwndNextOwner = NativeWindowMethods.GetWindowApi(hwndNextOwner, NativeWindowMethods.GW_OWNER);
                }

				// In addition compare the managed active forms.
				// 
				if ( System.Windows.Forms.Form.ActiveForm == this.form ||
					System.Windows.Forms.Form.ActiveForm == FindContainer( owner ) ||
					this.form.Handle == hwndActive || hwndOwner == hwndActive )
					return;

				CodeAccessPermission.RevertAssert();
			}
			catch 
			{
                try
                {
                    CodeAccessPermission.RevertAssert();

                    UIPermission wp = new UIPermission(UIPermissionWindow.AllWindows);
                    wp.Assert();


                    // Fallback: returns if the active form or any of its owners is the popup or
                    // the container, or if the active form is the container or any of the
                    // container's owners.
                    Form active = Form.ActiveForm;

                    Form c = FindContainer(owner) as Form;


                    // check all windows, not just windows on the same thread.
                    //
                    if (active == form || active == c)
                        return;

					while (active != null)
					{
						if ( active == form || active == c )
							return;

						active = active.Owner;
					}

					active = Form.ActiveForm;

					while (c != null)
					{
						if (active == c)
							return;
						c = c.Owner;
					}

					CodeAccessPermission.RevertAssert();
				}
				catch (SecurityException ex)
				{
					Trace.WriteLine(ex, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);
					// we don't need to handle this scenario
				}

			}

			// Reached when no check found activation still inside the owner, and also after a
			// SecurityException in the fallback.
			DropDownManager.CloseDropDown(this.owner);
		}

		// Close the dropdown if the owner form location changes.
		//
		private void OnOwnerMovedSized( object sender, EventArgs e )
		{
			// Only handle if we are NOT being called from the IMessageFilter.PreFilterProc code
			if ( ! this.messageFilterActive)
				DropDownManager.CloseDropDown(this.owner);
		}

		/// <summary>
		/// Without a form, droprect is in parentform client coordinates and is converted to screen
		/// coordinates; with a form it is already in screen coordinates. If parentform has been
		/// disposed, the client-coordinate rect is returned unchanged.
		/// </summary>
		private Rectangle GetDropDownRect()
		{
			if (this.form == null &&
				!this.parentform.IsDisposed)
				return this.parentform.RectangleToScreen(this.droprect);
			else
				return this.droprect;
		}

		private Rectangle GetOriginalRequestedRect()
		{
			return this.requestedRect;
		}

		private Rectangle GetExclusionRect()
		{
			return this.exclusionArea;
		}

		private void SetExclusionRect(Rectangle newExclusionRect)
		{
			this.exclusionArea = newExclusionRect;
		}

		/// <summary>
		/// Registers this instance as a filter. It does nothing when the filter is already active.
		/// </summary>
		internal void AddMessageFilter()
		{
			if (!this.messageFilterActive)
			{
				try 
				{
					SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
					sp.Assert();

					Application.AddMessageFilter(this);

					this.messageFilterActive = true;
					this.ignoreMessageFilterMessages = false;
					CodeAccessPermission.RevertAssert();
				}
				catch (System.Exception e) 
				{
					Trace.WriteLine(e, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);
					// we don't need to handle this exception
				}
			}
		}

		/// <summary>
		/// Until the deferred helper runs, ignoreMessageFilterMessages makes PreFilterMessage
		/// return false for every message. messageFilterActive stays true until the helper clears
		/// it.
		/// </summary>
		internal void RemoveMessageFilter()
		{
			// If the filter is active we need to remove it. We need to use BeginInvoke
			// to make this call because if environment is an activeX control in e.g. Access
			// Unloading the filter could reentrant during the message pump.
			if ( this.messageFilterActive )
			{
				this.ignoreMessageFilterMessages = true;

				DropDownManager.BeginInvokeHelperForm.BeginInvoke( new MethodInvoker (RemoveMessageFilterHelper) );
			}
		}

		/// <summary>
		/// This method makes the actual call to Application.RemoveMessageFilter(this)
		/// </summary>
		internal void RemoveMessageFilterHelper( )
		{
			// Runs later on the helper form's thread. It skips the work if the filter has already
			// been removed.
			if ( this.messageFilterActive )
			{
				try 
				{
					SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
					sp.Assert();

					Application.RemoveMessageFilter( this );

					this.messageFilterActive = false;
					this.ignoreMessageFilterMessages = false;
					CodeAccessPermission.RevertAssert();
				}
				catch (System.Exception e) 
				{
					Trace.WriteLine(e, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);
					// we don't need to handle this exception
				}
			}
		}

		/// <summary>
		/// Only hides. Layout, parent and stack position stay as they are.
		/// </summary>
		private void HideDropDown()
		{
			if (this.form == null)
				this.dropdownControl.Hide();
			else
				this.form.Hide();
		}

		/// <summary>
		/// Reshows the form at droprect without activating it. If the permission assert fails, only
		/// the control is shown.
		/// </summary>
		private void UnHideDropDown()
		{
			if (this.form == null)
				this.dropdownControl.Show();
			else
			{
				try 
				{
					SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
					sp.Assert();

					// Restore original topmost state
					bool topMost = this.form != null					 && 
								   DropDownManager.IsTopMost(this.form.Owner);

					this.ShowNoActivate(this.form, this.droprect.Location, topMost);
				}
				catch ( System.Exception ) 
				{
					this.dropdownControl.Show();
				}
			}
		}

		/// <summary>
		/// Returns the control's form, or failing that its topmost ancestor. Returns null for a
		/// control with no form and no parent.
		/// </summary>
		private Control FindContainer(Control control)
		{
			Control result = control.FindForm();

			if (result != null)
				return result;

			// Use the topmost ancestor as returned control if there is no form
			//
			for (Control p = control; p.Parent != null; p = p.Parent)
			{
				if (p.Parent.Parent == null)
					return p.Parent;
			}

			return null;
		}
		
		/// <summary>
		/// This method is a static version of Form.TopMost that is used to get topmost without
		/// affecting activation.
		/// </summary>
		internal static bool IsTopMost(Form form)		
		{
			// Prefers the WS_EX_TOPMOST bit from the window's extended style. Falls back to
			// Form.TopMost when no handle exists or the permission is denied.
			if (form == null)
				return false;

			if (form.IsHandleCreated)
			{
				try 
				{
					SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
					sp.Assert();

					return DropDownManager.IsTopMostApi(form.Handle);
				}
				catch ( SecurityException e ) 
				{
					Trace.WriteLine(e, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);
					// Fall through
				}
			}

			return form.TopMost;
		}

		/// <summary>
		/// Tests the WS_EX_TOPMOST bit of GWL_EXSTYLE.
		/// </summary>
		private static bool IsTopMostApi(IntPtr hwnd)
		{
			int	exStyle = NativeWindowMethods.GetWindowLong(hwnd, NativeWindowMethods.GWL_EXSTYLE);

			return (exStyle & NativeWindowMethods.WS_EX_TOPMOST) != 0;
		}


		#region IMessageFilter Members

		/// <summary>
		/// Returns true only to swallow a closing click. It skips everything while removal is
		/// pending or when there is no form, and closes the dropdown on activation messages. With
		/// auto close up on, it ignores messages for the dropdown, its children and the edit
		/// control; a button press anywhere else closes the dropdown.
		/// </summary>
		bool IMessageFilter.PreFilterMessage(ref Message msg)
		{
			// If the filter is being removed, just return
			if ( this.ignoreMessageFilterMessages )
				return false;

			// Formless dropdowns get no activation or click-outside closing from the filter.
			if (this.form == null)
				return false;

			// check for activation changes
			//
			if ((msg.Msg == NativeWindowMethods.WM_ACTIVATEAPP ) ||
				(msg.Msg == NativeWindowMethods.WM_MDIACTIVATE))
			{
				// Application or MDI activation changes close this dropdown whatever autoCloseUp
				// is, and the message is not swallowed.
				DropDownManager.CloseDropDown(this.owner);
				return false;
			}
			
			// autoCloseUp is the static value from the most recent DropDown call.
			if (!autoCloseUp)
				return false;

			// ignore messages on the dropdown control
			//
			if (this.dropdownControl.IsDisposed)
				return false;

			if (msg.HWnd == this.dropdownControl.Handle)
				return false;

			// ignore messages on the edit control
			//
			if (this.editControl != null && msg.HWnd == this.editControl.Handle)
				return false;

			if (!this.dropdownControl.IsDisposed && 
				DropDownManager.IsChildControl(this.dropdownControl, msg.HWnd))
				return false;

			bool eatMsg = false;
			bool mouseMessage = false;

			switch (msg.Msg)
			{
				// Client-area left and right presses go through the ownership checks. Non-client
				// presses of any button skip those checks and are never swallowed.
				case NativeWindowMethods.WM_LBUTTONDOWN:
				case NativeWindowMethods.WM_RBUTTONDOWN:

					// we may only need to check for presses in certain parts of the
					//	window
					if (this.ignoreClicksInExclusionArea &&
						this.exclusionArea.Contains(Control.MousePosition))
						return false;

					// if not it means that the user clicked on the dropdown itself
					if (this.form != null &&
						msg.HWnd == this.form.Handle)
						return false;

					try 
					{
						SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
						sp.Assert();

						// The first walk follows GWL_HWNDPARENT links upward from the clicked
						// window. prevOwner ends as the last non-zero window reached.
						IntPtr	prevOwner = msg.HWnd,
								owner = msg.HWnd;

						while (owner != IntPtr.Zero)
						{
							// if the thing we clicked on was a child of the dropdown then
							//  we don't want to close - continue so the normal windows
							//	message processing takes precedence
							if (this.dropdownControl.Handle == owner ||
								this.form.Handle == owner ||
								DropDownManager.IsChildControl(this.dropdownControl, owner))
								return false;

							prevOwner = owner;
							owner = (IntPtr)NativeWindowMethods.GetWindowLong(owner, NativeWindowMethods.GWL_HWNDPARENT);								
						}

						// now check the whole ownership tree for all 
						owner = prevOwner;
						// The second walk follows that top window's owner chain, so a popup owned
						// by the dropdown does not close it.
						while (owner != IntPtr.Zero)
						{
							if (this.dropdownControl.Handle == owner ||
								this.form.Handle == owner ||
								DropDownManager.IsChildControl(this.dropdownControl, owner))
								return false;

							owner = NativeWindowMethods.GetWindowApi(owner, NativeWindowMethods.GW_OWNER);
						}

						// Only when the clicked window had no parent link are clicks on combo box
						// list windows (class ComboLBox) let through.
						if (prevOwner == msg.HWnd)
						{
							// Ignore all clicks on a ComboLBox
							//
							System.Text.StringBuilder className = new System.Text.StringBuilder(40);
							NativeWindowMethods.GetClassName( msg.HWnd, className, className.Capacity);

							string sClass = className.ToString().Trim();

							if ( sClass == "ComboLBox" )
								return false;
						}
						
						CodeAccessPermission.RevertAssert();
					}
					catch (SecurityException e)
					{
						Trace.WriteLine(e, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);
						// we don't need to handle this scenario
					}

					// Reached for clicks outside every dropdown window, or when a
					// SecurityException cut the checks short.
					mouseMessage = true;
					eatMsg = this.eatMouseMessageOnAutoCloseup;

					break;
			

				case NativeWindowMethods.WM_NCLBUTTONDOWN:
				case NativeWindowMethods.WM_NCRBUTTONDOWN:
				case NativeWindowMethods.WM_NCMBUTTONDOWN:

					mouseMessage = true;
					break;
			}

			if (mouseMessage)
			{
				// While suspended, the click position is recorded and the click is never
				// swallowed.
				if (autoCloseUpSuspended)
				{
					pendingCloseUpLocation = Control.MousePosition;
					eatMsg = false;
				}
				else
				{
					// Let the owner know that the dropdown is about to be closed
					// because of a click outside of it.
					//
					try
					{
						System.Type ownerType = this.owner.GetType( );

						// If the owner's type has a public parameterless method with this name, it
						// is found by reflection and called before closing. Exceptions from it are
						// traced and ignored.
						System.Reflection.MethodInfo methodInfo = ownerType.GetMethod( "OnBeforeCloseDueToClickOutsideClient" );

						if ( null != methodInfo )
							methodInfo.Invoke( this.owner, new object[] {  } );
					}
					catch ( System.Exception e ) 
					{ 
						Trace.WriteLine(e, TraceCategory.UI_CONTROLS_AND_EDITORS, TraceLevel.Info);
						// we don't need to handle this exception
					}
				
					// Closes this dropdown, then examines the rest of the stack.
					DropDownManager.CloseDropDown(this.owner);

					// The remaining dropdowns are closed from the top until one contains the
					// click, or one's exclusion area contains it with ignoreClicksInExclusionArea
					// set. Example: clicking inside the parent of a nested dropdown closes only
					// the nested one.
					DropDownManager manager = DropDownManager.currentManager;
					while (manager != null)
					{
						if (manager.GetDropDownRect().Contains(Control.MousePosition))
						{
							manager = null;
							break;
						}
						else if (manager.GetExclusionRect().Contains(Control.MousePosition) && manager.ignoreClicksInExclusionArea)
						{
							manager = null;
							break;
						}
						else
						{
							DropDownManager.CloseDropDown(manager.owner);
							manager = DropDownManager.currentManager;
						}
					}
				}
			}
			
			// True swallows the click, so the window under the mouse never receives it.
			return eatMsg;
		}

		#endregion
	}
}
