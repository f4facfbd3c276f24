using System;
using System.Diagnostics;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Design=Infragistics.Win;

namespace Infragistics.Win
{

	/// <summary>
	/// Stores data for the <see cref="Appearance"/> object.
	/// Holds all basic properties for an appearance object: colors, alignments etc.
	/// </summary>
	public struct AppearanceData
	{
		/// <summary>
		/// Combines separate horizontal and vertical alignments into one ContentAlignment. Any
		/// vertical value other than Top or Bottom, Default included, yields a Middle alignment,
		/// and any horizontal value other than Center or Right, Default included, yields a Left
		/// one. For example, Right with Default gives MiddleRight.
		/// </summary>
		static public ContentAlignment ContentAlignmentFromHVAlign( HAlign halign ,
			VAlign valign )
		{
			ContentAlignment ca;
            switch( halign )
            {
                case HAlign.Center:
                    
                    switch( valign )
                    {
                        case VAlign.Top:
							ca = ContentAlignment.TopCenter;
                            break;
                        case VAlign.Bottom:
							ca = ContentAlignment.BottomCenter;
                            break;
                        default:
							ca = ContentAlignment.MiddleCenter;
                            break;
                    }
                    break;

                case HAlign.Right:

                    switch( valign )
                    {
                        case VAlign.Top:
							ca = ContentAlignment.TopRight;
                            break;
                        case VAlign.Bottom:
							ca = ContentAlignment.BottomRight;
                            break;
                        default:
							ca = ContentAlignment.MiddleRight;
                            break;
                    }
                    break;

                case HAlign.Left:
                default:

                    switch( valign )
                    {
                        case VAlign.Top:
							ca = ContentAlignment.TopLeft;
                            break;
                        case VAlign.Bottom:
							ca = ContentAlignment.BottomLeft;
                            break;
                        default:
							ca = ContentAlignment.MiddleLeft;
                            break;
                    }
                    break;
            }

			return ca;
		}

		#region ConvertFromHatchStyle

		/// <summary>
		/// Returns the corresponding BackHatchStyle for the specified HatchStyle.
		/// </summary>
		/// <param name="hatchStyle">Enum defined in system.drawing.drawing2d.</param>
		/// <returns>The corresponding BackHatchStyle.</returns>
		public static BackHatchStyle ConvertFromHatchStyle( System.Drawing.Drawing2D.HatchStyle hatchStyle )
		{
			// BackHatchStyle values sit two above the matching HatchStyle values, so the first
			// HatchStyle maps to the third BackHatchStyle; the two lower values are left for
			// Default and None.
			return (BackHatchStyle)( (int)hatchStyle + 2 );
		}

		#endregion // ConvertFromHatchStyle

		#region ConvertToHatchStyle

		/// <summary>
		/// Returns the corresponding system.drawing.drawing2d.HatchStyle for the specified <see cref="BackHatchStyle"/>.
		/// </summary>
		/// <param name="backHatchStyle">Any value but BackHatchStyle.None.</param>
		/// <returns>Returns the corresponding HatchStyle instance.</returns>
		/// <exception cref="ArgumentOutOfRangeException">If passed a value for backHatchStyle is passed that doesn't have corresponding HatchStyle.</exception>
		public static System.Drawing.Drawing2D.HatchStyle ConvertToHatchStyle( BackHatchStyle backHatchStyle )
		{
			// Default and None have no HatchStyle counterpart; letting them through would cast to
			// a value below the HatchStyle range.
			if ( BackHatchStyle.None == backHatchStyle || BackHatchStyle.Default == backHatchStyle )
				throw new ArgumentOutOfRangeException( Shared.SR.GetString("LE_ArgumentOutOfRangeException_137") );

			// Inverse of ConvertFromHatchStyle: subtracting 2 undoes the offset, which is why
			// Default and None are rejected above, as neither has a HatchStyle to map to.
			return (System.Drawing.Drawing2D.HatchStyle)( (int)backHatchStyle - 2 );
		}

		#endregion // ConvertToHatchStyle

		// This is so we can test horizontal and vertical alignments independently
		// of each other.
		//
		static public void HVAlignFromContentAlignment( System.Drawing.ContentAlignment contentAlignment, out HAlign halign, out VAlign valign )
		{
			// The vertical part is taken from the row of the ContentAlignment; every value not in
			// the Top or Bottom row falls to Middle.
			switch( contentAlignment )
			{
				case System.Drawing.ContentAlignment.BottomLeft:
				case System.Drawing.ContentAlignment.BottomCenter:
				case System.Drawing.ContentAlignment.BottomRight:
					valign = VAlign.Bottom;
					break;
				case System.Drawing.ContentAlignment.TopLeft:
				case System.Drawing.ContentAlignment.TopCenter:
				case System.Drawing.ContentAlignment.TopRight:
					valign = VAlign.Top;
					break;
				default:
					valign = VAlign.Middle;
					break;
			}

			// The horizontal part is taken from the column in a separate pass, so the two outputs
			// are always assigned independently of each other.
			switch( contentAlignment )
			{
				case System.Drawing.ContentAlignment.TopRight:
				case System.Drawing.ContentAlignment.MiddleRight:
				case System.Drawing.ContentAlignment.BottomRight:
					halign = HAlign.Right;
					break;
				case System.Drawing.ContentAlignment.TopCenter:
				case System.Drawing.ContentAlignment.MiddleCenter:
				case System.Drawing.ContentAlignment.BottomCenter:
					halign = HAlign.Center;
					break;
				default:
					halign = HAlign.Left;
					break;
			}
		}

