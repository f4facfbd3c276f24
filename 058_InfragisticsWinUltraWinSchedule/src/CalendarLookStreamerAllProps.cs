/*
 * Carries the calendar look's settings through .NET serialization. Writing is delegated to the
 * owning UltraCalendarLook's SerializationHelper along with the chosen categories. The
 * deserialization constructor sorts entries by name into fields: collections, the tag, the scroll
 * bar look, a nested CalendarLookStreamer, and one slot per named appearance. Appearance entries
 * are kept as AppearanceHolder objects instead of being turned into Appearance objects at once.
 * Both constructors allocate the holder array sized to the CalendarLookAppearanceIndex enum, so it
 * is never null.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Object that used to serialize the UltraCalendarLook using a 
	///  SerializationInfo object that contains all Calendar Look Entries.
	/// </summary>
	[ Serializable() ]
	public class CalendarLookStreamerAllProps : ISerializable 
	{
		#region Private Members

		/// <summary>
		/// Set only by the internal constructor; a deserialized instance has no owner.
		/// </summary>
		private UltraCalendarLook owningCalendarLook = null;
		internal AppearancesCollection appearances = null;
		
		// The item type is AppearanceHolder so we can avoid deserialzation
		// of all Appearance objects even if they aren't used.
		//
		internal AppearanceHolder[] appearanceHolders = null;

		/// <summary>
		/// Each look collection stays null unless its entry is present in the stream.
		/// </summary>
		internal DaysOfWeekLookCollection	daysOfWeekLook  = null;
        internal DaysOfMonthLookCollection	daysOfMonthLook = null;
        internal DaysOfYearLookCollection	daysOfYearLook  = null;
        internal MonthsOfYearLookCollection	monthsOfYearLook= null;
		internal WeeksOfYearLookCollection	weeksOfYearLook	= null;			

		internal object tagValue = null;

		/// <summary>
		/// Nested streamer read from the "CalendarLookStreamer" entry; it holds the per-year looks.
		/// </summary>
		internal CalendarLookStreamer calendarLookStreamer = null;

		private CalendarLookCategories categories;

		/// <summary>
		/// Scroll bar settings, which stay null when no "ScrollBarLook" entry was read.
		/// </summary>
		internal Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook = null;

		#endregion // Private Members

		#region Constructor

		internal CalendarLookStreamerAllProps( UltraCalendarLook owningCalendarLook, CalendarLookCategories categories )
		{
			this.owningCalendarLook = owningCalendarLook;
			this.categories = categories;
			
			// Allocates one slot per value of CalendarLookAppearanceIndex. The switch below
			// indexes by casting an enum member to int, which fits only if the values run from 0
			// to count - 1.
			int count = System.Enum.GetValues( typeof( UltraCalendarLook.CalendarLookAppearanceIndex ) ).Length;
			this.appearanceHolders = new AppearanceHolder[count];
		}

		#endregion // Constructor
		
		#region Deserialization Constructor

		// the deserialization constructor
		protected CalendarLookStreamerAllProps(SerializationInfo info, 
											 StreamingContext context) 
		{
			// Repeats the constructor's allocation because this path runs instead of that
			// constructor. Slots whose appearance entry is absent stay null.
			int count = System.Enum.GetValues( typeof( UltraCalendarLook.CalendarLookAppearanceIndex ) ).Length;
			this.appearanceHolders = new AppearanceHolder[count];

			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while(enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				// Names must match exactly. Unrecognized entries are skipped, and a repeated name
				// keeps the last one read.
				switch( entry.Name )
				{					
					case "Appearances":
						this.appearances = Utils.DeserializeProperty( entry, typeof( AppearancesCollection ), this.appearances ) as AppearancesCollection;
						break;						

						// Store the appearance holders so the appearances are only
						// deserialized when they are used.
						//					
					case "ActiveDayAppearance":
						// entry.Value is stored as it is. A value that is not an AppearanceHolder
						// becomes null through as, the same as an absent entry.
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.ActiveDay] = entry.Value as AppearanceHolder;
						break;
					case "AllDayEventAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.AllDayEvent] = entry.Value as AppearanceHolder;
						break;
					case "AlternateMonthAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.AlternateMonth] = entry.Value as AppearanceHolder;
						break;
					case "AlternateMonthDayAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.AlternateMonthDay] = entry.Value as AppearanceHolder;
						break;
					case "AlternateMonthHeaderAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.AlternateMonthHeader] = entry.Value as AppearanceHolder;
						break;
					case "AppointmentAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.Appointment] = entry.Value as AppearanceHolder;
						break;
					case "DayAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.Day] = entry.Value as AppearanceHolder;
						break;
					case "DayOfWeekHeaderAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.DayOfWeekHeader] = entry.Value as AppearanceHolder;
						break;
					case "DayWithActivityAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.DayWithActivity] = entry.Value as AppearanceHolder;
						break;
					case "HolidayAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.Holiday] = entry.Value as AppearanceHolder;
						break;
					case "MonthAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.Month] = entry.Value as AppearanceHolder;
						break;
					case "MonthHeaderAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.MonthHeader] = entry.Value as AppearanceHolder;
						break;
					case "NoteAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.Note] = entry.Value as AppearanceHolder;
						break;
					case "SelectedAppointmentAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.SelectedAppointment] = entry.Value as AppearanceHolder;
						break;
					case "SelectedDayAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.SelectedDay] = entry.Value as AppearanceHolder;
						break;
					case "SelectedHolidayAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.SelectedHoliday] = entry.Value as AppearanceHolder;
						break;
					case "SelectedNoteAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.SelectedNote] = entry.Value as AppearanceHolder;
						break;
					case "TrailingDayAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.TrailingDay] = entry.Value as AppearanceHolder;
						break;						
					case "MonthDayAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.MonthDay] = entry.Value as AppearanceHolder;
						break;
					case "WeekAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.Week] = entry.Value as AppearanceHolder;
						break;
					case "WeekHeaderAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.WeekHeader] = entry.Value as AppearanceHolder;
						break;
					case "TodayAppearance":
						this.appearanceHolders[(int)UltraCalendarLook.CalendarLookAppearanceIndex.Today] = entry.Value as AppearanceHolder;
						break;

					case "CalendarLookStreamer":
						// Through this nested streamer, the year looks come back in the same pass.
						this.calendarLookStreamer = Utils.DeserializeProperty( entry, typeof( CalendarLookStreamer ), this.calendarLookStreamer ) as CalendarLookStreamer;
						break;						

					case "DaysOfWeekLook":
						this.daysOfWeekLook = Utils.DeserializeProperty( entry, typeof( DaysOfWeekLookCollection ), this.daysOfWeekLook ) as DaysOfWeekLookCollection;
						break;

                    case "DaysOfMonthLook":
                        this.daysOfMonthLook = Utils.DeserializeProperty(entry, typeof(DaysOfMonthLookCollection), this.daysOfMonthLook) as DaysOfMonthLookCollection;
                        break;

                    case "DaysOfYearLook":
                        this.daysOfYearLook = Utils.DeserializeProperty(entry, typeof(DaysOfYearLookCollection), this.daysOfYearLook) as DaysOfYearLookCollection;
                        break;

                    case "MonthsOfYearLook":
                        this.monthsOfYearLook = Utils.DeserializeProperty(entry, typeof(MonthsOfYearLookCollection), this.monthsOfYearLook) as MonthsOfYearLookCollection;
                        break;							

                    case "WeeksOfYearLook":
						this.weeksOfYearLook = Utils.DeserializeProperty( entry, typeof( WeeksOfYearLookCollection ), this.weeksOfYearLook ) as WeeksOfYearLookCollection ;
						break;										

					case "Tag":
						// Tag goes through DeserializeObjectProperty because its type is not known
						// ahead of time.
						this.tagValue = Utils.DeserializeObjectProperty( entry );
						break;
					case "ScrollBarLook":
                        // Unlike the as casts above, this direct cast throws InvalidCastException
                        // if the returned object is of some other type.
                        this.scrollBarLook = (Infragistics.Win.UltraWinScrollBar.ScrollBarLook)Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarLook), this.scrollBarLook);
						break;
				}
			}
		}

		#endregion // Deserialization Constructor
		
		#region ISerializable Members

		/// <summary>
		/// Callers up the stack must hold SerializationFormatter permission before anything is
		/// written.
		/// </summary>
		[SecurityPermissionAttribute( SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context ) 
		{
			// The helper and the categories decide which entries appear and under which names, so
			// the names in the switch above must stay in step with it.
			owningCalendarLook.SerializationHelper( info, context, this.categories );
		}
		#endregion // ISerializable Members
	}
}
