using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Act.Shared.Diagnostics;

namespace Infragistics.Win
{
	/// <summary>
	/// An abstract base class for editors with a text area and drop-down child elements.
	/// </summary>
	/// <remarks>
	/// <p class="body">See <b>EmbeddableEditorBase</b> for more details on embeddable editors.</p>
	/// </remarks>
	public abstract class EditorWithTextAndDropDownBase : EditorWithText, IEmbeddableTextBoxListener
	{
		#region Constants

		/// <summary>
		/// Width used in place of the measured text width when GetSize is asked for a size that
		/// need not show the full text.
		/// </summary>
		private const int idealDropWidth = 121;

		#endregion //Constants

		#region Private members

		/// <summary>
		/// Cached so DoDropDown hands DropDownManager the same delegate instance on every drop.
		/// </summary>
		private EventHandler closeUpEventHandler;
		/// <summary>
		/// Defaults to ButtonAlignment's zero value until set. The UI element reads it through its
		/// own ButtonAlignment property when laying out the button.
		/// </summary>
		private ButtonAlignment buttonAlignment;

		#endregion	// Private members

		#region Abstract members

		#region ControlToDrop

		/// <summary>
		/// Gets the control to drop.
		/// </summary>
		protected abstract System.Windows.Forms.Control ControlToDrop { get;}

		#endregion	// ControlToDrop

		#region ControlToDropValue

		/// <summary>
		/// Gets the value to return when the dropdown is closed
		/// </summary>
		protected abstract System.Object ControlToDropValue { get;}

		#endregion	// ControlToDropValue

		#region ShouldCommitControlToDropValue

		/// <summary>
		/// Indicates whether or not the value of the ControlToDrop property should be used when the dropdown is closed.
		/// </summary>
		protected abstract bool ShouldCommitControlToDropValue { get;}

		#endregion	// ShouldCommitControlToDropValue

		#region CreateEmbeddableUIElement

		/// <summary>
		/// Creates an embeddable element.
		/// </summary>
		/// <param name="parentElement"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <param name="includeEditElements"></param>
		/// <param name="reserveSpaceForEditElements"></param>
		/// <param name="drawOuterBorders"></param>
		/// <param name="isToolTip"></param>
		/// <returns></returns>
		protected abstract EditorWithTextAndDropDownUIElementBase CreateEmbeddableUIElement(
			UIElement parentElement, 
			EmbeddableEditorOwnerBase owner, 
			object ownerContext,
			bool includeEditElements, 
			bool reserveSpaceForEditElements,
			bool drawOuterBorders, 
			bool isToolTip);

		#endregion	// CreateEmbeddableUIElement

		#endregion	// Abstract members

		#region Constructors

		/// <summary>
		/// Initializes a new <b>EditorWithTextAndDropDownBase</b>
		/// </summary>
		protected EditorWithTextAndDropDownBase() : base() { }

		/// <summary>
		/// Initializes a new <b>EditorWithTextAndDropDownBase</b> with a <see cref="EmbeddableEditorOwnerBase"/> object
		/// </summary>
		/// <param name="defaultOwner">The default <see cref="EmbeddableEditorOwnerBase"/> object</param>
		protected EditorWithTextAndDropDownBase( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner ) { }

		#endregion	// Constructors

		#region Base class overrides

		#region CanFocus

		/// <summary>
		/// Returns true since the dropdown is always focusable
		/// </summary>
		public override bool CanFocus
		{
			get
			{
				// Always true, even when not in edit mode. Focus() still returns false in that
				// case.
				return true;
			}
		}

		#endregion	// CanFocus

		#region Focused

		/// <summary>
		/// Returns true if the embedded TextBox has has the focus.
		/// </summary>
		public override bool Focused
		{
			get
			{
				// Outside edit mode the TextBox is not treated as hosting the edit, so its focus
				// state is not consulted.
				if ( this.IsInEditMode == false )
					return false;

				return this.TextBox.Focused;
			}
		}

		#endregion	// Focused

		#region Focus

