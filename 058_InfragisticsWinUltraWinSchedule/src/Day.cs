using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.ComponentModel;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Represents a day on a calendar.
	/// </summary>
    [Serializable]
	public class Day : SubObjectBase, ISerializable, ISelectableItem
	{
		private UltraCalendarInfo owningCalendarInfo;
		private Month owningMonth;
		private DateTime date;
		private AppointmentsSubsetCollection appointments;
		private HolidaysSubsetCollection holidays;
		private NotesSubsetCollection notes;
		private bool enabled;
		private const bool enabledDefault = true;

		/// <summary>
		/// The name of the Infrgistics calendar control.
		/// </summary>
		internal const string Name="Infragistics.Win.UltraWinSchedule";


		
		/// <summary>
		/// Builds the date from the owning month's year and month number, so day must be valid for
		/// that month or DateTime throws.
		/// </summary>
		internal Day(UltraCalendarInfo owningCalendarInfo, Month owningMonth, int day)
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.owningMonth = owningMonth;
			this.date = new DateTime(this.owningMonth.Year.YearNumber, this.owningMonth.MonthNumber, day);

			// Reset sets Enabled and Tag to their defaults.
			this.Reset();
		}
		
		/// <summary>
		/// Resets all properties.
		/// </summary>
		public void Reset()
		{
			this.ResetEnabled();
			this.ResetTag();
		}

		/// <summary>
		/// Re-attaches the day to a calendar info and month; the date is not changed.
		/// </summary>
		internal void InitCalendarInfo(UltraCalendarInfo owningCalendarInfo, Month owningMonth)
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.owningMonth = owningMonth;
		}
		
		/// <summary>
		/// Constructor used by the serialization.
		/// </summary>
		protected Day(SerializationInfo info, StreamingContext context)
		{
			// Defaults are applied first so entries missing from the stream keep default values.
			this.Reset();

			SerializationInfoEnumerator infoEnumer = info.GetEnumerator();
			while (infoEnumer.MoveNext())
			{
				SerializationEntry entry = infoEnumer.Current;
				// Entries are matched by name; unknown names are ignored.
				switch (entry.Name)
				{
					case "Date":
						this.date = (DateTime)Utils.DeserializeProperty(entry, typeof(DateTime), this.date);
						break;
					case "Enabled":
						this.enabled = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.enabled);
						break;
					case "Tag":
						this.DeserializeTag(entry);
						break;
					
				}
			}
		}
	

		#region ISerializable Members

		[SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand,Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Pins the assembly name so the stream resolves to this library's assembly name.
			info.AssemblyName=Day.Name;

			// Enabled is only written when it differs from its default of true.
			if (this.ShouldSerializeEnabled())
				Utils.SerializeProperty(info, "Enabled", this.enabled);

			this.SerializeTag(info);

			// Date is always written, since a day cannot be rebuilt without it.
			Utils.SerializeProperty(info, "Date", this.date);
		}

		#endregion

		/// <summary>
		/// True when anything besides the date holds a non-default value.
		/// </summary>
		internal bool ShouldSerialize()
		{
			return this.ShouldSerializeEnabled() || this.ShouldSerializeTag();
		}






		#region Other properties

		#region DayNumber

		/// <summary>
		/// Returns the day number of the Day.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DayNumber
		{
			get { return this.date.Day; }
		}

		#endregion


		#region Date

		/// <summary>
		/// Returns the specific date represented by this Day object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime Date
		{
			get { return this.date; }
		}

		#endregion


		#region DayOfWeek
		/// <summary>
		/// Returns the DayOfWeek object representing a day of the week.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DayOfWeek DayOfWeek
		{
			// Looks up the calendar info's DayOfWeek object for this date's System.DayOfWeek
			// value.
			get { return this.CalendarInfo.DaysOfWeek[this.date.DayOfWeek]; }
		}

		#endregion


		#region DayOfYear

		/// <summary>
		/// Returns the number of day in the year.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DayOfYear
		{
			get { return this.date.DayOfYear; }
		}
		#endregion


		#region Month

		/// <summary>
		/// Returns the Month object that this Day belongs to.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Month Month
		{
			get { return this.owningMonth; }
		}

		#endregion


		#region Week

		/// <summary>
		/// Gets the number of the Week object that this Day belongs to.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Week Week
		{
			get { return this.owningCalendarInfo.GetWeek(this.date); }
		}

		#endregion


		#region Appointments

		/// <summary>
		/// Returns the AppointmentsSubsetCollection containing appointments for this day.
		/// </summary>
		/// <remarks>
		/// <p class="body">The collection is sorted in ascending order by Appointment.Date property.</p>
		/// <seealso cref="AppointmentsSubsetCollection" />
		/// <seealso cref="Infragistics.Win.UltraWinSchedule.Appointment"/>
		/// <seealso cref="Infragistics.Win.UltraWinSchedule.Appointment.Date"/>
		/// <seealso cref="Holidays"/>
		/// <seealso cref="Notes"/>
		/// </remarks>
		[LocalizedDescription("LD_Day_P_Appointments")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AppointmentsSubsetCollection Appointments
		{
			get
			{
				if (null == this.appointments)
				{
					// Created on first access and cached; covers just this one date as both start
					// and end.
					this.appointments = new AppointmentsSubsetCollection(this.owningCalendarInfo, this.date, this.date, true);
				}
				
				return this.appointments;
			}
		}
		#endregion

		#region Holidays

		/// <summary>
		/// Returns the HolidaysSubsetCollection containing holidays for this day.
		/// </summary>
		/// <remarks>
		/// <p class="body">The collection is sorted in ascending order by Holiday.Date property.</p>
		/// <seealso cref="HolidaysSubsetCollection" />
		/// <seealso cref="Infragistics.Win.UltraWinSchedule.Holiday"/>
		/// <seealso cref="Infragistics.Win.UltraWinSchedule.Holiday.Date"/>
		/// <seealso cref="Appointments"/>
		/// <seealso cref="Notes"/>
		/// </remarks>s
		[LocalizedDescription("LD_Day_P_Holidays")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HolidaysSubsetCollection Holidays
		{
			get
			{
				if (null == this.holidays)
				{
					// Lazily created and cached for this single date.
					this.holidays = new HolidaysSubsetCollection(this.owningCalendarInfo, this.date, this.date);
				}
				
				return this.holidays;
			}
		}
		#endregion

		#region Notes

		/// <summary>
		/// Returns the NotesSubsetCollection containing notes for this day.
		/// </summary>
		/// <remarks>
		/// <p class="body">The collection is sorted in ascending order by Note.Date property.</p>
		/// <seealso cref="NotesSubsetCollection" />
		/// <seealso cref="Infragistics.Win.UltraWinSchedule.Note"/>
		/// <seealso cref="Infragistics.Win.UltraWinSchedule.Note.Date"/>
		/// <seealso cref="Appointments"/>
		/// <seealso cref="Holidays"/>
		/// </remarks>s
		[LocalizedDescription("LD_Day_P_Notes")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NotesSubsetCollection Notes
		{
			get
			{
				if (null == this.notes)
				{
					// Lazily created and cached for this single date.
					this.notes = new NotesSubsetCollection(this.owningCalendarInfo, this.date, this.date);
				}
				
				return this.notes;
			}
		}
		#endregion

		#region Enabled

		/// <summary>
		/// Determines whether the day is enabled.
		/// </summary>
		/// <remarks>
		/// <seealso cref="EnabledResolved"/>
		/// </remarks>
		[LocalizedDescription("LD_Day_P_Enabled")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				
				// Raises a change notification only when the value actually changes.
				if (value != this.enabled)
				{
					this.enabled = value;
					this.NotifyPropChange(PropertyIds.Enabled);
				}
			}
		}
		
		/// <summary>
		/// Determines whether to serialize the <see cref="Enabled"/> property.
		/// </summary>
		protected bool ShouldSerializeEnabled()
		{
			return this.enabled != true;
		}

		/// <summary>
		/// Resets the <see cref="Enabled"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEnabled()
		{
			this.Enabled = enabledDefault;
		}
		#endregion

		#region HasActivity
		/// <summary>
		/// Determines whether this Day has Appointments, Holidays, or Notes
		/// Returns true if this day contains any notes in the Appointments, Holidays, or Notes collection
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasActivity
		{
			get
			{
				// Reading this creates all three subset collections if they do not yet exist.
				return this.Appointments.Count > 0 || this.Holidays.Count > 0 || this.Notes.Count > 0;
			}
		}
		#endregion


		#endregion

		/// <summary>
		/// Returns the UltraCalendarInfo that this Day object belongs to.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Advanced)
		]
		public UltraCalendarInfo CalendarInfo
		{
			get
			{
				return this.owningCalendarInfo;
			}
		}

		#region EnabledResolved
		/// <summary>
		/// Resolved enabled status of the Day.
		/// </summary>
		/// <remarks>
		/// <seealso cref="Infragistics.Win.UltraWinSchedule.Day.Enabled"/>
		/// <seealso cref="Infragistics.Win.UltraWinSchedule.Month.EnabledResolved"/>
		/// </remarks>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("LD_Day_P_EnabledResolved"),
		LocalizedCategory("LC_Behavior")
		]
		public bool EnabledResolved
		{
			get
			{
				// Asks the calendar info rather than this day's own Enabled flag, so other
				// settings can affect the result.
				return this.CalendarInfo.IsDateEnabled(this.date);
			}
		}
		#endregion

		#region Selected
		
		/// <summary>
		/// Gets or sets whether this day is a part of selected date range.
		/// </summary>
		public virtual bool Selected 
		{
			get
			{
				return this.CalendarInfo.SelectedDateRanges.Exists( this.date );
			}
			set
			{
				// Adds the day only if its date is not already in a selected range, so it is never
				// added twice.
				if ( value )
				{
					if ( ! this.CalendarInfo.SelectedDateRanges.Exists( this.date ) )
					{
						CalendarInfo.SelectedDateRanges.Add( this );
					}
				}
				else
				{
					// Removes only when the date is currently selected.
					if ( this.CalendarInfo.SelectedDateRanges.Exists( this.date ) )
						this.CalendarInfo.SelectedDateRanges.Remove( this );
				}
			}
		}

		#endregion

		#region Activated

		/// <summary>
		/// Gets or sets whethe this day is the Activate day.
		/// </summary>
		public virtual bool Activated		
		{
			get 
			{ 
				if ( (CalendarInfo).ActiveDay == this )
					return true;
				
				return false;
			}
			set
			{
				// Assigns only when different, so setting an already active day does nothing.
				if ( ( CalendarInfo ).ActiveDay != this )
					( CalendarInfo ).ActiveDay = this;
			}
		}

		#endregion

		#region ISelectableItem implementation

		bool ISelectableItem.IsSelectable
		{
			get 
			{
				// Selectable only while the selected-day count is within MaxSelectedDays and the
				// date is enabled and within MinDate to MaxDate, both ends inclusive.
				if ( this.CalendarInfo.SelectedDateRanges.SelectedDaysCount <= this.CalendarInfo.MaxSelectedDays )
				{
					if ( this.EnabledResolved && this.Date <= this.CalendarInfo.MaxDate && this.Date >= this.CalendarInfo.MinDate )
						return true;
				}

				return false;
			}
		}
		
		bool ISelectableItem.IsTabStop
		{
			get { return true; }
		}

		bool ISelectableItem.IsDraggable
		{
			get { return false; }
		}

		bool ISelectableItem.IsSelected
		{
			get { return this.CalendarInfo.SelectedDateRanges.Exists( this.date ); }
		}

		#endregion // ISelectableItem implementation

		internal bool IsInMinDateMaxDateRange( )
		{
			// Rebuilds the date without its time part before comparing to the inclusive
			// MinDate/MaxDate bounds.
			DateTime day = new DateTime( this.Date.Year, this.Date.Month, this.Date.Day );
			if ( day >= this.CalendarInfo.MinDate && day <= this.CalendarInfo.MaxDate )
				return true;

			return false;
		}

		/// <summary>
		/// Returns a string representation of the the day.
		/// </summary>
		public override string ToString( )
		{
			// "U" formats the date as universal full date and time.
			return this.GetType().Name + " {Date = " + this.date.ToString( "U" ) + "}";
		}
	}
}
