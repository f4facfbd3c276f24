#region Using directives

using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;
using System.Text;

using Infragistics.Win.UltraWinSchedule.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Act.Shared.Diagnostics;
#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule
{

	/// <summary>
	/// The UltraCalendarInfo component controls the setup of an UltraCalendar 
	/// control. All setup is done via this component, rather than through
	/// the properties of the UltraCalendar control itself.
	/// </summary>
	[Designer( typeof( Infragistics.Shared.UltraComponentDesigner ) )]
	[ToolboxBitmap( typeof( Infragistics.Win.UltraWinSchedule.UltraCalendarInfo ) )]
	[ DefaultEvent("InitializeDay")]
	[ DefaultProperty("MinDate")]
	
	[ ToolboxItemFilter( "System.Windows.Forms", System.ComponentModel.ToolboxItemFilterType.Allow ) ]
	[System.ComponentModel.LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	public class UltraCalendarInfo : System.ComponentModel.Component, Infragistics.Shared.IUltraLicensedComponent
	{
		#region Private Members

		private Infragistics.Shared.UltraLicense license;
		
		internal AppearancesCollection						appearances;

		private System.DateTime								minDate;
		/// <summary>
		/// Both defaults are set in the static constructor and applied by Reset, so MinDate starts
		/// at 1900-01-01 and MaxDate at 9999-12-31.
		/// </summary>
		internal static System.DateTime						minDateDefault;
		private System.DateTime								maxDate;
		internal static System.DateTime						maxDateDefault;

		/// <summary>
		/// 0 means no limit; the setter rejects negatives.
		/// </summary>
		private int											maxSelectedDays = maxSelectedDaysDefault; 
		internal const int									maxSelectedDaysDefault = 500;
	
		internal const System.Globalization.CalendarWeekRule weekRuleDefault = System.Globalization.CalendarWeekRule.FirstFourDayWeek;


		/// <summary>
		/// Reset replaces this initializer with the current culture's rule, so FirstFourDayWeek
		/// holds only until construction finishes.
		/// </summary>
		private System.Globalization.CalendarWeekRule		weekRule = System.Globalization.CalendarWeekRule.FirstFourDayWeek;
		
		private FirstDayOfWeek								firstDayOfWeek;
		
		private AppointmentsCollection						appointments;
		private HolidaysCollection							holidays;
		private NotesCollection								notes;
		private DaysOfWeekCollection						daysOfWeek;
		private DaysOfMonthCollection						daysOfMonth;
		private DaysOfYearCollection						daysOfYear;
		private MonthsOfYearCollection						monthsOfYear;
		private WeeksOfYearCollection						weeksOfYear;

		private object										tagValue;

		private CalendarInfoEventManager					eventManager;

		private Day											activeDay = null;

		/// <summary>
		/// Keyed by year.ToString(); every lookup must build its key the same way.
		/// </summary>
		private Hashtable									yearHash;

		/// <summary>
		/// Bumped on every change to an input of week numbering: WeekRule, FirstDayOfWeek and the
		/// first-week-of-year settings.
		/// </summary>
		private int											weekVersion = 0;

		/// <summary>
		/// True only inside DeSerializationHelper, where it suppresses per-property
		/// CalendarInfoChanged events.
		/// </summary>
		private bool										loadingDeserializedProps = false;
	
		internal const SelectType							selectTypeActivityDefault = SelectType.ExtendedAutoDrag;
		internal const SelectType							selectTypeDayDefault = SelectType.Extended;

		private SelectType									selectTypeActivity = selectTypeActivityDefault;
		private SelectType									selectTypeDay = selectTypeDayDefault;

		// Don't create a new DateTime every time this is accessed
		internal static readonly DateTime					workDayStartTimeDefault	= new DateTime( 2001, 12, 31, 8, 0, 0 );
		/// <summary>
		/// Both use the day 2001-12-31, the same day RemoveDate writes, so times can be compared
		/// directly.
		/// </summary>
		internal static readonly DateTime					workDayEndTimeDefault	= new DateTime( 2001, 12, 31, 17, 0, 0 );

		private SelectedDateRanges							selectedDateRanges;
		private System.Drawing.Image						reminderImage;
		/// <summary>
		/// Loaded once in the static constructor and shared by all instances.
		/// </summary>
		private static System.Drawing.Image					reminderImageDefault = null;
		private SelectedAppointmentsCollection				selectedAppointments;
		private SelectedHolidaysCollection					selectedHolidays;
		private SelectedNotesCollection						selectedNotes;
		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;

		/// <summary>
		/// When true, week numbering uses the month and day pair below instead of WeekRule.
		/// </summary>
		private bool										useActSpecificFirstWeekOfYearValues;
		/// <summary>
		/// Month and day are 1-based; ValidateFirstWeekOfYearValues keeps them in range.
		/// </summary>
		private int											firstWeekOfYearMonth = 1;
		private int											firstWeekOfYearDay = 1;

		#region Event Declarations

		/// <summary>
		/// Delegate event triggered before ActiveDay Changes
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_BeforeActiveDayChanged") ]
		public event BeforeActiveDayChangedEventHandler							BeforeActiveDayChanged;

		/// <summary>
		/// Delegate event triggered after ActiveDay Changes
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterActiveDayChanged") ]
		public event AfterActiveDayChangedEventHandler							AfterActiveDayChanged;

		/// <summary>
		/// Delegate event triggered when the some property changes that may affect the UltraCalendar control
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_CalendarInfoChanged") ]
		public event CalendarInfoChangedEventHandler							CalendarInfoChanged;

		/// <summary>
		/// Delegate event triggered when a day is shown to the user
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_InitializeDay") ]
		public event InitializeDayEventHandler									InitializeDay;

		/// <summary>
		/// Delegate event triggered when a week is shown to the user
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_InitializeWeek") ]
		public event InitializeWeekEventHandler									InitializeWeek;

		/// <summary>
		/// Delegate event triggered when a month is shown to the user
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_InitializeMonth") ]
		public event InitializeMonthEventHandler								InitializeMonth;

		/// <summary>
		/// Delegate event triggered when a year is shown to the user
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_InitializeYear") ]
		public event InitializeYearEventHandler									InitializeYear;


		/// <summary>
		/// Delegate event triggered before the appointment dialog is displayed
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_event") ]
		public event DisplayAppointmentDialogEventHandler						BeforeDisplayAppointmentDialog;

		/// <summary>
		/// Delegate event triggered when appointment information is to be validated
		/// </summary>
		public event ValidateAppointmentEventHandler							ValidateAppointment;

		/// <summary>
		/// Delegate event triggered after the appointment dialog has been closed
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterCloseAppointmentDialog") ]
		public event AppointmentEventHandler									AfterCloseAppointmentDialog;

		/// <summary>
		/// Delegate event triggered before the reminder dialog is displayed
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_BeforeDisplayReminderDialog") ]
		public event CancelableAppointmentEventHandler							BeforeDisplayReminderDialog;

		/// <summary>
		/// Delegate event triggered after the reminder dialog has been closed
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterCloseReminderDialog") ]
		public event System.EventHandler										AfterCloseReminderDialog;

		/// <summary>
		/// Delegate event triggered before an appointment action is invoked
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_BeforeInvokeAppointmentAction") ]
		public event CancelableAppointmentEventHandler							BeforeInvokeAppointmentAction;

		/// <summary>
		/// Delegate event triggered after an appointment action has been invoked
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterInvokeAppointmentAction") ]
		public event AppointmentEventHandler									AfterInvokeAppointmentAction;

		/// <summary>
		/// Delegate event triggered when a SelectNotes property changes
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_BeforeSelectedNotesChange") ]
		public event BeforeSelectedNotesChangeEventHandler						BeforeSelectedNotesChange;

		/// <summary>
		/// Delegate event triggered when a SelectedNotes property changes
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterSelectedNotesChange") ]
		public event System.EventHandler										AfterSelectedNotesChange;

		/// <summary>
		/// Delegate event triggered when a SelectedAppointments property changes
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_BeforeSelectedAppointmentsChange") ]
		public event BeforeSelectedAppointmentsChangeEventHandler				BeforeSelectedAppointmentsChange;

		/// <summary>
		/// Delegate event triggered when a SelectedAppointments property changes
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterSelectedAppointmentsChange") ]
		public event System.EventHandler										AfterSelectedAppointmentsChange;

		/// <summary>
		/// Delegate event triggered when a SelectedHolidays property changes
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_BeforeSelectedHolidaysChange") ]
		public event BeforeSelectedHolidaysChangeEventHandler					BeforeSelectedHolidaysChange;

		/// <summary>
		/// Delegate event triggered when a SelectedHolidays property changes
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterSelectedHolidaysChange") ]
		public event System.EventHandler										AfterSelectedHolidaysChange;

		/// <summary>
		/// Event triggered right before an Appointment is added to the appointment collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">The BeforeAppointmentAdded event is generated before an <see cref="Appointment"/> object has been added to the <see cref="Appointments"/> collection. This event will only be generated if an appointment is added through the Appointments collection. </p>
		/// </remarks>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_BeforeAppointmentAdded") ]
		public event CancelableAppointmentEventHandler							BeforeAppointmentAdded;

		/// <summary>
		/// Event triggered after an Appointment has been added to the appointments collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AfterAppointmentAdded event is generated after an <see cref="Appointment"/> object has been added to the <see cref="Appointments"/> collection. This event will only be generated if an appointment is added through the Appointments collection.</p>
		/// </remarks>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterAppointmentAdded") ]
		public event AppointmentEventHandler									AfterAppointmentAdded;

		/// <summary>
		/// Event triggered right before an Appointment is removed from the appointment collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">The BeforeAppointmentRemoved event is generated before an <see cref="Appointment"/> object is removed from the <see cref="Appointments"/> collection. This event will only be generated if an appointment is removed through the Appointments collection.</p>
		/// </remarks>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_BeforeAppointmentRemoved") ]
		public event CancelableAppointmentEventHandler							BeforeAppointmentRemoved;

		/// <summary>
		/// Event triggered after an Appointment has been removed from the appointments collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AfterAppointmentRemoved event is generated after an <see cref="Appointment"/> object is removed from the <see cref="Appointments"/> collection. This event will only be generated if an appointment is removed through the Appointments collection.</p>
		/// </remarks>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterAppointmentRemoved") ]
		public event System.EventHandler											AfterAppointmentRemoved;

		/// <summary>
		/// Delegate event triggered when a Holiday item is about to be added to the holiday
		/// collection.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_BeforeHolidayAdded") ]
		public event CancelableHolidayEventHandler								BeforeHolidayAdded;

		/// <summary>
		/// Delegate event triggered after a Holiday item has been added to the holiday
		/// collection.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterHolidayAdded") ]
		public event HolidayEventHandler										AfterHolidayAdded;

		/// <summary>
		/// Delegate event triggered when a Holiday item is about to be removed from the holiday
		/// collection.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_BeforeHolidayRemoved") ]
		public event CancelableHolidayEventHandler								BeforeHolidayRemoved;

		/// <summary>
		/// Delegate event triggered after a Holiday item has been removed from the holiday
		/// collection.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterHolidayRemoved") ]
		public event System.EventHandler											AfterHolidayRemoved;

		/// <summary>
		/// Delegate event triggered when a Note item is about to be added to the note collection.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_BeforeNoteAdded") ]
		public event CancelableNoteEventHandler									BeforeNoteAdded;

		/// <summary>
		/// Delegate event triggered after a Note item has been added to the note collection.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterNoteAdded") ]
		public event NoteEventHandler											AfterNoteAdded;

		/// <summary>
		/// Delegate event triggered when a Note item is about to be removed from the note collection.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_BeforeNoteRemoved") ]
		public event CancelableNoteEventHandler									BeforeNoteRemoved;

		/// <summary>
		/// Delegate event triggered after a Note item has been removed from the note collection.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterNoteRemoved") ]
		public event System.EventHandler											AfterNoteRemoved;

		/// <summary>
		/// Delegate event triggered when the Selected property of a DateRanges item has changed.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_BeforeSelectedDateRangeChange") ]
		public event BeforeSelectedDateRangeChangeEventHandler					BeforeSelectedDateRangeChange;

		/// <summary>
		/// Delegate event triggered after the Selected property of a DateRanges item has changed.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_E_AfterSelectedDateRangeChange") ]
		public event System.EventHandler											AfterSelectedDateRangeChange;

		#endregion Event Declarations

		#endregion // Private Members

		#region Constructor/Dispose (and helpers)

		/// <summary>
		/// Sets the date defaults and loads the 16x16 reminder image from an embedded resource.
		/// GetManifestResourceStream returns null when the resource is missing, and the Icon
		/// constructor then throws, which fails type initialization.
		/// </summary>
		static UltraCalendarInfo( )
		{
			minDateDefault = new System.DateTime( 1900, 1, 1 );
			maxDateDefault = new System.DateTime( 9999, 12, 31 );

			System.Type type = typeof( UltraCalendarInfo );
			System.IO.Stream stream = type.Module.Assembly.GetManifestResourceStream( type, "calendar.ico" );
			System.Drawing.Icon icon = new System.Drawing.Icon( stream, 16, 16 );
			// The bitmap is taken before the stream is closed.
			reminderImageDefault = icon.ToBitmap( );
			stream.Close( );
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraCalendarInfo"/> class.
		/// </summary>
		public UltraCalendarInfo( )
		{
            // A missing-file failure during validation is only traced; the instance then has no
            // license, which Dispose and the License getter allow. Other validation exceptions
            // propagate.
            try
            {
                this.license = System.ComponentModel.LicenseManager.Validate(typeof(Infragistics.Win.UltraWinSchedule.UltraCalendarInfo), (UltraCalendarInfo)this) as UltraLicense;
            }
            catch (System.IO.FileNotFoundException exception)
            {
                Act.Shared.Diagnostics.Trace.WriteLine(exception, TraceCategory.UltraWinSchedule_UltraCalendarInfo, TraceLevel.Info);
            }
			// Reset runs every property through its public reset so fields, collections and events
			// start from defaults.
			this.Reset();
		}

		/// <summary>
		/// Constructor for internal owners; it skips license validation, so license stays null.
		/// </summary>
		internal UltraCalendarInfo( object owner ) 
		{
            if ( null == owner )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_38"), SR.GetString("LE_V2_Exception_136") );

			System.Type type = owner.GetType();
			
			// Walks up the owner's Control subclasses until one passes HasSamePublicKey; reaching
			// Control itself, or a type that is not a Control, throws.
			while ( DisposableObject.HasSamePublicKey( type ) != true )
			{
				if ( type != typeof( System.Windows.Forms.Control ) && type.IsSubclassOf( typeof( Control ) ) )
					type = type.BaseType;
				else
					throw new ArgumentException( SR.GetString("LE_ArgumentException_38"), SR.GetString("LE_V2_Exception_136") );
			}

			this.Reset();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:System.ComponentModel.Component"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// dispose of the license instance that we may have allocated in the ctor.
				//
				if ( null != this.license )
				{
					this.license.Dispose( );
					this.license = null;
				}
			}

			base.Dispose( disposing );
		}

		#endregion Constructor/Dispose (and helpers)

		#region Public Properties

		#region License

		/// <summary>
		/// Returns the UltraLicense associated with this instance of the component.
		/// </summary>
		[DesignOnly( true )]
		[LocalizedDescription( "LD_UltraCalendarInfo_P_About" )]
		[LocalizedCategory( "LC_Design" )]
		[Editor( typeof( Infragistics.Shared.AboutDialogEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ParenthesizePropertyName( true )]
		public object About
		{
			get
			{
				return null;
			}
		}

        Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
        {
			get
			{
				return this.license;
			}
		}

		#endregion Licensing

		#region LocalizedProperties

		/// <summary>
		/// Returns the collection of appearances used by the calendar.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_Appearances") ]
		[ LocalizedCategory("LC_Appearance") ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content) ]
		public AppearancesCollection Appearances
		{
			get
			{
				// Created lazily and hooked to SubObjectPropChangeHandler at once, so changes
				// inside it raise CalendarInfoChanged. Every collection property below follows the
				// same pattern.
				if ( this.appearances == null )
				{
					this.appearances = new AppearancesCollection( null );
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearances;
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the appearances collection needs serialization
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAppearances()
		{
			if ( ( this.appearances != null ) && ( this.appearances.Count > 0 ) )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Resets the Appearances to its default state (not initialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearances()
		{
			// Unhooks before dropping the reference so the discarded collection no longer raises
			// events here; the next Appearances read creates a fresh one.
			if ( this.appearances != null )
			{
				this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearances = null;
				this.FireCalendarInfoChangedEventHelper( null, PropertyIds.Appearances );
			}
		}

		/// <summary>
		/// Returns or sets the minimum date that is valid to appear in the UltraCalendar.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_MinDate") ]
		[ LocalizedCategory("LC_Behavior") ]
		public System.DateTime MinDate
		{
			get
			{
				return this.minDate;
			}
			set
			{
				// Keeps MinDate at or below MaxDate by dragging MaxDate up. E.g. with a range of
				// 2000-01-01 to 2000-12-31, setting MinDate to 2001-03-01 leaves both at
				// 2001-03-01. Only the MinDate change event fires.
				if ( value != this.minDate )
				{
					if ( value > this.maxDate )
						this.maxDate = value; 
				
					this.minDate = value;
					this.FireCalendarInfoChangedEventHelper( null, PropertyIds.MinDate );
				}
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the MinDate needs serialization
		/// </summary>
		protected bool ShouldSerializeMinDate()
		{
			return !( this.minDate == minDateDefault );
		}

		/// <summary>
		/// Resets this property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMinDate()
		{
			this.MinDate = minDateDefault;
		}

		/// <summary>
		/// Returns or sets the maximum date that is valid to appear in the UltraCalendar.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_MaxDate") ]
		[ LocalizedCategory("LC_Behavior") ]
		public System.DateTime MaxDate
		{
			get
			{
				return this.maxDate;
			}
			set
			{
				// Mirror of MinDate: a MaxDate below MinDate pulls MinDate down to it, and only
				// the MaxDate change event fires.
				if ( value != this.maxDate )
				{					
					if ( value < this.minDate )
						this.minDate = value; 

					this.maxDate = value;
					this.FireCalendarInfoChangedEventHelper( null, PropertyIds.MaxDate );
				}
			}
		}
		
		/// <summary>
		/// Returns a boolean value indicating whether the MaxDate needs serialization
		/// </summary>
		protected bool ShouldSerializeMaxDate()
		{
			return !( this.maxDate == maxDateDefault );
		}

		/// <summary>
		/// Resets this property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMaxDate()
		{
			this.MaxDate = maxDateDefault;
		}

		/// <summary>
		/// Returns or sets the maximum number of days that can be selected.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_MaxSelectedDays") ]
		[ LocalizedCategory("LC_Behavior") ]
		public int MaxSelectedDays
		{
			get
			{
				return this.maxSelectedDays;
			}
			set
			{
				if ( value != this.maxSelectedDays )
				{
					// 0 is allowed and means unlimited.
					if ( value < 0 )
					{
						StringBuilder error = new StringBuilder( 100 );
						error.Append( "The value supplied for MaxSelectedDays must be 0 or greater (0 = unlimited)" );

                        throw new System.ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_40"), error.ToString());
					}
	
					// Cannot change while a BeforeSelectedDateRangeChange handler is running.
					if ( this.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedDateRangeChange ) )
					{
						throw new System.NotSupportedException( SR.GetString("LE_NotSupportedException_41") );
					}
					
					// The maximum may not be set below the number of days already selected.
					//
					if ( value < this.SelectedDateRanges.SelectedDaysCount && value != 0 )
					{						
						throw new System.NotSupportedException( SR.GetString("LE_NotSupportedException_42") );
					}

					this.maxSelectedDays = value; 
					this.FireCalendarInfoChangedEventHelper( null, PropertyIds.MaxSelectedDays );
				}
			}
		}
		
		/// <summary>
		/// Returns a boolean value indicating whether the MaxSelectedDays needs serialization
		/// </summary>
		protected bool ShouldSerializeMaxSelectedDays()
		{
			return !( this.maxSelectedDays == maxSelectedDaysDefault );
		}

		/// <summary>
		/// Resets this property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMaxSelectedDays()
		{
			this.MaxSelectedDays = maxSelectedDaysDefault;
		}

		/// <summary>
		/// Returns or sets the rule used to determine the first week in the year.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_WeekRule") ]
		[ LocalizedCategory("LC_Behavior") ]
		public System.Globalization.CalendarWeekRule WeekRule
		{
			get
			{
				return this.weekRule;
			}
			set
			{
				if ( value != this.weekRule )
				{
					// Enum.IsDefined rejects out-of-range integers cast to the enum.
					if ( !Enum.IsDefined( typeof( System.Globalization.CalendarWeekRule ), value ) )
                        throw new System.ArgumentException();

					this.weekRule = value;
					// Week numbers depend on this value, so WeekVersion changes with it.
					this.weekVersion++;

					this.FireCalendarInfoChangedEventHelper( null, PropertyIds.WeekRule );
				}
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the WeekRule needs serialization
		/// </summary>
		protected bool ShouldSerializeWeekRule()
		{
			// A value equal to the current culture's rule is not persisted, so on load it takes
			// whichever culture is current at that time.
			return !(this.weekRule == System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule );
		}

		/// <summary>
		/// Resets this property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetWeekRule()
		{
			this.WeekRule = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule;
		}

		/// <summary>
		/// Returns the first day of the week, resolving the default setting to the current culture.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DayOfWeekEnum FirstDayOfWeekResolved
		{
			get
			{
				// Default defers to the current culture each time it is read. The casts rely on
				// DayOfWeekEnum sharing System.DayOfWeek's numbering, with Sunday as 0.
				if ( this.firstDayOfWeek == Infragistics.Win.UltraWinSchedule.FirstDayOfWeek.Default )
					return (DayOfWeekEnum)System.Globalization.DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek;
				else
					return (DayOfWeekEnum)this.firstDayOfWeek;
			}
		}

		/// <summary>
		/// Returns or sets the first day that appears in the month display.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_FirstDayOfWeek") ]
		[ LocalizedCategory("LC_Appearance") ]
		public FirstDayOfWeek FirstDayOfWeek
		{
			get
			{
				return this.firstDayOfWeek;
			}
			set
			{
				if ( value != this.firstDayOfWeek )
				{
					if ( !Enum.IsDefined( typeof( FirstDayOfWeek ), value ) )
                        throw new System.ArgumentException();

					this.firstDayOfWeek = value;
					this.weekVersion++;

					this.FireCalendarInfoChangedEventHelper( null, PropertyIds.FirstDayOfWeek );
				}
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the FirstDayOfWeek needs serialization
		/// </summary>
		protected bool ShouldSerializeFirstDayOfWeek()
		{
			return !(this.firstDayOfWeek == Infragistics.Win.UltraWinSchedule.FirstDayOfWeek.Default);
		}

		/// <summary>
		/// Resets this property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFirstDayOfWeek()
		{
			this.FirstDayOfWeek = Infragistics.Win.UltraWinSchedule.FirstDayOfWeek.Default;
		}

		/// <summary>
		/// Returns or sets whether the user is allowed to select activity and how many items can be selected at a time.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_SelectTypeActivity") ]
		[ LocalizedCategory("LC_Behavior") ]
		public SelectType SelectTypeActivity
		{
			get
			{
				return this.selectTypeActivity;
			}
			set
			{
				if ( value != this.selectTypeActivity )
				{
					if ( !Enum.IsDefined( typeof( SelectType ), value ) )
                        throw new System.ArgumentException();

					// Cannot change while any Before-selection handler for appointments, notes or
					// holidays is running.
					if ( this.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedAppointmentsChange ) )
					{
						throw new System.NotSupportedException( SR.GetString("LE_NotSupportedException_43") );
					}

					if ( this.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedNotesChange ) )
					{
						throw new System.NotSupportedException( SR.GetString("LE_NotSupportedException_44") );
					}

					if ( this.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedHolidaysChange ) )
					{
						throw new System.NotSupportedException( SR.GetString("LE_NotSupportedException_45") );
					}
					
					this.selectTypeActivity = value;
					this.FireCalendarInfoChangedEventHelper( null, PropertyIds.SelectTypeActivity );
				}
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the SelectTypeActivity needs serialization
		/// </summary>
		protected bool ShouldSerializeSelectTypeActivity()
		{
			return !( this.selectTypeActivity == SelectType.ExtendedAutoDrag );
		}

		/// <summary>
		/// Resets this property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSelectTypeActivity()
		{
			this.SelectTypeActivity = SelectType.ExtendedAutoDrag;
		}

		/// <summary>
		/// Returns or sets whether the user is allowed to select days and how many days can be selected at a time.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_SelectTypeDay") ]
		[ LocalizedCategory("LC_Behavior") ]
		public SelectType SelectTypeDay
		{
			get
			{
				return this.selectTypeDay;
			}
			set
			{
				if ( value != this.selectTypeDay )
				{
					if ( !Enum.IsDefined( typeof( SelectType ), value ) )
                        throw new System.ArgumentException();

					if ( this.EventManager.InProgress( CalendarInfoEventIds.BeforeSelectedDateRangeChange ) )
					{
						throw new System.NotSupportedException( SR.GetString("LE_NotSupportedException_46") );
					}

					// Throw an exception if the SelectTypeDay is set to None or Single and there are items
					// already selected in the SelectedDays collection.
					//
					switch ( value )
					{
						case SelectType.None:
							if ( this.SelectedDateRanges.SelectedDaysCount > 0 )
							{
                                throw new System.NotSupportedException( SR.GetString("LE_NotSupportedException_47") );
							}
							break;

						case SelectType.Single:
							// Single allows one already selected day to remain.
							if ( this.SelectedDateRanges.SelectedDaysCount > 1 )
							{
                                throw new System.NotSupportedException( SR.GetString("LE_NotSupportedException_48") );
							}
							break;
					}
					
					this.selectTypeDay = value;
					this.FireCalendarInfoChangedEventHelper( null, PropertyIds.SelectTypeDay );
				}
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the SelectTypeDay needs serialization
		/// </summary>
		protected bool ShouldSerializeSelectTypeDay()
		{
			return !( this.selectTypeDay == SelectType.Extended );
		}

		/// <summary>
		/// Resets this property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSelectTypeDay()
		{
			this.SelectTypeDay = SelectType.Extended;
		}

		#endregion LocalizedProperties

		#region HideFromDesignerProperties

		/// <summary>
		/// Returns the collection of appointments displayed by the UltraCalendar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public AppointmentsCollection Appointments
		{
			get
			{
				if ( null == this.appointments )
				{
					this.appointments = new AppointmentsCollection( this );
					this.appointments.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.appointments;
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the appointments collection needs serialization
		/// </summary>
		protected bool ShouldSerializeAppointments()
		{
			if ( this.appointments != null && this.appointments.Count > 0 )
				return true;
			else
				return false;
		}
        
		/// <summary>
		/// Resets the Appointments to its default state (not initialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppointments()
		{
			// Clears the collection but keeps the instance and its handler hook, unlike
			// ResetAppearances.
			if ( this.appointments != null )
			{
				this.appointments.Clear( );
				this.FireCalendarInfoChangedEventHelper( null, PropertyIds.Appointments );
			}
		}
				
		/// <summary>
		/// Returns the collection of holidays displayed by the UltraCalendar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public HolidaysCollection Holidays
		{
			get
			{
				if ( null == this.holidays )
				{
					this.holidays = new HolidaysCollection( this );
					this.holidays.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.holidays;
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the holidays collection needs serialization
		/// </summary>
		protected bool ShouldSerializeHolidays()
		{
			if ( this.holidays != null && this.holidays.Count > 0 )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Resets the Holidays to its default state (not initialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHolidays()
		{
			if ( this.holidays != null )
			{
				this.holidays.Clear( );
				this.FireCalendarInfoChangedEventHelper( null, PropertyIds.Holidays );
			}
		}


		/// <summary>
		/// Returns the collection of Notes displayed by the UltraCalendar.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_Notes") ]
		[ LocalizedCategory("LC_Data") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public NotesCollection Notes
		{
			get
			{
				if ( null == this.notes )
				{
					this.notes = new NotesCollection( this );
					this.notes.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.notes;
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the Notes collection needs serialization
		/// </summary>
		protected bool ShouldSerializeNotes()
		{
			if ( ( this.notes != null ) && ( this.notes.Count > 0 ) )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Resets the Notes to its default state (not initialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNotes()
		{
			if ( this.notes != null )
			{
				this.notes.Clear();
				this.FireCalendarInfoChangedEventHelper( null, PropertyIds.Notes );
			}
		}

		/// <summary>
		/// Returns or sets the days of the week.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_DaysOfWeek") ]
		[ LocalizedCategory("LC_Data") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DaysOfWeekCollection DaysOfWeek
		{
			get
			{
				if ( null == this.daysOfWeek )
				{
					this.daysOfWeek = new DaysOfWeekCollection( this );
					this.daysOfWeek.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.daysOfWeek;
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the Days of the Week collection needs serialization
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeDaysOfWeek()
		{
			if ( ( this.daysOfWeek != null ) && ( this.daysOfWeek.ShouldSerialize() ) )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Resets the DaysofWeek to its default state (not initialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDaysOfWeek()
		{
			if ( this.daysOfWeek != null )
			{
				foreach ( DayOfWeek item in this.daysOfWeek )
					item.Reset();
				
				this.FireCalendarInfoChangedEventHelper( null, PropertyIds.DaysOfWeek );
			}
		}

		/// <summary>
		/// Returns or sets the days of the month.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_DaysOfMonth") ]
		[ LocalizedCategory("LC_Data") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DaysOfMonthCollection DaysOfMonth
		{
			get
			{
				if ( null == this.daysOfMonth )
				{
					this.daysOfMonth = new DaysOfMonthCollection( this );
					this.daysOfMonth.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.daysOfMonth;
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the Days of the Month collection need serialization
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeDaysOfMonth()
		{
			if ( (this.daysOfMonth != null ) && ( this.daysOfMonth.ShouldSerialize() ) )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Resets the DaysofMonth to its default state (not initialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDaysOfMonth()
		{
			if ( this.daysOfMonth != null )
			{
				// Indices are 1-based, and only entries that exist are reset.
				for ( int j = 1; j <= this.daysOfMonth.Count; j++ )
				{
					if ( this.daysOfMonth.Exists(j) )
						this.daysOfMonth[j].Reset();
				}
					
				this.FireCalendarInfoChangedEventHelper( null, PropertyIds.DaysOfMonth );
			}
		}

		/// <summary>
		/// Returns or sets the days of the year.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_DaysOfYear") ]
		[ LocalizedCategory("LC_Data") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DaysOfYearCollection DaysOfYear
		{
			get
			{
				if ( null == this.daysOfYear )
				{
					this.daysOfYear = new DaysOfYearCollection( this );
					this.daysOfYear.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.daysOfYear;
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the Days of the Year collection needs serialization
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeDaysOfYear()
		{
			if ( this.daysOfYear != null && this.daysOfYear.ShouldSerialize() )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Resets the DaysofYear to its default state (not initialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDaysOfYear()
		{
			if ( this.daysOfYear != null )
			{
				for ( int j = 1; j <= this.DaysOfYear.Count; j++ )
				{
					if ( this.daysOfYear.Exists(j) )
						this.daysOfYear[j].Reset();
				}
					
				this.FireCalendarInfoChangedEventHelper( null, PropertyIds.DaysOfYear );
			}
		}

		/// <summary>
		/// Returns or sets the months of the year.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_MonthsOfYear") ]
		[ LocalizedCategory("LC_Data") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MonthsOfYearCollection MonthsOfYear
		{
			get
			{
				if ( null == this.monthsOfYear )
				{
					this.monthsOfYear = new MonthsOfYearCollection( this );
					this.monthsOfYear.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.monthsOfYear;
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the Months of the Year collection needs serialization
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never )]
		protected bool ShouldSerializeMonthsOfYear()
		{
			if ( ( this.monthsOfYear != null ) && this.monthsOfYear.ShouldSerialize( ) )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Resets the MonthsofYear to its default state (not initialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMonthsOfYear()
		{
			if ( null != this.monthsOfYear )
			{
				foreach ( MonthOfYear item in this.monthsOfYear )
					item.Reset();
				
				this.FireCalendarInfoChangedEventHelper( null, PropertyIds.MonthsOfYear );
			}
		}

		/// <summary>
		/// Returns or sets the weeks of the year.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_WeeksOfYear") ]
		[ LocalizedCategory("LC_Data") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public WeeksOfYearCollection WeeksOfYear
		{
			get
			{
				if ( null == this.weeksOfYear )
				{
					this.weeksOfYear = new WeeksOfYearCollection( this );
					this.weeksOfYear.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.weeksOfYear;
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the Weeks of the Year collection needs serialization
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never )]
		protected bool ShouldSerializeWeeksOfYear()
		{
			if ( ( this.weeksOfYear != null ) && ( this.weeksOfYear.ShouldSerialize( ) ) )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Resets the Weeksof Year to its default state (not initialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetWeeksOfYear()
		{
			if ( null != this.weeksOfYear )
			{
				foreach ( WeekOfYear item in this.weeksOfYear )
					item.Reset();
				
				this.FireCalendarInfoChangedEventHelper( null, PropertyIds.WeeksOfYear );
			}
		}

		/// <summary>
		/// Returns or sets an object used to persist the year information of the calendar info.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public CalendarInfoStreamer CalendarInfoStreamer
		{
			get
			{
				// A new streamer is built on every read, as a snapshot of this instance.
				CalendarInfoStreamer calendarInfoStreamer = new CalendarInfoStreamer( this );

				return calendarInfoStreamer;
			}

			set
			{
				// ResetYears unhooks each Year and sets yearHash to null, so old years stop
				// raising events before the new ones are added.
				if ( this.yearHash != null )
				{
					this.ResetYears( );
					if ( this.yearHash != null )
						this.yearHash.Clear( );
				}

				// A null streamer, or one with no years, leaves the year table empty.
				if ( value == null || value.DeserializedYears == null )
					return;

				for ( int i = 0; i <= value.DeserializedYears.GetUpperBound( 0 ); i++ )
				{
					// Hashtable.Add throws on a duplicate key, so two entries for the same year
					// number fail the load. Keys use the same ToString form as GetYear.
					this.YearHash.Add( value.DeserializedYears[ i ].YearNumber.ToString( ), value.DeserializedYears[ i ] );
					value.DeserializedYears[ i ].InitCalendarInfo( this );
					value.DeserializedYears[ i ].SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the CalendarInfoStreamer collection needs serialization
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeCalendarInfoStreamer()
		{
			// Reading YearHash creates an empty table if none exists; the result is true as soon
			// as any year differs from its defaults.
			foreach ( DictionaryEntry de in this.YearHash ) 
			{
				if ( ((Year)de.Value).ShouldSerialize() )
					return true;
			}

			return false;
		}


		/// <summary>
		/// Returns or sets a user definable object that is 
		/// not interpreted by the UltraCalendar, but is
		/// persisted across serialization.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_Tag") ]
		[ LocalizedCategory("LC_Data") ]
		[TypeConverter(typeof(System.ComponentModel.StringConverter))]
		public object Tag
		{
			get
			{
				return this.tagValue;
			}
			set
			{
				// Compared by reference, so an equal but distinct object still counts as a change.
				if ( value != this.tagValue )
				{
					this.tagValue = value;
					this.FireCalendarInfoChangedEventHelper( null, PropertyIds.Tag );
				}
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the Tag property needs serialization
		/// </summary>
		protected bool ShouldSerializeTag()
		{
			// Not written when the shared serialization utility rejects the tag.
			return Infragistics.Shared.Serialization.Utils.IsSafelySerializable(this.Tag);
		}

		/// <summary>
		/// Resets this property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTag()
		{
			this.Tag = null;
		}

		/// <summary>
		/// Returns the CalendarInfoEventManager that exposes methods to determine when calendar info modification 
		/// commands are to be or are being invoked.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CalendarInfoEventManager EventManager
		{
			get
			{
				if ( this.eventManager == null )
					this.eventManager = new CalendarInfoEventManager( this );

				return this.eventManager;
			}
		}		

		/// <summary>
		/// Resets the Years to its default state (not initialized).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetYears()
		{
			if ( null == this.yearHash )
				return;

			// Each Year is unhooked and reset before the table is dropped; the next YearHash read
			// starts empty, and GetYear recreates years on demand.
			foreach ( DictionaryEntry item in this.yearHash)
			{
				Year year = item.Value as Year;
				if ( null != year )
				{
					year.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					year.Reset();
				}
			}

			this.yearHash = null;
			this.FireCalendarInfoChangedEventHelper( null, PropertyIds.YearsList );
		}

		#region Settable Display State Properties

		/// <summary>
		/// Returns the list of dates represented by ranges of selected days.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ LocalizedDescription("LD_UltraCalendarInfo_P_SelectedDateRanges") ]
		public SelectedDateRanges SelectedDateRanges
		{
			get
			{
				if ( null == this.selectedDateRanges )
				{
					this.selectedDateRanges = new SelectedDateRanges( this );
					this.selectedDateRanges.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.selectedDateRanges;
			}
		}

		/// <summary>
		/// Returns or sets a default image that will be used for appointment reminders if they
		/// do not have their own image. If this value is not set, the built-in calendar image
		/// is used.
		/// </summary>
		[ LocalizedDescription("LD_UltraCalendarInfo_P_ReminderImage") ]
		[ LocalizedCategory("LC_Appearance") ]
		public System.Drawing.Image ReminderImage
		{
			get
			{
				// A null field falls back to the shared built-in image.
				if ( this.reminderImage == null )
					return reminderImageDefault;

				return this.reminderImage;
			}

			set
			{
				if ( this.reminderImage != value )
				{
					this.reminderImage = value;
					this.FireCalendarInfoChangedEventHelper( null, PropertyIds.DefaultReminderImage );
				}
			}
		}

		/// <summary>
		/// Resets the ReminderImage property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetReminderImage()
		{
			// Stores the shared default itself; ShouldSerializeReminderImage compares by
			// reference, so after this the image is not persisted.
			this.ReminderImage = reminderImageDefault;
		}

		/// <summary>
		/// Returns a boolean value indicating whether the ReminderImage property needs serialization
		/// </summary>
		protected bool ShouldSerializeReminderImage()
		{
			return !( this.reminderImage == reminderImageDefault );
		}

		/// <summary>
		/// Returns the collection of appointments that are currently selected.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SelectedAppointmentsCollection SelectedAppointments
		{
			get
			{
				if ( null == this.selectedAppointments )
				{
					this.selectedAppointments = new SelectedAppointmentsCollection( this );
					this.selectedAppointments.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.selectedAppointments;
			}
		}

		/// <summary>
		/// Returns the collection of holidays that are currently selected.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SelectedHolidaysCollection SelectedHolidays
		{
			get
			{
				if ( null == this.selectedHolidays )
				{
					this.selectedHolidays = new SelectedHolidaysCollection( this );
					this.selectedHolidays.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.selectedHolidays;
			}
		}

		/// <summary>
		/// Returns the collection of notes that are currently selected.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SelectedNotesCollection SelectedNotes
		{
			get
			{
				if ( null == this.selectedNotes )
				{
					this.selectedNotes = new SelectedNotesCollection( this );
					this.selectedNotes.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.selectedNotes;
			}
		}

		/// <summary>
		/// Returns or sets the active day, which determines what day is in front in the 3d views.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Day ActiveDay
		{
			get
			{
				// Picks the selectable day nearest to today. It stays null when no day is
				// selectable, and the lookup is retried on the next read.
				if ( null == this.activeDay )
					this.activeDay = this.GetClosestSelectableDay( DateTime.Today, ClosestDayToReturn.BeforeOnOrAfter );

				return this.activeDay;
			}

			set
			{
				if ( this.activeDay != value )
				{
					// Null is rejected; ResetActiveDay is the way to clear it.
					if ( null == value )
						throw new System.ArgumentNullException();

					// See if the given day is enabled. If not then get the closest selectable
					// date which is enabled and use that instead.
					// 
					if ( null != value && ! value.EnabledResolved )
						value = this.GetClosestSelectableDay( value.Date, ClosestDayToReturn.BeforeOnOrAfter );

					// The Before handler sees the substituted day, not the one passed in, and can
					// cancel; on cancel nothing changes and no further events fire.
					// CalendarInfoChanged fires before AfterActiveDayChanged.
					BeforeActiveDayChangedEventArgs e = new BeforeActiveDayChangedEventArgs(value);
					this.OnBeforeActiveDayChanged(e);

					if ( e.Cancel )
						return;

					this.activeDay = value;
					this.FireCalendarInfoChangedEventHelper( null, PropertyIds.ActiveDay );

					AfterActiveDayChangedEventArgs evemtArgs = new AfterActiveDayChangedEventArgs( value );
					this.OnAfterActiveDayChanged( evemtArgs );
				}	
			}
		}


		/// <summary>
		/// Resets the ActiveDay property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetActiveDay()
		{
			// Bypasses the setter, so no Before or After events fire, and the next read recomputes
			// the day.
			this.activeDay = null;
			this.FireCalendarInfoChangedEventHelper( null, PropertyIds.ActiveDay );
		}
		#endregion //Settable Display State Properties
		//
		#endregion HideFromDesignerProperties

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Resets all UltraCalendarInfo properties to their default values.
		/// </summary>
		public void Reset()
		{
			// Each step goes through the public reset members, so change events go to any
			// listeners; during construction there are none.
			this.ResetActiveDay();
			this.ResetAppearances();
			this.ResetAppointments();
			this.ResetFirstDayOfWeek();
			this.ResetHolidays();
			this.ResetMaxDate();
			this.ResetMaxSelectedDays();
			this.ResetMinDate();
			this.ResetNotes();
			this.ResetSelectTypeActivity();
			this.ResetSelectTypeDay();
			this.ResetTag();
			this.ResetWeekRule();
			this.ResetReminderImage();
			this.ResetDaysOfMonth();
			this.ResetDaysOfWeek();
			this.ResetDaysOfYear();
			this.ResetMonthsOfYear();
			this.ResetWeeksOfYear();
			this.ResetYears();
		}

		/// <summary>
		/// Returns a boolean value indicating whether any serializable property needs serialization
		/// </summary>
		protected bool ShouldSerialize()
		{
			return this.ShouldSerializeAppearances()
				|| this.ShouldSerializeAppointments()
				|| this.ShouldSerializeCalendarInfoStreamer()
				|| this.ShouldSerializeDaysOfWeek()
				|| this.ShouldSerializeDaysOfMonth()
				|| this.ShouldSerializeDaysOfYear()
				|| this.ShouldSerializeMonthsOfYear()
				|| this.ShouldSerializeWeeksOfYear()
				|| this.ShouldSerializeFirstDayOfWeek()
				|| this.ShouldSerializeHolidays()
				|| this.ShouldSerializeMaxDate()
				|| this.ShouldSerializeMaxSelectedDays()
				|| this.ShouldSerializeMinDate()
				|| this.ShouldSerializeNotes()
				|| this.ShouldSerializeSelectTypeActivity()
				|| this.ShouldSerializeSelectTypeDay()
				|| this.ShouldSerializeTag()
				|| this.ShouldSerializeWeekRule()
				|| this.ShouldSerializeReminderImage()
				;
		}

		
		/// <summary>
		/// Handles the SubObjectPropChanged event for the different calendar info sub-objects.
		/// </summary>
		protected virtual void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChangeInfo) 
		{
			// In the designer, report the change so the host marks the component modified;
			// failures are traced and ignored.
			if ( this.DesignMode )
			{
				try 
				{
					System.ComponentModel.Design.IComponentChangeService cs = this.GetService(typeof(System.ComponentModel.Design.IComponentChangeService)) as System.ComponentModel.Design.IComponentChangeService;
					if (cs != null)	
						cs.OnComponentChanged(this, null, null, null);
				} 
				catch (Exception ex) 
				{
                    Act.Shared.Diagnostics.Trace.WriteLine(ex, TraceCategory.UltraWinSchedule_UltraCalendarInfo, TraceLevel.Info);
				}
			}

			// With no CalendarInfoChanged subscribers there is nothing to translate.
			if ( this.CalendarInfoChanged == null )
				return;
			
			// Matches the exact runtime type of the source, so a subclass of any of these types
			// matches nothing and raises no event.
			if ( propChangeInfo.Source.GetType( ) == typeof( Year ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.YearsList );
			else if ( propChangeInfo.Source.GetType( ) == typeof( Infragistics.Win.AppearancesCollection ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.Appearances );
			else if ( propChangeInfo.Source.GetType( ) == typeof( Infragistics.Win.UltraWinSchedule.AppointmentsCollection ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.Appointments );
			else if ( propChangeInfo.Source.GetType( ) == typeof( HolidaysCollection ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.Holidays );
			else if ( propChangeInfo.Source.GetType( ) == typeof( NotesCollection ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.Notes );
			else if ( propChangeInfo.Source.GetType( ) == typeof( Infragistics.Win.UltraWinSchedule.DaysOfWeekCollection ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.DaysOfWeek );
			else if ( propChangeInfo.Source.GetType( ) == typeof( Infragistics.Win.UltraWinSchedule.DaysOfMonthCollection ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.DaysOfMonth );
			else if ( propChangeInfo.Source.GetType( ) == typeof( Infragistics.Win.UltraWinSchedule.DaysOfYearCollection ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.DaysOfYear );
			else if ( propChangeInfo.Source.GetType( ) == typeof( Infragistics.Win.UltraWinSchedule.MonthsOfYearCollection ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.MonthsOfYear );
			else if ( propChangeInfo.Source.GetType( ) == typeof( Infragistics.Win.UltraWinSchedule.WeeksOfYearCollection ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.WeeksOfYear );
			else if ( propChangeInfo.Source.GetType( ) == typeof( SelectedDateRanges ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.SelectedDays );
			else if ( propChangeInfo.Source.GetType( ) == typeof( SelectedAppointmentsCollection ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.SelectedAppointments );
			else if ( propChangeInfo.Source.GetType( ) == typeof( SelectedHolidaysCollection ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.SelectedHolidays );
			else if ( ( propChangeInfo.Source.GetType( ) == typeof( SelectedNotesCollection ) ) )
				this.FireCalendarInfoChangedEventHelper( propChangeInfo,PropertyIds.SelectedNotes );
		}

		private void FireCalendarInfoChangedEventHelper(Infragistics.Shared.PropChangeInfo propChangeInfo, PropertyIds propId)
		{
			// While loading deserialized properties, rather than firing CalendarInfoChanged
			// per each property setting, wait and fire one changed event after the loading is done.
			//
			if ( this.loadingDeserializedProps )
				return;

			if ( null == this.CalendarInfoChanged )
				return;

			// The outer info wraps the sub-object's change, or null for a direct property change.
			Infragistics.Shared.PropChangeInfo info = new Infragistics.Shared.PropChangeInfo( this , propId, propChangeInfo );
			CalendarInfoChangedEventArgs e = new CalendarInfoChangedEventArgs( info );
			this.OnCalendarInfoChanged( e );
		}
	
		/// <summary>
		/// Returns UltraCalendarInfo.Day object that represents specified date.
		/// </summary>
		/// <returns>Day object representing the specified date</returns>
		public Day GetDay( System.DateTime date, bool createIfNull )
		{
			// Goes through GetYear, which creates and registers the year if absent even when
			// createIfNull is false.
			Day day = this.GetYear( date.Year ).GetMonth( date.Month ).GetDay( date.Day, createIfNull );
			
			return day;
		}

		/// <summary>
		/// Returns UltraCalendarInfo.Year object that represents specified year.
		/// </summary>
		/// <returns>Year object representing the specified year</returns>
		public Year GetYear( System.Int32 year )
		{
			if ( this.YearHash.ContainsKey( year.ToString( ) ) )
				return (Year)this.YearHash[ year.ToString( ) ];
			else 
			{
				// Added to the table before InitializeYear is raised, so a handler that asks for
				// the same year gets this instance rather than a second one.
				Year newYear = new Year( this, year );
				this.YearHash.Add( year.ToString( ), newYear );
				newYear.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				InitializeYearEventArgs e = new InitializeYearEventArgs( newYear );
				this.OnInitializeYear( e );
				return newYear;
			}

		} // end GetYear
 
		/// <summary>
		/// Returns UltraCalendarInfo.Month object that represents specified month and year.
		/// </summary>
		/// <returns>Month object representing the specified month and year</returns>
		public Month GetMonth( int month, int year )
		{
			return this.GetYear( year ).GetMonth( month );
		} // end GetMonth

		/// <summary>
		/// Returns UltraCalendarInfo.Month object that represents specified month and year.
		/// </summary>
		/// <returns>Month object representing the specified month and year</returns>
		public Month GetMonth( YearMonthEnum month, int year )
		{
			return this.GetYear( year ).GetMonth( (int)month );
		}

		/// <summary>
		/// Returns UltraCalendarInfo.Month object that represents specified month and year.
		/// </summary>
		/// <returns>Month object representing the specified month and year</returns>
		public Month GetMonth( System.DateTime date )
		{
			return this.GetYear( date.Year ).GetMonth( date.Month );
		}
		
		/// <summary>
		/// Returns UltraCalendarInfo.Week object that represents specified week and year.
		/// </summary>
		/// <returns>Week object representing the specified week and year</returns>
		public Week GetWeek( int week, int year )
		{
			return this.GetYear( year ).GetWeek( week );
		}
		
		/// <summary>
		/// Returns UltraCalendarInfo.Week object that represents week the specified date falls into.
		/// </summary>
		/// <returns>Week object representing the week the specified date falls into</returns>
		public Week GetWeek( System.DateTime date )
		{
			int year = date.Year;
			// The week may belong to the next or previous year: with FirstFourDayWeek and Monday,
			// 2024-12-30 is week 1 of 2025, so the lookup uses 2025 rather than date.Year.
			int week = this.GetWeekNumberForDate( date, out year );

			return this.GetYear( year ).GetWeek( week );
		}

		/// <summary>
		/// Returns the closest date that follows the conditions specified by the parameters.  If no selectable
		/// days are present, returns false.  If a day is found, it is returned as an out parameter, the method
		/// returns true.
		/// </summary>
		public bool GetClosestSelectableDate( System.DateTime startDate, ClosestDayToReturn direction, ref System.DateTime closestDate )
		{
			// if we can return the day itself
			if ( this.IsDateSelectable( startDate ) && ( direction & ClosestDayToReturn.CurrentDay ) == ClosestDayToReturn.CurrentDay )
			{
				closestDate = startDate;
				return true;
			}

			// make sure date doesn't fall outside min/max dates
			if ( ( direction & ClosestDayToReturn.BeforeOrAfter ) == 0 )
				return false;

			// Outside the range, restart from the nearer bound and search toward the range.
			if ( startDate < this.minDate )
				return this.GetClosestSelectableDate( this.minDate, ClosestDayToReturn.OnOrAfter, ref closestDate );

			if ( startDate > this.maxDate )
				return this.GetClosestSelectableDate( this.maxDate, ClosestDayToReturn.OnOrBefore, ref closestDate );

			try
			{
				// Forward search: once past MaxDate, IsDateSelectable fails, so the loop ends one
				// day after MaxDate. A step past DateTime.MaxValue throws into the catch below.
				if ( ( direction & ClosestDayToReturn.BeforeOrAfter ) == ClosestDayToReturn.After )
				{
					DateTime newDate = startDate;
					do
					{
						newDate = newDate.AddDays( 1 );
						if ( this.IsDateSelectable( newDate ) )
						{
							closestDate = newDate;
							return true;
						}
					}
					while ( newDate <= this.maxDate );
				}
				else if ( ( direction & ClosestDayToReturn.BeforeOrAfter ) == ClosestDayToReturn.Before )
				{
					DateTime newDate = startDate;
					do
					{
						newDate = newDate.AddDays( -1 );
						if ( this.IsDateSelectable( newDate ) )
						{
							closestDate = newDate;
							return true;
						}
					}
					while ( newDate >= this.minDate );
				}
				else if ( ( direction & ClosestDayToReturn.BeforeOrAfter ) == ClosestDayToReturn.BeforeOrAfter )
				{
					// Each round tries one day earlier before one day later, so of two equally
					// near dates the earlier wins. The loop ends on a match or when AddDays passes
					// a DateTime limit and the catch below returns false.
					DateTime dayBefore = startDate;
					DateTime dayAfter = startDate;
					bool beforeValid = true;
					bool afterValid = true;
					do
					{
						beforeValid = dayBefore != DateTime.MinValue;
						afterValid = dayAfter != DateTime.MaxValue;

						if ( beforeValid )
						{
							dayBefore = dayBefore.AddDays( -1 );
							if ( this.IsDateSelectable( dayBefore ) )
							{
								closestDate = dayBefore;
								return true;
							}
						}

						if ( afterValid )
						{
							dayAfter = dayAfter.AddDays( 1 );
							if ( this.IsDateSelectable( dayAfter ) )
							{
								closestDate = dayAfter;
								return true;
							}
						}
					}
					while ( beforeValid | afterValid );
				}
			}
			catch ( ArgumentException e )
			{
				Act.Shared.Diagnostics.Trace.WriteLine( e, TraceCategory.UltraWinSchedule_UltraCalendarInfo, TraceLevel.Info );

				// Reached min/max date, no valid day is ever coming
			}

			return false;
		}

		/// <summary>
		/// Returns the first selectable day after (or before, depending on the parameter) a starting point.	
		/// </summary>
		/// <param name="date">starting date</param>
		/// <param name="direction">specified after or before</param>
		/// <returns></returns>
		public Day GetClosestSelectableDay( System.DateTime date, ClosestDayToReturn direction )
		{
			// Seed only; overwritten when a date is found and ignored otherwise.
			DateTime closestDate = DateTime.Today;
			bool retValue = this.GetClosestSelectableDate( date, direction, ref closestDate );

			if ( retValue )
			{
				return this.GetDay( closestDate, true );
			}
			return null;
		}


		/// <summary>
		/// Removes the seconds and milliseconds for a DateTime instance
		/// </summary>
		internal static System.DateTime RemoveSeconds(System.DateTime dateTime)
		{
			// Drops seconds and milliseconds; the result has DateTimeKind.Unspecified.
			System.DateTime newDate = new System.DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);
			return newDate;
		}

		/// <summary>
		/// Removes the time portion of a DateTime instance
		/// </summary>
		internal static System.DateTime RemoveTime(System.DateTime dateTime)
		{
			return dateTime.Date;   
		}
		
		/// <summary>
		/// Removes the date portion of a DateTime instance
		/// </summary>
		internal static System.DateTime RemoveDate(System.DateTime dateTime)
		{
			// Keeps hour and minute on the fixed day 2001-12-31, matching the work-day defaults;
			// e.g. 2005-06-07 14:35:20 becomes 2001-12-31 14:35:00.
			System.DateTime newDate = new System.DateTime( 2001, 12, 31, dateTime.Hour, dateTime.Minute, 0 );
			return newDate;
		}
		
		/// <summary>
		/// Fills DateTime objects Seconds and Milliseconds with values representing the latest time of that day.
		/// </summary>
		public static System.DateTime ForceLatestTimeOfDay(System.DateTime dateTime)
		{
			// Milliseconds stay zero, so the result is 23:59:59.000 and a time such as
			// 23:59:59.500 on the same day is later than it.
			System.DateTime newDate = new System.DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 23, 59, 59);
			return newDate;
		}
		
		/// <summary>
		/// Fills DateTime objects Hour, Minute, Seconds and Milliseconds with values representing the earliest time of that day.
		/// </summary>
		public static System.DateTime ForceEarliestTimeOfDay(System.DateTime dateTime)
		{
			return dateTime.Date;
		}

		#region Load
		
		/// <summary>
		/// Loads all or part of the calendar info settings from a stream
		/// </summary>
		/// <param name="stream">Input source</param>
		/// <param name="categories">Identifies which categories should be loaded from <paramref name="stream"/>. 
		/// For example to load only the year data from the stream, call:
		/// <code>Load( myStream, CalendarInfoCategories.Years )</code></param>
		public void Load( System.IO.Stream stream, CalendarInfoCategories categories)
		{
			// Short circuit method if nothing is specified for deserialization.
			//
			if ( ( categories & (CalendarInfoCategories)(-1) ) == 0 )
				return;
			
			BinaryFormatter b = new BinaryFormatter();
			CalendarInfoStreamerAllProps cisap = null;
				
			// Simple assembly format matches assemblies by simple name only, without version.
			b.AssemblyFormat = FormatterAssemblyStyle.Simple;
			// Use the calendar binder.
			b.Binder = new Infragistics.Win.UltraWinSchedule.Serialization.Binder();

			// A stream whose root is another type yields null; nothing is applied, but the change
			// event below still fires.
			cisap = b.Deserialize( stream ) as CalendarInfoStreamerAllProps;

			// single endpoint for deserialization 
			if ( cisap != null )
				this.DeSerializationHelper(cisap, categories);

			// Fire the CalendarInfoChanged with PropertyIds.CalendarInfoStreamer.
			//
			this.FireCalendarInfoChangedEventHelper( null, PropertyIds.CalendarInfoStreamer );
		}
		
		/// <summary>
		/// Saves all or part of the calendar info settings to a stream in a binary format
		/// </summary>
		/// <param name="stream">Output destination</param>
		/// <param name="categories">Identifies which categories should be saved to <paramref name="stream"/></param>
		public void Save( System.IO.Stream stream, CalendarInfoCategories categories)
		{
			// Short circuit method if nothing is specified for serialization.
			//
			if ( (categories & (CalendarInfoCategories)(-1)) == 0 )
				return;
			
			CalendarInfoStreamerAllProps cisap = new CalendarInfoStreamerAllProps(this, categories);
			BinaryFormatter b = new BinaryFormatter();
		
			b.AssemblyFormat = FormatterAssemblyStyle.Simple;
			b.Serialize( stream, cisap );
		}
		
		/// <summary>
		/// Saves all or part of the calendar info settings to a stream in xml format
		/// </summary>
		/// <param name="stream">Output destination</param>
		/// <param name="categories">Identifies which categories should be saved to <paramref name="stream"/></param>
		public void SaveAsXml(System.IO.Stream stream, CalendarInfoCategories categories)
		{
			// Short circuit method if nothing is specified for serialization.
			//
			if ( ( categories & (CalendarInfoCategories)(-1) ) == 0 )
				return;
			
			CalendarInfoStreamerAllProps cisap = new CalendarInfoStreamerAllProps(this, categories);
			SoapFormatter s = new SoapFormatter();
		
			s.AssemblyFormat = FormatterAssemblyStyle.Simple;
			s.Serialize( stream, cisap );
		}
		
		/// <summary>
		/// Loads all or part of the calendar info settings from a stream stored in xml format
		/// </summary>
		/// <param name="stream">Input source</param>
		/// <param name="categories">Identifies which categories should be loaded from <paramref name="stream"/></param>
		public void LoadFromXml(System.IO.Stream stream, CalendarInfoCategories categories)
		{
			// Short circuit method if nothing is specified for deserialization.
			//
			if ( (categories & (CalendarInfoCategories)(-1)) == 0 )
				return;

			SoapFormatter s = new SoapFormatter();
			CalendarInfoStreamerAllProps cisap = null;
				
			s.AssemblyFormat = FormatterAssemblyStyle.Simple;
			// use the calendar binder
			s.Binder = new Infragistics.Win.UltraWinSchedule.Serialization.Binder();

			cisap = s.Deserialize( stream ) as CalendarInfoStreamerAllProps;

			if ( cisap != null )
				this.DeSerializationHelper(cisap, categories);
			
			// Fire the CalendarInfoChanged with PropertyIds.CalendarInfoStreamer.
			//
			this.FireCalendarInfoChangedEventHelper( null, PropertyIds.CalendarInfoStreamer );			
		}
		
		/// <summary>
		/// Deserializes CalendarInfo contents from deserialization object of CalendarInfo props.
		/// </summary>
		protected internal virtual void DeSerializationHelper(CalendarInfoStreamerAllProps cis, CalendarInfoCategories categories)
		{
			// Masking with all bits set leaves categories unchanged, so this returns only when
			// categories is 0.
			if ( ( categories & (CalendarInfoCategories)(-1) ) == 0 )
				return;

			// Set before any assignment and cleared in finally even if a setter throws, so
			// per-property change events stay off during the load and only the caller's single
			// event fires.
			this.loadingDeserializedProps = true;

			try
			{

			if ((categories & CalendarInfoCategories.AppearancesCollection) != 0)
			{
				// Each category swaps the whole collection: unhook the old one, take the
				// deserialized one (possibly null), then attach and hook the new one. A null stays
				// null until the next property read creates an empty collection.
				if (null != this.appearances)
					this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			
				this.appearances = cis.appearances;
				if (null != cis.appearances)
				{
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}

			if ((categories & CalendarInfoCategories.Appointments) != 0)
			{
				if (null != this.appointments)
					this.appointments.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			
				this.appointments = cis.appointments;
				if (null != cis.appointments)
				{
					
					this.appointments.InitCalendarInfo(this);
					this.appointments.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}

			// Goes through the CalendarInfoStreamer setter, which resets and replaces all years.
			if ((categories & CalendarInfoCategories.Years) != 0)
				this.CalendarInfoStreamer = cis.calendarInfoStreamer;

			if ((categories & CalendarInfoCategories.DaysOfWeek) != 0)
			{
				if (null != this.daysOfWeek)
					this.daysOfWeek.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			
				this.daysOfWeek = cis.daysOfWeek;
				if (null != cis.daysOfWeek)
				{
					this.daysOfWeek.InitCalendarInfo(this);
					this.daysOfWeek.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}

			if ((categories & CalendarInfoCategories.DaysOfMonth) != 0)
			{
				if (null != this.daysOfMonth)
					this.daysOfMonth.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			
				this.daysOfMonth = cis.daysOfMonth;
				if (null != cis.daysOfMonth)
				{
					this.daysOfMonth.InitCalendarInfo(this);
					this.daysOfMonth.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}

			if ((categories & CalendarInfoCategories.DaysOfYear) != 0)
			{
				if (null != this.daysOfYear)
					this.daysOfYear.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			
				this.daysOfYear = cis.daysOfYear;
				if (null != cis.daysOfYear)
				{
					this.daysOfYear.InitCalendarInfo(this);
					this.daysOfYear.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}				
			}

			if ((categories & CalendarInfoCategories.WeeksOfYear) != 0)
			{
				if (null != this.weeksOfYear)
					this.weeksOfYear.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			
				this.weeksOfYear = cis.weeksOfYear;
				if (null != cis.weeksOfYear)
				{
					this.weeksOfYear.InitCalendarInfo(this);
					this.weeksOfYear.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}

			if ((categories & CalendarInfoCategories.MonthsOfYear) != 0)
			{
				if (null != this.monthsOfYear)
					this.monthsOfYear.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			
				this.monthsOfYear = cis.monthsOfYear;
				if (null != cis.monthsOfYear)
				{
					this.monthsOfYear.InitCalendarInfo(this);
					this.monthsOfYear.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}

			if ((categories & CalendarInfoCategories.Holidays) != 0)
			{
				if (null != this.holidays)
					this.holidays.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			
				this.holidays = cis.holidays;
				if (null != cis.holidays)
				{
					this.holidays.InitCalendarInfo(this);
					this.holidays.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}

			if ((categories & CalendarInfoCategories.Notes) != 0)
			{
				if (null != this.notes)
					this.notes.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			
				this.notes = cis.notes;
				if (null != cis.notes)
				{
					this.notes.InitCalendarInfo(this);
					this.notes.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}

			if ((categories & CalendarInfoCategories.General) != 0)
			{
				// These use the public setters, so their checks apply: a stored MaxSelectedDays
				// below the current selection count, or SelectTypeDay None while days are
				// selected, throws and leaves the later General values unloaded. MaxDate is set
				// before MinDate; a MaxDate below the current MinDate drags MinDate down, and
				// MinDate then takes its stored value, so the pair ends as stored whenever the
				// stored minimum is not above the stored maximum.
				this.FirstDayOfWeek = cis.firstDayOfWeek;
				this.MaxDate = cis.maxDate;
				this.MaxSelectedDays = cis.maxSelectedDays;
				this.MinDate = cis.minDate;
				this.SelectTypeActivity = cis.selectTypeActivity;
				this.SelectTypeDay = cis.selectTypeDay;
				this.Tag = cis.tagValue;
				this.WeekRule = cis.weekRule;
				// Set on the field, so no setter logic runs for it.
				this.reminderImage = cis.reminderImage;
			}
			}
			finally
			{
				this.loadingDeserializedProps = false;
			}
		}
	

		/// <summary>
		/// Serialize helper.
		/// </summary>
		protected internal virtual void SerializationHelper(System.Runtime.Serialization.SerializationInfo info, StreamingContext context, CalendarInfoCategories categories)
		{
			if ( ( categories & (CalendarInfoCategories)(-1) ) == 0 )
				return;

			// Writes a fixed assembly name into the serialization info instead of this assembly's
			// full name.
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";
            			
			// Each entry is written only when its category is requested and its value differs from
			// the default.
			if (  this.ShouldSerializeAppearances( ) && ( ( categories & CalendarInfoCategories.AppearancesCollection ) != 0 ) )
				Utils.SerializeProperty(info, "Appearances", this.appearances);
					
			if (  this.ShouldSerializeAppointments( ) && ( ( categories & CalendarInfoCategories.Appointments ) != 0 ) )
				Utils.SerializeProperty(info, "Appointments", this.appointments);
					
			if (  this.ShouldSerializeCalendarInfoStreamer( ) && ( ( categories & CalendarInfoCategories.Years ) != 0 ) )
				Utils.SerializeProperty(info, "CalendarInfoStreamer", this.CalendarInfoStreamer);
					
			if (  this.ShouldSerializeDaysOfWeek( ) && ( ( categories & CalendarInfoCategories.DaysOfWeek ) != 0 ) )
				Utils.SerializeProperty(info, "DaysOfWeek", this.daysOfWeek);
					
			if (  this.ShouldSerializeDaysOfMonth( ) && ( ( categories & CalendarInfoCategories.DaysOfMonth ) != 0 ) )
				Utils.SerializeProperty(info, "DaysOfMonth", this.daysOfMonth);
					
			if (  this.ShouldSerializeDaysOfYear( ) && ( ( categories & CalendarInfoCategories.DaysOfYear ) != 0 ) )
				Utils.SerializeProperty(info, "DaysOfYear", this.daysOfYear);
					
			if (  this.ShouldSerializeMonthsOfYear( ) && ( ( categories & CalendarInfoCategories.MonthsOfYear ) != 0 ) )
				Utils.SerializeProperty(info, "MonthsOfYear", this.monthsOfYear);
					
			if (  this.ShouldSerializeWeeksOfYear( ) && ( ( categories & CalendarInfoCategories.WeeksOfYear ) != 0 ) )
				Utils.SerializeProperty(info, "WeeksOfYear", this.weeksOfYear);
					
			if (  this.ShouldSerializeHolidays( ) && ( ( categories & CalendarInfoCategories.Holidays ) != 0 ) )
				Utils.SerializeProperty(info, "Holidays", this.holidays);
					
			if (  this.ShouldSerializeNotes( ) && ( ( categories & CalendarInfoCategories.Notes ) != 0 ) )
				Utils.SerializeProperty(info, "Notes", this.notes);

			if ( 0 != ( categories & CalendarInfoCategories.General ) )
			{
				// Enums are stored as int.
				if (this.ShouldSerializeFirstDayOfWeek( ))
					Utils.SerializeProperty(info, "FirstDayOfWeek", (int)this.firstDayOfWeek);
					
				if (this.ShouldSerializeMaxDate( ))
					Utils.SerializeProperty(info, "MaxDate", this.maxDate);
					
				if (this.ShouldSerializeMaxSelectedDays( ))
					Utils.SerializeProperty(info, "MaxSelectedDays", this.maxSelectedDays);
					
				if (this.ShouldSerializeMinDate( ))
					Utils.SerializeProperty(info, "MinDate", this.minDate);
					
				if (this.ShouldSerializeSelectTypeActivity( ))
					Utils.SerializeProperty(info, "SelectTypeActivity", (int)this.selectTypeActivity);
					
				if (this.ShouldSerializeSelectTypeDay( ))
					Utils.SerializeProperty(info, "SelectTypeDay", (int)this.selectTypeDay);
					
				if (this.ShouldSerializeTag( ))
					Utils.SerializeObjectProperty( info, "Tag", this.Tag );
				
				if (this.ShouldSerializeWeekRule( ))
					Utils.SerializeProperty(info, "WeekRule", (int)this.weekRule);			
			
				if (this.ShouldSerializeReminderImage( ))
					Utils.SerializeProperty(info, "ReminderImage", this.reminderImage);			
			}
		}

		#endregion  Load

		/// <summary>
		/// Returns the appointments that fall within the specified range.
		/// </summary>
		/// <param name="startDateTime">Start of the range.</param>
		/// <param name="endDateTime">End of the range.</param>
		/// <returns>A subset collection of the appointments in the range.</returns>
		public AppointmentsSubsetCollection GetAppointmentsInRange( DateTime startDateTime, DateTime endDateTime )
		{
			// Reversed bounds are swapped, so the order of the arguments does not matter.
			if ( startDateTime <= endDateTime )
				return new AppointmentsSubsetCollection( this, startDateTime, endDateTime, false );

			return new AppointmentsSubsetCollection( this, endDateTime, startDateTime, false );
		}

		/// <summary>
		/// Returns the notes that fall within the specified range.
		/// </summary>
		/// <param name="startDateTime">Start of the range.</param>
		/// <param name="endDateTime">End of the range.</param>
		/// <returns>A subset collection of the notes in the range.</returns>
		public NotesSubsetCollection GetNotesInRange( DateTime startDateTime, DateTime endDateTime )
		{
			if ( startDateTime <= endDateTime )
				return new NotesSubsetCollection( this, startDateTime, endDateTime );

			return new NotesSubsetCollection( this, endDateTime, startDateTime );
		}

		/// <summary>
		/// Returns the holidays that fall within the specified range.
		/// </summary>
		/// <param name="startDateTime">Start of the range.</param>
		/// <param name="endDateTime">End of the range.</param>
		/// <returns>A subset collection of the holidays in the range.</returns>
		public HolidaysSubsetCollection GetHolidaysInRange( DateTime startDateTime, DateTime endDateTime )
		{
			if ( startDateTime <= endDateTime )
				return new HolidaysSubsetCollection( this, startDateTime, endDateTime );

			return new HolidaysSubsetCollection( this, endDateTime, startDateTime );
		}

		/// <summary>
		/// Returns true if any part of the date range has activity, 
		/// </summary>
		/// <param name="startAndEndDate"></param>
		/// <returns></returns>
		public bool DoesDateRangeHaveActivity( DateTime startAndEndDate )
		{
			return this.DoesDateRangeHaveActivity( startAndEndDate, startAndEndDate );
		}

		/// <summary>
		/// Overload of DoesDateRangeHaveActivity - operates solely on dates, not datetimes.
		/// </summary>
		/// <param name="startDate"></param>
		/// <param name="endDate"></param>
		/// <returns></returns>
		public bool DoesDateRangeHaveActivity( DateTime startDate, DateTime endDate )
		{
			return this.DoesDateRangeHaveActivity( startDate, endDate, false );
		}

		/// <summary>
		/// Returns true if any part of the date range (and optionally time range) has activity.
		/// </summary>
		/// <param name="startDateTime"></param>
		/// <param name="endDateTime"></param>
		/// <param name="useTime"></param>
		/// <returns></returns>
		public bool DoesDateRangeHaveActivity( DateTime startDateTime, DateTime endDateTime, bool useTime )
		{
			DateTime startDate, endDate;
			// Without useTime the range widens to whole days, from 00:00:00 of the earlier date to
			// 23:59:59 of the later one. Reversed bounds are swapped first.
			if ( startDateTime < endDateTime )
			{
				startDate = useTime ? startDateTime : UltraCalendarInfo.ForceEarliestTimeOfDay( startDateTime );
				endDate = useTime ? endDateTime : UltraCalendarInfo.ForceLatestTimeOfDay( endDateTime );
			}
			else
			{
				startDate = useTime ? endDateTime : UltraCalendarInfo.ForceEarliestTimeOfDay( endDateTime );
				endDate = useTime ? startDateTime : UltraCalendarInfo.ForceLatestTimeOfDay( startDateTime );
			}

			if ( null != this.appointments )
				foreach ( Appointment appointment in this.appointments )
				{
					DateTime apptStart = appointment.StartDateTime;
					DateTime apptEnd = appointment.EndDateTime;
					// An end at exactly midnight is pulled back a minute so it does not count for
					// the next day; e.g. 09:00 Monday to 00:00 Tuesday is treated as ending at
					// 23:59 Monday.
					if ( apptEnd.Hour == 0 && apptEnd.Minute == 0 )
						apptEnd = apptEnd.AddMinutes( -1 );

					// Activity accounts for the following three scenarios:
					// 1) The given appointment starts or ends within the range specified.
					// 2) The appointment completely contains the range.
					// 3) The range completely contains the appointment.
					// 
					if ( ( apptStart >= startDate && apptStart <= endDate )
						||
						( apptStart < startDate && apptEnd > endDate )
						||
						( apptEnd >= startDate && apptEnd <= endDate ) )
						return true;
				}

			if ( null != this.holidays )
				foreach ( Holiday item in this.holidays )
				{
					if ( ( item.StartDate >= startDate && item.StartDate <= endDate ) 
						|| 
						( item.StartDate < startDate && item.EndDate > endDate ) 
						|| 
						( item.EndDate >= startDate && item.EndDate <= endDate ) )
						return true;
				}

			if ( null != this.notes )
				foreach ( Note item in this.notes )
				{
					// A note is a single point in time and counts only when it falls inside the
					// range.
					if ( item.Date >= startDate && item.Date <= endDate )
						return true;
				}

			return false;
		} // end DoesDateRangeHaveActivity

		#region Below are Calendar.Visible/Enabled aware internal versions of the above functions



		/// <summary>
		/// Returns true if any part of the given day has visible activity.
		/// </summary>
		/// <param name="startAndEndDate"></param>
		/// <returns></returns>
		internal bool DoesDateRangeHaveVisibleActivity( DateTime startAndEndDate )
		{
			return this.DoesDateRangeHaveVisibleActivity( startAndEndDate, startAndEndDate );
		}
		    
		/// <summary>
		/// Overload of DoesDateRangeHaveVisibleActivity - operates solely on dates, not datetimes.
		/// </summary>
		/// <param name="startDate"></param>
		/// <param name="endDate"></param>
		/// <returns></returns>
		internal bool DoesDateRangeHaveVisibleActivity( DateTime startDate, DateTime endDate )
		{
			return this.DoesDateRangeHaveVisibleActivity( startDate, endDate, false );
		}
		
		/// <summary>
		/// Returns true if any part of the date range has activity and is visible, 
		/// </summary>
		/// <param name="startDateTime"></param>
		/// <param name="endDateTime"></param>
		/// <param name="useTime"></param>
		/// <returns></returns>
		internal bool DoesDateRangeHaveVisibleActivity( DateTime startDateTime, DateTime endDateTime, bool useTime )
		{
			DateTime startDate, endDate;
			if ( startDateTime < endDateTime )
			{
				startDate = useTime ? startDateTime : UltraCalendarInfo.ForceEarliestTimeOfDay( startDateTime );
				endDate = useTime ? endDateTime : UltraCalendarInfo.ForceLatestTimeOfDay( endDateTime );
			}
			else
			{
				startDate = useTime ? endDateTime : UltraCalendarInfo.ForceEarliestTimeOfDay( endDateTime );
				endDate = useTime ? startDateTime : UltraCalendarInfo.ForceLatestTimeOfDay( startDateTime );
			}
			
			if ( null != this.appointments )
				foreach ( Appointment appointment in this.appointments )
				{
					// Hidden items are skipped; otherwise the overlap tests match
					// DoesDateRangeHaveActivity.
					if ( appointment.Visible )
					{
						DateTime apptStart = appointment.StartDateTime;
						DateTime apptEnd = appointment.EndDateTime;

						// Activity accounts for the following three scenarios:
						// 1) The given appointment starts or ends within the range specified.
						// 2) The appointment completely contains the range.
						// 3) The range completely contains the appointment.
						// 
						if ( ( apptStart >= startDate && apptStart <= endDate )
							||
							( apptStart < startDate && apptEnd > endDate )
							||
							( apptEnd >= startDate && apptEnd <= endDate ) )
							return true;
					}
				}
			
			if ( null != this.holidays )
				foreach ( Holiday item in this.holidays )
				{
					if ( item.Visible )
					{
						if ( ( item.StartDate >= startDate && item.StartDate <= endDate )
							|| 
							( item.StartDate < startDate && item.EndDate > endDate ) 
							|| 
							( item.EndDate >= startDate && item.EndDate <= endDate ) )
							return true;
					}
				}
			
			if ( null != this.notes )
				foreach ( Note item in this.notes )
				{
					if ( item.Visible )
					{
						if ( item.Date >= startDate && item.Date <= endDate )
							return true;
					}
				}
			
			return false;
		} // end DoesDateRangeHaveVisibleActivity


		#endregion // Below are Calendar.Visible/Enabled aware internal versions of the above functions



		/// <summary>
		/// Show the appointment dialog for an existing appointment.
		/// </summary>
		/// <param name="appointment"></param>
		public void DisplayAppointmentDialog( Appointment appointment )
		{
			if ( appointment == null )
			{
				throw new System.ArgumentNullException( );
			}

			AppointmentDialog aptDialog = null;
			// An open dialog for this appointment is reused; BeforeDisplayAppointmentDialog fires
			// only when a new dialog is created.
			if ( appointment.apptDialog == null || appointment.apptDialog.IsDisposed )
			{
				DisplayAppointmentDialogEventArgs e = new DisplayAppointmentDialogEventArgs( appointment, true );
				this.OnBeforeDisplayAppointmentDialog( e );
				if ( e.Cancel )
					return;
				aptDialog = new AppointmentDialog( this, appointment, true );
				appointment.apptDialog = aptDialog;
			}
			else
			{
				aptDialog = appointment.apptDialog;
			}

			try
			{
				// Failures while showing are traced and swallowed.
				aptDialog.Show( );
			}
			catch ( Exception e )
			{
                Act.Shared.Diagnostics.Trace.WriteLine(e, TraceCategory.UltraWinSchedule_UltraCalendarInfo, TraceLevel.Info);
			}
		}


		/// <summary>
		/// Show the appointmentdialog dialog. This is used to modify or add the appointments.
		/// </summary>
		/// <param name="startDate"></param>
		/// <param name="endDate"></param>
		/// <param name="allDayEvent"></param>
		public void DisplayAppointmentDialog( DateTime startDate, DateTime endDate, bool allDayEvent )
		{
			// The new appointment is not added to Appointments here.
			Appointment appointment = new Appointment( startDate, endDate );
			appointment.AllDayEvent = allDayEvent;

			// provide a way to cancel the show of the dialog
			DisplayAppointmentDialogEventArgs e = new DisplayAppointmentDialogEventArgs( appointment, false );
			this.OnBeforeDisplayAppointmentDialog( e );
			if ( e.Cancel )
			{
				// if the appointment has not been added to the collection then
				// dispose of it
				if ( !this.Appointments.Contains(e.Appointment) ) 
					appointment.Dispose();

				return;
			}

			try 
			{
				AppointmentDialog aptDialog = new AppointmentDialog( this, appointment, false );				
				aptDialog.Show();
			}
			catch ( Exception e1 )
			{
                Act.Shared.Diagnostics.Trace.WriteLine(e1, TraceCategory.UltraWinSchedule_UltraCalendarInfo, TraceLevel.Info);
			}
		}





		#region Reparenting Methods 

		/// <summary>
		/// Reparents an appointment from the current CalendarInfo to another calendar info
		/// </summary>
		/// <param name="appointment">The appointment being reparented.</param>
		/// <param name="destination">The target CalendarInfo to move the appointment to,</param>
		/// <returns>If the appointment is successfully reparented returns true; otherwise false.</returns>
		internal bool ReparentAppointment( Appointment appointment, UltraCalendarInfo destination )
		{
			// Refuses a null or disposed appointment, a missing destination, or this same
			// instance, without touching any state.
			if ( appointment == null || appointment.Disposed )
				return false;

			if ( destination == null )
				return false;

			if ( destination == this )
				return false;

			bool restore = false;
			// Captured before removal so a rollback can restore it.
			bool selState = appointment.Selected; 

			try
			{
				// Set for the whole operation and cleared in finally.
				appointment.IsBeingReparented = true;

				// Close both the reminder dialog and the appointment dialog.
				//
				if ( appointment.apptDialog != null )
					appointment.apptDialog.Close();

				if ( appointment.reminderDialog != null )
					appointment.reminderDialog.Close();

				// Remove the appearance collection from the appointment first because
				// otherwise elements which may be touching the source calendar info
				// won't know about the move.
				appointment.SetAppearancesCollection(null);
				this.Appointments.Remove( appointment );

				if ( this.Appointments.Contains( appointment ) )
				{
					// if we are unable to remove the appointment entirely from this appointments
					// collection then assume we failed and rollback the changes
					restore = true; 
					return false;
				}

				// Detach from this instance before the destination takes it.
				appointment.ClearCalendarInfo( );
				destination.Appointments.Add( appointment );
	
				// check if the new calendarinfo accepted the appointment. if not
				// assume we failed and rollback the changes
				if ( !destination.Appointments.Contains( appointment ) )
				{
					// Re-add it to this collection. We removed it above and
					// the reparenting failed.
					appointment = this.Appointments.Add(appointment);

					// restore the selected state
					if ( selState )
						appointment.Selected = selState;
					
					restore = true; 
					return false;
				}
				else
					return true;
			}
			catch ( System.Exception )
			{
				restore = true;

				// Re-add it to this collection if it is in neither collection.
				if ( !this.Appointments.Contains( appointment ) && !destination.Appointments.Contains( appointment ) )
				{
					appointment = this.Appointments.Add( appointment );

					if ( selState )
						appointment.Selected = selState;
				}
			}
			finally
			{
				// Appearances come back only on rollback; on success they stay detached here.
				if ( restore )
					appointment.SetAppearancesCollection( this.Appearances );

				appointment.IsBeingReparented = false;

				// After the reparenting, restart the reminder timers.
				//
				if ( appointment.HasReminder )
					appointment.CheckTimer();
			}

			return false;
		}

		#endregion //Reparenting Methods

		/// <summary>
		/// Returns the last week number in the specified year.
		/// </summary>
		/// <param name="year">Year.</param>
		/// <returns></returns>
		public int LastWeekNumberInYear(int year)
		{
			// Use the specific first week of year values if requested.
			//
			if ( this.UseActSpecificFirstWeekOfYearValues )
			{
				// Last week of a year can be 53rd if it falls before the first week of next year.
				// 
				System.DateTime firstDay = this.GetFirstWeekOfYearDate( year );
				// Both dates fall on the first day of the week, so the span is a whole number of
				// weeks: 364 days gives 52, 371 gives 53.
				System.DateTime firstDayOfNextYear = this.GetFirstWeekOfYearDate( year + 1 );
				TimeSpan span = firstDayOfNextYear - firstDay;
				int numWeeks = span.Days / 7;
				return numWeeks;
			}

			// Days at the end of December can belong to week 1 of the next year, so step back past
			// them. E.g. 2024 with FirstFourDayWeek and Monday: Dec 30 and 31 are week 1 of 2025,
			// so Dec 29 gives 52.
			DateTime date = new DateTime( year, 12, 31 );
			while ( this.GetWeekNumberForDate( date ) == 1 )
				date = date.AddDays( -1 );

			return this.GetWeekNumberForDate( date );
		}

		/// <summary>
		/// Returns a date indicating what the first day of the specified year should be.
		/// </summary>
		/// <param name="year"></param>
		/// <returns></returns>
		public DateTime GetFirstWeekOfYearDate( int year )
		{
			CalendarWeekRule actualWeekRule = this.weekRule;
			System.DayOfWeek firstDayOfWeek = (System.DayOfWeek)this.FirstDayOfWeekResolved;

			// Use the specific first week of year values if requested.
			//
			if ( this.UseActSpecificFirstWeekOfYearValues )
			{
				// Start from the configured month and day and step back to the first day of the
				// week on or before it. The day was clamped so this date exists in every year.
				DateTime val = new DateTime( year, this.firstWeekOfYearMonth, this.firstWeekOfYearDay );
				while ( val.DayOfWeek != firstDayOfWeek )
					val = val.AddDays( -1 );

				return val;
			}

			DateTime val2 = new DateTime( year, 1, 1 );
			// diff runs from -6 to 6; taken modulo 7 it is how many days 1 Jan lies after the
			// start of its week, which is why the negative branches add 7.
			int diff = ( int )val2.DayOfWeek - ( int )firstDayOfWeek;


			try
			{
				switch ( actualWeekRule )
				{
					// FirstFourDayWeek: when 1 Jan is 0 to 3 days into its week, that week holds
					// at least four January days and starts on or before 1 Jan; at 4 to 6 days in,
					// week 1 starts the following week. E.g. with Monday first and 1 Jan a
					// Saturday, diff is 5 and the start moves forward 2 days to 3 Jan; with 1 Jan
					// a Thursday, diff is 3 and the start is 29 Dec.
					case CalendarWeekRule.FirstFourDayWeek:
					{
						if ( diff > 3 )  // OK
							val2 = val2.AddDays( 7 - diff );
						else if ( diff < -3 )
							val2 = val2.AddDays( -( 7 + diff ) );
						else
							val2 = val2.AddDays( -diff );

						break;
					}
					// FirstFullWeek gives the first week start on or after 1 Jan; e.g. with Monday
					// first and 1 Jan a Wednesday, diff is 2 and week 1 starts on 6 Jan.
					case CalendarWeekRule.FirstFullWeek:
					{
						if ( diff > 0 ) // OK
							val2 = val2.AddDays( 7 - diff );
						else if ( diff < 0 )
							val2 = val2.AddDays( -diff );
						break;
					}
					// FirstDay, and any other value, gives the start of the week containing 1 Jan,
					// on or before it.
					case CalendarWeekRule.FirstDay:
					default:
					{
						if ( diff < 0 ) // OK
							val2 = val2.AddDays( -( 7 + diff ) );
						else
							val2 = val2.AddDays( -diff );
						break;
					}
				}
			}
			catch
			{
				// we get an exception if we try to go before the minimum date
				if ( year == 1 )
					val2 = new DateTime(1,1,1);
			}


			// If a shift threw for a year other than 1, this is still 1 Jan of that year.
			return val2;
		}

		/// <summary>
		/// Returns the week number for a date based on the first day of week and
		/// the week rule.
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		public int GetWeekNumberForDate( DateTime date )
		{
			int notUsed;
			return this.GetWeekNumberForDate( date, out notUsed );
		} // end GetWeekNumberForDate


		/// <summary>
		/// Returns the week number for a date based on the first day of week and
		/// the week rule.
		/// </summary>
		/// <param name="date"></param>
		/// <param name="yearContainingWeek">Returns the year the week belongs to.</param>
		/// <returns></returns>
		public int GetWeekNumberForDate( DateTime date, out int yearContainingWeek )
		{
			if ( this.UseActSpecificFirstWeekOfYearValues )
				return this.GetWeekNumberForDateForACTCustomFWOYRule( date, out yearContainingWeek );

			// determine the week number
			int year = date.Year;


			// Start from next year's week 1, since a late-December date may already lie in it, and
			// step back a year while that start is after the date. In year 9999 the next year
			// cannot be built, so the search starts from the date's own year.
			int adjustYear = 0;

			// if this date is from the last week of the prev yr, check to see if next week is in this yr
			if ( year == DateTime.MaxValue.Year )
				adjustYear = date.Year;
			else
				adjustYear = date.Year + 1;

			DateTime firstOfWeek = this.GetFirstWeekOfYearDate( adjustYear );

			while ( firstOfWeek > date )
				firstOfWeek = this.GetFirstWeekOfYearDate( --adjustYear );

			year = adjustYear;

			yearContainingWeek = year;

			TimeSpan weekDifference = date.Subtract( firstOfWeek );
			// Whole weeks since the start of week 1, plus one: a date 9 days after that start is
			// week 2.
			int numWeeks = weekDifference.Days / 7;
            return numWeeks + 1;
        } // end GetWeekNumberForDate object

		private int GetWeekNumberForDateForACTCustomFWOYRule( DateTime date, out int yearContainingWeek )
		{
			// Determines the week number using the specific first week of year month and day
			// settings rather than the week rule.
			//
			int year = date.Year;
			yearContainingWeek = year;

			// Get the first week of year
			//
			DateTime val = this.GetFirstWeekOfYearDate( year );

			// Now find the first day of the week containing the given date.
			//
			DateTime preciseDate = date;
			System.DayOfWeek dw = (System.DayOfWeek)this.FirstDayOfWeekResolved;
			// Walk back to the first day of the week that contains the date.
			while ( preciseDate.DayOfWeek != dw )
				preciseDate = preciseDate.AddDays( -1 );


			// If the precise date precedes the specific first week of the year, then use
			// the first week of year in the previous year.
			//
			if ( preciseDate < val )
			{
				year--;
				val = this.GetFirstWeekOfYearDate( year );
			}
			yearContainingWeek = year;
			TimeSpan weekDifference = preciseDate.Date - val.Date;
			int numWeeks = weekDifference.Days / 7;
			int week = numWeeks + 1;


			// If this week is 53+ and the first week of the next year starts within
			// this week then this week is the first week of the next year.
			//
			if ( week > 52 )
			{
				// Last day of the week that starts at preciseDate.
				DateTime sunday = preciseDate.AddDays( 6 );
				DateTime nextYrWeek1 = this.GetFirstWeekOfYearDate( year + 1 );
				if ( nextYrWeek1 >= preciseDate && nextYrWeek1 <= sunday )
				{
					week = 1;
					yearContainingWeek++;
				}
			}

			return week;
		} // end GetWeekNumberForDateForACTCustomFWOYRule

		internal bool IsDateFirstDayOfWeek( DateTime date )
		{
			return (int)this.FirstDayOfWeekResolved == (int)date.DayOfWeek;
		}

		/// <summary>
		/// For a given month and year, returns what the week number would be
		/// as it represents the first day of the month.
		/// </summary>
		public int GetWeekNumberForFirstDayOfMonth( int month, int year )
		{
			DateTime date = new DateTime( year, month, 1 );
			return this.GetWeekNumberForDate ( date );
		}

		/// <summary>
		/// For a given month and year, returns what the week number would be
		/// as it represents the last day of the month.
		/// </summary>
		public int GetWeekNumberForLastDayOfMonth( int month, int year )
		{
			DateTime date = new DateTime( year, month, DateTime.DaysInMonth(year, month) );
			return this.GetWeekNumberForDate ( date );
		}

		/// <summary>
		/// Returns the date of the first day of the week that contains the specified date.
		/// </summary>
		/// <param name="date">Date</param>
		/// <returns></returns>
		public DateTime GetDateForFirstDayOfWeek( DateTime date )
		{
			int year;
			int week = this.GetWeekNumberForDate( date, out year );
			return this.GetDateForFirstDayOfWeek( week, year );
		}

		/// <summary>
		/// Returns the date of the first day of the specified week in the specified year.
		/// </summary>
		/// <param name="week">Week number</param>
		/// <param name="year">Year of the week.</param>
		/// <returns></returns>
		public DateTime GetDateForFirstDayOfWeek( int week, int year )
		{
			// Accepts 1 to 54 without checking the year's actual week count; IsWeekNumberValid
			// does that check.
			if ( week < 1 || week > 54 )
				throw new System.ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_49"), week, SR.GetString("LE_V2_Exception_137") );

			// E.g. week 3 starts 14 days after the start of week 1.
			DateTime date = this.GetFirstWeekOfYearDate( year ).AddDays( 7 * ( week - 1 ) );
			return date;
		}


		/// <summary>
		/// Gets the reminder dialog. If the uc does not have one, it would create a new one.
		/// </summary>
		private ReminderDialog ReminderDialog
		{
			get
			{
				// Recreated when the previous dialog has been disposed.
				if ( reminderDialog == null || reminderDialog.IsDisposed )
				{
					reminderDialog = new ReminderDialog(this);
				}
				return this.reminderDialog;
			}
		}


		/// <summary>
		/// Method to display the reminder dialog.
		/// </summary>
		/// <param name="appointment"></param>
		internal void DisplayReminderDialog(Appointment appointment)
		{
			try
			{
				CancelableAppointmentEventArgs e = new CancelableAppointmentEventArgs( appointment );
				this.OnBeforeDisplayReminderDialog( e );
				if ( e.Cancel )
				{
					return;
				}
				// The ReminderDialog property has created the dialog by now, so the field used
				// below is not null.
				this.ReminderDialog.AddAppointmentReminder( appointment );
				if ( !this.ReminderDialog.Visible )
				{
					if ( Form.ActiveForm != null )
					{
						if ( Form.ActiveForm.Modal	|| Form.ActiveForm.WindowState == FormWindowState.Minimized )
						{
							this.reminderDialog.WindowState = FormWindowState.Minimized;
						}
						else
						{
							this.reminderDialog.WindowState = FormWindowState.Normal;
						}
					}
					else
					{
						this.reminderDialog.WindowState = FormWindowState.Normal;
					}
					this.reminderDialog.Show( );

				}
				
			}
			catch ( Exception e )
			{
                Act.Shared.Diagnostics.Trace.WriteLine(e, TraceCategory.UltraWinSchedule_UltraCalendarInfo, TraceLevel.Info);
			}
		}


		#endregion Public Methods

		#region Event Firers

		#region event OnCalendarInfoChanged

		/// <summary>
		/// Event is fired a property that may affect the UltraCalendar has changed
		/// </summary>
		protected virtual void OnCalendarInfoChanged(CalendarInfoChangedEventArgs e)
		{
			// Pattern shared by all On* methods: skip when nobody subscribes or the event manager
			// blocks the event, and count the event as in progress around the handler call. The
			// decrement is in finally, so a throwing handler still leaves the count balanced.
			// Setters read this count through InProgress to refuse changes while a
			// Before-selection handler runs.
			if ( this.CalendarInfoChanged == null )
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.CalendarInfoChanged) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.CalendarInfoChanged);

			try
			{
				this.CalendarInfoChanged(this, e );
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.CalendarInfoChanged);
			}
		}

		#endregion Event OnCalendarInfoChanged

		#region event OnInitializeDay

		/// <summary>
		/// Event is fired when a day is shown to the user
		/// </summary>
		protected virtual void OnInitializeDay(InitializeDayEventArgs e)
		{
			if ( this.InitializeDay == null )
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.InitializeDay) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.InitializeDay);
			
			try
			{
				this.InitializeDay(this, e );
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.InitializeDay);
			}
		}
		#endregion Event OnInitializeDay

		#region event OnInitializeWeek

		/// <summary>
		/// Event is fired when a week is shown to the user
		/// </summary>
		protected virtual void OnInitializeWeek(InitializeWeekEventArgs e)
		{
			if ( this.InitializeWeek == null )
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.InitializeWeek) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.InitializeWeek);

			try
			{
				this.InitializeWeek(this, e );
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.InitializeWeek);
			}
		}

		#endregion Event OnInitializeWeek
	
		#region event OnInitializeMonth

		/// <summary>
		/// Event is fired when a month is shown to the user
		/// </summary>
		protected virtual void OnInitializeMonth(InitializeMonthEventArgs e)
		{
			if ( this.InitializeMonth == null )
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.InitializeMonth) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.InitializeMonth);

			try
			{
				this.InitializeMonth(this, e );
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.InitializeMonth);
			}
		}
		

		#endregion Event OnInitializeMonth

		#region event OnInitializeYear

		/// <summary>
		/// Event is fired when a year is shown to the user
		/// </summary>
		protected virtual void OnInitializeYear(InitializeYearEventArgs e)
		{
			if ( this.InitializeYear == null )
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.InitializeYear) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.InitializeYear);

			try
			{
				this.InitializeYear(this, e );
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.InitializeYear);
			}
		}

		#endregion Event OnInitializeYear

		#region event OnAfterActiveDayChanged

		/// <summary>
		/// Event is fired after the active day has changed
		/// </summary>
		protected virtual void OnAfterActiveDayChanged(AfterActiveDayChangedEventArgs e)
		{
			if ( this.AfterActiveDayChanged == null )
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.AfterActiveDayChanged) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.AfterActiveDayChanged);

			try
			{
				this.AfterActiveDayChanged(this, e );
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.AfterActiveDayChanged);
			}
		}

		#endregion Event OnAfterActiveDayChanged

		#region event OnBeforeActiveDayChanged

		/// <summary>
		/// Event is fired before the active day changes
		/// </summary>
		protected virtual void OnBeforeActiveDayChanged(BeforeActiveDayChangedEventArgs e)
		{
			if ( this.BeforeActiveDayChanged == null )
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.BeforeActiveDayChanged) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.BeforeActiveDayChanged);

			try
			{
				this.BeforeActiveDayChanged(this, e );
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.BeforeActiveDayChanged);
			}
		}

		#endregion Event OnBeforeActiveDayChanged

		#region event OnBeforeDisplayAppointmentEdit

		/// <summary>
		/// Event is fired before the appointment dialog is displayed
		/// </summary>
		protected virtual void OnBeforeDisplayAppointmentDialog( DisplayAppointmentDialogEventArgs e )
		{
			if ( this.BeforeDisplayAppointmentDialog == null )
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.BeforeDisplayAppointmentDialog) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.BeforeDisplayAppointmentDialog);

			try
			{
				this.BeforeDisplayAppointmentDialog(this, e );
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.BeforeDisplayAppointmentDialog);
			}
		}
		#endregion Event OnBeforeDisplayAppointmentEdit

		#region event OnAfterCloseAppointmentDialog

		/// <summary>
		/// Event is fired after the appointment dialog has been closed
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnAfterCloseAppointmentDialog( AppointmentEventArgs e )
		{
			// if nobody responds, do not process
			if ( this.AfterCloseAppointmentDialog == null )
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.AfterCloseAppointmentDialog) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.AfterCloseAppointmentDialog);

			try
			{
				this.AfterCloseAppointmentDialog(this, e);
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.AfterCloseAppointmentDialog);
			}
		}

		/// <summary>
		/// Fires the AfterCloseAppointmentDialog event for the specified appointment
		/// </summary>
		/// <param name="appointment"></param>
		internal void FireAfterCloseAppointmentDialog( Appointment appointment )
		{
			AppointmentEventArgs e = new AppointmentEventArgs( appointment );
			this.OnAfterCloseAppointmentDialog( e );
		}

		#endregion Event OnAfterCloseAppointmentDialog

		#region event OnBeforeDisplayReminderDialog

		/// <summary>
		/// Event is fired before the reminder dialog is displayed
		/// </summary>
		protected virtual void OnBeforeDisplayReminderDialog( CancelableAppointmentEventArgs e )
		{
			if ( this.BeforeDisplayReminderDialog == null )
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.BeforeDisplayReminderDialog) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.BeforeDisplayReminderDialog);

			try
			{
				this.BeforeDisplayReminderDialog(this, e );
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.BeforeDisplayReminderDialog);
			}
		}

		#endregion Event OnBeforeDisplayReminderDialog

		#region FireInitializeDay

		internal void FireInitializeDay( InitializeDayEventArgs e )
		{
			this.OnInitializeDay(e);
		}

		#endregion FireInitializeDay

		#region FireInitializeMonth

		internal void FireInitializeMonth( InitializeMonthEventArgs e )
		{
			this.OnInitializeMonth(e);
		}

		#endregion FireInitializeMonth

		#region FireInitializeWeek

		internal void FireInitializeWeek( InitializeWeekEventArgs e )
		{
			this.OnInitializeWeek(e);
		}

		#endregion FireInitializeWeek

		#region event OnAfterCloseReminderDialog

		/// <summary>
		/// Event is fired after the reminder dialog has been closed
		/// </summary>
		protected virtual void OnAfterCloseReminderDialog(System.EventArgs e)
		{
			if (this.AfterCloseReminderDialog == null)
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.AfterCloseReminderDialog) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.AfterCloseReminderDialog);

			try
			{
				this.AfterCloseReminderDialog(this, e);
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.AfterCloseReminderDialog);
			}
		}

		internal void FireAfterCloseReminderDialog()
		{
			System.EventArgs e = new System.EventArgs();

			this.OnAfterCloseReminderDialog(e);

		} //end

		#endregion Event OnAfterCloseReminderDialog

		#region event OnBeforeInvokeAppointmentAction

		/// <summary>
		/// Event is fired before an appointment action is invoked
		/// </summary>
		protected virtual void OnBeforeInvokeAppointmentAction(CancelableAppointmentEventArgs e)
		{
			if ( this.BeforeInvokeAppointmentAction == null )
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.BeforeInvokeAppointmentAction ) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.BeforeInvokeAppointmentAction);

			try
			{
				this.BeforeInvokeAppointmentAction(this, e );
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.BeforeInvokeAppointmentAction);
			}
		}

		#endregion Event OnBeforeInvokeAppointmentAction

		#region event OnAfterInvokeAppointmentAction

		/// <summary>
		/// Event is fired after an appointment action has been invoked
		/// </summary>
		protected virtual void OnAfterInvokeAppointmentAction(AppointmentEventArgs e)
		{			
			if ( this.AfterInvokeAppointmentAction == null )
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.AfterInvokeAppointmentAction) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.AfterInvokeAppointmentAction);

			try
			{
				this.AfterInvokeAppointmentAction(this, e);
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.AfterInvokeAppointmentAction);
			}
		}

		#endregion Event OnAfterInvokeAppointmentAction

		#region event OnBeforeSelectedNotesChange

		/// <summary>
		/// Event is fired when the SelectedNotes property is about to be changed
		/// </summary>
		protected virtual void OnBeforeSelectedNotesChange(BeforeSelectedNotesEventArgs e)
		{
			if (this.BeforeSelectedNotesChange == null)
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.BeforeSelectedNotesChange) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.BeforeSelectedNotesChange);

			try
			{
				this.BeforeSelectedNotesChange(this, e);
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.BeforeSelectedNotesChange);
			}
		}

		#endregion Event OnBeforeSelectedNotesChange

		#region event OnAfterSelectedNotesChange

		/// <summary>
		/// Event is fired after the SelectedNotes property has changed
		/// </summary>
		protected virtual void OnAfterSelectedNotesChange(System.EventArgs e)
		{
			if (this.AfterSelectedNotesChange == null)
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.AfterSelectedNotesChange) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.AfterSelectedNotesChange);

			try
			{
				this.AfterSelectedNotesChange(this, e);
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.AfterSelectedNotesChange);
			}
		}
		#endregion Event OnAfterSelectedNotesChange

		#region event OnBeforeSelectedHolidaysChange

		/// <summary>
		/// Event is fired when the SelectedHolidays property is about to be changed
		/// </summary>
		protected virtual void OnBeforeSelectedHolidaysChange(BeforeSelectedHolidaysEventArgs e)
		{
			if (this.BeforeSelectedHolidaysChange == null)
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.BeforeSelectedHolidaysChange) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.BeforeSelectedHolidaysChange);

			try
			{
				this.BeforeSelectedHolidaysChange(this, e);
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.BeforeSelectedHolidaysChange);
			}
		}

		#endregion Event OnBeforeSelectedHolidaysChange

		#region event OnAfterSelectedHolidaysChange

		/// <summary>
		/// Event is fired after the SelectedHolidays property has changed
		/// </summary>
		protected virtual void OnAfterSelectedHolidaysChange(System.EventArgs e)
		{
			if (this.AfterSelectedHolidaysChange == null)
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.AfterSelectedHolidaysChange) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.AfterSelectedHolidaysChange);

			try
			{
				this.AfterSelectedHolidaysChange(this, e);
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.AfterSelectedHolidaysChange);
			}
		}

		#endregion Event OnAfterSelectedHolidaysChange
		
		#region event OnBeforeSelectedAppointmentsChange

		/// <summary>
		/// Event is fired when the SelectedAppointments property is about to be changed
		/// </summary>
		protected virtual void OnBeforeSelectedAppointmentsChange(BeforeSelectedAppointmentsEventArgs e)
		{
			if (this.BeforeSelectedAppointmentsChange == null)
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.BeforeSelectedAppointmentsChange) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.BeforeSelectedAppointmentsChange);

			try
			{
				this.BeforeSelectedAppointmentsChange(this, e);
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.BeforeSelectedAppointmentsChange);
			}
		}

		#endregion Event OnBeforeSelectedAppointmentsChange

		#region event OnAfterSelectedAppointmentsChange

		/// <summary>
		/// Event is fired after the SelectedAppointments property has changed
		/// </summary>
		protected virtual void OnAfterSelectedAppointmentsChange(System.EventArgs e)
		{
			if (this.AfterSelectedAppointmentsChange == null)
				return;

			if ( !this.EventManager.CanFireEvent(CalendarInfoEventIds.AfterSelectedAppointmentsChange) )
				return;

			this.EventManager.IncrementInProgress(CalendarInfoEventIds.AfterSelectedAppointmentsChange);

			try
			{
				this.AfterSelectedAppointmentsChange(this, e);
			}
			finally
			{
				this.EventManager.DecrementInProgress(CalendarInfoEventIds.AfterSelectedAppointmentsChange);
			}
		}
		#endregion Event OnAfterSelectedAppointmentsChange

		#region OnBeforeAppointmentAdded

		/// <summary>
		/// Gets called before an appointment is added.
		/// </summary>
		/// <param name="e"> contains the appointment that's being added</param>
		protected virtual void OnBeforeAppointmentAdded( CancelableAppointmentEventArgs e )
		{
			if ( null == this.BeforeAppointmentAdded )
				return;
			
			if ( !this.EventManager.CanFireEvent( CalendarInfoEventIds.BeforeAppointmentAdded ) )
				return;
			
			this.EventManager.IncrementInProgress( CalendarInfoEventIds.BeforeAppointmentAdded );
			
			try 
			{
				this.BeforeAppointmentAdded( this, e );
			}
			finally 
			{
				this.EventManager.DecrementInProgress( CalendarInfoEventIds.BeforeAppointmentAdded );
			}
		}

		#endregion // OnBeforeAppointmentAdded

		#region OnAfterAppointmentAdded

		/// <summary>
		/// Fires the AfterAppointmentAdded event.
		/// </summary>
		/// <param name="e"> contains the appointment that got added</param>
		protected virtual void OnAfterAppointmentAdded( AppointmentEventArgs e )
		{
			if ( this.AfterAppointmentAdded == null )
				return;

			if ( !this.EventManager.CanFireEvent( CalendarInfoEventIds.AfterAppointmentAdded ) )
				return;

			this.EventManager.IncrementInProgress( CalendarInfoEventIds.AfterAppointmentAdded );
			
			try 
			{
				this.AfterAppointmentAdded( this, e );
			}
			finally 
			{
				this.EventManager.DecrementInProgress( CalendarInfoEventIds.AfterAppointmentAdded );
			}
		}

		#endregion OnAfterAppointmentAdded
		
		#region OnBeforeAppointmentRemoved

		/// <summary>
		/// Gets called before an appointment is removed.
		/// </summary>
		/// <param name="e"> contains the appointment that's being removed</param>
		protected virtual void OnBeforeAppointmentRemoved( CancelableAppointmentEventArgs e )
		{
			if ( null == this.BeforeAppointmentRemoved )
				return;

			if ( !this.EventManager.CanFireEvent( CalendarInfoEventIds.BeforeAppointmentRemoved ) )
				return;
			
			this.EventManager.IncrementInProgress( CalendarInfoEventIds.BeforeAppointmentRemoved );
			
			try 
			{
				this.BeforeAppointmentRemoved( this, e );
			}
			finally 
			{
				this.EventManager.DecrementInProgress( CalendarInfoEventIds.BeforeAppointmentRemoved );
			}
		}

		#endregion // OnBeforeAppointmentRemoved

		#region OnAfterAppointmentRemoved

		/// <summary>
		/// Fires the AfterAppointmentRemoved event.
		/// </summary>
		/// <param name="e"> contains the appointment that got removed</param>
		protected virtual void OnAfterAppointmentRemoved( System.EventArgs e )
		{
			if ( this.AfterAppointmentRemoved == null )
				return;

			if ( !this.EventManager.CanFireEvent( CalendarInfoEventIds.AfterAppointmentRemoved ) )
				return;

			this.EventManager.IncrementInProgress( CalendarInfoEventIds.AfterAppointmentRemoved );
			
			try 
			{
				this.AfterAppointmentRemoved( this, e );
			}
			finally 
			{
				this.EventManager.DecrementInProgress( CalendarInfoEventIds.AfterAppointmentRemoved );
			}
		}

		#endregion // OnAfterAppointmentRemoved

		#region event OnBeforeNoteAdded

		/// <summary>
		/// Called prior to the adding of a Note item.
		/// </summary>
		protected virtual void OnBeforeNoteAdded( CancelableNoteEventArgs e)
		{
			if ( this.BeforeNoteAdded == null )
				return;

			if ( !EventManager.CanFireEvent(CalendarInfoEventIds.BeforeNoteAdded) )
				return;

			EventManager.IncrementInProgress(CalendarInfoEventIds.BeforeNoteAdded);
			
			try 
			{
				this.BeforeNoteAdded(this, e );
			}
			finally 
			{
				EventManager.DecrementInProgress(CalendarInfoEventIds.BeforeNoteAdded);
			}
		}

		#endregion Event OnBeforeNoteAdded

		#region event OnAfterNoteAdded

		/// <summary>
		/// Called after adding a Note item.
		/// </summary>
		protected virtual void OnAfterNoteAdded( NoteEventArgs e)
		{
			if ( this.AfterNoteAdded == null )
				return;

			if ( !EventManager.CanFireEvent(CalendarInfoEventIds.AfterNoteAdded) )
				return;

			EventManager.IncrementInProgress(CalendarInfoEventIds.AfterNoteAdded);
			
			try 
			{
				this.AfterNoteAdded(this, e );
			}
			finally 
			{
				EventManager.DecrementInProgress(CalendarInfoEventIds.AfterNoteAdded);
			}
		}

		#endregion Event OnAfterNoteAdded

		#region event OnBeforeNoteRemoved

		/// <summary>
		/// Called prior to the deletion of a Note item.
		/// </summary>
		protected virtual void OnBeforeNoteRemoved( CancelableNoteEventArgs e)
		{
			if ( this.BeforeNoteRemoved == null )
				return;

			if ( !EventManager.CanFireEvent(CalendarInfoEventIds.BeforeNoteRemoved) )
				return;
			
			EventManager.IncrementInProgress(CalendarInfoEventIds.BeforeNoteRemoved);
			
			try 
			{
				this.BeforeNoteRemoved(this, e );
			}
			finally 
			{
				EventManager.DecrementInProgress(CalendarInfoEventIds.BeforeNoteRemoved);
			}
		}

		#endregion Event BeforeNoteRemoved

		#region event OnAfterNoteRemoved

		/// <summary>
		/// Called after deletion of a Note item.
		/// </summary>
		protected virtual void OnAfterNoteRemoved(System.EventArgs e)
		{
			if ( this.AfterNoteRemoved == null )
				return;

			if ( !EventManager.CanFireEvent(CalendarInfoEventIds.AfterNoteRemoved) )
				return;
			
			EventManager.IncrementInProgress(CalendarInfoEventIds.AfterNoteRemoved);
			
			try 
			{
				this.AfterNoteRemoved(this, e );
			}
			finally 
			{
				EventManager.DecrementInProgress(CalendarInfoEventIds.AfterNoteRemoved);
			}
		}

		#endregion Event OnAfterNoteRemoved

		#region event OnBeforeHolidayAdded

		/// <summary>
		/// Called prior to the adding of a Holiday item.
		/// </summary>
		protected virtual void OnBeforeHolidayAdded( CancelableHolidayEventArgs e)
		{
			if ( this.BeforeHolidayAdded == null )
				return;

			if ( !EventManager.CanFireEvent(CalendarInfoEventIds.BeforeHolidayAdded) )
				return;
			
			EventManager.IncrementInProgress(CalendarInfoEventIds.BeforeHolidayAdded);
			
			try 
			{
				this.BeforeHolidayAdded(this, e );
			}
			finally 
			{
				EventManager.DecrementInProgress(CalendarInfoEventIds.BeforeHolidayAdded);
			}
		}

		#endregion Event OnBeforeHolidayAdded
		
		#region event OnAfterHolidayAdded

		/// <summary>
		/// Called after adding a Holiday item.
		/// </summary>
		protected virtual void OnAfterHolidayAdded( HolidayEventArgs e)
		{
			if ( this.AfterHolidayAdded == null )
				return;
			
			if ( !EventManager.CanFireEvent(CalendarInfoEventIds.AfterHolidayAdded) )
				return;
			
			EventManager.IncrementInProgress(CalendarInfoEventIds.AfterHolidayAdded);
			
			try 
			{
				this.AfterHolidayAdded( this, e );
			}
			finally 
			{
				EventManager.DecrementInProgress(CalendarInfoEventIds.AfterHolidayAdded);
			}
		}

		#endregion Event OnAfterHolidayAdded
		
		#region event OnBeforeHolidayRemoved

		/// <summary>
		/// Called prior to the deletion of a Holiday item.
		/// </summary>
		protected virtual void OnBeforeHolidayRemoved( CancelableHolidayEventArgs e)
		{
			if ( this.BeforeHolidayRemoved == null )
				return;
			
			if ( !EventManager.CanFireEvent(CalendarInfoEventIds.BeforeHolidayRemoved) )
				return;

			EventManager.IncrementInProgress(CalendarInfoEventIds.BeforeHolidayRemoved);
			
			try 
			{
				this.BeforeHolidayRemoved( this, e );
			}
			finally 
			{
				EventManager.DecrementInProgress(CalendarInfoEventIds.BeforeHolidayRemoved);
			}
		}

		#endregion Event BeforeHolidayRemoved
		
		#region event OnAfterHolidayRemoved

		/// <summary>
		/// Called after deletion of a Holiday item.
		/// </summary>
		protected virtual void OnAfterHolidayRemoved(System.EventArgs e)
		{
			if ( this.AfterHolidayRemoved == null )
				return;

			if ( !EventManager.CanFireEvent(CalendarInfoEventIds.AfterHolidayRemoved) )
				return;
			
			EventManager.IncrementInProgress(CalendarInfoEventIds.AfterHolidayRemoved);
			
			try 
			{
				this.AfterHolidayRemoved( this, e );
			}
			finally 
			{
				EventManager.DecrementInProgress(CalendarInfoEventIds.AfterHolidayRemoved);
			}
		}

		#endregion Event OnAfterHolidayRemoved

		#region event OnBeforeSelectedDateRangeChange

		/// <summary>
		/// Called prior to DateRange objects change. (Selected is changed.)
		/// </summary>
		protected virtual void OnBeforeSelectedDateRangeChange( BeforeSelectedDateRangeChangeEventArgs e ) 
		{
			if ( this.BeforeSelectedDateRangeChange == null )
                return;

			if ( !EventManager.CanFireEvent(CalendarInfoEventIds.BeforeSelectedDateRangeChange) )
				return;

			EventManager.IncrementInProgress(CalendarInfoEventIds.BeforeSelectedDateRangeChange);
			
			try 
			{
				this.BeforeSelectedDateRangeChange(this, e );
			}
			finally 
			{
				EventManager.DecrementInProgress(CalendarInfoEventIds.BeforeSelectedDateRangeChange);
			}
		}
		#endregion Event OnBeforeSelectedDateRangeChange

		#region event OnAfterSelectedDateRangeChange

		/// <summary>
		/// Called after DateRange objects have changed. (Selected has changed.)
		/// </summary>
		protected virtual void OnAfterSelectedDateRangeChange( System.EventArgs e ) 
		{
			if ( this.AfterSelectedDateRangeChange == null )
				return;

			if ( !EventManager.CanFireEvent(CalendarInfoEventIds.AfterSelectedDateRangeChange) )
				return;
			
			EventManager.IncrementInProgress(CalendarInfoEventIds.AfterSelectedDateRangeChange);
			
			try 
			{
				this.AfterSelectedDateRangeChange( this, e );
			}
			finally 
			{
				EventManager.DecrementInProgress(CalendarInfoEventIds.AfterSelectedDateRangeChange);
			}
		}

		#endregion Event OnAfterSelectedDateRangeChange

		#region event OnValidateAppointment

		/// <summary>
		/// Called when we are being asked to validate the appointment information
		/// </summary>
		protected virtual void OnValidateAppointment( ValidateAppointmentEventArgs e ) 
		{
			if ( this.ValidateAppointment == null )
				return;

			if ( !EventManager.CanFireEvent(CalendarInfoEventIds.ValidateAppointment) )
				return;
			
			EventManager.IncrementInProgress(CalendarInfoEventIds.ValidateAppointment);
			
			try 
			{
				this.ValidateAppointment( this, e );
			}
			finally 
			{
				EventManager.DecrementInProgress(CalendarInfoEventIds.ValidateAppointment);
			}
		}

		/// <summary>
		/// Internal helper method which is called by the childobject.
		/// </summary>
		/// <param name="e"></param>
		internal void FireValidateAppointment( ValidateAppointmentEventArgs e )
		{
			this.OnValidateAppointment( e );
		}

		#endregion Event OnValidateAppointment

		#endregion Event Firers

		#region Internal Properties

		#region YearHash
		/// <summary>
		/// Initial capacity is 20; keys are year.ToString().
		/// </summary>
		internal Hashtable YearHash
		{
			get
			{
				if ( null == this.yearHash )
					
					this.yearHash = new System.Collections.Hashtable( 20 );

				return this.yearHash;
			}
		} // end YearHash property
		#endregion YearHash

		#region WeekVersion
		internal int WeekVersion
		{
			get
			{
				return this.weekVersion;
			}
		} // end WeekVersion property
		#endregion WeekVersion

		#region SubObjectPropChangeHandler
		/// <summary>
		/// Returns the handler used to listen to the property changes of the sub-objects.
		/// </summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
                    this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler; 
			}
		} //end SubObjectPropChangeHandler
		#endregion SubObjectPropChangeHandler

		#endregion Internal Properties


		#region Internal_Fire_Methods

		internal void FireBeforeInvokeAppointmentAction( CancelableAppointmentEventArgs e )
		{
			OnBeforeInvokeAppointmentAction( e );
		}

		internal void FireAfterInvokeAppointmentAction( AppointmentEventArgs e )
		{
			OnAfterInvokeAppointmentAction( e );
		}


		internal void FireBeforeSelectedNotesChange( BeforeSelectedNotesEventArgs e )
		{
			OnBeforeSelectedNotesChange( e );
		}

		internal void FireAfterSelectedNotesChange( System.EventArgs e )
		{
			OnAfterSelectedNotesChange( e );
		}


		internal void FireBeforeSelectedAppointmentsChange( BeforeSelectedAppointmentsEventArgs e )
		{
			OnBeforeSelectedAppointmentsChange( e );
		}

		internal void FireAfterSelectedAppointmentsChange( System.EventArgs e )
		{
			OnAfterSelectedAppointmentsChange( e );
		}


		internal void FireBeforeSelectedHolidaysChange( BeforeSelectedHolidaysEventArgs e )
		{
			OnBeforeSelectedHolidaysChange( e );
		}

		internal void FireAfterSelectedHolidaysChange( System.EventArgs e )
		{
			OnAfterSelectedHolidaysChange( e );
		}

		#region FireBeforeAppointmentAdded

		internal void FireBeforeAppointmentAdded( CancelableAppointmentEventArgs e )
		{
			this.OnBeforeAppointmentAdded( e );
		}

		#endregion // FireBeforeAppointmentAdded

		#region FireAfterAppointmentAdded

		internal void FireAfterAppointmentAdded( AppointmentEventArgs e )
		{
			this.OnAfterAppointmentAdded( e );
		}

		#endregion // FireAfterAppointmentAdded

		#region FireBeforeAppointmentRemoved

		internal void FireBeforeAppointmentRemoved( CancelableAppointmentEventArgs e )
		{
			this.OnBeforeAppointmentRemoved( e );
		}

		#endregion // FireBeforeAppointmentRemoved

		#region FireAfterAppointmentRemoved

		internal void FireAfterAppointmentRemoved( System.EventArgs e )
		{
			this.OnAfterAppointmentRemoved( e );
		}

		#endregion // FireAfterAppointmentRemoved

		internal void FireBeforeNoteAdded( CancelableNoteEventArgs e )
		{
			OnBeforeNoteAdded( e );
		}
		internal void FireAfterNoteAdded( NoteEventArgs e )
		{
			OnAfterNoteAdded( e );
		}

		internal void FireBeforeNoteRemoved( CancelableNoteEventArgs e )
		{
			OnBeforeNoteRemoved( e );
		}
		internal void FireAfterNoteRemoved( System.EventArgs e )
		{
			OnAfterNoteRemoved( e );
		}

		internal void FireBeforeHolidayAdded( CancelableHolidayEventArgs e )
		{
			OnBeforeHolidayAdded( e );
		}
		internal void FireAfterHolidayAdded( HolidayEventArgs e )
		{
			OnAfterHolidayAdded( e );
		}

		internal void FireBeforeHolidayRemoved( CancelableHolidayEventArgs e )
		{
			OnBeforeHolidayRemoved( e );
		}
		internal void FireAfterHolidayRemoved( System.EventArgs e )
		{
			OnAfterHolidayRemoved( e );
		}

		internal void FireBeforeSelectedDateRangeChange( BeforeSelectedDateRangeChangeEventArgs e ) 
		{
			OnBeforeSelectedDateRangeChange( e );
		}

		internal void FireAfterSelectedDateRangeChange( System.EventArgs e )
		{
			OnAfterSelectedDateRangeChange( e );
		}
		#endregion // Internal_Fire_Methods
        
		internal bool IsDesignMode
		{
			get
			{
				return this.DesignMode;
			}
		}

		#region UseActSpecificFirstWeekOfYearValues

		/// <summary>
		/// Returns or sets a value indicating whether to use the specific first week of year values.
		/// </summary>
		/// <remarks>
		/// <p class="body">When true, the <see cref="FirstWeekOfYearMonth"/> and <see cref="FirstWeekOfYearDay"/>
		/// settings determine the date from which the first week of the year is computed, instead of the
		/// <see cref="UltraCalendarInfo.WeekRule"/> setting. Weeks still start on the first day of the week.</p>
		/// </remarks>
		public bool UseActSpecificFirstWeekOfYearValues
		{
			get
			{
				return this.useActSpecificFirstWeekOfYearValues;
			}
			set
			{
				if ( this.useActSpecificFirstWeekOfYearValues != value )
				{
					this.useActSpecificFirstWeekOfYearValues = value;

					// Clamping happens here only when switching on; the month and day setters
					// clamp on every change, whether or not this is on.
					if ( value )
						this.ValidateFirstWeekOfYearValues( );

					this.weekVersion++;

					this.FireCalendarInfoChangedEventHelper( null, PropertyIds.WeekRule );
				}
			}
		}

		#endregion // UseActSpecificFirstWeekOfYearValues
		
		#region FirstWeekOfYearMonth

		/// <summary>
		/// Gets or sets the month of the date that represents the starting day of the first week of the year.
		/// </summary>
		/// <remarks>
		/// <p class="body">This setting is used only when <see cref="UseActSpecificFirstWeekOfYearValues"/> is set to true.</p>
		/// </remarks>
		public int FirstWeekOfYearMonth
		{
			get
			{
				return this.firstWeekOfYearMonth;
			}
			set
			{
				if ( this.firstWeekOfYearMonth != value )
				{
					// Clamped right after assignment, so set the month before the day: with month
					// 4, setting day 31 stores 30, and it stays 30 after moving to January.
					this.firstWeekOfYearMonth = value;
					this.ValidateFirstWeekOfYearValues();

					this.weekVersion++;

					this.FireCalendarInfoChangedEventHelper( null, PropertyIds.WeekRule );
				}
			}
		}

		#endregion // FirstWeekOfYearMonth
		
		#region FirstWeekOfYearDay

		/// <summary>
		/// Gets or sets the day of the date that represents the starting day of the first week of the year.
		/// </summary>
		/// <remarks>
		/// <p class="body">This setting is used only when <see cref="UseActSpecificFirstWeekOfYearValues"/> is set to true. Use the <see cref="FirstWeekOfYearMonth"/>
		/// property to set the month of the date.</p>
		/// </remarks>
		public int FirstWeekOfYearDay
		{
			get
			{
				return this.firstWeekOfYearDay;
			}
			set
			{
				if ( this.firstWeekOfYearDay != value )
				{
					this.firstWeekOfYearDay = value;
					this.ValidateFirstWeekOfYearValues();

					this.weekVersion++;

					this.FireCalendarInfoChangedEventHelper( null, PropertyIds.WeekRule );
				}
			}
		}

		#endregion // FirstWeekOfYearDay

		#region ValidateFirstWeekOfYearValues

		private void ValidateFirstWeekOfYearValues( )
		{
			// 0 becomes 1, the month is capped at 12, and the day is capped at the month's length.
			// February is taken as 28 so the date exists in every year; other month lengths do not
			// vary by year, so the current year used there does not change the result. E.g. month
			// 4 with day 31 becomes 30.
			this.firstWeekOfYearMonth = ( 0 == this.firstWeekOfYearMonth ) ? 1 : this.firstWeekOfYearMonth;
			this.firstWeekOfYearDay = ( 0 == this.firstWeekOfYearDay ) ? 1 : this.firstWeekOfYearDay;

			this.firstWeekOfYearMonth = (this.firstWeekOfYearMonth > 12) ? 12 : this.firstWeekOfYearMonth;
			int daysInMonth = this.firstWeekOfYearMonth == 2 ? 28 : System.DateTime.DaysInMonth(System.DateTime.Now.Year, this.firstWeekOfYearMonth);
			this.firstWeekOfYearDay = (this.firstWeekOfYearDay > daysInMonth) ? daysInMonth : this.firstWeekOfYearDay;
		}

		#endregion // ValidateFirstWeekOfYearValues

		/// <summary>
		/// Returns the if the specified week is enabled.
		/// </summary>
		/// <param name="week">Week number</param>
		/// <param name="year">Year of the week.</param>
		/// <returns></returns>
		internal bool IsWeekEnabled(int week, int year)
		{
			// Week overrides are checked first, globally then per year; otherwise the week is
			// enabled when any of its seven days is enabled.
			if (this.weeksOfYear != null && this.weeksOfYear.Exists(week) && !this.WeeksOfYear[week].Enabled)
				return false;

			if (this.YearExists(year) && this.GetYear(year).WeekExists(week) && !this.GetWeek(week, year).Enabled)
				return false;

			System.DateTime dateInWeek = this.GetDateForFirstDayOfWeek(week, year);
			for (int i = 0; i < 7; i++)
			{
				if (this.IsDateEnabled(dateInWeek.AddDays(i)))
					return true;
			}

			// all the dates are disabled
			return false;
		}

		/// <summary>
		/// Returns the if the specified month is enabled.
		/// </summary>
		/// <param name="month">Month number</param>
		/// <param name="year">Year</param>
		/// <returns></returns>
		internal bool IsMonthEnabled(int month, int year)
		{
			if (this.monthsOfYear != null && this.monthsOfYear.Exists(month) && !this.MonthsOfYear[(YearMonthEnum)month].Enabled)
				return false;

			if (this.YearExists(year) && this.GetYear(year).MonthExists(month) && !this.GetMonth(month, year).Enabled)
				return false;

			// Walks the days of the month until the month number changes.
			for ( DateTime day = new DateTime(year, month, 1); day.Month == month; day = day.AddDays(1))
			{
				if (this.IsDateEnabled(day))
					return true;
			}

			// all the dates are disabled
			return false;
		}

		/// <summary>
		/// Returns the if the specified year is enabled.
		/// </summary>
		/// <param name="year">Year</param>
		/// <returns></returns>
		internal bool IsYearEnabled(int year)
		{
			if (this.YearExists(year) && !this.GetYear(year).Enabled)
				return false;

			for (int i = 1; i <= 12; i++)
			{
				if (this.IsMonthEnabled(i, year))
					return true;
			}

			// all the months are disabled
			return false;
		}

		/// <summary>
		/// Checks the whether the specified date is enabled or not.
		/// </summary>
		/// <param name="date">Date</param>
		/// <returns></returns>
		internal bool IsDateEnabled(System.DateTime date)
		{
			// see if the date is in the allowed range
			if (date < this.MinDate || date > this.MaxDate)
				return false;

			// see if there is an enabled day override
			Day day = this.GetDay(date, false);
			// GetDay above went through GetYear, which adds date.Year to YearHash if missing and
			// raises InitializeYear, so the YearExists check below always holds for date.Year.
			if (day != null && !day.Enabled)
				return false;

			// check see if the day of the week is enabled.
            if (this.DaysOfWeek.Exists((int)date.DayOfWeek) && (!this.DaysOfWeek[(DayOfWeekEnum)date.DayOfWeek].Enabled))
				return false;


			// check the week 
			int week = this.GetWeekNumberForDate(date);
			if (this.YearExists(date.Year))
			{
				Infragistics.Win.UltraWinSchedule.Year year = this.GetYear(date.Year);

				if ( !year.Enabled )
					return false;

				if (year.MonthExists(date.Month) && !year.GetMonth(date.Month).Enabled)
					return false;

				if (year.WeekExists(week) && !year.GetWeek(week).Enabled)
					return false;
			}

			// since this method is called alot on hover and moving, check local values for these first
			if (this.monthsOfYear != null && this.MonthsOfYear.Exists(date.Month) && !this.MonthsOfYear[(YearMonthEnum)date.Month].Enabled)
				return false;

			if (this.weeksOfYear != null && this.WeeksOfYear.Exists(week) && !this.weeksOfYear[week].Enabled)
				return false;

			if (this.daysOfMonth != null && this.DaysOfMonth.Exists(date.Day) && !this.DaysOfMonth[date.Day].Enabled)
				return false;

			// check every day of the month and year
			if (this.daysOfYear != null && this.DaysOfYear.Exists(date.Month, date.Day) && !this.DaysOfYear[date.Month, date.Day].Enabled)
				return false;

			return true;
		}

		/// <summary>
		/// Checks the whether the specified date is selectable or not.
		/// </summary>
		/// <param name="date">Date</param>
		/// <returns></returns>
		internal bool IsDateSelectable(System.DateTime date)
		{
			// A hidden weekday is never selectable, even if it is enabled.
			if (!this.DaysOfWeek[(DayOfWeekEnum)date.DayOfWeek].Visible || !this.IsDateEnabled(date))
				return false;

			return true;
		}

		/// <summary>
		/// Checks if the given year exits in Year hash or not
		/// </summary>
		/// <param name="year"></param>
		/// <returns></returns>
		private bool YearExists(int year)
		{
			// Unlike GetYear, this never creates a year.
			return (this.yearHash != null && this.yearHash.ContainsKey(year.ToString()));
		}

		internal string WeekDoesNotExistErrorString( int week, int year )
		{
			StringBuilder error = new StringBuilder( );
			error.Append( "Week #" );
			error.Append( week );
			error.Append( " does not exist in year " );
			error.Append( year );
			error.Append( " based on the current week rule [" );
			error.Append( this.WeekRule.ToString( ) );
			error.Append( "] and starting day of week [" );
			error.Append( this.FirstDayOfWeekResolved.ToString( ) );
			error.Append( "]." );
			return error.ToString( );
		}
		
		internal bool IsWeekNumberValid( int week, int year )
		{
			// Only the upper bound is checked.
			int lastWeekNumberInYear = this.LastWeekNumberInYear( year );

			if ( week > lastWeekNumberInYear )
			{
				return false;
			}

			return true;
		}

		private ReminderDialog reminderDialog;

	} // end UltraCalendarInfo object
}
