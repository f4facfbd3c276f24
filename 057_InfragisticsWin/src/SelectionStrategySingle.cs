#region Using directives
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using SelectState = Infragistics.Win.SelectionStrategyBase.SelectState;

#endregion	//Using directives
namespace Infragistics.Win
{
	/// <summary>
	/// Implementation of the Single-Select strategy
	/// </summary>
	public class SelectionStrategySingle : SelectionStrategyBase
	{
		/// <summary>
		/// Initializes a new <see cref="SelectionStrategySingle"/> instance.
		/// </summary>
		/// <param name="selectionManager"></param>
		public SelectionStrategySingle( ISelectionManager selectionManager ) : base( selectionManager ) {}

		/// <summary>
		/// Returns true
		/// </summary>
		public override bool IsSingleSelect { get { return true; } }

		/// <summary>
		/// Process keyboard navigation
		/// </summary>
		/// <param name="item">Newly activated item</param>
		/// <param name="shift">shift key is pressed</param>
		/// <param name="control">control key is pressed</param>
		/// <param name="forceToggle">toggle select state of acitvated item</param>
		/// <returns></returns>
		public override bool ProcessKeyBoardItem( ISelectableItem item, bool shift, bool control, bool forceToggle )
		{
            // Single selection has no toggle: a forced toggle is left unhandled rather than
            // deselecting the only selected item.
            if (forceToggle)
            {
                return false;
            }

			return this.ProcessKeyBoardItem( item, shift, control );
		}

		/// <summary>
		/// Process keyboard navigation
		/// </summary>
		/// <param name="item">Newly activated item</param>
		/// <param name="shift">shift key is pressed</param>
		/// <param name="control">control key is pressed</param>
		/// <returns></returns>
		public override bool ProcessKeyBoardItem( ISelectableItem item, bool shift, bool control )
		{
			// The item is remembered before activation, so it becomes current even when activation
			// fails.
			this.item = item;

			bool value = this.SelectionManager.ActivateItem( item );
			if ( value )
				return false;

            this.SetState(SelectState.SingleSelect);

			// An item that is already selected is not selected again, which avoids a redundant
			// selection change.
			if ( item.IsSelected )
				return true;

			this.SelectionManager.SelectItem( item, true );

			return true;
		}

		/// <summary>
		/// OnMouseMessage
		/// </summary>
		/// <param name="item"></param>
		/// <param name="msginfo"></param>
		/// <returns></returns>
		public override bool OnMouseMessage( ISelectableItem item, ref MouseMessageInfo msginfo ) 
		{
			if ( MouseMessageType.Down == msginfo.MouseMessageType )
				return this.OnMouseDown( item, ref msginfo );

			if ( MouseMessageType.Up == msginfo.MouseMessageType )
			{
				// Unlike the no-selection strategy, the drag end is raised only when a drag
				// actually started.
				if ( this.inDragMode )
				{
					this.SelectionManager.OnDragEnd( false );
					this.inDragMode = false;
				}
				this.SelectionManager.GetControl().Capture = false;
				this.SelectionManager.OnMouseUp( ref msginfo );
			}

			if ( MouseMessageType.Move == msginfo.MouseMessageType )
				this.OnMouseMove( item, ref msginfo );

			return false;
		}

		/// <summary>
		/// OnMouseDown
		/// </summary>
		/// <param name="item"></param>
		/// <param name="msginfo"></param>
		/// <returns></returns>
		public virtual bool OnMouseDown( ISelectableItem item, ref MouseMessageInfo msginfo )
		{
			return this.OnMouseDown( item, ref msginfo, false );
		}

		/// <summary>
		/// OnMouseDown
		/// </summary>
		/// <param name="item"></param>
		/// <param name="msginfo"></param>
		/// <param name="forceDrag"></param>
		/// <returns></returns>
		public virtual bool OnMouseDown( ISelectableItem item, ref MouseMessageInfo msginfo, bool forceDrag )
		{
			this.xPos = msginfo.X;
			this.yPos = msginfo.Y;

			// The pressed item becomes the anchor that move handling compares against and that
			// SelectItemAtPoint replaces.
			this.item = item;

			try
			{
				this.SelectionManager.GetControl().Capture = true;
			}
			catch( Exception e )
			{
				Act.Shared.Diagnostics.Trace.WriteLine( e, Act.Shared.Diagnostics.TraceCategory.ControlsMessages, System.Diagnostics.TraceLevel.Info );
			}

			bool value = this.SelectionManager.ActivateItem( item );
			if ( value )
				return false;

            // Pressing an already selected item does not reselect it; it arms a drag when
            // draggable, otherwise an edit on release.
            if ( item.IsSelected )
			{
                if ( item.IsDraggable )
                    SetState( SelectState.PreDrag );
                else                    
                    SetState( SelectState.PreEdit );

				return true;
			}

			// Setting the state before SelectItem means a failed selection still leaves the
			// strategy in single-select mode.
			this.SetState( SelectState.SingleSelect );

			this.SelectionManager.SelectItem( item, true );

			// With forceDrag a newly selected draggable item can be dragged in the same press,
			// without a second click.
			if ( forceDrag && item.IsDraggable )
				this.SetState( SelectState.PreDrag );
			
			return true;
		}

