using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Diagnostics.CodeAnalysis;

using System.Drawing.Drawing2D;
using Infragistics.Shared;
using ActTrace = Act.Shared.Diagnostics.Trace;
using TraceCategory = Act.Shared.Diagnostics.TraceCategory;

namespace Infragistics.Win
{
    /// <summary>
    /// Base class for objects that supply the text and related settings of a <see cref="DependentTextUIElement"/>.
    /// </summary>
    /// <remarks>
    /// <p class="body">Applications may implement this interface to support expanded portions of control usage models.</p>
    /// </remarks>
    public abstract class TextProviderBase : IUIElementTextProvider
    {
        
        /// <summary>
        /// The element is fixed at construction. GetCursor reads its Parent, so it throws when the
        /// element is null or has no parent.
        /// </summary>
        private UIElement element;

        /// <summary>
        /// Initializes a new instance of the TextProviderBase class.
        /// </summary>
        /// <remarks>
        /// <p class="body">Applications may implement this interface to support expanded portions of control usage models.</p>
        /// <p class="note"><b>Note</b> The constructor for the TextUIelement element should receive a parent that derives from an EmbeddableUIElement.</p>
        /// </remarks>
        /// <param name="element">The parent element of the EmbeddableUIElement for the cell.</param>
        protected TextProviderBase( UIElement element )
        {
            this.element = element;
        }

        /// <summary>
        /// Adjusts the border styling.
        /// </summary>
        /// <remarks>
        /// <p class="body">Applications may implement this interface to support expanded portions of control usage models.</p>
        /// </remarks>
        /// <param name="element">The element being adjusted.</param>
        /// <returns>None, as a default</returns>
        public virtual UIElementBorderStyle GetBorderStyle( UIElement element )
        {
            return UIElementBorderStyle.None;
        }
        /// <summary>
        /// Adjusts the border styling.
        /// </summary>
        /// <remarks>
        /// <p class="body">Applications may implement this interface to support expanded portions of control usage models.</p>
        /// </remarks>
        /// <param name="element">The element being adjusted.</param>
        /// <returns>No sides, as a default</returns>
        public virtual Border3DSide GetBorderSides( UIElement element )
        {
            // default(Border3DSide) is zero, which means no sides at all.
            return default(Border3DSide);		
        }
        /// <summary>
        /// Sets the cursor for the UIElement.
        /// </summary>
        /// <remarks>
        /// <p class="body">Applications may implement this interface to support expanded portions of control usage models.</p>
        /// </remarks>
        /// <param name="element">The element whos cursor we are setting.</param>
        /// <returns>The parent element's cursor, as a default</returns>
        public virtual Cursor GetCursor(UIElement element) 
        {
            // The cursor comes from the parent of the constructor's element, not from the element
            // passed in.
            return this.element.Parent.Cursor;
        }
        /// <summary>
        /// Initializes the element appearence, with the requested props.
        /// </summary>
        /// <remarks>
        /// <p class="body">Applications may implement this interface to support expanded portions of control usage models.</p>
        /// </remarks>
        /// <param name="element">the router element</param>
        /// <param name="appearance">reference to an optional approeance set on the UIELement itself.</param>
        /// <param name="requestedProps">Specifies a value indicating which properties have been requested.</param>
        public virtual void InitElementAppearance(UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
        }
        /// <summary>
        /// Indicates whether the TextUIElement is MultiLine.
        /// </summary>
        /// <remarks>
        /// <p class="body">Applications may implement this interface to support expanded portions of control usage models.</p>
        /// </remarks>
        /// <param name="element">The element we are quering for.</param>
        /// <returns>Default is false.</returns>
        public virtual bool IsMultiLine(DependentTextUIElement element)
        {
            return false;
        }
        /// <summary>
        /// Retrieve additional padding used to size the text area.
        /// </summary>
        /// <remarks>
        /// <p class="body">Applications may implement this interface to support expanded portions of control usage models.</p>
        /// </remarks>
        /// <param name="element">The element that needs padding.</param>
        /// <param name="padding">a reference to a size object to get the padding returned in.</param>
        public virtual void GetTextPadding(DependentTextUIElement element, ref Size padding)
        {
        }
        /// <summary>
        /// Adjust the text area if needed.
        /// </summary>
        /// <remarks>
        /// <p class="body">Applications may implement this interface to support expanded portions of control usage models.</p>
        /// </remarks>
        /// <param name="element">the element we are drawing.</param>
        /// <param name="displayRect">a reference to the display rectangle.</param>
        public virtual void AdjustTextDisplayRect(DependentTextUIElement element, ref Rectangle displayRect)
        {
        }
        /// <summary>
        /// Reteives vertical indicator.
        /// </summary>
        /// <remarks>
        /// <p class="body">Applications may implement this interface to support expanded portions of control usage models.</p>
        /// </remarks>
        /// <param name="element">the element we are checking.</param>
        /// <returns>default is false.</returns>
        public virtual bool IsVertical(DependentTextUIElement element)
        {
            return false;
        }

