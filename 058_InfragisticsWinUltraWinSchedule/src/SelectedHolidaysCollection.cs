using System;
using System.ComponentModel;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Provides access to the holidays that are currently selected.
	/// </summary>
	public class SelectedHolidaysCollection : SubObjectsCollectionBase
	{
		#region Private Vars

        /// <summary>
        /// Never null in practice: Add, Clear and Remove dereference it as soon as the instance is
        /// not a clone.
        /// </summary>
        private UltraCalendarInfo owningCalendarInfo;
		private const int initialCapacity = 30;
		private SubObjectDisposedEventHandler subObjectDisposedEventHandler;
        /// <summary>
        /// A clone is the scratch copy handed to BeforeSelectedHolidaysChange listeners. Its Add,
        /// Clear and Remove change it directly and raise no events.
        /// </summary>
        private bool isClone = false;

        // Keep track of how many times the collection has changed
        private int collectionVersion = 1;
		#endregion // Private Vars

		#region Constructor

        internal SelectedHolidaysCollection( UltraCalendarInfo owningCalendarInfo )
		{
            this.owningCalendarInfo = owningCalendarInfo;
		}

		#endregion // Constructor

        #region Clone

        /// <summary>
        /// Builds the scratch copy that listeners see and may edit. Items go through
        /// internalAddHelper, so the copy stays ordered by StartDate and drops invisible or
        /// disposed holidays. Each copied holiday gets handlers subscribed for the copy, so the
        /// copy must be cleared afterwards to detach them.
        /// </summary>
        private SelectedHolidaysCollection Clone()
        {
            // Create a copy of this collection
            SelectedHolidaysCollection collection = new SelectedHolidaysCollection( this.owningCalendarInfo );
            collection.isClone = true;

            // Copy over the items
            //
            using ( HolidayEnumerator e = this.GetEnumerator() )
            {
                while ( e.MoveNext() )
                {
                    Holiday holiday = e.Current;
                    collection.internalAddHelper( holiday );
                }
            }

            return collection;
        }

        #endregion // Clone

        #region Base Class Overrides

        /// <summary>
        /// Called after a sub object's property has been changed
        /// </summary>
        /// <param name="propChangeInfo">The PropChangeInfo related to the property change</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
        {
            // If the notifier is a holiday, check the holiday's visibility
            //
            if (propChangeInfo.Source is Holiday)
            {
                // A holiday that becomes invisible can no longer stay selected, so it is dropped
                // and unhooked. Making it visible again does not reselect it.
                if (propChangeInfo.PropId is PropertyIds && (PropertyIds)(propChangeInfo.PropId) == PropertyIds.Visible)
                {
                    Holiday holiday = propChangeInfo.Source as Holiday;

                    if (holiday != null && holiday.Visible == false)
                        this.internalRemoveHelper(holiday);

                    return;
                }
                else if (propChangeInfo.PropId is PropertyIds && (PropertyIds)(propChangeInfo.PropId) == PropertyIds.StartDate)
                {
                    // check to see if the holiday's start date has changed. If so move the position of the holiday in the collection
                    Holiday holiday = propChangeInfo.Source as Holiday;
                    // Remove and reinsert so that the StartDate order still holds. A holiday not
                    // in this collection is ignored.
                    if (holiday != null)
                    {
                        if (this.Contains(holiday) == false)
                            return;

                        this.InternalRemove(holiday);
                        this.PositionItem(holiday);
                    }
                }
            }
        }

        /// <summary>
        /// Called when an item is disposed
        /// </summary>
        /// <param name="notifier">Contains item being removed</param>
        protected void OnSubObjectDisposedChanged( SubObjectBase notifier )
        {
            // The cast assumes only Holiday instances subscribe this handler, which holds because
            // only internalAddHelper and CopyFromClone attach it.
            this.internalRemoveHelper( (Holiday)notifier );
        }

        /// <summary>
        /// Created once and cached so the same delegate instance is used for += and -=. A new
        /// delegate each time would still unsubscribe by equality, but caching avoids the extra
        /// allocations.
        /// </summary>
        private SubObjectDisposedEventHandler SubObjectDisposedEventHandler 
        { 
            get 
            {
                if ( this.subObjectDisposedEventHandler == null )
                    this.subObjectDisposedEventHandler = new SubObjectDisposedEventHandler( OnSubObjectDisposedChanged );

                return this.subObjectDisposedEventHandler;
            } 
        }

        /// <summary>
        /// Goes up by one on every public change, including changes a listener makes to a clone.
        /// </summary>
        internal int Version { get { return this.collectionVersion; } }

        #endregion // Base Class Overrides

        #region Private|Internal Methods

        /// <summary>
        /// Add, Clear and Remove compare this counter before and after the Before event to tell
        /// whether a listener changed the scratch copy.
        /// </summary>
        private void CollectionChanged()
        {
            this.collectionVersion++;
        }
        
        private void internalRemoveHelper( Holiday holiday )
        {
            if ( holiday == null )
                return;

            // Handlers are detached even when the holiday is not in the list. Removing a handler
            // that was never added is harmless.
            holiday.SubObjectDisposed -= this.SubObjectDisposedEventHandler;
            holiday.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

            if ( this.Contains( holiday ) )
                this.InternalRemove( holiday);
        }

        private void internalAddHelper( Holiday holiday )
        {
            // Duplicates, null, invisible and disposed holidays are skipped without error. A
            // holiday that is both invisible and disposed would make the rejected item unreadable
            // by the caller.
            if ( holiday == null || this.Contains( holiday ) || !this.CanItemBeSelected( holiday ) )
                return;
            
            holiday.SubObjectDisposed += this.SubObjectDisposedEventHandler;
            holiday.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // Position item based on data
            this.PositionItem( holiday );
        }

        private void internalAddHelper( Holiday[] holidays )
        {
            if ( holidays == null )
                return;

            foreach ( Holiday item in holidays )
                this.internalAddHelper( item );
        }

        private void internalClearHelper()
        {
            using ( HolidayEnumerator e = this.GetEnumerator() )
            {
                while ( e.MoveNext() )
                {
                    Holiday item = e.Current;
                    item.SubObjectDisposed -= this.SubObjectDisposedEventHandler;
                    item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                }
            }

            this.InternalClear();
        }

        /// <summary>
        /// Disposed holidays must never be held, because the disposed handler would not fire again
        /// to remove them.
        /// </summary>
        private bool CanItemBeSelected( Holiday holiday )
        {
            // Don't allow invisible items to be selected and 
            // disposed items cannot exist with any helpers...be gone!!
            return holiday.Visible  && !holiday.Disposed;
        }

        /// <summary>
        /// Keeps the list sorted by StartDate. The new item goes before the first holiday with a
        /// later start, so equal dates keep their insertion order. Example: starts [1, 3, 3] with a
        /// new 3 inserts at index 3. This is a linear scan, O(n) per insert.
        /// </summary>
        private void PositionItem(Holiday holiday)
        {
            // Insert based on data
            //
            DateTime startDate = holiday.StartDate;

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].StartDate > startDate)
                {
                    this.InternalInsert(i, holiday);
                    return;
                }
            }

            // Add Helper method
            this.InternalAdd(holiday);
        }

        #endregion // Private|Internal Methods

        #region Public Methods

        /// <summary>
        /// Adds a single holiday to the collection.
        /// </summary>
        /// <param name="holiday">The holiday to add to the collection.</param>
        public void Add( Holiday holiday )
        {
            this.Add( new Holiday[] { holiday } );
        }

        /// <summary>
        /// Adds a series of holidays to the collection.
        /// </summary>
        /// <param name="holidays">An array of holidays to add to the collection.</param>
        public void Add( Holiday[] holidays )
        {
            // On a clone the change is applied straight away. Only the counter moves, so the outer
            // call can see that the listener edited the copy.
            if ( this.isClone )
            {
                this.internalAddHelper( holidays );
                this.CollectionChanged();
                return;
            }

			// Reentrancy is not allowed: changing the real selection while its Before event is
			// running would race with the scratch copy.
			if ( this.owningCalendarInfo.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedHolidaysChange ) )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_26") );

            // Copy the collection
            //
            SelectedHolidaysCollection testCollection = this.Clone();

            // Now update the holidays
            //
            testCollection.Add( holidays );

            // Taken after the requested change is applied to the copy. A later mismatch therefore
            // means only that a listener edited the copy.
            int version = testCollection.collectionVersion;

            BeforeSelectedHolidaysEventArgs e = new BeforeSelectedHolidaysEventArgs( testCollection );
            this.owningCalendarInfo.FireBeforeSelectedHolidaysChange( e );
            if ( e.Cancel )
            {
                testCollection.Clear();
                return;
            }

            // If the listener left the copy alone, the original request is applied. Otherwise the
            // real collection is made to match the copy by CopyFromClone.
            if ( testCollection.collectionVersion == version )
            {
                // Add the items
                this.internalAddHelper( holidays );
            }
            else
            {
                this.CopyFromClone( testCollection );
            }
              
            // Release the item in the calendars
            testCollection.Clear();

            this.CollectionChanged();
            this.NotifyPropChange( PropertyIds.Holiday );

            // Always true here, because clones returned earlier.
            if ( !this.isClone )
            {
                EventArgs afterArgs = new EventArgs();
                this.owningCalendarInfo.FireAfterSelectedHolidaysChange( afterArgs );
            }

        }

        /// <summary>
        /// Removes all holidays in the collection.
        /// </summary>
        public void Clear()
        {
            if ( this.isClone )
            {
                this.internalClearHelper();
                this.CollectionChanged();
                return;
            }

			if ( this.owningCalendarInfo.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedHolidaysChange ) )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_26") );

            // Copy the collection
            //
            SelectedHolidaysCollection testCollection = this.Clone();

            // Clear the collection
            //
            testCollection.Clear();

            int version = testCollection.collectionVersion;

            BeforeSelectedHolidaysEventArgs e = new BeforeSelectedHolidaysEventArgs( testCollection );
            this.owningCalendarInfo.FireBeforeSelectedHolidaysChange( e );
            if ( e.Cancel )
                return;

            // Same decision as in Add: an untouched copy means the plain clear, and an edited copy
            // is mirrored by CopyFromClone.
            if (testCollection.collectionVersion == version)
            {
                // Clear the collection
                this.internalClearHelper();
            }
            else
            {
                this.CopyFromClone( testCollection );
            }
              
            // Release the item in the calendars
            testCollection.Clear();

            this.CollectionChanged();
            this.NotifyPropChange( PropertyIds.Holiday );

            EventArgs afterArgs = new EventArgs();
            this.owningCalendarInfo.FireAfterSelectedHolidaysChange( afterArgs );
        }

        /// <summary>
        /// Returns a holiday at a particular index.
        /// </summary>
        /// <param name="index">The index of the holiday for which to return a reference.</param>
        public Holiday this[int index]
        {
            get
            {
                return (Holiday)this.GetItem(index);
            }
        }

        /// <summary>
        /// Returns a boolean value indicating if a particular reference to a holiday is in the collection.
        /// </summary>
        /// <param name="holiday">A holiday for which to check the existence of a reference.</param>
        public bool Exists( Holiday holiday )
        {
            return this.Contains( holiday as Holiday );
        }

        /// <summary>
        /// Removes a specific holiday from the collection.
        /// </summary>
        /// <param name="holiday">The holiday to remove from teh collection</param>
        public void Remove( Holiday holiday )
        {
            // Null is rejected before the clone check, so even scratch copies throw for it. Add,
            // by contrast, ignores null.
            if ( holiday == null )
                throw new ArgumentNullException();

            if ( this.isClone )
            {
                this.internalRemoveHelper( holiday );
                this.CollectionChanged();
                return;
            }

			if ( this.owningCalendarInfo.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedHolidaysChange ) )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_26") );

            // Copy the collection
            //
            SelectedHolidaysCollection testCollection = this.Clone();

            // Remove the item
            //
            testCollection.Remove( holiday );

            int version = testCollection.collectionVersion;

            BeforeSelectedHolidaysEventArgs e = new BeforeSelectedHolidaysEventArgs( testCollection );
            this.owningCalendarInfo.FireBeforeSelectedHolidaysChange( e );
            if ( e.Cancel )
            {
                testCollection.Clear();
                return;
            }

            // If the listener did not edit the copy, only the requested holiday is removed.
            // Otherwise the copy's contents replace this collection's.
            if ( testCollection.collectionVersion == version )
            {
                // Remove the item
                this.internalRemoveHelper( holiday );
            }
            else
            {
                this.CopyFromClone( testCollection );
            }

            // Release the item in the calendars
            testCollection.Clear();

            this.CollectionChanged();
            this.NotifyPropChange( PropertyIds.Holiday );

            if ( !this.isClone )
            {
                EventArgs afterArgs = new EventArgs();
                this.owningCalendarInfo.FireAfterSelectedHolidaysChange( afterArgs );
            }
        }

        /// <summary>
        /// Removes the holiday at the specified index.
        /// </summary>
        /// <param name="index">The index of the holiday to remove.</param>
        public void RemoveAt( int index )
        {
            // Goes through Remove, so listeners are notified and can cancel. An out-of-range index
            // fails in the indexer first.
            this.Remove( this[ index ] );
        }

        /// <summary>
        /// Makes this collection hold the same holidays as the clone without rebuilding it. It
        /// walks backwards so that removals do not shift indexes not yet visited.
        /// </summary>
        private void CopyFromClone( SelectedHolidaysCollection holidays )
        {
            if ( holidays == null )
                throw new ArgumentNullException();

            // Remove items in the current holiday collection not in the clone
            for ( int i = this.Count - 1; 0 <= i; i-- )
            {
                Holiday o = this[i];
                if ( !holidays.Contains( o ) )
                    this.internalRemoveHelper( o );
            }

            // Add items in the clone that are not in the current holiday collection
            using ( HolidayEnumerator clonedItems = holidays.GetEnumerator() )
            {
                while ( clonedItems.MoveNext() )
                {
                    Holiday o = clonedItems.Current;
                    if ( !this.Contains( o ) )
                    {
                        // InternalAdd appends and does not sort by StartDate, so items a listener
                        // added can land out of order. The visibility and disposal checks are also
                        // not applied here.
                        this.InternalAdd(o);

                        o.SubObjectDisposed += this.SubObjectDisposedEventHandler;
                        o.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }
                }
            }
        }

        #endregion // Public Methods

        #region Public Properties


		#region NotSupportedProperties

        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [ Browsable( false ) ]
        protected override int InitialCapacity { get { return initialCapacity; } }
        public override bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Returns an array referencing all the contents of the collection.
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

		#endregion // NotSupportedProperties

		#endregion // Public Properties

        #region GetEnumerator
        /// <summary>
        /// Returns a typed enumerator.
        /// </summary>
        public HolidayEnumerator GetEnumerator()
        {
            return new HolidayEnumerator( this );
        }
        #endregion // GetEnumerator

        #region CopyTo

        /// <summary>
        /// Copies the contents into a typed array.
        /// </summary>
        /// <param name="array">The destination array to copy to.</param>
        /// <param name="index">The index within the destinations array to begin copying into.</param>
        public void CopyTo( Holiday[] array, int index )
        {
            base.CopyTo( array, index );
        }
		#endregion CopyTo
    }
}
