using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win
{
	/// <summary>
	/// UIElement for an EditorWithMask.
	/// </summary>
	public class EditorWithMaskEmbeddableUIElement : EmbeddableUIElementBase
	{
		private MaskInfo							maskInfo = null;

		private MaskedEditUIElement					maskEditElement;

        private EditorWithMaskSpinButtonUIElement maskSpinElement;

		private bool								inPositionChildElements = false;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parentElement">The parent element.</param>
		/// <param name="owner">The owner for this element.</param>
		/// <param name="editor">The editor associated with this element.</param>
		/// <param name="ownerContext">The context within the owner.</param>
		/// <param name="includeEditElements">Whether to include the edit elements.</param>
		/// <param name="reserveSpaceForEditElements">Whether to reserve space for the edit elements.</param>
		/// <param name="drawOuterBorders">Whether to draw outer borders.</param>
		/// <param name="isToolTip">Is this element part of a tooltip.</param>
		public EditorWithMaskEmbeddableUIElement( UIElement parentElement,
			EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext,
			bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip )
			: base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
		}

		internal void InitParent(UIElement parent)
		{
			this.parentElement = parent;
		}
		internal EditorWithMask MaskedEdit
		{
			get
			{
				return (EditorWithMask)this.Editor;
			}
		}

		internal UltraWinMaskedEdit.EditInfo EditInfo
		{
			get
			{
				// Edit state exists only while this element is the one the editor is editing.
				// Every other element sharing the editor gets null.
				if ( this == this.MaskedEdit.MaskedEditElementBeingEdited )
					return this.MaskedEdit.EditInfo;

				return null;
			}
		}

		/// <summary>
		/// Returns the MaskInfo for the UIElement.
		/// </summary>
		internal UltraWinMaskedEdit.MaskInfo MaskInfo
		{
			// Created lazily: OnBeforeDraw runs SyncOwnerInfo, which builds maskInfo when it is
			// null.
			get
			{
				if ( this.maskInfo == null )
					this.OnBeforeDraw();

				return this.maskInfo;
			}
		}

		/// <summary>
		/// Returns the Display Style for the UIElement.
		/// </summary>
		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				EmbeddableEditorOwnerBase owner = this.Owner;
				object ownerContext = this.OwnerContext;

				if ( owner != null )
				{
					EmbeddableElementDisplayStyle style = owner.GetDisplayStyle( ownerContext );

					return style;
				}
				return EmbeddableElementDisplayStyle.Standard;
			}
		}

		internal bool DrawAsActive
		{
			get
			{
				EmbeddableEditorBase editor = this.Editor;
				if ( editor == null )
					return false;

				// The Standard style never draws an active state.
				if ( EmbeddableElementDisplayStyle.Standard != this.DisplayStyle )
				{
					bool drawasactive = false;

					// True and False from the owner are final. Only the default value falls
					// through to hot tracking, which checks whether the mouse is over the
					// outermost embeddable element.
					DefaultableBoolean db = Owner.DrawAsActive( OwnerContext );
					if ( DefaultableBoolean.True == db )
					{
						drawasactive = true;
					}
					else if ( DefaultableBoolean.False == db )
					{
						drawasactive = false;
					}
					else if ( Owner.IsHotTrackingEnabled( OwnerContext ) )
					{
						UIElement ue = this.GetAncestor( editor.GetEmbeddableElementType() );

						if ( ue == null )
							ue = this;
						
						if ( ue is EmbeddableUIElementBase )
						{
							if ( ((EmbeddableUIElementBase)ue).IsMouseOverElement )
								drawasactive = true;
						}
						else
						{
							// For an ancestor that does not track the mouse itself, the screen
							// cursor is converted to the control's client coordinates and tested
							// against the clip rect.
							Point p = Control.MousePosition;

							Control ctrl = Owner.GetControl( OwnerContext );

							if ( ctrl != null && !ctrl.IsDisposed )
							{
								p = ctrl.PointToClient( p );

								if ( ue.ClipRect.Contains( p ) )
									drawasactive = true;
							}
						}
					}

					return drawasactive;
				}
				else
					return false;
			}
		}

		internal void GetImageSize( Image img, out Size imageSize )
		{
			// set passed-on reference
			if ( Owner.GetSizeOfImages( OwnerContext, out imageSize ) )
				return; // if we got non-zero dimensions back from control

			// we use default size depending on how tall our control is
			if ( img.Height <= ( this.RectInsideBorders.Height - 2 ) )
			{
				int width = Math.Min( img.Width, (this.RectInsideBorders.Width - 2) );

				imageSize = new Size( width, img.Height );
			}
			else
			{
				// Taller images are scaled to the available height while keeping their aspect
				// ratio. For example, a 64x32 image with an inner height of 20 gives a ratio of 2
				// and becomes 36x18.
				float fRatio = (float)img.Width / (float)img.Height;

				imageSize = new Size( (int)( ( this.RectInsideBorders.Height - 2 ) * fRatio ), this.RectInsideBorders.Height - 2 );
			}
		}

		internal void GetImageAlignment( out HAlign horz, out VAlign vert )
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.ImageHAlign |
				AppearancePropFlags.ImageVAlign;

			this.InitAppearance( ref appData, ref requestedProps );

            // Unset alignments default to left and middle.
            if ( appData.ImageHAlign == HAlign.Default )
                horz = HAlign.Left;
			else 
                horz = appData.ImageHAlign;

			if ( appData.ImageVAlign == VAlign.Default )
				vert = VAlign.Middle;
			else
				vert = appData.ImageVAlign;
		}

		internal Image GetImage()
		{
			// first get the appearance for the button
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.Image;

			this.InitAppearance( ref appData, ref requestedProps );

			// An Image object is used directly. Any other value is resolved through the owner's
			// image list, and a null owner yields no image.
			if ( true == appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
			{
				if ( appData.Image is Image )
					return (Image)appData.Image;
				else
				{
					if ( Owner == null )
						return null;

					// now get the imagelist used by the control (if there is one)
					ImageList imageList = Owner.GetImageList( OwnerContext );

					return appData.GetImage( imageList );
				}
			}

			return null;
		}

        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            // A null type, or a type that EditorWithMask is or derives from, returns the editor
            // itself. All other types fall to the base lookup.
            if ( type == null || typeof(EditorWithMask) == type || typeof(EditorWithMask).IsSubclassOf( type ) )
            {
                if ( null != this.MaskedEdit )
                    return this.MaskedEdit;
            }

            return base.GetContext (type, checkParentElementContexts);
        }

		/// <summary>
		/// Returns the 'highest level' embeddable element.
		/// </summary>
		/// <remarks>
		/// <p class="body">For normal, non-embeddable embeddable elements, this is the <b>ParentEmbeddableElement</b>, but for embeddable elements that are part of a composite embeddable element (like a spin editor), this property will return the ParentEditorElement for the single highest element in the embeddable element hierarchy.</p>
		/// </remarks>
		internal EmbeddableUIElementBase HighestLevelEmbeddableElement
		{
			get
			{
				EmbeddableUIElementBase element = null;
				
				element = this.GetAncestor( this.Editor.GetEmbeddableElementType() ) as EmbeddableUIElementBase;

				return element;
			}
		}

		/// <summary>
		/// Initializes the ApperanceData structure with the applicable properties.
		/// </summary>
		/// <param name="appData">APpearanceData structure to initialize.</param>
		/// <param name="requestedProps">Flags indicating which properties to initialize.</param>
		protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			if ( this.IsToolTip )
			{
				// Tooltips always use the system info colours. Their flags are cleared so that
				// ResolveAppearance cannot override them, and alpha is dropped as well.
				if ( AppearancePropFlags.BackColor == ( AppearancePropFlags.BackColor & requestedProps ) )
					appData.BackColor = SystemColors.Info;

				if ( AppearancePropFlags.ForeColor == ( AppearancePropFlags.ForeColor & requestedProps ) )
					appData.ForeColor = SystemColors.InfoText;

				requestedProps &= ~AppearancePropFlags.ForeColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
				requestedProps &= ~AppearancePropFlags.AlphaLevel;
			}

			// The hotTracking is determined via DrawAsActive so
			// cache the display style for use during the resolve.
			//
			EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

			this.MaskedEdit.ResolveAppearance( ref appData, ref requestedProps, this );

			// The Office XP and 2003 styles force their own border colour after the resolve.
			if (  EmbeddableElementDisplayStyle.OfficeXP == displayStyle ||
				EmbeddableElementDisplayStyle.Office2003 == displayStyle )
			{
                if (displayStyle == EmbeddableElementDisplayStyle.OfficeXP)
				    appData.BorderColor = Shared.XPItemColor.HighlightBorder;
                else
				    appData.BorderColor = Office2003Colors.ToolBorder;

				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		/// <summary>
		/// Positions the edit and image elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Set before OnBeforeDraw so that SyncOwnerInfo, reached from here, skips dirtying the
			// child elements it is currently laying out. The finally block clears it even when
			// layout throws.
			this.inPositionChildElements = true;

			try
			{
				this.OnBeforeDraw();

				if ( this.maskEditElement == null )
					this.maskEditElement = new MaskedEditUIElement( this );

				// save the area available to the elements.
				Rectangle	availableArea = this.Rect;

				EmbeddableEditorBase	editor		= this.MaskedEdit;
				EmbeddableEditorOwnerBase	owner		= this.Owner;
				object						ownerContext = this.OwnerContext;
				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				// Standard uses the real borders. The Office styles reserve a fixed frame instead:
				// 2 pixels per side for Office2000 and 1 pixel per side for XP and 2003.
				if ( EmbeddableElementDisplayStyle.Standard == displayStyle )
					availableArea = this.RectInsideBorders;
				else if ( EmbeddableElementDisplayStyle.Office2000 == displayStyle )
					availableArea.Inflate( -2, -2 );
				else if (  EmbeddableElementDisplayStyle.OfficeXP == displayStyle ||
					EmbeddableElementDisplayStyle.Office2003 == displayStyle )
					availableArea.Inflate( -1, -1 );

				// Children are rebuilt on every layout, so the mask element has to be re-added
				// each time.
				this.ChildElements.Clear();

				// position the mask element within the available area
				this.maskEditElement.Rect = availableArea;

				// add the mask child element
				this.ChildElements.Add( this.maskEditElement );

				// When space is reserved but edit elements are not included, the text area still
				// shrinks, but no spin element is created or added.
				if ( ( this.IncludeEditElements || this.ReserveSpaceForEditElements ) &&
					(SpinButtonDisplayStyle.OnLeft == this.MaskedEdit.SpinButtonDisplayStyle || SpinButtonDisplayStyle.OnRight == this.MaskedEdit.SpinButtonDisplayStyle))
				{
                    if (this.maskSpinElement == null && this.IncludeEditElements)
                        this.maskSpinElement = new EditorWithMaskSpinButtonUIElement(this);

                    Rectangle rSpinHolder = availableArea;
                    // The spin column is as wide as a system vertical scroll bar. For example, at
                    // 17 pixels and an area width of 100, the text keeps 83 pixels.
                    rSpinHolder.Width = SystemInformation.VerticalScrollBarWidth;

                    if (SpinButtonDisplayStyle.OnRight == this.MaskedEdit.SpinButtonDisplayStyle)
                    {
                        rSpinHolder.X = availableArea.Right - rSpinHolder.Width;
                        availableArea.Width -= rSpinHolder.Width;
                    }
                    else
                    {
                        availableArea.Width -= rSpinHolder.Width;
                        availableArea.X += rSpinHolder.Width;
                    }

                    this.maskEditElement.Rect = availableArea;

                    if (this.maskSpinElement != null && this.IncludeEditElements)
                    {
                        this.maskSpinElement.Rect = rSpinHolder;
                        this.ChildElements.Add(this.maskSpinElement);
                    }
                }
                else
                {
                    // The spin element is kept for reuse, but its rect is emptied so that it takes
                    // no space.
                    if (this.maskSpinElement != null)
                        this.maskSpinElement.Rect = Rectangle.Empty;
                }
				

				// calculate image's position
				Image img = this.GetImage();

				if ( img == null )
					return; // nothing else to do

				HAlign ha;
				VAlign va;

				this.GetImageAlignment( out ha, out va );
			
				// if this is an in-place editor and it is in drop-down or basic edit mode
				// we will not display the image
				EmbeddableUIElementBase ueb = this.GetAncestor( this.Editor.GetEmbeddableElementType() ) as EmbeddableUIElementBase;

				// A centred image is not shown while this element's editor is in edit mode.
				if ( ha == HAlign.Center &&
					this.Editor.IsInEditMode &&
					this.Editor.ElementBeingEdited == ueb )
					return;

				// create a child element for the image
				ImageUIElement imageChildElement = new ImageUIElement( this, img );

				// by default try to create new images that are
				// the same size as the original one based on the space
				Size imageSize = Size.Empty;

				this.GetImageSize( img, out imageSize );
			
				// set image's position based on alignments
				Rectangle imgRect = new Rectangle( maskEditElement.RectInsideBorders.Left,
					maskEditElement.RectInsideBorders.Top,
					imageSize.Width, 
					imageSize.Height );

				// set horizontal position
                DrawUtility.AdjustHAlign(ha, ref imgRect, maskEditElement.RectInsideBorders);

				// set vertical position
                DrawUtility.AdjustVAlign(va, ref imgRect, maskEditElement.RectInsideBorders);

                // The image is nudged 1 pixel inward. The text area then gives up the image width
                // plus 3 pixels: 1 for the nudge and 1 for the gap on each side. For example, a
                // 16-wide image takes 19 pixels from the text area.
                if (HAlign.Left == ha)
                {
                    imgRect.Offset(1, 0);
                    maskEditElement.Rect = new Rectangle(imgRect.Right + 1, maskEditElement.Rect.Top, maskEditElement.Rect.Width - (imgRect.Width + 3), maskEditElement.Rect.Height);
                }
                else if (HAlign.Right == ha)
                {
                    imgRect.Offset(-1, 0);
                    maskEditElement.Rect = new Rectangle(maskEditElement.Rect.Left, maskEditElement.Rect.Top, maskEditElement.Rect.Width - (imgRect.Width + 3), maskEditElement.Rect.Height);
                }

				// get the image transparency color
				Color imageTransparency = Owner.GetImageTransparentColor(OwnerContext);

				// set the transparent color if we got a"normal" color back
				if ( imageTransparency != Color.Transparent )
				{
					// A single map turns the owner's transparent colour into real transparency
					// when the image is drawn.
					imageChildElement.ColorMaps = new System.Drawing.Imaging.ColorMap[] {
																						     new System.Drawing.Imaging.ColorMap()};
					imageChildElement.ColorMaps[0].NewColor = Color.Transparent;
					imageChildElement.ColorMaps[0].OldColor = imageTransparency;
				}
					
				imageChildElement.Rect = imgRect;

                this.ChildElements.Add(imageChildElement);
            }
			finally
			{
				this.inPositionChildElements = false;
			}
		}

		/// <summary>
		/// Indicates whether the text fits within the masked edit element.
		/// </summary>
		public override bool IsDataFullyVisible
		{
			get {
				// This measures the owner's value, or the editor's current value while this
				// element is being edited, using the resolved font or else the control font.
				MaskedEditUIElement maskedEdit = this.GetDescendant( typeof( MaskedEditUIElement ) ) as MaskedEditUIElement;

				if ( null == maskedEdit )
					return false;

				Control ctrl = Owner.GetControl( OwnerContext );
				if( ctrl == null )
					return false;

				AppearanceData appData = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
				InitAppearance( ref appData, ref requestedProps );

				string txt = string.Empty;
				EmbeddableUIElementBase ueb = (EmbeddableUIElementBase) this.GetAncestor( Editor.GetEmbeddableElementType() );
				if( ueb != null )
				{
					if (Editor.ElementBeingEdited == ueb)
						txt = Editor.DataValueToText(Editor.Value, Owner, OwnerContext);
					else
						txt = Editor.DataValueToText(Owner.GetValue (OwnerContext), Owner, OwnerContext);
				}
				Graphics g = ctrl.CreateGraphics();
				Font f = appData.CreateFont( ctrl.Font );
				Size s= System.Drawing.Size.Empty;
				if ( f != null )
					s = g.MeasureString( txt, f ).ToSize() ;
				else
					s = g.MeasureString( txt, ctrl.Font ).ToSize() ;
				Size padding = System.Drawing.Size.Empty;

				// Owner padding is subtracted from the measured size before it is compared with
				// the text area.
				if (Owner.GetPadding (OwnerContext, out padding))
				{
					s.Width -= padding.Width;
					s.Height -= padding.Height;
				}

				// We need to dispose of the created font
				if ( f != null )
					f.Dispose();

				// We need to dispose of the Graphics object
				g.Dispose();

				Rectangle rte = maskedEdit.RectInsideBorders;
				// The text counts as fully visible only when it fits in both width and height.
				if ( s.Width > rte.Width )
					return false;
				if ( s.Height > rte.Height )
					return false;
			
				return true;
			}
		}

		/// <summary>
		/// Determines if the mask/formatting information is the same
		/// as what was saved in the MaskInfo instance since the mask
		/// or formatting information can change outside of our control.
		/// </summary>
		/// <returns>True if the masking and formatting properties have not been changed.</returns>
		internal bool IsSameMaskData()
		{
			// With no MaskInfo yet there is nothing to compare, so the answer is "changed", which
			// forces creation.
			if ( this.maskInfo == null )
				return false;

			MaskMode outputMode;
			MaskMode inputMode;
			MaskMode promptMode ;
			string inputMask = null;

			// get the data type and compare it to the old one
			Type dataType =  this.Owner.GetDataType( this.OwnerContext );

            if (dataType != this.MaskInfo.DataType)
                return false;
			
			this.Owner.GetMaskInfo( this.OwnerContext, out inputMask, out inputMode, out outputMode, out promptMode );

			// now check the mask and mask mode
			string newFormat;
			IFormatProvider newFormatProvider;
			this.Owner.GetFormatInfo( this.OwnerContext, out newFormat, out newFormatProvider );

			// Format providers are compared by reference, so an equal but distinct provider
			// instance counts as a change.
			if (!Object.ReferenceEquals(newFormatProvider, this.MaskInfo.FormatProvider))
				return false;

			// A null mask and an empty mask are treated as the same.
			if ( string.Compare( inputMask != null ? inputMask : "", this.MaskInfo.InputMask != null ? this.MaskInfo.InputMask : "", false, System.Globalization.CultureInfo.CurrentCulture ) != 0 )
				return false;

			return true;
		}

		/// <summary>
		/// Sets the masking/formatting information by querying the control and updates the mask info appropriately.
		/// </summary>
		internal void SyncOwnerInfo()
		{
			// When the mask data changed, the MaskInfo is rebuilt from scratch. Otherwise the
			// existing one is checked and reinitialized in place.
			if ( !this.IsSameMaskData() )
			{
				// refresh the data 
				
				// If we're setting the mask info and this operation recursed to this same method
				// we don't need to dirty/refresh the child elements.
				//
				if ( !this.inPositionChildElements )
					DirtyChildElements( false );
				
				object value = null;

				try
				{
					MaskInfo mi = this.maskInfo;

					// The value being edited is captured before the MaskInfo is replaced, so an
					// edit in progress survives a mask or format change.
					if ( null != mi && mi.IsBeingEdited )
					{
						try
						{
							value = MaskedEdit.Value;
						}
						catch(Exception)
						{
                            // When Value cannot be produced, the raw text with prompts and
                            // literals is used instead. An empty result becomes null so that
                            // nothing is restored.
                            value = MaskedEdit.GetText( MaskMode.IncludeBoth );

                            if (null != value && value is string && ((string)value).Length <= 0)
                                value = null;
						}
					}
				}
				catch( Exception ex )
				{
					Act.Shared.Diagnostics.Trace.WriteLine( ex, Act.Shared.Diagnostics.TraceCategory.General, System.Diagnostics.TraceLevel.Info );
				}

				// The new MaskInfo is created before the value is put back, because EditInfo.Value
				// applies the value against the current mask.
				this.maskInfo = new MaskInfo( MaskedEdit, Owner, OwnerContext );

				try
				{
					// We need to keep the value through the syncing until
					// we actually reset it based on the input refreshed.
					//
					if ( null != value )
						this.EditInfo.Value = value;
				}
				catch(Exception ex)
				{
					Act.Shared.Diagnostics.Trace.WriteLine( ex, Act.Shared.Diagnostics.TraceCategory.General, System.Diagnostics.TraceLevel.Info );
				}
			}
			else
			{
				MaskMode outputMode;
				MaskMode inputMode;
				MaskMode promptMode ;

				Type dataType =  this.Owner.GetDataType( this.OwnerContext );

				// Here the owner's settings are validated before MaskInfo.Initialize. A null or
				// unsupported data type, or a mask mode outside MaskMode, throws.
				if ( null == dataType )
					throw new Exception( SR.GetString("LE_Exception_56") );

                if (!EditorWithMask.SupportsDataType(dataType))
                    throw new Exception(SR.GetString("LE_Exception_57"));

                // check the modes
                string inputMask = null; 
				this.Owner.GetMaskInfo( this.OwnerContext, out inputMask, out inputMode,out outputMode, out promptMode );

				if ( !Enum.IsDefined( typeof(MaskMode), inputMode ) )
					throw new InvalidEnumArgumentException( SR.GetString("LE_ArgumentException_58"), (int)inputMode, typeof(MaskMode) );

				if ( !Enum.IsDefined( typeof(MaskMode), promptMode ) )
					throw new InvalidEnumArgumentException( SR.GetString("LE_ArgumentException_59"), (int)promptMode, typeof(MaskMode) );

				if ( !Enum.IsDefined( typeof(MaskMode), outputMode ) )
					throw new InvalidEnumArgumentException( SR.GetString("LE_ArgumentException_60"), (int)outputMode, typeof(MaskMode) );

				// now check the mask format
				string newFormat;
				IFormatProvider newFormatProvider;
				this.Owner.GetFormatInfo( this.OwnerContext, out newFormat, out newFormatProvider );

				
				if ( null == this.maskInfo )
				{
					this.maskInfo = new MaskInfo( MaskedEdit, Owner, OwnerContext );

					this.maskInfo.Initialize( Owner, OwnerContext,
						outputMode, promptMode, inputMode, dataType,
						newFormat );
				}
					// otherwise, let's just reinitialize the MaskInfo item
				else
				{
					// Only a change in display mode alters the rendered text, so only that change
					// dirties the children.
					if ( outputMode != this.maskInfo.DisplayMode && !this.inPositionChildElements )
						DirtyChildElements( false );

					this.maskInfo.Initialize( Owner, OwnerContext,
						outputMode, promptMode, inputMode, dataType,
						newFormat );
				}
			}

            // After syncing, the displayed value is refreshed from the owner unless an edit is in
            // progress or the owner is in design mode. Children are dirtied only when the refresh
            // reports a change and layout is not running.
            if (this.maskInfo != null && !this.maskInfo.IsBeingEdited &&
                !this.maskInfo.DesignMode && this.maskInfo.InternalRefreshValue() && !this.inPositionChildElements)
				DirtyChildElements( false );
		}

		/// <summary>
		/// Notifies the element that it is about to recalculate its rect and position its child elements.
		/// </summary>
		protected override void OnBeforeDraw()
		{
			this.SyncOwnerInfo();
		}

		/// <summary>
		/// Called after the element has drawn itself and its child elements.
		/// </summary>
		/// <param name="defaultDrawParams">The draw parameters used to draw the element.</param>
        protected override void OnAfterDraw(ref UIElementDrawParams defaultDrawParams)
		{
			// Post-draw work is forwarded only while this element is being edited.
			if (this.EditInfo != null)
				this.EditInfo.OnAfterDraw(ref defaultDrawParams);
		}

		/// <summary>
		/// Called when the mouse is double clicked within the element
		/// </summary>
		/// <param name="adjustableArea">Indicates whether the double click was on an adjustable (resizable) area</param>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			// determine whether the mouse is over a button or spin element
			bool buttonElement = false;
			
			// The double click is marked as a button click when the element under the mouse is, or
			// sits inside, a spin button or button.
			if ( this.MaskInfo != null && this.MaskInfo.Owner != null)
			{
				// get the position of the mouse
				Control control = this.MaskInfo.Owner.GetControl( this.MaskInfo.OwnerContext );

				if ( control != null && false == control.IsDisposed )
				{
					Point p = control.PointToClient( Control.MousePosition );

					// get the element at the mouse position
					UIElement element = this.ElementFromPoint( p );

					// detemrine if it or one of it's parents is a instance of the
					// SpinButtonUIElement or ButtonUIElementBase
					SpinButtonUIElement	spinElement		= element != null ? (SpinButtonUIElement)element.GetAncestor( typeof( SpinButtonUIElement ) ) : null;
					ButtonUIElementBase buttonElementBase = element != null ? (ButtonUIElementBase)element.GetAncestor( typeof( ButtonUIElementBase ) ) : null;

					if ( spinElement != null || buttonElementBase != null)
						buttonElement = true;
				}
			}

			EmbeddableUIElementBase ueb = (EmbeddableUIElementBase)this.GetAncestor( this.Editor.GetEmbeddableElementType() );

            // The event is raised only when an embeddable ancestor of the editor's element type
            // exists.
            if (null != ueb)
                RaiseDoubleClickEvent(this, buttonElement);
		}

        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
            // If the owner is in design mode, let the base handle it.
            //
            if (null != this.Owner && this.Owner.DesignMode)
            {
                return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);
            }

			// determine whether the mouse is over a button or spin element
			bool buttonElement = false;
			
			Point p = new Point( e.X, e.Y );

			// get the element at the mouse position
			UIElement element = this.ElementFromPoint( p );

			// detemrine if it or one of it's parents is a instance of the
			// SpinButtonUIElement or ButtonUIElementBase
			SpinButtonUIElement	spinElement		= element != null ? (SpinButtonUIElement)element.GetAncestor( typeof( SpinButtonUIElement ) ) : null;
			ButtonUIElementBase buttonElementBase = element != null ? (ButtonUIElementBase)element.GetAncestor( typeof( ButtonUIElementBase ) ) : null;

			if ( spinElement != null || buttonElementBase != null)
				buttonElement = true;

			EmbeddableUIElementBase ueb = (EmbeddableUIElementBase)this.GetAncestor( this.Editor.GetEmbeddableElementType() );

            // The return value is true only when the ancestor handled the mouse-down event.
            // Otherwise the click continues to other handlers.
            if ( ueb != null && ueb.RaiseMouseDownEvent( ueb, e, buttonElement ) )
			{
                return true;
			}

            return false;
		}

		/// <summary>
		/// Called when the mouse enters the element
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();

			// Hot-tracked borders and colours depend on mouse position, so entering or leaving the
			// element forces a re-layout.
			this.DirtyChildElements();
		}

		/// <summary>
		/// Called when the mouse leaves the element
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();

			this.DirtyChildElements();
		}

		/// <summary>
		/// Called to draw the BackColor of the element
		/// </summary>
		/// <param name="drawParams">Provides information on how to draw</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// Only the outermost embeddable element paints the background, so nested elements do
			// not paint over it.
			if ( !Object.ReferenceEquals( this.HighestLevelEmbeddableElement, this ) )
				return;

			base.DrawBackColor( ref drawParams );
		}

		/// <summary>
		/// Called when the themes need to be used
		/// </summary>
		/// <param name="drawParams">Provides information on how to draw.</param>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			UltraControlBase ctrl = this.Control as UltraControlBase;
			if ( ctrl == null || !ctrl.SupportThemes )
				return false;

			// Themed drawing applies only to the outermost element, with outer borders on, in the
			// Standard style.
			if ( !Object.ReferenceEquals( this.HighestLevelEmbeddableElement, this ) )
				return false;

			if ( false == this.DrawOuterBorders )
				return false;

			if ( EmbeddableElementDisplayStyle.Standard != this.DisplayStyle )
				return false;

			ThemedEdit.EditState state = ThemedEdit.EditState.Normal;
			// Disabled is checked last, so it takes precedence over read-only.
			if (this.Owner.IsReadOnly( this.OwnerContext ))
				state = ThemedEdit.EditState.ReadOnly;
			if (this.Owner.IsEnabled (this.OwnerContext) == false)
				state = ThemedEdit.EditState.Disabled;

			return XPThemes.Edit.DrawEditArea( state, ref drawParams, this.Rect, drawParams.InvalidRect );
		}
		
		/// <summary>
		/// Returns the BorderStyle of the element. The EditorWithMask draws itself. 
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				EmbeddableEditorBase editor = this.Editor;
				if ( editor == null )
					return UIElementBorderStyle.None;

				// Borders are drawn only by the editor's own element type. Other element types
				// sharing this editor get none.
				if ( this.GetType() != editor.GetEmbeddableElementType() )
					return UIElementBorderStyle.None;

				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				UIElementBorderStyle style = UIElementBorderStyle.None;

				if (  EmbeddableElementDisplayStyle.Standard == displayStyle )
				{
					// get the border style to use
					if ( !this.Owner.GetBorderStyle( this.OwnerContext, out style))
						style = UIElementBorderStyle.None;
				}
                else if (EmbeddableElementDisplayStyle.Office2000 == displayStyle || EmbeddableElementDisplayStyle.OfficeXP == displayStyle || EmbeddableElementDisplayStyle.Office2003 == displayStyle)
				{
					// In the Office styles a border appears only while the element is drawn as
					// active: inset for Office2000 and solid for the others.
					if ( this.DrawAsActive )
                        style = (EmbeddableElementDisplayStyle.Office2000 == displayStyle ? UIElementBorderStyle.Inset : UIElementBorderStyle.Solid);
				}

				return style;
			}
		}
	}
}
