using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win
{
	/// <summary>
	/// An object that can be used to share formatting.
	/// </summary>
	[TypeConverter(typeof(Infragistics.Win.LinkedAppearance.LinkedAppearanceTypeConverter))]
	public class LinkedAppearance : AppearanceBase
	{
		private Appearance rootAppearance;

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="LinkedAppearance"/> class.
		/// </summary>
		/// <param name="id"></param>
		public LinkedAppearance( int id ) : base( id )
		{
		}

		#endregion //Constructor

		#region Design Time Properties

		#region Key

		/// <summary>
		/// The name of the <see cref="Appearance"/> in the <see cref="Appearances"/> collection which formatting settings are to be shared.
		/// </summary>
		/// <seealso cref="Appearances"/>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="LinkedAppearance"/>
		/// <seealso cref="RootAppearance"/>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override String Key
		{
			get
			{
				// Without a root the key is empty. The key is never stored on this object, only
				// read from the root.
				if ( this.rootAppearance != null )
					return rootAppearance.Key;
				else
					return string.Empty;
			}
		}

		#endregion //Key

		#region ShouldSerialize

		/// <summary>
		/// Determines if properties on the object should be persisted.
		/// </summary>
		/// <returns>True if any properties should be persisted; otherwise false.</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public override bool ShouldSerialize()
		{
			// With no root there is nothing to persist. Checking the field instead of
			// RootAppearance avoids creating an empty root just to answer this.
			if ( this.rootAppearance == null )
				return false;

			// if the appearance is part of the appearances
			// collection then it will be serialized.
			// otherwise if any properties are set then it has to be serialized
			return 0 <= rootAppearance.IndexInCollection ||
				rootAppearance.ShouldSerialize();
		}
		#endregion //ShouldSerialize

		#region RootAppearance

		/// <summary>
		/// The <see cref="Appearance"/> to which the object is linked.
		/// </summary>
		/// <seealso cref="LinkedAppearance"/>
		/// <seealso cref="Key"/>
		[ Browsable( false ), 
		EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public Appearance RootAppearance
		{
			get
			{
				// Reading this property always yields a root. If none was set, a standalone
				// Appearance is created and hooked here. After that, HasRootAppearance is true, so
				// code that must not create a root reads the field instead.
				if ( this.rootAppearance == null )
				{
					this.rootAppearance = new Appearance( );
					// Changes made on the root are forwarded to this object's listeners through
					// SubObjectPropChangeHandler.
					this.rootAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.rootAppearance;
			}
		}

		/// <summary>
		/// Indicates if the object has a <see cref="RootAppearance"/>.
		/// </summary>
		/// <seealso cref="RootAppearance"/>
		/// <seealso cref="Key"/>
		[ Browsable( false ), 
		EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public bool HasRootAppearance
		{
			get { return this.rootAppearance != null; }
		}
		#endregion //RootAppearance

		#region Initialize

		/// <summary>
		/// Links this object to a shared Appearance. Passing null detaches it.
		/// </summary>
		internal void Initialize( Appearance rootAppearance )
		{
			// The handler is unhooked from the previous root first. Otherwise that root would keep
			// raising changes into this object and keep it referenced after the switch.
			if ( this.rootAppearance != null )
				this.rootAppearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			// The root is stored as a reference, not copied. Edits made through this object change
			// the shared Appearance and every other object linked to it.
			this.rootAppearance = rootAppearance;

			if ( this.rootAppearance != null )
				this.rootAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		#endregion //Initialize

		#endregion //Design Time Properties

		#region Overrides

		#region Data

		/// <summary>
		/// Accesses the <see cref="AppearanceData"/> structure associated to the object.
		/// </summary>
		[ Browsable( false ), 
		EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public override AppearanceData Data
		{
			// Reading Data, like the property getters and setters below, goes through
			// RootAppearance. On an unlinked object it therefore creates a standalone root.
			get { return this.RootAppearance.Data; }
		}

		#endregion //Data

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property has been modified on a subobject.
		/// </summary>
		/// <param name="propChange">Information about the event.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Notifications raised by sub-objects are passed on unchanged, so listeners see
			// changes to shared settings as changes to this object.
			this.NotifyPropChange( propChange );
		}

		#endregion //OnSubObjectPropChanged

		#region ToString

		/// <summary>
		/// Returns a human-readable string that represents this object.
		/// </summary>
		/// <returns>A human-readable string that represents this object.</returns>
		public override String ToString()
		{
			// An unlinked object returns an empty string and does not create a root.
			if ( this.rootAppearance == null )
				return string.Empty;

			String appearanceKey = this.Key;

			int indexInCollection = this.rootAppearance.IndexInCollection;

			// A negative index means the root is not in the Appearances collection, so the root's
			// own text is used.
			if ( indexInCollection < 0 )
				return this.rootAppearance.ToString();

			// build the formatted string
			//
			String s = SR.GetString( "FromAppearancesCollection" );
			// The localized template is expected to take the index as {0} and the key as {1}. For
			// example, index 2 and key "Header" are filled into those places.
			try
			{
				s = String.Format( s, indexInCollection.ToString( ),
					 appearanceKey );

			}
			catch ( FormatException e )
			{
				global::Act.Shared.Diagnostics.Trace.WriteLine( e, global::Act.Shared.Diagnostics.TraceCategory.Controls, TraceLevel.Info );
			}

			return s;
		}

		#endregion //ToString	
  
		#region MergeData

		/// <summary>
		/// Merges formatting from the current object into a specified <see cref="AppearanceData"/> structure.
		/// </summary>
		/// <param name="target">The receptacle for the merged formatting. If specified properties have not been set, resolved values will be taken from the associated <see cref="Appearance"/>.</param>
		/// <param name="requestedProps">Properties to resolve.</param>
		public override void MergeData( ref AppearanceData target, ref AppearancePropFlags requestedProps )
		{
			// With no root, target and requestedProps are left untouched, so other sources can
			// still resolve the requested properties.
			if ( this.rootAppearance != null )
				this.rootAppearance.MergeData( ref target, ref requestedProps );
		}

		#endregion //MergeData	
    
		#region Reset

		/// <summary>
		/// Resets all properties of the object to their default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Reset()
		{
			// Reset clears the shared root's settings, which affects every object linked to it.
			// With no root it does nothing and creates none.
			if ( this.rootAppearance != null )
				this.rootAppearance.Reset();
		}
		#endregion //Reset	

		#region Clone

		/// <summary>
		/// Returns an exact duplicate of the object.
		/// </summary>
		public override object Clone()
		{
			LinkedAppearance lappearance = new LinkedAppearance( this.internalIDValue );

			lappearance.Key = this.Key;
			lappearance.tagValue = this.Tag;

			// The clone is linked to the same root instance, so formatting changes on the clone
			// also show on the original. When there is no root, the clone stays unlinked rather
			// than getting a new standalone root.
			if ( this.rootAppearance != null)
				lappearance.Initialize( this.RootAppearance );

			return lappearance;
		}
		#endregion //Clone	
		    
		#region Appearance properties

		#region BackColor

		/// <summary>
		/// Returns or sets the primary background color.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_BackColor" ) ]
		public override Color BackColor
		{
			// Each formatting property reads and writes the root directly. Setting a value here
			// changes it for every object that shares the same root.
			get { return this.RootAppearance.BackColor; }
			set { this.RootAppearance.BackColor = value; }
		}

		#endregion //BackColor
    
		#region BackColor2

		/// <summary>
		/// Returns or sets the secondary background color.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_BackColor2" ) ]
		public override Color BackColor2
		{
			get { return this.RootAppearance.BackColor2; }
			set { this.RootAppearance.BackColor2 = value; }
		}

		#endregion //BackColor2
    
		#region BackColorDisabled

		/// <summary>
		/// Returns or sets the primary background color in a disabled control.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_BackColorDisabled" ) ]
		public override Color BackColorDisabled
		{
			get { return this.RootAppearance.BackColorDisabled; }
			set { this.RootAppearance.BackColorDisabled = value; }
		}


		#endregion //BackColorDisabled
    
		#region BackColorDisabled2

		/// <summary>
		/// Returns or sets the secondary background color in a disabled control.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_BackColorDisabled2" ) ]
		public override Color BackColorDisabled2
		{
			get { return this.RootAppearance.BackColorDisabled2; }
			set { this.RootAppearance.BackColorDisabled2 = value; }
		}

		#endregion //BackColorDisabled2
    
		#region BackColorAlpha

		/// <summary>
		/// Returns or sets the transparency of the background colors.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_BackColorAlpha" ) ]
		public override Alpha BackColorAlpha
		{
			get { return this.RootAppearance.BackColorAlpha; }
			set { this.RootAppearance.BackColorAlpha = value; }
		}

		#endregion // BackColorAlpha

		#region BackHatchStyle

		/// <summary>
		/// Returns or sets the background hatch style
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_BackHatchStyle" ) ]
		public override BackHatchStyle BackHatchStyle
		{
			get { return this.RootAppearance.BackHatchStyle; }
			set { this.RootAppearance.BackHatchStyle = value; }
		}

		#endregion //BackHatchStyle
  
		#region BackGradientAlignment

		/// <summary>
		/// Returns or sets the direction of the background gradient.
		/// </summary>
		[ LocalizedDescription( "LD_AppearanceBase_P_BackGradientAlignment" ) ]
		public override GradientAlignment BackGradientAlignment
		{
			get { return this.RootAppearance.BackGradientAlignment; }
			set { this.RootAppearance.BackGradientAlignment = value; }
		}

		#endregion //BackGradientAlignment
    
		#region BackGradientStyle

		/// <summary>
		/// Returns or sets the background gradient style.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_BackGradientStyle" ) ]
		public override GradientStyle BackGradientStyle
		{
			get { return this.RootAppearance.BackGradientStyle; }
			set { this.RootAppearance.BackGradientStyle = value; }
		}

		#endregion //BackGradientStyle
    
		#region ForeColor

		/// <summary>
		/// Returns or sets the fore color.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_ForeColor" ) ]
		public override Color ForeColor
		{
			get { return this.RootAppearance.ForeColor; }
			set { this.RootAppearance.ForeColor = value; }
		}

		#endregion //ForeColor
    
		#region ForeColorDisabled

		/// <summary>
		/// Returns or sets the fore color in a disabled element.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_ForeColorDisabled" ) ]
		public override Color ForeColorDisabled
		{
			get { return this.RootAppearance.ForeColorDisabled; }
			set { this.RootAppearance.ForeColorDisabled = value; }
		}



		#endregion //ForeColorDisabled

		#region ForegroundAlpha

		/// <summary>
		/// Returns or sets the transparency of the foreground graphics.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ForegroundAlpha")]
		public override Alpha ForegroundAlpha
		{
			get { return this.RootAppearance.ForegroundAlpha; }
			set { this.RootAppearance.ForegroundAlpha = value; }
		}

		#endregion //ForegroundAlpha

		#region BorderColor

		/// <summary>
		/// Returns or sets the border color.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_BorderColor" ) ]
		public override Color BorderColor
		{
			get { return this.RootAppearance.BorderColor; }
			set { this.RootAppearance.BorderColor = value; }
		}

		#endregion //BorderColor
    
		#region BorderColor3DBase

		/// <summary>
		/// Returns or sets the base of the 3D border colors.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_BorderColor3DBase" ) ]
		public override Color BorderColor3DBase
		{
			get { return this.RootAppearance.BorderColor3DBase; }
			set { this.RootAppearance.BorderColor3DBase = value; }
		}

		#endregion //BorderColor3DBase
  
		#region BorderAlpha

		/// <summary>
		/// Returns or sets the transparency of the border colors.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_BorderAlpha" ) ]
		public override Alpha BorderAlpha
		{
			get { return this.RootAppearance.BorderAlpha; }
			set { this.RootAppearance.BorderAlpha = value; }
		}

		#endregion //BorderAlpha

		#region TextTrimming

		/// <summary>
		/// Returns or sets the behavior of text that exceeds the the width of its container.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_TextTrimming" ) ]
		public override  TextTrimming TextTrimming
		{
			get { return this.RootAppearance.TextTrimming; }
			set { this.RootAppearance.TextTrimming = value; }
		}

		#endregion //TextTrimming
  
		#region TextHAlign

		/// <summary>
		/// Returns or sets the horizontal alignment for text drawn on an element.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_TextHAlign" ) ]
		public override HAlign TextHAlign
		{
			get { return this.RootAppearance.TextHAlign; }
			set { this.RootAppearance.TextHAlign = value; }
		}

		#endregion //TextHAlign
    
		#region TextVAlign

		/// <summary>
		/// Returns or sets the vertical alignment for text drawn on an element.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_TextVAlign" ) ]
		public override VAlign TextVAlign
		{
			get { return this.RootAppearance.TextVAlign; }
			set { this.RootAppearance.TextVAlign = value; }
		}

		#endregion //TextVAlign
    
		#region ImageHAlign

		/// <summary>
		/// Returns or sets the horizontal alignment for the image drawn on an element.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_ImageHAlign" ) ]
		public override HAlign ImageHAlign
		{
			get { return this.RootAppearance.ImageHAlign; }
			set { this.RootAppearance.ImageHAlign = value; }
		}

		#endregion //ImageHAlign
    
		#region ImageVAlign

		/// <summary>
		/// Returns or sets the vertical alignment for the image drawn on an element.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_ImageVAlign" ) ]
		public override VAlign ImageVAlign
		{
			get { return this.RootAppearance.ImageVAlign; }
			set { this.RootAppearance.ImageVAlign = value; }
		}

		#endregion //ImageVAlign
    
		#region FontData

		/// <summary> 
		/// Returns or sets font information.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ LocalizedDescription( "LD_LinkedAppearance_P_FontData" ) ]
		public override FontData FontData
		{
			// FontData is returned from the root, so font changes made through it are shared.
			get { return this.RootAppearance.FontData; }
		}

		#endregion //FontData

		#region ShouldSerializeFontData

		/// <summary>
		/// Indicates whether the font information should be persisted.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public override bool ShouldSerializeFontData()
		{
			// The persistence decision for fonts is made by the root. Calling this on an unlinked
			// object creates a root first.
			return this.RootAppearance.ShouldSerializeFontData();
		}
		#endregion //ShouldSerializeFontData	

		#region ResetFontData

		/// <summary>
		/// Resets the FontData property to its default state.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public override void ResetFontData()
		{
			this.RootAppearance.ResetFontData();
		}

		#endregion //ResetFontData
    
		#region Cursor

		/// <summary>
		/// Returns or sets the cursor displayed when hovering over an object.
		/// </summary>
		[ LocalizedDescription( "LD_LinkedAppearance_P_Cursor" ) ]
		public override Cursor Cursor
		{
			get { return this.RootAppearance.Cursor; }
			set { this.RootAppearance.Cursor = value; }
		}

		#endregion //Cursor
    
		#region Image

		/// <summary>
		/// Returns or sets the image to be displayed.
		/// </summary>
		[ TypeConverter( typeof( Infragistics.Win.Appearance.AppearanceImageTypeConverter ) ) ]
		[ Editor( typeof( Infragistics.Win.Design.AppearanceImageEditor ), typeof( System.Drawing.Design.UITypeEditor )) ]
		[ LocalizedDescription( "LD_LinkedAppearance_P_Image" ) ]
		public override object Image
		{
			get { return this.RootAppearance.Image; }
			set { this.RootAppearance.Image = value; }
		}

		#region GetImage
		/// <summary>
		/// Resolves image information given an ImageList instance.
		/// </summary>
		/// <param name="imageList">The ImageList instance.</param>
		/// <returns>Returns a resolved System.Drawing.Image object.</returns>
		public override System.Drawing.Image GetImage( System.Windows.Forms.ImageList imageList )
		{
			return this.RootAppearance.GetImage( imageList );
		}
		#endregion // GetImage

		#endregion //Image

		#region ImageAlpha

		/// <summary>
		/// Returns or sets the alpha transparency of the image.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ImageAlpha")]
		public override Alpha ImageAlpha
		{
			get { return this.RootAppearance.ImageAlpha; }
			set { this.RootAppearance.ImageAlpha = value; }
		}

		#endregion //ImageAlpha

		#region ImageBackground

		/// <summary>
		/// Returns or sets the background image.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ImageBackground")]
		public override System.Drawing.Image ImageBackground
		{
			get { return this.RootAppearance.ImageBackground; }
			set { this.RootAppearance.ImageBackground = value; }
		}
		#endregion //ImageBackground

		#region ImageBackgroundAlpha

		/// <summary>
		/// Returns or sets the alpha transparency of the background image.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ImageBackgroundAlpha")]
		public override Alpha ImageBackgroundAlpha
		{
			get { return this.RootAppearance.ImageBackgroundAlpha; }
			set { this.RootAppearance.ImageBackgroundAlpha = value; }
		}
		#endregion //ImageBackgroundAlpha

		#region ImageBackgroundOrigin

		/// <summary>
		/// Returns or sets where the background image is drawn.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ImageBackgroundOrigin")]
		public override ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get { return this.RootAppearance.ImageBackgroundOrigin; }
			set { this.RootAppearance.ImageBackgroundOrigin = value; }
		}
		#endregion //ImageBackgroundOrigin

		#region ImageBackgroundStyle

		/// <summary>
		/// Returns or sets how the background image is drawn.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ImageBackgroundStyle")]
		public override ImageBackgroundStyle ImageBackgroundStyle
		{
			get { return this.RootAppearance.ImageBackgroundStyle; }
			set { this.RootAppearance.ImageBackgroundStyle = value; }
		}
		#endregion //ImageBackgroundStyle

		#region AlphaLevel

		/// <summary>
		/// Returns or sets the Outlook style alpha transparency level.
		/// </summary>
		[Editor(typeof(Win.Design.AlphaLevelEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public override short AlphaLevel
		{
			get { return this.RootAppearance.AlphaLevel; }
			set { this.RootAppearance.AlphaLevel = value; }
		}

		#endregion //AlphaLevel

		#region ThemedElementAlpha

		/// <summary>
		/// Returns or sets the transparency of the elements drawn on the object.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ThemedElementAlpha")]
		public override Alpha ThemedElementAlpha
		{
			get { return this.RootAppearance.ThemedElementAlpha; }
			set { this.RootAppearance.ThemedElementAlpha = value; }
		}

		#endregion //ThemedElementAlpha

		#endregion //Appearance properties
    
		#endregion //Overrides	
    
		#region Methods

		#region HasFontData

		/// <summary>
		/// Indicates whether any font information has been provided to the object.
		/// </summary>
		public override bool HasFontData
		{
			// This, like the other queries below, creates a standalone root when none exists, and
			// then reports that root's unset state.
			get { return this.RootAppearance.HasFontData; }
		}
		#endregion //HasFontData	
    
		#region HasPropertyBeenSet

		/// <summary>
		/// Determines if a specific property has been modified.
		/// </summary>
		/// <param name="requestedProp">Property to test.</param>
		/// <returns>True if the specified property has been modified; otherwise false.</returns>
		/// <seealso cref="ResetFontData"/>
		public override bool HasPropertyBeenSet( AppearancePropFlags requestedProp )
		{
			return this.RootAppearance.HasPropertyBeenSet( requestedProp );
		}
		#endregion //HasPropertyBeenSet	
    
		#region HavePropertiesBeenSet

		/// <summary>
		/// Determines if particular properties have been modified.
		/// </summary>
		/// <param name="propertiesToCheck">Properties to test.</param>
		/// <returns>True if any of the specified properties have been modified; otherwise false.</returns>
		public override bool HavePropertiesBeenSet( AppearancePropFlags propertiesToCheck )
		{
			return this.RootAppearance.HavePropertiesBeenSet( propertiesToCheck );
		}

		#endregion //HavePropertiesBeenSet

		#region CreateFont

		/// <summary>
		/// Creates a new font with the specified scale factor applied.
		/// </summary>
		/// <param name="baseFont">The base font to scale.</param>
		/// <param name="scalingFactor">The scale factor to apply.</param>
		/// <returns>A new scaled font based on the baseFont with <see cref="Appearance.FontData"/> merged into it.</returns>
		public override System.Drawing.Font CreateFont( System.Drawing.Font baseFont, float scalingFactor )
		{
			// The root's font settings are merged onto baseFont. The result is a new font, and
			// baseFont itself is not modified.
			return this.RootAppearance.CreateFont( baseFont, scalingFactor );
		}

		/// <summary>
		/// Creates a new font merging the information contained in <see cref="Appearance.FontData"/> onto the font passed in.
		/// </summary>
		/// <param name="baseFont">The base font.</param>
		/// <returns>A new font based on the baseFont with <see cref="Appearance.FontData"/> merged into it.</returns>
		public override System.Drawing.Font CreateFont( System.Drawing.Font baseFont )
		{
			return this.RootAppearance.CreateFont( baseFont );
		}
		#endregion //CreateFont

		#endregion // Methods

		#region LinkedAppearanceTypeConverter

		/// <summary>
		/// Type converter used to provide design time support for the <see cref="LinkedAppearance"/> class.
		/// </summary>
		public sealed class LinkedAppearanceTypeConverter : ExpandableObjectConverter
		{
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				// Reporting InstanceDescriptor support lets the form designer generate constructor
				// code for this object.
				if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )
					return true;

				return base.CanConvertTo( context, destinationType );
			}

			public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
			{
				// A null destination type is rejected before any conversion is attempted.
				if ( destinationType == null )
				{
					throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_0" ) );
				}

				// An InstanceDescriptor is produced only for a LinkedAppearance value. Every other
				// value or destination type goes to the base converter.
				if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) &&
					value is LinkedAppearance )
				{
					LinkedAppearance linkedAppearance = (LinkedAppearance)value;

					// A root with a non-negative collection index lives in the shared Appearances
					// collection. That index marks the link, so the constructor call with
					// InternalID is a complete description (isComplete = true) and no further
					// properties are written.
					if ( linkedAppearance.rootAppearance != null &&
						0 <= linkedAppearance.rootAppearance.IndexInCollection )
					{
						System.Reflection.ConstructorInfo info = typeof( LinkedAppearance ).GetConstructor( new Type[]
							{ typeof(Int32) } );

						// The descriptor is built only if the public (int) constructor is found.
						// Otherwise this falls through to the base conversion.
						if ( info != null )
							return new System.ComponentModel.Design.Serialization.InstanceDescriptor( info, new object[] { linkedAppearance.InternalID }, true );
					}
					else
					{
						// A root outside the collection, or no root at all, is written as a
						// constructor call with id 0 and isComplete = false. The designer then
						// goes on to serialize the individual formatting properties.
						System.Reflection.ConstructorInfo info = typeof( LinkedAppearance ).GetConstructor( new Type[]
							{ typeof(Int32) } );

						if ( info != null )
							return new System.ComponentModel.Design.Serialization.InstanceDescriptor( info, new object[] { 0 }, false );
					}
				}

				return base.ConvertTo( context, culture, value, destinationType );
			}

		} // End of class LinkedAppearanceTypeConverter

		#endregion LinkedAppearanceTypeConverter
	}
}
