using System;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Globalization;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Base class for a month in a UltraMonthViewMulti.
	/// </summary>
	[Serializable]
	public class Month : SubObjectBase, ISerializable, ISelectableItem
	{
		#region Constructor

		/// <summary>
		/// Owner, year and month number are fixed here; Reset then puts Enabled and Tag at their
		/// defaults.
		/// </summary>
		internal Month( UltraCalendarInfo owningCalendarInfo, Year owningYear, int month )
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.owningYear = owningYear;
			this.month = month;

			this.Reset();
		}

		#endregion Constructor

		#region Data

		private UltraCalendarInfo owningCalendarInfo;
		private Year owningYear;
		private int month;

		private AppointmentsSubsetCollection appointments;
		private HolidaysSubsetCollection holidays;
		private NotesSubsetCollection notes;

		private bool enabled;
		private const bool enabledDefault = true;

		/// <summary>
		/// Slot index is day number minus one. There are always 31 slots, so in shorter months the
		/// trailing slots stay null.
		/// </summary>
		private Day[] days = new Day[31];

		#endregion Data

		#region GetDay
		internal Day GetDay( int day, bool createIfNull )
		{
			GregorianCalendar gc = new GregorianCalendar();
			// The upper bound is the real length of this month in the owning year. For February
			// 2024 it is 29, so day 30 throws even though slot 29 exists.
			if (day < 1 || day > gc.GetDaysInMonth(this.owningYear.YearNumber, this.month))
			{
				StringBuilder sb = new StringBuilder(100);
				sb.Append("Invalid value '");
				sb.Append( day );
				sb.Append("' supplied for month number.  Must be in the range 1-");
				sb.Append( gc.GetDaysInMonth(this.owningYear.YearNumber, this.month).ToString() );
				sb.Append(".");

				throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_12"), sb.ToString());
			}

			// Days are created lazily. When the slot is null, createIfNull is false and the date
			// has no activity, null is returned.
			if ( this.days[day-1] == null )
			{
				// If the day is null, don't create it unless it is forced, or some info
				// is associated with the date.
				//
				if ( createIfNull || this.owningCalendarInfo.DoesDateRangeHaveActivity( new DateTime(this.owningYear.YearNumber, this.month, day) ) )
				{
					this.days[day-1] = new Day( this.owningCalendarInfo, this, day );
					// Day changes are forwarded through this handler. OnSubObjectPropChanged then
					// re-raises them as PropertyIds.Day.
					this.days[day-1].SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					InitializeDayEventArgs e = new InitializeDayEventArgs( this.days[day-1] );
					// InitializeDay fires only when a Day is first created, after it is stored and
					// hooked up. Handlers therefore see the same instance that later calls return.
					this.owningCalendarInfo.FireInitializeDay( e );
				}
			}
			return this.days[day-1];
		}

		#endregion GetDay

		#region Properties

		/// <summary>
		/// Gets a reference to the <see cref="Year"/> instance this month belongs to.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Year Year
		{
			get
			{
				return this.owningYear;
			}
		}

		/// <summary>
		/// Gets the month number [1-12].
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public int MonthNumber
		{
			get
			{
				return this.month;
			}
		}

		#endregion Properties

		#region InitCalendarInfo


		/// <summary>
		/// After deserialization the month and its days have no owners. This wires the owners into
		/// the month and into every day that already exists.
		/// </summary>
		internal void InitCalendarInfo( UltraCalendarInfo owningCalendarInfo, Year owningYear )
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.owningYear = owningYear;
			for (int i = 0; i < 31; i++)
			{
				if (this.days[i] != null)
				{
					this.days[i].InitCalendarInfo(owningCalendarInfo, this);
					this.days[i].SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}
			}
		}
		#endregion InitCalendarInfo

		#region Constructor (Serialization Ctor)
		/// <summary>
		/// Initializes a new instance of the <see cref="Month"/> object based on 
		/// the serialization data.
		/// </summary>		
		protected Month( SerializationInfo info, StreamingContext context )
		{
			// Reset runs first so entries missing from the stream keep their defaults, for example
			// Enabled stays true. The owner references stay null until InitCalendarInfo is called.
			this.Reset();

			#region Deserialize
			foreach (SerializationEntry entry in info)
			{
				// Day entries are matched by type before the name switch, because their names are
				// day numbers written by GetObjectData.
				if ( typeof(Day) == entry.ObjectType )
				{
					// The entry name is the day number, so "5" fills slot 4.
					this.days[int.Parse(entry.Name)-1] = 
						(Day)Utils.DeserializeProperty( entry,
						typeof(Day),
						this.days[int.Parse(entry.Name)-1] );
					continue;
				}
				switch ( entry.Name )
				{
					case "Enabled":
						
						this.enabled = (bool)Utils.DeserializeProperty( entry,
							typeof(bool),
							this.enabled );
						break;
			
					case "MonthNumber":
			
						this.month = (int)Utils.DeserializeProperty( entry,
							typeof(int), 
							this.month );					
						break;

					case "Tag":						
						this.DeserializeTag( entry );
						break;
				}
			}
			#endregion Deserialize
		}
		#endregion Constructor (Serialization Ctor)

		#region GetObjectData
		/// <summary>
		/// ISerializable.GetObjectData implementation.
		/// </summary>
		/// <param name="info">Serialization Info.</param>
		/// <param name="context">Streaming context.</param>
		[SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			#region Days
			for ( int i = 0; i < 31; i++ )
			{
				// Only days that hold state of their own are written, keyed by day number.
				if ( this.days[i] != null && this.days[i].ShouldSerialize() )
				{
					Utils.SerializeProperty( info,
						this.days[i].DayNumber.ToString(),
						this.days[i] );
				}
			}
			#endregion Days	

			#region Enabled
			// Enabled defaults to true, so it is written only when it is false.
			if (this.ShouldSerializeEnabled() )
			{
				Utils.SerializeProperty( info,
					"Enabled",
					this.enabled );
			}
			#endregion Enabled

			#region Tag
			this.SerializeTag( info );
			#endregion Tag

			#region MonthNumber
			// MonthNumber is always written so the deserializing constructor can restore which
			// month this is.
			Utils.SerializeProperty( info, 
					"MonthNumber",
					this.month );
			#endregion MonthNumber
		}

		#endregion GetObjectData

		#region ShouldSerialize

		/// <summary>
		/// The month is worth saving if its own Enabled or Tag is set, or if any created day has
		/// state to save.
		/// </summary>
		internal bool ShouldSerialize()
		{
			if (ShouldSerializeEnabled() || ShouldSerializeTag()) return true;
			
			for ( int i = 0; i < 31; i++ )
			{
				if ( this.days[i] != null && this.days[i].ShouldSerialize() )
					return true;
			}
			return false;
		}


		#endregion ShouldSerialize

		#region Appointments

		/// <summary>
		/// Gets a collection of appointments specific to this month.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_Month_P_Appointments")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AppointmentsSubsetCollection Appointments
		{
			get
			{
				if ( this.appointments == null )
				{
					// The range runs from the first to the last day of the month, inclusive. For
					// April that is the 1st to the 30th. The collection is built on first access
					// and then cached.
					this.appointments = new AppointmentsSubsetCollection(
						this.owningCalendarInfo,
						new DateTime(this.owningYear.YearNumber, this.month, 1),
						new DateTime(this.owningYear.YearNumber, this.month, this.DaysInMonth),
						true );
				}
				return this.appointments;
			}
		}

		#endregion Appointments

		#region Holidays

		/// <summary>
		/// Gets a collection of holidays specific to this month.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_Month_P_Holidays")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HolidaysSubsetCollection Holidays
		{
			get
			{
				if ( this.holidays == null )
				{
					// Same first-to-last-day range as Appointments, also built once and cached.
					this.holidays = new HolidaysSubsetCollection(
						this.owningCalendarInfo,
						new DateTime(this.owningYear.YearNumber, this.month, 1),
						new DateTime(this.owningYear.YearNumber, this.month, this.DaysInMonth) );
				}
				return this.holidays;
			}
		}

		#endregion Holidays

		#region Notes

		/// <summary>
		/// Gets a collection of Notes specific to this month.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_Month_P_Notes")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NotesSubsetCollection Notes
		{
			get
			{
				if ( this.notes == null )
				{
					// Same first-to-last-day range as Appointments, also built once and cached.
					this.notes = new NotesSubsetCollection(
							this.owningCalendarInfo,
							new DateTime(this.owningYear.YearNumber, this.month, 1),
							new DateTime(this.owningYear.YearNumber, this.month, this.DaysInMonth) );
				}
				return this.notes;
			}
		}

		#endregion Notes

		#region Enabled

		/// <summary>
		/// Gets or sets whether or not this month is enabled.  A disabled month has
		/// no appointments/holidays/notes displayed within it.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_Month_P_Enabled")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				if ( value != this.enabled )
				{
					this.enabled = value;
					this.NotifyPropChange((Enum)PropertyIds.Enabled);
				}
			}
		}

		/// <summary>
		/// Returns true if the property should be serialized 
		/// by the designer.
		/// </summary>
		/// <returns>A boolean indicating whether the property should be serialized.</returns>
		protected bool ShouldSerializeEnabled()
		{
			// True only when Enabled differs from its default of true.
			return enabled == false;
		}

		/// <summary>
		/// Resets the Enabled property to its default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEnabled()
		{
			this.Enabled = enabledDefault;
		}

		#endregion Enabled

		#region HasActivity

		/// <summary>
		/// Returns true if any of the appointments, notes, or holidays in this collection
		/// are in the calendar's visible period.  (may be a day that overlaps out of the month)
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public bool HasActivity
		{
			get
			{
				// Reading this creates all three subset collections if they do not exist yet.
				return this.Appointments.Count > 0 || 
					this.Holidays.Count > 0 || 
					this.Notes.Count > 0;
			}
		}

		#endregion HasActivity

		#region DaysInMonth

		/// <summary>
		/// Gets the number of days in this month
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public int DaysInMonth
		{
			get
			{ 
				GregorianCalendar gc = new GregorianCalendar();
				return gc.GetDaysInMonth(this.owningYear.YearNumber, this.month);
			}
		}

		#endregion DaysInMonth

		#region EnabledResolved
		/// <summary>
		/// Gets whether or not this month is enabled.  This resolves a month
		/// bind though the parent calendar's combo rule collection.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_Month_P_EnabledResolved")]
		public bool EnabledResolved
		{
			get
			{ 
				// This value can differ from Enabled, because the owning calendar info decides it
				// from the month and year numbers.
				return this.owningCalendarInfo.IsMonthEnabled( this.month, this.owningYear.YearNumber );
			}
		}

		#endregion EnabledResolved

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property has changed on a day object.
		/// </summary>
		/// <param name="propChange">A <see cref="PropChangeInfo"/> instance containing the event parameters.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			if ( propChange.Source.GetType() == typeof(Day) )
			{
				this.NotifyPropChange( (Enum)PropertyIds.Day, propChange );
			}
		}
		#endregion OnSubObjectPropChanged
        
		#region ToString
		/// <summary>
		/// Returns a string representation of this Month object.
		/// </summary>
		/// <returns>A string representation of this Month object.</returns>
		public override string ToString()
		{
			string monthName = DateTimeFormatInfo.CurrentInfo.MonthNames[ this.MonthNumber - 1].ToString();
			return this.GetType().Name + " [" + (this.MonthNumber - 1).ToString("d1") + "] - " + monthName;
		}
		#endregion ToString

		#region ISelectableItem Implementation

		bool Infragistics.Shared.ISelectableItem.IsTabStop
		{
			get
			{
				return true;
			}
		}

		bool Infragistics.Shared.ISelectableItem.IsDraggable
		{
			get
			{
				return false;
			}
		}

		bool Infragistics.Shared.ISelectableItem.IsSelectable
		{
			get
			{
				// A month that resolves as disabled can never be selected.
				return this.EnabledResolved;
			}
		}

		bool Infragistics.Shared.ISelectableItem.IsSelected
		{
			get
			{
				if (!this.EnabledResolved)
					return false;

				int month = this.MonthNumber;

				// Checks every date of the month; the loop stops once AddDays crosses into the
				// next month. April therefore needs all 30 dates in the selected ranges, and a
				// single gap returns false.
				for (DateTime date = new DateTime(this.Year.YearNumber, month, 1); date.Month == month; date = date.AddDays(1))
				{
					if (!this.owningCalendarInfo.SelectedDateRanges.Exists(date, false))
						return false;
				}

				return true;
			}
		}
		#endregion

        #region OperatorOverloads

        /// <summary>
        /// Operator overload.
        /// </summary>
        /// <param name="m1">First month instance.</param>
        /// <param name="m2">Second month instance.</param>
        public static bool operator>(Month m1, Month m2)
        {
            // Orders by year first, then month: January 2025 > December 2024. Both arguments are
            // dereferenced, so a null operand throws NullReferenceException.
            return ((m1.Year.YearNumber > m2.Year.YearNumber) || 
                    (m1.Year.YearNumber == m2.Year.YearNumber && m1.MonthNumber > m2.MonthNumber));
        }

        /// <summary>
        /// Operator overload.
        /// </summary>
        /// <param name="m1">First month instance.</param>
        /// <param name="m2">Second month instance.</param>
        public static bool operator<(Month m1, Month m2)
        {
            return ((m1.Year.YearNumber < m2.Year.YearNumber) || 
                    (m1.Year.YearNumber == m2.Year.YearNumber && m1.MonthNumber < m2.MonthNumber));
        }

        /// <summary>
        /// Operator overload.
        /// </summary>
        /// <param name="m1">First month instance.</param>
        /// <param name="m2">Second month instance.</param>
        public static bool operator<=(Month m1, Month m2)
        {
            // Equality here compares year and month numbers, so two different Month instances for
            // the same month count as equal.
            return ((m1.Year.YearNumber == m2.Year.YearNumber && m1.MonthNumber == m2.MonthNumber) ||
                    (m1 < m2));
        }

        /// <summary>
        /// Operator overload.
        /// </summary>
        /// <param name="m1">First month instance.</param>
        /// <param name="m2">Second month instance.</param>
        public static bool operator>=(Month m1, Month m2)
        {
            return ((m1.Year.YearNumber == m2.Year.YearNumber && m1.MonthNumber == m2.MonthNumber) ||
                (m1 > m2));
        }
		#endregion //OperatorOverloads

		#region CalendarInfo

		/// <summary>
		/// Returns the calendar info associated with this instance.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraCalendarInfo CalendarInfo
		{
			get
			{
				return this.owningCalendarInfo;
			}
		}
		#endregion //CalendarInfo

		#region Static Methods

		/// <summary>
		/// Tests if m1 is greater than m2.
		/// </summary>
		/// <param name="m1">A month instance.</param>
		/// <param name="m2">A month instance.</param>
		/// <returns>True if month1 is greater than month2.</returns>
		public static bool GreaterThan( Month m1, Month m2 )
		{
			return m1 > m2;
		}

		/// <summary>
		/// Tests if m1 is greater than or equal to m2.
		/// </summary>
		/// <param name="m1">A month instance.</param>
		/// <param name="m2">A month instance.</param>
		/// <returns>True if month1 is greater than or equal month2.</returns>
		public static bool GreaterThanOrEqual( Month m1, Month m2 )
		{
			return m1 >= m2;
		}

		/// <summary>
		/// Tests if m1 is less than m2.
		/// </summary>
		/// <param name="m1">A month instance.</param>
		/// <param name="m2">A month instance.</param>
		/// <returns>True if month1 is less than month2.</returns>
		public static bool LessThan( Month m1, Month m2 )
		{
			return m1 < m2;
		}

		/// <summary>
		/// Tests if m1 is less than or equal to m2.
		/// </summary>
		/// <param name="m1">A month instance.</param>
		/// <param name="m2">A month instance.</param>
		/// <returns>True if month1 is less than or equal month2.</returns>
		public static bool LessThanOrEqual( Month m1, Month m2 )
		{
			return m1 <= m2;
		}
		#endregion //Static Methods

        #region Reset

        /// <summary>
        /// Resets the Enabled and Tag properties to their default state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void Reset()
        {
            // If Enabled was false, resetting it raises a change notification through the Enabled
            // setter.
            this.ResetEnabled();
			this.ResetTag();
        }
        #endregion Reset

	}
}