		/// <summary>
		/// Sets the input focus to the dropdown
		/// </summary>
		public override bool Focus()
		{
			// No TextBox edit is active outside edit mode, so there is nothing to focus and the
			// call reports failure.
			if ( this.IsInEditMode == false )
				return false;

			// Focus goes through the TextBox's validating path rather than a plain focus call.
			return this.TextBox.SetFocusWithValidation();
		}

		#endregion	// Focus

		#region IsValid

		/// <summary>
		/// Return true if IsInEditMode = true and all values are legal.
		/// </summary>
		/// <remarks>
		/// <p class="body">The concept of value validity could use a lot more definition.  Right now you could say its the equivalent
		/// of the MaskedEdit's isValidValue() method.</p>
		/// </remarks>
		public override bool IsValid
		{
			get
			{
				// Validity is only defined while editing. Callers must check IsInEditMode first or
				// catch the exception.
				if ( this.IsInEditMode == false )
					throw new ArgumentException( SR.GetString( "LE_ArgumentException_14" ) );

				// A null value is valid only when the owner allows nulls for this context. Any
				// non-null value counts as valid.
				if ( this.EditorValue == null && this.ElementBeingEdited.Owner.IsNullable( this.ElementBeingEdited.OwnerContext ) )
					return true;
				if ( this.EditorValue == null && !this.ElementBeingEdited.Owner.IsNullable( this.ElementBeingEdited.OwnerContext ) )
					return false;

				return true;
			}
		}
		#endregion IsValid

		#region CurrentEditText

		/// <summary>
		/// Gets the text being edited for this editor.
		/// </summary>
		public override string CurrentEditText
		{
			get
			{
				// Reading the edit text outside edit mode throws rather than returning empty.
				if ( this.IsInEditMode == false )
					throw new InvalidOperationException( SR.GetString( "LE_InvalidOperationException_138" ) );

				return this.TextBox.Text;
			}
		}

		#endregion	// CurrentEditText

		#region ShouldSelectAllTextOnFocus

		/// <summary>
		/// Returns true to indicate that when this editor is opened for editing in response to activation, that
		/// all text should be selected. This is overridden in the MaskedEdit to return false.
		/// </summary>
		protected internal override bool ShouldSelectAllTextOnFocus
		{
			get
			{
				// Returns false, so entering edit mode on activation does not select all the text.
				// DoDropDown and DoCloseUp still select all explicitly.
				return false;
			}
		}

		#endregion //ShouldSelectAllTextOnFocus

		#region SupportsAutoSizeEdit

		/// <summary>
		/// Indicates if the embeddable editor supports the display of the edit control in AutoSize mode.
		/// </summary>
		public override bool SupportsAutoSizeEdit
		{
			get
			{
				// Returns false, so owners must not expect the edit control to auto-size.
				return false;
			}
		}

		#endregion // SupportsAutoSizeEdit

		#region SupportsDropDown

		/// <summary>
		/// Indicates whether the editor supports dropdown capability.
		/// </summary>
		public override bool SupportsDropDown
		{
			get
			{
				// Returns true, so owners may route drop-down requests here. The result depends on
				// DoDropDown's checks.
				return true;
			}
		}

		#endregion // SupportsDropDown

		#region SupportsSelectableText

		/// <summary>
		/// This editor supports User selectable Text.
		/// </summary>
		public override bool SupportsSelectableText 
		{
			get 
			{
				return true;
			}
		}

		#endregion // SupportsSelectableText

		#endregion // Base class overrides

		#region IEmbeddableTextBoxListener Interface

		/// <summary>
		/// Every keystroke copies the raw TextBox text into EditorValue and raises ValueChanged.
		/// The value is a string until a close-up commits ControlToDropValue.
		/// </summary>
		void IEmbeddableTextBoxListener.OnTextChanged()
		{
			this.EditorValue = this.TextBox.Text;
			this.RaiseValueChangedEvent();
		}

