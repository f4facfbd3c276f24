#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using Infragistics.Shared;
using Infragistics.Win;
using System.Drawing.Imaging;

#endregion // Using directives



namespace Infragistics.Win
{
	#region ColorListBox Class

	/// <summary>
	/// The ColorListBox derived ListBox which is used for displaying the listbox associated with the ColorPickerEditor.
	/// </summary>
	[ToolboxItem( false )]
	public class ColorListBox : ListBox
	{
		#region Private Member Variables
		/// <summary>
		/// Item index i always matches colors[i], because Items is filled from this collection in
		/// the same order; the Color property relies on this.
		/// </summary>
		private ColorsCollectionBase colors;
		private Font font = new Font( "Arial", 8 );
		private ColorStyle colorStyle = ColorStyle.WebColors;

		#endregion Private Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the ColorListBox class.
		/// </summary>
		public ColorListBox()
		{
			// colorStyle starts as WebColors, so the constructor always builds the web color set.
			if ( this.colorStyle == ColorStyle.WebColors )
			{
				this.colors = new WebColorsCollection();
			}
			else
			{
				this.colors = new SystemColorsCollection();
			}

			// Owner drawing with a fixed height is required for the swatch drawing in OnDrawItem.
			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.SetStyle( ControlStyles.Selectable, false );
			// Set ItemHeight small. This height is actually the height of color swatst.
			int old = this.ItemHeight;
			// The item height is one pixel taller than the default.
			this.ItemHeight = old + 1;

			foreach ( Color color in this.colors )
			{
				this.Items.Add( color );
			}
		}		
        
        #endregion Constructor	

        #region Dispose

        /// <summary>
        /// Disposes off the control.
        /// </summary>
        /// <param name="disposing">Disposing</param>
        protected override void Dispose( bool disposing )
        {
            // The collection is only released, not disposed.
            if ( null != this.colors )
                this.colors = null;

            if ( null != this.font )
            {
                this.font.Dispose();
                this.font = null;
            }

            base.Dispose( disposing );
        }
        #endregion Dispose	
        
        #region OnDrawItem

        /// <summary>
		/// Called when an item is being drawn.
		/// </summary>
		/// <param name="e">DrawItemEventArgs object that will be used in drawing item</param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{

            // Drawing is skipped on an empty list, and e.Index is only used when there are items.
            if ( this.Items.Count > 0 )
            {
                DrawMode mode = DrawMode;
                if ( mode == DrawMode.Normal )
                {
                    base.OnDrawItem( e );
                }
                else if ( mode == DrawMode.OwnerDrawFixed )
                {
                    e.DrawBackground();
                    bool selected = ( ( e.State & DrawItemState.Selected ) == DrawItemState.Selected );

                    if ( selected )
                    {
                        // The highlight fill covers the background drawn above it when the item is
                        // selected.
                        e.Graphics.FillRectangle( SystemBrushes.Highlight , e.Bounds );
                    }
                    // The swatch is a 21x9 box placed 2 pixels in from the item's top-left corner;
                    // the name starts 4 pixels right of it, 27 pixels from the item's left edge.
                    Rectangle rect = new Rectangle( 0, 0, 21, 9 );
                    rect.Offset( e.Bounds.X + 2, e.Bounds.Y + 2 );
                    // A new SolidBrush is created for each item drawn and is not disposed here.
                    e.Graphics.FillRectangle(
                        new SolidBrush( (Color)this.Items[e.Index] ),
                        rect );
                    e.Graphics.DrawRectangle( Pens.Black, rect );

                    if ( selected )
                    {
                        e.Graphics.DrawString( ((Color)this.Items[e.Index]).Name, this.font, Brushes.White, rect.Right + 4, e.Bounds.Top );
                    }
                    else
                    {
                        e.Graphics.DrawString( ((Color)this.Items[e.Index]).Name, this.font, Brushes.Black, rect.Right + 4, e.Bounds.Top );
                    }

                    base.OnDrawItem( e );
                }
            }
		}
		#endregion //OnDrawItem

