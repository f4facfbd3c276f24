using System;
using System.Text;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared.Serialization;
using Infragistics.Shared;



namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Represents information about an individual year.  
	/// </summary>
	///
	[Serializable()]
	public class Year : SubObjectBase, ISerializable
	{
		private UltraCalendarInfo owningCalendarInfo;
		private int year;

		private AppointmentsSubsetCollection appointments;
		private HolidaysSubsetCollection holidays;
		private NotesSubsetCollection notes;

		private bool enabled;
		private const bool enabledDefault = true;

		private static DateTime startOfWeekOneDefault = new DateTime(1, 1, 1); // An 'empty' date, practically.

		// Information for each month and week in the year.  This object is created on demand when a property of array is accessed.
		//
		Month[] months = new Month[12];
		Week[] weeks = new Week[54];

		// Frequently used values that we store by year.  We can cache these values, but need to update them for each calendar week
		// version (to indicate when the cached information is stale).
		//
		private int weekVersion = -1;
		private DateTime startOfWeekOne;
		private int lastWeekInYear = -1;


		/// <summary>
		/// Constructor.
		/// </summary>
		///
		internal Year(UltraCalendarInfo owningCalendarInfo, int year)
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.year = year;

            // Reset runs before the week cache is filled. It clears startOfWeekOne to the marker,
            // which the refresh below then overwrites.
            Reset();
	

            // Initialze some cache variables as part of year construction.
            //
            this.UpdateWeekVersionInfo();
		}

        /// <summary>
        /// The year caches the start of week one and the last week number. The calendar's
        /// WeekVersion tells when those values, and any weeks beyond the last week, are stale.
        /// </summary>
        private void UpdateWeekVersionInfo()
        {
            // This is the mechanism that tells us when the underlying week information is valid for the 'startOfWeekOne' variable.
            //
            if (this.weekVersion != CalendarInfo.WeekVersion)
            {
                // When the versions differ, both cached values are recomputed together, so the
                // start date and the last week number always come from the same week settings.
                this.startOfWeekOne = CalendarInfo.GetDateForFirstDayOfWeek(1, year);
                this.lastWeekInYear = CalendarInfo.LastWeekNumberInYear(year);

                // If the week version has changed, and we have an array containing week objects, release vars before
                // setting the week version to the current value.
                //
                for (int i = this.lastWeekInYear + 1; i <= 54; i++)
                {
                    Week week = this.weeks[i-1];
                    if (week != null)
                    {
                        week.SubObjectPropChanged  -= base.SubObjectPropChangeHandler;
                        this.weeks[i-1] = null;
                    }
                }

                // The version is stored only after the cache is rebuilt. Until then, a mismatch
                // sends every caller back through the refresh.
                this.weekVersion = CalendarInfo.WeekVersion;
            }
        }

        /// <summary>
		/// Resets Tag and other public visible properties.
		/// </summary>
        //
		public void Reset()
		{
			ResetEnabled();
            ResetStartOfWeekOne();

			ResetTag();
		}

		/// <summary>
		/// Returns true if a month class instance has been defined for the given month number.
		/// </summary>
		///	<param name="month">Number of the month.  Must be in the range 1-12</param>
		internal bool MonthExists(int month)
		{
			if (month < 1 || month > 12)
			{
				string sMessage = "Invalid value '" + month.ToString() + "' supplied for month number.  Must be in the range 1-12.";
				throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_112"), sMessage);
			}

			return (this.months[month-1] != null);
		}

		/// <summary>
		/// Returns true if a week class instance has been defined for the given week number.
		/// </summary>
		///	<param name="week">Number of the week.  Must be in the range 1-54</param>
		internal bool WeekExists(int week)
		{
			if (week < 1 || week > 54)
			{
				string sMessage = "Invalid value '" + week.ToString() + "' supplied for week number.  Must be in the range 1-54.";
				throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_114"), sMessage);
			}

			return (this.weeks[week-1] != null);
		}

		/// <summary>
		/// Returns a Month class instance for the year and month number.
		/// </summary>
		///	<param name="month">Number of the month.  Must be in the range 1-12</param>
		internal Month GetMonth(int month)
		{
			if (month < 1 || month > 12)
			{
				string sMessage = "Invalid value '" + month.ToString() + "' supplied for month number.  Must be in the range 1-12.";
				throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_112"), sMessage);
			}

			// If the specified month has not yet been constructed, go ahead and build it.
			//
			if (this.months[month-1] == null)
			{
				months[month-1] = new Month(owningCalendarInfo, this, month);
				// The handler is hooked before InitializeMonth fires, so changes made by event
				// handlers during initialization reach this year.
				months[month-1].SubObjectPropChanged += base.SubObjectPropChangeHandler;

				InitializeMonthEventArgs eArgs = new InitializeMonthEventArgs(this.months[month-1]);
				this.owningCalendarInfo.FireInitializeMonth(eArgs);
			}

			return this.months[month-1];
		}

		/// <summary>
		/// Returns a Week class instance for the year and week number.
		/// </summary>
		///	<param name="week">Number of the week.  Must be in the range 1-54.</param>
		internal Week GetWeek(int week)
		{
			if (week < 1 || week > 54)
			{
				string sRangeMessage = "Invalid value '" + week.ToString() + "' supplied for week number.  Must be in the range 1-54.";
				throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_114"), sRangeMessage);
			}

			// Update week version info if needed.
			//
			this.UpdateWeekVersionInfo();

			// If the week has not yet been constructed, go ahead and build it.
			//
			if (this.weeks[week-1] == null)
			{
				// This check runs only when the week has to be built. It relies on the refresh
				// just above having cleared any cached week past the current last week.
				if (week > this.lastWeekInYear)
				{
					string sMessage = CalendarInfo.WeekDoesNotExistErrorString(week, year);
					// Week numbers 1-54 pass the range check above. A week that is in range but
					// not in this year (such as 54 in a 52-week year) is rejected here instead.
					throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_49"), sMessage);
				}

				// Weeks are built only on first access and then reused, so InitializeWeek fires
				// once per week object unless the cache clears it.
				weeks[week-1] = new Week(owningCalendarInfo, this, week);
				weeks[week-1].SubObjectPropChanged += base.SubObjectPropChangeHandler;

				InitializeWeekEventArgs eArgs = new InitializeWeekEventArgs(this.weeks[week-1]);
				this.owningCalendarInfo.FireInitializeWeek(eArgs);
			}
			
			return this.weeks[week-1];
		}

		/// <summary>
		/// Constructor.  Used by deserializer.
		/// </summary>
		///
		protected Year(SerializationInfo info, StreamingContext context) : base()
		{
			// In this path there is no owning calendar yet. Reset must not depend on it, and
			// InitCalendarInfo has to be called later to attach the owner and rehook the
			// sub-objects.
			Reset();

			// Deserialize
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				
				if (entry.ObjectType == typeof(Month))
				{
					// The entry name is the month number written by GetObjectData, so it maps back
					// to the slot at index name minus 1.
					this.months[int.Parse(entry.Name) - 1] = (Month)Utils.DeserializeProperty(entry, typeof(Month), this.months[int.Parse(entry.Name) - 1]);
					continue;
				}

				if (entry.ObjectType == typeof(Week))
				{
					// Restored weeks are not checked against the year's last week here. The next
					// week-version refresh clears any that no longer fit.
					this.weeks[int.Parse(entry.Name) - 1] = (Week)Utils.DeserializeProperty(entry, typeof(Week), this.weeks[int.Parse(entry.Name) - 1]);
					continue;
				}
	
				switch (entry.Name)
				{
					case ("Enabled"):
						this.enabled = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.enabled);
						break;
					
					case ("Tag"):					
						this.DeserializeTag(entry);
						break;
					
					case ("YearNumber"):
                        this.year = (int)Utils.DeserializeProperty(entry, typeof(int), this.year);
                        break;

					default:
						// Unknown entries are ignored in release builds, so newer data still
						// loads.
						System.Diagnostics.Debug.Assert(false, "Invalid entry in Year de-serialization ctor.");
						break;
				}
			}
		}

		/// <summary>
		/// GetObjectData.
		/// </summary>
		/// <param name="info">SerializationInfo.</param>
		/// <param name="context">StreamingContext.</param>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Keep track of originating assembly.
			//
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";


			// Serialize array of months
			//
			for (int i = 0; i < this.months.Length; i++)
			{
				if (this.months[i] != null && this.months[i].ShouldSerialize() == true)
				{
					Utils.SerializeProperty(info, this.months[i].MonthNumber.ToString(), this.months[i]);
				}
			}


			// Serialize array of weeks
			//
			this.UpdateWeekVersionInfo();
			for (int i = 0; i < this.weeks.Length; i++)
			{
				if (this.weeks[i] != null && this.weeks[i].ShouldSerialize() == true)
				{
					Utils.SerializeProperty(info, this.weeks[i].WeekNumber.ToString(), this.weeks[i]);
				}
			}


			// Serialize property values
			//
			if (this.ShouldSerializeEnabled())
				Utils.SerializeProperty(info, "Enabled", enabled);

			this.SerializeTag(info);

			// The year number is always written so that the deserializing constructor can restore
			// it. That constructor has no year argument.
			Utils.SerializeProperty(info, "YearNumber", year);
		}

		
		/// <summary>
		/// A true result means this year has something beyond default values that is worth
		/// persisting.
		/// </summary>
		internal bool ShouldSerialize()
		{
			if (this.ShouldSerializeEnabled() || this.ShouldSerializeTag() )
			{
				return true;
			}

			// Months and weeks are both checked here.
			for (int i = 0; i < this.months.Length; i++)
			{
				if (this.months[i] != null && this.months[i].ShouldSerialize() == true)
				{
					return true;
				}
			}

			for (int i = 0; i < this.weeks.Length; i++)
			{
				if (this.weeks[i] != null && this.weeks[i].ShouldSerialize() == true)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Initializes the calendarinfo.
		/// </summary>
		/// <param name="owningCalendarInfo">The owning calendarinfo.</param>
        internal void InitCalendarInfo(UltraCalendarInfo owningCalendarInfo)
        {
            this.owningCalendarInfo = owningCalendarInfo;

            for (int i = 0; i < this.months.Length; i++)
            {
                if (this.months[i] != null)
                {
                    months[i].InitCalendarInfo(owningCalendarInfo, this);
                    months[i].SubObjectPropChanged += base.SubObjectPropChangeHandler;
                }
            }

            for (int i = 0; i < this.weeks.Length; i++)
            {
                if (this.weeks[i] != null)
                {
                    weeks[i].InitCalendarInfo(owningCalendarInfo, this);
                    weeks[i].SubObjectPropChanged += base.SubObjectPropChangeHandler;
                }
            }
        }

        #region Public visible properties and methods
        //
		

		/// <summary>
		/// [Read-only] The calendar information object that owns this year.
		/// </summary>
		///
		public UltraCalendarInfo CalendarInfo
		{
			get { return owningCalendarInfo; }
		}


		/// <summary>
		/// A collection of all the appointments by month, week, or any date (range) that overlaps the year.
		/// </summary>
		///
		[LocalizedDescription("LD_Year_P_Appointments")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AppointmentsSubsetCollection Appointments
		{
			get 
			{
				if (this.appointments == null)
				{
					// These collections are created once and cover January 1 through December 31
					// of this year. They are not rebuilt later, even if the year number changes
					// after deserialization.
					this.appointments = new AppointmentsSubsetCollection(this.owningCalendarInfo, 
																		 new DateTime(year, 1, 1),
																		 new DateTime(year, 12, 31),
                                                                         true);
				}
				return this.appointments; 
			}
		}

		/// <summary>
		/// A collection of all the holidays by month, week, or any date (range) that overlaps the year.
		/// </summary>
		///
		[LocalizedDescription("LD_Year_P_Holidays")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HolidaysSubsetCollection Holidays
		{
			get 
			{
				if (this.holidays == null)
				{
					this.holidays = new HolidaysSubsetCollection(this.owningCalendarInfo, 
                                                                 new DateTime(year, 1, 1),
                                                                 new DateTime(year, 12, 31));
				}
				return this.holidays; 
			}
		}

		/// <summary>
		/// A collection of all the notes by month, week, or any date (range) that overlaps the year.
		/// </summary>
		///
		[LocalizedDescription("LD_Year_P_Notes")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NotesSubsetCollection Notes
		{
			get 
			{
				if (this.notes == null)
				{
					this.notes = new NotesSubsetCollection(this.owningCalendarInfo, 
                                                           new DateTime(year, 1, 1),
                                                           new DateTime(year, 12, 31));
				}
				return this.notes; 
			}
		}

		/// <summary>Returns or sets a value indicating whether the year can respond to user interaction.</summary>
		///
		/// <remarks>
		/// <p class="body">Use the <b>Enabled</b> property to specify whether a year is enabled.  By default, 
		/// all years are enabled and will respond to user interaction.  Set this property to <b>false</b> to 
		/// disable a year so that it cannot be selected and does not display appointments.  </p>
		/// </remarks>	
		///
		[LocalizedDescription("LD_Year_P_Enabled")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				if (value != this.enabled )
				{
					this.enabled = value;
					
					// Notify the owning calendar info of the change.
					//
					this.NotifyPropChange((Enum)PropertyIds.Enabled);
				} 
			}
		}

		/// <summary>
		/// Indicates whether the Enabled property should be serialized during designtime.
		/// </summary>
		///
		protected bool ShouldSerializeEnabled()
		{
			// Enabled defaults to true, so only the value false is persisted.
			return !this.enabled;
		}

		/// <summary>
		/// Resets the Enabled property to its default value of true.
		/// </summary>
		///
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEnabled()
		{
			// This goes through the property setter, so a change notification fires only if the
			// value was false.
			this.Enabled = enabledDefault;
		}

		/// <summary>
		/// [Read-only] Returns the year number associated with this object.
		/// </summary>
		///
		[LocalizedDescription("LD_Year_P_YearNumber")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int YearNumber
		{
			get { return year; }
		}

		/// <summary>
		/// Indicates whether the YearNumber property should be serialized during designtime.
		/// </summary>
		///
		protected bool ShouldSerializeYearNumber()
		{
			return true;
		}
	
		/// <summary>
		/// [Read-only] Returns whether this year contains anything other than default values.  Used by the editor IDE.
		/// </summary>
		///
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasActivity
		{
			// Reading this creates all three subset collections if they do not yet exist.
			get { return (this.Appointments.Count > 0 ||
						  this.Holidays.Count    > 0 ||
						  this.Notes.Count       > 0); }
		}     
      
		/// <summary>
		/// [Read-only] Returns true if this is a leap year.
		/// </summary>
		///
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsLeapYear
		{
			get { return System.DateTime.IsLeapYear(year); }
		}

		/// <summary>
		/// [Read-only] Returns the date of the first day of week one.  This value is calculated and cached for the purposes of
		/// adjusting the UltraCalendarCombo drop-down to the proper location.  It is a performance critical item.
		/// </summary>
        //
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal DateTime StartOfWeekOne
        {
            get
            {
                // Refresh the cached week information if the calendar's week version has changed.
                //
                this.UpdateWeekVersionInfo();

                // The cache uses 1/1/0001 as its "not computed" marker. A real week-one start on
                // that exact date would be recomputed on every read.
                if (this.startOfWeekOne == Year.startOfWeekOneDefault)
                {
                    this.startOfWeekOne = CalendarInfo.GetDateForFirstDayOfWeek(1, year);
                }

                return this.startOfWeekOne;
            }
        }

        /// <summary>
        /// Resets the StartOfWeekOne property to its default value.
        /// </summary>
        ///
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void ResetStartOfWeekOne()
        {
            this.startOfWeekOne = Year.startOfWeekOneDefault;
        }
		
		/// <summary>
		/// [Read-only] Returns the resolved enabled value.  If the Enabled value is set to false, then EnabledResolved
		/// will also return false.  However, the UltraCalendarInfo object contains a list of disabled years, which all 
		/// must be enabled before EnabledResolved will return true.
		/// </summary>
		///
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_Year_P_EnabledResolved")]
		[LocalizedCategory("LC_Behavior")]
		public bool EnabledResolved
		{
			// This consults the owning calendar's rule for the year number, not only this object's
			// Enabled flag.
			get { return owningCalendarInfo.IsYearEnabled(year); }
		}
		#endregion Public visible properties and methods


        #region ProtectedYody
        //
        /// <summary>
		/// Called when one of our sub-objects (i.e. any of the Month objects) has fired a property change.
		/// </summary>
		///
		///<param name="propChange">PropChangeInfo object that carries info about the property.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// The exact runtime type is compared, so subclasses of Month or Week are not
			// forwarded.
			if (propChange.Source.GetType() == typeof(Month))
			{
				this.NotifyPropChange(PropertyIds.Month, propChange);
			}
			else if (propChange.Source.GetType() == typeof(Week))
			{
				this.NotifyPropChange(PropertyIds.Week, propChange);
			}
		}
        #endregion Protected Body


        #region Base Class Overrides

        /// <summary>
        /// Returns the string representation of this object.
        /// </summary>
        public override string ToString( )
        {
            return this.GetType( ).Name + " {YearNumber = " + this.YearNumber.ToString( ) + "}";
        }
        #endregion Base Class Overrides

	}
}