		/// <summary>
		/// Closes an open drop-down when the TextBox loses focus. While the drop-down is open,
		/// DoDropDown sets DisableOwnerOnLeaveNotification, so this leave does not also end editing
		/// on the owner.
		/// </summary>
		void IEmbeddableTextBoxListener.OnLeave()
		{
			if ( this.IsDroppedDown == true )
				this.CloseUp( );
		}

		/// <summary>
		/// Routed through a protected virtual method so derived editors can add key handling.
		/// </summary>
		void IEmbeddableTextBoxListener.OnKeyDown( KeyEventArgs e )
		{
			this.OnEmbeddableTextBoxListenerKeyDown( e );
		}

        void IEmbeddableTextBoxListener.OnKeyUp(KeyEventArgs e) { }

		void IEmbeddableTextBoxListener.OnMouseWheel( MouseEventArgs e ) { }

		#endregion // IEmbeddableTextBoxListener Interface	

		#region Overrides for Embeddable Editors

		#region OnOwnerKeyDown

		/// <summary>
		/// Used to let the editor respond to the KeyDown events that occur on the owner
		/// while the edit control is active.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Event parameters.</param>
		protected override void OnOwnerKeyDown( object sender, KeyEventArgs e )
		{
			// Owner keys are ignored unless editing. Otherwise they go through the same path as
			// TextBox keys, so F4 and Alt+Up/Down behave identically from either source.
			if ( !this.IsInEditMode )
				return;

			IEmbeddableTextBoxListener listener = this;
			listener.OnKeyDown( e );
		}

		#endregion // OnOwnerKeyDown

		#region OnOwnerKeyUp

		/// <summary>
		/// Used to let the editor respond to the KeyUp events that occur on the owner
		/// while the edit control is active.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Event parameters.</param>
		protected override void OnOwnerKeyUp( object sender, KeyEventArgs e )
		{
			if ( !this.IsInEditMode )
				return;
		}

		#endregion // OnOwnerKeyUp

		#region OnAfterEnterEditMode

		/// <summary>
		/// Called by (and after) the <see cref="M:InternalSetInEditMode"/> method is called to set the edit mode to true.
		/// </summary>
		protected override void OnAfterEnterEditMode()
		{
            // Children are dirtied before the base runs, so the element tree is rebuilt for the
            // editing state on the next paint.
            this.ElementBeingEdited.DirtyChildElements(true);

			base.OnAfterEnterEditMode();
		}

		#endregion // OnAfterEnterEditMode

		#region GetSize

