using System;
using System.Runtime.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary> Class for DaysOfMonthLookCollection. </summary>
	[System.Serializable]
	public class DaysOfMonthLookCollection : UltraScheduleLookArray, ISerializable
	{

		private const int numberOfDays = 31;

		internal DaysOfMonthLookCollection( UltraCalendarLook owningCalendarLook ) : base ( owningCalendarLook, DaysOfMonthLookCollection.numberOfDays )
		{
			// Uses 1-based day numbers, like DaysOfMonthCollection, so index 1 is the first day.
			this.ArrayBase = 1;
		}

		#region Serialization

		#region Constructors

		/// <summary>
		/// Constructor used in de-serialization.
		/// </summary>
		/// <param name="info">The object containing the serialized data.</param>
		/// <param name="context">The source and destination of the object being de-serialized.</param>
		protected DaysOfMonthLookCollection( SerializationInfo info, StreamingContext context ) : base(info,context)
		{
		}

		#endregion

		#endregion

		#region Public Properties

		#region Indexer
		/// <summary>
		///  Indexer. (read-only)
		/// </summary>
		public DayLook this[ int index ] { get { return (DayLook)this.GetItem( index, true ); } }
		#endregion

		#endregion Public Properties 

		/// <summary>
		/// With createIfNull false this can return null for a day that has no look yet, which
		/// avoids creating empty looks just to read them.
		/// </summary>
		internal DayLook GetDayLook( int index, bool createIfNull )
		{
			return (DayLook)this.GetItem( index, createIfNull );
		}


		#region Base Class Overrides

		protected override SubObjectBase CreateSubObject( int index ) 
		{
			return new DayLook( this.CalendarLook, index );
		}

		protected override void InitializeSubObject( SubObjectBase subObject, UltraCalendarLook owningCalendarLook ) 
		{
			DayLook day = subObject as DayLook;
			if ( day != null )
				day.InitCalendarLook(owningCalendarLook);
		}

		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChange ) 
		{
			this.NotifyPropChange( PropertyIds.DayLook, propChange );
		}

		protected override void ArrayChanged()
		{
			this.NotifyPropChange( PropertyIds.DayLook );
		}

		/// <summary>
		/// The day number places the look in its slot; it must match the 1-based base.
		/// </summary>
		protected override int GetSubObjectPosition( SubObjectBase subObject ) 
		{
			DayLook Day = subObject as DayLook;
			return Day.DayNumber;
		}

		#region Enumerator
		/// <summary>
		/// Returns an enumerator to use to iterate through the collection.
		/// </summary>
		public DayLookEnumerator GetEnumerator()
		{
			return new DayLookEnumerator( this );
		}

		#endregion Enumerator

		#region ShouldSerializeSubObject
		protected override bool ShouldSerializeSubObject( SubObjectBase subObject ) 
		{
			if ( subObject == null )
				return false;

			return ((DayLook)subObject).ShouldSerialize();
		}
		#endregion ShouldSerializeSubObject

		#region ResetSubItem
		protected override void ResetSubItem( SubObjectBase subObject )
		{
			DayLook Day = subObject as DayLook;
			if ( Day != null )
			{
				Day.Reset();
			}
		}
		#endregion ResetSubItem

		#region CopyTo
		/// <summary>
		/// Copies the elements of the collection to the specified one-dimensional array, starting at the specified destination array index.
		/// </summary>
		/// <param name="array">The array to which to copy the elements.</param>
		/// <param name="index">The index to start copying to.</param>
		public void CopyTo( DayLook[] array, int index )
		{
			base.CopyTo( array, index );
		}
		#endregion CopyTo

		#endregion Base Class Overrides
	}

	#region DayOfMonthLookEnumerator

	/// <summary>
	/// Typesafe enumerator for collections of <see cref="DayLook"/> objects.
	/// </summary>
	public class DayLookEnumerator : DisposableObjectEnumeratorBase
	{

		/// <summary>
		/// One enumerator type serves both the month and the year look collections, because both
		/// hold DayLook items.
		/// </summary>
		internal DayLookEnumerator( DaysOfMonthLookCollection daysOfMonth ) : base( daysOfMonth ) {  }

		internal DayLookEnumerator( DaysOfYearLookCollection daysOfYear ) : base( daysOfYear ) {  }

		#region Current


		/// <summary>
		/// Gets the current <see cref="DayLook"/> in the collection.
		/// </summary>
		public DayLook Current { get { return (DayLook)((System.Collections.IEnumerator)this).Current; } }

		#endregion //Current
	}

	#endregion //DayOfMonthEnumerator
}
