/*
 * Defines the argument objects the month view passes with its events: each stores the control plus
 * the value the event is about, such as a weekday, scroll action, appointment, note or date. The
 * Before types derive from CancelEventArgs, so a handler can set Cancel, and the after-edit types
 * also carry the text from before the edit.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	#region DayOfWeekHeaderClickedEventArgs

	/// <summary>
	/// Carries the weekday of the clicked header, read back through DayOfWeek.
	/// </summary>
	public class DayOfWeekHeaderClickedEventArgs : System.EventArgs
	{
		private DayOfWeek dayOfWeek;
		private UltraMonthViewSingle control;

		public DayOfWeekHeaderClickedEventArgs(UltraMonthViewSingle control, DayOfWeek dayOfWeek )
		{
			this.dayOfWeek = dayOfWeek;
			this.control = control;
		}

		public DayOfWeek DayOfWeek
		{
			get
			{
				return this.dayOfWeek;
			}
		}
	}
	#endregion DayOfWeekHeaderClickedEventArgs

	#region BeforeScrollEventArgs

	/// <summary>
	/// Cancel comes from CancelEventArgs; ScrollAction tells which kind of scroll was requested,
	/// e.g. SmallIncrement or LargeDecrement.
	/// </summary>
	public class BeforeScrollEventArgs : System.ComponentModel.CancelEventArgs
	{
		private ScrollEventType scrollAction;
		private UltraMonthViewSingleBase control;

		public BeforeScrollEventArgs(UltraMonthViewSingleBase control, ScrollEventType scrollAction)
		{
			this.control = control;
			this.scrollAction = scrollAction;
		}

		public ScrollEventType ScrollAction
		{
			get
			{
				return this.scrollAction;
			}
		}
	}
	#endregion BeforeScrollEventArgs

	#region AfterScrollEventArgs

	/// <summary>
	/// Reports the scroll action after the fact; it has no Cancel because it derives from plain
	/// EventArgs.
	/// </summary>
	public class AfterScrollEventArgs : System.EventArgs
	{
		private ScrollEventType scrollAction;
		private UltraMonthViewSingleBase control;

		public AfterScrollEventArgs(UltraMonthViewSingleBase control, ScrollEventType scrollAction)
		{
			this.control = control;
			this.scrollAction = scrollAction;
		}

		public ScrollEventType ScrollAction
		{
			get
			{
				return this.scrollAction;
			}
		}
	}
	#endregion AfterScrollEventArgs

	#region BeforeAppointmentEditEventArgs

	public class BeforeAppointmentEditEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraMonthViewSingleBase control;
		private Appointment appointment;

		public BeforeAppointmentEditEventArgs(UltraMonthViewSingleBase control, Appointment appointment)
		{
			this.control = control;
			this.appointment = appointment;
		}

		public Appointment Appointment
		{
			get
			{
				return this.appointment;
			}
		}
	}
	#endregion BeforeAppointmentEditEventArgs

	#region AfterAppointmentEditEventArgs

	public class AfterAppointmentEditEventArgs : System.EventArgs
	{
		private UltraMonthViewSingleBase control;
		private Appointment appointment;
		/// <summary>
		/// The empty-string default is overwritten by the constructor, so a null passed in stays
		/// null.
		/// </summary>
		private string oldValue = "";
		
		public AfterAppointmentEditEventArgs(UltraMonthViewSingleBase control, Appointment appointment, string oldValue)
		{
			this.control = control;
			this.appointment = appointment;
			this.oldValue = oldValue;
		}

		public Appointment Appointment
		{
			get
			{
				return this.appointment;
			}
		}

		/// <summary>
		/// Text as it was before the edit, exactly as given to the constructor.
		/// </summary>
		public string OldValue { get { return this.oldValue; } }
	}
	#endregion AfterAppointmentEditEventArgs

	#region BeforeNoteEditEventArgs

	public class BeforeNoteEditEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraMonthViewSingleBase control;
		private Note note;

		public BeforeNoteEditEventArgs(UltraMonthViewSingleBase control, Note note)
		{
			this.control = control;
			this.note = note;
		}

		public Note Note
		{
			get
			{
				return this.note;
			}
		}
	}
	#endregion BeforeNoteEditEventArgs

	#region AfterNoteEditEventArgs

	public class AfterNoteEditEventArgs : System.EventArgs
	{
		private UltraMonthViewSingleBase control;
		private Note note;
		/// <summary>
		/// As with appointments, the constructor replaces this default, including with null.
		/// </summary>
		private string oldValue = "";

		public AfterNoteEditEventArgs(UltraMonthViewSingleBase control, Note note, string oldValue)
		{
			this.control = control;
			this.note = note;
			this.oldValue = oldValue;
		}

		public Note Note
		{
			get
			{
				return this.note;
			}
		}

		public string OldValue { get {return this.oldValue;} }
	}
	#endregion AfterNoteEditEventArgs

	#region MoreActivityIndicatorClickedEventArgs

	public class MoreActivityIndicatorClickedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Only the date is stored; no Day object is kept on the args.
		/// </summary>
		private System.DateTime date;

		private UltraMonthViewSingleBase control;

		public MoreActivityIndicatorClickedEventArgs(UltraMonthViewSingleBase control, System.DateTime date)
		{
			this.control = control;
			this.date = date;
		}

		public Day Day
		{
			get
			{
				// Looks the date up through the control's CalendarInfo on every read, passing true
				// as GetDay's second argument, so repeated reads repeat the lookup.
				return control.CalendarInfo.GetDay( this.date, true );
			}
		}
	}
	#endregion MoreActivityIndicatorClickedEventArgs
	
	#region BeforeActivitiesDeletedEventArgs

	public class BeforeActivitiesDeletedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraMonthViewSingleBase control;
		/// <summary>
		/// Starts true; a handler may change it, and the value stays on the args for the code that
		/// raised the event.
		/// </summary>
		private bool displayPromptMsg = true;

		public BeforeActivitiesDeletedEventArgs(UltraMonthViewSingleBase control)
		{
			this.control = control;
		}
		
		public bool DisplayPromptMsg
		{
			get
			{
				return this.displayPromptMsg;
			}
			set
			{
				this.displayPromptMsg = value;
			}
		}
	}
	#endregion BeforeActivitiesDeletedEventArgs
}
