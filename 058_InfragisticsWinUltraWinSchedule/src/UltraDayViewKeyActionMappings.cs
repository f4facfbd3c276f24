using System;
using System.Windows.Forms;









namespace Infragistics.Win.UltraWinSchedule
{
    /// <summary>
    /// A collection of <see cref="UltraDayView"/> <see cref="Keys">key</see> to 
    /// <see cref="UltraDayViewAction"/> mappings.
    /// </summary>
    /// 
    /// <seealso cref="UltraDayViewKeyActionMapping"/>
    public class UltraDayViewKeyActionMappings : KeyActionMappingsBase
	{
		#region Constructor

		/// <summary>
		/// Creates a new instance of the <see cref="UltraDayViewKeyActionMappings"/>.
		/// </summary>
		public UltraDayViewKeyActionMappings() : base( 75 )
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region LoadDefaultMappings

		/// <summary>
		/// Loads the default <see cref="KeyActionMappingBase"/>s.
		/// </summary>
		public override void LoadDefaultMappings()
		{
			// Each row reads key, action, disallowed states, required states, disallowed modifier
			// keys, required modifier keys. A mapping only fires when none of the disallowed
			// states and all of the required states are present, so Right and Left appear twice.
			// With a time slot selected and no visible day selected they move to the same slot on
			// the adjacent day. With a visible day selected they move to the next or previous
			// visible day instead. Enter, Escape and F2 list SpecialKeys.All as disallowed, so
			// Shift+Enter or Ctrl+F2 do not trigger them. Home and End require no state and are
			// blocked only while an appointment is in edit.
			UltraDayViewKeyActionMapping[] mappings = new UltraDayViewKeyActionMapping[]
				{
					new UltraDayViewKeyActionMapping ( Keys.Tab, UltraDayViewAction.SelectNextAppointment, UltraDayViewState.AppointmentInEdit, UltraDayViewState.TimeSlotSelected, SpecialKeys.None, SpecialKeys.None ),
					new UltraDayViewKeyActionMapping ( Keys.Right,   UltraDayViewAction.SameTimeSlotNextDay,        UltraDayViewState.AppointmentInEdit | UltraDayViewState.VisibleDaySelected, UltraDayViewState.TimeSlotSelected,	SpecialKeys.None,	SpecialKeys.None ),
					new UltraDayViewKeyActionMapping ( Keys.Left,    UltraDayViewAction.SameTimeSlotPreviousDay,    UltraDayViewState.AppointmentInEdit | UltraDayViewState.VisibleDaySelected, UltraDayViewState.TimeSlotSelected,	SpecialKeys.None,	SpecialKeys.None ),
					new UltraDayViewKeyActionMapping ( Keys.Up,      UltraDayViewAction.PreviousTimeSlot,			 UltraDayViewState.AppointmentInEdit, UltraDayViewState.TimeSlotSelected,	SpecialKeys.None,	SpecialKeys.None ),
					new UltraDayViewKeyActionMapping ( Keys.Down,    UltraDayViewAction.NextTimeSlot,				 UltraDayViewState.AppointmentInEdit, UltraDayViewState.TimeSlotSelected,	SpecialKeys.None,	SpecialKeys.None ),
					new UltraDayViewKeyActionMapping ( Keys.Home,    UltraDayViewAction.FirstWorkingHourTimeSlot,	 UltraDayViewState.AppointmentInEdit, UltraDayViewState.None,				SpecialKeys.None, SpecialKeys.None ),
					new UltraDayViewKeyActionMapping ( Keys.End,     UltraDayViewAction.LastWorkingHourTimeSlot,	 UltraDayViewState.AppointmentInEdit, UltraDayViewState.None,	SpecialKeys.None, SpecialKeys.None ),
					new UltraDayViewKeyActionMapping ( Keys.PageUp,  UltraDayViewAction.PageUp,						 UltraDayViewState.None, UltraDayViewState.None, SpecialKeys.None, SpecialKeys.None  ),
					new UltraDayViewKeyActionMapping ( Keys.PageDown,UltraDayViewAction.PageDown,					 UltraDayViewState.None, UltraDayViewState.None, SpecialKeys.None, SpecialKeys.None  ),
					new UltraDayViewKeyActionMapping ( Keys.Right,	UltraDayViewAction.NextVisibleDay,				 UltraDayViewState.AppointmentInEdit, UltraDayViewState.VisibleDaySelected, SpecialKeys.None, SpecialKeys.None	),
					new UltraDayViewKeyActionMapping ( Keys.Left,	UltraDayViewAction.PreviousVisibleDay,			 UltraDayViewState.AppointmentInEdit, UltraDayViewState.VisibleDaySelected,	SpecialKeys.None, SpecialKeys.None	),
					new UltraDayViewKeyActionMapping ( Keys.Delete,	UltraDayViewAction.DeleteSelectedAppointments,	 UltraDayViewState.AppointmentInEdit, UltraDayViewState.AppointmentsSelected, SpecialKeys.None, SpecialKeys.None ),
					new UltraDayViewKeyActionMapping ( Keys.Enter,	UltraDayViewAction.EndCurrentEditSaveChanges,	 UltraDayViewState.None, UltraDayViewState.AppointmentInEdit, SpecialKeys.All, SpecialKeys.None ),
					new UltraDayViewKeyActionMapping ( Keys.Escape,	UltraDayViewAction.EndCurrentEditDiscardChanges, UltraDayViewState.None, UltraDayViewState.AppointmentInEdit, SpecialKeys.All, SpecialKeys.None ),
					new UltraDayViewKeyActionMapping ( Keys.F2,		UltraDayViewAction.EnterEditMode,				 UltraDayViewState.AppointmentInEdit | UltraDayViewState.DraggingAppointments | UltraDayViewState.ResizingAppointment, UltraDayViewState.AppointmentsSelected, SpecialKeys.All, SpecialKeys.None )
				};

			// Rows are added in array order, so where two rows share a key, the collection's own
			// lookup decides which one wins. Reordering the array can change that outcome for
			// Right and Left.
			for ( int i = 0; i < mappings.Length; i++ )
				this.Add( mappings[i] );
		}

