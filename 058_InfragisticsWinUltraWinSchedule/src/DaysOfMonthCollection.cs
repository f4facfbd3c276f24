using System;
using System.Runtime.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary> Class for DayOfMonthCollection. </summary>
	[ Serializable() ]
	public class DaysOfMonthCollection : UltraScheduleInfoArray, ISerializable
	{
		private const int NumberOfDays = 31;

		internal DaysOfMonthCollection( UltraCalendarInfo owningCalendarInfo ) : base ( owningCalendarInfo, DaysOfMonthCollection.NumberOfDays )
		{
			// Day numbers are 1-based, so index 1 is the first of the month and 31 the last.
			this.ArrayBase = 1;
		}

		#region Serialization

		#region Constructors

		/// <summary>
		/// Constructor used in de-serialization.
		/// </summary>
		/// <param name="info">The object containing the serialized data.</param>
		/// <param name="context">The source and destination of the object being de-serialized.</param>
		/// 
		protected DaysOfMonthCollection( SerializationInfo info, StreamingContext context ) : base(info,context)
		{
		}

		#endregion

		#endregion

		#region Public Properties

		#region Indexer
		/// <summary>
		///  Indexer. (read-only)
		/// </summary>
		public DayOfMonth this[ int index ] { get { return (DayOfMonth)this.GetItem( index, true ); } }
		#endregion

		#endregion

		#region Base Class Overrides

		protected override SubObjectBase CreateSubObject( int index ) 
		{
			// Items are created on demand when the indexer asks with create set to true, keyed by
			// day number.
			return new DayOfMonth( this.CalendarInfo, index );
		}

		protected override void InitializeSubObject( SubObjectBase subObject, UltraCalendarInfo owningCalendarInfo ) 
		{
			DayOfMonth day = subObject as DayOfMonth;
			if ( day != null )
				day.InitCalendarInfo(owningCalendarInfo);
		}

		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChange ) 
		{
			this.NotifyPropChange( PropertyIds.DayOfMonth, propChange );
		}

		protected override void ArrayChanged()
		{
			this.NotifyPropChange( PropertyIds.DayOfMonth );
		}

		/// <summary>
		/// The position is the day number, so it has to stay consistent with the 1-based ArrayBase.
		/// </summary>
		protected override int GetSubObjectPosition( SubObjectBase subObject ) 
		{
			DayOfMonth day = subObject as DayOfMonth;
			return day.DayNumber;
		}

		#region Enumerator
		/// <summary>
		/// Returns an enumerator to use to iterate through the collection.
		/// </summary>
		public DayOfMonthEnumerator GetEnumerator()
		{
			return new DayOfMonthEnumerator( this );
		}

		#endregion Enumerator

		#region ShouldSerializeSubObject
		/// <summary>
		/// A slot that was never created holds null and is not saved.
		/// </summary>
		protected override bool ShouldSerializeSubObject( SubObjectBase subObject ) 
		{
			if ( subObject == null )
				return false;

			return ((DayOfMonth)subObject).ShouldSerialize();
		}
		#endregion ShouldSerializeSubObject

		#region ResetSubItem
		protected override void ResetSubItem( SubObjectBase subObject )
		{
			DayOfMonth day = subObject as DayOfMonth;
			if ( day != null )
			{
				day.Reset();
			}
		}
		#endregion ResetSubItem

		#region CopyTo
		/// <summary>
		/// Copies the elements of the collection to the specified one-dimensional array, starting at the specified destination array index.
		/// </summary>
		/// <param name="array">The array to which to copy the elements.</param>
		/// <param name="index">The index to start copying to.</param>
		public void CopyTo( DayOfMonth[] array, int index )
		{
			base.CopyTo( array, index );
		}
		#endregion CopyTo

		#endregion Base Class Overrides
	}

	#region DayOfMonthEnumerator

	/// <summary>
	/// Typesafe enumerator for the <see cref="DaysOfMonthCollection"/> collection.
	/// </summary>
	public class DayOfMonthEnumerator : DisposableObjectEnumeratorBase
	{
		internal DayOfMonthEnumerator( DaysOfMonthCollection days ) : base( days ) {  }

		#region Current


		/// <summary>
		/// Gets the current <see cref="DayOfMonth"/> in the collection.
		/// </summary>
		public DayOfMonth Current { get { return (DayOfMonth)((System.Collections.IEnumerator)this).Current; } }

		#endregion //Current
	}

	#endregion //DayOfMonthEnumerator
}
