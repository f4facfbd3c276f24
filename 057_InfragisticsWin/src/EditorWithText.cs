using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Win;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;
using ActDiagnostics = Act.Shared.Diagnostics;

namespace Infragistics.Win
{
	/// <summary>
	/// A class providing editor functionality for editing text and dependent contents.
	/// </summary>
	/// <seealso cref="EditorWithComboUIElement"/>
	/// <seealso cref="DropDownButtonUIElement"/>
	/// <seealso cref="EditorWithTextBaseUIElement"/>
	/// <seealso cref="EmbeddableTextBox"/>
	public class EditorWithText : EmbeddableEditorBase, IEmbeddableTextBoxListener
	{
		/// <summary>
		/// Width in pixels that GetSize reports when a full-size measurement is not requested, in
		/// place of the measured text width.
		/// </summary>
		internal const int idealWidth = 100;

		// This flag is set to true when we are entering edit mode from a mouse click.
        // when entering edit mode we simulate a click to the text box. This allows the 
        // user to edit a cell with one click.
		private bool enteringEditFromMouseClick;

		/// <summary>
		/// Created lazily by the TextBox property and cleared by OnEmbeddableTextBoxDisposed, so
		/// code that must not force creation checks this field instead of the property.
		/// </summary>
		private EmbeddableTextBox textBox;

		/// <summary>
		/// Set on entering edit mode and cleared once the text box has been shown and has taken
		/// focus, so layout passes keep trying to show it until focus succeeds.
		/// </summary>
		private bool shouldDisplayTextBox;

		private object editorVal;

		/// <summary>
		/// The value currently held by the editor.
		/// </summary>
		protected object EditorValue
		{
			get { return this.editorVal; }
			set { this.editorVal = value; }
		}

		/// <summary>
		/// Starts as an empty string rather than null.
		/// </summary>
		internal string currentText = string.Empty;

		/// <summary>
		/// Initializes a new instance of the EditorWithText class.
		/// </summary>
		public EditorWithText()
		{
		}


