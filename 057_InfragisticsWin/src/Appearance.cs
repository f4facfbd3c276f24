using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Infragistics.Shared;
using System.Runtime.Serialization;
using Infragistics.Win.Design;
using System.Security.Permissions;
using System.Security;
using Infragistics.Shared.Serialization;
using Image = System.Drawing.Image;

namespace Infragistics.Win
{
	/// <summary>
	/// This structure defines a set of properties that can be applied to an object in order to
	/// define its visual properties.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// Unlike the other appearance related classes, this one does not externalize the data. Instead,
	/// the data is stored here. Not only does this make usage of this structure simpler for the
	/// programmer, it also adds slightly to efficiency of operation.
	/// </p>
	/// <p class="body">
	/// Even though this structure has several properties, only a small subset of them are usually
	/// set by the programmer. In other words, the structure has a lot of capabilities, but a typical
	/// use of it is simple.
	/// </p>
	/// <seealso cref="AppearanceData"/>
	/// </remarks>
	[ Serializable ]
	[ TypeConverter(typeof(Appearance.AppearanceTypeConverter)) ]
	// Since this implements ISerializable we must explicitly provide another implementation
	// of ISerializable since we inherit from a class that label its ISerializable implementation
	// abstract.
	//
	public class Appearance : AppearanceBase, ISerializable
	{
		// Instance of AppearanceData, which stores the data manipulated through properties
		// in this class.
		//
		/// <summary>
		/// Underlying data
		/// </summary>
		protected AppearanceData dataValue;

		private bool					fontPropChangeHooked;

		#region Data

		/// <summary>
		/// Gets/sets the underlying data. When getting the value a copy of the data is returned since
		/// that it is how Appearance works since it does not externalize any of its properties.
		/// </summary>
		[ Browsable( false ) ]
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public override AppearanceData Data
		{
			get
			{
				// we need to return a copy of the data since this class doesn't externalize
				// any of its property values
				return this.dataValue.Clone( );
			}
		}

		#endregion // Data

		#region ctor

		/// <summary>
		/// Constructor
		/// </summary>
		public Appearance( ) : base( )
		{
			// The data field is assigned in place with no allocation beforehand, so this relies on
			// AppearanceData being a value type. Every constructor must set the owner, or property
			// changes on the data have nowhere to report.
			this.dataValue.Owner = this;
		}

        /// <summary>
        /// Light weight constructor
        /// </summary>
        public Appearance(ref AppearanceData sourceData) : base()
		{
			// The source is cloned so this instance never shares state with the caller's copy. The
			// owner is set after the clone so it refers to this instance rather than to whatever
			// owner the copied data carried.
			this.dataValue = sourceData.Clone();
            this.dataValue.Owner = this;
        }


		/// <summary>
		/// Constructs an <see cref="Appearance"/> instance by specifying its key.
		/// </summary>
		/// <param name="key">The new instance's key</param>
		/// <remarks>
		/// <para class="body">
		/// This constructor in particular is useful for creating instances that are
		/// to be stored in an <see cref="UltraWinTree"/> as its styles, since
		/// <see cref="UltraWinTreeStyle"/> and ultimately <see cref="AppearancesCollection"/>
		/// depend on the instances' keys at run-time for association purposes.
		/// </para>
		/// </remarks>
		/// <seealso cref="Key"/>
		/// <seealso cref="UltraWinTree.Styles"/>
		/// <seealso cref="UltraWinTreeStyle"/>
		/// <seealso cref="AppearancesCollection"/>
		public Appearance( string key ) : base( key )
		{
			this.dataValue.Owner = this;
		}

		/// <summary>
		/// Constructs an <see cref="Appearance"/> instance by specifying its key.
		/// </summary>
		/// <param name="key">The key to use in associating the new instance with its owner</param>
		/// <param name="id">The ID of the new instance, which is used as an alternative in associating the appearance with its owner</param>
		/// <remarks>
		/// <para class="body">
		/// This constructor in particular is useful for creating instances that are
		/// to be stored in an <see cref="UltraWinTree"/> as its styles, since
		/// <see cref="UltraWinTreeStyle"/> and ultimately <see cref="AppearancesCollection"/>
		/// depend on the instances' keys at run-time for association purposes.
		/// </para>
		/// </remarks>
		/// <seealso cref="Key"/>
		/// <seealso cref="UltraWinTree.Styles"/>
		/// <seealso cref="UltraWinTreeStyle"/>
		/// <seealso cref="AppearancesCollection"/>
		public Appearance( string key, int id ) : base( key, id )
		{
			this.dataValue.Owner = this;
		}

		/// <summary>
		/// Constructs an <see cref="Appearance"/> instance and specifies its ID.
		/// </summary>
		/// <param name="id">The ID of the new instance</param>
		/// <seealso cref="AppearanceBase.InternalID"/>
		public Appearance( int id ) : base( id )
		{
			this.dataValue.Owner = this;
		}	

		#endregion // ctors

		#region Methods

		#region ShouldSerialize

		/// <summary>
		/// Returns a value indicating whether property values should be serialized.
		/// </summary>
		/// <returns>True if any property values should be serialized; otherwise False</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public override bool ShouldSerialize( )
		{
			// NonDefaultSettings is a bitmask with one bit per property, so any set property makes
			// it non-zero. Font data and Tag are checked separately because they are not part of
			// that mask. An untouched appearance, with no properties set, no configured font data
			// and no tag, returns false.
			return 
				// Use long bitmask instead of int since now we have more than 32 prop ids.
				// 
				this.dataValue.NonDefaultSettings != 0
				|| this.ShouldSerializeFontData( ) || base.ShouldSerializeTag( );
		}
		
		#endregion // ShouldSerialize

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when the specified subobject has been changed. This method raises the PropChange event that is caught by the owner of this instance.
		/// </summary>
		/// <param name="propChange">provides information about the changed property</param>
		/// <remarks>
		/// <para class="body">
		/// Don't call this method DO NOT call OnPropChanged(). Call OnPropChanged(PropChangeInfo) or OnPropChanged(Enum). 
		///For PropChangeInfo call the AddChild() method to specify the details of the subobject PropChange.
		/// Set includeChildren to true, if you want PropertyChanged to be raised for each subobject property change or
		/// to false if you wish to raise or listen for just the subobject change.
		///For each child property that changed add a child PropChangeInfo that describes the property that changed 
		///on the sub-object.  Call the OnPropChanged(Enum, PropChangeInfo) method, optionally including the enum
		///value that corresponds to the property on this object that has been changed due to the sub-object's prop change.
		/// </para>
		/// </remarks>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// HasFontDataBeenCreated is tested first so the comparison does not go through the
			// FontData getter for an instance that does not exist yet. Only changes that come from
			// this appearance's own font data are forwarded, re-labelled as a FontData change.
			// Changes from any other sub-object are dropped here.
			if ( this.dataValue.HasFontDataBeenCreated && propChange.Source == this.dataValue.FontData )
			{
				// Find this PropChangeInfo and replace it with Appearance PropId.
				//
				this.NotifyPropChange( AppearancePropIds.FontData, propChange );
				// The return ends handling once the font data change has been forwarded, so
				// nothing after this point treats it as a general change.
				return;
			}
			
		}

		#endregion // OnSubObjectPropChanged

