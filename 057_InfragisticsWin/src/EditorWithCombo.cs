using System;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Design;
using System.Drawing.Design;
using Act.Shared.Diagnostics;
using Trace = Act.Shared.Diagnostics.Trace;
using TraceCategory = Act.Shared.Diagnostics.TraceCategory;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Infragistics.Win
{
	#region EditorWithCombo Class

	/// <summary>
	/// An <see cref="EmbeddableEditorBase"/> class that displays a drop-down list or drop-down combo when in edit mode.
	/// </summary>
	public class EditorWithCombo : EditorWithText, IValueListOwner, IMRUListProvider, IEmbeddableTextBoxListener, ICloneable
	{
        #region Private Variables

		private const int idealComboWidth = 121;
		private ButtonAlignment buttonAlignment;
		private ButtonDisplayStyle buttonDisplayStyle = ButtonDisplayStyle.Always;
		private int lastSelectedItemIndex = -1;
		private int maxMRUItems = 10;
		private System.Windows.Forms.DrawMode drawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
		private bool hasMRUList = false;
		private ArrayList mruList;
		private bool isDroppingDown = false;
		private bool setFocusToEditControlOnCloseUp = true;
		private bool suppressEventFiring = false;
		private Keys lastKeyDown = System.Windows.Forms.Keys.None;
		private bool mruListChanged = false;
		private bool dontProcessIValueListOwnerCloseUp = false;

        #endregion Private Variables 

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public EditorWithCombo()
		{
            
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="defaultOwner">An <see cref="EmbeddableEditorOwnerBase"/> derived class that provides services for this editor.</param>
		public EditorWithCombo(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
		{
            
		}

        #endregion Constructor

        #region Events

        /// <summary>
        /// Occurs when the selection has been changed but not canceled.
        /// </summary>
        /// <remarks>
        /// <para class="body">The SelectionChangeCommitted event is not raised when the current value is updated as the user changes the selection within the list portion of the combo box.</para>
        /// </remarks>
		[LocalizedDescription("LD_EditorWithCombo_E_SelectionChangeCommitted")]
		public event System.EventHandler SelectionChangeCommitted;

        #endregion Events

		#region Public Properties

		#region Not Browsable
		
		#region CurrentEditText

		/// <summary>
		/// Returns the editing text currently in the text box or drop-downlist.
		/// </summary>
		public override string CurrentEditText
		{
			get 
			{
				if ( this.IsInEditMode == false )
					throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_138"));

				if ( this.DropDownStyle == DropDownStyle.DropDown )
					return this.TextBox.Text;

				string ret = string.Empty;
				if ( this.ValueList.SelectedItemIndex == -1 )
					return ret;

				int index = this.ValueList.SelectedItemIndex;
				return this.ValueList.GetText(this.EditorValue, ref index );

			}
		}

		#endregion CurrentEditText

		#region SupportsValueList

		/// <summary>
		/// Returns whether the editor supports <see cref="IValueList"/>s.
		/// </summary>
		public override bool SupportsValueList
		{
			get { return true; }
		}

		#endregion SupportsValueList

		#endregion Not Browsable

		#region Not Shown In Property Grid

		#region ButtonDisplayStyle

		/// <summary>
		/// Specifies the conditions that will result in the drop-down button for the ValueList portion of this editor becoming visible when the editor is in edit mode.
		/// </summary>
		public ButtonDisplayStyle ButtonDisplayStyle 
		{
			get 
			{
				return this.buttonDisplayStyle;
			}
			set
			{
				if ( this.buttonDisplayStyle != value )
				{
					this.buttonDisplayStyle = value;

					if ( this.ElementBeingEdited != null )
					{
						this.ElementBeingEdited.DirtyChildElements( true );
					}
				}
			}
		}

		#endregion ButtonDisplayStyle

		#region ButtonAlignment

		/// <summary>
		/// Specifies how the ValueList drop-down button will be aligned within the editor when the edtor is in edit mode.
		/// </summary>
		public ButtonAlignment ButtonAlignment 
		{
			get 
			{
				return this.buttonAlignment;
			}
			set
			{
				if ( this.buttonAlignment != value )
				{
					this.buttonAlignment = value;

					if ( this.ElementBeingEdited != null )
					{
						this.ElementBeingEdited.DirtyChildElements( true );
					}
				}
			}
		}

		#endregion ButtonAlignment

		#region DropDownStyle

		/// <summary>
		/// Gets a value indicating whether the <see cref="EditorWithCombo"/> must select items from its ValueList because no text-editing using a TextBox is allowed.
		/// </summary>
		public DropDownStyle DropDownStyle 
		{
			get 
			{
				if ( this.ElementBeingEdited != null && this.ElementBeingEdited.Owner.MustSelectFromList( this.ElementBeingEdited.OwnerContext ) )
					return DropDownStyle.DropDownList;

				return DropDownStyle.DropDown;
			}
		}

		#endregion DropDownStyle

		#region SelectedIndex

		/// <summary>
		/// Gets or sets the zero-based index of the currently selected item.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				if ( this.IsInEditMode == false )
					throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_23"));

				// In a drop-down combo, text typed over the selected item means no item is really
				// selected, so -1 is returned.
				if ( this.DropDownStyle == DropDownStyle.DropDown &&
					this.ValueList != null && this.ValueList.SelectedItemIndex > -1 )
				{
					string str = this.ValueList.GetText(this.ValueList.SelectedItemIndex);

					if ( this.CurrentEditText != str )
						return -1;
				}

				if ( this.ValueList == null )
					return -1;

				return this.ValueList.SelectedItemIndex;
			}
			set
			{
				// This part of code ended up recursively calling the SelectedIndex setter infinitely otherwise.
				// 
				if ( this.IsDroppedDown )
				{
					this.ValueList.SelectedItemIndex = value;
					return;
				}

				IValueList list = this.ElementBeingEdited.Owner.GetValueList(this.ElementBeingEdited.OwnerContext);
				if (list != null)
				{
					object newValue = list.GetValue(value);

					// An index with no value leaves a drop-down combo unchanged, because its text
					// may not be in the list. A drop-down list has to show a list item, so its
					// value is cleared.
					if (newValue != null)
                    {
                        EditorValue = newValue;
                        RaiseValueChangedEvent();
                        RaiseSelectionChangedEvent();
                    }
                    else
                    {
                        if (this.DropDownStyle == DropDownStyle.DropDownList)
                        {
                            EditorValue = null;
                            RaiseValueChangedEvent();
                            RaiseSelectionChangedEvent();
                        }
                    }

				}
			}
		}

		#endregion SelectedIndex

		#region ValueList

		/// <summary>
		/// Gets the <see cref="IValueList"/> associated with this <see cref="EmbeddableEditorBase"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property will return null if the EmbeddableEditorBase is not in edit mode.</para>
		/// </remarks>
		public virtual IValueList ValueList
		{
			get
			{
				IValueList list = null;
				if ( this.ElementBeingEdited != null )
					list = this.ElementBeingEdited.Owner.GetValueList(this.ElementBeingEdited.OwnerContext);

				return list;
			}
		}

		#endregion ValueList

        #region HasMRUList

        /// <summary>
        /// Gets or sets whether the editor maintains a list of most recently used values.
        /// </summary>
        public bool HasMRUList
        {
            get
            {
                return this.hasMRUList;
            }
            set
            {
                if (this.hasMRUList != value)
                {
                    this.hasMRUList = value;
                }
            }
        }

        #endregion HasMRUList

        #region MRUList

        /// <summary>
        /// Gets object that contains the most recently used list of values.
        /// </summary>
        public ArrayList InternalMRUList
        {
            get
            {
                if (this.mruList == null)
                {
                    this.mruList = new ArrayList();
                }

                return this.mruList;
            }
        }

        /// <summary>
        /// Gets object that contains the most recently used list of values.
        /// </summary>
        public object[] MRUList
        {
            get
            {
                object[] objContents = new object[this.InternalMRUList.Count];

                for (int i = 0; i < this.InternalMRUList.Count; i++)
                {
                    objContents[i] = this.InternalMRUList[i];
                }

                return objContents;
            }
            // Passing null drops the list, and the next use starts a new empty one. Duplicates in
            // the input keep only their first occurrence.
            set
            {
                if (value == null)
                {
                    this.mruList = null;
                    return;
                }

                if (value.Rank > 1)
                {
                    throw new System.ArgumentException(SR.GetString("LE_ArgumentException_180"));
                }

                this.InternalMRUList.Clear();

                int i, count = value.Length;
                for (i = 0; i < count; i++)
                {
                    // Only allow the item into the mru list if 
                    // it doesn't already exist. 
                    // 
                    if (!this.MRUItemExists(value[i]))
                    {
                        this.mruList.Add(value[i]);
                    }
                }

                // If the control is in edit mode, then validate the mru items as per the
                // contents of the ValueList.
                //
                if (this.IsInEditMode)
                    this.ValidateMRUListContents();
                else
                    this.mruListChanged = true;
            }
        }

        private bool MRUItemExists(object val)
        {
            if (this.mruList == null)
                return false;

            if (mruList.Count == 0)
                return false;
            foreach (object v in mruList)
            {
                // A null value never counts as already present.
                if (v != null && 
                    v.Equals(val))
                    return true;
            }

            return false;
        }

        #endregion MRUList

        #region MaxMRUItems

        /// <summary>
        /// Gets or set the maximum number of items to be included in the MRUList.
        /// </summary>
        public int MaxMRUItems
        {
            get
            {
                return this.maxMRUItems;
            }
            set
            {
                if (this.maxMRUItems != value)
                {
                    this.maxMRUItems = value;

                    // Lowering the limit drops entries from the end, which are the oldest.
                    // Example: 10 items with a new limit of 6 removes indexes 9 to 6.
                    if (this.InternalMRUList.Count > this.maxMRUItems)
                    {
                        for (int i = this.InternalMRUList.Count - 1; i >= this.maxMRUItems && i >= 0; i--)
                        {
                            this.InternalMRUList.RemoveAt(i);
                        }
                    }
                }
            }
        }

        #endregion MaxMRUItems

        #region DrawMode

        /// <summary>
        /// Gets or sets how the drop-down list is identified.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[LocalizedDescription("LD_EditorWithCombo_P_DrawMode")] 
		public System.Windows.Forms.DrawMode DrawMode
		{
			get
			{
				return this.drawMode;
			}
			set
			{
				if ( this.drawMode != value ) 
				{
					// Normal is refused. The list relies on owner drawing, either fixed or
					// variable.
					if ( value == DrawMode.Normal )
						throw new ArgumentException(SR.GetString("LE_ArgumentException_139"));

					this.drawMode = value;
				}
			}
		}

		#endregion DrawMode

		#region SetFocusToEditControlOnCloseUp

		/// <summary>
		/// Gets or sets whether the editControl should get focus when the dropDown closes
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool SetFocusToEditControlOnCloseUp
		{
			get
			{
				return this.setFocusToEditControlOnCloseUp;
			}
			set
			{
				if ( this.setFocusToEditControlOnCloseUp != value ) 
				{
					this.setFocusToEditControlOnCloseUp = value;
				}
			}
		}
		#endregion SetFocusToEditControlOnCloseUp

		#endregion Not Shown In Property Grid

		#region FromBaseClass

		#region SupportsAutoSizeEdit

		/// <summary>
		/// Indicates whether the edit element makes use of the AutoSize mechanism to size itself.  Testing this property should be the preferred way of testing whether an embeddable editor supports AutoSize.  SupportsAutoSizeEdit supercedes SupportsSize.
		/// </summary>
		public override bool SupportsAutoSizeEdit
		{
			get { return false; }
		}

		#endregion SupportsAutoSizeEdit

		#endregion FromBaseClass

		#endregion Public Properties

		#region Public Methods

		#region ResetMRUList

		/// <summary>
		/// Resets the internally maintained list of most recently used items.
		/// </summary>
		public void ResetMRUList()
		{
			this.InternalMRUList.Clear();
		}

		#endregion ResetMRUList

		#region IEmbeddableTextBoxListener Methods

		void IEmbeddableTextBoxListener.OnTextChanged()
		{			
			// Process the auto edit only on non-back and non-delete keys. Back and delete have special consideration.
			// 
			if ( !(this.lastKeyDown == Keys.Back || this.lastKeyDown == Keys.Delete) &&
				this.ProcessAutoEdit() )
				return;

			bool raiseValueChangedEvent = true;

            if (TextBox.Text == null || TextBox.Text.Length == 0)
            {
                if (this.ValueList != null && this.ValueList.SelectedItemIndex >= 0)
                {
                    // Clearing the text clears the list selection. For a ValueList, the event is
                    // left to the single raise at the end of this method, so it fires only once.
                    this.ValueList.SelectedItemIndex = -1;
                    // Don't raise the value changed event because we are going to do so down
                    // below as long as the suppressEventFiring is not set.
                    //
                    if (this.ValueList is ValueList)
                        raiseValueChangedEvent = false;
                }
            }

			// If the text matches an item, the item's data value is stored. Otherwise the raw text
			// becomes the editor value.
			object novl = TextBox.Text;
			if ( null != this.ValueList )
			{
				int index = this.ValueList.SelectedItemIndex;
				novl = this.ValueList.GetValue( TextBox.Text, ref index );

				if ( null == novl )
					novl = TextBox.Text;
			}
			
			this.EditorValue = novl;
			if ( raiseValueChangedEvent && ! this.suppressEventFiring )
				this.RaiseValueChangedEvent();
		}
        
		void IEmbeddableTextBoxListener.OnLeave()
		{
			if ( this.IsDroppedDown == true )
			{
				this.CloseUp();
			}
		}

		void IEmbeddableTextBoxListener.OnKeyDown(KeyEventArgs e)
		{
			// Save the last key down so we can use it in the OnTextChanged.
			//
			this.lastKeyDown = e.KeyCode;

			this.InternalOnEmbeddableTextBoxListenerKeyDown( e );			
		}

		void IEmbeddableTextBoxListener.OnKeyUp(KeyEventArgs e)
		{
			// base behavior - do nothing.
		}

        void IEmbeddableTextBoxListener.OnMouseWheel(MouseEventArgs e)
        {
            if (this.IsInEditMode == true && this.ValueList != null)
            {
                if (this.IsDroppedDown == false)
                {
                    int oldIndex = this.ValueList.SelectedItemIndex;

                    this.ValueList.MoveNextItemPreviousItem(e.Delta > 0 ? true : false);

                    if (oldIndex != this.ValueList.SelectedItemIndex)
                        this.OnSelectionChangeCommitted(new System.EventArgs());
                }
                else if ( this.ValueList is ValueList )
				{
					ValueList vl = this.ValueList as ValueList;

					vl.ProcessOnMouseWheel( e );
				}
            }
        }

		#endregion IEmbeddableTextBoxListener Methods

		#region IValueListOwner Methods

		System.Windows.Forms.Control IValueListOwner.Control
		{
			get 
			{
                if (this.ElementBeingEdited != null)
                    return this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext);
                else
                    return null;
			}
		}

		System.Windows.Forms.Control IValueListOwner.EditControl
		{
			get { return this.TextBox; }
		}

		System.Windows.Forms.ImageList IValueListOwner.ImageList
		{
			get 
			{
                if (this.ElementBeingEdited != null)
                    return this.ElementBeingEdited.Owner.GetImageList(this.ElementBeingEdited.OwnerContext);
                else
                    return null;
			}
		}

		bool IValueListOwner.IsDropDownList
		{
			get 
			{
                return (this.ElementBeingEdited != null) && (this.ElementBeingEdited.Owner.MustSelectFromList(this.ElementBeingEdited.OwnerContext));
			}
		}

		void IValueListOwner.OnCloseUp()
		{
			if ( this.dontProcessIValueListOwnerCloseUp )
				return;

			this.CloseUp();
		}
		
		void IValueListOwner.OnSelectedItemChanged()
		{
            // The selected item change is caused by the form activation change while dropping down.
            // Don't do anything in this case.
            // 
            if ( this.isDroppingDown )
                return;

			if ( this.IsInEditMode == false )
				return;

			// An index of -1 means no item is selected, so the value is cleared. This also keeps
			// GetValue from being called with -1.
			if (this.ValueList.SelectedItemIndex == -1)
				this.EditorValue = null;
			else
				this.EditorValue = ValueList.GetValue(this.ValueList.SelectedItemIndex);

			// Remember the selected index so it can be restored when the dropdown is closed
			// using the Enter key.
			// 
			this.lastSelectedItemIndex = ValueList.SelectedItemIndex;

			// If the user is using the arrow keys to scroll through the ValueList, 
			// take that text and put it in the TextBox as well.
			//
			if ( this.DropDownStyle == DropDownStyle.DropDown )
			{
				this.UpdateTextBoxContents();
			
				// Select all the text even if items were not selected from the drop-down.
				//
				this.SelectAllTextBoxText();
			}

			// Invoke DirtyChildElements so the element's display text is updated.
			//
            if (this.ElementBeingEdited != null)
				this.ElementBeingEdited.DirtyChildElements();

            if (this.suppressEventFiring == false)
                this.RaiseValueChangedEvent();

            if (!this.suppressEventFiring)
                this.RaiseSelectionChangedEvent();
		}

		void IValueListOwner.OnSelectionChangeCommitted()
		{
			if (this.ValueList.SelectedItemIndex == -1)
				this.EditorValue = null;
			else
				this.EditorValue = this.ValueList.GetValue(this.ValueList.SelectedItemIndex);

			// If the user is using the mouse to select from the ValueList, 
			// take that text and put it in the TextBox as well.
			//
			if ( this.DropDownStyle == DropDownStyle.DropDown )
			{
				this.UpdateTextBoxContents();
			
				// Select all the text even if items were not selected from the drop-down.
				//
				this.SelectAllTextBoxText();
			}

			this.OnSelectionChangeCommitted( new System.EventArgs() );

			if ( this.ElementBeingEdited != null ) 
			{
				this.ElementBeingEdited.DirtyChildElements();
			}
		}

		System.Drawing.Size IValueListOwner.SizeOfImages
		{
			get 
			{
				if ( this.ElementBeingEdited != null )
				{
					System.Drawing.Size sizeOfImages;
					if ( this.ElementBeingEdited.Owner.GetSizeOfImages(this.ElementBeingEdited.OwnerContext, out sizeOfImages ) )
						return sizeOfImages;
					else
						return new Size( 16, 16 );
				}

				return new Size( 16, 16 );
			}
		}

		void IValueListOwner.ResolveValueListAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps)
		{
			if ( this.ElementBeingEdited == null )
				return;

			// Check the return value to see whether the editor appearance had any properties set
			// and if not resolve the defaults.
			if ( ! this.ElementBeingEdited.Owner.ResolveAppearance( this.ElementBeingEdited.OwnerContext, ref appData, ref requestedProps, EmbeddableEditorArea.DropDown, this.ElementBeingEdited.IsHotTracking ) )
                this.ResolveRemainingDefaults(ref appData, requestedProps);
		}		

        internal protected virtual void InternalResolveValueListAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps)
        {
        }

		ValueListsCollection IValueListOwner.ValueLists
		{
			get 
			{
				if ( this.ElementBeingEdited != null )
					return this.ElementBeingEdited.Owner.GetValueListsCollection(this.ElementBeingEdited.OwnerContext);
				else
					return null;
			}
		}

		/// <summary>
		/// Once the list has focus, the TextBox's leave notice is turned back on so that leaving
		/// the editor is reported again.
		/// </summary>
		void IValueListOwner.OnListGotFocus()
		{
			if ( this.DropDownStyle == DropDownStyle.DropDown )
				{
                this.TextBox.DisableOwnerOnLeaveNotification = false;
            }
		}

		#endregion IValueListOwner Methods

		#region OnSelectionChangeCommitted

		/// <summary>
		/// Raises the <see cref="SelectionChangeCommitted"/> event.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected internal virtual void OnSelectionChangeCommitted(System.EventArgs e)
		{
			if ( this.SelectionChangeCommitted != null )
				this.SelectionChangeCommitted( this, e );
		}

		#endregion OnSelectionChangeCommitted

		#region IMRUListProvider Methods

		bool IMRUListProvider.SupportsMRUList 
		{
			get
			{			
				return this.HasMRUList;
			}
		}

		ArrayList IMRUListProvider.MRUList
		{
			get
			{
				return this.InternalMRUList;		
			}
		}

		int IMRUListProvider.MaxItems
		{
			get
			{
				return this.MaxMRUItems;
			}
		}

		/// <summary>
		/// Moves the chosen value to the front without making a duplicate, and drops the oldest
		/// entry once the count passes MaxMRUItems. Example: with a limit of 3 and a list of
		/// [A,B,C], choosing D gives [D,A,B].
		/// </summary>
		void IMRUListProvider.OnSelectionChangeCommitted(ValueListItem item)
		{		
			if (this.InternalMRUList.Contains(item.DataValue))
				this.InternalMRUList.Remove(item.DataValue);

			this.InternalMRUList.Insert(0, item.DataValue);

			if (this.InternalMRUList.Count > this.MaxMRUItems)
				this.InternalMRUList.RemoveAt(this.InternalMRUList.Count - 1);

            ValueList vl = this.ValueList as ValueList;
            // Makes the list reload, so its MRU section shows the new order.
            if ( vl != null )
                vl.forceLoadCombo = true;
		}

		#endregion IMRUListProvider Methods

		#endregion Public Methods

		#region EmbeddableEditorBase Overrides

		#region SupportsDropDown

		/// <summary>
		/// Returns whether the editor supports a dropdown.
		/// </summary>
		public override bool SupportsDropDown
		{
			get { return true; }
		}

		#endregion SupportsDropDown

		#region SupportsSelectableText

		/// <summary>
		/// Returns whether the editor supports selecting text, which is only the case for a drop-down combo.
		/// </summary>
		public override bool SupportsSelectableText
		{
			get
			{
				if ( this.DropDownStyle == DropDownStyle.DropDown )
					return true;

				return false;
			}
		}

		#endregion SupportsSelectableText

		#region GetEmbeddableElementType

		/// <summary>
		/// Gets the type of embeddable element returned by the <see cref="GetEmbeddableElement" /> method.
		/// </summary>
		/// <returns>A UIElement derived class.</returns>
		public override Type GetEmbeddableElementType()
		{
			return typeof(EditorWithComboUIElement);
		}

		#endregion GetEmbeddableElementType

		#region GetEmbeddableElement

		/// <summary>
		/// Returns an embeddable element for the specified owner, reusing the previous element where possible.
		/// </summary>
		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			EditorWithComboUIElement comboElement = null;

			// An element is reused when it belongs to this editor being edited, or when it is a
			// combo element under the same parent. Otherwise a new one is created.
			if ( null != previousElement && previousElement.GetType() == typeof( EditorWithComboUIElement ) )
				comboElement = previousElement as EditorWithComboUIElement;

			// Always reuse the element being edited.
			//
			if ( null != previousElement && this.ElementBeingEdited == previousElement )
			{
				previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return previousElement;
			}

			if ( null != comboElement && comboElement.Parent == parentElement && previousElement is EditorWithComboUIElement )
			{
				previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return previousElement;
			}

			return new EditorWithComboUIElement( parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
		}

		#endregion GetEmbeddableElement

		#region GetSize

		/// <summary>
		/// Returns the size needed to display the owner's value.
		/// </summary>
		public override Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders)
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.FontName | AppearancePropFlags.Image | AppearancePropFlags.FontBold |
				AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;

			owner.ResolveAppearance( ownerContext, ref appData, ref requestedProps, EmbeddableEditorArea.Text );

			Font createdFont = null;
			Font font = owner.GetControl( ownerContext ).Font;

			if ( appData.HasFontData )
			{
				createdFont = appData.CreateFont( font );
				if ( null != createdFont )
					font = createdFont;
			}

			Graphics graphics = owner.GetControl( ownerContext ).CreateGraphics();

			object value = owner.GetValue( ownerContext );
			string text = string.Empty;
			if ( null == value )
				owner.GetNullText( ownerContext, out text );
			else
				text = value.ToString();

			// When the full size is not asked for, the width is a fixed 121 and the height comes
			// from the text. The scroll-bar width then leaves room for the button. Example: a
			// padding of 2 adds 5 to the width and 4 to the height.
			Size size = Size.Ceiling( graphics.MeasureString( text, font ) );

			if ( null != createdFont )
				createdFont.Dispose();

			graphics.Dispose();

			if ( ! full )
				size.Width = idealComboWidth;

			if ( ! valueOnly )
				size.Width += SystemInformation.VerticalScrollBarWidth;

			if ( includeBorders )
				this.AdjustSizeForOwnerBorders( owner, ownerContext, ref size );

			Size padding = Size.Empty;
			owner.GetPadding( ownerContext, out padding );

			size.Width += padding.Width * 2 + 1;
			size.Height += padding.Height * 2;

			return size;
		}

		#endregion GetSize

		#region EditorWithTextUIElement
		
		/// <summary>
		/// Returns the EmbeddableUIElementBase that is responsible for displaying the editor's TextBox. This property can return null if the editor does not have any textboxes.
		/// </summary>
		protected internal override EditorWithTextUIElement EditorWithTextUIElement
		{
			get
			{
				EditorWithTextUIElement elem = this.ElementBeingEdited.GetDescendant( typeof( EditorWithTextUIElement ) ) as EditorWithTextUIElement;

				return elem;
			}
		}

		#endregion EditorWithTextUIElement

		#region DoDropDown

		/// <summary>
		/// Shows the dropdown portion of the Editor.
		/// </summary>
		/// <returns>True if the dropdown is displayed. This method returns false if the dropdown could not be displayed, or the dropdown was already dropped down.</returns>
		protected override bool DoDropDown()
		{
			// isDroppingDown lets OnSelectedItemChanged ignore the selection changes that happen
			// while the list opens. The finally block clears the flag on every return path.
			try
			{
				this.isDroppingDown = true;

                // back out if the element is disabled or read only in the current context
                if (!this.ElementBeingEdited.Owner.IsEnabled(this.ElementBeingEdited.OwnerContext)
                    || this.ElementBeingEdited.Owner.IsReadOnly(this.ElementBeingEdited.OwnerContext))
                    return false;

				EditorWithComboDropDownButtonUIElement dropDownButtonElem = this.ElementBeingEdited.GetDescendant(typeof(EditorWithComboDropDownButtonUIElement)) as EditorWithComboDropDownButtonUIElement;

                // Fake a button press, so the appearance reflects the correct state
                if (dropDownButtonElem != null)
                {
                    dropDownButtonElem.Pushed = true;
                    dropDownButtonElem.ButtonState = UIElementButtonState.MouseDownAndOver;
                }

				// dont dropdown if we arent in edit mode
				if ( !this.IsInEditMode)
				{
					if ( dropDownButtonElem != null )
						dropDownButtonElem.ButtonState = UIElementButtonState.MouseOver;

					return false;
				}

				// Showing the list takes focus from the TextBox. This stops that loss of focus
				// from being treated as leaving the editor. DoCloseUp and OnListGotFocus reset it.
				this.TextBox.DisableOwnerOnLeaveNotification = true;

				// CalculatePosition for the dropdown in screen coordinates
				Rectangle bounds = new Rectangle( this.GetDropDownOriginInScreenCoords().X, this.GetDropDownOriginInScreenCoords().Y, this.ElementBeingEdited.Rect.Width, this.ElementBeingEdited.Rect.Height );

   				// Allow the owner to adjust the Offset for the dropdown list  
                Size locationOffset = this.ElementBeingEdited.Owner.GetDropDownListOffset(this.ElementBeingEdited.OwnerContext);
				// The owner can shift and widen the list. Only the width is grown, so the list
				// keeps the element's height and its top-left stays at the offset origin.
				bounds.Offset( locationOffset.Width, locationOffset.Height );

				// Allow the owner to adjust the width for the dropdown
				int additionalWidth = this.ElementBeingEdited.Owner.GetDropDownListAdditionalWidth(this.ElementBeingEdited.OwnerContext);
				// Increment the width with the new value. Do not modify the other values.
				bounds = new Rectangle( bounds.Left, bounds.Top, bounds.Width + additionalWidth, bounds.Height );

				string initialText = "";
				bool ret = false;

				// DropDown may move the selection to match the initial text. The index captured
				// here is put back afterwards for lists that do not show text.
				int index = this.ValueList.SelectedItemIndex;

				if ( this.ValueList.ShouldDisplayText )
				{
					initialText = this.GetElementText(this.ElementBeingEdited, false);
				}
				else
				{						
					if ( this.EditorValue != null )
						initialText = this.ValueList.GetText( this.EditorValue, ref index );

					if ( initialText == null )
						initialText = string.Empty;				
				}

				// Only put the initial text into the TextBox when there is a drop-down combo.
				{
						if ( this.DropDownStyle == DropDownStyle.DropDown )
							this.TextBox.SetTextWithoutFiringValueChangedEvent( initialText );
				}

				ret = this.ValueList.DropDown( bounds, index, initialText );

				// Restore the selected item index to what it was before the drop down list was opened.
				//
				if ( ! this.ValueList.ShouldDisplayText )
					this.ValueList.SelectedItemIndex = index;

				if (ret)
				{
					if ( this.DropDownStyle == DropDownStyle.DropDown )
						this.SelectAllTextBoxText();
					
					if ( dropDownButtonElem != null )
						dropDownButtonElem.ButtonState = UIElementButtonState.MouseOver;

					// If the dropdown is of type list, invalidate the element so it displays the
					// text of the currently selected element when the list is dropped down.
					//
					if ( this.DropDownStyle == DropDownStyle.DropDownList )
						this.ElementBeingEdited.DirtyChildElements( true );
				}

				return ret;
			}
			finally
			{
				this.isDroppingDown = false;
			}
		}

		#endregion DoDropDown

		#region DoCloseUp

		/// <summary>
		/// Closes the dropdown portion of the Editor
		/// </summary>
		protected override void DoCloseUp()
		{
			EditorWithComboDropDownButtonUIElement dropDownButtonElem;

			try
			{
				// list.CloseUp calls back into IValueListOwner.OnCloseUp. The flag stops that
				// callback from calling CloseUp again while this close is already in progress.
				this.dontProcessIValueListOwnerCloseUp = true;
				IValueList list = this.ValueList;
				list.CloseUp( );
			}
			finally
			{
				this.dontProcessIValueListOwnerCloseUp = false;
			}

			// Only focus after the dropdown is closed up if the parent
			// form is active.
			//
			if ( this.DropDownStyle != DropDownStyle.DropDownList )
			{
				bool shouldFocusTextBox = true;

				try
				{
					Form activeForm = Form.ActiveForm;
					Form form = UltraControlBase.GetParentForm( 
						this.ElementBeingEdited.Owner.GetControl( this.ElementBeingEdited.OwnerContext ) );
					if ( null == form || form != activeForm )
						shouldFocusTextBox = false;
				}
				catch( Exception e )
				{
					Trace.WriteLine(e, TraceCategory.Design, TraceLevel.Info );
				}

				if ( shouldFocusTextBox )
				{
					if ( this.SetFocusToEditControlOnCloseUp )
					{
						// If the dropdown is displayed right away upon entering the edit mode, then it will
						// get focus and when the user presses escape the first time dropdown will close and 
						// the text box onleavefocus will not get called, but the next time TextBox will
						// get focus before DropDown can say no and onleavefocus will be called which
						// undoes what the user originally pressed escape key for.
						//
						// --------------------------------------------------------------------------
						ValueList valueList = this.ValueList as ValueList;

						// Focus is taken back only when the drop-down itself holds it, or when it
						// is the active control of the active form. Otherwise a second Escape
						// would refocus the TextBox, and its leave handling would undo the first
						// Escape.
						if ( null == valueList || null != valueList && valueList.DropDown.Focused )
							this.TextBox.SetFocusWithValidation();
						else
						{
							if ( null != valueList )
							{
								try
								{
									Form form = UltraControlBase.GetParentForm( this.TextBox );
									
									if ( null != form && Form.ActiveForm == form &&
										null != valueList.DropDown && form.ActiveControl == valueList.DropDown )
										this.TextBox.SetFocusWithValidation();
								}
								catch ( Exception e )
								{
									Trace.WriteLine(e, TraceCategory.Design, TraceLevel.Info );
								}
							}
						}
						// --------------------------------------------------------------------------	
					}
						
					this.SelectAllTextBoxText();
				}
			}
			else
			{
				ValueList valueList = this.ValueList as ValueList;
							
				if ( null == valueList || null != valueList && valueList.DropDown.Focused )
					this.ElementBeingEdited.Owner.GetControl( this.ElementBeingEdited.OwnerContext ).Focus( );
			}

			this.TextBox.DisableOwnerOnLeaveNotification = false;

			dropDownButtonElem = this.ElementBeingEdited.GetDescendant(typeof(EditorWithComboDropDownButtonUIElement)) as EditorWithComboDropDownButtonUIElement;
			if (dropDownButtonElem != null)
			{
				dropDownButtonElem.Pushed = false;
				dropDownButtonElem.Invalidate();
			}			
            // Items were not showing up if the drop down already has its DisplayMember specified or 
            // the ValueMember is set for the bound ValueList to the dropdown.
            // 
            if (!this.ValueList.ShouldDisplayText)
            {
                this.ElementBeingEdited.DirtyChildElements();
            }
		}
		
		#endregion DoCloseUp

		#region Event Firing Methods

		#region OnBeforeDropDown

		/// <summary>
		/// Invoked before the dropdown is displayed.
		/// </summary>
		/// <param name="cancel">Set to true to cancel the dropdown.</param>
		protected override void OnBeforeDropDown(ref bool cancel)
		{
			base.OnBeforeDropDown(ref cancel);
		}

		#endregion OnBeforeDropDown

		#region OnAfterDropDown

		/// <summary>
		/// Invoked after the dropdown has been displayed.
		/// </summary>
		protected override void OnAfterDropDown()
		{
			base.OnAfterDropDown();
		}

		#endregion OnAfterDropDown

		#region OnAfterCloseUp

		/// <summary>
		/// Invoked after the dropdown has been closed.
		/// </summary>
		protected override void OnAfterCloseUp()
		{
			base.OnAfterCloseUp();

			if ( this.ElementBeingEdited != null )
				this.ElementBeingEdited.DirtyChildElements();
		}

		#endregion OnAfterCloseUp

		#region OnDispose

		/// <summary>
		/// Invoked when the editor is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();
		}

		#endregion OnDispose

		#region OnAfterEnterEditModeInternal

		/// <summary>
		/// Invoked after the <see cref="EmbeddableEditorBase"/> has entered edit mode. See <see cref="EmbeddableEditorBase.OnAfterEnterEditMode"/> method for more information on this method. Developers may override this method to perform custom logic before the actual AfterEnterEditMode event is fired.
		/// </summary>
		/// <remarks>
		/// <p class="body">You must call the base class implementation of the OnAfterEnterEditMode method to fire the AfterEnterEditMode event.</p>
		/// </remarks>
		protected override void OnAfterEnterEditMode()
		{
			if (this.ValueList != null)
			{
				this.ValueList.Activate( this );

				if ( this.ValueList is ValueList )
				{
					ValueList vl = this.ValueList as ValueList;

					if ( this.HasMRUList && null == vl.MRUListProvider )
						vl.MRUListProvider = this;
				}

                // Do not allow the SelectedItemIndex value to mess with the EditorValue here.
                try
                {
                    this.suppressEventFiring = true;
                    this.SetInitialSelectedIndex();
                }
                finally
                {
                    this.suppressEventFiring = false;
                }
			}

			// Only validate the mru items after the valuelist's settings have been initialized.
			//
			if ( this.mruListChanged )
			{
				this.ValidateMRUListContents( );
				this.mruListChanged = false;
			}
           
			// A drop-down list takes wheel input from the owning control, since it has no TextBox
			// to receive it. OnBeforeExitEditMode unhooks it again.
			if ( this.DropDownStyle == DropDownStyle.DropDownList )
			{
					this.HookOwningControlOnMouseWheel( false );
			}

			this.ElementBeingEdited.DirtyChildElements( true );
			
			base.OnAfterEnterEditMode();
		}

		#endregion OnAfterEnterEditModeInternal

		#region OnBeforeExitEditModeInternal

		/// <summary>
		/// Invoked before the <see cref="EmbeddableEditorBase"/> is about to exit edit mode.  See the <see cref="EmbeddableEditorBase.OnBeforeExitEditMode"/> method for more information on this method. Developers may override this method to perform custom logic before the actual BeforeExitEditMode event is fired.
		/// </summary>
		/// <remarks>
		/// <p class="body">You must call the base class implementation of the OnBeforeExitEditMode method to fire the BeforeExitEditMode event.</p>
		/// </remarks>
		protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
		{
			base.OnBeforeExitEditMode(ref cancel, forceExit, applyChanges);

			if ( !cancel ) 
			{
                if (this.DropDownStyle == DropDownStyle.DropDownList)
				{
						this.HookOwningControlOnMouseWheel( true );
				}
				
				if ( this.ValueList != null )
				{
					// Make sure the valuelist is not pointing back to the previous editor
					if ( this.ElementBeingEdited != null )
					{
						// The selected index is stored in the owner's editor context. Later text
						// and appearance lookups can then start from it without searching the
						// list.
						this.ElementBeingEdited.Owner.SetEditorContext( this.ElementBeingEdited.OwnerContext, this.ValueList.SelectedItemIndex );
					}

					// Set the selected index to -1 to make sure the dropdown items and textbox
					// indexes are reset and don't refer to the previously selected items.
					//
					this.suppressEventFiring = true;
					this.ValueList.SelectedItemIndex = -1;
					this.suppressEventFiring = false;				

					this.ValueList.DeActivate( this );
				}

			}
		}

		/// <summary>
		/// Invoked after the <see cref="EmbeddableEditorBase"/> has exited edit mode. See the <see cref="EmbeddableEditorBase.OnAfterExitEditMode"/> method for more information on this method. Developers may override this method to perform custom logic before the actual AfterExitEditMode event is fired.
		/// </summary>
		/// <remarks>
		/// <p class="body">You must call the base class implementation of the OnAfterExitEditMode method to fire the AfterExitEditMode event.</p>
		/// </remarks>
		protected override void OnAfterExitEditMode()
		{
			base.OnAfterExitEditMode();			
		}
		#endregion OnAfterExitEditModeInternal

		#endregion Event Firing Methods

		#region IsValid

		/// <summary>
		/// Determines whether the current value represented by the ui element is a valid value
		/// </summary>
		public override bool IsValid
		{
			get 
			{
				if (this.IsInEditMode == false)
					throw new System.ArgumentException(SR.GetString("LE_ArgumentException_14"));

				// null values allways valid
				if ( EditorValue == null && this.ElementBeingEdited.Owner.IsNullable( this.ElementBeingEdited.OwnerContext ) == true )
					return true;

				EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;
				Object context = this.ElementBeingEdited.OwnerContext;

				IValueList valueList = this.ValueList;
				int index = valueList.SelectedItemIndex;

				// Determine whether the edit text needs to be checked against the valuelist
				if ( owner.MustSelectFromList(context) )
				{
                    // Cache the index returned from the GetText call so it doesn't select the
                    // wrong item next time.
                    //
                    string text = valueList.GetText( this.EditorValue, ref index );

					// if we can't find the text in the list, the text is invalid
					return ( text != null );
				}

				// Check to see if the value must come from the list,
				if ( owner.EnsureValueIsInList(context) )
				{
					// Check to see if we can get a match from the text box
					Object val = valueList.GetValue( TextBox.Text, ref index );
					if ( val == null )
						return false;
				}

				
				return base.IsValid;
			}
		}

		#endregion IsValid


        #region InternalDataValueToText

        // Exposed internal method so it can be used for data conversion as opposed
        // to DataValueToText which will always only get the value list item text.
        //
        internal string InternalDataValueToText(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return base.DataValueToText(valueToConvert, owner, ownerContext);
        }

        #endregion // InternalDataValueToText

        #region ComparesByValue

        /// <summary>
		/// Returns whether the editor provides for comparison of text values or other underlying values when filtering or sorting with embeddable UI elements
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is provided for backwards compatibility with Tools 6.xx.  All editors now compare by value when filtering and sorting.</p>
		/// </remarks>
		public override bool ComparesByValue( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			IValueList list = owner.GetValueList( ownerContext );
			
			// If the valueList is null, then just fall thru to the base.
			//
			if ( null == list )
				return base.ComparesByValue( owner, ownerContext );

			return list.SortByValue;			
		}

		#endregion

		#region ApplyValueAppearance

		/// <summary>
		/// Applies the appearance of the value list item that matches the specified data value.
		/// </summary>
		public override void ApplyValueAppearance(ref AppearanceData appData, ref AppearancePropFlags resolveFlags, object dataVal, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			if ( null == owner )
				return;

			IValueList list = owner.GetValueList( ownerContext );
			if ( null == list )
				return;

			// If the owner cached an index, it is given to GetText as a hint. The index GetText
			// returns, or -1 when nothing matches, decides whether an item appearance applies.
			int index = -1;

			object context = owner.GetEditorContext( ownerContext );
			if ( context is int )
				index = (int)context;

			// Look up the item index of the data value.
			list.GetText( dataVal, ref index );

			if ( index == -1 )
				return;

			if ( index > -1 )
				owner.SetEditorContext( ownerContext, index );

			list.ResolveItemAppearance( index, ref appData, ref resolveFlags );
		}

		#endregion // ApplyValueAppearance

        #region DisplaysTextBoxWhenInEditMode

        /// <summary>
		/// Returns true if the derived editor displays a text box when in edit mode.
		/// </summary>
        /// <param name="element">The element to check the TextBox status for.</param>
        protected internal override bool DisplaysTextBoxWhenInEditMode(EmbeddableUIElementBase element)
		{
			if ( null == element )
				return false;
			
			return ! element.Owner.MustSelectFromList( element.OwnerContext );
		}
		
		#endregion // DisplaysTextBoxWhenInEditMode

		#region GetElementText

		/// <summary>
		/// Returns the text displayed by the specified element.
		/// </summary>
		/// <param name="element">The element whose text is requested.</param>
		/// <param name="ignorePasswordChar">True to return the text without applying the password character.</param>
		protected internal override string GetElementText(EmbeddableUIElementBase element, bool ignorePasswordChar)
		{
			if ( null == element )
				return string.Empty;

			EditorWithCombo editor = element.Editor as EditorWithCombo;
			if ( null == editor )
				return string.Empty;

			DropDownStyle dropDownStyle = DropDownStyle.DropDown;
			if ( element.Owner.MustSelectFromList( element.OwnerContext ) )
				dropDownStyle = DropDownStyle.DropDownList;

			bool isElementBeingEdited = null != element && element == this.ElementBeingEdited;

			object value = null;
			if ( isElementBeingEdited )
				value = this.EditorValue;
			else
				value = element.Owner.GetValue( element.OwnerContext );

			string nullText = string.Empty;
			element.Owner.GetNullText( element.OwnerContext, out nullText );

			string text;

			IValueList list = this.GetValueList( element );
			if ( null == list )
				return string.Empty;

			int index = -1;
			bool hasContextIndex = false;

			if ( this.IsInEditMode && element == this.ElementBeingEdited )
			{
				index = list.SelectedItemIndex;
			}
			else
			{
				object context = element.Owner.GetEditorContext( element.OwnerContext );
				if ( context is int )
				{
					index = (int)context;
					hasContextIndex = true;
				}
			}

			// A cached or selected index is used directly only if its item still holds the value.
			// Otherwise the list is searched. An index past the end, for example after items were
			// removed, is reset to -1 before the search.
			if ( index > -1 && index < list.ItemCount )
			{
				object itemValue = list.GetValue( index );

				if ( null != value && value.Equals( itemValue ) )
					text = list.GetText( index );
				else
					text = list.GetText( value, ref index );
			}
			else
			{
				if ( index > list.ItemCount - 1 )
					index = -1;

				text = list.GetText( value, ref index );
			}

			// Remember the index so the value list doesn't need to be searched again.
			if ( index > -1 || hasContextIndex )
				element.Owner.SetEditorContext( element.OwnerContext, index );

			// When no item matches, a drop-down combo shows the value converted as plain text. A
			// drop-down list falls through to the null-text rule below.
			if ( null == text && dropDownStyle == DropDownStyle.DropDown )
				text = this.InternalDataValueToText( value, element.Owner, element.OwnerContext );

			if ( null != text )
			{
				if ( ! ignorePasswordChar && EditorWithText.ApplyPasswordChar( element, ref text ) )
					return text;

				EditorWithText.ApplyCharacterCasing( element, ref text );
				return text;
			}

			if ( element.Owner.MustDisplayFromList( element.OwnerContext ) )
				return nullText;

			return this.DataValueToText( value, element.Owner, element.OwnerContext );
		}

		#endregion // GetElementText

		#region DisplayTextBox

		/// <summary>
		/// Displays the TextBox unless the editor is a drop-down list.
		/// </summary>
		protected internal override void DisplayTextBox()
		{
			if ( this.DropDownStyle == DropDownStyle.DropDownList )
				return;

			base.DisplayTextBox();
		}

		#endregion // DisplayTextBox

		#endregion  EmbeddableEditorBase Overrides

		#region Adding Legacy Windows API/Custom Controls Support
		#region Protected Properties

		#region WantsOwnerKeyEvents
		
		/// <summary>
		/// Gets a value indicating whether the editors control would like to receive key events. Default implementation returns false.
		/// </summary>
		protected override bool WantsOwnerKeyEvents
		{
            // The TextBox handles the key events unless the editor is a drop-down list.
            //
			get { return this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList; }
		}

		#endregion // WantsOwnerKeyEvents

		#region ShouldSelectAllTextOnFocus

		/// <summary>
		/// Specifies if the contents of the textbox should be selected when it receives the focus.
		/// </summary>
		protected internal override bool ShouldSelectAllTextOnFocus
		{
			get { return true; }
		}

		#endregion ShouldSelectAllTextOnFocus
		
		#endregion Protected Properties

		#region Public Properties

		#region CanFocus
		
		/// <summary>
		/// Returns true if the EditorControl can be focused.
		/// </summary>
		public override bool CanFocus
		{
			get 
			{
				if ( this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList )
					return false;

				return true;				
			}
		}
		#endregion //CanFocus

		#region Focused

		/// <summary>
		/// Returns true if the textbox has the focus.
		/// </summary>
		public override bool Focused
		{
			get{ 

				if ( this.IsInEditMode == false )
					return false;

				if ( this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList )
					return false;

				return this.TextBox.Focused; 

			}
		}

		#endregion // Focused

		#endregion Public Properties

		#region Public Methods

		#region Focus

		/// <summary>
		/// Causes this <see cref="EmbeddableEditorBase"/> to be focused.
		/// </summary>
		/// <returns>True if the focus was actually set to the editor.</returns>
		public override bool Focus()
		{
			if ( this.IsInEditMode == false )
				return false;
			
			if ( this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList )
				return false;
			else
				return this.TextBox.SetFocusWithValidation();
		}

		#endregion // Focus

		#region IsInputKey

		/// <summary>
		/// Returns whether the specified key is processed by the editor.
		/// </summary>
		/// <param name="keyData">The key to check.</param>
		public override bool IsInputKey(Keys keyData)
		{
			if ( this.IsInEditMode == false )
				return false;

			// These navigation keys are always taken while editing, so the host does not use them
			// to move between cells.
			if ( keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.F4 )
				return true;

			if ( keyData == ( Keys.Alt | Keys.Up ) || keyData == ( Keys.Alt | Keys.Down ) )
				return true;

			if ( keyData == Keys.PageUp || keyData == Keys.PageDown )
				return true;

			if ( this.DropDownStyle == DropDownStyle.DropDownList )
			{
				if ( keyData == Keys.Home || keyData == Keys.End )
					return true;
			}

			// Return, Home, End and Escape are claimed only while the list is open. When it is
			// closed they keep their normal meaning in the host.
			if ( keyData == Keys.Return || keyData == Keys.Home || keyData == Keys.End || keyData == Keys.Escape )
			{
				if ( this.IsDroppedDown )
					return true;
			}

			if ( this.DropDownStyle == DropDownStyle.DropDownList && this.IsDroppedDown )
			{
				if ( keyData == Keys.Right || keyData == Keys.Left )
					return true;
			}

			if ( this.DropDownStyle == DropDownStyle.DropDownList )
				return false;

			return base.IsInputKey( keyData );
		}

		#endregion // IsInputKey

		#endregion Public Methods

		#region Protected Methods
		#region On###Internal Event Methods

		#region OwnerKeyDown

		/// <summary>
		/// Called when event parameters have to be marshalled
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnOwnerKeyDown(object sender, KeyEventArgs e)
		{
			if ( this.IsInEditMode == false )
				return;

			((IEmbeddableTextBoxListener)this).OnKeyDown(e);
		}

		#endregion // OwnerKeyDown	

		#region OwnerKeyPress

		/// <summary>
		/// Called when event parameters have to be marshalled
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnOwnerKeyPress(object sender, KeyPressEventArgs e)
		{
			if ( this.IsInEditMode == false )
				return;

			if ( this.DropDownStyle == DropDownStyle.DropDownList )
				this.ProcessAlphaNumericChar( e.KeyChar );
		}

		#endregion // OwnerKeyPress	

		#region OwnerKeyUp

		/// <summary>
		/// Called when event parameters have to be marshalled
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnOwnerKeyUp(object sender, KeyEventArgs e)
		{
			if ( this.IsInEditMode == false )
				return;
		}		

		#endregion OwnerKeyUp	

		#endregion On###Internal Event Methods

		#endregion // Protected Methods
		#endregion Adding Legacy Controls Support

		#region Private Methods

		#region ToggleDropDownStateByKeyboard

		/// <summary>
		/// Toggling closed commits the selection, because keyboard movement while the list was open
		/// did not commit it.
		/// </summary>
		private void ToggleDropDownStateByKeyboard()
		{
			if ( true == this.IsDroppedDown )
			{
				this.CloseUp();
				this.OnSelectionChangeCommitted( new System.EventArgs() );
				return;
			}
			if (this.ElementBeingEdited != null)
			{
				this.DropDown();
			}
		}

		#endregion ToggleDropDownStateByKeyboard

		#region GetDropDownOriginInScreenCoords

		private Point GetDropDownOriginInScreenCoords()
		{
			Point origin = new Point( this.ElementBeingEdited.Rect.Left, this.ElementBeingEdited.Rect.Top );
			origin = this.ElementBeingEdited.Control.PointToScreen( origin );
			return origin;
		}
		#endregion // GetDropDownOriginInScreenCoords

		#region UpdateTextBoxContents

		private void UpdateTextBoxContents()
		{
			if (!this.IsInEditMode)
				return;

			if ( this.ValueList.SelectedItemIndex == -1 )
				return;

			string newTxt = this.ValueList.GetText( this.ValueList.SelectedItemIndex );
			if ( newTxt == null )
				this.ElementBeingEdited.Owner.GetNullText( this.ElementBeingEdited.OwnerContext, out newTxt );

			this.TextBox.SetTextWithoutFiringValueChangedEvent( newTxt );	
		}

		#endregion UpdateTextBoxContents

		#region SelectAllTextBoxText

		private void SelectAllTextBoxText()
		{
			if ( this.DropDownStyle == DropDownStyle.DropDown ) 
				this.TextBox.SelectAll();
		}
	
		#endregion // SelectAllTextBoxText

		#region InternalOnEmbeddableTextBoxListenerKeyDown

		/// <summary>
		/// Processes a key pressed while the editor is in edit mode.
		/// </summary>
		/// <param name="e">The key event arguments.</param>
		protected internal virtual void InternalOnEmbeddableTextBoxListenerKeyDown(KeyEventArgs e)
		{			
			// either F4 or Alt +  (down or up arrow) toggles the dropdown state
			if ( ( e.KeyData & Keys.Alt )  == Keys.Alt )
			{
				if ( e.KeyCode == Keys.Down ||
					 e.KeyCode == Keys.Up )
				{
					this.ToggleDropDownStateByKeyboard();

					// mark the key as handled
					e.Handled = true;
				}
			}
			else if ( e.KeyData == Keys.F4 )
			{
				this.ToggleDropDownStateByKeyboard();

				// mark the key as handled
				e.Handled = true;
			}

			// If we are in edit mode then don't process any navigation key input if the owner is read only.
			// NOTE: We don't just return because we still need to preprocess ESC keys
			//
			if ( this.IsInEditMode
				&& this.ElementBeingEdited.Owner.IsReadOnly(this.ElementBeingEdited.OwnerContext))
			{
				switch ( e.KeyData )
				{
					case Keys.Return:
					case Keys.PageUp:
					case Keys.PageDown:
					case Keys.End:
					case Keys.Home:

					case Keys.Left:
					case Keys.Up:
					case Keys.Right:
					case Keys.Down:
						return;
				}
			}

			switch ( e.KeyData	) 
			{
				case Keys.Down:
                    int oldIndex = this.ValueList.SelectedItemIndex;

                    this.ValueList.MoveNextItemPreviousItem( false );

					// use SelectAllTextBoxText to disable selection on non-active rows
					this.SelectAllTextBoxText();

					e.Handled = true;

                    // A closed list commits a selection change at once. An open list commits when
                    // it closes.
                    if (this.ValueList != null && this.IsDroppedDown == false &&
                        oldIndex != this.ValueList.SelectedItemIndex)
                        this.OnSelectionChangeCommitted(new System.EventArgs());

					break;

				case Keys.Up:
                    oldIndex = this.ValueList.SelectedItemIndex;

                    this.ValueList.MoveNextItemPreviousItem( true );

					// use SelectAllTextBoxText to disable selection on non-active rows
					this.SelectAllTextBoxText();

					e.Handled = true;

                    if (this.ValueList != null && this.IsDroppedDown == false &&
                        oldIndex != this.ValueList.SelectedItemIndex)
                        this.OnSelectionChangeCommitted(new System.EventArgs());

					break;

				case Keys.Left:					
					// in the drop-down list, left acts like up
					{
						if ( this.DropDownStyle == DropDownStyle.DropDownList && this.IsDroppedDown )
						{
                            oldIndex = this.ValueList.SelectedItemIndex;
							
							this.ValueList.MoveNextItemPreviousItem( true );

							// use SelectAllTextBoxText to disable selection on non-active rows
							this.SelectAllTextBoxText();

							e.Handled = true;

                            if (this.ValueList != null && this.IsDroppedDown == false &&
                                oldIndex != this.ValueList.SelectedItemIndex)
                                this.OnSelectionChangeCommitted(new System.EventArgs());
						}
						break;
					}
				case Keys.Right:
					// in the drop-down list, right acts like down
					{
						if ( this.DropDownStyle == DropDownStyle.DropDownList && this.IsDroppedDown )
						{
                            oldIndex = this.ValueList.SelectedItemIndex;

                            this.ValueList.MoveNextItemPreviousItem(false);

							// use SelectAllTextBoxText to disable selection on non-active rows
							this.SelectAllTextBoxText();

							e.Handled = true;

                            if (this.ValueList != null && this.IsDroppedDown == false &&
                                oldIndex != this.ValueList.SelectedItemIndex)
                                this.OnSelectionChangeCommitted(new System.EventArgs());
						}
						break;
					}

				case Keys.Return:
					// if someone hits return key while the dropdown is showing close it up
					if ( this.IsDroppedDown == true )
					{
						// Closing the list may reset the selection. The index remembered by
						// OnSelectedItemChanged is restored quietly, then committed once.
						this.CloseUp( );

                        if (this.lastSelectedItemIndex >= 0)
                        {
                            // restore the selected item index to the last selected item
                            // 
                            if ( null != this.ValueList )
							{
								try
								{
									this.suppressEventFiring = true;
									this.ValueList.SelectedItemIndex = this.lastSelectedItemIndex;
								}
								finally
								{
									this.suppressEventFiring = false;
								}
							}

                            ((IValueListOwner)this).OnSelectionChangeCommitted();

							// Update the MRU list.
							// 
							if ( this.ValueList is ValueList )
							{
								ValueList vl = this.ValueList as ValueList;
							
								// Leaving the switch here skips the MRU update but still marks the
								// key as handled, which happens after the switch.
								if ( ! ((IMRUListProvider)this).SupportsMRUList )
									break;

								ValueListItem item = vl.DropDown.SelectedItem as ValueListItem;

								if ( null != item )
								{
									((IMRUListProvider)this).OnSelectionChangeCommitted( item );

									// invalidate to reflect the new mru list in the ValueList's items
									vl.BumpContentsVersion( );
								}
							}
						}
					
						// mark the key as handled
						e.Handled = true;
					}

					break;

			    case Keys.Escape:
					
					// if the dropdown is down close it up into it's original state it will be closed up

					if ( this.IsDroppedDown == true && this.ValueList != null )
					{
						this.ValueList.CloseUp( );
						e.Handled = true;
					}
						
					break;

				case Keys.PageUp:
					this.ValueList.ScrollPageUpPageDown( true );
					e.Handled = true;
					break;

				case Keys.PageDown:
					this.ValueList.ScrollPageUpPageDown( false );
					e.Handled = true;
					break;

				case Keys.Home:
					// In a drop-down combo, Home and End move the caret in the TextBox and are not
					// used for the list.
					if ( this.DropDownStyle == DropDownStyle.DropDown )
						break;

					this.ValueList.MoveFirstItemLastItem( false );
					break;

				case Keys.End:
					if ( this.DropDownStyle == DropDownStyle.DropDown )
						break;

					this.ValueList.MoveFirstItemLastItem( true );					
					break;
			}//End switch


			// A drop-down list draws its text itself, so it is repainted after every key.
			if ( this.DropDownStyle == DropDownStyle.DropDownList )
				this.ElementBeingEdited.DirtyChildElements( true );
		}

		#endregion //InternalOnEmbeddableTextBoxListenerKeyDown

        #region ProcessAlphaNumericChar	
		/// <summary>
		/// Type-to-select for a drop-down list. A single character jumps to the next item whose
		/// text starts with it, and wraps to the start of the list when nothing matches after the
		/// selection. It returns true only when the selection moved.
		/// </summary>
		internal bool ProcessAlphaNumericChar( char keyChar )
		{
			// If the dropdown style is not drop-down list, then return false immediately.
			//
			if ( this.DropDownStyle != DropDownStyle.DropDownList )
				return false;

			// If in read-only, then we don't allow changing of lists.
			//
			if ( null != this.ElementBeingEdited && null != this.ElementBeingEdited.Owner &&
				this.ElementBeingEdited.Owner.IsReadOnly( this.ElementBeingEdited.OwnerContext ) )
				return false;
			
			int selIndex		= this.ValueList.SelectedItemIndex;
			int index			= selIndex;
			int	startIndex			= index;

			// Example with 5 items and item 1 selected: the search starts at item 2. When the
			// selection is the next-to-last item, the start index reaches the last item and both
			// the start and the index are reset to 0.
			if ( index < this.ValueList.ItemCount - 1 )
				startIndex++;

			// Wrap around, if the end of list has been reached
			if ( startIndex == this.ValueList.ItemCount - 1 )
				startIndex = index = 0;

			bool hadSelIndex = index >= 0;
			string str = keyChar.ToString();
			
			// First try to find a match starting one position after the selected item
			object obj = this.ValueList.GetValue( str,
				ref index, startIndex, true );

			if ( null != obj )
			{
				this.ValueList.SelectedItemIndex = index;
				return true;
			}
			
			// If that didn't work, then start from the beginning of the list
			if ( hadSelIndex )
			{
				index = -1;
				obj = this.ValueList.GetValue( str, ref index, index, true );

				if ( null != obj )
				{
					this.ValueList.SelectedItemIndex = index;
					return true;
				}
			}
			
			return false;
		}
		#endregion //ProcessAlphaNumericChar

        #region HandleAutoEdit
		/// <summary>
		/// Auto-completion for a drop-down combo. It looks for an item whose text starts with the
		/// typed text, selects it, and selects the completed tail so that typing more replaces it.
		/// It returns true only when it completed the text, and the caller then skips its own value
		/// update.
		/// </summary>
		private bool ProcessAutoEdit()
		{
            // The guard covers a drop-down list, an editor not in edit mode with text, no element,
            // no list or an empty list. In each case the caller's plain text-to-value path runs.
            if ( this.TextBox.Text != null && this.TextBox.Text.Length > 0 && this.IsInEditMode == false ||
				( this.DropDownStyle == DropDownStyle.DropDownList ) ||
                this.ElementBeingEdited == null || 
                this.ValueList == null || 
                this.ValueList.ItemCount == 0 )
                return false;
				
            if (!this.ElementBeingEdited.Owner.GetAutoEdit(this.ElementBeingEdited.OwnerContext))
                return false;
                                            					
			string		text = TextBox.Text;

			// The search starts at the current selection, so a later match wins over an earlier
			// one. If nothing is found and the search started past the first item, it runs again
			// from index 0.
			int startIndex		= this.ValueList.SelectedItemIndex	;
			int index			= -1;

			object obj = this.ValueList.GetValue( text, ref index, startIndex, true );

			// Wrap around, if the end of list has been reached
			if ( null == obj &&
				startIndex > 0 )
			{
				startIndex = 0;
				obj = this.ValueList.GetValue( text, ref index, startIndex, true );
			}

			if ( null == obj )
				return false;

			// Determine the selection change status prior to calling GetText on the valuelist.
			//
			bool raiseValueChangedEvent = index != this.ValueList.SelectedItemIndex;

			string s = this.ValueList.GetText( index );

			if ( null == s )
				return false;

			this.ValueList.SelectedItemIndex = index;
			

			// When the index changes, setting it updates the TextBox through the owner callbacks.
			// When it stays the same, the matched item's text has to be pushed in directly, and no
			// value-changed event is raised.
			if ( ! raiseValueChangedEvent )
				TextBox.SetTextWithoutFiringValueChangedEvent( s );
			
			// Example: typed "ca" matches "Canada". Selection starts at 2 with length 4, so "nada"
			// is selected and the caret stays after the typed part.
			this.SelectionStart = text.Length;
			this.SelectionLength = s.Length - text.Length;

			return true;
		}
		#endregion //HandleAutoEdit

		#region ValidateMRUListContents

		/// <summary>
		/// Keeps only the MRU values the list can display, limited to MaxMRUItems. A string entry
		/// that is not a value but matches an item's text is swapped for that item's value.
		/// </summary>
		internal void ValidateMRUListContents()
		{
			// Setting the ForceLoadCombo to true will cause the ValueList to force load
			// the data which is necessary so when data items listed in mru list are added to the
			// list, ValueList can look up the display text from data items.
			// 
			ValueList vl = this.ValueList as ValueList;
			if ( null != vl )
				vl.forceLoadCombo = true;

			// The list reload is requested even when nothing is checked, so that a later load
			// still picks up the MRU items.
			if ( ! this.IsInEditMode || null == this.InternalMRUList || this.InternalMRUList.Count <= 0 )
				return;

			ArrayList mru = new ArrayList( );
			foreach ( object v in this.InternalMRUList )
			{
				if ( mru.Count == this.MaxMRUItems )
					break;

				int valueListIndex = -1;

				string text = this.ValueList.GetText( v, ref valueListIndex );

				if ( null != text )
				{
					mru.Add( v );
				}
				else
				{
					// Use the underlying data item associated with the text
					// so the textbox gets populated appropriately.
					//
					if ( v is string )
					{
						object obj = this.ValueList.GetValue( v.ToString( ), ref valueListIndex );
						if ( null != obj )
							mru.Add( obj );
					}
				}
			}

			this.mruList = mru;
		}

		#endregion // ValidateMRUListContents	
    
		#region SetInitialSelectedIndex

		internal void SetInitialSelectedIndex( )
		{
			if ( ! this.IsInEditMode )
				return;

			// The owner's editor context holds the index saved when the last edit ended. If that
			// item is in the MRU section, the drop-down selects it there, and SelectedItemIndex is
			// not set.
			object contextObj = this.ElementBeingEdited.Owner.GetEditorContext( this.ElementBeingEdited.OwnerContext );

			if ( contextObj is int )
			{
				int tmpIndex = (int)contextObj;
                
				ValueList vl = this.ValueList as ValueList;
				if ( null != vl && vl.HasMRUItems )
				{
					object dataItem = this.ValueList.GetValue( tmpIndex );
					for ( int i = 0; i < vl.MRUListProvider.MRUList.Count; i++ )
					{
						// This compares references, so a boxed value equal to the item does not
						// count as a match.
						if ( vl.MRUListProvider.MRUList[i] == dataItem )
						{
							if ( null != vl.DropDown )
							{
								// Load the combo so the dropdown items are available and the
								// selection highlight is retained.
								vl.LoadCombo( vl.DropDown );

								vl.DropDown.SelectedIndex = i;
							}
							return;
						}
					}
				}

				// An index saved earlier may be past the end of a list that has since shrunk. It
				// is used only while it is below ItemCount.
				if ( null != this.ValueList && tmpIndex < this.ValueList.ItemCount )
				{
					this.ValueList.SelectedItemIndex = tmpIndex;
				}                
			}        
		}

		#endregion // SetInitialSelectedIndex

        #region HookOwningControlOnMouseWheel
        
        #region Private
        internal void HookOwningControlOnMouseWheel(bool unhook)
        {
            if (!this.IsInEditMode)
                return;

            System.Windows.Forms.Control control = this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext);
            
			if ( control == null)
                return;
            if (unhook == false)
                // The owning control may not be the editor's control, so hook the owning control.
                control.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnOwningControlMouseWheel);
            else
                control.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.OnOwningControlMouseWheel);
        }

        #endregion // HookOwningControlOnMouseWheel
        
        #region OnOwningControlMouseWheel
        // Forwards the owning control's MouseWheel events to the value list.
        //
        private void OnOwningControlMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ValueList vl = this.ValueList as ValueList;
            if (vl != null)
            {
                vl.ProcessOnMouseWheel( e );				
            }
        }

        #endregion // OnOwningControlMouseWheel
        #endregion // HookOwningControlOnMouseWheel

		#region GetValueListItemDisplayTextFromDataValue
        
		internal static string GetValueListItemDisplayTextFromDataValue( object valueToConvert, 
			EmbeddableEditorOwnerBase owner, object ownerContext, bool isInEditMode )
		{
			if(owner == null)
				return null;

			IValueList list = owner.GetValueList(ownerContext);

			if (list == null)
				return null;

			// Lists that do not show text give an empty string and not null, so the caller knows
			// not to fall back to value conversion.
			if ( ! list.ShouldDisplayText )
				return string.Empty;

			int selectedItemIndex = -1;

			string ret;

			// The editor could be in edit mode. In edit mode, we should query for text in
			// the editor's ValueList object.
			if ( isInEditMode )
			{
				// Query for the text.
				selectedItemIndex = list.SelectedItemIndex;				
			}
			else
			{
				// the first we need to do is retreive the EditorContext object
				object context = owner.GetEditorContext(ownerContext);

				// see if it's the expected data type
				if (context is int)
					selectedItemIndex = (int)context;
			}

			// Give the translator an opportunity to figure out what the text should be
			// given just the value 
			//
			ret = list.GetText( valueToConvert, ref selectedItemIndex );

			// If the selectedItemIndex is valid, then remember it so if this method is
			// called again we dont need to query the valueList again.
			if ( selectedItemIndex > -1 )
			{
				owner.SetEditorContext(ownerContext, selectedItemIndex);
			}

			if ( null != ret )
				return ret;

			// If the value must be picked and shown from the list and no item matches, an empty
			// string is returned instead of the raw value.
			if ( owner.MustSelectFromList(ownerContext) && owner.MustDisplayFromList(ownerContext) )
				return string.Empty;
				
			return null;
		}

        #endregion // GetValueListItemDisplayTextFromDataValue

        #region ResolveRemainingDefaults

		/// <summary>
		/// Fills in only the requested properties that are still unset, and uses system colours so
		/// the list looks like a standard Windows list.
		/// </summary>
		internal void ResolveRemainingDefaults( ref AppearanceData appearance, AppearancePropFlags requestedProps )
		{
            // Resolve the defaults. Remove the flags from the requested props for which we resolved 
            // defaults.
            // 
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 &&
				! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
            
			if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 &&
                ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
			{
				appearance.BackColor2 = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor2;
			}
            
			if ( ( requestedProps & AppearancePropFlags.BackColorDisabled ) != 0 &&
                ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
			{
				appearance.BackColorDisabled = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}
            
			if ( ( requestedProps & AppearancePropFlags.BackColorDisabled2 ) != 0 &&
                ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled2 ) )
			{
				appearance.BackColorDisabled2 = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled2;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 &&
                 ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
            
			if ( ( requestedProps & AppearancePropFlags.ForeColorDisabled ) != 0 &&
                 ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
			{
				appearance.ForeColorDisabled = SystemColors.InactiveCaptionText;
				requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
			}
            
			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 &&
                 ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appearance.BorderColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
            
			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 &&
                 ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}
            
			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 &&
                 ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0 &&
                 ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}
            
			if ( ( requestedProps & AppearancePropFlags.ImageVAlign ) != 0 &&
                 ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}
		}
		#endregion // ResolveRemainingDefaults

        #region ApplyDefaultButtonAppearance

        // Applies the appearance defaults of the combo editor's drop-down button.
        // 
        internal void ApplyDefaultButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
        {
			if ( (requestedProps & AppearancePropFlags.BackColor) != 0 &&
                 ! appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) ) 
			{
				appData.BackColor = SystemColors.Control;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}								

			// The ForeColor flag is cleared only when this method sets the colour.
			if ( (requestedProps & AppearancePropFlags.ForeColor) != 0 )
			{
                if (!appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
                {

                    appData.ForeColor = SystemColors.WindowText;
                    requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                }
			}								

			if ( (requestedProps & AppearancePropFlags.BackColorDisabled) != 0 &&
                 ! appData.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) ) 
			{
				appData.BackColorDisabled = SystemColors.Control;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColorDisabled;
			}																

			if ( (requestedProps & AppearancePropFlags.ForeColorDisabled) != 0 &&
                 ! appData.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) ) 
			{
				appData.ForeColorDisabled = SystemColors.ControlDark;
				requestedProps = requestedProps & ~AppearancePropFlags.ForeColorDisabled;
			}												
		}

		#endregion // ApplyDefaultButtonAppearance

		#endregion Private Methods

		#region ICloneable Implementation

		object ICloneable.Clone()
		{
			EditorWithCombo newInst = new EditorWithCombo();

			newInst.InitializeFrom(this);

			return newInst;
		}

		#endregion ICloneable Implementation

		#region InitializeFrom

		/// <summary>
		/// Initializes from the specified editor and copies its combo settings into this editor.
		/// </summary>
		protected override void InitializeFrom(EmbeddableEditorBase source)
		{
			base.InitializeFrom(source);

			// The values are copied from the given editor into this one. This editor gets the same
			// MRU ArrayList instance, not a copy.
			EditorWithCombo src = source as EditorWithCombo;
			if ( src == null )
				return;
            
			this.buttonAlignment      = src.buttonAlignment;
			this.buttonDisplayStyle   = src.buttonDisplayStyle;
			this.drawMode			 = src.drawMode;
			this.hasMRUList			 = src.hasMRUList;
			this.maxMRUItems			 = src.maxMRUItems;
			this.mruList				 = src.mruList;
		}

		#endregion InitializeFrom
	}

	#endregion EditorWithCombo Class
}