		/// <summary>
		/// Initializes a new instance of the EditorWithText class.
		/// </summary>
		public EditorWithText(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
		{
		}



		/// <summary>
		/// Indicates whether an element created by the embdeddable editor can receive the input focus when the user tabs through a container..
		/// </summary>
		/// <remarks>
		/// This property is read-only
		/// </remarks>
		public override bool CanFocus
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Indicates whether the editor is in edit mode and its textbox has the input focus.
		/// </summary>
		/// <seealso cref="EnterEditMode"/>
		/// <seealso cref="IsInEditMode"/>
		/// <seealso cref="ElementBeingEdited"/>
		public override bool Focused 
			{
				get
				{
			// Outside edit mode this reports false without touching the TextBox property, so
			// asking for focus state does not create a text box.
			return this.IsInEditMode ? this.TextBox.Focused : false;
				}
			}

		internal bool EnteringEditFromMouseClick
		{
			get { return this.enteringEditFromMouseClick; }
			set { this.enteringEditFromMouseClick = value; }
		}

		/// <summary>
		/// Causes this element to get the focus.
		/// </summary>
		/// <remarks>
		/// <p class="note">Note: This method will not cause the control to enter edit mode. To cause entrance into edit mode call <see cref="EnterEditMode"/></p>
		/// <p class="body">In most cases the element must be enabled to receive the focus.</p>
		/// <p class="body">This implementation of Focus defers to the textbox to set the focus.</p>
		/// </remarks>
		/// <seealso cref="EnterEditMode"/>
		public override bool Focus()
		{
			if (!this.IsInEditMode)
				return false;

			// A hidden text box cannot take focus, so it is shown first.
			if (!TextBox.Visible )
				TextBox.Show();

			return TextBox.SetFocusWithValidation();
		}


		/// <summary>
		/// Returns a boolean value that indicates whether the current text(or whatever the value that the editor represents) is a valid value according to the data type that- or item value that it belongs to
		/// </summary>
		/// <remarks>
		/// This property is only valid while we are in edit mode.
		/// </remarks>
		public override bool IsValid
		{
			get
			{
				// Validation relies on the element being edited, which exists only in edit mode.
				if (!IsInEditMode)

					throw new ArgumentException(
						SR.GetString("LE_ArgumentException_14")
						);

				EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;
				object ownerContext = this.ElementBeingEdited.OwnerContext;

				bool isNullable = owner.IsNullable( ownerContext );

				IValueList valList = owner.GetValueList( ownerContext );

				// Without a value list, text that does not convert to the owner's data type counts
				// as valid only when the owner accepts null.
				if ( valList == null )
				{
					// if the text of the textbox can't be converted to
					// a data value then it is only valid when the
					// owner is nullable.
					//
					object tryTextToDataValue = this.ValueToDataValue( this.TextBox.Text, owner, ownerContext );
					// A null conversion result means the text could not be turned into a data
					// value.
					if ( tryTextToDataValue == null )
						return isNullable;
				}
				

				// A null or DBNull value is valid only when the owner accepts null; range and
				// length checks below assume a non-null value.
				if (this.EditorValue == null ||
					EditorValue == System.DBNull.Value)
					return isNullable;

				// now that we have a value see if it is
				// of the type for the owner e.g. an int,
				// decimal, float etc.
				//
				if ( ! this.CanEditType( owner.GetDataType(ownerContext) ) )
					return false;


				// if it is a string then we can check the maxlength
				// and minvalue and maxvalue if they are set.
				//
				if ( owner.GetDataType(ownerContext) == typeof (string) && EditorValue != null && EditorValue.GetType() == typeof(string))
				{
					// Length is checked only when both the owner's type and the value are strings;
					// a value of another type skips this check.
					string strValue = EditorValue as string;
					int maxLength;
					bool foundMaxLength = owner.GetMaxLength( ownerContext, out maxLength );
					// When the owner reports no maximum length the string length is not limited.
					if ( foundMaxLength && strValue.Length > maxLength )
						return false;
				}

				object minValue = owner.GetMinValue( ownerContext );
				object maxValue = owner.GetMaxValue( ownerContext );

				// The minimum is compared only when it has exactly the same runtime type as the
				// value, so an int minimum against a long value is not checked.
				if ( minValue != null && EditorValue != null && EditorValue.GetType() == minValue.GetType() && minValue is IComparable )
				{
					// A comparison that throws is traced and treated as passing the minimum check.
					try
					{
						if ( ((IComparable)minValue).CompareTo ( EditorValue ) > 0 )
							return false;
					}
					catch (System.Exception e)
					{
						ActDiagnostics.Trace.WriteLine(e, ActDiagnostics.TraceCategory.Controls, TraceLevel.Info);
					}
				}

				// Same exact-type rule as the minimum; a throwing comparison is treated as
				// passing.
				if ( maxValue != null && EditorValue != null && EditorValue.GetType() == maxValue.GetType() && maxValue is IComparable )
				{
					try
					{
						if ( ((IComparable)maxValue).CompareTo ( EditorValue ) < 0 )
							return false;
					}
					catch (System.Exception e)
					{
						ActDiagnostics.Trace.WriteLine(e, ActDiagnostics.TraceCategory.Controls, TraceLevel.Info);
					}
				}

				return true;
			}
		}

		/// <summary>
		/// Gets a value indicating if the text of the editor supports selection.  TextBox: true, CheckEditor: false.
		/// </summary>
		public override bool SupportsSelectableText
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The selected text within this element.
		/// </summary>
		protected override string SelectedTextInternal
		{
			get
			{
				return this.TextBox.SelectedText;
			}
			set
			{
				// When the text box already exists but has no owning element it is first bound to
				// the element being edited, so the selection applies to the right text.
				if ( null != this.textBox && null == this.TextBox.OwningElement )
					this.TextBox.Initialize( this.ElementBeingEdited );
				this.TextBox.SelectedText = value;
			}
		}

		/// <summary>
		/// The first character of the selected text within this element.
		/// </summary>
		protected override int SelectionStartInternal
		{
			get
			{
				return this.TextBox.SelectionStart;
			}
			set
			{
				if ( null != this.textBox && null == this.TextBox.OwningElement )
					this.TextBox.Initialize( this.ElementBeingEdited );

				// If we don't cancel the mouse mode here
				// the EmbeddableTextBox never gets WM_KEYUP messages
				// and the editor never comes out of edit mode
				//
				try
				{
					System.Security.Permissions.SecurityPermission permission;
					permission = new SecurityPermission
						(SecurityPermissionFlag.UnmanagedCode);
					// Reading the current mouse buttons is done under an unmanaged-code assert; a
					// failure is traced and the selection is still applied below.
					permission.Assert();

					// Mouse mode is cancelled only while the left button is held, which is the
					// case during a click that enters edit mode.
					if ( MouseButtons.Left == Control.MouseButtons )
						this.CancelMode();    
					
					System.Security.CodeAccessPermission.RevertAssert();
				}
				catch (System.Exception e)
				{
					ActDiagnostics.Trace.WriteLine(e, ActDiagnostics.TraceCategory.Controls, TraceLevel.Info);
				}
				this.TextBox.SelectionStart = value;
			}
		}

		/// <summary>
		/// Cancel mode in the text box
		/// </summary>
		private void CancelMode()
		{
			EmbeddableTextBoxWithUIPermissions p = this.TextBox as EmbeddableTextBoxWithUIPermissions;
			if( null != p )
				p.CancelMode();
		}

		/// <summary>
		/// The number of characters highlighted within this element.
		/// </summary>
		protected override int SelectionLengthInternal
		{
			get
			{
				return this.TextBox.SelectionLength;
			}
			set
			{
				// Same binding and mouse-mode handling as SelectionStartInternal; without
				// cancelling the mouse mode the editor would not leave edit mode.
				if ( null != this.textBox && null == this.TextBox.OwningElement )
					this.TextBox.Initialize( this.ElementBeingEdited );

				// If we don't cancel the mouse mode here
				// the EmbeddableTextBox never gets WM_KEYUP messages
				// and the editor never comes out of edit mode
				//
				try
				{
					System.Security.Permissions.SecurityPermission permission;
					permission = new SecurityPermission
						(SecurityPermissionFlag.UnmanagedCode);
					permission.Assert();

					if ( MouseButtons.Left == Control.MouseButtons )
						this.CancelMode();
					
					System.Security.CodeAccessPermission.RevertAssert();
				}
				catch (System.Exception e)
				{
					ActDiagnostics.Trace.WriteLine(e, ActDiagnostics.TraceCategory.Controls, TraceLevel.Info);
				}
				this.TextBox.SelectionLength = value;
			}
		}

		/// <summary>
		/// Gets the length of the current text within the editor.
		/// </summary>
		protected override int TextLengthInternal
		{
			get
			{
				// When the element shows a display text child, its text length is used; a null
				// text counts as zero. Otherwise the text box length is used, which may create the
				// text box.
				if ( this.EditorWithTextUIElement != null )
				{
					EditorWithTextDisplayTextUIElement textElem = this.EditorWithTextUIElement.GetDescendant(typeof(EditorWithTextDisplayTextUIElement)) as EditorWithTextDisplayTextUIElement;
					if ( null != textElem )
						return null == textElem.Text ? 0 : textElem.Text.Length;
				}
				return this.TextBox.TextLength;
			}
		}

		/// <summary>
		/// The value of this embeddable editor
		/// </summary>
		/// <remarks>
		/// This property is only valid while we are in edit mode.
		/// </remarks>
		/// <exception cref="System.Exception">In the case where the editor is in edit mode and is not valid; throws a system.exception.</exception>
		/// <exception cref="System.ArgumentException">In the case where the editor is not in edit mode; throws an argument exception.</exception>
		public override object Value
		{
			get
			{
				if (!IsInEditMode)

					throw new ArgumentException(
						SR.GetString("LE_ArgumentException_15")
						);

				// Reading the value throws when the current entry fails IsValid, so callers should
				// check IsValid first.
				if (!IsValid)

					throw new System.Exception(
						SR.GetString("LE_Exception_140")
						);


				// if we have a value convert it to the
				// data type of the owner.
				//
				if (EditorValue != null)
				{
					// The stored value is replaced by its conversion to the owner's data type; if
					// the conversion yields null the raw edit text is returned below.
					EditorValue = this.ValueToDataValue(this.EditorValue, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );
				}
					
				// we allowed ''  or null to be treated as a valid value for 
				// a nullable value.  We want to
				// return it here
				//
				if (EditorValue == null)
					return this.CurrentEditText;

				return this.EditorValue;
			}
			set
			{
				if (!IsInEditMode)

					throw new ArgumentException(
						SR.GetString("LE_ArgumentException_15")
						);

				object oldEditorValue = this.EditorValue;
				this.EditorValue = value;

				if ( this.textBox != null )
				{
					if ( value != null )
					{
						string tmp;

						// With a value list, the list supplies the display text and the matching
						// item index, starting from the current selection.
						IValueList vl = this.ElementBeingEdited.Owner.GetValueList(this.ElementBeingEdited.OwnerContext);
						if ( vl != null )
						{
							int tmpInt = vl.SelectedItemIndex;
							tmp = vl.GetText( value, ref tmpInt );
							if ( tmp != null )
								this.textBox.SetTextWithoutFiringValueChangedEvent( tmp );
							// A non-negative index is stored in the owner's editor context so that
							// later display finds the same item.
							if ( tmpInt >= 0 )
								this.ElementBeingEdited.Owner.SetEditorContext( this.ElementBeingEdited.OwnerContext, tmpInt );

							// If must select from list is specified and the value doesn't correspond to 
							// one of the value list items then we must not change the display text.
							// ----------------------------------------------------------------------------
							EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;
							object ownerContext = this.ElementBeingEdited.OwnerContext;
							if ( ! owner.MustSelectFromList( ownerContext ) && value is string )
							{
								// Unless the owner requires picking from the list, a string value
								// becomes the text as typed, overriding any list text set above.
								this.textBox.SetTextWithoutFiringValueChangedEvent( (string)value );
							}
							// ----------------------------------------------------------------------------
						}
						else
						{
							// Without a value list, the value is shown through its string
							// conversion; a value that does not convert leaves the text unchanged.
							object convertedValue = this.ValueToDataValue( value, typeof( string ), this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );

							tmp = convertedValue as string;
							if ( tmp != null )
								this.textBox.SetTextWithoutFiringValueChangedEvent( tmp );
						}
					}
					else
						this.textBox.SetTextWithoutFiringValueChangedEvent(string.Empty);
				}

				// Reference comparison, so a boxed value equal in content to the old one still
				// raises the event.
				if ( oldEditorValue != this.EditorValue )
					this.RaiseValueChangedEvent();
            }
        }

		/// <summary>
		/// Returns the text within the editor
		/// </summary>
		/// <remarks>
		/// This property is only valid when the editor is in edit mode.
		/// </remarks>
		/// <exception cref="System.InvalidOperationException">In the case where the editor is not in edit mode; throws an invalid operation exception.</exception>
		public override string CurrentEditText
		{
			get
			{
				if (!IsInEditMode)

					throw new InvalidOperationException(
						SR.GetString("LE_InvalidOperationException_141")
						);

				return this.TextBox.Text;
			}
		}

		/// <summary>
		/// Returns true if this is an editor for multiline text and wraps where that multiline text wraps.
		/// </summary>
		public override bool SupportsAutoSizeEdit
		{
			get
			{
				return true;
			}
		}

		private bool takeFocusWhenEnteringEditMode = true;

		/// <summary>
		/// An EmbeddableTextBox control
		/// </summary>
		/// <remarks>
		/// This property is only avaliable when the editor is in edit mode
		/// </remarks>
		/// 
		public virtual EmbeddableTextBox TextBox
		{
			get
			{

				// After disposal no new text box is created, so this can return null.
				if (this.textBox == null && false == this.Disposed)
				{
					try
					{
						System.Security.Permissions.SecurityPermission permission; 
						permission   = new SecurityPermission
							(SecurityPermissionFlag.UnmanagedCode);
						// Creating the text box with UI permissions needs an unmanaged-code
						// assert; if that throws, a plain text box is used instead.
						permission.Assert();
						this.CreateEmbeddableTextBoxWithUIPermissions();
					}
					catch
					{
						this.textBox = new EmbeddableTextBox( this );
					}

					// Placed far off screen so it stays out of sight until it is positioned over
					// the edited element.
					this.textBox.Location = new Point(-10000, -10000);
				}

				return this.textBox;
			}
		}

		// The textbox used by embeddable editors should allow displaying
		// the context popup menu.
		//
		private void CreateEmbeddableTextBoxWithUIPermissions()
		{
			this.textBox = new EmbeddableTextBoxWithUIPermissions( this );
		}

		/// <summary>
		/// Returns the <see cref="EditorWithTextUIElement"/> for which the editor is being used.
		/// </summary>
		protected internal virtual EditorWithTextUIElement EditorWithTextUIElement
		{
			get
			{
				if ( this.ElementBeingEdited is EditorWithTextUIElement )
					return this.ElementBeingEdited as EditorWithTextUIElement;
				return null;
			}
		}

		/// <summary>
		/// Gets or sets whether pressing ENTER in the textbox inserts a new line.
		/// </summary>
		public bool AcceptsReturn
		{
			get { return this.TextBox.AcceptsReturn; }
			set { this.TextBox.AcceptsReturn = value; }
		}

		/// <summary>
		/// Gets or sets whether pressing TAB in the textbox inserts a tab character.
		/// </summary>
		public bool AcceptsTab
		{
			get { return this.TextBox.AcceptsTab; }
			set { this.TextBox.AcceptsTab = value; }
		}

		/// <summary>
		/// Gets or sets which scroll bars the textbox displays.
		/// </summary>
		public ScrollBars ScrollBars
		{
			get { return this.TextBox.ScrollBars; }
			set { this.TextBox.ScrollBars = value; }
		}

		#region Methods
		/// <summary>
		/// Not implemented.
		/// </summary>
		/// <param name="e">The KeyEventArgs of the key event.</param>
		void IEmbeddableTextBoxListener.OnKeyDown(KeyEventArgs e)
		{

		}
		#endregion

		#region OnTextChanged

		/// <summary>
		/// Raises IEmbeddableTextBoxListener.OnTextChanged().
		/// </summary>
		void IEmbeddableTextBoxListener.OnTextChanged()
		{
			try
			{
				// Text changes outside edit mode update nothing, but the value-changed event is
				// still raised from the finally block.
				if (IsInEditMode)
				{

					IValueList vl;

					vl = this.ElementBeingEdited.Owner.GetValueList( this.ElementBeingEdited.OwnerContext );
					
					// if we have a value list get the value associated with
					// the text
					//
					if ( vl != null )
					{
						int selectedIndex = vl.SelectedItemIndex;
						// A list item matching the text supplies the value; when no item matches,
						// the text is converted to the owner's data type instead.
						object oValue = vl.GetValue( this.TextBox.Text, ref selectedIndex );
						if ( null != oValue )
						{
							this.EditorValue = oValue;
							return;
						}
					}

					this.EditorValue = this.ValueToDataValue(this.TextBox.Text, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );
				}
			}
			finally
			{
				RaiseValueChangedEvent();
			}
		}
		#endregion
		#region Unused Required Methods
		/// <summary>
		/// Not implemented.
		/// </summary>
		void IEmbeddableTextBoxListener.OnLeave()
		{
		}
		/// <summary>
		/// Not implemented.
		/// </summary>
		void IEmbeddableTextBoxListener.OnKeyPress(KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// Not implemented.
		/// </summary>
		public void OnKeyUp(KeyEventArgs e)
		{
		}

		void IEmbeddableTextBoxListener.OnMouseWheel(MouseEventArgs e)
		{

		}
		#endregion // Unused Required Methods
		
		/// <summary>
		/// Returns whether this embeddable editor can convert to and from the specified type.
		/// </summary>
		/// <param name="type">The data type to edit.</param>
		/// <returns>A boolean indicating whether the control can edit the specified data type.</returns>
		public override bool CanEditType(Type type)
		{
			return true;
		}

		/// <summary>
		/// Returns whether this embeddable editor knows how to render the specified data type.
		/// </summary>
		/// <param name="type">The data type to render.</param>
		/// <returns>A boolean indicating whether the control understands how to render values of the specified type.</returns>
		public override bool CanRenderType(Type type)
		{
			// Rendering needs a string, either directly or through the type's converter.
			return type == typeof(string) ||
				TypeDescriptor.GetConverter(type).CanConvertTo(typeof(string));
		}

		/// <summary>
		/// Gets the type of the element that this embeddable editor will return when GetEmbeddableElement is called.
		/// </summary>
		/// <returns>A type being the underlying type of elements provided by this editor.</returns>
		public override Type GetEmbeddableElementType()
		{
			return typeof(EditorWithTextUIElement);
		}

		/// <summary>
		/// Called by the owner to generate a UI element appropriate for this embeddable editor.
		/// </summary>
		/// <returns>A UI element to display this editor.</returns>
		/// <param name="parentElement">The element into which the new child element should be placed.</param>
		/// <param name="owner">An owner with which the UI element should interact.</param>
		/// <param name="ownerContext">The context of the owner with which the element should interact.</param>
		/// <param name="includeEditElements">Specifies whether the element should include whatever sub-elements are required to edit a value, or only those that are required to display a value.</param>
		/// <param name="reserveSpaceForEditElements">A boolean indicating whether to reserve the space for where buttons will appear and shift the elements display area's origin by the required amount.</param>
		/// <param name="drawOuterBorders">A boolean indicating whether to draw borders around outside of the editor or only inside between the text and the buttons.</param>
		/// <param name="isToolTip">Indicates whether this element is used within a tooltip</param>
		/// <param name="previousElement">An existing element that can be reused instead of creating a new element, or null.</param>
		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement,
																	 EmbeddableEditorOwnerBase owner,
																	 object ownerContext,
																	 bool includeEditElements,
																	 bool reserveSpaceForEditElements,
																	 bool drawOuterBorders,
																	 bool isToolTip,
																	 EmbeddableUIElementBase previousElement)
		{
			//Because a previousElement could be the base EmbeddableUIElementBase
			//we need to validate that the previousElement is the correct type
			EditorWithTextUIElement editorWithTextUIElement = null;
			// Only an element of exactly this type is reused in the second check; derived element
			// types are created anew.
			if (previousElement != null &&
				previousElement.GetType() == typeof(EditorWithTextUIElement))
				editorWithTextUIElement = previousElement as EditorWithTextUIElement;

			// The element currently being edited is always reused, whatever its type, so edit mode
			// keeps its element.
			if (null != previousElement &&
				this.ElementBeingEdited == previousElement)
			{

				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return previousElement;
			}

			// Any other reuse also requires the same parent element; otherwise a new element is
			// created.
			if ( editorWithTextUIElement != null &&
				 editorWithTextUIElement.Parent == parentElement &&
				 null != previousElement as EditorWithTextUIElement )
			{
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return previousElement;
			}

			return new EditorWithTextUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}

		#region EnterEditMode Overrides

		/// <summary>
		/// Called just before we are about to enter edit mode.  Editors can override this method to provide any common initialization necessary for entering edit mode..
		/// </summary>
		/// <remarks>
		/// <p class="body">Implementers can override this method to perform any common initialization required in order to enter edit mode.  They can also cancel the process of entering edit model by setting the <i>cancel</i> argument to true.</p>
		/// <p class="note">Note: Any overrides of this class should call the base class implementation.</p>
		/// </remarks>
		/// <param name="cancel">Indicates whether edit mode should be cancelled.</param>
		/// <seealso cref="OnAfterEnterEditMode"/>
		/// <seealso cref="OnBeforeExitEditMode"/>
		/// <seealso cref="OnAfterExitEditMode"/>
		protected override void OnBeforeEnterEditMode(ref bool cancel)
		{
			base.OnBeforeEnterEditMode (ref cancel);

			if (!cancel)
			{
				// The field is checked so entering edit mode does not create the text box just to
				// clear it.
				if (textBox != null)
					this.TextBox.SetTextWithoutFiringValueChangedEvent(string.Empty);


				if (null != this.ElementBeingEdited)
				{
					// The owner's value is loaded before the child elements are rebuilt, because
					// the rebuilt elements read their text from EditorValue.
					this.EditorValue = this.ElementBeingEdited.Owner.GetValue( this.ElementBeingEdited.OwnerContext );

					this.ElementBeingEdited.DirtyChildElements( true );
					this.ElementBeingEdited.VerifyChildElements( true );

					// The text box is hidden only when it should not show, does not have focus and
					// is visible; in every other case it is shown.
					if ( this.DisplaysTextBoxWhenInEditMode( this.ElementBeingEdited ) == false &&
						false == this.TextBox.Focused &&
						this.TextBox.Visible )
						this.TextBox.Hide();
					else
						this.TextBox.Show();

					// Bound to the element after the show or hide step.
					this.TextBox.Initialize( this.ElementBeingEdited );
				}
			}
		}

		/// <summary>
		/// Called after we have entered edit mode.  Editors can override this method to provide any post initialization necessary in order to enter edit mode.
		/// </summary>
		/// <remarks>
		/// <p class="note">Note: Any overrides of this class should call the base class implementation.</p>
		/// </remarks>
		/// <seealso cref="OnBeforeExitEditMode"/>
		/// <seealso cref="OnAfterExitEditMode"/>
		/// <seealso cref="OnBeforeEnterEditMode"/>
		protected override void OnAfterEnterEditMode()
		{
			this.shouldDisplayTextBox = true;
			this.ElementBeingEdited.DirtyChildElements( true );

			// We need to programmatically set the focus here when we are entering
			// edit mode on a mouse click.
            // 
           // Restore the EnteringEditFromMouseClick flag to it's default value
           // when we are done.
            if (this.EnteringEditFromMouseClick)
			{
				try
				{
					System.Security.Permissions.SecurityPermission permission;
					permission   = new SecurityPermission
						(SecurityPermissionFlag.UnmanagedCode);
					permission.Assert();

					// if the textbox needs to be initialzed do so here.  This happens
					// when tab navigation in UltraGrid occurs
					//
					TextBox.Initialize( this.EditorWithTextUIElement ); 
					this.SimulateMouseDown();

					System.Security.CodeAccessPermission.RevertAssert();
				}
				catch (System.Exception e)
				{
					ActDiagnostics.Trace.WriteLine(e, ActDiagnostics.TraceCategory.Controls, TraceLevel.Info);
				}
                // The flag is reset even if focusing failed, so later keyboard entry into edit
                // mode does not simulate a click.
                this.EnteringEditFromMouseClick = false;
			}
            
			base.OnAfterEnterEditMode();

            if (null != this.ElementBeingEdited && null != this.TextBox)
			{
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.BackColor |
					AppearancePropFlags.ForeColor |
					AppearancePropFlags.FontName |
					AppearancePropFlags.TextHAlign|
					AppearancePropFlags.TextVAlign|
					AppearancePropFlags.FontBold |
					AppearancePropFlags.FontItalic |
					AppearancePropFlags.FontUnderline |
					AppearancePropFlags.FontStrikeout |
					AppearancePropFlags.FontSize |
					AppearancePropFlags.Cursor;

				// The text box takes the owner's text-area appearance, including hot tracking
				// state, so edited text looks like the displayed text.
				this.ElementBeingEdited.Owner.ResolveAppearance( this.ElementBeingEdited.OwnerContext, ref appData, ref requestedProps, EmbeddableEditorArea.Text, this.ElementBeingEdited.IsHotTracking );

				this.TextBox.ApplyAppearance(appData);
			}
		}


		/// <summary>
		/// Called just before we are about to exit edit mode.  Editors can override this method to provide any common uninitialization necessary in order to exit edit mode.
		/// </summary>
		/// <remarks>
		/// <p class="body">Implementers can override this method to perform any common uninitialization required in order to exit edit mode.  They can also cancel the process of exiting edit model by setting the <i>cancel</i> argument to true.</p>
		/// <p class="note">Note: Any overrides of this class should call the base class implementation.</p>
		/// </remarks>
		/// <param name="cancel">Indicates whether edit mode should be cancelled. You can set this to true if the editor should not commit any changes.</param>
		/// <param name="forceExit">Specifies whether to force an exit from edit mode. If false, then edit mode won't be exited if validation fails.</param>
		/// <param name="applyChanges">Specifies whether the changes should be applied. If true then the value will be verified. If false then <paramref name="forceExit"/> is assumed to be true.</param>
		/// <seealso cref="OnAfterEnterEditMode"/>
		/// <seealso cref="OnAfterExitEditMode"/>
		/// <seealso cref="OnBeforeEnterEditMode"/>
		protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
		{
			base.OnBeforeExitEditMode (ref cancel, forceExit, applyChanges);

			if (cancel)
			{
				return;
			}

			
			// The text is cleared without raising value-changed, so leaving edit mode does not
			// report a change.
			if (textBox != null)
				this.TextBox.SetTextWithoutFiringValueChangedEvent(string.Empty);

			if (null != this.ElementBeingEdited)
			{
				this.ElementBeingEdited.DirtyChildElements( true );
			}

			if (textBox != null)
			{
                // When combining an embeddable editor with another functionality (e.g. a combo), the textbox gets
                // focus when the combo button is clicked. We need to change focus back to the original control
                // which in our grid cell is an ultragrid.
                //
				if (this.ElementBeingEdited != null &&
					null != this.ElementBeingEdited.Owner )
                {					
                    System.Windows.Forms.Control c = this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext);

					// Focus goes back to the owner's control only if it is still alive and, on a
					// form, only when the text box is the form's active control.
					if ( c != null && !c.Disposing && !c.IsDisposed )
					{
						System.Windows.Forms.Form form = UltraControlBase.GetParentForm( c );
						if ( form != null )
						{
							Control formActiveControl = form.ActiveControl;
							if( formActiveControl == this.TextBox )
								c.Focus( );
						}
						else
							c.Focus( );
					}
                }

				// A focused text box is shrunk to zero size instead of hidden.
				if (!this.TextBox.Focused)
					this.TextBox.Hide();
				else
					this.TextBox.SetBounds(0, 0, 0, 0);
				this.TextBox.UnInitialize();				
				// The value is dropped only when a text box existed; otherwise EditorValue keeps
				// what was loaded on entry.
				this.EditorValue = null;
			}
		}
		#endregion EnterEditMode Overrides

