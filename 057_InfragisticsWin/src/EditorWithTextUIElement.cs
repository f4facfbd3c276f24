using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Diagnostics;

namespace Infragistics.Win
{
	/// <summary>
	/// Display element for an EditorWithText: lays out an optional image and a display text child
	/// inside ClientRect, and resolves border, cursor, back color and theme from the owner's
	/// display style and state.
	/// </summary>
	public class EditorWithTextUIElement : EmbeddableUIElementBase
	{
		/// <summary>
		/// Padding in pixels between child elements; not read by the code in this class.
		/// </summary>
		internal const int interElementPadding = 1;

		#region Private Variables

		private bool mouseOver;

		private EditorWithText editorWithText;

		/// <summary>
		/// Guards PositionChildElements against re-entry, and keeps OnBeforeDraw from dirtying the
		/// children while a layout is already running.
		/// </summary>
		private bool inPositionChildElements;

        // The value and format last used for the display text. When neither has
        // changed there is no need to dirty the child elements before drawing.
        private object lastValue;
        private string lastFormat;
        private IFormatProvider lastFormatProvider;

		#endregion // Private Variables

		#region Constructors

		public EditorWithTextUIElement(
					UIElement					parentElement,
					EmbeddableEditorOwnerBase	owner,
					EmbeddableEditorBase		editor,
					object						ownerContext,
					bool						includeEditElements,
					bool						reserveSpaceForEditElements,
					bool						drawOuterBorders,
					bool						isToolTip			) : 
			
			base( parentElement, owner, editor, ownerContext,
				includeEditElements, reserveSpaceForEditElements, 
				drawOuterBorders, isToolTip )
		{
			// Null when the editor is not an EditorWithText; InitAppearance, GetImage and
			// OnMouseDown dereference this field without checking.
			this.editorWithText = editor as EditorWithText;
		}
		#endregion // Constructors
		
		#region Base class overrides

		#region InitAppearance

		/// <summary>
		/// Resolution order: tooltip colors first, then the border color for OfficeXP or
		/// Office2003, then the owner's appearance, and the editor's default appearance only when
		/// the owner resolves nothing. Each forced value clears its bit in requestedPropFlags, so
		/// later steps cannot overwrite it.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			// Set the colors appropriately to draw ourselves as a tooltip
			//
			EmbeddableUIElementBase highestLevelEmbeddableElement = this.HighestLevelEmbeddableElement;

			// Reads the flag from the topmost embeddable ancestor, not from this element, so
			// nested elements follow the tooltip setting too.
			if ( highestLevelEmbeddableElement.IsToolTip )
			{
				appearance.BackColor			= SystemColors.Info;
				appearance.ForeColor			= SystemColors.InfoText;
				appearance.BackGradientStyle	= GradientStyle.None;
			
				// turn off back color, fore color and gradient since we set
				// them regardless of caller preferences
				//
				requestedPropFlags &= ~(AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.BackGradientStyle);
			}

			EmbeddableElementDisplayStyle displayStyle
							= this.Owner.GetDisplayStyle( this.OwnerContext );

			// Both Office styles force a border color; which color depends on the style.
			if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP 
				|| displayStyle == EmbeddableElementDisplayStyle.Office2003 )
			{
				if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP )
					appearance.BorderColor = Infragistics.Shared.XPItemColor.HighlightBorder;
				else
					appearance.BorderColor = Infragistics.Win.Office2003Colors.ToolBorder;
					