		// Called by the AppearanceData when its FontData is created or the owner is set, so the
		// font data's changes reach OnSubObjectPropChanged.
		internal void OnFontDataCreated( )
		{
			this.dataValue.FontData.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.dataValue.FontData.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		#region Clone

		/// <summary>
		/// Returns a new instance containing cloned data.
		/// </summary>
		/// <returns>An object containing cloned data</returns>
		public override object Clone()
		{

			// create a new instance and clone the data
			Appearance appearance = new Appearance();
			// This replaces the whole data value, including the owner that the constructor set, so
			// the clone briefly holds data whose owner came from the source. The Initialize call
			// below must follow this assignment so the owner points back at the clone.
			appearance.dataValue = this.dataValue.Clone();
			
			// Font data is cloned on its own so the clone and the source never share one FontData
			// instance; a change to one would otherwise raise notifications on the other. When the
			// source has no font data, null is passed so the clone does not create an empty
			// FontData.
			if ( this.dataValue.HasFontData )
				appearance.Initialize( appearance, this.FontData.Clone() );
			else
				appearance.Initialize( appearance, null );

			// Copy the key too.
			// 
			appearance.Key = this.Key;

			// Set the UserData member variable instead of the property because the Clone()
			// will clone the UserData which will cause the subscriber to the property
			// changed event to get hooked up which we don't want since the clone should be considered
			// a new independent object 
			appearance.tagValue = this.Tag;

			// return the clone
			return appearance;
		}

		#endregion // Clone

		#region Initialize

		/// <summary>
		/// Owner is the appearance the data and its font data report changes to. Pass null for
		/// fontData to leave the font data uncreated rather than create an empty one.
		/// </summary>
		private void Initialize( Appearance owner, FontData fontData )
		{
			// ensure the font data is properly synced with the owner
			this.dataValue.InternalSetOwner( owner );

			// if we didn't get fontdata, make sure our data's fontdata member is
			// also cleared so we don't instantiate the font data instance
			this.dataValue.InitializeFontData( fontData );
		}

		#endregion // Initialize

		#region ISerializable stuff

		/// <summary>
		/// Protected Constructor. Included since this class implements ISerializable.
		/// </summary>
		protected Appearance( SerializationInfo info, StreamingContext context )
		{
			// No key or ID is passed to a base constructor here, so Key and Id start unset and are
			// filled only if the stream holds entries for them.
			this.dataValue.Owner = this;

			// Entries are matched by name, so the order they come in does not matter. Names that
			// are not listed below are skipped without error, which lets streams that hold extra
			// entries still load.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while ( enumerator.MoveNext() )
			{
				SerializationEntry entry = enumerator.Current;

				// Each case passes the current property value to DeserializeProperty as the
				// fallback, so an entry that cannot be read leaves that property at its default
				// rather than failing. The names must match the ones written in GetObjectData
				// exactly.
				switch ( entry.Name )
				{
					case "Key":
						// Setting Key during deserialization goes through the normal property
						// setter, including any side effects the base class attaches to it.
						this.Key = (string)Utils.DeserializeProperty( entry, typeof( string ), this.Key );
						break;
					case "AlphaLevel":
						// AlphaLevel is read as a short, matching the type of the property.
						this.AlphaLevel = (short)Utils.DeserializeProperty( entry, typeof( short ), this.AlphaLevel );
						break;
					case "BackColor":
						this.BackColor = (Color)Utils.DeserializeProperty( entry, typeof( Color ), this.BackColor );
						break;
					case "BackColor2":
						this.BackColor2 = (Color)Utils.DeserializeProperty( entry, typeof( Color ), this.BackColor2 );
						break;
					case "BackColorDisabled":
						this.BackColorDisabled = (Color)Utils.DeserializeProperty( entry, typeof( Color ), this.BackColorDisabled );
						break;
					case "BackColorDisabled2":
						this.BackColorDisabled2 = (Color)Utils.DeserializeProperty( entry, typeof( Color ), this.BackColorDisabled2 );
						break;
					case "BackColorAlpha":
						// The Alpha and other enum setters reject undefined values, so a stream
						// holding an out-of-range value throws here rather than storing it.
						this.BackColorAlpha = (Alpha)Utils.DeserializeProperty( entry, typeof( Alpha ), this.BackColorAlpha );
						break;
					case "BackHatchStyle":
						this.BackHatchStyle = (BackHatchStyle)Utils.DeserializeProperty( entry, typeof( BackHatchStyle ), this.BackHatchStyle );
						break;
					case "BackGradientAlignment":
						this.BackGradientAlignment = (GradientAlignment)Utils.DeserializeProperty( entry, typeof( GradientAlignment ), this.BackGradientAlignment );
						break;
					case "BackGradientStyle":
						this.BackGradientStyle = (GradientStyle)Utils.DeserializeProperty( entry, typeof( GradientStyle ), this.BackGradientStyle );
						break;
					case "BorderAlpha":
						this.BorderAlpha = (Alpha)Utils.DeserializeProperty( entry, typeof( Alpha ), this.BorderAlpha );
						break;
					case "BorderColor":
						this.BorderColor = (Color)Utils.DeserializeProperty( entry, typeof( Color ), this.BorderColor );
						break;
					case "BorderColor3DBase":
						this.BorderColor3DBase = (Color)Utils.DeserializeProperty( entry, typeof( Color ), this.BorderColor3DBase );
						break;
					case "Cursor":
						// A Cursor entry goes through the property setter, so the same value rules
						// apply as when a caller sets the cursor.
						this.Cursor = (Cursor)Utils.DeserializeProperty( entry, typeof( Cursor ), this.Cursor );
						break;
					case "FontData":
						// FontData has no setter, so the stored instance is handed to the data.
						// This also keeps the font data tied to this appearance as its owner.
						this.dataValue.DeserializeFontData( (FontData)Utils.DeserializeProperty( entry, typeof( FontData ), this.FontData ) );
						break;
					case "ForeColor":
						this.ForeColor = (Color)Utils.DeserializeProperty( entry, typeof( Color ), this.ForeColor );
						break;
					case "ForeColorDisabled":
						this.ForeColorDisabled = (Color)Utils.DeserializeProperty( entry, typeof( Color ), this.ForeColorDisabled );
						break;
					case "ForegroundAlpha":
						this.ForegroundAlpha = (Alpha)Utils.DeserializeProperty( entry, typeof( Alpha ), this.ForegroundAlpha );
						break;
					case "Id":
						// The ID is written straight into the field, because no setter for it is
						// used here. This keeps the ID that was saved, so the Collection setter
						// does not replace it with a newly generated one.
						this.internalIDValue = (int)Utils.DeserializeProperty( entry, typeof( int ), this.internalIDValue );
						break;
					case "Image":
						// Image may hold either an Image or an integer image-list index, so it is
						// read as a plain object rather than cast to one type.
						this.Image = Utils.DeserializeObjectProperty( entry );
						break;
					case "ImageAlpha":
						this.ImageAlpha = (Alpha)Utils.DeserializeProperty( entry, typeof( Alpha ), this.ImageAlpha );
						break;
					case "ImageBackground":
						// ImageBackground is always an Image, so unlike Image it is read with a
						// typed cast.
						this.ImageBackground = (Image)Utils.DeserializeProperty( entry, typeof( Image ), this.ImageBackground );
						break;
					case "ImageBackgroundAlpha":
						this.ImageBackgroundAlpha = (Alpha)Utils.DeserializeProperty( entry, typeof( Alpha ), this.ImageBackgroundAlpha );
						break;
					case "ImageBackgroundOrigin":
						this.ImageBackgroundOrigin = (ImageBackgroundOrigin)Utils.DeserializeProperty( entry, typeof( ImageBackgroundOrigin ), this.ImageBackgroundOrigin );
						break;
					case "ImageBackgroundStyle":
						this.ImageBackgroundStyle = (ImageBackgroundStyle)Utils.DeserializeProperty( entry, typeof( ImageBackgroundStyle ), this.ImageBackgroundStyle );
						break;
					case "ImageHAlign":
						this.ImageHAlign = (HAlign)Utils.DeserializeProperty( entry, typeof( HAlign ), this.ImageHAlign );
						break;
					case "ImageVAlign":
						this.ImageVAlign = (VAlign)Utils.DeserializeProperty( entry, typeof( VAlign ), this.ImageVAlign );
						break;
					case "TextTrimming":
						this.TextTrimming = (TextTrimming)Utils.DeserializeProperty( entry, typeof( TextTrimming ), this.TextTrimming );
						break;
					case "TextHAlign":
						this.TextHAlign = (HAlign)Utils.DeserializeProperty( entry, typeof( HAlign ), this.TextHAlign );
						break;
					case "TextVAlign":
						this.TextVAlign = (VAlign)Utils.DeserializeProperty( entry, typeof( VAlign ), this.TextVAlign );
						break;
					case "Tag":
						// The base class owns the Tag format, so reading it is handed to the base
						// class.
						this.DeserializeTag( entry );
						break;
					case "ThemedElementAlpha":
						this.ThemedElementAlpha = (Alpha)Utils.DeserializeProperty( entry, typeof( Alpha ), this.ThemedElementAlpha );
						break;
				}
			}
		}

		/// <summary>
		/// Serializing requires the SerializationFormatter permission. Callers without it are
		/// refused before any state is written.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context )
		{
			// The assembly name is fixed, so the stream names this assembly for the type no matter
			// which assembly the serializing caller is in.
			info.AssemblyName = "Infragistics.Win";
			
			// Only properties that differ from their defaults are written, so a freshly created
			// appearance produces a stream with little more than its ID. Each name written here
			// must match a case in the deserializing constructor, or that value is lost on reload.
			if ( this.ShouldSerializeKey( ) )
				Utils.SerializeProperty( info, "Key", this.Key );

			if ( this.ShouldSerializeAlphaLevel( ) )
				Utils.SerializeProperty( info, "AlphaLevel", this.AlphaLevel );

			if ( this.ShouldSerializeBackColor() )
				Utils.SerializeProperty( info, "BackColor", this.BackColor );

			if ( this.ShouldSerializeBackColor2() )
				Utils.SerializeProperty( info, "BackColor2", this.BackColor2 );

			if ( this.ShouldSerializeBackColorDisabled() )
				Utils.SerializeProperty( info, "BackColorDisabled", this.BackColorDisabled );

			if ( this.ShouldSerializeBackColorDisabled2() )
				Utils.SerializeProperty( info, "BackColorDisabled2", this.BackColorDisabled2 );

			if ( this.ShouldSerializeBackColorAlpha() )
				Utils.SerializeProperty( info, "BackColorAlpha", this.BackColorAlpha );

			if ( this.ShouldSerializeBackHatchStyle() )
				Utils.SerializeProperty( info, "BackHatchStyle", this.BackHatchStyle );

			if ( this.ShouldSerializeBackGradientAlignment() )
				Utils.SerializeProperty( info, "BackGradientAlignment", this.BackGradientAlignment );

			if ( this.ShouldSerializeBackGradientStyle() )
				Utils.SerializeProperty( info, "BackGradientStyle", this.BackGradientStyle );

			if ( this.ShouldSerializeBorderAlpha() )
				Utils.SerializeProperty( info, "BorderAlpha", this.BorderAlpha );

			if ( this.ShouldSerializeBorderColor() )
				Utils.SerializeProperty( info, "BorderColor", this.BorderColor );

			if ( this.ShouldSerializeBorderColor3DBase() )
				Utils.SerializeProperty( info, "BorderColor3DBase", this.BorderColor3DBase );

			if ( this.ShouldSerializeCursor() )
				Utils.SerializeProperty( info, "Cursor", this.Cursor );

			// Font data is written only when it has been configured, so an appearance that never
			// touched FontData stores no font entry and reloads with none.
			if ( this.ShouldSerializeFontData() )
				Utils.SerializeProperty( info, "FontData", this.FontData );
	
			if ( this.ShouldSerializeForeColor() )
				Utils.SerializeProperty( info, "ForeColor", this.ForeColor );

			if ( this.ShouldSerializeForeColorDisabled() )
				Utils.SerializeProperty( info, "ForeColorDisabled", this.ForeColorDisabled );

			if ( this.ShouldSerializeForegroundAlpha() )
				Utils.SerializeProperty( info, "ForegroundAlpha", this.ForegroundAlpha );

			// Image is written as an object because it may be an Image or an integer image-list
			// index.
			if ( this.ShouldSerializeImage() )
				Utils.SerializeObjectProperty( info, "Image", this.Image );

			if ( this.ShouldSerializeImageAlpha() )
				Utils.SerializeProperty( info, "ImageAlpha", this.ImageAlpha );

			if ( this.ShouldSerializeImageBackground() )
				Utils.SerializeProperty( info, "ImageBackground", this.ImageBackground );

			if ( this.ShouldSerializeImageBackgroundAlpha() )
				Utils.SerializeProperty( info, "ImageBackgroundAlpha", this.ImageBackgroundAlpha );

			if ( this.ShouldSerializeImageBackgroundOrigin() )
				Utils.SerializeProperty( info, "ImageBackgroundOrigin", this.ImageBackgroundOrigin );

			if ( this.ShouldSerializeImageBackgroundStyle() )
				Utils.SerializeProperty( info, "ImageBackgroundStyle", this.ImageBackgroundStyle );

			if ( this.ShouldSerializeImageHAlign() )
				Utils.SerializeProperty( info, "ImageHAlign", this.ImageHAlign );

			if ( this.ShouldSerializeImageVAlign() )
				Utils.SerializeProperty( info, "ImageVAlign", this.ImageVAlign );

			if ( this.ShouldSerializeTextTrimming() )
				Utils.SerializeProperty( info, "TextTrimming", this.TextTrimming );

			if ( this.ShouldSerializeTextHAlign() )
				Utils.SerializeProperty( info, "TextHAlign", this.TextHAlign );

			if ( this.ShouldSerializeTextVAlign() )
				Utils.SerializeProperty( info, "TextVAlign", this.TextVAlign );

			// The base class decides whether Tag is written and how.
			base.SerializeTag( info );

			if ( this.ShouldSerializeThemedElementAlpha() )
				Utils.SerializeProperty( info, "ThemedElementAlpha", this.ThemedElementAlpha );

 			// The ID is always written, even when it is zero. This keeps the position of an
 			// appearance within its collection stable after a round trip.
 			Utils.SerializeProperty( info, "Id", this.internalIDValue );
		}

		#endregion // ISerializable stuff

		#endregion // Methods

		#region Overloaded utility methods

		#region IndexInCollection

		/// <summary>
		/// Returns -1 when the appearance is in neither its own collection nor its holder's
		/// collection. A direct collection takes priority over the holder's.
		/// </summary>
		internal int IndexInCollection
		{
			get
			{
				if ( null != this.Collection )
					return this.Collection.IndexOf( this );

				// Both the holder and its collection are checked for null, so an appearance with a
				// holder but no collection also returns -1.
				if ( null != this.Holder && null != this.Holder.Collection )
					return this.Holder.Collection.IndexOf( this );

				return -1;
			}
		}

		#endregion		// IndexInCollection

		#region ToString

		/// <summary>
		/// Returns a string representation of the instance.
		/// </summary>
		/// <returns>The instance's key (if any), and the number of non-default property settings</returns>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			bool inCollection = false;

			string key = this.Key;

			// The key part is shown only for appearances in a collection. There, an empty or null
			// key is shown as Key: "" so every entry in the list keeps the same form.
			if ( this.IndexInCollection >= 0 )
			{
				inCollection = true;
				if ( key != null && key.Length > 0 )
				{
					sb.Append( "Key: \"" );
					sb.Append( key );
					sb.Append( "\"" );
				}
				else
					sb.Append( "Key: \"\"" );
			}

			// The collection flag lets the count text be worded to follow the key part when one
			// was written.
			this.dataValue.AppendNonDefaultPropertyCount( sb, inCollection );

			return sb.ToString( );
		}

