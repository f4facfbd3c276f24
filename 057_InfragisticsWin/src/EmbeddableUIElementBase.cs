using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// The base class for all embeddable <see cref="Infragistics.Win.UIElement"/> objects.
    /// </summary>
    public abstract class EmbeddableUIElementBase : UIElement
    {
        /// <summary>
        /// These fields are all set by Initialize and can be reset by a later Initialize call,
        /// which allows an element instance to be reused for another owner or context.
        /// </summary>
        private EmbeddableEditorOwnerBase owner;
        private EmbeddableEditorBase editor;
        private object ownerContext;
        private bool includeEditElements;
        private bool reserveSpaceForEditElements;
        private bool drawOuterBorders;
        private bool isToolTip;

        
        /// <summary>
        /// These private delegates back the custom MouseDown, MouseUp and DoubleClick event
        /// accessors below.
        /// </summary>
        private EmbeddableMouseDownEventHandler elementMouseDownDelegate;
        private EmbeddableMouseEventHandler elementMouseUpDelegate;
        private EmbeddableClickEventHandler elementDoubleClickDelegate;
        /// <summary>
        /// This flag is kept only by OnMouseEnter and OnMouseLeave and feeds IsHotTracking.
        /// </summary>
        private bool isMouseOverElement;

        /// <summary>
        /// Initializes a new instance of the <see cref="EmbeddableUIElementBase"/> class.
        /// </summary>
        /// <param name="parentElement">Parent <see cref="UIElement"/>.</param>
        /// <param name="owner">Owner.</param>
        /// <param name="editor">Associated <see cref="EmbeddableEditorBase"/>.</param>
        /// <param name="ownerContext">Context (<see cref="EmbeddableEditorOwnerBase"/> can be associated with more than one element, in that case it must provide implementation for each context).</param>
        /// <param name="includeEditElements">Indicates if element should include elements associated with enterin edit mode.</param>
        /// <param name="reserveSpaceForEditElements">Indicates if space for edit elements will be reserved if they are not displayed.</param>
        /// <param name="drawOuterBorders">Indicates if element should draw its outer borders. In case of <see cref="CellUIElement"/> for instance,
        /// this should be true when the cell is selected so borders of cell and embeddable elements are draw in the same color.</param>
        /// <param name="isToolTip">Indicates if element will display in its own tip window.</param>
        protected EmbeddableUIElementBase(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip) : base(parentElement)
        {
            this.Initialize(owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
        }

        #region OnMouseDown
        /// <summary>
        /// Called when mouse button was pressed with the mouse cursor over the element. Allows element to eat the message.
        /// </summary>
        /// <param name="e">Event information.</param>
        /// <param name="adjustableArea">True is an adjustable area borders a split and has possession of the mouse.</param>
        /// <param name="captureMouseForElement"><see cref="UIElement"/> that should receive mouse messages.</param>
        /// <returns>True if message has been eaten and should not be passed to the underlying element.</returns>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // In design mode the owner and element handlers are bypassed entirely, so the designer
            // gets the base mouse handling.
            if ( this.Owner != null && this.Owner.DesignMode )
                return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

            // A handler that sets EatMessage stops the base handling; the base handler still runs
            // only when the message was not eaten.
            if (this.RaiseMouseDownEvent(this, e, false))
                return true;

            return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);
        }
        #endregion //OnMouseDown

        #region OnMouseUp
        /// <summary>
        /// Called when mouse button was released with the mouse cursor over the element. Allows element to eat the message.
        /// </summary>
        /// <param name="e">Event information.</param>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            // Mouse up cannot be eaten: handlers are notified and the base result is returned
            // regardless.
            this.RaiseMouseUpEvent(this, e, false);
            return base.OnMouseUp (e);
        }
        #endregion //OnMouseUp

        #region OnDoubleClick
        /// <summary>
        /// Allows element to respond to double click mouse action.
        /// </summary>
        /// <param name="adjustableArea">True if mouse cursor is over an adjustable area.</param>
		protected internal override void OnDoubleClick(bool adjustableArea)        
        {
            // The base double-click handling is never called here; only the owner and element
            // handlers are notified.
            this.RaiseDoubleClickEvent(this, false);
        }
        #endregion //OnDoubleClick

        #region OnMouseEnter
        /// <summary>
        /// Called when element receives notification that the mouse cursor has entered its rectangle.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            // This flag must be set before the base call, so hot-tracking checks made during the
            // base enter handling already see the mouse as over the element.
            this.isMouseOverElement = true;
            base.OnMouseEnter();
        }
        #endregion //OnMouseEnter

        #region OnMouseLeave
        /// <summary>
        /// Called when element receives notification that the mouse cursor has left its rectangle.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // The flag is cleared before the base call, so any redraw triggered by the leave sees
            // hot tracking as off.
            this.isMouseOverElement = false;
            base.OnMouseLeave();
        }
        #endregion //OnMouseLeave

        #region Initialize
        /// <summary>
        /// Intializes <see cref="EmbeddableUIElementBase" />.
        /// </summary>
        public void Initialize(EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
        {
            // No null checks are made, and Owner may be null. Most callers guard against that, but
            // IsHotTracking does not.
            this.owner = owner;
            this.editor = editor;
            this.ownerContext = ownerContext;
            this.includeEditElements = includeEditElements;
            this.reserveSpaceForEditElements = reserveSpaceForEditElements;
            this.drawOuterBorders = drawOuterBorders;
            this.isToolTip = isToolTip;
        }
        #endregion //Initialize

        #region RaiseMouseDownEvent
        /// <summary>
        /// Raises the <see cref="MouseDown"/> event.
        /// </summary>
        /// <param name="sender">Specifies the source of the event.</param>
        /// <param name="mouseArgs"><see cref="MouseEventArgs"/> instance containing the event data</param>
        /// <param name="isButton">Indicates if underlying element was a button</param>
        /// <returns>True if event was handled.</returns>
        public bool RaiseMouseDownEvent(UIElement sender, MouseEventArgs mouseArgs, bool isButton )
        {
            // One args instance is shared between the owner and the element handlers, so either
            // can set EatMessage, and the element handler sees what the owner set. Eating starts
            // as false.
            EmbeddableMouseDownEventArgs e = new EmbeddableMouseDownEventArgs(this, isButton, mouseArgs, false);
            // The owner is notified before element subscribers, so element handlers can override
            // the owner's EatMessage decision.
            if (this.Owner != null)
                this.Owner.OnEditorMouseDown(this, e);

            if ( this.elementMouseDownDelegate != null )
                this.elementMouseDownDelegate( sender, e );

            // The result reports only EatMessage; the isButton flag has no effect on it.
            return e.EatMessage;
        }
        #endregion //RaiseMouseDownEvent

        #region RaiseMouseUpEvent
        /// <summary>
        /// Raises the <see cref="MouseUp"/> event.
        /// </summary>
        /// <param name="sender">Specifies the source of the event.</param>
        /// <param name="mouseArgs"><see cref="MouseEventArgs"/> instance containing the event data</param>
        /// <param name="isButton">Indicates if underlying element was a button</param>
        public void RaiseMouseUpEvent(UIElement sender, MouseEventArgs mouseArgs, bool isButton)
        {
            // Unlike mouse down, the owner and the element handlers each get a separate args
            // instance.
            if (this.Owner != null)
                this.Owner.OnEditorMouseUp(this, new EmbeddableMouseEventArgs(this, isButton, mouseArgs));

            if (this.elementMouseUpDelegate != null)
                this.elementMouseUpDelegate(sender, new EmbeddableMouseEventArgs(this, isButton, mouseArgs));
        }
        #endregion //RaiseMouseUpEvent

        #region RaiseDoubleClickEvent
        /// <summary>
        /// Raises the <see cref="DoubleClick"/> event.
        /// </summary>
        /// <param name="sender">Specifies the source of the event.</param>
        /// <param name="isButton">Indicates if underlying element was a button</param>
        public void RaiseDoubleClickEvent(UIElement sender, bool isButton)
        {
            // The owner is notified first, then element subscribers, each with its own args
            // instance.
            if (this.Owner != null)
                this.Owner.OnEditorDoubleClick(this, new EmbeddableClickEventArgs(this, isButton));
            
            if (this.elementDoubleClickDelegate != null)
                this.elementDoubleClickDelegate(sender, new EmbeddableClickEventArgs(this, isButton));
        }
        #endregion //RaiseDoubleClickEvent

        #region Owner
        /// <summary>
        /// Returns the owner of the element.
        /// </summary>
        public EmbeddableEditorOwnerBase Owner
        {
            get { return this.owner; }
        }
        #endregion //Owner

        #region Editor
        /// <summary>
        /// Returns the editor associated with the element.
        /// </summary>
        public EmbeddableEditorBase Editor
        {
            get { return this.editor;}
        }
        #endregion //Editor

        #region OwnerContext
        /// <summary>
        /// Returns context for which the element should work.
        /// </summary>
        public object OwnerContext
        {
            get { return this.ownerContext; }
        }
        #endregion //OwnerContext

        #region IncludeEditElements
        /// <summary>
        /// Indicates if space for elements associated with edit mode of editor owner should be reserved.
        /// </summary>
        public bool IncludeEditElements
        {
            get { return this.includeEditElements; }
        }
        #endregion //IncludeEditElements

        #region ReserveSpaceForEditElements
        /// <summary>
        /// Indicates if space for edit elements will be reserved if they are not displayed.
        /// </summary>
        public bool ReserveSpaceForEditElements
        {
            get { return this.reserveSpaceForEditElements; }
        }
        #endregion //ReserveSpaceForEditElements

        #region DrawOuterBorders
        /// <summary>
        /// Indicates if elements that draw outer borders.
        /// </summary>
        public bool DrawOuterBorders
        {
            get { return this.drawOuterBorders; }
        }
        #endregion //DrawOuterBorders

        #region IsToolTip
        /// <summary>
        /// Indicates if element will display in its own tip window.
        /// </summary>
        public bool IsToolTip
        {
            get { return this.isToolTip; }
        }
        #endregion //IsToolTip

        #region IsHotTracking
        /// <summary>
        /// Indicates if element is hot tracking.
        /// </summary>
        public bool IsHotTracking
        {
            // Owner is dereferenced without a null check, so an element initialized with a null
            // owner throws here. Owner permission is checked before the mouse-over flag, which is
            // the same order as in the expression.
            get { return this.Owner.IsHotTrackingEnabled(this.OwnerContext) && this.isMouseOverElement; }
        }
        #endregion //IsHotTracking

        #region IsMouseOverElement
        /// <summary>
        /// Indicates if mouse is over the element.
        /// </summary>
        public bool IsMouseOverElement
        {
            get { return this.isMouseOverElement; }
        }
        #endregion //IsMouseOverElement

        #region IsDataFullyVisible
        /// <summary>
        /// Indicates if checked state is fully visible.
        /// </summary>
        public virtual bool IsDataFullyVisible
        {
            // The base always reports the data as fully visible; derived elements override this
            // when content can be clipped.
            get { return true; }
        }
        #endregion //IsDataFullyVisible

        #region Events

        #region MouseDown
        /// <summary>
        /// Occurs when a mouse button was pressed while the mouse cursor was over the element.
        /// </summary>
        /// <remarks>
        /// <para class="body">An element receives this event when a user presses a mouse button while the mouse cursor is over the element. </para>
        /// </remarks>
        public event EmbeddableMouseDownEventHandler MouseDown
        {
            // The null check is redundant because delegate combine already handles a null target.
            // The field is not synchronized, so subscribing from several threads at once can lose
            // a handler.
            add { if (this.elementMouseDownDelegate == null) this.elementMouseDownDelegate = value; else this.elementMouseDownDelegate += value; }
            // Removing a handler when none is attached is a no-op.
            remove { if (this.elementMouseDownDelegate != null) this.elementMouseDownDelegate -= value; }
        }
        #endregion //MouseDown

        #region MouseUp
        /// <summary>
        /// Occurs when a mouse button was released while the mouse cursor was over the element.
        /// </summary>
        /// <remarks>
        /// <para class="body">An element receives this event when a user releases a mouse button while the mouse cursor is over the element. </para>
        /// </remarks>
        public event EmbeddableMouseEventHandler MouseUp
        {
            // Same accessor pattern as MouseDown.
            add { if (this.elementMouseUpDelegate == null) this.elementMouseUpDelegate = value; else this.elementMouseUpDelegate += value; }
            remove { if (this.elementMouseUpDelegate != null) this.elementMouseUpDelegate -= value; }
        }
        #endregion //MouseUp

        
        #region DoubleClick
        /// <summary>
        /// Occurs when element is double clicked.
        /// </summary>
        /// <remarks>
        /// <para class="body">An element receives this event when a user double clicks on the element. </para>
        /// </remarks>
        public event EmbeddableClickEventHandler DoubleClick
        {
            // Same accessor pattern as MouseDown.
            add { if (this.elementDoubleClickDelegate == null) this.elementDoubleClickDelegate = value; else this.elementDoubleClickDelegate += value; }
            remove { if (this.elementDoubleClickDelegate != null) this.elementDoubleClickDelegate -= value; }
        }
        #endregion //DoubleClick
        
        #endregion //Events
    }

    /// <summary>
    /// Event arguments associated with general click.
    /// </summary>
    public class EmbeddableClickEventArgs : EventArgs
    {
        private EmbeddableUIElementBase embeddableElement;
        private bool isButton;

        /// <summary>
        /// Initializes a new instance of the EmbeddableClickEventArgs class
        /// </summary>
        /// <param name="embeddableElement">Element being checked.</param>
        /// <param name="isButton">Indicates if underlying element was a button.</param>
        public EmbeddableClickEventArgs(EmbeddableUIElementBase embeddableElement, bool isButton)
        {
            this.embeddableElement = embeddableElement;
            this.isButton = isButton;
        }

        /// <summary>
        /// Returns the embeddable element that was checked.
        /// </summary>
        public EmbeddableUIElementBase EmbeddableElement
        {
            get { return this.embeddableElement; }
        }

        /// <summary>
        /// Indicates if underlying element was a button.
        /// </summary>
        public bool IsButton
        {
            get { return this.isButton; }
        }
    }

    /// <summary>
    /// Event arguments associated with mose events.
    /// </summary>
    public class EmbeddableMouseEventArgs : EmbeddableClickEventArgs
    {
        private MouseEventArgs mouseArgs;

        /// <summary>
        /// Initializes a new instance of the EmbeddableMouseEventArgs class
        /// </summary>
        /// <param name="embeddableElement">Element being checked.</param>
        /// <param name="isButton">Indicates if underlying element was a button.</param>
        /// <param name="mouseArgs"><see cref="MouseEventArgs"/> instance containing the event data.</param>
        public EmbeddableMouseEventArgs(EmbeddableUIElementBase embeddableElement, bool isButton, MouseEventArgs mouseArgs) : base(embeddableElement, isButton)
        {
            this.mouseArgs = mouseArgs;
        }

        /// <summary>
        /// Returns the <see cref="MouseEventArgs"/> instance containing the event data.
        /// </summary>
        public MouseEventArgs MouseArgs
        {
            get { return this.mouseArgs; }
        }
    }

    /// <summary>
    /// Event arguments associated with mouse down event.
    /// </summary>
    public class EmbeddableMouseDownEventArgs : EmbeddableMouseEventArgs
    {
        /// <summary>
        /// Writable so handlers can ask the element to consume the mouse down; RaiseMouseDownEvent
        /// returns this value.
        /// </summary>
        private bool eatMessage;
        /// <summary>
        /// Initializes a new instance of the EmbeddableMouseDownEventArgs class
        /// </summary>
        /// <param name="embeddableElement">Element being checked.</param>
        /// <param name="isButton">Indicates if underlying element was a button.</param>
        /// <param name="mouseArgs"><see cref="MouseEventArgs"/> instance containing the event data</param>
        /// <param name="eatMessage">Indicates if element should eat the mouse down message.</param>
        public EmbeddableMouseDownEventArgs(EmbeddableUIElementBase embeddableElement, bool isButton, MouseEventArgs mouseArgs, bool eatMessage): base(embeddableElement, isButton, mouseArgs)
        {
            this.eatMessage = eatMessage;
        }

        /// <summary>
        /// Indicates if element should eat the mouse down message.
        /// </summary>
        public bool EatMessage
        {
            get { return this.eatMessage; }
            set { this.eatMessage = value; }
        }
    }

    /// <summary>
    /// Event arguments associated with exiting edit mode.
    /// </summary>
    public class BeforeExitEditModeEventArgs : System.ComponentModel.CancelEventArgs
    {
        private bool applyChanges;

        /// <summary>
        /// Initializes a new instance of the BeforeExitEditModeEventArgs class.
        /// </summary>
        /// <param name="applyChanges">Indicates if changes will be applied if end user cancels event with True.</param>
        public BeforeExitEditModeEventArgs(bool applyChanges)
        {
            // This value is fixed at construction; handlers can only cancel, not change it.
            this.applyChanges = applyChanges;
        }

        /// <summary>
        /// Indicates if changes should be applied if end user cancels event with True.
        /// </summary>
        public bool ApplyChanges
        {
            get { return this.applyChanges; }
        }
    }
}