		#endregion // LoadDefaultMappings

		#endregion // Base Class Overrides

		#region Properties

		#region Indexer

		/// <summary>
		/// Indexer. Returns the <see cref="UltraDayViewKeyActionMapping"/> at the specifed index.
		/// </summary>
		/// <param name="index">Zero-based index value identifying the element to retrieve.</param>
		public UltraDayViewKeyActionMapping this[ int index ]
		{
			get
			{
				// Lazily loads the default mappings first, so indexing a fresh collection sees the
				// defaults rather than an empty list.
				this.VerifyMappingsAreLoaded();

				return (UltraDayViewKeyActionMapping)this.GetItem( index );
			}
			set
			{
				// Loading must happen before the write. Otherwise a later lazy load could add the
				// defaults after an entry a caller had already replaced.
				this.VerifyMappingsAreLoaded();

				this.List[ index ] = value;
			}
		}

		#endregion // Indexer

		#endregion // Properties

		#region Methods

		#region GetEnumerator

		/// <summary>
		/// Returns an enumerator that can be used to iterate through the collection.
		/// </summary>
		/// <returns>An <see cref="UltraDayViewKeyActionMappingEnumerator" />.</returns>
		public UltraDayViewKeyActionMappingEnumerator GetEnumerator()
		{
			// Loads the defaults first so that enumerating a never-touched collection yields the
			// default mappings.
			this.VerifyMappingsAreLoaded();

			return new UltraDayViewKeyActionMappingEnumerator( this );
		}

		#endregion // GetEnumerator

		#region CopyTo

		/// <summary>
		/// Copies the elements of the collection to an array, starting at the specified index.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the collection.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> is less than zero.</exception>
		/// <exception cref="ArgumentException">
		/// <para><paramref name="array"/> is multidimensional.</para>
		/// <para>-or-</para>
		/// <para><paramref name="index"/> is equal to or greater than the length of <paramref name="array"/>. </para>
		/// <para>-or-</para>
		/// <para>The number of elements in the collection is greater than the available space from <paramref name="index"/> to the end of the destination <paramref name="array"/></para>
		/// </exception>
		public void CopyTo( UltraDayViewKeyActionMapping[] array, int index )
		{
			// Only narrows the array type; all argument checks are left to the base CopyTo.
			base.CopyTo( array, index );
		}

		#endregion // CopyTo

		#endregion // Methods

		#region Overrides

