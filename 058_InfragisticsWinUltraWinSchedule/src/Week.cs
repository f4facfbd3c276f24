using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.Serialization;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// An object that represents a Week in the calendar.
	/// </summary>
	[ Serializable() ]
	public class Week : SubObjectBase, ISerializable, ISelectableItem
	{
		// Is for comparance purposes in the FirstDate property.
		private static DateTime firstDateDefault = new DateTime( 1, 1, 1 );

		#region [Private Data Members]

		private UltraCalendarInfo owningCalendarInfo;
		private Year owningYear;
		private int week = 0;
		private AppointmentsSubsetCollection appointments = null;
		private HolidaysSubsetCollection holidays = null;
		private NotesSubsetCollection notes = null;
		private bool enabled;
		private const bool enabledDefault = true;
		private DateTime firstDate = firstDateDefault;
		private int weekVersion = -1;

		#endregion //[Private Data Memebers]

		#region [Constructor(s) / Deserialize]

		// internal constructor. Instantiates the object
		internal Week( UltraCalendarInfo owningCalendarInfo, Year owningYear, int week )
		{
			this.owningCalendarInfo = owningCalendarInfo;

			// The week number is checked against the year before any field besides the calendar
			// info is stored, so an invalid week throws without a half-built object escaping.
			if (!this.owningCalendarInfo.IsWeekNumberValid(week, owningYear.YearNumber))
			{
				string exceptionString = owningCalendarInfo.WeekDoesNotExistErrorString(week, owningYear.YearNumber);
				throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_49"), exceptionString);
			}

			this.owningYear = owningYear;
			this.week = week;

			this.Reset();
		}
	
		/// <summary>
		/// Resets the object
		/// </summary>
		public void Reset()
		{
			this.ResetEnabled();
			this.ResetTag();
		}
		
		/// <summary>
		/// Deserialization constructor
		/// </summary>
		/// <param name="info">SerializationInfo object containing infor about the data to be deserialized</param>
		/// <param name="context">StreamingContext object containing stream information</param>		
		protected Week( SerializationInfo info, StreamingContext context )
		{
			// Defaults are applied first, so entries missing from the stream keep their default
			// values; unknown entry names are ignored.
			this.Reset();

			SerializationInfoEnumerator e = info.GetEnumerator(); 

			while ( e.MoveNext( ) ) 
			{
				// The calendar info and year are not stored in the stream; InitCalendarInfo must
				// be called after deserialization before dates or collections are read.
				SerializationEntry entry = e.Current;
				
				switch( entry.Name )
				{
					case "Enabled":
						this.enabled	= (bool)Utils.DeserializeProperty(entry, typeof(bool), this.enabled);
						break;
					case "Tag":
						this.DeserializeTag( entry );
						break;
					case "WeekNumber":
						this.week = (int)Utils.DeserializeProperty( entry,
							typeof( int ), this.week );
						break;
				}
			}
		}
		#endregion //[Constructor(s) / Deserialize]

		#region [Serializers]

		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			// Enabled is written only when it differs from its default of true, matching
			// ShouldSerializeEnabled.
			if ( this.ShouldSerializeEnabled() )
			{
				Utils.SerializeProperty( info, "Enabled", this.enabled);
			}

			this.SerializeTag( info );

			// The week number is always serialized so that week -1 can be properly
			// serialized in the next year.
			//
			Utils.SerializeProperty( info, "WeekNumber", this.week );
		}

		#endregion[Serializers]
		
		#region [Internal Methods/Properties]
		
		internal void InitCalendarInfo( UltraCalendarInfo owningCalendarInfo, Year owningYear )
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.owningYear = owningYear;
		}

		/// <summary>
		/// Tells whether the object should be serialized
		/// </summary>
		/// <returns>True if any of the properties have been changed from their default values</returns>
		internal bool ShouldSerialize()
		{
			return(	ShouldSerializeEnabled() || this.ShouldSerializeTag() );
		}

		#endregion[Internal Methods/Properties]

		#region [Public Methods/Properties]

		/// <summary>
		/// Returns a read/write <see cref="AppointmentsSubsetCollection"/> that expresses all of the appointments whose <see cref="DateTime"/> falls in this Week.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> Modifying the <see cref="AppointmentsSubsetCollection"/> does not modify the values in the underlying visible region of the <see cref="UltraCalendarInfo"/><b>.</b></p>
		/// </remarks>
		[LocalizedDescription("LD_Week_P_Appointments")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AppointmentsSubsetCollection Appointments
		{
			get
			{
				// The subset collections are built once on first access from FirstDate and
				// LastDate and then cached, so they are not rebuilt if the week's dates are later
				// recalculated.
				if ( this.appointments == null )
				{
					this.appointments = new AppointmentsSubsetCollection( this.owningCalendarInfo, this.FirstDate, this.LastDate, true );
				}

				return this.appointments;
			}
		}

		/// <summary>
		/// Returns a read/write <see cref="HolidaysSubsetCollection"/> that expresses all of the holidays whose <see cref="DateTime"/> falls in this Week.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> Modifying the <see cref="HolidaysSubsetCollection"/> does not modify the values in the underlying visible region of the <see cref="UltraCalendarInfo"/><b>.</b></p>
		/// </remarks>
		[LocalizedDescription("LD_Week_P_Holidays")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public HolidaysSubsetCollection Holidays
		{
			get
			{
				if ( this.holidays == null )
				{
					this.holidays = new HolidaysSubsetCollection( this.owningCalendarInfo, this.FirstDate, this.LastDate );
				}

				return this.holidays;
			}
		}

		/// <summary>
		/// Returns a read/write <see cref="NotesSubsetCollection"/> that expresses all of the notes whose <see cref="DateTime"/> falls in this Week.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> Modifying the <see cref="NotesSubsetCollection"/> does not modify the values in the underlying visible region of the <see cref="UltraCalendarInfo"/><b>.</b></p>
		/// </remarks>
		[LocalizedDescription("LD_Week_P_Notes")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public NotesSubsetCollection Notes
		{
			get
			{
				if ( this.notes == null )
				{
					this.notes = new NotesSubsetCollection( this.owningCalendarInfo, this.FirstDate, this.LastDate );
				}

				return this.notes;
			}
		}
	
		/// <summary>
		/// Gets/Sets the resolved Enabled Property which determines if the Week is selectable or not.
		/// </summary>
		[LocalizedDescription("LD_Week_P_Enabled")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}

			set
			{
				if (value != this.enabled)
				{
					this.enabled = value;
					this.NotifyPropChange(PropertyIds.Enabled);
				}
			}
		}
		
		/// <summary>
		/// Called by the forms engine to determine if the Value should be serialized.
		/// </summary>
		protected bool ShouldSerializeEnabled()
		{
			return enabled != enabledDefault;
		}

		/// <summary>
		/// Resets the Enabled Property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEnabled()
		{
			// Going through the property setter raises a property change notification when the
			// value actually changes.
			this.Enabled = enabledDefault;
		}

		/// <summary>
		/// Returns the week number 1-53
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public int WeekNumber
		{
			get
			{
				return this.week;
			}
		}

		/// <summary>
		/// Returns <b>true</b> if there are any objects contained in <see cref="Appointments"/>, <see cref="Holidays"/> or <see cref="Notes"/> within the Week and falls in the visible region of the <see cref="UltraCalendarInfo"/>.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public bool HasActivity
		{
			get
			{
				return ( this.Appointments.Count > 0 || this.Holidays.Count > 0 || this.Notes.Count > 0 );
			}
		}

		/// <summary>
		/// Returns the first date in the Week
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public DateTime FirstDate
		{
			get
			{
				// If the week version has changed, then we need to recalc 
				// the first date for the week.
				//
				if ( this.weekVersion != this.owningCalendarInfo.WeekVersion 
					|| this.firstDate == firstDateDefault )
				{
					// weekVersion is never updated here, so once it differs from the calendar's
					// version this recalculation runs on every read.
					this.firstDate = this.owningCalendarInfo.GetDateForFirstDayOfWeek( this.week, this.owningYear.YearNumber );
				}
				
				return this.firstDate;
			}
		}

		/// <summary>
		/// Returns the last date in the Week
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public DateTime LastDate
		{
			get
			{
				// The week spans seven days inclusive: a first date on the 4th gives a last date
				// on the 10th.
				return this.FirstDate.AddDays( 6 );
			}
		}

		/// <summary>
		/// Gets the value that determines whether the week is enabled or not.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[LocalizedDescription("LD_Week_P_EnabledResolved")]
		[LocalizedCategory("LC_Behavior")]
		public bool EnabledResolved
		{
			get
			{
				return this.owningCalendarInfo.IsWeekEnabled( this.week, this.owningYear.YearNumber );	
			}
		}

		/// <summary>
		/// Returns the corresponding Year object
		/// </summary>
		public Year Year
		{
			get
			{
				return this.owningYear;
			}
		}

		#endregion //[Public Methods/Properties]

		#region ISelectableItem Members

		// The week is selected when all of its days are selected and it is enabled.
		//
		
		bool ISelectableItem.IsTabStop
		{
			get
			{
				return true;
			}
		}
		bool ISelectableItem.IsDraggable
		{
			get
			{
				return false;
			}
		}

		bool ISelectableItem.IsSelectable
		{
			get
			{
				// Selectability follows the calendar info's resolved enabled state for this week,
				// not the local Enabled value alone.
				return this.EnabledResolved;
			}
		}

		bool ISelectableItem.IsSelected
		{
			get
			{
				// A disabled week is never reported as selected, even if all its days are in the
				// selected ranges.
				if ( !this.EnabledResolved )
					return false;
				
				DateTime date = this.FirstDate;
				// The week counts as selected only when each of its seven dates is in the selected
				// date ranges; the first missing date ends the check.
				for ( int i = 0; i < 7; i++ )
				{
					if ( !this.owningCalendarInfo.SelectedDateRanges.Exists( date, false ) )
						return false;
					date = date.AddDays( 1 );
				}

				return true;
			}
		}

		#endregion

		/// <summary>
		/// Returns the Week object represented as a string: <b>Week {WeekNumber = <i>X</i>}</b>
		/// </summary>
		/// <returns>The string <b>"Week {WeekNumber = <i>X</i>}"</b></returns>
		public override string ToString()
		{
			return this.GetType().Name + " {WeekNumber = " + WeekNumber.ToString() + "}";
		}
	}
}
