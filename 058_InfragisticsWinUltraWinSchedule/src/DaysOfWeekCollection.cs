using System;
using System.Runtime.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary> Class for DayOfWeekInfoCollection. </summary>
	[ Serializable() ]
	public class DaysOfWeekCollection : UltraScheduleInfoArray, ISerializable
	{
		private const int NumberOfDays = 7;

		internal DaysOfWeekCollection( UltraCalendarInfo owningCalendarInfo ) : base ( owningCalendarInfo, DaysOfWeekCollection.NumberOfDays )
		{
			// Zero-based so that DayOfWeekEnum values, Sunday = 0 through Saturday = 6, index
			// directly.
			this.ArrayBase = 0;
		}

		#region Serialization

		#region Constructors

		/// <summary>
		/// Constructor used in de-serialization.
		/// </summary>
		/// <param name="info">The object containing the serialized data.</param>
		/// <param name="context">The source and destination of the object being de-serialized.</param>
		/// 
		protected DaysOfWeekCollection( SerializationInfo info, StreamingContext context ) : base(info,context)
		{
		}

		#endregion

		#endregion

		#region Public Properties

		#region Indexer

		/// <summary>
		///  Indexer. (read-only)
		/// </summary>
		public DayOfWeek this[ DayOfWeekEnum index ] { get { return (DayOfWeek)this.GetItem( (int)index, true ); } }

		/// <summary>
		///  Indexer. (read-only)
		/// </summary>
		public DayOfWeek this[ System.DayOfWeek index ] { get { return (DayOfWeek)this.GetItem( (int)index, true ); } }

		#endregion

		#endregion

		#region Base Class Overrides

		protected override SubObjectBase CreateSubObject( int index ) 
		{
			return new DayOfWeek( this.CalendarInfo, (DayOfWeekEnum)index );
		}

		protected override void InitializeSubObject( SubObjectBase subObject, UltraCalendarInfo owningCalendarInfo ) 
		{
			DayOfWeek day = subObject as DayOfWeek;
			if ( day != null )
				day.InitCalendarInfo(owningCalendarInfo);
		}

		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChange ) 
		{
			this.NotifyPropChange( PropertyIds.DayOfWeek, propChange );
		}

		protected override void ArrayChanged()
		{
			this.NotifyPropChange( PropertyIds.DayOfWeek );
		}

		protected override int GetSubObjectPosition( SubObjectBase subObject ) 
		{
			DayOfWeek day = subObject as DayOfWeek;
			return (int)day.DayOfTheWeek;
		}

		#region Enumerator
		/// <summary>
		/// Returns an enumerator to use to iterate through the collection.
		/// </summary>
		public DayOfWeekEnumerator GetEnumerator()
		{
			return new DayOfWeekEnumerator( this );
		}

		#endregion Enumerator

		#region ShouldSerializeSubObject
		protected override bool ShouldSerializeSubObject( SubObjectBase subObject ) 
		{
			if ( subObject == null )
				return false;

			return ((DayOfWeek)subObject).ShouldSerialize();
		}
		#endregion ShouldSerializeSubObject

		#region ResetSubItem
		protected override void ResetSubItem( SubObjectBase subObject )
		{
			DayOfWeek day = subObject as DayOfWeek;
			if ( day != null )
			{
				day.Reset();
			}
		}
		#endregion ResetSubItem

		#region GetFirstVisibleDay

		internal DayOfWeek GetFirstVisibleDay()
		{
			if ( this.CalendarInfo == null )
				return null;

			// Starts from the day before the first day of the week, because GetNextVisibleDay
			// begins after the given day. For example, a first day of Monday (1) gives (1 + 7 - 1)
			// % 7 = 0, Sunday, and the search then starts at Monday.
			int dayOfWeek = ( (int)this.CalendarInfo.FirstDayOfWeekResolved +  this.Count - 1 ) % this.Count;
			return this.GetNextVisibleDay( (DayOfWeekEnum)dayOfWeek );
		}

		internal DayOfWeek GetNextVisibleDay( DayOfWeekEnum dayOfTheWeek )
		{
			if ( this.CalendarInfo == null )
				return null;

			DayOfWeek nextDay = null;
			// Checks the seven days after the given one, wrapping around, so the given day itself
			// is checked last. Returns null when no day is visible.
			for ( int i = (int)dayOfTheWeek + 1; i < this.Count + (int)dayOfTheWeek + 1; i ++ )
			{
				nextDay = this[ (DayOfWeekEnum)( i % this.Count ) ];
				if ( nextDay.Visible )
					return nextDay;
			}
			return null;
		}

		internal DayOfWeek GetPreviousVisibleDay( DayOfWeekEnum dayOfTheWeek )
		{
			if ( this.CalendarInfo == null )
				return null;

			DayOfWeek previousDay = null;
			// Walks backward over the six days before the given one, wrapping around; the given
			// day itself is never returned. For example, for Sunday (0), i runs 6 down to 1, which
			// is Saturday to Monday.
			for ( int i = this.Count + (int)dayOfTheWeek - 1; i > (int)dayOfTheWeek; i -- )
			{
				previousDay = this[ (DayOfWeekEnum)( i % this.Count ) ];
				if ( previousDay.Visible )
					return previousDay;
			}
			return null;
		}

		#endregion //GetFirstVisibleDay

		#region CopyTo
		/// <summary>
		/// Copies the elements of the collection to the specified one-dimensional array, starting at the specified destination array index.
		/// </summary>
		/// <param name="array">The array to which to copy the elements.</param>
		/// <param name="index">The index to start copying to.</param>
		public void CopyTo( DayOfWeek[] array, int index )
		{
			base.CopyTo( array, index );
		}
		#endregion CopyTo

		#endregion Base Class Overrides
	}

	#region DayOfWeekEnumerator

	/// <summary>
	/// Typesafe enumerator for the <see cref="DaysOfWeekCollection"/> collection.
	/// </summary>
	public class DayOfWeekEnumerator : DisposableObjectEnumeratorBase
	{
		internal DayOfWeekEnumerator( DaysOfWeekCollection daysOfWeek ) : base( daysOfWeek ) {  }

		#region Current


		/// <summary>
		/// Gets the current <see cref="DayOfWeek"/> in the collection.
		/// </summary>
		public DayOfWeek Current { get { return (DayOfWeek)((System.Collections.IEnumerator)this).Current; } }

		#endregion //Current
	}

	#endregion //DayOfWeekEnumerator
}