		#region CreateActionStateMappingsCollection
		/// <summary>
		/// Creates a new instance of the ActionStateMappingsCollection
		/// </summary>
		/// <returns></returns>
		protected override KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection()
		{
			// This table repeats the state masks from LoadDefaultMappings per action, so a change
			// to one table needs the matching change in the other. SelectNextAppointment is
			// blocked while an appointment is in edit and requires a selected time slot, in both
			// this table and its Tab row in the key table.
			// The UltraDayViewState flags are widened to long because ActionStateMapping takes
			// long masks. Combined flags such as AppointmentInEdit | VisibleDaySelected are ORed
			// before the cast.
			return new KeyActionMappingsBase.ActionStateMappingsCollection(
				new ActionStateMapping[]
				{
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.SelectNextAppointment, (long)UltraDayViewState.AppointmentInEdit, (long)UltraDayViewState.TimeSlotSelected ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.SameTimeSlotNextDay, (long)(UltraDayViewState.AppointmentInEdit | UltraDayViewState.VisibleDaySelected), (long)UltraDayViewState.TimeSlotSelected ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.SameTimeSlotPreviousDay, (long)(UltraDayViewState.AppointmentInEdit | UltraDayViewState.VisibleDaySelected), (long)UltraDayViewState.TimeSlotSelected ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.PreviousTimeSlot, (long)UltraDayViewState.AppointmentInEdit, (long)UltraDayViewState.TimeSlotSelected ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.NextTimeSlot, (long)UltraDayViewState.AppointmentInEdit, (long)UltraDayViewState.TimeSlotSelected ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.FirstWorkingHourTimeSlot, (long)UltraDayViewState.AppointmentInEdit, (long)UltraDayViewState.None ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.LastWorkingHourTimeSlot, (long)UltraDayViewState.AppointmentInEdit, (long)UltraDayViewState.None ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.PageUp, (long)UltraDayViewState.None, (long)UltraDayViewState.None ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.PageDown, (long)UltraDayViewState.None, (long)UltraDayViewState.None ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.NextVisibleDay, (long)UltraDayViewState.AppointmentInEdit, (long)UltraDayViewState.VisibleDaySelected ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.PreviousVisibleDay, (long)UltraDayViewState.AppointmentInEdit, (long)UltraDayViewState.VisibleDaySelected ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.DeleteSelectedAppointments, (long)UltraDayViewState.AppointmentInEdit, (long)UltraDayViewState.AppointmentsSelected ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.EndCurrentEditSaveChanges, (long)UltraDayViewState.None, (long)UltraDayViewState.AppointmentInEdit ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.EndCurrentEditDiscardChanges, (long)UltraDayViewState.None, (long)UltraDayViewState.AppointmentInEdit ),
					new ActionStateMapping( Infragistics.Win.UltraWinSchedule.UltraDayViewAction.EnterEditMode, (long)( UltraDayViewState.AppointmentInEdit | UltraDayViewState.DraggingAppointments | UltraDayViewState.ResizingAppointment ), (long)UltraDayViewState.AppointmentsSelected )
				} );

		}
		#endregion //CreateActionStateMappingsCollection

		#endregion //Overrides

		#region UltraDayViewKeyActionMappingEnumerator
		/// <summary>
		/// Enumerator class returned by the <see cref="UltraDayViewKeyActionMappings.GetEnumerator"/> method.
		/// </summary>
		/// 
		/// <seealso cref="Array"/>
		/// <seealso cref="UltraDayViewKeyActionMappings"/>
		public class UltraDayViewKeyActionMappingEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
		{
			#region Constructor

			/// <summary>
			/// Creates a new instance of the <see cref="UltraDayViewKeyActionMappingEnumerator"/>.
			/// </summary>
			/// <param name="mappings">The <see cref="UltraDayViewKeyActionMappings"/> to enumerate over.</param>
			public UltraDayViewKeyActionMappingEnumerator( UltraDayViewKeyActionMappings mappings ) : base( mappings ) { }

			#endregion // Constructor

			#region Properties

			#region Current

			/// <summary>
			/// Gets the current element in the collection.
			/// </summary>
			/// <value>
			/// The current element in the collection.
			/// </value>
			/// <exception cref="InvalidOperationException">
			/// The enumerator is positioned before the first element of the collection or
			/// after the last element.
			/// </exception>
			/// 
			/// <remarks>
			/// <p class="body">The <b>Current</b> property is the strongly-typed version of <b>Object.Current</b>.</p>
			/// </remarks>
			public UltraDayViewKeyActionMapping Current
			{
				get
				{
					// The cast holds as long as every entry is an UltraDayViewKeyActionMapping.
					// Entries stored through the base collection by another route would make this
					// throw InvalidCastException.
					return (UltraDayViewKeyActionMapping)base.Current;
				}
			}

			#endregion // Current

			#endregion // Properties
		}

		#endregion // UltraDayViewKeyActionMappingEnumerator
    } // UltraDayViewKeyActionMappings
}
