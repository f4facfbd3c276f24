using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Security;
using System.Security.Permissions;

using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Reflection;
using System.Globalization;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win
{
	/// <summary>
	/// Specifies how a ValueList should appear.
	/// </summary>
	[ Serializable() ]
	[ TypeConverter( typeof(ValueList.ValueListTypeConverter) ) ]
	public class ValueList : Infragistics.Shared.KeyedSubObjectBase, 
							 ISerializable,
							 IValueList,
							 IDeserializationCallback

	{
		
		#region Member variables

		private AppearanceHolder appearanceHolder = null;

		private int contentsVersion = 0;

		private ValueListSortStyle sortStyle  = ValueListSortStyle.None;
		private ValueListDisplayStyle displayStyle = ValueListDisplayStyle.Default;

		// Use direct member access with this property since it allocates on get.
		// 
		private ValueListItemsCollection valueListItems = null;

		private	IValueListOwner owner;
		private ValueListDropDown dropDown = null;

		
		private AppearancesCollection appearances;

		internal int longestItemWidth;
		private	int		internalID;

		private IMRUListProvider mruListProvider = null;

		// Additional formatting properties
		private string formatString = null;
		private IFormatProvider formatProvider = null;
		private bool itemHasImages = false;

		private const		int defaultDropDownListWidth	= -1;
		private int dropdownListWidth = defaultDropDownListWidth;

		private const		DropDownListAlignment defaultDropDownListAlignment	= DropDownListAlignment.Right;
		private DropDownListAlignment dropdownListAlignment = defaultDropDownListAlignment;

		private const int defaultMaxDropDownItems = 8;
		private int maxDropDownItems = defaultMaxDropDownItems;

		private Font baseFont;
		private Font customFont = null;

		private DrawMode drawMode = DrawMode.OwnerDrawVariable;

		internal bool recalcItemHasImages = false;

		internal bool isClearingSelectedItem = false;

		internal bool forceLoadCombo = true;

		#endregion Member variables

		#region Events

		/// <summary>
		/// Occurs when an item of the drop down list is drawn.
		/// </summary>
		public event DrawValueListItemEventHandler DrawValueListItem;

		/// <summary>
		/// Occurs when the list changes.
		/// </summary>
		public event ValueListChangedEventHandler ListChanged;

		/// <summary>
		/// Occurs when an item of the drop down list is measured.
		/// </summary>
		public event MeasureValueListItemEventHandler MeasureValueListItem;

		#endregion // Events

		#region Event Firing

		internal void FireDrawValueListItem( DrawValueListItemEventArgs args )
		{
			if( null == this.DrawValueListItem )
				return;

			this.DrawValueListItem( this, args );
		}

		internal void FireListChanged( ValueListChangedEventArgs args )
		{
			if( null == this.ListChanged )
				return;

			this.ListChanged( this, args );
		}

		internal void FireMeasureValueListItem( MeasureValueListItemEventArgs args )
		{
			if( null == this.MeasureValueListItem )
				return;

			this.MeasureValueListItem( this, args );
		}

		#endregion // Event Firing

		#region Constructors
		internal ValueList( AppearancesCollection appearances, string key ) : base( key ) 
		{			
			this.appearances = appearances;
			// Reset is called before any other field is used, so a new list starts from the
			// default values.
			this.Reset();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ValueList"/> class.
		/// </summary>
		/// <remarks>
		/// <p class="body">Constructs a new ValueList instance.</p>
		/// </remarks>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
		public ValueList()
		{
			this.Reset();

			this.appearances = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ValueList"/> class.
		/// </summary>
		/// <remarks>
		/// <p class="body">Constructs a new ValueList instance.</p>
		/// </remarks>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
		public ValueList( int id )
		{
			this.Reset();

			this.internalID = id;
			this.appearances = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ValueList"/> class.
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		/// <remarks>
		/// 	<p class="body">
		/// Creates a ValueList object for use in deserializing a layout.
		/// </p>
		/// </remarks>
		protected ValueList (SerializationInfo info, StreamingContext context) 
		{
			this.Reset();
			
			// null appearances collection so that we
			// don't ask this object to get an item from
			// the collection
			//
			this.appearances = null;

			// Iterate through each value in the info
			// SerializationInfo object and de-serialize 
			// it
			//
			foreach (SerializationEntry oInfo in info)
			{
				switch (oInfo.Name)
				{
					case "Appearance":
					{
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( oInfo, typeof( Infragistics.Win.AppearanceHolder ), this.appearanceHolder );
						break;
					}
					

					case "DisplayStyle":
					{
						this.displayStyle = (ValueListDisplayStyle)Utils.DeserializeProperty( oInfo, typeof( ValueListDisplayStyle ), this.displayStyle );
						break;
					}
					
					case "Key":
					{
						base.Key = (string)Utils.DeserializeProperty( oInfo, typeof( String ), base.Key );
						break;
					}
				
					case "Tag":
					{	
						base.DeserializeTag(oInfo);
						break;
					}

					case "SortStyle":
					{
						this.sortStyle = (ValueListSortStyle)Utils.DeserializeProperty( oInfo, typeof( ValueListSortStyle ), this.sortStyle );
						break;
					}

					case "Items":
					{
						this.valueListItems = (ValueListItemsCollection)Utils.DeserializeProperty( oInfo, typeof( ValueListItemsCollection ), this.valueListItems );
						break;
					}

					case "Id":
					{
						this.internalID = (int)Utils.DeserializeProperty( oInfo, typeof( int ), this.internalID );
						break;
					}
				}
			}

		}

		#endregion //Constructors

		#region ToString

		/// <summary>
		/// Returns the key of the value list, or a text built from its position in its collection.
		/// </summary>
		public override string ToString()
		{
			if ( null != this.Key && 0 < this.Key.Length )
				return this.Key;

			if ( null != this.PrimaryCollection )
				return Infragistics.Shared.SR.GetString("LE_ArgumentNullException_128") + this.PrimaryCollection.IndexOf( this ).ToString();

			return this.GetType().Name;
		}

		#endregion // ToString
	
		#region ISerializable Implementation

		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{						
			info.AssemblyName = "Infragistics.Win";
			
			if (this.ShouldSerializeAppearance())
			{
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );
			}			

			if ( this.ShouldSerializeDisplayStyle() )
			{
				Utils.SerializeProperty( info, "DisplayStyle", this.DisplayStyle );
			}

			if ( this.ShouldSerializeKey() )
			{
				Utils.SerializeProperty( info, "Key", this.Key );
			}

			if ( this.ShouldSerializeSortStyle() )
			{
				Utils.SerializeProperty( info, "SortStyle", this.SortStyle );
			}
			
			this.SerializeTag(info);

			if ( this.ShouldSerializeValueListItems() )
			{
				Utils.SerializeProperty( info, "Items", this.ValueListItems );
			}

			// Id is always written, even when it is 0, because the designer and layouts identify
			// the list by it.
			Utils.SerializeProperty( info, "Id", this.internalID );
		}


		#endregion //ISerializable Implementation

		#region InitializeFrom

		internal void InitializeFrom( ValueList source )
		{
			// Copy our scalar properties
			//
			this.SortStyle		= source.sortStyle;
			this.DisplayStyle	= source.displayStyle;
			
			this.Key = source.Key;

			// The ValueListItems getter allocates, so this target's collection is never null. Only
			// the source can lack items.
			if ( null != this.ValueListItems &&
				null != source.ValueListItems )
			{
				this.valueListItems.InitializeFrom( source.valueListItems );
			}

			if ( source.ShouldSerializeTag() )
				this.tagValue = source.Tag;
			
			if ( source.HasAppearance )
			{
				// The holder is cloned, so the two lists do not share appearance changes.
				this.appearanceHolder = source.appearanceHolder.Clone();
			}

			this.internalID = source.internalID;
		}

		#endregion // InitializeFrom

		#region Public Properties

		#region Behavior

		#region ValueListItems

		/// <summary>
		/// The ValueListItem object contained in the collection.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public ValueListItemsCollection ValueListItems
		{
			get
			{
				return this.GetValueListItems( true );
			}
		}

		/// <summary>
		/// Returns true is the value list items collection should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeValueListItems( )
		{
			return null != this.valueListItems &&
				0 < this.valueListItems.Count;
		}

		/// <summary>
		/// Resets the value list items.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		public void ResetValueListItems()
		{
			if ( null != this.valueListItems )
				this.valueListItems.Clear( );
		}
		#endregion //ValueListItems

		#region DropDownListWidth

		/// <summary>
		/// Resets the DropDownListWidth
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		public void ResetDropDownListWidth()
		{
			this.dropdownListWidth = defaultDropDownListWidth;
		}

		/// <summary>
		/// Indicates whether or not the DropDownListWidth should be serialized
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeDropDownListWidth()
		{
			return ( this.dropdownListWidth != defaultDropDownListWidth );
		}
		#endregion //DropDownListWidth

		#region DropDownListAlignment

		/// <summary>
		/// Indicates whether or not the DropDownListAlignment should be serialized
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeDropDownListAlignment()
		{
			return ( this.dropdownListAlignment != defaultDropDownListAlignment );
		}

		/// <summary>
		/// Resets the DropDownListAlignment
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		public void ResetDropDownListAlignment()
		{
			this.dropdownListAlignment = defaultDropDownListAlignment;
		}
		
		#endregion //DropDownListAlignment

		#region MaxDropDownItems
		
		/// <summary>
		/// Indicates whether or not the MaxDropDownItems should be serialized
		/// </summary>	
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeMaxDropDownItems()
		{
			return ( this.maxDropDownItems != defaultMaxDropDownItems );
		}

		/// <summary>
		/// Resets the MaxDropDownItems to its default value
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		public void ResetMaxDropDownItems()
		{
			this.maxDropDownItems = defaultMaxDropDownItems;
		}

		#endregion // MaxDropDownItems

		#region DrawMode

		/// <summary>
		/// Resets the DrawMode to OwnerDrawVariable
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDrawMode()
		{
			this.drawMode = DrawMode.OwnerDrawVariable;
		}

		#endregion // DrawMode
		
		#region GetValueListItems

		// Use this function to access the valueListItems member variable.
		// 
		internal ValueListItemsCollection GetValueListItems( bool allocateIfNecessary )
		{
			if ( allocateIfNecessary && null == this.valueListItems )
			{
				this.valueListItems = new ValueListItemsCollection( this );

				if ( null != this.valueListItems )
					this.valueListItems.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
			}

			return this.valueListItems;
		}
		#endregion // GetValueListItems

		#region OnSubObjectPropChanged

		/// <summary>
		/// Handles property change notifications from contained objects.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Correctly handle font changes. This makes sure that the customFont
			// is also updated if the font is changed after the drop down has been
			// lazily created.
			//
			if ( null != this.dropDown && propChange.PropId is AppearancePropIds
				&& AppearancePropIds.FontData == (AppearancePropIds)propChange.PropId
				&& propChange.Source is Infragistics.Win.Appearance )
			{
				Infragistics.Win.Appearance appearance = (Infragistics.Win.Appearance)propChange.Source;
				AppearanceData appData = appearance.Data;
				this.SetDropDownFont( ref appData );
			}

			if ( this.HasAppearance &&
				this.appearanceHolder.RootAppearance == propChange.Source )
			{
				this.NotifyPropChange( ValueListPropIds.Appearance, propChange );
				this.BumpContentsVersion();
				return;
			}

			if ( null != this.valueListItems &&
				this.valueListItems == propChange.Source )
			{
				if ( propChange.PropId is ValueListPropIds  )
				{
					switch( (ValueListPropIds)propChange.PropId )
					{
						// Only structural or value changes bump the version and force a drop down
						// reload. Other item changes are only passed on.
						case ValueListPropIds.Add:
						case ValueListPropIds.Value:
						case ValueListPropIds.Clear:
						case ValueListPropIds.Remove:
							
							this.BumpContentsVersion();
							break;
					}
				}
				
				// Pass it on as is
				//
				this.NotifyPropChange( ValueListPropIds.ValueListItems, propChange );
				return;
			}
		}

		#endregion // OnSubObjectPropChanged

		#region SortStyle

		/// <summary>
		/// Specifies whether the list items will be sorted. If this property is set to true then
		/// the <see cref="Infragistics.Win.ValueListItemsCollection.SortedItems"/> will
		/// return a sorted list of items.
		/// </summary>
		/// <remarks>
		/// <p class="body">By default the SortStyle is set to None.</p>
		/// </remarks>
		[ LocalizedDescription("LD_ValueList_P_SortStyle") ]
		[ LocalizedCategory("LC_Behavior") ]	
		public virtual ValueListSortStyle SortStyle
		{
			get
			{
				return this.sortStyle;
			}

			set
			{
				if ( this.sortStyle != value )
				{				
					this.sortStyle = value;

					if ( null != this.valueListItems )
						this.valueListItems.DirtySortFlag( );

					// We need to bump the contents version whenever the SortStyle changes.
					//
					this.BumpContentsVersion( );

					//	Fire prop change notification
					//
					this.NotifyPropChange( ValueListPropIds.SortStyle );
				}
			}
		}

		/// <summary>
		/// Resets the SortStyle
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		public void ResetSortStyle()
		{
			this.sortStyle = ValueListSortStyle.None;
		}

		/// <summary>
		/// Returns true if the sortOrder should be serialized
		/// </summary>
		/// <returns>Returns true if the sortOrder should be serialized</returns>
		/// <remarks>
		/// <p class="body">This method is called by the property browser at runtime to determine
		/// whether or not the sortOrder property is currently equal to its default value.</p>
		/// <p class="note"><b>Important</b> This method is not intended to be used by
		/// general user code. Please use the <b>ResetSortStyle</b> method 
		/// to reset the SortStyle property to its default value.</p>
		/// </remarks>
		protected bool ShouldSerializeSortStyle()
		{
			return this.sortStyle != ValueListSortStyle.None;
		}
		#endregion //SortStyle

		#region BumpContentsVersion

		/// <summary>
		/// Bumps the <see cref="ValueList.ContentsVersion"/>.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		public void BumpContentsVersion()
		{
			// Any bump makes the next LoadCombo reload, because the drop down compares versions
			// for equality.
			this.contentsVersion++;
		}

		internal int ContentsVersion
		{
			get
			{
				return this.contentsVersion;
			}
		}

		internal void ResetContentsVersion()
		{
			this.contentsVersion = 0;
		}

		#endregion // BumpContentsVersion

		#region DisplayStyle

		/// <summary>
		/// (read/write) Determines how items is displayed, i.e. display text only, display text and image, etc.
		/// </summary>
		/// <value>
		/// A <see cref="ValueListDisplayStyle"/> enumeration.
		/// </value>
		/// 
		/// <remarks>
		/// <p class="body">Normally this property is set to the enum Default which 
		/// allows each member of the collection to determine for itself how it will be rendered. By
		/// setting this property to a value other than Default, you are overriding the property
		/// setting of all members. For example, if this property is set to DataValue, the grid will 
		/// display the data value of each member in the collection.</p>
		/// 
		/// <p class="body">Note that all the options are not applicable when the Tools.ValueList is used as a
		/// radio button set. Specifically, the CheckButton appearance does not apply to the grid since 
		/// that would limit the editing choices to a list of radio buttons.</p>
		/// </remarks>
		[ LocalizedDescription("LD_ValueList_P_DisplayStyle") ]
		[ LocalizedCategory("LC_Behavior") ]
		public virtual ValueListDisplayStyle DisplayStyle
		{
			get
			{
				return this.displayStyle;
			}

			set
			{
				// Values outside Default..Picture are rejected. This relies on the enum members
				// being ordered with Default first and Picture last.
				if ( (int)value < (int)ValueListDisplayStyle.Default || 
					(int)value > (int)ValueListDisplayStyle.Picture )
				{
					throw new System.ComponentModel.InvalidEnumArgumentException();
				}

				if ( this.displayStyle != value )
				{				
					this.displayStyle = value;

					// We need to bump the contents version whenever the displayStyle changes.
					//
					this.BumpContentsVersion( );

					//	Fire prop change notification
					//
					this.NotifyPropChange( ValueListPropIds.DisplayStyle );
				}
			}
		}

		/// <summary>
		/// Resets the DisplayStyle
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		public void ResetDisplayStyle()
		{
			this.DisplayStyle = ValueListDisplayStyle.Default;
		}

		/// <summary>
		/// Returns true if the displayStyle should be serialized
		/// </summary>
		/// <returns> True if displayStyle should be serialized</returns>
		/// <remarks>
		/// <p class="body">This method is used at runtime by the PropertyBrowser to
		/// determine when the displayStyle property value is not equal to its default
		/// value. When this method returns true you can reset displayStyle property
		/// to its default value by calling ResetDisplayStyle.</p>
		/// </remarks>
		protected bool ShouldSerializeDisplayStyle()
		{
			return this.displayStyle != ValueListDisplayStyle.Default;
		}

		#endregion // DisplayStyle
		
		#region Appearance

		/// <summary>
		/// Determines the appearance of the items in the ValueList. Also used as the base appearance
		/// for the dropdown by the editors.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		[ LocalizedDescription("LD_ValueList_P_Appearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase Appearance
		{
			get
			{
				// We should allocate the appearance member 
				// if it is null, up until now we had required
				// the user to allocate it through the Undo
				// methods
				//
				if ( null == this.appearanceHolder )
				{
					// Create the new appearance holder
					//
					this.appearanceHolder = new AppearanceHolder();			

					// hook up the prop change notifications
					//
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( null != this.appearances )
					this.appearanceHolder.Collection = this.appearances;

				// Forward the call to the holder
				//
				return this.appearanceHolder.Appearance;
			}

			set
			{
				// If this appearance holder doesn't exist yet 
				// or if it doesn't have an appearance yet or
				// if it doesn't have the appearance that matches
				// the one passed in, then we need to process
				// this call
				//
				if ( null == this.appearanceHolder	||
					!this.appearanceHolder.HasAppearance ||
					this.appearanceHolder.Appearance != value )
				{
					// If the holder doesn't exist then create it
					// exists but it doesn't have an appearance yet, then 
					// create one
					//
					if (this.appearanceHolder == null)					
					{
						this.appearanceHolder = new AppearanceHolder();			

						// hook up the prop change notifications
						//
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.appearances )
						this.appearanceHolder.Collection = this.appearances;			

					// Forward the call to the holder
					//
					this.appearanceHolder.Appearance = value;

					// Notify the owner control of the change
					//
					this.NotifyPropChange( ValueListPropIds.Appearance, null );
				}
			}
		}

		#endregion // Appearance

		#endregion // Behavior

		#region Public attributes

		internal bool IsSorted
		{
			get
			{
				return ValueListSortStyle.None != this.sortStyle;
			}
		}

		/// <summary>
		/// (read-only) Returns a reference to the Appearances collection
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[Browsable(false)]
		public AppearancesCollection Appearances
		{
			get
			{				
				return this.appearances;
			}
		}

		#endregion //Public attributes

		#endregion // Public Properties

		#region Private Properties

		internal void LoadCombo( ValueListDropDown dropDown	    )
		{
			// We only need to reload the combo if the contents version
			// has changed.
			//
			if ( dropDown.ContentsVersion == this.ContentsVersion && dropDown.ContentSupplier == this
				&& !this.forceLoadCombo )
				return;

			this.forceLoadCombo = false;

			this.longestItemWidth = 0;

			System.Drawing.Graphics graphics = dropDown.CreateGraphics();
			AppearanceData appData = new AppearanceData();
			if ( this.HasAppearance )
			{
				AppearancePropFlags flags = 
					AppearancePropFlags.FontName |
					AppearancePropFlags.Image | 
					AppearancePropFlags.FontBold | 
					AppearancePropFlags.FontItalic |
					AppearancePropFlags.FontUnderline |
					AppearancePropFlags.FontStrikeout |
					AppearancePropFlags.FontSize;

				this.Appearance.MergeData( ref appData, ref flags );
			}

			// The drop down is cleared before refilling, so MRU entries and list items are never
			// appended twice.
			dropDown.ResetContents();

			// Support for the MRU list.
			//
			if ( null != this.MRUListProvider && this.MRUListProvider.SupportsMRUList )
			{
				int itemWidth = 0;
				foreach ( object dataValue in this.MRUListProvider.MRUList )
				{
					int lastIndex = 0;
					ValueListItem item = this.ValueListItems.GetItemFromDataValue( ref lastIndex, dataValue );
					if ( null != item )
						this.DropDown.AddOwnerDrawItem( item, graphics, owner.SizeOfImages, ref appData, ref itemWidth );

					if ( this.longestItemWidth < itemWidth )
						this.longestItemWidth = itemWidth;
				}
			}

			// Forcefully create the child collection so we don't have to repeatdly call
			// the Allocate function.
			//
			ValueListItemsCollection valueListItemsCollection = this.GetValueListItems( true );

			// We need to sort the items collection for this function to work correctly.
			//
			this.EnsureSortOrder();

			// Retrieve the size of images once instead of repeatedly retrieving it in the loop.
			// Also if the value list items count has more than 200 items, don't determine whether
			// the items are all picture items for each item because in that case we can't do
			// auto drop down if any of the values are text values.
			// 
			int valueListItemsCount = this.ValueListItems.Count;
			// Scan about 200 items at most for the all-pictures check. With 1000 items the
			// frequency is 1000 / 200 = 5, so items 0, 5, 10 and so on are scanned, which is 200
			// items. With 200 or fewer items every item is scanned.
			int itemScanFrequency = valueListItemsCount <= 200 ? 1 : valueListItemsCount / 200;
			Size imageSize = null != owner ? owner.SizeOfImages : Size.Empty;
				
			for ( int i = 0; i < this.ValueListItems.Count; i++)
			{
				int itemWidth = 0;
				// Scan only 200 items for whether or all are picture items. Scanning every 
				// single item could drop performance on loading the combo dramtically.
				//
				bool scanForAllPictureItems = 0 == i % itemScanFrequency; 
				dropDown.AddOwnerDrawItem( this.ValueListItems[i], graphics, imageSize, ref appData, 
					ref itemWidth, scanForAllPictureItems );

				if( this.longestItemWidth < itemWidth )
					this.longestItemWidth = itemWidth;
			}
			
			graphics.Dispose();			

			// Store the contents version in the drop down so we can compare when loading
			// the combo again and skip the loading if the version is the same.
			//
			dropDown.ContentsVersion = this.contentsVersion;
			dropDown.ContentSupplier = this;
		}
		
		private void EnsureSortOrder()
		{
			if ( null != this.valueListItems )
				this.valueListItems.SortItems();
		}

		
		internal ValueListItem FindByTextPartial( string displayTextPrefix, ref int lastValueListIndex, int beginAtIndex )
		{
			ValueListItemsCollection valueListItemsCollection = this.GetValueListItems( true );

			this.EnsureSortOrder();

			return valueListItemsCollection.GetItemFromDisplayText( ref lastValueListIndex, displayTextPrefix, beginAtIndex, true );
		}

		internal ValueListItem FindByTextExact( string displayText, ref int beginAtIndex )
		{
			ValueListItemsCollection valueListItemsCollection = this.GetValueListItems( true );

			this.EnsureSortOrder();

			int lastIndex = -1;
			return valueListItemsCollection.GetItemFromDisplayText( ref lastIndex, displayText, beginAtIndex, false );
		}
		
		internal ValueListItem FindByDataValue( object dataValue )
		{
			int lastIndex = -1;
			return this.FindByDataValue( ref lastIndex, dataValue );
		}

		internal ValueListItem FindByDisplayText( string displayText )
		{
			int lastIndex = -1;
			return this.FindByDisplayText( ref lastIndex, displayText );
		}

		internal ValueListItem FindByDataValue( ref int lastValueListIndex, object dataValue )
		{
			ValueListItemsCollection valueListItemsCollection = this.GetValueListItems( true );

			this.EnsureSortOrder();

			return valueListItemsCollection.GetItemFromDataValue( ref lastValueListIndex, dataValue );
		}

		internal ValueListItem FindByDisplayText( ref int lastValueListIndex, string displayText)
		{
			string initialValue = displayText;
			ValueListItemsCollection valueListItemsCollection = this.GetValueListItems( true );

			this.EnsureSortOrder();

			if ( ValueListDisplayStyle.DataValue == this.DisplayStyle ||
				ValueListDisplayStyle.DataValueAndPicture == this.DisplayStyle )
			{
				return valueListItemsCollection.GetItemFromDataValue( ref lastValueListIndex, displayText );
			}
			else if ( ValueListDisplayStyle.DisplayText == this.DisplayStyle  ||
					  ValueListDisplayStyle.DisplayTextAndPicture == this.DisplayStyle )
			{				
				return valueListItemsCollection.GetItemFromDisplayText( ref lastValueListIndex, displayText, -1, false );
			}
			else if ( ValueListDisplayStyle.Default == this.DisplayStyle)
			{							
				// we don't want to translate Picture items to null    
				//
				if ( displayText.Length > 0 )
				{
					return valueListItemsCollection.GetItemFromDisplayTextOnly( ref lastValueListIndex, displayText );
				}
			}

			return null;
		}

		internal ValueListItem FindFirstPicture()
		{
			ValueListItemsCollection valueListItemsCollection = this.GetValueListItems( true );

			return valueListItemsCollection.FindFirstPicture();
		}

		#endregion //Private Properties

		#region Public Methods
		internal ValueListItem FindByTextExact(string criteria, int beginAtIndex)
		{
			return (FindByTextExact(criteria, ref beginAtIndex));
		}

		internal void InitAppearanceHolders()
		{
			if ( null != this.appearances )
			{
				// initialize the holder for this item
				//
				if ( null != this.appearanceHolder )
					this.appearanceHolder.Collection = this.appearances;

				// now process the items for each item
				//
				if ( null != this.valueListItems )
					this.valueListItems.InitAppearanceHolders();
			}
		}

		#endregion //Public Methods	

		#region Helper Methods
		
		#region HasAppearance

		/// <summary>
		/// Returns true if the object has set the appearance property (read only)
		/// </summary>
		[ Browsable( false ) ]
		public bool HasAppearance
		{
			get 
			{
				return null != this.appearanceHolder &&
					this.appearanceHolder.HasAppearance;
			}
		}	
	
		#endregion // HasAppearance

		#region ShouldSerializeAppearance

		/// <summary>
		/// Returns true if the appearance should be serialized
		/// </summary>
		/// <returns> True if appearance should be serialized</returns>
		/// <remarks>
		/// <p class="body">This method is used at runtime by the PropertyBrowser to
		/// determine when the appearance property value is not equal to its default
		/// value. When this method returns true you can reset appearance property
		/// to its default value by calling ResetAppearance.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		protected bool ShouldSerializeAppearance()
		{
			return this.HasAppearance &&
				this.appearanceHolder.ShouldSerialize();
		}

		#endregion // ShouldSerializeAppearance

		#region ResetAppearance

		/// <summary>
		/// Resets an appearance to its default setting which is not allocated.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		public void ResetAppearance()
		{
			if( this.HasAppearance )
			{
				this.appearanceHolder.Reset();

				this.NotifyPropChange( ValueListPropIds.Appearance );
			}
		}

		#endregion // ResetAppearance
		
		#region ShouldSerialize

		/// <summary>
		/// Value lists are always serialized.
		/// </summary>
		internal protected bool ShouldSerialize( )
		{
			return true;
		}		

		#endregion // ShouldSerialize

		#region PictureDisplayed
		internal bool DisplayPicture
		{
			get
			{
				return this.DisplayStyle == ValueListDisplayStyle.Default	||
					this.DisplayStyle == ValueListDisplayStyle.DataValueAndPicture	||
					this.DisplayStyle == ValueListDisplayStyle.DisplayTextAndPicture	||
					this.DisplayStyle == ValueListDisplayStyle.Picture;
			}
		}
		#endregion	// PictureDisplayed

		#region OnDispose

		/// <summary>
		/// Cleans up an object before it is permanently released.		
		/// </summary>
		protected override void OnDispose()
		{
			// The appearanceHolder should not be disposed since it may be destined
			// to go into the embeddableEditor when the ValueList is cloned to create
			// a local instance.
			//
			if ( null != this.appearanceHolder )
			{
				// The handler is detached before Reset, so resetting the holder sends no
				// notifications back into this list.
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}

			// Release the list items
			//
			this.ValueListItems.Dispose();

			// We also need to dispose the drop down.
			//
			if ( null != this.dropDown )
				this.dropDown.Dispose( );

			if ( null != this.customFont )
			{
				this.customFont.Dispose( );
				this.customFont = null;
			}

			// Call the base class
			//
			base.OnDispose();
		}

		#endregion // OnDispose

		#region Reset

		/// <summary>
		/// Resets all properties for a ValueList to their default values.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		public void Reset()
		{
			// Undo all the properties that support it
			//
			this.ResetAppearance();
			this.ResetContentsVersion();
			this.ResetDisplayStyle();
			this.ResetSortStyle();
			this.ResetValueListItems();
			this.ResetDropDownListAlignment();
			this.ResetDropDownListWidth();
			this.ResetMaxDropDownItems();
			this.ResetDrawMode();
			this.ResetFormatString();
			this.ResetFormatProvider();

		}
		#endregion // Reset
		#region InitAppearances

		/// <summary>
		/// Sets the Appearance collection used by the grid's elements
		/// </summary>
		/// <param name="appearances"></param>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		public void InitAppearances( AppearancesCollection appearances )
		{
			this.appearances = appearances;

			// propagate the call to all contained appearance holders
			//
			if ( this.HasAppearance &&
				null != this.appearances ) 
					this.appearanceHolder.Collection = this.appearances;

			if ( null != this.valueListItems )
				this.valueListItems.InitValueList( this );
		}
	
		#endregion // InitAppearances
		#endregion // Helper Methods
		#region IValueList Members

		void IValueList.CloseUp()
		{
			if( null != this.dropDown && this.dropDown.DroppedDown )
			{
				// The owner is told about the close only when an open list was actually closed.
				this.dropDown.DroppedDown = false;

				if (null != this.owner)
					this.owner.OnCloseUp();
			}
        }

		internal ValueListDropDown DropDown
		{
			get
			{
				// The drop down is created only once an owner exists. It is loaded right away so
				// the first drop down shows its items.
				if ( null == this.dropDown && null!= this.owner)
				{
					this.dropDown = new ValueListDropDown(this);

					baseFont = this.dropDown.Font;

					if (this.Owner != null)
					{
						AppearanceData appData = new AppearanceData();
						AppearancePropFlags flags = AppearancePropFlags.FontData;
						this.Owner.ResolveValueListAppearance(ref appData, flags);

						this.SetDropDownFont( ref appData );
					}

					// The items should be loaded into the drop down beforehand. Otherwise
					// the very first time a cell is activated and the drop down is invoked, the items
					// would not be there until the second time.
					//
					this.LoadCombo( this.dropDown );
				}

				return this.dropDown;
			}
		}

		bool IValueList.SortByValue
		{
			get
			{
				if ( ValueListSortStyle.AscendingByValue			== this.SortStyle || 
					 ValueListSortStyle.DescendingByValue			== this.SortStyle )
					return true;

				return	ValueListDisplayStyle.DataValue				== this.DisplayStyle ||
						ValueListDisplayStyle.DataValueAndPicture	== this.DisplayStyle ||
						ValueListDisplayStyle.Picture				== this.DisplayStyle;
			}
		}

		void IValueList.Activate( IValueListOwner owner )
		{
			// The owner is taken here only when none is set. For a value list with no owner, the
			// check further down then returns early, so CloseUp runs only when a different owner
			// already held the list.
			if ( null == this.owner )
				this.owner = owner;

			if (owner != null)
			{
				// Getting DropDown here may create the drop down. A drop down parented to a
				// different control is thrown away and rebuilt for the new owner's control.
				if( null != this.DropDown && this.DropDown.Parent != owner.Control)
				{
					this.dropDown.Dispose();
					this.dropDown = null;
				}

				this.DropDown.Parent = owner.Control;
			}

			// Load the items after the drop down has been parented.
			//
			if ( null != this.DropDown && this.ValueListItems.Count > 0 
				&& 0 == this.DropDown.Items.Count )
			{
				this.forceLoadCombo = true;
				this.LoadCombo( this.DropDown );
			}
			
			// If the owner hasn't changed, do not invoke CloseUp
			//
			if ( this.owner == owner )
				return;
			
			// If the previous owner's list was open
			// then close the list up first
			//
			if ( null != this.owner )
			{
				if ( ((IValueList)this).IsDroppedDown )
					((IValueList)this).CloseUp();
			}

			

			// Now process the new owner
			//
			this.owner = owner;

		}

		/// <summary>
		/// Controls which object receives events and calls made on it. The object is of type  <see cref="Infragistics.Win.IValueListOwner"/>.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		public IValueListOwner Owner
		{
			get
			{
				return this.owner;
			}
		}

		void IValueList.ScrollPageUpPageDown( bool pageUp )
		{
			// Load the items if the drop down is still empty.
			//
			if ( null != this.DropDown && this.DropDown.Items.Count == 0 )
				this.LoadCombo( this.DropDown );

			int dropdownItems = DropDown.MaxDropDownItems;

			if ( pageUp )
			{
				// Page movement is clamped to the list bounds. With SelectedIndex 5 and 8 items
				// per page, page up gives -3, which becomes 0.
				int newIndex = DropDown.SelectedIndex - dropdownItems;
				if ( newIndex < 0 )
					DropDown.SelectedIndex = 0;
				else
					DropDown.SelectedIndex = newIndex;
			}
			else
			{
				int newIndex = DropDown.SelectedIndex + dropdownItems;
				// With 20 items, SelectedIndex 15 and page size 8, page down gives 23, which is
				// clamped to 19.
				if ( newIndex > DropDown.Items.Count -1 )
					DropDown.SelectedIndex = DropDown.Items.Count - 1;
				else
					DropDown.SelectedIndex = newIndex;
			}
		}

		void IValueList.DeActivate(IValueListOwner owner)
		{
			if ( this.owner == owner )
			{
				// First close the list if needed
				//
				if ( ((IValueList)this).IsDroppedDown )
					((IValueList)this).CloseUp();

				this.owner = null;
			}
		}

		bool IValueList.DropDown( Rectangle cellAreaInScreenCoords, int index, string text )
		{
			// The same call both opens and closes the list. Setup runs only when the list is
			// closed, and DroppedDown is then set to the inverse of the state it had on entry.
			bool dldOpen = !this.DropDown.DroppedDown;

			if( dldOpen ) /* if list not open */
			{
				// Set MaxDropDownItems on the DLD incase it was lazily created after this
				// ValueList was activated.
				//
				this.DropDown.MaxDropDownItems = this.MaxDropDownItems;

				// Set DrawMode on the DLD incase it was lazily created after this
				// ValueList was activated.
				//
				this.DropDown.DrawMode = this.DrawMode;

				this.LoadCombo( this.DropDown );

				// Relocate the dropdown list relative to the owner's control.
				//
				Rectangle rect = owner.Control.RectangleToClient( cellAreaInScreenCoords );
				this.DropDown.SetListOriginAndExtent( rect );

				// Focus the drop down so that the first click on it isn't treated as a
				// click elsewhere on the form. If the drop down list belongs to the same
				// assembly, assert the All Windows permission in case the
				// UIPermission.SafeSubWindows is disabled.
				// 
				// --------------------------------------------------------------------------
				try
				{
					UIPermission permission = null;

					// The window permission is asserted only when the drop down type shares this
					// assembly's public key. The assert is reverted right after Focus. A failure
					// to focus is only traced and does not stop the list from opening.
					if ( Infragistics.Shared.DisposableObject.HasSamePublicKey( this.DropDown.GetType( ) ) )
					{
						permission = new UIPermission( UIPermissionWindow.AllWindows );
						permission.Assert( );
					}

					this.DropDown.Focus();

					if ( null != permission )
						CodeAccessPermission.RevertAssert( );
				}
				catch ( Exception e )
				{
					global::Act.Shared.Diagnostics.Trace.WriteLine( e, global::Act.Shared.Diagnostics.TraceCategory.Editors, TraceLevel.Info );
				}
				// --------------------------------------------------------------------------

				this.DropDown.Text = text;
			}

			this.DropDown.DroppedDown = dldOpen;

			return true;
		
		}

		string IValueList.GetText( object dataValue, ref int index )
		{
			ValueListItem item = this.FindByDataValue( ref index, dataValue  );

			if ( null == item )
				return null;

			return item.DisplayString;
		}

		int IValueList.ItemCount
		{
			get 
			{
				// Include the MRU list.
				//
				int ret = this.ValueListItems.Count;
				// The count includes MRU entries whenever a provider is set.
				if ( null != this.MRUListProvider )
					ret += this.MRUListProvider.MRUList.Count;

				return ret;
			}
		}

		string IValueList.GetText(int index)
		{
			if ( index >= 0 && index < this.ValueListItems.Count )
				return this.ValueListItems[index].DisplayString;

			return string.Empty;
		}

		object IValueList.GetValue( string text, ref int index )
		{			
			object value = this.FindByDisplayText( ref index, text );
			
			// Any found item is unwrapped to its data value. No match returns null.
			if ( null == value )
				return value;
			else if ( value is ValueListItem )
				return ((ValueListItem)value).DataValue;
			
			return value;
		}

		object IValueList.GetValue( string text, ref int index, int beginAtIndex, bool partial )
		{			
			object value = null;
			
			if ( !partial )
				value = this.FindByDisplayText( ref index, text );
			else
				value = this.FindByTextPartial( text, ref index, beginAtIndex );

			if ( null == value )
				return value;
			else if ( value is ValueListItem )
				return ((ValueListItem)value).DataValue;

			return value;

		}
		
		object IValueList.GetValue( int index )
		{			
			if ( index < 0 )
				return null;

			object value;

			// Without a drop down, the value comes straight from the items collection.
			if ( null == this.DropDown )
			{
				if ( this.ValueListItems.Count == 0 )
					return null;

				ValueListItem valueListItem = this.ValueListItems[ index ];
				if ( null == valueListItem )
					return null;

				return this.ValueListItems[ index ].DataValue;
			}

			value = null;

			// Convert to WFC index
			try
			{
				// Any failure reading the drop down item is reported as an out-of-range index.
				value = this.DropDown.GetItemData( index );
			}
			catch
			{
				throw new System.ArgumentOutOfRangeException(
					Infragistics.Shared.SR.GetString("LE_ArgumentOutOfRangeException_119") );
			}
			
			return value;
		}
				
		void IValueList.ResolveItemAppearance( int itemIndex, ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			// An out-of-range index leaves appData unchanged.
			if ( itemIndex < 0 || itemIndex >= this.ValueListItems.Count )
				return;

			ValueListItem item = this.ValueListItems[itemIndex];

			if ( item.HasAppearance )
			{
				item.Appearance.MergeData(ref appData, ref flags );
			}
		}
	
		bool IValueList.IsDroppedDown
		{
			get
			{
				return null != this.DropDown && this.DropDown.DroppedDown;
			}
		}

		int IValueList.SelectedItemIndex
		{
			get 
			{
				return this.SelectedIndex;
			}
			set 
			{
				this.SelectedIndex = value;
			}
		}
		
		bool IValueList.ShouldDisplayText
		{
			get 
			{
				return ValueListDisplayStyle.Picture != this.DisplayStyle;
			}
		}

		bool IValueList.ShouldDisplayImage
		{
			get
			{
				// Every display style that includes a picture, as well as Default,
				// displays the image.
				//
				return ValueListDisplayStyle.DataValueAndPicture == this.DisplayStyle
					|| ValueListDisplayStyle.DisplayTextAndPicture == this.DisplayStyle
					|| ValueListDisplayStyle.Picture == this.DisplayStyle
					|| ValueListDisplayStyle.Default == this.DisplayStyle;
			}
		}

		void IValueList.MoveNextItemPreviousItem( bool previous )
		{
			// Load the items if the drop down is still empty.
			//
			if ( null != this.DropDown && this.DropDown.Items.Count == 0 )
				this.LoadCombo( this.DropDown );

			if( null == this.DropDown || this.DropDown.Items.Count == 0 )
				return;
			
			// With nothing selected, either direction selects the first item instead of moving.
			if( this.DropDown.SelectedIndex == -1 )
			{
				this.DropDown.SelectedIndex = 0;
				return;
			}

			if( previous )
			{
				// Movement stops at the ends and does not wrap.
				if( this.DropDown.SelectedIndex > 0 )
				{
					this.DropDown.SelectedIndex--;
				}
			}
			else
			{	
				if( this.DropDown.SelectedIndex < this.DropDown.Items.Count - 1 )
				{
					this.DropDown.SelectedIndex++;
				}
			}
		}

		void IValueList.MoveFirstItemLastItem( bool last )
		{
			// Load the items if the drop down is still empty.
			//
			if ( null != this.DropDown && this.DropDown.Items.Count == 0 )
				this.LoadCombo( this.DropDown );

			if( this.DropDown.Items.Count == 0 )
				return;

			if ( last )
				this.DropDown.SelectedIndex = DropDown.Items.Count - 1;
			else
				this.DropDown.SelectedIndex = 0;
		}
		#endregion IValueList Members

		#region Collection

		internal ValueListsCollection Collection 
		{
			get 
			{
				return this.PrimaryCollection as ValueListsCollection;
			}

			set 
			{	
				this.PrimaryCollection = value;

				// Allocate the internal ID for the value list when it's added to the collection.
				//
				if ( null != value && 0 == this.internalID )
					this.internalID = value.GetUniqueID();
			}
		}

		#endregion Collection 

		#region InternalID

		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
		public int InternalID
		{
			get
			{
				return this.internalID;
			}
		}

		#endregion //InternalID

		#region MaxDropDownItems

		/// <summary>
		/// The value list associated with the embeddable editor will inherit the value
		/// of maxDropDownItems. 
		/// </summary>
		[ LocalizedDescription("LD_ValueListBindableAttribute_P_MaxDropDownItems") ]		
		public int MaxDropDownItems
		{
			get
			{
				return maxDropDownItems;
			}

			set
			{
				if ( this.maxDropDownItems != value )
				{
					this.maxDropDownItems = value;
				}
			}
		}

		#endregion // MaxDropDownItems

		#region DropDownListWidth

		/// <summary>
		/// The value list associated with the embeddable editor will inherit the value
		/// of dropDownListWidth. DropDownList width indicates the width of the drop down
		/// list in pixels. A value of -1 indicates it to be automatically adjusted, accomodating
		/// the widest item in the list. A value of 0 indicates that the width of the drop down
		/// list shouldn't be changed.
		/// </summary>
		[ LocalizedDescription("LD_ValueListBindableAttribute_P_DropDownListWidth") ]		
		public int DropDownListWidth
		{
			get
			{
				return this.dropdownListWidth;
			}

			set
			{
				if( this.dropdownListWidth != value )
				{
					this.dropdownListWidth = value;
				}
			}
		}
		#endregion // DropDownListWidth

		#region DropDownListAlignment

		/// <summary>
		/// Specifies the alignment of the drop down list. The <see cref="DropDownListAlignment.AutoDropDown"/>
		/// drop down list alignment can be used to specify that the width of the drop down
		/// list and its alignment automatically be adjusted to show all the items without
		/// horizontal scrollbar. The <see cref="DropDownListAlignment.LeftWithAutoDropDown"/> and
		/// <see cref="DropDownListAlignment.RightWithAutoDropDown"/> automatically adjust the
		/// width of the drop down list as well as horiztonally align the drop down list relative
		/// to the editor as indicated in their names.
		/// </summary>
		[ LocalizedDescription("LD_ValueListBindableAttribute_P_DropDownListAlignment") ]
		public DropDownListAlignment DropDownListAlignment
		{
			get
			{
				return this.dropdownListAlignment;
			}

			set
			{
				if( this.dropdownListAlignment != value )
				{
					this.dropdownListAlignment = value;
				}
			}
		}
		#endregion // DropDownListAlignment

		#region SelectedItem

		/// <summary>
		/// Specifies embeddable editor owner's selected item.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable( false )]
		[ LocalizedDescription("LD_ValueListBindableAttribute_P_SelectedItem") ]
		public object SelectedItem
		{
			set
			{
				if( null != this.DropDown )
					this.DropDown.SelectedItem = value;
			}
			get
			{
				if( null != this.DropDown )
					return this.DropDown.SelectedItem;

				return null;
			}
		}

		#endregion // SelectedItem

		#region SelectedIndex

		/// <summary>
		/// Specifies the embeddable editor owner's selected index.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable( false )]
		[ LocalizedDescription("LD_ValueListBindableAttribute_P_SelectedIndex") ]
		public int SelectedIndex
		{
			set
			{
				if( null == this.DropDown )
					return;

				this.LoadCombo( this.DropDown );

				// Without MRU entries, positions in the drop down and in the value list coincide.
				// Values at or past the item count are ignored.
				if ( !this.HasMRUItems )
				{
					if( value < this.DropDown.Items.Count )
					{
						if ( value == -1 )
							this.isClearingSelectedItem = true;

						this.DropDown.SelectedIndex = value;
					}
				}
				else
				{
					// The MRU items come before the value list items in the drop down.
					//
					if ( value == -1 )
					{
						this.isClearingSelectedItem = true;
						this.DropDown.SelectedIndex = -1;
					}
					else
					{
						// MRU entries fill the top of the drop down, so a value list index is
						// shifted past them. With 3 MRU entries GetLastMRUItemIndex returns 2, and
						// value 0 maps to drop down index 0 + 2 + 1 = 3. An index past the end of
						// the drop down is ignored.
						int index = value + this.GetLastMRUItemIndex( ) + 1;
						if ( index < this.DropDown.Items.Count )
							this.DropDown.SelectedIndex = index;
					}
				}
			}
			get
			{
				if( null == this.DropDown )
					return -1;

				if ( !this.HasMRUItems )
					return this.DropDown.SelectedIndex;
				else
				{
					// With MRU entries present, drop down positions differ from value list
					// positions. The selected item is mapped back through IndexOf instead.
					ValueListItem valueListItem = this.DropDown.SelectedItem as ValueListItem;
					if ( null != valueListItem )
						return this.ValueListItems.IndexOf( valueListItem );
				}

				return -1;
			}
		}
		#endregion // SelectedIndex

		#region DrawMode

		/// <summary>
		/// Indicates whether drawing of the ValueList drop down list items is handled by the operating 
		/// system or the dropdown list's client application. The available options are OwnerDrawFixed
		/// and OwnerDrawVariable. Normal draw mode is not supported and an exception is thrown if
		/// an attempt is made to set DrawMode to Normal. When set to OwnerDrawFixed, the drop down 
		/// elements are all of the same size. When set to OwnerDrawVariable, the size of the elements 
		/// can vary. The default is OwnerDrawVariable.
		///
		/// <note>Filtered items that has its <see cref="ValueListItem.DisplayStyle"/> set to a value other than
		/// the its owner's <see cref="ValueList.DisplayStyle"/> are always drawn variable
		/// height.</note>
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable( false ) ]
		[ LocalizedDescription( "LD_ValueListBindableAttribute_P_DrawMode" ) ]
		public DrawMode DrawMode
		{
			get
			{
				return this.drawMode;
			}
			set
			{
				if ( this.drawMode != value )
				{
					// Only the OwnerDrawFixed and OwnerDrawVariable are supported.
					//
					if ( DrawMode.Normal == value )
						throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_ArgumentException_173") );
					
					this.drawMode = value;
				}
			}
		}

		#endregion // DrawMode

		#region FormatString

		/// <summary>
		/// The value list associated with the embeddable editor will inherit the value
		/// of formatString. 
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable( false ) ]
		public string FormatString
		{
			set
			{
				if ( value != this.formatString )
				{
					this.formatString = value;
				}
			}
			get
			{
				return this.formatString;
			}
		}

		#endregion // FormatString

		#region FormatProvider

		/// <summary>
		/// The value list associated with the embeddable editor will inherit the value
		/// of formatProvider. 
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable( false ) ]
		public IFormatProvider FormatProvider
		{
			set
			{
				if ( value != this.formatProvider )
				{
					this.formatProvider = value;
				}
			}
			get
			{
				return this.formatProvider;
			}
		}

		#endregion // FormatProvider

		#region Reset/ShouldSerialize FormatString/FormatProvider

		/// <summary>
		/// Resets the FormatString to its default value - null.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		public void ResetFormatString( )
		{
			this.formatString = null;
		}

		/// <summary>
		/// Resets the FormatProvider to its default value - null.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced) ]
		public void ResetFormatProvider( )
		{
			this.formatProvider = null;
		}

		#endregion // Reset/ShouldSerialize FormatString/FormatProvider

		#region FindString

		/// <summary>
		/// Finds the first item in the drop down list that starts with the specified string. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the zero-based index of the first item found; returns -1 if no match
		/// is found.</p>
		/// </remarks>
		/// <param name="s">The String to search for.</param>
		/// <returns>Returns the zero-based index of the first item found, otherwise -1.</returns>
		/// 
		public int FindString( string s ) 
		{
			return FindString( s, -1 );
		}
		
		/// <summary>
		/// Finds the first item in the drop down list that starts with the specified string, starting at the specified index.
		/// </summary>
		/// <remarks>
		/// <p class="body">Searches for an item that starts with the specified search string, starting
		/// at a specified index. Returns the zero-based index of the first item found; returns -1 if no match
		/// is found or the search reached the end of the list and continuing at the top of the list
		/// is not enabled.</p>
		/// </remarks>
		/// <param name="s">The string to search for.</param>
		/// <param name="startIndex">The zero-based index of the item before the first item to be searched, -1 to start the search from the beginning.</param>
		/// <returns>Returns the zero-based index of the first item found, otherwise -1.</returns>
		/// 
		public int FindString( string s, int startIndex)
		{
			int index = -1;

			if( null != this.DropDown )
			{
				this.DropDown.VerifyItemsCollection();

				// If startIndex is the last item return -1 so to indicate that
				// the item hasn't been found.
				//
				if ( startIndex > -1 && startIndex >= this.ValueListItems.Count - 1 )
				{
					return -1;
				}

				// Convert to WFC index
				return this.DropDown.FindString( s, startIndex );
			}

			// If no drop down list is loaded, clone the functionality of the drop down.
			index = this.InternalFindString( s, startIndex, false );

			return index;
		}

		/// <summary>
		/// Finds the first item in the drop down list that matches the specified string using case insensitive search.
		/// </summary>
		/// <remarks>
		/// <p class="body">Finds the first item that exactly matches the specified search string. Returns the zero-based index of 
		/// the item found; returns -1 if no match is found.</p>
		/// </remarks>
		/// <param name="s">The string to search for.</param>
		/// <returns>Returns the zero-based index of the first item found, otherwise -1.</returns>
		/// 
		public int FindStringExact( string s )
		{
			return FindStringExact( s, -1 );
		}

		/// <summary>
		/// Finds the first item in the drop down list that matches the specified string using case insensitive search.
		/// </summary>
		/// <remarks>
		/// <p class="body">Searches for an item that exactly matched the specified string, starting at 
		/// a specified index. Returns the zero-based index of the first item found; returns -1 if no match
		/// is found or the search reached the end of the list and continuing at the top of the list
		///  is not enabled.</p>
		/// </remarks>
		///  <param name="s">The string to search for.</param>
		/// <param name="startIndex">The zero-based index of the item before the first item to be searched, -1 to start the search from the beginning.</param>
		/// <returns>Returns the zero-based index of the first item found, otherwise -1.</returns>
		/// 
		public int FindStringExact( string s, int startIndex )
		{
			int index;

			if( null != this.DropDown )
			{
				this.DropDown.VerifyItemsCollection();
				
				// If startIndex is the last item return -1 so to indicate that
				// the item hasn't been found.
				//
				if ( startIndex > -1 && startIndex >= this.ValueListItems.Count - 1 )
				{
					return -1;
				}

				// Convert to WFC index
				return this.DropDown.FindStringExact( s, startIndex );
			}

			// If no drop down list is loaded, clone the functionality of the drop down.
			index = this.InternalFindString( s, startIndex, true );

			return index;
		}

		#endregion // FindString

		#region GetItemHeight

		/// <summary>
		/// Returns the height of the item at the specified index.
		/// </summary>
		/// <returns>The height of the item at the specified index.</returns>
		public int GetItemHeight( int index )
		{
			return this.DropDown.GetItemHeight( index );
		}

		#endregion // GetItemHeight

		#region GetItemText

		/// <summary>
		/// Gets the text for the given item.
		/// </summary>
		/// <returns>Text of the given item.</returns>
		public string GetItemText( object item )
		{
			return this.DropDown.GetItemText( item );
		}

		#endregion // GetItemText

		#region MRUListProvider

		/// <summary>
		/// MRU List Provider that lets you provide MRU (Most Recently Used) list items.
		/// You can implement a MRU list provider and assign it to ValueList's
		/// MRUListProvider property to specify the MRU list. The items that are in the MRU list
		/// will show up in the drop down in the MRU portion of the list. ValueList.SelectedIndex
		/// will treat the MRU list displayed in the drop down as if it's the start of the
		/// ValueListItems collection. MRUList can be upto some specified maximum number of items
		/// long.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable( false ) ]
		public IMRUListProvider MRUListProvider
		{
			get
			{
				return this.mruListProvider;
			}
			set
			{
				this.mruListProvider = value;
			}
		}

		internal bool IsLastMRUItem( int index )
		{
			// MRU indexes are drop down positions: MRU entries occupy 0..Count-1, and the first
			// value list item is at Count.
			return this.HasMRUItems && index == this.MRUListProvider.MRUList.Count - 1;
		}

		internal bool IsFirstNonMRUItem( int index )
		{
			return this.HasMRUItems && index == this.MRUListProvider.MRUList.Count;
		}

		internal bool HasMRUItems
		{
			get			
			{
				return null != this.MRUListProvider && this.MRUListProvider.SupportsMRUList
					&& this.MRUListProvider.MRUList.Count > 0;
			}
		}

		internal bool IsMRUItem( int index )
		{
			return this.HasMRUItems && index > -1 && index < this.MRUListProvider.MRUList.Count;
		}

		internal int GetLastMRUItemIndex( )
		{
			// Returns -1 for an empty list and 0 when there are no MRU entries. Otherwise it
			// returns the drop down index of the last MRU entry.
			if ( this.ValueListItems.Count == 0 )
				return -1;

			if ( ! this.HasMRUItems )
				return 0;

			return this.MRUListProvider.MRUList.Count - 1;
		}

		internal int GetValueListItemIndexFromText( string text )
		{
			for ( int i = 0; i < this.ValueListItems.Count; i++ )
				if ( this.ValueListItems[i].DisplayString.Equals( text ) )
					return i;

			return -1;
		}

		#endregion // MRUListProvider

		

		#region ReSyncContents

		/// <summary>
		/// Resyncs contents of the value list with the underlying drop down object. This
		/// is useful when the contents of the value list change. For efficiency, after
		/// the value list has been set up, its contents do not get automatically resync'ed
		/// with the drop down's contents. The next time the list gets activated or dropped
		/// down, it's contents are always queried for changes. To force it to resync the
		/// contents after the value list has been loaded, call ReSyncContents method. This
		/// will bring the value list's contents and the drop down's contents in sync.
		/// </summary>
		public void ReSyncContents( )
		{
			if ( null != this.dropDown )
				this.LoadCombo( this.DropDown );
		}

		#endregion // ReSyncContents
		
		// Any ValueList set method that has any effect on the drop down items being
		// displayed sets this flag to true thereby forcing a re-load of the items.
		// The only function that resets this flag is LoadCombo.
		//
		#region ForceLoadCombo

		internal void ForceLoadCombo( )
		{
			this.forceLoadCombo = true;
		}

		#endregion // ForceLoadCombo

		#region ItemHasImages

		internal bool ItemHasImages
		{
			get
			{
				// The cached result is used until recalcItemHasImages is set. A recalculation
				// clears the flag and stops at the first item with an image.
				if ( !this.recalcItemHasImages)
					return itemHasImages;

				this.recalcItemHasImages = false;
				this.itemHasImages = false;

				for ( int i = 0; i < this.ValueListItems.Count; i++ )
				{
					if ( null != this.ValueListItems[i].Appearance.Image )
					{
						this.itemHasImages = true;
						break;
					}
				}

				return this.itemHasImages;
			}
		}

		#endregion // ItemHasImages

		#region SetDropDownFont

		internal void SetDropDownFont( ref AppearanceData appData )
		{
			// The old custom font is disposed only after the drop down has been given the new
			// font, so the drop down never holds a disposed font. When the appearance yields no
			// font, the drop down falls back to the font it had when it was created.
			Font oldCustomFont = this.customFont;
            this.customFont = appData.FontData.CreateFont(this.baseFont);

			if ( null != this.customFont )
				this.DropDown.Font = this.customFont;
			else
				this.DropDown.Font = this.baseFont;

			if ( null != oldCustomFont )
				oldCustomFont.Dispose( );
		}

		#endregion // SetDropDownFont

		#region IDeserializationCallback Implementation

		/// <summary>
		/// Deserialization assigns the items collection and appearance holder fields directly,
		/// without hooking their events. The change handlers are attached here instead.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( null != this.valueListItems )
				this.valueListItems.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.appearanceHolder )
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		#endregion // IDeserializationCallback Implementation

		#region Private Methods - InternalFindString

		private int InternalFindString( string s, int startIndex, bool exact )
		{
			if ( 0 == this.ValueListItems.Count )
				return -1;

			// The search begins after startIndex, so -1 starts at item 0. An exact search compares
			// the whole display string, otherwise only its start. Case is ignored.
			int index = startIndex + 1;

			if ( index >= this.ValueListItems.Count )
				return -1;

			ValueListItem item = null;
			string text = null;

			for ( int i = index; i < this.ValueListItems.Count; i++ )
			{
				item = this.ValueListItems[i];

				text = item.DisplayString;

				if ( exact ? 0 == String.Compare( s, text, true, CultureInfo.CurrentCulture )
					: 0 == String.Compare( s, 0, text, 0, s.Length, true, CultureInfo.CurrentCulture ) )
					return i;
			}

			return -1;
		}

		#endregion // Private Methods - InternalFindString

		#region ProcessOnMouseWheel

		// Support for mouse scrolling.
		//
		internal void ProcessOnMouseWheel( System.Windows.Forms.MouseEventArgs args )
		{
			// Wheel input is ignored until a drop down exists, so scrolling never creates one.
			if ( null == this.dropDown )
				return;

			this.DropDown.SendMouseWheelMessage( args );
		}

		#endregion // ProcessOnMouseWheel

		#region ValueListTypeConverter

		/// <summary>
		/// TypeConverter for the <see cref="Infragistics.Win.ValueList"/> class.
		/// </summary>
		public sealed class ValueListTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Determine whether we can convert our instance type into the destination type.
			/// context parameter can provide additional context.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="destinationType"></param>
			/// <returns></returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{		
				// We can only convert to InstanceDescriptor
				//
				if (destinationType == typeof(InstanceDescriptor)) 
				{
					return true;
				}

				// Just pass it on to the base class
				//
				return base.CanConvertTo(context, destinationType);
			}
			
			/// <summary>
			/// Convert our instance type into the destination type.
			/// context parameter can provide additional context. The
			/// culture parameter can be used to control the conversion
			/// type. The value parameter is expected to be of the type
			/// for which this converter was created. If it is not, then
			/// we will pass it onto our base class to deal with. The
			/// destinationType parameter specifies the type we want to
			/// convert to.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <param name="destinationType"></param>
			/// <returns></returns>
			public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				// we can only convert to an instance description
				//
				if (destinationType == null) 
				{
					throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_173"));
				}

				if (destinationType == typeof(InstanceDescriptor) && value is ValueList) 
				{
					ValueList valueListItem = (ValueList)value;
					// Designer code recreates the list through the int constructor, passing only
					// the internal ID.
					ConstructorInfo ctor = typeof(ValueList).GetConstructor(new Type[] { typeof(int)});
					if (ctor != null) 
					{
						return new InstanceDescriptor(ctor, new object[]{ valueListItem.internalID }, false);
					}
				}
				// Just pass it on to the base class
				//
				return base.ConvertTo(context, culture, value, destinationType);
			}		
		}

		#endregion // ValueListTypeConverter

		#region ValueListBindableAttribute

		/// <summary>
		/// Options to specify whether the exposed <see cref="ValueList"/> property is bindable or not, other
		/// than default inclusion of any IList as bindable.
		/// </summary>
		[ AttributeUsage(AttributeTargets.Class) ]
		public class ValueListBindableAttribute : Attribute
		{
			private bool bindable;

			/// <summary>
			/// Initializes a new instance of the <see cref="ValueListBindableAttribute"/> class.
			/// </summary>
			public ValueListBindableAttribute(bool bindable)
			{
				this.bindable = bindable;
			}

			/// <summary>
			/// Whether a System.Windows.Forms.BindingContext can bind to the exposed <see cref="Infragistics.Win.ValueList"/>.
			/// </summary>
			public bool Bindable
			{
				get
				{
					return this.bindable;
				}
			}
		}

		#endregion // ValueListBindableAttribute
	}
}
