using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	#region Collection Class

	/// <summary>
	/// A collection of <see cref="Day"/> objects.
	/// </summary>
	public class DaysCollection : SubObjectsCollectionBase
	{
		private UltraCalendarInfo owningCalendarInfo;

		/// <summary>
		/// Only a capacity hint for the base storage; it does not limit how many days can be added.
		/// </summary>
		private const int initialCapacity = 50;
		
		internal DaysCollection( UltraCalendarInfo owningCalendarInfo )
		{
			this.owningCalendarInfo = owningCalendarInfo;
		}

		/// <summary>
		/// Internal only; callers outside the assembly cannot add, matching IsReadOnly.
		/// </summary>
		internal void Add( Day day )
		{
			base.InternalAdd( day );
		}

		#region Base Class Overrides

		#region InitialCapacity
		/// <summary>
		/// Returns the initial capacity of the collection. (read-only)
		/// </summary>
		[ Browsable(false) ]
		protected override int InitialCapacity { get { return DaysCollection.initialCapacity; } }
		#endregion InitialCapacity

		#region IsReadOnly
		/// <summary>
		/// Gets whether the collection is read-only (read-only).
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				// Reported read-only to outside callers even though the owner still fills it
				// through Add.
				return true;
			}
		}
		#endregion // IsReadOnly

		#endregion //Base Class Overrides		

		#region Indexer
		/// <summary>
		/// Gets an item from the collection (read-only).
		/// </summary>
		public Day this[ int index ] { get { return this.GetItem ( index ) as Day; } }
		#endregion // Indexer

		#region GetEnumerator

		/// <summary>
		/// Used for enumeration
		/// </summary>
		/// <returns></returns>
		public DayEnumerator GetEnumerator()
		{
			return new DayEnumerator( this );
		}
		#endregion // GetEnumerator

		#region CopyTo
		/// <summary>
		/// Copies the elements of the collection to the specified one-dimensional array, starting at the specified destination array index.
		/// </summary>
		/// <param name="array">The array to which to copy the elements.</param>
		/// <param name="index">The index to start copying to.</param>
		public void CopyTo( Day[] array, int index )
		{
			base.CopyTo( array, index );
		}
		#endregion CopyTo

	}
	#endregion //Collection Class

	#region Enumerator
	/// <summary>
	/// Typesafe enumerator for the <see cref="DaysCollection"/> collection.
	/// </summary>
	public class DayEnumerator : DisposableObjectEnumeratorBase
	{
		internal DayEnumerator( DaysCollection days ) : base( days ) {  }

		#region Current


		/// <summary>
		/// Gets the current <see cref="Day"/> in the collection.
		/// </summary>
		public Day Current { get { return (Day)((System.Collections.IEnumerator)this).Current; } }

		#endregion //Current
	}
	#endregion //Enumerator
}
