#region Using directives
using System;
using Infragistics.Shared;
using System.Windows.Forms;
using Infragistics.Shared.Serialization;
using System.Diagnostics;

using SelectState = Infragistics.Win.SelectionStrategyBase.SelectState;

#endregion	//Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// SelectionStrategyNone
	/// </summary>
	public class SelectionStrategyNone : SelectionStrategyBase
	{
		/// <summary>
		/// Initializes a new <see cref="SelectionStrategyNone"/> instance.
		/// </summary>
		/// <param name="selectionManager"></param>
		public SelectionStrategyNone( ISelectionManager selectionManager ) : base( selectionManager ) {}

		/// <summary>
		/// OnMouseMessage
		/// </summary>
		/// <param name="item"></param>
		/// <param name="msginfo"></param>
		/// <returns></returns>
		public override bool OnMouseMessage( ISelectableItem item, ref MouseMessageInfo msginfo ) 
		{
			// Mouse messages are routed by type; only a press can report that the message was
			// handled, up and move always return false.
			if ( MouseMessageType.Down == msginfo.MouseMessageType )
				return this.OnMouseDown( item, ref msginfo );

			if ( MouseMessageType.Up == msginfo.MouseMessageType )
			{
				// A release always ends any drag and releases capture, even when no drag was
				// started, before the selection manager sees the mouse up.
				this.SelectionManager.OnDragEnd( false );
				this.inDragMode = false;
				this.SelectionManager.GetControl().Capture = false;
				this.SelectionManager.OnMouseUp( ref msginfo );
			}

			if ( MouseMessageType.Move == msginfo.MouseMessageType )
				this.OnMouseMove( item, ref msginfo );

			return false;
		}

		/// <summary>
		/// ProcessKeyBoardItem
		/// </summary>
		/// <param name="item"></param>
		/// <param name="shift"></param>
		/// <param name="control"></param>
		/// <param name="forceToggle"></param>
		/// <returns></returns>
		public override bool ProcessKeyBoardItem( ISelectableItem item, bool shift, bool control, bool forceToggle )
		{
            // This strategy never selects, so a forced toggle has nothing to change and the key is
            // left unhandled.
            if (forceToggle)
            {
                return false;
            }

			return this.ProcessKeyBoardItem( item, shift, control );
		}

		/// <summary>
		/// ProcessKeyBoardItem
		/// </summary>
		/// <param name="item"></param>
		/// <param name="shift"></param>
		/// <param name="control"></param>
		/// <returns></returns>
		public override bool ProcessKeyBoardItem( ISelectableItem item, bool shift, bool control )
		{
			// A true result from ActivateItem means activation did not go through, so the key is
			// reported as unhandled and the current item is kept.
			bool value = this.SelectionManager.ActivateItem( item );
			if ( value )
				return false;

			this.item = item;

			return true;
		}

		/// <summary>
		/// OnMouseDown
		/// </summary>
		/// <param name="item"></param>
		/// <param name="msginfo"></param>
		/// <returns></returns>
		public virtual bool OnMouseDown( ISelectableItem item, ref MouseMessageInfo msginfo )
		{
			// The press position is the origin that ShouldStartDrag measures against on later
			// moves.
			this.xPos = msginfo.X;
			this.yPos = msginfo.Y;

            if (this.IsLeftButtonDown())
            {
				// Capture is taken only for the left button so moves outside the control still
				// reach the drag check; a capture failure is traced and ignored.
				this.ignoreNextMouseMove = false;
				try
				{
					this.SelectionManager.GetControl().Capture = true;
				}
				catch( Exception e )
				{
					Act.Shared.Diagnostics.Trace.WriteLine( e, Act.Shared.Diagnostics.TraceCategory.ControlsMessages, System.Diagnostics.TraceLevel.Info );
				}
			}

            bool value = this.SelectionManager.ActivateItem( item );
			if ( value )
				return false;

			this.item = item;

			return true;
		}

		/// <summary>
		/// OnMouseMove
		/// </summary>
		/// <param name="item"></param>
		/// <param name="msginfo"></param>
		public virtual void OnMouseMove( ISelectableItem item, ref MouseMessageInfo msginfo )
		{
			// Once dragging, every move goes to the drag and no drag start is checked again.
			if ( this.inDragMode )
			{
				this.DragMove( msginfo );
				return;
			}

			// see if we should start a drag
			// don't need to update the selection if we got to this point because theres nothing for us to update
			if ( this.ShouldStartDrag( msginfo.X, msginfo.Y ) )
				this.DragStart();
		}
	}
}
