using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections;

using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;
using Infragistics.Shared;
using System.Security.Permissions;
using Infragistics.Win;

namespace Infragistics.Win
{
	/// <summary>
	/// A strongly typed collection of <see cref="ValueListItem"/> objects.
	/// </summary>
	[ Serializable() ]
    
	[ ListBindable( false ) ]
	public class ValueListItemsCollection : Infragistics.Shared.SubObjectsCollectionBase, System.Runtime.Serialization.ISerializable, System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable 
	{
		/// <summary>
		/// True once SortItems has sorted the current contents. It is copied in InitializeFrom and
		/// cleared by Insert and DirtySortFlag.
		/// </summary>
		private bool			alreadySorted = false;

		private ValueList		valueList = null;
		private bool			internalReadOnly = false;
		/// <summary>
		/// Counts items whose DataValue is null or DBNull. GetItemFromDataValue uses it to answer
		/// null lookups without scanning. It is changed only by the add, insert and remove paths
		/// below, so changing an item's DataValue later does not update it.
		/// </summary>
		private int				nullDataValueItemCount = 0;
		private int				initialCapacity = 10;

		internal ValueListItemsCollection( ValueList valueList )
		{
			this.valueList = valueList;
		}

		#region ListSorted
		internal void DirtySortFlag()
		{
			this.alreadySorted = false;
		}
		#endregion ListSorted

		#region IList Members

		/// <summary>
		/// Adds an existing item. It must be a non-null ValueListItem, or an ArgumentException is
		/// thrown. The item is bound to the owner and the null count is updated before it is
		/// stored.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		int System.Collections.IList.Add(object value)
		{
			if (value == null)
			{
				throw new System.ArgumentException(SR.GetString("LE_ArgumentException_122"));
			}

			ValueListItem item = value as ValueListItem;

			if (item == null)
			{
				throw new System.ArgumentException(SR.GetString("LER_ArgumentException_135",value.GetType().Name));
			}

			item.InitValueList(this.valueList);

			if (item.DataValue == null || item.DataValue == System.DBNull.Value )
				this.nullDataValueItemCount++;

			item.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			int index = this.InternalAdd(item);

			// An item that has neither a value nor text gets a generated value based on its index,
			// e.g. index 3 gives "ValueListItem3". An item with only DisplayText keeps a null
			// DataValue.
			if (item.DataValue == null && item.DisplayText == null)
			{
				// put a default value in there when one is not set
				item.DataValue = "ValueListItem" + index;
			}

			this.NotifyPropChange( ValueListPropIds.Add );

			// notify owner ValueList that the listchanged
			ValueListChangedEventArgs e = new ValueListChangedEventArgs();
			this.valueList.FireListChanged(e);

			return index;
		}

		#endregion

		#region Constructors
		#region ValueListItemsCollection(Deserialization constructor)
		/// <summary>
		/// Initializes a new instance of the ValueListItemsCollection class.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		protected ValueListItemsCollection (SerializationInfo info, StreamingContext context)
			: base()
		{
			// Enumerate the items in serialization info so we can handle old properties
			//
			SerializationInfoEnumerator infoEnumerator = info.GetEnumerator();

			while( infoEnumerator.MoveNext() )
			{
				SerializationEntry sEntry = infoEnumerator.Current;

				// Deserialize the ValueListItem's directly
				if ( sEntry.ObjectType == typeof( ValueListItem ) )
				{
					ValueListItem newItem = (ValueListItem)Utils.DeserializeProperty( sEntry, typeof(ValueListItem), null);

					if ( null != newItem )
						// Call InternalAdd to add the item directly
						//
						this.InternalAdd( newItem );
				}
				else
					switch ( sEntry.Name )
					{
						case "Count":
							this.initialCapacity = Math.Max( this.initialCapacity, (int)Utils.DeserializeProperty(sEntry, typeof(int), this.initialCapacity ));
							break;

						case "Tag":
							this.DeserializeTag( sEntry );
							break;
					}
			}
		}
		#endregion //ValueListItemsCollection(Deserialization constructor)

		#region ISerializable.GetObjectData