		/// <summary>
		/// Retrieves information about text wrapping for the text area.
		/// </summary>
		/// <remarks>
		/// <p class="body">Applications may implement this interface to support expanded portions of control usage models.</p>
		/// </remarks>
		/// <param name="element">the element we are checking.</param>
		/// <returns>default is Mulitline property.</returns>
        public virtual bool WrapText(DependentTextUIElement element)
        {
			// By default wrapping follows IsMultiLine, so overriding only IsMultiLine changes both
			// results.
			return this.IsMultiLine( element ); 
        }
		
		/// <summary>
		/// Returns a System.Drawing.Text.HotkeyPrefix value indicating how to process ampersand characters in the text string.
		/// </summary>
		/// <param name="element">the element being checked</param>
		/// <returns>a System.Drawing.Text.HotkeyPrefix value</returns>
        public virtual System.Drawing.Text.HotkeyPrefix HotkeyPrefix( DependentTextUIElement element )
		{
			return System.Drawing.Text.HotkeyPrefix.None;
		}


        /// <summary>
        /// Abstract base implementation of the <see cref="DependentTextUIElement.Text"/> property
        /// </summary>
        /// <param name="element">The element whose text is requested.</param>
        /// <returns>The text to be drawn for the element.</returns>
		public abstract string GetText( DependentTextUIElement element );
    }




    /// <summary>
    /// Class from which TextUIElementBase's are derived
    /// </summary>
    public abstract class TextUIElementBase : UIElement
    {
        #region Private Variables

        // Private variables to handle controlling when Click events are fired
        // off
        //
        private bool mouseDown					= false;
		/// <summary>
		/// This flag is meaningful only while mouseDown is true. It records whether the pointer is
		/// currently over textArea.
		/// </summary>
		private bool mouseDownOverText			= false;

		/// <summary>
		/// Every draw rewrites this through DrawStringHelper. Until the first draw it is empty, so
		/// no point is inside it and a press cannot count as over the text.
		/// </summary>
		private System.Drawing.Rectangle textArea;

		private bool rotated;
		private bool trackCharactersRendered;
		private int charactersRendered;
		private float[] tabStops;
		private UIElementEventHandler elementClickDelegate;
		
		/// <summary>
		/// By default a left, right or middle press may move focus; X buttons never do unless added
		/// here.
		/// </summary>
		private System.Windows.Forms.MouseButtons focusableMouseButtons = 
			System.Windows.Forms.MouseButtons.Left		|
			System.Windows.Forms.MouseButtons.Right		|
			System.Windows.Forms.MouseButtons.Middle;

        private System.Drawing.Size textSize = System.Drawing.Size.Empty;


        ///<summary>Gets the size of the rendered text.</summary>
        public System.Drawing.Size TextSize
        {
            get { return this.textSize; }
        }

		private float firstTabOffset = -1;

		private bool trackTextArea = true;

		// Initial default color used for WorkWeek day background color
        private System.Drawing.Color WorkWeekCurrentDayBackgroundColor = System.Drawing.Color.FromArgb(0,58,44);

		// Initial default color used for WorkWeek day text color
        private System.Drawing.Color WorkWeekCurrentDayForeColor = System.Drawing.Color.FromArgb(255,255,255);

		// Trace category used when logging exceptions from mouse handling
		private const TraceCategory ExceptionTraceCategory = (TraceCategory)92;
        
		/// <summary>
		/// Indicates the background color of the element control
		/// </summary>
		public System.Drawing.Color BackColor = System.Drawing.Color.Empty;

		/// <summary>
		/// Indicates the foreground color of the object
		/// </summary>
		public System.Drawing.Color ForeColor = System.Drawing.Color.Empty;

		#endregion Private Variables

		#region Constructor

		
		/// <summary>
		/// Initializes a new <b>TextUIElementBase Constructor</b>
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		protected TextUIElementBase(		UIElement		parent ) : base( parent )
		{
			// We always want the parent
			//
			if ( parent == null )
				throw new ArgumentNullException();
		}
		#endregion //Constructor

		#region Abstract Properties

		/// <summary>
		/// Gets or sets the text of the element.
		/// </summary>
		public abstract string Text { get; set; }

		/// <summary>
		/// Gets or sets whether the text can span multiple lines.
		/// </summary>
		public abstract bool MultiLine { get; set; }

		/// <summary>
		/// Gets or sets whether the text wraps on word boundaries.
		/// </summary>
		public abstract bool WrapText { get; set; }

