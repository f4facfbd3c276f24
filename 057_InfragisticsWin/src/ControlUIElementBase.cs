using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using Infragistics.Win;
using ActTrace = Act.Shared.Diagnostics.Trace;
using TraceCategory = Act.Shared.Diagnostics.TraceCategory;


namespace Infragistics.Win
{
    /// <summary>
    /// Element that acts as a control
    /// </summary>
    public abstract class ControlUIElementBase : Infragistics.Win.UIElement
    {
        private Control control;
        private IUltraControl ultraControl;
        static private ControlUIElementBase controlElementWithCapture;
		private ISelectionStrategy strategyWithCapture;
        private UIElement elementWithCapture;
        private UIElement lastElementWithFocus;
        private UIElement lastElementEntered;
        private UIElement lastElementThatWantedHover;
        private Cursor captureCursor;
		private bool elementsChanged;
		private bool clickPending;
		private bool ignoreNextClick;
		private bool eventsHooked;
		private bool mouseHoverFired;
		private bool mouseHoverReceived;
        private bool mouseLeft;
		private Point mouseDownPt;
		private int lastMouseMoveRecievedTime = -1;
        private int mouseHoverDelay = -1;
		private int cachedControlEnabled = -1;
		private bool inElementEntered = false;
        private bool lastMouseDownInAdjustableArea;
        private UIElement lastMouseDownFiredOnElement;

        private const int ToolTipHideDelay = 200;
        private System.Windows.Forms.Timer hoverTimer;
        private static UIElement lastToolTipElement;
		private static IUltraControl lastToolTipUltraControl;
        private static System.Windows.Forms.Timer toolTipHideTimer;
		private static ToolTip toolTip;

		/// <summary>
		/// Creates a new instance of the ControlUIElement class.
		/// </summary>
		/// <param name="control">The control that will be associated with the UI element.</param>
		/// <param name="ultraControl">Ultra grid object.</param>
		protected ControlUIElementBase( Control control, IUltraControl ultraControl) : base(null)
		{
			this.Initialize(control, ultraControl, true);
		}

		/// <summary>
		/// Creates a new instance of the ControlUIElement class.
		/// </summary>
		/// <param name="control">The control that will be associated with the UI element.</param>
		/// <param name="ultraControl">Ultra grid object.</param>
		/// <param name="hookEvents">Specify true to hook events on the control and false otherwise.</param>
		protected ControlUIElementBase( Control control, IUltraControl ultraControl, bool hookEvents) : base(null)
		{
			this.Initialize( control, ultraControl, hookEvents );
		}


		/// <summary>
		/// Returns the control that is associated with the UIElement.
		/// </summary>
		public override Control Control
		{
			get
			{
				return this.control;
			}
		}

		// Keep backward compat with previous overload.
		/// <summary>
		/// Draws the UIElement
		/// </summary>
		/// <param name="graphics">Graphics object</param>
		/// <param name="invalidRectangle">Rectangle that needs to be drawn</param>
		/// <param name="doubleBuffer">Indicates whether the UIElement should be drawn on a buffer first and then copied to the screen</param>
		/// <param name="alphaBlendMode">Defines how semi transparent colors are combined with their backgrounds</param>
		public override void Draw( Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode )
		{
			this.Draw(graphics, invalidRectangle, doubleBuffer, alphaBlendMode, Size.Empty);
		}
        /// <summary>
		/// Draws the UIElement
		/// </summary>
		/// <param name="graphics">Graphics object</param>
		/// <param name="invalidRectangle">Rectangle that needs to be drawn</param>
		/// <param name="doubleBuffer">Indicates whether the UIElement should be drawn on a buffer first and then copied to the screen</param>
		/// <param name="alphaBlendMode">Defines how semi transparent colors are combined with their backgrounds</param>
		/// <param name="elementSize">Defines what size to draw the control at</param>
		public void Draw(Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode, Size elementSize)
		{
			// Update the rect properly.
			//
			if (elementSize != Size.Empty)
				this.Rect = new Rectangle(new Point(0,0), elementSize);
			else if (null != this.control && this.control.ClientRectangle != this.rectValue)
				this.Rect = this.control.ClientRectangle;

			try
			{
				// For the length of the draw, Enabled reads this cached value instead of the
				// control. Querying the control for its enabled state is more costly, and the draw
				// checks it many times. The finally block resets it to -1 so later reads go back
				// to the live control.
				this.cachedControlEnabled = this.Control.Enabled ? 1 : 0;
				base.Draw(graphics, invalidRectangle, doubleBuffer, alphaBlendMode);
				this.VerifyIfElementsChanged(false);
			}
			finally
			{
				this.cachedControlEnabled = -1;
			}

			if (elementSize != Size.Empty && null != this.control && this.control.ClientRectangle != this.rectValue)
				this.Rect	= this.control.ClientRectangle;
		}

		/// <summary>
		/// Returns whether the element is enabled.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				// it's more efficient to not call Control.Enabled since it will send 
				// lookup the enabled state using a wndmsg
				//
				if (null != this.control)
				{
					// 1 and 0 are used only during Draw. -1 means there is no cached value, so the
					// live control is read.
					if (1 == this.cachedControlEnabled)
						return true;
					else if (0 == this.cachedControlEnabled)
						return false;

					return this.control.Enabled;
				}