				// turn off border color regardless of caller preferences
				//
				requestedPropFlags &= ~AppearancePropFlags.BorderColor;
			}

            // Give the control a chance to resolve the appearance.
            //
            if (!this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedPropFlags, EmbeddableEditorArea.Text, this.IsHotTracking))
            {
                // Reached only when the owner leaves the appearance unresolved.
                Debug.Assert(this.editorWithText != null, "No editor with text attached!");
                this.editorWithText.ApplyDefaultAppearance(ref appearance, ref requestedPropFlags);
            }
		}
		#endregion // InitAppearance			

		#region Cursor

		/// <summary>
		/// IBeam is returned only when the owner allows the default cursor, the element is enabled,
		/// is not forced inactive, does not require selecting from a list, the mouse is over it,
		/// and no appearance supplies a cursor. In every other case the base cursor applies.
		/// </summary>
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				if ( ! this.Owner.UseDefaultEditorCursor( this.OwnerContext ) )
					return base.Cursor;

				if ( ! this.Owner.IsEnabled( this.OwnerContext )
					|| this.Owner.DrawAsActive( this.OwnerContext ) == DefaultableBoolean.False )
					return base.Cursor;

                // A select-only list cannot be typed into, so a text cursor would be misleading.
                if (this.Owner.MustSelectFromList(this.OwnerContext))
                {
                    return base.Cursor;
                }

                AppearanceData appearance = new AppearanceData();

                AppearancePropFlags flags = AppearancePropFlags.Cursor;

                this.InitAppearance(ref appearance, ref flags);

                if (appearance.Cursor == null && this.mouseOver)
                    return Cursors.IBeam;

				return base.Cursor;
			}
		}
		#endregion // Cursor	

		#region DrawBackColor

		/// <summary>
		/// While the text is editable, the back color is painted across ClientRect rather than
		/// through the base routine, so the resolved back color also fills the area behind the
		/// textbox.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			if ( this.IsInEditMode && ! this.Owner.MustSelectFromList( this.OwnerContext ) ) 
			{
				AppearanceData appData = new AppearanceData();

				AppearancePropFlags flags = AppearancePropFlags.BackColor;

				this.InitAppearance( ref appData, ref flags );

				DrawUtility.DrawBackColor( drawParams.ControlElement == null ? null : drawParams.ControlElement.Control,
					drawParams.Graphics,
					ref appData,
					this.ClientRect, this.ClientRect, true, drawParams.AlphaBlendMode );
			}
			else
			{
				base.DrawBackColor( ref drawParams );
			}
		}
		#endregion // DrawBackColor

        #region InternalSetLastValue

        // Stores the input of the last positioning so that, when the formatting
        // has not changed, the child elements don't have to be recalculated.
        internal void InternalSetLastValue(object lastValue, string format, IFormatProvider formatProvider)
        {
            this.lastValue = lastValue;
            this.lastFormatProvider = formatProvider;
            this.lastFormat = format;
        }
        #endregion //InternalSetLastValue

        #region OnBeforeDraw

        /// <summary>
        /// Skips marking the children dirty when the value, format string and format provider all
        /// match the last draw. Values are compared by reference or by Equals, and providers only
        /// by reference. The check is skipped in edit mode, so edit mode always relays out the
        /// children.
        /// </summary>
        protected override void OnBeforeDraw()
        {
            // If we have an owner and we are not currently editing, check the value
            // and formatting set against the last one which we stored - if they're
            // equal, then there's no need to reposition the child elements as the
            // text value will be unchanged
            if (this.Owner != null && this.IsInEditMode == false)
            {
                string format;
                IFormatProvider formatProvider;
                object value = this.Owner.GetValue(this.OwnerContext);
                this.Owner.GetFormatInfo(this.OwnerContext, out format, out formatProvider);

                // If both values are null, ReferenceEquals is true. If only the stored value is
                // null, the values count as changed.
                if (format == this.lastFormat &&
                    object.ReferenceEquals(formatProvider, this.lastFormatProvider) &&
                    (object.ReferenceEquals(value, this.lastValue) ||
                    (this.lastValue != null && this.lastValue.Equals(value))))
                {
                    return;
                }

                this.lastValue = value;
                this.lastFormat = format;
                this.lastFormatProvider = formatProvider;
            }

            // Setting the dirty flag during layout would trigger a relayout from inside the same
            // layout.
            if (false == this.inPositionChildElements)
                this.childElementsCollectionDirty = true;

            base.OnBeforeDraw();
        }
        #endregion //OnBeforeDraw

		#region PositionChildElements

		/// <summary>
		/// Rebuilds the children: an optional image element, then the display text element placed
		/// beside the image. While this element is being edited, it also pushes the textbox bounds
		/// to the editor. The re-entry flag is reset in the finally block, even if an exception is
		/// thrown.
		/// </summary>
		protected override void PositionChildElements()
		{
			if (this.inPositionChildElements)
				return;
			
			try
			{
				this.inPositionChildElements = true;
				
				// A non-EditorWithText editor throws on the next line; the finally block still
				// clears the re-entry flag.
				EditorWithText editor = this.Editor as EditorWithText;

				{
					string  text		= editor.GetElementText( this.HighestLevelEmbeddableElement, false );

					// Reuse the child text element if we can since it is
					// likely to have age related values cached
					//
					EditorWithTextDisplayTextUIElement displayTextUIElement
										  = (EditorWithTextDisplayTextUIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof( EditorWithTextDisplayTextUIElement ), true );

					// Leftover settings from an earlier layout are reset so the recycled element
					// starts out the same as a new one.
					if (null == displayTextUIElement)
						displayTextUIElement = new EditorWithTextDisplayTextUIElement( this, text );
					else
					{
						displayTextUIElement.Text = text;

						// make sure that it isn't using any padding, etc. that we may
						// have set from previous painting of a valuelist drop down graphic
						displayTextUIElement.MultiLine = false;
						displayTextUIElement.WrapText = false;
						displayTextUIElement.Padding = new Size( 0, 0 );
						displayTextUIElement.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
					}

					// Don't track text changes; the text area is only refreshed
					// while the user is editing it
					displayTextUIElement.TrackTextArea = false;

					// add it to the element list
					//
					this.ChildElements.Clear( );

					// ClientRect depends on whether there is a drop down and on the display style;
					// see ClientRect.
					Rectangle editBounds = this.ClientRect;

					// Lookup appearance once and use it for positioning the elements
					AppearanceData appData = new AppearanceData();

					// Resolves every render property once, so that image alignment, text alignment
					// and the image itself all come from the same appearance.
					AppearancePropFlags flags = AppearancePropFlags.AllRender;

					this.InitAppearance( ref appData, ref flags );

					Image image = this.GetImage( text, ref appData );

					ImageUIElement imgElement = null;

					// Widest list image, used so text lines up across rows whether or not the
					// current item has an image. It is 0 when the list shows no images.
					int largestImageWidth = this.GetLargestImageWidth();

					int imageSpace = 0;

        			if ( image != null )
					{
						imgElement = new ImageUIElement( this, image );

						Color transparentColor = this.Owner.GetImageTransparentColor(this.OwnerContext);

						// Pixels of the owner's transparent color are remapped to fully
						// transparent when drawn.
						if (transparentColor != Color.Transparent)
						{
							System.Drawing.Imaging.ColorMap colorMap = new System.Drawing.Imaging.ColorMap();
							colorMap.OldColor = transparentColor;
							colorMap.NewColor = Color.Transparent;
							imgElement.ColorMaps = new System.Drawing.Imaging.ColorMap[] { colorMap };
						}

						Size				imageSize;

						this.GetImageSize( image, out imageSize );

						// The image is drawn stretched into imageRect, whose size comes from
						// GetImageSize rather than the image's own size.
						imgElement.Scaled = true;

						// Get the bounding rect for this element
						Rectangle imageRect = new Rectangle( editBounds.Left, editBounds.Top, imageSize.Width, imageSize.Height );

						// Add it to the display list
						//
						this.ChildElements.Add( imgElement );

						// Adjust the image rect based upon the value of the horizontal
						// alignment property.
						DrawUtility.AdjustHAlign( appData.ImageHAlign, ref imageRect, editBounds );
        
						// now adjust the Y based upon the VAlign property
						DrawUtility.AdjustVAlign( appData.ImageVAlign, ref imageRect, editBounds );

						// If left or right add an extra pixel of padding
						// since we don't want to get a clipped image.
						if ( appData.ImageHAlign == HAlign.Left )
							imageRect.Offset( 1, 0 );
						else if ( appData.ImageHAlign == HAlign.Right )
							imageRect.Offset( -1, 0 );

						// The offset of one pixel toward the inside keeps a left- or right-aligned
						// image from being clipped by the edge.
						imgElement.Rect = imageRect;

						// Use a spacing of one after the image
						imageSpace = 1;
					}

                    // position the display text element to be either to
					// the left or right of the image so as not to overlap it
					//
					if ( appData.ImageHAlign == HAlign.Center )
						displayTextUIElement.Rect = editBounds;
					else if ( image != null )
							{		
						// Keeps ClientRect when the horizontal alignment is neither Left, Right
						// nor Center.
						Rectangle newBounds		= this.ClientRect;
						int		  imgGap		= 1;
				
						int maxWidth = Math.Max( imgElement.Rect.Width, largestImageWidth );
						// Reserves the wider of this image and the widest list image, plus a 1px
						// gap on each side. For example, a 100px client width with a 16px image
						// gives 100 - (16 + 2) = 82.
						int	textWidth			= editBounds.Width - ( maxWidth + imgGap * 2 );

						if ( appData.ImageHAlign == HAlign.Left )
						{
							// The text starts past whichever is further right: the actual image,
							// or the widest list image measured from the image's left edge. That
							// keeps text aligned between rows that have images of different
							// widths.
							newBounds = new Rectangle( 
								Math.Max( imgElement.Rect.Right, imgElement.Rect.Left + largestImageWidth ) + imgGap, 
								editBounds.Top, 
								textWidth, 
								editBounds.Height );
						}
						else if ( appData.ImageHAlign == HAlign.Right )
						{
							newBounds = new Rectangle( 
								ClientRect.Left, 
								editBounds.Top, 
								textWidth, 
								editBounds.Height );
						}

						displayTextUIElement.Rect = newBounds;
							}
					else
							{
						// If there are images in the list adjust the left or right
						// so that the text starts a pixel or two after the image.
						int indent			= 0;

						// With no image on this row but images elsewhere in the list, the text is
						// indented past the image column, plus 3px. Otherwise it is indented by
						// 1px.
						if ( largestImageWidth > 0 )
							indent = 3;
						else
							indent = 1;

						if ( appData.ImageHAlign == HAlign.Left )
							displayTextUIElement.Rect	= new Rectangle( 
											editBounds.Left + largestImageWidth + indent, 
											editBounds.Top, 
											editBounds.Width - largestImageWidth - indent, 
											editBounds.Height );
						else if ( appData.ImageHAlign == HAlign.Right )
							displayTextUIElement.Rect	= new Rectangle( 
											editBounds.Left, editBounds.Top, 
											editBounds.Width - largestImageWidth - indent, 
											editBounds.Height );
							}

					// Use the owner's hotkey prefix setting
					bool showHotkeyPrefix	= this.Owner.ShowHotkeyPrefix(this.OwnerContext);
					
					displayTextUIElement.HotkeyPrefix = showHotkeyPrefix ?
						System.Drawing.Text.HotkeyPrefix.Show
						: System.Drawing.Text.HotkeyPrefix.None;

					// Tooltips are always multi-line, whatever the owner reports.
					bool isMultiline = this.IsToolTip || this.Owner.IsMultiLine( this.OwnerContext );
					displayTextUIElement.MultiLine = isMultiline;

					Size padding;
					// When the owner supplies no padding, padding stays Size.Empty. The textbox
					// rect below then uses zero, and the text element keeps the empty padding set
					// above.
					if ( this.Owner.GetPadding( this.OwnerContext, out padding ) )
						displayTextUIElement.Padding = padding;
					
					// Wrapping only takes effect on multi-line text.
					displayTextUIElement.WrapText = this.Owner.WrapText( this.OwnerContext ) && isMultiline;

					// Multi-line text always starts at the top, overriding any other vertical
					// alignment.
					if ( isMultiline && appData.TextVAlign != VAlign.Top )
						displayTextUIElement.TextVAlign = VAlign.Top;

					bool mustSelectFromList
						= null != this.EditorWithCombo
						&& this.Owner.MustSelectFromList( this.OwnerContext );

					// If the must select from list setting is set in the value list
					// and when in edit mode, we should display the text in non-edit
					// mode.
					//
					if ( this.HighestLevelEmbeddableElement == this.Editor.ElementBeingEdited 
					    && !mustSelectFromList )
					{
						// Keep the editor's textbox rect in sync with the display
						// text area while a new size is being negotiated
						//
						EditorWithText  editor2 = this.Editor as EditorWithText;

						// Returns before editor.OnPositionChildElementsCompleted is called; the
						// finally block still clears the flag.
						if ( null == editor2 )
							return;
							
						// Pad the textbox rect if an image is displayed
						//
						int paddingSpace = imageSpace + 2;
						editor2.TextBoxRect = new Rectangle(displayTextUIElement.Rect.Left + paddingSpace + padding.Width, 
							displayTextUIElement.Rect.Top + padding.Height,
							displayTextUIElement.Rect.Width - paddingSpace * 2 - padding.Width, 
							displayTextUIElement.Rect.Height - padding.Height);
						
						// Only display the text if the current element is not being edited.
						//
						if ( ( !editor2.IsInEditMode || editor2.ElementBeingEdited != this.HighestLevelEmbeddableElement )
							&& this.ShouldDisplayText )
						{
                            this.ChildElements.Add(displayTextUIElement);
						}
					}
					else
					{
						if (this.ShouldDisplayText)
						{
							this.ChildElements.Add(displayTextUIElement);
						}
					}
				}

				// Called after every completed layout, including ones that added no text element.
				editor.OnPositionChildElementsCompleted();
			}
			finally
			{
				this.inPositionChildElements = false;
			}
		}
		#endregion // PositionChildElements

		#endregion // Base class overrides		

		#region Protected/Public Properties

		#region Enabled

		/// <summary>
		/// Reports the owner's enabled state; the setter only updates the base value, so the getter
		/// never returns it.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				// Always return the value from the owner regardless of whether
				// the element is active or not.
				// 
				return this.Owner.IsEnabled( this.OwnerContext );
			}
			set
			{
				base.Enabled = value;
			}
		}
		#endregion // Enabled

		#endregion // Protected/Public Properties		
	
		#region Methods

		#region OnMouseDown

		/// <summary>
		/// Order matters: the click-origin flag is set before the control's mouse-down info is
		/// updated, and both happen before edit mode is entered. Right and middle clicks fall
		/// through to the base class.
		/// </summary>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// If we are in the designer, don't do anything.
			//
			EmbeddableUIElementBase embeddableParent = (EmbeddableUIElementBase)this.GetAncestor( this.Editor.GetEmbeddableElementType() );
			// In design mode the element only does the base handling, with no edit and no drop
			// down.
			if ( null != embeddableParent && embeddableParent.Owner.DesignMode )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

            // Records whether edit mode is being entered by a click on a textbox-style display;
            // EditorWithTextDisplayTextUIElement clears it on mouse up.
            if (this.editorWithText.DisplaysTextBoxWhenInEditMode(this))
            {
                this.editorWithText.EnteringEditFromMouseClick = true;
            }
            else
            {
                this.editorWithText.EnteringEditFromMouseClick = false;
            }

            // Also let the control know about the mouse down so its mouse down
			// info is updated accordingly.
			//
			bool mouseDownInfoUpdated = false;

			if ( null != embeddableParent )
				mouseDownInfoUpdated = embeddableParent.RaiseMouseDownEvent( embeddableParent, e, false );

			// Don't trigger edit mode if the embedded editor is disabled.
			//
			if ( ! embeddableParent.Owner.IsEnabled( embeddableParent.OwnerContext ) )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			if ( e.Button == MouseButtons.Left )
			{
				EditorWithText editor = this.Editor as EditorWithText;

				// Edit mode is entered only when the owner allows entering on click and this
				// element is not already being edited.
				if ( ! this.IsInEditMode && this.Owner.EnterEditModeOnClick( this.OwnerContext ) )
				{
					editor.EnterEditMode( this.HighestLevelEmbeddableElement );

					// If entering edit mode resulted in entering the edit mode in the type editor then
					// we should set the focus into the control. Otherwise
					// leave the focus where it came from.
					//
					if ( editor.IsInEditMode && editor.ElementBeingEdited == this.HighestLevelEmbeddableElement
						&& ! this.editorWithText.TextBox.Focused )
					{
						Control ctrl = this.HighestLevelEmbeddableElement.Owner.GetControl( this.HighestLevelEmbeddableElement.OwnerContext );

						// If the control refuses focus, edit mode is left again so the editor does
						// not stay in edit mode without focus.
						if ( null != ctrl && ! ctrl.Focus( ) )
							editor.ExitEditMode( true, true );
					}
				}

				// If the text isn't being edited, then don't bother.
				//
                if (!editor.IsInEditMode)
                {
                    // Returns whether the control consumed the mouse-down, not the base result.
                    return mouseDownInfoUpdated;
                }

				// Select-only lists open the drop down on every click rather than toggling it.
				if ( null != this.EditorWithCombo 
					&& this.Owner.MustSelectFromList( this.OwnerContext ) )
				{
					// Instead of toggling the drop down, always show the drop down.
					//
					this.Editor.DropDown( );
				}

				return mouseDownInfoUpdated;
			}
            
			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}
		#endregion // OnMouseDown

		#region OnDoubleClick

		// Fire the double click event on the control.
		//
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			// The control's double-click event is raised before the base handling.
			RaiseDoubleClickEvent(this, false);

			base.OnDoubleClick( adjustableArea );
		}
		#endregion // OnDoubleClick

		#endregion // Methods

		#region Appearance Related Members

		#region BorderStyle

		/// <summary>
		/// Only the topmost embeddable element has borders. DrawAsActive True or False overrides
		/// hover and edit state; Default falls through to the display-style rules below.
		/// </summary>
		public override UIElementBorderStyle BorderStyle 
		{
			get
			{
				// Only the highest level embeddable element draws borders.
				//
				if ( this.HighestLevelEmbeddableElement != this )
					return UIElementBorderStyle.None;

				EmbeddableElementDisplayStyle displayStyle	= 
					this.Owner.GetDisplayStyle( this.OwnerContext );

				DefaultableBoolean drawAsActive	= this.Owner.DrawAsActive( this.OwnerContext );

				if ( drawAsActive == DefaultableBoolean.True )
				{
					if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 )
						return UIElementBorderStyle.Inset;
					
					if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP
						|| displayStyle == EmbeddableElementDisplayStyle.Office2003)
						return UIElementBorderStyle.Solid;
				}
				else if ( drawAsActive == DefaultableBoolean.False )
					return UIElementBorderStyle.None;

				// If display style is standard and we aren't drawing the outer
				// borders don't draw anything
				//
				if ( displayStyle == EmbeddableElementDisplayStyle.Standard
					&& ! this.DrawOuterBorders )
					return UIElementBorderStyle.None;

				bool bHotTracking	= this.Owner.IsHotTrackingEnabled( this.OwnerContext );

				if ( displayStyle == EmbeddableElementDisplayStyle.Standard )
				{
					// If we aren't drawing our outer borders
					// then there is nothing to evaluate
					//
					if ( ! this.DrawOuterBorders )
						return UIElementBorderStyle.None;

					UIElementBorderStyle borderStyle;

					// Get the border style off of our owner
					//
					if ( this.Owner.GetBorderStyle( this.OwnerContext, out borderStyle ) )
						return borderStyle;
					return UIElementBorderStyle.None;
								
				}
				else if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 )
				{
					// Accomodate floating button and move out when not hot tracking
					//
					if ( ( this.mouseOver && bHotTracking ) || this.Editor.IsInEditMode )
						return UIElementBorderStyle.Inset;

					return UIElementBorderStyle.None;
				}
				else if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP 
					  || displayStyle == EmbeddableElementDisplayStyle.Office2003)
				{
					// Accomodate floating button and move out when not hot tracking
					//
					if ( ( this.mouseOver  && bHotTracking) || this.Editor.IsInEditMode )
						return UIElementBorderStyle.Solid;

					return UIElementBorderStyle.None;
				}

				return UIElementBorderStyle.None;
			} 
			// Stubbed out set method so that the designer doesn't choke
			set { }
		}
		#endregion // BorderStyle

		#region HighestLevelEmbeddableElement

		internal EmbeddableUIElementBase HighestLevelEmbeddableElement
		{
			get
			{
				EmbeddableUIElementBase retValue = null;
				// Null when no ancestor has the editor's embeddable element type.
				retValue = this.GetAncestor( this.Editor.GetEmbeddableElementType( ) ) as EmbeddableUIElementBase;

				return retValue;
			}
		}
		#endregion // HighestLevelEmbeddableElement

		#region GetImage
		/// <summary>
		/// Image selection: a centered image is hidden in edit mode. With no value list, the image
		/// comes from the appearance. Otherwise the selected or stored item's image is used, then
		/// the item matched by text or value, and finally the appearance image. A matched index is
		/// written back to the owner's editor context.
		/// </summary>
		internal Image GetImage(string text, ref AppearanceData appData)
		{
			// When in the edit mode, if the image alignment is set to center, we should not
			// display the image.
			//
			if ( this.IsInEditMode && appData.ImageHAlign == HAlign.Center )
				return null;

			IValueList theValueList = this.editorWithText.GetValueList( this );

			// Without a value list the image comes from the appearance.
			if (theValueList == null)
				return this.GetImageFromAppearanceData( ref appData );

			// Check if we've said to actually show the image
			if (theValueList.ShouldDisplayImage == false)
				return null;

			// Check if there's an index for us to query by either by seeing if we are in edit
			// mode and getting the valuelist's property or by getting it from the
			// owner's editor context
			int index = -1;

			if ( this.IsInEditMode )
			{
				index = theValueList.SelectedItemIndex;
			}
			else
			{
				object activeRowContext = this.Owner.GetEditorContext(this.OwnerContext);
				// The owner's editor context is a list index only when it is boxed as an int.
				if ((activeRowContext is int) == true)
					index = (int)activeRowContext;
			}

			AppearancePropFlags requestedAppDataFlags = AppearancePropFlags.Image;

			// if we've got an index we'll just use the
			// image of that item
			if (index > -1)
			{
				theValueList.ResolveItemAppearance(index, ref appData, ref requestedAppDataFlags);

				// since we had an index, this will automatically resolve to just the image
				System.Diagnostics.Debug.Assert(appData.HasPropertyBeenSet(AppearancePropFlags.Image), "Image is not set! We should check for this case!");
				return this.GetImageFromAppearanceData( ref appData );
			}

			// The appearance image is kept as the fallback, then cleared so that item resolution
			// starts without an image.
			Image imageResult = this.GetImageFromAppearanceData( ref appData );

			appData.Image = null;

			Image textResult = null;

			// If we do care about the text, then let's check in the value list to
			// determine the index based on the text and then find the image based on the
			// index returned.
			if ( theValueList.ShouldDisplayText )
			{
				index = -1;
				
				// Get the index based on the text.
				//
				theValueList.GetValue( text, ref index );

				// For MRU items we don't want to show the image.
				//
				if ( index > -1 && index < theValueList.ItemCount )
				{						
					// Indexes at or past ItemCount are skipped, so items outside the regular item
					// range get no image.
					theValueList.ResolveItemAppearance( index, ref appData, ref requestedAppDataFlags );

					if ( appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
						textResult = this.GetImageFromAppearanceData( ref appData );
				}
			}
			else
			{
				// The value list doesn't display the text. In that
				// case we want to display the image of the item corresponding
				// to the current value.
				//
				if ( this.IsInEditMode )
				{
					// Uses SelectedItemIndex without checking it against -1.
					theValueList.ResolveItemAppearance( theValueList.SelectedItemIndex, ref appData, ref requestedAppDataFlags );

					if ( appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
						textResult = this.GetImageFromAppearanceData( ref appData );
				}
				else
				{
					index = -1;

					// Get the value from the cell.
					//
					object value;
					value = this.Owner.GetValue( this.OwnerContext );
				
					// Pass in the value and index will be set to the item index which is associated
					// with the value.
					theValueList.GetText( value, ref index );

					if ( index > -1 )
					{
						theValueList.ResolveItemAppearance( index, ref appData, ref requestedAppDataFlags );

						if ( appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
							textResult = this.GetImageFromAppearanceData( ref appData );
					}
				}
			}

			// Stores the index for the next draw, where index > -1 takes the short path above.
			if ( index > -1 )
				this.Owner.SetEditorContext(this.OwnerContext, index);

			if (textResult == null)
				textResult = imageResult;

			return textResult;
		}
		#endregion GetImage
		#region GetImageFromAppearanceData
		/// <summary>
		/// An Image object in the appearance is used directly. Anything else is resolved through
		/// the owner's image list, and the result is null when there is no top-level element or
		/// owner.
		/// </summary>
		internal Image GetImageFromAppearanceData( ref AppearanceData appData )
		{
			if ( !appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
				return null;

			if (appData.Image is Image)
				return appData.Image as Image;

			EmbeddableUIElementBase highestLevelEmbeddableElement = this.HighestLevelEmbeddableElement;

			if ( highestLevelEmbeddableElement == null || highestLevelEmbeddableElement.Owner == null )
				return null;

			ImageList imageList = highestLevelEmbeddableElement.Owner.GetImageList(this.OwnerContext);

			return appData.GetImage( imageList );
		}
		#endregion GetImageFromAppearanceData

		#endregion // Appearance Related Members
		#region Other properties related to value list
		/// <summary>
		/// True only while the editor is editing this element's topmost embeddable ancestor, not
		/// some other element sharing the editor.
		/// </summary>
		internal bool IsInEditMode
		{
			get
			{
				return (this.Editor.IsInEditMode && this.HighestLevelEmbeddableElement == this.Editor.ElementBeingEdited);
			}
		}

		/// <summary>
		/// Without a combo editor or a value list, the text is always shown.
		/// </summary>
		internal bool ShouldDisplayText
		{
			get
			{
				if ( null == this.EditorWithCombo )
					return true;

				// If we are not in edit mode, get the value list from the owner
				// context, since the editor may not have a value list then.
				IValueList valueList = null;

				if ( this.IsInEditMode )
					valueList = this.EditorWithCombo.ValueList;
				else
					valueList = this.Owner.GetValueList( this.OwnerContext );

				if ( null == valueList )
					return true;

				return valueList.ShouldDisplayText;
			}
		}

		#endregion

        #region GetImageSize
        /// <summary>
        /// Fits the image into ClientRect minus 1px on each side, keeping the aspect ratio. For
        /// example, a 32x16 image in a 12px-high rect becomes 20x10. An owner-set size is clamped
        /// to that height-derived box.
        /// </summary>
        internal void GetImageSize(Image img, out Size imageSize)
        {
            // The method does not return here; the img.Width read on the next line is reached even
            // when img is null.
            if ( img == null || img.Width == 0 || img.Height == 0 )
            {
                imageSize = Size.Empty;
            }

            float aspectRatio = (float)img.Width / (float)img.Height;

            if (this.Owner.GetSizeOfImages(this.OwnerContext, out imageSize))
            {
                Size maxSize = new Size((int)((this.ClientRect.Height - 2) * aspectRatio), this.ClientRect.Height - 2);

                imageSize.Width = Math.Min(maxSize.Width, imageSize.Width);
                imageSize.Height = Math.Min(maxSize.Height, imageSize.Height);
            }
            else
            {
                if (img.Height <= this.ClientRect.Height - 2)
                {
                    int adjustedWidth = Math.Min(img.Width, this.ClientRect.Width - 2);
                    imageSize = new Size(adjustedWidth, img.Height);
                }
                else
                {
                    // For example, a 40x40 image in a 30x20 client rect gives 18x18; a wider
                    // result is then limited by the width.
                    imageSize = new Size((int)((this.ClientRect.Height - 2) * aspectRatio), this.ClientRect.Height - 2);

                    if (imageSize.Width > this.ClientRect.Width - 2)
                    {
                        int adjustWidth = (int)((this.ClientRect.Width - 2) * (1f / aspectRatio));
                        adjustWidth = Math.Min(this.ClientRect.Height - 2, adjustWidth);
                        imageSize = new Size(this.ClientRect.Width - 2, adjustWidth);
                    }
                }
            }
        }
        #endregion // GetImageSize

        #region GetLargestImageWidth

        /// <summary>
        /// Returns the widest fitted image over the regular list items, or 0. Items counted in the
        /// MRU list are subtracted from the total on the assumption that they are not regular
        /// items. An owner-supplied width is capped at the client height.
        /// </summary>
        internal int GetLargestImageWidth()
        {
            Size size = Size.Empty;

            IValueList valueList = this.Owner.GetValueList(this.OwnerContext);
            if ( valueList == null || valueList.ShouldDisplayImage == false )
                return 0;

            if ( valueList is ValueList == true )
            {
                ValueList theValueList = valueList as ValueList;

                if ( theValueList.ItemHasImages == false )
                    return 0;
            }

            int itemCount = valueList.ItemCount;

            if ( valueList is ValueList == true )
            {
                ValueList theValueList = valueList as ValueList;

                if ( theValueList != null && theValueList.MRUListProvider != null && theValueList.MRUListProvider.MRUList != null )
                    itemCount -= theValueList.MRUListProvider.MRUList.Count;
            }


            Image img = null;
            int maxWidth = 0;

            for ( int i = 0; i < itemCount; i++ )
            {
                AppearanceData appData = new AppearanceData();

                AppearancePropFlags requestedAppDataFlags = AppearancePropFlags.Image;

                valueList.ResolveItemAppearance( i, ref appData, ref requestedAppDataFlags );
            
                img = this.GetImageFromAppearanceData( ref appData );
            
                if ( img != null )
                {
                    this.GetImageSize(img, out size);
                    maxWidth = Math.Max(maxWidth, size.Width);
                }
            }

            if (maxWidth == 0)
                return maxWidth;

            // If the owner supplies a size just use it
            if (this.Owner.GetSizeOfImages(this.OwnerContext, out size))
            {
				size.Width = Math.Min( ClientRect.Height, size.Width);
                return size.Width;
            }               

            // size here is Size.Empty from the call above, so this returns maxWidth.
            return Math.Max(maxWidth, size.Width);
        }
        #endregion GetLargestImageWidth

        #region EditorWithCombo
		internal EditorWithCombo EditorWithCombo
		{
			get
			{
				return this.Editor as EditorWithCombo;
			}
		}
		#endregion
		#region ShouldDrawTextSelected	
		/// <summary>
		/// Selected-text styling applies only to combo editors that are closed and not
		/// DropDownList.
		/// </summary>
		internal bool ShouldDrawTextSelected
		{
			get
			{
				EditorWithCombo editorWithCombo = this.EditorWithCombo;

				if ( null == editorWithCombo )
					return false;

				if ( editorWithCombo.IsDroppedDown )
					return false;

				if ( editorWithCombo.DropDownStyle == DropDownStyle.DropDownList )
					return false;

				return true;
			}
		}
		#endregion		

		#region DisplayStyle

		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				return this.Owner.GetDisplayStyle( this.OwnerContext );
			}
		}

		#endregion // DisplayStyle

		#region ClientRect

		// Gets the appropriate client area
		//
		internal Rectangle ClientRect
		{
			get
			{
				// Use the whole rect when the editor has a drop down so that
				// image alignment is relative to the whole element.
				//
				if ( null != this.EditorWithCombo )
					return this.Rect;

				if ( this.DisplayStyle == EmbeddableElementDisplayStyle.Standard )
					return this.RectInsideBorders;

				// Get our bounds and deflate them based on the display style
				//
				Rectangle elementBounds = this.Rect;

				// Reserves the drawn border: 1px for the Office XP and 2003 styles, 2px for
				// Office2000.
				if ( this.DisplayStyle == EmbeddableElementDisplayStyle.OfficeXP
					|| this.DisplayStyle == EmbeddableElementDisplayStyle.Office2003 )
					elementBounds.Inflate( -1, -1 );
				else if ( this.DisplayStyle == EmbeddableElementDisplayStyle.Office2000 )
					elementBounds.Inflate( -2, -2 );

				return elementBounds;
			}
		}
		#endregion // ClientRect	

		#region Overrides to track when the mouse is over us

		/// <summary>
		/// Hover state changes the border and cursor, so the element is repainted.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			mouseOver = true;
			base.OnMouseEnter ();
			this.Invalidate();
		}

		protected internal override void OnMouseLeave()
		{
			this.mouseOver = false;
			base.OnMouseLeave ();
			this.Invalidate();
		}
		#endregion  Overrides to track when the mouse is over us

		#region IsDataFullyVisible

		/// <summary>
		/// False when there is no text element or control. Otherwise the text is measured with the
		/// resolved font, or the control's font when no font is created, wrapping to the padded
		/// width when multi-line, and compared with the padded rect.
		/// </summary>
		public override bool IsDataFullyVisible
		{
			get
			{
				EditorWithTextDisplayTextUIElement dtElem = this.GetDescendant(typeof(EditorWithTextDisplayTextUIElement)) as EditorWithTextDisplayTextUIElement;

				if ( dtElem == null )
					return false;

				Control control = this.Owner.GetControl( this.OwnerContext );

				if ( control == null )
					return false;

				// Use proper font
				//
				AppearanceData appData = new AppearanceData();

				AppearancePropFlags propFlags	= AppearancePropFlags.FontData;
				this.InitAppearance( ref appData, ref propFlags );

				Graphics graphics = control.CreateGraphics( );

                // When no font is created, measure with the control's font.
                Font myFont = appData.CreateFont(control.Font);
                Size textSize = System.Drawing.Size.Empty;

                Rectangle insidePaddingRect = dtElem.RectInsidePadding;

                if (null != myFont)
                {
                    if (dtElem.MultiLine)
                        textSize = graphics.MeasureString(dtElem.Text, myFont, insidePaddingRect.Width).ToSize();
                    else
                        textSize = graphics.MeasureString(dtElem.Text, myFont).ToSize();
                }
                else
                {
                    if (dtElem.MultiLine)
                        textSize = graphics.MeasureString(dtElem.Text, control.Font, insidePaddingRect.Width).ToSize();
                    else
                        textSize = graphics.MeasureString(dtElem.Text, control.Font).ToSize();
                }

                if (null != myFont)
                    myFont.Dispose();

                graphics.Dispose();

				if ( textSize.Width > insidePaddingRect.Width ||
					 textSize.Height > insidePaddingRect.Height )
					return false;

				return true;
			}
		}
		
		#endregion // IsDataFullyVisible	

		#region DrawTheme

		/// <summary>
		/// Draws a themed edit box only for the topmost element with outer borders, in Standard
		/// style, on a control with themes on. Disabled outranks read-only; false means the normal
		/// drawing is used.
		/// </summary>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			UltraControlBase ctrl = this.Control as UltraControlBase;

			if ( ctrl == null || !ctrl.SupportThemes )
				return false;

			if ( this.HighestLevelEmbeddableElement != this )
				return false;

			if ( !this.DrawOuterBorders )
				return false;

			// This theme drawing won't work with the 2000 or XP style
			//
			if ( this.DisplayStyle != EmbeddableElementDisplayStyle.Standard )
				return false;

			ThemedEdit.EditState editState = ThemedEdit.EditState.Normal;

			if ( this.Owner.IsReadOnly( this.OwnerContext ) )
				editState = ThemedEdit.EditState.ReadOnly;

			if ( !this.Owner.IsEnabled( this.OwnerContext ) )
				editState = ThemedEdit.EditState.Disabled;

			if ( !XPThemes.Edit.DrawEditArea( editState, ref drawParams, this.Rect, drawParams.InvalidRect ) )
				return false;

			return true;
		}
		#endregion // DrawTheme
	}
}