		/// <summary>
		/// Gets or sets the padding around the text.
		/// </summary>
		public abstract System.Drawing.Size Padding { get; set; }

		/// <summary>
		/// Gets or sets whether the text is drawn vertically.
		/// </summary>
		public abstract bool Vertical { get; set; }

		/// <summary>
		/// Gets or sets how ampersand characters in the text are processed.
		/// </summary>
		public abstract System.Drawing.Text.HotkeyPrefix HotkeyPrefix { get; set; }

		#endregion Abstract Properties

		#region float FirstTabOffset

		
		/// <summary>
		/// Gets or sets the offset of the first tab stop.
		/// </summary>
		public float FirstTabOffset
		{
			get { return this.firstTabOffset; }
			set { this.firstTabOffset = value; }
		}

		#endregion //FirstTabOffset

		#region float[] TabStops

		
		/// <summary>
		/// Gets or sets the tab stops used when rendering the text.
		/// </summary>
		public float[] TabStops
		{
			get { return this.tabStops; }
			set { this.tabStops = value; }
		}

		#endregion //TabStops	
    
		#region  MouseButtons FocusableMouseButtons Property 
		
		/// <summary>
		/// The mouse buttons that will move focus to the element
		/// </summary>
		public System.Windows.Forms.MouseButtons FocusableMouseButtons
		{
			get
			{
				return this.focusableMouseButtons;
			}
			set
			{
				this.focusableMouseButtons = value;
			}
		}
		#endregion

		#region Rotated

		
		/// <summary>
		/// Indicates whether the text should be drawn rotated 90 degrees.
		/// </summary>
		public bool Rotated
		{
			get
			{
				return this.rotated;
			}
			set
			{
				// Setting the current value again returns early, so no repaint is requested.
				if (this.rotated == value)
					return;

				this.rotated = value;

				// No invalidation is requested while the element is drawing, so a change made
				// during paint does not queue another paint.
				if (!this.IsDrawing)
					this.Invalidate();
			}
		}

		#endregion Rotated

		#region TextArea

		
		/// <summary>
		/// The rectangle the text is rendered in
		/// </summary>
		public System.Drawing.Rectangle TextArea
		{
			get
			{
				return textArea;
			}
		}

		#endregion TextArea

		#region TrackCharactersRendered

		
		/// <summary>
		/// Gets or sets whether the number of rendered characters should be tracked.
		/// </summary>
		public bool TrackCharactersRendered
		{
			get
			{
				return this.trackCharactersRendered;
			}
			set
			{
				this.trackCharactersRendered = value;
			}
		}

		#endregion TrackCharactersRendered

        #region TrackTextArea

        /// <summary>
        /// Indicates whether the TextUIElement should keep track of its text area.
        /// </summary>
        public bool TrackTextArea
        {
            get
            {
                return this.trackTextArea;
            }
            set
            {
                this.trackTextArea = value;
            }
        }

        #endregion TrackTextArea

        #region CharactersRendered

		
		/// <summary>
		/// Returns the number of the characters rendered when the text was last drawn.
		/// </summary>
		public int CharactersRendered
		{
			get
			{
				return this.charactersRendered;
			}
		}

		#endregion CharactersRendered

		#region ElementClick

		/// <summary>
		/// Occurs when the text of the element is clicked.
		/// </summary>
		public event UIElementEventHandler ElementClick
		{
			add { this.elementClickDelegate += value; }
			remove { this.elementClickDelegate -= value; }
		}

		#endregion ElementClick

