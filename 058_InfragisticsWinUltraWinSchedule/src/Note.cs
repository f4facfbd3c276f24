using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Collections;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	#region Note
	/// <summary>
	///	A single Note as depicted in the UltraCalendar.
	/// </summary>
    [Serializable]
    [TypeConverter(typeof(Note.NoteTypeConverter))]
	public class Note : SubObjectBase, ISerializable, ISelectableItem
	{
		#region Variables
		// The calendarinfo this item belongs to
		private UltraCalendarInfo owningCalendarInfo;

		private AppearanceHolder appearanceHolder;
		/// <summary>
		/// This value is read once, when the type initializes, so the default date is the day the
		/// type was first used and not the current day.
		/// </summary>
		private static DateTime dateDefault = System.DateTime.Today;
        private static string descriptionDefault = string.Empty;

		private Day day;

		private const bool lockedDefault = false;
		private bool locked;

		private const bool visibleDefault = true;
		private bool visible = visibleDefault;

		// Serialized property names
		private const string serializeAppearance = "Appearance";
        private const string serializeTag = "Tag";
		private const string serializeDescription = "Description";
		private const string serializeLocked = "Locked";
		private const string serializeVisible = "Visible";
		private const string serializeDay = "Date";
		
		// Variable used to detect strange sort issues.
		private int originalIndex;

		/// <summary>
		/// The date always holds a date with no time part. The constructors and setters strip the
		/// time before storing it.
		/// </summary>
		private DateTime date = dateDefault;
		private string description = descriptionDefault;
		#endregion

		#region constructor
        /// <summary>
        /// Public constructor for Note. Main use for note is in data binding, to create
        /// notes without calendar to bind to.
        /// </summary>
        /// <param name="date">The date for the note in DateTime format.</param>
        public Note( System.DateTime date )
		{
			// Only the time part is dropped. The DateTime kind is kept as given.
			this.date = date.Date;
		}

		/// <summary>
		/// Internal note constructor.
		/// </summary>
		/// <param name="owningCalendarInfo"></param>
        /// <param name="date"></param>
        internal Note( UltraCalendarInfo owningCalendarInfo,  DateTime date) 
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.date = UltraCalendarInfo.RemoveTime(date);
		}

        internal Note(UltraCalendarInfo owningCalendarInfo, DateTime date, string description)
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.date = UltraCalendarInfo.RemoveTime(date);
            this.description = description;
		}
		#endregion

		#region Reset/ShouldSerialize

		/// <summary>
		/// Resets all properties to defalut values.
		/// </summary>
		public void Reset()
		{
			this.ResetAppearance();
            this.ResetDescription();
			this.ResetTag();
			this.ResetLocked();
			this.ResetVisible();
			this.ResetDay();
		}

		/// <summary>
		/// Returns whether any properties need to be serialized.
		/// </summary>
		/// <returns>Whether any properties need to be serialized.</returns>
		public bool ShouldSerialize()
		{
			return	this.ShouldSerializeAppearance() ||
                    this.ShouldSerializeLocked() || 
                    this.ShouldSerializeTag() || 
                    this.ShouldSerializeVisible() || 
                    this.ShouldSerializeDescription() || 
					this.ShouldSerializeDay();
		}
		#endregion

		#region Deserialization Constructor

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		protected Note( SerializationInfo info, StreamingContext context )
		{
			// Set the properties to their default values.
			this.Reset();

			SerializationInfoEnumerator infoEnum = info.GetEnumerator();

			while ( infoEnum.MoveNext() )
			{
				SerializationEntry entry = infoEnum.Current;

				switch ( entry.Name )
				{
					case "OriginalIndex":
						
						// The saved index is restored here. The notes collection uses it to put
						// same-day notes back in their saved order.
						this.originalIndex = (int)Utils.DeserializeProperty( 
							entry, 
							typeof( int ), 
							this.OriginalIndex );
						break;

					case Note.serializeAppearance:

						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( 
							entry, 
							typeof( AppearanceHolder ), 
							this.appearanceHolder );
						break;

					case Note.serializeTag:

						this.DeserializeTag( entry );
						break;

					case Note.serializeDescription:

						this.description = (string)Utils.DeserializeProperty( 
							entry, 
							typeof( string ), 
							this.description );
						break;

					case Note.serializeLocked:

						this.locked = (bool)Utils.DeserializeProperty( 
							entry, 
							typeof( bool ), 
							this.locked );
						break;

					case Note.serializeVisible:

						this.visible = (bool)Utils.DeserializeProperty( 
							entry, 
							typeof( bool ), 
							this.visible );
						break;
				
					case Note.serializeDay:

						// Note Deserialization will set the day to null, and set the date
						// so the compare day to day works, and we only have to add a conversion
						// to the get routines.
						this.day = null;
						// The day is set to null so the getter looks it up again from the restored
						// date once a calendar info is attached.
						this.date = UltraCalendarInfo.RemoveTime(
							(DateTime)Utils.DeserializeProperty( 
							entry, 
							typeof( DateTime ), 
							this.date));

						break;
				}
			}
		}
		#endregion

		#region GetObjectData

		/// <summary>
		/// Serialize this Note into the SerializationInfo object provided.
		/// </summary>
		/// <param name="info">SerializationInfo object to serialize Note into.</param>
		/// <param name="context">Streaming context for this serialization.</param>
		[ SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		void ISerializable.GetObjectData( 
			SerializationInfo info, 
			StreamingContext context )
		{
			// The assembly name is written without a version, so the stream is tied to that
			// assembly name and not to the assembly that is loaded.
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			if ( this.ShouldSerializeAppearance() )
			{
				Utils.SerializeProperty( 
					info, 
					Note.serializeAppearance, 
					this.appearanceHolder );
			}

			if ( this.ShouldSerializeLocked() )
			{
				Utils.SerializeProperty( 
					info, 
					Note.serializeLocked, 
					this.locked ); 
			}
				
			if ( this.ShouldSerializeVisible() )
			{
				Utils.SerializeProperty( 
					info, 
					Note.serializeVisible, 
					this.visible ); 
			}

			this.SerializeTag(info);
			
			if ( this.ShouldSerializeDescription() )
			{
				Utils.SerializeProperty( 
					info, 
					Note.serializeDescription,
					this.description );
			}

			// ShouldSerializeDay always returns true, so the date is always written.
			if ( this.ShouldSerializeDay() )
			{
				Utils.SerializeProperty( 
					info, 
					Note.serializeDay,
					this.date);
			}

			// Always serialize the original index since it is needed to make
			// the notes come back in the same order that they were input.
			Utils.SerializeProperty( 
				info, 
				"OriginalIndex",
				this.OriginalIndex);
		}
		#endregion

		#region CalendarInfo
        /// <summary>
        /// Reference to the UltraCalendarInfo that owns this Note
        /// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )] 
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public UltraCalendarInfo CalendarInfo
		{
			get
			{
				return this.owningCalendarInfo;
			}
		}

		/// <summary>
		/// Sets the <see cref="CalendarInfo"/> property.
		/// </summary>
		/// <param name="calendarInfo"></param>
		internal void InitCalendarInfo( UltraCalendarInfo calendarInfo )
		{
			this.owningCalendarInfo = calendarInfo;

			// Existing appearance data is pointed at the calendar's shared Appearances collection
			// once an owner is known.
			if ( this.owningCalendarInfo != null && this.appearanceHolder != null )
			{
				this.appearanceHolder.Collection = this.owningCalendarInfo.Appearances;
			}
		}
		#endregion

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when the PropChangeInfo has been bubbled up to this caller. This method can be used to generate a PropChanged notification for the current object from a sub object notification.
		/// </summary>
		/// <param name="propChange">This object encapsulates information about the change as well as how this change has been bubbled up though the chain of objects.</param>
		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			if ( this.HasAppearance )
			{
				// Only changes that come from this note's own root appearance are forwarded as
				// Appearance changes.
				if ( this.appearanceHolder.RootAppearance == propChange.Source )
				{
					this.NotifyPropChange( PropertyIds.Appearance, propChange );
				}
			}
		}
		#endregion
		
		#region Appearance
		/// <summary>
		/// Returns or sets the Appearance object
		/// </summary>
		/// <remarks>Use this property to get or set the properties of the Note.</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase Appearance
		{
			get
			{
				// The holder is created on first read, so reading Appearance makes the holder
				// exist. HasAppearance still reflects only what the holder itself reports.
				if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if ( this.CalendarInfo != null )
					this.appearanceHolder.Collection = this.CalendarInfo.Appearances;
				
				return this.appearanceHolder.Appearance;
			}
			set
			{
				// The value is assigned when there is no holder, when the holder has no appearance
				// yet, or when the value differs. Setting the same appearance again raises
				// nothing.
				if ( this.appearanceHolder == null ||
					 !this.appearanceHolder.HasAppearance || 
					 value != this.appearanceHolder.Appearance )
				{
					if ( this.appearanceHolder == null )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					if ( this.CalendarInfo != null )
						this.appearanceHolder.Collection = this.CalendarInfo.Appearances;
				
					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns or sets whether the HasAppearance property is set.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasAppearance
		{
			get { return this.appearanceHolder != null && this.appearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Called during run-time serialization to determine if Serialization should occur. 
		/// </summary>
		/// <returns>Indicates whether serialization should occur.</returns>
		protected bool ShouldSerializeAppearance()
		{
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the Appearance property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAppearance()
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}
		#endregion

		#region Locked
        /// <summary>
        /// Accesses the Locked property of this note. A locked note can not be edited by a user in the UI.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool Locked
		{
			set
			{
				if ( this.locked != value )
				{
					this.locked = value;
					this.NotifyPropChange( PropertyIds.Locked );
				}
			}

			get
			{
				return this.locked;
			}
		}
		
		/// <summary>
		/// Called during run-time serialization to determine if Serialization should occur. 
		/// </summary>
		/// <returns>Indicates whether serialization should occur.</returns>
		protected bool ShouldSerializeLocked()
		{
			return this.locked != lockedDefault;
		}

		/// <summary>
		/// Resets the Locked property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetLocked()
		{
			this.Locked = lockedDefault;
		}
		#endregion

		#region Visible
        /// <summary>
        /// Accesses the visible property of this note. Notes that have their visible property set to false will not appear in the UltraCalendar UI.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Visible
		{
			set
			{
				if ( this.visible != value )
				{
					this.visible = value;
					this.NotifyPropChange( PropertyIds.Visible );
				}
			}

			get
			{
				return this.visible;
			}
		}

		/// <summary>
		/// Called during run-time serialization to determine if Serialization should occur. 
		/// </summary>
		/// <returns>Indicates whether serialization should occur.</returns>
		protected bool ShouldSerializeVisible()
		{
			return this.visible != visibleDefault;
		}

		/// <summary>
		/// Resets the Visible property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisible()
		{
			this.Visible = visibleDefault;
		}
		#endregion

		#region Description
        /// <summary>
        /// Accesses the Description property of this note. This property appears in notes as a 'containerized note' or a note that has text in it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Description
		{
			set
			{
				if ( this.description != value )
				{
					this.description = value;
					this.NotifyPropChange( PropertyIds.Description );
				}
			}

			get
			{
				return this.description;
			}
		}

		/// <summary>
		/// Called during run-time serialization to determine if Serialization should occur. 
		/// </summary>
		/// <returns>Indicates whether serialization should occur.</returns>
		protected bool ShouldSerializeDescription()
		{
			return this.description != descriptionDefault;
		}

		/// <summary>
		/// Resets the Description property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDescription()
		{
			this.Description = Note.descriptionDefault;
		}
		#endregion

		#region Day
        /// <summary>
        /// Accesses the Day object this note belongs to.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Day Day
		{
			set
			{
				if ( value == null )
				{
					throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_21"), SR.GetString("LE_ArgumentNullException_9" ) );
				}
				else if ( this.day != value ||
					( this.day == null && this.date != value.Date ) )
				{
					this.day = value;
					// The date keeps only the date part of Day.Date.
					this.date = value.Date.Date;
					this.NotifyPropChange( PropertyIds.Day );
				}
			}

			get
			{
				// The Day is fetched lazily and cached. Without a calendar info it stays null, and
				// the getter returns null.
				if ( this.day == null )
				{
					if ( this.CalendarInfo == null )
						return null;

					// Passing true to GetDay lets it return a Day for this date. The result is
					// cached until the date or day is reset.
					this.day = this.CalendarInfo.GetDay( this.date, true );
				}

				return this.day;
			}
		}	

		/// <summary>
		/// Called during run-time serialization to determine if Serialization should occur. 
		/// </summary>
		/// <returns>Indicates whether serialization should occur.</returns>
		protected bool ShouldSerializeDay()
		{
			return true;
		}

		/// <summary>
		/// Resets the Day property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDay()
		{
			if ( this.date != dateDefault )
			{
				this.date = dateDefault;
				this.day = null;
				this.NotifyPropChange( PropertyIds.Day );
			}
		}
		#endregion

		#region IsSelected
        /// <summary>
        /// Determines whether this note is in the selected notes collection
        /// </summary>
		[ Browsable( false ), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsSelected
		{
			get
			{
				// This reads the owner's selection directly, so it needs CalendarInfo to be set.
				return this.owningCalendarInfo.SelectedNotes.Exists( this );
			}
		}
		#endregion

		#region Date
        /// <summary>
        /// This property returns the date that this Note was added to this UltraCalendar.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime Date
		{
			set
			{
				// Setting the same calendar day again with a different time changes nothing and
				// raises no notification.
				if ( this.date != UltraCalendarInfo.RemoveTime(value) )
				{
					this.date = UltraCalendarInfo.RemoveTime(value);
					this.NotifyPropChange( PropertyIds.Date );
				}
			}

			get
			{
				return this.date;
			}
		}
		
		#endregion

		#region OffsetDate
		/// <summary>
		/// Method will change the Date of the Note.
		/// </summary>
		/// <param name="timeChange"></param>
		public void OffsetDate(System.TimeSpan timeChange)
		{
			try
			{
				// The span is rounded to whole days. For example, 1.6 days moves the note 2 days,
				// and 0.4 days does not move it.
				this.Date = this.date.AddDays(System.Math.Round(timeChange.TotalDays));
			}
			catch (System.ArgumentException ex)
			{
				// An ArgumentException from AddDays, such as a date outside DateTime's range, is
				// wrapped in a general Exception with the original as the inner exception.
				throw new Exception(SR.GetString("LE_Exception_13"),ex);
			}
		}
		#endregion OffsetDate

		#region Selected

		/// <summary>
		/// Indicates whether this note is Selected.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool Selected
		{
			get
			{
				// Selection lives in the calendar's SelectedNotes collection, not on the note. A
				// note with no calendar info cannot be read or set here.
				return this.CalendarInfo.SelectedNotes.Exists( this );
			}

			set
			{
				if ( value )
				{
					// Checking membership first keeps the note from being added twice or removed
					// when it is absent.
					if ( !this.CalendarInfo.SelectedNotes.Exists( this ) )
						this.CalendarInfo.SelectedNotes.Add(this);
				}
				else
				{
					if ( this.CalendarInfo.SelectedNotes.Exists( this ) )
						this.CalendarInfo.SelectedNotes.Remove(this);
				}
			}
		}

		bool ISelectableItem.IsSelectable
		{
			get { return !this.Locked && this.Visible ? true : false; }
		}

		bool ISelectableItem.IsTabStop
		{
			get { return true; }
		}

		bool ISelectableItem.IsDraggable
		{
			get { return true; }
		}

		bool ISelectableItem.IsSelected
		{
			get { return this.Selected; }
		}

		#endregion

		#region Clone
		internal Note Clone()
		{
			// Cloning keeps the same calendar info and date. The clone gets no OriginalIndex, day
			// or event hookup from the source.
			Note result = new Note(this.CalendarInfo, this.Date, this.Description );

			if ( this.appearanceHolder != null )
				result.appearanceHolder = this.appearanceHolder.Clone();

			result.locked = this.Locked;
			result.visible = this.Visible;
			// The tag value is copied by reference.
			result.tagValue = this.Tag;

			return result;
		}
		#endregion Clone
		
		#region TypeConverters
        /// <summary>
        /// NoteTypeConverter
        /// </summary>
		public sealed class NoteTypeConverter : TypeConverter
		{
            /// <summary>
            /// 
            /// </summary>
            /// <param name="context"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor)) 
				{
					return true;
				}

				return base.CanConvertTo( context, destinationType );
			}

            /// <summary>
            /// 
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture"></param>
            /// <param name="value"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
			public override object ConvertTo(  ITypeDescriptorContext context, 
				System.Globalization.CultureInfo culture, 
				object value, 
				Type destinationType )
			{
				if ( destinationType == null )
				{
					throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_28") );
				}

				if ( destinationType == typeof(InstanceDescriptor) && value is Note ) 
				{
					Note note = (Note)value;

					// Design-time code generation rebuilds a note only through the public
					// constructor that takes a date. Other properties must be written as separate
					// assignments.
					ConstructorInfo ctor = typeof(Note).GetConstructor( new Type[] { typeof( DateTime ) } );

					if ( ctor != null )
					{
						return new InstanceDescriptor( ctor, 
							new object[] { note.date }, 
							false );
					}
				}

				return base.ConvertTo( context, culture, value, destinationType );
			}
		}
		#endregion TypeConverters
		
		#region OriginalIndex
        /// <summary>
        /// 
        /// </summary>
		internal int OriginalIndex
		{
			set
			{
				this.originalIndex = value;
			}
			get
			{
				return this.originalIndex;
			}
		}
		#endregion OriginalIndex
	
	}
	#endregion Note

	#region NotesCollection
    /// <summary>
    /// Collection of Note objects.
    /// </summary>
	[Serializable()]
	public class NotesCollection : SubObjectsCollectionBase, ISerializable, IComparer, IDeserializationCallback
	{
		#region Variables
		// The calendarInfo this NotesCollection belongs to, this gets set
		// when this Notes collection gets added.
		private UltraCalendarInfo owningCalendarInfo;

		private int initialCapacity = 30;
		/// <summary>
		/// Both versions start equal, so an empty collection counts as already sorted. Sort skips
		/// its work until the first change bumps collectionVersion.
		/// </summary>
		private int collectionVersion = 1;	// so it starts off different that sortVersion
		private int sortVersion = 1;		// so it starts off sorted

		// serialize member names
		private const string serializeCount = "Count";

		// for detecting strange sort issues.
		private int internalCounter = int.MinValue;

		// used during deserialization.
		private ArrayList deserializedItems;
		#endregion

		#region Constructor	

		/// <summary>
		/// Internal UltraCalendarInfo constructor.
		/// </summary>
		/// <param name="owningCalendarInfo"></param>
		/// <param name="initialCapacity"></param>
		internal NotesCollection( UltraCalendarInfo owningCalendarInfo, int initialCapacity )
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.initialCapacity = initialCapacity;
		}

		/// <summary>
		/// Internal UltraCalendarInfo constructor.
		/// </summary>
		/// <param name="initialCapacity"></param>
		internal NotesCollection( int initialCapacity )
		{
			this.initialCapacity = initialCapacity;
		}

		internal NotesCollection( UltraCalendarInfo owningCalendarInfo )
		{
			this.owningCalendarInfo = owningCalendarInfo;
		}

		#endregion

		#region Deserialization Constructor

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		protected NotesCollection( SerializationInfo info, StreamingContext context )
		{
			// Enumerate the serialization info to see what entries we can find.
			SerializationInfoEnumerator infoEnum = info.GetEnumerator();
			
			while ( infoEnum.MoveNext() )
			{
				SerializationEntry entry = infoEnum.Current;

				// Notes are recognized by their entry type, not by name. The GetObjectData below
				// writes them under names taken from their positions.
				if ( entry.ObjectType == typeof( Note ) )
				{
					Note note = (Note)Utils.DeserializeProperty( 
						entry, 
						typeof( Note ), 
						null );

					if ( note != null )
					{
						// Since we may have added objects when deserializing, we 
						// need to append.
						if (this.deserializedItems == null)
							this.deserializedItems = new ArrayList(this.initialCapacity);

						this.deserializedItems.Add(note);
					}
				}
				else  switch ( entry.Name )
				{
					case serializeCount:
						// The saved count can only raise the capacity, never lower it.
						this.initialCapacity = Math.Max( this.initialCapacity, 
							(int)Utils.DeserializeProperty( 
							entry, typeof( int ),
							this.initialCapacity ) );
						break;

					case "Tag":

						this.DeserializeTag( entry );
						break;

					default:
						// Skip any serialization entries that we don't recognize.
						break;
				}
			}
		}
		#endregion

		#region GetObjectData

		/// <summary>
		/// Serialize this NotesCollection into the SerializationInfo object provided.
		/// </summary>
		/// <param name="info">SerializationInfo object to serialize NotesCollection into.</param>
		/// <param name="context">Streaming context for this serialization.</param>
		[ SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		void ISerializable.GetObjectData(  
			SerializationInfo info, 
			StreamingContext context )
		{
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			Utils.SerializeProperty( info, 
				NotesCollection.serializeCount, 
				this.Count);

			//enumerate all our items, and add them to serialization info. 
			for ( int i = 0; i < this.Count; i++ )
			{
				// Items are written in sorted order, because the indexer sorts before each read.
				Utils.SerializeProperty( info, 
					i.ToString(),
					this[i] );
			}

			this.SerializeTag( info );
			
		}
		#endregion

		#region Internal Members

		#region CollectionChanged

		/// <summary>
		/// Current version of the NotesCollection. This is incremented anytime any operations 
		/// that affect the collection are done. This allows us to do some work only when changes are made, i.e. deferred sorting.
		/// </summary>
		internal int Version { get { return this.collectionVersion; } }

		/// <summary>
		/// Increments the <see cref="Version"/>.
		/// </summary>
		internal void CollectionChanged()
		{
			// The version wraps from int.MaxValue to int.MinValue instead of overflowing. Readers
			// only test it for equality, so the wrap does not matter.
			if ( this.collectionVersion == int.MaxValue )
				this.collectionVersion = int.MinValue;
			else
				++this.collectionVersion;
		}
		#endregion CollectionChanged

		#region InitCalendarInfo
		/// <summary>
		/// Called to init the calendarinfo member of the Notes in this collection.
		/// </summary>
		/// <param name="calendarInfo"></param>
		internal void InitCalendarInfo( UltraCalendarInfo calendarInfo )
		{
			this.owningCalendarInfo = calendarInfo;

			NoteEnumerator enumerator = this.GetEnumerator();

			while ( enumerator.MoveNext() )
			{
				// Make sure to set the CalendarInfo of
				// each of the Notes.
				Note note = enumerator.Current;
				note.InitCalendarInfo( calendarInfo );
				note.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}
		#endregion InitCalendarInfo
		#endregion Internal Members

		#region Public Properties

		#region CalendarInfo
		/// <summary>
		/// Accesses the UltraCalendarInfo object this Notes collection belongs to.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public UltraCalendarInfo CalendarInfo
		{
			get
			{
				return this.owningCalendarInfo;
			}
		}
		#endregion
		
		#region ArrayAccess

		/// <summary>
		/// Access a member of the collection.
		/// </summary>
		public Note this[int index] 
		{
			get 
			{
				this.Sort();
				return (Note)this.GetItem(index);
			}
		}
		#endregion ArrayAccess

		#region InitialCapacity
		/// <summary>
		/// InitialCapacity of the Calendar
		/// </summary>
		[ DesignerSerializationVisibility(
			 DesignerSerializationVisibility.Hidden ), 
			Browsable( false ) ]
		protected override int InitialCapacity { get { return this.initialCapacity; } }
		#endregion

		#region IsReadOnly
        /// <summary>
        /// Always returns false because this collection is initialized by the user. This collection may be cleared by the user.
        /// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		#endregion

		#endregion

		#region Public Methods


		#region Add/InternalAdd
        /// <summary>
        /// Adds a note object to the date supplied. The Description of the note is initialized with the string supplied.
        /// </summary>
        /// <param name="date">The date of the note.</param>
        /// <param name="Description">The description of the note.</param>
        /// <returns>The newly added Note.</returns>
        public Note Add( DateTime date, String Description )
		{
			// The note gets the owner's calendar info before the events fire, so handlers can read
			// it. If the handler cancels, the note is disposed and null is returned.
			Note note = new Note( this.owningCalendarInfo, date, Description );
			CancelableNoteEventArgs e = new CancelableNoteEventArgs( note );

			this.owningCalendarInfo.FireBeforeNoteAdded( e );

			if ( e.Cancel )
			{
				note.Dispose();
				return	null;
			}

			this.AddNoteHelper( note );

			NoteEventArgs e2 = new NoteEventArgs(note);
			this.owningCalendarInfo.FireAfterNoteAdded( e2 );

			return note;
		}

        /// <summary>
        /// Adds a note to the end of the NotesCollection with the date of the note supplied. The Description of the note is initialized to string.Empty.
        /// </summary>
        /// <param name="date">The date of the note.</param>
        /// <returns>The new Note.</returns>
        public Note Add( DateTime date )
		{
			return this.Add( date, string.Empty );
		}

		/// <summary>
		/// Helper routine, should be used by all adders
		/// </summary>
		/// <param name="note"></param>
		/// <returns></returns>
		internal int AddNoteHelper( Note note )
		{
			note.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			// The handler is hooked before the note is stored, so changes raised during the add
			// already reach the collection.
			int result = base.InternalAdd( note );
		
			// The counter starts at int.MinValue and rises by one for each add, so later adds get
			// larger indexes. For example, the first note gets int.MinValue and the second gets
			// int.MinValue + 1.
			note.OriginalIndex = this.internalCounter;

			// The counter stops at int.MaxValue instead of wrapping. Every note added after that
			// point shares the same index.
			if ( this.internalCounter < int.MaxValue )
				++this.internalCounter;

			// The version is bumped after the note is stored, so the next read sorts it into
			// place.
			this.CollectionChanged();

			this.NotifyPropChange( PropertyIds.Note );

			return result;
		}
		#endregion

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when the PropChangeInfo has been bubbled up to this caller. This method can be used to generate a PropChanged notification for the current object from a sub object notification.
		/// </summary>
		/// <param name="propChangeInfo">This object encapsulates information about the change as well as how this change has been bubbled up though the chain of objects.</param>
		protected override void OnSubObjectPropChanged ( PropChangeInfo propChangeInfo )
		{
			if ( propChangeInfo.PropId is PropertyIds )
			{
				PropertyIds propId = (PropertyIds)propChangeInfo.PropId;

				switch( propId )
				{
					// A date change can move a note to a new sorted position. Bumping the version
					// makes the next read sort again, and it also makes subsets rebuild.
					case PropertyIds.Date:
					{
						this.CollectionChanged();
						break;
					}
				}
			}
			
			// Every change to a note, including a date change, is passed up as a Note change on
			// the collection.
			this.NotifyPropChange( PropertyIds.Note , propChangeInfo );
		}
		#endregion

		#region Clear
        /// <summary>
        /// Removes all the notes in this NotesCollection.
        /// </summary>
        public void Clear()
		{
			// The count is captured before the loop, and the base list is cleared only after every
			// note is unhooked and disposed.
			int cnt = this.Count;

			for ( int i = 0; i < cnt ; i++ )
			{
				// Unhook from notifications.
				this[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				// Cleanup allocated resources.
				this[i].Dispose();
			}
		
			// Clearing fires no before or after remove events and does not change selection.
			base.InternalClear();
			this.CollectionChanged();
			
			this.NotifyPropChange( PropertyIds.Note );
		}

		#endregion
		
		#region Remove
		/// <summary>
		/// Removes a Note from the collection.
		/// </summary>
		/// <param name="note"></param>
		public void Remove( Note note )
		{
			if (note == null)
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_14") );

			CancelableNoteEventArgs e = new CancelableNoteEventArgs(note);
			// If a handler cancels, the note stays in the collection and is not disposed.
			this.owningCalendarInfo.FireBeforeNoteRemoved(e);
			if(e.Cancel)
				return;

			// Selection is cleared before the note is disposed, so the selected collection never
			// keeps a disposed note.
			if ( !note.Disposed && note.Selected )
				note.Selected = false;

			note.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			base.InternalRemove( note );

			// Removal always disposes the note, so it cannot be added to this collection again.
			note.Dispose();

			this.CollectionChanged();

			this.NotifyPropChange( PropertyIds.Note );

			EventArgs e2 = new EventArgs();	// this has to send eventargs, NOT NoteEventArgs - unlike the other events here, which are
											//  all off of Note, this is an Event off the Notes collection.
			this.owningCalendarInfo.FireAfterNoteRemoved(e2);
		}

		/// <summary>
		/// Removes the Note at the specified index from the collection.
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt( int  index )
		{
			// The index refers to the sorted order, because the indexer sorts first.
			this.Remove( this[index] );
		}
		#endregion

		#region GetEnumerator
        /// <summary>
        /// Returns the enumeration of Note objects.
        /// </summary>
        /// <returns>The enumeration of Note objects.</returns>
        public NoteEnumerator GetEnumerator()
		{
            this.Sort();
			return new NoteEnumerator( this );
		}
		#endregion GetEnumerator

		#region Add( Note )
		/// <summary>
		/// Method for adding a note, you can use this to 
		/// preinit the Note object by setting properties before adding it to 
		/// the collection.
		/// </summary>
		/// <param name="note"></param>
		/// <returns></returns>
		public Note Add( Note note )
		{
			if ( note == null )
				throw new ArgumentNullException( SR.GetString("LER_Exception_378") );

			// Adding a note that is already present returns it unchanged and fires no events.
			if ( this.Contains(note) )
				return note;

			// A note that belongs to another calendar info is rejected. A note with no owner is
			// accepted and adopted.
			if ( note.CalendarInfo != null && note.CalendarInfo != this.CalendarInfo )
				throw new NotSupportedException( SR.GetString("LER_Exception_379") );

			CancelableNoteEventArgs e = new CancelableNoteEventArgs( note );

			this.owningCalendarInfo.FireBeforeNoteAdded( e );

			if ( e.Cancel )
			{
				// A cancelled add disposes the note that the caller passed in.
				note.Dispose();
				return	null;
			}

			this.AddNoteHelper( note );

			//Sets the CalendarInfo of the note to this CalendarInfo
			note.InitCalendarInfo( this.CalendarInfo );

			NoteEventArgs e2 = new NoteEventArgs(note);
			this.owningCalendarInfo.FireAfterNoteAdded( e2 );

			return note;
		}
		#endregion Add

		#region Compare
		/// <summary>
		/// Implemented as part of the IComparer interface. Used to sort the collection. Compares two notes to see which one should go first.
		/// </summary>
		/// <param name="x">The first object to be compared.</param>
		/// <param name="y">The second object to be compared.</param>
		/// <returns></returns>
		int IComparer.Compare( object x, object y) 
		{
            // Null sorts before any note, and two nulls are equal.
            if ( x == null && y == null)
                return 0;
            else if ( x == null )
                return -1;
            else if ( y == null )
                return 1;

			Note note1 = x as Note;
			Note note2 = y as Note;

            // Comparing the same reference returns 0 before the type check. This also covers two
            // equal non-Note objects.
            if ( note1 == note2 )
                return 0;

			// Only Note objects can be ordered here. Any other non-null object throws.
			if ( note1 == null || note2 == null )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_15"));

            if ( note1.Date < note2.Date )
                return -1;

            if ( note1.Date > note2.Date )
                return 1;

			// Notes on the same date fall back to the order they were added, so the sort gives a
			// fixed order. Without this tie-break, two notes on one day could swap places between
			// sorts.
			int result = note1.OriginalIndex.CompareTo(note2.OriginalIndex);

			return result;
		}
		#endregion

		#region Sort (internal)
		/// <summary>
		/// Internal method used to resort the collection.
		/// </summary>
		internal void Sort()
		{
			// no need to sort if we're already sorted.
			if ( this.sortVersion == this.collectionVersion )
				return;

			// We can't do a regular sort since it is not stable.  In other words
			// sorting can change the order of items with the same magnitude.  This is
			// bad since then you will get "random" sorting of dates and times that are 
			// wrong when you click on the same day twice.  Fix this by having IComarpable work
			// correctly by checking the sorting index when the dates and times are the same.
			this.List.Sort( this );

			// This records that the list matches the current version. Later reads skip the sort
			// until another add, remove, clear or date change.
			this.sortVersion = this.collectionVersion;
		}
		#endregion

		#region CopyTo
		/// <summary>
		/// Copies the items to the array beginning at the index specified.
		/// </summary>
		/// <param name="array">The array to copy the items to.</param>
		/// <param name="index">The zero-based relative index at which to begin copying the individual elements of this collection.</param>
		public override void CopyTo( Array array, int index )
		{
			this.Sort();
			base.CopyTo( array, index );
		}
		#endregion

		#region CreateArray
		/// <summary>
		/// Method used to allocate the array.
		/// </summary>
		/// <returns>An array of Objects</returns>
		protected override object[] CreateArray()
		{
			// The array is typed as Note, so the base copy produces a Note array.
			return new Note[this.Count];
		}
		#endregion
		
		#region All
		/// <summary>
		/// Returns all items in the collection.
		/// </summary>
		public override object[] All 
		{ 
			get
			{ 
				this.Sort();
				return base.All;
			}

			set
			{
				throw new NotSupportedException();
			}
		}
		#endregion

		#region IndexOf
		/// <summary>
		/// Gets the index of the specified item.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override int IndexOf( object obj )
		{
			this.Sort();
			// The index refers to the sorted order.
			return this.List.IndexOf( obj );
		}
		#endregion

		#region CopyTo Strong typed
		/// <summary>
		/// CopyTo routine for strong typed access.
		/// </summary>
		/// <param name="array"></param>
		/// <param name="index"></param>
		public void CopyTo( Note[] array, int index )
		{
			this.CopyTo( (Array)array, index );
		}
		#endregion

		#endregion

		#region IDeserializationCallback.OnDeserialization
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			// During serialization, we first deserialize our
			// List and then we call Add for each item to hook
			// everything up. Because we allow sorting, we now
			// also will sort the incoming list and then add each
			// item so its in the correct order.
			if (this.deserializedItems != null)
			{
				// The deserialized notes are sorted by date and then by their saved OriginalIndex
				// before they are re-added. Because of this, notes restored on the same date come
				// back in the order they were saved.
				this.deserializedItems.Sort(this);

				foreach (object o in this.deserializedItems)
				{
					// AddNoteHelper gives each note a new OriginalIndex from this collection's
					// counter. The saved value is only used for the sort just above, and it is
					// overwritten here.
					this.AddNoteHelper(o as Note);
				}

				// Clearing the list makes the callback run its adds only once per deserialization.
				this.deserializedItems = null;
			}
		}
		#endregion
	}
	#endregion NotesCollection

	#region NoteEnumerator
    /// <summary>
    /// IEnumerator wrapper for NotesCollection.
    /// </summary>
	public class NoteEnumerator : DisposableObjectEnumeratorBase
	{
		#region Constructor
        /// <summary>
        /// 
        /// </summary>
        /// <param name="notes"></param>
		internal NoteEnumerator( NotesCollection notes ) : base( notes )
		{
		}


		internal NoteEnumerator( SelectedNotesCollection notes) : base(notes)
		{
		}


		#endregion

		#region Current

		/// <summary>
		/// Returns the current item in the enumeration.
		/// </summary>
		public Note Current { get { return (Note)base.Current; } }
		#endregion
	}
	#endregion NoteEnumerator

	#region NotesSubsetCollection
	/// <summary>
	/// 
	/// </summary>
	public class NotesSubsetCollection : SubObjectsCollectionBase
	{
		#region Private Members

		private UltraCalendarInfo owningCalendarInfo;

		private int	notesCollectionVersion;

		private DateTime	subsetStartDate;

		private DateTime	subsetEndDate;

		private int initialCapacity = 30;

		#endregion //Private Members	
		
		#region Constructor
		/// <summary>
		/// Internal NotesSubsetCollection Constructor
		/// </summary>
		/// <param name="owningCalendarInfo"></param>
		internal NotesSubsetCollection( UltraCalendarInfo owningCalendarInfo, DateTime subsetStartDate, DateTime subsetEndDate ) 
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.subsetStartDate = subsetStartDate;
			this.subsetEndDate = subsetEndDate;
		}
		#endregion
		
		#region PublicProperties
		#region Count
		/// <summary>
		/// Returns the number of items in the collection.
		/// </summary>
		public override int Count 
		{
			get
			{
				// Every public read rebuilds the subset first if the notes have changed since the
				// last build.
				this.VerifyCollectionIsUpToDate();
				return base.Count;
			}
		}
		#endregion Count
		#endregion PublicProperties

		#region Private methods
		#region VerifyCollectionIsUpToDate
		private void VerifyCollectionIsUpToDate()
		{
			// If this collections version is different from the Notes version,
			// Update it here.
			if ( this.notesCollectionVersion != this.owningCalendarInfo.Notes.Version )
			{
				// First, Clear this collection completely.
				// This will cause other things to be released, and we cannot cause things to be released while we are holding a lock.
				{
					base.InternalClear();
				}

				// if time of day is 23:59 then no notes will ever display in the calendar
				// this is therefore fixed here
				DateTime startDate = UltraCalendarInfo.ForceEarliestTimeOfDay(this.subsetStartDate);
				DateTime endDate = UltraCalendarInfo.ForceLatestTimeOfDay(this.subsetEndDate );

				// Now go through the Notes, and for each one, verify whether or not it should
				// be in this collection, i.e. that it is with the starteDate and the endDate for 
				// this subset. If so, add it.
				NoteEnumerator notesEnum = this.owningCalendarInfo.Notes.GetEnumerator();

				while ( notesEnum.MoveNext() )
				{
					Note note = notesEnum.Current;

					// Reading note.Day may create the Day object through the calendar info on
					// first access.
					if ( note.Day.Date >= startDate && note.Day.Date <= endDate )
                        base.InternalAdd( note );
				}

				// Remember that this subset collection is up-to-date 
				// with this version of the notes collection.
				this.notesCollectionVersion = this.owningCalendarInfo.Notes.Version;
			}
		}
		#endregion
		#endregion

		#region Public Methods

		#region RemoveAt/Remove
		/// <summary>
		/// 
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt( int index )
		{
			// The subset is brought up to date before the note is looked up by its index.
			this.VerifyCollectionIsUpToDate();
			Note note = (Note)this.GetItem( index );
			// first, remove it from the owning Notes collection
			this.owningCalendarInfo.Notes.Remove( note );

			if ( !this.owningCalendarInfo.Notes.Contains( note ) )
				base.InternalRemove(index);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="value"></param>
		public void Remove( Note value )
		{
			this.VerifyCollectionIsUpToDate();

			// First, remove it from the Notes collection of the underlying calendar
			// so that disposing, selection and recycling could happen. 
			this.owningCalendarInfo.Notes.Remove( value );
			if ( !this.owningCalendarInfo.Notes.Contains( value ) )
				base.InternalRemove( value );
		}
		#endregion

		#region this[index]
		/// <summary>
		/// Indexer Method for collection.
		/// </summary>
		public Note this[int index] 
		{
			get
			{
				this.VerifyCollectionIsUpToDate();
				return (Note)this.GetItem(index);
			}
		}
		#endregion 

		#region ToString
		/// <summary>
		/// Overriden ToString method.
		/// </summary>
		/// <returns></returns>
		public override string ToString() 
		{
			return "Count: " + Count.ToString();
		}
		#endregion
		#endregion

		#region Protected Properties

		#region InitialCapacity
		/// <summary>
		/// InitialCapacity of the Calendar
		/// </summary>
		[ DesignerSerializationVisibility(
			 DesignerSerializationVisibility.Hidden ), 
			Browsable( false ) ]
		protected override int InitialCapacity { get { return this.initialCapacity; } }
		#endregion
		#endregion 

		#region Public Properties

		#region CalendarInfo
		/// <summary>
		/// Accesses the UltraCalendarInfo that this NotesSubsetCollection belongs to.
		/// </summary>
		[ DesignerSerializationVisibility(
			 DesignerSerializationVisibility.Hidden ), 
			Browsable( false ) ]
			[EditorBrowsable(EditorBrowsableState.Advanced)]
		public UltraCalendarInfo CalendarInfo
		{
			get
			{
				return this.owningCalendarInfo;
			}
		}
		#endregion CalendarInfo
		#endregion

		#region Overrides

		#region Clear
		/// <summary>
		/// Method used to Clear the collection.
		/// </summary>
		public void Clear() 
		{
			this.VerifyCollectionIsUpToDate();

			// First, go through and remove each of the members from the Notes collection
			// of the underlying calendar.
			for (int i = this.Count - 1; i >= 0; i-- )
			{
				// Each removal bumps the notes version, so reading Count or the indexer again
				// rebuilds this subset.
				this.owningCalendarInfo.Notes.Remove( this[i] );
			}

			// Then, clear the collection
			base.InternalClear();
		}
		#endregion

		#region GetEnumerator
        /// <summary>
        /// Returns an enumeration of this NotesSubsetCollection
        /// </summary>
        /// <returns>The enumerator for this NotesSubsetCollection.</returns>
        public NotesSubsetEnumerator GetEnumerator()
		{
			this.VerifyCollectionIsUpToDate();
			return new NotesSubsetEnumerator( this );
		}
		#endregion

		#region IsReadOnly
		/// <summary>
		/// Returns a boolean value that indicates whether the SubsetCollection is initialized by the user.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region CopyTo
		/// <summary>
		/// Copies the items to the array beginning at the index specified.
		/// </summary>
		/// <param name="array">The array to copy the items to.</param>
		/// <param name="index">The zero-based relative index at which to begin copying the individual elements of this collection.</param>
		public override void CopyTo( Array array, int index )
		{
			this.VerifyCollectionIsUpToDate();
			base.CopyTo( array, index );
		}
		#endregion

		#region CreateArray
		/// <summary>
		/// Allocates a new array of NotesCollection elements of the required size.
		/// </summary>
		/// <returns>The new array of NotesCollection elements for this collection.</returns>
		protected override object[] CreateArray()
		{
			return new Note[this.Count];
		}
		#endregion
		
		#region All
		/// <summary>
		/// Returns or sets all of the Notes in the collection.
		/// </summary>
		/// <remarks>Returns all items in the collection.</remarks>
		public override object[] All 
		{ 
			get
			{ 
				this.VerifyCollectionIsUpToDate();
				return base.All;
			}

			set
			{
				throw new NotSupportedException();
			}
		}
		#endregion

		#region IndexOf
		/// <summary>
		/// Returns The index of a particular Note in this NotesCollection.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>The index of the specified Note in this NotesCollection.</returns>
		public override int IndexOf( object obj )
		{
			this.VerifyCollectionIsUpToDate();
			return this.List.IndexOf( obj );
		}
		#endregion

		#region CopyTo typed
		/// <summary>
		/// 
		/// </summary>
		/// <param name="array"></param>
		/// <param name="index"></param>
		public void CopyTo( Note[] array, int index )
		{
			this.CopyTo( (Array)array, index );
		}
		#endregion
		#endregion 
	}
	#endregion NotesSubsetCollection

	#region NotesSubsetEnumerator

	/// <summary>
	/// Collection wrappers around IEnumerator.
	/// </summary>
	public class NotesSubsetEnumerator : DisposableObjectEnumeratorBase
	{
		#region Constructor
		internal	NotesSubsetEnumerator( NotesSubsetCollection notesSubset ) : base( notesSubset ) 
		{
		}
		#endregion

		#region Current
		/// <summary>
		/// Returns the current item in the enumeration.
		/// </summary>
		public Note Current { get { return (Note)base.Current; } }
		#endregion

	}
	#endregion NotesSubsetEnumerator
}