		#endregion // ToString

		#endregion
		
		#region Collection

		// Added Collection property override.
		// 
		internal AppearancesCollection Collection
		{
			get
			{
				// This returns null when the primary collection is not an AppearancesCollection.
				return this.PrimaryCollection as AppearancesCollection;
			}
			set
			{
				this.PrimaryCollection = value;

				// An ID is handed out only when none is set yet, so IDs restored by
				// deserialization or passed to a constructor survive being added to a collection.
				// Assigning null leaves the existing ID unchanged.
				if ( null != value && 0 == this.internalIDValue )
					this.internalIDValue = value.GetUniqueAppearanceID( );
			}
		}

		#endregion // Collection

		#region MergeData

		/// <summary>
		/// Merges the data in the current instance with the data of the target. The merge operations
		/// only take into account peroperties that have values set in this instance. The source of
		/// the merge operation remains unchanged.
		/// </summary>
		/// <param name="target">The target of the merge operation</param>
		/// <param name="requestedProps">Flags for the properties to be merged</param>
		/// <seealso cref="AppearanceData.Merge"/>
		public override void MergeData(ref AppearanceData target, ref AppearancePropFlags requestedProps)
		{
			// The stored data is passed by reference and is not copied. Merge reads from it, and
			// the requested flags are passed by reference so Merge can update them.
			AppearanceData.Merge( ref target, ref this.dataValue, ref requestedProps );
		}

		#endregion

		#region Reset

		/// <summary>
		/// Resets the appearance's property values to their defaults.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public override void Reset( )
		{
			// New data carries no owner, so the owner must be set again before any notification,
			// or later changes would not be reported. Reset replaces the font data along with
			// everything else.
			this.dataValue = new AppearanceData();
			this.dataValue.Owner = this;
			// One notification for the whole appearance is raised instead of one per property, and
			// it is raised only after the data has been replaced.
			NotifyPropChange( AppearancePropIds.Appearance );
		}

