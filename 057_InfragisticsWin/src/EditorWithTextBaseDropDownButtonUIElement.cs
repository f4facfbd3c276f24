using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.ComponentModel;
using Infragistics.Shared;


namespace Infragistics.Win
{
	/// <summary>
	/// Custom drop down button for EditorWithTextBase embeddable user interface element.
	/// </summary>
	public class EditorWithTextBaseDropDownButtonUIElement : DropDownButtonUIElement
	{
		#region Private Vars

		private EmbeddableUIElementBase editorElement = null;
		 
		private bool pushed = false;

		private const int DefaultButtonWidth = 14;

		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="EditorWithTextBaseDropDownButtonUIElement"/>
		/// </summary>
		/// <param name="parentElement">The parent element for the button</param>
		public EditorWithTextBaseDropDownButtonUIElement(EmbeddableUIElementBase parentElement) : base(parentElement)
		{			
			this.editorElement = parentElement;
		}
		#endregion
		#region ButtonStyle
		/// <summary>
		/// Style of the button to display. Retrieved from the associated EmbeddableUIElement.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				ISupportsActiveBorders isActiveBorders = this.editorElement as ISupportsActiveBorders;

				// The cast is unchecked here, so the parent element is expected to implement
				// ISupportsActiveBorders. Only the Standard display style asks the owner for a
				// button style; every Office style is drawn flat.
				if ( EmbeddableElementDisplayStyle.Standard == isActiveBorders.DisplayStyle )
				{
					UIElementButtonStyle buttonStyle = UIElementButtonStyle.Button3D;
					// When the owner reports no style of its own, Button3D is returned as the
					// default.
					if ( !( this.editorElement.Owner.GetButtonStyle( this.editorElement.OwnerContext, out buttonStyle ) ) )
						return UIElementButtonStyle.Button3D;

					return buttonStyle;
				}
				else
					return UIElementButtonStyle.Flat;
			}
		}
		#endregion

		#region Pushed
		internal bool Pushed
		{
			get { return this.pushed; }

			set 
			{
				if ( this.pushed != value )
				{
					this.pushed = value; 
				}
			}
		}
		#endregion

		#region ShouldDrawActiveBorders
		
		internal bool ShouldDrawActiveBorders
		{
			get
			{
				ISupportsActiveBorders isActiveBorders = this.editorElement as ISupportsActiveBorders;

				// if the borders are not be drawn only when in edit mode
				// then we have to put the control in active mode
				//
				if ( EmbeddableElementDisplayStyle.Standard != isActiveBorders.DisplayStyle )
				{
					DefaultableBoolean drawAsActive = this.editorElement.Owner.DrawAsActive(this.editorElement.OwnerContext);

					// if control is marked as disabled I don't want active border to appear
					// on mouse enter. I do want to draw the borders in all other cases
					// or hot states.
					//
					if (drawAsActive == DefaultableBoolean.False )
						return false;

					if ( drawAsActive == DefaultableBoolean.True )
						return true;
				}

				// Without hot tracking, hovering alone does not make the button active. Being in
				// edit mode always does.
				bool isHotTracking = this.editorElement.Owner.IsHotTrackingEnabled(this.editorElement.OwnerContext);

				// The isHotTracking check ensures that the buttons are drawn in active mode
				// only if hot tracking is turned on.
				//
				if ( ( isActiveBorders.IsMouseOver && isHotTracking )
					|| this.editorElement.Editor.IsInEditMode )
					return true;
				else
					return false;
			}
		}
		#endregion

		#region ButtonWidth
		internal int ButtonWidth
		{
			get
			{
				EmbeddableElementDisplayStyle displayStyle = this.editorElement.Owner.GetDisplayStyle(this.editorElement.OwnerContext);

				return GetButtonWidth(displayStyle);
			}
		}

		#region GetButtonWidth
		/// <summary>
		/// In the Standard style the button matches the system vertical scroll bar width, so it
		/// follows the user's metrics. Every other style uses the fixed 14-pixel width.
		/// </summary>
		internal static int GetButtonWidth(EmbeddableElementDisplayStyle displayStyle)
		{
			if (EmbeddableElementDisplayStyle.Standard == displayStyle)
				return SystemInformation.VerticalScrollBarWidth;
			else
				return DefaultButtonWidth;
		}
		#endregion

		#endregion

		#region OnMouseDown
		/// <summary>
		/// Called before a left mouse button iss clicked when the pointer is over the element.
		/// This method notifies the associated EmbeddableUIElement of the mouse event.
		/// </summary>
		/// <param name="e">Provides data for mouse events.</param>
		/// <param name="adjustableArea">True if the element is in a resizable area (i.e. of a band row).</param>
		/// <param name="captureMouseForElement">The element to which mouse events should be routed</param>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			bool result = false;

			// Call the element's mousedown event
			result = editorElement.RaiseMouseDownEvent( this, e, true );

			// Shouldn't be able to put a combo into edit mode when it's 
			// disabled.
			//
			if ( !this.editorElement.Owner.IsEnabled(this.editorElement.OwnerContext) )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			if ( MouseButtons.Left == e.Button )
			{
				// The cast assumes the editor of this element is an EditorWithText; any other
				// editor type throws here.
				EditorWithText editor = (EditorWithText)this.editorElement.Editor;

				// A click while the list is already dropped down does not open it again. It only
				// returns the event result.
				if ( !( editor.IsDroppedDown ) )
				{
					// if the editor is already in edit mode and the button which the user clicked on
					// was the one which is alredy in edit mode, then don't enter edit mode
					//
					bool isAlreadyInEditMode = editor.IsInEditMode && this.editorElement == editor.ElementBeingEdited;
					
					// Honor the owner's EnterEditModeOnClick setting: enter edit mode
					// on the button click only when the owner allows it.
					if ( !isAlreadyInEditMode && this.editorElement.Owner.EnterEditModeOnClick(this.editorElement.OwnerContext) )
					{
						editor.EnterEditMode( this.editorElement );

						// EnterEditMode can leave the editor out of edit mode, for example when
						// the request is refused. In that case no drop-down is attempted.
						if ( !( editor.IsInEditMode ) )
							return result;
					}

					if ( editor.IsInEditMode )
					{
						if( editor.IsInEditMode )
							editor.DropDown( );

						// Returning true marks the click as handled, even though the drop-down
						// call itself reports nothing back.
						return true;
					}
					else
						return result;
				}
				else
					return result;
			}
			// Only non-left buttons reach the base handler once the element is enabled.
			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}
		#endregion

		#region OnMouseUp
		/// <summary>
		/// Called when a mouse button is released when the pointer is over the element.
		/// This method notifies the associated EmbeddableUIElement of the mouse event.
		/// </summary>
		/// <param name="e">Provides data for mouse events.</param>
		/// <returns>True if the mouse up event was handled, false otherwise.</returns>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			// A left release is passed to the editor element and reported as not handled. Any
			// other button goes to the base implementation.
			if ( ( e.Button & MouseButtons.Left ) == MouseButtons.Left )
			{
				this.editorElement.RaiseMouseUpEvent( this, e, true );
				return false;
			}

			return base.OnMouseUp( e ); 
		}
		#endregion

		#region OnDoubleClick
		/// <summary>
		/// Called when the UIElement receives a double-click event from the mouse and the mouse pointer is over the region occupied by the UIElement.
		/// This method notifies the associated EmbeddableUIElement of the mouse event.
		/// </summary>
		/// <param name="adjustableArea">True if the element is in a resizable area (i.e. of a band row).</param>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			// The editor element is told about the double-click before the base handling runs.
			this.editorElement.RaiseDoubleClickEvent( this, true );
			base.OnDoubleClick( adjustableArea );
		}
		#endregion

		#region DrawBorders
		/// <summary>
		/// Overridden. Draws the borders if applicable.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams that provides information for drawing the element</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			ISupportsActiveBorders isActiveBorders = this.editorElement as ISupportsActiveBorders;
			EmbeddableElementDisplayStyle displayStyle = this.editorElement.Owner.GetDisplayStyle(this.editorElement.OwnerContext);

			// Only Standard draws the base borders. The Office styles draw their own lines below,
			// and any other style gets no border lines.
			if (displayStyle == EmbeddableElementDisplayStyle.Standard)
				base.DrawBorders(ref drawParams);

			Pen pen3DLight		= drawParams.GetPen( DrawCache.PenType.ControlLightLight, SystemColors.ControlLightLight );
			Pen controlColorPen	= drawParams.GetPen( DrawCache.PenType.Control, SystemColors.Control );
			Pen pen1x3DShadow	= drawParams.GetPen( DrawCache.PenType.ControlDark, SystemColors.ControlDark );
			 
			EditorWithTextAndDropDownUIElementBase comboElement = 
				this.GetAncestor(typeof(EditorWithTextAndDropDownUIElementBase)) as EditorWithTextAndDropDownUIElementBase;
			
			// True only when the enclosing combo element places its button on the left. It mirrors
			// the inner edge drawing, and when there is no such ancestor the button is drawn as
			// right-aligned.
			bool editStyleLeft = comboElement != null && comboElement.ButtonAlignment == ButtonAlignment.Left;

			Rectangle rect = this.Rect;	   
			
			// The Office2000 pushed and active states use the same lines with the light and shadow
			// pens swapped: shadow on top and light at the bottom gives a sunken look, the reverse
			// a raised one.
			if (displayStyle == EmbeddableElementDisplayStyle.Office2000)
			{
				if ( this.pushed ) // Menu pushed state
				{
					drawParams.Graphics.DrawLine( pen1x3DShadow, rect.Left, rect.Top, rect.Right-1, rect.Top );
					drawParams.Graphics.DrawLine( pen3DLight, rect.Left, rect.Bottom-1, rect.Right-1, rect.Bottom-1 );

					if ( editStyleLeft )
					{
						drawParams.Graphics.DrawLine( controlColorPen, rect.Right, rect.Top, rect.Right, rect.Bottom-1 );
						drawParams.Graphics.DrawLine( pen1x3DShadow, rect.Right-1, rect.Top, rect.Right-1, rect.Bottom-2 );
					}
					else
					{
						drawParams.Graphics.DrawLine( controlColorPen, rect.Left, rect.Top, rect.Left, rect.Bottom-1 );
						drawParams.Graphics.DrawLine( pen1x3DShadow, rect.Left+1, rect.Top, rect.Left+1, rect.Bottom-2 );
					}

					drawParams.Graphics.DrawLine( pen3DLight, rect.Right-1, rect.Top, rect.Right-1, rect.Bottom-1 );
				}
					// If the mouse is over the button or the button is being edited draw it
					// relative to that state
					//
				else if ( this.ShouldDrawActiveBorders )
				{
					drawParams.Graphics.DrawLine( pen3DLight, rect.Left, rect.Top, rect.Right-1, rect.Top );
					drawParams.Graphics.DrawLine( pen1x3DShadow, rect.Left, rect.Bottom-1, rect.Right-1, rect.Bottom-1 );

					if ( editStyleLeft )
					{
						drawParams.Graphics.DrawLine( controlColorPen, rect.Right, rect.Top, rect.Right, rect.Bottom-1 );
						drawParams.Graphics.DrawLine( pen3DLight, rect.Right-1, rect.Top, rect.Right-1, rect.Bottom-2 );
					}
					else
					{
						drawParams.Graphics.DrawLine( controlColorPen, rect.Left, rect.Top, rect.Left, rect.Bottom-1 );
						drawParams.Graphics.DrawLine( pen3DLight, rect.Left+1, rect.Top, rect.Left+1, rect.Bottom-2 );
					}

					drawParams.Graphics.DrawLine( pen1x3DShadow, rect.Right-1, rect.Top, rect.Right-1, rect.Bottom-1 );
				}
				else if ( !ShouldDrawActiveBorders )
				{
					// In this state the border is painted in the appearance back color, so the
					// one-pixel frame blends into the button and no stale active border is left
					// behind from a hot-tracked or pushed paint.
					Pen backColorPen = 
						drawParams.GetPen( DrawCache.PenType.Solid, drawParams.AppearanceData.BackColor );

					drawParams.Graphics.DrawLine( backColorPen, rect.Left, rect.Top, rect.Right-1, rect.Top );

					// Draw a one pixel border around the button in the back color
					// 
					drawParams.Graphics.DrawLine( backColorPen, rect.Left, rect.Top, rect.Left, rect.Bottom-1 );

					drawParams.Graphics.DrawLine( backColorPen, rect.Left, rect.Bottom-1, rect.Right-1, rect.Bottom-1 );
					drawParams.Graphics.DrawLine( backColorPen, rect.Right-1, rect.Top, rect.Right-1, rect.Bottom-1 );
				}
			}
			else if (displayStyle == EmbeddableElementDisplayStyle.OfficeXP ||
					displayStyle == EmbeddableElementDisplayStyle.Office2003)
			{
				if ( !ShouldDrawActiveBorders )
				{
					Pen backColorPen = 
						drawParams.GetPen( DrawCache.PenType.Solid, drawParams.AppearanceData.BackColor );

					drawParams.Graphics.DrawLine( backColorPen, rect.Left, rect.Top, rect.Right-1, rect.Top );

					// Draw a one pixel border around the button in the back color
					// 
					drawParams.Graphics.DrawLine( backColorPen, rect.Left, rect.Top, rect.Left, rect.Bottom-1 );

					drawParams.Graphics.DrawLine( backColorPen, rect.Left, rect.Bottom-1, rect.Right-1, rect.Bottom-1 );
					drawParams.Graphics.DrawLine( backColorPen, rect.Right-1, rect.Top, rect.Right-1, rect.Bottom-1 );
				}
				else if ( this.ShouldDrawActiveBorders )
				{
					// Only the edge that faces the text area gets a line in the active state;
					// editStyleLeft moves it from the left edge to the right edge when the button
					// sits on the left of the editor.
					Color drawColor = displayStyle == EmbeddableElementDisplayStyle.OfficeXP ?
										XPItemColor.HighlightBorder :
										Office2003Colors.ToolBorder;

					Pen buttonBorderPen = drawParams.GetPen(DrawCache.PenType.Solid, drawColor);

					if ( editStyleLeft )
						drawParams.Graphics.DrawLine( buttonBorderPen, rect.Right, rect.Top, rect.Right, rect.Bottom-1 );
					else
						drawParams.Graphics.DrawLine( buttonBorderPen, rect.Left, rect.Top, rect.Left, rect.Bottom-1 );
				}
			}
		}
		#endregion

		#region DrawForeground
		/// <summary>
		/// Overridden. Draws the arrow indicator in the drop down button.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams that provides information for drawing the element</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			EmbeddableElementDisplayStyle displayStyle = this.editorElement.Owner.GetDisplayStyle(this.editorElement.OwnerContext);

			if (displayStyle == EmbeddableElementDisplayStyle.Office2000)
			{
				// The Office2000 arrow is always drawn in a hover or pressed state, never the
				// normal state, so it reads as part of the flat button.
				UIElementButtonState buttonState = this.pushed ? UIElementButtonState.MouseDownAndOver : UIElementButtonState.MouseOver;
				drawParams.DrawArrowIndicator(ScrollButton.Down, this.Rect, this.Rect.Size, 
					buttonState, UIElementButtonStyle.Button, this.ButtonType, true, false);
	
			}
			else
				base.DrawForeground (ref drawParams);
		}
		#endregion

		#region InitAppearance
		/// <summary>
		/// Initializes the appearance in the specified appearance object.
		/// </summary>
		/// <param name="appearance">AppearanceData object to modify</param>
		/// <param name="requestedPropFlags">AppearancePropFlags specifying which properties should be returned in the  AppearanceData</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			EmbeddableElementDisplayStyle displayStyle = this.editorElement.Owner.GetDisplayStyle(this.editorElement.OwnerContext);	

			if (displayStyle == EmbeddableElementDisplayStyle.OfficeXP ||
				displayStyle == EmbeddableElementDisplayStyle.Office2003)
			{
				// Colors that are set here are cleared from requestedPropFlags so that later
				// resolution does not overwrite them.
				if ( this.ShouldDrawActiveBorders )
				{				
					if (displayStyle == EmbeddableElementDisplayStyle.OfficeXP)
					{					
						if ( !pushed )
						{
							appearance.BackColor = XPItemColor.HighlightMouseOver;
						}
						else
						{
							appearance.BackColor = XPItemColor.HighlightMouseDown;
						}

						unchecked{requestedPropFlags &= ~AppearancePropFlags.BackColor; }
					}
					else if (displayStyle == EmbeddableElementDisplayStyle.Office2003)
					{					
						if ( !pushed )
						{
							appearance.BackColor = Office2003Colors.HighlightNotPressedGradientLight;
							appearance.BackColor2 = Office2003Colors.HighlightNotPressedGradientDark;
						}
						else
						{
							// When pushed, the gradient's dark and light ends are swapped relative
							// to the hover state, which inverts the shading direction.
							appearance.BackColor = Office2003Colors.HighlightMouseDownGradientDark;
							appearance.BackColor2 = Office2003Colors.HighlightMouseDownGradientLight;
						}

						appearance.BackGradientStyle = GradientStyle.Vertical;
						unchecked{requestedPropFlags &= ~AppearancePropFlags.BackColor; }
						unchecked{requestedPropFlags &= ~AppearancePropFlags.BackColor2; }
						unchecked{requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle; }							
					}

					if (pushed)
					{
						// The pushed foreground becomes HighlightText when themes are unavailable,
						// or in OfficeXP when an Ultra control has theme support turned off.
						UltraControlBase ultraControl = this.Control as UltraControlBase;
						if ((displayStyle != EmbeddableElementDisplayStyle.Office2003 &&
							ultraControl != null && !ultraControl.SupportThemes) ||
							!XPThemes.ThemesSupported)
						{
							appearance.ForeColor = SystemColors.HighlightText;
							unchecked { requestedPropFlags &= ~AppearancePropFlags.ForeColor; }
						}
					}									
				}
				else   
				{
					if (displayStyle == EmbeddableElementDisplayStyle.Office2003)
					{
						appearance.BackColor = Office2003Colors.ToolbarGradientLight;
						appearance.BackColor2 = Office2003Colors.ToolbarGradientDark;
						appearance.BackGradientStyle = GradientStyle.Vertical;
						unchecked{requestedPropFlags &= ~AppearancePropFlags.BackColor; }
						unchecked{requestedPropFlags &= ~AppearancePropFlags.BackColor2; }
						unchecked{requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle; }							
					}
					else
						base.InitAppearance (ref appearance, ref requestedPropFlags);
				}	
			}
			else
			{
				// In the Standard and Office2000 styles the parent resolves the button appearance
				// first. Whatever it leaves unset falls back to system colors.
				ISupportsActiveBorders isActiveBorders = this.Parent as ISupportsActiveBorders;
				if ( isActiveBorders == null )
				{
					base.InitAppearance ( ref appearance, ref requestedPropFlags );
					return;
				}

				isActiveBorders.ResolveButtonAppearance( ref appearance, ref requestedPropFlags );
				
				if ( ( requestedPropFlags & AppearancePropFlags.BackColor ) != 0 &&
					!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = SystemColors.Control;
					unchecked{requestedPropFlags &= ~AppearancePropFlags.BackColor; }
				}

				if ( ( requestedPropFlags & AppearancePropFlags.ForeColor ) != 0 &&
					!appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{
					// Make sure the control is enabled and not readonly
					bool disabled = !this.editorElement.Owner.IsEnabled(this.editorElement.OwnerContext);
					bool readOnly = this.editorElement.Owner.IsReadOnly(this.editorElement.OwnerContext);

					// A disabled or read-only owner greys the arrow with ControlDark.
					if ( disabled || readOnly )
						appearance.ForeColor = SystemColors.ControlDark;			
					else
						appearance.ForeColor = SystemColors.ControlText;
					unchecked{requestedPropFlags &= ~AppearancePropFlags.ForeColor; }
				}

			}
		}
		#endregion
	} // EditorWithTextBaseDropDownButtonUIElement

}
