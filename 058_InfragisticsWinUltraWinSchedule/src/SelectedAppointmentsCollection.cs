using System;
using System.ComponentModel;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Provides a collection for the selected appointments.
	/// </summary>
	public class SelectedAppointmentsCollection : SubObjectsCollectionBase
	{
		UltraCalendarInfo owningCalendarInfo;

		private const int initialCapacity = 30;
		SubObjectDisposedEventHandler subObjectDisposedEventHandler;
		/// <summary>
		/// A clone only simulates a change ahead of time: its Add, Remove and Clear skip the Before
		/// and After events.
		/// </summary>
		bool isClone = false;

		/// <summary>
		/// Collection Version gets incremented every time collection is modified.
		/// </summary>
		int collectionVersion = 1;

		internal SelectedAppointmentsCollection( UltraCalendarInfo owningCalendarInfo )
		{
			this.owningCalendarInfo = owningCalendarInfo;
		}

		private SelectedAppointmentsCollection Clone()
		{
			SelectedAppointmentsCollection result = new SelectedAppointmentsCollection( owningCalendarInfo );
			result.isClone = true;
			foreach( Appointment appointment in this )
			{
				// Goes through the add helper so the clone keeps the same start-time order and
				// subscribes to each appointment's events.
				result.internalAddHelper( appointment );
			}
			return result;
		}

		// Anything that isn't handled by this will be taken care by SubObject_PropChanged
		// event of SubObjectsCollectionBase.
		
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			if ( propChangeInfo.Source is Appointment )
			{	
				// Since we don't have events for appointment's visibility property,
				// we need to listen for PropChangeInfo event of appointment
				// and remove it from collection if it is not Visible.
				// This is very similar to how we deal with Selected Cells collection
				// in UltraGridCellsSelectedCollection.
				
				if ( propChangeInfo.PropId is PropertyIds && (PropertyIds)propChangeInfo.PropId == PropertyIds.Visible )
				{
					Appointment appointment = propChangeInfo.Source as Appointment;
					if ( appointment != null && appointment.Visible == false )
					{
						// A hidden appointment cannot stay selected, so it is removed quietly,
						// with no Before or After event.
						this.internalRemoveHelper( appointment );
						return;
					}
				}
				else if ( propChangeInfo.PropId is PropertyIds && (PropertyIds)propChangeInfo.PropId == PropertyIds.StartDateTime )
				{
					Appointment appointment = propChangeInfo.Source as Appointment;
					if ( appointment != null )
					{
						// Don't waste the time if the collection doesn't contain this appointment
						if ( this.Contains( appointment ) == false )
							return;

						// A new start time can break the sort order, so the appointment is taken
						// out and inserted again at its new position.
						base.InternalRemove( appointment );
						this.PositionItem( appointment );
					}
				}
			}
		}
		
		protected void OnSubObjectDisposedChanged( SubObjectBase notifier )
		{
			this.internalRemoveHelper( (Appointment)notifier );
		}


		#region SubObjects Collection implementation

		private SubObjectDisposedEventHandler SubObjectDisposedEventHandler
		{
			get
			{
				if ( this.subObjectDisposedEventHandler == null )
				{
					this.subObjectDisposedEventHandler = new SubObjectDisposedEventHandler( this.OnSubObjectDisposedChanged );
				}

				return subObjectDisposedEventHandler;
			}
		}
		#endregion //SubObjects Collection implementation

		internal int Version
		{
			get
			{
				return this.collectionVersion;
			}
		}
	
		private void CollectionChanged()
		{
			this.collectionVersion++;
		}

		#region internal Helper methods

		private void internalRemoveHelper( Appointment appointment)
		{
			if ( appointment == null )
				return;
			// Handlers are detached even if the appointment is not in the collection, so a removed
			// appointment never calls back into this collection.
			appointment.SubObjectDisposed -= this.SubObjectDisposedEventHandler;
			appointment.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			if ( base.Contains( appointment ) )
			{
				base.InternalRemove( appointment );
			}
		}

		private void internalAddHelper( Appointment appointment)
		{
			// Duplicates, hidden appointments and disposed appointments are ignored without any
			// error.
			if ( appointment == null || base.Contains( appointment ) 
				|| !this.CanItemBeSelected( appointment ) )
				return;
			appointment.SubObjectDisposed += this.SubObjectDisposedEventHandler;
			appointment.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.PositionItem( appointment );
		}

		private void internalAddHelper( Appointment[] appointments )
		{
			if ( appointments == null )
				return;

			foreach ( Appointment appointment in appointments )
			{
				internalAddHelper( appointment );
			}
		}

		private void internalClearHelper( )
		{
			foreach ( Appointment appointment in this )
			{
				appointment.SubObjectDisposed -= this.SubObjectDisposedEventHandler;
				appointment.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}
			base.InternalClear();
		}

		private bool CanItemBeSelected(Appointment appointment)
		{
			return appointment.Visible && ( appointment.Disposed == false );
		}

		/// <summary>
		/// Positions item into the array.
		/// This is called either when adding new item to the collection
		/// or when one of the items start date has changed.
		/// </summary>
		/// <param name="appointment"></param>
		private void PositionItem( Appointment appointment )
		{
			// Insert item sorted by StartDate.
			DateTime fromDate		= appointment.StartDateTime;
			for ( int i = 0; i < this.Count; i++ )
			{
				// The strict comparison puts an appointment after any that share its start time,
				// so equal starts stay in the order they were added.
				if ( this[i].StartDateTime > fromDate )
				{
					base.InternalInsert( i, appointment );
					return;
				}
			}
			//If we reached here without returning it means no element in the collection starts later.
			//therefore needs to be added to the end of the collection.
			base.InternalAdd( appointment );
		}
		#endregion //Internal Helper methods

		#region public methods

		/// <summary>
		/// Adds an appointment to the SelectedAppointmentsCollection object.
		/// </summary>
		/// <param name="appointment">The appointment you want added to the object.</param>
		public void Add( Appointment appointment )
		{
			Add( new Appointment[] { appointment } );
		}

		/// <summary>
		/// Adds a range of appointments to the SelectedAppointmentsCollection object.
		/// </summary>
		/// <param name="appointments">An array of type Appointment.</param>
		public void Add( Appointment[] appointments )
		{
			// if this is a SelectedAppointmentsCollection clone, bypass
			// Before/After events and add appointments
			if ( isClone )
			{
				this.internalAddHelper( appointments );
				CollectionChanged();
				return;
			}

			// Changing the selection from a BeforeSelectedAppointmentsChange handler is not
			// allowed; handlers must work on the clone in the event args instead.
			if ( owningCalendarInfo.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedAppointmentsChange ) )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_21") );

			// clone collection
			SelectedAppointmentsCollection clonedCollection = this.Clone();

			// add selected days to cloned collection without firing Before/After 
			// events. This way we know what will be the end result of
			// operation, so we can pass it back to event handlers
			clonedCollection.Add( appointments );

			// remember cloned collection version for comparison purposes
			int clonedCollectionVersion = clonedCollection.collectionVersion;

			// create event args 
			BeforeSelectedAppointmentsEventArgs e = new BeforeSelectedAppointmentsEventArgs( clonedCollection );

			// fire BeforeSelectedAppointmentsChange event
			this.owningCalendarInfo.FireBeforeSelectedAppointmentsChange( e );

			// if Cancel is true, don't actually change the collection
			// note that we don't check for clonedCollection version here, since
			// Cancel has higher priority, so it should have been set by now if the
			// clone changed
			if ( e.Cancel )
			{
				clonedCollection.Clear();
				return;
			}

			// Compare version. If it changed, event handlers
			// modified collection. In this case we will modify the
			// original collection ourselves, but event handlers could 
			// have potentially changed selected days collection so 
			// we might as well do exact same things to the original 
			// collection as we did to cloned one. 
			// Otherwise, just add days collection argument to the 
			// original collection because we know that there were no
			// modifications.
			if ( clonedCollection.collectionVersion == clonedCollectionVersion )
			{
				this.internalAddHelper( appointments );
			}
			else
			{
				this.CopyFromClone( clonedCollection );
			}
			
			// we are done with clone
			clonedCollection.Clear();
			// The version is bumped even when nothing was actually added.
			this.CollectionChanged();

			// notify user of our collection property change
			this.NotifyPropChange( PropertyIds.Appointment );

			// fire After* event only once all of above is done
			if ( !isClone )
			{
				EventArgs afterEventArgs = new EventArgs();

				this.owningCalendarInfo.FireAfterSelectedAppointmentsChange( afterEventArgs );
			}
		}

		internal Appointment[] SelectedAppointmentsArray
		{
			get
			{
				// Prepare the result array to return to the clients.
				Appointment[] result = new Appointment[this.Count];
				for ( int index = 0; index < this.Count; index ++ )
				{
					// Add a clone of the appointment to the returned array.
					result[index] = this[index].Clone();
				}

				return result;
			}
		}

		/// <summary>
		/// Clears the contents of the SelectedAppointmentsCollection.
		/// </summary>
		public void Clear()
		{
			// if this is a SelectedAppointmentsCollection clone, bypass
			// Before/After events and clear appointments
			if ( isClone )
			{
				internalClearHelper();
				CollectionChanged();
				return;
			}

			if ( owningCalendarInfo.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedAppointmentsChange ) )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_21") );

			// clone collection
			SelectedAppointmentsCollection clonedCollection = Clone();

			// clear cloned collection to simulate results if the Clear operation
			// succeeds
			clonedCollection.Clear();

			// remember cloned collection version for comparison purposes
			int clonedCollectionVersion = clonedCollection.collectionVersion;

			// create event args 
			BeforeSelectedAppointmentsEventArgs e = new BeforeSelectedAppointmentsEventArgs( clonedCollection );
		
			// fire BeforeSelectedAppointmentsChange event
			owningCalendarInfo.FireBeforeSelectedAppointmentsChange( e );

			// if Cancel is true, don't actually change the collection
			// note that we don't check for clonedCollection version here, since
			// Cancel has higher priority, so it should have been set by now if the
			// clone changed
			if ( e.Cancel )
				return;

			// Compare version. If it changed, event handlers
			// modified collection. In this case we will modify the
			// original collection ourselves, but event handlers could 
			// have potentially changed selected days collection so 
			// we might as well do exact same things to the original 
			// collection as we did to cloned one. 
			// Otherwise, just clear days collection because we know that there were 
			// no modifications.
			if ( clonedCollection.collectionVersion == clonedCollectionVersion )
			{
				this.internalClearHelper();
			}
			else
			{
				this.CopyFromClone( clonedCollection );
			}
			
			// we are done with clone
			clonedCollection.Clear();
			CollectionChanged();

			// notify user of our collection property change
			this.NotifyPropChange( PropertyIds.Appointment );

			// fire After* event only once all of above is done
			EventArgs afterEventArgs = new EventArgs();
			owningCalendarInfo.FireAfterSelectedAppointmentsChange( afterEventArgs );
		}

		/// <summary>
		/// Returns the item at the specified index.
		/// </summary>
		public Appointment this[int index ]
		{
			get
			{
				return (Appointment)this.GetItem( index );
			}
		}

		/// <summary>
		/// Queries whether the specified appointment exists in the collection.
		/// </summary>
		/// <param name="appointment">The appointment you are looking for in the collection.</param>
		/// <returns>Returns true if the appointment is found in the collection.</returns>
		public bool Exists( Appointment appointment )
		{
			return this.Contains( appointment );
		}

		/// <summary>
		/// Removes an appointment from the collection. If the appointment was not found, nothing happens.
		/// </summary>
		/// <param name="appointment">The appointment to remove from the SelectedAppointmentsCollection.</param>
		public void Remove( Appointment appointment )
		{
			if ( appointment == null )
			{
				throw new ArgumentNullException();
			}

			// if this is a SelectedAppointmentsCollection clone, bypass
			// Before/After events and add appointments
			if ( isClone )
			{
				this.internalRemoveHelper( appointment );
				CollectionChanged();
				return;
			}

			if ( owningCalendarInfo.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedAppointmentsChange ) )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_21") );

			// clone collection
			SelectedAppointmentsCollection clonedCollection = Clone();

			// remove dateTime from cloned collection without firing Before/After 
			// events. This way we know what will be the end result of
			// operation, so we can pass it back to event handlers
			clonedCollection.Remove( appointment );

			// remember cloned collection version for comparison purposes
			int clonedCollectionVersion = clonedCollection.collectionVersion;

			// create event args 
			BeforeSelectedAppointmentsEventArgs e = new BeforeSelectedAppointmentsEventArgs( clonedCollection );
			
			// fire BeforeSelectedAppointmentsChange event
			owningCalendarInfo.FireBeforeSelectedAppointmentsChange( e );

			// if Cancel is true, don't actually change the collection
			// note that we don't check for clonedCollection version here, since
			// Cancel has higher priority, so it should have been set by now if the
			// clone changed
			if ( e.Cancel )
			{
				clonedCollection.Clear();
				return;
			}

			// Compare version. If it changed, event handlers
			// modified collection. In this case we will modify the
			// original collection ourselves, but event handlers could 
			// have potentially changed selected days collection so 
			// we might as well do exact same things to the original 
			// collection as we did to cloned one. 
			// Otherwise, just add days collection argument to the 
			// original collection because we know that there were no
			// modifications.
			if ( clonedCollection.collectionVersion == clonedCollectionVersion )
			{
				this.internalRemoveHelper( appointment );
			}
			else
			{
				this.CopyFromClone( clonedCollection );
			}
			
			// we are done with clone
			clonedCollection.Clear();
			CollectionChanged();

			// notify user of our collection property change
			this.NotifyPropChange( PropertyIds.Appointment );

			// fire After* event only once all of above is done
			if ( !isClone )
			{
				EventArgs afterEventArgs = new EventArgs();

				owningCalendarInfo.FireAfterSelectedAppointmentsChange( afterEventArgs );
			}
		}

		/// <summary>
		/// Removes an appointment at the specified index.
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt( int index )
		{
			// Throws if index is out of range; otherwise runs the same Before and After event
			// sequence as Remove.
			Remove( this[index] );
		}

		/// <summary>
		/// Copies the contents of the clonedCollection to the current collection without firing any events, Insert, Clear and RemoveAt are all 
		/// done through one of these, so we need to implement this method so that it copies 
		/// all of these changes without going through those same before and after events.
		/// This method removes all items that are not found in SelectedAppointmentsCollection argument
		/// and adds all new items from specified SelectedAppointmentsCollection argument.
		/// </summary>
		/// <param name="appointments">Clone that contains all the changes.</param>
		private void CopyFromClone( SelectedAppointmentsCollection appointments )
		{
			if ( appointments == null )
			{
				throw new ArgumentNullException();
			}

			// go in reverse order and remove items that are not found (and haven't been removed already) in
			// SelectedAppointmentsCollection argument
			for ( int i = this.Count - 1; i >= 0; i-- )
			{
				Appointment appointment = this[i];
			
				if ( !appointments.Contains( appointment ) )
				{
					internalRemoveHelper( appointment );
				}
			}
			
			// go in order and add items that were not in this object to begin with
			foreach ( Appointment appointment in appointments )
			{
				if ( !this.Contains( appointment ) )
				{
					// Appended to the end without PositionItem; the clone is already in start-time
					// order, but when some items are kept, the added ones can end up out of order.
					base.InternalAdd( appointment );
					appointment.SubObjectDisposed += this.SubObjectDisposedEventHandler;
					appointment.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}
		}

		#endregion // public methods
		#region Overriden methods

		/// <summary>
		/// Returns the initial capacity for the collection.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		protected override int InitialCapacity
		{
			get
			{
				return initialCapacity;
			}
		}


		/// <summary>
		/// Specifies whether this collection is read-only which for this collection returns false.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// All
		/// </summary>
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

		#endregion // Overriden methods

		#region GetEnumerator
		/// <summary>
		/// Gets an enumerator that can iterate through the collection.
		/// </summary>
		/// <returns>Returns an enumerator that can iterate through the collection.</returns>
		public AppointmentEnumerator GetEnumerator()
		{
			return new AppointmentEnumerator( this );
		}
		#endregion GetEnumerator
		#region Copy To Method


		/// <summary>
		/// Copies the entire collection to the specified array from the specified index.
		/// </summary>
		/// <param name="array">The one-dimensional array that is the destination of the elements copied from the collection.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		public void CopyTo( Appointment[] array, int index )
		{
			// call base
			base.CopyTo( array, index );
		}
		#endregion Copy To Method
	}
}
