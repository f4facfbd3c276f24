namespace Infragistics.Win
{
    using System;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Security.Permissions;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using System.Windows.Forms;
    using PropChangeHandler = Infragistics.Shared.SubObjectPropChangeEventHandler;
	using System.Collections;
    
	#region ValueListsCollection

	/// <summary>
	/// A strongly typed collection of ValueList objects.
	/// </summary>
	[Serializable()]
    [ListBindable(false)]
	public class ValueListsCollection : KeyedSubObjectsCollectionBase, IList, ISerializable
	{
		private AppearancesCollection appearances = null;

        #region Member Variables

        //  By modifying the value of the capacity increment, we can now dictate
        //  how we want the array to grow.
        //
        private int initialCapacity = 10;

        #endregion Member Variables

        /// <summary>
        /// Constructor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ValueListsCollection( AppearancesCollection appearances ) : base()
        {
            this.appearances = appearances;
        }

		/// <summary>
		/// OnDispose method.
		/// </summary>
		protected override void OnDispose()
		{
            // Turn off the prop events while we dispose so
            // we don't waste a lot of cycles throwing events
            // that will never be received since the appearances
            // have already been released.
            //
            foreach (ValueList valueList in this)
            {
                // The handler is removed before Dispose so that disposing the list raises no
                // change notifications back through this collection.
                valueList.SubObjectPropChanged -= new PropChangeHandler(this.SubObjectPropChangeHandler);
                valueList.Dispose();
            }

                // The items are cleared without the Clear notification that the public Clear
                // raises.
                InternalClear();
		}


        /// <summary>
        /// True if the collection is readonly, false if it is read/write.
        /// </summary>
        public override bool IsReadOnly 
        {
            get { return false; }
        }

        //	Make the indexer strongly typed.
        //
        /// <summary>
        /// The element at the specified index.
        /// </summary>
        public new ValueList this[ int index ] 
        {
			// Since this object is derived from KeyedSubObjectBase we need 
			// to call GetItem instead of accessing the list's indexer.
			// 
            get { return (ValueList)this.GetItem( index ); }
        }

		/// <summary>
		/// The element with the specified key.
		/// </summary>
		public new ValueList this[ string key ] 
		{
			get
			{
				return (ValueList)this.GetItem( key );
			}
		}

		/// <summary>
		/// Constructor. Specified to support serialization of this object.
		/// </summary>
		/// <param name="info">The store for the data being serialized.</param>
		/// <param name="context">The source and destination for the serialized stream.</param>
		protected ValueListsCollection( SerializationInfo info, StreamingContext context )
		{
			// Each entry whose type is ValueList is one item; the remaining entries are read by
			// name, so the items' own names (their indexes) are never looked at.
			SerializationInfoEnumerator spie = info.GetEnumerator( );
										  
			while ( spie.MoveNext( ) )
			{
				SerializationEntry current = spie.Current;
				if ( current.ObjectType == typeof( ValueList ) )
				{
                    // A ValueList is added as it is read, but no appearances, Collection or change
                    // handler are attached here; InitAppearances has to be called later to wire
                    // them.
                    ValueList item = (ValueList)Utils.DeserializeProperty(current, 
						typeof( ValueList ), null );

					if ( null != item )
						this.InternalAdd( item );
				}
				else
				{
					switch ( current.Name )
					{
						// Count only raises the starting capacity; it never goes below the default
						// of 10, and a missing or smaller count keeps the default.
						case "Count" :                            
							// Initialize the initialCapacity to the Count of the deserialized
							// collection, but never below the default.
							// 
							// ------------------------------------------------------------------------------------
							this.initialCapacity = Math.Max( this.initialCapacity, (int)Utils.DeserializeProperty( 
								current, typeof( int ), this.initialCapacity ) );
							// ------------------------------------------------------------------------------------

							break;

						// Entry names other than Count and Tag are ignored without raising an
						// error.
						case "Tag":
							// deserialize the Tag using the appropriate method for CLR limited types
							this.DeserializeTag( 
								current );
							break;
					}
				}
			}
		}

		/// <summary>
		/// Implements ISerializable.GetObjectData. Specified to support serialization of this object.
		/// </summary>
		/// <param name="info">The store into which data is serialized.</param>
		/// <param name="context">The destination for this serialization.</param>
		[SecurityPermissionAttribute(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The assembly name is fixed so the stream can be read back whichever assembly holds
			// the type at runtime.
			info.AssemblyName = "Infragistics.Win";

            // Count goes first so the deserializing constructor can size the storage; each item is
            // stored under its index as a string, for example "0", "1".
            Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
			{
			    Utils.SerializeProperty( info, i.ToString(), this[i] );
			}

			this.SerializeTag( info );

		}

		/// <summary>
		/// Adds a preinitialized ValueList object to the collection.
		/// Returns the index of the new ValueList object in the collection. 
		/// </summary>
		/// <param name="value">A preinitialized valuelist object.</param>
		/// <returns>Index of the added object.</returns>
		public int Add( object value )
		{
			// The checks run before any wiring, so a rejected value is never left with its
			// Collection set or its handler attached.
			if ( value == null )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_122" ) );

			ValueList valueList1 = value as ValueList;
			if ( null == valueList1 )
				throw new ArgumentException( SR.GetString("LER_ArgumentException_138", value.GetType().Name) );
           
			// initialize the appearance objects of the new valueList
			valueList1.InitAppearances( this.appearances );

			// Appearances, owner and handler are set before InternalAdd, so any notification
			// raised during the add already reaches this collection.
			valueList1.Collection = this;

			valueList1.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			return this.InternalAdd( valueList1 );
		}



		/// <summary>
		/// Returns the zero-based index of the specified ValueList object in the collection or -1 if the object was not
		/// found.
		/// </summary>
		/// <param name="valueList">The ValueList to search for.</param>
		/// <returns>The zero-based index of the ValueList within the collection or -1 if the ValueList was not found.</returns>
		public int IndexOf( ValueList valueList ) 
		{
			return base.IndexOf( (IKeyedSubObject)valueList );
		}





		/// <summary>
		/// Returns true if the collection contains the specified object.
		/// </summary>
		public bool Contains( ValueList valueList ) 
		{
			return base.Contains( (IKeyedSubObject)valueList );
		}



		/// <summary>
		/// Inserts a ValueList object into the collection at the specified index.
		/// </summary>
		/// <category>Methods</category>
		/// <param name="index">Desired index for the new ValueList</param>
		/// <param name="valueList">The valuelist object to be inserted</param>
		public void Insert( int index, ValueList valueList ) 
		{
			((IList)this).Insert( index, (object)valueList );
		}

		// IList has two Insert methods. We need to do actual work of inserting the valuelist
		// here since the base's function won't know about valuelist.
		// 
		void IList.Insert( int index, object value )
		{
			// validate the object
			//
			if ( value == null )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_122" ) );

			// This repeats the validation and wiring in Add so that inserting through either
			// Insert overload leaves the item in the same state as an added one.
			ValueList valueList1 = value as ValueList;
			if ( null == valueList1 )
				throw new ArgumentException( SR.GetString("LER_ArgumentException_138", value.GetType().Name) );
           
			// initialize the appearance objects of the new valueList
			valueList1.InitAppearances( this.appearances );

			valueList1.Collection = this;

			valueList1.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// Call the super class's implementation so we can let it bookkeep things like adjusting
			// the keys array etc...
			base.InternalInsert( index, valueList1 );
		}

		/// <summary>
		/// Removes a ValueList object from the collection.
		/// </summary>
		/// <param name="valueList">The ValueList to remove.</param>
		public void Remove( ValueList valueList )
		{
			((IList)this).Remove(valueList);
		}

		void IList.Remove( object valueList )
		{
			// validate the object
			//
			if ( valueList == null )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_130" ) );

			// Removal is refused for null or non-ValueList values, so the handler is only ever
			// detached from a real ValueList.
			ValueList valueList1 = valueList as ValueList;
			if ( null == valueList1 )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_125", valueList.GetType().Name ) );

			// remove the PropChange notifications listener
			valueList1.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			// The item's Collection reference is left unchanged after removal.
			base.InternalRemove( valueList1 );
		}

		/// <summary>
		/// Removes the ValueList object at the specified index from the collection.
		/// </summary>
		/// <param name="index">The index of the ValueList to remove.</param>
		public void RemoveAt( int index )
		{
			// validate the index
			if ( index >= this.Count || index < 0 )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_126" ) );

			// The item is read before removal because the index no longer points to it afterwards.
			ValueList valueList = this[ index ];

			// The handler is detached only after the base removal, so any notification raised
			// during the removal still reaches this collection.
			base.InternalRemoveAt( index );

			// remove the PropChange notifications listener
			if ( null != valueList )
				valueList.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
		}

		/// <summary>
		/// Sets the appearances collection and initializes the value lists in the collection with it.
		/// </summary>
		/// <param name="appearances">The appearances collection to use.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void InitAppearances( AppearancesCollection appearances )
		{
			// Calling this again adds the handler once more to each list, so one change would then
			// be reported more than once.
			this.appearances = appearances;

			for ( int i = 0; i < this.Count; i++ )
			{
				this[i].InitAppearances( this.appearances );
				this[i].SubObjectPropChanged += this.SubObjectPropChangeHandler;
				this[i].Collection = this;
			}
		}

		/// <summary>
		/// Overidden. Returns an array of objects containing all the elements in
		/// the collection. Array is cached in the base class until a change occurs.
		/// </summary>
		public override object[] All
		{
			get { return base.All; }
			// The cached array can only be read; assigning to it always throws.
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Called when [sub object prop changed].
		/// </summary>
		/// <param name="propChange">The prop change.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Any property change in a child list is passed on under the ValueList id, wrapping
			// the child's change information.
			this.NotifyPropChange((Enum)ValueListPropIds.ValueList, propChange);
		}
        /// <summary>
        /// Adds a new ValueList object.
        /// </summary>
        /// <returns>The added ValueList object.</returns>
		public ValueList Add()
        {
            // This overload does not call InitAppearances; the appearances go only to the
            // ValueList constructor.
            ValueList valueList = new ValueList( appearances, null );
            valueList.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            valueList.Collection = this;
            this.InternalAdd( valueList );
            return valueList;
        }
        /// <summary>
        /// Adds a new ValueList object with the specified key.
        /// </summary>
        /// <param name="key">The unique key of a valuelist.</param>
        /// <returns>The added ValueList object.</returns>
        public ValueList Add( string key )
        {
			// Check if a valuelist with the key already exists.
			//
			this.ValidateKeyDoesNotExist( key );

            // The key is checked before the list is created, so a duplicate key throws without
            // creating anything.
            ValueList valueList = new ValueList( appearances, key );
            valueList.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            valueList.Collection = this;
            this.InternalAdd( valueList );
            return valueList;
        }

		/// <summary>
		/// Unlike Add(object), this helper does not call InitAppearances, and it sets Collection
		/// after the add rather than before.
		/// </summary>
		private int AddValueListHelper( ValueList valueList )
		{
                valueList.SubObjectPropChanged +=
                    new PropChangeHandler(SubObjectPropChangeHandler);

				int tempResult = this.InternalAdd( valueList );

				valueList.Collection = this;
				
				return tempResult;
		}


        /// <summary>
        /// Removes a ValueList object from the collection.
        /// </summary>
        /// <param name="index">The index of the ValueList to remove.</param>
        public void Remove( int index )
        {
			// A bad index fails in the indexer before any removal is tried.
			this.Remove( this[ index ] );
        }

		/// <summary>
		/// Removes a ValueList object from the collection.
		/// </summary>
		/// <param name="key">The key of the ValueList to remove.</param>
		public void Remove( string key )
		{
			// When no list has the key, the lookup result goes to Remove, which throws unless it
			// is a ValueList.
			this.Remove( this[key] );
		}

		/// <summary>
		/// Clears the collection and raises the PropertyChanged event
		/// </summary>
		public void Clear()
		{
            // Handlers are detached before clearing, because once the items are cleared they can
            // no longer be enumerated.
            foreach ( ValueList valueList in this )
            {
                valueList.SubObjectPropChanged -=
                    new PropChangeHandler(SubObjectPropChangeHandler);
            }

			this.InternalClear();

			// Clear raises a single Clear notification after all items are gone, not one
			// notification per item.
			this.NotifyPropChange( (Enum)ValueListPropIds.Clear );
		}

		/// <summary>
        /// returns a strongly typed enumerator
		/// </summary>
		/// <returns>A ValueListEnumerator</returns>
		new public ValueListEnumerator GetEnumerator() 
		{
			return new ValueListEnumerator( this );
		}

		/// <summary>
		/// Called when [add item].
		/// </summary>
		/// <param name="item">The item.</param>
		/// <param name="nIndex">Index of the n.</param>
		/// <param name="context">The context.</param>
        internal void OnAddItem(ValueList item, int nIndex, object context)
		{
			this.NotifyPropChange( (Enum)ValueListPropIds.Add );

		}

		/// <summary>
		/// Called when [clear].
		/// </summary>
		/// <param name="isInternal">if set to <c>true</c> [is internal].</param>
		/// <param name="isInDestructor">if set to <c>true</c> [is in destructor].</param>
        internal void OnClear(bool isInternal, bool isInDestructor)
		{            
			if (isInDestructor) {
				NotifyPropChange( (Enum)ValueListPropIds.Clear );
			}

		}

		/// <summary>
		/// Called when [remove item].
		/// </summary>
		/// <param name="item">The item.</param>
		/// <param name="isInternal">if set to <c>true</c> [is internal].</param>
		/// <param name="isInDestructor">if set to <c>true</c> [is in destructor].</param>
		/// <param name="isInClear">if set to <c>true</c> [is in clear].</param>
        protected virtual void OnRemoveItem(ValueList item, bool isInternal, bool isInDestructor, bool isInClear)
		{
			if(!isInDestructor) {
			    this.NotifyPropChange( (Enum)ValueListPropIds.Remove );
            }


		}

		/// <summary>
		/// InitializeFrom
		/// </summary>
		/// <param name="source">The valuelist that the current instance will initialized from</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void InitializeFrom(ValueListsCollection source)
		{
			// Clearing first means earlier items never mix with the copies, but it also raises a
			// Clear notification.
			this.Clear();
			
			for ( int i = 0; i < source.Count; i++ )
			{
				// Each copy is built on this collection's appearances with the source item's key;
				// the source items themselves are never added.
				ValueList newValueList = new ValueList(this.appearances, source[i].Key );


				// initialize the properties of the newly added reference object from 
				// the passed in reference object
				newValueList.InitializeFrom(source[i]);

				newValueList.Collection = this;
				
				// add the new object
				this.AddValueListHelper( newValueList );
			}

       // The tag is copied only when the source would serialize it; otherwise this collection
       // keeps its current tag.
       if ( source.ShouldSerializeTag() )
                this.tagValue = source.Tag;
		}
		/// <summary>
		/// InitAppearanceHolders
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void InitAppearanceHolders()
		{
			for ( int i = 0; i < this.Count; i++ )
			this[i].InitAppearanceHolders();
		
		}
		/// <summary>
		/// Generates an internal ID that no valuelist in the collection uses yet.
		/// </summary>
		/// <returns>A unique ID for a valuelist. ID is a non-zero integer.</returns>
		internal int GetUniqueID( )
		{
			// The search starts from the tick count, and each try moves up by one before it is
			// checked.
			int id = Environment.TickCount;

			while ( true )
			{
				// Both zero and int.MaxValue wrap to 1, so the id is never zero and incrementing
				// never overflows. For example, a tick count of 41 gives a first try of 42.
				if ( 0 == id || int.MaxValue == id )
					id = 1;
				else
					id++;

				// The loop ends only when no list has the id; each try scans the whole collection,
				// so a lookup takes time proportional to Count.
				if ( null == this.GetValueListFromInternalID( id ) )
					break;
			}

			return id;
		}


		/// <summary>
		/// Returns the valuelist with the specified internal ID.
		/// </summary>
		/// <param name="id">Internal ID to search for</param>
		/// <returns>A reference to the ValueList (if found). Null if it is not found.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ValueList GetValueListFromInternalID( int id )
		{
			for( int i = 0; i < this.Count; i++ )
			{
				ValueList valueList = this[ i ];

				if ( id == valueList.InternalID )
					return valueList;
			}

			return null;
		}

		#region IList Implementation

		bool IList.Contains( object value )
		{
			return base.Contains( value );
		}

		object IList.this[ int index ]
		{
			get { return base.GetItem( index ); }
			// Setting by index is not allowed through IList; changes must go through Insert,
			// Remove or Add so the wiring is kept.
			set { throw new NotSupportedException( SR.GetString( "LE_NotSupportedException_131" ) ); }
		}

		/// <summary>
		/// Returns false since the collection does not have a fixed size.
		/// </summary>
		public bool IsFixedSize
		{
			get { return false; }
		}

		#endregion IList Implementation

		/// <summary>
		/// Returns the items collection's initial capacity to be used by the super class
		/// when initializing the array that will store the individual valuelist objects.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}
	}
	#endregion ValueListsCollection

	#region ValueListEnumerator
	/// <summary>
	/// An enumerator for iterating through a ValueListsCollection
	/// </summary>
	public class ValueListEnumerator: DisposableObjectEnumeratorBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="valueLists">The ValueListsCollection to iterate</param>
		public ValueListEnumerator( ValueListsCollection valueLists ) : base( valueLists ) {}

		/// <summary>
		/// Returns the current value list
		/// </summary>
		public ValueList Current { get { return (ValueList)((IEnumerator)this).Current; }		}
	}
	#endregion ValueListEnumerator
}