		/// <summary>
		/// Returns the current size of the edit control.
		/// </summary>
		/// <param name="owner">The <see cref="EmbeddableEditorOwner"/> object to calculate the size for.</param>
		/// <param name="ownerContext">The object that provides additional context for the owner to resolve property values.</param>
		/// <param name="valueOnly">Whether to just calcuate the size for the value (<b>true</b>) or the entire UIElement (<b>false</b>).</param>
		/// <param name="full">Whether to always include the full visible text, or whether to allow for some cut off text.</param>
		/// <param name="includeBorders">Whether to include the size of any borders the owner may require.</param>
		/// <returns>A Size</returns>
		/// <remarks>
		/// <p class="body">If <paramref name="valueOnly"/> is false, the size returned will include space for scrollbars and buttons if applicable.</p>
		/// <p class="body">The <paramref name="valueOnly"/> param is not to be confused with the Owner's ValueOnly property. ValueOnly is ignore by this method.</p>
		/// </remarks>
		public override Size GetSize( EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders )
		{
			// Only font and image properties are requested. Colours and alignment do not affect
			// the measured size.
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.FontName | AppearancePropFlags.Image | AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;

			owner.ResolveAppearance( ownerContext, ref appData, ref flags, EmbeddableEditorArea.Text );

			System.Drawing.Font fontToUse = null;
			// The owner control's font is the fallback. It is replaced only when the resolved
			// appearance yields a font of its own.
			System.Drawing.Font ownerFont = owner.GetControl(ownerContext).Font;
			if ( appData.HasFontData == true )
			{
				// The created font belongs to this method and is disposed after measuring. The
				// owner's font is never disposed here.
				fontToUse = appData.CreateFont( ownerFont );
				if ( fontToUse != null )
					ownerFont = fontToUse;
			}

			// A Graphics object is created just for measuring and disposed below. If MeasureString
			// throws, it is not disposed.
			System.Drawing.Graphics g = owner.GetControl(ownerContext).CreateGraphics();

			object ownerValue = owner.GetValue( ownerContext );
			string textToMeasure = string.Empty;

			// A null value is measured using the owner's null text, so an empty cell still sizes
			// to its placeholder.
			if ( null == ownerValue )
				owner.GetNullText( ownerContext, out textToMeasure );
			else
			{
				textToMeasure = ownerValue.ToString();
 
			}
			
			// The result is rounded up so fractional text widths never clip.
			System.Drawing.Size retSize = System.Drawing.Size.Ceiling( g.MeasureString( textToMeasure, ownerFont ) );

			if ( fontToUse != null )
				fontToUse.Dispose();

			g.Dispose();

			// When full text is not required, the measured width is discarded, but the measured
			// height is kept. For example, 80x15 measured becomes 121x15.
			if (full == false)
			{
                retSize.Width = idealDropWidth;
			}

			if ( !valueOnly )
			{
				// Space is reserved for the drop-down button using the system scroll-bar width.
				// For example, with a width of 17, 121 becomes 138.
				retSize.Width += System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
			}

			if ( includeBorders )
				this.AdjustSizeForOwnerBorders( owner, ownerContext, ref retSize );

			// Adjust for pads.
			//
			Size pads = Size.Empty;

			owner.GetPadding( ownerContext, out pads );

			// Padding is applied on both sides, plus one extra pixel of width. For example, pads
			// of (2,1) turn 138x15 into 143x17.
			retSize.Width += pads.Width * 2 + 1;
			retSize.Height += pads.Height * 2;

			return retSize;
		}

		#endregion // GetSize

		#region GetEmbeddableElementType

		/// <summary>
		/// Returns the type of the ui element that will be created by the <see cref="EmbeddableEditorBase.GetEmbeddableElement"/>
		/// method.
		/// </summary>
		/// <seealso cref="EmbeddableEditorBase.GetEmbeddableElement"/>
		public override System.Type GetEmbeddableElementType()
		{
			// Reports the base element type. GetEmbeddableElement compares previous elements
			// against this type.
			return typeof( EditorWithTextAndDropDownUIElementBase );
		}

		#endregion // GetEmbeddableElementType


		#endregion // Overrides for Embeddable Editors

		#region Methods

		#region ElementBeingEdited

		/// <summary>
		/// Gets the embeddable UIElement that is currently associated with the editor.
		/// </summary>
		protected internal override EditorWithTextUIElement EditorWithTextUIElement
		{
			get
			{
				// Returns null when no text element is under the edited element yet, for example
				// before child elements are positioned.
				EditorWithTextUIElement element = this.ElementBeingEdited.GetDescendant( typeof( EditorWithTextUIElement ) ) as EditorWithTextUIElement;
				return element;
			}
		}
		#endregion // ElementBeingEdited

		#region GetEmbeddableElement

