using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Shared;
using Act.Shared.Diagnostics;
using Trace = Act.Shared.Diagnostics.Trace;

namespace Infragistics.Win
{
	#region ButtonUIElementBase

	/// <summary>
	/// An abstract element representing a button.
	/// </summary>
	public abstract class ButtonUIElementBase : UIElement
	{
		#region Private Members

		/// <summary>
		/// Defaults to a push button; only Toggle makes OnClick flip the check state instead of
		/// calling ButtonClick.
		/// </summary>
		private UIElementButtonType type = UIElementButtonType.Button;
		private bool threeState = false;
		private System.Windows.Forms.CheckState checkState = System.Windows.Forms.CheckState.Unchecked;
		
		/// <summary>
		/// Holds mouse, pressed and check flags together. Check changes add or clear only
		/// StateButtonDown and Indeterminate, so mouse flags survive them.
		/// </summary>
		protected UIElementButtonState buttonStateValue = UIElementButtonState.Normal;
		/// <summary>
		/// Set on every mouse down and cleared again when CanClickButton refuses. OnClick and
		/// OnDoubleClick act only while it is true, so right clicks never toggle or fire
		/// ElementClick.
		/// </summary>
		protected bool leftButtonDown	= false;
		private	AppearanceBase		appearance	= null;

        // UIElementEventHandler delegate for ElementClick which
        // is fired when a button is clicked.
        //
        private UIElementEventHandler elementClickDelegate;

        #endregion Private Members

		#region Public Properties

        /// <summary>
        /// Returns or sets the button type.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Refer to the <see cref="UIElementButtonType"/> enum for information about members it contains.
        /// </p>
        /// </remarks>
        /// <seealso cref="ThreeState"/>
        /// <seealso cref="ButtonStyle"/>
        /// <seealso cref="ButtonState"/>
        /// <seealso cref="IsChecked"/>
        /// <seealso cref="ElementClick"/>
        public virtual UIElementButtonType ButtonType
		{
			get { return this.type; }
			set	{ this.type	= value; }
		}

		/// <summary>
		/// Whether the checkbox is "three state", meaning it can have a third 
		/// state in addition to the normal checked and unchecked states.
		/// </summary>
		public virtual bool ThreeState
		{
			get	{ return this.threeState; }
			set { this.threeState = value; }
		}

		/// <summary>
		/// Returns True for checked, False for unchecked.
		/// Cannot return Indeterminate. Use the CheckState property 
		/// to read, or to set the indeterminate state.
		/// </summary>
		public bool IsChecked
		{
			// Indeterminate counts as checked here, so reading true and writing it back turns
			// Indeterminate into Checked and raises the change.
			get	{ return checkState != CheckState.Unchecked; }
			set 
			{
				// Don't trigger OnCheckStateChanged unless it has actually changed
				if ( (value  && checkState == CheckState.Checked) || 
					(!value && checkState == CheckState.Unchecked) )
					return;

                // Throw an exception if CanClickButton returns false.
                //
                if ( ! this.CanClickButton )                
					throw new NotSupportedException( SR.GetString("LE_NotSupportedException_39") );

				// The state is stored and redrawn before the notification, so handlers of
				// ElementClick already see the new value.
				this.internalSetCheckState( value );                
                OnCheckStateChange();
			}
		}

		/// <summary>
		/// Returns or sets whether the button is checked, unchecked, or indeterminant.
		/// </summary>
		public virtual System.Windows.Forms.CheckState CheckState
		{
			get { return checkState; }
			set
			{
				// Don't trigger OnCheckStateChanged unless it has actually changed
				if (checkState == value)
					return;

				// Throw an exception if CanClickButton returns false.
				//
				if (!this.CanClickButton)
					throw new NotSupportedException(SR.GetString("LE_NotSupportedException_39"));

				// A disabled button throws even for a legal value, but setting the current value
				// returns early and never throws.
				this.internalSetCheckState(value);
				OnCheckStateChange();
			}
		}

		#endregion //Public Properties

		#region Private/Internals Members

		/// <summary>
		/// Maps true to Checked and false to Unchecked; this overload never produces Indeterminate.
		/// </summary>
		private void internalSetCheckState( bool isChecked )
		{
			this.internalSetCheckState( isChecked ? CheckState.Checked : CheckState.Unchecked );
		}