		/// <summary>
		/// Populates a ValueListItemsCollection instance with data required to serialize it. See <see cref="System.Runtime.Serialization.ISerializable"/> for more information.
		/// </summary>
		/// <param name="info">The object that represents the serialization stream.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		[SecurityPermissionAttribute(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AssemblyName = "Infragistics.Win";

			Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Count", this.Count);
			for (int i = 0; i < this.Count; ++i)
			{
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, i.ToString(), this[i] );
			}

			this.SerializeTag( info );
		}
		#endregion
		#endregion //Constructors

		#region IList Members

		/// <summary>
		/// Determines whether the the specified value list item is contained in this collection
		/// </summary>
		/// <param name="item">The ValueListItem to look for</param>
		/// <returns>True if the specified item is contained in the collection</returns>
		public bool Contains(ValueListItem item)
        {
			return base.Contains(item);
        }

		/// <summary>
		/// Adds a ValueListItem to this collection.
		/// </summary>
		/// <param name="item">The ValueListItem to add</param>
		/// <returns>The index within this collection of the added item</returns>
		public int Add(ValueListItem item)
        {
			return ((System.Collections.IList)this).Add(item);
        }

		/// <summary>
		/// Inserts a item into this collection at the specified index.
		/// </summary>
		/// <param name="index">The index where the item will be inserted.</param>
		/// <param name="item">The ValueListItem to insert.</param>
		public void Insert(int index, ValueListItem item)
		{
			((System.Collections.IList)this).Insert(index, item);
		}

		/// <summary>
		/// Unlike IList.Add, a null DataValue is always replaced here, even when DisplayText is
		/// set, and the replacement happens before the item is stored. The null count was already
		/// increased for that item, so it stays counted.
		/// </summary>
		void System.Collections.IList.Insert(int index, object value)
		{
			if (value == null)
			{
				throw new System.ArgumentException(SR.GetString("LE_ArgumentException_173"));
			}

			ValueListItem item = value as ValueListItem;

			if (item == null)
			{
				throw new System.ArgumentException(SR.GetString("LER_ArgumentException_137",value.GetType().Name));
			}

			item.InitValueList(valueList);

			if (item.DataValue == null || item.DataValue == System.DBNull.Value )
				nullDataValueItemCount++;

			item.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// put a default value in there when one is not set
			if (item.DataValue == null)
			{
				item.DataValue = "ValueListItem" + index;
			}

			this.InternalInsert(index,item);

			// notify owner ValueList that the listchanged
			ValueListChangedEventArgs e = new ValueListChangedEventArgs();
			this.valueList.FireListChanged(e);
		}

		#endregion
		#region Method InitializeFrom
		/// <summary>
		/// Replaces the contents with copies of the source items, bound to this collection's owner.
		/// The copies are added without notifications or null counting, but the Clear call at the
		/// start still notifies. The sorted state and the Tag are carried over.
		/// </summary>
		internal void InitializeFrom(ValueListItemsCollection itemsSource)
		{
			Clear();
			
			for ( int i = 0; i < itemsSource.Count; i++ )
			{
				ValueListItem item = new ValueListItem(valueList);
				item.InitializeFrom(itemsSource[i]);
				this.AddValueListItemHelper(item);
			}
			this.alreadySorted = itemsSource.alreadySorted;

			if (itemsSource.ShouldSerializeTag())
				tagValue = itemsSource.Tag;
		}
		#endregion

		#region AddValueListItemHelper
		/// <summary>
		/// Stores the item and listens to its changes. It does not bind the item to the owner,
		/// update the null count, or notify.
		/// </summary>
		int AddValueListItemHelper( ValueListItem valueListItem )
		{
			valueListItem.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			int index = this.InternalAdd( valueListItem );

			return index;
		}
		#endregion //AddValueListItemHelper

		#region IsFixedSize
		/// <summary>
		/// Indicates if this collection has a fixed size (always false).
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}
		#endregion IsFixedSize
		#region Remove(object)
		/// <summary>
		/// Removes the specified value list item from this collection.
		/// </summary>
		/// <param name="value">The value list item to remove.</param>
		public void Remove(object value)
		{
			if ( value == null )
			{
				throw new System.ArgumentException( SR.GetString("LE_ArgumentException_124") );
			}

			ValueListItem item = value as ValueListItem;

			if ( item == null )
			{
				throw new System.ArgumentException( SR.GetString("LE_ArgumentException_125",value.GetType().Name) );
			}

			item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if ( this.nullDataValueItemCount > 0 )
			{
				if ( null == item.DataValue || System.DBNull.Value == item.DataValue )
					this.nullDataValueItemCount--;
			}

			this.InternalRemove( item );

			this.NotifyPropChange( ValueListPropIds.Remove );

			// notify owner ValueList that the listchanged
			ValueListChangedEventArgs e = new ValueListChangedEventArgs();
			this.valueList.FireListChanged(e);
		}
		#endregion //Remove(object)

		#region RemoveAt
		/// <summary>
		/// Removes the item at the specified index.  See <see cref="ValueListItemsCollection.Remove(int)"/> for more information.
		/// </summary>
		/// <param name="index">The index of the item to remove.</param>
		public void RemoveAt( int index )
		{
			if ( index >= this.Count || index < 0 )
				throw new System.ArgumentException( SR.GetString("LE_ArgumentException_126") );

			// Get the ValueListItem at the specified index before we remove it
			//
			ValueListItem item = this[index];

			if ( this.nullDataValueItemCount > 0 )
			{
				object dataValue = item.DataValue;

				if ( null == dataValue || System.DBNull.Value == dataValue )
					this.nullDataValueItemCount--;
			}

            this.InternalRemove( index );

			this.NotifyPropChange( ValueListPropIds.Remove );

			// notify owner ValueList that the listchanged
			ValueListChangedEventArgs e = new ValueListChangedEventArgs();
			this.valueList.FireListChanged(e);

			// The handler is detached only after the owner has been told about the change.
			if ( null != item )
				item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
		}
		#endregion //RemoveAt

		#region InitValueList
		/// <summary>
		/// Rebinds every item to a new owner. Passing the same owner does nothing. Because it
		/// returns early in that case, the handler is attached again only when the owner actually
		/// changes.
		/// </summary>
		internal void InitValueList( ValueList valuelist )
		{
			if ( this.valueList == valuelist )
				return;
			
			this.valueList = valuelist;

			for ( int i = 0; i < this.Count; i++ )
			{
				this[i].InitValueList( this.valueList );

				// make sure the subobject notifications still work after the init
				this[i].SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}
		#endregion // InitValueList

		#region IList.this
		/// <summary>
		/// Indexed writes always throw, so items change only through Add, Insert and Remove. Reads
		/// here use GetItem directly and do not sort first.
		/// </summary>
		object IList.this[int index]
		{
			get
			{
				return this.GetItem(index);
			}

			set
			{
				throw new System.NotSupportedException( SR.GetString("LE_NotSupportedException_127") );
			}
		}
		#endregion // IList.this

		#region FindFirstPicture
		/// <summary>
		/// Returns the first item, in sorted order, whose appearance has an image, or null if there
		/// is none.
		/// </summary>
		internal ValueListItem FindFirstPicture()
		{
			ValueListItem item = null;
			for (int i = 0; i < this.Count; i++)
			{
				item = this[i];

				if (item != null &&
					item.HasAppearance)
				{
					AppearanceBase appearance = item.Appearance;

					if (appearance != null && 
						appearance.Image != null)
						return item;
				}
			}
			
			return null;
		}
		#endregion // FindFirstPicture

		#region OnDispose
		/// <summary>
		/// Performs cleanup associated with the collection. See <see cref="Infragistics.Win.DisposableObject.OnDispose"/> for more information.
		/// </summary>
		protected override void OnDispose()
		{
			ValueListItemEnumerator enumerator = this.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ValueListItem item = enumerator.Current;

					item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					item.Dispose();
				}
			}
			finally
			{
				IDisposable disposeEnum = (IDisposable)enumerator as IDisposable;
				if (disposeEnum != null)
					disposeEnum.Dispose();

			}
			
			
			this.InternalClear();
		}
		#endregion //OnDispose

		#region IsReadOnly
		/// <summary>
		/// Indicates if this collection is read-only.
		/// </summary>
		public override bool IsReadOnly 
		{
			get
			{
				return internalReadOnly;
			}
		}
		#endregion //IsReadOnly

		#region This

		/// <summary>
		/// Indexer. See <see cref="Infragistics.Shared.SubObjectsCollectionBase.GetItem"/> for more information.
		/// </summary>
		public ValueListItem this[ int index ]
		{
			get
			{
				// Make sure we are sorted.
				//
				this.SortItems( );

				return (ValueListItem)this.GetItem( index ); 
			}
		}
		#endregion // This

		#region CopyTo
		/// <summary>
		/// Copies the elements of the collection to an System.Array.
		/// </summary>
		/// <param name="array">An array to copy to.</param>
		/// <param name="arrayIndex">The index where to start copying from.</param>
		public void CopyTo(  ValueListItem[] array, int arrayIndex )
		{
			base.CopyTo( array,arrayIndex );
		}
		#endregion // CopyTo

		#region GetItemFromDisplayTextOnly
		/// <summary>
		/// Looks an item up by text and matches either its DisplayText or its DataValue formatted
		/// with the owner's format. This lets a value typed as text still find its item. The cached
		/// index is updated the same way as in GetItemFromDataValue.
		/// </summary>
		internal ValueListItem GetItemFromDisplayTextOnly(ref int lastValueListIndex, string displayText)
		{
			// try the index we found the last time in case we are in a sorted list.
			if (lastValueListIndex > 0 && lastValueListIndex < this.Count)
			{
				ValueListItem item = this[lastValueListIndex];
				// Looking at the displayText as well as the item's text in case user passed in a non-matching
				// value in for the value that corresponds to the display text in the visible value list item.
				// In that case we want to return the matching visible value list item.
				string itemText = null;
				if ( null != this.valueList )
					itemText = Utils.ConvertToString( item.DataValue, valueList.FormatString, valueList.FormatProvider );
				else
					itemText = (string)Utils.ConvertValue( item.DataValue, typeof( string ), true );

				if ( displayText == item.DisplayText || displayText == itemText )
					return item;
			}

			for ( int i = 0; i < this.Count; i++ )
			{
				ValueListItem item = this[i];

				// Looking at the displayText as well as the item's text in case user passed in a non-matching
				// value in for the value that corresponds to the display text in the visible value list item.
				// In that case we want to return the matching visible value list item.
				//
				string itemText = null;
				if ( null != this.valueList )
					itemText = Utils.ConvertToString( item.DataValue, valueList.FormatString, valueList.FormatProvider );
				else
					itemText = (string)Utils.ConvertValue( item.DataValue, typeof( string ), true );

				if ( displayText == item.DisplayText || displayText == itemText )
				{
					lastValueListIndex = i;
					return item;
				}
			}

			lastValueListIndex = -1;
			return null;
		}
		#endregion // GetItemFromDisplayTextOnly

		#region GetItemFromDataValue
		/// <summary>
		/// Finds the first item whose DataValue matches, and writes its index to
		/// lastValueListIndex, or -1 when nothing matches. On a later call, the index from the
		/// previous hit is checked first.
		/// </summary>
		internal ValueListItem GetItemFromDataValue(ref int lastValueListIndex, 
			object dataValue)
		{
			// if there are no null data values in the colleciton 
			// then we don't need to check for dbnull values either
			if ( 0 == this.nullDataValueItemCount )
			{
				if ( dataValue == System.DBNull.Value || dataValue == null )
				{
					lastValueListIndex = -1;
					return null;
				}
			}

			// try the index we found the last time in case we are in a sorted list.
			if (lastValueListIndex > 0 && lastValueListIndex < this.Count)
			{
				ValueListItem item = this[lastValueListIndex];
				if (item.DoesDataValueMatch(dataValue))
				{
					return item;
				}
			}

			for (int i = 0; i < this.Count; i++)
			{
				ValueListItem item = this[i];

				if (item.DoesDataValueMatch(dataValue))
				{
					lastValueListIndex = i;
					return item;
				}
			}

			lastValueListIndex = -1;
			return null;
		}
		#endregion // GetItemFromDataValue

		#region InitialCapacity
		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity; 
			}
		}
		#endregion // InitialCapacity

		#region All

		/// <summary>
		/// Replacing the whole contents is not supported.
		/// </summary>
		public override object[] All
		{
			get
			{
				return base.All;
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		#endregion // All

		#region OnSubObjectPropChanged
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange( ValueListPropIds.ValueListItem, propChange );
		}
		#endregion // OnSubObjectPropChanged

		#region OnRemoveItem
		/// <summary>
		/// When an item with an image is removed, the owner rescans for images. No notification is
		/// sent while in the destructor.
		/// </summary>
		protected virtual void OnRemoveItem( ValueListItem item, 
			bool isInternal, bool isInDestructor, bool fInClear )
		{			
			if ( !isInDestructor )
			{
				if ( null != item && null != item.ValueList && item.HasAppearance
					&& null != item.Appearance.Image )
				{
					item.ValueList.recalcItemHasImages = true;
				}

				this.NotifyPropChange( ValueListPropIds.Remove );
			}
		}
		#endregion // OnRemoveItem

		#region CreateItem
		private ValueListItem CreateItem( )
		{
			ValueListItem item = new ValueListItem( this.valueList );
			return item;
		}
		#endregion // CreateItem

		#region Add

		/// <summary>
		/// Adds a new item to this collection using the specified data value and display text.
		/// </summary>
		/// <param name="dataValue">The data value for the item</param>
		/// <param name="displayText">The display text for the item. Can be Null in which case the data value will be used to generate the display text.</param>
		/// <returns>Returns a ValueListItem object</returns>
		public ValueListItem Add( object dataValue, string displayText )
		{
			if ( this.IsReadOnly )
				throw new System.ArgumentException(SR.GetString("LE_ArgumentException_173"));

			return this.Insert(-1, dataValue, displayText);
		}

		/// <summary>
		/// Adds a new item to the end of this collection.
		/// </summary>
		/// <param name="dataValue">The data value. If the data value is a ValueListItem object, the specified value list item instance will be added. In this case the display text value should be specified.</param>
		/// <returns>Returns a ValueListItem object</returns>
		public ValueListItem Add( object dataValue )
		{
			if ( this.IsReadOnly )
				throw new System.ArgumentException( SR.GetString("LE_ArgumentException_174") );

			if ( dataValue != null && dataValue is ValueListItem )
			{
				ValueListItem valueListItem = (ValueListItem)dataValue;
				((IList)this).Add( valueListItem );
				return valueListItem;
			}			

			// Convert the value to string before using it as the display text.
			// 
			string displayText = null;
			
			if ( null != this.valueList )
				displayText = Utils.ConvertToString( dataValue, valueList.FormatString, valueList.FormatProvider );
			else
				displayText = (string)Utils.ConvertValue( dataValue, typeof( string ), true );
	
			return Insert(-1,dataValue,displayText);
		}
		
		#endregion // Add

		#region Insert
		/// <summary>
		/// Insert one new item at a specified position.  The value list item's data value is set to the specified data value and, when specified, its display text to the specified display text.
		/// </summary>
		/// <param name="index">The index at which to insert the new value list item. A negative index adds the item at the end.</param>
		/// <param name="dataValue">The data value for the new value list item.</param>
		/// <param name="displayText">The display text for the new value list item. Can be Null.</param>
		public ValueListItem Insert( int index, object dataValue, string displayText )
		{
			if ( this.IsReadOnly )
				throw new System.ArgumentException( SR.GetString("LE_ArgumentException_123") );

			if ( index < 0 )
				index = this.Count;

			if ( null == dataValue || System.DBNull.Value == dataValue )
				this.nullDataValueItemCount++;
			
			ValueListItem item = this.CreateItem();

            // The item is stored before its DataValue and DisplayText are assigned.
            this.InternalInsert(index, item);
						
			item.DataValue		= dataValue;

			if ( null != displayText )
			{
				item.DisplayText = displayText;
			}

			// Any new item may break the sort order, so the next indexed access sorts again.
			this.alreadySorted = false;
			this.NotifyPropChange( ValueListPropIds.Add );

			// notify owner ValueList that the listchanged
			ValueListChangedEventArgs e = new ValueListChangedEventArgs();
			this.valueList.FireListChanged(e);

			return item;
		}
		#endregion // Insert

		#region Remove

		/// <summary>
		/// Removes an item at a specified position.  You cannot use this method if you are bound to a datasource.
		/// </summary>
		/// <param name="index">Position of the item to be removed</param>
		public void Remove( int index )
		{
			if ( this.IsReadOnly )
				throw new System.ArgumentException( SR.GetString("LE_ArgumentException_174") );

			this.Remove( this[index] );
		}

		/// <summary>
		/// Removes a specified item.  You cannot use this method if you are bound to a datasource.
		/// </summary>
		/// <param name="valueListItem">The value list item to remove from this collection.</param>
		public void Remove( ValueListItem valueListItem )
		{
			if ( this.IsReadOnly )
				throw new System.ArgumentException( SR.GetString("LE_ArgumentException_175") );

			if ( null != valueListItem )
				valueListItem.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalRemove( valueListItem );

			if ( this.nullDataValueItemCount > 0 && null == valueListItem.DataValue )
				this.nullDataValueItemCount--;

			this.NotifyPropChange( ValueListPropIds.Remove );

			// notify owner ValueList that the listchanged
			ValueListChangedEventArgs e = new ValueListChangedEventArgs();
			this.valueList.FireListChanged(e);
		}
		#endregion // Remove

		#region Clear

		/// <summary>
		/// Removes all items from this collection.
		/// </summary>
		public void Clear()
		{
			if ( this.IsReadOnly )
				throw new System.ArgumentException( SR.GetString("LE_ArgumentException_175") );

			ValueListItemEnumerator enumerator = this.GetEnumerator( );
			try
			{
				while ( enumerator.MoveNext( ) )
				{
					ValueListItem item = enumerator.Current;
					item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				}
			}
			finally
			{
				IDisposable disposeEnum = (IDisposable)enumerator as IDisposable;
				if ( disposeEnum != null )
					disposeEnum.Dispose( );
			}			
			
			this.InternalClear();
			// The collection is empty, so no null-valued items remain.
			nullDataValueItemCount = 0;

			this.NotifyPropChange( ValueListPropIds.Clear );

			// notify owner ValueList that the listchanged
			ValueListChangedEventArgs e = new ValueListChangedEventArgs();
			this.valueList.FireListChanged(e);
		}
		#endregion // Clear

		#region InitAppearanceHolders
		internal void InitAppearanceHolders()
		{
			for ( int i = 0; i < this.Count; i++ )
				this[i].InitAppearanceHolders();
		}
		#endregion // InitAppearanceHolders

		#region GetEnumerator

		/// <summary>
		/// Returns an enumerator that can iterate through the elements of the collection.
		/// </summary>
		/// <returns>Returns an enumerator that can iterate through the elements of the collection.</returns>
		public ValueListItemEnumerator GetEnumerator()
		{
			return new ValueListItemEnumerator( this );
		}
		#endregion // GetEnumerator

		#region IndexOf

		/// <summary>
		/// Returns the index of a specified value item object in this collection
		/// </summary>
		/// <param name="valueListItem">The value list item object to search for.</param>
		/// <returns>the index of the specified item if found else -1</returns>
		public int IndexOf( object valueListItem )
		{
			// Pass up the call to base class only after sorting the inner list so that
			// the returned index is valid.
			//
			this.SortItems( );

			return base.IndexOf( valueListItem );
		}

		/// <summary>
		/// Returns the index of a specified value item object in this collection
		/// </summary>
		/// <param name="valueListItem">The value list item object to search for.</param>
		/// <returns>the index of the specified item if found else -1</returns>
		public int IndexOf( ValueListItem valueListItem )
		{
			// Pass up the call to base class only after sorting the inner list so that
			// the returned index is valid.
			//
			this.SortItems( );

			return base.IndexOf( (object)valueListItem );
		}
		#endregion // IndexOf

		#region OnAddItem
		internal void OnAddItem( ValueListItem item, int index, object context )
		{
			if ( null != item && null != item.ValueList && item.HasAppearance
				&& null != item.Appearance.Image )
			{
				item.ValueList.recalcItemHasImages = true;
			}

			this.NotifyPropChange( ValueListPropIds.Add );
		}
		#endregion // OnAddItem

		#region OnClear
		/// <summary>
		/// Clearing always makes the owner recheck for images, except in the destructor.
		/// </summary>
		internal void OnClear( bool isInternal, bool isInDestructor )
		{			
			if ( !isInDestructor )
			{
				if ( null != this.valueList )
					this.valueList.recalcItemHasImages = true;

				this.NotifyPropChange( ValueListPropIds.Clear );
			}
		}
		#endregion // OnClear

		#region GetItemFromDisplayText
		/// <summary>
		/// Finds an item by text at or after beginAtIndex, with partial matching decided by the
		/// item. A negative start is treated as 0, and a start past the end returns null without
		/// resetting lastValueListIndex.
		/// </summary>
		internal ValueListItem GetItemFromDisplayText( 
			ref int lastValueListIndex, string displayText,
			int beginAtIndex, bool partial )
		{
			if ( beginAtIndex < 0 )
				beginAtIndex = 0;

			if ( beginAtIndex >= Count )
				return null;

			// try the index we found the last time in case we are in a sorted list.
			if ( lastValueListIndex > 0 && lastValueListIndex >= beginAtIndex && lastValueListIndex < this.Count ) 
			{
				ValueListItem item = this[lastValueListIndex];
				if ( item.DoesTextMatch( displayText, partial ) )
					return item;
			}

			for ( int i = beginAtIndex; i < this.Count; i++ )
			{
				ValueListItem item = this[i];

				if ( item.DoesTextMatch( displayText, partial ) ) 
				{
					lastValueListIndex = i;
					return item;
				}
			}

			lastValueListIndex = -1;
			return null;
		}
		#endregion // GetItemFromDisplayText

		#region SortItems
		/// <summary>
		/// Sorts the inner list lazily, only when the owner wants a sorted list, the list is not
		/// already sorted, the display style is not Picture, and there are at least two items. The
		/// indexer and IndexOf call this first, so every index they give or accept refers to the
		/// sorted order.
		/// </summary>
		internal void SortItems( )
		{
			if (this.valueList == null)
				return;

			ValueListDisplayStyle displayStyle = this.valueList.DisplayStyle;
			// sort the list if required
			if ( this.alreadySorted == false && this.valueList.IsSorted && displayStyle != ValueListDisplayStyle.Picture && this.Count > 1 )
			{
				// The comparer is built case-insensitive and not partial, so items that differ
				// only in case sort as equal.
				this.List.Sort( new ValueListComparer( valueList, false, false) );
				// This flag is cleared only by Insert(int, object, string) and DirtySortFlag. The
				// IList Add and Insert paths leave it set, so those items stay where they were put
				// until something dirties the flag.
				this.alreadySorted = true;

				// Bump the contents version whenever a sort happens so the items propagate to the sub list.
				//
				this.valueList.BumpContentsVersion( );
			}
		}
		#endregion // SortItems

		#region InternalReadOnly
		/// <summary>
		/// When set, IsReadOnly is true, and the public Add, Insert, Remove and Clear methods
		/// throw.
		/// </summary>
		internal bool InternalReadOnly
		{
			get
			{
				return internalReadOnly;
			}
			set
			{
				if ( value != this.internalReadOnly )
				{
					this.internalReadOnly = value;
				}
			}
		}
		#endregion // InternalReadOnly

		#region HasNullDataValues
		internal bool HasNullDataValues
		{
			get
			{
				return this.nullDataValueItemCount > 0;
			}
		}

		bool IList.Contains(object value)
		{
			return base.Contains(value);
		}
		#endregion // HasNullDataValues
    
		#region Private ValueListComparer class

		private class ValueListComparer : System.Collections.IComparer
        {
            private bool @partial = false;
            private bool caseSensitive = false;
            private ValueList valueList   = null;

            internal ValueListComparer( ValueList valueList, bool caseSensitive, bool @partial )
            {
                if ( null == valueList )			
                    throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_128"), SR.GetString("LE_ArgumentNullException_129") );
                
                this.valueList = valueList;
                this.partial   = @partial;
                this.caseSensitive = caseSensitive;
            }
            
            /// <summary>
            /// Orders two values. Null sorts before everything, then DBNull, and two DBNulls are
            /// equal. Values of the same IComparable type compare directly. Otherwise one value is
            /// converted to the other's type, and if that fails the two are compared as strings.
            /// </summary>
            private static int Compare( object o1, object o2, bool caseSensitive, bool @partial )
            {
                if ( o1 == o2 )
                    return 0;

                if ( null == o1 )
                    return -1;

                if ( null == o2 )
                    return 1;

                if ( o1 is DBNull && o2 is DBNull )
                    return 0;

                if ( o1 is DBNull )
                    return -1;

                if ( o2 is DBNull )
                    return 1;
                
                // Values of the same type compare directly, e.g. 3 and 10 as ints give a negative
                // result, where comparing them as strings would put "10" first.
                if ( o1.GetType( ) == o2.GetType( ) && o1 is System.IComparable )
                    return ( (System.IComparable)o1 ).CompareTo(o2); 
                else
                {
                    // A conversion such as "abc" to Int32 throws. The exception is traced and the
                    // string comparison below is used instead.
                    try
                    {
                        if ( o1 is System.IComparable )
                        {
                            o2 = System.Convert.ChangeType(o2, o1.GetType());
                            return ((System.IComparable)o1).CompareTo(o2);
                        }
                        else if ( o2 is System.IComparable )
                        {
                            o1 = System.Convert.ChangeType(o1, o2.GetType());
                            return ((System.IComparable)o1).CompareTo(o2);
                        }
                    }
                    catch ( System.Exception e )
                    {
                        global::Act.Shared.Diagnostics.Trace.WriteLine( e, global::Act.Shared.Diagnostics.TraceCategory.Controls, TraceLevel.Info );
                    }
                }

                // Reached when neither value is IComparable or the conversion failed.
                return Compare( o1.ToString(), o2.ToString( ), caseSensitive, @partial );
            }

            /// <summary>
            /// Compares two strings. When not partial, the comparison is full and culture aware,
            /// case-insensitive unless caseSensitive is set. When partial and the lengths differ,
            /// only the shorter length is compared, always ignoring case, so "ab" and "abc" count
            /// as equal.
            /// </summary>
            private static int Compare( string s1, string s2, bool caseSensitive, bool @partial )
            {
                // Stays -1 only if no branch below assigns it; every branch does.
                int result = -1;

                if ( ! @partial )
                    result = String.Compare( s1, s2, ! caseSensitive, System.Globalization.CultureInfo.CurrentCulture);
				else if(s1.Length == s2.Length )
					result = Compare( s1, s2, ! caseSensitive, false);
				else
                    result = System.String.Compare( s1, 0, s2, 0, Math.Min(s1.Length, s2.Length), true, System.Globalization.CultureInfo.InstalledUICulture );

                return result;
            }


            #region IComparer Members
            /// <summary>
            /// Orders two items by the owner's SortStyle: by DataValue for the ByValue styles,
            /// otherwise by DisplayString. The descending styles negate a non-zero result, so equal
            /// items stay equal either way.
            /// </summary>
            public int Compare(object o1, object o2)
            {
                ValueListItem vli1 = (ValueListItem)o1, vli2 = (ValueListItem)o2;
                ValueListSortStyle sortStyle = (null != valueList ? valueList.SortStyle : ValueListSortStyle.Ascending );
                bool descending = ValueListSortStyle.Descending == sortStyle || ValueListSortStyle.DescendingByValue == sortStyle;
                bool byValue = ValueListSortStyle.AscendingByValue == sortStyle || ValueListSortStyle.DescendingByValue == sortStyle;

                int result = 0;
                if ( byValue )
                {
                    object dv1 = vli1.DataValue;
                    object dv2 = vli2.DataValue;
                    result = Compare( dv1, dv2, caseSensitive, partial );
                }
                else
                {
                    string str1 = vli1.DisplayString;
                    string str2 = vli2.DisplayString;
                    result = Compare( str1, str2, caseSensitive, partial );
                }
                
                if ( 0 != result && descending )
                    result = -result;

                return result;
            }
            #endregion
        }

		#endregion // Private ValueListComparer class	
	}

	/// <summary>
	/// An enumerator for the <see cref="ValueListItemsCollection"/> class.
	/// </summary>
	public class ValueListItemEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
	{
		/// <summary>
		/// Initializes a new instance of the ValueListItemEnumerator class.
		/// </summary>
		/// <param name="valueListItems">The collection that will be enumerated.</param>
		public ValueListItemEnumerator( ValueListItemsCollection valueListItems ) : base( valueListItems ) {}

		/// <summary>
		/// Returns the current item.
		/// </summary>
		public ValueListItem Current
		{
			get
			{
				return (ValueListItem)((IEnumerator)this).Current;
			}
		}
	}
}