		#region OnMouseDown

		
		/// <summary>
		/// Called when the mouse button down
		/// </summary>
		/// <param name="e">Object that contains the event data.</param>
		/// <param name="adjustableArea">True if the mouse down location is in an element that if adjustable.</param>
		/// <param name="captureMouseForElement">Reference to an UIElement instance that will be getting mouse messages.</param>
		/// <returns>True the base class is not to continue passing mouse messages for this mouse down to other elements. False is returned otherwise.</returns>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs			e, 
													bool							adjustableArea,
													ref UIElement					captureMouseForElement)
		{
			if ( !this.Enabled )
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			// get the control element
			//
			ControlUIElementBase controlElement = this.ControlElement;

			// if we don't have control then just bail
			//
			if ( controlElement == null || controlElement.Control == null )
				return false;

			// The Day Header element checks the Active Day, 
			// so update the Active Day from the control's tag here
			try
			{
				// The parent is matched by its full type name string, which needs no reference to
				// that type. A Tag that is not a DateTime throws here and is only logged by the
				// catch below. A null Tag leaves ActiveDay unchanged. ActiveDay is static, so this
				// changes it for every element.
				if ( this.Parent.GetType().ToString() == "Infragistics.Win.UltraWinSchedule.DayView.DayHeaderUIElement" )
				{
					object objTag = this.Control.Tag;
					if( objTag != null)
					{
						System.DateTime tagDate = (System.DateTime)objTag;
						ActiveDay = tagDate;
					}
				}
			}
			catch(System.Exception ex)
			{
                ActTrace.WriteLine(ex, ExceptionTraceCategory, System.Diagnostics.TraceLevel.Info);
			}

			try
			{
				// Focus is taken only when the control can be selected and the pressed button is
				// one of focusableMouseButtons.
				if ( controlElement.Control.CanSelect )
					if ((e.Button & this.focusableMouseButtons) != 0)				
						try
						{
							System.Security.Permissions.UIPermission permission = null;
							// The UI permission is asserted only for controls whose type shares
							// this assembly's public key; any other control is focused without the
							// assert.
							if ( DisposableObject.HasSamePublicKey( controlElement.Control.GetType() ) )
							{
								permission = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
								permission.Assert();
							}

							controlElement.Control.Focus();

							if ( permission != null )
								System.Security.CodeAccessPermission.RevertAssert();
						}
						catch(System.Exception ex)
						{
                            ActTrace.WriteLine(ex, ExceptionTraceCategory, System.Diagnostics.TraceLevel.Info);
						}
			}
			catch(System.Exception ex)
			{
				ActTrace.WriteLine(ex, ExceptionTraceCategory, System.Diagnostics.TraceLevel.Info);
			}

			// If the element has a click event then reset the capture flags and
			// return true so that the mouse capturing is turned on
			if ( null != this.elementClickDelegate )
			{
				// Capture is taken only when ElementClick has subscribers. Without them the press
				// falls through to the base behaviour below.
				this.mouseDown = true;

				// See if the mouse down was in the text area, and if so 
				// remember it so we can determine if we should fire the 
				// click event on mouse up
				// 
				if ( this.textArea.Contains( new Point( e.X, e.Y ) ) )
					this.mouseDownOverText = true;
				else
					this.mouseDownOverText = false;
				
				// Have the element capture the mouse messages
				captureMouseForElement = this;
				// Returning true stops the press from reaching other elements, while
				// captureMouseForElement directs later mouse messages here.
				return true;
			}

			// Otherwise return false so that the base class behavior for
			// the element is executed
			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		#endregion OnMouseDown

		#region OnMouseMove

		
		/// <summary>
		/// Called when the mouse moves and is captured.
		/// </summary>
		/// <param name="e">Object that contains the event data.</param>
		protected internal override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			// If the mouse is down and we have mouse capture, then
			// check to see if the mouse is still in the text area
			//
			if ( this.mouseDown )
			{
				// Moving off the text cancels the pending click, and moving back over it restores
				// the click, for as long as the button stays down.
				if ( textArea.Contains( new Point( e.X, e.Y ) ) ) 
					this.mouseDownOverText = true;
				else
					this.mouseDownOverText = false;
			}
				// Otherwise just pass it to the base class so standard behavior is
				// executed.
				//
			else
				base.OnMouseMove( e );
		}

		#endregion OnMouseMove

