using System;
using System.ComponentModel;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
    /// <summary>
	/// Provides access to the notes that are currently selected.
	/// </summary>
	public class SelectedNotesCollection : SubObjectsCollectionBase
	{
		#region Private Vars

        private UltraCalendarInfo owningCalendarInfo;
		private const int initialCapacity = 30;
		private SubObjectDisposedEventHandler subObjectDisposedEventHandler;
        /// <summary>
        /// A clone is the scratch copy given to BeforeSelectedNotesChange listeners. Changes to it
        /// are made directly and raise no events.
        /// </summary>
        private bool isClone = false;

        // Keep track of how many times the collection has changed
        private int collectionVersion = 1;
		#endregion // Private Vars

		#region Constructor

        internal SelectedNotesCollection( UltraCalendarInfo owningCalendarInfo )
		{
            this.owningCalendarInfo = owningCalendarInfo;
		}

		#endregion // Constructor

        #region Clone

        /// <summary>
        /// Builds the copy that listeners inspect or edit. It is filtered and ordered by Date
        /// through internalAddHelper, and it subscribes to each note, so it must be cleared after
        /// use.
        /// </summary>
        private SelectedNotesCollection Clone()
        {
            // Create a copy of this collection
            SelectedNotesCollection collection = new SelectedNotesCollection( this.owningCalendarInfo );
            collection.isClone = true;

            // Copy over the items
            //
            using ( NoteEnumerator e = this.GetEnumerator() )
            {
                while ( e.MoveNext() )
                {
                    Note note = e.Current;
                    collection.internalAddHelper( note );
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
            // If the notifier is a note, check the note's visibility
            //
            if (propChangeInfo.Source is Note)
            {
                // A note that becomes invisible is dropped and unhooked. Making it visible again
                // does not reselect it.
                if (propChangeInfo.PropId is PropertyIds && (PropertyIds)(propChangeInfo.PropId) == PropertyIds.Visible)
                {
                    Note note = propChangeInfo.Source as Note;

                    if (note != null && note.Visible == false)
                        this.internalRemoveHelper(note);

                    return;
                }
                else if (propChangeInfo.PropId is PropertyIds && (PropertyIds)(propChangeInfo.PropId) == PropertyIds.Date)
                {
                    // check to see if the note's date has changed. If so move the position of the note in the collection
                    Note note = propChangeInfo.Source as Note;
                    // Remove and reinsert to keep the Date order. Notes not selected here are
                    // ignored.
                    if (note != null)
                    {
                        if (this.Contains(note) == false)
                            return;

                        this.InternalRemove(note);
                        this.PositionItem(note);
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
            // The cast holds because only internalAddHelper and CopyFromClone attach this handler,
            // and always to Note instances.
            this.internalRemoveHelper( (Note)notifier );
        }

        /// <summary>
        /// Cached so that subscribe and unsubscribe use one delegate instance.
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

        internal int Version { get { return this.collectionVersion; } }

        #endregion // Base Class Overrides

        #region Private|Internal Methods
        
        /// <summary>
        /// Compared around the Before event to detect whether a listener edited the scratch copy.
        /// </summary>
        private void CollectionChanged()
        {
            this.collectionVersion++;
        }

		private void internalRemoveHelper( Note note )
        {
            if ( note == null )
                return;

            note.SubObjectDisposed -= this.SubObjectDisposedEventHandler;
            note.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

            if ( this.Contains( note ) )
                this.InternalRemove( note );
        }

        private void internalAddHelper( Note note )
        {
            // Null, duplicate, invisible and disposed notes are skipped without error.
            if ( note == null || this.Contains( note ) || !this.CanItemBeSelected( note ) )
                return;
            
            note.SubObjectDisposed += this.SubObjectDisposedEventHandler;
            note.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // Position item based on data
            this.PositionItem( note );
        }

        private void internalAddHelper( Note[] notes )
        {
            if ( notes == null )
                return;

            foreach ( Note item in notes )
                this.internalAddHelper( item );
        }

        private void internalClearHelper()
        {
            using ( NoteEnumerator e = this.GetEnumerator() )
            {
                while ( e.MoveNext() )
                {
                    Note item = e.Current;
                    item.SubObjectDisposed -= this.SubObjectDisposedEventHandler;
                    item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                }
            }

            this.InternalClear();
        }

        /// <summary>
        /// A disposed note must not be held, since its disposed handler would not fire again to
        /// remove it.
        /// </summary>
        private bool CanItemBeSelected( Note note )
        {
            // Don't allow invisible items to be selected and 
            // disposed items cannot exist with any helpers...be gone!!
            return note.Visible  && !note.Disposed;
        }

        /// <summary>
        /// Sorted by Date. A new note goes before the first note with a later date, so equal dates
        /// keep insertion order. Example: dates [2, 5] with a new 5 gives [2, 5, 5], the new one
        /// last. The scan is linear.
        /// </summary>
        private void PositionItem(Note note)
        {
            // Insert based on data
            //
            DateTime date = note.Date;

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Date > date)
                {
                    this.InternalInsert(i, note);
                    return;
                }
            }

            // Add Helper method
            this.InternalAdd(note);
        }

        #endregion // Private|Internal Methods

        #region Public Methods

        /// <summary>
        /// Adds a single note to the collection.
        /// </summary>
        /// <param name="note">The note to add to the collection.</param>
        public void Add( Note note )
        {
            this.Add( new Note[] { note } );
        }

        /// <summary>
        /// Adds a series of notes to the collection.
        /// </summary>
        /// <param name="notes">An array of notes to add to the collection.</param>
        public void Add( Note[] notes )
        {
            // On a clone the change is direct. Only the counter moves, for the outer version
            // check.
            if ( this.isClone )
            {
                this.internalAddHelper( notes );
                this.CollectionChanged();
                return;
            }

			// Changing the selection from inside its own Before event is refused.
			if ( this.owningCalendarInfo.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedNotesChange ) )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_28") );

            // Copy the collection
            //
            SelectedNotesCollection testCollection = this.Clone();

            // Now update the notes
            //
            testCollection.Add( notes );

            // Read after the requested change is applied to the copy, so a later difference comes
            // only from a listener.
            int version = testCollection.collectionVersion;

            BeforeSelectedNotesEventArgs e = new BeforeSelectedNotesEventArgs( testCollection );
            this.owningCalendarInfo.FireBeforeSelectedNotesChange( e );
            if ( e.Cancel )
            {
                testCollection.Clear();
                return;
            }

            // An untouched copy means the requested change is applied. An edited copy is mirrored
            // instead.
            if ( testCollection.collectionVersion == version )
            {
                // Add the items
                this.internalAddHelper( notes );
            }
            else
            {
                this.CopyFromClone( testCollection );
            }
              
            // Release the item in the calendars
            testCollection.Clear();

            this.CollectionChanged();
            this.NotifyPropChange( PropertyIds.Note );

            if ( !this.isClone )
            {
                EventArgs afterArgs = new EventArgs();
                this.owningCalendarInfo.FireAfterSelectedNotesChange( afterArgs );
            }

        }

        /// <summary>
        /// Removes all notes in the collection.
        /// </summary>
        public void Clear()
        {
            if ( this.isClone )
            {
                this.internalClearHelper();
                this.CollectionChanged();
                return;
            }

			if ( this.owningCalendarInfo.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedNotesChange ) )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_28") );

            // Copy the collection
            //
            SelectedNotesCollection testCollection = this.Clone();

            // Clear the collection
            //
            testCollection.Clear();

            int version = testCollection.collectionVersion;

            BeforeSelectedNotesEventArgs e = new BeforeSelectedNotesEventArgs( testCollection );
            this.owningCalendarInfo.FireBeforeSelectedNotesChange( e );
            if ( e.Cancel )
                return;

            // Plain clear when the listener left the copy alone, otherwise mirror the copy.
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
            this.NotifyPropChange( PropertyIds.Note );

            EventArgs afterArgs = new EventArgs();
            this.owningCalendarInfo.FireAfterSelectedNotesChange( afterArgs );
        }

        /// <summary>
        /// Returns a note at a particular index.
        /// </summary>
        /// <param name="index">The index of the note for which to return a reference.</param>
        public Note this[ int index ]
        {
            get
            {
                return (Note)this.GetItem( index );
            }
        }

        /// <summary>
        /// Returns a boolean value indicating if a particular reference to a note is in the collection.
        /// </summary>
        /// <param name="note">A note for which to check the existence of a reference.</param>
        public bool Exists( Note note )
        {
            return this.Contains( note as Note );
        }

        /// <summary>
        /// Removes a specific note from the collection.
        /// </summary>
        /// <param name="note">The note to remove from teh collection</param>
        public void Remove( Note note )
        {
            // Null throws even on clones, unlike Add, which ignores null.
            if ( note == null )
                throw new ArgumentNullException();

            if ( this.isClone )
            {
                this.internalRemoveHelper( note );
                this.CollectionChanged();
                return;
            }

			if ( this.owningCalendarInfo.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedNotesChange ) )
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_28") );

            // Copy the collection
            //
            SelectedNotesCollection testCollection = this.Clone();

            // Remove the item
            //
            testCollection.Remove( note );

            int version = testCollection.collectionVersion;

            BeforeSelectedNotesEventArgs e = new BeforeSelectedNotesEventArgs( testCollection );
            this.owningCalendarInfo.FireBeforeSelectedNotesChange( e );
            if ( e.Cancel )
            {
                testCollection.Clear();
                return;
            }

            if ( testCollection.collectionVersion == version )
            {
                // Remove the item
                this.internalRemoveHelper( note );
            }
            else
            {
                this.CopyFromClone( testCollection );
            }

            // Release the item in the calendars
            testCollection.Clear();

            this.CollectionChanged();
            this.NotifyPropChange( PropertyIds.Note );

            if ( !this.isClone )
            {
                EventArgs afterArgs = new EventArgs();
                this.owningCalendarInfo.FireAfterSelectedNotesChange( afterArgs );
            }
        }

        /// <summary>
        /// Removes the note at the specified index.
        /// </summary>
        /// <param name="index">The index of the note to remove.</param>
        public void RemoveAt( int index )
        {
            // Goes through Remove, so the Before and After events fire. A bad index fails in the
            // indexer.
            this.Remove( this[ index ] );
        }

        /// <summary>
        /// Syncs this collection to the clone. It runs in reverse so removals do not skip items.
        /// </summary>
        private void CopyFromClone( SelectedNotesCollection notes )
        {
            if ( notes == null )
                throw new ArgumentNullException();

            // Remove items in the current notes collection not in the clone
            for ( int i = this.Count - 1; 0 <= i; i-- )
            {
                Note o = this[i];
                if ( !notes.Contains( o ) )
                    this.internalRemoveHelper( o );
            }

            // Add items in the clone that are not in the current notes collection
            using ( NoteEnumerator clonedItems = notes.GetEnumerator() )
            {
                while ( clonedItems.MoveNext() )
                {
                    Note o = clonedItems.Current;
                    if ( !this.Contains( o ) )
                    {
                        // InternalAdd appends without Date ordering or visibility checks, so notes
                        // a listener added may sit out of order.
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
        public NoteEnumerator GetEnumerator()
        {
            return new NoteEnumerator( this );
        }
        #endregion // GetEnumerator

        #region CopyTo

        /// <summary>
        /// Copies the contents into a typed array.
        /// </summary>
        /// <param name="array">The destination array to copy to.</param>
        /// <param name="index">The index within the destinations array to begin copying into.</param>
        public void CopyTo( Note[] array, int index )
        {
            base.CopyTo( array, index );
        }
        #endregion CopyTo
    }
}