		#endregion		// Reset

		#region Property Accessors

		#region BackColor

		/// <summary>
		/// Represents the color used to paint the interior of an element's primary area.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <see cref="System.Drawing.Color.Empty"/>.
		/// Setting this property to <see cref="System.Drawing.Color.Empty"/> resets it to its default value.
		/// This property is of type <see cref="System.Drawing.Color"/> A color is represented by a 32-bit 
		/// value that is fully specified via its alpha, red, green, and blue components. Because applications 
		/// can work on many different computing platforms and display platforms, colors must be represented 
		/// as a constant value rather than relying on specific hardware. </p>
		/// </value>
		[ LocalizedDescription("LD_Appearance_P_BackColor") ]
		public override Color BackColor
		{
			get
			{
				return this.dataValue.BackColor;
			}
			set
			{
				this.dataValue.BackColor = value;
			}
		}

		#endregion // BackColor

		#region BackColor2

		/// <summary>
		/// Used with <see cref="BackColor"/> and <see cref="BackGradientStyle"/>
		/// to Represents the bottom color of the gradient when <see cref="BackGradientStyle"/> 
		/// is a value other than <b>GradientStyle.None</b>.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <see cref="System.Drawing.Color.Empty"/>.
		/// Setting this property to <see cref="System.Drawing.Color.Empty"/> resets it to its default value.
		/// This property is of type <see cref="System.Drawing.Color"/> . A color is represented by a 32-bit 
		/// value that is fully specified via its alpha, red, green, and blue components. Because applications 
		/// can work on many different computing platforms and display platforms, colors must be represented 
		/// as a constant value rather than relying on specific hardware. 
		/// </p>
		/// </value>
		/// <seealso cref="BackColor"/>
		/// <seealso cref="BackGradientStyle"/>
		[ LocalizedDescription("LD_Appearance_P_BackColor2") ]
		public override Color BackColor2
		{
			get
			{
				return this.dataValue.BackColor2;
			}
			set
			{
				this.dataValue.BackColor2 = value;
			}
		}

		#endregion // BackColor2

		#region BackColorDisabled

		/// <summary>
		/// Represents the color used to paint the interior of an element's primary area when the element
		/// is disabled (e.g. the UIElement's <see cref="UIElement.Enabled"/> property returns false).
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <see cref="System.Drawing.Color.Empty"/>.
		/// Setting this property to <see cref="System.Drawing.Color.Empty"/> resets it to its default value.
		/// This property is of type <see cref="System.Drawing.Color"/> . A color is represented by a 32-bit 
		/// value that is fully specified via its alpha, red, green, and blue components. Because applications 
		/// can work on many different computing platforms and display platforms, colors must be represented 
		/// as a constant value rather than relying on specific hardware. 
		/// </p>
		/// </value>
		[ LocalizedDescription("LD_Appearance_P_BackColorDisabled") ]
		public override Color BackColorDisabled
		{
			get
			{
				return this.dataValue.BackColorDisabled;
			}
			set
			{
				this.dataValue.BackColorDisabled = value;
			}
		}

		#endregion // BackColorDisabled

		#region BackColorDisabled2

		/// <summary>
		/// Used with <see cref="BackColorDisabled"/> and <see cref="BackGradientStyle"/> 
		/// to Represents the bottom color of the gradient on elements that are disabled retaining the <see cref="BackGradientStyle"/> property 
		/// of the element.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <see cref="System.Drawing.Color.Empty"/>.
		/// Setting this property to <see cref="System.Drawing.Color.Empty"/> resets it to its default value.
		/// This property is of type <see cref="System.Drawing.Color"/> A color is represented by a 32-bit 
		/// value that is fully specified via its alpha, red, green, and blue components. Because applications 
		/// can work on many different computing platforms and display platforms, colors must be represented 
		/// as a constant value rather than relying on specific hardware. 
		/// </p>
		/// </value>
		/// <seealso cref="BackColor2"/>
		/// <seealso cref="BackColorDisabled"/>
		/// <seealso cref="BackGradientStyle"/>
		[ LocalizedDescription("LD_Appearance_P_BackColorDisabled2") ]
		public override Color BackColorDisabled2
		{
			get
			{
				return this.dataValue.BackColorDisabled2;
			}
			set
			{
				this.dataValue.BackColorDisabled2 = value;
			}
		}

		#endregion // BackColorDisabled2

		#region BackColorAlpha

		/// <summary>
		/// Indicates the <see cref="System.Drawing.Color"/> to use for the elements primary area.
		/// </summary>
		/// <value>
		/// <para class="body">Indicates the <see cref="System.Drawing.Color"/> or alpha % to use for the elements primary area.  
		/// The <see cref="Alpha"/> property that can be configured: 
		/// </para>
		/// </value>
		/// <seealso cref="BackColor"/>
		/// <seealso cref="BackColor2"/>
		/// <seealso cref="BackColorDisabled"/>
		/// <seealso cref="BackColorDisabled2"/>
		/// <seealso cref="Alpha"/>
		/// <seealso cref="Infragistics.Win.Alpha"/>
		[ LocalizedDescription("LD_Appearance_P_BackColorAlpha") ]
		public override Alpha BackColorAlpha
		{
			get
			{
				return this.dataValue.BackColorAlpha;
			}
			set
			{
				// Enum.IsDefined accepts only declared values, so an integer cast to Alpha that
				// matches no member throws. The exception carries no message or parameter name.
				if ( !Enum.IsDefined( typeof( Alpha ), value ) )
					throw new ArgumentException( );

				this.dataValue.BackColorAlpha = value;
			}
		}

		#endregion // BackColorAlpha

		#region BackHatchStyle

		/// <summary>
		/// Represents the way in which to draw the backcolor of the area.
		/// </summary>
		/// <value>
		/// <para class="body">
		/// If no value has been set, the value of this property is <b>BackHatchStyle.None</b>. Setting
		/// this property to <b>BackHatchStyle.None</b> resets it to its default value. This property is 
		/// of type <see cref="BackHatchStyle"/>.
		/// </para>
		/// </value>
		[ LocalizedDescription("LD_Appearance_P_BackHatchStyle") ]
		public override BackHatchStyle BackHatchStyle
		{
			get
			{
				return this.dataValue.BackHatchStyle;
			}
			set
			{
				// The same declared-value check applies to every enum property setter below. A
				// combination of flags that is not itself a declared member is rejected as well.
				if ( !Enum.IsDefined( typeof( BackHatchStyle ), value ) )
					throw new ArgumentException( );

				this.dataValue.BackHatchStyle = value;
			}
		}

		#endregion		// BackHatchStyle

		#region BackGradientAlignment

		/// <summary>
		/// Represents the alignment of the gradient when <see cref="BackGradientStyle"/> is a value
		/// other than <b>GradientStyle.None</b>.
		/// </summary>
		/// <value>
		/// <para class="body">
		/// If no value has been set, the value of this property is <b>GradientAlignment.Element</b>. Setting
		/// this property to <b>GradientAlignment.Element</b> resets it t its default value. This property is
		/// of type <see cref="GradientAlignment"/>.
		/// </para>
		/// </value>
		[ LocalizedDescription("LD_AppearanceBase_P_BackGradientAlignment") ]
		public override GradientAlignment BackGradientAlignment
		{
			get
			{
				return this.dataValue.BackGradientAlignment;
			}
			set
			{
				if ( !Enum.IsDefined( typeof( GradientAlignment ), value ) )
					throw new ArgumentException( );

				this.dataValue.BackGradientAlignment = value;
			}
		}

		#endregion // BackGradientAlignment

		#region BackGradientStyle

		/// <summary>
		/// Represents the gradient style used to apply the bottom color of the gradient or, if no bottom color is 
		/// specified, the paint the other color of the gradient.
		/// </summary>
		/// <value>
		/// <para class="body">
		/// If no value has been set, the value of this property is <b>GradientStyle.None</b>. Setting
		/// this property to <b>GradientStyle.None</b> resets it to its default value. This property is of 
		/// type <see cref="GradientStyle"/>.
		/// </para>
		/// </value>
		[ LocalizedDescription("LD_Appearance_P_BackGradientStyle") ]
		public override GradientStyle BackGradientStyle
		{
			get
			{
				return this.dataValue.BackGradientStyle;
			}
			set
			{
				if ( !Enum.IsDefined( typeof( GradientStyle ), value ) )
					throw new ArgumentException( );

				this.dataValue.BackGradientStyle = value;
			}
		}

