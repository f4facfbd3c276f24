using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// A collection of Appointment objects.
	/// </summary>
	[ Serializable( ) ]
	public class AppointmentsCollection : SubObjectsCollectionBase, ISerializable, IComparer, System.Runtime.Serialization.IDeserializationCallback
	{
		#region Constructor

		/// <summary>
		/// Create a Appointment collection.
		/// </summary>
		internal AppointmentsCollection( int initialCapacity ) : base( )
		{
			// Used only to size the deserialized-items buffer and as InitialCapacity; it does not
			// limit how many items the collection can hold.
			this.initialCapacity = initialCapacity;
		}
        
		internal AppointmentsCollection( UltraCalendarInfo owningCalendarInfo ) : base( )
		{
			this.owningCalendarInfo = owningCalendarInfo;
		}

		#endregion

		#region Deserialization Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="info">Serialization Info</param>
		/// <param name="context">Streaming Context</param>
		protected AppointmentsCollection( SerializationInfo info, StreamingContext context ) : base( )
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator( );

			while ( enumerator.MoveNext( ) )
			{
				SerializationEntry entry = enumerator.Current;
				// Each appointment entry is named after its index when written, so items are found
				// by type rather than by name.
				if ( entry.ObjectType == typeof( Appointment ) )
				{
					Appointment appearance = ( Appointment )Utils.DeserializeProperty( entry, typeof( Appointment ), null );

					if ( null != appearance )
					{
						if ( null == deserializedItems )
							deserializedItems = new ArrayList( this.initialCapacity );

						this.deserializedItems.Add(appearance );
					}
				}
				else
				{
					switch ( entry.Name )
					{
						case "Count":
							// Count may come after some items in the stream, so it only enlarges
							// the capacity and never shrinks it below the default of 50.
							initialCapacity = Math.Max( initialCapacity, ( int )Utils.DeserializeProperty( entry, typeof( int ), this.initialCapacity ) );
							break;

						case "Tag":
							this.DeserializeTag( entry );
							break;
					}
				}
			}
		}

		#endregion // Deserialization Constructor

		#region ISerializable Members

		[ SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			// The indexer sorts first, so items are written in sort order and named "0", "1", and
			// so on.
			Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0;  i < this.Count; i++ )
			{
				Utils.SerializeProperty( info, i.ToString( ), this[i] );
			}

			this.SerializeTag( info );
		}

		#endregion //ISerializable Members

		#region Version

		internal int Version
		{
			get
			{
				return this.collectionVersion;
			}
		}

		private void CollectionChanged( )
		{
			// Wraps around rather than overflowing. Sort only checks whether the two versions are
			// equal, so wrapping is harmless unless exactly 2^32 changes pass between two sorts.
			if ( this.collectionVersion == int.MaxValue )
			{
				this.collectionVersion = int.MinValue;
			}
			else
				this.collectionVersion++;
		}

		#endregion //Version

		#region Info Classes Helpers
		
		internal void InitCalendarInfo( UltraCalendarInfo calendarInfo )
		{
			this.owningCalendarInfo = calendarInfo;

			// This collection's enumerator sorts first; the enumerator is disposed in the finally
			// block even if initialization fails partway through.
			IEnumerator enumerator = this.GetEnumerator( );

			try
			{
				while ( enumerator.MoveNext( ) )
				{
					Appointment instance = (Appointment)enumerator.Current;

					instance.InitCalendarInfo( calendarInfo );
               
					// Hook in the OnSubObjectPropChanged notification
					//
					instance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}
			finally
			{
				if ( enumerator is IDisposable )
					( (IDisposable)enumerator ).Dispose( );
			}
		}

		#endregion //Info Classes Helpers

		#region Public Properties

		/// <summary>
		/// Retrieves the Appointment at the specified index.
		/// </summary>
		public Appointment this[int index]
		{
			get
			{
				// Indexes refer to the sorted order, so an index can point to a different
				// appointment after any date change or add.
				this.Sort();
				return (Appointment)this.GetItem(index);
			}
		}

		/// <summary>
		/// Returns the initial capacity of the collection.
		/// </summary>
		[ Browsable ( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}

		#region CalendarInfo

		/// <summary>
		/// Returns the CalendarInfo component these Appointments are associated with (read-only).
		/// </summary>
		[ Browsable ( false ),
			EditorBrowsable( EditorBrowsableState.Advanced ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraCalendarInfo CalendarInfo
		{
			get
			{
				return this.owningCalendarInfo;
			}
		}

		#endregion //CalendarInfo

		#endregion //Public Properties

		#region Public Methods

		/// <summary>
		/// Constructs a new Appointment from a start date and a subject. StartDate and starttime are obtained from the startDateTime parameter and the subject of the appointment is specified by the subject parameter. The returned object can be modified and be added to the control's Appointments collection or discarded if not needed. 
		/// </summary>
		public Appointment Add( DateTime startDateTime, string subject )
		{
			// The end time defaults to 30 minutes after the start; for example 9:00 becomes
			// 9:00–9:30.
			return this.Add( startDateTime, startDateTime.AddMinutes( 30 ), subject );
		}

		/// <summary>
		/// Add the specified Appointment instance.
		/// The Appointment instance passed in should not be <b>null</b>. If this collection already contains the instance, this method will do nothing. If the instance is not already in the collection, a reference to the Appointment will be added to the end of the items.
		/// </summary>
		/// <param name="appointment">The Appointment instance to add.</param>
		/// <returns>The added Appointment object instance.</returns>
		public Appointment Add( Appointment appointment )
		{
			if ( appointment == null )
				throw new ArgumentNullException( SR.GetString( "LER_Exception_376" ) );

			// If the collection already contains the appointment, then
			// just return it
			//
			if ( this.Contains( appointment ) )
				return appointment;

			// This better not be a member of another calendar's collection...
			// An exception is thrown if so
			if ( null != appointment.CalendarInfo && appointment.CalendarInfo != this.CalendarInfo )
				throw new System.NotSupportedException( SR.GetString( "LER_Exception_377" ) );
			

			// Fire the before-added event when adding an appointment directly to
			// the collection.
			//
			{
				CancelableAppointmentEventArgs e = new CancelableAppointmentEventArgs( appointment );
				this.owningCalendarInfo.FireBeforeAppointmentAdded( e );
				if ( e.Cancel )
					return null;
			}

			this.AddAppointmentHelper( appointment );			

			// The appointment is placed in the list and hooked before its calendar is set, so
			// AfterAppointmentAdded sees it fully attached.
			appointment.InitCalendarInfo( this.owningCalendarInfo );

			// Fire the after-added event when adding an appointment directly to
			// the collection.
			//
            {
				AppointmentEventArgs e = new AppointmentEventArgs( appointment );
                this.owningCalendarInfo.FireAfterAppointmentAdded( e );
            }

			return appointment;
		}

		/// <summary>
		/// Constructs a new Appointment from a start and end date and a subject. StartDate and starttime are obtained from the startDateTime parameter, end date and endtime is obtained from the endDateTime parameter and the subject of the appointment is specified by the subject parameter. The returned object can be modified and be added to the control's Appointments collection or discarded if not needed.
		/// </summary>
		public Appointment Add( DateTime startDateTime, DateTime endDateTime, string subject )
		{
			Appointment appointment = new Appointment( this.owningCalendarInfo, startDateTime, endDateTime, subject );
           
			Appointment result = this.Add(appointment);
			if ( result == null )
				appointment.Dispose( );
			
			return result;
		}

		internal int AddAppointmentHelper( Appointment Appointment )
		{
			// Hook in the OnSubObjectPropertyChanged notification
			//
			Appointment.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// The index returned is the insertion position, not the sorted position; the next Sort
			// can move the item.
			int index = base.InternalAdd( Appointment );
            // Needed in the case of equal value comparisons between appts
			Appointment.OriginalIndex = this.internalCounter;
            // Once the counter reaches int.MaxValue it stops increasing, so later appointments
            // share that value and their relative order is no longer guaranteed.
            if(internalCounter < int.MaxValue)
                internalCounter++;

			// Bump the version number to indicate a collection change
			//
			this.CollectionChanged( );

			// Send 'ItemAdded' notifications
			//
			this.NotifyPropChange( PropertyIds.Appointment );

			return index;
		}

		/// <summary>
		/// Removes all Appointments.
		/// </summary>
		public void Clear( )
		{
			// Clear fires no before or after removed events, unlike Remove, and disposes every
			// appointment.
			for ( int i = 0; i < this.Count; i++ )
			{
				// Un-hook the OnSubObjectPropertyChanged notification
				//
				this[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				// Notify the item that we're done with it
				//
				this[i].Dispose( );
			}
			
			// Reset the collection
			//
			base.InternalClear( );

			// Bump the version number to indicate a collection change
			//
			this.CollectionChanged( );

			// Send 'ItemRemoved' notifications
			//
			this.NotifyPropChange( PropertyIds.Appointment );
		}

		// Can't just use the inherited RemoveAt.
		//
		/// <summary>
		/// Removes the Appointment at the specified index.
		/// </summary>
		/// <param name="index">The index of the Appointment to remove.</param>
		public void RemoveAt( int index ) 
		{
			// The index is resolved in sorted order through the indexer, and the removal goes
			// through Remove so its events and cleanup still apply.
			this.Remove( this[ index ] );
		}
        
		/// <summary>
		/// Removes the specified Appointment. 
		/// </summary>
		/// <param name="value">The Appointment to remove from the collection.</param>
		public void Remove( Appointment value ) 
		{
			// Remove the specified instance.
			//
			if ( value == null )
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_5" ) );
            
			
			// Fire the before-removed event when removing an appointment directly from
			// the collection.
			//
			{
				CancelableAppointmentEventArgs e = new CancelableAppointmentEventArgs( value );
				this.owningCalendarInfo.FireBeforeAppointmentRemoved( e );
				// A cancelled remove leaves the appointment in the list, hooked up and undisposed.
				if ( e.Cancel )
					return;
			}
            
			// Clear the reminder on the appointment being deleted, unless the
			// appointment is being reparented, in which case the reminder is kept.
			//
			if (!value.Disposed 
				&& null != value.Reminder && !value.IsBeingReparented) 
				value.Reminder = null;

            if ( !value.Disposed && value.Selected )
                value.Selected = false;

			// Un-hook the OnSubObjectPropertyChanged notification
			//
			value.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			// Remove the object from the internal list
			//
			base.InternalRemove( value );

			// Notify that the object is not referenced anymore
			//
			// Don't dispose the appointment reference if it's being reparented.
			//
			if ( ! value.IsBeingReparented )
				value.Dispose( );

			// Cause the sort order to be recalculated
			//
			this.CollectionChanged( );

			// Send change notification indicating that an item has been removed
			//
			this.NotifyPropChange( PropertyIds.Appointment, null );
            
            
			EventArgs e2 = new EventArgs();

			// notify editor
			this.owningCalendarInfo.FireAfterAppointmentRemoved(e2);
		}

		/// <summary>
		/// Returns an enumerator of the collection.
		/// </summary>
		public AppointmentEnumerator GetEnumerator( )
		{
			this.Sort();
			return new AppointmentEnumerator( this );
		}

		#endregion //Public Methods

		#region Base Class Overrides

		/// <summary>
		/// Returns false. 
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}


		/// <summary>
		///  Notification that derived class should process a Subobject change.
		/// </summary>
		/// <param name="propChangeInfo">Info about Parent's Subclass notification</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			Type sourceType = propChangeInfo.Source.GetType();
            
			if( sourceType == typeof(Appointment) )
			{
				// A change with no Trigger comes from the appointment itself rather than a nested
				// object; that is the case that wakes its reminder.
				if(propChangeInfo.Trigger == null)
				{
					Appointment app = propChangeInfo.Source as Appointment;
					if(app != null)
						app.WakeReminder();
				}

				if(propChangeInfo.PropId is PropertyIds)
				{
					PropertyIds propId = (PropertyIds)propChangeInfo.PropId;

					switch(propId)
					{
						// Only these properties affect Compare, so only they invalidate the cached
						// sort; other changes keep the current order.
						case PropertyIds.AllDayEvent:
						case PropertyIds.StartDateTime:
						case PropertyIds.EndDateTime:
						case PropertyIds.StartDate:
							// The sort order must be reset.
							//
							this.CollectionChanged( );
							break;

					}
				}
			}

			// Send notification.
            //
            this.NotifyPropChange( PropertyIds.Appointment, propChangeInfo );
		}
		#endregion //Base Class Overrides

		#region IComparer.Compare

		int IComparer.Compare( object x, object y )
		{            
            if (x == null && y == null)
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;
			
			Appointment xAppt = x as Appointment;
			Appointment yAppt = y as Appointment;

			if ( xAppt == yAppt )
				return 0;

			// Null sorts first, but a non-null item that is not an Appointment throws an
			// exception.
			if ( null == xAppt || null == yAppt )
                throw new ArgumentException( SR.GetString("LE_ArgumentException_6") );

			DateTime xStart = xAppt.StartDateTime;
			DateTime xEnd = xAppt.EndDateTime;
			bool xAllDay = xAppt.AllDayEvent;
			if ( xAllDay )
			{
				// For all-day events compare by the date only.
				// 
				xStart = xStart.Date;
				// An all-day event is stretched to span its whole start day and end day, so two
				// all-day events on the same days compare as equal.
				xEnd = UltraCalendarInfo.ForceLatestTimeOfDay( xEnd );
			}
			
			DateTime yStart = yAppt.StartDateTime;
			DateTime yEnd = yAppt.EndDateTime;
			bool yAllDay = yAppt.AllDayEvent;
			if ( yAllDay )
			{
				// For all-day events compare by the date only.
				// 
				yStart = yStart.Date;
				yEnd = UltraCalendarInfo.ForceLatestTimeOfDay( yEnd );
			}
			
			if ( xStart < yStart )
				return -1;

			if ( xStart > yStart )
				return 1;

			// All day events come first.
			// 
			if ( xAllDay && ! yAllDay )
				return -1;

			if ( !xAllDay && yAllDay )
				return 1;

			if ( xEnd > yEnd )
				return -1;

			if ( xEnd < yEnd )
				return 1;

			if ( xAppt.OriginalIndex < yAppt.OriginalIndex )
				return -1;

			if ( xAppt.OriginalIndex > yAppt.OriginalIndex )
				return 1;

			return 0;
		}

		#endregion // IComparer.Compare

		#region Sort

		internal void Sort( )
		{
			// If the collection version number has changed
			//  then update the sort order
			//
			if(sortVersion == collectionVersion)
				return;

			// The collection passes itself as the comparer; Sort runs only when the version
			// changed since the last sort, so repeated reads cost nothing.
			this.List.Sort( this );
			
			// Save the last version number
			//
    		sortVersion = collectionVersion;
		}

		#endregion //Sort
        
		#region ICollection
		/// <summary>Copies the entire <see cref="DisposableObjectCollectionBase"/> to a one-dimensional Array, starting at the specified index of the target array. </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements copied from a <see cref="DisposableObjectCollectionBase"/>. The Array must have zero-based indexing.</param>
		/// <param name="index"> The zero-based index in dest at which copying begins.</param>
		public override void CopyTo( Array array, int index ) 
		{
            // Sort the appointments so that the copied list comes out sorted too.
            //
			this.Sort( );
            
			base.CopyTo( array, index );
		}

		/// <summary>Copies the entire collection to an array of Appointments, starting at the specified index of the target array.</summary>
		/// <param name="array">The array of Appointments that is the destination of the copied elements.</param>
		/// <param name="index"> The zero-based index in dest at which copying begins.</param>
		public void CopyTo( Appointment[] array, int index )
		{
			this.CopyTo( (Array)array, index );
		}

		#endregion
        
		#region Public Override Methods

		/// <summary>
		/// Creates an array of Appointments that contains all the Appointments of 
		/// the collection. This is used by the all property.
		/// </summary>
		/// <returns></returns>
		override protected Object[] CreateArray()
		{
			return new Appointment[this.Count];
		}


		/// <summary>
        /// Gets the entire set of Appointments from this collection instance.
		/// The value returned from this property is a sorted array of Appointment objects.
		/// Setting this property is not supported.
		/// </summary>
		override public Object[] All
		{
			get
			{
				this.Sort();
				return base.All;
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}
		
		/// <summary>Searches for the specified Object and returns the zero-based index of the first occurrence within the entire <see cref="DisposableObjectCollectionBase"/>.</summary>
		/// <param name="obj">Object to locate in the <see cref="DisposableObjectCollectionBase"/>. </param>
		/// <returns> The zero-based index of the first occurrence of <i>obj</i> within the <see cref="DisposableObjectCollectionBase"/>, if found; otherwise, -1.</returns>
		override public int IndexOf( object obj ) 
		{
            // Sort the appointments so that the index matches the sorted order.
            //
			this.Sort( );

			return this.List.IndexOf(obj);
		}
		
		#endregion

		#region Private/Internal Variables & Methods

        private UltraCalendarInfo owningCalendarInfo;

		int initialCapacity = 50;

		int collectionVersion = 1;	// incremented by CollectionChanged
		/// <summary>
		/// Starts at a different value from collectionVersion so the first read always sorts.
		/// </summary>
		int sortVersion = -1;

		// Used in OnDeserialization via IDeserializationCallback to populate
		// the collection after it gets deserialized.
		// 
		private ArrayList deserializedItems = null;

		// Counter assigned to each added appointment's OriginalIndex so that
		// appointments that otherwise compare equal keep their insertion order.
		//
		int internalCounter = int.MinValue;

        		#endregion //Private/Internal Variables & Methods

		#region ISerializable, IDeserializationCallback Members

		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( null != deserializedItems )
			{
				// The buffered items are sorted before being added, so they receive fresh
				// OriginalIndex values in sorted order.
				deserializedItems.Sort( this );

				foreach ( object o in deserializedItems )
				{
					// Goes through the helper rather than Add, so no before or after added events
					// fire while deserializing.
					this.AddAppointmentHelper( o as Appointment );
				}

				deserializedItems = null;
			}
		}
		#endregion // ISerializable, IDeserializationCallback Members	
	}
}