				return base.Enabled;
			}
			set
			{
				if (null != this.control)
					this.control.Enabled = value;
			}
		}

		#region CurrentCursor

		/// <summary>
		/// Gets the <see cref="Cursor"/> for the element
		/// </summary>
		/// <returns>The cursor</returns>
		public override Cursor Cursor
		{
			get
			{
				Cursor returnValue = base.Cursor;
				
				if (returnValue != null)
					return returnValue;

				return this.ultraControl.DefaultCursor;
			}
		}
		#endregion CurrentCursor

		#region GetContext

		/// <summary>
		/// Returns a specified context/appearance associated with the element.
		/// </summary>
		/// <param name="type">Type of context to return.</param>
		/// <param name="checkParentElementContexts">Flag indicating whether to check parent element contexts.</param>
		/// <returns>Context object of the specified type or null if the context type is not found.</returns>
		public override object GetContext( Type type, bool checkParentElementContexts )
		{
			// if its a control context then just use that directly - otherwise
			// we may want to consider a reference count...
			if (this.control != null) 
			{
				// With a null type, the control itself is returned as the context.
				if (null == type || UIElement.IsContextOfType(this.control, type))
					return this.control;
			}
			
			object context = base.GetContext(type, checkParentElementContexts);

			if (null != context)
				return context;

			// see if we are getting a UltraControl for the type
			if (this.ultraControl != null && UIElement.IsContextOfType(this.ultraControl, type))
				return this.ultraControl;

			return null;
		}
		#endregion // GetContext
		
		#region InitAppearance

		/// <summary>
		/// Invoked when the appearance object is initialized - either by virtue of accessing a non-default mechanism (such as AppearanceHolder.GetX) or by explicitly calling EnsureAppearance
		/// </summary>
		/// <param name="appearance">The struct that will be used for the current element.</param>
		/// <param name="requestedProps">A reference to requested property flags. The derived version can change the flags to only specify those values the element is going to need - those that it will either initialize on its own or expects from the parent element.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The colors are taken from the control only when they are requested and have not been
			// set already. The flag is then removed so parent elements do not resolve it again.
			if ( (requestedProps & AppearancePropFlags.BackColor) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = this.Control.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( (requestedProps & AppearancePropFlags.ForeColor) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = this.Control.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		#endregion // InitAppearance
		
		#region InternalSetElementsChanged

		/// <summary>
		/// This is an internal method exposed for the purpose of setting an internal flag indicating that some elements of the hierarchy have been changed.
		/// </summary>
		protected override void InternalSetElementsChanged()
		{
			    this.elementsChanged = true;
		}
		#endregion //InternalSetElementsChanged

		#region OnCaptureAborted

		/// <summary>
		/// This method is called on this element when the capture has been aborted.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
		}

		#endregion //OnCaptureAborted
		
		#region OnDispose

		/// <summary>
		/// Dispose the element
		/// </summary>
		protected override void OnDispose()
		{
			// added for perf - this could be called from within a ProcessXXX handler
			// that we hooked which would subsequently call Dispose. in that case once
			// we get back to the ProcessXXX handler stack the control will not have been
			// reset so this would be run again. we need to make sure we dont enter
			// into the unhook logic more than once
			//
			if (null != this.control && this.eventsHooked) 
			{
				this.eventsHooked = false;
				// unhook events
				this.control.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.ProcessMouseDown);
				this.control.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.ProcessMouseMove);
				this.control.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.ProcessMouseUp);
				this.control.MouseHover -= new System.EventHandler(this.ProcessMouseHover);
				this.control.MouseEnter -= new System.EventHandler(this.ProcessMouseEnter);
				this.control.MouseLeave -= new System.EventHandler(this.ProcessMouseLeave);
				this.control.Resize -= new System.EventHandler(this.ProcessResize);
				this.control.GotFocus -= new System.EventHandler(this.ProcessGotFocus);
				this.control.LostFocus -= new System.EventHandler(this.ProcessLostFocus);
				this.control.Click -= new System.EventHandler(this.ProcessClick);
                this.control.DoubleClick -= new EventHandler(this.ProcessDoubleClick);
                this.control.FontChanged -= new EventHandler(this.ProcessFontChanged);
                this.control.VisibleChanged -= new EventHandler(this.ProcessVisibleChanged);
			}

			this.elementWithCapture = null;
			this.captureCursor = null;
			this.strategyWithCapture = null;

            // A disposed element must not stay as the static capture holder, because VerifyCapture
            // on other controls would call into it.
            if (controlElementWithCapture == this)
                controlElementWithCapture = null;

			// Dispose off the timer since it holds on to references to this control instance.
			//
			if ( null != this.hoverTimer )
			{
				// unhook the tick
				this.hoverTimer.Tick -= new EventHandler(this.OnHoverTimer_Tick);
				this.hoverTimer.Dispose();
				this.hoverTimer = null;
			}
		}
		#endregion //OnDispose

		#region MouseCapture methods that use static fields

		/// <summary>
		/// Returns the control element that has mouse capture.
		/// </summary>
		static public ControlUIElementBase ControlElementWithMouseCapture
		{ 
			get 
			{
				return ControlUIElementBase.controlElementWithCapture;
			}
		}
        #endregion MouseCapture methods that use static fields
        #region UIElement ElementWithMouseCapture

        /// <summary>
        /// Returns the element within this control that has mouse capture, or null if no element has captured the mouse.
        /// </summary>
		public UIElement ElementWithMouseCapture
		{
			get 
			{
				this.VerifyCapture();
				return this.elementWithCapture;
			}
		}
		#endregion //UIElement ElementWithMouseCapture	

		#region LastElementEntered
		/// <summary>
		/// The last element that was entered in this control.
		/// </summary>
		public UIElement LastElementEntered
		{
			get 
			{
				return this.lastElementEntered;
			}
		}
		#endregion //LastElementEntered

		#region UltraControl
		/// <summary>
		/// Returns the IUltraControl associated with the element.
		/// </summary>
		public IUltraControl UltraControl
		{
			get 
			{
				return this.ultraControl;
			}
		}
		#endregion //UltraControl

		#region LastElementWithFocus
		internal UIElement LastElementWithFocus
		{
			get
			{
				return this.lastElementWithFocus;
			}

			set
			{
				this.lastElementWithFocus = value;
			}
		}
		#endregion //LastElementWithFocus

        #region Current Cursor
        /// <summary>
        /// Specifies which cursor to display based on the location of the mouse. 
        /// </summary>
        public virtual Cursor CurrentCursor
        {
            get
            {
                // Elements are rebuilt before the cursor is worked out, so the hit test below uses
                // the current tree.
                VerifyIfElementsChanged(true);

                // While a capture holds a cursor, it is shown no matter where the pointer is. This
                // is the cursor fixed at the press.
                if (this.MouseCaptured)
                    if (this.captureCursor != null)
                        return this.captureCursor;

                
                Control ctrl = this.control;
                
                // Before the handle exists, or after disposal, there is no mouse position to map,
                // and null lets the control use its default cursor.
                if ( ctrl == null || !ctrl.Created )
                    return null;

                if ( ctrl.IsDisposed )
                    return null;

		
                Point point = ctrl.PointToClient( Control.MousePosition );

                Cursor cursor = null;

                // First try to get adjustable element at the mouse position and use it. The
                // adjustable element under the mouse is the one responsible for supplying the
                // cursor, so it is checked before calling ElementFromPoint below.
                //
                UIElement adjustableEle = this.AdjustableElementFromPoint( point );
                IUIElementCursorFilter filter = ultraControl.CursorFilter;

                // A resize area decides the cursor before the regular element under it. The filter
                // may change the cursor or clear it. A null cursor falls through to the regular
                // element.
                if ( null != adjustableEle )
                {
                    cursor = adjustableEle.GetAdjustableCursor( point );
                    if (filter != null)
                    {
                        filter.BeforeSetCursor(adjustableEle, true, ref cursor);
                    }
                    if ( null != cursor )
                        return cursor;
                }

                UIElement element = this.ElementFromPoint( point );

                if ( null != element )
                {
                    cursor = element.Cursor;
                    if (filter != null)
                    {
                        filter.BeforeSetCursor(element, false, ref cursor);
                    }
                }
                
                return cursor;
            }
        }
        
        /// <summary>
        /// Virtual property overriden in a derived class to get bits indicating the control's, such as grid's, current state.
        /// </summary>
        protected virtual long CurrentState
        {
            get { return 0; }
        }

		/// <summary>
		/// This property determines whether the control is in Print mode (used for Print and Print Preview).
		/// </summary>
		public virtual bool IsPrint
		{
			get { return false; }
		}

        /// <summary>
        /// Style object that contains the information about the keyboard related action mappings.
        /// </summary>
        protected virtual KeyActionMappingsBase KeyActionMappings 
        {
           get { return null; }
        } 

        #endregion // Current Cursor

		#region OnFontChanged

		/// <summary>
		/// Raised when the Font property changes.
		/// </summary>
		protected virtual void OnFontChanged()
		{
			// need to force a recalc
			this.DirtyChildElements(true);
		}
		#endregion //OnFontChanged

		#region OnPreMouseDown

		/// <summary>
		/// Called before processing mouse down message. Return true if
		/// you want to process this message.
		/// </summary>
		/// <param name="msgInfo">MouseMessageInfo with relevant details about the mouse message.</param>
		/// <returns>If true is returned, this mouse down message will not be processed.</returns>
		/// <remarks>
		/// <p class="body">You can override this method in derived classes (ControlUIElement) before processing mouse down message.
		/// Return true if you don't want to proces this message any further, and false otherwise.
		/// </p>
		/// <p class="note"><b>Note:</b> If this function was called by the ControlUIElement.ProcessMouseDown and this function
		/// returns true then ProcessMouseDown returns immediately after that.
		/// </p>
		/// </remarks>
		protected virtual bool OnPreMouseDown( ref MouseMessageInfo msgInfo )
		{
			return false;
		}
		#endregion //OnPreMouseDown	

		#region MouseCaptured

		private bool MouseCaptured
		{
			get
			{
				return null != this.elementWithCapture || null != this.strategyWithCapture;
			}
		}
		#endregion //MouseCaptured

		#region StrategyWithCapture

		private ISelectionStrategy StrategyWithCapture
		{
			get
			{
				this.VerifyCapture();
				return this.strategyWithCapture;
			}
		}
		#endregion //StrategyWithCapture
    
		#region Mouse Capture methods
		/// <summary>
		/// Captures the mouse for the ControlUIElement and the specified element
		/// </summary>
		/// <param name="element">The element that is to receive all mouse events.</param>
		public void CaptureMouseForElement( UIElement element )
		{
			// The element must belong to this control element. Otherwise capture would be recorded
			// here while its events come from another control.
			if ( null == element )
				throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_16"));

			if (element.ControlElement != this)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_ArgumentException_176"));


			this.VerifyCapture();

			// Asking for the capture this element already holds does nothing, so no abort is
			// raised for the current holder.
			if ( ControlUIElementBase.controlElementWithCapture == this &&
				this.elementWithCapture == element )
			{
				// nothing to do
				return;
			}


			// Any earlier capture on this element, either by an element or by a strategy, ends as
			// aborted, so its holder is told it was cancelled.
			this.TerminateCapture();

            // Setting Control.Capture to true could throw an exception if the control
            // is not visible and etc...
            // 
            try
            {
                // Setting Capture can throw, for example when the control is not visible. Such a
                // failure is logged and the capture is still recorded, and VerifyCapture later
                // ends it if the control does not actually hold the mouse.
                this.control.Capture				= true;
            }
            catch ( Exception e )
            {
                ActTrace.WriteLine( e, TraceCategory.Win, TraceLevel.Info );
            }
			
			this.elementWithCapture			= element;
			ControlUIElementBase.controlElementWithCapture	= this;
			this.captureCursor				= element.Cursor;
		}

		/// <summary>
		/// Releases the mouse if an element has captured it
		/// </summary>
		public void TerminateCapture()
		{
			if (!this.MouseCaptured)
				return;

			this.TerminateCapture(true);
		}
        #endregion //Mouse Capture methods

        #region OnGotFocus

        /// <summary>
        /// Called when control has gotten focus. Indicates that the keyboard focus was directed towards the control.
        /// </summary>
        /// <param name="sender">The object which raised the event.</param>
        /// <param name="e">The EventArgs object that contains the event data</param>
        protected virtual void OnGotFocus(object sender, EventArgs e)
        {
            if (null != this.lastElementWithFocus)
                this.lastElementWithFocus.Invalidate();
        }
		#endregion //OnGotFocus

		#region OnLostFocus

		/// <summary>
		/// Called when the control is losing keyboard focus.
		/// </summary>
		/// <param name="sender">The object which raised the event.</param>
		/// <param name="e">The EventArgs object that contains the event data</param>
		protected virtual void OnLostFocus(object sender, EventArgs e)
		{
            if (null != this.lastElementWithFocus)
                this.lastElementWithFocus.Invalidate();

            if (this.MouseCaptured)
                this.TerminateCapture(true);
		}
		#endregion //OnLostFocus

        #region PerformKeyAction

        /// <summary>
        /// Called when a key pressed by the user maps to a key action defined in a key action mapping object defined in the Key Action Mappings collection.
        /// </summary>
        /// <param name="actionCode">ActionCode defined in the key action mapping object.</param>
        /// <param name="shiftKeyDown">The state of the shift key when this function was called.</param>
        /// <param name="ctlKeyDown">The state of the ctrl key when this function was called.</param>
        /// <returns>True if the key action was handled.</returns>
        /// <remarks>Implementation of this method determines the action to take when a key pressed by the user
        /// maps to a particular key action. For example, if the end user pressed down 'SHIFT + RIGHT' arrow key sequance,
        /// the tab key action (defined in Infragistics.Shared.KeyActionMappingsBase.InitializeMappings and Infragistics.Win.UltraGridKeyActionMappings.InitializeMappings)
        /// can be mapped to mappings 'SHIFT + RIGHT' arrow, 'TAB', and 'PAGE UP'. Each one of these mappings maps to the same tab action code.
        /// PerformKeyAction function uses Infragistics.Shared.KeyActionMappingsBase.GetActionCode or Infragistics.Win.UltraGridKeyActionMappings.GetActionCode
        /// to determine the action that the user wants to perform. Implementation of this method determines exactly what to do for each defined action key.
        /// Implementation is also provided whether to perform the action using the SelectionManager (for example, when the action maps to a cell action
        /// code) or not.
        /// <p>The currently focused element which is handling the keyboard actions can return false from its PerformKeyAction to allow
        /// the container to perform the key action.</p>
        /// </remarks>
        protected virtual bool PerformKeyAction( Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
        {
            return false;
        }
		#endregion //PerformKeyAction

        #region CheckMouseHoverStatus
        private void CheckMouseHoverStatus(UIElement element)
        {
            // Until the control itself has raised MouseHover in this session, no hover delay may
            // be known yet, so element hover timing stays off.
            if (!this.mouseHoverReceived)
                return;

            if (element == null)
            {
                // If no element, stop any existing hover timer
                this.StopHoverTimer();
                this.lastElementThatWantedHover = null;
                this.mouseHoverFired = false;
                return;
            }

            UIElement elementThatWantsHover = element.ElementToReceiveMouseHover;

            if (elementThatWantsHover == null)
            {
                // If element doesn't want mouse hover notification, stop any existing hover timer
                this.StopHoverTimer();
                this.lastElementThatWantedHover = null;
                this.mouseHoverFired = false;
                return;
            }
        
            // In we are over the same element that wants hover then restart the timer.
            if ( this.lastElementThatWantedHover != elementThatWantsHover )
            {
                // Reset the mouseHoverFired flag.
                this.mouseHoverFired = false;
                
                // Set the last element that received hover.
                this.lastElementThatWantedHover = elementThatWantsHover;
                
                this.StartHoverTimer();
			}
			else
				this.RestartHoverTimer();

		}
        #endregion // CheckMouseHoverStatus

		#region ElementEntered
		private void ElementEntered(UIElement element)
		{
			this.ElementEntered( element, false );
		}
		
		private void ElementEntered( UIElement element, bool triggerMouseLeavesOnly )
		{
            // The CheckMouseHoverStatus is at the top so that it is also called
            // when the element to be entered is the same as lastElementEntered.
			// 
			this.CheckMouseHoverStatus(element);


			// The equal check comes after CheckMouseHoverStatus, so hover timing is still
			// restarted when the mouse moves within the same element.
			if (this.lastElementEntered == element)
				return;

			// This guard blocks re-entry. An OnMouseEnter, OnMouseLeave or control event handler
			// that causes a re-sync would otherwise walk the chain while it is half updated.
			if ( this.inElementEntered )
				return;

			try
			{
				this.inElementEntered = true;

				// Only the elements below the common ancestor change. Leaves are fired from the
				// old leaf up to the ancestor, and enters from just below the ancestor down to the
				// new leaf. Elements shared by both paths get neither event.
				UIElement parent = UIElement.GetCommonAncestor( element, this.lastElementEntered );
				
				while ( this.lastElementEntered != null && this.lastElementEntered != parent )
				{
                    this.lastElementEntered.OnMouseLeave();

					if ( null != this.lastElementEntered.ToolTipItem )
						ControlUIElementBase.MouseLeaveToolTipElement( this.UltraControl, this.lastElementEntered );

                    this.ultraControl.FireMouseLeaveElement( new UIElementEventArgs(this.lastElementEntered) );
					
                    // This is checked again because a leave handler may have re-synced or cleared
                    // lastElementEntered during the call.
                    if (this.lastElementEntered != null)
                        this.lastElementEntered = this.lastElementEntered.Parent;
				}

				// Now enter new element hierarchy unless only the mouse leaves are wanted.
				//
				if ( triggerMouseLeavesOnly )
					return;

				this.lastElementEntered = element;

				if ( null != element )
				{
					// The stack reverses the child-to-parent walk, so enters fire outermost first,
					// the opposite order to leaves.
					Stack stack = new Stack();

					while ( element != parent )
					{
						stack.Push( element );
						element = element.Parent;
					}

					while ( stack.Count > 0 )
					{
						element = (UIElement) stack.Pop();

                        element.OnMouseEnter();

						this.ultraControl.FireMouseEnterElement( new UIElementEventArgs(element) );

						if ( null != element.ToolTipItem )
							ControlUIElementBase.MouseEnterToolTipElement( this.ultraControl, element );
					}
				}
			}
			finally
			{
				this.inElementEntered = false;
			}
		}
		#endregion //ElementEntered

		#region Initialize
		private void Initialize(Control control, IUltraControl ultraControl, bool hookEvents)
		{
			// throw and exception if one of the required objects is null.
			if ( null == ultraControl )
				throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_6"));
			
			if ( null == control )
				throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_7"));

			this.ultraControl = ultraControl;
			this.control = control;

			this.elementWithCapture = null;
			this.lastElementEntered = null;
			this.lastElementThatWantedHover = null;

			this.captureCursor = null;
			this.strategyWithCapture = null;
			this.elementsChanged = false;
			this.ignoreNextClick = false;
			this.clickPending = false;

			// if hookEvents is true, hook the event handlers.
			if (hookEvents && null != this.control)
			{
				this.eventsHooked = true;

				// hook events
				this.control.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProcessMouseDown);
				this.control.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ProcessMouseMove);
				this.control.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ProcessMouseUp);
				this.control.MouseHover += new System.EventHandler(this.ProcessMouseHover);
				this.control.MouseEnter += new EventHandler(this.ProcessMouseEnter);
				this.control.MouseLeave += new EventHandler(this.ProcessMouseLeave);
				this.control.Resize += new System.EventHandler(this.ProcessResize);
				this.control.GotFocus += new System.EventHandler(this.ProcessGotFocus);
				this.control.LostFocus += new System.EventHandler(this.ProcessLostFocus);
				this.control.Click += new EventHandler(this.ProcessClick);
                this.control.DoubleClick += new EventHandler(this.ProcessDoubleClick);
                this.control.FontChanged += new EventHandler(this.ProcessFontChanged);
				this.control.VisibleChanged += new EventHandler(this.ProcessVisibleChanged);
                // Hook Disposed event so we can dispose the Timer created in this instance.
				this.control.Disposed += new EventHandler( this.ProcessDisposed );
			}
		}
		#endregion //Initialize

		#region NotifyMouseHover

        /// <summary>
        /// Notify the element that mouse is being hovered over it. 
        /// </summary>
        /// <param name="element">UIElement that is being hovered over.</param>
        /// 
        /// <remarks>
        /// <p class="body">This method is called when "some" element is being hovered over. The element is obtained using the
        /// Infragistics.Win.ControlUIElementBase.ElementFromPoint method.
        /// </p>
        /// <p class="body">
        /// After obtaining the element XXXUIElement.ElementToReceiveMouseHover is called to obtain the element that should receive
        /// mouse hover notification and then OnMouseHover is called on that element to notify it of the mouse being hovered over it..
        /// Elements that don't need that information can return null from the XXXUIElement.ElementToReceiveMouseHover method.
        /// </p>
        /// </remarks>
        private void NotifyMouseHover(UIElement element)
        {
            if (element == null)
                return;
			
			this.lastElementThatWantedHover = element.ElementToReceiveMouseHover;
			
			if (this.lastElementThatWantedHover != null)
			{
                UIElement tempElem = this.lastElementThatWantedHover;
                this.mouseHoverFired = true;
				tempElem.OnMouseHover();

				if ( null != tempElem.ToolTipItem )
					ControlUIElementBase.MouseHoverToolTipElement( this.UltraControl, tempElem );                
			}
		}
		#endregion //NotifyMouseHover

		#region OnHoverTimer_Tick
		/// <summary>
		/// Notify the element that mouse is being hovered over it.
		/// </summary>
		/// <param name="sender">The object firing the event</param>
        /// <param name="e">The EventArgs object that contains the event data.</param>
		private void OnHoverTimer_Tick(object sender, EventArgs e)
		{
			this.VerifyIfElementsChanged( true );

			// stop timer.
			this.StopHoverTimer();

			// If mouse hover was fired before by someone else then return.
			if ( this.mouseHoverFired == true )
				return;

			Debug.Assert(this.Control != null);
			if (this.Control == null || this.Control.IsDisposed || this.Control.Disposing) 
				return;

			Point point = control.PointToClient(Control.MousePosition);

			// get the element from point.
			UIElement mouseHoverElement = this.ElementFromPoint(point);

            if (mouseHoverElement != null)
            {
                this.NotifyMouseHover(mouseHoverElement);
            }			
		}
		#endregion //OnHoverTimer_Tick

		#region ProcessClick

		internal void ProcessClick(object sender, System.EventArgs e)
		{
			// The pending flag is cleared on every click, so only the latest deferred click can be
			// delivered.
			this.clickPending = false;

            if ( null == this.control || !this.control.Enabled)
            {
                this.ignoreNextClick = false;
                return;
            }

            // if the Ctrl is currently in the process of whe mouse capture no need to re-sync,
			if (this.MouseCaptured )
			{
				// Clicks during capture are deferred rather than dropped. ProcessMouseUp fires
				// them once capture is released, so the click goes to the element under the final
				// mouse up.
				this.clickPending = true;
				return;
			}
			else 
			{
				this.SyncMouseEntered();

				if ( null != this.lastElementEntered && !this.ignoreNextClick )
					this.lastElementEntered.OnClick();
			}

			this.ignoreNextClick = false;
		}
		#endregion //ProcessClick

		#region ProcessDoubleClick
		
		internal void ProcessDoubleClick(object sender, System.EventArgs e)
		{
            if ( this.control == null || !this.control.Enabled )
                return;

            // Since the double click event is sent after down-up-down-up, we need to cache 
            // which element got the mouse down because the down-up part will cause that element
            // to blow away the last mouse entered element.
            // 
            if ( null != this.lastMouseDownFiredOnElement )
            {
                this.lastMouseDownFiredOnElement.OnDoubleClick( this.lastMouseDownInAdjustableArea );

                return;
            }

            this.SyncMouseEntered();

            if ( this.lastElementEntered != null )
                this.lastElementEntered.OnDoubleClick( false );

		}
		#endregion //ProcessDoubleClick

        #region ProcessFontChanged

        private void ProcessFontChanged(object sender, EventArgs e)
        {
			this.OnFontChanged();
        }
		#endregion //ProcessFontChanged
	
		#region ProcessGotFocus

		private void ProcessGotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(sender, e);
		}
		#endregion //ProcessGotFocus

        #region ProcessKeyDown

		/// <summary>
		/// Processes the KeyDown message
		/// </summary>
		/// <param name="sender">The control that fired the event.</param>
		/// <param name="e">The arguments associated with the event</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ProcessKeyDown(object sender, KeyEventArgs e)
        {
            // in case the user pressed Esc terminate the capture.
            //
            if ( e.KeyCode == Keys.Escape && this.MouseCaptured )
            {
                // the strategy might be interested in cancelling due to the
                // escape key being hit, so lets call TerminateCapture when
                // the strategy is capturing
				//
				// If an element has capture, its CancelCaptureOnEscape determines 
				// if ESCAPE key should cancel mouse capture.
				//
                if ( null != this.strategyWithCapture ||
					(null != this.elementWithCapture && this.elementWithCapture.CancelCaptureOnEscape) )
                {
                    this.TerminateCapture(true);
					return;
                }
            }

            // First check if there are any key actions. If not
            // exit since no more work needs to be done.
            // Otherwise check for following keys.
            // 
            KeyActionMappingsBase keyActionMappings = this.KeyActionMappings;

            if (keyActionMappings == null)
                return;

        	SpecialKeys specialKeyState = new SpecialKeys();

            if (e.Shift)
				specialKeyState |= SpecialKeys.Shift;
        	
			if (e.Control)
				specialKeyState |= SpecialKeys.Ctrl;
			
			if (e.Alt)
				specialKeyState |= SpecialKeys.Alt;

            KeyActionMappingBase[] mappings = keyActionMappings.GetActionMappings(e.KeyCode, this.CurrentState, specialKeyState );

            if (mappings != null && mappings.Length > 0) 
            {
                int mappingsSize = mappings.Length;

                // Every mapping for the key and state is run. The key counts as handled if any
                // action handles it.
                for (int i = 0; i < mappingsSize; i++)
                {
                    if (this.PerformKeyAction(mappings[i].ActionCode, e.Shift, e.Control))
                        e.Handled = true;
                }
            }
        }
		#endregion //ProcessKeyDown

		#region ProcessLostFocus
		/// <summary>
		/// Processes the lost focus event.
		/// </summary>
		/// <param name="sender">The control that fired the event.</param>
		/// <param name="e">The arguments associated with the event</param>
		private void ProcessLostFocus(object sender, EventArgs e)
		{
			this.OnLostFocus(sender, e);
		}
		#endregion //ProcessLostFocus

		#region ProcessMouseDown
		private void ProcessMouseDown(object sender, MouseEventArgs e)		
		{
			this.VerifyIfElementsChanged( true );

			// Any element tooltip is dismissed at once on a press, with no hide delay.
			ControlUIElementBase.HideToolTipImmediately();

			this.ignoreNextClick = false;
            this.lastMouseDownInAdjustableArea = false;
            this.lastMouseDownFiredOnElement = null;

			if ( null == this.control )
				return;

            this.mouseDownPt = new Point(e.X, e.Y);

			// UIElements don't process mouse events when disabled 
			// and the control element has the logic to call those functions.
			// 
			Control ctrl = this.control;
			if ( null == ctrl || !ctrl.Enabled )
				return;

			MouseMessageInfo msgInfo = new MouseMessageInfo(e.Button, MouseMessageType.Down, e.X, e.Y);

			// A derived class can take the press here and stop all further handling, including hit
			// testing and capture.
			if (this.OnPreMouseDown(ref msgInfo))
				return;

			//mouse down can only fire on one element, so we need to keep track of
			//the element that is actually fired on so we can take care of the capture below
			UIElement mouseDownElement					= null;
			//this flag is set if the element the mouse is currently over has an adjustable area
			//and the mouse is within that area in the element, used to determine resizing
			//to take place in the right element
			bool elementWithMouseHasAdjustableArea		= false;
			Point pt									= new Point(e.X, e.Y);

			if ( MouseButtons.Left == e.Button )
			{
				// Only a left button press can start a resize. An adjustable area found at the
				// point wins over the plain element below it.
				mouseDownElement = this.AdjustableElementFromPoint(pt);

				//only look for an element in the regular section if an
				//adjustable element is not found
				if ( mouseDownElement != null )
					elementWithMouseHasAdjustableArea = true;
			}

			if ( mouseDownElement == null )
				mouseDownElement = this.ElementFromPoint(pt);

			//if we cannot find an element, exit the function since there is nothing to do
			if ( mouseDownElement == null )
				return;

			this.ElementEntered(mouseDownElement);

			UIElement elementToGetClick = null;

			this.lastMouseDownInAdjustableArea = elementWithMouseHasAdjustableArea;
			// These are remembered for ProcessDoubleClick. The down-up pairs that come before a
			// double click can move lastElementEntered away from the element that was pressed.
			this.lastMouseDownFiredOnElement = mouseDownElement;

			//fire the mouse down on the UIElement letting it determine what to do.  
			//This method is overridable by the derived class to do some calculations
			//before actually firing the MouseDown method on the specific UIElements for some
			//cases, such as the main grid UIElements
			bool eventCanceled = mouseDownElement.OnMouseDown(e, elementWithMouseHasAdjustableArea, ref elementToGetClick);

			// A non-null elementToGetClick means the element asked for capture. Element capture
			// takes priority, so no selection strategy is consulted for this press.
			if (null != elementToGetClick)
			{
                // Try-catch all of Control.Capture calls in case some one overrode Capture setting
                // and pass a null value which would result in "Object reference not set to an instance 
                // of an object" error.
                //
                try
                {
                    this.control.Capture = true;
                }
                catch (Exception exception)
                {
                    ActTrace.WriteLine( exception, TraceCategory.Win, TraceLevel.Info );
                }
            
				this.elementWithCapture		= elementToGetClick;
				controlElementWithCapture	= this;
				
				// The cursor is fixed when the press starts, so it stays the same during the drag
				// even when the pointer leaves the element. On a resize area it is the element's
				// adjustable cursor.
				if ( elementWithMouseHasAdjustableArea )
					this.captureCursor		= mouseDownElement.GetAdjustableCursor(pt);
				else
					this.captureCursor		= mouseDownElement.Cursor;

				return;
			}

			// Only a left press that was not cancelled goes to the selection strategy.
			if ( eventCanceled || e.Button != MouseButtons.Left )
				return;

			// If the mouse down wasn't captured, see if the element supports 
			// SelectableItem property, and if so get the selection strategy and
			// forward the mouse message to it.
			//
			ISelectionManager selectionManager = this.UltraControl.SelectionManager;

			if ( null == selectionManager )
				return;

			Infragistics.Shared.ISelectableItem selectableItem = mouseDownElement.SelectableItem;

			if ( null == selectableItem )
				return;

			ISelectionStrategy strategy = selectionManager.GetSelectionStrategy( selectableItem );

			if ( null == strategy )
				return;

			strategy.OnMouseMessage( selectableItem, ref msgInfo );

			// If capture was initiated, save the strategy.
			//
			if ( this.control.Capture )
			{
				this.strategyWithCapture	= strategy;

				// Cursor is fetched using CurrentCursor method
				this.captureCursor			= null;

				controlElementWithCapture	= this;
			}
		}
		#endregion //ProcessMouseDown

		#region ProcessMouseEnter
		private void ProcessMouseEnter(object sender, EventArgs e)
		{
			// Reset the mouseLeft flag
			this.mouseLeft = false;
			
			// Initialize the mouse move recieved time if hover delay isn't explicitly set by
			// the application.
			if ( -1 == this.mouseHoverDelay )
				this.lastMouseMoveRecievedTime = System.Environment.TickCount;

			// Clear the flag since a new session is here now.
			this.mouseHoverReceived = false;

			// Some optimizations.
			// 
			if ( null == this.control || !this.control.Enabled )
				return;

			// If someone has the mouse captured that call mouse move so they can do their stuff.
			//
			this.VerifyCapture();
			// While capture is held, elsewhere or here, enter and leave stay frozen until capture
			// ends.
			if (!this.MouseCaptured )
			{
				this.SyncMouseEntered();
			}
		}

		#endregion //ProcessMouseEnter
		
		#region ProcessMouseHover
		private void ProcessMouseHover(object sender, EventArgs e)		
		{
			this.VerifyIfElementsChanged( true );
			
			// Check if mouse hover used the grids original timing mechanism to 
			// initiate the hover event. If it did we know so calculate the
			// hoverDelay based on the time it took to fire this event since the last one.
			//
			// Make sure that hover delay is set only once since we use it to set the Interval
			// of the hover timer.
			//
			if ( -1 == this.mouseHoverDelay && this.lastMouseMoveRecievedTime >= 0 )
			{
				// *** NOTE ***
				// Microsoft forgot to update Help for .NET 1.0 to document that Environment.TickCount
				// can be negative. So make sure to protect from that.
				//
				int eventTiming = System.Environment.TickCount - this.lastMouseMoveRecievedTime;
				if ( eventTiming < 0 )
					eventTiming = -eventTiming;

				this.mouseHoverDelay = eventTiming;
			}

			// Element hover timing in CheckMouseHoverStatus only starts after the control has
			// raised its own first hover in this mouse session.
			this.mouseHoverReceived = true;

			// Some optimizations.
			// 
			if ( null == this.control || !this.control.Enabled )
				return;

			// If someone has the mouse captured that call mouse move so they can do their stuff.
			//
			this.VerifyCapture();
			if (this.MouseCaptured )
				return;

			if ( null == this.Control || this.Control.IsDisposed || this.Control.Disposing )
				return;

			Point point = control.PointToClient( Control.MousePosition );

			// Reset any saved UIElement that set to the ElementToReceiveMouseHover property
			// of the element that is currently being hovered over.
			//
			this.lastElementThatWantedHover = null;
			// Reset the mouseHoverFired flag.
			this.mouseHoverFired = false;

			// get the element from point and notify it of the mouse hover.
			this.NotifyMouseHover(this.ElementFromPoint(point));
		}
		#endregion //ProcessMouseHover

		#region ProcessMouseLeave
		private void ProcessMouseLeave(object sender, EventArgs e)
		{
			// We need to set the mouseLeft flag so that a redraw while the mouse
			// is outside the control doesn't re-establish a 'hovering' state.
			this.mouseLeft = true;

			// Stop the mouse hover timer.
			this.StopHoverTimer();

			// Clear the flag since a new session is here now.
			this.mouseHoverReceived = false;
			
			// Some optimizations.
			// 
			if ( null == this.control || !this.control.Enabled )
				return;

			// If someone has the mouse captured then do nothing.
			//
			this.VerifyCapture();
			// On mouse leave, only leave events are fired, with no new enter. While capture is
			// held, enter and leave state is left alone until capture ends.
			if (!this.MouseCaptured )
				this.SyncMouseEntered( true );
		}
		#endregion //ProcessMouseleave

		#region ProcessMouseMove
		private void ProcessMouseMove(object sender, MouseEventArgs e)
		{
			this.VerifyIfElementsChanged( true );

			// Initialize the mouse move recieved time if hover delay isn't explicitly set by
			// the application.
			if ( -1 == this.mouseHoverDelay )
				this.lastMouseMoveRecievedTime = System.Environment.TickCount;

            // Some optimizations.
            // 
            if ( null == this.control || !this.control.Enabled )
                return;

			// If someone has the mouse captured that call mouse move so they can do their stuff.
			//
            this.VerifyCapture();
			// While an element holds capture, every move goes to it, even when the pointer is
			// outside it. Enter, leave and hover tracking are skipped for that time.
			if ( null != this.elementWithCapture )
			{
                // A captured element that was disposed mid-drag is released as aborted. The move
                // then falls through to normal hit testing instead of reaching a dead element.
                if (this.elementWithCapture.Disposed)
                {
                    this.TerminateCapture(true);
                }
                else
                {
                    this.elementWithCapture.OnMouseMove(e);
                    return;
                }
			}

			UIElement element = this.ElementFromPoint(new Point(e.X, e.Y));

			// A strategy with capture gets the move instead of the element events. The hit
			// element's selectable item is passed, or null when the point is over no element.
			if ( null != this.strategyWithCapture )
			{
				// Reset if we are waiting for the mouse down point so that the appropriate
				// function is called when the mouse travels a minimum distance.
				//
				if ( !this.mouseDownPt.IsEmpty )
				{
					int dx = this.mouseDownPt.X - e.X;
					int dy = this.mouseDownPt.Y - e.Y;

					// This gives the absolute value. A difference of -3 becomes 3. A difference of
					// 0 stays 0 and so falls under the threshold.
					dx = dx > 0 ? dx : dx * -1;
					dy = dy > 0 ? dy : dy * -1;

					// Instead of using the system wide Drag Sensitivity setting, just
					// use 2 (the threshold we use when we determine if a mouse trap
					// should end).  This is a better indication and the value makes
					// more sense here.
					if ( dx < 2 && dy < 2 )
						return;
				}

				MouseMessageInfo info = new MouseMessageInfo(e.Button, MouseMessageType.Move, e.X, e.Y);

				Infragistics.Shared.ISelectableItem selectableItem	= null;

				if ( null != element )
					selectableItem = element.SelectableItem;

				this.strategyWithCapture.OnMouseMessage( selectableItem, ref info );
				return;
			}
			
			this.ElementEntered(element);

			if ( null != element )
			{
				// If we are not capturing, call mouse move on the element that is
				// being entered.
				//
				element.OnMouseMove(e);

				// After the element's move handler has run, hover timing is restarted for the
				// element now under the mouse.
				this.CheckMouseHoverStatus(element);
			}
		}
		#endregion //ProcessMouseMove

		#region ProcessMouseUp
		private void ProcessMouseUp(object sender, MouseEventArgs e)
		{
            // The press point is reset to (0,0), which Point.IsEmpty reports as empty. This turns
            // off the drag threshold in ProcessMouseMove until the next mouse down.
            this.mouseDownPt.X = 0;
            this.mouseDownPt.Y = 0;

			UIElement mouseUpElement = null;

			if ( null != this.elementWithCapture )
			{
				mouseUpElement = elementWithCapture;
				
                // Capture is ended with aborted set to false. A normal mouse up is not a
                // cancellation, so OnCaptureAborted is not raised. The element is kept in a local
                // because the field is cleared first.
                this.TerminateCapture(false);
            
				// set a flag indicating whether we should ignore the next
				// click event
				//
				this.ignoreNextClick = mouseUpElement.OnMouseUp(e);
			}
			else if ( null != this.strategyWithCapture )
			{
				ISelectionStrategy strategy = this.strategyWithCapture;

				// The strategy is read into a local before capture ends, because TerminateCapture
				// sets the field to null. It then still gets the Up message, passed as a normal
				// end rather than a cancel.
				this.TerminateCapture(false);

				MouseMessageInfo info = new MouseMessageInfo(e.Button, MouseMessageType.Up, e.X, e.Y);

				Infragistics.Shared.ISelectableItem item = null;

				// Elements may have been rebuilt during the drag. They are checked before the hit
				// test so the mouse up is resolved against the current tree.
				VerifyIfElementsChanged( true );

				mouseUpElement = this.ElementFromPoint(new Point(e.X, e.Y));

				if ( null != mouseUpElement )
					item = mouseUpElement.SelectableItem;

				strategy.OnMouseMessage( item, ref info );

				if ( mouseUpElement != null )
				   this.ignoreNextClick = mouseUpElement.OnMouseUp(e);

				return;
			}
			else
			{
				// ensure that lastElementEntered is in sync with the mouse position
				this.SyncMouseEntered();

				// if we didnt have the mouse capture we need to forward the message
				// to the element under the mouse
				mouseUpElement = this.lastElementEntered;

				if ( mouseUpElement != null )
				   this.ignoreNextClick = mouseUpElement.OnMouseUp(e);
				
			}


			// A click that came while capture was held was deferred by ProcessClick. It is
			// delivered here to the element that got the mouse up, unless that element asked for
			// the next click to be ignored.
			if (this.clickPending && mouseUpElement != null)
			{
				this.clickPending = false;

				// if we had the mouse up insome element like the
				// dropbutton on a combo dont fire a second click
				if (this.ignoreNextClick)
				{
					this.ignoreNextClick = false;
					return;
				}

				mouseUpElement.OnClick();
			}
		}
		#endregion //ProcessMouseUp

		#region ProcessResize

		private void ProcessResize(object sender, System.EventArgs e)
		{
			// Before the handle is created, the client rectangle is not final. The next Draw sets
			// the rect anyway.
			if ( ! this.Control.Created )
				return;

			// we need to update the rect and reposition
			this.Rect = control.ClientRectangle;
			this.Invalidate();
		}
		#endregion //ProcessResize

		#region ProcessVisibleChanged

		private void ProcessVisibleChanged(object sender, EventArgs e)
		{
			// ensure that lastElementEntered is in sync with the mouse position
			this.SyncMouseEntered();
		}
		#endregion //ProcessVisibleChanged

		#region RestartHoverTimer
		private void RestartHoverTimer( )
		{
			// The timer is only reset while it is running. After a hover has fired and stopped the
			// timer, staying on the same element does not re-arm it.
			if ( null != this.hoverTimer && this.hoverTimer.Enabled )
				this.StartHoverTimer( );
		}
		#endregion //RestartHoverTimer

		#region StartHoverTimer
		private void StartHoverTimer( )
		{
            //don't bother when handle is not yet created.
			if ( null == this.control || this.control.Disposing || this.control.IsDisposed || !this.control.IsHandleCreated )
				return;

            if (this.hoverTimer == null)
            {
                this.hoverTimer = Win.Utilities.CreateTimer();
                this.hoverTimer.Enabled = false;
                
                // Hook the tick
                //
                this.hoverTimer.Tick += new System.EventHandler(this.OnHoverTimer_Tick);
            }
            else if (this.hoverTimer.Enabled)
                this.hoverTimer.Stop();

			// If no delay was learned, or it came out as 0, a fallback of 2000 ms is used, because
			// a timer interval must be positive.
			if (this.mouseHoverDelay > 0)
				this.hoverTimer.Interval = this.mouseHoverDelay;
			else
				this.hoverTimer.Interval = 2000;

			// Start the timer.
			//
			this.hoverTimer.Start();
		}
		#endregion //StartHoverTimer

		#region StopHoverTimer
		private void StopHoverTimer( )
		{
			if ( null != this.hoverTimer && this.hoverTimer.Enabled )
				this.hoverTimer.Stop( );
		}
		#endregion //StopHoverTimer
		
		#region SyncMouseEntered

        // This basically determines whether the mouse is inside the control and if it is
        // figures out the element that is currently under the mouse and notifies the
        // proper UIElements.
		//
		/// <summary>
		/// Ensures that the UIElement that is entered is in sync with the mouse position. 
		/// </summary>
		private void SyncMouseEntered()
		{
			this.SyncMouseEntered(false);
		}
		
		private void SyncMouseEntered(bool triggerMouseLeavesOnly)
		{
            // Check if the control is disposed/disposing. If it is, avoid further processing
            // since we no longer need to do so and accessing the control will cause AV.
            //
            if (null == this.control || this.control.IsDisposed)
                return;

			// Get the current mouse position on the grid
			Point pt = control.PointToClient( Control.MousePosition );

			UIElement element;
			
			if (!control.Visible)
			{
				// A hidden control has no element under the mouse. Passing null makes every
				// element entered so far receive a leave.
				element = null;
			}
			else if ( null != this.lastElementEntered &&
				this.lastElementEntered.PointInElement( pt ) )
			{
				// Start looking at the lastElementEntered since the point is
				// in its rect
				element = this.lastElementEntered.ElementFromPoint(pt);
			}
			else
			{
				// Get the element that the point is over
				element = this.ElementFromPoint(pt);
			
			}

			this.ElementEntered( element, triggerMouseLeavesOnly );
			
		}
		#endregion // SyncMouseEntered

		#region TerminateCapture

		private void TerminateCapture(bool aborted)
		{
			// The static reference is cleared before any callback runs. OnCaptureAborted,
			// OnCancelMode and SyncMouseEntered can then re-enter capture logic without seeing
			// this element as the holder.
			if (controlElementWithCapture == this)
				controlElementWithCapture = null;

			// check if this control has captured an element
			//
			if ( this.elementWithCapture != null )
			{
				// The field is copied and cleared before OnCaptureAborted is called. A handler
				// that reads ElementWithMouseCapture or starts a new capture then finds the old
				// capture already gone.
				UIElement localElementWithCapture = this.elementWithCapture;

				this.elementWithCapture = null;
				this.captureCursor = null;

				if (this.control != null && this.control.Capture)
					this.control.Capture = false;

				if ( aborted )
					localElementWithCapture.OnCaptureAborted();
			}

			// Release the mouse capture to the selection strategy if any
			//
			if ( strategyWithCapture != null )
			{
				ISelectionStrategy localStrategyWithCapture = strategyWithCapture;

				this.strategyWithCapture = null;

				// Cursor is fetched using CurrentCursor proeprty
				//
				this.captureCursor = null;

				if (this.control != null && this.control.Capture)
					this.control.Capture = false;

				// Notify the strategy of the cancel.
				//
				if ( aborted )
					localStrategyWithCapture.OnCancelMode();
			}

			// After capture ends, the mouse may be over a different element than the one that held
			// it. Re-syncing here fires the enter and leave notifications that were held back
			// while the mouse was captured.
			this.SyncMouseEntered();
		}
		#endregion //TerminateCapture

		#region VerifyCapture

		private void VerifyCapture()
		{
			// Let the control element that has capture verify its own capture first.
			if ( controlElementWithCapture != null && controlElementWithCapture != this )
			{
				try
				{
					controlElementWithCapture.VerifyCapture();
				}
				catch( Exception )
				{
					controlElementWithCapture = null;
				}
			}

			// If the mouse is captured verify that the control actually has it because 
			// the form may have gotten deactivated and when it was activated the mouse
			// may have not been captured again (if the mouse was pressed over something
			// other than the control when the form was deactivated).
            if (this.MouseCaptured)
            {
                // Windows can take capture away without this element hearing of it, for example
                // when the form is deactivated and reactivated after a press elsewhere. Checking
                // the control's real Capture flag finds such stale state, and ending it as aborted
                // lets the element or strategy clean up.
                if (control == null || !control.Capture)
                    this.TerminateCapture(true);
            }
        }
		#endregion //VerifyCapture

        #region ProcessDisposed

        private void ProcessDisposed(object sender, EventArgs e)
        {
            try
            {
                this.TerminateCapture();
            }
            // When dragging, capture may be aborted because of the processing
            // that may occur on the capture which could dispose of the control
            // or one of the UIElements associated with it.
            //
			catch ( Exception e2 )
			{
                ActTrace.WriteLine( e2, TraceCategory.Win, TraceLevel.Info );
			}

			// Stop the hover timer since it holds on to references to this control instance.
			//
			this.StopHoverTimer();
            // added for perf. once we detect that we have been disposed we 
            // can unhook the events
			//
			if ( null != this.control && this.eventsHooked ) 
			{
				this.eventsHooked = false;
                
                // unhook events
                //
                this.control.MouseDown			-= new MouseEventHandler(this.ProcessMouseDown);
                this.control.MouseMove			-= new MouseEventHandler(this.ProcessMouseMove);
                this.control.MouseUp			-= new MouseEventHandler(this.ProcessMouseUp);
                this.control.MouseHover			-= new System.EventHandler(this.ProcessMouseHover);
                this.control.MouseEnter			-= new EventHandler(this.ProcessMouseEnter);
                this.control.MouseLeave			-= new EventHandler(this.ProcessMouseLeave);
                this.control.Resize				-= new EventHandler(this.ProcessResize);
                this.control.GotFocus			-= new EventHandler(this.ProcessGotFocus);
                this.control.LostFocus			-= new EventHandler(this.ProcessLostFocus);
                this.control.Click				-= new EventHandler(this.ProcessClick);
                this.control.DoubleClick		-= new EventHandler(this.ProcessDoubleClick);
                this.control.FontChanged		-= new EventHandler(this.ProcessFontChanged);
                this.control.VisibleChanged		-= new EventHandler(this.ProcessVisibleChanged);
                // This handler is unhooked last, so it runs only once even if Disposed is raised
                // again.
                this.control.Disposed			-= new EventHandler(this.ProcessDisposed);
            }           
        }
        #endregion //ProcessDisposed

		#region VerifyIfElementsChanged

		/// <summary>
		/// Checks to see if elements changed and updates the state if
		/// they have
		/// </summary>
		/// <param name="verify">True to verify the child elements.</param>
		private void VerifyIfElementsChanged( bool verify )
		{
			if ( this.elementsChanged )
			{
				// The flag is cleared before the verify. Work done during verify can set it again
				// and be picked up on the next call instead of being lost.
				this.elementsChanged = false;
				if ( verify )
					this.VerifyChildElements( true );

                // Once the mouse has left the control, changes to the elements must not start a
                // new entered or hover state from a stale mouse position. Re-sync happens only
                // when no control holds capture.
                if (!this.mouseLeft)
                {
                    this.VerifyCapture();

                    if (controlElementWithCapture == null)
                        this.SyncMouseEntered();
                }
			}
		}
		#endregion //VerifyIfElementsChanged

		#region ToolTip functionality

		// Tooltip functionality for element based tooltips.
		// 

		#region ToolTipHideTimer

		private static System.Windows.Forms.Timer ToolTipHideTimer
		{
			get
			{
				if ( null == ControlUIElementBase.toolTipHideTimer )
				{
					// The hide timer is created lazily and disposed after each use. Its existence
					// therefore shows that a hide is pending.
					ControlUIElementBase.toolTipHideTimer = Infragistics.Win.Utilities.CreateTimer( );

					// Hook in the event handler
					ControlUIElementBase.toolTipHideTimer.Tick += new EventHandler( OnToolTipHideTimerTick );
				}

				return ControlUIElementBase.toolTipHideTimer;
			}
		}

		#endregion // ToolTipHideTimer

		#region OnToolTipHideTimerTick

		private static void OnToolTipHideTimerTick( object sender, EventArgs e )
		{
			ControlUIElementBase.HideToolTipImmediately( );
		}

		#endregion // OnToolTipHideTimerTick

		#region HideToolTipImmediately

		private static void HideToolTipImmediately( )
		{
			// The timer is disposed first so a tick that is already queued cannot act on the
			// tooltip while it is torn down.
			ControlUIElementBase.DisposeToolTipTimer( );

			ControlUIElementBase.DisposeToolTip( );
			ControlUIElementBase.lastToolTipElement = null;
			ControlUIElementBase.lastToolTipUltraControl = null;
		}

		#endregion // HideToolTipImmediately

		#region DisposeToolTip

		private static void DisposeToolTip( )
		{
			if ( null != ControlUIElementBase.toolTip )
			{
				ControlUIElementBase.toolTip.Hide( );
				ControlUIElementBase.toolTip.Dispose( );

				ControlUIElementBase.toolTip = null;
			}
		}

		#endregion // DisposeToolTip

		#region DisposeToolTipTimer

		private static void DisposeToolTipTimer( )
		{
			if ( null != ControlUIElementBase.toolTipHideTimer )
			{
				ControlUIElementBase.toolTipHideTimer.Enabled = false;
				ControlUIElementBase.toolTipHideTimer.Dispose( );
				ControlUIElementBase.toolTipHideTimer = null;
			}
		}

		#endregion // DisposeToolTipTimer

		#region HideToolTip

		private static void HideToolTip( )
		{
			if ( null != ControlUIElementBase.toolTip )
				ControlUIElementBase.toolTip.Hide( );

			ControlUIElementBase.ToolTipHideTimer.Interval = ControlUIElementBase.ToolTipHideDelay;
			ControlUIElementBase.ToolTipHideTimer.Enabled = true;
		}

		#endregion // HideToolTip

		#region LastToolTipElement

		private static UIElement LastToolTipElement
		{
			get
			{
				return ControlUIElementBase.lastToolTipElement;
			}
		}

		#endregion // LastToolTipElement

		#region MouseEnterToolTipElement

		private static void MouseEnterToolTipElement( IUltraControl ultraControl, UIElement element )
		{
			if ( null == element || null == element.ToolTipItem )
				return;

			// An element tooltip is moved on entry only while the hide delay from a recent leave
			// is still running. Moving from one tooltip element to the next then shows the new tip
			// at once, with no new hover wait.
			if ( null == ControlUIElementBase.toolTipHideTimer )
				return;

			// A tooltip from another control is never carried over on enter. It is dismissed at
			// once instead.
			if ( ControlUIElementBase.lastToolTipUltraControl != ultraControl )
			{
				ControlUIElementBase.HideToolTipImmediately( );
				return;
			}

			// Here proceed. Get the tool tip info by calling the tool tip provider.
			//
			Point point = Control.MousePosition;

			ToolTipInfo originalInfo = new ToolTipInfo( point );
			ToolTipInfo wikenupInfo = element.ToolTipItem.GetToolTipInfo( point, element, lastToolTipElement, originalInfo );
			
			// An empty or null text from the provider means this element shows no tooltip here.
			if ( null == wikenupInfo.ToolTipText || 0 == wikenupInfo.ToolTipText.Length )
				return;

			// The pending hide is cancelled so the tooltip just shown is not closed by the old
			// timer.
			ControlUIElementBase.DisposeToolTipTimer( );
			ControlUIElementBase.ShowToolTip( ultraControl, element, wikenupInfo );
		}

		#endregion // MouseEnterToolTipElement

		#region MouseLeaveToolTipElement

		private static void MouseLeaveToolTipElement( IUltraControl ultraControl, UIElement element )
		{
			// Leaving the element does not hide the tooltip at once. It hides the window and arms
			// the 200 ms timer that disposes it, which leaves time to enter a nearby tooltip
			// element.
			if ( element == ControlUIElementBase.lastToolTipElement )
			{
				ControlUIElementBase.HideToolTip( );
			}
		}

		#endregion // MouseLeaveToolTipElement

		#region MouseHoverToolTipElement

		private static void MouseHoverToolTipElement( IUltraControl ultraControl, UIElement element )
		{
			// A hover over the element that already shows the tooltip does not rebuild it.
			if ( element == ControlUIElementBase.LastToolTipElement )
				return;

			// Check that we aren't currently capturing this element (e.g. when a CellUIElement has 
			// captured the mouse and switches to edit mode and underlying editor creates a mouse hover)
			if ( ControlUIElementBase.ControlElementWithMouseCapture != null )
				if ( ControlUIElementBase.ControlElementWithMouseCapture.ElementWithMouseCapture == element )
					return;

			Point point = Control.MousePosition;

			ToolTipInfo originalInfo = new ToolTipInfo( point );
			ToolTipInfo wikenupInfo = element.ToolTipItem.GetToolTipInfo( Control.MousePosition, element, lastToolTipElement, originalInfo );
            
			if ( null == wikenupInfo.ToolTipText || 0 == wikenupInfo.ToolTipText.Length )
				return;

			ControlUIElementBase.ShowToolTip( ultraControl, element, wikenupInfo );
		}

		#endregion // MouseHoverToolTipElement

		#region ShowToolTip

		private static void ShowToolTip( IUltraControl ultraControl, UIElement element, ToolTipInfo toolTipInfo )
		{
			// One tooltip is shared by all controls. It is tied to the control of the first
			// element that needs it and kept until it is disposed.
			if ( null == ControlUIElementBase.toolTip )
				ControlUIElementBase.toolTip = new ToolTip( element.Control );

			ControlUIElementBase.lastToolTipElement = element;
			ControlUIElementBase.lastToolTipUltraControl = ultraControl;

			ToolTip toolTip = ControlUIElementBase.toolTip;
			toolTip.ToolTipText = toolTipInfo.ToolTipText;

			if ( toolTipInfo.BackColor.IsEmpty )
				toolTip.BackColor = SystemColors.Info;
			else
				toolTip.BackColor = toolTipInfo.BackColor;

			if ( toolTipInfo.ForeColor.IsEmpty )
				toolTip.ForeColor = SystemColors.InfoText;
			else
				toolTip.ForeColor = toolTipInfo.ForeColor;

			// The tooltip is shown straight away with no auto-hide. Hiding is done by the leave
			// timer or by the next mouse down.
			toolTip.InitialDelay = 0;
			toolTip.AutoPopDelay = 0;

			toolTip.BorderStyle = toolTipInfo.BorderStyle;

			if ( null != toolTipInfo.Font )
			{
				toolTip.Font = toolTipInfo.Font;
			}
			else
			{
				// The font is disposed right after it is set, so the tooltip must hold its own
				// copy. Otherwise it would keep a disposed font.
				Font font = new Font( "Tahoma", 8 );
				toolTip.Font = font;
				font.Dispose( );
			}

			// The owner form is looked up each time, and a failure is logged rather than stopping
			// the tooltip from showing.
			if ( null != toolTip.OwningControl )
				try
				{
					toolTip.Owner = toolTip.OwningControl.FindForm( );
				}
				catch ( Exception e )
				{
					ActTrace.WriteLine( e, TraceCategory.Win, TraceLevel.Info );
				}

			// Set the boolean variables based off of DefaultableBoolean values.
			//
			bool adjustLeft = toolTipInfo.AdjustLeft != DefaultableBoolean.False;
			bool adjustTop = toolTipInfo.AdjustTop != DefaultableBoolean.False;
			bool adjustWidth = toolTipInfo.AdjustWidth != DefaultableBoolean.False;
			
			bool excludeX = toolTipInfo.ExcludeX != DefaultableBoolean.False;
			bool excludeY = toolTipInfo.ExcludeY != DefaultableBoolean.False;

			bool hasEditor = null != toolTipInfo.Editor;
			bool hasEditorOwner = null != toolTipInfo.EditorOwner;

			// Use the other overload to support the Editor, EditorOwner, and 
			// EditorOwnerContext supplied via the toolTipInfo.
			//
			if ( hasEditor && hasEditorOwner )
			{
				bool calculateEmbeddableEditorSize = toolTipInfo.CalculateEmbeddableEditorSize != DefaultableBoolean.False;
				toolTip.Show( new Rectangle( toolTipInfo.Location, toolTipInfo.Size ), calculateEmbeddableEditorSize, adjustLeft, adjustTop,
					toolTipInfo.ExclusionRect, excludeX, excludeY, toolTipInfo.Editor, toolTipInfo.EditorOwner, toolTipInfo.EditorOwnerContext );
			}
			else
			{
				toolTip.Show( new Rectangle( toolTipInfo.Location, toolTipInfo.Size ), toolTipInfo.MaxWidth, adjustLeft, adjustTop,
					adjustWidth, toolTipInfo.ExclusionRect, excludeX, excludeY );
			}
		}

		#endregion // ShowToolTip
 
		#endregion // ToolTip functionality
	}
}
