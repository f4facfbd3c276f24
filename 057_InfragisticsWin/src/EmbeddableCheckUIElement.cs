#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using System.Drawing.Imaging;

#endregion // Using directives



namespace Infragistics.Win
{
    #region EmbeddableCheckUIElement Class
    /// <summary>
    /// EmbeddableCheckUIElement derived from the EmbeddableUIElementBase is tneth main container used for displaying the check portion of the CheckEditor.
    /// </summary>
    public class EmbeddableCheckUIElement : EmbeddableUIElementBase
    {
        #region Private Member Variables

        /// <summary>
        /// Child elements are created lazily and kept across layouts; only the one matching the
        /// current Style is added to ChildElements.
        /// </summary>
        private CheckEditorCheckBoxUIElement checkElement = null;
        private CheckEditorImageAndTextButtonUIElement stateButtonElement = null;
        private CustomToggleButton customButtonElement = null;

        #endregion Private Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the EmbeddableCheckUIElement class.
        /// </summary>
        /// <param name="parentElement">The reference to the parent UIElement.</param>
        /// <param name="owner">The editor owner for this or its parent element.</param>
        /// <param name="editor">The editor associated with this element.</param>
        /// <param name="ownerContext">The list of ownerContext for this element and its siblings.</param>
        /// <param name="includeEditElements">True if this element should reserve area for the Edit elements such as spinner and drop-down buttons. (should be false for read only blocks as these don't have Edit Elements).</param>
        /// <param name="reserveSpaceForEditElements">If 'includeEditElements' is true, then this flag indicates if the editor should render these elements when it's in non-edit mode.</param>
        /// <param name="drawOuterBorders">Indicates if the outer borders should be drawn.</param>
        /// <param name="isToolTip">Indicates if the element is being used as the basis for a ToolTip.</param>
        /// <remarks>If any of the parent value 'includeEdit' parameters are false, then it should be false for its child elements.</remarks>
        public EmbeddableCheckUIElement( UIElement parentElement, EmbeddableEditorOwnerBase owner,
            EmbeddableEditorBase editor, object ownerContext,
            bool includeEditElements, bool reserveSpaceForEditElements,
            bool drawOuterBorders, bool isToolTip )
            : base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements,
                       drawOuterBorders, isToolTip )
        {
        }		

		#endregion //Constructor	
        
        #region DrawFocus

        /// <summary>
        /// Member that derived classes can override to draw the focus rectangle
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams structure.</param>
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
            System.Drawing.Rectangle focusRect = new Rectangle();

            // Each style gets its own focus rectangle: the text area for a check box, the inset
            // inner area for a button, and the full inner area for a custom button.
            if ( this.CheckEditor.Style == EditCheckStyle.Check )
            {
                // focus rect for a check box style is
                // the atext rectangle
                focusRect = this.checkElement.TextArea;
            }
            else if ( this.CheckEditor.Style == EditCheckStyle.Button )
            {
                // Inflating by -3 shrinks each side by 3 pixels, so a 40x20 inner rectangle
                // becomes 34x14 and the focus rectangle sits inside the button face.
                focusRect = this.RectInsideBorders;

                // by default the inflate value is 4 pixels
                // in all directions. 
                focusRect.Inflate( -3, -3 );
            }
            else // custom
            {
                focusRect = this.RectInsideBorders;
            }

