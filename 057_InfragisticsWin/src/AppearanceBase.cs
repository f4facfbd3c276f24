using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;

namespace Infragistics.Win
{

    /// <summary>
    /// This appearance type is only for serialization. Appearance properties are setup using this appearance as the root appearance.
    /// </summary>
    /// <remarks>
    /// <p class="body">The appearance type is exposed as a property on the object (e.g. PromptAppearance). Once the property is set, additional properties can be set on the object. For WinControls such as the UltraDockManager, UltraCalendarInfo, etc, this implies that appearance based properties on the object must be referenced before they can be set. See the example below:
    /// <code>
    /// Infragistics.Win.UltraWinEditors.UltraEditor en = new Infragistics.Win.UltraWinEditors.UltraEditor();
    /// en.Appearance.BackColor = Color.Violet; //it would be wrong to swap the order of these two lines
    /// en.PromptAppearance.BackColor = Color.Aqua;
    ///</code>
    ///<code>
    ///'VB.NET
    ///Dim en as Infragistics.Win.UltraWinEditors.UltraEditor = new Infragistics.Win.UltraWinEditors.UltraEditor()
    ///<br/>
    ///en.Appearance.BackColor = Color.Violet 
    ///en.PromptAppearance.BackColor = Color.Aqua
    ///</code>
    /// </p>
    /// </remarks>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Editor(typeof(Design.AppearanceUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public abstract class AppearanceBase : KeyedSubObjectBase, ICloneable
    {
        #region Member Variables

        // This field is used to uniquely identify an appearance instance so that
        // the code that builds up the context menu data doesn't have to keep
        // references to actual appearances.
        //
        [EditorBrowsable(EditorBrowsableState.Never)]
		protected int internalIDValue = 0;

        /// <summary>
        /// Set through Holder. This class never reads it itself; the holder groups intrinsic and
        /// linked appearances.
        /// </summary>
        private AppearanceHolder holder = null;

        #endregion //Member Variables

        #region PROTECTED CTORS

        /// <summary>
        /// The id keeps its default of 0 unless one of the id-taking constructors is used.
        /// </summary>
        protected AppearanceBase()
        {
        }

        protected AppearanceBase( string key )
            : base( key )
        {
        }

        /// <summary>
        /// The id is stored as given. Uniqueness is not checked here, so the callers that build
        /// context-menu data must supply distinct values.
        /// </summary>
        protected AppearanceBase( string key, int id ) : base(key)
        {
			this.internalIDValue = id;
		}

        /// <summary>
        /// This overload leaves the key to the base class default.
        /// </summary>
        protected AppearanceBase( int id )
		{
			this.internalIDValue = id;
        }
        #endregion

        #region Infrastructure

        /// <summary>
        /// Gets or sets the appearance holder for intrinsic and linked appearances contained within it.
        /// </summary>
        internal AppearanceHolder Holder
		{ 
			get
			{
				return this.holder;
			}
			set
			{
				this.holder = value; 
			}
		}
		
		
		/// <summary>
		/// Maps an object to the Appearance it stands for. A LinkedAppearance maps to its root only
		/// when HasRootAppearance is true, otherwise to null. An Appearance maps to itself. Any
		/// other object, including null, also maps to null through the "as" cast.
		/// </summary>
		private static Appearance ExtractRootAppearance( object obj )
		{
			if ( obj is LinkedAppearance )
			{
				if ( ((LinkedAppearance)obj).HasRootAppearance )
					return ((LinkedAppearance)obj).RootAppearance;
			}
			else
				return obj as Appearance;

			// Reached only by a LinkedAppearance with no root. The null it returns makes Equals
			// fall back to reference identity.
			return null;
		}

        /// <summary>
        /// Returns true if the object is contained in the holder or is referencing an underlying appearance object
        /// in the holder.
        /// </summary>
        /// <param name="obj">Object to compare against.</param>
        /// <returns>True if they are equal.</returns>
		public override bool Equals(object obj)
		{
			// Reference identity comes first, so an object always equals itself even when it
			// resolves to no root.
			if ( (object)this == obj )
				return true;

			// This is not a null check on obj. A null obj resolves to a null root, and a null root
			// never compares equal below.
			Appearance thisRootAppearance = ExtractRootAppearance( this );
			Appearance compareToRootAppearance = ExtractRootAppearance( obj );

			// Two objects are equal when they resolve to the same root Appearance instance, so a
			// LinkedAppearance equals the Appearance it links to. Objects that resolve to no root,
			// such as LinkedAppearances without roots, equal only themselves.
			return null != (object)thisRootAppearance && (object)thisRootAppearance == (object)compareToRootAppearance;
		}

		/// <summary>
		/// Return base's hashcode for non-root appearance objects.
		/// Otherwise return root objects hashcode
		/// </summary>
		public override int GetHashCode()
		{
			// Equal objects must share a hash code. An object that resolves to a root therefore
			// hashes as that root does, which keeps a linked look and its root in the same
			// dictionary bucket.
			Appearance rootApp = ExtractRootAppearance( this );

			// The check against this stops recursion. For an Appearance the root is itself, and
			// calling rootApp.GetHashCode here would loop forever.
			if ( null != (object)rootApp && (object)rootApp != (object)this )
				return rootApp.GetHashCode();

			// A look without a root falls back to the base hash. Such objects equal only
			// themselves, so the base hash stays consistent with Equals.
			return base.GetHashCode ();
		}
        #endregion

        #region Key Property

        /// <summary>
        /// Gets or sets the value indicating the key name for the object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Key
        {
            // Overridden only to attach the Hidden attribute, so the designer does not write Key
            // into generated code. Behaviour is unchanged from the base.
            get
            {
                return base.Key;
            }
            set
            {
                base.Key = value;
            }
        }
        #endregion

		#region ICloneable Interface

        /// <summary>
        /// Creates a shallow copy of the object.
        /// </summary>
        /// <returns>An object that is a copy of the object.</returns>
		public abstract object Clone( );

		#endregion //ICloneable Interface

        #region Abstract Definitions

        #region BackColor
		/// <summary>
		/// Determines the background color of the object associated with the containing UI element (white by default).
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColor") ]
		public abstract System.Drawing.Color BackColor
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the BackColor property is not set to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeBackColor( )
        {
            // Color.Empty marks "not set", so a colour the user chose explicitly, even white or
            // black, is still written. The same rule holds for every colour below.
            return Color.Empty != this.BackColor;
        }

        /// <summary>
        /// Resets the BackColor property to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetBackColor( )
        {
            // Resetting to Empty rather than to a concrete colour lets the UI element pick its own
            // default when drawing.
            this.BackColor = Color.Empty;
        }
        #endregion

        #region BackColor2
		/// <summary>
		/// Determines the background color of an object that responds to the BackGradientStyle property.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColor2") ]
		public abstract System.Drawing.Color BackColor2
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the BackColor2 property is not set to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeBackColor2( )
        {
            return Color.Empty != this.BackColor2;
        }

        /// <summary>
        /// Resets the BackColor2 property to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetBackColor2( )
        {
            this.BackColor2 = Color.Empty;
        }
        #endregion

        #region BackColorDisabled
		/// <summary>
		/// BackColor of the object when it's disabled (light gray by default).
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColorDisabled") ]
		public abstract System.Drawing.Color BackColorDisabled
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the BackColorDisabled property is not set to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeBackColorDisabled( )
        {
            return Color.Empty != this.BackColorDisabled;
        }

        /// <summary>
        /// Resets the BackColorDisabled property to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetBackColorDisabled( )
        {
            this.BackColorDisabled = Color.Empty;
        }
        #endregion

        #region BackColorDisabled2
		/// <summary>
		/// Secondary background color of the object when disabled.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColorDisabled2") ]
		public abstract System.Drawing.Color BackColorDisabled2
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the BackColorDisabled2 property is not set to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeBackColorDisabled2( )
        {
            return Color.Empty != this.BackColorDisabled2;
        }

        /// <summary>
        /// Resets the BackColorDisabled2 property to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetBackColorDisabled2( )
        {
            this.BackColorDisabled2 = Color.Empty;
        }
        #endregion

        #region BackColorAlpha
		/// <summary>
		/// Determines the opacity that the element being drawn should be drawn with onto the background. Not supported by all UI elements.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColorAlpha") ]
		public abstract Alpha BackColorAlpha
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the BackColorAlpha property is not set to Alpha.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeBackColorAlpha( )
        {
            // Alpha.Default is the unset marker for every Alpha property in this class.
            // Serialisation writes any other value, and reset restores Default.
            return Alpha.Default != this.BackColorAlpha;
        }

        /// <summary>
        /// Resets the BackColorAlpha property to Alpha.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetBackColorAlpha( )
        {
            this.BackColorAlpha = Alpha.Default;
        }
        #endregion

        #region BackHatchStyle
		/// <summary>
		/// Determines the BackColor2 will be displayed behind an object (a solid brush by default).
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BackHatchStyle") ]
		[Editor( typeof(Infragistics.Win.Design.BackHatchStyleEditor), typeof(UITypeEditor) )]
		public abstract BackHatchStyle BackHatchStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the BackHatchStyle property is not set to BackHatchStyle.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeBackHatchStyle( )
        {
            // Writes the hatch style only when it differs from Default. Reset restores that same
            // value, so the pair stays consistent.
            return BackHatchStyle.Default != this.BackHatchStyle;
        }

        /// <summary>
        /// Resets the BackHatchStyle property to BackHatchStyle.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetBackHatchStyle( )
        {
			this.BackHatchStyle = BackHatchStyle.Default;
        }
        #endregion

        #region BackGradientAlignment
		/// <summary>
		/// Determines if BackColor displayed or BackColor2 will use.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BackGradientAlignment") ]
		public abstract GradientAlignment BackGradientAlignment
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the BackGradientAlignment property is not set to GradientAlignment.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeBackGradientAlignment( )
        {
            return GradientAlignment.Default != this.BackGradientAlignment;
        }

        /// <summary>
        /// Resets the BackGradientAlignment property to GradientAlignment.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetBackGradientAlignment( )
        {
			this.BackGradientAlignment = GradientAlignment.Default;
        }
        #endregion

        #region BackGradientStyle
		/// <summary>
		/// Determines the look of the gradient of the drawn back color (solid by default).
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BackGradientStyle") ]
		[Editor( typeof(Infragistics.Win.Design.GradientStyleEditor), typeof(UITypeEditor) )]
		public abstract GradientStyle BackGradientStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the BackGradientStyle property is not set to GradientStyle.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeBackGradientStyle( )
        {
            // Same rule as the hatch style: only a style other than Default is written out.
            return GradientStyle.Default != this.BackGradientStyle;
        }

        /// <summary>
        /// Resets the BackGradientStyle property to GradientStyle.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetBackGradientStyle( )
        {
			this.BackGradientStyle = GradientStyle.Default;
        }
        #endregion

        #region ForeColor
		/// <summary>
		/// Determines the foreground color used to draw text and image elements on the object associated with the containing UI element (black by default).
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ForeColor") ]
		public abstract System.Drawing.Color ForeColor
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the ForeColor property is not set to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeForeColor( )
        {
            // Uses the Empty-as-unset rule, so an explicit ForeColor is written even when it
            // matches the drawing default.
            return Color.Empty != this.ForeColor;
        }

        /// <summary>
        /// Resets the ForeColor property to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetForeColor( )
        {
            this.ForeColor = Color.Empty;
        }
        #endregion

        #region ForeColorDisabled
		/// <summary>
		/// Determines the foreground color used to draw text and image elements when the object is disabled (gray by default).
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ForeColorDisabled") ]
		public abstract System.Drawing.Color ForeColorDisabled
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the ForeColorDisabled property is not set to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeForeColorDisabled( )
        {
            return Color.Empty != this.ForeColorDisabled;
        }

        /// <summary>
        /// Resets the ForeColorDisabled property to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetForeColorDisabled( )
        {
            this.ForeColorDisabled = Color.Empty;
        }
        #endregion

        #region ForegroundAlpha
		/// <summary>
		/// Determines the opacity that the foreground elements in this UI element instance is drawn over the background.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ForegroundAlpha") ]
		public abstract Alpha ForegroundAlpha
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the ForegroundAlpha property is not set to Alpha.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeForegroundAlpha( )
        {
            return Alpha.Default != this.ForegroundAlpha;
        }

        /// <summary>
        /// Resets the ForegroundAlpha property to Alpha.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetForegroundAlpha( )
        {
			this.ForegroundAlpha = Alpha.Default;
        }
        #endregion

        #region BorderColor
		/// <summary>
		/// Specifies the color of the border drawn around the associated UI element (gray/Controlname by default).
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BorderColor") ]
		public abstract System.Drawing.Color BorderColor
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the BorderColor property is not set to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeBorderColor( )
        {
            return Color.Empty != this.BorderColor;
        }

        /// <summary>
        /// Resets the BorderColor property to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetBorderColor( )
        {
            this.BorderColor = Color.Empty;
        }
        #endregion

        #region BorderColor3DBase
		/// <summary>
		/// Determines the base color from which to calculate the 3D portions of the interface of a component (system color by default).
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BorderColor3DBase") ]
		public abstract System.Drawing.Color BorderColor3DBase
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the BorderColor3DBase property is not set to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeBorderColor3DBase( )
        {
            return Color.Empty != this.BorderColor3DBase;
        }

        /// <summary>
        /// Resets the BorderColor3DBase property to Color.Empty.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetBorderColor3DBase( )
        {
            this.BorderColor3DBase = Color.Empty;
        }
        #endregion

        #region BorderAlpha
		/// <summary>
		/// Determines the opacity that any borders drawn around this UI element instance is drawn over the background.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BorderAlpha") ]
		public abstract Alpha BorderAlpha
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the BorderAlpha property is not set to Alpha.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeBorderAlpha( )
        {
            return Alpha.Default != this.BorderAlpha;
        }

        /// <summary>
        /// Resets the BorderAlpha property to Alpha.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetBorderAlpha( )
        {
			this.BorderAlpha = Alpha.Default;
        }
        #endregion

        #region TextTrimming
		/// <summary>
		/// Determines how the text is trimmed.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_TextTrimming") ]
		public abstract TextTrimming TextTrimming
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the TextTrimming property is not set to TextTrimming.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeTextTrimming( )
        {
            return TextTrimming.Default != this.TextTrimming;
        }

        /// <summary>
        /// Resets the TextTrimming property to TextTrimming.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetTextTrimming( )
        {
			this.TextTrimming = TextTrimming.Default;
        }
        #endregion

        #region TextHAlign
		/// <summary>
		/// Determines the horizontal alignment of text drawn within a UI element ( determine by the UI element if Default).
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_TextHAlign") ]
		public abstract HAlign TextHAlign
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the TextHAlign property is not set to HAlign.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeTextHAlign( )
        {
            return HAlign.Default != this.TextHAlign;
        }

        /// <summary>
        /// Resets the TextHAlign property to HAlign.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetTextHAlign( )
        {
			this.TextHAlign = HAlign.Default;
        }
        #endregion

        #region TextVAlign
		/// <summary>
		/// Determines the vertical alignment of text drawn within a UI element ( determine by the UI element if Default).
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_TextVAlign") ]
		public abstract VAlign TextVAlign
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the TextVAlign property is not set to VAlign.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeTextVAlign( )
        {
            return VAlign.Default != this.TextVAlign;
        }

        /// <summary>
        /// Resets the TextVAlign property to VAlign.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetTextVAlign( )
        {
			this.TextVAlign = VAlign.Default;
        }
        #endregion

        #region ImageHAlign
		/// <summary>
		/// Determines the horizontal alignment of an image drawn within a UI element ( determine by the UI element if Default or Right).
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageHAlign") ]
		public abstract HAlign ImageHAlign
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the ImageHAlign property is not set to HAlign.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeImageHAlign( )
        {
            return HAlign.Default != this.ImageHAlign;
        }

        /// <summary>
        /// Resets the ImageHAlign property to HAlign.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetImageHAlign( )
        {
			this.ImageHAlign = HAlign.Default;
        }
        #endregion

        #region ImageVAlign
		/// <summary>
		/// Determines the vertical alignment of an image drawn within a UI element (determine by the UI element if Default, Default is usually Middle).
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageVAlign") ]
		public abstract VAlign ImageVAlign
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the ImageVAlign property is not set to VAlign.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeImageVAlign( )
        {
            return VAlign.Default != this.ImageVAlign;
        }

        /// <summary>
        /// Resets the ImageVAlign property to VAlign.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetImageVAlign( )
        {
			this.ImageVAlign = VAlign.Default;
        }
        #endregion

        #region FontData
        /// <summary>
        /// Encapsulates the font data to be applied to text on the instance element.
        /// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ LocalizedDescription("LD_AppearanceBase_P_FontData") ]
		public abstract FontData FontData
        {
            // This property is get-only. The Content visibility attribute makes the designer write
            // the members of the FontData object rather than assigning a new one. Its
            // ShouldSerialize and Reset methods are left to subclasses.
            get;
        }

        /// <summary>
        /// Determines if the FontData property needs to be serialized.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public abstract bool ShouldSerializeFontData( );

        /// <summary>
        /// Resets the value of the FontData property.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public abstract void ResetFontData( );
		#endregion

		#region Cursor
		/// <summary>
		/// Determines the cursor that should be used when the mouse cursor is in bounds of the object.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_Cursor") ]
		[ TypeConverter( typeof( Appearance.AppearanceCursorConverter ) ) ]
		public abstract System.Windows.Forms.Cursor Cursor
        {
            get;
            set;
        }

        /// <summary>
        /// Determines if the property has been set.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeCursor( )
        {
            // Null means no cursor set. Reset returns to null, so the element's own cursor is
            // used.
            return null != this.Cursor;
        }

        /// <summary>
        /// Resets the property value back to its factory default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetCursor( )
        {
            this.Cursor = null;
        }
		#endregion

		#region Image
		/// <summary>
		/// Determines the image property that is drawn in association with the containing UI element.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_Image") ]
		[TypeConverter( typeof( Appearance.AppearanceImageTypeConverter ) )]
		[Editor( typeof( Win.Design.AppearanceImageEditor ), typeof( UITypeEditor ) )]		
		public abstract object Image
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the Image property is set to a value that can be safely serialized.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeImage( )
        {
            // Unlike the other properties, this one is decided by serialisability rather than by a
            // set-versus-unset check. A non-null image whose value cannot be serialised is left
            // out of the designer output and not written.
            return Infragistics.Shared.Serialization.Utils.IsSafelySerializable( this.Image );
        }

        /// <summary>
        /// Resets the Image property to a null.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetImage( )
        {
            // Null clears both an image object and any other value kind held in this object-typed
            // property.
            this.Image = null;
        }
        #endregion

        #region GetImage
        /// <summary>
        /// Gets the image that is drawn in association to the containing UI element. Returns null if the Image property is not set. Handles the logic about the transparency depending on whether the transparent color is set to use the transparent index of the ImageList.
        /// </summary>
        public abstract System.Drawing.Image GetImage( ImageList imageList );
		#endregion

		#region ImageAlpha
		/// <summary>
		///  Determines the opacity that the image displayed on this UI element instance is drawn over the background.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageAlpha") ]
		public abstract Alpha ImageAlpha
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the ImageAlpha property is not set to Alpha.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeImageAlpha( )
        {
            return Alpha.Default != this.ImageAlpha;
        }

        /// <summary>
        /// Resets the ImageAlpha property to Alpha.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetImageAlpha( )
        {
			this.ImageAlpha = Alpha.Default;
        }
        #endregion

        #region ImageBackground
		/// <summary>
		/// An image drawn behind the border or button borders of the containing UI element. Note that a Bitmap created using Unlocked pixel formats will not be de-serialized correctly, use a locked pixel format instead.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackground") ]
		public abstract System.Drawing.Image ImageBackground
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the ImageBackground property is not set to a null.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeImageBackground( )
        {
            // Only a null check is made here, unlike the Image property. The summary above warns
            // that Bitmaps with unlocked pixel formats do not round-trip.
            return null != this.ImageBackground;
        }

        /// <summary>
        /// Resets the ImageBackground property to a null.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetImageBackground( )
        {
            this.ImageBackground = null;
        }
        #endregion

        #region ImageBackgroundAlpha
		/// <summary>
		/// Determines the opacity that the background image in this instance will be drawn onto the background.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundAlpha") ]
		public abstract Alpha ImageBackgroundAlpha
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the ImageBackgroundAlpha property is not set to Alpha.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeImageBackgroundAlpha( )
        {
            return Alpha.Default != this.ImageBackgroundAlpha;
        }

        /// <summary>
        /// Resets the ImageBackgroundAlpha property to Alpha.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetImageBackgroundAlpha( )
        {
			this.ImageBackgroundAlpha = Alpha.Default;
        }
        #endregion

        #region ImageBackgroundOrigin
		/// <summary>
		/// Determines where the background image is aligned in a UI element UI (UIElement rectangle by default).
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundOrigin") ]
		public abstract ImageBackgroundOrigin ImageBackgroundOrigin
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the ImageBackgroundOrigin property is not set to ImageBackgroundOrigin.Relative.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeImageBackgroundOrigin( )
        {
            // Relative is the unset value for this property, not a Default member. Serialise and
            // reset both use Relative, and the two must change together.
            return ImageBackgroundOrigin.Relative != this.ImageBackgroundOrigin;
        }

        /// <summary>
        /// Resets the ImageBackgroundOrigin property to ImageBackgroundOrigin.Relative.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetImageBackgroundOrigin( )
        {
			this.ImageBackgroundOrigin = ImageBackgroundOrigin.Relative;
        }
        #endregion

        #region ImageBackgroundStyle
		/// <summary>
		/// Determines how a UI element displays its background image.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundStyle") ]
		public abstract ImageBackgroundStyle ImageBackgroundStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the ImageBackgroundStyle property is not set to ImageBackgroundStyle.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeImageBackgroundStyle( )
        {
            return ImageBackgroundStyle.Default != this.ImageBackgroundStyle;
        }

        /// <summary>
        /// Resets the ImageBackgroundStyle property to ImageBackgroundStyle.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetImageBackgroundStyle( )
        {
			this.ImageBackgroundStyle = ImageBackgroundStyle.Default;
        }
        #endregion

        #region AlphaLevel
		/// <summary>
		/// Determines opacity that the element being drawn should be drawn with onto the background. Not supported by all UI elements. Values are translated between 1 and 255. The value 255 (or 100%) inidcates the color should be drawn opaque. The value 1 (or 1%) indicates the color should be drawn completely transparent.
		/// </summary>
		[ Editor( typeof(Infragistics.Win.Design.AlphaLevelEditor), typeof(UITypeEditor) )]	
		public abstract short AlphaLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the AlphaLevel property is greater than 0.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeAlphaLevel( )
        {
            // Zero means "not set". Anything above zero is written, and reset returns to 0 rather
            // than to the 255 that means fully opaque. Negative values are never serialised.
            return 0 < this.AlphaLevel;
        }

        /// <summary>
        /// Resets the AlphaLevel property to 0.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAlphaLevel( )
        {
            // Setting 0 falls outside the documented 1 to 255 range, so the subclass setter must
            // accept it as "unset".
            this.AlphaLevel = 0;
        }
        #endregion

		#region HasFontData
		/// <summary>
		/// Determines if any font property of the containing UI element is set to non-default values.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		[ Browsable( false ) ]
		public abstract bool HasFontData
        {
            get;
        }
        #endregion

        #region HasPropertyBeenSet
        /// <summary>
        /// Returns true if the specified property has been set to a non-default value.
        /// </summary>
		public abstract bool HasPropertyBeenSet( AppearancePropFlags requestedProp );
        #endregion

        #region HavePropertiesBeenSet
        /// <summary>
        /// Determines if any of the specified properties are set to non-default values.
        /// </summary>
		public abstract bool HavePropertiesBeenSet( AppearancePropFlags propertiesToCheck );
        #endregion

        #region ShouldSerialize
        /// <summary>
        /// Returns true if none of the properties of the class have been set to non-default values.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public abstract bool ShouldSerialize();
        #endregion

		#region ThemedElementAlpha
		/// <summary>
		///  Determines the opacity that the themed border of this UI element instance is drawn over the background.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ThemedElementAlpha") ]
		public abstract Alpha ThemedElementAlpha
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the ThemedElementAlpha property is not set to Alpha.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeThemedElementAlpha( )
        {
            return Alpha.Default != this.ThemedElementAlpha;
        }

        /// <summary>
        /// Resets the ThemedElementAlpha property to Alpha.Default.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetThemedElementAlpha( )
        {
			this.ThemedElementAlpha = Alpha.Default;
        }
        #endregion

        #region CreateFont

        /// <summary>
        /// Creates the font that is specified by the FontData to be applied to text on the instance element scaled using the needsScaling and scalingFactor parameters.
        /// </summary>
        /// <param name="baseFont">Font to be modified. FontStyle properties like Bold, Italic, etc. are maintained in the new font.</param>
        /// <param name="scalingFactor">Scaling factor to use.</param>
        /// <returns>New Font instance that has the FontData properties applied to <paramref name="baseFont"/>.</returns>
        public abstract System.Drawing.Font CreateFont( System.Drawing.Font baseFont, float scalingFactor );

        /// <summary>
        /// Creates the font that is specified by the FontData to be applied to text on the instance element.
        /// </summary>
        /// <param name="baseFont">Font to be modified. FontStyle properties like Bold, Italic, etc. are maintained in the new font.</param>
        /// <returns>New Font instance that has the FontData properties applied to <paramref name="baseFont"/>. If the fontdata hasn't been modified with any setting then this function returns null.</returns>
        public abstract System.Drawing.Font CreateFont( System.Drawing.Font baseFont );
        #endregion

        #endregion //Abstract Definitions

        #region InternalID

        /// <summary>
        /// Internal id of the object.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public int InternalID
		{
            get
            {
				// Read-only. The value is fixed by the constructor, or by subclasses through the
				// protected field.
				return this.internalIDValue;
            }
		}
        #endregion //InternalID

                                          
        #region Abstract Appearance Prop

		#region Data
		/// <summary>
		/// Encapsulates all settings within this appearance instance.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		[ Browsable( false ) ]
		public abstract AppearanceData Data
        {
			// Get-only. Subclasses decide whether this returns a live structure or a copy.
			get;
        }
		#endregion
        #region MergeData
        /// <summary>
        /// Allows derived classes and users of HelperClasses to use this appearances to setup another AppearanceData structure. Also uses the passed in AppearancePropFlags reference to determine if any intrinsic properties on this instance have been set.
        /// </summary>
        /// <param name="target">Reference to an AppearanceData instance that is to receive all the property settings</param>
        /// <param name="requestedProps">Supplies the properties that are needed, will be modified to indicate what properties had values merged in.</param>
        public abstract void MergeData( ref AppearanceData target, ref AppearancePropFlags requestedProps );
        #endregion

        #region Reset
        /// <summary>
        /// Resets the object to its default settings. This also recurses all properties within the object and resets them accordingly.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public abstract void Reset();
        #endregion
        #endregion //Abstract Appearance Prop
    }
}
