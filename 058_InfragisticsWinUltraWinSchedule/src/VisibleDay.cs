using System;
using System.ComponentModel;
using System.Collections;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win.UltraWinSchedule.WeekView;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// An object that represents the a Day in Calendar window
	/// </summary>
	public class VisibleDay : SubObjectBase, ISelectableItem
	{
		#region [Private Data Members]

		private UltraDayView dayView;

		// date represented by the day
		private DateTime date;

		#endregion //[Private Data Memebers]

		#region [Constructor(s) / Deserialize]
		internal VisibleDay( UltraDayView dayView, DateTime date )
		{
			this.dayView = dayView;
			this.date = date;
		}
		#endregion //[Constructor(s) / Deserialize]

		#region [Methods]
		/// <summary>
		/// Gets the appointments for a particular TimeSlot.
		/// </summary>
		/// <param name="timeSlot">Time sot to get the appointments for.</param>
		/// <returns>Returns the appointments for this TimeSlot.</returns>
		public AppointmentsSubsetCollection GetAppointments( TimeSlot timeSlot )
		{
			return this.GetAppointments(timeSlot.StartTime, timeSlot.EndTime);
		}

		/// <summary>
		/// Gets the appointments for a particular time range.
		/// </summary>
		/// <param name="startTime">Start time of the appointment range</param>
		/// <param name="endTime">End time of the appointment range. Inclusive.</param>
		/// <returns>Appointments in the given range.</returns>
		public AppointmentsSubsetCollection GetAppointments( DateTime startTime, DateTime endTime )
		{
			// the time for the VisibleDay may be different from the
			// time for the TimeSlot due to date rounding
			DateTime start;
			DateTime end;
			// Start and end are swapped when given in reverse order, so the range passed on always
			// runs forward.
			if ( startTime <= endTime )
			{
				// Only the hour and minute of the arguments are used, placed on this day's date
				// with seconds dropped; a slot ending at 10:30 on another date still maps to 10:30
				// on this day.
				start = new DateTime( date.Year, date.Month, date.Day, startTime.Hour, startTime.Minute, 0 );
				end   = new DateTime( date.Year, date.Month, date.Day,   endTime.Hour,   endTime.Minute, 0 );
			}
			else
			{
				start = new DateTime( date.Year, date.Month, date.Day, endTime.Hour, endTime.Minute, 0 );
				end   = new DateTime( date.Year, date.Month, date.Day, startTime.Hour, startTime.Minute, 0 );
			}

			return new AppointmentsSubsetCollection( this.dayView.CalendarInfo, start, end, false );
		}

		#endregion //[Methods]

		#region [Properties]
		/// <summary>
		/// Returns the owning control for the object. Used internally by the framework.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraDayView Control
		{
			get { return this.dayView; }
		}

		/// <summary>
		/// Returns the <see cref="Day"/> this VisibleDay represents.
		/// </summary>
		[LocalizedDescription("LD_VisibleDay_P_Day")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Day Day
		{
			// The Day is looked up each time from the calendar info using the stored date, not
			// cached.
			get { return this.Control.CalendarInfo.GetDay( this.date, true ); }
		}

		/// <summary>
		/// Returns the <see cref="Date"/> this VisibleDay represents.
		/// </summary>
		[LocalizedDescription("LD_VisibleDay_P_Date")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime Date
		{ 
			get { return this.date; }
		}

		#endregion

		#region ISelectableItem Members

		bool ISelectableItem.IsSelectable
		{
			get 
			{
				return true;
			}
		}

		bool ISelectableItem.IsTabStop
		{
			get
			{
				return true;
			}
		}

		bool ISelectableItem.IsDraggable
		{
			get
			{
				return false;
			}
		}
		bool ISelectableItem.IsSelected
		{
			get
			{
				// Selection is decided by the owning control's selected days, looked up by date,
				// not by a flag on this object.
				return this.Control.SelectedVisibleDays.Exists( this.Date );
			}
		}

		#endregion
	}

	/// <summary>
	/// Represents a collection of visible days in a UltraDayView.
	/// </summary>
	public class VisibleDaysCollection : SubObjectsCollectionBase
	{
		/// <summary>
		/// Upper limit on how many days the collection can hold; Add throws once it is reached.
		/// </summary>
		internal static readonly int MAX_VISIBLE_DAYS = 14;

		#region [Private Data Members]
		private UltraDayView dayView;
	
		// Initial capacity of the list. We are expecting a
		// light use of this list
		private int initialCapacity = 5;

		#endregion [Private Data Members]

		#region [Constructor(s)]
	
		internal VisibleDaysCollection( UltraDayView dayView ) 
		{
			this.dayView = dayView;
		}
		#endregion [Constructor(s)]

		#region [Methods]

		/// <summary>
		/// Gets the items at the specified index.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public VisibleDay this[int index]
		{
			get 
			{  
				return (VisibleDay)(base.GetItem(index)); 
			}
		} 
	
		#endregion [Methods]

		#region [Properties]
	
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool IsReadOnly
		{
			get { return true; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public UltraDayView DayView
		{
			get { return this.dayView; }
		}

		internal VisibleDay Add( Day day )
		{
			return this.Add( day.Date );
		}

		internal void Add( DateTime startDate, DateTime endDate )
		{
			// We need to go through all the dates in between and add a
			// visible day for each date.
			//
			DateTime tmp = startDate;
			// The end date is exclusive: start the 1st and end the 8th add seven days, and an end
			// not after the start adds nothing.
			while ( tmp < endDate )
			{
				this.Add( tmp );
				tmp = tmp.AddDays( 1 );
			}
		}

		/// <summary>
		/// Initializes a new instance of the VisibleDay class.
		/// </summary>
		/// <param name="date">Date to represent by the visible day.</param>
		internal VisibleDay Add( DateTime date )
		{
			VisibleDay visibleDay = new VisibleDay( this.dayView, date);
			this.Add( visibleDay );
			return visibleDay;
		}

		internal void Add( VisibleDay visibleDay )
		{
			// Both the size limit and duplicate dates raise InvalidOperationException before the
			// day is added, so a rejected day is never attached to the handler.
			if ( base.Count >= MAX_VISIBLE_DAYS )
			{
				string error = SR.GetString( "LER_Exception_374", MAX_VISIBLE_DAYS.ToString( ) );
				throw new InvalidOperationException( error );
			}

			// Throw an exception when adding a duplicate date into the collection.
			//
			if ( this.Exists( visibleDay.Date ) )
			{
				string error = SR.GetString( "LER_Exception_375", visibleDay.Date.ToShortDateString( ) );
				throw new InvalidOperationException( error );
			}					

			// The collection listens for changes on each day so they can be passed on; Clear and
			// Remove detach this handler again.
			visibleDay.SubObjectPropChanged += new PropChangeEventHandler( this.SubObjectPropChangeHandler );

			// Now call the base class's method which actually adds the day to the collection			
			base.InternalAdd( visibleDay );

			base.NotifyPropChange( PropertyIds.VisibleDays );
		}

		/// <summary>
		/// Removes all the visible days from the collection.
		/// </summary>
		internal void Clear()
		{
			for (int i = 0; i < this.Count; i++)
			{
				this[i].SubObjectPropChanged -= new PropChangeEventHandler( this.SubObjectPropChangeHandler );
			}
			
			// The days are unhooked before clearing; unlike Remove, Clear does not dispose them.
			base.InternalClear();
		
			base.NotifyPropChange( PropertyIds.VisibleDays );
		}

		/// <summary>
		/// Removes the visible day at the specified index. 
		/// </summary>
		/// <param name="index">The index of the visible day to remove.</param>
		internal void RemoveAt( int index )
		{
			VisibleDay visibleDay = this[index];
			this.Remove( visibleDay );
		}

		internal void Remove(VisibleDay value)
		{
			if ( null == value )
				return;

			// detach from the subobject prop change handler
			value.SubObjectPropChanged -= new PropChangeEventHandler( this.SubObjectPropChangeHandler );

			base.InternalRemove( value );

			// dispose of the subobject since it is no longer valid in this object heirarchy
			value.Dispose( );

			// notify our interested parties that our prop changed
			base.NotifyPropChange( PropertyIds.VisibleDays, null );
		}

		internal int GetIndexOf(VisibleDay visibleDay)
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				if ( this[i].Equals( visibleDay ) )
				{
					return i;
				}
			}
			return -1;
		}

		#endregion [Methods]

		#region [Properties]

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal VisibleDay FirstVisibleDay
		{
			get
			{
				// Throws when the collection is empty; callers must ensure at least one day is
				// present.
				return this[0];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal VisibleDay LastVisibleDay
		{
			get
			{
				return this[ this.Count - 1 ];
			}
		} 

		/// <summary>
		/// Gets the VisibleDay represented by the specified date.
		/// </summary>
		public VisibleDay this[ DateTime date ]
		{
			get
			{
				for ( int i = 0; i < this.Count; i++ )
				{
					// Matching uses full DateTime equality, so a date with a time part will not
					// match a midnight entry.
					if ( this[i].Date == date )
						return this[i];
				}

				return null;
			}
		}

		#endregion // Properties

		#region [Public Methods]

		/// <summary>
		/// Returns true if a date exists.
		/// </summary>
		/// <param name="date">Date to check for existance.</param>
		/// <returns>True of the date exists in the collection.</returns>
		public bool Exists( DateTime date )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				if ( this[i].Date == date )
					return true;
			}

			return false;
		}
	
		/// <summary>
		/// Returns an enumerator to enumerate the visible days.
		/// </summary>
		/// <returns>An enumerator to enumerate the visible days.</returns>
		public new VisibleDayEnumerator GetEnumerator()
		{
			return new VisibleDayEnumerator( this );
		}
		
		/// <summary>
		/// Copies the array of items to the specified array at the given index.
		/// </summary>
		/// <param name="array">The array being copied to.</param>
		/// <param name="index">The index into the array being copied to.</param>
		public void CopyTo( VisibleDay[] array, int index ) 
		{
			base.CopyTo( array, index );
		}
		#endregion //[Public Methods] 

		
	}

	#region [Enumerations]

	/// <summary>
	/// A class to enumerate the visible days.
	/// </summary>
	public class VisibleDayEnumerator : DisposableObjectEnumeratorBase 
	{
		internal VisibleDayEnumerator( VisibleDaysCollection VisibleDays ) : base( VisibleDays ) {}

		/// <summary>
		/// Gets that item currently being enumerated.
		/// </summary>
		public VisibleDay Current { get { return (VisibleDay)((System.Collections.IEnumerator)this).Current; } }
	}

	#endregion [Enumerations]
}
