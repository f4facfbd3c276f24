using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A UIElement that draws an embeddable dropdown control.
	/// </summary>
	public class EditorWithTextAndDropDownUIElementBase : EmbeddableUIElementBase, Infragistics.Win.ISupportsActiveBorders
	{
		#region Child element phase enum

		/// <summary>
		/// Represents the phases of child element positioning.
		/// </summary>
		protected enum ChildElementPhase
		{
			/// <summary>
			/// The phase where the ui element has yet to position any of the child
			/// elements.
			/// </summary>
			BeforeEditElements,

			/// <summary>
			/// The phase where the ui element has just finished positioning the edit
			/// elements, e.g. the dropdown buttons.
			/// </summary>
			AfterEditElements,

			/// <summary>
			/// The phase that occurs before the element that contains the value will 
			/// be positioned.
			/// </summary>
			BeforeTextElement,

			/// <summary>
			/// The phase that occurs after the element that contains the value was positioned.
			/// </summary>
			AfterTextElement,
		}
		#endregion // Child element phase enum

		#region Private Variables

		private bool mouseOver;
		private bool inPositionChildElements;

		#endregion // Private Variables

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="EditorWithTextAndDropDownUIElementBase"/> instance.
		/// </summary>
		/// <param name="parentElement">The parent element</param>
		/// <param name="owner">The owner of embeddable element</param>
		/// <param name="editor">Owner of this element</param>
		/// <param name="ownerContext">The object that provides additional context for the owner to resolve property values.</param>
		/// <param name="includeEditElements">Whether to include elements related to editing the data. If false constructs a 'read-only' version of the element.</param>
		/// <param name="reserveSpaceForEditElements">Whether to reserve space for edit elements, such as drop down buttons, even when not available for editing.</param>
		/// <param name="drawOuterBorders">Whether to draw outer borders. If false, parent element should draw at least some minimum border area.</param>
		/// <param name="isToolTip">Whether this element is being generated for a tooltip.</param>
		public EditorWithTextAndDropDownUIElementBase( 
			UIElement parentElement, 
			EmbeddableEditorOwnerBase owner, 
			EmbeddableEditorBase editor, 
			object ownerContext,
			bool includeEditElements, 
			bool reserveSpaceForEditElements,
			bool drawOuterBorders, 
			bool isToolTip) : base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
		}

		#endregion // Constructors

		#region Base class overrides	

		#region OnBeforeDraw

		/// <summary>
		/// This is called just before the element will be drawn.
		/// </summary>
		protected override void OnBeforeDraw()
		{
			// Every paint rebuilds the children, except when the paint is triggered during
			// positioning, which would recurse.
			if ( !this.inPositionChildElements )
				this.DirtyChildElements(false);

			base.OnBeforeDraw();
		}
		#endregion // OnBeforeDraw

		#region EditorWithText
		/// <summary>
		/// Gets the <see cref="EmbeddableEditorBase"/> object that is closest to the value.
		/// </summary>
		/// <remarks>
		/// <p class="body">Normally the value is stored with the embeddable editor that raised the element. 
		/// The mask element overrides this so we can properly  obtain the appearance info need to render 
		/// the masked element since the inner edit elements actually have the proper appearance.</p> 
		/// <p class="body">This is probably overkill but we don't have a need to expose this property at this time
		/// so we'll keep it internal for now.</p>
		/// </remarks>
		protected EditorWithText EditorWithText
		{
			get
			{
				// Null when the editor is not an EditorWithText. InitAppearance then fails on the
				// fallback path.
				return this.Editor as EditorWithText;
			}
		}
		#endregion //EditorWithText

		#region InitAppearance

		/// <summary>
		/// Initializes an AppearanceData object from the owner.
		/// </summary>
		/// <param name="appearance">The AppearanceData structure to update.</param>
		/// <param name="requestedPropFlags">The property flags indicating the properties that are to be resolved.  
		/// Indicates the remaining properties that have yet to be resolved after the method is called.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			#region Check if it's in OfficeXP/2003 DisplayStyle
			// In Office XP and 2003 styles, the border colour is fixed by the style and removed
			// from the request, so the owner cannot override it.
			if ( this.DisplayStyle == EmbeddableElementDisplayStyle.OfficeXP || this.DisplayStyle == EmbeddableElementDisplayStyle.Office2003 )
			{
				if (this.DisplayStyle == EmbeddableElementDisplayStyle.Office2003)
					appearance.BorderColor = Office2003Colors.ToolBorder;
				else
					appearance.BorderColor = XPItemColor.HighlightBorder;

				requestedPropFlags &= ~AppearancePropFlags.BorderColor;	
			}
			#endregion Check if it's in OfficeXP/2003 DisplayStyle

			// Defaults are applied only when the owner reports it did not resolve the appearance.
			if ( false == this.Owner.ResolveAppearance( this.OwnerContext, ref appearance, ref requestedPropFlags, EmbeddableEditorArea.Text, this.IsHotTracking ) )
				this.EditorWithText.ApplyDefaultAppearance( ref appearance, ref requestedPropFlags );
		}

		#endregion // InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Called by Position() to position the children. Override this and position each child by
		/// setting its rect, and calling PositionChildUIElement().
		/// </summary>
		protected override void PositionChildElements()
		{
			try
			{
				// Guards OnBeforeDraw against dirtying children while they are being laid out. It
				// is reset in finally, even on exceptions.
				this.inPositionChildElements = true;

				// Key off of the existing elements in the tree to see what elements we have to
				// work with.
				//
				UIElementsCollection oldElements = this.childElementsCollection;

				// Call this method on the component so that the component can override the default
				// elements we provide here and change the Rect to be used by the text element.
				//
				bool invokePostitionElements = this.InvokePositionElements;

				Rectangle workRect = this.RectInsideBorders;
				Rectangle rectInsideBorders = workRect;

				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				// Clear the child elements and recreate them.
				//
				if ( null != this.childElementsCollection )
					this.childElementsCollection = null;

				// Border thickness per style is 2 for Office 2000, 1 for XP and 2003, and 0
				// otherwise. The non-classic button is inset by this amount from the outer Rect.
				int borderWidth = 0;
				if (displayStyle == EmbeddableElementDisplayStyle.Office2000)
					borderWidth = 2;
				else if (displayStyle == EmbeddableElementDisplayStyle.OfficeXP || displayStyle == EmbeddableElementDisplayStyle.Office2003)
					borderWidth = 1;

				bool includeEditElements = this.IncludeEditElements;
				bool reserveSpaceForEditElements = this.ReserveSpaceForEditElements;

				// First position any child elements before the initial edit elements.
				//
				if ( invokePostitionElements )
					workRect = this.PositionElements( workRect, ChildElementPhase.BeforeEditElements, oldElements );

				// Button space is reserved when edit elements are either shown or reserved. The
				// button element itself is added only when they are shown.
				if ( includeEditElements || reserveSpaceForEditElements )
				{
					// Create the button element for the dropdownbutton
					//
					bool leftAlignButton = this.ButtonAlignment == ButtonAlignment.Left;
					int buttonWidth = EditorWithTextBaseDropDownButtonUIElement.GetButtonWidth( displayStyle );

					Rectangle buttonRect = Rectangle.Empty;
					// Classic style places the button inside workRect at full height and shrinks
					// workRect by the full button width.
					if ( displayStyle == EmbeddableElementDisplayStyle.Classic )
					{
						int buttonRectLeft = workRect.Right - buttonWidth;
						if ( leftAlignButton )
							buttonRectLeft = workRect.Left;

						// Pass the full height, inset borders has overriden methods to draw
						buttonRect = new Rectangle( buttonRectLeft, workRect.Top, buttonWidth, workRect.Height );
						workRect.Width -= buttonWidth;
						if ( leftAlignButton )
							workRect.X += buttonWidth;
					}
					else if ( workRect.Top == rectInsideBorders.Top && workRect.Bottom == rectInsideBorders.Bottom )
					{
						Rectangle currentRect = this.Rect;
						int buttonRectLeft;
						if ( leftAlignButton )
						{
							buttonRectLeft = currentRect.Left + borderWidth;
						}
						else
						{
							buttonRectLeft = currentRect.Right - buttonWidth - borderWidth;
						}

						buttonRect = new Rectangle( buttonRectLeft, currentRect.Top + borderWidth, 
							buttonWidth, currentRect.Height - borderWidth * 2 );

						Rectangle intersection = Rectangle.Intersect( buttonRect, workRect );
						workRect.Width -= intersection.Width;
						if ( leftAlignButton )
							workRect.X += intersection.Width;
					}
					else	// spin buttons count as part of value, so we add that to the
					{		// button width
						int buttonRectLeft = workRect.Right - buttonWidth;
						if ( leftAlignButton )
							buttonRectLeft = workRect.Left;

						buttonRect = new Rectangle( buttonRectLeft, workRect.Top, 
							buttonWidth, workRect.Height );
						workRect.Width -= buttonWidth;
						if ( leftAlignButton )
							workRect.X += buttonWidth;
					}

					#region Dropdown button and scrollbar elements

					if ( includeEditElements )
					{
						EditorWithTextBaseDropDownButtonUIElement dropDownButton = this.CreateDropDownButton( oldElements );

						// Covers overrides of CreateDropDownButton that return null.
						if ( null == dropDownButton )
							dropDownButton = new EditorWithTextBaseDropDownButtonUIElement( this );

						dropDownButton.Rect = buttonRect;
						this.ChildElements.Add( dropDownButton );
					}
					#endregion //Dropdown button and scrollbar elements

				}

				// Now position any child elements that come after any initial edit elements but
				// prior to the element that contains the value. 
				//
				if ( invokePostitionElements )
					workRect = this.PositionElements( workRect, ChildElementPhase.AfterEditElements, oldElements );

				if ( invokePostitionElements )
					workRect = this.PositionElements( workRect, ChildElementPhase.BeforeTextElement, oldElements );

				#region Main UI Element

				// The existing text element is reused when present, otherwise a new one is
				// created. Either way it receives the current owner settings.
				EditorWithTextUIElement contentElement = (EditorWithTextUIElement)ExtractExistingElement( oldElements, typeof( EditorWithTextUIElement ), true );

				if ( null == contentElement )
					contentElement = new EditorWithTextUIElement( this, this.Owner, this.Editor, OwnerContext, IncludeEditElements, ReserveSpaceForEditElements, DrawOuterBorders, IsToolTip );
				else
					contentElement.Initialize( this.Owner, this.Editor, this.OwnerContext, IncludeEditElements, ReserveSpaceForEditElements, DrawOuterBorders, IsToolTip );

				// Non-classic styles leave a one-pixel gap between the text and the left edge or
				// button.
				if ( displayStyle != EmbeddableElementDisplayStyle.Classic )
				{
					workRect.X += 1;
					workRect.Width -= 1;
				}            

				contentElement.Rect = workRect;
				this.ChildElements.Add( contentElement );
				#endregion // Main UI Element

				// Position any child elements that come after the one that contains the value.
				//
				if ( invokePostitionElements )
					workRect = this.PositionElements( workRect, ChildElementPhase.AfterTextElement, oldElements );
			}
			finally
			{
				this.inPositionChildElements = false;
			}
		}

		#endregion // PositionChildElements

		#region PositionElements

		/// <summary>
		/// Method that is called to position the buttons, the scrollbars in vb6 style and the main text element.
		/// </summary>
		/// <param name="workRect">Workarea that is to be adjusted as each element is positioned.</param>
		/// <param name="phase">The current phase of positioning</param>
		/// <param name="oldElements">Collection of elements on which to base the existing elements.</param>
		/// <returns>Adjusted work rect that represents the amount of space left that is to be used by the main text element.</returns>
		protected virtual Rectangle PositionElements( Rectangle workRect, ChildElementPhase phase, UIElementsCollection oldElements )
		{
			return workRect;
		}
		#endregion // PositionElements

		#region InvokePositionElements

		/// <summary>
		/// Returns true if <see cref="PositionElements"/> should be called when positioning child elements.
		/// </summary>
		/// <seealso cref="PositionElements"/>
		protected virtual bool InvokePositionElements
		{
			get
			{
				return false;
			}
		}

		#endregion // InvokePositionElements

		#region CreateDropDownButton

		/// <summary>
		/// Creates or reuses a UIElement to use for the dropdown button.
		/// </summary>
		/// <param name="oldElements">Existing elements being reused to repopulate the child elements collection.</param>
		/// <returns>The new dropdown button element.</returns>
		protected virtual EditorWithTextBaseDropDownButtonUIElement CreateDropDownButton( UIElementsCollection oldElements )
		{
			EditorWithTextBaseDropDownButtonUIElement dropDownButton = (EditorWithTextBaseDropDownButtonUIElement)ExtractExistingElement( oldElements, typeof( EditorWithTextBaseDropDownButtonUIElement ), true );

			if ( null == dropDownButton )
				dropDownButton = new EditorWithTextBaseDropDownButtonUIElement( this );

			return dropDownButton;
		}

		#endregion // CreateDropDownButton

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse enters the element.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			// The flag is set before the base call, so BorderStyle sees hover when children are
			// rebuilt.
			this.mouseOver = true;
			base.OnMouseEnter ();
			this.DirtyChildElements();
		}
		#endregion // OnMouseEnter

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves the element.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			// Cleared before the base call, so hover borders drop on the rebuild.
			this.mouseOver = false;
			base.OnMouseLeave ();
			this.DirtyChildElements();
		}

		#endregion // OnMouseLeave

		#region BorderStyle

		/// <summary>
		/// Gets/sets the element's border style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				EmbeddableElementDisplayStyle displayStyle = this.Owner.GetDisplayStyle( this.OwnerContext );
					
				// An explicit True or False from the owner overrides hover and edit-mode logic.
				// Classic style with True falls through to the rules below.
				DefaultableBoolean drawAsActive = this.Owner.DrawAsActive( this.OwnerContext );

				if ( drawAsActive == DefaultableBoolean.True )
				{
					if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 )
					{
						return UIElementBorderStyle.Inset;
					}
					else if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP || displayStyle == EmbeddableElementDisplayStyle.Office2003 )
					{
						return UIElementBorderStyle.Solid;
					}
				}
				else if ( drawAsActive == DefaultableBoolean.False )
					return UIElementBorderStyle.None;

				bool hotTracking = this.Owner.IsHotTrackingEnabled( this.OwnerContext );

				#region DisplayStyle.Classic
				if ( displayStyle == EmbeddableElementDisplayStyle.Classic )
				{
					// Classic draws no border when the parent draws the outer borders. Otherwise
					// the owner's style is used, falling back to Inset.
					if ( !this.DrawOuterBorders )
						return UIElementBorderStyle.None;

					UIElementBorderStyle elemBorderStyle;
					if ( this.Owner.GetBorderStyle( this.OwnerContext, out elemBorderStyle ) )
						return elemBorderStyle;
										
					return UIElementBorderStyle.Inset;				
				}
				#endregion DisplayStyle.Classic
				#region DisplayStyle.Office2000
				else if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 )
				{
					// Office styles show a border only while hot-tracked under the mouse or while
					// editing.
					if ( (this.mouseOver && hotTracking) || this.Editor.IsInEditMode )
						return UIElementBorderStyle.Inset;
					else
						return UIElementBorderStyle.None;
				}
				#endregion DisplayStyle.Office2000
				#region DisplayStyle.OfficeXP || DisplayStyle.Office2003
				else if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP || displayStyle == EmbeddableElementDisplayStyle.Office2003 )
				{
					if ( (this.mouseOver && hotTracking) || this.Editor.IsInEditMode )
						return UIElementBorderStyle.Solid;
					else
						return UIElementBorderStyle.None;
				}
				#endregion DisplayStyle.OfficeXP || DisplayStyle.Office2003
				return UIElementBorderStyle.None;
			}
			// The setter ignores the value, because the style is always derived from the owner.
			set {} // read only
		}
		#endregion // BorderStyle

		#region Enabled

		/// <summary>
		/// Returns or sets whether the element is enabled.
		/// </summary>
		/// <remarks>
		/// <p class="body">The element will appear in its disabled state when it is not enabled.</p>
		/// </remarks>
		public override bool Enabled
		{
			get
			{
				// Reads always come from the owner, so a value set through the setter is not
				// reflected here.
				return this.Owner.IsEnabled( this.OwnerContext );
			}
			set
			{
				base.Enabled = value;
			}
		}
		#endregion // Enabled

		#region IsDataFullyVisible
		/// <summary>
		/// Indicates if the data is fully visible.
		/// </summary>
		public override bool IsDataFullyVisible
		{
			get
			{
				// Reports false while the text child does not exist, for example before the first
				// layout.
				EditorWithTextUIElement element = this.GetDescendant( typeof( EditorWithTextUIElement ) ) as EditorWithTextUIElement;

				if ( null == element )
					return false;

				return element.IsDataFullyVisible; 
			}
		}
		#endregion IsDataFullyVisible
		#endregion // Base class overrides

		#region ISupportsActiveBorders Interface

		EmbeddableElementDisplayStyle Infragistics.Win.ISupportsActiveBorders.DisplayStyle
		{
			get { return this.DisplayStyle; }
		}

		bool Infragistics.Win.ISupportsActiveBorders.IsMouseOver
		{
			get { return this.IsMouseOver; }
		}

		Color Infragistics.Win.ISupportsActiveBorders.BackColor
		{
			get { return this.GetBackColor(); }
		}

		void ISupportsActiveBorders.ResolveButtonAppearance( ref AppearanceData appData, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			// This is called when drawing the markers for every display style,
			// so we need to include the default appearance step.
			if(this.Owner.ResolveAppearance( this.OwnerContext, ref appData, ref requestedProps, EmbeddableEditorArea.Button, this.IsHotTracking ))
				return;

			this.ApplyDefaultButtonAppearance( ref appData, ref requestedProps );
		}
		#endregion ISupportsActiveBorders Interface

		#region Private/Internal Properties

		#region DisplayStyle
		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get { return this.Owner.GetDisplayStyle( this.OwnerContext ); }
		}
		#endregion // DisplayStyle

		#region IsMouseOver
		internal bool IsMouseOver
		{
			get { return this.mouseOver; }
		}
		#endregion // IsMouseOver

		#endregion // Private/Internal Properties

		#region Private/Internal Methods

		#region GetBackColor
		internal Color GetBackColor()
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.BackColor;
			// Goes through InitAppearance, so the Office border rules and owner defaults apply as
			// for drawing.
			this.InitAppearance( ref appData, ref requestedProps );

			return appData.BackColor;
		}
		#endregion // GetBackColor

		#region DrawTheme

		/// <summary>
		/// Called to draw the element.
		/// </summary>
		/// <param name="drawParams">Draw parameters</param>
		/// <returns>True if it successfully drew using themes, false otherwise.</returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			UltraControlBase ultraControlBase = this.Control as UltraControlBase;

			// Themed drawing is used only on UltraControlBase controls with theme support, in
			// Classic style, with outer borders drawn. Otherwise the caller draws normally.
			if ( null == ultraControlBase || !ultraControlBase.SupportThemes)
				return false;

			if ( this.DisplayStyle != EmbeddableElementDisplayStyle.Classic )
				return false;

			if ( ! this.DrawOuterBorders )
				return false;

			ThemedEdit.EditState state = ThemedEdit.EditState.Normal;

			// calc read only
			//
			if ( this.Owner.IsReadOnly( this.OwnerContext ) )
				state = ThemedEdit.EditState.ReadOnly;

			// calc disabled
			//
			if ( ! this.Owner.IsEnabled( this.OwnerContext ) )
				state = ThemedEdit.EditState.Disabled;								

			return XPThemes.Edit.DrawEditArea( state, ref drawParams, this.Rect, drawParams.InvalidRect ); 
		}

		#endregion // DrawTheme	
	
		#region ButtonAlignment

		/// <summary>
		/// Indicates the position in the element to draw the button. The actual API resides
		/// on the dropdown type editor classes.
		/// </summary>
		/// <remarks>
		/// <p class="body">By default the property is set to Right.</p>
		/// <p class="body">If AllowVerticalResizing is set to True the buttons are always drawn on the right of the editor.</p>
		/// </remarks>
		protected internal virtual ButtonAlignment ButtonAlignment
		{
			get
			{
				// Editors not derived from EditorWithTextAndDropDownBase always get the button on
				// the right.
				if ( this.Editor is EditorWithTextAndDropDownBase )
					return ( (EditorWithTextAndDropDownBase)this.Editor ).ButtonAlignment;
				
				return ButtonAlignment.Right;
			}
		}
		#endregion //ButtonAlignment

		#region ApplyDefaultButtonAppearance

		/// <summary>
		/// Applies the default button appearance.
		/// </summary>
		/// <param name="appData">An appearance data structure that needs to have it's property flags resolved.</param>
		/// <param name="requestedProps">Requested properties.</param>
		protected virtual void ApplyDefaultButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{			
			// Does nothing for other editor types, so the button colours are left unresolved.
			if ( this.Editor is EditorWithTextAndDropDownBase )
			{
				((EditorWithTextAndDropDownBase)this.Editor).ApplyDefaultButtonAppearance( ref appData, ref requestedProps );
			}		
		}
		#endregion // ApplyDefaultButtonAppearance
		
		#endregion // Private/Internal Methods
	}
}