		/// <summary>
		/// Returns a ui element wich can be used to draw the editor in a ui element tree.
		/// </summary>
		/// <param name="parentElement">The parent ui element</param>
		/// <param name="owner">The <see cref="EmbeddableEditorOwnerBase"/> object that owns this editor.</param>
		/// <param name="ownerContext">The object that provides additional context for the owner to resolve property values.</param>
		/// <param name="includeEditElements">Whether the returned element should contain elements for the drop down buttons, scrollbars, etc.</param>
		/// <param name="reserveSpaceForEditElements">Whether space for the dropdown button and scrollbar should be reserved even if they are not currently required.</param>
		/// <param name="drawOuterBorders">Whether the edit element should draw its outer borders. If this is false the owning element is expected to draw at least the border area (but it can't be 0).</param>
		/// <param name="isToolTip">Whether the returned element will be used in a tooltip.</param>
		/// <param name="previousElement">The element that was previously returned by this method.</param>
		/// <returns>An <see cref="EmbeddableUIElementBase"/></returns>
		/// <seealso cref="EmbeddableEditorBase.GetEmbeddableElementType"/>
		public override EmbeddableUIElementBase GetEmbeddableElement( 
			UIElement parentElement, 
			EmbeddableEditorOwnerBase owner,
			object ownerContext,
			bool includeEditElements,
			bool reserveSpaceForEditElements,
			bool drawOuterBorders, 
			bool isToolTip,
			EmbeddableUIElementBase previousElement)
		{
			#region Optimization
			// Set only when previousElement is of this editor's element type or derives from it.
			// This avoids an invalid cast below.
			EditorWithTextAndDropDownUIElementBase current = null;

			if (null != previousElement)
			{
				// Accepts both an exact match and a subclass. The exact-type check further down
				// narrows reuse.
				if (previousElement.GetType().IsSubclassOf(this.GetEmbeddableElementType()) ||
					previousElement.GetType() == this.GetEmbeddableElementType() )
				{
					current = previousElement as EditorWithTextAndDropDownUIElementBase;
				}
			}

			//If we're in editmode, reuse the element being edited.
			if ( null != previousElement && this.ElementBeingEdited == previousElement )
			{
				// The element in edit mode is always reused and reinitialised, whatever its
				// parent. Replacing it would detach the live edit.
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return previousElement;
			}

			// Otherwise, if we can reuse the previousElement we will. 
			// Note the code above will determine if the new subclass is a derivedtype
			// or the same type.  If that's the case it will assign current to 
			// the cast of the previousElement
			// // Note we also check the type here so that we don't get invalid cast
			// exceptions if this editor (for some reason) returns a base UIElement type.
			//
			if (null != current)
			{
				// Check to see that the parent is the same so that we can reuse it.
				// Its possible that the element is a child of the uielementstree but
				// hasn't been put in the control.
				if (current.Parent == parentElement &&
					previousElement.GetType() == this.GetEmbeddableElementType() )
				{
					// Outside edit mode, an element is reused only if it has the same parent and
					// exactly the element type. A subclass instance is rebuilt through
					// CreateEmbeddableUIElement.
					previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
					return previousElement;
				}
			}
			#endregion //Optimization

			// Derived editors decide the concrete element type here.
			return this.CreateEmbeddableUIElement( parentElement, owner, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
		}

		#endregion // GetEmbeddableElement

		#region InitControlToDropValue

		/// <summary>
		/// Initialize the value to be used by the control's subclass when the dropdown is closed.  This
		/// method typically sets the Value property of the subclass.
		/// </summary>
		protected virtual void InitControlToDropValue() {}

		#endregion	// InitControlToDropValue

		#region CloseUpEventHandler
		/// <summary>
		/// Created lazily on first drop and then reused.
		/// </summary>
		private EventHandler CloseUpEventHandler
		{
			get
			{
				if ( this.closeUpEventHandler == null )
					this.closeUpEventHandler = new EventHandler( this.DropDown_CloseUp );

				return this.closeUpEventHandler;
			}
		}
		#endregion	// CloseUpEventHandler

		#region ToggleDropDownStateByKeyboard
		/// <summary>
		/// One call toggles the drop-down. It closes when open, and opens only while an element is
		/// being edited, because DoDropDown needs ElementBeingEdited.
		/// </summary>
		private void ToggleDropDownStateByKeyboard()
		{
			// If the dropdown is open when F4 key is pressed ..
			if ( this.IsDroppedDown == true )
				this.CloseUp( );
			else if ( this.ElementBeingEdited != null )
				this.DropDown( );
		}
		#endregion //ToggleDropDownStateByKeyboard

		#region DropDown_CloseUp
		/// <summary>
		/// Raised when DropDownManager closes the drop-down on its own. It routes through CloseUp
		/// so the value commit and button reset in DoCloseUp still run.
		/// </summary>
		private void DropDown_CloseUp( object sender, System.EventArgs e )
		{
			this.CloseUp( );
		}
		#endregion	// DropDown_CloseUp

		#region DoDropDown

		/// <summary>
		/// Drops the object below the editor value.
		/// </summary>
		/// <returns>Returns true if the drop was completed successfully</returns>
		protected override bool DoDropDown()
		{
			// A disabled or read-only owner never drops down. The button is left untouched in that
			// case.
			if ( this.ElementBeingEdited.Owner.IsEnabled(this.ElementBeingEdited.OwnerContext) == false ||
				this.ElementBeingEdited.Owner.IsReadOnly(this.ElementBeingEdited.OwnerContext) == true )
			{
				return false;
			}

			EditorWithTextBaseDropDownButtonUIElement buttonElement = this.ElementBeingEdited.GetDescendant( typeof(EditorWithTextBaseDropDownButtonUIElement) ) as EditorWithTextBaseDropDownButtonUIElement;
			if ( buttonElement != null )
			{
				// The button is painted pressed before dropping, because the drop-down itself does
				// not press it.
				buttonElement.Pushed = true;
				buttonElement.ButtonState = UIElementButtonState.MouseDownAndOver;
			}

			// Outside edit mode there is no TextBox to anchor to. The button falls back to hover
			// state and the drop fails.
			if ( this.IsInEditMode == false )
			{
				if ( buttonElement != null )
					buttonElement.ButtonState = UIElementButtonState.MouseOver;

				return false;
			}

			// Focus moves into the dropped control, so the TextBox's leave must not be reported to
			// the owner until DoCloseUp clears this flag.
			this.TextBox.DisableOwnerOnLeaveNotification = true;

			// Anchors at the element's bottom-right corner in screen coordinates, pushed 2 pixels
			// down so the drop-down does not overlap the bottom border.
			Point point = this.ElementBeingEdited.Control.PointToScreen( new Point( this.ElementBeingEdited.Rect.Right, this.ElementBeingEdited.Rect.Bottom ) );
			point.Y += 2;

			// The drop-down is placed below this rectangle, the element's area inside its borders
			// in screen coordinates.
			Rectangle exclusion = this.ElementBeingEdited.Control.RectangleToScreen( this.ElementBeingEdited.RectInsideBorders );

			// The dropped control is initialised before it is shown, so it opens on the current
			// value.
			this.InitControlToDropValue();

			DropDownManager.DropDown( this.ElementBeingEdited.Control,
					  this.ControlToDrop,
					  this.TextBox,
					  this.CloseUpEventHandler, 
					  exclusion,
					  this.ControlToDrop.Size,
					  point,
					  true, // position based on dropDownPosition param
					  true,	// resize as necessary if the size set is too big or small
					  true,	//Horizontally align the dropdown with the editor with textwhen editor is right-to-left
					  false, // allow the late alignment code to possibly reposition the value list; we dont want this
					  DropDownPosition.BelowExclusionRect);

			// After dropping, all text is selected, so typing replaces the whole value.
			this.TextBox.SelectAll();

			// Need to restore the state of the button element to whatever it was
			// before we set the pushed flag to true.  If we don't do this, then 
			// the button will be colored for MouseDownAndOver and we don't want that.
			//
			if ( buttonElement != null )
				buttonElement.ButtonState = UIElementButtonState.MouseOver;

            // Children are rebuilt so the button's new state is painted.
            this.ElementBeingEdited.DirtyChildElements(true);

			return true;
		}

		#endregion // DoDropDown

		#region DoCloseUp

		/// <summary>
		/// Closes up the dropdown list.
		/// </summary>
		protected override void DoCloseUp()
		{
			// Defaults to active. If finding the forms throws, the exception is traced and focus
			// is still restored below.
			bool active = true;
			try
			{
				Form currentForm = Form.ActiveForm;
				Form owner = UltraControlBase.GetParentForm(this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext));
				// The form is treated as inactive when the owner control has no parent form or its
				// form is not the active one. Focus is then not taken from another window.
				if (null == owner || owner != currentForm)
					active = false;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex, TraceCategory.Controls, System.Diagnostics.TraceLevel.Info);
			}