		// Merges a single property from source into target.
		//
		private static void MergeSinglePropHelper( AppearancePropFlags propToProcess,
			ref AppearanceData target, ref AppearanceData source )
		{
			// Copies one property and marks it as set in the target, so the target then reports it
			// as non-default. Only a single flag bit should be passed; a combination of bits
			// matches no case and nothing is copied.
			switch ( propToProcess )
			{
				case AppearancePropFlags.ForeColor:
					target.nonDefaultSettings |= AppearancePropFlags.ForeColor;
					target.foreColor = source.foreColor;
					break;
				case AppearancePropFlags.BackColor:
					target.nonDefaultSettings |= AppearancePropFlags.BackColor;                                
					target.backColor = source.backColor;
					break;
				case AppearancePropFlags.BorderColor:
					target.nonDefaultSettings |= AppearancePropFlags.BorderColor;                                
					target.borderColor = source.borderColor;
					break;
				case AppearancePropFlags.ForeColorDisabled:
					target.nonDefaultSettings |= AppearancePropFlags.ForeColorDisabled;                                
					target.foreColorDisabled = source.foreColorDisabled;
					break;
				case AppearancePropFlags.BackColorDisabled:
					target.nonDefaultSettings |= AppearancePropFlags.BackColorDisabled;                                
					target.backColorDisabled = source.backColorDisabled;
					break;
				case AppearancePropFlags.Image:
					target.nonDefaultSettings |= AppearancePropFlags.Image;                                
					target.image = source.image;
					break;
				case AppearancePropFlags.ImageAlpha:
					target.nonDefaultSettings |= AppearancePropFlags.ImageAlpha;
					target.imageAlpha = source.imageAlpha;
					break;
				case AppearancePropFlags.ImageHAlign:
					target.nonDefaultSettings |= AppearancePropFlags.ImageHAlign;                                
					target.imageHAlign = source.imageHAlign;
					break;
				case AppearancePropFlags.ImageVAlign:
					target.nonDefaultSettings |= AppearancePropFlags.ImageVAlign;                                
					target.imageVAlign = source.imageVAlign;
					break;
				case AppearancePropFlags.ImageBackground:
					target.nonDefaultSettings |= AppearancePropFlags.ImageBackground;                                
					target.imageBackground = source.imageBackground;
					break;
				case AppearancePropFlags.ImageBackgroundAlpha:
					target.nonDefaultSettings |= AppearancePropFlags.ImageBackgroundAlpha;
					target.imageBackgroundAlpha = source.imageBackgroundAlpha;
					break;
				case AppearancePropFlags.ImageBackgroundOrigin:
					target.nonDefaultSettings |= AppearancePropFlags.ImageBackgroundOrigin;                                
					target.imageBackgroundOrigin = source.imageBackgroundOrigin;
					break;
				case AppearancePropFlags.ImageBackgroundStyle:
					target.nonDefaultSettings |= AppearancePropFlags.ImageBackgroundStyle;                                
					target.imageBackgroundStyle = source.imageBackgroundStyle;
					break;
				case AppearancePropFlags.TextHAlign:
					target.nonDefaultSettings |= AppearancePropFlags.TextHAlign;                                
					target.textHAlign = source.textHAlign;
					break;
				case AppearancePropFlags.TextVAlign:
					target.nonDefaultSettings |= AppearancePropFlags.TextVAlign;                                
					target.textVAlign = source.textVAlign;
					break;
				case AppearancePropFlags.TextTrimming:
					target.nonDefaultSettings |= AppearancePropFlags.TextTrimming;                                
					target.textTrimming = source.textTrimming;
					break;
				case AppearancePropFlags.AlphaLevel:
					target.nonDefaultSettings |= AppearancePropFlags.AlphaLevel;                                
					target.alphaLevel = source.alphaLevel;
					break;
				case AppearancePropFlags.BorderAlpha:
					target.nonDefaultSettings |= AppearancePropFlags.BorderAlpha;                                
					target.borderAlpha = source.borderAlpha;
					break;
				case AppearancePropFlags.BackColorAlpha:
					target.nonDefaultSettings |= AppearancePropFlags.BackColorAlpha;                                
					target.backColorAlpha = source.backColorAlpha;
					break;
				case AppearancePropFlags.ForegroundAlpha:
					target.nonDefaultSettings |= AppearancePropFlags.ForegroundAlpha;                                
					target.foregroundAlpha = source.foregroundAlpha;
					break;
				case AppearancePropFlags.BackColor2:
					target.nonDefaultSettings |= AppearancePropFlags.BackColor2;                                
					target.backColor2 = source.backColor2;
					break;
				case AppearancePropFlags.BackColorDisabled2:
					target.nonDefaultSettings |= AppearancePropFlags.BackColorDisabled2;                                
					target.backColorDisabled2 = source.backColorDisabled2;
					break;

					// These need to be handled specially
					//
				case AppearancePropFlags.FontName:
					// Font properties keep their set flags inside FontData rather than in
					// nonDefaultSettings, so no flag is set here. Reading target.FontData creates
					// the target's FontData when it is missing, which can notify the owner.
					if ( source.HasFontData )
						target.FontData.Name = source.FontData.Name;
					break;
				case AppearancePropFlags.FontSize:
					if ( source.HasFontData )
						target.FontData.SizeInPoints = source.FontData.SizeInPoints;
					break;
				case AppearancePropFlags.FontBold:
					if ( source.HasFontData )
						target.FontData.Bold = source.FontData.Bold;
					break;
				case AppearancePropFlags.FontItalic:
					if ( source.HasFontData )
						target.FontData.Italic = source.FontData.Italic;
					break;
				case AppearancePropFlags.FontStrikeout:
					if ( source.HasFontData )
						target.FontData.Strikeout = source.FontData.Strikeout;
					break;
				case AppearancePropFlags.FontUnderline:
					if ( source.HasFontData )
						target.FontData.Underline = source.FontData.Underline;
					break;
					
				case AppearancePropFlags.BackGradientStyle:
					target.nonDefaultSettings |= AppearancePropFlags.BackGradientStyle;
					target.backGradientStyle = source.backGradientStyle;
					break;

				case AppearancePropFlags.BackGradientAlignment:
					target.nonDefaultSettings |= AppearancePropFlags.BackGradientAlignment;
					target.backGradientAlignment = source.backGradientAlignment;
					break;

				case AppearancePropFlags.ThemedElementAlpha:
					target.nonDefaultSettings |= AppearancePropFlags.ThemedElementAlpha;
					target.themedElementAlpha = source.themedElementAlpha;
					break;

				case AppearancePropFlags.BorderColor3DBase:
					target.nonDefaultSettings |= AppearancePropFlags.BorderColor3DBase;
					target.borderColor3DBase = source.borderColor3DBase;
					break;

				case AppearancePropFlags.BackHatchStyle:
					target.nonDefaultSettings |= AppearancePropFlags.BackHatchStyle;
					target.backHatchStyle = source.backHatchStyle;
					break;

				case AppearancePropFlags.Cursor:
					target.nonDefaultSettings |= AppearancePropFlags.Cursor;
					target.cursor = source.cursor;
					break;
			}
		}

