#region Using directives
using System;
using System.ComponentModel;
#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Event arguments for the Day's ActiveDayChanged event
	/// </summary>
    public class AfterActiveDayChangedEventArgs : System.EventArgs
	{
		#region private variables
        /// <summary>
        /// Holds the day passed in by the caller; it may be null, since the constructor doesn't
        /// check it.
        /// </summary>
        private Day newDay;	
		#endregion
		
		#region Constructor
		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		/// <param name="newDay">A reference to the new ActiveDay.</param>
		public AfterActiveDayChangedEventArgs(Day newDay)
		{
			// Stored as given, with no null check.
			this.newDay = newDay;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets a reference to the new active day.
		/// </summary>
		public Day Day
		{
			get 
			{
				return this.newDay;
			}
		}
		#endregion
	} 

	/// <summary>
	/// Event arguments for the Day's BeforeActiveDayChanged event
	/// </summary>
	public class BeforeActiveDayChangedEventArgs : System.ComponentModel.CancelEventArgs
	{
		#region private variables
        /// <summary>
        /// The day that becomes active only if no handler sets Cancel.
        /// </summary>
        private Day newDay;	
		#endregion
		
		#region Constructor
		/// <summary>
		/// Parameterized Constructor
		/// </summary>
        /// <param name="newDay">A reference to the new ActiveDay.</param>
		public BeforeActiveDayChangedEventArgs(Day newDay)
		{
            // A null day is accepted, so handlers should check Day before using it.
            this.newDay = newDay;
		}
		#endregion

        #region Public Properties
		/// <summary>
		/// Gets a reference to the day that will be active after the
		/// ActiveDay change is completed.
		/// </summary>
		public Day Day
		{
			get 
			{
                return this.newDay;
			}
		}
		#endregion
	}

	/// <summary>
	/// Base class of event arguments for all appointment events
	/// </summary>
	public class AppointmentEventArgs : EventArgs
	{
		#region private variables
		/// <summary>
		/// Set once in the constructor and exposed read-only, so handlers can't replace the
		/// appointment.
		/// </summary>
		private Appointment appointment = null;		
		#endregion

		#region Constructors
        
        /// <param name="appointment">A reference to the OccurrenceAppointment passed to the event.</param>
		public AppointmentEventArgs(Appointment appointment)
		{
            // Unlike DisplayAppointmentDialogEventArgs, this base constructor accepts a null
            // appointment.
            this.appointment = appointment;
        }
		
        #endregion
		
        #region Public Properties

		/// <summary>
		/// Provides access to the OccurrenceAppointment that the dialog is being displayed for.
		/// </summary>
		public Appointment Appointment
		{
			get 
			{
				return this.appointment;				
			}
		}

		#endregion
	}
	
	/// <summary>
	/// Base class of event arguments for all appointment events
	/// </summary>
	public class CancelableAppointmentEventArgs : CancelEventArgs
	{
		#region private variables
		/// <summary>
		/// Read-only after construction; Cancel from CancelEventArgs is the only state a handler
		/// can change.
		/// </summary>
		private Appointment appointment = null;		
		#endregion

		#region Constructors
        
        /// <param name="appointment">A reference to the OccurrenceAppointment passed to the event.</param>
		public CancelableAppointmentEventArgs(Appointment appointment)
		{
			// No null check here; derived classes that need an appointment check it themselves.
			this.appointment = appointment;
		}
		
        #endregion
		
        #region Public Properties

		/// <summary>
		/// Provides access to the OccurrenceAppointment that the dialog is being displayed for.
		/// </summary>
		public Appointment Appointment
		{
			get 
			{
				return this.appointment;				
			}
		}

		#endregion
	}

	/// <summary>
	/// EventArgs class for the BeforeSelectedNotes event.
	/// </summary>
	public class BeforeSelectedNotesEventArgs : CancelEventArgs
	{
		#region private variables
        /// <summary>
        /// The proposed selection; setting Cancel leaves the current selection in place.
        /// </summary>
        private SelectedNotesCollection newSelectedNotes;
		#endregion
		
		#region Constructor
		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		/// <param name="newSelectedNotes">A reference to the new SelectedNotesCollection.</param>
		public BeforeSelectedNotesEventArgs(SelectedNotesCollection newSelectedNotes)
		{
            this.newSelectedNotes = newSelectedNotes;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets a reference to the SelectedNotesCollection that will be set after the
		/// change is completed.
		/// </summary>
		public SelectedNotesCollection NewSelectedNotes
		{
			get 
			{
                return this.newSelectedNotes;
			}
		}
		#endregion
	}

	/// <summary>
	/// EventArgs class for the BeforeSelectedHolidays event.
	/// </summary>
	public class BeforeSelectedHolidaysEventArgs : CancelEventArgs
	{
		#region private variables
        /// <summary>
        /// The proposed holiday selection, kept unchanged so handlers see exactly what would be
        /// applied.
        /// </summary>
        private SelectedHolidaysCollection newSelectedHolidays;	
		#endregion
		
		#region Constructor
		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		/// <param name="newSelectedHolidays">A reference to the new SelectedHolidaysCollection</param>
		public BeforeSelectedHolidaysEventArgs(SelectedHolidaysCollection newSelectedHolidays)
		{
            this.newSelectedHolidays = newSelectedHolidays;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets a reference to the SelectedHolidaysCollection that will be set after the
		/// change is completed.
		/// </summary>
		public SelectedHolidaysCollection NewSelectedHolidays
		{
			get 
			{
                return this.newSelectedHolidays;
			}
		}
		#endregion
	} 

	/// <summary>
	/// EventArgs class for the BeforeSelectedAppointments event.
	/// </summary>
	public class BeforeSelectedAppointmentsEventArgs : CancelEventArgs
	{
		#region private variables
        /// <summary>
        /// The proposed appointment selection, checked by handlers before it is committed.
        /// </summary>
        private SelectedAppointmentsCollection newSelectedAppointments;	
		#endregion
		
		#region Constructor
		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		/// <param name="newSelectedAppointments">A reference to the new SelectedAppointmentsCollection</param>
        public BeforeSelectedAppointmentsEventArgs(SelectedAppointmentsCollection newSelectedAppointments)
		{
            this.newSelectedAppointments = newSelectedAppointments;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets a reference to the SelectedAppointmentsCollection that will be set after the
		/// change is completed.
		/// </summary>
		public SelectedAppointmentsCollection NewSelectedAppointments
		{
			get 
			{
                return this.newSelectedAppointments;
			}
		}
		#endregion
	}

	#region CancelableNoteEventArgs
	/// <summary>
	/// Base class of event arguments for all note events
	/// </summary>
	public class CancelableNoteEventArgs : System.ComponentModel.CancelEventArgs
	{
		#region private variables
		/// <summary>
		/// A null note is accepted and passed straight through to handlers.
		/// </summary>
		private Note note = null;		
		#endregion

		#region Constructors
        
		/// <param name="note">A reference to the note passed to the event.</param>
		public CancelableNoteEventArgs(Note note)
		{
			this.note = note;
		}
		
        #endregion
		
        #region Public Properties

		/// <summary>
		/// Provides access to the Note passed to the event.
		/// </summary>
		public Note Note
		{
			get 
			{
				return this.note;
			}
		}

		#endregion
	}
    #endregion 

	#region CancelableHolidayEventArgs
	/// <summary>
	/// Base class of event arguments for all holiday events
	/// </summary>
	public class CancelableHolidayEventArgs : System.ComponentModel.CancelEventArgs
	{
		#region private variables
		/// <summary>
		/// A null holiday is accepted and passed straight through to handlers.
		/// </summary>
		private Holiday holiday = null;		
		#endregion

		#region Constructors
        
		/// <param name="holiday">A reference to the holiday passed to the event.</param>
		public CancelableHolidayEventArgs(Holiday holiday)
		{
			this.holiday = holiday;
		}
		
        #endregion
		
        #region Public Properties

		/// <summary>
		/// Provides access to the Holiday passed to the event.
		/// </summary>
		public Holiday Holiday
		{
			get 
			{
                return this.holiday;
			}
		}

		#endregion
	}
    #endregion 
    
    /// <summary>
	/// Event arguments for note events
	/// </summary>
	public class NoteEventArgs : EventArgs
	{
		#region private variables
		/// <summary>
		/// Read-only; this after-event class has no Cancel, unlike CancelableNoteEventArgs.
		/// </summary>
		private Note note = null;		
		#endregion

		#region Constructors
        
		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		/// <param name="note">A reference to the note passed to the event.</param>
		public NoteEventArgs(Note note)
		{
			this.note = note;
		}
		
        #endregion
		
        #region Public Properties

		/// <summary>
		/// Provides access to the note that the event was fired for.
		/// </summary>
		public Note Note
		{
			get 
			{
                return this.note;				
			}
		}
		#endregion
	} 

	/// <summary>
	/// Event arguments for holiday events
	/// </summary>
	public class HolidayEventArgs : EventArgs
	{
		#region private variables
		/// <summary>
		/// Read-only; this after-event class has no Cancel, unlike CancelableHolidayEventArgs.
		/// </summary>
		private Holiday holiday = null;		
		#endregion

		#region Constructors
        
		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		/// <param name="holiday">A reference to the holiday passed to the event.</param>
		public HolidayEventArgs(Holiday holiday)
		{
			this.holiday = holiday;
		}
		
        #endregion
		
        #region Public Properties

		/// <summary>
		/// Provides access to the holiday that the event was fired for.
		/// </summary>
		public Holiday Holiday
		{
			get 
			{
                return this.holiday;				
			}
		}
		#endregion
	} 

	/// <summary>
	/// EventArgs class for the BeforeSelectedDateRangesChange event.
	/// </summary>
	public class BeforeSelectedDateRangeChangeEventArgs : CancelEventArgs
	{
		#region private variables
        private SelectedDateRanges newSelectedDateRanges;
		/// <summary>
		/// Fixed at construction; a handler can read it but can't change it.
		/// </summary>
		private bool wasMaxSelectedDaysExceeded;
		/// <summary>
		/// The only writable field besides Cancel, so a handler can turn off the limit message.
		/// </summary>
		private bool displayMaxSelectedDaysErrorMsg;
		#endregion
		
		#region Constructor
		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		/// <param name="newSelectedDateRanges">A reference to the new SelectedDateRangesCollection.</param>
        /// <param name="wasMaxSelectedDaysExceeded">Was the select activated because the max selected days 
		/// rule was exceeded.</param>
		/// <param name="displayMaxSelectedDaysErrorMsg">Whether an error message will display if the max
		/// selected days limit has been exceeded.</param>
		public BeforeSelectedDateRangeChangeEventArgs(SelectedDateRanges newSelectedDateRanges,
			                                    bool wasMaxSelectedDaysExceeded,
												bool displayMaxSelectedDaysErrorMsg)
		{
            this.newSelectedDateRanges      = newSelectedDateRanges;
            this.wasMaxSelectedDaysExceeded = wasMaxSelectedDaysExceeded;
			this.displayMaxSelectedDaysErrorMsg = displayMaxSelectedDaysErrorMsg;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets a reference to the SelectedDateRangesCollection that will be set after the
		/// change is completed.
		/// </summary>
		public SelectedDateRanges NewSelectedDateRanges
		{
			get 
			{
                return this.newSelectedDateRanges;
			}
		}

        /// <summary>
        /// Returns Was the select activated because the max selected days 
		/// rule was exceeded.
        /// </summary>
		public bool WasMaxSelectedDaysExceeded
		{
			get 
			{
                return this.wasMaxSelectedDaysExceeded;
			}
		}

		/// <summary>
		/// Gets/Sets a whether an error message will display if the max 
		/// selected days limit has been exceeded.
		/// </summary>
		public bool DisplayMaxSelectedDaysErrorMsg
		{
			get 
			{
				return this.displayMaxSelectedDaysErrorMsg;
			}

			// Lets a handler turn off the max-selected-days message without cancelling the change.
			set
			{
				this.displayMaxSelectedDaysErrorMsg = value;
			}
		}
		#endregion
	}

	#region DisplayAppointmentDialogEventArgs
	/// <summary>
	/// Event Arguments for displaying the appointment dialog.
	/// </summary>
	public class DisplayAppointmentDialogEventArgs : CancelableAppointmentEventArgs
	{
		#region private variables 
		private bool isExistingAppointment;
		
		#endregion
		#region Constructors
		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		/// <param name="appointment">A reference to the OccurrenceAppointment passed to the event.</param>
		/// <param name="isExistingAppointment">Indicates if the OccurrenceAppointment is an existing appointment.</param>
		public DisplayAppointmentDialogEventArgs( Appointment appointment, bool isExistingAppointment ) : base ( appointment )
		{
			// The base constructor has already stored the argument, so the check runs after the
			// assignment but still rejects null before the object is used.
			if ( appointment == null )
				throw new ArgumentNullException( );

			// Only this flag is kept here; the appointment itself lives in the base class.
			this.isExistingAppointment = isExistingAppointment;			
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// Indicates if the OccurrenceAppointment is an existing appointment.
		/// </summary>
		public bool IsExistingAppointment
		{
			get
			{
				return this.isExistingAppointment;				
			}
		}
		#endregion
	} 
	#endregion

	#region ValidateAppointmentEventArgs
	/// <summary>
	/// Event Arguments for the ValidateAppointment event.
	/// </summary>
	public class ValidateAppointmentEventArgs : System.EventArgs
	{
		#region private variables 
		/// <summary>
		/// Starts as the caller's value, and a handler can change it to keep the dialog open.
		/// </summary>
		private bool closeDialog;
		private Appointment appointment;
		/// <summary>
		/// May be null; unlike the edited appointment, it isn't checked.
		/// </summary>
		private Appointment originalAppointment;
		/// <summary>
		/// Defaults to true, so changes are saved unless a handler sets it to false.
		/// </summary>
		private bool saveChanges = true;
		
		#endregion
		#region Constructors
		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		/// <param name="appointment">A reference to the OccurrenceAppointment passed to the event.</param>
		/// <param name="closeDialog">Indicates if the dialog should be closed after checking if the appointment is valid.</param>
		/// <param name="originalAppointment">A reference to the duplicated appointment before any edits were made to the dialog.</param>
		public ValidateAppointmentEventArgs(Appointment appointment,Appointment originalAppointment, bool closeDialog)
		{
			// Only the edited appointment is required; originalAppointment may be null.
			if ( appointment == null )
				throw new ArgumentNullException( );

			this.closeDialog = closeDialog;
			this.appointment = appointment;
			this.originalAppointment = originalAppointment;
		
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets/sets if the result of this validation cycle - if well return true indicating the changes
		/// should be saved, otherwise removing any changes made to the OccurrenceAppointment.
		/// </summary>
		public bool SaveChanges
		{
			get
			{
				return saveChanges;				
			}
			set
			{				
				this.saveChanges = value;
			}
		}

		/// <summary>
		/// Gets/sets if the AppointmentEditControl should be closed after the appointment is checked for validation.
		/// </summary>
		public bool CloseDialog
		{
			get
			{
				return closeDialog;				
			}
			set
			{				
				this.closeDialog = value;
			}
		}

		/// <summary>
		/// Gets a reference to the duplicated appointment before any edits were made to the dialog.
		/// </summary>
		public Appointment OriginalAppointment
		{
			get
			{
				return originalAppointment;
			}
		}

		/// <summary>
		/// Gets a reference to the duplicated appointment that may of had changes made.
		/// </summary>
		public Appointment Appointment
		{
			get
			{				
				return this.appointment;
			}
		}		
		#endregion
	}	
	#endregion		
}