		#endregion // BackGradientStyle

		#region ForeColor

		/// <summary>
		/// Represents the color used to paint the element's text and toggle images.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <see cref="System.Drawing.Color.Empty"/>.
		/// Setting this property to <see cref="System.Drawing.Color.Empty"/> resets it to its default value.
		/// This property is of type <see cref="System.Drawing.Color"/>. A color is represented by a 32-bit 
		/// value that is fully specified via its alpha, red, green, and blue components. Because applications 
		/// can work on many different computing platforms and display platforms, colors must be represented 
		/// as a constant value rather than relying on specific hardware. 
		/// </p>
		/// <p class="body">
		/// Note the distinction between this property and the <see cref="ForegroundAlpha"/> property. If
		/// you specify a <see cref="ForegroundAlpha"/> instead of a <see cref="ForeColor"/>, the ForeColor 
		/// will be the color you would see if you blended the <see cref="ForegroundAlpha"/> with the 
		/// <see cref="BackColor"/>.
		/// </p>
		/// </value>
		/// <seealso cref="ForegroundAlpha"/>
		[ LocalizedDescription("LD_Appearance_P_ForeColor") ]
		public override Color ForeColor
		{
			get
			{
				return this.dataValue.ForeColor;
			}
			set
			{
				this.dataValue.ForeColor = value;
			}
		}

		#endregion // ForeColor

		#region ForeColorDisabled

		/// <summary>
		/// Represents the color used to paint the element's text and toggle images when the element
		/// is disabled (e.g. the UIElement's <see cref="UIElement.Enabled"/> property returns false).
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <see cref="System.Drawing.Color.Empty"/>.
		/// Setting this property to <see cref="System.Drawing.Color.Empty"/> resets it to its default value.
		/// This property is of type <see cref="System.Drawing.Color"/> . A color is represented by a 32-bit 
		/// value that is fully specified via its alpha, red, green, and blue components. Because applications 
		/// can work on many different computing platforms and display platforms, colors must be represented 
		/// as a constant value rather than relying on specific hardware. 
		/// </p>
		/// </value>
		[ LocalizedDescription("LD_Appearance_P_ForeColorDisabled") ]
		public override Color ForeColorDisabled
		{
			get
			{
				return this.dataValue.ForeColorDisabled;
			}
			set
			{
				this.dataValue.ForeColorDisabled = value;
			}
		}

		#endregion // ForeColorDisabled

		#region ForegroundAlpha
	
		/// <summary>
		/// Represents the color used to paint the element's text and toggle images.
		/// </summary>
		/// <value>
		/// <para class="body">
		/// Any non-zero value set for this property will cause the element's 
		/// text and toggle images to be painted using the specified alpha value as 
		/// the color instead of using the element's <see cref="ForeColor"/>.
		/// </para>
		/// <p class="body">
		/// This property is of type <see cref="Alpha"/>.
		///	Initial value is <strong>Default</strong> (<c cref="Infragistics.Win.DefaultableAlpha" />).
		/// </p>
		/// </value>
		/// <seealso cref="ForeColor"/>
		[ LocalizedDescription("LD_Appearance_P_ForegroundAlpha") ]
		public override Alpha ForegroundAlpha
		{
			get
			{
				return this.dataValue.ForegroundAlpha;
			}
			set
			{
				if ( !Enum.IsDefined( typeof( Alpha ), value ) )
					throw new ArgumentException( );

				this.dataValue.ForegroundAlpha = value;
			}
		}

		#endregion // ForegroundAlpha

		#region BorderColor

		/// <summary>
		/// Represents the color used to paint the 2D border of the element if the UIElement's
		/// <see cref="UIElement.BorderStyle"/> has been set to UIElementBorderStyle.Rounded3, Rounded4,
		/// Rounded4Filled, or Solid and the <see cref="BorderColor3DBase"/> is System.Drawing.Color.Empty for
		/// non-rounded border styles.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <see cref="System.Drawing.Color.Empty"/>.
		/// Setting this property to <see cref="System.Drawing.Color.Empty"/> resets it to its default value.
		/// This is particular useful since the UIElement's will use standard borders if no colors or alpha
		/// values are provided and it is the lack of those that cause the 2D border painting to occur.
		/// </p>
		/// <p class="body">
		/// This property is of type <see cref="System.Drawing.Color"/> . A color is represented by a 32-bit 
		/// value that is fully specified via its alpha, red, green, and blue components. Because applications 
		/// can work on many different computing platforms and display platforms, colors must be represented 
		/// as a constant value rather than relying on specific hardware. 
		/// </p>
		/// </value>
		/// <seealso cref="UIElement.BorderStyle"/>
		/// <seealso cref="BorderColor3DBase"/>
		[ LocalizedDescription("LD_Appearance_P_BorderColor") ]
		public override Color BorderColor
		{
			get
			{
				return this.dataValue.BorderColor;
			}
			set
			{
				this.dataValue.BorderColor = value;
			}
		}

		#endregion // BorderColor

		#region BorderColor3DBase

		/// <summary>
		/// Represents the base color used in the calculations to figure out colors to use to
		/// paint 3D borders.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <see cref="System.Drawing.Color.Empty"/>.
		/// Setting this property to <see cref="System.Drawing.Color.Empty"/> resets it to its default value.
		/// This is particular useful since the UIElement's will use standard borders if no colors or alpha
		/// values are provided and it is the lack of those that cause the 3D border painting to occur.
		/// </p>
		/// <p class="body">
		/// This property is of type <see cref="System.Drawing.Color"/>. A color is represented by a 32-bit 
		/// value that is fully specified via its alpha, red, green, and blue components. Because applications 
		/// can work on many different computing platforms and display platforms, colors must be represented 
		/// as a constant value rather than relying on specific hardware. 
		/// </p>
		/// </value>
		/// <seealso cref="BorderColor"/>
		[ LocalizedDescription("LD_Appearance_P_BorderColor3DBase") ]
		public override Color BorderColor3DBase
		{
			get
			{
				return this.dataValue.BorderColor3DBase;
			}
			set
			{
				this.dataValue.BorderColor3DBase = value;
			}
		}

		#endregion		// BorderColor3DBase

		#region BorderAlpha

		/// <summary>
		/// Gets/sets the intensity of the <see cref="AppearanceBase.BorderColor"/> used by the element
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the intensity of the <see cref="AppearanceBase.BorderColor"/> used by the element by making
		/// the element's color more transparent than the <see cref="AppearanceBase.BorderColor"/>.  <c>Alpha.Transparent</c>
		/// results in the element being drawn using the same color as that of the element's container,
		/// therefore appearing transparent; and <c>Alpha.Opaque</c> results in the element being drawn
		/// using the exact value of the <see cref="AppearanceBase.BorderColor"/> specified.  Intermediate values (e.g.
		/// <c>Alpha.Intermediate</c>) result in color blending between the element's container and the
		/// "true" <see cref="AppearanceBase.BorderColor"/> specified for the element. 
		/// </p>
		/// <seealso cref="AppearanceBase.ForeColor"/>
		/// <seealso cref="AppearanceBase.ForegroundAlpha"/>
		/// <seealso cref="Infragistics.Win.Alpha"/>
		/// </remarks>
		[ LocalizedDescription("LD_Appearance_P_BorderAlpha") ]
		public override Alpha BorderAlpha
		{
			get
			{
				return this.dataValue.BorderAlpha;
			}
			set
			{
				if ( !Enum.IsDefined( typeof(Alpha), value) )
					throw new ArgumentException();

				this.dataValue.BorderAlpha = value;
			}
		}

		#endregion // BorderAlpha

		#region TextTrimming

		/// <summary>
		/// Determines whether elements painted using extremely small font sizes should paint
		/// characters as spaces to make them appear as if they are simply dots or whether they
		/// should just paint the characters the same way even if the characters have excessive
		/// overlap.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <b>TextTrimming.Inherit</b>. Setting
		/// this property to <b>TextTrimming.Inherit</b> resets it to its default value. This property 
		/// is of type <see cref="TextTrimming"/>.
		/// </p>
		/// </value>
		[ LocalizedDescription("LD_Appearance_P_TextTrimming") ]
		public override TextTrimming TextTrimming
		{
			get
			{
				return this.dataValue.TextTrimming;
			}
			set
			{
				if ( !Enum.IsDefined( typeof( TextTrimming ), value ) )
					throw new ArgumentException( );

				this.dataValue.TextTrimming = value;
			}
		}