		/// <summary>
		/// Changes state without the CanClickButton check and without OnCheckStateChange, so no
		/// ElementClick is raised. Callers that want the event raise it themselves.
		/// </summary>
		private void internalSetCheckState( System.Windows.Forms.CheckState checkState )
		{
			this.checkState = checkState;

			// Checked sets StateButtonDown; Unchecked and Indeterminate clear it; only
			// Indeterminate sets its flag. Any other value stores the field but leaves the flags
			// unchanged.
			switch ( checkState )
			{
				case CheckState.Checked: 
					// Set Button Down
					this.buttonStateValue |= UIElementButtonState.StateButtonDown;
					this.buttonStateValue &= ~UIElementButtonState.Indeterminate;
					break;
				case CheckState.Unchecked:
					// Set Button Up
					this.buttonStateValue &= ~UIElementButtonState.StateButtonDown;
					this.buttonStateValue &= ~UIElementButtonState.Indeterminate;
					break;
				case CheckState.Indeterminate:
					// Set Button Up
					this.buttonStateValue &= ~UIElementButtonState.StateButtonDown;
					// Set Indeterminate
					this.buttonStateValue |= UIElementButtonState.Indeterminate;
					break;										
			}

            // If the we are in the process of drawing, we will not be 
            // able to invalidate the button state area anyway so might
            // as well not do it.
            if (!this.IsDrawing)
                this.InvalidateBtnStateArea();

            // Runs for every store, even when the value is unchanged, as in InitializeCheckState.
            this.OnButtonStateChange();
		}

		/// <summary>
		/// Used to initialize the check state.
		/// </summary>
		public void InitializeCheckState( bool isChecked )
		{
			// Sets the state silently, for loading initial values; it neither checks
			// CanClickButton nor raises ElementClick.
			this.internalSetCheckState( isChecked );
		}

		/// <summary>
		/// Used to initialize the check state.
		/// </summary>
		public void InitializeCheckState( System.Windows.Forms.CheckState checkState )
		{
			this.internalSetCheckState( checkState );
		}

		/// <summary>
		/// Toggle buttons change state and stop here, so ButtonClick and the base click are
		/// skipped. Other buttons call ButtonClick first and reach base.OnClick only when it
		/// returns false.
		/// </summary>
		protected internal override void OnClick()
		{
			if ( this.leftButtonDown && CanClickButton )
			{
				if ( this.ButtonType == UIElementButtonType.Toggle )
				{
					// Two-state toggles flip on IsChecked, so a click on Indeterminate goes to
					// Unchecked.
					if ( !this.threeState )
						this.internalSetCheckState( !this.IsChecked );
					else
					{
						// Cycle between checked, unchecked, and indeterminant
						switch ( checkState )
						{
							case CheckState.Checked:
								this.internalSetCheckState( CheckState.Indeterminate ); 
								break;
							case CheckState.Unchecked:
								this.internalSetCheckState( CheckState.Checked );
								break;						
							case CheckState.Indeterminate:
								this.internalSetCheckState( CheckState.Unchecked );
								break;
						}
					}
                    // Raised on every toggle click, since a click always changes the state here.
                    OnCheckStateChange();
                    return;
				}				
				
                if (this.ButtonClick())
                    return;

				base.OnClick();
			}
			else
				base.OnClick();	
		}

		/// <summary>
		/// Called when the button is clicked.
		/// </summary>
		/// <returns>True if the click event was fully handled.</returns>
		protected virtual bool ButtonClick()
		{
			return false;
		}

		/// <summary>
		/// Called to draw the element using the XP theme API.
		/// </summary>
		/// <param name="drawParams">Provides draw parameters to use while drawing.</param>
		/// <returns>True if the element was successfully draw, false if XP themes are not supported.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// Returning false lets the normal non-themed drawing handle borderless buttons.
			if ( this.ButtonStyle == UIElementButtonStyle.Borderless )
				return false;

			return XPThemes.Button.DrawPushButton( ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState, this.ButtonType == UIElementButtonType.Toggle );
		}

