using System;
using System.ComponentModel;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// A collection of Appointment objects which is a subset of the CalendarInfo.Appointments. This collection represents Appointments that are
	/// contained in a particular time span
	/// </summary>
	public class AppointmentsSubsetCollection : SubObjectsCollectionBase
	{
		#region Constructor

		internal AppointmentsSubsetCollection( UltraCalendarInfo owningCalendarInfo, DateTime subsetStartDate, DateTime subsetEndDate, bool adjustDates ) : base( )
		{
			this.owningCalendarInfo = owningCalendarInfo;

			if ( adjustDates )
			{
				// With adjustDates set, the range runs from the start of the first day to the
				// latest time on the last day, for example 5 June 00:00 to the end of 7 June.
				this.subsetStartDate = UltraCalendarInfo.ForceEarliestTimeOfDay( subsetStartDate );
				this.subsetEndDate = UltraCalendarInfo.ForceLatestTimeOfDay( subsetEndDate );
			}
			else
			{
				this.subsetStartDate = subsetStartDate;
				this.subsetEndDate = subsetEndDate;
			}
		}

		#endregion

		#region Count

		/// <summary>
		/// Returns the number of elements contained in the collection.
		/// </summary>
		public override int Count
		{
			get
			{
				this.VerifyCollectionIsUpToDate();
				// Each read rebuilds the subset if the main collection's version has changed, so
				// the subset follows adds, removals and date changes.
				return base.Count;
			}
		}
		#endregion //Count

		#region Public Methods

		private void VerifyCollectionIsUpToDate()
		{
			// if the version has changed in the appointments collection then clear and re-populate this collection
			if (this.appointmentsCollectionVersion != this.owningCalendarInfo.Appointments.Version)
			{
				this.InternalClear();
                
				AppointmentEnumerator enumAppts = this.owningCalendarInfo.Appointments.GetEnumerator();

				try
				{
					while(enumAppts.MoveNext())
					{
						Appointment appt = enumAppts.Current;
						
						// Leaves out appointments that end exactly at midnight at the start of the
						// range and have nonzero length, such as one ending at 00:00 on the first
						// day. Zero-length ones at that instant are still checked.
						bool eitherAppts = ((appt.EndDateTime == subsetStartDate.Date)&&(appt.StartDateTime != appt.EndDateTime));

						if(!eitherAppts)
						{
							bool containedAppts = (appt.StartDateTime >= this.subsetStartDate && appt.StartDateTime <= this.subsetEndDate);

							bool spanningAppts = ((appt.StartDateTime < this.subsetStartDate && appt.EndDateTime > this.subsetEndDate));

							bool endDateAppts = (appt.EndDateTime >= this.subsetStartDate  && appt.EndDateTime <= this.subsetEndDate);

							// Included if it starts in the range, ends in the range, or covers the
							// whole range; the bounds are inclusive at both ends.
							if(containedAppts || spanningAppts || endDateAppts)
								this.InternalAdd( appt );
						}
					}
				}
				finally
				{
					if ( enumAppts is IDisposable )
						( (IDisposable)enumAppts ).Dispose( );
				}

				// The version is saved after the rebuild, so an exception during the rebuild
				// forces another rebuild on the next read.
				this.appointmentsCollectionVersion = this.owningCalendarInfo.Appointments.Version;
			}

		}
        
		/// <summary>
		/// Removes the Appointment at the specified index.
		/// </summary>
		/// <param name="index">The specified index of the Appointment in the collection.</param>
		public void RemoveAt( int index ) 
		{
			this.VerifyCollectionIsUpToDate();

			// Remove the appointment from the calendar's Appointments collection
			//
			Appointment appt = (Appointment)this.GetItem(index);
			// Goes through the main collection, so a cancelled remove there still removes the
			// appointment from this subset until the next rebuild.
			this.owningCalendarInfo.Appointments.Remove( appt );

			// Remove the object from the internal list
			this.InternalRemove(index);
		}
        
		/// <summary>
		/// Removes the specified Appointment from the collection.
		/// </summary>
		/// <param name="value">The Appointment that should be removed from the collection.</param>
		/// 
		public void Remove( Appointment value ) 
		{
			this.VerifyCollectionIsUpToDate();
            
			// Remove the appointment from the calendar's Appointments collection
			//
			this.owningCalendarInfo.Appointments.Remove( value );

			// Remove the object from the internal list
			//
			base.InternalRemove( value );
		}
        
		///<summary>
		/// Retrieves the Appointment at the specified index
		///</summary>
		///
		public Appointment this[int index] 
		{
			get
			{
				this.VerifyCollectionIsUpToDate();

				return (Appointment)this.GetItem(index);
			}
		}


		#endregion

		#region Protected Properties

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

		#endregion // Protected Properties

		#region CalendarInfo

		/// <summary>
		/// Returns the UltraCalendarInfo object this Appointment collection corresponds to.		
		/// </summary>
		[
			Browsable( false ),
			EditorBrowsable( EditorBrowsableState.Advanced ),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public UltraCalendarInfo CalendarInfo
		{
			get
			{
				return this.owningCalendarInfo;
			}
		}

		#endregion //CalendarInfo

		#region Public Methods

		/// <summary>
		///  Removes all the Appointments
		/// </summary>
		public void Clear( )
		{
			this.VerifyCollectionIsUpToDate();

			// delete all the appts from the Appointments Collection of the CalendarInfo
			for ( int i = this.Count - 1; i >= 0; i-- )
			{
				// Count shrinks as each removal changes the version and triggers a rebuild, so the
				// index runs from the end to leave earlier items in place.
				this.owningCalendarInfo.Appointments.Remove( this[i] );
			}

			this.InternalClear();
		}
	
		/// <summary>
		/// Returns an enumerator of the collection.
		/// </summary>
		public AppointmentSubsetEnumerator GetEnumerator()
		{
			this.VerifyCollectionIsUpToDate();
			return new AppointmentSubsetEnumerator(this);
		}
		
		#endregion

		#region Base Class Overrides

		/// <summary>
		/// This collection is read-only. Returns true. 
		/// </summary>
		/// 
		public override bool IsReadOnly 
		{
			get
			{
				// Reports read-only even though its Remove and Clear methods delete from the
				// calendar's appointments.
				return true;
			}
		}

		#endregion //Base Class Overrides
        
		#region Private/Internal Members

		int initialCapacity = 50;

		// The calendar who owns the appts.
		private UltraCalendarInfo owningCalendarInfo = null;

		// counter used to keep track of changes in the appointments collection
		// for this specific day
		private int appointmentsCollectionVersion;

		private DateTime subsetStartDate;
		private DateTime subsetEndDate;
		#endregion //Private/Internal Members

		#region ICollection

		/// <summary>Copies the entire <see cref="CollectionBase"/> to a one-dimensional Array, starting at the specified index of the target array. </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements copied from a <see cref="CollectionBase"/>. The Array must have zero-based indexing.</param>
		/// <param name="index"> The zero-based index in dest at which copying begins.</param>
		public override void CopyTo( Array array, int index ) 
		{
			this.VerifyCollectionIsUpToDate();
			base.CopyTo( array, index );
		}

		/// <summary>Copies the entire collection to an array of Appointments, starting at the specified index of the target array.</summary>
		/// <param name="array">The array of Appointments that is the destination of the copied elements.</param>
		/// <param name="index"> The zero-based index in dest at which copying begins.</param>
		public void CopyTo( Appointment[] array, int index )
		{
			this.CopyTo( (Array)array, index );
		}
        
		#endregion //ICollection

		#region Public Override Methods

		/// <summary>
		/// Creates an array of Appointments that contains all the Appointments of 
		/// the collection. This is used by the all property.
		/// </summary>
		/// <returns>An array of Appointment objects.</returns>

		override protected Object[] CreateArray()
		{
			return new Appointment[this.Count];
		}
        

		/// <summary>
		/// Array of Appointments which contains all the Appointments of the collection.
		/// </summary>
		/// <returns>An array of Appointment objects.</returns>
		override public Object[] All
		{
			get
			{
				this.VerifyCollectionIsUpToDate();
				return base.All;
			}
			set
			{
				throw new System.NotSupportedException();
			}

		}
		
		/// <summary>Searches for the specified Object and returns the zero-based index of the first occurrence within the entire <see cref="CollectionBase"/>.</summary>
		/// <param name="obj">Object to locate in the <see cref="CollectionBase"/>. </param>
		/// <returns> The zero-based index of the first occurrence of <i>obj</i> within the <see cref="CollectionBase"/>, if found; otherwise, -1.</returns>
		public override int IndexOf( Object obj ) 
		{
			this.VerifyCollectionIsUpToDate();
			return this.List.IndexOf(obj);
		}
		#endregion
	}
}