		#endregion // TextTrimming

		#region TextHAlign

		/// <summary>
		/// Defines how the element's text should be horizontally aligned within the element's
		/// text area.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <b>HAlign.Default</b>. Setting
		/// this property to <b>HAlign.Default</b> resets it to its default value. This property is 
		/// of type <see cref="HAlign"/>.
		/// </p>
		/// </value>
		/// <seealso cref="TextVAlign"/>
		[ LocalizedDescription("LD_Appearance_P_TextHAlign") ]
		public override HAlign TextHAlign
		{
			get
			{
				return this.dataValue.TextHAlign;
			}
			set
			{
				if ( !Enum.IsDefined( typeof( HAlign ), value ) )
					throw new ArgumentException( );

				this.dataValue.TextHAlign = value;
			}
		}

		#endregion // TextHAlign

		#region TextVAlign

		/// <summary>
		/// Defines how the element's text should be vertically aligned within the element's
		/// text area.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <b>VAlign.Default</b>. Setting
		/// this property to <b>VAlign.Default</b> resets it to its default value. This property is 
		/// of type <see cref="VAlign"/>.
		/// </p>
		/// </value>
		[ LocalizedDescription("LD_Appearance_P_TextVAlign") ]
		public override VAlign TextVAlign
		{
			get
			{
				return this.dataValue.TextVAlign;
			}
			set
			{
				if ( !Enum.IsDefined( typeof( VAlign ), value ) )
					throw new ArgumentException( );

				this.dataValue.TextVAlign = value;
			}
		}

		#endregion // TextVAlign

		#region ImageHAlign

		/// <summary>
		/// Defines how the element's image should be horizontally aligned within the element's
		/// image area.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <b>HAlign.Default</b>. Setting
		/// this property to <b>HAlign.Default</b> resets it to its default value. This property is 
		/// of type <see cref="HAlign"/>.
		/// </p>
		/// </value>
		/// <seealso cref="ImageVAlign"/>
		[ LocalizedDescription("LD_Appearance_P_ImageHAlign") ]
		public override HAlign ImageHAlign
		{
			get
			{
				return this.dataValue.ImageHAlign;
			}
			set
			{
				if ( !Enum.IsDefined( typeof( HAlign ), value ) )
					throw new ArgumentException( );

				this.dataValue.ImageHAlign = value;
			}
		}

		#endregion // ImageHAlign

		#region ImageVAlign

		/// <summary>
		/// Defines how the element's image should be vertically aligned within the element's
		/// image area.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <b>VAlign.Default</b>. Setting
		/// this property to <b>VAlign.Default</b> resets it to its default value. This property is 
		/// of type <see cref="VAlign"/>.
		/// </p>
		/// </value>
		/// <seealso cref="ImageHAlign"/>
		[ LocalizedDescription("LD_Appearance_P_ImageVAlign") ]
		public override VAlign ImageVAlign
		{
			get
			{
				return this.dataValue.ImageVAlign;
			}
			set
			{
				if ( !Enum.IsDefined( typeof( VAlign ), value ) )
					throw new ArgumentException( );

				this.dataValue.ImageVAlign = value;
			}
		}

		#endregion // ImageVAlign

		#region FontData

		/// <summary>
		/// Represents a <see cref="UltraFontData"/> instance to use for this element's settings.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// Note that on read, the value of this property is never null, as it will always return a 
		/// reference to the <see cref="UltraFontData"/> instance used by the element or its parent,
		/// which, in turn, could return a reference to the defaults instance. Although the value of
		/// this property is never null, it is possible to set it to null and, in fact, that is
		/// how it is set if the property is reset or if the instance is serialized and the property
		/// has never been used.
		/// </p>
		/// </value>
		/// <seealso cref="Infragistics.Win.FontData"/>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ LocalizedDescription("LD_Appearance_P_FontData") ]
		public override FontData FontData
		{
			get
			{
				return this.dataValue.FontData;
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="FontData"/> property needs to be persisted
		/// </summary>
		/// <p class="body">
		/// Returns a value indicating whether the inner <see cref="FontData"/> instance needs to be persisted.
		/// If the instance hasn't been created (and thus is null) or hasn't been configured, this method will
		/// return false.
		/// </p>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public override bool ShouldSerializeFontData( )
		{
			// This is false both when the font data was never created and when it exists but has
			// nothing set, so reading FontData alone does not cause it to be persisted.
			return this.dataValue.HasFontData;
		}

		/// <summary>
		/// Resets the <see cref="FontData"/> property
		/// </summary>
		/// <p class="body">
		/// Resets the <see cref="FontData"/> property to its default state, which is to release the instance
		/// of the <see cref="UltraFontData"/> class and use the font data of the parent object.
		/// </p>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public override void ResetFontData( )
		{
			// After a reset, the font data of the parent object is used again.
			this.dataValue.ResetFontData();
		}

		#endregion // FontData

		#region Cursor

		/// <summary>
		/// Defines the cursor to use when the mouse is over an element to which this appearance has been applied.
		/// </summary>
		/// <value>
		/// <para class="body">If no value has been set, the value of this property is <b>null</b>.  Setting
		/// this property to null resets it to its default value. Note that all code that consumes a Cursor from
		/// the appearance will handle a value of null appropriately and generally fall back to the default cursor
		/// which displays the mouse pointer. This property is of type System.Windows.Forms.Cursor.</para>
		/// </value>
		[ LocalizedDescription("LD_Appearance_P_Cursor") ]
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				return this.dataValue.Cursor;
			}
			set
			{
				// Null is a valid value and means no cursor of its own.
				this.dataValue.Cursor = value;
			}
		}

		#endregion // Cursor

		#region Image

		/// <summary>
		/// Specifies the image to be displayed for the element to which this appearance is applied.  
		/// This image will dock within the ClientArea of the element.
		/// </summary>
		/// <value>
		/// <para class="body">Specifies the image to be displayed for the element to which this appearance is applied.  
		/// This image will dock within the ClientArea of the element.  It may be a System.Drawing::Image object of the
		/// explicit image to draw, or it may be an integer index to an image in an ImageList.  
		/// Other image-related appearance properties such as ImageAlpha, ImageHAlign, ImageBackgroundOrigin etc. 
		/// will affect how the image is displayed.  If no ImageList is specified for the control or window to which this appearance is 
		/// applied, the image index will be ignored.</para>
		/// <para class="body">If you need to reset the Image property in code (or the designer), simply set this property to null.</para>
		/// <para class="body">This property is of type <see cref="object"/>. </para>
		/// </value>
		/// <seealso cref="AppearanceBase.ImageBackground"/>
		/// <seealso cref="AppearanceBase.ImageAlpha"/>
		/// <seealso cref="AppearanceBase.ImageHAlign"/>
		/// <seealso cref="AppearanceBase.ImageVAlign"/>
		/// <seealso cref="AppearanceBase.ImageBackgroundAlpha"/>
		/// <seealso cref="AppearanceBase.ImageBackgroundOrigin"/>
		/// <seealso cref="AppearanceBase.ImageBackgroundStyle"/>
		/// <seealso cref="AppearanceBase.GetImage"/>
		[ TypeConverter( typeof(AppearanceImageTypeConverter) ) ]
		[ Editor(typeof(AppearanceImageEditor), typeof(UITypeEditor)) ]
		[ LocalizedDescription("LD_Appearance_P_Image") ]
		public override object Image
		{
			get
			{
				return this.dataValue.Image;
			}
			set
			{
				// Image accepts any object with no type check here. GetImage and the converters
				// treat an int as an image-list index and an Image as the picture.
				this.dataValue.Image = value;
			}
		}

		/// <summary>
		/// Returns the image being displayed for the appearance, using the image list if the object
		/// stored was an integer index and the appropriate image list was given.
		/// </summary>
		/// <param name="imageList">Imagelist containing images to be used, if index is supplied rather than image object</param>
		public override System.Drawing.Image GetImage( System.Windows.Forms.ImageList imageList )
		{
			// Resolving an image-list index needs the list passed in here. The data object decides
			// what to return when the list is missing or the index is out of range.
			return this.dataValue.GetImage(imageList);
		}

		#endregion // Image

		#region ImageAlpha

