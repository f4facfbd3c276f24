using System;
using System.Runtime.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary> Class for DayOfWeekLookCollection. </summary>
	[System.Serializable]
	public class DaysOfWeekLookCollection : UltraScheduleLookArray, ISerializable
	{

		private const int numberOfDays = 7;

		internal DaysOfWeekLookCollection( UltraCalendarLook owningCalendarLook ) : base ( owningCalendarLook, DaysOfWeekLookCollection.numberOfDays )
		{
			// Zero-based so that DayOfWeekEnum values index directly, matching
			// DaysOfWeekCollection.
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
		protected DaysOfWeekLookCollection( SerializationInfo info, StreamingContext context ) : base(info,context)
		{
		}

		#endregion

		#endregion

		#region Public Properties

		#region Indexer

		/// <summary>
		///  Indexer. (read-only)
		/// </summary>
		public DayOfWeekLook this[ DayOfWeekEnum DayOfWeek ] { get { return (DayOfWeekLook)this.GetItem( (int)DayOfWeek, true ); } }

		#endregion

		#endregion

		#region Base Class Overrides

		protected override SubObjectBase CreateSubObject( int index ) 
		{
			// Passing the owning look lets new weekday looks bind their appearances to it at once.
			return new DayOfWeekLook( this.CalendarLook, (DayOfWeekEnum)index );
		}

		protected override void InitializeSubObject( SubObjectBase subObject, UltraCalendarLook owningCalendarLook ) 
		{
			DayOfWeekLook day = subObject as DayOfWeekLook;
			if ( day != null )
				day.InitCalendarLook(owningCalendarLook);
		}

		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChange ) 
		{
			this.NotifyPropChange( PropertyIds.DayOfWeekLook, propChange );
		}

		protected override void ArrayChanged()
		{
			this.NotifyPropChange( PropertyIds.DayOfWeekLook );
		}

		protected override int GetSubObjectPosition( SubObjectBase subObject ) 
		{
			DayOfWeekLook DayOfWeek = subObject as DayOfWeekLook;
			// The position is the weekday number, 0 to 6, matching the zero base.
			return (int)DayOfWeek.DayOfWeek;
		}

		#region Enumerator
		/// <summary>
		/// Returns an enumerator to use to iterate through the collection.
		/// </summary>
		public DayofWeekLookEnumerator GetEnumerator()
		{
			return new DayofWeekLookEnumerator( this );
		}

		#endregion Enumerator

		#region ShouldSerializeSubObject
		protected override bool ShouldSerializeSubObject( SubObjectBase subObject ) 
		{
			if ( subObject == null )
				return false;

			return ((DayOfWeekLook)subObject).ShouldSerialize();
		}
		#endregion ShouldSerializeSubObject

		#region ResetSubItem
		protected override void ResetSubItem( SubObjectBase subObject )
		{
			DayOfWeekLook DayOfWeek = subObject as DayOfWeekLook;
			if ( DayOfWeek != null )
			{
				DayOfWeek.Reset();
			}
		}
		#endregion ResetSubItem

		#region CopyTo
		/// <summary>
		/// Copies the elements of the collection to the specified one-dimensional array, starting at the specified destination array index.
		/// </summary>
		/// <param name="array">The array to which to copy the elements.</param>
		/// <param name="index">The index to start copying to.</param>
		public void CopyTo( DayOfWeekLook[] array, int index )
		{
			base.CopyTo( array, index );
		}
		#endregion CopyTo

		#endregion Base Class Overrides
	}

	#region DayofWeekLookEnumerator

	/// <summary>
	/// Typesafe enumerator for the <see cref="DaysOfWeekLookCollection"/> collection.
	/// </summary>
	public class DayofWeekLookEnumerator : DisposableObjectEnumeratorBase
	{
		internal DayofWeekLookEnumerator( DaysOfWeekLookCollection days) : base( days ) {  }

		#region Current


		/// <summary>
		/// Gets the current <see cref="DayOfWeekLook"/> in the collection.
		/// </summary>
		public DayOfWeekLook Current { get { return (DayOfWeekLook)((System.Collections.IEnumerator)this).Current; } }

		#endregion //Current
	}

	#endregion //DayofWeekLookEnumerator
}