		#region ColorStyle
		/// <summary>
		/// Get or set the ColorStle
		/// </summary>
		public ColorStyle ColorStyle
		{
			get
			{
				return colorStyle;
			}
			set
			{
				if ( value != colorStyle )
				{
					colorStyle = value;

					// Changing the style rebuilds the collection and the items, and SelectedIndex
					// is lost when Items is cleared.
					this.colors = null;

					if ( this.colorStyle == ColorStyle.WebColors )
					{
						this.colors = new WebColorsCollection();
					}
					else
					{
						this.colors = new SystemColorsCollection();
					}

					this.Items.Clear();

					foreach ( Color color in this.colors )
					{
						this.Items.Add( color );
					}
				}
			}
		}
		#endregion //ColorStyle

		#region Items

		/// <summary>
		/// Specifies the items of thie control.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		new public ObjectCollection Items
		{
			get
			{
				return base.Items;
			}
		}
		#endregion //Items

		#region Color

		/// <summary>
		/// Specifies the selected color.
		/// </summary>
		public Color Color
		{
			get
			{
				// White is returned when nothing is selected.
				if ( this.SelectedIndex != -1 )
				{
					return this.colors[ this.SelectedIndex ];
				}
				return Color.White;
			}
			set
			{
				// Colors are matched by Name, so an unnamed ARGB value matches no entry and the
				// selection is left as it was.
				for ( int i = 0; i < this.colors.Count; i++ )
				{
					if ( this.colors[i].Name == value.Name )
					{
						this.SelectedIndex = i;
						return;
					}
				}
			}
		}
		#endregion //Color
	}
	#endregion //ColorListBox Class

	#region ColorPickerEditor Class
	/// <summary>
	/// Displays an editor for editing colors.
	/// </summary>
	/// <remarks>
	/// <para class="body">ColorPickerEditors derive from the <see cref="EditorWithTextAndDropDownBase"/> and are used in <see cref="UltraGrid"/> cells, <see cref="UltraToolbarsManager"/> buttons and the <see cref="UltraWinEditors"/> namespace.</para>
	/// </remarks>
    public class ColorPickerEditor : EditorWithTextAndDropDownBase, IEmbeddableTextBoxListener
	{
		#region Private Vars

		private Color defaultColor;
		private TabbedColorPicker tabbedColorPicker;

		#region LastKnownGoodDisplayColor

		/// <summary>
		/// Written only in edit mode, so display calls outside editing do not change the fallback
		/// color for invalid text.
		/// </summary>
		private Color LastKnownGoodDisplayColor
		{
			get
			{
				return this.lastKnownGoodDisplayColor;
			}
			set
			{
				if ( this.IsInEditMode )
				{
					this.lastKnownGoodDisplayColor = value;
				}
			}
		}
		#endregion //LastKnownGoodDisplayColor

		#region DefaultDisplayColor
		private readonly Color defaultDisplayColor = SystemColors.Control;
		#endregion //DefaultDisplayColor

		#region LastKnownGoodDisplayColor
		private Color lastKnownGoodDisplayColor = SystemColors.Control;
		#endregion //LastKnownGoodDisplayColor

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="defaultOwner">Defines the default editor owner with the bit flags.</param>
		public ColorPickerEditor( EmbeddableEditorOwnerBase defaultOwner )
			: base( defaultOwner )
		{

			// Both constructors start DefaultColor at the system control color, which
			// ShouldSerializeDefaultColor treats as the default.
			this.defaultColor = defaultDisplayColor;
		}

        /// <summary>
        /// Initializes a new ColorPickerEditor object.
        /// </summary>
		public ColorPickerEditor( )
		{
			this.defaultColor = defaultDisplayColor;
		}
		#endregion Constructor	

		#region protected members
		
		#region TabbedColorPicker

		/// <summary>
		/// Returns the tabbed color picker control used internally by the color picker editor.
		/// </summary>
		protected TabbedColorPicker TabbedColorPicker
		{
			get
			{
				if ( null == this.tabbedColorPicker )
				{
					// Created on first use and then reused; the handler and the back-reference are
					// attached only once.
					this.tabbedColorPicker = new TabbedColorPicker( );

					// Hook up the MouseUp event for the colors on the picker
					//
					this.tabbedColorPicker.MouseUpOnColor += new MouseEventHandler( this.tabbedColorPicker_MouseUpOnColor );

					// Set the color picker as the custom color picker's color picker editor. We need that to
					// be able to raise ColorPicker's ColorPickerButtonClick event.
					//
					this.tabbedColorPicker.CustomColorBox.ColorPickerEditor = this;
				}

				return this.tabbedColorPicker;
			}
		}

		private void tabbedColorPicker_MouseUpOnColor( object sender, MouseEventArgs e )
		{
			// Assumes an element is being edited, because closing needs its control.
			DropDownManager.CloseDropDown( this.ElementBeingEdited.Control );
		}
		#endregion // TabbedColorPicker

		#region OnDispose

		/// <summary>
		/// Overriden. Disposes of this control.
		/// </summary>
		protected override void OnDispose( )
		{
			// Dispose of the tabbed color clicker if need be.
			//
			if ( null != this.tabbedColorPicker )
			{
				this.tabbedColorPicker.Dispose( );
				this.tabbedColorPicker = null;
			}

			base.OnDispose( );
		}
		#endregion // OnDispose

		#region GetElementDisplayColor

		internal Color GetElementDisplayColor(EmbeddableUIElementBase element)
		{
			object valueObject = null;

            // The element is used before any null check on the else branch, so a null element
            // throws.
            if ( null != element && element == this.ElementBeingEdited)
				valueObject = this.EditorValue;
			else
				valueObject = element.Owner.GetValue(element.OwnerContext);

			// nullText is read but not used in this method.
			string nullText = string.Empty;
			element.Owner.GetNullText(element.OwnerContext, out nullText);

			Color color = this.DefaultColor;

			// no value in cell
			if (null == valueObject || valueObject is DBNull)
			{
				return this.DefaultColor;
			}

			// convert to color
			if (valueObject.GetType() == typeof( Color ) )
			{
				color = (Color) valueObject;
			}
			else if (valueObject.GetType() == typeof( string ) )
			{
				try
				{
					// Text that cannot be parsed shows the last color that parsed, so the swatch
					// does not blank out while the user is partway through typing.
					if (CanConvertColorFromString((string)valueObject))
					{
						color = ColorFromString((string)valueObject, this.DefaultColor);
					}
					else
					{
						// Revert to the last known good display color.
						color = this.LastKnownGoodDisplayColor;
					}
				}
				catch
				{
					// Any exception during conversion shows DefaultColor.
					return this.DefaultColor;
				}
			}

			// Types other than Color and string skip conversion and display DefaultColor.
			this.LastKnownGoodDisplayColor = color;
			
			return color;
		}
		#endregion //GetElementDisplayColor

		#region GetElementText
		
		/// <summary>
		/// Get's the element's displayed text.
		/// </summary>
        /// <param name="element">The element who's text is being retrieved.</param>
        /// <param name="ignorePasswordChar">Specifies whether the returned text should not have the password char applied.</param>
		/// <returns>The string to display in the element.</returns>
        protected internal override string GetElementText(EmbeddableUIElementBase element, bool ignorePasswordChar)
		{
			// Cast before the element null check below, so a null element throws here.
			EditorWithText editorWithText = element.Editor as EditorWithText;

			if (editorWithText == null)
				return string.Empty;

			object valueObject = null;

			if (null != element && element == this.ElementBeingEdited)
				valueObject = this.EditorValue;
			else
				valueObject = element.Owner.GetValue(element.OwnerContext);

			string nullText = string.Empty;
			element.Owner.GetNullText(element.OwnerContext, out nullText);

			// Null and DBNull show the owner's null text.
			if (null == valueObject || valueObject is DBNull)
				return nullText;

			string textString = string.Empty;

			// Types other than Color and string produce an empty string.
			if (valueObject.GetType() == typeof( Color ) )
            {
				textString = EmbeddableColorPickerUIElement.GetColorName((Color) valueObject );
            }
			else if (valueObject.GetType() == typeof( string ) )
				textString = (string)valueObject;

			if (textString == null)
				return nullText;

			// Applied the passwordChar if appropriate
			if ( ignorePasswordChar == false &&
				( ApplyPasswordChar( element, ref textString ) == false ) )
			{
				// Apply character casing
				ApplyCharacterCasing( element, ref textString );
			}

			// Apply character casing if requested
			else if (ignorePasswordChar == true)
				ApplyCharacterCasing( element, ref textString );

			return textString;
        }
        #endregion //GetElementText
        
        #region ShouldCommitControlToDropValue

        /// <summary>
        /// Property that dictates whether to set the ControlToDrop.Value to this.Value when the edit area is dropped down. The default is true. You may want to change this behavior for editors that have a ControlToDrop that is shared among multiple editors.
        /// </summary>
        protected override bool ShouldCommitControlToDropValue
        {
            get
            {
                return true;
            }
        }
        #endregion //ShouldCommitControlToDropValue
        
        #region CreateEmbeddableUIElement
        /// <summary>
        /// Method that returns the embeddable UIElement that will be used by this editor within the specified element and context. If this member returns null then the editor will use the default EmbeddableUIElement, except for the CheckEditor, where the embeddable UIElement is required and must be definedthrough the override of this member.
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        /// <param name="owner">The editor owner for the embeddable UIElement being created.</param>
        /// <param name="ownerContext">The context object identifier for the embeddable UIElement being created.</param>
        /// <param name="includeEditElements">True if this element should reserve area for the Edit elements such as spinner and drop-down buttons. (should be false for read only blocks as these don't have Edit Elements).</param>
        /// <param name="reserveSpaceForEditElements">If 'includeEditElements' is true, then this flag indicates if the editor should render these elements when it's in non-edit mode.</param>
        /// <param name="drawOuterBorders">Indicates if the outer borders should be drawn.</param>
        /// <param name="isToolTip">Indicates if the element is being used as the basis for a ToolTip.</param>
        protected override EditorWithTextAndDropDownUIElementBase CreateEmbeddableUIElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip  )
        {
            return new EmbeddableColorPickerUIElement( parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
        }
		#endregion //CreateEmbeddableUIElement	
        
        #region InitControlToDropValue
        /// <summary>
        /// Forces the control to drop down to be synchronized with the embeddable editor's when it's value changes (for example color picker).. Must be overridden in the derived classes. Called immediately after the drop down is initialized (<see cref="InitDropDown"/>).
        /// </summary>
        protected override void InitControlToDropValue()
        {
			// Called after the drop-down is initialized, so the picker opens on the current color.
			this.TabbedColorPicker.Color = this.Color;
        }
        
        #endregion //InitControlToDropValue

        #region GetEmbeddableElementType

        /// <summary>
        /// In derived classes should override this member to return the appropriate subclass of EmbeddableUIElementBase.
        /// </summary>
        /// <returns></returns>
        public override System.Type GetEmbeddableElementType()
        {
            return typeof( EmbeddableColorPickerUIElement );
        }
        #endregion //GetEmbeddableElementType
        
		#endregion protected members

		#region public members

		#region CustomColors

		/// <summary>
		/// Specifies the color values of the custom colors in the custom colors grid.
		/// </summary>
		public CustomColor[] CustomColors
		{
			get
			{
				return this.TabbedColorPicker.CustomColors;
			}
			set
			{
				this.TabbedColorPicker.CustomColors = value;
			}
		}
		#endregion CustomColors
		
		#region DefaultColor

		/// <summary>
		/// The default color
		/// </summary>
		public Color DefaultColor
		{
			get
			{
				return this.defaultColor;
			}
			set
			{
				this.defaultColor = value;
			}
		}
		#endregion //DefaultColor

		#region Color

		/// <summary>
		/// Current Color. Setting this to null, sets this value to the DefaultColor.
		/// </summary>
		public Color Color
		{
			get
			{
				Color color = this.DefaultColor;

				// A null Value gives DefaultColor; a value the ColorConverter cannot handle, or
				// that throws while converting, also leaves DefaultColor.
				if (this.Value != null)
					if ( this.Value.GetType() == typeof( Color ) )
					{
						color = (Color)this.Value;
					}
					else
					{
						try
						{
							ColorConverter converter = new ColorConverter();
							if (converter.CanConvertFrom(this.Value.GetType()))
								color = (Color)converter.ConvertFrom(this.Value);
						}
						catch(Exception e)
						{
							global::Act.Shared.Diagnostics.Trace.WriteLine(e, global::Act.Shared.Diagnostics.TraceCategory.Controls, System.Diagnostics.TraceLevel.Info);
						}
				}

				return color;
			}
			set
			{
				this.Value = value;
			}
		}
		#endregion //Color
		#endregion public members

		#region protected members

		#region Value
		/// <summary>
		/// Editor value.
		/// </summary>
		public override object Value
		{
			get
			{
				// Valid only in edit mode; otherwise this throws.
				if ( !this.IsInEditMode )
					throw new ArgumentException( SR.GetString( "LE_ArgumentException_15" ) );

				if (!this.IsValid)
					throw new Exception( SR.GetString( "LE_Exception_140" ) );

                // Reading the value re-parses the text box and writes the result back into
                // EditorValue, so this getter has a side effect.
                if (this.EditorValue != null)
                    // Also convert the translate the data value using the CDB mechanism.
					this.EditorValue = this.ValueToDataValue( this.ColorFromTextBox, typeof( Color ), this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );


				return this.EditorValue;
			}
			set
			{
				if ( !this.IsInEditMode )
					throw new ArgumentException( SR.GetString( "LE_ArgumentException_15" ) );

				// The text box is updated without a change event so setting the value does not
				// fire a change again.
				this.EditorValue = value;

				if (value != null)
				{
					string textString;
                    if ( value.GetType() == typeof( Color ) )
                        textString = EmbeddableColorPickerUIElement.GetColorName((Color) value );
					else if ( value is string )
						textString = EmbeddableColorPickerUIElement.GetColorName(ColorFromString((string) value, this.DefaultColor));
					else
						textString = EmbeddableColorPickerUIElement.GetColorName(this.DefaultColor);

					this.TextBox.SetTextWithoutFiringValueChangedEvent( textString );
				}
				else
					this.TextBox.SetTextWithoutFiringValueChangedEvent( string.Empty );
			}
		}
		#endregion //Value		

        #region CanRenderType

        /// <summary>
        /// Method that dictates whether this editor can render the specified type.
        /// </summary>
        /// <param name="type">The type that this editor is being considered for.</param>
        /// <returns>True if this editor can render the spcecified type, false otherwise.</returns>
        /// <remarks>This method is used in determining the most appropriate editor to display<br />
        /// for a given type. This method will return true for the standard .NET scalar types<br />
        /// as well as the System.Drawing.Color structure and the System.String class.</remarks>
        public override bool CanRenderType(Type type)
        {
            if ((Type)null != type)
            {
                // Numeric types are accepted as well as Color and string, and so is any type whose
                // converter converts to decimal.
                if (
                    typeof(decimal) == type ||
                    typeof(int) == type ||
                    typeof(long) == type ||
                    typeof(float) == type ||
                    typeof(double) == type ||
                    typeof(Color) == type ||
                    typeof(string) == type
                    )
                    return true;

                TypeConverter converter = TypeDescriptor.GetConverter(type);

                // See if the converter can convert the type to a numeric type

                if (
                    converter != null &&
                    converter.CanConvertTo(typeof(decimal))
                    )
                    return true;

                return false;
            }

            return false;
        }
        #endregion //CanRenderType

        #region CanEditType
		
		/// <summary>
		/// Method that dictates whether this editor can edit the specified type.
		/// </summary>
		/// <param name="type">The type that this editor is being considered for.</param>
		/// <returns>True if this editor can edit the spcecified type, false otherwise.</returns>
		/// <remarks>This method is used in determining the most appropriate editor to display
		/// for a given type. This method will return true for the standard .NET scalar types
		/// as well as the System.Drawing.Color structure and the System.String class.</remarks>
		public override bool CanEditType(Type type)
		{
			if ((Type)null != type)
			{
				if (
					typeof(decimal) == type ||
					typeof(int) == type ||
					typeof(long) == type ||
					typeof(float) == type ||
					typeof(double) == type ||
					typeof(Color) == type ||
					typeof(string) == type
					)
					return true;

				TypeConverter converter = TypeDescriptor.GetConverter(type);

				// See if the converter can convert the type to a numeric type

				if (
					converter != null &&
					converter.CanConvertTo(typeof( decimal ))
					)
					return true;

				return false;
			}

			return false;
		}
		#endregion //CanEditType

        #region ControlToDrop

        /// <summary>
        /// Overridden. See base class for details.
        /// </summary>
        protected override Control ControlToDrop
        {
            get
            {
                return this.TabbedColorPicker;
            }
        }
        #endregion //ControlToDrop

        #region ControlToDropValue
        /// <summary>
        /// Overridden. See base class for details.
        /// </summary>
        protected override object ControlToDropValue
        {
            get
            {
                return this.TabbedColorPicker.Color;
            }
        }
        #endregion //ControlToDropValue
		#endregion protected members

		#region Operator Handling

		/// <summary>
        /// Allows Editor to preprocess keys (such as arrow keys) when in EditMode. Typically the editor will return true for keys that it's interested in processing otherwise false.
        /// </summary>
        /// <param name="keyData">Keys value to check</param>
        /// <returns>True, if the editor wants to process this key, false otherwise</returns>
        /// <remarks>
        ///      <para class="body">WARNING: be careful when overriding this method as you risk possible overflows by blocking processing to the edit element. So if for example the Up Arrow key is pushed three times, only the first Up Arrow is sent to the editor and the other two are still sent to the edit element which would result in the cell changing rows three times.</para>
        /// </remarks>
        public override bool IsInputKey(Keys keyData)
        {
			// Outside a drop-down every key is claimed; inside one, the picker decides.
			if (this.IsDroppedDown)
				return this.TabbedColorPicker.InternalIsInputKey( keyData );
			else
				return true;
        }
		#endregion //Operator Handling	
        
        #region ColorFromTextBox

        private Color ColorFromTextBox
        {
            get
            {
                return ColorFromString(this.TextBox.Text, this.DefaultColor);
            }
        }
		#endregion //ColorFromTextBox

		#region Interface Members

		#region KeyDown
		/// <summary>
		/// KeyDown event.
		/// </summary>
		/// <param name="e"></param>
		public void OnKeyDown(KeyEventArgs e)
		{
		}

		#endregion //KeyDown

		#region KeyPress
		/// <summary>
		/// KeyPress event.
		/// </summary>
		/// <param name="e"></param>
		public void OnKeyPress(KeyPressEventArgs e)
		{
			// Cancel TextBox entry when already dropped-down
			if ( this.IsDroppedDown )
			{
				// Marking the key handled keeps the text box from changing while the picker is
				// open.
				e.Handled = true;
				return;
			}

			// Re-laying out the children lets the swatch follow the text as the user types.
			if ( null != this.ElementBeingEdited )
				this.ElementBeingEdited.DirtyChildElements();
		}
		#endregion //KeyPress

		#endregion //Interface Members
        
		#region HELPER METHODS

        #region CanConvertColorFromString
        /// <summary>
		/// Determines if a string can be converted to a Color
		/// </summary>
		/// <param name="text">Text to convert</param>
		/// <returns>True if it can be converted</returns>
		public static bool CanConvertColorFromString(string text)
		{
			try
			{
				// Null or empty text is not convertible.
				if ( null == text || 0 == text.Length )
					return false;

				//handle named hex colors
				if ( IsHexString(text) )
					return true;
				else
				{
					TypeConverter colorConverter = TypeDescriptor.GetConverter(typeof( Color ));
					// The result is discarded; the call only tests whether the text parses, and a
					// failure shows up as an exception.
					colorConverter.ConvertFromString(text);
				}
			}
			catch
			{
				return false;
			}

			return true;
		}
        #endregion //CanConvertColorFromString

        #region ColorFromString

        /// <summary>
		/// Converts a string to a Color. If the string could not be converted,
		/// then the original color is returned.
		/// </summary>
		/// <param name="text">String to be converted to color</param>
        /// <param name="original">The original color.</param>
		/// <returns>The converted Color value.</returns>
		public static Color ColorFromString(string text, Color original)
		{
			Color color = original;

			try
			{
				// Empty text gives Color.Empty rather than original.
				if ( null == text || 0 == text.Length )
					return Color.Empty;

				//handle named hex colors
				if ( IsHexString(text) )
				{
					// Hex is checked before names, so text made only of hex digits, such as "bad",
					// is always read as hex and never as a color name.
					color = HexToColor(text);
					return color;
				}
				else
				{
					TypeConverter colorConverter = TypeDescriptor.GetConverter(typeof( Color ));
					color = (Color)colorConverter.ConvertFromString(text);
				}
			}
			catch
			{
				color = original;
			}

			return color;
		}
        #endregion //ColorFromString
        
        #region IsHexString

        // if each char is in the ranges 0-9, a-f or A-F
        // then it's a hex string
        internal static bool IsHexString(string hex)
		{
			for (int i = 0; i < hex.Length; i++)
			{
                // Uri.IsHexDigit always uses the invariant culture.
                    if ( Uri.IsHexDigit( hex[i] ) )
                        continue;
				else
					return false;
			}
			return true;
		}		
        #endregion //IsHexString
        
        #region HexToColor

        /// <summary>
        /// Each pair of digits fills the next channel in order; "FF8000" gives 255,128,0, read as
        /// red, green and blue with full alpha. With 8 digits the first pair is alpha.
        /// </summary>
        internal static Color HexToColor(string hex)
		{
			// Channels that are never filled stay 255.
			int[] values = new int[] {0xFF,0xFF,0xFF,0xFF};//initialized to be white, for alpha being 255

			int valueIndex = 0;
            // An odd length reads past the end of the string, and more than 8 digits overruns the
            // array, so callers must pass 2, 4, 6 or 8 digits.
            for( int i = 0; i < hex.Length; i += 2 )
			{
				values[ valueIndex ] = HexCharToInt( hex[ i + 1 ] ) + HexCharToInt( hex[ i ] ) * 16;
				valueIndex++;
			}

            if ( hex.Length == 8 )// 3 * 2 = 6 for (RGB) and 1 * 2 = 2 (Alpha)
				return Color.FromArgb( values[0], values[1], values[2], values[3] );
			else
				return Color.FromArgb( values[0], values[1], values[2] );
			
		}	
        #endregion //HexToColor
        
        #region HexCharToInt

        private static int HexCharToInt(char hexChar)
		{
            char c = Char.ToUpper( hexChar, System.Globalization.CultureInfo.InvariantCulture );

            try
            {
                // Digits 0 to 9 return here; letters throw, get traced, and fall through to the
                // switch.
                return Int32.Parse( c.ToString() );
            }
            catch(Exception ex)
            {
				global::Act.Shared.Diagnostics.Trace.WriteLine(ex, global::Act.Shared.Diagnostics.TraceCategory.Controls, System.Diagnostics.TraceLevel.Info);
            }

            switch (c)
            {
                case 'A': return 10;
                case 'B': return 11;
                case 'C': return 12;
                case 'D': return 13;
                case 'E': return 14;
                case 'F': return 15;
            }
            
				// Non-hex characters map to -1.
				return -1;
		}	
        #endregion //HexCharToInt

		#endregion //HELPER METHODS	
        
        #region DefaultColor

        /// <summary>
        /// Determines if the DefaultColor property should be persisted.
        /// </summary>
        /// <returns>True if the DefaultColor property should be persisted.</returns>
        public bool ShouldSerializeDefaultColor()
        {
            return !this.defaultDisplayColor.Equals(this.DefaultColor);
        }

		/// <summary>
		/// Restores the DefaultColor property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDefaultColor()
		{
			this.DefaultColor = this.defaultDisplayColor;
		}
		#endregion //DefaultColor

        #region Color
		/// <summary>
        /// Determines if the Color property should be persisted.
        /// </summary>
        /// <returns>True if the Color property should be persisted.</returns>
        public bool ShouldSerializeColor()
        {
            // Color reads Value, which throws when the editor is not in edit mode.
            if ( !this.IsInEditMode )
                return false;

            return !this.defaultDisplayColor.Equals(this.Color);
        }

		/// <summary>
		/// Restores the Color property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetColor()
		{
			// Uses the Color setter, which needs edit mode.
			this.Color = this.defaultDisplayColor;
			// We need to dirty the main element as well in case this
			// editor is being used in a client application in
			// dropdown style mode
			if ( this.ElementBeingEdited != null )
				this.ElementBeingEdited.DirtyChildElements();
		}
		#endregion //Color
	}
	#endregion // ColorPickerEditor Class
}
