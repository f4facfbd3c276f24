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
	/// Abstract base class for implementing a selection strategy.
	/// </summary>
	/// <seealso cref="ISelectionStrategy"/>
	public abstract class SelectionStrategyBase : ISelectionStrategy
	{
		#region Base Class Overrides

		/// <summary>
		/// Called for each mouse message.
		/// </summary>
		/// <param name="item">The item, if any, under the mouse.</param>
		/// <param name="msginfo">Additional information about the mouse message.</param>
		/// <returns>True if the message was handled, otherwise false.</returns>
		public abstract bool OnMouseMessage       (Shared.ISelectableItem item, 
			ref MouseMessageInfo msginfo);


		/// <summary>
		/// Called for each keyboard mouse message.
		/// </summary>
		/// <param name="item">Item selected.</param>
		/// <param name="shift">Flag indicating whether Shift key is down.</param>
		/// <param name="control">Flag indicating whether Control key is down.</param>
		/// <returns>True if the message was handled, otherwise false.</returns>
		public abstract bool ProcessKeyBoardItem  (Shared.ISelectableItem item, bool shift, bool control);


		/// <summary>
		/// Called for each keyboard mouse message.
		/// </summary>
		/// <param name="item">Item selected.</param>
		/// <param name="shift">Flag indicating whether Shift key is down.</param>
		/// <param name="control">Flag indicating whether Control key is down.</param>
		/// <param name="forceToggle">If true then toggles the selected state of the item if the ctrl is pressed</param>
		/// <returns>True if the message was handled, otherwise false.</returns>
		public abstract bool ProcessKeyBoardItem  (Shared.ISelectableItem item, bool shift, bool control, bool forceToggle);

		/// <summary>
		/// Returns true if given row can be navigated to when user is navigating
		/// using keyboard.
		/// </summary>
		/// <param name="selectableItem"></param>
		/// <param name="shiftKeyDown"></param>
		/// <param name="ctlKeyDown"></param>
		/// <returns></returns>
		public virtual bool CanItemBeNavigatedTo( Infragistics.Shared.ISelectableItem selectableItem, bool shiftKeyDown, bool ctlKeyDown )
		{
			// By default, navigation depends only on the item's tab stop flag.
			return selectableItem.IsTabStop;
		}
		#endregion
        
		internal bool IsLeftButtonDown () 
		{
			if ( ( Control.MouseButtons & MouseButtons.Left ) == MouseButtons.Left )
				return true;

			return false;
		}

		internal void DragStart ()
		{
			if ( this.SelectionManager != null && this.item != null )
			{
				// The drag starts from the position recorded at mouse down, not from the current
				// position.
				bool retVal = this.SelectionManager.OnDragStart ( this.item, new System.Drawing.Point(this.xPos, this.yPos) );

				if ( retVal )
				{
					this.inDragMode = true;
				}
				else
                {
                    // Release mouse capture if drag was cancelled
					this.SelectionManager.GetControl().Capture = false;
				}
			}
		}

		internal void DragMove ( MouseMessageInfo msgInfo )
		{
			if (this.SelectionManager != null)
			{
				// Edge scrolling timers are updated before the manager sees the move.
				this.ManageTimers( new Point( msgInfo.X, msgInfo.Y ) );
				this.SelectionManager.OnDragMove ( ref msgInfo );
			}
		}

		/// <summary>
		/// Sets the state of the strategy.
		/// </summary>
		protected void SetState ( SelectState state )
		{
			this.state = state;
		}

		/// <summary>
		/// Determines whether a drag should start based on the initial and specified coordinates
		/// </summary>
		/// <param name="xPos">current x location of the mouse</param>
		/// <param name="yPos">current y location of the mouse</param>
		/// <returns>true if the drag threshold is exceeded vertically or horizontally; otherwise false</returns>
		protected virtual bool ShouldStartDrag ( int xPos, int yPos )
		{
			// Each axis is compared separately. Moving more than 3 pixels on either axis starts a
			// drag; for example, a move of (4,0) starts one and (3,3) does not.
			if ( System.Math.Abs( xPos - this.xPos) > dragThreshold || System.Math.Abs(yPos - this.yPos) > dragThreshold )
				return true;
			
			return false;
		}

		#region Protected Constructor

		/// <summary>
		/// Protected constructor to prevent public creation.
		/// </summary>
		protected SelectionStrategyBase (ISelectionManager selectionManager)
		{
			if (selectionManager == null)
			{
				throw new System.NullReferenceException (SR.GetString("LE_Exception_92"));
			}
        
			this.selectionManager = selectionManager;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Returns the ISelectionManager that is managing this strategy.
		/// </summary>
		public virtual ISelectionManager SelectionManager
		{
			get
			{
				return this.selectionManager;
			}
		}
		#endregion

		#region OnCancelMode

		/// <summary>
		/// Called when the containing control receives a cancel mode message to abort any 
		/// user interaction initiated on the mouse down.
		/// </summary>
		public virtual void OnCancelMode () 
		{
			// An aborted drag ends with cancel set to true and releases capture. Scroll timers are
			// stopped in every case.
			if ( this.inDragMode )
			{
				this.SelectionManager.OnDragEnd ( true );
				this.inDragMode = false;

				// Release mouse capture when drag is aborted.
				//
				this.SelectionManager.GetControl( ).Capture = false;
			}

			this.KillHorizontalScrollTimer();		
			this.KillVerticalScrollTimer();		
		}
		#endregion OnCancelMode

		#region IsMultiSelect
		/// <summary>
		/// Returns true if multiple items can be selected.
		/// </summary>
		public virtual bool IsMultiSelect
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region IsSingleSelect
		/// <summary>
		/// Returns true if only one items can be selected at a 
		/// time.
		/// </summary>
		public virtual bool IsSingleSelect
		{
			get
			{
				return false;
			}
		}
		#endregion

        #region Scrolling

        #region SetVerticalScrollTimer
        /// <summary>
        /// Creates a new timer for scrolling vertically.  If the timer already exists 
		/// ands is enabled with a different interval or is not disabled, the timer will 
		/// be disabled first.
        /// </summary>
        /// <param name="nInterval">The interval for the timer.</param>
        protected void SetVerticalScrollTimer(int nInterval) 
        {
            if (this.VerticalScrollTimer == null) 
            {
				this.VerticalScrollTimer = Utilities.CreateTimer ();
				this.VerticalScrollTimer.Tick += new System.EventHandler (this.VerticalScrollTimer_Tick);
            }

            // The timer is restarted only when the interval changes or it is stopped, so repeated
            // moves at the same edge do not reset its phase.
            if (nInterval != this.VerticalScrollTimer.Interval || !this.VerticalScrollTimer.Enabled) 
            {
                this.KillVerticalScrollTimer ();
                this.VerticalScrollTimer.Interval = nInterval;
                this.VerticalScrollTimer.Start();
            }
        }
        #endregion // SetVerticalScrollTimer

        #region VerticalScrollTimer_Tick
        /// <summary>
        /// Called when the vertical scrolling timer expires.
        /// </summary>
        protected void VerticalScrollTimer_Tick(object sender, System.EventArgs e) 
        {
            if ( this.selectionManager != null && this.VerticalScrollTimer != null )
        {
            // The timer is stopped before each scroll, making it one-shot. It runs again only if
            // the next synthetic move calls ManageTimers.
            this.VerticalScrollTimer.Stop();

                this.selectionManager.DoDragScrollVertical( this.VerticalScrollTimer.Interval );
			}
			else
			{
				this.KillVerticalScrollTimer( );
				return;
			}

			// Process a mouse move so that the selection follows the vertical 
			// scrolling during the drag.
			// 
			if ( null != this.selectionManager )
			{
				Control control = this.selectionManager.GetControl( );
				if ( null == control || control.IsDisposed )
					return;

				System.Drawing.Point pointInControl = control.PointToClient( Control.MousePosition );
				MouseMessageInfo msgInfo = new MouseMessageInfo( Control.MouseButtons, MouseMessageType.Move, pointInControl.X, pointInControl.Y );

			    // A synthetic move at the current cursor lets the selection extend over rows just
			    // scrolled in, and it re-arms the timer if the cursor is still near the edge.
			    this.OnMouseMessage( null, ref msgInfo );
			}
        }
        #endregion // VerticalScrollTimer_Tick

        #region KillVerticalScrollTimer
        /// <summary>
        /// Disables the vertical scroll timer if it exists.
        /// </summary>
        protected void KillVerticalScrollTimer() 
        {
            if (this.VerticalScrollTimer != null) 
			{
				this.VerticalScrollTimer.Stop( );
			}
        }
        #endregion // KillVerticalScrollTimer

        #region SetHorizontalScrollTimer
        /// <summary>
        /// Creates a new timer for scrolling horizontally.  If the timer already exists 
		/// ands is enabled with a different interval or is not disabled, the timer will 
		/// be disabled first.
        /// </summary>
        /// <param name="nInterval">The interval for the timer.</param>
        protected void SetHorizontalScrollTimer(int nInterval) 
        {
            if (this.HorizontalScrollTimer == null) 
            {
				this.HorizontalScrollTimer = Utilities.CreateTimer ();
				this.HorizontalScrollTimer.Tick += new System.EventHandler (this.HorizontalScrollTimer_Tick);
            }

            if (nInterval != this.HorizontalScrollTimer.Interval || !this.HorizontalScrollTimer.Enabled) 
            {
                this.KillHorizontalScrollTimer ();

                this.HorizontalScrollTimer.Interval = nInterval;
                this.HorizontalScrollTimer.Start();
            }
        }
        #endregion // SetHorizontalScrollTimer

        #region HorizontalScrollTimer_Tick
        /// <summary>
        /// Called when the horizontal scrolling timer expires.
        /// </summary>
        protected void HorizontalScrollTimer_Tick(object sender, System.EventArgs e) 
        {
            // This mirrors the vertical tick: a one-shot scroll followed by a synthetic move.
            if ( this.selectionManager != null && this.HorizontalScrollTimer != null )
        {
                this.HorizontalScrollTimer.Stop();
                this.selectionManager.DoDragScrollHorizontal( this.HorizontalScrollTimer.Interval );
			}
			else
			{
				this.KillHorizontalScrollTimer( );
				return;
			}

			// Process a mouse move so that the selection follows the horizontal 
			// scrolling during the drag.
			// 
			if ( null != this.selectionManager )
			{
				Control control = this.selectionManager.GetControl( );
				if ( null == control || control.IsDisposed )
					return;

				System.Drawing.Point pointInControl = control.PointToClient( Control.MousePosition );
				MouseMessageInfo msgInfo = new MouseMessageInfo( Control.MouseButtons, MouseMessageType.Move, pointInControl.X, pointInControl.Y );

			    this.OnMouseMessage( null, ref msgInfo );
			}
        }
        #endregion // HorizontalScrollTimer_Tick

        #region KillHorizontalScrollTimer
        /// <summary>
        /// Disables the horizontal scroll timer if it exists.
        /// </summary>
        protected void KillHorizontalScrollTimer() 
        {
            if (this.HorizontalScrollTimer != null) 
			{
				this.HorizontalScrollTimer.Stop();
			}
        }
        #endregion // KillHorizontalScrollTimer

        #region ManageTimers
        /// <summary>
        /// Performs timer management for horizontal and vertical scrolling.
        /// </summary>
        protected virtual void ManageTimers ( Point point )
        {
            // check horizontal scroll timer
            //
            int interval = 0;
            // The interval comes back from the manager and is used only when the result is true.
            // The same variable is reused for the vertical check.
            bool result = this.SelectionManager.DoesDragNeedScrollHorizontal ( point, ref interval );
            if (result)
            {
                this.SetHorizontalScrollTimer(interval);
            }
            else
            {
                this.KillHorizontalScrollTimer();
            }

            // check vertical scroll timer
            //
            result = this.SelectionManager.DoesDragNeedScrollVertical( point, ref interval );
            if (result)
            {
                this.SetVerticalScrollTimer(interval);
            }
            else
            {
                this.KillVerticalScrollTimer();
            }
        }
		#endregion
        #endregion // Scrolling

		#region Private vars
		/// <summary>
		/// Current state of selection
		/// </summary>
		protected internal enum SelectState
		{
			/// <summary>
			/// Specifies single select state.
			/// </summary>
			SingleSelect,
			/// <summary>
			/// Specifies extended select state.
			/// </summary>
			ExtSelect,
			/// <summary>
			/// Specifies the pre drag state.
			/// </summary>
			PreDrag,
			/// <summary>
			/// Specifies the state.
			/// </summary>
			PreEdit,
			/// <summary>
			/// Specifies the control click state.
			/// </summary>
			CtlClick,
			/// <summary>
			/// Specifies the potential pre-drag state. e.g. a multi select when user ctrl + clicked on the item.
			/// </summary>
			PotentialPreDrag
		}

		/// <summary>
		/// Never null: the constructor rejects null.
		/// </summary>
		private ISelectionManager selectionManager;
        
		/// <summary>
		/// timer for scrolling up/down while dragging
		/// </summary>
		protected System.Windows.Forms.Timer VerticalScrollTimer = null;
		/// <summary>
		/// timer for scrolling left/right while dragging
		/// </summary>
		protected System.Windows.Forms.Timer HorizontalScrollTimer = null;

		/// <summary>
		/// the item the mouse last went down on or moved over
		/// </summary>
		protected Infragistics.Shared.ISelectableItem item = null;

		/// <summary>
		/// initial x location of the mouse
		/// </summary>
		protected int xPos = 0;
		/// <summary>
		/// initial y location of the mouse
		/// </summary>
		protected int yPos = 0;
		/// <summary>
		/// true if the next mouse move notification should be ignored
		/// </summary>
		protected bool ignoreNextMouseMove = false;

        /// <summary>
        /// Indicates whether or not the drag operation was the result
        /// of the selection object mode.
        /// </summary>
		protected  bool inDragMode = false;

		/// <summary>
		/// current selection state
		/// </summary>
		protected SelectState state = SelectState.SingleSelect;

		/// <summary>
		/// amount of pixels before determining a drag
		/// </summary>
		protected const int dragThreshold = 3;
		#endregion
	}

}