            drawParams.DrawFocusRectangle( focusRect );
        }

        /// <summary>
        /// Member that derived classes can override to dictate if the focus rectangle be drawn by default by the EmbeddableUIElementBase. Return true to allow the focus rectangle to be drawn by default, otherwise return false to let the derived class handle it. This member defaultly returns the Editor.Focused state value.
        /// </summary>
        protected override bool DrawsFocusRect
        {
            get
            {
                // The focus rectangle is drawn only while the editor holds focus.
                return this.Editor.Focused;
            }
        }
        #endregion //DrawFocus

        #region InitAppearance

        /// <summary>
        /// Initialize appearance
        /// </summary>
        /// <param name="appearance">Object to initialize</param>
        /// <param name="requestedProps">Which props are actually required</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // The editor's appearance is resolved first; the owner overlays it afterwards so owner
            // settings take precedence.
            this.CheckEditor.ResolveAppearance( ref appearance, ref requestedProps, this.IsHotTracking );

            // Owner needs to overlay over editor since default editor
            // appearance might come from LeveRelatedObjecst.Editor
            if ( this.Owner != null )
                this.Owner.ResolveAppearance( this.OwnerContext, ref appearance, ref requestedProps );
        }
        #endregion //InitAppearance
        
        #region PositionChildElements

        /// <summary>
        /// Override PositionChildElements
        /// </summary>
        protected override void PositionChildElements()
        {

			// remove all child elements.  
			this.ChildElements.Clear();
			// Defaults to horizontal when there is no owner.
			bool vertical = false;

			if ( this.Owner != null )
				vertical = this.Owner.IsVertical( this.OwnerContext );

            // A style that matches none of these cases adds no children, and the text lookup below
            // then finds no text element.
            switch ( this.CheckEditor.Style )
            {
                case EditCheckStyle.Check :
                    this.PositionCheckElements( vertical );
                    break;

                case EditCheckStyle.Button :
                    this.PositionStateButtonElements( vertical );
                    break;

                case EditCheckStyle.Custom:
                    this.PositionCustomElements(vertical);
                    break;

            }

            // Get the image element and assign it the transparent color
            ImageUIElementBase imageElement = this.GetDescendant( typeof( ImageUIElementBase ) ) as ImageUIElementBase;
            // This dereferences Owner without a null check, unlike the vertical lookup above, so
            // layout requires an owner.
            Color transparentColor = this.Owner.GetImageTransparentColor( this.OwnerContext );
            ApplyTransparentColor( transparentColor, ref imageElement );

            // The elements we have just added may not be placed correctly.
            this.VerifyChildElements(true);

            // Once the element has been added to the child elements, we can retrieve the text element
            TextUIElementBase uiText = this.GetDescendant(typeof(TextUIElementBase)) as TextUIElementBase;
            // We don't want to set the HotKeyPrefix on a LookupEditor check-type column since it is overriding the UIElement
            if (uiText.GetType() != typeof(ImageAndTextUIElement.ImageAndTextDependentTextUIElement))
            {
                // Applied after VerifyChildElements because the text element exists only once the
                // children have been positioned.
                bool showHotkeyPrefix = this.Owner.ShowHotkeyPrefix(this.OwnerContext);
                uiText.HotkeyPrefix = showHotkeyPrefix ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
            }
        }

        /// <summary>
        /// Lays out the check-box style: one child filling the area inside the borders, with state,
        /// text and image taken from the owner and editor.
        /// </summary>
        private void PositionCheckElements( bool vertical )
        {
            if ( null == this.checkElement )
            {
                this.checkElement = new CheckEditorCheckBoxUIElement( this );
            }

            this.checkElement.Rect = this.RectInsideBorders;
            // A read-only owner makes the check box read-only, so clicks cannot change the value
            // it shows.
            this.checkElement.ReadOnly = this.Owner.IsReadOnly( this.OwnerContext );
            // The container paints the background, so the child skips it to avoid painting over
            // it.
            this.checkElement.DrawsBackColor = false;
            
            this.checkElement.ThreeState = this.CheckEditor.ThreeState;
            // State comes from the owner value unless this element is the one being edited; see
            // GetOwnerCheckState.
            this.checkElement.CheckState = this.GetOwnerCheckState();
            
            this.checkElement.CheckAlign = this.CheckEditor.CheckAlign;

            this.checkElement.Text = this.CheckEditor.Text;

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRender;

			// The image is resolved from the owner alone, so an owner-level image is used even
			// when the editor appearance has none.
			this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref flags );

            // Make sure to set the image fromn the editor owner
            this.checkElement.Image = (Image)appearance.Image;

            this.checkElement.ImageAlign = this.ResolveImageAlignment(appearance);

            this.ChildElements.Add( this.checkElement );
				
		}

        /// <summary>
        /// Maps the separate horizontal and vertical image alignments onto one ContentAlignment;
        /// unset or unknown values fall back to Left and Middle, for example Center with no
        /// vertical value gives MiddleCenter.
        /// </summary>
        private System.Drawing.ContentAlignment ResolveImageAlignment(AppearanceData appearance)
        {
            switch (appearance.ImageHAlign)
            {
                case HAlign.Center:
                    switch (appearance.ImageVAlign)
                    {
                        case VAlign.Top:
                            {
                                return System.Drawing.ContentAlignment.TopCenter;
                            }
                        case VAlign.Bottom:
                            {
                                return System.Drawing.ContentAlignment.BottomCenter;
                            }
                        case VAlign.Middle:
                        default:
                            {
                                return System.Drawing.ContentAlignment.MiddleCenter;
                            }
                    }

                case HAlign.Right:
                    switch (appearance.ImageVAlign)
                    {
                        case VAlign.Top:
                            {
                                return System.Drawing.ContentAlignment.TopRight;
                            }
                        case VAlign.Bottom:
                            {
                                return System.Drawing.ContentAlignment.BottomRight;
                            }
                        case VAlign.Middle:
                        default:
                            {
                                return System.Drawing.ContentAlignment.MiddleRight;
                            }
                    }

                case HAlign.Left:
                default:
                    switch (appearance.ImageVAlign)
                    {
                        case VAlign.Top:
                            {
                                return System.Drawing.ContentAlignment.TopLeft;
                            }
                        case VAlign.Bottom:
                            {
                                return System.Drawing.ContentAlignment.BottomLeft;
                            }
                        case VAlign.Middle:
                        default:
                            {
                                return System.Drawing.ContentAlignment.MiddleLeft;
                            }
                    }
            }
        }
		
		/// <summary>
		/// Uses the cached editor state while this element is being edited.
		/// </summary>
		internal CheckState GetOwnerCheckState()
		{
			return this.GetOwnerCheckState(false);
		}

        /// <summary>
        /// The owner value is used unless this element is being edited in a writable owner, or
        /// forceGetFromOwner is set; otherwise the editor's live state is returned.
        /// </summary>
        internal CheckState GetOwnerCheckState(bool forceGetFromOwner)
        {
			if (this.CheckEditor.ElementBeingEdited != this || this.Owner.IsReadOnly(this.OwnerContext) || forceGetFromOwner)
			{
				object ownerValue = this.Owner.GetValue(this.OwnerContext);

				bool bitValue = false;

				// These three conversion steps run in sequence and each later one overwrites
				// bitValue, so the type converter result wins whenever it can convert to bool.
				if (ownerValue != null)
				{
					if (typeof( string ) == ownerValue.GetType())
					{
						TypeConverter c = TypeDescriptor.GetConverter(typeof(bool));

						// BooleanConverter throws on text other than true or false, ignoring case,
						// so a string value such as "yes" makes this method throw.
						bitValue = (bool)(c.ConvertFrom(ownerValue));
					}
				}

				if (ownerValue != null)
				{
					if (typeof( bool ) == ownerValue.GetType())
					{
						bitValue = (bool)( ownerValue );
					}
				}

				if (ownerValue != null)
				{
					TypeConverter typeConverter = TypeDescriptor.GetConverter(ownerValue.GetType());

					if (typeConverter != null)
					{
						if (typeConverter.CanConvertTo(typeof(bool)))
						{
							bitValue = (bool)(typeConverter.ConvertTo(ownerValue, typeof(bool)));
						}
					}
				}

				// Null or DBNull always reads as Indeterminate, even when ThreeState is false.
				if (null == ownerValue || DBNull.Value == ownerValue)
				{
					return CheckState.Indeterminate;
				}
				return bitValue ? CheckState.Checked : CheckState.Unchecked;
			}
			else
			{
				return this.CheckEditor.CheckState;
			}
		}

        internal CheckEditor CheckEditor
        {
            get
            {
                return this.Editor as CheckEditor;
            }
        }

        /// <summary>
        /// Lays out the button style as a toggle button whose appearance comes from InitAppearance,
        /// which resolves the editor first and the owner second.
        /// </summary>
        private void PositionStateButtonElements( bool vertical )
        {
            if ( null == this.stateButtonElement )
            {
                this.stateButtonElement = new CheckEditorImageAndTextButtonUIElement( this, UIElementButtonType.Toggle );
            }

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.AllRender;

            this.InitAppearance( ref appearance, ref flags );

            this.stateButtonElement.ThreeState = this.CheckEditor.ThreeState;
            this.stateButtonElement.CheckState = this.GetOwnerCheckState();
            this.stateButtonElement.UseDefaultAppearance = false;

            // Make sure to set the image fromn the editor owner
            this.stateButtonElement.Image = (Image)appearance.Image;

            this.stateButtonElement.Rect = this.RectInsideBorders;


            this.stateButtonElement.Text = this.CheckEditor.Text;

            this.stateButtonElement.Vertical = vertical;

            this.ChildElements.Add( this.stateButtonElement );
				
		}
		
        /// <summary>
        /// As with the other styles, CheckState is assigned here from the owner value, and
        /// OnBeforeDraw dirties the children when it changes.
        /// </summary>
        private void PositionCustomElements(bool vertical)
        {
            if (null == this.customButtonElement)
            {
                this.customButtonElement = new CustomToggleButton(this, UIElementButtonType.Toggle);
            }

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.AllRender;

            this.InitAppearance(ref appearance, ref flags);

            this.customButtonElement.ThreeState = this.CheckEditor.ThreeState;
            this.customButtonElement.CheckState = this.GetOwnerCheckState();
            this.customButtonElement.UseDefaultAppearance = false;

            // Make sure to set the image fromn the editor owner
            this.customButtonElement.Image = (Image)appearance.Image;

            this.customButtonElement.Rect = this.RectInsideBorders;

            this.customButtonElement.Text = this.CheckEditor.Text;

            this.customButtonElement.Vertical = vertical;
            // Turning off UseTextPlacement keeps the base button from placing the text itself.
            this.customButtonElement.UseTextPlacement = false;

            this.ChildElements.Add(this.customButtonElement);
        }

        // Added helper to apply the transparent color
        internal static void ApplyTransparentColor(Color transparentColor, ref ImageUIElementBase imageElement)
        {
            // Color.Transparent means no transparent color was set, so no color map is applied.
            if (transparentColor == Color.Transparent || imageElement == null)
                return;

            ColorMap[] colorMaps = new ColorMap[1];
            colorMaps[0] = new ColorMap();
            colorMaps[0].NewColor = Color.Transparent;
            colorMaps[0].OldColor = transparentColor;
            imageElement.ColorMaps = colorMaps;
        }
        #endregion // PositionChildElements
        
        #region GetMinimumSize

        /// <summary>
        /// Returns the minimum size requested by this element including its border and margins.
        /// </summary>
        /// <returns>A Size object that represents the minimum size for this element.</returns>
        public Size GetMinimumSize()
        {
            // Starting from an empty rectangle at the origin means the result also covers the span
            // from 0,0 to the children; a child at 5,5 with size 10x10 gives 15x15.
            Rectangle r = new Rectangle(0, 0, 0, 0);

            for (int i = 0; i < this.ChildElements.Count; i++)
                r = Rectangle.Union(r, this.ChildElements[i].Rect);

            return r.Size;
        }
        #endregion //GetMinimumSize

        #region OnDispose

        /// <summary>
        /// This method is called when the element is disposed
        /// </summary>
        protected override void OnDispose()
        {
            // Every cached child is disposed, including ones from styles that are not active,
            // because they are kept across style changes.
            if (null != this.checkElement)
            {
                this.checkElement.Dispose();
                this.checkElement = null;
            }

            if (null != this.stateButtonElement)
            {
                this.stateButtonElement.Dispose();
                this.stateButtonElement = null;
            }

            if (null != this.customButtonElement)
            {
                this.customButtonElement.Dispose();
                this.customButtonElement = null;
            }

            base.OnDispose();
        }
        #endregion //OnDispose

    	#region OnBeforeDraw
        /// <summary>
        /// Called before drawing the element, provides an opportunity for the element to verify/sync it's child elements based on the state of/appearance of the element.
        /// </summary>
        protected override void OnBeforeDraw()
        {
            // A re-layout is forced when no button child exists yet or when the child's state
            // differs from the owner, so changes to the bound value show on the next paint.
            ButtonUIElementBase descendant = this.GetDescendant( typeof( ButtonUIElementBase ) ) as ButtonUIElementBase;
            if ( descendant == null || (
                null != descendant ) && this.GetOwnerCheckState() != descendant.CheckState )
                this.DirtyChildElements(false);

            base.OnBeforeDraw();
        }
        #endregion OnBeforeDraw

    }
    #endregion //EmbeddableCheckUIElement Class
}
