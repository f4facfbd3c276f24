using System;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using System.Diagnostics;

using Act.Shared.Diagnostics;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Default extended selection strategy.  This strategy supports selection of multiple items
	/// including discontiguous items.
	/// </summary>
	public class SelectionStrategyExtended : SelectionStrategyBase
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="selectionManager">The selection manager that will control this strategy</param>
		public SelectionStrategyExtended (ISelectionManager selectionManager) :
			base (selectionManager)
		{
		}

		#endregion

		#region IsMultiSelect
		/// <summary>
		/// Returns true if multiple items can be selected.
		/// </summary>
		public override bool IsMultiSelect
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region IsDiscontiguousAllowed
		/// <summary>
		/// Returns true if multiple items that are not contiguous can be selected.
		/// </summary>
		public virtual bool IsDiscontiguousAllowed
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region OnMouseMessage
		/// <summary>
		/// Called for each mouse message.
		/// </summary>
		/// <param name="item">The item, if any, under the mouse.</param>
		/// <param name="msginfo">Additional information about the mouse message.</param>
		/// <returns>True if the message was handled, otherwise false.</returns>
		public override bool OnMouseMessage (Infragistics.Shared.ISelectableItem item, 
			ref MouseMessageInfo msginfo)
		{
			if (MouseMessageType.Down == msginfo.MouseMessageType)
			{
				return this.OnMouseDown (item, ref msginfo);
			}
			else if (msginfo.MouseMessageType == MouseMessageType.Up)
			{
				// The manager is notified of every mouse up, whatever the strategy returned.
				bool retVal = this.OnMouseUp (item, ref msginfo);
				// Notify the selection manager.
				// 
				this.SelectionManager.OnMouseUp( ref msginfo );

				return retVal;
			}
			else if (msginfo.MouseMessageType == MouseMessageType.Move)
			{
				this.OnMouseMove (item, ref msginfo);
			}

			return false;
		}
		#endregion

		#region OnMouseDown
		/// <summary>
		/// Called when the mouse clicks on a given item. This method keeps track of the selection and navigation states of the items.
		/// </summary>
		/// <param name="item">The item under the mouse. The mouse is assumed to be down on this item.</param>
		/// <param name="msginfo">Additional information about the mouse message.</param>
		/// <returns></returns>
		public virtual bool OnMouseDown (Infragistics.Shared.ISelectableItem item, ref MouseMessageInfo msginfo)
		{
			return this.OnMouseDown( item, ref msginfo, false );
		}

		/// <summary>
		/// Returns true if given row can be navigated to when user is navigating
		/// using keyboard.
		/// </summary>
		/// <param name="selectableItem"></param>
		/// <param name="shiftKeyDown"></param>
		/// <param name="ctlKeyDown"></param>
		/// <returns></returns>
		public override bool CanItemBeNavigatedTo( Infragistics.Shared.ISelectableItem selectableItem, bool shiftKeyDown, bool ctlKeyDown )
		{
			if ( !base.CanItemBeNavigatedTo( selectableItem , shiftKeyDown , ctlKeyDown ) )
				return false;

			return ( shiftKeyDown || ctlKeyDown ) ? this.SelectionManager.IsItemSelectableWithCurrentSelection( selectableItem ) : true;
		}

		/// <summary>
		/// Called when the mouse clicks on a given item. This method keeps track of the selection and navigation states of the items.
		/// </summary>
		/// <param name="item">The item under the mouse. The mouse is assumed to be down on this item.</param>
		/// <param name="msginfo">Additional information about the mouse message.</param>
		/// <param name="forceDrag">When set to true, the item is handled as one that may be dragged even if it is not selected.</param>
		/// <returns></returns>
		public bool OnMouseDown (Infragistics.Shared.ISelectableItem item, ref MouseMessageInfo msginfo, bool forceDrag)
		{
			// A manual drag flag left over from the previous press is cleared.
			this.isInManualDragMode = false;

			// get modifier key states
			//
			bool shift = false;
			if ( ( ( Control.ModifierKeys & System.Windows.Forms.Keys.Shift ) == System.Windows.Forms.Keys.Shift ) )
			{
				shift = true;
			}

			bool control = false;
			// The Control key is ignored when discontiguous selection is not allowed.
			if ( ( ( Control.ModifierKeys & System.Windows.Forms.Keys.Control ) == System.Windows.Forms.Keys.Control ) &&
				this.IsDiscontiguousAllowed )
			{
				control = true;
			}

			// if we're in reset mode then do not allow the selection change
			//
			if ( ( shift || control ) && 
				!this.SelectionManager.IsItemSelectableWithCurrentSelection( item ) )
			{
				return false;
			}

			// setup for PreDrag state
			//
			this.xPos = msginfo.X;
			this.yPos = msginfo.Y;
			this.item = item;
			this.select = true;

			// Use try catch around the capture since we don't see why
			// it should fail anymore
			try
			{
				// A failure to capture is only traced, and selection continues.
				this.SelectionManager.GetControl().Capture = true;
			}
			catch ( Exception e )
			{
                Act.Shared.Diagnostics.Trace.WriteLine(e, Infragistics.Win.Utilities.TraceCategoryGrid, TraceLevel.Info);
			}

			// allow the ActivateItem to veto the select
			bool eventCancelled = this.SelectionManager.ActivateItem(item);

			if (eventCancelled)
			{
				return false;
			}

			// Selected, unselectable or forced items are candidates for dragging; all other items
			// go straight to extended selection.
			if ( item.IsSelected || !item.IsSelectable || forceDrag )
			{
				if ( item.IsDraggable )
				{
					this.SetState( SelectState.PreDrag );
				}
				else
				{
					if ( !control )
					{
						// A non-draggable item held for 750 ms without moving fires
						// DragTimerFired. Moving past the threshold first stops that timer.
						this.SetState( SelectState.PotentialPreDrag );
						// The timer is synchronized with the control, so DragTimerFired
						// runs on the UI thread.
						this.dragTimer = new System.Timers.Timer();
						this.dragTimer.SynchronizingObject = this.SelectionManager.GetControl();
						this.dragTimer.Elapsed += new System.Timers.ElapsedEventHandler( this.DragTimerFired );
						this.dragTimer.Interval = 750;
						this.selectionDragEventCancelled = false;
						this.dragTimer.Start();
					}
					else
					{
						this.SetState( SelectState.ExtSelect );
					}
				}

				if ( (shift) && ( ( this.state == SelectState.PreDrag ) || ( this.state == SelectState.PotentialPreDrag ) ) )
				{
					// clear the selection
					this.SelectionManager.ClearInitialSelection();

						// we found a new item, so select it (and everything else in between the last activated item)
					if (control)
					{
						this.SelectionManager.SetInitialSelection( item );

						// select or deselect the range
						//
						this.select = this.SelectionManager.GetPivotItem(item).IsSelected;
						if ( this.select )
						{
							this.SelectionManager.SelectRange(item, false);
						}
						else
						{
							this.SelectionManager.UnselectRange(item, false);
						}
					}
					else
					{
						// select all the rows between the pivot item and the current item
						//
						this.SelectionManager.SelectRange(item, true);
					}

					return false;	// will only get focus if selection is allowed
				}

				} // end if adjusting current selection
				else
			{
				// if item is not selected, then switch to extended select mode
				//
				this.SetState( SelectState.ExtSelect ) ;
			}

			// otherwise, set the pivot item, because a shift-click may occur
			//
			this.SelectionManager.SetPivotItem(item, shift );

			// if this element is draggable and already selected, it will be dragged instead
			if ( item.IsSelected && item.IsDraggable )
			{
				// Control-clicking a selected draggable item marks it for deselection. The change
				// happens on mouse up if no drag starts.
				if ( control )
				{
					this.select = false;
				}

				return false;
			}

			// if control key is held, then switch to CtlClick mode, and potentially switch to Drag mode
			//
			if ( control )
			{
				// With forceDrag the state stays PreDrag or PotentialPreDrag, so a drag can still
				// start.
				if ( !forceDrag )
				this.SetState( SelectState.CtlClick );

				// check the pivot item and see if the item has been selected or not.
				// Toggle the select flag accordingly
				//
				if ( !shift )
				{
					// if current item has not been selected, then select it
					//
					this.select = !item.IsSelected;
				}
				else
				{
					// if current item has not been selected, then select it
					//
					this.select = this.SelectionManager.GetPivotItem(item).IsSelected;
				}
			}
			else
			{
				// if current item is selected, and no control key is held, then don't need to do anything.
				//
				if ( item.IsSelected )
				{
					// A plain click on an already selected item keeps the selection until mouse
					// up. This lets a multi-item selection be dragged.
					return false;
				}
			}

			this.SelectionManager.ClearInitialSelection();

			if (control)
			{
				this.SelectionManager.SetInitialSelection( item );
			}

			// ok, we have a new selection, so adjust accordingly
			//
			if ( shift )
			{
				if ( control )
				{
					// select og unselect them this.select is up to date through the == if above
					//
					if ( this.select )
					{
						this.SelectionManager.SelectRange(item, false);
					}
					else
					{
						this.SelectionManager.UnselectRange(item, false);
					}
				}
				else
				{
					// select all the rows
					//
					this.SelectionManager.SelectRange(item, true);
				}
			}
			else
			{
				if ( control )
				{
					// select the user's specific item, don't mark it as the
					// active row
					if ( this.select )
					{
						this.SelectionManager.SelectItem(item, false);
					}
					else
					{
						this.SelectionManager.UnselectItem(item, false);
					}
				}
				else
				{
					// select the user's specific item, and mark it as the active row
					//
					this.SelectionManager.SelectItem(item, true);
				}
			}

			// Don't allow the selection to change if the MaxSelectedItems limit is exceeded.
			//
			if ( this.select && this.SelectionManager.IsMaxSelectedItemsExceeded( item ) )
				return false;

			// True only when the selection changed and stayed within the maximum.
			return true;
		}

		/// <summary>
		/// This timer is called if the user holds the mouse down on an item which is not draggable,
		/// but either is already selected or is unselectable.
		/// </summary>
		internal void DragTimerFired( object sender, ElapsedEventArgs e )
		{
			// Let the selection manager know we are dragging
			if(this.SelectionManager.OnDragStart(this.item, new Point(this.xPos, this.yPos)))
			{
				// If the manager accepts the drag, OnMouseMove falls back to extended selection.
				// If it refuses, the next move releases capture instead.
				selectionDragEventCancelled = true;
			}
			else
			{
				this.isInManualDragMode = true;
			}
			this.dragTimer.Stop( );
		}
		#endregion OnMouseDown
		
		#region OnMouseUp
		/// <summary>
		/// Called when the mouse button is released on the underlying 
		/// control.
		/// </summary>
		/// <param name="item">SelectableItem under the mouse.</param>
		/// <param name="msginfo">Additional information about the mouse up message.</param>
		/// <returns>True if the message was handled, otherwise false.</returns>
		public virtual bool OnMouseUp (Infragistics.Shared.ISelectableItem item, 
			ref MouseMessageInfo msginfo)
		{
			// Turn off the timer, the user may have released the mouse within the certain time period
			// that allows us to force a drag and fire a click instead.
			if ( this.dragTimer != null )			
				this.dragTimer.Stop();

			// Scroll timers never outlive the button press.
			this.KillHorizontalScrollTimer();		
			this.KillVerticalScrollTimer();

			if (this.inDragMode)
			{
				this.SelectionManager.OnDragEnd ( false );
				this.inDragMode = false;
				this.SelectionManager.GetControl().Capture = false;
				return true;
			}

			this.ignoreNextMouseMove = false;

			// States other than PreDrag and PotentialPreDrag finish at mouse up with no further
			// selection change.
			if ( this.state != SelectState.PreDrag )
			{
				if ( this.state != SelectState.PotentialPreDrag )
				{
					this.SelectionManager.GetControl().Capture = false;
					this.SetState( SelectState.ExtSelect );

					return false;
				}
			}

			// we know that it's a click on a previously selected item in pre drag, so terminate the
			// drag and do a selection

			this.SelectionManager.GetControl().Capture = false;

			// Let the row collection translate the item.
			//
			this.SelectionManager.TranslateItem( ref item );

			// We truly have a next-state item
			//
			// The items must be of the same type. When the column dragging code exits the
			// message loop because the user moved the mouse well outside of the grid, and the
			// loop is resumed after the user moves the mouse inside the grid area, a Click
			// message is generated with that point which may be in empty space in the
			// horizontal scrollbar. In that case the item would describe the scrollbar area.
			if ( item == null || item.GetType() != this.item.GetType() )
			{
				return false;
			}

			// short circuit for states other than PreDrag
			if ( this.state != SelectState.PreDrag && this.state != SelectState.PotentialPreDrag )
			{
				return false;
			}

			this.SelectionManager.SetPivotItem(item, false);

			bool control = false;
			if ( ( ( Control.ModifierKeys & System.Windows.Forms.Keys.Control ) == System.Windows.Forms.Keys.Control ) &&
				this.IsDiscontiguousAllowed )
			{
				control = true;
			}

			// ok, we have a new selection, so adjust accordingly
			//
			if ( control )
			{
				// this.select was toggled during OnMouseDown. Thus use it to determine whether
				// the item needs to be selected or unselected
				if ( this.select )
				{
					this.SelectionManager.SelectItem(item, false);
				}
				else
				{
					this.SelectionManager.UnselectItem(item, false);
				}
			}
			else
			{
				// select the user's specific item, and mark it as the active row
				//
				this.SelectionManager.SelectItem(item, true);
			}

			return true;
		}
		#endregion // OnMouseUp

		#region OnMouseMove
		/// <summary>
		/// Called when the mouse moves over the underlying control.
		/// </summary>
		/// <param name="item">SelectableItem under the mouse.</param>
		/// <param name="msginfo">Additional information about the mouse up message.</param>
		public virtual void OnMouseMove (Infragistics.Shared.ISelectableItem item, 
			ref MouseMessageInfo msginfo)
		{
			if ( this.inDragMode )
			{
				this.DragMove( msginfo );			
				return;
			}

			bool startDrag = false;

			// Once the drag timer has fired and the manager refused the drag, the gesture is
			// abandoned.
			if ( this.state == SelectState.PotentialPreDrag && this.isInManualDragMode)
			{
				// Let go of the mouse and reset the state
				this.SelectionManager.GetControl().Capture = false;
				this.SetState( SelectState.ExtSelect );

				return;
			}

			if ( this.state == SelectState.PreDrag || this.state == SelectState.PotentialPreDrag )
			{
				// Check drag threshold using horizontal and vertical thresholds
				// separately.
				//
				if ( this.ShouldStartDrag ( msginfo.X, msginfo.Y ) )
				{
					if ( this.state == SelectState.PreDrag )
					{
						this.DragStart();

						this.SetState( SelectState.ExtSelect );

						return;
					}
					else
					{
						startDrag = true;
						// Moving past the threshold beats the 750 ms timer, and the item becomes a
						// range selection instead.
						this.dragTimer.Stop( );
					}
				}
			}

			// Create the point object and pass it to other methods to avoid
			// creating additional objects.
			//
			System.Drawing.Point point = new Point( msginfo.X, msginfo.Y );

			// If this message came from a WM_CAPTURECHANGED, then we are here
			// because of a MouseMove with no mouse button down. Thus, we need
			// to kill the timers.
			if (!this.IsLeftButtonDown() )
			{
				this.KillHorizontalScrollTimer();
				this.KillVerticalScrollTimer();
			}
			else
			{
				this.ManageTimers( point );
			}

			// did we get a MouseMove without a left button down ? if so, then do nothing
			if ( this.ignoreNextMouseMove || !this.IsLeftButtonDown() )
			{
				this.ignoreNextMouseMove = false;
				return;
			}

			// ItemNearestPoint with the current item as a hint keeps the range extending while the
			// cursor is outside the items.
			item = this.SelectionManager.ItemNearestPoint( point, this.item );
			this.SelectionManager.TranslateItem( ref item );

			if ( this.state == SelectState.PotentialPreDrag && ( this.selectionDragEventCancelled || startDrag ) )
			{
				// reset state and continue so we can revert to extened selection.
				this.SetState( SelectState.ExtSelect );
			} 
			else if ( item == null || (object)item == (object)this.item )
			{
				return;
			}

			this.item = item;

			bool eventCancelled = this.SelectionManager.ActivateItem(item);

			if (eventCancelled)
			{
				return;
			}

			bool control = false;
			if ( ( ( Control.ModifierKeys & System.Windows.Forms.Keys.Control ) == System.Windows.Forms.Keys.Control ) &&
				this.IsDiscontiguousAllowed )
			{
				control = true;
			}

			if ( control )
			{
				if ( this.select )
				{
					this.SelectionManager.SelectRange(item, false);
				}
				else
				{
					this.SelectionManager.UnselectRange(item, false);
				}
			}
			else
			{
				// Without Control, the range from the pivot to this item replaces the previous
				// selection.
				this.SelectionManager.SelectRange(item, true);
			}

			// Don't allow the selection to change if the MaxSelectedItems limit is exceeded.
			//
			if ( this.select )
				this.SelectionManager.IsMaxSelectedItemsExceeded( item );

			// if we got here, then we should ignore mouse-moves after the scrolling method.
			this.ignoreNextMouseMove = true;
		}
		#endregion // OnMouseMove

		#region ProcessKeyBoardItem
        /// <summary>
        /// Called for each keyboard mouse message.
        /// </summary>
        /// <param name="item">Item selected.</param>
        /// <param name="shift">Flag indicating whether Shift key is down.</param>
        /// <param name="control">Flag indicating whether Control key is down.</param>
        /// <returns>True if the message was handled, otherwise false.</returns>
        public override bool ProcessKeyBoardItem (Infragistics.Shared.ISelectableItem item, bool shift, bool control)
        {
			return this.ProcessKeyBoardItem ( item, shift, control, false );
        }
		#endregion

        #region ProcessKeyBoardItem (With Toggle flag)
        /// <summary>
        /// Called for each keyboard mouse message.
        /// </summary>
        /// <param name="item">Item selected.</param>
        /// <param name="shift">Flag indicating whether Shift key is down.</param>
        /// <param name="control">Flag indicating whether Control key is down.</param>
		/// <param name="forceToggle">If true then toggles the selected state of the item if the ctrl is pressed</param>
		/// <returns>True if the message was handled, otherwise false.</returns>
		public override bool ProcessKeyBoardItem (Infragistics.Shared.ISelectableItem item, bool shift, bool control, bool forceToggle)
		{
			bool ctrlDown = control;
			// get modifier key states
			//
			bool shiftDown = shift;
			// forceToggle acts like Control, but only where discontiguous selection is allowed.
			bool ctlDown = ( ctrlDown || forceToggle ) && this.IsDiscontiguousAllowed;

			// if we're in reset mode then do not allow the selection change
			//
			if ( shiftDown && 
				!this.SelectionManager.IsItemSelectableWithCurrentSelection( item ) )
			{
				return false;
			}

			// allow the ActivateItem to veto the select
			if (this.SelectionManager.ActivateItem(item))
				return false;

			// navigating with only the control key down doesn't change the selection
			if ( !shiftDown && ctlDown && !forceToggle )
				return true;

			this.item = item;
			this.select = true;

			this.SetState( SelectState.ExtSelect );

			// set the pivot item, because a shift-click may occur
			//
			this.SelectionManager.SetPivotItem(item, shiftDown );

			// ctlDown is always false inside this block, so only the non-toggle path reaches it,
			// and it never returns.
			if ( !ctlDown && item.IsSelected && item.IsDraggable )
			{
				if ( ctlDown )
				{
					this.select = false;
				}
		
				if ( forceToggle || ctlDown )
				{
					return false;
				}
			}

			// if control key is held, then switch to CtlClick mode, and potentially switch to Drag mode
			//
			if ( ctlDown )
			{
				this.SetState( SelectState.CtlClick );

				if ( shiftDown )
				{
					this.select = this.SelectionManager.GetPivotItem(item).IsSelected;
				}
				else
				{
					this.select = !item.IsSelected;
				}
			}

			// Don't allow the selection to change if the MaxSelectedItems limit is exceeded.
			// Return since it will look to the user as though there is no change.
			//
			if ( this.select && ctlDown && this.SelectionManager.IsMaxSelectedItemsExceeded( item ) )
				return false;

			// ok, we have a new selection, so adjust accordingly
			//
			if ( !ctlDown )
			{
				this.SelectionManager.ClearInitialSelection();
			}

			if ( ctlDown && !shiftDown )
			{
				this.SelectionManager.SetInitialSelection( item );
			}

			if ( shiftDown )
			{
				if ( ctlDown )
				{
					// Repeat the snaking the selection when the user has done so in the
					// last mouse down or key down
					//
					this.SelectionManager.EnterSnakingMode( item );

					// select og unselect them thisselect is up to date through the == if above
					//
					if ( this.select )
					{
						this.SelectionManager.SelectRange(item, false);
					}
					else
					{
						this.SelectionManager.UnselectRange(item, false);
					}
				}
				else
				{
					// select all the rows
					//
					this.SelectionManager.SelectRange(item, true);
				}
			}
			else
			{
				if ( ctlDown )
				{
					// select the user's specific item, don't mark it as the
					// active row
					//
					if ( this.select )
					{
						this.SelectionManager.SelectItem(item, false);
					}
					else
					{
						this.SelectionManager.UnselectItem(item, false);
					}
				}
				else
				{
					// select the user's specific item, and mark it as the active row
					//
					this.SelectionManager.SelectItem(item, true);
				}
			}

			// Don't allow the selection to change if the MaxSelectedItems limit is exceeded.
			//
			if ( this.select && this.SelectionManager.IsMaxSelectedItemsExceeded( item ) )
				return false;

			return true;
		}
		#endregion

		#region Private vars
		/// <summary>
		/// Created on each PotentialPreDrag mouse down. Its Elapsed handler is attached each time.
		/// </summary>
		private System.Timers.Timer dragTimer;
		private bool isInManualDragMode = false;
		private bool selectionDragEventCancelled = false;

		/// <summary>
		/// true if items are being selected, false if they are being unselected
		/// </summary>
		protected bool select = true;
		#endregion
	}
}