        #region GetSize

        /// <summary>
        /// Returns the size of an editor with a specified element.
        /// </summary>
        /// <param name="owner">Owner of the editor</param>
		/// <param name="ownerContext">Specifies the context of the editor owner for which to get the size. Editor owners keep track of individual editors using the OwnerContext parameter. OwnerContext is usually a cell of a row in ultragrid.</param>
        /// <param name="valueOnly">Determines whether or not to include the element itself or only sub-elements that display the value.</param>
        /// <param name="full">Specifies whether it is for editing or not. If include all elements where they might be drawn based on the activation state.</param>
		/// <param name="includeBorders">Specifies whether or not to include the borders in the size that is returned.</param>
        public override Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders)
        {
            // A width of -1 means no wrapping width, so text is measured on a single line.
            return GetSize(owner, ownerContext, valueOnly, full, includeBorders, -1);
        }

        /// <summary>
		/// Returns the size of an editor with a specified element.
		/// </summary>
		/// <param name="owner">Owner of the editor</param>
		/// <param name="ownerContext">Specifies the context of the editor owner for which to get the size. Editor owners keep track of individual editors using the OwnerContext parameter. OwnerContext is usually a cell of a row in ultragrid.</param>
		/// <param name="valueOnly">Determines whether or not to include the element itself or only sub-elements that display the value.</param>
		/// <param name="full">Specifies whether it is for editing or not. If include all elements where they might be drawn based on the activation state.</param>
		/// <param name="includeBorders">Specifies whether or not to include the borders in the size that is returned.</param>
        /// <param name="width">Available width used when wrapping multiline text.</param>
        public override Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders, int width)
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps =
				AppearancePropFlags.FontName |
				AppearancePropFlags.Image |
				AppearancePropFlags.FontBold |
				AppearancePropFlags.FontItalic |
				AppearancePropFlags.FontUnderline |
				AppearancePropFlags.FontStrikeout |
				AppearancePropFlags.FontSize;

            owner.ResolveAppearance(ownerContext, ref appData, ref requestedProps, EmbeddableEditorArea.Text);

			Font font = null;
			Font actualFont = owner.GetControl( ownerContext ).Font;
			if ( appData.HasFontData )
			{
				// A font made from the appearance is disposed after measuring; the control's own
				// font is not.
				font = appData.CreateFont( actualFont );
				if ( null != font )
					actualFont = font;
			}

			Graphics gr = owner.GetControl( ownerContext ).CreateGraphics();

			bool isMultiline = false;
            isMultiline = owner.IsMultiLine(ownerContext);

			bool wrapText = false;
            wrapText = owner.WrapText(ownerContext);

            object value = owner.GetValue(ownerContext);
            string text = string.Empty;
            // A null value is measured using the owner's null text; DBNull goes through
            // DataValueToText.
            if (value == null)
            {
                string d;
                owner.GetNullText(ownerContext, out d);
                text = d;
            }
            else
            {
                text = this.DataValueToText( value, owner, ownerContext );
            }



			Size result;
			// Wrapped measurement is used only when the owner is multiline, wraps text, and a
			// width of zero or more was given.
			if ( isMultiline &&	wrapText && width >= 0 )
			{
				result = Size.Ceiling(gr.MeasureString(text, actualFont, width));
			}
			else
			{
				result = Size.Ceiling(gr.MeasureString(text, actualFont));
			}

			if (font != null)
				font.Dispose();

			gr.Dispose();

			if (!full)
			{
				result.Width = idealWidth;
			}

			if ( includeBorders )
				this.AdjustSizeForOwnerBorders( owner, ownerContext, ref result );

			Size padding = Size.Empty;
			owner.GetPadding(ownerContext, out padding);

			// Padding applies to both sides plus one extra pixel of width; for example, padding
			// 2x1 on 50x13 gives 55x15.
			result.Width += padding.Width * 2 + 1;
			result.Height += padding.Height * 2;

			return result;
		}
        #endregion //GetSize

        #region AdjustSizeForOwnerBorders
		/// <summary>
		/// Adds the space occupied by the owner's borders to the specified size.
		/// </summary>
        protected void AdjustSizeForOwnerBorders( EmbeddableEditorOwnerBase owner, object ownerContext, ref Size size )
		{
			EmbeddableElementDisplayStyle displayStyle = owner.GetDisplayStyle(ownerContext);

			// Office2000 adds 4 pixels in each direction, the Office XP and 2003 styles add 2, and
			// other styles add their border widths.
			if (displayStyle == EmbeddableElementDisplayStyle.Office2000)
			{
				size.Height += 4;
				size.Width += 4;
				return;
			}

			if (displayStyle == EmbeddableElementDisplayStyle.OfficeXP ||
				displayStyle == EmbeddableElementDisplayStyle.Office2003 )
			{
				size.Height += 2;
				size.Width += 2;
				return;
			}

			UIElementBorderStyle borderStyle = UIElementBorderStyle.None;
            owner.GetBorderStyle(ownerContext, out borderStyle);

			// get the actual space occupied by the borders.
			UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths( borderStyle, System.Windows.Forms.Border3DSide.All );

			size.Width += borderWidths.Left + borderWidths.Right;
			size.Height += borderWidths.Top + borderWidths.Bottom;
		}
		#endregion // AdjustSizeForOwnerBorders

		/// <summary>
		/// Determines whether or not the specified key is an input key.
		/// </summary>
		/// <param name="keyData">The key to determine if its an input key.</param>
		public override bool IsInputKey(Keys keyData)
		{
			if ( ! this.IsInEditMode )
				return false;

			return this.TextBox.InternalIsInputKey( keyData );
		}

		#region InitializeFrom
		/// <summary>
		/// Copies the properties from one comparable embeddable editor into this editor.
		/// </summary>
		/// <param name="source">The editor from which to copy the properties.</param>
		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			base.InitializeFrom( source );
		}
		#endregion

		#region Clone
		/// <summary>
		/// Returns a copy of this embeddable editor.
		/// </summary>
		public EditorWithText Clone()
		{
			EditorWithText newObj = new EditorWithText();
			newObj.InitializeFrom( this );
			return newObj;
		}
		#endregion

		#region TextBoxVisible

		internal protected virtual bool DisplaysTextBoxWhenInEditMode( EmbeddableUIElementBase element )
		{
			return true;
		}
		#endregion TextBoxVisible

        #region DataValueToText
        /// <summary>
		/// Converts the specified data value to its text equivalent.
		/// </summary>
		/// <param name="valueToConvert">The data value to convert to text.</param>
		/// <param name="owner">Specifies the owner associated with the editor</param>
		/// <param name="ownerContext">Specifies the context of the editor owner. Editor owners keep track of individual editors using the EditorOwnerContext parameter. EditorOwnerContext is usually a cell of a row in ultragrid.</param>
		public override string DataValueToText(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return InternalDataValueToText( valueToConvert, owner, ownerContext, false);
		}

        internal string InternalDataValueToText(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext, bool applyFormatString )
		{
			// Value list display text is tried first; the format string applies only when no list
			// item matches.
			string result = EditorWithCombo.GetValueListItemDisplayTextFromDataValue( valueToConvert, owner, ownerContext, this.IsInEditMode );			
			if ( null != result )
				return result;

			return this.DataValueToText(valueToConvert, owner, ownerContext, applyFormatString);
		}
        #endregion //DataValueToText

		#region GetValueList
		/// <summary>
		/// Returns the valuelist of the embeddable element specified.
		/// </summary>
		/// <param name="element">
		/// An element displaying this editor, or null. The editor will use the valuelist of
		/// this element, if one is provided.</param>
		/// <returns>The valuelist of the embeddable element specified."</returns>
		protected internal virtual IValueList GetValueList( EmbeddableUIElementBase element )
		{
			if ( null == element )
				return null;

			return element.Owner.GetValueList( element.OwnerContext );
		}
		#endregion

		
		/// <summary>
		/// Enters edit mode
		/// </summary>
		public bool EnterEditMode( EmbeddableUIElementBase embeddableElement, bool takeFocus )
		{
			this.takeFocusWhenEnteringEditMode = takeFocus;
			return this.EnterEditMode( embeddableElement );
		}

		
		/// <summary>
		/// Disposes control.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != textBox && !textBox.Disposing )
			{
				this.textBox.Parent = null;
				this.textBox.Dispose();
			}

			base.OnDispose();
		}

		/// <summary>
		/// Gets the text based on the editor value for the specified element.
		/// </summary>
		/// <param name="element">The element for which to get the element text.</param>
		/// <param name="ignorePasswordChar">Specified whether to apply the password character to the text. If false then password character will be applied to the text.</param>
		/// <returns>The text to display for the element.</returns>
		protected internal virtual string GetElementText( EmbeddableUIElementBase element, bool ignorePasswordChar )
		{
			// The element's own editor must be an EditorWithText, but the conversion and text
			// formatting below use this editor.
			EditorWithText editor = element.Editor as EditorWithText;

			if ( null == editor )
				return string.Empty;

			object value = null;

			// The element being edited shows the in-progress value; other elements show the
			// owner's value and remember it with its format.
			if ( null != element &&
				element == this.ElementBeingEdited )
			{
				value = this.EditorValue;
			}
			else
			{
				value = element.Owner.GetValue( element.OwnerContext );

				if ( element is EditorWithTextUIElement )
				{
					string format = null;
					IFormatProvider formatProvider = null;
					element.Owner.GetFormatInfo( element.OwnerContext, out format, out formatProvider );
					((EditorWithTextUIElement)element).InternalSetLastValue( value, format, formatProvider );
				}
			}

			// no value return null value
			string nullText = string.Empty;
            element.Owner.GetNullText(element.OwnerContext, out nullText);

			string result = null;

            IValueList vl = element.Owner.GetValueList( element.OwnerContext );
            // if we have a value list try to 
            // get it from the value list
            //
            if ( vl != null )
            {
                // -1 means no known item; a remembered index from the owner's context is used when
                // available.
                int selectedIndex = -1;

				// The editor with combo has set its own editor value so we should
				// be checking against it rather than the owner.
				//
				if (this.IsInEditMode && element == this.ElementBeingEdited)
					selectedIndex = vl.SelectedItemIndex;
				else
				{
					object o = element.Owner.GetEditorContext( element.OwnerContext );
					if ( o  is int )
						selectedIndex = (int)o;
				}

				result = vl.GetText( value, ref selectedIndex );
				if (selectedIndex > -1)
					element.Owner.SetEditorContext( element.OwnerContext, selectedIndex );

                if ( result != null )
                {
                    // List text gets casing only when password masking did not apply.
                    if ( !ApplyPasswordChar( element, ref result ) )
                        ApplyCharacterCasing( element, ref result );

                    return result;
                }
                    
            }

			// A null or DBNull value shows the owner's null text.
			if ( null == value || value is System.DBNull )
				return nullText;

            // Need to return unformatted value if we are editing
            bool applyFormatString = element.Editor.IsInEditMode &&  element == element.Editor.ElementBeingEdited ? false : true;
			
			result = this.InternalDataValueToText( value, element.Owner, element.OwnerContext, applyFormatString );

			if ( null == result )
				return nullText;

            if (!ignorePasswordChar)
            {
                if (!ApplyPasswordChar( element, ref result ))
                    ApplyCharacterCasing( element, ref result );
            }
            else
                ApplyCharacterCasing( element, ref result );

            return result;
		}

        #region Internal Methods

		#region TextBoxRect

		internal Rectangle TextBoxRect
		{
			get { return this.textboxRect; }
			set { this.textboxRect = value; }
		}
		private Rectangle textboxRect = new Rectangle(0,0,0,0);

		#endregion TextBoxRect

		#region SimulateMouseDown
		/// <summary>
		/// This method positions the cursor within the TextBox based upon the position of the mouse cursor, this allows
		/// us to use the MouseDown event to put us into Edit Mode, as opposed to the default single click then second click
		/// edit mode
		/// </summary>
		private void SimulateMouseDown()
		{
			EmbeddableTextBoxWithUIPermissions p = this.TextBox as EmbeddableTextBoxWithUIPermissions;
			if( null != p )
				p.SimulateLButtonDown();
		}
		#endregion SimulateMouseDown

		#region DisplayTextBox

		internal protected virtual void DisplayTextBox()
		{
			if (shouldDisplayTextBox == false)
				return;

			if (!this.IsInEditMode)
				return;

			this.TextBox.Initialize( this.ElementBeingEdited );
			this.TextBox.PositionControl( this.textboxRect );
			this.TextBox.Show();
			// When focus was not requested the flag stays set, so the next layout pass shows the
			// text box again.
			if ( !this.takeFocusWhenEnteringEditMode )
				return;

			// The flag is cleared only when focus succeeds, so a failed focus attempt is retried
			// on the next layout pass.
			if ( this.TextBox.SetFocusWithValidation() )
				this.shouldDisplayTextBox = false;
		}
		#endregion DisplayTextBox

		#region RepositionTextBox
		internal protected virtual void RepositionTextBox()
		{
			if (this.IsInEditMode)
				this.TextBox.PositionControl( this.textboxRect );
		}
		#endregion RepositionTextBox


		#region OnPositionChildElementsCompleted

		internal protected virtual void OnPositionChildElementsCompleted( )
		{
			// Layout completion either shows the text box for the first time or keeps it aligned
			// with the element.
			if (shouldDisplayTextBox)
				this.DisplayTextBox();
			else if (this.IsInEditMode)
				this.RepositionTextBox();
		}
		#endregion OnPositionChildElementsCompleted

		#region OnEmbeddableTextBoxDisposed

		internal protected virtual void OnEmbeddableTextBoxDisposed( )
		{
			// After the editor is disposed the field is left as it is, so the TextBox property
			// will not create a new one.
			if (!this.Disposed)
				this.textBox = null;

		}

		#endregion OnEmbeddableTextBoxDisposed	

		internal protected virtual bool ShouldSelectAllTextOnFocus
			{
				get { return false; }
			}
		#region Utility functions
		internal static bool ApplyPasswordChar(EmbeddableUIElementBase element, ref string text)
		{
			if (element == null)
				return false;

			bool isMultiline = element.Owner.IsMultiLine(element.OwnerContext);

			// Multiline text is never masked.
			if ( isMultiline == true )
				return false;

            char c;
			// A password character of '\0' means no masking; otherwise every character is
			// replaced, so "abc" with '*' becomes "***".
			if (element.Owner.GetPasswordChar(element.OwnerContext, out c))
			{
				if (c != '\0')
				{
					string tmp = string.Empty;

					for (int i = 0; i < text.Length; i++)
						tmp += c;

					text = tmp;
				}
				else
					return false;
				
			}

			return false;
		}

		internal static bool ApplyCharacterCasing( EmbeddableUIElementBase element, ref string text )
		{
			if (element == null)
				return false;

			System.Windows.Forms.CharacterCasing casing = element.Owner.GetCharacterCasing(element.OwnerContext);

			if ( casing == System.Windows.Forms.CharacterCasing.Normal )
				return false;

			// Casing follows the current culture.
			if (casing == System.Windows.Forms.CharacterCasing.Lower)
				// use the current culture
				text = text.ToLower(CultureInfo.CurrentCulture);
			else if (casing == System.Windows.Forms.CharacterCasing.Upper)
				// use the current culture
				text = text.ToUpper(CultureInfo.CurrentCulture);

			return true;
		}
		#endregion //Utility functions

		#endregion

		#region ApplyDefaultAppearance

		internal void ApplyDefaultAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// Each default is applied only when requested and not already set, and its flag is
			// then cleared so later resolution leaves it alone.
			if ( (requestedProps & AppearancePropFlags.BackColor) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
			{
				appData.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( (requestedProps & AppearancePropFlags.ForeColor) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
			{
				appData.ForeColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( (requestedProps & AppearancePropFlags.BackColorDisabled) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled) )
			{
				appData.BackColorDisabled = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}

			if ( (requestedProps & AppearancePropFlags.ForeColorDisabled) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled) )
			{
				appData.ForeColorDisabled = SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
			}

			if ( (requestedProps & AppearancePropFlags.BorderColor) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
			{
				appData.BorderColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( (requestedProps & AppearancePropFlags.TextHAlign ) != 0 && ! appData.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appData.TextHAlign = Infragistics.Win.HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( (requestedProps & AppearancePropFlags.TextVAlign ) != 0 && ! appData.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appData.TextVAlign = Infragistics.Win.VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			if ( (requestedProps & AppearancePropFlags.ImageHAlign ) != 0 && ! appData.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appData.ImageHAlign = Infragistics.Win.HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ( (requestedProps & AppearancePropFlags.ImageVAlign ) != 0 && ! appData.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appData.ImageVAlign = Infragistics.Win.VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}
		}
		#endregion //ApplyDefaultAppearance

	}
}
