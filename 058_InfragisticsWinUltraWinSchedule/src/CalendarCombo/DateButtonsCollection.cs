using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Permissions;
using Infragistics.Win.UltraWinSchedule.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using SR = Infragistics.Shared.SR;

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>
	/// Collection class that stores <see cref="DateButton"/> objects.
	/// </summary>
	[ Serializable()]
	[ListBindable( false)]
	public class DateButtonsCollection : KeyedSubObjectsCollectionBase, ISerializable, IList, ICollection, IEnumerable
	{
		#region Private Vars
        /// <summary>
        /// Backing list starts with room for two buttons; it still grows past that.
        /// </summary>
        private const int initialCapacity = 2;
		private UltraMonthViewMultiBase monthViewControl;
		#endregion Private Vars

		#region Constructor
		/// <summary>
		/// A collection always belongs to a control; a null owner is rejected at once.
		/// </summary>
		internal DateButtonsCollection( UltraMonthViewMultiBase owningControl)
		{
			if ( owningControl == null)
			{
				throw new ArgumentNullException( );
			}

			this.monthViewControl = owningControl;
		}

		#endregion Constructor

		#region Deserialization Constructor

		/// <summary>
		/// Constructors deserialization.
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/> instance containing the information required to serialize the <see cref="DateButtonsCollection"/>.</param>
		/// <param name="context">A <see cref="StreamingContext"/> instance containing the source of the serialized stream associated with the <see cref="DateButtonsCollection"/>.</param>
		protected DateButtonsCollection( SerializationInfo info, StreamingContext context )
        {
            // Entries are read in stored order. DateButton entries are added until the first
            // non-button entry; a "Tag" entry is restored and ends the loop, and any other entry
            // ends it too, so entries after it are never read.
            SerializationInfoEnumerator iter = info.GetEnumerator();
            while (iter.MoveNext())
            {
                SerializationEntry entry = iter.Current;

                if (entry.Value is DateButton)
                {
                    // deserialize into a temp. DateButton
                    DateButton dateButton = (DateButton)Utils.DeserializeProperty(entry, typeof(DateButton), null);
                    // Goes through InternalAddHelper so each restored button is hooked for
                    // property-change notification like one added at run time.
                    this.InternalAddHelper(dateButton);
                }
				else if  (entry.Name == "Tag")	// deserialize any previously serialized data
				{
					DeserializeTag( entry);
					break;
				}
                else
                    break;
            }
        }

		#endregion Deserialization Constructor

		#region Base Class Overrides

		/// <summary>
		/// Returns a value indicating whether the collection is a ReadOnly.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Minumim initial capacity for the internal list.
		/// </summary>
        protected override int InitialCapacity
        {
            get { return initialCapacity; }
        }

		/// <summary>
		/// Returns an array containing all items in the collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">The returned value is an array of DateButton objects.</p>
		/// </remarks>
		[ Browsable(false)]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public override object[] All
		{
			get
			{
				return base.All;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		#endregion Base Class Overrides

		#region ISerializable interface
		
		[SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
            // Writes the assembly name into the stream so the data is tied to this assembly rather
            // than the calling one.
            info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			// Each button is stored under its index as the entry name ("0", "1", ...), which keeps
			// the order for the deserialization constructor.
			for( int i = 0 ; i < Count; i++ )
			{			
				Utils.SerializeProperty( info, i.ToString(),  this[i]  );
			}

			// serialize any tag property.
			this.SerializeTag( info);
		}
		#endregion ISerializable interface

		#region Code Subset Support

		/// <summary>
		/// Re-points the collection and every button it holds at a new owning control, so buttons
		/// never keep a reference to the old one.
		/// </summary>
		internal void InitOwningControl( UltraMonthViewMultiBase owningControl)
		{
			// just reset the monthview, since the child DateButton
			// cannot exists without its parent collection & MonthView
			//
			this.monthViewControl = owningControl;
            foreach (DateButton db in this)
            {
                db.InitOwningControl( owningControl);
            }
		}

		#endregion

		#region Public Indexer
		/// <summary>
		/// Indexing operator allows any DateButton to be
		/// accessed by its numeric index
		/// </summary>
		public DateButton this[int index]
		{
			get
			{
				return (DateButton)this.GetItem(index);
			}
		}

		/// <summary>
		/// Indexing operator allows any DateButton to be
		/// accessed by its key
		/// </summary>
		public DateButton this[string key]
		{
            get
			{
				return GetItem( key) as DateButton;
			}
		}

		#endregion Public Indexer

		#region Public Methods

		/// <summary>
		/// Adds a new <see cref="DateButton"/> to the collection
		/// </summary>
		/// <param name="key">The key to use to identify the new object</param>
		/// <param name="type">Type of <see cref="DateButtonType"/> to add</param>
		/// <param name="caption">The <see cref="DateButton.Caption"/> to assign to the newly created <see cref="DateButton"/> object.</param>
		/// <returns>The newly created <see cref="DateButton"/> object.</returns>
		/// <exception cref="ArgumentException">If the key given is non-unique</exception>
		/// <exception cref="InvalidEnumArgumentException">If a value not in <see cref="DateButtonType"/> is specified.</exception>
		public DateButton Add( string key, DateButtonType type, string caption )
		{
			// check for duplicate key
			//
			base.ValidateKeyDoesNotExist( key );

			// The key was checked as unique just above, so this add cannot collide on key.
			DateButton dateButton = new DateButton(key, monthViewControl, type, caption);
			this.InternalAddHelper(dateButton);
			return dateButton;
		}

		/// <summary>
		/// Adds a new <see cref="DateButton"/> to the collection.
		/// </summary>
		/// <param name="type">Type of <see cref="DateButtonType"/> to add</param>
		/// <param name="caption">The <see cref="DateButton.Caption"/> to assign to the newly created <see cref="DateButton"/> object.</param>
		/// <returns>The newly created <see cref="DateButton"/> object.</returns>
		/// <exception cref="InvalidEnumArgumentException">If a value not in <see cref="DateButtonType"/> is specified.</exception>
		public DateButton Add( DateButtonType type, string caption )
		{
			// no key specified...
			//
			DateButton dateButton = new DateButton( monthViewControl, type, caption);

			this.InternalAddHelper(dateButton);

			return dateButton;
		}

		/// <summary>
		/// Adds a new <see cref="DateButton"/> to the collection.
		/// </summary>
		/// <param name="type">Type of <see cref="DateButtonType"/> to add</param>
		/// <returns>The newly created <see cref="DateButton"/> object.</returns>
		/// <exception cref="InvalidEnumArgumentException">If a value not in <see cref="DateButtonType"/> member is specified.</exception>
		public DateButton Add( DateButtonType type)
		{
            // no key specified...
            //
            DateButton dateButton = new DateButton( monthViewControl, type);

            this.InternalAddHelper(dateButton);

            return dateButton;
        }

		/// <summary>
		/// Adds the <see cref="DateButton"/> instance to the collection and returns it.
		/// </summary>
		/// <param name="dateButton"><see cref="DateButton"/> instance.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="dateButton"/> is null.</exception>
		public void Add( DateButton dateButton)
		{
            if ( dateButton == null )
                throw new System.ArgumentNullException(SR.GetString("LE_ArgumentNullException_36"));

			// if the instance belongs to some other owning control
			// clone it. Otherwise a Collection cannot contain subobjs from other owning controls
			//
			if ( dateButton.OwningControl != null &&
				dateButton.OwningControl != this.monthViewControl )
			{
                dateButton = dateButton.Clone( );
			}

			// assign the new or newly cloned instance a new oc
			dateButton.InitOwningControl( this.monthViewControl);
			this.InternalAddHelper( dateButton);
        }

		/// <summary>
		/// Inserts the <see cref="DateButton"/> instance at the specified index.
		/// </summary>
		/// <param name="index">Index at which to insert the <see cref="DateButton"/>.</param>
		/// <param name="dateButton">The <see cref="DateButton"/> instance to insert.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="dateButton"/> is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">If <paramref name="index"/> in not a valid positive value.</exception>
		public void Insert( int index, DateButton dateButton)
        {
            if ( dateButton == null )
                throw new System.ArgumentNullException(SR.GetString("LE_ArgumentNullException_36"));

			// Re-inserting a button already held moves it: nothing happens if it is already at the
			// index, otherwise it is removed first. After that removal, items behind it shift down
			// by one, so the index then refers to the shortened list.
			if ( this.Contains(dateButton) )
			{
				if ( this.IndexOf(dateButton) == index )
					return;

				this.Remove(dateButton);
			}

			// if the instance belongs to some other owning control
			// clone it. Otherwise a Collection cannot contain subobjs from other owning controls
			//
			if ( dateButton.OwningControl != null &&
				dateButton.OwningControl != this.monthViewControl )
			{
				dateButton = dateButton.Clone( );
			}

			// assign the new or newly cloned instance a new oc
			dateButton.InitOwningControl( this.monthViewControl);
			this.InternalInsertHelper( index, dateButton);
		}

		/// <summary>
		/// Removes the <see cref="DateButton"/> instance from the collection.
		/// </summary>
		/// <param name="dateButton">The <see cref="DateButton"/> instance to remove.</param>
		public void Remove( DateButton dateButton )
		{
			// Unknown or null buttons are ignored rather than raising an error, and no change is
			// notified.
			if ( !this.Contains( dateButton ) )
			{
				return;
			}

			// Unhook before removal so a removed button no longer raises change notices through
			// this collection.
			dateButton.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.InternalRemove( dateButton);
			
			// notify consumer of change
			this.NotifyPropChange( PropertyIds.DateButton);
		}
		/// <summary>
		/// Removes <see cref="DateButton"/> instance from the collection via its key.
		/// </summary>
		/// <param name="key">The <see cref="DateButton"/> instance's key.</param>
		public void Remove( string key )
		{
			// Missing keys give null from the indexer, which Remove then ignores.
			this.Remove( (DateButton)this[ key ] );
		}
		/// <summary>
		/// Removes <see cref="DateButton"/> instance from the collection via its index.
		/// </summary>
		/// <param name="index">The <see cref="DateButton"/> instance's index.</param>
		public void RemoveAt( int index )
		{
			this.Remove( (DateButton)this[ index ] );
		}
		/// <summary>
		/// Clears all <see cref="DateButton"/> instances from the collection.
		/// </summary>
		public void Clear( )
		{
			// unhook
			//
            foreach (DateButton dateButton in this)
            {
                // Every button is unhooked before the list is cleared so cleared buttons no longer
                // raise change notices through this collection.
                dateButton.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            }

			this.InternalClear();

			this.NotifyPropChange( PropertyIds.DateButton );
		}

		/// <summary>
		/// Called when a subobject notifies that one of its own properties changed.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
            // Forwards a button's own property change as a DateButton change of the collection,
            // passing the original change along.
            this.NotifyPropChange(PropertyIds.DateButton, propChange);
		}

		/// <summary>
		/// Indicates whether <see cref="DateButtonsCollection"/> has been modified and should be serialized.
		/// </summary>
		/// <returns>True if <see cref="DateButtonsCollection"/> has been modified and should be serialized.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerialize()
		{
			// Only a non-empty collection is written out; an empty one matches the default.
			return ( this.Count > 0 );
		}

		/// <summary>
		/// Resets the <see cref="DateButtonsCollection"/> by clearing all DateButons.
		/// </summary>
		public void Reset()
		{
			this.Clear();
		}

		#endregion Public Methods

		#region Private Methods

		private int InternalAddHelper( DateButton db)
		{
			// check whether we already contain this instance
			//
			if ( this.Contains( db ) )
				return this.IndexOf(db);

			// Hook before adding so changes made while the add notifies are already forwarded.
			db.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			int index = this.InternalAdd( db);

			// notify interested parties
			this.NotifyPropChange( PropertyIds.DateButton );
			return index;
		}

		private void InternalInsertHelper( int index, DateButton db)
		{
			// No duplicate check here; callers check Contains before inserting.
			db.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.InternalInsert(index, db);

			// notify interested parties
			this.NotifyPropChange( PropertyIds.DateButton );
		}

		/// <summary>
		/// Gets an enumerator for the list.
		/// </summary>
		public DateButtonEnumerator GetEnumerator() // non-IEnumerator version
		{
			return new DateButtonEnumerator(this);
		}
		#endregion Private Methods

		#region IList Interface Implementation

		int IList.Add(object value)
		{
			//	Avoid ambiguous exception -- just throw the same exception the .NET framework uses.
			if ( value == null )
                throw new System.ArgumentNullException( );

			DateButton dateButton = value as DateButton;

			if ( dateButton == null )
                throw new System.ArgumentException( SR.GetString("LE_ArgumentException_36"));

			if ( this.Contains(dateButton) )
				return this.IndexOf(dateButton);


			// if the instance belongs to some other owning control
			// clone it. Otherwise a Collection cannot contain subobjs from other owning controls
			//
			if ( dateButton.OwningControl != null &&
				dateButton.OwningControl != this.monthViewControl )
			{
				dateButton = DisposableObject.CloneSerializableObject( dateButton, new Infragistics.Win.UltraWinSchedule.Serialization.Binder( )) 
								as DateButton;
			}

			// assign the new or newly cloned instance a new oc
			dateButton.InitOwningControl( this.monthViewControl);
			return this.InternalAddHelper( dateButton);
		}

		void IList.Insert(int index, object value)
		{
			//	Avoid ambiguous exception -- just throw the same exception the .NET framework uses.
			//
			if ( value == null )
                throw new System.ArgumentNullException( );

			DateButton dateButton = value as DateButton;
			if ( dateButton == null )
                throw new System.ArgumentException( SR.GetString("LE_ArgumentException_36"));
			
			// Unlike the typed Insert, a button already held is left where it is and is not moved.
			if ( this.Contains(dateButton) )
				return;

			// if the instance belongs to some other owning control
			// clone it. Otherwise a Collection cannot contain subobjs from other owning controls
			//
			if ( dateButton.OwningControl != null &&
				dateButton.OwningControl != this.monthViewControl )
			{
				dateButton = DisposableObject.CloneSerializableObject( dateButton, new Infragistics.Win.UltraWinSchedule.Serialization.Binder( )) 
								as DateButton;
			}

			// assign the new or newly cloned instance a new oc
			dateButton.InitOwningControl( this.monthViewControl);
			this.InternalInsertHelper( index, dateButton);
		}

		bool IList.IsFixedSize
		{
			get
			{
				return false;
			}
		}
		object IList.this[int index]
		{
			get
			{
				return this.GetItem( index);
			}
			set
			{
				throw new NotSupportedException();
			}
		}

	    void IList.Remove(object value)
		{
			// Values that are not buttons held by this collection are ignored.
			DateButton dateButton = value as DateButton;
			if ( !this.Contains( dateButton ) )
				return;
			this.Remove(dateButton);
			// Clears the button's owner after removal, which the typed Remove does not do.
			dateButton.InitOwningControl(null);
		}

		bool IList.Contains(object value)
		{	
			return this.Contains(value);
		}

		#endregion IList Interface Implementation
	}
}
