/*
 * Keeps a fixed number of lazily created sub objects in slots addressed through an offset,
 * arrayBase (1 unless changed), so callers use indexes base to base+Count-1. GetItem maps an index
 * to its slot and, when asked, builds the sub object via the derived CreateSubObject and hooks its
 * property-change event; All, the zero-based GetItem and the design-mode enumerator go through it
 * with creation on. Serialization writes Count and ArrayBase before any item, and the
 * deserialization constructor relies on that order so the null slots exist before items are
 * stored.
 */
#region Using directives

using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;

#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule
{
	#region SubObjectArrayEditorNone

	/// <summary>
	/// Reports edit style None, so a property grid offers no drop-down or dialog for array
	/// properties that name this editor.
	/// </summary>
	[DesignTimeVisible( true )]
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification="Created by UITypeEditorManager by reflection.")]
	public class SubObjectArrayEditorNone : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.None;
		}
	}

	#endregion // SubObjectArrayEditorNone

	#region SubObjectsArrayBase Class

	/// <summary>
	/// Derived classes supply creation, positioning, reset and design-mode checks through the
	/// abstract members; this base owns slot storage, offset indexing and serialization.
	/// </summary>
	[Serializable]
	[TypeConverter( typeof( UltraScheduleArrayConverter ) )]
	[Editor( typeof( SubObjectArrayEditorNone ), typeof( UITypeEditor ) )]
	[SuppressMessage("Microsoft.Performance", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification="subobject[] is fixed size array, so we need ArrayAdd method to add in the correct slot. Hence, can't use an ArrayList based implementation. The exception is thrown if we have more than fixed size of sub objects in the array in ArrayAdd method. Also we are maintaining sub object list internally.")]
	public abstract class SubObjectsArrayBase : SubObjectsCollectionBase, ISerializable, IEnumerable
	{
		#region Constants

		/// <summary>
		/// Keys used in SerializationInfo; an item's key is serializeItem followed by its
		/// zero-based slot, e.g. ArrayItem0 for the item at index arrayBase.
		/// </summary>
		private const string serializeTag   = "Tag";
		private const string serializeCount = "Count";
		private const string serializeArrayBase = "ArrayBase";

		private const string serializeItem  = "ArrayItem";

		#endregion // Constants

		#region Abstract Methods

		/// <summary>
		/// Create a new SubObjectBase for a particular index in this array.
		/// </summary>
		/// <param name="index">Index of the new subObject.</param>
		protected abstract SubObjectBase CreateSubObject( int index );

		/// <summary>
		/// Get the position of an SubObjectBase in the array.
		/// </summary>
		/// <param name="subObject"></param>
		/// <returns></returns>
		protected abstract int GetSubObjectPosition( SubObjectBase subObject );

		protected abstract void ArrayChanged();
		
		protected abstract void ResetSubItem( SubObjectBase subObject );

		protected abstract bool IsDesignMode();

		protected abstract void InitSubObject( SubObjectBase subObject );

		#endregion // Abstract Methods

		#region Data Members

		/// <summary>
		/// Offset subtracted from external indexes to get the slot; with 1, index 1 is slot 0.
		/// initialCapacity is the fixed slot count.
		/// </summary>
		private int arrayBase = 1;
		private int initialCapacity = 1;

		#endregion // Data Members

		#region Constructor

		/// <summary>
		/// Constructors can only invoked by the derived class. 
		/// </summary>
		internal SubObjectsArrayBase( int dimensions ) : base()
		{
			// Fill the array with null items
			this.initialCapacity = dimensions;
			// Slots start null and are filled only when first asked for, e.g. dimensions 4 gives
			// four null slots reachable as indexes 1 to 4 with the default base.
			for ( int i = 0 ; i < this.initialCapacity ; i++ )
			{
				this.List.Add( null );
			}
		}

		#endregion // Constructor
		
		#region Base Class Overrides

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override object GetItem( int index )
		{
			// Takes a zero-based position and adds arrayBase so the protected GetItem can subtract
			// it again; creates the item if its slot is still empty.
			return this.GetItem( index + this.arrayBase, true );
		}

		/// <summary>
		/// Returns true if the collection is read-only.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns the initial capacity of the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}

		
		#endregion // Base Class Overrides

		#region Properties

		#region All

		/// <summary>
		/// Returns or sets an array of all items.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override object[] All
		{
			get
			{
				object[] items;

				// Lazy creation and put it in the array
				if ( this.Count > 0 )
				{
					// Reading All creates every missing sub object, since each slot is fetched
					// with create set to true.
					items = new object[this.Count];
					for ( int i = 0 ; i < this.Count ; i++ )
						items[i] = this.GetItem( i + this.arrayBase, true );
				}
				else
					items = new object[0];

				return items;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		#endregion // All

		#endregion // Properties

		#region Methods

		#region GetItem
		protected SubObjectBase GetItem( int index, bool create )
		{
            // index is external; i is the slot. With base 1 and 7 slots, valid indexes are 1 to 7,
            // and 0 or 8 throw with that range in the message.
            int i = index - this.arrayBase;

			if ( i < 0 || i >= this.List.Count )
				throw new ArgumentOutOfRangeException( SR.GetString("LER_Exception_363"), SR.GetString("LER_Exception_373", this.arrayBase, this.List.Count - 1 + this.arrayBase)  );

			SubObjectBase subObj = (SubObjectBase)this.List[i];

			// Lazy creation and put it in the array
			if ( subObj == null && create )
			{
				// The new sub object is stored before returning and its property changes go to
				// SubObjectPropChangeHandler; with create false an empty slot just yields null.
				this.List[i] = subObj = this.CreateSubObject( index );
				subObj.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
			}

			return subObj;
		}
		#endregion // GetItem

		#region ResetItems
		/// <summary>
		/// Reset the sub objects
		/// </summary>
		protected void ResetItems()
		{
			// Reset subitems
			for ( int i = 0 ; i < this.Count ; i++ )
			{
				// create is false so resetting never builds sub objects that were never used;
				// ArrayChanged fires once per reset item, not once overall.
				SubObjectBase subObj = this.GetItem( i + this.arrayBase, false );

				if ( subObj != null )
				{
					this.ResetSubItem( subObj );
					this.ArrayChanged();
				}
			}
		}
		#endregion // ResetItems

		#region ArrayBase
		protected int ArrayBase
		{
			get
			{
				return this.arrayBase;
			}
			set
			{
				this.arrayBase = value;
			}
		}
		#endregion // ArrayBase

		#region CollectionBase
		public int CollectionBase
		{
			get
			{
				return this.arrayBase;
			}
		}
		#endregion // CollectionBase

		#region ShouldSerializeItem
		internal bool ShouldSerializeItem( SubObjectBase subObject )
		{
			return this.ShouldSerializeSubObject( subObject );
		}
		#endregion // ShouldSerializeItem

		#region ResetItem
		internal void ResetItem( SubObjectBase subObject )
		{
			this.ResetSubItem( subObject );
		}
		#endregion // ResetItem

		#region Exists
		internal bool Exists( int index )
		{
			// Takes an external index; true only when the slot holds an item created by GetItem or
			// placed by Add or deserialization.
			return this.List[index - this.arrayBase] != null;
		}
		#endregion // Exists

		#region ShouldSerializeSubObject
		/// <summary>
		/// Default keeps every existing sub object; overrides decide what GetObjectData,
		/// ShouldSerialize and the design-mode enumerator include.
		/// </summary>
		protected virtual bool ShouldSerializeSubObject( SubObjectBase subObject )
		{
			return true;
		}
		#endregion // ShouldSerializeSubObject

		#region Reset
		public void Reset()
		{
			this.ResetTag();
			this.ResetItems();
		}
		#endregion // Reset

		#endregion // Methods

		#region Serialization / Deserialization

		/// <summary>
		/// Called by GetObjectData method after we have serialized the listmanager collection and the tag property values.
		/// </summary>
		/// <param name="info">Serialization info object to add serialization data to.</param>
		/// <param name="context">Streaming context</param>
		protected virtual void SerializeObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		/// <summary>
		/// Called from deserialization constructor to determine if the GetObjectData needs to be invoked on the deriving object.
		/// </summary>		
		protected virtual bool ShouldSerializeDerived
		{
			get
			{
				return false;
			}
		}

		#region Constructor

		/// <summary>
		/// Constructor - for deserialization
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected SubObjectsArrayBase( SerializationInfo info, StreamingContext context )
		{
			// Entries come back in the order GetObjectData added them, so Count, which lays out
			// the null slots, is read before any item stored by slot.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while ( enumerator.MoveNext() )
			{
				SerializationEntry entry = enumerator.Current;

				// An item entry is recognised by a SubObjectBase value and a name containing
				// ArrayItem; the number after the prefix is the zero-based slot, e.g. ArrayItem2
				// goes to List[2] whatever arrayBase is.
				if (entry.Value is SubObjectBase && entry.Name.IndexOf(serializeItem) != -1)
				{
					string entryKey = entry.Name;
					int position = Int32.Parse( entryKey.Substring(serializeItem.Length) );

					SubObjectBase item = (SubObjectBase) Utils.DeserializeProperty(entry, typeof(SubObjectBase), null);
					this.List[position] = item;
				}
				else
				{
					switch (entry.Name)
					{
						case serializeTag:
							this.DeserializeTag( entry );
							break;
						case serializeCount:
							this.initialCapacity = (int)Utils.DeserializeProperty( entry, typeof(int), this.initialCapacity );
							for ( int i = 0 ; i < this.initialCapacity ; i++ )
							{
								this.List.Add( null );
							}
							break;
						case serializeArrayBase:
							this.arrayBase = (int)Utils.DeserializeProperty( entry, typeof(int), this.arrayBase );
							break;
					}
				}
			}
		}
		#endregion // Constructor
		
		#region GetObjectData
		[EditorBrowsable(EditorBrowsableState.Never)]
		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			// Count and ArrayBase go first so the deserialization constructor can lay out slots
			// before it meets items.
			Utils.SerializeProperty(info, serializeCount, this.Count );
			Utils.SerializeProperty(info, serializeArrayBase, this.arrayBase );

			for ( int i = 0; i < this.Count; i++ )
			{
				// Only sub objects that already exist and pass ShouldSerializeSubObject are
				// written; the key uses i, the zero-based slot, not the external index.
				SubObjectBase subObject = this.GetItem( i + this.arrayBase, false );

				if ( null != subObject && this.ShouldSerializeSubObject(subObject) )
				{
					Utils.SerializeProperty(info, serializeItem + i.ToString(), subObject);
				}
			}

			this.SerializeTag( info );

			if ( this.ShouldSerializeDerived )
				this.SerializeObjectData( info, context );
		}
		#endregion // GetObjectData

		#region ShouldSerialize

		/// <summary>
		/// SetInfo method to determine if info dictionary needs to be populated.
		/// </summary>		
		/// <returns>True if info obejct needs to be populated with serializable properties off the collection.</returns>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerialize()
		{
			// Iterate through the items array
			for ( int i = 0; i < this.Count; i++ )
			{
				// create is false, so checking builds nothing; returns true at the first existing
				// item that should serialize, otherwise falls back to ShouldSerializeDerived.
				SubObjectBase subObject = this.GetItem( i + this.arrayBase, false );

				if ( null != subObject )
				{
					// Call ShouldSerializeXXX 
					if ( this.ShouldSerializeSubObject(subObject) )
						return true;
				}
			}

			return this.ShouldSerializeDerived;
		}
		#endregion // ShouldSerialize

		#endregion // Serialization / Deserialization

		#region Protected Methods

		/// <summary>
		/// Public method to access a collection member
		/// </summary>
		/// <param name="subObject"></param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Add( SubObjectBase subObject )
		{
			if ( null == subObject )
				throw new ArgumentNullException(); 
			// The derived class reports the external index; subtracting arrayBase gives the slot,
			// and a position outside the fixed slots throws instead of growing the list. An item
			// already in that slot is replaced.
			int i = this.GetSubObjectPosition( subObject ) - this.arrayBase;
			if ( i < 0 || i > this.List.Count - 1 )
			{
				string msg = string.Format( "Invalid index: {0}[{1}].", subObject.GetType().Name, i );
				throw new ArgumentOutOfRangeException( msg );
			}
			this.List[i] = subObject;
			this.InitSubObject( subObject );
		}
		
		#endregion // Protected Methods

		#region SerializableSubObjectArrayBaseEnumerator

		public class SerializableSubObjectArrayBaseEnumerator : IEnumerator
		{
			private SubObjectsArrayBase subObjectArrayBase;

			#region IEnumerator Members

			/// <summary>
			/// Advances to the next slot whose item passes ShouldSerializeSubObject. Example with 3
			/// slots from index -1, slot 0 rejected and slot 1 accepted: i becomes 0, then 1,
			/// stops, index is set to 1 and it returns true; if none pass, i reaches 3 and index
			/// stays put.
			/// </summary>
			bool IEnumerator.MoveNext()
			{
				int i = this.index;

				while ( i < this.subObjectArrayBase.Count )
				{
					++i;

					if ( i >= this.subObjectArrayBase.Count )
						break;

					// GetItem(int) is the zero-based override, so this creates the sub object if
					// its slot is still null.
					SubObjectBase subObjectBase = 
						(SubObjectBase)this.subObjectArrayBase.GetItem( i );

					if ( this.subObjectArrayBase.ShouldSerializeSubObject( subObjectBase ) )
						break;
				}

				if ( i < this.subObjectArrayBase.Count )
				{
					this.index = i;
					return true;
				}

				return false;
			}

			int index = -1;

			object IEnumerator.Current
			{
				get
				{
					return this.subObjectArrayBase.GetItem( this.index );
				}
			}

			void IEnumerator.Reset()
			{
				this.index = -1;
			}
			#endregion
			
			public SerializableSubObjectArrayBaseEnumerator( SubObjectsArrayBase subObjectArray )
			{
				if ( null == subObjectArray ) 
					throw new ArgumentNullException();

				this.subObjectArrayBase = subObjectArray;
			}

			public SubObjectBase Current
			{
				get	{ return this.subObjectArrayBase.GetItem( this.index ) as SubObjectBase; }
			}
		}

		#endregion SerializableSubObjectArrayBaseEnumerator

		#region IEnumerable.GetEnumerator

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			// Design-mode enumeration filters through ShouldSerializeSubObject; otherwise
			// enumeration is handed to DisposableObjectEnumeratorBase.
			if ( this.IsDesignMode() )
				return new SerializableSubObjectArrayBaseEnumerator( this );
			else
				return new DisposableObjectEnumeratorBase( this );
		}

		#endregion

		#endregion // IEnumerable.GetEnumerator

		#region ISerializable.GetObjectData

		#region ISerializable Members

		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			this.GetObjectData( info, context );
		}

		#endregion

		#endregion // ISerializable.GetObjectData
	}

	#endregion // SubObjectsArrayBase Class
}
