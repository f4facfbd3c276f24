/*
 * Lets the calendar info's per-year data and its full property set pass through .NET serialization
 * via ISerializable. When writing, CalendarInfoStreamer records a "count" entry and then one entry
 * for each Year that reports ShouldSerialize, named by its year number.
 * CalendarInfoStreamerAllProps hands all of its writing to the owning UltraCalendarInfo. When
 * reading, each class rebuilds plain fields from the SerializationInfo entries. The all-props
 * class also reads a nested CalendarInfoStreamer from its "CalendarInfoStreamer" entry, and that
 * streamer exposes the years through DeserializedYears.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;

using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Object that is used to serialize the UltraCalendarInfo.
	/// </summary>
	[ Serializable(), EditorBrowsable( EditorBrowsableState.Advanced ) ]
	public class CalendarInfoStreamer : ISerializable 
	{
		#region Private Members

		/// <summary>
		/// Set only by the internal constructor, so it is null on a deserialized instance;
		/// GetObjectData writes nothing while it is null.
		/// </summary>
		private UltraCalendarInfo owningCalendarInfo = null;
		
		/// <summary>
		/// Filled only by the deserialization constructor. Its length comes from the "count" entry,
		/// which counts every year in the hash, including years that were not written.
		/// </summary>
		private Year[] deserializedYears = null;
		
		#endregion // Private Members

		#region Constructor

		internal CalendarInfoStreamer(UltraCalendarInfo owningCalendarInfo)
		{
			// just store the reference, we will use it lader on in the serialize below
			this.owningCalendarInfo = owningCalendarInfo;
			
		}

		#endregion // Constructor

		#region Deserialization Constructor

		// the deserialization constructor
		protected CalendarInfoStreamer(SerializationInfo info, StreamingContext context) 
		{
			// After the deserialization is complete, UltraCalendarInfo will have to add the
			// deserialized items to its collections. Rather than storing them in the
			// SerializationInfo, store them in our own array of Years.
			//
			int yIdx = 0;
			// Year entries are named by year numbers such as "2004", which no fixed case label can
			// match. They are therefore picked out by their recorded type, and every other entry
			// is matched by name.
			SerializationInfoEnumerator enumerator = info.GetEnumerator( );
            while ( enumerator.MoveNext( ) )
            {
				SerializationEntry entry = enumerator.Current;
                				
				if ( typeof( Year ) == entry.ObjectType )
				{
						
					Year year = Utils.DeserializeProperty( entry, typeof( Year ) , null ) as Year;
					// Writes into the array created by the "count" case, so that entry must be
					// enumerated before any Year entry; GetObjectData adds it first. Years are
					// stored in enumeration order, not indexed by year number.
					this.deserializedYears[yIdx++] = year;
				}
				else
				{					
					switch ( entry.Name )
					{
						case "count":
						{
							int count =	(int)Utils.DeserializeProperty( entry, typeof( int ), 0 );
							// Example: a hash with 3 years, 2 of which pass ShouldSerialize,
							// writes count 3, which gives a 3-slot array whose last slot stays
							// null after both years are read.
							this.deserializedYears = new Year[ count ];
							break;
						}
					}																												
				}				
			}
			
		}

		#endregion // Deserialization Constructor
		
		#region ISerializable Members

		/// <summary>
		/// The demand requires every caller up the stack to hold SerializationFormatter permission
		/// before any data is written.
		/// </summary>
		[SecurityPermissionAttribute( SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context ) 
		{			
			// With no owner, nothing is written, not even "count", so deserializing that data
			// leaves DeserializedYears null.
			if (this.owningCalendarInfo == null)
				return;

			// Sets the assembly name recorded for this type in the stream, so readers resolve
			// CalendarInfoStreamer against that assembly name.
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";
			
			// save the count in a property for re-instation upon deserialization
			Utils.SerializeProperty( info, "count", this.owningCalendarInfo.YearHash.Count ); 
			
			// now loop throught each of the child colleciton objects and serialize them
			foreach ( System.Collections.DictionaryEntry entry in this.owningCalendarInfo.YearHash )
			{
				// Years that do not need serializing are skipped here, but the count written above
				// still includes them.
				if ( ((Year)entry.Value).ShouldSerialize() ) 
				{
					// The year number as text serves as the entry name; for example, year 2004 is
					// written as "2004".
					Utils.SerializeProperty( info, ((Year)entry.Value).YearNumber.ToString(), (Year)entry.Value );
				}
			}
		}
		#endregion // ISerializable Members
		
		#region Properties
		// Returns the deserialized Year array.
		// 
		internal Year[] DeserializedYears
		{
			get
			{
				// Null until deserialization has run and a "count" entry was read.
				return this.deserializedYears;
			}
		}
		#endregion // Properties
	}

	/// <summary>
	/// Object that is used to serialize all properties of the UltraCalendarInfo.
	/// </summary>
	[ Serializable() ]
	public class CalendarInfoStreamerAllProps : ISerializable 
	{
		#region Member Variables

		/// <summary>
		/// These initializers hold the defaults. The deserialization constructor overwrites only
		/// the fields whose entry names it finds, so any property absent from the stream keeps
		/// these values.
		/// </summary>
		internal DateTime minDate = UltraCalendarInfo.minDateDefault;
		internal DateTime maxDate = UltraCalendarInfo.maxDateDefault;
		internal AppearancesCollection appearances = null;
		internal AppointmentsCollection appointments = null;
		internal HolidaysCollection holidays = null;
		internal NotesCollection notes = null;
		internal int maxSelectedDays = 500;
		private CalendarInfoCategories categories;
		internal DaysOfWeekCollection daysOfWeek = null;
        internal DaysOfMonthCollection daysOfMonth = null;
        internal DaysOfYearCollection daysOfYear = null;
        internal MonthsOfYearCollection monthsOfYear = null;
        internal WeeksOfYearCollection weeksOfYear = null;
        internal System.Globalization.CalendarWeekRule weekRule = System.Globalization.CalendarWeekRule.FirstFourDayWeek;
		internal FirstDayOfWeek firstDayOfWeek = FirstDayOfWeek.Default;
		internal object tagValue = null;
		internal SelectType selectTypeActivity = SelectType.ExtendedAutoDrag;
		internal SelectType selectTypeDay = SelectType.Extended;
		internal DateTime workDayStartTime = UltraCalendarInfo.workDayStartTimeDefault;
		internal DateTime workDayEndTime = UltraCalendarInfo.workDayEndTimeDefault;
		private UltraCalendarInfo owningCalendarInfo = null;
		/// <summary>
		/// Holds the nested per-year streamer read from the "CalendarInfoStreamer" entry; its
		/// DeserializedYears carries the year data.
		/// </summary>
		internal CalendarInfoStreamer calendarInfoStreamer = null;
		internal System.Drawing.Image reminderImage = null;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Used when writing: keeps the owner and the category selection that GetObjectData later
		/// passes on.
		/// </summary>
		internal CalendarInfoStreamerAllProps( UltraCalendarInfo owningCalendarInfo, CalendarInfoCategories categories )
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.categories = categories;
		}

		#endregion // Constructor
				
		#region Deserialization Constructor

		// the deserialization constructor
		protected CalendarInfoStreamerAllProps(SerializationInfo info, StreamingContext context) 
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while(enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				// Entries are matched by exact, case-sensitive name. Unknown names are ignored,
				// and a repeated name leaves the last value read.
				switch( entry.Name )
				{					
					case "Appearances":
						// Each call passes the field's current value, the default from its
						// initializer, as the third argument.
						this.appearances = Utils.DeserializeProperty( entry, typeof( AppearancesCollection ), this.appearances ) as AppearancesCollection;
						break;						

					case "Appointments":
						this.appointments = Utils.DeserializeProperty( entry, typeof( AppointmentsCollection ), this.appointments ) as AppointmentsCollection;
						break;						

					case "CalendarInfoStreamer":
						this.calendarInfoStreamer = Utils.DeserializeProperty( entry, typeof( CalendarInfoStreamer ), this.calendarInfoStreamer ) as CalendarInfoStreamer;
						break;						

					case "DaysOfWeek":
						this.daysOfWeek = Utils.DeserializeProperty( entry, typeof( DaysOfWeekCollection ), this.daysOfWeek ) as DaysOfWeekCollection;
						break;

                    case "DaysOfMonth":
                        this.daysOfMonth = Utils.DeserializeProperty(entry, typeof(DaysOfMonthCollection), this.daysOfMonth) as DaysOfMonthCollection;
                        break;

                    case "DaysOfYear":
                        this.daysOfYear = Utils.DeserializeProperty(entry, typeof(DaysOfYearCollection), this.daysOfYear) as DaysOfYearCollection;
                        break;

                    case "MonthsOfYear":
                        this.monthsOfYear = Utils.DeserializeProperty(entry, typeof(MonthsOfYearCollection), this.monthsOfYear) as MonthsOfYearCollection;
                        break;

                    case "WeeksOfYear":
                        this.weeksOfYear = Utils.DeserializeProperty(entry, typeof(WeeksOfYearCollection), this.weeksOfYear) as WeeksOfYearCollection;
                        break;

					case "FirstDayOfWeek":
						// Enum and value-type results are unboxed with a direct cast, which throws
						// if the returned object is null or of another type. Reference results use
						// as and become null instead.
						this.firstDayOfWeek = (FirstDayOfWeek)Utils.DeserializeProperty( entry, typeof( FirstDayOfWeek ), this.firstDayOfWeek ) ;
						break;

					case "Holidays":
						this.holidays = Utils.DeserializeProperty( entry, typeof( HolidaysCollection ), this.holidays ) as HolidaysCollection;
						break;

					case "MaxDate":
						this.maxDate = (DateTime)Utils.DeserializeProperty( entry, typeof( DateTime ), this.maxDate ) ;
						break;

					case "MaxSelectedDays":
						this.maxSelectedDays = (int)Utils.DeserializeProperty( entry, typeof( int ), this.maxSelectedDays ) ;
						break;

					case "MinDate":
						this.minDate = (DateTime)Utils.DeserializeProperty( entry, typeof( DateTime ), this.minDate ) ;
						break;

					case "Notes":
						this.notes = Utils.DeserializeProperty( entry, typeof( NotesCollection ), this.notes ) as NotesCollection ;
						break;

					case "SelectTypeActivity":
						this.selectTypeActivity = (SelectType)Utils.DeserializeProperty( entry, typeof( SelectType ), this.selectTypeActivity ) ;
						break;

					case "SelectTypeDay":
						this.selectTypeDay = (SelectType)Utils.DeserializeProperty( entry, typeof( SelectType ), this.selectTypeDay ) ;
						break;

					case "Tag":
						// Tag is read with DeserializeObjectProperty because its type is not fixed
						// in advance.
						this.tagValue = Utils.DeserializeObjectProperty( entry );
						break;

					case "WeekRule":
						this.weekRule = (System.Globalization.CalendarWeekRule)Utils.DeserializeProperty( entry, typeof( System.Globalization.CalendarWeekRule ), this.weekRule ) ;
						break;

					case "WorkDayStartTime":
						this.workDayStartTime = (DateTime)Utils.DeserializeProperty( entry, typeof( DateTime ), this.workDayStartTime ) ;
						break;

					case "WorkDayEndTime":
						this.workDayEndTime = (DateTime)Utils.DeserializeProperty( entry, typeof( DateTime ), this.workDayEndTime ) ;
						break;

					case "ReminderImage":
						this.reminderImage = (System.Drawing.Image)Utils.DeserializeProperty( entry, typeof( System.Drawing.Image ), this.reminderImage ) ;
						break;

				}
			}
		}

		#endregion // Deserialization Constructor
		
		#region ISerializable Members

		[SecurityPermissionAttribute( SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context ) 
		{
			// All writing is left to the owner's SerializationHelper, using the categories chosen
			// at construction; this includes which entries appear and their names. The names in
			// the reading switch above must stay in step with it.
			this.owningCalendarInfo.SerializationHelper( info, context, this.categories );
		}
		#endregion // ISerializable Members		
	}
}