			// Focus is restored only when the editor's form is active and
			// SetFocusToEditControlOnCloseUp allows it.
			if ( active == true && this.setFocusToEditControlOnCloseUp == true )
			{
				Form f = UltraControlBase.GetParentForm( this.TextBox );
				if ( f != null && Form.ActiveForm == f )
					TextBox.SetFocusWithValidation();
			}

			// The drop-down is closed before committing, so the value is read from a control that
			// is no longer shown.
			DropDownManager.CloseDropDown( this.ElementBeingEdited.Control );

			// The derived editor decides whether closing commits. If not, the typed text stays as
			// the value.
			if ( this.ShouldCommitControlToDropValue == true )
			{
				this.Value = this.ControlToDropValue;
				this.RaiseValueChangedEvent();
			}

			this.TextBox.SelectAll();
			// Undoes the flag set in DoDropDown, so later TextBox leaves reach the owner again.
			this.TextBox.DisableOwnerOnLeaveNotification = false;

			EditorWithTextBaseDropDownButtonUIElement buttonElement = this.ElementBeingEdited.GetDescendant( typeof(EditorWithTextBaseDropDownButtonUIElement) ) as EditorWithTextBaseDropDownButtonUIElement;
			if ( buttonElement != null )
			{
				// Releases the pressed look set in DoDropDown. The button is invalidated so it
				// repaints at once.
				buttonElement.Pushed = false;
				buttonElement.Invalidate();
			}
		}