		/// <summary>
		/// [Obsolete: Not used anymore.]
		/// Merges source to target. Note that this method should not be called externally.
		/// This is used internally by Appearance class for merging parent appearances.
		/// </summary>
		/// <param name="target">Appearance to merge into. It is passed in by reference for performance reason.</param>
		/// <param name="source">Source appearance that'll be copied into target.</param>
		/// <param name="requestedProps">Indicates the properties requested. The routine will remove all the properties from
		/// it that it copies from source into target. Passed in by reference for performance reason.</param>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Obsolete("OPTIMIZATION - When merging an Appearance object into an AppearanceData "
			+ "structure use the new 'MergeData' method on the Appearance object. "
			+ "Use the new static 'AppearanceData.Merge' method if merging 2 AppearanceData structures.") ]
		static public void MergeAppearance( ref AppearanceData target,
			AppearanceData source, ref AppearancePropFlags requestedProps )
		{
			Merge( ref target, ref source, ref requestedProps );
		}

		/// <summary>
		/// Merges source AppearanceData to target.
		/// </summary>
		static public void Merge( ref AppearanceData target,
			ref AppearanceData source, ref AppearancePropFlags requestedProps )
		{
			// Merge fills in only the requested properties that the target has not set yet;
			// properties already set in the target always win over the source. Properties copied
			// or already present in the target are removed from requestedProps, so a caller can
			// merge several layers in priority order and stop once requestedProps is empty.
			AppearancePropFlags nonDefaultSettings = target.NonDefaultSettings;
			AppearancePropFlags sourceNonDefaultSettings = source.NonDefaultSettings;

			// If there aren't any non-default settings in the source, return
			if ( sourceNonDefaultSettings == AppearancePropFlags.NotSet )
				return;

			// If there are no non-default settings in the target and the source
			// has only requested properties, then we can just directly copy
			// the source into the target. Then return after updating requestedProps.
			//
			if ( nonDefaultSettings == AppearancePropFlags.NotSet && 
				( sourceNonDefaultSettings | requestedProps ) == requestedProps )
			{
				// Fast path: the target is empty and every property set in the source was
				// requested, so a whole copy gives the same result as copying property by
				// property. The copy constructor clones the FontData and clears the owner, so the
				// target does not share the font object or owner with the source.
				target				   = new AppearanceData( ref source );
				requestedProps &= ~sourceNonDefaultSettings;
				return;
			}

			// For example, with requestedProps = ForeColor|BackColor, the source setting
			// ForeColor|Image and the target setting BackColor, only ForeColor is copied, and
			// afterward requestedProps is empty.
			AppearancePropFlags propsToCheck = requestedProps;

			// Only the requested props that are set in the source.
			propsToCheck &= sourceNonDefaultSettings;

			// Now strip out the ones that are already set in the target.
			propsToCheck &= ~nonDefaultSettings;

			// The properties already set in the target are no longer requested.
			//
			requestedProps &= ~nonDefaultSettings;

			// Now loop through the appearance props and check each one to see if the
			// prop bit has been switched on in propsToCheck and then call the helper
			// method to merge.
			//
			long bitToProcess = 1;
			// Scans bits from the lowest upward and stops once every pending bit is handled, so
			// the loop runs only up to the highest set bit. The counter is a long so that it can
			// reach bits above 32 if the flags need them.
			while ( propsToCheck != AppearancePropFlags.NotSet )
			{
				AppearancePropFlags propToProcess = (AppearancePropFlags)bitToProcess;

				if ( ( propsToCheck & propToProcess ) != 0 )
				{                    
					// Each copied property is cleared from requestedProps, so a layer merged later
					// cannot overwrite it.
					MergeSinglePropHelper( propToProcess, ref target, ref source );

					// Remove them out of the propsToCheck and requestedProps as well.
					propsToCheck &= ~propToProcess;
					requestedProps &= ~propToProcess;
				}

				bitToProcess *= 2;
			}
		}

		private AppearanceData( ref AppearanceData source )
		{
			// Whole-struct copy first, then fix up the reference members that must not be shared.
			this = source;

			// A FontData holding no settings is dropped instead of cloned, so the copy reports
			// HasFontData as false and costs no allocation. A FontData that has settings is
			// cloned, so later edits to one copy do not reach the other.
			if ( null != this.fontData )
			{
				if ( (long)AppearancePropFlags.NotSet != (long)this.fontData.NonDefaultSettings )
				{
					this.fontData = this.fontData.Clone( );
				}
				else
				{
					this.fontData = null;
				}
			}

			// A copy is not attached to any Appearance, so changing it raises no notifications on
			// the source's owner.
			this.owner = null;
		}

		internal Appearance Owner
		{
			get
			{
				return this.owner;
			}
			set
			{
				// When the FontData already exists, a newly attached owner is told about it, just
				// as it would be had the FontData been created after the owner was set.
				if ( this.owner != value )
				{
					this.owner = value;

					if ( null != this.owner && this.HasFontDataBeenCreated )
						this.owner.OnFontDataCreated( );
				}
			}
		}


		// Keeps the nonDefaultSettings flags in sync when a property is switched
		// between its default value and another value.
		//
		private void MaintainNonDefaultFlags( AppearancePropFlags propFlag, bool isDefault )
		{
			if ( isDefault )
				this.nonDefaultSettings &= ~propFlag;
			else
				this.nonDefaultSettings |= propFlag;
		}
		
		/// <summary>
		/// Specifies the alpha level to be used to alpha-blend the back color. This property is 
		/// used when <see cref="Appearance.BackColor"/> property is set. 
		/// </summary>
		public Alpha BackColorAlpha
		{
			get
			{
				return this.backColorAlpha;
			}
			set
			{
				// Equality checks in this and the other setters skip flag updates and owner
				// notifications when the value is unchanged.
				if ( this.backColorAlpha != value )
				{
					this.backColorAlpha = value;
					MaintainNonDefaultFlags( AppearancePropFlags.BackColorAlpha, Alpha.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackColorAlpha );
				}
			}
		}

		/// <summary>
		/// Specifies the hatch style to be used to fill area's background. This property is 
		/// ignored if gradient to background is specified (see <see cref="BackGradientStyle"/>
		/// ). Use <see cref="BackColor"/> to specify the color to use to fill the background.
		/// </summary>
		public BackHatchStyle BackHatchStyle
		{
			get
			{
				return this.backHatchStyle;
			}
			set
			{
				if ( this.backHatchStyle != value )
				{
					this.backHatchStyle = value;
					MaintainNonDefaultFlags( AppearancePropFlags.BackHatchStyle, BackHatchStyle.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackHatchStyle );
				}
			}
		}

		/// <summary>
		/// Specifies the gradient alignment to apply.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b>
		/// This property is ignored unless <see cref="BackGradientStyle"/> is set.
		/// </p>
		/// </remarks>
		/// <seealso cref="BackGradientStyle"/>
		public GradientAlignment BackGradientAlignment
		{
			get
			{
				return this.backGradientAlignment;
			}
			set
			{
				if (this.backGradientAlignment != value)
				{
					this.backGradientAlignment = value;
					MaintainNonDefaultFlags( AppearancePropFlags.BackGradientAlignment, GradientAlignment.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackGradientAlignment );
				}
			}
		}

		/// <summary>
		/// Specifies the gradient style to apply.
		/// </summary>
		public GradientStyle BackGradientStyle
		{
			get
			{
				return this.backGradientStyle;
			}
			set
			{
				if ( this.backGradientStyle != value )
				{
					this.backGradientStyle = value;
					MaintainNonDefaultFlags( AppearancePropFlags.BackGradientStyle, GradientStyle.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackGradientStyle );
				}
			}
		}

		/// <summary>
		/// Indicates the background color.
		/// </summary>
		public System.Drawing.Color BackColor
		{
			get
			{
				return this.backColor;
			}
			set
			{
				if ( value != this.backColor )
				{
					this.backColor = value;
					// Color.Empty is the default that means not set. A named colour equal to
					// another in ARGB terms still compares unequal under Color's ==, so it counts
					// as a change.
					MaintainNonDefaultFlags( AppearancePropFlags.BackColor, value == Color.Empty );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackColor );
				}
			}
		}

		/// <summary>
		/// Specifies the background color. It specifies the end color when gradient color is
		/// used.
		/// </summary>
		public System.Drawing.Color BackColor2
		{
			get
			{
				return this.backColor2;
			}
			set
			{
				if ( this.backColor2 != value )
				{
					this.backColor2 = value;
					MaintainNonDefaultFlags( AppearancePropFlags.BackColor2, value == Color.Empty );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackColor2 );
				}
			}
		}

		/// <summary>
		/// Specifies the back color to use when the element is disabled.
		/// </summary>
		public System.Drawing.Color BackColorDisabled
		{
			get
			{
				return this.backColorDisabled;
			}
			set
			{
				if ( this.backColorDisabled != value )
				{
					this.backColorDisabled = value;
					MaintainNonDefaultFlags( AppearancePropFlags.BackColorDisabled, value == Color.Empty );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackColorDisabled );
				}
			}
		}

		/// <summary>
		/// Specifies the gradient end color to use when the element is disabled.
		/// </summary>
		public System.Drawing.Color BackColorDisabled2
		{
			get
			{
				return this.backColorDisabled2;
			}
			set
			{
				if ( this.backColorDisabled2 != value )
				{
					this.backColorDisabled2 = value;
					MaintainNonDefaultFlags( AppearancePropFlags.BackColorDisabled2, value == Color.Empty );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackColorDisabled2 );
				}
			}
		}

		/// <summary>
		/// Specifies the alpha level to use in drawing the control. The value
		/// is forwarded to the control type that uses appearance obejct.
		/// </summary>
		public short AlphaLevel
		{
			get
			{
				return this.alphaLevel;
			}
			set
			{
				if ( this.alphaLevel != value )
				{
					// Values must fall between 0 and 255. The check runs only when the value
					// differs, and the field is left unchanged when it throws.
					if ( value < 0 || value > 255 )
						throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE_ArgumentOutOfRangeException_1"), value, Shared.SR.GetString("LE_ArgumentOutOfRangeException_2"));

					this.alphaLevel = value;
					// A level of 0 is treated as the default, so setting 0 clears the flag.
					MaintainNonDefaultFlags( AppearancePropFlags.AlphaLevel, 0 == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.AlphaLevel );
				}
			}
		}

		/// <summary>
		/// Specifies the alpha constant to use when drawing foreground text.
		/// </summary>
		public Alpha ForegroundAlpha
		{
			get
			{
				return this.foregroundAlpha;
			}
			set
			{
				if ( this.foregroundAlpha != value )
				{
					this.foregroundAlpha = value;
					MaintainNonDefaultFlags( AppearancePropFlags.ForegroundAlpha, Alpha.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ForegroundAlpha );
				}
			}
		}

		/// <summary>
		/// Specifies the foreground color.
		/// </summary>
		public System.Drawing.Color ForeColor
		{
			get
			{
				return this.foreColor;
			}
			set
			{
				if ( value != this.foreColor )
				{
					this.foreColor = value;
					MaintainNonDefaultFlags( AppearancePropFlags.ForeColor, value == Color.Empty );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ForeColor );
				}
			}
		}

		/// <summary>
		/// Specifies the foreground color to use when the element is disabled.
		/// </summary>
		public System.Drawing.Color ForeColorDisabled
		{
			get
			{
				return this.foreColorDisabled;
			}
			set
			{
				if ( value != this.foreColorDisabled )
				{
					this.foreColorDisabled = value;
					MaintainNonDefaultFlags( AppearancePropFlags.ForeColorDisabled, value == Color.Empty );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ForeColorDisabled );
				}
			}
		}

		/// <summary>
		/// Specifies the alpha constant to use when drawing the border.
		/// </summary>
		public Alpha BorderAlpha
		{
			get
			{
				return this.borderAlpha;
			}
			set
			{
				if ( this.borderAlpha != value )
				{
					this.borderAlpha = value;
					MaintainNonDefaultFlags( AppearancePropFlags.BorderAlpha, Alpha.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BorderAlpha );
				}
			}
		}

		/// <summary>
		/// Specifies the outer color of border.
		/// </summary>
		public System.Drawing.Color BorderColor
		{
			get
			{
				return this.borderColor;
			}
			set
			{
				if ( this.borderColor != value )
				{
					this.borderColor = value;
					MaintainNonDefaultFlags( AppearancePropFlags.BorderColor, value == Color.Empty );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BorderColor );
				}
			}
		}

		/// <summary>
		/// Used to override the base 3d color.
		/// </summary>
		public System.Drawing.Color BorderColor3DBase
		{
			get
			{
				return this.borderColor3DBase;
			}
			set
			{
				if ( this.borderColor3DBase != value )
				{
					this.borderColor3DBase = value;
					MaintainNonDefaultFlags( AppearancePropFlags.BorderColor3DBase, value == Color.Empty );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BorderColor3DBase );
				}
			}
		}

		#region CreateFont

		/// <summary>
		/// Creates a font instance initialized with the specific font as the base font.
		/// </summary>
		/// <param name="baseFont">Instance of font class that will be used as base font.
		/// The font that's created will inherit the properties of this base font that
		/// have not been explicitly set.</param>
		/// <returns></returns>
		public Font CreateFont( Font baseFont )
		{
			// Without font settings there is no font to return, so null is returned and the caller
			// is expected to use baseFont itself.
			if ( ! this.HasFontData )
				return null;
			return this.FontData.CreateFont( baseFont );
		}

		#region CreateFont[2]

		/// <summary>
		/// Creates a font instance initialized with the specific font as the base font.
		/// </summary>
		/// <param name="baseFont">Instance of font class that will be used as base font.
		/// The font that's created will inherit the properties of this base font that
		/// have not been explicitly set.</param>
		/// <param name="scalingFactor">Scaling factor of the font size by which to scale
		/// the font.</param>
		public Font CreateFont( Font baseFont, float scalingFactor )
		{
			// null is returned only when there are no settings and no scaling; any scaling factor
			// other than 1 still yields a scaled font, even with no font settings.
			if ( ! this.HasFontData && scalingFactor == 1 )
				return null;
			// When HasFontData is false, this reads FontData, which creates an empty FontData and
			// can notify the owner.
			return this.FontData.CreateFont( baseFont, scalingFactor );
		}

		#endregion // CreateFont[2]

		#endregion // CreateFont

		#region IsSameFont

		/// <summary>
		/// Returns whether this font is the same as the other appearance data's font.
		/// </summary>
		/// <param name="appData">Instance of AppearanceData whose font to test with.</param>
		/// <returns>Returns whether the two font are the same. Returns true if they are and false otherwise.</returns>
		public bool IsSameFont( ref AppearanceData appData )
		{
			bool hasFont = this.HasFontData;
			bool otherHasFont = appData.HasFontData;

			// One side has settings and the other does not, so they are treated as different
			// without comparing further.
			if ( hasFont != otherHasFont )
				return false;

			if ( ! hasFont && !otherHasFont )
				return true;			

			return this.FontData.IsSameFont( appData.FontData );
		}

		#region IsSameFont[2]

		/// <summary>
		/// Returns whether this font is the same as the other font.
		/// First param is the base font that's used to evaluate this appearance data's font.
		/// Compares the resultant font against the second param.
		/// </summary>
		/// <param name="baseFont">Instance of <see cref="Font"/> that appearance data's font
		/// inherits from.</param>
		/// <param name="font">Instance of <see cref="Font"/> whose properties to compare against.</param>
		/// <returns>Returns whether the two fonts are the same. Returns true if they are and false otherwise.</returns>
		public bool IsSameFont( Font baseFont, Font font )
		{
			return this.IsSameFont( baseFont, font, 1 );
		}

		#endregion // IsSameFont[2]

		#region IsSameFont[3]

		/// <summary>
		/// Returns whether this font is the same as the other font.
		/// First param is the base font that's used to evaluate this appearance data's font.
		/// Compares the resultant font against the second param.
		/// </summary>
		/// <param name="baseFont">Instance of <see cref="Font"/> that appearance data's font
		/// inherits from.</param>
		/// <param name="font">Instance of <see cref="Font"/> whose properties to compare against.</param>
		/// <param name="scalingFactor">Scaling factor of the font size by which to scale
		/// the font.</param>
		/// <returns>Returns whether the two fonts are the same. Returns true if they are and false otherwise.</returns>
		public bool IsSameFont( Font baseFont, Font font, float scalingFactor )
		{
			// With no settings and no scaling the resolved font is baseFont itself, so reference
			// identity is the comparison used.
			if ( ! this.HasFontData && scalingFactor == 1 )
				return (object)baseFont == (object)font;

			return this.FontData.IsSameFont( baseFont, font, scalingFactor );
		}

		#endregion // IsSameFont[3]

		#region IsSameFont[4]

		/// <summary>
		/// Returns whether this font is the same as the other font.
		/// First param is the base font that's used to evaluate this appearance data's font.
		/// Compares the resultant font against the second param.
		/// </summary>
		/// <param name="baseFont">Instance of <see cref="Font"/> that appearance data's font
		/// inherits from.</param>
		/// <param name="appData">Instance of AppearanceData whose font to test with.</param>
		/// <returns>Returns whether the two fonts are the same. Returns true if they are and false otherwise.</returns>
		public bool IsSameFont( Font baseFont, ref AppearanceData appData )
		{
			bool hasFont = this.HasFontData;
			bool otherHasFont = appData.HasFontData;

			// When only one side has settings, that side matches the other exactly when its
			// settings resolve to baseFont, as the other side resolves to baseFont too.
			if ( ! hasFont && !otherHasFont )
				return true;
			else if ( hasFont != otherHasFont )
			{
				if ( hasFont )
					return ! this.FontData.IsFontDifferentThanBase( baseFont );
				else 
					return ! appData.FontData.IsFontDifferentThanBase( baseFont );
			}

			return this.FontData.IsSameFont( baseFont, appData.FontData );
		}

		#endregion // IsSameFont[4]

		#endregion // IsSameFont

		/// <summary>
		/// Specifies the font information that will be used to create a Font instance.
		/// </summary>
		/// <remarks>
		/// <p class="note">
		/// <b>Note:</b> Accessing this property causes the object to create a new instance of <see cref="Infragistics.Win.FontData"/>.
		/// If you don't want to create a new instance use the <see cref="HasFontData"/> 
		/// property to determine if a Appearance instance has a FontData object.
		/// </p>
		/// </remarks>
		public FontData FontData
		{
			get
			{
				// Reading this property creates a FontData on demand and notifies the owner. Code
				// that only needs to test for font settings should use HasFontData or
				// HasFontDataBeenCreated, which never allocate.
				if ( null == this.fontData )
				{
					this.fontData = new FontData( );

					if ( null != this.owner )
						this.owner.OnFontDataCreated( );
				}

				return this.fontData;
			}
		}

		/// <summary>
		/// Resets the FontData.
		/// </summary>
		public void ResetFontData( )
		{
			// The FontData instance is kept and only its settings are cleared, so
			// HasFontDataBeenCreated stays true afterward.
			if ( null != this.fontData )
				this.fontData.Reset( );
		}

		internal void DeserializeFontData( FontData fontData )
		{
			// Assigns without notifying the owner, unlike InitializeFontData.
			this.fontData = fontData;
		}

		/// <summary>
		/// Returns true if font data has been created and holds settings that should be serialized.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool HasFontData
		{
			get
			{
				if ( null == this.fontData )
					return false;

				// A FontData that exists but holds nothing to serialize counts as having no font
				// data.
				return fontData.ShouldSerialize( );
			}
		}

		internal bool HasFontDataBeenCreated
		{
			get
			{
				return null != this.fontData;
			}
		}

		internal void InitializeFontData( FontData fontData )
		{
			this.fontData = fontData;

			// A null FontData, or one set while there is no owner, raises no notification.
			if ( null != fontData && null != this.owner )
				this.owner.OnFontDataCreated( );
		}

		/// <summary>
		/// Determines the specified prop(s) has been requested.
		/// </summary>
		/// <param name="requestedProp">One or combination of props specified by AppearancePropFlags.</param>
		/// <returns>True if any one of the props specified by requestProp have been set, false otherwise.</returns>
		public bool HasPropertyBeenSet( AppearancePropFlags requestedProp )
		{
			// True when any flag in the mask is set, not only when all of them are. Font flags are
			// included by way of NonDefaultSettings.
			return ( AppearancePropFlags.NotSet != ( NonDefaultSettings & requestedProp ) );
		}

		/// <summary>
		/// Determines the specified prop(s) has been requested.
		/// </summary>
		/// <param name="propertiesToCheck">One or combination of props specified by AppearancePropFlags.</param>
		/// <returns>True if any of the props specified by propertiesToCheck have been set, false otherwise.</returns>
		public bool HavePropertiesBeenSet( AppearancePropFlags propertiesToCheck )
		{
			return AppearancePropFlags.NotSet != ( propertiesToCheck & NonDefaultSettings ); 
		}

		internal void AppendNonDefaultPropertyCount( StringBuilder sb, bool prefixAdded )
		{
			int count = 0;
			AppearancePropFlags props = this.NonDefaultSettings;
			// Counts set bits the same way as the loop in Merge, from the lowest bit up to the
			// highest set bit.
			long bitToProcess = 1;

			// Nothing is appended, not even the prefix, when no property is set.
			if ( props == AppearancePropFlags.NotSet )
				return;

			while ( props != AppearancePropFlags.NotSet )
			{
				AppearancePropFlags propToProcess = (AppearancePropFlags)bitToProcess;

				if ( ( props & propToProcess ) != 0 )
				{                    
					count++;
					props &= ~propToProcess;
				}

				bitToProcess *= 2;
			}

			if ( prefixAdded )
				sb.Append( " - " );

			// The format string is localized.
			//
			string formatStr = Shared.SR.GetString("PropertiesModifiedLiteral"); //"{0} Properties Modified";
			// A localized format string that is malformed is traced and skipped, so building the
			// text never throws here.
			try
			{
				sb.Append( string.Format( formatStr, count.ToString() ) );
			}
			catch ( FormatException ex )
			{
				global::Act.Shared.Diagnostics.Trace.WriteLine( ex, global::Act.Shared.Diagnostics.TraceCategory.UserInterface, TraceLevel.Info );
			}
		}

		internal void InternalSetOwner( Appearance owner )
		{
			// Sets the owner without the font notification that the Owner setter raises.
			this.owner = owner;
		}

		/// <summary>
		/// Specifies the properties that have been explicitly set in this instance. This can be used
		/// to determine if any properties have been set.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AppearancePropFlags NonDefaultSettings
		{
			get
			{
				// Font flags live in FontData, so they are combined in here; merging and the
				// HasPropertyBeenSet checks then see font settings as well.
				if ( null != this.fontData )
					return this.nonDefaultSettings | this.fontData.NonDefaultSettings;

				return this.nonDefaultSettings;
			}
		}

		/// <summary>
		/// Specifies the cursor to use when the mouse is over the item.
		/// </summary>
		public Cursor Cursor
		{
			get
			{
				return this.cursor;
			}
			set
			{
				if ( value != this.cursor )
				{
					this.cursor = value;
					// For reference-type properties, null is the unset value.
					MaintainNonDefaultFlags( AppearancePropFlags.Cursor, null == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.Cursor );
				}
			}
		}

		/// <summary>
		/// Specifies whether to modify how the text appears when the text doesn't fit in the specified space.
		/// </summary>
		public TextTrimming TextTrimming
		{
			get
			{
				return this.textTrimming;
			}
			set
			{
				if ( value != this.textTrimming )
				{
					this.textTrimming = value;
					MaintainNonDefaultFlags( AppearancePropFlags.TextTrimming, TextTrimming.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.TextTrimming );
				}
			}
		}

		/// <summary>
		/// Specifies how the text associated with the control is to be horizontally aligned
		/// inside the control's drawing area.
		/// </summary>
		public HAlign TextHAlign
		{
			get
			{
				return this.textHAlign;
			}
			set
			{
				if ( value != this.textHAlign )
				{
					this.textHAlign = value;
					MaintainNonDefaultFlags( AppearancePropFlags.TextHAlign, HAlign.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.TextHAlign );
				}
			}
		}

		/// <summary>
		/// Specifies how the text associated with the control is to be vertically aligned
		/// inside the control's drawing area.
		/// </summary>
		public VAlign TextVAlign
		{
			get
			{
				return this.textVAlign;
			}
			set
			{
				if ( value != this.textVAlign )
				{
					this.textVAlign = value;
					MaintainNonDefaultFlags( AppearancePropFlags.TextVAlign, VAlign.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.TextVAlign );
				}
			}
		}

		/// <summary>
		/// Specifies the horizontal alignment for the image.
		/// </summary>
		public HAlign ImageHAlign
		{
			get
			{
				return this.imageHAlign;
			}
			set
			{
				if ( value != this.imageHAlign )
				{
					this.imageHAlign = value;
					MaintainNonDefaultFlags( AppearancePropFlags.ImageHAlign, HAlign.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageHAlign );
				}
			}
		}

		/// <summary>
		/// Specifies the vertical alignment for the image.
		/// </summary>
		public VAlign ImageVAlign
		{
			get
			{
				return this.imageVAlign;
			}
			set
			{
				if ( value != this.imageVAlign )
				{
					this.imageVAlign = value;
					MaintainNonDefaultFlags( AppearancePropFlags.ImageVAlign, VAlign.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageVAlign );
				}
			}
		}

		/// <summary>
		/// Image which is used to fill the background if <see cref="Appearance.ImageBackgroundStyle"/> 
		/// property is not set to 'None'.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> the BackgroundImage property will not get replaced if it's tiled.
		/// </p>
		/// </remarks>
		public System.Drawing.Image ImageBackground
		{
			get
			{
				return this.imageBackground;
			}
			set
			{
				if ( value != this.imageBackground )
				{
					this.imageBackground = value;
					MaintainNonDefaultFlags( AppearancePropFlags.ImageBackground, null == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackground );
				}
			}
		}


		/// <summary>
		/// Alpha level for image background.
		/// </summary>
		public Alpha ImageBackgroundAlpha
		{
			get
			{
				return this.imageBackgroundAlpha;
			}
			set
			{
				if ( value != this.imageBackgroundAlpha )
				{
					this.imageBackgroundAlpha = value;
					MaintainNonDefaultFlags( AppearancePropFlags.ImageBackgroundAlpha, Alpha.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackgroundAlpha );
				}
			}
		}

		/// <summary>
		/// Specifies the image. This can be an Image instance or an index into an image list.
		/// </summary>
		public object Image
		{
			get
			{
				return this.image;
			}
			set
			{
				if ( value != this.image )
				{
					this.image = value;
					MaintainNonDefaultFlags( AppearancePropFlags.Image, null == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.Image );
				}
			}
		}

		/// <summary>
		/// Specifies the origin of the background image (if any specified)
		/// </summary>
		public ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get
			{
				return this.imageBackgroundOrigin;
			}
			set
			{
				if ( value != this.imageBackgroundOrigin )
				{
					this.imageBackgroundOrigin = value;
					// Relative, not a Default member, is the value treated as unset for this
					// property.
					MaintainNonDefaultFlags( AppearancePropFlags.ImageBackgroundOrigin, ImageBackgroundOrigin.Relative == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackgroundOrigin );
				}
			}
		}

		/// <summary>
		/// Specifies the style of the background image.
		/// </summary>
		public ImageBackgroundStyle ImageBackgroundStyle
		{
			get
			{
				return this.imageBackgroundStyle;
			}
			set
			{
				if ( value != this.imageBackgroundStyle )
				{
					this.imageBackgroundStyle = value;
					MaintainNonDefaultFlags( AppearancePropFlags.ImageBackgroundStyle, ImageBackgroundStyle.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackgroundStyle );
				}
			}
		}

		#region GetBackColor

		/// <summary>
		/// Gets the specified backcolor of the element. This method determines the appropriate back 
		/// color to use based on whether the UI element for which the appearance is being resolved is 
		/// enabled or disabled and whether BackColorDisabled is set or not.
		/// </summary>
		/// <param name="enabled">Tells which element this is - disabled or not.</param>
		/// <returns>Returns the back color of the specified ui element based on whether it's enabled or not. If enabled is false and BackColorDisabled color is not set, then it returns the BackColor property value.</returns>
		public System.Drawing.Color GetBackColor( bool enabled )
		{
			// If the control is disabled, and someone set BackColorDisabled, then we should use that color.
			//
			if ( ! enabled && this.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
				return this.BackColorDisabled;

			return this.BackColor;
		}


		#endregion // GetBackColor
		#region GetBackColor2

		/// <summary>
		/// Gets the specified backcolor2 of the element. This method determines the appropriate back 
		/// color 2 to use based on whether the UI element for which the appearance is being resolved is 
		/// enabled or disabled and whether BackColorDisabled2 is set or not.
		/// </summary>
		/// <remarks>
		/// <p class="body">If enabled is false, method checks if BackColorDisabled2 is set and returns
		/// it if it is. If BackColorDisabled2 is not set, it returns the BackColor2 and if BackColor2
		/// is not set, it jump by jumps to <see cref="GetBackColor"/> method and returns the value
		/// it returns from <see cref="GetBackColor"/> method. GetBackColor method first checks for
		/// BackColorDisabled and returns that if it's set and will return back color if it is not.</p>
		/// </remarks>
		/// <param name="enabled">Tells which element this is - disabled or not.</param>
		/// <returns>Returns the back color 2 of the specified element based on whether it's enabled or not.</returns>
		public System.Drawing.Color GetBackColor2( bool enabled )
		{
			// If the control is disabled, and someone set BackColorDisabled2, then we should use that color.
			//
			if ( ! enabled && this.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled2 ) )
				return this.BackColorDisabled2;

			// Fallback order: the disabled second colour when disabled, then BackColor2, then
			// whatever GetBackColor gives for the same state. An unset BackColor2 therefore draws
			// a gradient whose two ends are one colour.
			if ( this.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				return this.BackColor2;

			return GetBackColor( enabled );
		}


		#endregion // GetBackColor2
		#region GetForeColor

		/// <summary>
		/// Gets the specified foreground color of the element. This method determines the appropriate back 
		/// color to use based on whether the UI element for which the appearance is being resolved is 
		/// enabled or disabled and whether ForeColorDisabled is set or not. If ForeColorDisabled is not set
		/// and the control is disabled this method returns SystemColors.GrayText
		/// </summary>
		/// <param name="enabled">Tells which element this is - disabled or not.</param>
		/// <returns>Returns the fore color of the specified element based on whether it's enabled or not. </returns>
		public System.Drawing.Color GetForeColor( bool enabled )
		{
			// Unlike the back colours, a disabled element without ForeColorDisabled gets the
			// system gray-text colour, not ForeColor.
			if ( ! enabled )
			{
				if ( this.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
					return this.ForeColorDisabled;
				else
					return SystemColors.GrayText;
			}

			return this.ForeColor;
		}


		#endregion // GetForeColor
		#region GetImage

		/// <summary>
		/// Returns an Image appropriate for the specified UI element.
		/// </summary>
		/// <param name="imageList">The ImageList that is used to extract the image from.</param>
		/// <returns>An Image instance.</returns>
		public System.Drawing.Image GetImage( System.Windows.Forms.ImageList imageList )
		{
			// Image can be an Image instance or an index into imageList. Without a list an index
			// gives null, as does an index outside the list's range.
			if ( null == this.image )
				return null;

			// if the image is already an image just return it
			if ( this.image is System.Drawing.Image )
				return (System.Drawing.Image)this.image;

			if ( null != imageList )
			{
				int imageListIndex = -1;

				// first see if the object allows conversion to an int32
				if ( this.image is IConvertible )
					imageListIndex = System.Convert.ToInt32( this.image );
				else
				{
					TypeConverter c = TypeDescriptor.GetConverter( image.GetType( ) );

					if ( c.CanConvertTo( typeof( int ) ) )
						imageListIndex = (int)c.ConvertTo( image, typeof( int ) );
				}

				if ( imageListIndex > -1 && imageListIndex < imageList.Images.Count )
					return imageList.Images[ imageListIndex ];
			}

			return null;
		}


		#endregion // GetImage
		#region AlphaOverride
		/// <summary>
		/// Specifies the alpha level to be used to alpha-blend the image. When the object is a bitmap or other
		/// color image this property can be used to specify the alpha level to use in alpha-blending the image.
		/// </summary>
		public Alpha ImageAlpha
		{
			get
			{
				return this.imageAlpha;
			}
			set
			{
				if ( this.imageAlpha != value )
				{
					this.imageAlpha = value;
					MaintainNonDefaultFlags( AppearancePropFlags.ImageAlpha, Alpha.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageAlpha );
				}
			}
		}
		#endregion
		#region ThemedElementAlphaOverride
		/// <summary>
		/// Alpha level to use to draw the hottrack elements in the ui.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows control of the alpha level to use for hottrack elements. Specifically this property
		/// is used in <see cref="Infragistics.Win.SpinnerButtonUIElement"/>. For example, to change the alpha level to use
		/// to draw spinner element in spin buttons hottrack state, set the appearance object of the spin button to an appearance 
		/// object and set its ThemedElementAlpha property.</p>
		/// </remarks>
		public Alpha ThemedElementAlpha
		{
			get
			{
				return this.themedElementAlpha;
			}
			set
			{
				if ( this.themedElementAlpha != value )
				{
					this.themedElementAlpha = value;
					MaintainNonDefaultFlags( AppearancePropFlags.ThemedElementAlpha, Alpha.Default == value );
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ThemedElementAlpha );
				}
			}
		}
		#endregion

		/// <summary>
		/// Returns a copy of this instance that has no owner.
		/// </summary>
		public AppearanceData Clone( )
		{
			// Same copy rules as Merge's fast path: FontData with settings is cloned, empty
			// FontData is dropped, and the owner is cleared.
			return new AppearanceData( ref this );
		}

		#region Non-Released

		private object image;

		private Alpha imageAlpha;

		private System.Drawing.Image imageBackground;

		private Alpha imageBackgroundAlpha;

		private HAlign imageHAlign;

		private VAlign imageVAlign;

		private HAlign textHAlign;

		private VAlign textVAlign;

		private Appearance owner;

		private System.Drawing.Color backColor;
		
		private System.Drawing.Color backColor2;

		private System.Drawing.Color foreColor;
		
		private System.Drawing.Color backColorDisabled;
		
		private System.Drawing.Color backColorDisabled2;
		
		private System.Drawing.Color foreColorDisabled;
		
		private System.Drawing.Color borderColor;

		private System.Drawing.Color borderColor3DBase;

		/// <summary>
		/// Specifies details about the font for the Element.
		/// </summary>
		private FontData fontData;

		private Cursor cursor;
		
		private ImageBackgroundOrigin imageBackgroundOrigin;

		private ImageBackgroundStyle imageBackgroundStyle;
		
		private short alphaLevel;
		
		private Alpha borderAlpha;
		
		private Alpha backColorAlpha;
		
		private Alpha foregroundAlpha;

		private TextTrimming textTrimming;

		private GradientStyle backGradientStyle;
		
		private Alpha themedElementAlpha;

		private BackHatchStyle backHatchStyle;

		// The bit-wise or of all non-default propties in this object. This is used
		// to determine if any property in this object has been set.
		//
		private AppearancePropFlags nonDefaultSettings;

		private GradientAlignment backGradientAlignment;

		#endregion
	}
}
