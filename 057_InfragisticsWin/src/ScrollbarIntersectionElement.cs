using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using Infragistics.Win;

namespace Infragistics.Win
{
	/// <summary>
	/// A UIElement that represents an empty area between two scrollbars.
	/// </summary>
	public class ScrollbarIntersectionUIElement : UIElement 
	{
		/// <summary>
		/// Creates a ScrollbarIntersectionUIElement
		/// </summary>
		/// <param name="parent">The parent UIElement object.</param>
		public ScrollbarIntersectionUIElement (UIElement parent) : base (parent) 
		{
		}

		/// <summary>
		/// Sets the appearance for the UI element
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps ) 
		{
			// Fills only the BackColor if it was requested, then clears that flag. Appearance
			// resolution further up the chain then does not override it.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearance.BackColor = SystemColors.Control;

				// Unset the requested BackColor property flag.
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}
	}

	/// <summary>
	/// A UIElement that represents a scroll button which can be used to access records in a grid.
	/// </summary>
	public class ScrollButtonUIElement : ButtonUIElementBase 
	{
		/// <summary>
		/// These timer fields are static, so all scroll buttons share one repeat timer. Starting a
		/// timer on any button stops the timer of any other button.
		/// </summary>
		private static System.Threading.Timer	systemTimer = null;
		/// <summary>
		/// A fresh object is created on each start and passed as timer state. A callback whose
		/// state no longer matches belongs to a stopped timer and is ignored.
		/// </summary>
		private static object					TimerIdentification = null;
		/// <summary>
		/// Holds the result of the last BeginInvoke. A new click is not queued while the previous
		/// one is still pending on the UI thread.
		/// </summary>
		private static System.IAsyncResult		lastAsyncResult = null;
		private static object					TimerSynchronization = new object ();

		private System.Windows.Forms.ScrollButton scrollButtonType;
		/// <summary>
		/// Milliseconds between repeated clicks while the button is held.
		/// </summary>
		private int autoFireInterval = 250;
		private bool fillScrollArrow = true;
		private bool autoScrollEnabled = true;
		/// <summary>
		/// Milliseconds before the first repeat after the mouse goes down.
		/// </summary>
		private int initialAutoRepeatDelay = 250;

		/// <summary>
		/// When true, each tick uses a blocking Invoke and does not check the pending async result.
		/// </summary>
		private bool priorityScrolling;

		#region AutoScrollEnabled

        /// <summary>
        /// Gets/sets a boolean value that indicates whether the UltraGrid's ScrollButtons UIElement automatically generates scroll events while the leftbutton is down.
        /// <para>Default: true</para>
        /// </summary>
		public bool  AutoScrollEnabled
		{
			get
			{
				return this.autoScrollEnabled;
			}
			set
			{
				if ( this.autoScrollEnabled == value )
					return;

				this.autoScrollEnabled = value;
			}
		}

		#endregion // AutoScrollEnabled

		#region DrawFilledScrollArrow
        /// <summary>
        /// Returns/sets a boolean indicating whether the scrollarrows are filled solid.
        /// <para>Default: true</para>
        /// </summary>
		public virtual bool DrawFilledScrollArrow
		{
			get
			{
				return this.fillScrollArrow;
			}
			set
			{
				if ( this.fillScrollArrow == value )
					return;

				this.fillScrollArrow = value;

				if ( !this.IsDrawing )
					this.Invalidate( );
			}
		}

		#endregion DrawFilledScrollArrow

		#region Constructors
        
		/// <summary>
		/// Creates an instance of a ScrollButtonUIElement object.
		/// </summary>
		/// <param name="parent">The parent UIElement object.</param>
		/// <param name="scrollButtonType">The ScrollButton associated with the instance created.</param>
		public ScrollButtonUIElement (UIElement parent, ScrollButton scrollButtonType)
			: base (parent)
		{
			this.scrollButtonType = scrollButtonType;
		}

		/// <summary>
		/// Creates an instance of a ScrollButtonUIElement object.
		/// </summary>
		/// <param name="parent">The parent UIElement object.</param>
		/// <param name="scrollButtonType">The ScrollButton associated with the instance created.</param>
		/// <param name="autoFireRepeatInterval">The number of milliseconds to wait before a 'scroll' event is fired when the ScrollButton is pressed.</param>
		public ScrollButtonUIElement (UIElement parent, ScrollButton scrollButtonType, int autoFireRepeatInterval)
			: base (parent) 
		{
			this.autoFireInterval = autoFireRepeatInterval;
			this.scrollButtonType = scrollButtonType;
		}
		
		/// <summary>
		/// Creates an instance of a ScrollButtonUIElement object.
		/// </summary>
		/// <param name="parent">The parent UIElement object.</param>
		/// <param name="scrollButtonType">The ScrollButton associated with the instance created.</param>
		/// <param name="autoFireRepeatInterval">The number of milliseconds to wait before a 'scroll' event is fired when the ScrollButton is pressed.</param>
		/// <param name="initialAutoRepeatDelay">The number of milliseconds to wait before a 'scroll' event is fired when the ScrollButton is pressed.</param>
		public ScrollButtonUIElement (UIElement parent, ScrollButton scrollButtonType, int autoFireRepeatInterval, int initialAutoRepeatDelay)
			: base (parent)
		{
			// Only this constructor also sets the initial delay. The other constructors keep the
			// default of 250 ms.
			this.Initialize( scrollButtonType, autoFireRepeatInterval, initialAutoRepeatDelay );
		}
	
		#endregion  // Constructors

		#region DrawsImageBackground

		protected virtual bool DrawsImageBackground
		{
			get
			{
				return false;
			}
		}
		#endregion DrawsImageBackground
        
		#region PositionChildElements
		/// <summary>
		/// Positions the child elements of the ScrollButtonUIElement.
		/// </summary>
		protected override void PositionChildElements ()
		{
		}
		#endregion // PositionChildElements

		#region OnClick

		/// <summary>
		/// Called when the UIElement receives a click notification event.
		/// </summary>
		protected internal override void OnClick ()
		{
			// A click is raised only while the left button is down and the element is enabled. A
			// disabled button also stops repeating.
			if (this.leftButtonDown && Enabled)
			{   
				this.FireClickEvent();
			}
			
			if ( !this.Enabled )
			{
				this.StopTimer();
			}
		}
		#endregion OnClick

		#region OnMouseDown
		
		/// <summary>
		/// Called when the mouse clicks on the UIElement.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		/// <param name="adjustableArea">True if an appropriate resize cursor for the UIElement was set by a previous UIElement, otherwise false.</param>
		/// <param name="captureMouseForElement">The UIElement for which to capture mouse messages.</param>
		/// <returns>True if the event should be broadcast to other UIElements, otherwise false.</returns>
		protected internal override bool OnMouseDown (MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			bool baseResult = base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

			if (e.Button != MouseButtons.Left || !baseResult)
			{
				return baseResult;
			}
			// The immediate click on mouse down fires only when the base captured the mouse and
			// auto scroll is on. The timer then repeats it.
			if (captureMouseForElement != null && this.AutoScrollEnabled)
			{
				this.OnClick ();
				this.StartTimer ();
			}

			return baseResult;
		}
		#endregion OnMouseDown

		#region OnMouseUp
			
		/// <summary>
		/// Called when the mouse button is released on the UIElement.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		/// <returns></returns>
		protected internal override bool OnMouseUp (MouseEventArgs e)
		{
			if (!this.AutoScrollEnabled)
			{
				return base.OnMouseUp (e); 
			}

			// Set the button as the hot tracked button.
			this.ResetButtonState();

			// The button state is reset before the base handles mouse up, and the timer is stopped
			// after.
			bool baseResult = base.OnMouseUp (e);

			
			// Stop the timer.
			this.StopTimer();

			return baseResult;
		}
		#endregion OnMouseUp

		#region DrawForeground
			
		/// <summary>
		/// Draws the button.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams that includes the IDrawFilter interface, if set</param>
		protected override void DrawForeground (ref UIElementDrawParams drawParams)
		{
			if (UIElementButtonStyle.WindowsXPCommandButton == this.ButtonStyle)
				drawParams.DrawXPStyleArrowIndicator( this.scrollButtonType, this.ButtonState, this.Rect );
			else
				drawParams.DrawArrowIndicator( this.scrollButtonType, this.Rect, this.Rect.Size, this.ButtonState, this.ButtonStyle, this.ButtonType, this.BaseArrowSizeOnSystemSize, false, !this.DrawFilledScrollArrow );
		}
		#endregion DrawForeground  
  
		#region DrawTheme

		/// <summary>
		/// Draws the theme for the button
		/// </summary>
		/// <param name="drawParams">The draw parameters to use.</param>
		/// <returns>True if the element should not be drawin in the code</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams ) 
		{
			return 
				XPThemes.ScrollBar.DrawScrollButton( 
					this.scrollButtonType, 
					ref drawParams,
					this.Rect, 
					drawParams.InvalidRect,
					this.ButtonState );
		}

		#endregion //DrawTheme
		
		#region BaseArrowSizeOnSystemSize

		protected virtual bool BaseArrowSizeOnSystemSize
		{
			get
			{
				return true;
			}
		}
		
		#endregion BaseArrowSizeOnSystemSize

		#region CancelCaptureOnEscape

		/// <summary>
		/// UIElement method
		/// </summary>
		public override bool CancelCaptureOnEscape
		{
			get
			{
				return false;
			}
		}


		/// <summary>
		/// Called when a capture cancel notification is received from the control element.
		/// </summary>
		protected internal override void OnCaptureAborted ()
		{
			this.StopTimer();

			base.OnCaptureAborted();			
		}
		#endregion CancelCaptureOnEscape

		#region StartTimer/StopTimer methods		
		/// <summary>
		/// Stops any existing timer first, so at most one shared timer exists at a time.
		/// </summary>
		private void StartTimer ()
		{
			this.StopTimer ();

			lock ( typeof ( ScrollButtonUIElement ) )
			{
				TimerIdentification = new object ();
				systemTimer = new System.Threading.Timer( 
					new System.Threading.TimerCallback( this.SystemTimerCallback ), TimerIdentification, this.initialAutoRepeatDelay,
					this.autoFireInterval );
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. Every UI action goes through Invoke or BeginInvoke when
		/// needed.
		/// </summary>
		private void SystemTimerCallback ( object state )
		{
			// The control may be gone by the time the timer fires, so the timer is stopped instead
			// of touching the control.
			if ( null == this.Control || this.Control.IsDisposed || this.Control.Disposing )
			{
				this.StopTimer();
				return;
			}

			if ( this.priorityScrolling )
			{
				// If the timer is no longer active, exit.
				if ( state != ScrollButtonUIElement.TimerIdentification )
					return;

				this.VerifyMouseOverButton( );

				// If the mouse is not within the bounds of the handle, exit.
				if ( ( this.ButtonState & UIElementButtonState.MouseOver ) != UIElementButtonState.MouseOver )
					return;

				// If the button is no longer down, cancel the capture.
				if ( ( ( Control.MouseButtons & MouseButtons.Left ) == 0 ) 
					&& this.HasCapture )
				{
					this.ResetCaptureFlags( );
					return;
				}

				if ( this.Control.InvokeRequired )
				{
					this.Control.Invoke( new MethodInvoker( this.OnClick ) );
				}
				else
				{
					this.OnClick( );
				}
			}
			else
			{
				// A tick that arrives while another tick holds the lock is dropped rather than
				// queued.
				if ( !Monitor.TryEnter( ScrollButtonUIElement.TimerSynchronization ) )
				{
					return;
				}

				try
				{
					// If the timer is no longer active, exit.
					if ( state != ScrollButtonUIElement.TimerIdentification )
						return;

					// If the previous callback is still being processed, exit.
					if ( ScrollButtonUIElement.lastAsyncResult != null && !ScrollButtonUIElement.lastAsyncResult.IsCompleted)
						return;

					this.VerifyMouseOverButton( );

					// If the mouse is not within the bounds of the handle, exit.
					if ( ( this.ButtonState & UIElementButtonState.MouseOver ) != UIElementButtonState.MouseOver )
						return;

					// If the button is no longer down, cancel the capture.
					if ( ( ( Control.MouseButtons & MouseButtons.Left ) == 0 ) 
						&& this.HasCapture )
					{
						this.ResetCaptureFlags( );
						return;
					}

					if ( this.Control.InvokeRequired )
					{
						ScrollButtonUIElement.lastAsyncResult = this.Control.BeginInvoke( new MethodInvoker( this.OnClick ) );
					}
					else
					{
						this.OnClick( );
					}
				}
				finally
				{
					Monitor.Exit( ScrollButtonUIElement.TimerSynchronization );
				}
			}
		}

		/// <summary>
		/// The timer is cleared under the type lock used by StartTimer. Capture is then ended
		/// outside that lock.
		/// </summary>
		private void StopTimer ()
		{
			lock ( typeof ( ScrollButtonUIElement ) )
			{
				if ( ScrollButtonUIElement.systemTimer != null )
				{
          
					// Clearing the id first makes any callback already in flight fail its state
					// check.
					ScrollButtonUIElement.TimerIdentification = null;
					ScrollButtonUIElement.systemTimer.Dispose( );
					ScrollButtonUIElement.systemTimer = null;
				}
			}
    
			if ( this.HasCapture )
			{
				ControlUIElementBase cuiElement = this.ControlElement;

				if ( null != cuiElement )
				{
					cuiElement.TerminateCapture( );
				}
			}
		}

		/// <summary>
		/// Applies new delays to a running timer. This only happens when the timer exists.
		/// </summary>
		private void ResetScrollButtonDelay()
		{
			lock ( typeof( ScrollButtonUIElement ) )
			{
			
				if ( ScrollButtonUIElement.systemTimer != null )
				{
					ScrollButtonUIElement.systemTimer.Change( this.initialAutoRepeatDelay, this.autoFireInterval );
				}
			}
		}
		#endregion

		#region AutoRepeatDelay

		/// <summary>
		/// Gets or sets the number of milliseconds between the 'scroll' events that are fired while the button is held down.
		/// </summary>
		public int AutoRepeatDelay
		{
			get
			{
				return this.autoFireInterval;
			}
			set
			{
				if ( this.autoFireInterval == value )
					return;

				this.autoFireInterval = value;

				// A change takes effect immediately on a repeat that is already running.
				this.ResetScrollButtonDelay();
			}
		}

		#endregion AutoRepeatDelay

		#region PriorityScrolling

		/// <summary>
		/// Specifies to stop scrolling as soon as the mouse is moved, otherwise it will continue to scroll after the mouse is moved.
		/// </summary>
		public bool PriorityScrolling
		{
			get
			{
				return this.priorityScrolling;
			}

			set
			{
				this.priorityScrolling = value;
			}
		}
		#endregion PriorityScrolling

		#region InitialAutoRepeatDelay

		public int InitialAutoRepeatDelay
		{
			get
			{
				return this.initialAutoRepeatDelay;
			}
			set
			{
				// There is no restart here, unlike AutoRepeatDelay. The new value applies from the
				// next StartTimer.
				this.initialAutoRepeatDelay = value;
			}
		}
		#endregion InitialAutoRepeatDelay
				
		#region ScrollButtonType Property
		/// <summary>
		/// Returns or setes the ScrollButton associated with the instance of the ScrollButtonUIElement object.
		/// </summary>
		public System.Windows.Forms.ScrollButton ScrollButtonType
		{
			get
			{
				return this.scrollButtonType;
			}
			set
			{
				this.scrollButtonType = value;
			}
		}
		#endregion // ScrollButtonType
		#region Initialize

		/// <summary>
		/// Initializes the instance of the ScrollButtonUIElement object.
		/// </summary>
		/// <param name="scrollButtonType">The ScrollButton to associate with the instance.</param>
		/// <param name="autoFireRepeatInterval">The number of milliseconds to wait before a 'scroll' event is fired when the ScrollButton is pressed.</param>
		/// <param name="initialAutoRepeatDelay">Determines the number of milliseconds to wait before the first 'scroll' event is fired.</param>
		public void Initialize( ScrollButton scrollButtonType, int autoFireRepeatInterval, int initialAutoRepeatDelay )
		{
            this.autoFireInterval = autoFireRepeatInterval;
            this.scrollButtonType = scrollButtonType;
			this.initialAutoRepeatDelay = initialAutoRepeatDelay;
		}
		#endregion // Initialize

		#region OnDoubleClick

		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			// While auto repeat is handling a held button, a double click is swallowed so that it
			// does not fire an extra action.
			if ( this.AutoScrollEnabled && this.leftButtonDown )
				return;

			base.OnDoubleClick( adjustableArea );
		}

		#endregion OnDoubleClick
	}
}