		#endregion // DoCloseUp

		#region OnBeforeDropDown
		/// <summary>
		/// Invoked just before the dropdown is dropped.
		/// </summary>
		/// <param name="cancel">set to true to cancel the dropdown operation.</param>
		protected override void OnBeforeDropDown( ref bool cancel )
		{
			base.OnBeforeDropDown( ref cancel );
		}
		#endregion //OnBeforeDropDown

		#region SetFocusToEditControlOnCloseUp

		/// <summary>
		/// Gets/sets a value that indicates if EditorWithTextAndDropDown after closing up
		/// the dropdown should be activated
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool SetFocusToEditControlOnCloseUp
		{
			get { return this.setFocusToEditControlOnCloseUp; }

			set
			{
				if (this.setFocusToEditControlOnCloseUp != value)
				{
					this.setFocusToEditControlOnCloseUp = value;
				}
			}
		}

		/// <summary>
		/// Holds the value of SetFocusToEditControlOnCloseUp property
		/// </summary>
		private bool setFocusToEditControlOnCloseUp = true;

		#endregion // SetFocusToEditControlOnCloseUp

		#region OnAfterDropDown
		/// <summary>
		/// Invoked just after the dropdown is dropped.
		/// </summary>
		protected override void OnAfterDropDown()
		{
			base.OnAfterDropDown();
		}
		#endregion //OnAfterDropDown

		#region OnAfterCloseUp

		/// <summary>
		/// Called after the dropdown is closed up.
		/// </summary>
		protected override void OnAfterCloseUp()
		{
			base.OnAfterCloseUp();

			// We need to dirty the child elements because the drop down button needs
			// to be depressed since the drop down doesn't depress the button like it
			// use to, instead we are painting the button depressed just before dropping
			// the dropdown.
			//
			if ( null != this.ElementBeingEdited )
			{
				// The button was painted pressed by this editor, not by the drop-down, so children
				// are rebuilt to show it released. This is skipped when no element is being
				// edited.
				this.ElementBeingEdited.DirtyChildElements();
			}
		}

		#endregion // OnAfterCloseUp

		#region OnEmbeddableTextBoxListenerKeyDown