		/// <summary>
		/// OnMouseMove
		/// </summary>
		/// <param name="e"></param>
		public virtual void OnMouseMove( MouseEventArgs e )
		{
			if ( SelectState.PreDrag == this.state
				&& this.ShouldStartDrag( e.X, e.Y ) )
				this.DragStart();		

			return;						
		}

		/// <summary>
		/// OnMouseMove
		/// </summary>
		/// <param name="item"></param>
		/// <param name="msginfo"></param>
		public virtual void OnMouseMove( ISelectableItem item, ref MouseMessageInfo msginfo )
		{
            if (this.inDragMode)
            {
                this.DragMove(msginfo);
                return;
            }
            
            // Moving within the current item changes nothing, so neither the drag check nor
            // reselection runs.
            if (object.ReferenceEquals(item,this.item))
				return;

			if ( SelectState.PreDrag == this.state
				&& this.ShouldStartDrag( msginfo.X, msginfo.Y) )
				this.DragStart();
			else
			{
				// Scroll timers are managed from the pointer so dragging past an edge can scroll
				// while selection follows.
				Point point = new Point( msginfo.X, msginfo.Y );
				this.ManageTimers( point );
				this.SelectItemAtPoint( point );
			}
		}

		/// <summary>
		/// SelectItemAtPoint
		/// </summary>
		/// <param name="point"></param>
		protected virtual void SelectItemAtPoint( Point point )
		{
			// A move without the left button, or one flagged to be skipped, clears the flag and
			// stops scrolling instead of selecting.
			if ( this.ignoreNextMouseMove || !this.IsLeftButtonDown() )
			{
				this.ignoreNextMouseMove = false;

				this.KillHorizontalScrollTimer();
				this.KillVerticalScrollTimer();

				return;
			}

			ISelectableItem otherItem = this.SelectionManager.ItemNearestPoint( point, this.item );

			// Only a different item of the same runtime type can take the selection, so dragging
			// never hops to a different item type.
			if ( otherItem == null 
				|| otherItem == this.item 
				|| otherItem.GetType() != this.item.GetType() )
				return;

			bool value = this.SelectionManager.SelectItem( otherItem, true );

			// As with ActivateItem, a false result is success, and only then does the anchor move
			// to the new item.
			if ( !value )
				this.item = otherItem;
		}

        /// <summary>
        /// OnMouseUp
        /// </summary>
        /// <param name="e"></param>
        public virtual bool OnMouseUp(MouseEventArgs e)
        {
            this.SelectionManager.OnDragEnd(false);
            this.inDragMode = false;
            this.SelectionManager.GetControl().Capture = false;

			return false;
        }	
	}

	#region SelectionStrategySingleDragAlways
	/// <summary>
	/// Single Selection Strategy that Always performs Drag-n-Drop operation
	/// </summary>
	public class SelectionStrategySingleAutoDrag : SelectionStrategySingle
	{
		/// <summary>
		/// Initializes a new <see cref="SelectionStrategySingleAutoDrag"/> instance.
		/// </summary>
		/// <param name="selectionManager"></param>
		public SelectionStrategySingleAutoDrag( ISelectionManager selectionManager ) : base( selectionManager ) {}
	
		/// <summary>
		/// OnMouseDown
		/// </summary>
		/// <param name="item"></param>
		/// <param name="msginfo"></param>
		/// <returns></returns>
		public override bool OnMouseDown( ISelectableItem item, ref MouseMessageInfo msginfo )
		{
			// Every press goes through forceDrag, so selecting a draggable item always prepares a
			// drag.
			return this.OnMouseDown( item, ref msginfo, true );
		}	
	}	
	
	#endregion	// SelectionStrategySingleDragAlways
}