		/// <summary>
		/// Determines the color alpha blend to use when painting the element's primary image.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <b>Alpha.Default</b>.  Setting
		/// this property to <b>Alpha.Default</b> resets it to its default value. This property 
		/// is of type <see cref="Alpha"/>.
		/// </p>
		/// </value>
		/// <seealso cref="Image"/>
		[ LocalizedDescription("LD_Appearance_P_ImageAlpha") ]
		public override Alpha ImageAlpha
		{
			get
			{
				return this.dataValue.ImageAlpha;
			}
			set
			{
				if ( !Enum.IsDefined( typeof( Alpha ), value ) )
					throw new ArgumentException( );

				this.dataValue.ImageAlpha = value;
			}
		}

		#endregion // ImageAlpha

		#region ImageBackground

		/// <summary>
		/// Specifies an optional image to use a as backdrop when drawing 
		/// the <see cref="Image"/> property.
		/// </summary>
		/// <value>
		/// <para class="body">Specifies an optional image to use a as backdrop when drawing 
		/// the <see cref="Image"/> property.  For example, if the Image to draw is only 30% alpha
		/// composited over this background image while this image is drawn within the client area of the element.</para>
		/// <para class="body">This property is of type <see cref="System.Drawing.Image"/>.</para>
		/// </value>
		/// <seealso cref="Image"/>
		[ LocalizedDescription("LD_Appearance_P_ImageBackground") ]
		public override System.Drawing.Image ImageBackground
		{
			get
			{
				return this.dataValue.ImageBackground;
			}
			set
			{
				this.dataValue.ImageBackground = value;
			}
		}

		#endregion // ImageBackground

		#region ImageBackgroundAlpha

		/// <summary>
		/// Determines the color alpha blend to use when painting the element's image background.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <b>Alpha.Default</b>.  Setting
		/// this property to <b>Alpha.Default</b> resets it to its default value. This property is 
		/// of type <see cref="Alpha"/>.
		/// </p>
		/// </value>
		/// <seealso cref="ImageVAlign"/>
		/// <seealso cref="ImageHAlign"/>
		/// <seealso cref="ImageAlpha"/>
		/// <seealso cref="ImageBackgroundStyle"/>
		/// <seealso cref="ImageBackgroundOrigin"/>
		/// <seealso cref="ImageBackground"/>
		[ LocalizedDescription("LD_Appearance_P_ImageBackgroundAlpha") ]
		public override Alpha ImageBackgroundAlpha
		{
			get
			{
				return this.dataValue.ImageBackgroundAlpha;
			}
			set
			{
				if ( !Enum.IsDefined( typeof( Alpha ), value ) )
					throw new ArgumentException( );

				this.dataValue.ImageBackgroundAlpha = value;
			}
		}

		#endregion // ImageBackgroundAlpha

		#region ImageBackgroundOrigin

