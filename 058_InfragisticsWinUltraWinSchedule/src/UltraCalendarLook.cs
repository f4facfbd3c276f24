using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinSchedule.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
    /// <summary>
    /// A component that provides the ability to specify the 'look' or 'appearance' of UltraCalendarCombo, UltraMonthViewMulti, UltraMonthViewSigle, UltraWeekView, UltraDayView and UltraMonthViewNoteArea.
    /// </summary>
    [ToolboxItemFilter("System.Windows.Forms"), System.Drawing.ToolboxBitmapAttribute(typeof(UltraCalendarLook)), DesignerAttribute(typeof(UltraComponentDesigner))]
    [DefaultEvent("CalendarLookChanged")]
    [DefaultProperty("DayAppearance")]
    [System.ComponentModel.LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
    public class UltraCalendarLook : Component, IUltraLicensedComponent
    {
        private Infragistics.Shared.UltraLicense license = null;

        #region Fields and Constants
        // the members of the Appearances collection
        private AppearancesCollection			appearances = null;

        // holds the lazy initialization member for the Tag property
        private object							tagValue = null;

        // this holds array of 'lazily' initialized AppearanceHolder objects	
        private AppearanceHolder[]				appearanceHolders = null;

        private CalendarLookEventManager		eventManager = null;

        // this keeps track of whether or not the deserialization process is underway, so property set
        // methods know whether or not to fire change notifications when called
        private bool						    loadingDeserializedProps = false;		
		
        private DaysOfMonthLookCollection		daysOfMonthLook = null;
		private DaysOfYearLookCollection		daysOfYearLook = null;
		private DaysOfWeekLookCollection		daysOfWeekLook = null;
		private MonthsOfYearLookCollection		monthsOfYearLook = null;
		private WeeksOfYearLookCollection		weeksOfYearLook = null;
        private Hashtable						yearLookHash = null;

        // trace category used when reporting internal exceptions
        private const global::Act.Shared.Diagnostics.TraceCategory InternalTraceCategory = (global::Act.Shared.Diagnostics.TraceCategory)92;

        /// <summary>
        /// Each entry must sit at the same position as its CalendarLookAppearanceIndex member,
        /// because ResetAppearance and SetAppearance look up the change id by (int)index. Adding an
        /// appearance means adding both the enum member and the id at the same position, or the
        /// wrong property is reported as changed.
        /// </summary>
        internal static readonly PropertyIds[] AppearancePropIds = { PropertyIds.ActiveDayAppearance,
		                                                             PropertyIds.AllDayEventAppearance,
		                                                             PropertyIds.AlternateMonthAppearance,
		                                                             PropertyIds.AlternateMonthDayAppearance,
		                                                             PropertyIds.AlternateMonthHeaderAppearance,
		                                                             PropertyIds.AppointmentAppearance,
		                                                             PropertyIds.DayAppearance,
		                                                             PropertyIds.DayOfWeekHeaderAppearance,
		                                                             PropertyIds.DayWithActivityAppearance,
		                                                             PropertyIds.HolidayAppearance,
		                                                             PropertyIds.MonthAppearance,
		                                                             PropertyIds.MonthHeaderAppearance,
		                                                             PropertyIds.NoteAppearance,
		                                                             PropertyIds.SelectedAppointmentAppearance,
		                                                             PropertyIds.SelectedDayAppearance,
		                                                             PropertyIds.SelectedHolidayAppearance,
		                                                             PropertyIds.SelectedNoteAppearance,
		                                                             PropertyIds.TrailingDayAppearance,
																	 PropertyIds.MonthDayAppearance,
																	 PropertyIds.TodayAppearance,
																	 PropertyIds.WeekAppearance,
																	 PropertyIds.WeekHeaderAppearance,
																	 PropertyIds.DayHeaderAppearance,
																	 PropertyIds.AlternateMonthDayHeaderAppearance
	                                                        };

        #region nested types

        /// <summary>
        /// The numeric values index appearanceHolders, and the member count sets that array's
        /// length (24 today). Deserialization copies saved holders by position, so reordering or
        /// inserting members in the middle maps stored appearances onto the wrong properties; new
        /// members belong at the end.
        /// </summary>
        internal enum CalendarLookAppearanceIndex
        {
            ActiveDay,
            AllDayEvent,
            AlternateMonth,
            AlternateMonthDay,
            AlternateMonthHeader,
            Appointment,
            Day,
            DayOfWeekHeader,
            DayWithActivity,
            Holiday,
            Month,
            MonthHeader,
            Note,
            SelectedAppointment,
            SelectedDay,
            SelectedHoliday,
            SelectedNote,
            TrailingDay,
            MonthDay,
            Today,
            Week,
            WeekHeader,
            DayHeader,
            AlternateMonthDayHeader,
        }
        #endregion nested types

		#region Increment/Decrement Serialization Counter
		//This must be manually updated when properties added to or removed from Serialize/DeserializeMembers

		#region Page 1
		internal const string serializeAppearances								= "Appearances";
		/// <summary>
		/// These strings are the keys stored in the serialized data. Renaming one makes values
		/// saved under the old name unreadable.
		/// </summary>
		internal const string serializeActiveDayAppearance						= "ActiveDayAppearance";
		internal const string serializeAllDayEventAppearance					= "AllDayEventAppearance";
		internal const string serializeAlternateMonthAppearance					= "AlternateMonthAppearance";
		internal const string serializeAlternateMonthDayAppearance				= "AlternateMonthDayAppearance";
		#endregion Page 1

		#region Page 2
		internal const string serializeAlternateMonthHeaderAppearance			= "AlternateMonthHeaderAppearance";
		internal const string serializeAppointmentAppearance					= "AppointmentAppearance";
		internal const string serializeDayAppearance							= "DayAppearance";
		internal const string serializeDayOfWeekHeaderAppearance				= "DayOfWeekHeaderAppearance";
		internal const string serializeDayHeaderAppearance						= "DayHeaderAppearance";
		internal const string serializeAlternateMonthDayHeaderAppearance		= "AlternateMonthDayHeaderAppearance";
		internal const string serializeDayWithActivityAppearance				= "DayWithActivityAppearance";
		#endregion Page 2

		#region Page 3
		internal const string serializeHolidayAppearance						= "HolidayAppearance";
		internal const string serializeMonthAppearance							= "MonthAppearance";
		internal const string serializeMonthHeaderAppearance					= "MonthHeaderAppearance";
		internal const string serializeNoteAppearance							= "NoteAppearance";
		internal const string serializeSelectedDayAppearance					= "SelectedDayAppearance";
		#endregion Page 3

		#region Page 4
		internal const string serializeSelectedAppointmentAppearance			= "SelectedAppointmentAppearance";
		internal const string serializeSelectedHolidayAppearance				= "SelectedHolidayAppearance";
		internal const string serializeSelectedNoteAppearance					= "SelectedNoteAppearance";
		internal const string serializeTrailingDayAppearance					= "TrailingDayAppearance";
		#endregion Page 4

		#region Page 5
		internal const string serializeCalendarLookStreamer						= "CalendarLookStreamer";
		internal const string serializeDaysOfWeekLook							= "DaysOfWeekLook";
		internal const string serializeDaysOfMonthLook							= "DaysOfMonthLook";
		internal const string serializeDaysOfYearLook							= "DaysOfYearLook";
		internal const string serializeMonthsOfYearLook							= "MonthsOfYearLook";
		#endregion Page 5

		#region Page 6
		internal const string serializeWeeksOfYearLook							= "WeeksOfYearLook";
		internal const string serializeMonthDayAppearance						= "MonthDayAppearance";
		internal const string serializeTodayAppearance							= "TodayAppearance";
		internal const string serializeTag										= "Tag";
		internal const string serializeWeekAppearance							= "WeekAppearance";
		#endregion Page 6

		#region Page 7
		internal const string serializeWeekHeaderAppearance						= "WeekHeaderAppearance";
		#endregion Page 7

		#region Page 8
		internal const string serializeScrollBarLook							= "ScrollBarLook";
		#endregion Page 8

		#endregion Increment/Decrement Serialization Counter

		#endregion Fields and Constants
        private ScrollBarLook scrollbarLook = null;
        /// <summary>
        /// Color.Empty means not set. Selected day headers then use HighlightText. The setter
        /// raises no change event.
        /// </summary>
        private Color actSpecialSelectedDayForeColor = Color.Empty;

        /// <summary>
        /// Returns or sets the fore color used for the header of a selected day.
        /// </summary>
        public Color ActSpecialSelectedDayForeColor
        {
            get { return actSpecialSelectedDayForeColor; }
            set { actSpecialSelectedDayForeColor = value; }
        }

		#region Properties

		#region Appearances
        /// <summary>
		/// Returns a collection of the appearances shared by the AppearanceHolder objects. (Read Only)
		/// </summary>
        [LocalizedDescription("LD_UltraCalendarLook_P_Appearances"), LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearancesCollection Appearances 
		{
			get 
			{
				// We lazily created the collection to avoid creating thousands of these 
				//
				if ( this.appearances == null )
				{
					this.appearances = new AppearancesCollection( (IImageListProvider)null );

					( (SubObjectBase)this.appearances ).SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearances;
			}
		}

		/// <summary>
		/// Returns true if the Appearances collection has been created and is not empty.
		/// </summary>        
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeAppearances()
		{
			return ( this.appearances == null || this.appearances.Count == 0 ) ? false : true;
		}

		/// <summary>
		/// Resets the value of the Appearances property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppearances()
		{
			// The collection is unsubscribed before being dropped. The Appearances getter creates
			// and subscribes a fresh one on next access.
			if (this.appearances != null)
			{
				( (SubObjectBase)this.appearances ).SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearances = null;
				FireCalendarLookChangedHelper(null, PropertyIds.Appearances);
			}
		}
		#endregion Appearances

		#region ActiveDayAppearance
		/// <summary>
		/// Returns or sets a AppearanceBase object for the currently active day
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_ActiveDayAppearance")]		
        public AppearanceBase ActiveDayAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.ActiveDay); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.ActiveDay, value); }
		}
		/// <summary>
		/// Returns true if the ActiveDayAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasActiveDayAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.ActiveDay); } }

		/// <summary>
		/// Returns true if the ActiveDayAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeActiveDayAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.ActiveDay );
		}
		/// <summary>
		/// Resets the value of the ActiveDayAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetActiveDayAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.ActiveDay);
		}
		#endregion ActiveDayAppearance

		#region AllDayEventAppearance
		/// <summary>
		/// Returns or sets a AppearanceBase object for all day events.  
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_AllDayEventAppearance")]		
        public AppearanceBase AllDayEventAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.AllDayEvent); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.AllDayEvent, value); }
		}
		/// <summary>
		/// Returns true if the AllDayEventAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAllDayEventAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.AllDayEvent); } }

		/// <summary>
		/// Returns true if the AllDayEventAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeAllDayEventAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.AllDayEvent );
		}
		/// <summary>
		/// Resets the value of the AllDayEventAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAllDayEventAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.AllDayEvent);
		}
		#endregion AllDayEventAppearance

		#region AlternateMonthAppearance
		/// <summary>
		/// Returns or sets AppearanceBase object appearance for the cells representing the dates from each alternate month (March, May, July, etc.).  These dates fall between the regular months and are shaded so that users can see where the boundary for each month begins and ends.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_AlternateMonthAppearance")]		
        public AppearanceBase AlternateMonthAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.AlternateMonth); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.AlternateMonth, value); }
		}
		/// <summary>
		/// Returns true if the AlternateMonthAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAlternateMonthAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.AlternateMonth); } }

		/// <summary>
		/// Returns true if the AlternateMonthAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeAlternateMonthAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.AlternateMonth );
		}
		/// <summary>
		/// Resets the value of the AlternateMonthAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAlternateMonthAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.AlternateMonth);
		}
		#endregion AlternateMonthAppearance

		#region AlternateMonthDayAppearance
		/// <summary>
		/// Returns or sets AppearanceBase object appearance for the individual dates from each alternate month (March, May, July, etc.).  These dates fall between the regular months and are shaded so that users can see where the boundary for each month begins and ends.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_AlternateMonthDayAppearance")]		
        public AppearanceBase AlternateMonthDayAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.AlternateMonthDay); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.AlternateMonthDay, value); }
		}
		/// <summary>
		/// Returns true if the AlternateMonthDayAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAlternateMonthDayAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.AlternateMonthDay); } }

		/// <summary>
		/// Returns true if the AlternateMonthDayAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeAlternateMonthDayAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.AlternateMonthDay );
		}
		/// <summary>
		/// Resets the value of the AlternateMonthDayAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAlternateMonthDayAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.AlternateMonthDay);
		}
		#endregion AlternateMonthDayAppearance

		#region AlternateMonthHeaderAppearance
		/// <summary>
		/// Returns or sets AppearanceBase object appearance for the headers located at the top of the cells for each alternate month (March, May, July, etc.).  These dates fall between the regular months and are shaded so that users can see where the boundary for each month begins and ends.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_AlternateMonthHeaderAppearance")]		
        public AppearanceBase AlternateMonthHeaderAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.AlternateMonthHeader); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.AlternateMonthHeader, value); }
		}
		/// <summary>
		/// Returns true if the AlternateMonthHeaderAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAlternateMonthHeaderAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.AlternateMonthHeader); } }

		/// <summary>
		/// Returns true if the AlternateMonthHeaderAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeAlternateMonthHeaderAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.AlternateMonthHeader );
		}
		/// <summary>
		/// Resets the value of the AlternateMonthHeaderAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAlternateMonthHeaderAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.AlternateMonthHeader);
		}
		#endregion AlternateMonthHeaderAppearance

		#region AppointmentAppearance
		/// <summary>
		/// Returns or sets AppearanceBase object appearance for all appointments.  Note this will not apply to AllDayEvent appointments
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_AppointmentAppearance")]		
        public AppearanceBase AppointmentAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.Appointment); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.Appointment, value); }
		}

		/// <summary>
		/// Returns true if the AppointmentAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppointmentAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.Appointment); } }

		/// <summary>
		/// Returns true if the AppointmentAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeAppointmentAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.Appointment );
		}
		/// <summary>
		/// Resets the value of the AppointmentAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppointmentAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.Appointment);
		}
		#endregion AppointmentAppearance

		#region DayAppearance
		/// <summary>
		/// Returns or sets a value that specifies an AppearanceBase object for the cells containing individual dates.  Note: this appearance is applied to all regular days in the month, not the day headers or trailing dates.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_DayAppearance")]		
        public AppearanceBase DayAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.Day); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.Day, value); }
		}
		/// <summary>
		/// Returns true if the DayAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasDayAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.Day); } }

		/// <summary>
		/// Returns true if the DayAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeDayAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.Day );
		}
		/// <summary>
		/// Resets the value of the DayAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDayAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.Day);
		}
		#endregion DayAppearance

		#region DayHeaderAppearance
		/// <summary>
		/// Returns or sets a value that specifies an AppearanceBase object for the headers located at the top of all the cells (excluding trailing dates) in the calendar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_DayHeaderAppearance")]		
        public AppearanceBase DayHeaderAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.DayHeader); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.DayHeader, value); }
		}
		/// <summary>
		/// Returns true if the DayHeaderAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasDayHeaderAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.DayHeader); } }

		/// <summary>
		/// Returns true if the DayHeaderAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeDayHeaderAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.DayHeader );
		}
		/// <summary>
		/// Resets the value of the DayHeaderAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDayHeaderAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.DayHeader);
		}
		#endregion DayHeaderAppearance		
		
		#region AlternateMonthDayHeaderAppearance
		/// <summary>
		/// Returns or sets a value that specifies an AppearanceBase object for the headers located at the top of the cells for each alternate month (March, May, July, etc.).  The dates fall between the regular months and are shaded to further indicate their relationship to the month.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_AlternateMonthDayHeaderAppearance")]		
        public AppearanceBase AlternateMonthDayHeaderAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.AlternateMonthDayHeader); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.AlternateMonthDayHeader, value); }
		}
		/// <summary>
		/// Returns true if the AlternateMonthDayHeaderAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAlternateMonthDayHeaderAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.AlternateMonthDayHeader); } }

		/// <summary>
		/// Returns true if the AlternateMonthDayHeaderAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeAlternateMonthDayHeaderAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.AlternateMonthDayHeader );
		}
		/// <summary>
		/// Resets the value of the AlternateMonthDayHeaderAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAlternateMonthDayHeaderAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.AlternateMonthDayHeader);
		}
		#endregion AlternateMonthDayHeaderAppearance

		#region DayOfWeekHeaderAppearance
		/// <summary>
		/// Returns or sets a value that specifies an AppearanceBase object for the headers located at the top of all the cells (including the trailing dates) in the calendar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_DayOfWeekHeaderAppearance")]		
        public AppearanceBase DayOfWeekHeaderAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.DayOfWeekHeader); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.DayOfWeekHeader, value); }
		}
		/// <summary>
		/// Returns true if the DayOfWeekHeaderAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasDayOfWeekHeaderAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.DayOfWeekHeader); } }

		/// <summary>
		/// Returns true if the DayOfWeekHeaderAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeDayOfWeekHeaderAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.DayOfWeekHeader );
		}
		/// <summary>
		/// Resets the value of the DayOfWeekHeaderAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDayOfWeekHeaderAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.DayOfWeekHeader);
		}
		#endregion DayOfWeekHeaderAppearance

		#region DayWithActivityAppearance
		/// <summary>
		/// Returns or sets an value that specifies an AppearanceBase object for the cells containing individual dates if that date has activity (appointments or holidays) associated with it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_DayWithActivityAppearance")]		
        public AppearanceBase DayWithActivityAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.DayWithActivity); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.DayWithActivity, value); }
		}
		/// <summary>
		/// Returns true if the DayWithActivityAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasDayWithActivityAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.DayWithActivity); } }

		/// <summary>
		/// Returns true if the DayWithActivityAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeDayWithActivityAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.DayWithActivity );
		}
		/// <summary>
		/// Resets the value of the DayWithActivityAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDayWithActivityAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.DayWithActivity);
		}
		#endregion DayWithActivityAppearance

		#region HolidayAppearance
		/// <summary>
		/// Returns or sets an AppearanceBase object for holidays.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_HolidayAppearance")]		
        public AppearanceBase HolidayAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.Holiday); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.Holiday, value); }
		}
		/// <summary>
		/// Returns true if the HolidayAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHolidayAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.Holiday); } }

		/// <summary>
		/// Returns true if the HolidayAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeHolidayAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.Holiday );
		}
		/// <summary>
		/// Resets the value of the HolidayAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHolidayAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.Holiday);
		}
		#endregion HolidayAppearance

		#region MonthAppearance
		/// <summary>
		/// Specifies an AppearanceBase object to apply to months.  Note: this applies specifically to those cells that render the day numbers within a given month, and is not applied across the entire month (this would include trailing date cells).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_MonthAppearance")]		
        public AppearanceBase MonthAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.Month); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.Month, value); }
		}
		/// <summary>
		/// Returns true if the MonthAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasMonthAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.Month); } }

		/// <summary>
		/// Returns true if the MonthAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeMonthAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.Month );
		}
		/// <summary>
		/// Resets the value of the MonthAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMonthAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.Month);
		}
		#endregion MonthAppearance

		#region MonthHeaderAppearance
		/// <summary>
		/// Returns or sets AppearanceBase object appearance for the headers located at the top of all the cells (excluding trailing dates) in the calendar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_MonthHeaderAppearance")]		
        public AppearanceBase MonthHeaderAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.MonthHeader); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.MonthHeader, value); }
		}
		/// <summary>
		/// Returns true if the MonthHeaderAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasMonthHeaderAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.MonthHeader); } }

		/// <summary>
		/// Returns true if the MonthHeaderAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeMonthHeaderAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.MonthHeader );
		}
		/// <summary>
		/// Resets the value of the MonthHeaderAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMonthHeaderAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.MonthHeader);
		}
		#endregion MonthHeaderAppearance

		#region NoteAppearance
		/// <summary>
		/// Returns or sets an AppearanceBase object for notes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_NoteAppearance")]		
        public AppearanceBase NoteAppearance
		{
            get { return this.GetAppearance(CalendarLookAppearanceIndex.Note); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.Note, value); }
		}
		/// <summary>
		/// Returns true if the NoteAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasNoteAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.Note); } }

		/// <summary>
		/// Returns true if the NoteAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeNoteAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.Note );
		}
		/// <summary>
		/// Resets the value of the NoteAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetNoteAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.Note);
		}
		#endregion NoteAppearance

		#region SelectedAppointmentAppearance
		/// <summary>
		/// Returns or sets an AppearanceBase object for selected appointments.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_SelectedAppointmentAppearance")]		
        public AppearanceBase SelectedAppointmentAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.SelectedAppointment); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.SelectedAppointment, value); }
		}
		/// <summary>
		/// Returns true if the SelectedAppointmentAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasSelectedAppointmentAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.SelectedAppointment); } }

		/// <summary>
		/// Returns true if the SelectedAppointmentAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeSelectedAppointmentAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.SelectedAppointment );
		}
		/// <summary>
		/// Resets the value of the SelectedAppointmentAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSelectedAppointmentAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.SelectedAppointment);
		}
		#endregion SelectedAppointmentAppearance

		#region SelectedDayAppearance
		/// <summary>
		/// Returns or sets a AppearanceBase object for the cells containing individual selected dates.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_SelectedDayAppearance")]		
        public AppearanceBase SelectedDayAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.SelectedDay); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.SelectedDay, value); }
		}
		/// <summary>
		/// Returns true if the SelectedDayAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasSelectedDayAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.SelectedDay); } }

		/// <summary>
		/// Returns true if the SelectedDayAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeSelectedDayAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.SelectedDay );
		}
		/// <summary>
		/// Resets the value of the SelectedDayAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSelectedDayAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.SelectedDay);
		}
		#endregion SelectedDayAppearance

		#region SelectedHolidayAppearance
		/// <summary>
		/// Returns or sets an value that specifies an AppearanceBase object for selected holidays.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_SelectedHolidayAppearance")]		
        public AppearanceBase SelectedHolidayAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.SelectedHoliday); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.SelectedHoliday, value); }
		}
		/// <summary>
		/// Returns true if the SelectedHolidayAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasSelectedHolidayAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.SelectedHoliday); } }

		/// <summary>
		/// Returns true if the SelectedHolidayAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeSelectedHolidayAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.SelectedHoliday );
		}
		/// <summary>
		/// Resets the value of the SelectedHolidayAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSelectedHolidayAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.SelectedHoliday);
		}
		#endregion SelectedHolidayAppearance

		#region SelectedNoteAppearance
		/// <summary>
		/// Returns or sets AppearanceBase object for selected notes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_SelectedNoteAppearance")]		
        public AppearanceBase SelectedNoteAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.SelectedNote); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.SelectedNote, value); }
		}
		/// <summary>
		/// Returns true if the SelectedNoteAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasSelectedNoteAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.SelectedNote); } }

		/// <summary>
		/// Returns true if the SelectedNoteAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeSelectedNoteAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.SelectedNote );
		}
		/// <summary>
		/// Resets the value of the SelectedNoteAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSelectedNoteAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.SelectedNote);
		}
		#endregion SelectedNoteAppearance

		#region TodayAppearance
		/// <summary>
		/// Returns or sets an AppearanceBase object for todays date.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_TodayAppearance")]		
        public AppearanceBase TodayAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.Today); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.Today, value); }
		}
		/// <summary>
		/// Returns true if the TodayAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasTodayAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.Today); } }

		/// <summary>
		/// Returns true if the TodayAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeTodayAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.Today );
		}
		/// <summary>
		/// Resets the value of the TodayAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetTodayAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.Today);
		}
		#endregion TodayAppearance

		#region TrailingDayAppearance
		/// <summary>
		/// Returns or sets a value that specifies an AppearanceBase object for the cells for the trailing dates (those dates that are neither in the month nor adjacent to the month before or after it.)
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_TrailingDayAppearance")]		
        public AppearanceBase TrailingDayAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.TrailingDay); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.TrailingDay, value); }
		}
		/// <summary>
		/// Returns true if the TrailingDayAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasTrailingDayAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.TrailingDay); } }

		/// <summary>
		/// Returns true if the TrailingDayAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeTrailingDayAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.TrailingDay );
		}
		/// <summary>
		/// Resets the value of the TrailingDayAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetTrailingDayAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.TrailingDay);
		}
		#endregion TrailingDayAppearance

		#region Tag
		/// <summary>
		/// Returns or sets the user data associated with this appearance object.
		/// </summary>
		[LocalizedCategory("LC_Data"), LocalizedDescription("LD_UltraCalendarLook_P_Tag")]		
        [TypeConverter(typeof(System.ComponentModel.StringConverter))]
		public object Tag
		{
			get
			{
				return this.tagValue;
			}
			set
			{
				// For an object-typed property this is reference comparison, so assigning an equal
				// but separately boxed value still counts as a change and fires.
				if ( value != this.tagValue )
				{
					this.tagValue = value;

					this.FireCalendarLookChangedHelper(null, PropertyIds.Tag);
				}
			}
		}

		/// <summary>
		/// Returns true if the Tag property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeTag()
		{
			// Tag is persisted only when Utils.IsSafelySerializable accepts its value. Otherwise
			// it is silently left out.
			return Utils.IsSafelySerializable( this.Tag );
		}
		/// <summary>
		/// Resets the value of the Tag property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetTag()
		{
			this.Tag = null;
		}
		#endregion Tag
	
		#region WeekAppearance
		/// <summary>
		/// Returns or sets an value that specifies an AppearanceBase object for the cells for row of days in the calendar (not including the trailing dates).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_WeekAppearance")]		
        public AppearanceBase WeekAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.Week); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.Week, value); }
		}
		/// <summary>
		/// Returns true if the WeekAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasWeekAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.Week); } }

		/// <summary>
		/// Returns true if the WeekAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeWeekAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.Week );
		}
		/// <summary>
		/// Resets the value of the WeekAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetWeekAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.Week);
		}
		#endregion WeekAppearance
	
		#region WeekHeaderAppearance
		/// <summary>
		/// Returns or sets an value that specifies an AppearanceBase object for the headers located at the top of all the cells for each week on the left hand side of the calendar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_WeekHeaderAppearance")]		
        public AppearanceBase WeekHeaderAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.WeekHeader); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.WeekHeader, value); }
		}
		/// <summary>
		/// Returns true if the WeekHeaderAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasWeekHeaderAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.WeekHeader); } }

		/// <summary>
		/// Returns true if the WeekHeaderAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeWeekHeaderAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.WeekHeader );
		}
		/// <summary>
		/// Resets the value of the WeekHeaderAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetWeekHeaderAppearance()
		{
			this.ResetAppearance(CalendarLookAppearanceIndex.WeekHeader);
		}
		#endregion WeekHeaderAppearance
		
		#region Events
		/// <summary>
		/// Occurs when the calendarlook is changed.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarLook_E_CalendarLookChanged")]
		public event CalendarLookChangedEventHandler CalendarLookChanged;

		#endregion Events

		#region EventManager
		/// <summary>
		/// Returns the object that controls the firing of the events of this component.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CalendarLookEventManager EventManager
		{
			get
			{
				if ( this.eventManager == null )
					this.eventManager = new CalendarLookEventManager(this);

				return this.eventManager;
			}
		}
		#endregion EventManager
		
		/// <summary>
		/// This is a helper class for serialization and cut/copy paste.  This represents all the underlying
		/// properties in UltraCalendarLook on a single page so that this 'helper' object implements ISerializable.
		/// The callback constructor when de-serializing, and GetObjectData when serializing.  This object is 
		/// also the Data on a DataObject for clipboard support.
		/// </summary>
		[ Browsable(false), EditorBrowsable(EditorBrowsableState.Never) ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public CalendarLookStreamer CalendarLookStreamer
		{
			get
			{
				// A new snapshot object is built on every read. Changes made to it are not written
				// back unless it is assigned to the setter.
				CalendarLookStreamer clStreamer = new CalendarLookStreamer(this);
				return clStreamer;
			}
			
			set
			{
				// ResetYears detaches and resets the old year looks and sets yearLookHash to null.
				// The YearLookHash getter on the next line then creates a fresh empty table, so
				// this.yearLookHash is non-null by the time the loop below uses the field
				// directly.
				this.ResetYears();	
				this.YearLookHash.Clear();

				// A null streamer, or one with nothing deserialized, leaves the look with no year
				// overrides at all.
				if ( value == null || value.DeserializedYearLooks == null )
					return;

				for( int index = 0; index <= value.DeserializedYearLooks.GetUpperBound( 0 ); index++ )
				{					
					// Keys are the year as a string, the same form GetYearLook and YearExists use.
					// Hashtable.Add throws if the streamer holds two looks for the same year.
					this.yearLookHash.Add(value.DeserializedYearLooks[index].Year.ToString(), value.DeserializedYearLooks[index]); 
					// Each loaded year look is re-pointed at this instance and subscribed, so its
					// later edits raise CalendarLookChanged here.
					value.DeserializedYearLooks[index].InitCalendarLook(this);
					value.DeserializedYearLooks[index].SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}
		}

		/// <summary>
		/// Returns true if the CalendarLookStreamer property is not the default value and should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeCalendarLookStreamer()
		{
			// Reading YearLookHash creates an empty table if none exists, so this check has that
			// side effect.
			YearLook yl = null;
			
			foreach (DictionaryEntry de in this.YearLookHash)
			{
				yl = de.Value as YearLook;
				if (yl != null)
					if ( yl.ShouldSerialize() )
						return true;
			}
			return false;
		}

		/// <summary>
		/// Resets the value of the YearLookHash property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetYears()
		{
			if ( this.yearLookHash == null )
				return;

			YearLook yl = null;

			foreach (DictionaryEntry de in this.YearLookHash)
			{
				yl = de.Value as YearLook;

				if (yl != null)
				{
					// Year looks are unsubscribed before being reset so their reset does not raise
					// events here.
					yl.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					yl.Reset();
				}
			}
				
			this.yearLookHash = null;
			// Raised only when a table existed. A look with no year overrides returns above
			// silently.
			FireCalendarLookChangedHelper(null, PropertyIds.YearLook);
		}

		#region DaysOfMonthLook
		/// <summary>
		/// Returns a DaysOfMonthLookCollection.  This is a collection containing DayLook objects.  This collection represents the look for every week for every year supported by the Calendar.  Each DayLook object in the collection will be applied for every month in every year in the calendar.  For example, to have every calendar display all Saturdays or the 25th in December as Red, one would set DaysOfMonthLook.Saturday to red or DaysOfMonthLook.December25 to red, respectively.
		/// </summary>        
		[LocalizedCategory("LC_Data"), LocalizedDescription("LD_UltraCalendarLook_P_DaysOfMonthLook")]		
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DaysOfMonthLookCollection DaysOfMonthLook
		{
			get
			{
				if ( this.daysOfMonthLook == null )
				{
					this.daysOfMonthLook = new DaysOfMonthLookCollection(this); 

					( (SubObjectBase)this.daysOfMonthLook ).SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.daysOfMonthLook;
			}
		}

		/// <summary>
		/// Returns true if the DaysOfMonthLook has been created and is not empty.
		/// </summary>        
		[EditorBrowsable( EditorBrowsableState.Never )]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeDaysOfMonthLook()
		{
			return ( this.daysOfMonthLook == null || false == this.daysOfMonthLook.ShouldSerialize() )? false : true;
		}

		/// <summary>
		/// Resets the value of the DaysOfMonthLook property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDaysOfMonthLook()
		{
			if ( this.daysOfMonthLook != null )
			{
				// Contents are reset in place. The collection object and its subscription remain.
				foreach (DayLook dl in this.daysOfMonthLook)
					dl.Reset();

				FireCalendarLookChangedHelper(null, PropertyIds.DaysOfMonthLook);
			}
		}
		#endregion DaysOfMonthLook

		#region DaysOfWeekLook
		/// <summary>
		/// Returns a DaysOfWeekLookCollection.  This is a collection containing DayLook objects.  This collection represents the look for every week for every year supported by the Calendar.  Each DayLook object in the collection will be applied for every day of the week of every year in the calendar.  For example, to have every calendar display all Saturdays in Red, one would set DaysOfWeekLook.Saturday to red.
		/// </summary>        
		[LocalizedCategory("LC_Data"), LocalizedDescription("LD_UltraCalendarLook_P_DaysOfWeekLook")]		
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DaysOfWeekLookCollection DaysOfWeekLook
		{
			get
			{
				if ( this.daysOfWeekLook == null )
				{
					this.daysOfWeekLook = new DaysOfWeekLookCollection(this);       

					( (SubObjectBase)this.daysOfWeekLook ).SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.daysOfWeekLook;
			}
		}
		/// <summary>
		/// Returns true if the DaysOfWeekLook has been created and is not empty.
		/// </summary>        
		[EditorBrowsable( EditorBrowsableState.Never )]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeDaysOfWeekLook()
		{
			return ( this.daysOfWeekLook == null || false == this.daysOfWeekLook.ShouldSerialize() )? false : true;
		}

		/// <summary>
		/// Resets the value of the DaysOfWeekLook property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDaysOfWeekLook()
		{
			if ( this.daysOfWeekLook != null )
			{
				foreach (DayOfWeekLook dl in this.daysOfWeekLook)
					dl.Reset();

				FireCalendarLookChangedHelper(null, PropertyIds.DaysOfWeekLook);
			}
		}
		#endregion DaysOfWeekLook

		#region DaysOfYearLook
		/// <summary>
		/// Returns a DaysOfYearLookCollection.  This is a collection containing DayLook objects.  This collection represents the look for every week for every year supported by the Calendar.  Each DayLook object in the collection will be applied for every day of the year in every year in a Calendar.  For example, to have the first day of every year and calendar display in green, one would set DaysOfYearLook.January1 to green.
		/// </summary>        
		[LocalizedCategory("LC_Data"), LocalizedDescription("LD_UltraCalendarLook_P_DaysOfYearLook")]		
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DaysOfYearLookCollection DaysOfYearLook
		{
			get
			{
				if ( this.daysOfYearLook == null )
				{
					this.daysOfYearLook = new DaysOfYearLookCollection(this);    

					( (SubObjectBase)this.daysOfYearLook ).SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.daysOfYearLook;
			}
		}
		/// <summary>
		/// Returns true if the DaysOfYearLook has been created and is not empty.
		/// </summary>        
		[EditorBrowsable( EditorBrowsableState.Never )]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeDaysOfYearLook()
		{
			return ( this.daysOfYearLook == null || false == this.daysOfYearLook.ShouldSerialize() )? false : true;
		}
		/// <summary>
		/// Resets the value of the DaysOfYearLook property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDaysOfYearLook()
		{
			if ( this.daysOfYearLook != null )
			{
				foreach (DayLook dl in this.daysOfYearLook)
					dl.Reset();

				FireCalendarLookChangedHelper(null, PropertyIds.DaysOfYearLook);
			}
		}
		#endregion DaysOfYearLook

		#region MonthsOfYearLook

		/// <summary>
		/// Returns a MonthsOfYearLookCollection.  This is a collection containing MonthLook objects.  This collection represents the look for the months of a year for every year supported by the Calendar.  Each MonthLook object in the collection will be applied to the corresponding month of every year in a Calendar.  For example, to have December display in Green for every year in the calendar, one would set MonthsOfYearLook.December to green.
		/// </summary>        
		[LocalizedCategory("LC_Data"), LocalizedDescription("LD_UltraCalendarLook_P_MonthsOfYearLook")]		
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MonthsOfYearLookCollection MonthsOfYearLook
		{
			get
			{
				if ( this.monthsOfYearLook == null )
				{
					this.monthsOfYearLook = new MonthsOfYearLookCollection(this); 
                
					( (SubObjectBase)this.monthsOfYearLook ).SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.monthsOfYearLook;
			}
		}
		/// <summary>
		/// Returns true if the MonthsOfYearLook has been created and is not empty.
		/// </summary>        
		[EditorBrowsable( EditorBrowsableState.Never )]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeMonthsOfYearLook()
		{
			return ( this.monthsOfYearLook == null || false == this.monthsOfYearLook.ShouldSerialize() )? false : true;
		}
		/// <summary>
		/// Resets the value of the MonthsOfYearLook property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMonthsOfYearLook()
		{
			if ( this.monthsOfYearLook != null )
			{
				foreach (MonthLook dl in this.monthsOfYearLook)
					dl.Reset();
				FireCalendarLookChangedHelper(null, PropertyIds.MonthsOfYearLook);
			}
		}
		#endregion MonthsOfYearLook

		#region WeeksOfYearLook
		/// <summary>
		/// Returns a WeeksOfYearLookCollection.  This is a collection containing WeekLook objects.  This collection represents the look for the weeks of every year supported by the Calendar.  Each WeekLook object in the collection will be applied to the corresponding week of every year in the Calendar.  For example, to have the first week of every year in a Calendar display in Red, one would set WeeksOfYearLook.FirstWeek to red.
		/// </summary>        
		[LocalizedCategory("LC_Data"), LocalizedDescription("LD_UltraCalendarLook_P_WeeksOfYearLook")]		
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public WeeksOfYearLookCollection WeeksOfYearLook
		{
			get
			{
				if ( this.weeksOfYearLook == null )
				{
					this.weeksOfYearLook = new WeeksOfYearLookCollection(this); 

					( (SubObjectBase)this.weeksOfYearLook ).SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.weeksOfYearLook;
			}
		}
		/// <summary>
		/// Returns true if the WeeksOfYearLook has been created and is not empty.
		/// </summary>        
		[EditorBrowsable( EditorBrowsableState.Never )]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeWeeksOfYearLook()
		{
			return ( this.weeksOfYearLook == null || false == this.weeksOfYearLook.ShouldSerialize() )? false : true;
		}
		/// <summary>
		/// Resets the value of the WeeksOfYearLook property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetWeeksOfYearLook()
		{
			if ( this.weeksOfYearLook != null )
			{
				foreach (WeekLook dl in this.weeksOfYearLook)
					dl.Reset();

				FireCalendarLookChangedHelper(null, PropertyIds.WeeksOfYearLook);
			}
		}
		#endregion WeeksOfYearLook

		#region MonthDayAppearance
		/// <summary>
		/// Returns or sets a value that specifies an AppearanceBase object for the cells from each month (January, March, May, July, etc.).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraCalendarLook_P_MonthDayAppearance")]		
        public AppearanceBase MonthDayAppearance
		{
			get { return this.GetAppearance(CalendarLookAppearanceIndex.MonthDay); }
			set { this.SetAppearance(CalendarLookAppearanceIndex.MonthDay, value); }
		}
		/// <summary>
		/// Returns true if the MonthDayAppearance property has been set to a non-default value.  
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasMonthDayAppearance { get { return this.HasAppearance(CalendarLookAppearanceIndex.MonthDay); } }

		/// <summary>
		/// Returns true if the MonthDayAppearance property is not the default value and should be serialized.
		/// </summary>        
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Required for design-time support.")]
		protected bool ShouldSerializeMonthDayAppearance()
		{
			return this.ShouldSerializeAppearance( CalendarLookAppearanceIndex.MonthDay );
		}
		/// <summary>
		/// Resets the value of the MonthDayAppearance property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMonthDayAppearance()
		{
			this.ResetAppearance( CalendarLookAppearanceIndex.MonthDay );
		}
		#endregion MonthDayAppearance

		#region ScrollBarLook
		/// <summary>
		/// Contains properties that allow a user to control the appearance and layout of the scrollbars. The Appearances of the  ScrollBarLook property  is initialized by default to the Appearances of the calendar look.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraCalendarLook_P_ScrollBarLook")]		
        public ScrollBarLook ScrollBarLook
        {
            get
            {
                // A disposed scrollbar look is replaced transparently, and the getter itself then
                // raises a ScrollBarLook change.
                if (this.scrollbarLook == null || this.scrollbarLook.Disposed)
                {
                    this.scrollbarLook = new ScrollBarLook(this.Appearances);
                    this.FireCalendarLookChangedHelper(null, PropertyIds.ScrollBarLook);
                }
                return this.scrollbarLook;
            }
            set
            {
                // Reference equality prevents reassigning the same instance from unsubscribing it
                // and firing.
                if (this.scrollbarLook == value)
                    return;

                // The old look is detached before replacement so its later edits no longer reach
                // this component.
                if (this.scrollbarLook != null)
                    this.scrollbarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.scrollbarLook = value;

                if (this.scrollbarLook != null)
                {
                    this.scrollbarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    // A look assigned from outside is bound to this component's Appearances
                    // collection.
                    this.scrollbarLook.InitializeAppearances(this.Appearances);
                }

                this.FireCalendarLookChangedHelper(null, PropertyIds.ScrollBarLook);
            }
        }
        /// <summary>
        /// Returns true if the ScrollBarLook has been created and is not empty.
        /// </summary>
        protected bool ShouldSerializeScrollBarLook()
        {
            return this.scrollbarLook != null && this.scrollbarLook.ShouldSerialize();
        }
        /// <summary>
        /// Resets the ScrollBarLook property.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetScrollBarLook()
        {
            if (this.scrollbarLook != null)
                this.scrollbarLook.Reset();
        }        
		#endregion ScrollBarLook

		#endregion Properties

		#region Constructors
		/// <summary>
		/// UltraCalendarLook constructor.
		/// </summary>
		public UltraCalendarLook() 
		{			
			try
			{
				// A missing license file is traced and ignored, leaving license null. Dispose and
				// IUltraLicensedComponent.License must therefore tolerate null.
				this.license = System.ComponentModel.LicenseManager.Validate(typeof(UltraCalendarLook), this) as Infragistics.Shared.UltraLicense;
			}
			catch ( System.IO.FileNotFoundException exc )
			{
				// Trace any not-found exceptions
				//
				global::Act.Shared.Diagnostics.Trace.WriteLine( exc, InternalTraceCategory, System.Diagnostics.TraceLevel.Info );
			}

			// Initialize the calendar look object
			//
			this.Reset();
		}

		/// <summary>
		/// Initializes a new instance of class
		/// </summary>
		internal UltraCalendarLook(object owner)
		{
			if (owner == null)
			{
				throw new System.ArgumentException(SR.GetString("LE_ArgumentException_52"),SR.GetString("LE_V2_Exception_136"));
			}

			// This code should be kept in sync with that of the Infragistics.Shared.DisposableObject constructor
			// Validate that this native class is any of the same native classes as the owner
			//
			Type ownerType = owner.GetType();
			// The owner type is walked up through its Control base classes until one shares this
			// assembly's public key. Non-Control types without that key, and Control itself, are
			// rejected with ArgumentException.
			while( false == Infragistics.Shared.DisposableObject.HasSamePublicKey(ownerType) )
			{
				if ( ownerType != typeof(System.Windows.Forms.Control) && ownerType.IsSubclassOf(typeof(System.Windows.Forms.Control)) )
				{
					ownerType = ownerType.BaseType;
					continue;
				}
				
				throw new System.ArgumentException(SR.GetString("LE_ArgumentException_52"),SR.GetString("LE_V2_Exception_136"));
			}

			// Reset
			this.Reset();
		}

		#endregion Constructors

		#region Base Class Overrides

		#region About
		/// <summary>
		/// Property to invoke UltraCalendarLook About Box
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DesignOnly(true)]		
		[LocalizedDescription("LD_UltraCalendarLook_P_About")]
		[LocalizedCategory("LC_Design")]
		[ParenthesizePropertyName(true)]
		public object About 
		{
			// Always null. The property exists only to host the About dialog editor in the
			// designer.
			get { return null; }
		}
		#endregion // About

		#region IUltraLicensedComponent Members

		Infragistics.Shared.UltraLicense IUltraLicensedComponent.License	
		{
			get { return this.license; }
		}

		#endregion
		#endregion
		
		#region Methods
		/// <summary>
		/// Resets the value of all of the members of the CalendarLook class to their default values.
		/// </summary>
		public void Reset()
		{
			// Reset all appearances to their default values
			//
			this.ResetActiveDayAppearance();
			this.ResetAllDayEventAppearance();
			this.ResetAlternateMonthAppearance();
			this.ResetAlternateMonthDayAppearance();
			this.ResetAlternateMonthHeaderAppearance();
			this.ResetAppearances();
			this.ResetAppointmentAppearance();
			this.ResetDayAppearance();
			this.ResetDayHeaderAppearance();
			this.ResetAlternateMonthDayHeaderAppearance();
			this.ResetDayOfWeekHeaderAppearance();
			this.ResetDayWithActivityAppearance();
			this.ResetHolidayAppearance();
			this.ResetMonthAppearance();
			this.ResetMonthHeaderAppearance();
			this.ResetNoteAppearance();
			this.ResetSelectedAppointmentAppearance();
			this.ResetSelectedDayAppearance();
			this.ResetSelectedHolidayAppearance();
			this.ResetSelectedNoteAppearance();
			this.ResetTrailingDayAppearance();

			this.ResetDaysOfMonthLook();
			this.ResetDaysOfWeekLook();
			this.ResetDaysOfYearLook();
			this.ResetWeeksOfYearLook();
			this.ResetMonthsOfYearLook();
			this.ResetYears();

			// Reset UltraCalendarLook properties
			//
			this.ResetTag();
			this.ResetMonthDayAppearance();
			this.ResetTodayAppearance();
			this.ResetWeekAppearance();
			this.ResetWeekHeaderAppearance();
            this.ResetScrollBarLook();
		}

		/// <summary>
		/// Returns a DayLook object from the DayLook collection of Yearlook.MonthsOfYear.Collection.DaysOfMonth that corresponds to the specified date. 
		/// </summary>
		/// <param name="date">The date of the desired DayLook.</param>
		/// <param name="createIfNull">If true the DayLook does not exist, a DayLook will be created.</param>
		/// <returns>A DayLook object that corresponds to the given date.</returns>
		public DayLook GetDayLook(DateTime date, bool createIfNull)
		{
			// Even with createIfNull false, this creates the YearLook for date.Year if none
			// exists, because GetYearLook always creates on a miss. Only the DayLook creation is
			// governed by the flag.
			return this.GetYearLook(date.Year).MonthsOfYear[(YearMonthEnum)date.Month].DaysOfMonth.GetDayLook(date.Day, createIfNull);
		}

		/// <summary>
		/// Retrieves a YearLook object for the specified year.
		/// </summary>
		/// <param name="year">Year of the desired YearLook.</param>
		/// <returns>A YearLook object.</returns>        
		public YearLook GetYearLook(int year)
		{
			// Valid years are DateTime's range, 1 to 9999.
			if (year > DateTime.MaxValue.Year || year < DateTime.MinValue.Year)
			{
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append("The year provided must be a valid year number between ");
				builder.Append(DateTime.MinValue.Year);
				builder.Append(" and ");
				builder.Append(DateTime.MaxValue.Year);
				builder.Append(".");
				throw new ArgumentOutOfRangeException(builder.ToString());
			}

			// A cache miss creates, stores and subscribes a new YearLook. Merely asking for a year
			// therefore adds an entry to the table. That is why the resolve methods check
			// YearExists before calling this.
			if (YearLookHash.ContainsKey(year.ToString()))
			{
				return (YearLook)YearLookHash[year.ToString()];
			}
			else
			{
				YearLook yl = new YearLook(this, year);
				YearLookHash.Add(year.ToString(), yl); 
        
				yl.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				return yl;
			}
		}

		/// <summary>
		/// Gets a MonthLook object for the specified month and year
		/// </summary>
		/// <param name="month">Month</param>
		/// <param name="year">Year</param>
		/// <returns>A monthlook object</returns>
		public MonthLook GetMonthLook( int month, int year)
		{
			// The month number is cast without a range check.
			return this.GetYearLook(year).MonthsOfYear[(YearMonthEnum)month];
		}

		/// <summary>
		/// Gets a MonthLook object for the specified month and year
		/// </summary>
		/// <param name="month">Month</param>
		/// <param name="year">Year</param>
		/// <returns>A monthlook object</returns>
		public MonthLook GetMonthLook( YearMonthEnum month, int year)
		{
			return this.GetYearLook(year).MonthsOfYear[month];
		}

		/// <summary>
		/// Gets a MonthLook object for the specified date
		/// </summary>
		/// <param name="date">A date</param>
		/// <returns>A monthlook object</returns>
		public MonthLook GetMonthLook( DateTime date )
		{
			return this.GetYearLook(date.Year).MonthsOfYear[(YearMonthEnum)date.Month];
		}

		/// <summary>
		/// Gets a WeekLook object for the given week of the year
		/// </summary>
		/// <param name="week">The week of the year to get a WeekLook for</param>
		/// <param name="year">The year to get a WeekLook for</param>
		/// <returns>The specified WeekLook</returns>
		public WeekLook GetWeekLook(int week, int year)
		{
			return this.GetYearLook(year).WeeksOfYear[week];
		}

		/// <summary>
		/// Gets a WeekLook object for the specified date
		/// </summary>
		/// <param name="date">The date to get a WeekLook for</param>
		/// <param name="calendarInfo">The UltraCalendarInfo object to use to determine the beginning of the week</param>
		/// <returns>The WeekLook of the week that contains the date</returns>
		public WeekLook GetWeekLook(DateTime date, UltraCalendarInfo calendarInfo)
		{
			if (calendarInfo == null)
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_52") );

			// calendarInfo decides the week number. The WeekLook is still taken from date.Year,
			// and that year look is created if missing.
			int week = calendarInfo.GetWeekNumberForDate( date );
			
			return this.GetYearLook(date.Year).WeeksOfYear[week];
		}

		/// <summary>
		/// Initializes the UltraCalendarLook with the properties specified during a
		/// previous serialization operation. 
		/// </summary>
		/// <param name="stream">Stream from which the UltraCalendarLook will be deserialized.</param>
		/// <param name="categories">The CalendarLookCategories to be deserialized.</param>
		public void Load(System.IO.Stream stream, CalendarLookCategories categories)
		{
			// If no values are specified, don't bother doing anything.
			if ( (CalendarLookCategories)0 == categories )
				return;
			
			// A zero category mask returns above before anything is read, so the stream position
			// is left unchanged in that case.
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			
			// Simple assembly style writes assembly names without version details, so data stays
			// readable across builds of the assembly.
			binFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			// Type names found in the stream are resolved through the schedule serialization
			// Binder rather than the formatter's default lookup.
			binFormatter.Binder = new Infragistics.Win.UltraWinSchedule.Serialization.Binder();

			Object obj = binFormatter.Deserialize(stream);

			// Cast to a CalendarLookStreamerAllProps.  This is a class that has all of the 
			// methods that are going to be serialized grouped in a single class that presents
			// the Deserialization methods for this class.
			//
			CalendarLookStreamerAllProps clStreamUltra = obj as CalendarLookStreamerAllProps; 
            
			// Pass this CalendarLookStreamer to the object to deserialize all methods
			//
			if (clStreamUltra != null)
				DeSerializationHelper(clStreamUltra, categories);

			// The change event fires even when the stream held something other than
			// CalendarLookStreamerAllProps and nothing was applied.
			FireCalendarLookChangedHelper(null, PropertyIds.CalendarLookStreamer);
		}

		/// <summary>
		/// Stores the settings of the UltraCalendarLook in a format that can be restored 
		/// during a future deserialization operation. 
		/// </summary>
		/// <param name="stream">Stream into which the UltraCalendarLook will be serialized.</param>
		/// <param name="categories">The CalendarLookCategories to be serialized.</param>        
		public void Save(System.IO.Stream stream, CalendarLookCategories categories)
		{
			// If no values are specified, don't bother doing anything.
			if ( (CalendarLookCategories)0 == categories )
				return;

			CalendarLookStreamerAllProps clStreamUltra = new CalendarLookStreamerAllProps(this, categories); 

			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

			binFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			
			binFormatter.Serialize(stream, clStreamUltra);
		}

		/// <summary>
		/// Initializes the UltraCalendarLook with the properties specified during a
		/// previous serialization operation. 
		/// </summary>
		/// <param name="stream">Stream from which the UltraCalendarLook will be deserialized.</param>
		/// <param name="categories">The CalendarLookCategories to be deserialized.</param>        
		public void LoadFromXml(System.IO.Stream stream, CalendarLookCategories categories)
		{
			// If no values are specified, don't bother doing anything.
			if ( (CalendarLookCategories)0 == categories )
				return;

			System.Runtime.Serialization.Formatters.Soap.SoapFormatter soapFormatter = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();

			soapFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			soapFormatter.Binder = new Infragistics.Win.UltraWinSchedule.Serialization.Binder();

			// This mirrors Load, but reads SOAP XML. The same Binder and simple assembly naming
			// apply.
			Object obj = soapFormatter.Deserialize(stream);

			// Cast to a CalendarLookStreamerAllProps.  This is a class that has all of the 
			// methods that are going to be serialized grouped in a single class that presents
			// the Deserialization methods for this class.
			//
			CalendarLookStreamerAllProps clStreamUltra = obj as CalendarLookStreamerAllProps; 
            
			// Pass this CalendarLookStreamer to the object to deserialize all methods
			//
			if (clStreamUltra != null)
				DeSerializationHelper(clStreamUltra, categories);

			FireCalendarLookChangedHelper(null, PropertyIds.CalendarLookStreamer);
		}

		/// <summary>
		/// Stores the settings of the UltraCalendarLook in a format that can be restored 
		/// during a future deserialization operation. 
		/// </summary>
		/// <param name="stream">Stream into which the UltraCalendarLook will be serialized.</param>
		/// <param name="categories">The CalendarLookCategories to be serialized.</param>
		public void SaveAsXml(System.IO.Stream stream, CalendarLookCategories categories)
		{
			// If no values are specified, don't bother doing anything.
			if ( (CalendarLookCategories)0 == categories )
				return;

			CalendarLookStreamerAllProps clStreamUltra = new CalendarLookStreamerAllProps(this, categories); 

			System.Runtime.Serialization.Formatters.Soap.SoapFormatter soapFormatter = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();

			soapFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			
			soapFormatter.Serialize(stream, clStreamUltra);
		}

		/// <summary>
		/// Month precedence: this month in this year, the month in MonthsOfYearLook, alternate
		/// month, this year's MonthAppearance, then the look's MonthAppearance. Each year-specific
		/// test goes through YearExists first so that resolving never creates year looks.
		/// </summary>
		private void internalResolveMonthAppearance( YearMonthEnum month, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool alternateMonth )
		{
			MonthLook monthLook = null;

			// Get any overridden appearances for this month of the year
			if ( this.YearExists(year) && this.GetYearLook(year).MonthsOfYear.Exists( (int)month ) )
			{
				if (this.GetMonthLook((int)month, year).HasAppearance)
				{
					monthLook = this.GetMonthLook((int)month, year);
					monthLook.Appearance.MergeData(ref appearance, ref requestedPropFlags);

					if ( 0 == requestedPropFlags )
						return;
				}
			}
				
			if (this.monthsOfYearLook != null && this.MonthsOfYearLook.Exists((int)month) && this.MonthsOfYearLook[month].HasAppearance)
			{
				monthLook = this.MonthsOfYearLook[month];
				monthLook.Appearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any alternate month appearance
			if (alternateMonth && this.HasAlternateMonthAppearance)
			{
				this.AlternateMonthAppearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any overriden appearances from the year that this month belongs
			if ( this.YearExists(year) && this.GetYearLook(year).HasMonthAppearance)
			{
				this.GetYearLook(year).MonthAppearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}

			// Get appearances from 'look' object
			if (this.HasMonthAppearance)
			{
				this.MonthAppearance.MergeData(ref appearance, ref requestedPropFlags);
			}
		}

        /// <summary>
		/// This method takes a year look month and merges the weekday appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="month">Year Month instance of desired appearance</param>
		/// <param name="year">Year in which the given month resides</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="alternateMonth">Indicates if the month's appearance should reflect an alternate month</param>
		/// <param name="completelyResolve">Boolean value indicating whether any properties not yet resolved should be resolved by this method</param>
		public void ResolveMonthAppearance( YearMonthEnum month, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool alternateMonth, bool completelyResolve )
		{
			// The complete path delegates to the five-argument overload, which adds the month
			// defaults after the internal chain.
			if ( completelyResolve )
				this.ResolveMonthAppearance( month, year, ref appearance, ref requestedPropFlags, alternateMonth );
			else
				this.internalResolveMonthAppearance( month, year, ref appearance, ref requestedPropFlags, alternateMonth );
		}

		/// <summary>
		/// This method takes a year look month and merges the weekday appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="month">Year Month instance of desired appearance</param>
		/// <param name="year">Year in which the given month resides</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="alternateMonth">Indicates if the month's appearance should reflect an alternate month</param>
		public void ResolveMonthAppearance( YearMonthEnum month, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool alternateMonth )
		{
			// Early outs here and below skip the default-filling step once every requested
			// property is resolved.
			this.internalResolveMonthAppearance( month, year, ref appearance, ref requestedPropFlags, alternateMonth );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingMonthAppearance( ref appearance, ref requestedPropFlags, alternateMonth );
		}

		/// <summary>
		/// This method takes a year look month and merges the weekday appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="month">Year Month instance of desired appearance</param>
		/// <param name="year">Year in which the given month resides</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="alternateMonth">Indicates if the month's appearance should reflect an alternate month</param>
		/// <param name="defaultAppData">Any appearance properties that should be set as defaults</param>
		public void ResolveMonthAppearance( YearMonthEnum month, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool alternateMonth, ref AppearanceData defaultAppData )
		{
			// Caller-supplied defaults rank below every look in the chain but above the built-in
			// system-color defaults.
			this.internalResolveMonthAppearance( month, year, ref appearance, ref requestedPropFlags, alternateMonth );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;

			// Merge in any requested appearance properties
			AppearanceData.Merge( ref appearance, ref defaultAppData, ref requestedPropFlags );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingMonthAppearance( ref appearance, ref requestedPropFlags, alternateMonth );
		}

		/// <summary>
		/// This method takes a year look month and resolves any remaining properties that have not yet been set.
		/// </summary>
		/// <param name="appData">Any current resolving appearance</param>
		/// <param name="requestedProps">Any property flags to be resolved by this method</param>
		/// <param name="alternateMonth">Indicates if the month's appearance should reflect an alternate month</param>
		private void ResolveRemainingMonthAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool alternateMonth )
		{
			// Early Out
			if ( requestedProps == (AppearancePropFlags)0)
				return;
			
			// Collect remaining properties
			//
			if ( ((long)requestedProps & (long)AppearancePropFlags.ForeColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
			{
				appData.ForeColor = SystemColors.WindowText;

				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BackColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
			{
				// Alternate months default to ControlLight so neighbouring months can be told
				// apart without any appearance set.
				if (alternateMonth)
					appData.BackColor = SystemColors.ControlLight;
				else
					appData.BackColor = SystemColors.Window;
   
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BorderColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
			{
				appData.BorderColor = SystemColors.WindowFrame;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.TextHAlign) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.TextHAlign) )
			{ 
				appData.TextHAlign = HAlign.Right;
				// XOR clears the bit here only because the condition already proved it set. If the
				// guard is ever changed, use &= ~ instead, or the bit would be turned on.
				requestedProps ^= AppearancePropFlags.TextHAlign;
			}

			// Get remaining properties from defaults
			//
			if ( requestedProps == (AppearancePropFlags)0)
				return;

			this.ResolveRemainingDefaults(ref appData, ref requestedProps);
		}

        /// <summary>
        /// Header precedence is the same as for month bodies, but uses the header appearance at
        /// each level.
        /// </summary>
        private void internalResolveMonthHeaderAppearance(YearMonthEnum month, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool alternateMonth)
		{
			MonthLook monthLook = null;

			// Get any overridden appearances for this month header of the year
			if ( this.YearExists(year) && this.GetYearLook(year).MonthsOfYear.Exists( (int)month ) )
			{
				if (this.GetMonthLook((int)month, year).HasHeaderAppearance)
				{
					monthLook = this.GetMonthLook((int)month, year);
					monthLook.HeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);

					if ( 0 == requestedPropFlags )
						return;
				}
			}
				
			// Get any appearances overridden in MonthsOfYearLook
			if (this.monthsOfYearLook != null && this.MonthsOfYearLook.Exists((int)month) && this.monthsOfYearLook[month].HasHeaderAppearance)
			{
				monthLook = this.monthsOfYearLook[month];
				monthLook.HeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any alternate month header appearance
			if (alternateMonth && this.HasAlternateMonthHeaderAppearance)
			{
				this.AlternateMonthHeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any overriden appearances from the year that this month header belongs
			if ( this.YearExists(year) && this.GetYearLook(year).HasMonthHeaderAppearance)
			{
				this.GetYearLook(year).MonthHeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}

			// Get appearances from 'look' object
			if (this.HasMonthHeaderAppearance)
			{
				this.MonthHeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}

			// Unlike the other internal resolvers, this one fills the remaining month header
			// defaults itself. So ResolveMonthHeaderAppearance with completelyResolve false still
			// returns the system-color defaults for anything left unset.
			this.ResolveRemainingMonthHeaderAppearance(ref appearance, ref requestedPropFlags);
		}

		/// <summary>
		/// This method takes a year look month and merges the weekday appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="month">Year Month instance of desired appearance</param>
		/// <param name="year">Year in which the given month resides</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="alternateMonth">Indicates if the month's appearance should reflect an alternate month</param>
		/// <param name="completelyResolve">Boolean value indicating whether any properties not yet resolved should be resolved by this method</param>
        public void ResolveMonthHeaderAppearance(YearMonthEnum month, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool alternateMonth, bool completelyResolve)
		{
			if ( completelyResolve )
				this.ResolveMonthHeaderAppearance(month, year, ref appearance, ref requestedPropFlags, alternateMonth);
			else
				this.internalResolveMonthHeaderAppearance(month, year, ref appearance, ref requestedPropFlags, alternateMonth);
		}

		/// <summary>
		/// This method takes a year look month and merges the weekday appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="month">Year Month instance of desired appearance</param>
		/// <param name="year">Year in which the given month resides</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="alternateMonth">Indicates if the month's appearance should reflect an alternate month</param>
		public void ResolveMonthHeaderAppearance( YearMonthEnum month, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool alternateMonth )
		{
			this.internalResolveMonthHeaderAppearance( month, year, ref appearance, ref requestedPropFlags, alternateMonth );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingMonthHeaderAppearance( ref appearance, ref requestedPropFlags );
		}

		/// <summary>
		/// This method takes a year look month header and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="month">Year Month instance of desired appearance</param>
		/// <param name="year">Year in which the given month resides</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="alternateMonth">Indicates if the month's appearance should reflect an alternate month</param>
		/// <param name="defaultAppData">Any appearance properties that should be set as defaults</param>
		public void ResolveMonthHeaderAppearance( YearMonthEnum month, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool alternateMonth, ref AppearanceData defaultAppData )
		{
			this.internalResolveMonthHeaderAppearance( month, year, ref appearance, ref requestedPropFlags, alternateMonth );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;

			// Merge in any requested appearance properties
			AppearanceData.Merge( ref appearance, ref defaultAppData, ref requestedPropFlags );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingMonthHeaderAppearance( ref appearance, ref requestedPropFlags );
		}

		/// <summary>
		/// This method takes a year look month header and resolves any remaining properties that have not yet been set.
		/// </summary>
		/// <param name="appData">Any current resolving appearance</param>
		/// <param name="requestedProps">Any property flags to be resolved by this method</param>
		private void ResolveRemainingMonthHeaderAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// Collect remaining properties
			//
			if ( ((long)requestedProps & (long)AppearancePropFlags.ForeColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
			{
				// Month headers default to the Control colors, as day-of-week headers do, unlike
				// the Window colors of day cells.
				appData.ForeColor = SystemColors.ControlText;

				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BackColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
			{
				appData.BackColor = SystemColors.Control;
   
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BorderColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
			{
				appData.BorderColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.ImageHAlign) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign) )
			{ 
				appData.ImageHAlign = HAlign.Left;
				requestedProps ^= AppearancePropFlags.ImageHAlign;
			}

			// Get remaining properties from defaults
			//
			if ( requestedProps == (AppearancePropFlags)0)
				return;

			this.ResolveRemainingDefaults(ref appData, ref requestedProps);
		}

		/// <summary>
		/// Only two levels apply to day-of-week headers: the per-weekday header in DaysOfWeekLook,
		/// then DayOfWeekHeaderAppearance.
		/// </summary>
		private void internalResolveDayOfWeekHeaderAppearance(DayOfWeekEnum dayOfWeek, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			// Get any appearances overridden in DaysOfWeekLook
			if (this.daysOfWeekLook != null && this.DaysOfWeekLook.Exists((int)dayOfWeek) && this.daysOfWeekLook[dayOfWeek].HasHeaderAppearance)
			{
				this.daysOfWeekLook[dayOfWeek].HeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}
			// Get appearances from 'look' object
			if (this.HasDayOfWeekHeaderAppearance)
			{
				this.DayOfWeekHeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);
			}
		}

		/// <summary>
		/// This method takes a DayOfWeekLook appearance overrides and merges it
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="dayOfWeek">DayOfWeekLook instance of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="completelyResolve">Boolean value indicating whether any properties not yet resolved should be resolved by this method</param>
        public void ResolveDayOfWeekHeaderAppearance(DayOfWeekEnum dayOfWeek, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool completelyResolve)
		{
			if ( completelyResolve )
				this.ResolveDayOfWeekHeaderAppearance(dayOfWeek, ref appearance, ref requestedPropFlags);
			else
				this.internalResolveDayOfWeekHeaderAppearance(dayOfWeek, ref appearance, ref requestedPropFlags);
		}

		/// <summary>
		/// This method takes a DayOfWeekLook appearance overrides and merges it
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="dayOfWeek">DayOfWeekLook instance of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		public void ResolveDayOfWeekHeaderAppearance( DayOfWeekEnum dayOfWeek, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			this.internalResolveDayOfWeekHeaderAppearance( dayOfWeek, ref appearance, ref requestedPropFlags );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingDayOfWeekHeaderAppearance( ref appearance, ref requestedPropFlags );
		}

		/// <summary>
		/// This method takes a DayOfWeekLook appearance overrides and merges it
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="dayOfWeek">DayOfWeekLook instance of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="defaultAppData">Any appearance properties that should be set as defaults</param>
        public void ResolveDayOfWeekHeaderAppearance(DayOfWeekEnum dayOfWeek, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, ref AppearanceData defaultAppData)
		{
			this.internalResolveDayOfWeekHeaderAppearance(dayOfWeek, ref appearance, ref requestedPropFlags);

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;

			// Merge in any requested appearance properties
			AppearanceData.Merge( ref appearance, ref defaultAppData, ref requestedPropFlags );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingDayOfWeekHeaderAppearance( ref appearance, ref requestedPropFlags );
		}

		/// <summary>
		/// This method takes a DayOfWeekLook appearance and resolves any remaining properties that have not yet been set.
		/// </summary>
		/// <param name="appData">Any current resolving appearance</param>
		/// <param name="requestedProps">Any property flags to be resolved by this method</param>
		private void ResolveRemainingDayOfWeekHeaderAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// Collect remaining properties
			//
			if ( ((long)requestedProps & (long)AppearancePropFlags.ForeColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
			{
				appData.ForeColor = SystemColors.ControlText;

				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BackColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
			{
				appData.BackColor = SystemColors.Control;
   
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BorderColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
			{
				appData.BorderColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.ImageHAlign) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign) )
			{ 
				appData.ImageHAlign = HAlign.Left;
				requestedProps ^= AppearancePropFlags.ImageHAlign;
			}

			// Get remaining properties from defaults
			//
			if ( requestedProps == (AppearancePropFlags)0)
				return;

			this.ResolveRemainingDefaults(ref appData, ref requestedProps);
		}

		/// <summary>
		/// This method takes any remaining appearance property flags and resolves them by checking appearance objects higher up in the chain.
		/// Currently the chain starts and ends with default appearance objects.  This method is the ultimate final clean up of appearance
		/// properties.  Any properties not found along the way in resolution are filled in along the way here.
		/// </summary>
		/// <param name="appData">Any current resolving appearance</param>
		/// <param name="requestedProps">Any property flags to be resolved by this method and filled into the appData</param>
		private void ResolveRemainingDefaults(ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// Get remaining properties from calendar
			//
			if ( requestedProps == (AppearancePropFlags)0)
				return;

			if ( ((long)requestedProps & (long)AppearancePropFlags.ForeColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
			{
				appData.ForeColor = SystemColors.WindowText;

				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BackColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
			{
				appData.BackColor = SystemColors.Window;
   
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BorderColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
			{
				appData.BorderColor = SystemColors.WindowFrame;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.ImageBackgroundAlpha) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ImageBackgroundAlpha) )
			{ 
				appData.ImageBackgroundAlpha = Alpha.Opaque;
				requestedProps ^= AppearancePropFlags.ImageBackgroundAlpha;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.ImageBackgroundStyle) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ImageBackgroundStyle) )
			{ 
				appData.ImageBackgroundStyle = ImageBackgroundStyle.Centered;
				requestedProps ^= AppearancePropFlags.ImageBackgroundStyle;
			}

			// AlphaLevel is defaulted to fully opaque (255) only when the current value is still
			// 0. A nonzero level that was never flagged as set is kept, and its bit stays
			// requested.
			if ( ((long)requestedProps & (long)AppearancePropFlags.AlphaLevel) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.AlphaLevel) && appData.AlphaLevel == 0 )
			{ 
				appData.AlphaLevel = 255;
				
				requestedProps ^= AppearancePropFlags.AlphaLevel;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BackColorAlpha) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BackColorAlpha) )
			{ 
				appData.BackColorAlpha = Alpha.Default;
				requestedProps ^= AppearancePropFlags.BackColorAlpha;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BorderAlpha) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BorderAlpha) )
			{ 
				appData.BorderAlpha = Alpha.Opaque;
				requestedProps ^= AppearancePropFlags.BorderAlpha;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.ForegroundAlpha) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ForegroundAlpha) )
			{ 
				appData.ForegroundAlpha = Alpha.Opaque;
				requestedProps ^= AppearancePropFlags.ForegroundAlpha;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.ImageAlpha) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ImageAlpha) )
			{ 
				appData.ImageAlpha = Alpha.Opaque;
				requestedProps ^= AppearancePropFlags.ImageAlpha;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.ImageHAlign) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign) )
			{ 
				appData.ImageHAlign = HAlign.Center;
				requestedProps ^= AppearancePropFlags.ImageHAlign;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.ImageVAlign) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign) )
			{ 
				appData.ImageVAlign = VAlign.Middle;
				requestedProps ^= AppearancePropFlags.ImageVAlign;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.TextHAlign) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.TextHAlign) )
			{ 
				appData.TextHAlign = HAlign.Center;
				requestedProps ^= AppearancePropFlags.TextHAlign;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.TextVAlign) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.TextVAlign) )
			{ 
				appData.TextVAlign = VAlign.Middle;
				requestedProps ^= AppearancePropFlags.TextVAlign;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BackColorDisabled) != 0 && 
				false == appData.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled) )
			{
				// This relies on the BackColor block above having already run in this method, so
				// BackColor is filled in by the time it is copied whenever both flags were
				// requested. Moving this block earlier would copy an unresolved back color.
				appData.BackColorDisabled = appData.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BackColorDisabled) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled) )
			{
				appData.BackColorDisabled = SystemColors.GrayText;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}
		}

		private void internalResolveDayAppearance( DateTime date, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, bool active, bool trailing, bool alternateMonth, UltraCalendarInfo calendarInfo)
		{
			if (calendarInfo == null)
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_53") );

			int year = date.Year;
			int month = date.Month;
			int day = date.Day;
			
			// Precedence for day cells is: active, selected, has-activity, today, trailing, the
			// DayLook for this exact date, day of week, week in this year, week of every year, day
			// of month, this month in this year, month of every year, day of year, this year,
			// alternate month, MonthDay, then Day. The first appearance to supply a property wins.
			// Each early out relies on MergeData clearing the flags it supplied.
			if (active && this.HasActiveDayAppearance)
			{
				this.ActiveDayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			if (selected)
			{
				if (this.HasSelectedDayAppearance)
				{
					this.SelectedDayAppearance.MergeData(ref appearance, ref requestedPropFlags);
					if ( 0 == requestedPropFlags )
						return;
				}
				// If the selected fore and back colors were not set in the calendarlook
				// then we always use the Highlight and HighlightText colors.
				//
				this.ResolveColors(ref appearance, ref requestedPropFlags, SystemColors.Highlight, SystemColors.HighlightText);
				// Selection fills any still-unset back and fore colors with the highlight colors
				// here. Those two properties are then settled before any activity, today, trailing
				// or date-specific look is consulted. Only Active and SelectedDay appearances can
				// override them.
				if ( 0 == requestedPropFlags )
					return;
			}

			if ((calendarInfo.DoesDateRangeHaveActivity(date)) && (this.HasDayWithActivityAppearance))
			{
				this.DayWithActivityAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Comparison is against the machine's current date, so the same look can resolve
			// differently after midnight without any setting changing.
			if ((DateTime.Today == UltraCalendarInfo.RemoveTime(date)) && (this.HasTodayAppearance))
			{
				this.TodayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			if (trailing && this.HasTrailingDayAppearance)
			{
				this.TrailingDayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any appearances overriden in Year/Month/Day
			if ( this.YearExists(year) && this.GetYearLook(year).MonthsOfYear.Exists(month) && this.GetMonthLook(month, year).DaysOfMonth.Exists(day) && this.GetDayLook(date, false).HasAppearance)
			{
				DayLook dl = this.GetDayLook(date, false);
				dl.Appearance.MergeData(ref appearance, ref requestedPropFlags);   
				if ( 0 == requestedPropFlags )
					return;
			}
            
			// Get any overriden appearances from the daysofweek
			DayOfWeekEnum dayOfWeek = (DayOfWeekEnum)date.DayOfWeek;
            
			if (this.daysOfWeekLook != null && this.daysOfWeekLook.Exists((int)dayOfWeek) && this.daysOfWeekLook[dayOfWeek].HasAppearance)
			{
				this.daysOfWeekLook[dayOfWeek].Appearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any overriden appearances from the weeks of year
			int week = calendarInfo.GetWeekNumberForDate( date );
			
			// The week number comes from calendarInfo, but the lookup uses the date's own calendar
			// year, whichever year that numbering would assign the week to.
			if ( this.YearExists(year) && this.GetYearLook(year).WeeksOfYear.Exists(week) && this.GetWeekLook(week, year).HasDayAppearance)
			{
				this.GetWeekLook(week, year).DayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}
			
			if (this.weeksOfYearLook != null && this.weeksOfYearLook.Exists(week) && this.weeksOfYearLook[week].HasDayAppearance)
			{
				this.WeeksOfYearLook[week].DayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}
            
			// Get any overriden appearances from the months
			int dayOfMonth = date.Day;

			// Get any overriden appearances from the daysofmonth look
			if (this.daysOfMonthLook != null && this.daysOfMonthLook.Exists(day) && this.daysOfMonthLook[day].HasAppearance)
			{
				this.daysOfMonthLook[dayOfMonth].Appearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}
            
			// Get any appearances overridden in MonthLook (DaysOfMonthLook)
			if ( this.YearExists(year) && this.GetYearLook(year).MonthsOfYear.Exists(month) && this.GetMonthLook(month, year).HasDayAppearance)
			{
				this.GetMonthLook(month, year).DayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}
			// Get any appearances overriden in MonthsOfYearLook.DaysOfMonthLook
			if (this.monthsOfYearLook != null && this.monthsOfYearLook.Exists(month) && this.monthsOfYearLook[(YearMonthEnum)month].HasDayAppearance)
			{
				this.monthsOfYearLook[(YearMonthEnum)month].DayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any overriden appearances from the daysofyear look
			if ( this.daysOfYearLook != null && this.daysOfYearLook.Exists(month, day) && this.daysOfYearLook[month, day].HasAppearance )
			{
				this.daysOfYearLook[month, day].Appearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any overriden appearances from the year
			if ( this.YearExists(year) && this.GetYearLook(year).HasDayAppearance)
			{
				this.GetYearLook(year).DayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any alternate month appearance
			if (alternateMonth && this.HasAlternateMonthDayAppearance)
			{
				this.AlternateMonthDayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			if (this.HasMonthDayAppearance)
			{
				this.MonthDayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get appearances from 'look' object
			if (this.HasDayAppearance)
			{
				this.DayAppearance.MergeData(ref appearance, ref requestedPropFlags);
			}
		}

		/// <summary>
		/// This method takes a date and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="date">Date of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Boolean value indicating whether the date value is selected</param>
		/// <param name="active">Boolean value indicating whether the date value is currently active</param>
		/// <param name="trailing">Boolean value indicating whether the date value is one of the trailing days (see UltraMonthViewProperties explanantion of Trailing Days)</param>
		/// <param name="alternateMonth">Boolean value indicating whether the date value should use an objective approach to distinguish the date value as part of an alternate month</param>
		/// <param name="calendarInfo">UltraCalendarInfo that holds any current appearance and behavior associated with the current date and any other miscellaneous calendar items</param>
		/// <param name="completelyResolve">Boolean value indicating whether any properties not yet resolved should be resolved by this method</param>
        public void ResolveDayAppearance(DateTime date, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, bool active, bool trailing, bool alternateMonth, UltraCalendarInfo calendarInfo, bool completelyResolve)
		{
			if ( completelyResolve )
				this.ResolveDayAppearance(date, ref appearance, ref requestedPropFlags, selected, active, trailing, alternateMonth, calendarInfo);
			else
				this.internalResolveDayAppearance(date, ref appearance, ref requestedPropFlags, selected, active, trailing, alternateMonth, calendarInfo);
		}

		/// <summary>
		/// This method takes a specific day and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="date">Date of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Boolean value indicating whether the date value is selected</param>
		/// <param name="active">Boolean value indicating whether the date value is currently active</param>
		/// <param name="trailing">Boolean value indicating whether the date value is one of the trailing days (see UltraMonthViewProperties explanantion of Trailing Days)</param>
		/// <param name="alternateMonth">Boolean value indicating whether the date value should use an objective approach to distinguish the date value as part of an alternate month</param>
		/// <param name="calendarInfo">UltraCalendarInfo that holds any current appearance and behavior associated with the current date and any other miscellaneous calendar items</param>
        public void ResolveDayAppearance(DateTime date, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, bool active, bool trailing, bool alternateMonth, UltraCalendarInfo calendarInfo)
		{
			this.internalResolveDayAppearance(date, ref appearance, ref requestedPropFlags, selected, active, trailing, alternateMonth, calendarInfo);

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
            
			// Get the rest of the properties
			this.ResolveRemainingDayAppearance( ref appearance, ref requestedPropFlags, trailing, alternateMonth );
		}

		/// <summary>
		/// This method takes a specific day and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="date">Date of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Boolean value indicating whether the date value is selected</param>
		/// <param name="active">Boolean value indicating whether the date value is currently active</param>
		/// <param name="trailing">Boolean value indicating whether the date value is one of the trailing days (see UltraMonthViewProperties explanantion of Trailing Days)</param>
		/// <param name="alternateMonth">Boolean value indicating whether the date value should use an objective approach to distinguish the date value as part of an alternate month</param>
		/// <param name="calendarInfo">UltraCalendarInfo that holds any current appearance and behavior associated with the current date and any other miscellaneous calendar items</param>
		/// <param name="defaultAppData">Any appearance properties that should be set as defaults</param>
        public void ResolveDayAppearance(DateTime date, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, bool active, bool trailing, bool alternateMonth, UltraCalendarInfo calendarInfo, ref AppearanceData defaultAppData)
		{
			this.internalResolveDayAppearance(date, ref appearance, ref requestedPropFlags, selected, active, trailing, alternateMonth, calendarInfo);

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;

			// Merge in any requested appearance properties
			AppearanceData.Merge( ref appearance, ref defaultAppData, ref requestedPropFlags );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingDayAppearance( ref appearance, ref requestedPropFlags, trailing, alternateMonth );
		}

		/// <summary>
		/// This method takes a day look day and resolves any remaining properties that have not yet been set.
		/// </summary>
		/// <param name="appData">Any current resolving appearance</param>
		/// <param name="requestedProps">Any property flags to be resolved by this method</param>
		/// <param name="trailing">Indicates if this appearance is for a trailing day</param>
		/// <param name="alternateMonth">Indicates if the day of a month should reflect an alternate month</param>
		private void ResolveRemainingDayAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool trailing, bool alternateMonth )
		{
			// Early Out
			if ( requestedProps == (AppearancePropFlags)0)
				return;
			
			// Collect remaining properties
			//
			if ( ((long)requestedProps & (long)AppearancePropFlags.ForeColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
			{
				// Trailing days default to GrayText so they read as outside the month.
				if (trailing)
					appData.ForeColor = SystemColors.GrayText;
				else
					appData.ForeColor = SystemColors.WindowText;

				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BackColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
			{
				if (alternateMonth)
					appData.BackColor = SystemColors.ControlLight;
				else
					appData.BackColor = SystemColors.Window;
   
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BorderColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
			{
				appData.BorderColor = SystemColors.WindowFrame;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.TextHAlign) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.TextHAlign) )
			{ 
				appData.TextHAlign = HAlign.Right;
				requestedProps ^= AppearancePropFlags.TextHAlign;
			}
			
			this.ResolveRemainingDefaults(ref appData, ref requestedProps);
		}

		/// <summary>
		/// Header precedence mirrors the day cell order, with three differences: each header
		/// appearance is checked just before the matching body appearance, there is no trailing
		/// step, and AlternateMonthDayHeader and DayHeader are checked ahead of AlternateMonthDay,
		/// MonthDay and Day.
		/// </summary>
		private void internalResolveDayHeaderAppearance( DateTime date, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, bool active, bool alternateMonth, UltraCalendarInfo calendarInfo)
		{
			if (calendarInfo == null)
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_53") );

			int year = date.Year;
			int month = date.Month;
			int day = date.Day;
			
			if (active  && this.HasActiveDayAppearance)
			{
				this.ActiveDayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			if (selected)
			{
				if (HasSelectedDayAppearance)
				{
					this.SelectedDayAppearance.MergeData(ref appearance, ref requestedPropFlags);
					if ( 0 == requestedPropFlags )
						return;
				}
				// If the selected fore and back colors were not set in the calendarlook
				// then we always use the Highlight and HighlightText colors.
				//
				Color selHdrForeColor = this.ActSpecialSelectedDayForeColor != Color.Empty ? this.ActSpecialSelectedDayForeColor : SystemColors.HighlightText;
				// Header text for a selected day uses ActSpecialSelectedDayForeColor when it is
				// not Empty, and HighlightText otherwise. On today's date with a TodayAppearance,
				// the today fore color wins instead.
				if ( DateTime.Today == UltraCalendarInfo.RemoveTime(date) && this.HasTodayAppearance ) 
					selHdrForeColor = this.TodayAppearance.ForeColor;
				this.ResolveColors(ref appearance, ref requestedPropFlags, SystemColors.Highlight, selHdrForeColor);

				if ( 0 == requestedPropFlags )
					return;
			}

			if ((calendarInfo.DoesDateRangeHaveActivity(date)) && (this.HasDayWithActivityAppearance))
			{
				this.DayWithActivityAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			if ((DateTime.Today == UltraCalendarInfo.RemoveTime(date)) && (this.HasTodayAppearance))
			{
				this.TodayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}
            
			// Get any overriden appearances from the year calendar day look first day headers
			if ( this.YearExists(year) && this.GetYearLook(year).MonthsOfYear.Exists(month) && this.GetMonthLook(month, year).DaysOfMonth.Exists(day) && this.GetDayLook(date, false).HasHeaderAppearance)
			{
				DayLook dl = this.GetDayLook(date, false);
				dl.HeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any overriden appearances from the year calendar day look first
			if ( this.YearExists(year) && this.GetYearLook(year).MonthsOfYear.Exists(month) && this.GetMonthLook(month, year).DaysOfMonth.Exists(day) && this.GetDayLook(date, false).HasAppearance)
			{
				DayLook dl = this.GetDayLook(date, false);
				dl.Appearance.MergeData(ref appearance, ref requestedPropFlags);   
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any overriden appearances from the daysofweek
			DayOfWeekEnum dayOfWeek = (DayOfWeekEnum)date.DayOfWeek;
            
			if (this.daysOfWeekLook != null && this.daysOfWeekLook.Exists((int)dayOfWeek) && this.daysOfWeekLook[dayOfWeek].HasAppearance)
			{
				this.daysOfWeekLook[dayOfWeek].Appearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any overriden appearances from the week
			int week = calendarInfo.GetWeekNumberForDate( date );
			
			if ( this.YearExists(year) && this.GetYearLook(year).WeeksOfYear.Exists(week) && this.GetWeekLook(week, year).HasDayAppearance)
			{
				this.GetWeekLook(week, year).DayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}
			
			if (this.weeksOfYearLook != null && this.weeksOfYearLook.Exists(week) && this.weeksOfYearLook[week].HasDayAppearance)
			{
				this.WeeksOfYearLook[week].DayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any overriden appearances from the month
			int dayOfMonth = date.Day;

			// Get any overriden appearances from the daysofmonth look DayHeader appearance first
			if ( this.daysOfMonthLook != null && this.daysOfMonthLook.Exists(day) && this.daysOfMonthLook[day].HasHeaderAppearance)
			{
				this.daysOfMonthLook[dayOfMonth].HeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any overriden appearances from the daysofmonth look
			if ( this.daysOfMonthLook != null && this.daysOfMonthLook.Exists(day) && this.daysOfMonthLook[day].HasAppearance )
			{
				this.daysOfMonthLook[dayOfMonth].Appearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}
            
			// Get any appearances overridden in MonthLook (DaysOfMonthLook)
			if ( this.YearExists(year) && this.GetYearLook(year).MonthsOfYear.Exists(month) && this.GetMonthLook(month, year).HasDayAppearance)
			{
				this.GetMonthLook(month, year).DayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}
			
			// Get any appearances overriden in MonthsOfYearLook.DaysOfMonthLook
			if (this.monthsOfYearLook != null && this.monthsOfYearLook.Exists(month) && this.monthsOfYearLook[(YearMonthEnum)month].HasDayAppearance)
			{
				this.monthsOfYearLook[(YearMonthEnum)month].DayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any overriden appearances from the days of year look day header appearance first
			if ( this.daysOfYearLook != null && this.daysOfYearLook.Exists(month, day) && this.daysOfYearLook[month, day].HasHeaderAppearance )
			{
				this.daysOfYearLook[month, day].HeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any overriden appearances from the days of year look
			if ( this.daysOfYearLook != null && this.daysOfYearLook.Exists(month, day) && this.daysOfYearLook[month, day].HasAppearance )
			{
				this.daysOfYearLook[month, day].Appearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any overriden appearances from the year
			if ( this.YearExists(year) && this.GetYearLook(year).HasDayAppearance)
			{
				this.GetYearLook(year).DayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}
            
			// Get any alternate month appearance day header
			if (alternateMonth && this.HasAlternateMonthDayHeaderAppearance)
			{
				this.AlternateMonthDayHeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}

			// Get appearances from 'look' object first DayHeader appearance
			if (this.HasDayHeaderAppearance)
			{
				this.DayHeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get any alternate month day appearance
			if (alternateMonth && this.HasAlternateMonthDayAppearance)
			{
				this.AlternateMonthDayAppearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}

			// Get appearances from 'look' object MonthDay appearance
			if (this.HasMonthDayAppearance)
			{
				this.MonthDayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}

			// Get appearances from 'look' object
			if (this.HasDayAppearance)
			{
				this.DayAppearance.MergeData(ref appearance, ref requestedPropFlags);
			}
		}

		/// <summary>
		/// This method takes a specific day header and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="date">Date of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Boolean value indicating whether the date value is selected</param>
		/// <param name="active">Boolean value indicating whether the date value is currently active</param>
		/// <param name="alternateMonth">Boolean value indicating whether the date value should use an objective approach to distinguish the date value as part of an alternate month</param>
		/// <param name="calendarInfo">UltraCalendarInfo that holds any current appearance and behavior associated with the current date and any other miscellaneous calendar items</param>
        /// <param name="completelyResolve">Boolean value indicating whether any properties not yet resolved should be resolved by this method</param>
		public void ResolveDayHeaderAppearance(DateTime date, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, bool active, bool alternateMonth, UltraCalendarInfo calendarInfo, bool completelyResolve)
		{
			if ( completelyResolve )
				this.ResolveDayHeaderAppearance(date, ref appearance, ref requestedPropFlags, selected, active, alternateMonth, calendarInfo);
			else
				this.internalResolveDayHeaderAppearance(date, ref appearance, ref requestedPropFlags, selected, active, alternateMonth, calendarInfo);
		}

		/// <summary>
		/// This method takes a specific day header and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="date">Date of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Boolean value indicating whether the date value is selected</param>
		/// <param name="active">Boolean value indicating whether the date value is currently active</param>
		/// <param name="alternateMonth">Boolean value indicating whether the date value should use an objective approach to distinguish the date value as part of an alternate month</param>
		/// <param name="calendarInfo">UltraCalendarInfo that holds any current appearance and behavior associated with the current date and any other miscellaneous calendar items</param>
		public void ResolveDayHeaderAppearance(DateTime date, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, bool active, bool alternateMonth, UltraCalendarInfo calendarInfo)
		{
			// The trailing argument is always false here, so an unresolved header fore color
			// becomes WindowText rather than GrayText.
			this.internalResolveDayHeaderAppearance(date, ref appearance, ref requestedPropFlags, selected, active, alternateMonth, calendarInfo);

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingDayAppearance( ref appearance, ref requestedPropFlags, false, alternateMonth );
		}

		/// <summary>
		/// This method takes a specific day header and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="date">Date of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Boolean value indicating whether the date value is selected</param>
		/// <param name="active">Boolean value indicating whether the date value is currently active</param>
		/// <param name="alternateMonth">Boolean value indicating whether the date value should use an objective approach to distinguish the date value as part of an alternate month</param>
		/// <param name="calendarInfo">UltraCalendarInfo that holds any current appearance and behavior associated with the current date and any other miscellaneous calendar items</param>
		/// <param name="defaultAppData">Any appearance properties that should be set as defaults</param>
        public void ResolveDayHeaderAppearance(DateTime date, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, bool active, bool alternateMonth, UltraCalendarInfo calendarInfo, ref AppearanceData defaultAppData)
		{
			// Only this overload finishes with the day header defaults. The overload without
			// defaultAppData finishes with the day cell defaults instead.
			this.internalResolveDayHeaderAppearance(date, ref appearance, ref requestedPropFlags, selected, active, alternateMonth, calendarInfo);

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;

			// Merge in any requested appearance properties
			AppearanceData.Merge( ref appearance, ref defaultAppData, ref requestedPropFlags );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingDayHeaderAppearance( ref appearance, ref requestedPropFlags, alternateMonth );
		}

		/// <summary>
		/// This method takes a specific day header look appearance and resolves any remaining properties that have not yet been set.
		/// </summary>
		/// <param name="appData">Any current resolving appearance</param>
		/// <param name="requestedProps">Any property flags to be resolved by this method</param>
		/// <param name="alternateMonth">Indicates if the day of a month should reflect an alternate month</param>
		private void ResolveRemainingDayHeaderAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool alternateMonth )
		{
			// Early Out
			if ( requestedProps == (AppearancePropFlags)0)
				return;
			
			// Collect remaining properties
			//
			if ( ((long)requestedProps & (long)AppearancePropFlags.ForeColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
			{
				appData.ForeColor = SystemColors.WindowText;

				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BackColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
			{
				if (alternateMonth)
					appData.BackColor = SystemColors.ControlLight;
				else
					appData.BackColor = SystemColors.Window;				
   
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BorderColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
			{
				appData.BorderColor = SystemColors.WindowFrame;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.TextHAlign) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.TextHAlign) )
			{ 
				appData.TextHAlign = HAlign.Right;
				requestedProps ^= AppearancePropFlags.TextHAlign;
			}

			this.ResolveRemainingDefaults(ref appData, ref requestedProps);
		}

		/// <summary>
		/// Precedence: this week in this year, the week in WeeksOfYearLook, then
		/// WeekHeaderAppearance. Years outside DateTime's range (1 to 9999) are rejected before any
		/// lookup.
		/// </summary>
		private void internalResolveWeekHeaderAppearance( int week, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			if ( year < DateTime.MinValue.Year || year > DateTime.MaxValue.Year ) 
				throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_54"), year, SR.GetString("LE_ArgumentOutOfRangeException_56"));

			// Get any overriden appearances from the week of year
			if ( this.YearExists(year) && this.GetYearLook(year).WeeksOfYear.Exists(week) && this.GetWeekLook(week, year).HasHeaderAppearance)
			{
				this.GetWeekLook(week, year).HeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}
			
			if (this.weeksOfYearLook != null && this.weeksOfYearLook.Exists(week) && this.weeksOfYearLook[week].HasHeaderAppearance)
			{
				this.WeeksOfYearLook[week].HeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}

			// Get appearances from 'look' object
			if (this.HasWeekHeaderAppearance)
			{
				this.WeekHeaderAppearance.MergeData(ref appearance, ref requestedPropFlags);
			}
		}

		/// <summary>
		/// This method takes a specific day and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="week">Week number of desired appearance</param>
		/// <param name="year">Year of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="completelyResolve">Boolean value indicating whether any properties not yet resolved should be resolved by this method</param>
		public void ResolveWeekHeaderAppearance(int week, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool completelyResolve)
		{
			if ( completelyResolve )
				this.ResolveWeekHeaderAppearance(week, year, ref appearance, ref requestedPropFlags);
			else
				this.internalResolveWeekHeaderAppearance(week, year, ref appearance, ref requestedPropFlags);
		}

		/// <summary>
		/// This method takes a specific day and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="week">Week number of desired appearance</param>
		/// <param name="year">Year of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		public void ResolveWeekHeaderAppearance( int week, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			this.internalResolveWeekHeaderAppearance( week, year, ref appearance, ref requestedPropFlags );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingWeekHeaderAppearance( week, year, ref appearance, ref requestedPropFlags );
		}

		/// <summary>
		/// This method takes a specific week header and resolves any remaining properties that have not yet been set.
		/// </summary>
		/// <param name="week">Week number of desired appearance</param>
		/// <param name="year">Year of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		private void ResolveRemainingWeekHeaderAppearance( int week, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			// Collect remaining properties
			//
			if ( ((long)requestedPropFlags & (long)AppearancePropFlags.BackColor) != 0 )
			{
				// Week header backgrounds default to Transparent whenever BackColor is still
				// requested at this point, before the generic Window default can apply.
				appearance.BackColor = Color.Transparent;
   
				requestedPropFlags &= ~AppearancePropFlags.BackColor;
			}

			this.ResolveRemainingDefaults(ref appearance, ref requestedPropFlags);
		}

		/// <summary>
		/// This method takes a specific day and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="week">Week number of desired appearance</param>
		/// <param name="year">Year of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="defaultAppData">Any appearance properties that should be set as defaults</param>
        public void ResolveWeekHeaderAppearance(int week, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, ref AppearanceData defaultAppData)
		{
			this.internalResolveWeekHeaderAppearance(week, year, ref appearance, ref requestedPropFlags);

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;

			// Merge in any requested appearance properties
			AppearanceData.Merge( ref appearance, ref defaultAppData, ref requestedPropFlags );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingWeekHeaderAppearance( week, year, ref appearance, ref requestedPropFlags );
		}

		/// <summary>
		/// Same order as the week header, using the body appearances.
		/// </summary>
		private void internalResolveWeekAppearance( int week, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			if ( year < DateTime.MinValue.Year || year > DateTime.MaxValue.Year ) 
				throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_54"), year, SR.GetString("LE_ArgumentOutOfRangeException_56"));

			// Get any overriden appearances from the week of year
			if ( this.YearExists(year) && this.GetYearLook(year).WeeksOfYear.Exists(week) && this.GetWeekLook(week, year).HasAppearance)
			{
				this.GetWeekLook(week, year).Appearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}
			
			if (this.weeksOfYearLook != null && this.weeksOfYearLook.Exists(week) && this.weeksOfYearLook[week].HasAppearance)
			{
				this.WeeksOfYearLook[week].Appearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
			}

			// Get appearances from 'look' object
			if (this.HasWeekAppearance)
			{
				this.WeekAppearance.MergeData(ref appearance, ref requestedPropFlags);
			}
		}

		/// <summary>
		/// This method takes a specific day and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="week">Week number of desired appearance</param>
		/// <param name="year">Year of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		public void ResolveWeekAppearance( int week, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			this.internalResolveWeekAppearance( week, year, ref appearance, ref requestedPropFlags );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingWeekAppearance( week, year, ref appearance, ref requestedPropFlags );
		}

		/// <summary>
		/// This method takes a specific week and resolves any remaining properties that have not yet been set.
		/// </summary>
		/// <param name="week">Week number of desired appearance</param>
		/// <param name="year">Year of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		private void ResolveRemainingWeekAppearance( int week, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			// Weeks have no defaults of their own beyond the shared ones.
			this.ResolveRemainingDefaults(ref appearance, ref requestedPropFlags);
		}

		/// <summary>
		/// This method takes a specific day and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="week">Week number of desired appearance</param>
		/// <param name="year">Year of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="completelyResolve">Boolean value indicating whether any properties not yet resolved should be resolved by this method</param>
        public void ResolveWeekAppearance(int week, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool completelyResolve)
		{
			if ( completelyResolve )
				this.ResolveWeekAppearance(week, year, ref appearance, ref requestedPropFlags);
			else
				this.internalResolveWeekAppearance(week, year, ref appearance, ref requestedPropFlags);
		}

		/// <summary>
		/// This method takes a specific day and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="week">Week number of desired appearance</param>
		/// <param name="year">Year of desired appearance</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="defaultAppData">Any appearance properties that should be set as defaults</param>
        public void ResolveWeekAppearance(int week, int year, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, ref AppearanceData defaultAppData)
		{
			this.internalResolveWeekAppearance(week, year, ref appearance, ref requestedPropFlags);

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;

			// Merge in any requested appearance properties
			AppearanceData.Merge( ref appearance, ref defaultAppData, ref requestedPropFlags );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingWeekAppearance( week, year, ref appearance, ref requestedPropFlags );
		}

		/// <summary>
		/// Precedence: selected appearance and selection colors, the appointment's own appearance,
		/// AllDayEventAppearance for all-day events, then AppointmentAppearance.
		/// </summary>
		private void internalResolveAppointmentAppearance(Appointment appointment, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected)
		{
			if ( appointment == null )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_56"));

			if (selected)
			{
				if (this.HasSelectedAppointmentAppearance)
					this.SelectedAppointmentAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;

				// All-day events always count as multi-day. Other appointments count as multi-day
				// when they last more than 24 hours.
				bool appHasMultipleDays;
				if ( ! appointment.AllDayEvent )
					appHasMultipleDays = appointment.StartDateTime.AddHours( 24 ) < appointment.EndDateTime;
				else
					appHasMultipleDays = true;

				// The second test handles spans of 24 hours or less. Any such span crossing a date
				// boundary counts as multi-day, except one ending exactly at midnight on the day
				// after it starts. Examples: 22:00 to 02:00 the next day is multi-day. Jan 1 10:00
				// to Jan 2 00:00 stays single-day. 10:00 to 14:00 on the same date stays
				// single-day.
				if ( !appHasMultipleDays && ( appointment.EndDateTime != appointment.EndDateTime.Date || ( appointment.EndDateTime.AddDays( -1 ).Date != appointment.StartDateTime.Date ) ) )
					appHasMultipleDays = appointment.StartDateTime.Date != appointment.EndDateTime.Date;
				
				// If the selected fore and back colors were not set in the calendarlook
				// then we always use the Highlight and HighlightText colors, unless the
				// appointment spans more than 1 day so populate the background
				// or highlight colors so as not to duplicate the look of an AllDayEvent
				if ( appHasMultipleDays )
					this.ResolveColors(ref appearance, ref requestedPropFlags, SystemColors.Window, SystemColors.WindowText);
				else
					this.ResolveColors(ref appearance, ref requestedPropFlags, SystemColors.Highlight, SystemColors.HighlightText);

				if ( 0 == requestedPropFlags )
					return;
			}

			if (appointment.HasAppearance)
			{
				appointment.Appearance.MergeData(ref appearance, ref requestedPropFlags);

				if ( 0 == requestedPropFlags )
					return;
				
			}
			if ((appointment.AllDayEvent) && (this.HasAllDayEventAppearance))
			{
				this.AllDayEventAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}
			if (this.HasAppointmentAppearance)
			{
				this.AppointmentAppearance.MergeData(ref appearance, ref requestedPropFlags);
			}
		}

		/// <summary>
		/// This method takes a specific appointment and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="appointment">Specified appointment</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Identifies if the appointment being handled is selected</param>
        public void ResolveAppointmentAppearance(Appointment appointment, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected)
		{
			this.internalResolveAppointmentAppearance( appointment, ref appearance, ref requestedPropFlags, selected );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingAppointmentAppearance( appointment, ref appearance, ref requestedPropFlags, selected );
		}

		private void ResolveRemainingAppointmentAppearance(Appointment appointment, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected)
		{
			// This uses a simpler test than the selected branch of
			// internalResolveAppointmentAppearance: only all-day or longer than 24 hours. A 22:00
			// to 02:00 appointment counts as single-day here even though it counts as multi-day
			// for the selection colors.
			bool appHasMultipleDays = appointment.AllDayEvent || appointment.StartDateTime.AddHours( 24 ) < appointment.EndDateTime;

			// Collect remaining properties
			//
			if ( !appHasMultipleDays && ((long)requestedPropFlags & (long)AppearancePropFlags.BackColor) != 0 )
			{
				// When BackColor is still unresolved for a single-day appointment, it becomes
				// Transparent here without consulting HasPropertyBeenSet. Multi-day appointments
				// instead get the Control colors from ResolveRemainingActivityAppearance, because
				// appHasMultipleDays is passed as its isAllDay argument.
				appearance.BackColor = Color.Transparent;
   
				requestedPropFlags &= ~AppearancePropFlags.BackColor;
			}

			this.ResolveRemainingActivityAppearance( ref appearance, ref requestedPropFlags, appHasMultipleDays );
		}
		/// <summary>
		/// This method takes a specific appointment and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="appointment">Specified appointment</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Identifies if the appointment being handled is selected</param>
		/// <param name="defaultAppData">Any appearance properties that should be set as defaults</param>
		/// <param name="completelyResolve">Boolean value indicating whether any properties not yet resolved should be resolved by this method</param>
        public void ResolveAppointmentAppearance(Appointment appointment, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, ref AppearanceData defaultAppData, bool completelyResolve)
		{
			// defaultAppData is not merged on either path of this overload.
			if ( completelyResolve )
				this.ResolveAppointmentAppearance(appointment, ref appearance, ref requestedPropFlags, selected);
			else
				this.internalResolveAppointmentAppearance(appointment, ref appearance, ref requestedPropFlags, selected);
		}

		/// <summary>
		/// This method takes a specific appointment and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="appointment">Specified appointment</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Identifies if the appointment being handled is selected</param>
		/// <param name="defaultAppData">Any appearance properties that should be set as defaults</param>
        public void ResolveAppointmentAppearance(Appointment appointment, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, ref AppearanceData defaultAppData)
		{
			this.internalResolveAppointmentAppearance(appointment, ref appearance, ref requestedPropFlags, selected);

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;

			// Merge in any requested appearance properties
			AppearanceData.Merge( ref appearance, ref defaultAppData, ref requestedPropFlags );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingAppointmentAppearance( appointment, ref appearance, ref requestedPropFlags, selected );
		}

		/// <summary>
		/// This method takes a collection of remaining activity appearance property flags and resolves them by checking appearance objects higher up in the chain.
		/// Currently the chain starts and ends with default appearance objects.  This method is the ultimate final clean up of appearance
		/// properties.  Any properties not found along the way in resolution are filled in along the way here.
		/// </summary>
		/// <param name="appData">Any current resolving appearance</param>
		/// <param name="requestedProps">Any property flags to be resolved by this method and filled into the appData</param>
		/// <param name="isAllDay">Identifies if the activity being checked is a specifically an AllDay event</param>
		private void ResolveRemainingActivityAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool isAllDay )
		{
			// Early Out
			if ( requestedProps == (AppearancePropFlags)0)
				return;
			
			// Collect remaining properties
			//
			if ( ((long)requestedProps & (long)AppearancePropFlags.ForeColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
			{
				// isAllDay here is the multi-day test from the caller. Holidays and notes always
				// pass true and get the Control colors.
				if (false == isAllDay)
					appData.ForeColor = SystemColors.WindowText;
				else
					appData.ForeColor = SystemColors.ControlText;

				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BackColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
			{
				if (false == isAllDay)
					appData.BackColor = SystemColors.Window;
				else
					appData.BackColor = SystemColors.Control;

				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ((long)requestedProps & (long)AppearancePropFlags.BorderColor) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
			{
				if (false == isAllDay)
					appData.BorderColor = SystemColors.WindowText;
				else
					appData.BorderColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
			if ( ((long)requestedProps & (long)AppearancePropFlags.ImageHAlign) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign) )
			{ 
				appData.ImageHAlign = HAlign.Left;
				requestedProps ^= AppearancePropFlags.ImageHAlign;
			}
			if ( ((long)requestedProps & (long)AppearancePropFlags.TextHAlign) != 0 && false == appData.HasPropertyBeenSet(AppearancePropFlags.TextHAlign) )
			{ 
				// Multi-day and all-day items center their text. Single-day items align left.
				if (false == isAllDay)
					appData.TextHAlign = HAlign.Left;
				else
					appData.TextHAlign = HAlign.Center;
				requestedProps ^= AppearancePropFlags.TextHAlign;
			}
			this.ResolveRemainingDefaults(ref appData, ref requestedProps);
		}

		/// <summary>
		/// Selected holidays get Window/WindowText rather than highlight colors for any unset back
		/// and fore color.
		/// </summary>
		private void internalResolveHolidayAppearance(Holiday holiday, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected)
		{
			if (holiday == null) throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_57"));

			if (selected)
			{
				if (this.HasSelectedHolidayAppearance)
					this.SelectedHolidayAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
				// If the selected fore and back colors were not set in the calendarlook
				// then the window colors are used so as not to duplicate the look of an AllDayEvent
				this.ResolveColors(ref appearance, ref requestedPropFlags, SystemColors.Window, SystemColors.WindowText);
			}
			if (holiday.HasAppearance)
			{
				holiday.Appearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}
			if (this.HasHolidayAppearance)
			{
				this.HolidayAppearance.MergeData(ref appearance, ref requestedPropFlags);
			}
		}

		/// <summary>
		/// This method takes a specific holiday and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="holiday">Specified holiday</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Identifies if the appointment holiday selected</param>
		/// <param name="completelyResolve">Boolean value indicating whether any properties not yet resolved should be resolved by this method</param>
        public void ResolveHolidayAppearance(Holiday holiday, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, bool completelyResolve)
		{
			if ( completelyResolve )
				this.ResolveHolidayAppearance(holiday, ref appearance, ref requestedPropFlags, selected);
			else
				this.internalResolveHolidayAppearance(holiday, ref appearance, ref requestedPropFlags, selected);
		}

		/// <summary>
		/// This method takes a specific holiday and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="holiday">Specified holiday</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Identifies if the appointment holiday selected</param>
		public void ResolveHolidayAppearance( Holiday holiday, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected )
		{
			this.internalResolveHolidayAppearance( holiday, ref appearance, ref requestedPropFlags, selected );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingActivityAppearance( ref appearance, ref requestedPropFlags, true );
		}

		/// <summary>
		/// This method takes a specific holiday and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="holiday">Specified holiday</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Identifies if the appointment holiday selected</param>
		/// <param name="defaultAppData">Any appearance properties that should be set as defaults</param>
        public void ResolveHolidayAppearance(Holiday holiday, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, ref AppearanceData defaultAppData)
		{
			this.internalResolveHolidayAppearance(holiday, ref appearance, ref requestedPropFlags, selected);

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;

			// Merge in any requested appearance properties
			AppearanceData.Merge( ref appearance, ref defaultAppData, ref requestedPropFlags );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingActivityAppearance( ref appearance, ref requestedPropFlags, true );
		}

		/// <summary>
		/// Selected notes fall back to the highlight colors. After that, the note's own appearance
		/// beats NoteAppearance.
		/// </summary>
		private void internalResolveNoteAppearance(Note note, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected)
		{
			if (note == null) throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_58"));

			if (selected)
			{
				if (this.HasSelectedNoteAppearance)
					this.SelectedNoteAppearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
				// If the selected fore and back colors were not set in the calendarlook
				// then we always use the Highlight and HighlightText colors.
				this.ResolveColors(ref appearance, ref requestedPropFlags, SystemColors.Highlight, SystemColors.HighlightText);
			}
			if (note.HasAppearance)
			{
				note.Appearance.MergeData(ref appearance, ref requestedPropFlags);
				if ( 0 == requestedPropFlags )
					return;
			}
			if (this.HasNoteAppearance)
			{
				this.NoteAppearance.MergeData(ref appearance, ref requestedPropFlags);
			}
		}

		/// <summary>
		/// This method takes a specific note and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="note">Specified note</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Identifies if the appointment note selected</param>
		/// <param name="completelyResolve">Boolean value indicating whether any properties not yet resolved should be resolved by this method</param>
        public void ResolveNoteAppearance(Note note, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, bool completelyResolve)
		{
			if ( completelyResolve )
				this.ResolveNoteAppearance(note, ref appearance, ref requestedPropFlags, selected);
			else
				this.internalResolveNoteAppearance(note, ref appearance, ref requestedPropFlags, selected);
		}

		/// <summary>
		/// This method takes a specific note and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="note">Specified note</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Identifies if the appointment note selected</param>
        public void ResolveNoteAppearance(Note note, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected)
		{
			this.internalResolveNoteAppearance(note, ref appearance, ref requestedPropFlags, selected);

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;

			// Get the rest of the properties
			this.ResolveRemainingActivityAppearance( ref appearance, ref requestedPropFlags, true );
		}

		/// <summary>
		/// This method takes a specific note and merges the appearance overrides
		/// with any parent appearances to get a completely resolved appearance.
		/// </summary>
		/// <param name="note">Specified note</param>
		/// <param name="appearance">Any current resolving appearance</param>
		/// <param name="requestedPropFlags">Any property flags to be resolved by this method</param>
		/// <param name="selected">Identifies if the appointment note selected</param>
		/// <param name="defaultAppData">Any appearance properties that should be set as defaults</param>
        public void ResolveNoteAppearance(Note note, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, bool selected, ref AppearanceData defaultAppData)
		{
			this.internalResolveNoteAppearance(note, ref appearance, ref requestedPropFlags, selected);

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;

			// Merge in any requested appearance properties
			AppearanceData.Merge( ref appearance, ref defaultAppData, ref requestedPropFlags );

			// Early out
			if ( requestedPropFlags == (AppearancePropFlags)0)
				return;
			
			// Get the rest of the properties
			this.ResolveRemainingActivityAppearance( ref appearance, ref requestedPropFlags, true );
		}

		/// <summary>
		/// This method takes the month and the day of month for the day and returns the corresponding
		/// day of the year.
		/// </summary>
		/// <param name="month">Month of year belonging to the specified day</param>
		/// <param name="day">Day of the month</param>
		/// <returns>Returns value between 1 and 366</returns>
		public static int DayOfYearIndexFromMonthAndDay(int month, int day)
		{
			// February is always counted as 29 days, so a given month and day map to the same
			// index in leap and non-leap years. For example, March 1 gives 1 + 31 + 29 = 61 and
			// December 31 gives 366. No range check is made: month 13 or day 40 yield indexes past
			// 366.
			int result = day;

			// Get to the correct day of the year
			for (int i = 1; i < month; i++)
			{
				// Only months before the given one are summed, so December (in the default arm)
				// never contributes when month is at most 12.
				switch( (YearMonthEnum)i )
				{					
					case YearMonthEnum.February :
						result += 29;
						break;
					case YearMonthEnum.April :
					case YearMonthEnum.June :
					case YearMonthEnum.September :
					case YearMonthEnum.November :
						result += 30;
						break;
					case YearMonthEnum.January :
					case YearMonthEnum.December :
					default :
						result += 31;
						break;
				}
			}

			return result;
		}

		/// <summary>
		/// This method clears all overridden look objects passed in the parameter <b>looks</b> so that they no longer have any appearances or
		/// attributes set on them.
		/// </summary>
		/// <param name="looks">The style of look objects to be cleared of any settings</param>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDateLooks(LookObjects looks)
		{
			// With no year looks stored, there are no week, month or day looks to clear, so both
			// checks return early.
			if ( looks == 0 )
				return;

			if ( this.yearLookHash == null )
				return;

			// Resetting the years empties the table. The loop below then walks a newly created
			// empty table, so the other flags have no further effect once YearLooks is included.
			if ( ( looks & LookObjects.YearLooks )  == LookObjects.YearLooks )
			{
				this.ResetYears();
			}

			bool resetWeekLooks = (looks & LookObjects.WeekLooks) == LookObjects.WeekLooks;
			bool resetMonthLooks = (looks & LookObjects.MonthLooks) == LookObjects.MonthLooks;
            
			foreach (DictionaryEntry de in this.YearLookHash)
			{
				YearLook yl = de.Value as YearLook;
            
				if (yl != null)
				{
					// Reset any week looks
					if ( resetWeekLooks )
					{
						// Week numbers 1 through 54 are probed, and Exists avoids creating week
						// looks that were never set.
						for ( int i = 1; i <= 54; i++ )
						{
							if ( yl.WeeksOfYear.Exists(i) )
							{
								WeekLook wl = yl.WeeksOfYear[i];

								if ( wl != null )
									wl.Reset();
							}
						}
					}

					// Reset any month look objects
					for ( int i = 1; i <= 12; i++ )
					{
						if ( yl.MonthsOfYear.Exists(i) )
						{
							MonthLook ml = yl.MonthsOfYear[i];

							if ( ml != null )
							{
								// When MonthLooks is requested, the whole month look is reset and
								// its day looks are not walked separately.
								if ( resetMonthLooks )
									ml.Reset();
								else if ( ( looks & LookObjects.DayLooks ) == LookObjects.DayLooks )
								{
									// Reset the daylook if specified by the user
									for ( int j = 1; j <= ml.DaysOfMonth.Count; j++ )
									{
										if ( ml.DaysOfMonth.Exists(j) )
										{
											DayLook dl = ml.DaysOfMonth[j];

											if ( dl != null )
												dl.Reset();
										}
									}
								}
							}
						}
					}
				}
			}

			// One YearLook change is raised for the whole operation rather than one per reset
			// object.
			this.FireCalendarLookChangedHelper(null, PropertyIds.YearLook);
		}
		#endregion Methods
        
		#region Utility Methods
		#region AppearanceHolders

		// This member is a central place
		// to create and store appearances related objects.
		protected AppearanceHolder[] AppearanceHolders
		{
			get 
			{ 
				
				// The array is allocated lazily, and individual holders only when an appearance is
				// first read or set.
				if (this.appearanceHolders == null)
				{
					// One slot per enum member, 24 at present.
					int count = Enum.GetValues(typeof(CalendarLookAppearanceIndex)).Length; 
					this.appearanceHolders = new AppearanceHolder[count];
				}
				return this.appearanceHolders; 
			}
		}
  
		/// <summary>
		/// Answers false without allocating the holder array or a holder. Callers check this first
		/// so that probing an unset appearance never creates one.
		/// </summary>
		internal bool HasAppearance(CalendarLookAppearanceIndex index)
		{
			if ( null == this.appearanceHolders)
				return false;

			if ( null == this.appearanceHolders[(int)index] )
				return false;

			return this.appearanceHolders[(int)index].HasAppearance; 
		}

		internal bool ShouldSerializeAppearance(CalendarLookAppearanceIndex index)
		{
			// The HasAppearance check must run first. GetAppearance would otherwise create and
			// subscribe a holder just to answer the question.
			return this.HasAppearance(index) && this.GetAppearance(index).ShouldSerialize();
		}
                                    
		// Called before a control measures again after a look change. The look keeps no font of
		// its own: every measure resolves the appearances afresh, so nothing is held here.
		internal void CaptureFont()
		{
		}

		internal void ResetAppearance(CalendarLookAppearanceIndex index)
		{
			if ( null == this.appearanceHolders)
				return;

			if ( null == this.appearanceHolders[(int)index] )
				return;

			this.appearanceHolders[(int)index].Reset();

			// Nothing fires when the holder was never created, because there is nothing to reset.
			FireCalendarLookChangedHelper(null, AppearancePropIds[(int)index]);
		}                                   

		internal AppearanceBase GetAppearance(CalendarLookAppearanceIndex index)
		{
			// Lazily create the AppearanceHolder.
			if ( null == this.AppearanceHolders[(int)index] )
			{
				// A new holder is subscribed at once so edits to its appearance reach
				// OnSubObjectPropChanged.
				this.AppearanceHolders[(int)index] = new AppearanceHolder();

				this.AppearanceHolders[(int)index].SubObjectPropChanged +=
					this.SubObjectPropChangeHandler; 
			}

			// Collection is reassigned on every read, so a holder always resolves against the
			// current Appearances, including a new one created after ResetAppearances.
			this.AppearanceHolders[(int)index].Collection = this.Appearances; 
			return this.AppearanceHolders[(int)index].Appearance;
		}
		/// <summary>
		/// Reading AppearanceHolders allocates the array if needed, but no holder is created for an
		/// unset index.
		/// </summary>
		internal AppearanceBase GetRootAppearance(CalendarLookAppearanceIndex index)
		{
			if ( null == this.AppearanceHolders[(int)index] )
				return null;

			return this.AppearanceHolders[(int)index].RootAppearance;
		}
		
		private void SetAppearance(CalendarLookAppearanceIndex index, AppearanceBase appearance)
		{			
			int i = (int)index;
			// Assigning the appearance the holder already has is a no-op and raises no event.
			if ( !( this.AppearanceHolders[i] != null && this.AppearanceHolders[i].HasAppearance && appearance == this.AppearanceHolders[i].Appearance ) )
			{
				// Lazily create the AppearanceHolder.
				if ( null == this.AppearanceHolders[i] )
				{
					this.AppearanceHolders[i] = new AppearanceHolder();

					this.AppearanceHolders[i].SubObjectPropChanged +=
						this.SubObjectPropChangeHandler;
				}

				this.AppearanceHolders[i].Collection = this.Appearances; 				
				this.AppearanceHolders[i].Appearance = (AppearanceBase) appearance; 										
				FireCalendarLookChangedHelper(null, AppearancePropIds[i]);
			}
		}

		#endregion AppearanceHolders
		#region Serialization/Deserialization Support
		internal bool IsDesignMode 
		{
			get 
			{
				return this.DesignMode;
			}
		}
		#endregion Serialization/Deserialization Support
		protected override void  Dispose(bool disposing)
		{
			// The license is null when validation failed in the constructor, and after a first
			// Dispose.
			if (disposing && this.license != null)
			{
				this.license.Dispose();
				this.license = null;
			}
			base.Dispose(disposing);
		}

		protected bool ShouldSerialize()
		{
			// This method will be used to avoid persisting an instance because a customer
			// has derived from this class and has set a number of settable properties on
			// the object but hasn't made any overrides that require a custom serializer.
			
			return
				this.ShouldSerializeActiveDayAppearance()
				|| this.ShouldSerializeAllDayEventAppearance()
				|| this.ShouldSerializeAlternateMonthAppearance()
				|| this.ShouldSerializeAlternateMonthDayAppearance()
				|| this.ShouldSerializeAlternateMonthHeaderAppearance()
				|| this.ShouldSerializeAppearances()
				|| this.ShouldSerializeAppointmentAppearance()
				|| this.ShouldSerializeDayAppearance()
				|| this.ShouldSerializeDayOfWeekHeaderAppearance()
				|| this.ShouldSerializeDayWithActivityAppearance()
				|| this.ShouldSerializeHolidayAppearance()
				|| this.ShouldSerializeMonthAppearance()
				|| this.ShouldSerializeMonthHeaderAppearance()
				|| this.ShouldSerializeNoteAppearance()
				|| this.ShouldSerializeSelectedAppointmentAppearance()
				|| this.ShouldSerializeSelectedDayAppearance()
				|| this.ShouldSerializeSelectedHolidayAppearance()
				|| this.ShouldSerializeSelectedNoteAppearance()
				|| this.ShouldSerializeTag()
				|| this.ShouldSerializeTrailingDayAppearance()
				|| this.ShouldSerializeDaysOfMonthLook()
				|| this.ShouldSerializeDaysOfWeekLook()
				|| this.ShouldSerializeDaysOfMonthLook()
				|| this.ShouldSerializeWeeksOfYearLook()
				|| this.ShouldSerializeMonthsOfYearLook()
				|| this.ShouldSerializeCalendarLookStreamer()
				|| this.ShouldSerializeMonthDayAppearance()
				|| this.ShouldSerializeTodayAppearance()
				|| this.ShouldSerializeWeekAppearance()
				|| this.ShouldSerializeWeekHeaderAppearance()
				|| this.ShouldSerializeDayHeaderAppearance()
				|| this.ShouldSerializeAlternateMonthDayHeaderAppearance()
				|| this.ShouldSerializeScrollBarLook();
        }

		internal Hashtable YearLookHash 
		{
			get
			{
				// The table starts with capacity for 20 years.
				if (this.yearLookHash == null) 
					this.yearLookHash = new Hashtable(20);
				return this.yearLookHash;
			}
		}

		private void ResolveColors( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Color backColor, Color foreColor)
		{
			// Colors are filled only if they are both still requested and not already set. A color
			// supplied earlier in the chain is never replaced.
			if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (long)AppearancePropFlags.BackColor == ((long)requestedProps & (long)AppearancePropFlags.BackColor) )
			{
				appearance.BackColor = backColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) && (long)AppearancePropFlags.ForeColor == ((long)requestedProps & (long)AppearancePropFlags.ForeColor) )
			{
				appearance.ForeColor = foreColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		// Explicitly signifies the existence of a year look without creating one,
		// by checking whether the year look hashtable holds the year.
		//
		private bool YearExists( int year )
		{
			// Tests for a year look without creating one. Unlike GetYearLook or the YearLookHash
			// getter, it neither allocates the table nor adds an entry. The key format
			// year.ToString() must match the one used by GetYearLook and the CalendarLookStreamer
			// setter.
			return ( null != this.yearLookHash && null != this.yearLookHash[year.ToString()] );
		}

		#region Serialization/Deserialization Helpers
		internal void SerializationHelper(SerializationInfo info, StreamingContext context, CalendarLookCategories categories)
		{
			// if they don't want to serialize any props return
			if ( (CalendarLookCategories)0 == categories )
				return;

			// The assembly name is fixed so the stored data names the schedule assembly regardless
			// of the caller's context.
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			// Serialize the Collection of Appearances
			if ( this.ShouldSerializeAppearances() && (categories & CalendarLookCategories.AppearancesCollection) != 0)
				Utils.SerializeProperty(info, serializeAppearances, this.appearances);

			// Serialize the CalendarLookStreamer
			if ( this.ShouldSerializeCalendarLookStreamer() && (categories & CalendarLookCategories.Years) != 0)
				Utils.SerializeProperty(info, serializeCalendarLookStreamer, this.CalendarLookStreamer);

			// Serialize DaysOfWeekLook
			if ( this.ShouldSerializeDaysOfWeekLook() && (categories & CalendarLookCategories.DaysOfWeekLook) != 0)
				Utils.SerializeProperty(info, serializeDaysOfWeekLook, this.daysOfWeekLook);

			// Serialize DaysOfMonthLook
			if ( this.ShouldSerializeDaysOfMonthLook() && (categories & CalendarLookCategories.DaysOfMonthLook) != 0)
				Utils.SerializeProperty(info, serializeDaysOfMonthLook, this.daysOfMonthLook);

			// Serialize DaysOfYearLook
			if ( this.ShouldSerializeDaysOfYearLook() && (categories & CalendarLookCategories.DaysOfYearLook) != 0)
				Utils.SerializeProperty(info, serializeDaysOfYearLook, this.daysOfYearLook);

			// Serialize MonthsOfYearLook
			if ( this.ShouldSerializeMonthsOfYearLook() && (categories & CalendarLookCategories.MonthsOfYearLook) != 0)
				Utils.SerializeProperty(info, serializeMonthsOfYearLook, this.monthsOfYearLook);

			// Serialize WeeksOfYearLook
			if ( this.ShouldSerializeWeeksOfYearLook() && (categories & CalendarLookCategories.WeeksOfYearLook) != 0)
				Utils.SerializeProperty(info, serializeWeeksOfYearLook, this.weeksOfYearLook);

			
			// The General category covers Tag, every individual appearance and the ScrollBarLook.
			// The other categories each cover one collection or the year looks.
			if ( (CalendarLookCategories.General & categories) != 0 )
			{
				if ( this.ShouldSerializeTag() )            
					Utils.SerializeObjectProperty(info, serializeTag, Tag);

				// Page 1
				if ( this.ShouldSerializeActiveDayAppearance() )            
					Utils.SerializeProperty(info, serializeActiveDayAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.ActiveDay]);

				if ( this.ShouldSerializeAllDayEventAppearance() )            
					Utils.SerializeProperty(info, serializeAllDayEventAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.AllDayEvent]);

				if ( this.ShouldSerializeAlternateMonthAppearance() )            
					Utils.SerializeProperty(info, serializeAlternateMonthAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.AlternateMonth]);

				if ( this.ShouldSerializeAlternateMonthDayAppearance() )            
					Utils.SerializeProperty(info, serializeAlternateMonthDayAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.AlternateMonthDay]);


				// Page 2
				if ( this.ShouldSerializeAlternateMonthHeaderAppearance() )            
					Utils.SerializeProperty(info, serializeAlternateMonthHeaderAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.AlternateMonthHeader]);

				if ( this.ShouldSerializeAppointmentAppearance() )            
					Utils.SerializeProperty(info, serializeAppointmentAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.Appointment]);

				if ( this.ShouldSerializeDayAppearance() )            
					Utils.SerializeProperty(info, serializeDayAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.Day]);

				if ( this.ShouldSerializeDayOfWeekHeaderAppearance() )            
					Utils.SerializeProperty(info, serializeDayOfWeekHeaderAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.DayOfWeekHeader]);

				if ( this.ShouldSerializeDayWithActivityAppearance() )            
					Utils.SerializeProperty(info, serializeDayWithActivityAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.DayWithActivity]);


				// Page 3
				if ( this.ShouldSerializeHolidayAppearance() )            
					Utils.SerializeProperty(info, serializeHolidayAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.Holiday]);

				if ( this.ShouldSerializeMonthAppearance() )            
					Utils.SerializeProperty(info, serializeMonthAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.Month]);

				if ( this.ShouldSerializeMonthHeaderAppearance() )            
					Utils.SerializeProperty(info, serializeMonthHeaderAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.MonthHeader]);

				if ( this.ShouldSerializeNoteAppearance() )            
					Utils.SerializeProperty(info, serializeNoteAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.Note]);

				// Page 4
				if ( this.ShouldSerializeSelectedAppointmentAppearance() )            
					Utils.SerializeProperty(info, serializeSelectedAppointmentAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.SelectedAppointment]);

				if ( this.ShouldSerializeSelectedDayAppearance() )            
					Utils.SerializeProperty(info, serializeSelectedDayAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.SelectedDay]);

				if ( this.ShouldSerializeSelectedHolidayAppearance() )            
					Utils.SerializeProperty(info, serializeSelectedHolidayAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.SelectedHoliday]);

				if ( this.ShouldSerializeSelectedNoteAppearance() )            
					Utils.SerializeProperty(info, serializeSelectedNoteAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.SelectedNote]);

				if ( this.ShouldSerializeTrailingDayAppearance() )            
					Utils.SerializeProperty(info, serializeTrailingDayAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.TrailingDay]);
				
				// Page 6
                if (this.ShouldSerializeMonthDayAppearance())
                    Utils.SerializeProperty(info, serializeMonthDayAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.MonthDay]);
                if (this.ShouldSerializeTodayAppearance())
                    Utils.SerializeProperty(info, serializeTodayAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.Today]);
				
				if ( this.ShouldSerializeWeekAppearance() )
					Utils.SerializeProperty(info, serializeWeekAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.Week]);
	
				// Page 7
				if ( this.ShouldSerializeWeekHeaderAppearance() )
					Utils.SerializeProperty(info, serializeWeekHeaderAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.WeekHeader]);

				if ( this.ShouldSerializeDayHeaderAppearance() )
					Utils.SerializeProperty(info, serializeDayHeaderAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.DayHeader]);
				if ( this.ShouldSerializeAlternateMonthDayHeaderAppearance() )
					Utils.SerializeProperty(info, serializeAlternateMonthDayHeaderAppearance, this.appearanceHolders[(int)CalendarLookAppearanceIndex.AlternateMonthDayHeader]);
				// Page 8
				if ( this.ShouldSerializeScrollBarLook() )
					Utils.SerializeProperty(info, serializeScrollBarLook, this.scrollbarLook);
			}
		}
		
		internal void DeSerializationHelper(CalendarLookStreamerAllProps cls, CalendarLookCategories categories)
		{
			// Setters called below would each raise CalendarLookChanged. The flag silences them
			// until the end of the method, and Load/LoadFromXml raise a single
			// CalendarLookStreamer change afterwards.
			this.loadingDeserializedProps = true;

			// Deserializae the Collection of Appearances
			if ( (categories & CalendarLookCategories.AppearancesCollection) != 0 )
			{
				if ( this.appearances != null )
					( (SubObjectBase)this.appearances ).SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				// The collection reference is swapped wholesale. Holders pick up the new
				// collection the next time GetAppearance assigns Collection.
				this.appearances = cls.appearances;

				if( cls.appearances != null )
					( (SubObjectBase)this.appearances ).SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			// Deserialize the appearance holders.
			if ( 0 != (CalendarLookCategories.General & categories) )
			{
				if ( this.appearanceHolders != null )
				{
					for (int i = 0; i <= this.appearanceHolders.GetUpperBound(0); i++)
					{
						if ( this.appearanceHolders[i] != null )
						{
							this.appearanceHolders[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;
						}
					}
				}

				if ( null == cls.appearanceHolders )
				{
					this.appearanceHolders = null;
				}
				else
				{
					int upperBounds = cls.appearanceHolders.GetUpperBound(0);
					// Reading AppearanceHolders allocates a full-size array if the block above
					// left none, so the loop always covers every current index.
					for ( int i = 0; i <= this.AppearanceHolders.GetUpperBound(0); i++ )
					{
						// Saved holders are matched to the current layout by position. If the
						// stored array is shorter than the enum, the extra slots become null
						// (unset). If it is longer, the surplus entries are dropped.
						this.appearanceHolders[i] = i > upperBounds ? null : cls.appearanceHolders[i];

						if ( null != this.appearanceHolders[i] && this.appearanceHolders[i].HasAppearance )
						{
							this.appearanceHolders[i].Appearance.SubObjectPropChanged +=
								this.SubObjectPropChangeHandler;
						}
					}
				}
			}
			
			// Deserialize the calendarLook streamer
			if ( (categories & CalendarLookCategories.Years) != 0)
			{				
				// This goes through the property setter so that the loaded year looks are keyed,
				// re-pointed at this instance and subscribed.
				this.CalendarLookStreamer = cls.calendarLookStreamer;
			}

			// Deserialize DaysOfWeekLook
			if ( (categories & CalendarLookCategories.DaysOfWeekLook) != 0 )
			{
				if ( this.daysOfWeekLook != null )
					( (SubObjectBase)this.daysOfWeekLook ).SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.daysOfWeekLook = cls.daysOfWeekLook;

				if ( cls.daysOfWeekLook != null )
				{
					// Deserialized collections carry no owner, so the back reference must be
					// restored before they are used to resolve.
					this.daysOfWeekLook.InitCalendarLook( this );
					( (SubObjectBase)this.daysOfWeekLook ).SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}

			// Deserialize DaysOfMonthLook
			if ( (categories & CalendarLookCategories.DaysOfMonthLook) != 0 )
			{
				if ( this.daysOfMonthLook != null )
					( (SubObjectBase)this.daysOfMonthLook ).SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.daysOfMonthLook = cls.daysOfMonthLook;

				if ( cls.daysOfMonthLook != null )
				{
					this.daysOfMonthLook.InitCalendarLook( this );
					( (SubObjectBase)this.daysOfMonthLook ).SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}

			// Deserialize DaysOfYearLook
			if ( (categories & CalendarLookCategories.DaysOfYearLook) != 0 )
			{
				if ( this.daysOfYearLook != null )
					( (SubObjectBase)this.daysOfYearLook ).SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.daysOfYearLook = cls.daysOfYearLook;

				if( cls.daysOfYearLook != null )
				{
					this.daysOfYearLook.InitCalendarLook( this );
					( (SubObjectBase)this.daysOfYearLook ).SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}

			// Deserialize WeeksOfYearLook
			if ( (categories & CalendarLookCategories.WeeksOfYearLook) != 0 )
			{
				if ( this.weeksOfYearLook != null )
					( (SubObjectBase)this.weeksOfYearLook ).SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.weeksOfYearLook = cls.weeksOfYearLook;

				if( cls.weeksOfYearLook != null )
				{
					this.weeksOfYearLook.InitCalendarLook( this );
					( (SubObjectBase)this.weeksOfYearLook ).SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}

			// Deserialize MonthsOfYearLook
			if ( (categories & CalendarLookCategories.MonthsOfYearLook) != 0 )
			{
				if ( this.monthsOfYearLook != null )
					( (SubObjectBase)this.monthsOfYearLook ).SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.monthsOfYearLook =	cls.monthsOfYearLook;

				if( cls.monthsOfYearLook != null )
				{
					this.monthsOfYearLook.InitCalendarLook( this );
					( (SubObjectBase)this.monthsOfYearLook ).SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}
			
			// Deserialize the (General) Tag and ScrollBarLook
			if ( (CalendarLookCategories.General & categories) != 0 )
			{
				this.Tag = cls.tagValue;
                // This runs after Appearances was replaced above, so the scrollbar look's
                // appearances are initialized from the loaded collection, not the previous one.
                this.ScrollBarLook = cls.scrollBarLook;
			}

			// Change notifications resume only here. Every assignment above is silent.
			this.loadingDeserializedProps = false;
		}
		
		#endregion
		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a sub object of this object is modified.
		/// </summary>
		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			// In the designer, the change service is told the component changed so the edit is
			// persisted. Any failure there is traced and otherwise ignored.
			if ( this.DesignMode )
			{
				try
				{
					IComponentChangeService changeSrvc = this.GetService(typeof(System.ComponentModel.Design.IComponentChangeService)) as IComponentChangeService;
					if ( null != changeSrvc )
						changeSrvc.OnComponentChanged( this, null, null, null );
				}
				catch (Exception e)
				{
                    // Trace the exception
                    // 
                    global::Act.Shared.Diagnostics.Trace.WriteLine( e, InternalTraceCategory, System.Diagnostics.TraceLevel.Info );
                }
            }

			Object source = propChangeInfo.Source;

			// Sources are matched in this order and only the first match is reported. Nothing is
			// dispatched when no handler is attached.
			if (this.CalendarLookChanged != null)
			{
				// The Has check comes first so GetRootAppearance is not consulted for unset
				// appearances.
				if (this.HasActiveDayAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.ActiveDay))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.ActiveDayAppearance);
					return;
				}
				if (this.HasAllDayEventAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.AllDayEvent))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.AllDayEventAppearance);
					return;
				}
				if (this.HasAlternateMonthAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.AlternateMonth))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.AlternateMonthAppearance);
					return;
				}
				if (this.HasAlternateMonthDayAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.AlternateMonthDay))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.AlternateMonthDayAppearance);
					return;
				}
				if (this.HasAlternateMonthHeaderAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.AlternateMonthHeader))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.AlternateMonthHeaderAppearance);
					return;
				}
				if (source == this.Appearances)
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.Appearances);
					return;
				}
				if (this.HasAppointmentAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.Appointment))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.AppointmentAppearance);
					return;
				}
				if (this.HasDayAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.Day))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.DayAppearance);
					return;
				}
				if (this.HasDayOfWeekHeaderAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.DayOfWeekHeader))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.DayOfWeekHeaderAppearance);
					return;
				}
				if (this.HasDayWithActivityAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.DayWithActivity))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.DayWithActivityAppearance);
					return;
				}
				if (this.HasHolidayAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.Holiday))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.HolidayAppearance);
					return;
				}
				if (this.HasMonthAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.Month))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.MonthAppearance);
					return;
				}
				if (this.HasMonthHeaderAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.MonthHeader))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.MonthHeaderAppearance);
					return;
				}
				if (this.HasNoteAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.Note))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.NoteAppearance);
					return;
				}
				if (this.HasSelectedAppointmentAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.SelectedAppointment))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.SelectedAppointmentAppearance);
					return;
				}
				if (this.HasSelectedDayAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.SelectedDay))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.SelectedDayAppearance);
					return;
				}
				if (this.HasSelectedHolidayAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.SelectedHoliday))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.SelectedHolidayAppearance);
					return;
				}
				if (this.HasSelectedNoteAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.SelectedNote))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.SelectedNoteAppearance);
					return;
				}
				if (this.HasTrailingDayAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.TrailingDay))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.TrailingDayAppearance);
					return;
				}
				if (source == this.weeksOfYearLook)
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.WeeksOfYearLook);
					return;
				}
				if (source == this.monthsOfYearLook)
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.MonthsOfYearLook);
					return;
				}
				if (source == this.daysOfMonthLook)
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.DaysOfMonthLook);
					return;
				}
				if (source == this.daysOfWeekLook)
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.DaysOfWeekLook);
					return;
				}
				if (source == this.daysOfYearLook)
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.DaysOfYearLook);
					return;
				}
				
				// YearLook
				if (source.GetType() == typeof(YearLook))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.YearLook);
					return;
				}
				// MonthDay
				if (this.HasMonthDayAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.MonthDay))
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.MonthDayAppearance);
					return;
				}
				// Today
				if (this.HasTodayAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.Today) )
				{
					this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.TodayAppearance);
					return;
				}
				// Week
				if ( this.HasWeekAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.Week) )
				{
					this.FireCalendarLookChangedHelper( propChangeInfo, PropertyIds.WeekAppearance );
					return;
				}
				// Week header
				if ( this.HasWeekHeaderAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.WeekHeader) )
				{
					this.FireCalendarLookChangedHelper( propChangeInfo, PropertyIds.WeekHeaderAppearance );
					return;
				}
				// Day header
				if ( this.HasDayHeaderAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.DayHeader) )
				{
					this.FireCalendarLookChangedHelper( propChangeInfo, PropertyIds.DayHeaderAppearance );
					return;
				}
				if ( this.HasAlternateMonthDayHeaderAppearance && source == this.GetRootAppearance(CalendarLookAppearanceIndex.AlternateMonthDayHeader) )
				{
					this.FireCalendarLookChangedHelper( propChangeInfo, PropertyIds.AlternateMonthDayHeaderAppearance );
					return;
				}
				// ScrollBarLook
                if (this.scrollbarLook != null && source == this.scrollbarLook)
                    this.FireCalendarLookChangedHelper(propChangeInfo, PropertyIds.ScrollBarLook);
			}
		}
		/// <summary>
		/// Raises the CalendarLookChanged event for the specified property, unless deserialized
		/// properties are being loaded or no handler is attached.
		/// </summary>
		private void FireCalendarLookChangedHelper(PropChangeInfo propChangeInfo, PropertyIds propertyId)
		{
			// Changes during deserialization and changes with no subscriber are dropped, not
			// queued.
			if ( this.loadingDeserializedProps )
				return;

			if (this.CalendarLookChanged == null)
				return;

			// The incoming sub-object change is wrapped, so handlers can see both this property
			// and the nested change that caused it.
			PropChangeInfo changed = new PropChangeInfo(this, propertyId, propChangeInfo);
			CalendarLookChangedEventArgs e2 = new CalendarLookChangedEventArgs(changed);
			this.OnCalendarLookChanged(e2);
		}
		#endregion OnSubObjectPropChanged
		#region OnCalendarLookChanged

		/// <summary>
		/// Called when the UltraCalendarLook is changed.
		/// </summary>
		/// <param name="e">A CalendarLookChangedEventArgs that contains the event data.</param>
		protected virtual void OnCalendarLookChanged(CalendarLookChangedEventArgs e)
		{
			if (this.CalendarLookChanged == null) return;
			// EventManager can veto the event, for example while it is disabled or already in
			// progress.
			if (!this.EventManager.CanFireEvent(CalendarLookEventIds.CalendarLookChanged))
				return;
			// The in-progress count is decremented in finally so that a throwing handler does not
			// leave the event permanently marked as running.
			this.EventManager.IncrementInProgress(CalendarLookEventIds.CalendarLookChanged);
			try
			{
				this.CalendarLookChanged(this, e);
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarLookEventIds.CalendarLookChanged);
			}
		}
	
		#endregion OnCalendarLookChanged
		#region SubObjectPropChangeHandler

		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// One cached delegate is used for every += and -= in this class.
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}

		private SubObjectPropChangeEventHandler	subObjectPropChangeHandler;

		#endregion SubObjectPropChangeHandler
    
	    
		#endregion Utility Methods	
	}
}