		#region OnMouseUp

		
		/// <summary>
		/// Called when the mouse button is up and the element is capturing mouse messages
		/// </summary>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			if ( this.mouseDown )
			{
				// This is true when released off the text, which suppresses base handling. It is
				// false only when released over the text, so base handling proceeds only in that
				// case.
				bool retVal = !this.mouseDownOverText;

				// Reset the flags first before firing the click event in case one of the handlers
				// that are arbitrary code blows up or does something that leaves the element in
				// mouse down state.
				//
				this.ResetCaptureFlags( );

				// Return false (so that the base behaviors are executed)
				// only if the mouse up is in the text region of the control.
				//
				return retVal;
			}
			// Without a capture started here the release is left entirely to the base.
			return base.OnMouseUp(e);
		}

        #endregion OnMouseUp

		#region ResetCaptureFlags

		
		/// <summary>
		/// Resets the flags that we use to determine when <see cref="ElementClick"/> should be fired.
		/// </summary>
		protected void ResetCaptureFlags()
		{
			this.mouseDown = false;
			this.mouseDownOverText = false;
		}

		#endregion ResetCaptureFlags

		#region OnCaptureAborted

		
		/// <summary>
		/// Called when the mouse is captured if some event occurs that prevents the element from continuing to capture the mouse.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			// A lost capture clears the flags, so a later mouse up is not taken as the end of this
			// press.
			this.ResetCaptureFlags();
		}

		#endregion OnCaptureAborted

		#region FireClickEvent

		
		/// <summary>
		/// Causes the ElementClick event to be fired if there are subscribers
		/// without checking to see if the TextElementBase.MouseUp, which occurs when 
		/// the user clicks within the bounds of the <see cref="TextArea"/>, occurred.
		/// </summary>
		public void FireClickEvent()
		{
			// The sender is the owning control, not the element. Nothing is raised when the
			// element has no control.
			if ((null != this.elementClickDelegate)&&(this.Control != null))
				this.elementClickDelegate( this.Control, new UIElementEventArgs(this) );
		}

		#endregion FireClickEvent	

		#region OnClick

		
		/// <summary>
		/// Called when the element is clicked.
		/// </summary>
		protected internal override void OnClick()
		{
			// If there is a click event then call FireClickEvent to
			// call it.  Otherwise let the base handle the call
			//
			if ( null != this.elementClickDelegate )
				this.FireClickEvent();
			else
				base.OnClick();
		}

		#endregion OnClick

		#region AdjustTextDisplayRect

		
		/// <summary>
		/// Adjusts the drawing rectangle for the text
		/// </summary>
		///	-----------------------------------------------------------------------
		protected virtual void AdjustTextDisplayRect( ref System.Drawing.Rectangle displayRect )
		{
		}

		#endregion AdjustTextDisplayRect

		#region DrawsBackColor and DrawsImageBackground

		/// <summary>
		/// Indicates whether a background color should be drawn. 
		/// </summary>
		protected virtual bool DrawsBackColor
		{
		    get { return false; }
		}

		/// <summary>
		/// Indicates whether an image background should be drawn. 
		/// </summary>
		protected virtual bool DrawsImageBackground
		{
		    get { return false; }
		}

		#endregion DrawsBackColor and DrawsImageBackground

        #region DrawBackColor and DrawImageBackground

        /// <summary>
        /// Draws the background color of the element.
        /// </summary>
        /// <remarks>
        /// <p class="body">After this call, the DrawParams.AppearanceData will be reset to its original state before it was called.</p>
        /// <p class="note"><b>Note:</b> This method is invalid when the element is clipped.</p>
        /// </remarks>
        /// <param name="drawParams">An object containing parameters that will be used to draw.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
			// If we're hanging off of a DayHeaderUIElement, we want to handle the current day's
			// appearance differently.	
			if (this.Parent.GetType().ToString() == "Infragistics.Win.UltraWinSchedule.DayView.DayHeaderUIElement")
			{
				// Here, we want to overide the appearance that has been set by the DayHeaderUIElement's Element
				if (this.BackColor != System.Drawing.Color.Empty)
				{
					// The shared appearance colour is swapped only for this draw and then
					// restored, so later drawing sees the original value.
					System.Drawing.Color saveColor = drawParams.AppearanceData.BackColor;
					drawParams.AppearanceData.BackColor = this.BackColor;
					base.DrawBackColor(ref drawParams);
			
					drawParams.AppearanceData.BackColor = saveColor;	
				}
				else
					base.DrawBackColor(ref drawParams);


			
				return;
			}

            // Outside the day-header case no background is drawn unless a subclass opts in through
            // DrawsBackColor.
            if ( this.DrawsBackColor )
                base.DrawBackColor(ref drawParams);
        }

        /// <summary>
        /// Draws the background image of the element.
        /// </summary>
        /// <remarks>
        /// <p class="body">After this call, the DrawParams.AppearanceData will be reset to its original state before it was called.</p>
        /// <p class="note"><b>Note:</b> This method is invalid when the element is clipped.</p>
        /// </remarks>
        /// <param name="drawParams">An object containing parameters that will be used to draw.</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            if ( this.DrawsImageBackground )
                base.DrawImageBackground(ref drawParams);
        }
        #endregion DrawBackColor and DrawImageBackground
		
		#region RectInsidePadding

        /// <summary>
        /// Returns a rectangle inside padding.
        /// </summary>
        public Rectangle RectInsidePadding
        {
            get
            {
                // For example, padding (2, 3) on a 100x20 rectangle at (0, 0) gives a 96x14
                // rectangle at (2, 3). The padding applies only when either side is positive, and
                // then both sides are applied, including a negative one, which grows the
                // rectangle.
                Rectangle clipRect = this.RectInsideBorders;

                // get the target element's padding
                //
                Size padding = this.Padding;

                // if there is any padding the inflate the clip rect
                //
                if ((padding.Width > 0) || (padding.Height > 0))
                    clipRect.Inflate(-padding.Width, -padding.Height);

                return clipRect;
            }
        }
		
		#endregion RectInsidePadding

        #region InternalAdjustTextDisplayRect

        internal void InternalAdjustTextDisplayRect(ref Rectangle rect)
        {
            this.AdjustTextDisplayRect(ref rect);
        }

        #endregion InternalAdjustTextDisplayRect

        #region DrawForeground

        /// <summary>
        /// Draws the foreground of the element.
        /// </summary>
        /// <remarks>
        /// <p class="body">After this call, the DrawParams.AppearanceData will be reset to its original state before it was called.</p>
        /// <p class="note"><b>Note:</b> This method is invalid when the element is clipped.</p>
        /// </remarks>
        /// <param name="drawParams">An object containing parameters that will be used to draw.</param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
			// If we're hanging off of a DayHeaderUIElement, we want to handle the current day's
			// appearance differently.	
			if (this.Parent.GetType().ToString() == "Infragistics.Win.UltraWinSchedule.DayView.DayHeaderUIElement")
			{
				// Here, we want to overide the appearance that has been set by the DayHeaderUIElement's Element
				if (this.ForeColor != System.Drawing.Color.Empty)
				{
					System.Drawing.Color saveColor = drawParams.AppearanceData.ForeColor;
					drawParams.AppearanceData.ForeColor = this.ForeColor;

					// Each draw refreshes textSize, textArea and charactersRendered through these
					// out parameters. This code does not consult TrackTextArea or
					// TrackCharactersRendered.
					drawParams.DrawStringHelper(RectInsidePadding, this.Text, this.MultiLine, this.WrapText, this, out this.textSize, out this.textArea, out this.charactersRendered);
			
					drawParams.AppearanceData.ForeColor = saveColor;			
				}
				else
					drawParams.DrawStringHelper(RectInsidePadding, this.Text, this.MultiLine, this.WrapText, this, out this.textSize, out this.textArea, out this.charactersRendered);
			
				return;	
			}

            drawParams.DrawStringHelper(RectInsidePadding, this.Text, this.MultiLine, this.WrapText, this, out this.textSize, out this.textArea, out this.charactersRendered);
        }
        #endregion DrawForeground
        #region ActiveDay

        /// <summary>
        /// Indicates the current <see cref="DateTime"/> in the form of only month/day/year
        /// </summary>
        public static DateTime ActiveDay = DateTime.Today.Date;

	    #endregion ActiveDay
	}

	// -----------------------------------------------------------------------
	/// <summary>
	/// Element for drawing text, including multi-line text, word wrapped text, text with padding, or bordered text
	/// </summary>
	///	-----------------------------------------------------------------------
    public class TextUIElement : TextUIElementBase
    {
        #region Private Variables

        private bool vertical;
		private bool multiLine;
		private bool wrapText;
		private System.Drawing.Size padding;
		private string text;
		
		private UIElementBorderStyle borderStyle;
		private Border3DSide borderSides;

        private HAlign textHAlign;
        private VAlign textVAlign;

		private HotkeyPrefix	hotkeyPrefix;

		#endregion Private Variables

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the TextUIElement class.
		/// </summary>
		/// <param name="parent">Parent element</param>
		/// <param name="text">Text to render in the element</param>
		public TextUIElement(UIElement parent, string text) : base(parent)
		{
			this.text = text;
			
			// Initialize border support
			this.borderStyle	= UIElementBorderStyle.None;
			// Sides default to All but the style defaults to None, so no border shows until a
			// style is set.
			this.borderSides	= Border3DSide.All;

            this.textHAlign  = HAlign.Default;
            this.textVAlign  = VAlign.Default;

            this.vertical = false;

			this.hotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
		}
		#endregion Constructor

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags	requestedProps )
		{
            // An alignment is applied only when it was requested, not already set by the
            // appearance, and not Default. Clearing the flag marks that property as resolved.
            if (0 != (requestedProps & AppearancePropFlags.TextHAlign) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign) &&
                HAlign.Default != this.textHAlign)
            {
                appearance.TextHAlign = this.textHAlign;
                requestedProps = requestedProps & ~AppearancePropFlags.TextHAlign;
            }

            if (0 != (requestedProps & AppearancePropFlags.TextVAlign) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign) &&
                VAlign.Default != this.textVAlign)
            {
                appearance.TextVAlign = this.textVAlign;
                requestedProps = requestedProps & ~AppearancePropFlags.TextVAlign;
            }
		}

		#endregion InitAppearance	

		#region Properties
		#region TextHAlign

		
		/// <summary>
		///   <para>Gets/sets the horizontal alignment of the text</para>
		/// </summary>
		public HAlign TextHAlign
		{
			get
			{
				return this.textHAlign;
			}

			set
			{
				if (this.textHAlign != value)
				{
					// An undefined value throws only when it differs from the current one.
					if (!Enum.IsDefined(typeof(HAlign), value))
						throw new ArgumentException();

					this.textHAlign = value;
					// This checks the parent's IsDrawing, whereas Rotated checks the element's
					// own.
					if (!this.Parent.IsDrawing)
						this.Invalidate();
				}
			}
		}

		#endregion TextHAlign
		#region TextVAlign

		/// <summary>
		///   <para>Gets/sets the vertical alignment of the text</para>
		/// </summary>
		public VAlign TextVAlign
		{
			get
			{
				return this.textVAlign;
			}

			set
			{
				if (this.textVAlign != value)
				{
					if (!Enum.IsDefined(typeof(VAlign), value))
						throw new ArgumentException();

					this.textVAlign = value;
					if (!this.Parent.IsDrawing)
						this.Invalidate();
				}
			}
		}

		#endregion TextVAlign

		#region Text

		/// <summary>
		/// Gets or sets text in the element
		/// </summary>
		/// <value>String that is the element text</value>
		public override string Text
		{
			get { return this.text; }
			set
			{ 
			   // There is no equality check, so every assignment requests a repaint unless the
			   // parent is drawing.
			   this.text = value;				   
			   if (!this.Parent.IsDrawing)
				   this.Invalidate();				   
			}
		}

		#endregion Text

		#region MultiLine

		/// <summary>
		/// Gets or sets the multi-line property of the element
		/// </summary>
		/// <value>True if text can wrap onto multiple lines for the element, otherwise false</value>
		public override bool MultiLine
		{
			get { return this.multiLine; }
			// MultiLine, WrapText, Vertical and Padding do not invalidate; a change shows at the
			// next repaint.
			set { this.multiLine = value; }
		}

		#endregion MultiLine

		#region WrapText

		/// <summary>
		/// Gets or sets the word wrap property of the element
		/// </summary>
		/// <value>True if the element displays text that should wrap on word boundaries</value>
		public override bool WrapText
		{
			get { return this.wrapText; }
			set	{ this.wrapText = value; }
		}

		#endregion WrapText

		#region Vertical

		/// <summary>
		/// Gets or sets the vertical property of the element
		/// </summary>
		/// <value>True is text is vertically arranged in the element, e.g. a header or tree node</value>
		public override bool Vertical
		{
			get { return this.vertical; }
			set	{ this.vertical = value; }
		}

		#endregion Vertical

		#region Padding

		/// <summary>
		/// Gets or sets the Padding property of the element
		/// </summary>
		public override Size Padding
		{
			get { return this.padding; }
			set { this.padding = value; }
		}

		#endregion Padding

		#region BorderStyle

		/// <summary>
		/// Gets or sets the BorderStyle property of the element
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set
			{
				// verify the new style
				if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
					throw new ArgumentException();

				this.borderStyle = value;
			}
		}

		#endregion BorderStyle

		#region BorderSides

		/// <summary>
		/// Gets or sets the BorderSides of the element
		/// </summary>
		public override Border3DSide BorderSides
		{
			get { return this.borderSides; }
			set { this.borderSides = value; }
		}

		#endregion BorderSides

		#region HotkeyPrefix Property

		/// <summary>
		///   <para>Returns or sets a System.Drawing.Text.HotkeyPrefix value indicating how to process ampersand characters in the text string.</para>
		/// </summary>		
		/// <value>A System.Drawing.Text.HotkeyPrefix value indicating how to process ampersand characters in the text string.</value>
		public override HotkeyPrefix HotkeyPrefix
		{
			get
			{
				return this.hotkeyPrefix;
			}

			set
			{
				this.hotkeyPrefix = value;
			}
		}
		#endregion  //HotkeyPrefix 

		#endregion Properties 
    }

	// -----------------------------------------------------------------------
	/// <include file='doc/TextUIElement.xml' path='/doc/class[@name="DependentTextUIElement"]/*' />
	///	-----------------------------------------------------------------------
    public class DependentTextUIElement : TextUIElementBase
    {
        private IUIElementTextProvider	provider;

		// -----------------------------------------------------------------------
		/// <include file='doc/TextUIElement.xml' path='/doc/class[@name="DependentTextUIElement"]/constructor[@name="Constructors"]/*' />
		///	-----------------------------------------------------------------------
        public DependentTextUIElement(UIElement parent, IUIElementTextProvider provider) : base(parent)
        {
            // A null provider throws here, so a constructed element always has a provider.
            this.InitProvider(provider);
        }

		// -----------------------------------------------------------------------
		/// <include file='doc/TextUIElement.xml' path='/doc/class[@name="DependentTextUIElement"]/property[@name="Provider"]/*' />
		///	-----------------------------------------------------------------------
        public IUIElementTextProvider Provider
        {
            get { return this.provider; }
        }

		// -----------------------------------------------------------------------
		/// <include file='doc/TextUIElement.xml' path='/doc/class[@name="DependentTextUIElement"]/method[@name="InitProvider"]/*' />
		///	-----------------------------------------------------------------------
        public void InitProvider(IUIElementTextProvider provider)
        {
            if (provider == null)
                throw new ArgumentNullException();

            this.provider = provider;
        }

		// -----------------------------------------------------------------------
		/// <include file='doc/TextUIElement.xml' path='/doc/class[@name="DependentTextUIElement"]/method[@name="InitAppearance"]/*' />
		///	-----------------------------------------------------------------------
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (this.provider != null)
                this.provider.InitElementAppearance(this, ref appearance, ref requestedProps);
        }

		// -----------------------------------------------------------------------
		/// <include file='doc/TextUIElement.xml' path='/doc/class[@name="DependentTextUIElement"]/property[@name="Text"]/*' />
		///	-----------------------------------------------------------------------
        public override string Text
        {
            get { return (this.provider != null) ? this.provider.GetText(this) : string.Empty; }

            // All layout and text values come from the provider, so every setter throws.
            set { throw new NotSupportedException(); }
        }

		// -----------------------------------------------------------------------
		/// <include file='doc/TextUIElement.xml' path='/doc/class[@name="DependentTextUIElement"]/event[@name="MultiLine"]/*' />
		///	-----------------------------------------------------------------------
        public override bool MultiLine
        {
            get { return (this.provider != null) ? this.provider.IsMultiLine(this) : false; }

            set { throw new NotSupportedException(); }
        }

        /// <include file='doc/TextUIElement.xml' path='/doc/class[@name="DependentTextUIElement"]/property[@name="WrapText"]/*' />
        public override bool WrapText
        {
            get { return (this.provider != null) ? this.provider.WrapText(this) : false; }

            set { throw new NotSupportedException(); }
        }
            
		// -----------------------------------------------------------------------
		/// <include file='doc/TextUIElement.xml' path='/doc/class[@name="DependentTextUIElement"]/property[@name="Vertical"]/*' />
		///	-----------------------------------------------------------------------
        public override bool Vertical
        {
            get { return (this.provider != null) ? this.provider.IsVertical(this) : false; }

            set { throw new NotSupportedException(); }
        }

		// -----------------------------------------------------------------------
        /// <include file='doc/TextUIElement.xml' path='/doc/class[@name="DependentTextUIElement"]/property[@name="Padding"]/*' />
		///	-----------------------------------------------------------------------
        public override Size Padding
        {
            get
            {
                // Padding starts at zero, and the provider may add to it through the ref
                // parameter.
                Size padding = new Size(0, 0);
                if (this.provider != null)
                    this.provider.GetTextPadding(this, ref padding);

                return padding;
            }

            set { throw new NotSupportedException(); }
        }

		// -----------------------------------------------------------------------
		/// <include file='doc/TextUIElement.xml' path='/doc/class[@name="DependentTextUIElement"]/method[@name="AdjustTextDisplayRect"]/*' />
		///	-----------------------------------------------------------------------
        protected override void AdjustTextDisplayRect(ref Rectangle displayRect)
        {
            if (this.provider != null)
                this.provider.AdjustTextDisplayRect(this, ref displayRect);
        }

        #region BorderStyle

		/// <summary>
		/// Indicates which border style should be drawn around the element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The border style is supplied by the provider; without a provider no border is drawn.</p>
		/// </remarks>
		public override UIElementBorderStyle BorderStyle
		{
            get
            {
                // This getter has no setter. Without a provider it falls back to no border style.
                return (this.provider != null) ? this.provider.GetBorderStyle(this) : UIElementBorderStyle.None;
            }
		}

		#endregion BorderStyle

        #region BorderSides

		/// <summary>
		/// Indicates which sides the border should be drawn around
		/// </summary>
		/// <remarks>
		///	<p class="body">The sides are supplied by the provider; without a provider no sides are returned.</p>
		///	</remarks>
		public override Border3DSide BorderSides
		{
            get
            {
                return (this.provider != null) ? this.provider.GetBorderSides(this) : default(Border3DSide);
            }
		}

		#endregion BorderSides

		#region HotkeyPrefix Property

		
		/// <summary>
		///   <para>Returns or sets a System.Drawing.Text.HotkeyPrefix value indicating how to process ampersand characters in the text string.</para>
		/// </summary>	
		/// <value>A System.Drawing.Text.HotkeyPrefix value indicating how to process ampersand characters in the text string.</value>
		public override HotkeyPrefix HotkeyPrefix 
		{
			get 
			{ 
				if ( this.provider != null )
					return	this.provider.HotkeyPrefix( this );
				else
					return System.Drawing.Text.HotkeyPrefix.None;
			}
			set 
			{ 
				throw new NotSupportedException(); 
			}
		}
		#endregion  //HotkeyPrefix 
	}
}