		/// <summary>
		/// Determines how <see cref="ImageBackground"/> is aligned within the element.
		/// </summary>
		/// <value>
		/// <p class="body">
		/// If no value has been set, the value of this property is <b>ImageBackgroundOrigin.Element</b>.  
		/// Setting this property to <b>ImageBackgroundObject.Element</b> resets it to its default value. 
		/// This property is of type <see cref="ImageBackgroundOrigin"/>. Note that the value of this property
		/// is disregarded if <see cref="ImageBackgroundStyle"/> is not set to <see cref="ImageBackgroundStyle.Centered"/> or
		/// <see cref="ImageBackgroundStyle.Stretched"/>.
		/// </p>
		/// </value>
		/// <seealso cref="ImageVAlign"/>
		/// <seealso cref="ImageHAlign"/>
		/// <seealso cref="ImageAlpha"/>
		/// <seealso cref="ImageBackgroundAlpha"/>
		/// <seealso cref="ImageBackgroundStyle"/>
		/// <seealso cref="ImageBackground"/>
		[ LocalizedDescription("LD_Appearance_P_ImageBackgroundOrigin") ]
		public override ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get
			{
				return this.dataValue.ImageBackgroundOrigin;
			}
			set
			{
				if ( !Enum.IsDefined( typeof( ImageBackgroundOrigin ), value ) )
					throw new ArgumentException( );

				this.dataValue.ImageBackgroundOrigin = value;
			}
		}

		#endregion // ImageBackgroundOrigin

		#region ImageBackgroundStyle

		/// <summary>
		/// Determines how <see cref="ImageBackground"/> is used when painting the element.
		/// </summary>
		/// <value>
		/// <para class="body">
		/// If no value has been set, the value of this property is <b>ImageBackgroundObject.None</b>.  
		/// Setting this property to <b>ImageBackgroundObject.None</b> resets it to its default value. 
		/// This property is of type <see cref="ImageBackgroundStyle"/>.
		/// </para>
		/// </value>
		/// <seealso cref="ImageVAlign"/>
		/// <seealso cref="ImageHAlign"/>
		/// <seealso cref="ImageAlpha"/>
		/// <seealso cref="ImageBackgroundAlpha"/>
		/// <seealso cref="ImageBackgroundOrigin"/>
		/// <seealso cref="ImageBackground"/>
		[ LocalizedDescription("LD_Appearance_P_ImageBackgroundStyle") ]
		public override ImageBackgroundStyle ImageBackgroundStyle
		{
			get
			{
				return this.dataValue.ImageBackgroundStyle;
			}
			set
			{
				if ( !Enum.IsDefined( typeof( ImageBackgroundStyle ), value ) )
					throw new ArgumentException( );

				this.dataValue.ImageBackgroundStyle = value;
			}
		}

		#endregion // ImageBackgroundStyle

		#region AlphaLevel

		/// <summary>
		/// Determines the alpha blending level to be applied to the element when it is first drawn.
		/// </summary>
		/// <value>
		/// <para class="body">A value of 255 indicates full opacity (no transparency) and a value of zero 
		/// indicates full transparency (invisible).  Any value in between will blend the element with 
		/// its container such that the more "transparent" appearance is closer to the appearance of the container.</para>
		/// <para class="body">Default value is an integer with a value of 255.
		/// Initial value is <strong>(Default)</strong>.  Default, meaning it will alpha blend to 255 (fully opaque).</para>
		/// </value>
		/// <remarks>
		/// <p class="body">
		/// For this property to have any affect, the element must be interactive (not disabled), and the element 
		/// must not be part of a currently-selected row or cell.
		/// </p>
		/// </remarks>
		[ Editor(typeof(AlphaLevelEditor), typeof(UITypeEditor)) ]
		public override short AlphaLevel
		{
			get
			{
				return this.dataValue.AlphaLevel;
			}
			set
			{
				// Unlike the enum properties, AlphaLevel gets no range check at this level. The
				// data object decides what to do with values outside 0 to 255.
				this.dataValue.AlphaLevel = value;
			}
		}

		#endregion // AlphaLevel

		#region ThemedElementAlpha

		/// <summary>
		/// Determines the alpha blending to be applied to elements drawn using the current
		/// visual style theme.
		/// </summary>
		/// <value>
		/// <para class="body">
		/// This property expects a value from the enum Alpha, controls the amount of transparency
		/// to apply to themed visual styles that are applied to the ClientArea of a UI element.
		/// </para>
		/// <para class="body">
		/// If this property is not set, it will inherit the value from its parent or, if the property is
		/// not set on any parent, it will default to a standard alpha value (defined by the default theme).
		/// This property is of type <see cref="Infragistics.Win.Alpha"/>. 
		/// </para>
		/// <para class="body">
		/// Initial value is <b>Alpha.Default</b>, which is the same as
		/// Alpha.Opaque.
		/// </para>
		/// </value>
		/// <remarks>
		/// <p class="body">
		/// This property has no meaning in un-themed apps or when visual styles are disabled.
		/// </p>
		/// </remarks>
		[ LocalizedDescription("LD_Appearance_P_ThemedElementAlpha") ]
		public override Alpha ThemedElementAlpha
		{
			get
			{
				return this.dataValue.ThemedElementAlpha;
			}
			set
			{
				if ( !Enum.IsDefined( typeof( Alpha ), value ) )
					throw new ArgumentException( );

				this.dataValue.ThemedElementAlpha = value;
			}
		}

		#endregion // ThemedElementAlpha

		#endregion // Property Accessors

		#region Implementation

		#region AppearanceBase Members

		/// <summary>
		/// Indicates whether the instance has a <see cref="FontData"/> instance with properties set.
		/// </summary>
		public override bool HasFontData
		{
			get
			{
				return this.dataValue.HasFontData;
			}
		}

		/// <summary>
		/// Returns whether the property value has been set.
		/// </summary>
		/// <param name="requestedProp">Property flag of the request</param>
		/// <returns>True if the property has been set; otherwise False</returns>
		public override bool HasPropertyBeenSet(AppearancePropFlags requestedProp)
		{
			return this.dataValue.HasPropertyBeenSet(requestedProp);
		}

		/// <summary>
		/// Returns whether the properties have been set.
		/// </summary>
		/// <param name="propertiesToCheck">Property flags of the request</param>
		/// <returns>True if the properties have been set; otherwise False</returns>
		public override bool HavePropertiesBeenSet( Infragistics.Win.AppearancePropFlags propertiesToCheck )
		{
			return this.dataValue.HavePropertiesBeenSet( propertiesToCheck );
		}

		/// <summary>
		/// Creates a font based on the baseFont and properties in the appearance
		/// </summary>
		/// <param name="baseFont">The base font</param>
		/// <returns>A new font based on two fonts</returns>
		public override System.Drawing.Font CreateFont(System.Drawing.Font baseFont)
		{
			return this.dataValue.CreateFont(baseFont);
		}

		/// <summary>
		/// Creates the font based on the scaling factor and properties in the appearance
		/// </summary>
		/// <param name="baseFont">The base font</param>
		/// <param name="scalingFactor">The scaling factor, where 1 represents 100%</param>
		/// <returns>A new font with a scaled size</returns>
		public override System.Drawing.Font CreateFont(System.Drawing.Font baseFont, float scalingFactor)
		{
			return this.dataValue.CreateFont(baseFont, scalingFactor);
		}

		#endregion // AppearanceBase Members

		#region AppearanceTypeConverter
		/// <summary>
		/// Type converter used to describe an <see cref="Appearance"/> instance as a constructor call for designer serialization.
		/// </summary>
		public sealed class AppearanceTypeConverter : ExpandableObjectConverter
		{
			#region Overrides

			/// <summary>
			/// Returns whether this converter can convert the object to the specified type, using the specified context.
			/// </summary>
			/// <param name="context">
			/// An ITypeDescriptorContext that provides a format context. 
			/// You can use this object to get additional information about the environment from which this converter is being invoked 
			/// and can also be used to change the properties of the associated object.
			/// </param>
			/// <param name="destinationType">A Type that represents the type that you want to convert to </param>
			/// <returns>True if this converter can perform the conversion</returns>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				// InstanceDescriptor support lets the forms designer write the appearance out as a
				// constructor call.
				if ( typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) == destinationType )
					return true;

				return base.CanConvertTo(context, destinationType);
			}
           
			/// <summary>
			/// Converts the given value object to the specified type, using the arguments.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <param name="culture">A CultureInfo. If null is passed, the current culture is assumed.</param>
			/// <param name="value">The Object to convert.</param>
			/// <param name="destinationType">The Type to convert the value parameter to.</param>
			/// <returns>An Object that represents the converted value.</returns>
			public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
			{
				if ( null == destinationType )
					throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_0") );

				if ( typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor) == destinationType &&
					value is Appearance )
				{
					Appearance sd = (Appearance)value;

					// An empty key counts the same as no key, and an ID of 0 counts as no ID, so
					// each of the four cases matches one of the public constructors.
					bool hasKey = sd.Key != null && sd.Key.Length > 0;
					bool hasId  = sd.internalIDValue != 0;

					System.Reflection.ConstructorInfo ci;

					// For example, key "Hdr" with ID 0 picks Appearance(string), and an empty key
					// with ID 5 picks Appearance(int). A key and an ID together pick
					// Appearance(string, int).
					if ( hasId && hasKey ) 
						ci = typeof(Appearance).GetConstructor( new Type[] { typeof(string), typeof(int)} );
					else if ( hasId )
						ci = typeof(Appearance).GetConstructor( new Type[] { typeof(int) } );
					else if ( hasKey )
						ci = typeof(Appearance).GetConstructor( new Type[] { typeof(string) } );
					else
						ci = typeof(Appearance).GetConstructor( new Type[] { } );
                         
					// If no matching constructor is found, conversion falls back to the base
					// converter instead of throwing.
					if ( ci != null )
					{
						// The argument order must match the chosen constructor's parameter order.
						// The false flag marks the description as incomplete, so the designer also
						// writes out the property settings after the constructor call.
						if ( hasId && hasKey )
							return new System.ComponentModel.Design.Serialization.InstanceDescriptor( ci, new object[] { sd.Key, sd.InternalID } , false);
						else if ( hasId )
							return new System.ComponentModel.Design.Serialization.InstanceDescriptor( ci, new object[] { sd.InternalID } , false);
						else if ( hasKey )
							return new System.ComponentModel.Design.Serialization.InstanceDescriptor( ci, new object[] { sd.Key } , false);
						else
							return new System.ComponentModel.Design.Serialization.InstanceDescriptor( ci, new object[] { } , false);
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}

			#endregion // Overrides
		}
		#endregion // AppearanceTypeConverter

		#region AppearanceImageTypeConverter
		/// <summary>
		/// Type converter used to display the value of the <see cref="Appearance.Image"/> property as text.
		/// </summary>
		public sealed class AppearanceImageTypeConverter : ImageConverter
		{
			#region Overrides
			/// <summary>
			/// Returns whether this converter can convert the object to the specified type, using the specified context.
			/// </summary>
			/// <param name="context">
			/// An ITypeDescriptorContext that provides a format context. 
			/// You can use this object to get additional information about the environment from which this converter is being invoked 
			/// and can also be used to change the properties of the associated object.
			/// </param>
			/// <param name="destinationType">A Type that represents the type that you want to convert to </param>
			/// <returns>True if this converter can perform the conversion</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if ( typeof(string) == destinationType )
					return true;

				return base.CanConvertTo(context, destinationType);
			}
           
			/// <summary>
			/// Converts the given value object to the specified type, using the arguments.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <param name="culture">A CultureInfo. If null is passed, the current culture is assumed.</param>
			/// <param name="value">The Object to convert.</param>
			/// <param name="destinationType">The Type to convert the value parameter to.</param>
			/// <returns>An Object that represents the converted value.</returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if ( null == destinationType )
					throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_0") );

				if ( typeof(string) == destinationType )
				{
					// A null image shows as the "none" text, an integer shows as an image-list
					// index, and an Image shows as its type name. Any other value falls through to
					// the base ImageConverter.
					if ( null == value )
						return SR.GetString("AppearanceImageConverter_None");
					else if ( value is int )
						return SR.GetString("AppearanceImageConverter_ImagelistIndexLiteral", value.ToString() );
					else if ( value is System.Drawing.Image )
						return value.GetType().Name;
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}

			#endregion // Overrides
		}
		#endregion // AppearanceImageTypeConverter

		#region AppearanceCursorConverter
		/// <summary>
		/// Cursor converter that treats blank text as no cursor.
		/// </summary>
		public class AppearanceCursorConverter : CursorConverter
		{
			#region Overrides

			/// <summary>
			/// Converts the specified object to a Cursor.
			/// </summary>
			/// <param name="context">
			/// An ITypeDescriptorContext that provides a format context. 
			/// You can use this object to get additional information about the environment from which this converter is being invoked 
			/// and can also be used to change the properties of the associated object.
			/// </param>
			/// <param name="culture">A CultureInfo. If null is passed, the current culture is assumed.</param>
			/// <param name="value">The object to convert.</param>
			/// <returns>A Cursor that represents the specified object.</returns>
			public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
			{
				// There's a special case here where somehow the Cursor string is empty space, which
				// will cause a constructor argument exception.  We'll detect that and set it to null,
				// allowing it to be removed from the ObjectGraph as a whole.
				if ( value is string )
				{
					// Whitespace-only text counts as blank. For example, "  " trims to a
					// zero-length string and becomes a null cursor rather than reaching the base
					// converter, which would throw on it.
					string text = ((string)value).Trim();
					if ( text.Length == 0 )
						return null;
				}

				// Non-string values and non-blank text are converted by the standard
				// CursorConverter unchanged.
				return base.ConvertFrom( context, culture, value );
			}

			#endregion // Overrides
		}
		#endregion // AppearanceCursorConverter

		#endregion // Implementation
	}
}