		/// <summary>
		/// Notifies us that the check state has changed.
		/// This is where we actually raise the event.
		/// </summary>
		protected virtual void OnCheckStateChange()
		{
            this.FireClickEvent();
		}

		/// <summary>
		/// Called when the state of the button has changed.
		/// </summary>
		protected virtual void OnButtonStateChange()
		{
		}

		/// <summary>
		/// An indeterminate toggle gets a 50 percent white hatch over the back colour. It is filled
		/// over the whole invalid rect, not only this element's Rect.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			base.DrawBackColor( ref drawParams );

			if (this.ButtonType == UIElementButtonType.Toggle &&
				this.CheckState == CheckState.Indeterminate)
			{
				HatchBrush hb = drawParams.CreateHatchBrush( System.Drawing.Drawing2D.HatchStyle.Percent50,
					System.Drawing.Color.White, System.Drawing.Color.Transparent );

				drawParams.Graphics.FillRectangle( hb, drawParams.InvalidRect );

				// The brush comes from CreateHatchBrush and is disposed right after use.
				hb.Dispose();
			}
		}

        #region ElementClick event

        /// <summary>
		/// Event fired when button element is clicked. ElementButtonUIElement raises this event when it is clicked.
		/// </summary>
        public event UIElementEventHandler ElementClick
        {
            add {
                // Delegate.Combine with a null first operand also returns value, so both branches
                // store the same result.
                if ( null == this.elementClickDelegate )
                    this.elementClickDelegate = value;
                else
				{
                    this.elementClickDelegate += value;
				}
            }
            remove {
                if ( null != this.elementClickDelegate )
                    this.elementClickDelegate -= value;
            }
        }

        #endregion // ElementClick event
        #endregion //Private/Internals Members

        #region Constructor
        protected ButtonUIElementBase( UIElement parent ) : base( parent )
		{
			// ArgumentNullException is thrown only after the base constructor has already run with
			// the null parent.
			if ( null == parent )
				throw new ArgumentNullException();
		}

		#endregion //Constructor

        #region Base Overrides

        #region InitAppearance
        /// <summary>
        /// Order matters: the element's own Appearance merges first, then style colours fill only
        /// what is still requested, and InitializeDefaultAppearance fills any remainder.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			if (null != this.appearance)
				this.appearance.MergeData(ref appearanceData, ref requestedProps);

			if ( this.ButtonStyle == UIElementButtonStyle.OfficeXPToolbarButton
				|| this.ButtonStyle == UIElementButtonStyle.Office2003ToolbarButton )
			{
				// Toolbar styles change colours only while enabled and hovered or pressed;
				// otherwise the flags stay requested and the defaults apply.
				if (this.IsMouseDown || this.IsMouseOver)
				{
					if ( this.Enabled )
					{
						if ( this.ButtonType == UIElementButtonType.Button )
						{
							if ( this.IsMouseDownAndOver )
								appearanceData.BackColor = XPItemColor.HighlightMouseDown;
							else
								appearanceData.BackColor = XPItemColor.HighlightMouseOver;
						}
						else
						{
							// While pressed but dragged off, a latched toggle still shows the
							// pressed colour, and an unlatched one shows hover.
							if ( this.IsMouseDown )
							{
								if ( this.IsMouseOver )
									appearanceData.BackColor = XPItemColor.HighlightMouseDown;
								else if ( this.IsStateButtonDown )
									appearanceData.BackColor = XPItemColor.HighlightMouseDown;
								else
									appearanceData.BackColor = XPItemColor.HighlightMouseOver;
							}
							else
							{
								if ( this.IsStateButtonDown && ! this.IsMouseOver )
									appearanceData.BackColor = XPItemColor.HighlightStateToolPressed;
								else if (this.IsMouseOver )
								{
									if ( this.IsStateButtonDown )
										appearanceData.BackColor = XPItemColor.HighlightMouseDown;
									else
										appearanceData.BackColor = XPItemColor.HighlightMouseOver;
								}
							}
						}

						// set the requestProps flag to indicate that we don't
						// need to find the backcolor
						if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
							!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
							requestedProps &= ~AppearancePropFlags.BackColor;

						// The highlight border colour is written whatever the appearance holds;
						// only the flag clearing below checks for an earlier value.
						appearanceData.BorderColor = XPItemColor.HighlightBorder;

						if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
							!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
							requestedProps &= ~AppearancePropFlags.BorderColor;

					}
				}
			}
			// If the Style is WindowsXPCommandButton, handle the appearance
			if ( this.ButtonStyle == UIElementButtonStyle.WindowsXPCommandButton )
			{
				if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
					!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					// The vertical gradient runs ControlLightLight to Control at rest and the
					// reverse while pressed, which gives the sunken look.
					if( !this.IsMouseDown )
						appearanceData.BackColor = System.Drawing.SystemColors.ControlLightLight;
					else
						appearanceData.BackColor = System.Drawing.SystemColors.Control;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 &&
					!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
				{
					if( !this.IsMouseDown )
						appearanceData.BackColor2 = System.Drawing.SystemColors.Control;
					else
						appearanceData.BackColor2 = System.Drawing.SystemColors.ControlLightLight;

					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
					!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
				{						
					appearanceData.BackGradientStyle = GradientStyle.Vertical;

					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}

				// The 3D border base follows the gradient end colour, or the back colour when
				// there is no gradient.
				if ((requestedProps & AppearancePropFlags.BorderColor3DBase) == AppearancePropFlags.BorderColor3DBase &&
					!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
				{
					// Default is handled as being equal to Solid for the Border color.
					//
					if ( appearanceData.BackGradientStyle != GradientStyle.None 
						&& appearanceData.BackGradientStyle != GradientStyle.Default )
						appearanceData.BorderColor3DBase = appearanceData.BackColor2;
					else
						appearanceData.BorderColor3DBase = appearanceData.BackColor;

					requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
				}

				// The hover border overrides any border colour set by the appearance. The fixed
				// ARGB colour is used only when no theme is active.
				if ( this.IsMouseOver )
				{
					appearanceData.BorderColor = XPThemes.IsThemeActive ? XPThemes.Button.ButtonAccentColor : System.Drawing.Color.FromArgb( 248, 178, 48 );
					requestedProps &= ~AppearancePropFlags.BorderColor;
				}
			}

			// The flags are cleared one by one above, so this skips the default pass once
			// everything requested has been filled.
			if (0 != (System.Int64)requestedProps)
				InitializeDefaultAppearance(ref appearanceData, ref requestedProps);
		}

		/// <summary>
		/// Initializes default appearance values
		/// </summary>
		/// <param name="appearanceData">Appearance data that needs to have default values set for any properties that were requested but had no values</param>
		/// <param name="requestedProps">Flags that specify which properties values need to be set</param>
		protected virtual void InitializeDefaultAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
				!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{				
				appearanceData.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
				!appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{				
				appearanceData.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}
		#endregion // InitAppearance

		#region DrawBorders

		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			drawParams.DrawButtonBorders( this.ButtonStyle, this.ButtonState );
		}
		#endregion // DrawBorders
        #region OnMouseEnter
        protected internal override void OnMouseEnter()
        {
            // Hover is shown only when nothing holds the capture, or this element holds it. That
            // keeps buttons from lighting up while another element is being dragged.
            if (this.HasCapture || (null == this.ControlElement.ElementWithMouseCapture))
            {

                this.buttonStateValue |= UIElementButtonState.MouseOver;

                // Child elements are rebuilt only for styles that look different on hover.
                if (this.IsButtonStyleMouseActive)
                    this.DirtyChildElements();

                this.OnButtonStateChange();
            }

            base.OnMouseEnter();
        }
        #endregion // OnMouseEnter

        #region OnMouseLeave

        protected internal override void OnMouseLeave()
        {
            // Cleared without checking the mouse position; VerifyMouseOverButton sets it again on
            // later moves.
            this.buttonStateValue &= ~UIElementButtonState.MouseOver;

            this.DirtyChildElements();

            if (this.IsButtonStyleMouseActive)
                this.OnButtonStateChange();

            base.OnMouseLeave();
        }
        #endregion // OnMouseLeave

        #region IsButtonStyleMouseActive
		/// <summary>
		/// True when hover or press changes the look: always for toggles, always under app themes
		/// when the control supports them, and otherwise only for the styles listed before the
		/// break.
		/// </summary>
		protected virtual bool IsButtonStyleMouseActive
		{
			get
			{
				if (this.ButtonType == UIElementButtonType.Toggle)
					return true;

				if (this.ControlElement.UltraControl.SupportThemes &&
					XPThemes.IsAppThemed)
					return true;

				switch (DrawUtility.AdjustedButtonStyle( this.ButtonStyle, this ))
				{
					case UIElementButtonStyle.FlatBorderless:                    
					case UIElementButtonStyle.Popup:
					case UIElementButtonStyle.PopupBorderless:
					case UIElementButtonStyle.PopupSoft:
					case UIElementButtonStyle.PopupSoftBorderless:
					case UIElementButtonStyle.ButtonSoftExtended:
					case UIElementButtonStyle.OfficeXPToolbarButton:                    
					case UIElementButtonStyle.WindowsXPCommandButton:
					case UIElementButtonStyle.Office2003ToolbarButton:
						break;
					case UIElementButtonStyle.Default:                    
					case UIElementButtonStyle.Button:                    
					case UIElementButtonStyle.ButtonSoft:
					case UIElementButtonStyle.Flat:                    
					case UIElementButtonStyle.Borderless:					
					case UIElementButtonStyle.Button3DOldStyle:
					case UIElementButtonStyle.Button3D:					
					default:
						return false;
				}

				return true;
			}			
		} 
        #endregion // IsButtonStyleMouseActive

        #region OnMouseMove

        protected internal override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
			// Hover is tracked while the button is pressed even for static styles, so dragging off
			// a pressed button still updates MouseOver.
			if (this.IsButtonStyleMouseActive ||
				(this.ButtonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown)
			{
				this.VerifyMouseOverButton();
			}

            base.OnMouseMove(e);
        }
        #endregion // OnMouseMove
        #region OnMouseDown

        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
			// Recorded before the Enabled check, so a disabled button still stores which mouse
			// button went down.
			this.leftButtonDown = e.Button == MouseButtons.Left;

			if (!this.Enabled)
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            // Only capture left button events. Otherwise the right click will
            // be missed and we could close our drop down.
            //
            if (e.Button != MouseButtons.Left)
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			ControlUIElementBase ele = this.ControlElement;

			// No control to focus or capture for; returning false here skips the base handler.
			if ( ele == null || ele.Control == null )
				return false;

			// Focus moves to the control before capture, so a click on the button also selects its
			// control.
			if ( ele.Control.CanSelect && !ele.Control.Focused )
				this.OnControlFocus( ref ele );

			if ( this.CanClickButton )
			{
                // Taking capture makes the matching OnMouseUp or OnCaptureAborted reach this
                // element to clear the pressed flags.
                captureMouseForElement = this;  
				this.buttonStateValue |= UIElementButtonState.MouseDownAndOver;
				this.DirtyChildElements();
				this.OnButtonStateChange();
				return true;
			}
			else
				this.leftButtonDown = false;

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion // OnMouseDown

        #region InvalidateBtnStateArea

        protected virtual void InvalidateBtnStateArea()
		{
            this.Invalidate();
		}
        #endregion // InvalidateBtnStateArea

        #region OnControlFocus
        protected virtual void OnControlFocus(ref ControlUIElementBase controlElement)
        {
            try
            {
                UIPermission up = null;

                // The UIPermission assert is made only for control types with the same public key
                // as this library, and the assert is reverted right after Focus.
                if (DisposableObject.HasSamePublicKey(controlElement.Control.GetType()))
                {
                    up = new UIPermission(UIPermissionWindow.AllWindows);
                    up.Assert();
                }

                controlElement.Control.Focus();

                if (null != up)
                    CodeAccessPermission.RevertAssert();

            }
            catch (Exception ex)
            {
                // A failed focus attempt is only traced, so the mouse down still goes on to
                // capture and press the button.
                Trace.WriteLine(ex, TraceCategory.Default, TraceLevel.Info);
            }
        }
		#endregion // OnControlFocus
        #region CanClickButton
		/// <summary>
		/// Returns true if its okay to change the check state of the button.
		/// This is typically called by subclasses who want to override the check state
		/// changing to do a custom operation (such as the UltraOptionSet).
		/// </summary>
		protected virtual bool CanClickButton
		{
			get
			{
				return this.Enabled;
			}
		}
        #endregion // CanClickButton
        #region OnMouseUp

        protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
			// Returns true when the button was not both pressed and hovered on release. The result
			// is taken before the flags are reset.
			bool res = (this.ButtonState & UIElementButtonState.MouseDownAndOver) != UIElementButtonState.MouseDownAndOver;
			this.ResetCaptureFlags();

			return res;
        }

		/// <summary>
		/// Resets the button's appearance and renders the button as not having the mouse
		/// over it or pressed.
		/// </summary>
		protected void ResetCaptureFlags()
		{
			this.ResetButtonState();
		}

        #endregion // OnMouseUp

        #region OnCaptureAborted
        protected internal override void OnCaptureAborted()
		{
			this.ResetCaptureFlags();
		}
        #endregion // OnCaptureAborted

		#region FireClickEvent

		/// <summary>
		/// Fires the ElementClick event.
		/// </summary>
		public void FireClickEvent()
		{
			if ( this.elementClickDelegate != null )
			{
				// Listeners are called only when a Control is available; the control is the sender
				// and this element goes in the event args.
				Control ctl = this.Control;

				if ( ctl != null )
					elementClickDelegate( ctl, new UIElementEventArgs( this ) );
			}
		}

		#endregion FireClickEvent
		#endregion //Base Overrides

        #region Public Methods and Properties

		#region Appearance

		/// <summary>
		/// Returns or sets the Appearance object used for rendering the editor code.
		/// Note that a value of <b>null</b> means that all Appearance properties are their default values
		/// </summary>
		public AppearanceBase Appearance
		{
			get
			{
				return this.appearance;
			}
			set
			{
				if (value != this.appearance)
				{
					this.appearance = value;

					// The parent's IsDrawing is checked, not this element's, before invalidating.
					if (!this.Parent.IsDrawing)
						this.Invalidate( false );
				}
			}
		}
		#endregion //Appearance

		#region ButtonStyle
		public virtual UIElementButtonStyle ButtonStyle
		{
			get { return UIElementButtonStyle.Button; }
		}
		#endregion //ButtonStyle

		#region ButtonState
		public virtual UIElementButtonState ButtonState
		{
			get 
			{
				// Inactive is added only when read; the stored value never keeps it, so enabling
				// again needs no cleanup.
				if (this.Enabled)
					return this.buttonStateValue;
				else
					// add the inactive to the current state
					return this.buttonStateValue | UIElementButtonState.Inactive;
			}
			set 
			{ 
				if (value != this.buttonStateValue)
				{
					this.buttonStateValue = value;

					if (!this.IsDrawing)
						this.Invalidate( true );
				}
			}
		} 
		#endregion //ButtonState

		#region ResetButtonState
		/// <summary>
		/// Resets the button's mouse state once the mouse has been released.
		/// </summary>
		protected virtual void ResetButtonState()
		{
			this.buttonStateValue &= ~UIElementButtonState.MouseDownAndOver;

			this.VerifyMouseOverButton();
		}
		#endregion //ResetButtonState

		#region VerifyMouseOverButton
		/// <summary>
		/// Use this function to verify whether  or not the mouse is actually over the
		/// button.
		/// </summary>
		protected void VerifyMouseOverButton()
		{
			ControlUIElementBase controlElement = this.ControlElement;

			Control control = null;

			if ( null != controlElement )
				control = controlElement.Control;

			UIElementButtonState savedState = this.buttonStateValue;

			if (control == null || control.IsDisposed || control.Disposing)
			{
				// With no live control, every flag is cleared, including check state flags, not
				// just the mouse flags.
				this.buttonStateValue = 0;
			}
			else
			{
				// See if we're active but inside the button reactivate and change the state.
				Point pt = Control.MousePosition;
                // Control.MousePosition is in screen coordinates; Contains works in client
                // coordinates of the owning control.
                pt = control.PointToClient(pt);

				if (this.Contains(pt))
					this.buttonStateValue |= UIElementButtonState.MouseOver;
				else
					this.buttonStateValue &= ~UIElementButtonState.MouseOver;
			}

			// Invalidate and OnButtonStateChange run only when the flags actually changed, which
			// avoids repaints on every mouse move.
			if( this.buttonStateValue != savedState )
			{
				this.Invalidate();
                this.OnButtonStateChange();
			}

		}
		#endregion //VerifyMouseOverButton

		#region RectInsideButtonBorders

		/// <summary>
		/// Returns a smallest possible button rect for this bored style which is contained within its borders.
		/// Defaults to <see cref="Rect"/>.
		/// </summary>
		public virtual Rectangle RectInsideButtonBorders
		{
			get
			{
				// Deflate the rect by 3 on each side for the Windows XP command button style
				if ( this.ButtonStyle == UIElementButtonStyle.WindowsXPCommandButton )
				{
					Rectangle r = this.Rect;
					// Example: a Rect of 0,0,80,24 gives 3,3,74,18.
					r.Inflate( -3, -3 );
					return r;
				}

				return DrawUtility.CalculateSmallestButtonClientRect(this.ButtonStyle, this.Rect, this);

			}
		} 
		#endregion //RectInsideButtonBorders

        #region GetBorderWidths

        /// <summary>
        /// Returns the width of the border on each side of the element.
        /// </summary>
        /// <param name="style">Read only</param>
        /// <param name="sides">Read only</param>
        public override UIElementBorderWidths GetBorderWidths(UIElementBorderStyle style, Border3DSide sides)
        {
            UIElementButtonStyle effectiveStyle = this.ButtonStyle;

            // The style and border sides passed in are ignored; widths come from ButtonStyle and
            // the current ButtonState.
            return DrawUtility.CalculateButtonBorderWidths(effectiveStyle, this.ButtonState, sides, this, false);
        }
        #endregion // GetBorderWidths

        #region CancelCaptureOnEscape
        /// <summary>
        /// Allows a derrived class to override the behavior that causes a
        /// captured element to automatically release capture when the Escape
        /// key is pressed.
        /// </summary>
        /// <remarks>
        /// If this methods returns True the element will
        /// only release capture if it's <see cref="OnEscapeKeyPressed"/> method returns True.
        /// </remarks>
        public override bool CancelCaptureOnEscape
        {
            get
            {
                // Returning false means Escape does not automatically release capture from a
                // pressed button.
                return false;
            }
        }
        #endregion // CancelCaptureOnEscape

        protected internal override void OnDoubleClick(bool adjustableArea)
        {
			// A double click on a left-pressed button counts as one more click, so a toggle
			// changes state again.
			if ( this.leftButtonDown )
				this.OnClick();
			else
				base.OnDoubleClick( adjustableArea );
        }
        #region IsMouseOver

        /// <summary>
        /// Returns true if the mouse is over the button
        /// </summary>
        public bool IsMouseOver
        {
            get { return (this.buttonStateValue & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver; }
        }
        #endregion //IsMouseOver

        #region IsMouseDown

        /// <summary>
        /// Returns true if the mouse is down
        /// </summary>
        public bool IsMouseDown
        {
            get { return (this.buttonStateValue & UIElementButtonState.MouseDown )== UIElementButtonState.MouseDown; }
        }
        #endregion //IsMouseDown

        #region IsMouseDownAndOver

        /// <summary>
        /// Returns true if the mouse is over the button and the left mouse down
        /// </summary>
        public bool IsMouseDownAndOver
        {
            get { return (this.buttonStateValue & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver; }
        }
        #endregion //IsMouseDownAndOver

        #region IsStateButtonDown

        /// <summary>
        /// Returns true if the state button is down
        /// </summary>
        public bool IsStateButtonDown
        {
            get { return (this.buttonStateValue & UIElementButtonState.StateButtonDown) == UIElementButtonState.StateButtonDown; }
        }
        #endregion //IsStateButtonDown

        #region Enabled

		/// <summary>
		/// Returns true if the element is enabled.
		/// Used to control whether the element is drawn 
		/// in a disabled/enabled state.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}

			set
			{
				base.Enabled = value;

				// Cancel capture if we are disabled.
				//
				if ( !value && this.HasCapture && this.ControlElement != null )
					this.ControlElement.TerminateCapture();
			}
		}

		#endregion //Enabled

        #endregion Public Methods and Properties    
	}
	#endregion ButtonUIElementBase
}