		/// <summary>
		/// Handles the keydown user actions on the embeddable TextBox editor.
		/// </summary>
		/// <param name="e">KeyEventArgs</param>
		protected virtual void OnEmbeddableTextBoxListenerKeyDown( KeyEventArgs e )
		{
			// Alt plus Up or Down toggles the drop-down. The masks test bits, so extra modifiers
			// held with Alt still match.
			if ( ( Keys.Alt & e.KeyData ) == Keys.Alt )
			{
				if ( e.KeyCode == Keys.Down || e.KeyCode == Keys.Up )
				{
					this.ToggleDropDownStateByKeyboard( );
					e.Handled = true;
				}
			}
			else if ( e.KeyData == Keys.F4 || ( e.KeyData == Keys.Escape && this.IsDroppedDown == true ) )
			{
				this.ToggleDropDownStateByKeyboard( );
				e.Handled = true;
			}

            // Runs for every key, handled or not. It assumes ElementBeingEdited is set, which
            // holds for calls that arrive while editing.
            this.ElementBeingEdited.DirtyChildElements(true);
		}

		#endregion // OnEmbeddableTextBoxListenerKeyDown

		#endregion	// Methods

		#region Private/Internal Methods

		#region ResolveRemainingDefaults
		/// <summary>
		/// This method sets the missing appearance values to the appropriate default values for 
		/// this type of element.
		/// </summary>
		/// <param name="appearance">The AppearanceData struct to modify</param>
		/// <param name="requestedProps">The flags indicating which properties are to be resolved.  
		/// This is updated to remove flags of the properties set by this method.</param>
		internal void ResolveRemainingDefaults( ref AppearanceData appearance, AppearancePropFlags requestedProps )
		{
			// Each default applies only when the property was requested and not already set, so
			// owner-resolved values are never overwritten.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 &&
				appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) == false )
			{
				// Text area backgrounds default to the window colour, including the gradient and
				// disabled variants below.
				appearance.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 &&
				appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) == false )
			{
				appearance.BackColor2 = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor2;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColorDisabled ) != 0 &&
				appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) == false )
			{
				appearance.BackColorDisabled = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColorDisabled2 ) != 0 &&
				appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled2 ) == false )
			{
				appearance.BackColorDisabled2 = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled2;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 &&
				appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) == false )
			{
				appearance.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColorDisabled ) != 0 &&
				appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) == false )
			{
				// Disabled text defaults to the inactive caption text colour.
				appearance.ForeColorDisabled = SystemColors.InactiveCaptionText;
				requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 &&
				appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) == false )
			{
				appearance.BorderColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 &&
				appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) == false )
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 &&
				appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) == false )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0 &&
				appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) == false )
			{
				appearance.ImageHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageVAlign ) != 0 &&
				appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) == false )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}
		}
		#endregion // ResolveRemainingDefaults

		#region ApplyDefaultButtonAppearance
		internal void ApplyDefaultButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{						
			// Unlike the text area, the button defaults to control colours. Only properties still
			// unset are filled, and each filled flag is cleared from the caller's requestedProps
			// because it is passed by ref.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 &&
				appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) == false )
			{
				appData.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 &&
				appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) == false )
			{
				appData.ForeColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColorDisabled ) != 0 &&
				appData.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) == false )
			{
				appData.BackColorDisabled = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColorDisabled ) != 0 &&
				appData.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) == false )
			{
				appData.ForeColorDisabled = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
			}
		}
		#endregion // ApplyDefaultButtonAppearance

		#region ButtonAlignment
		/// <summary>
		/// Indicates the position in the editor to draw the button.
		/// </summary>
		/// <remarks>
		/// <p class="body">By default the property is set to Right.</p>
		/// <p class="body">If AllowVerticalResizing is set to True the buttons are always drawn on the right of the editor.</p>
		/// </remarks>
		public ButtonAlignment ButtonAlignment
		{
			get{ return this.buttonAlignment; }

			set
			{
				// Setting the same value does nothing. A change rebuilds the children of any
				// element being edited so the button moves at once.
				if ( this.buttonAlignment != value )
				{
					this.buttonAlignment = value;

				
					if (null != this.ElementBeingEdited)
					{
							this.ElementBeingEdited.DirtyChildElements(true);
					}
					
				}
			}
		}
		#endregion //ButtonAlignment

		#endregion	// Private/Internal Methods
    }
}
