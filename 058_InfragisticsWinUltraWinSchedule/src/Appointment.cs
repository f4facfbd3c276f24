using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.ComponentModel;
using System.ComponentModel.Design;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinSchedule.Serialization;

using System.Resources;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Represents a scheduled appointment within an UltraCalendarInfo.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(Appointment.AppointmentTypeConverter))]
	public class Appointment : SubObjectBase, ISerializable, ISelectableItem, IDeserializationCallback
	{
		#region Member variables

		// Reference to the UltraCalendarInfo object to which this Appointment belongs.
		private UltraCalendarInfo owningCalendarInfo = null;

		// AppearanceHolder object for this Appointment.
		private AppearanceHolder appearanceHolder;

		// DateTime which indicates when this Appointment begins.
		private DateTime startDateTime;

		// DateTime which indicates when this Appointment ends.
		private DateTime endDateTime;

		// Reminder object that defines if and how a Reminder is displayed for this Appointment.
		private Reminder reminder = null;

		// Default bar color.
		internal static Color barColorDefault = Color.Blue;

		// Day starting at midnight on the day of StartDateTime.
		private Day day;

		// Default of AllDayEvent.
		private const bool allDayEventDefault = false;

		// Indicates if this appointment lasts all day.
		private bool allDayEvent;

		// Default text of Subject property.
		private static string DefaultSubject { get { return SR.GetString("DefaultAppointmentSubject"); } }

		// Text displayed in the Appointment.
		private string subject;

		// Default of Location property.
		private const string locationDefault = "";

		// Text which indicates the location of this Appointment.
		private string location;

		// Used to draw the colored bar at the top of the Appointment.	
		private Color barColor = barColorDefault;

		// Default of Description property.
		private const string descriptionDefault = "";

		// Text which describes this Appointment.
		private string description = "";

		// Default of Locked property.
		private const bool lockedDefault = false;

		// Indicates whether this Appointment is locked.
		private bool locked;

		// Default of Visible property.
		private const bool visibleDefault = true;

		// Indicates whether this Appointment is visible.
		private bool visible = true;

		// Reference to the action which can be triggered for this Appointment.
		private AppointmentAction action;


		// Elapsed event handler.
		private TimeElapsedEventHandler timeElapsedEventHandler;

		// Indicates whether the timer is attached.
		private bool timerAttached;

		// Dialog which displays information about an Appointment.
		internal AppointmentDialog apptDialog;

		// Indicates if this appointment is currently being reparented.
		private bool isBeingReparented;

		// Dialog which displays information about the reminder associated with
		// an Appointment.
		internal ReminderDialog reminderDialog;

		/// <summary>
		/// Image that is displayed in standard calendar views for every appointment.
		/// </summary>
		public Image calendarTypeImage;
		/// <summary>
		/// Image that is displayed in standard calendar views for appointments occurring more than once.
		/// </summary>
		public Image calendarRecurringImage;
		/// <summary>
		/// Image that is displayed in standard calendar views for appointments that have a reminder.
		/// </summary>
		public Image calendarAlarmImage;
		/// <summary>
		/// Image that is displayed in standard calendar views for appointment where description is not null.
		/// </summary>
		public Image calendarDetailsImage;
		/// <summary>
		/// Image that is displayed in standard calendar views for private appointments.
		/// </summary>
		public Image calendarPrivateImage;

		/// <summary>
		/// Positioning and styling of tooltips (use UltraActivityIndicatorManager type)
		/// </summary>
		public object activityPopUpManager;

		/// <summary>
		/// Calendar month summary view, appointment description override
		/// </summary>
		public string calendarDescription;

		/// <summary>
		/// Calendar month summary view, appointment location override
		/// </summary>
		public string calendarLocation;

		/// <summary>
		/// Hashed appointment bar in week views
		/// </summary>
		public bool useHashedBar;

		/// <summary>
		/// Appointment is visible in either day view mode
		/// </summary>
		public bool visibleOnDayViewsOnly;

		/// <summary>
		/// Calendar month summary view, appointment override color; use in AppointmentMouseUpCalendarMonth event
		/// </summary>
		public Color calendarMonthOverrideColor = Color.Empty;

		/// <summary>
		/// Calendar time override; use in AppointmentMouseUpCalendarMonth event
		/// </summary>
		public string timeOverrideText = string.Empty;


		/// <summary>
		/// Calendar appointment click event; notifies MouseUp outside of calendar bounds
		/// </summary>
		public MouseEventHandler MouseUp;

		/// <summary>
		/// Selects this Appointment and its Day, and makes the Day the active day.
		/// </summary>
		public void Select()
		{
			if ( this.CalendarInfo == null )
				return;

			// The keys are read at call time, so a programmatic call behaves like a click under
			// the current keyboard state. With neither Shift nor Ctrl held, existing selections
			// are cleared first; otherwise this adds to them.
			bool bShiftDown = (Control.ModifierKeys & Keys.Shift)	 == Keys.Shift;
			bool bCtrlDown  = (Control.ModifierKeys & Keys.Control)	 == Keys.Control;

			if (!bShiftDown && !bCtrlDown)
			{
				this.CalendarInfo.SelectedAppointments.Clear();
				this.CalendarInfo.SelectedDateRanges.Clear();
			}

			this.Selected = true;

			this.Day.Selected = true;

			// Only reached with an owner, so Day is fetched from that calendar.
			this.CalendarInfo.ActiveDay = this.Day;
		}

		/// <summary>
		/// Used to notify of MouseUp outside of calendar bounds.
		/// </summary>
		internal void OnMouseUp(object sender, MouseEventArgs e)
		{	
			if ( this.MouseUp != null )
				this.MouseUp( sender, e );

		}//end OnMouseUp


		// original index in calendar e.Appointments collection 'prior to sorting'; used when saving
		// database of appointments so can sort on save and restore the appointments to original order 
		// on open
		private int originalIndex;

		#endregion


		#region Constructor and Init related methods

		/// <summary>
		/// Constructs an Appointment
		/// </summary>
		/// <param name="startDateTime">The time at which the Appointment starts.</param>
		/// <param name="endDateTime">The time at which the Appointment ends.</param>
		public Appointment(DateTime startDateTime, DateTime endDateTime) 
		{
			if (endDateTime < startDateTime)
                throw new ArgumentException(SR.GetString("LE_ArgumentException_0"));

			// The finalizer exists only to detach the timer, so it is suppressed from construction
			// on and re-registered only while a timer is attached (see CheckTimer and
			// DetachTimer). Without this call every appointment would sit in the finalization
			// queue for nothing.
			GC.SuppressFinalize(this);

			// Reset runs before the fields are assigned. The caller's times then overwrite the
			// 9:00 defaults directly, without going through RemoveSeconds, raising a notification
			// or checking the timer.
			Reset();
			this.startDateTime = startDateTime;
			this.endDateTime   = endDateTime;
		}

		/// <summary>
		/// Constructs an Appointment where the owning UltraCalendarInfo, start time, end time, and subject are specified.
		/// </summary>
		/// <param name="owningCalendarInfo">The UltraCalendarInfo object to which this Appointment will belong.</param>
		/// <param name="startDateTime">The time at which the Appointment starts.</param>
		/// <param name="endDateTime">The time at which the Appointment ends.</param>
		/// <param name="subject">The text displayed in the Appointment.</param>
		internal Appointment(UltraCalendarInfo owningCalendarInfo, DateTime startDateTime, DateTime endDateTime, string subject) 
		{
			GC.SuppressFinalize(this);

			Reset();
			this.owningCalendarInfo = owningCalendarInfo;
			this.startDateTime      = startDateTime;
			// Unlike the public constructor, this one does not throw on an inverted range; it
			// substitutes a 30 minute appointment. For example, start 10:00 and end 9:00 gives
			// 10:00 to 10:30.
			if (endDateTime < startDateTime)
				this.endDateTime = startDateTime.AddMinutes((double)30);
			else
				this.endDateTime   = endDateTime;
			this.subject            = subject;
		}
		#endregion

		#region Methods inherited from Component and IDisposable.
		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		public void Reset()
		{
			// Call reset on all *Holders.
			this.ResetAction();
			this.ResetAppearance();	

			// Order matters. ResetDay sets StartDateTime through the setter, which clears the
			// cached Day and pushes EndDateTime forward if needed. ResetStartDateTime then
			// normally finds the same value and does nothing. ResetEndDateTime must come after
			// both, because it is computed from the new start. On a new object both fields start
			// at DateTime.MinValue, so the start setter first moves the end to 9:00 today, and
			// ResetEndDateTime then makes it 9:30.
			this.ResetDay();
			this.ResetStartDateTime();
			this.ResetEndDateTime();
			this.ResetAllDayEvent();
			this.ResetBarColor();
			this.ResetSubject();
			this.ResetLocation();
			this.ResetLocked();
			this.ResetVisible();
			this.ResetDescription();
			this.ResetReminder();
		}

		#region ShouldSerialize

		/// <summary>
		/// Checks to see if any properties have been set other than their default.
		/// </summary>
		public bool ShouldSerialize() 
		{ 
			// Start and end are excluded here; GetObjectData writes them regardless of this
			// result.
			return 
				this.ShouldSerializeAction() ||
				this.ShouldSerializeAppearance()  ||
				this.ShouldSerializeAllDayEvent() ||
				this.ShouldSerializeBarColor() ||
				this.ShouldSerializeSubject() ||
				this.ShouldSerializeLocation() ||
				this.ShouldSerializeTag() ||
				this.ShouldSerializeReminder() ||
				this.ShouldSerializeLocked() ||
				this.ShouldSerializeVisible() ||
				this.ShouldSerializeDescription();
		}
		#endregion

		#endregion


		#region ISerializable Implementation and Deserialization of Appointments

		/// <summary>
		/// SerializationEntries during deserialization.
		/// </summary>
		protected Appointment(SerializationInfo info, StreamingContext context) 
		{
			// Reset first so any entry missing from the stream keeps its default. The entries
			// below are written straight to the fields in stream order, bypassing the setters. So
			// there is no start/end adjustment, no change notification and no timer check; unknown
			// names are ignored.
			this.Reset();

			SerializationInfoEnumerator siEnum = info.GetEnumerator();
			while(siEnum.MoveNext())
			{
				SerializationEntry entry = siEnum.Current;

				switch(entry.Name)
				{
					case "OriginalIndex": 
						this.originalIndex = (int)Utils.DeserializeProperty(entry, typeof(int),  this.OriginalIndex);
						break;
					case "Action":
						this.action = (AppointmentAction)Utils.DeserializeProperty( entry, typeof(AppointmentAction), this.action );
						break;
					case "Appearance":
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), this.appearanceHolder );
						break;
					case "AllDayEvent":
						this.allDayEvent = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.allDayEvent);
						break;
					case "BarColor":
						this.barColor = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.barColor);
						break;
					case "Subject":							
						this.subject = (string)Utils.DeserializeProperty(entry, typeof(string), this.subject);
						break;
					case "Location":
						this.location = (string)Utils.DeserializeProperty(entry, typeof(string), this.location);
						break;
					case "StartDateTime":
						this.startDateTime = (DateTime)Utils.DeserializeProperty(entry, typeof(DateTime), this.startDateTime);
						break;
					case "EndDateTime":
						this.endDateTime = (DateTime)Utils.DeserializeProperty(entry, typeof(DateTime), this.endDateTime);
						break;						
					case "Tag":
						this.DeserializeTag(entry);
						break;	
					case "Description":
						this.description = (string)Utils.DeserializeProperty(entry, typeof(string), this.description);
						break;
					case "Reminder":
						this.reminder = (Reminder)Utils.DeserializeProperty( entry, typeof(Reminder), this.reminder );							
						break;
				}
			}
		}


		#region GetObjectData & Serialize Methods
		/// <summary>
		/// Callers must hold SerializationFormatter permission to serialize an appointment.
		/// </summary>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{	
			// A simple assembly name is written, matching the Simple assembly format and the
			// custom Binder used when loading, so a stream can be read back by a different build
			// of the assembly.
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			if (this.ShouldSerializeAction())
				Utils.SerializeProperty(info, "Action", this.action );
			if (this.ShouldSerializeAppearance())
				Utils.SerializeProperty(info, "Appearance", this.appearanceHolder);		

			if (this.ShouldSerializeAllDayEvent())
				Utils.SerializeProperty(info, "AllDayEvent", this.allDayEvent);				
			if (this.ShouldSerializeBarColor())
				Utils.SerializeProperty(info, "BarColor", this.barColor);
			if (this.ShouldSerializeSubject())
				Utils.SerializeProperty(info, "Subject", this.subject);
			if (this.ShouldSerializeLocation())
				Utils.SerializeProperty(info, "Location",this.location);
			this.SerializeTag(info);
			if (this.ShouldSerializeDescription())
				Utils.SerializeProperty(info, "Description",this.description);
			// Start and end have no ShouldSerialize methods, since their defaults depend on
			// today's date, so they are always written. OriginalIndex below is always written as
			// well.
			Utils.SerializeProperty(info, "StartDateTime", this.startDateTime);
			Utils.SerializeProperty(info, "EndDateTime", this.endDateTime);			
			if (this.ShouldSerializeReminder() )
				Utils.SerializeProperty(info, "Reminder", this.reminder );

			Utils.SerializeProperty(info, "OriginalIndex",OriginalIndex);
		}
		#endregion



		#endregion

		#region Many Properties

		/// <summary>
		/// Initializes the UltraCalendarInfo property and performs the necessary ancillary initializations.
		/// Does not reparent.
		/// </summary>
		/// <param name="calendarInfo">The Appointment's owning UltraCalendarInfo object.</param>
		internal void InitCalendarInfo(UltraCalendarInfo calendarInfo) 
		{
			this.owningCalendarInfo = calendarInfo;

			// If the Appointment's AppearancesCollection property hasn't been set to something else,
			// set it to the owning UltraCalendarInfo.Appearances.
			if (null != owningCalendarInfo && null != this.appearanceHolder)
			{
				// Links the appearance holder to the owner's Appearances so appearances resolve
				// against that collection.
				this.appearanceHolder.Collection = this.CalendarInfo.Appearances;
			}
						
			if ( this.action != null )
				this.action.InitCalendarInfo(this.owningCalendarInfo, this);

			if ( this.reminder != null)
				this.reminder.InitAppointment(this);

			// Attaches or detaches the timer according to the new owner and the action and
			// reminder states.
			this.CheckTimer();
		}
		/// <summary>
		/// Gets/sets the AppointmentAction which can be triggered for this Appointment.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible )]
		[LocalizedDescription("LD_Appointment_P_Action")]
		[LocalizedCategory("LC_Behavior")]
		public AppointmentAction Action 
		{
			get 
			{
				if ( this.action == null )
				{
					// The getter creates an action on first read, after which
					// ShouldSerializeAction returns true. Test HasAction to avoid creating one.
					this.action = new AppointmentAction(this.owningCalendarInfo, this);
					this.action.SubObjectPropChanged += base.SubObjectPropChangeHandler;
				}

				return this.action;
			}
			set
			{
				if ( value != this.action  )
				{
					if ( this.action != null)					
						this.action.SubObjectPropChanged -= base.SubObjectPropChangeHandler;

					// Clone IF already owned.
					if ( value != null )
					{
						// An action already owned by another calendar or appointment is cloned, so
						// a single AppointmentAction is never shared between two appointments.
						if ( ( value.CalendarInfo != null && value.CalendarInfo != this.CalendarInfo ) || ( value.Appointment != null && value.Appointment != this ) )
							this.action = value.Clone( );
						else
							this.action = value;
					}
					else
					{
						this.action = value;
					}
				
					if ( this.action != null )
					{
						this.action.SubObjectPropChanged += base.SubObjectPropChangeHandler;
						this.action.InitCalendarInfo(this.CalendarInfo, this);
					}

					this.CheckTimer();
					base.NotifyPropChange(PropertyIds.Action);
				}
			}
		}	
		
		/// <summary>
		/// Indicates whether an Action exists for this Appointment.
		/// </summary>		
		protected bool ShouldSerializeAction( )
		{
			return this.action != null;
		}

		/// <summary>
		/// Resets the Action, if one exists.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAction()
		{
			if ( this.action != null )
			{
				this.action.Reset( );
				base.NotifyPropChange(PropertyIds.Action);
			}
		}

		/// <summary>
		/// Gets/sets the AppearanceHolder object providing the appearance settings for this Appointment.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible )]
		public
			AppearanceBase Appearance 
		{
			get 
			{
				if (null == this.appearanceHolder)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
				}
				if (null != this.CalendarInfo)
				{
					this.appearanceHolder.Collection = this.CalendarInfo.Appearances;
				}
				return this.appearanceHolder.Appearance;
			}
			set
			{
				// Also runs when the holder has no appearance yet, even if the value compares
				// equal.
				if (this.appearanceHolder == null ||
					!this.appearanceHolder.HasAppearance ||
					value != this.appearanceHolder.Appearance)
				{
					if (null == this.appearanceHolder)
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
					}
					if (null != this.CalendarInfo)
					{
						this.appearanceHolder.Collection = this.CalendarInfo.Appearances;
					}
					this.appearanceHolder.Appearance = value;
					base.NotifyPropChange(PropertyIds.Appearance);
				}
			}
		}
		/// <summary>
		/// Indicates whether this Appointment has specified any appearance attributes.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasAppearance
		{
			get { return (null != this.appearanceHolder) && this.appearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Indicates whether the AppearanceHolder should be serialized.
		/// </summary>
		/// <returns>True if setting should be serialized.</returns>
		protected bool ShouldSerializeAppearance()
		{
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}
		/// <summary>
		/// Resets the AppearanceHolder if an appearance has been specified.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			if (this.HasAppearance)
			{
				this.appearanceHolder.Reset();
				base.NotifyPropChange(PropertyIds.Appearance);
			}
		}

		/// <summary>
		/// Gets/sets whether this Appointment lasts all day.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_Appointment_P_AllDayEvent")]
		[LocalizedCategory("LC_Behavior")]
		public bool AllDayEvent
		{
			get { return this.allDayEvent; }
			set
			{
				if (value != this.allDayEvent)
				{
					this.allDayEvent = value;
					base.NotifyPropChange(PropertyIds.AllDayEvent);
				}
			}
		}
		/// <summary>
		/// Indicates whether the AllDayEvent property should be serialized.
		/// </summary>
		/// <returns>True on allDayEvent.</returns>
		protected bool ShouldSerializeAllDayEvent()
		{
			return this.allDayEvent;
		}
		/// <summary>
		/// Resets the AllDayEvent property to its default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllDayEvent()
		{
			this.AllDayEvent = allDayEventDefault;
		}
		/// <summary>
		/// Gets/sets the color of the colored bar at the top of an Appointment.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_Appointment_P_BarColor")]
		[LocalizedCategory("LC_Appearance")]
		public Color BarColor
		{
			get { 
				return this.barColor;
			}
			set
			{
				if (value != this.barColor)
				{
					this.barColor = value;
					base.NotifyPropChange(PropertyIds.BarColor);
				}
			}
		}
		/// <summary>
		/// Used for drawing.  Returns the stored color of the appointment bar.
		/// </summary>
    	internal Color AppointmentColor
		{
			get
			{
				return this.barColor;
			}
		}
		/// <summary>
		/// Indicates whether the BarColor property should be serialized.
		/// </summary>
		/// <returns>True if barColor is not barColorDefault.</returns>
		protected bool ShouldSerializeBarColor()
		{
			return (this.barColor != barColorDefault);
		}
		/// <summary>
		/// Resets the BarColor property to its default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBarColor()
		{
			this.BarColor = barColorDefault;
		}
		/// <summary>
		/// Gets/sets the time at which the Appointment ends. If it is earlier than the StartDateTime,
		/// StartDateTime will be set to the same value.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_Appointment_P_EndDateTime")]
		[LocalizedCategory("LC_Appearance")]
		public DateTime EndDateTime
		{
			get { return this.endDateTime; }
			set
			{
				// Values are compared and stored after RemoveSeconds, so a value that differs only
				// in what RemoveSeconds drops changes nothing.
				DateTime value2 = UltraCalendarInfo.RemoveSeconds(value);

				if (value2 != this.endDateTime)
				{
					// If you try to set EndDateTime to a time earlier than StartDateTime, 
					// follow the lead of Outlook 2000 and set StartDateTime to the same value.
					if (value2 < this.startDateTime)
					{
						this.startDateTime = value2;
					}

					this.endDateTime = value2;
					base.NotifyPropChange(PropertyIds.EndDateTime);
				}
			}
		}
		/// <summary>
		/// Resets EndDateTime to 30 minutes after StartDateTime.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEndDateTime()
		{
			// For example, a start of 9:00 gives an end of 9:30.
			this.EndDateTime = UltraCalendarInfo.RemoveSeconds(this.startDateTime.AddMinutes((double)30));
		}

		/// <summary>
		/// Gets/sets the time at which the Appointment starts. If StartDateTime is later than 
		/// EndDateTime, EndDateTime will be set to the same value.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_Appointment_P_StartDateTime")]
		[LocalizedCategory("LC_Appearance")]
		public DateTime StartDateTime
		{
			get { 
				return this.startDateTime; 
			}
			set
			{
				DateTime value2 = UltraCalendarInfo.RemoveSeconds(value);

				if (value2 != this.startDateTime)
				{
					// A start later than the end pushes the end along with it, giving zero length.
					// The cached Day is cleared because it is derived from the start date, and the
					// timer is rechecked because the action fires at the start time.
					if (value2 > this.endDateTime)
						this.endDateTime = value2;
					this.startDateTime = value2;
					day = null;
					this.CheckTimer();
					base.NotifyPropChange(PropertyIds.StartDateTime);
				}
			}
		}

		/// <summary>
		/// Resets StartDateTime to 9:00 AM today.  If StartDateTime then lies after
		/// EndDateTime, EndDateTime is reset as well.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetStartDateTime()
		{
			// Compared and assigned directly rather than through the setter, so the end is reset
			// only if the new start lands after it.
			DateTime startTime = this.SetDefaultAppointmentTime(DateTime.Today);
			if (this.startDateTime != startTime)
			{
				this.startDateTime = startTime;
				this.CheckTimer();
				base.NotifyPropChange(PropertyIds.StartDateTime);
				if (this.startDateTime > this.endDateTime)
					ResetEndDateTime();
			}
		}
		/// <summary>
		/// Gets/sets the text which will be displayed in this Appointment.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_Appointment_P_Subject")]
		[LocalizedCategory("LC_Appearance")]
		public string Subject
		{
			get { return this.subject; }
			set
			{
				if (value != this.subject)
				{
					this.subject = value;
					base.NotifyPropChange(PropertyIds.Subject);
				}
			}
		}
		/// <summary>
		/// Indicates whether the Subject property should be serialized.
		/// </summary>
		/// <returns>True if subject is not DefaultSubject.</returns>
		protected bool ShouldSerializeSubject()
		{
			// The default text comes from resources, so whether Subject is written depends on the
			// resource string returned at save time.
			return (this.subject != DefaultSubject);
		}
		/// <summary>
		/// Resets the Subject property to its default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSubject()
		{
			Subject = DefaultSubject;
		}
		/// <summary>
		/// Gets/sets the location string of this Appointment.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_Appointment_P_Location")]
		[LocalizedCategory("LC_Appearance")]
		public string Location
		{
			get { return this.location; }
			set
			{
				if (value != this.location)
				{
					this.location = value;
					base.NotifyPropChange(PropertyIds.Location);
				}
			}
		}
		/// <summary>
		/// Indicates whether the Location property should be serialized.
		/// </summary>
		/// <returns>True if location is not locationDefault.</returns>
		protected bool ShouldSerializeLocation()
		{
			return (this.location != locationDefault);
		}
		/// <summary>
		/// Resets the Location property to its default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetLocation()
		{
			Location = locationDefault;
		}

		/// <summary>
		/// Gets/sets the Reminder object that defines how reminders for this Appointment are displayed.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_Appointment_P_Reminder")]
		[LocalizedCategory("LC_Behavior")]
		public Reminder Reminder 
		{
			get 
			{
				// The getter creates a reminder on first read. Use HasReminder to test without
				// creating one.
				if (this.reminder == null)
				{
					this.reminder = new Reminder(this);
					this.reminder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
				}
				return this.reminder;
			}
			set
			{
				// Also runs when both the current and new reminder are null, which still rechecks
				// the timer and raises a notification.
				if (this.reminder == null || value != this.reminder)
				{
					if (this.reminder != null)	
						this.reminder.SubObjectPropChanged -= base.SubObjectPropChangeHandler;

					// Clone IF already owned.
					if ( value != null && value.Owner != null && value.Owner != this )
						this.reminder = value.Clone( );
					else
						this.reminder = value;
				
					if ( value != null )
					{
						this.reminder.SubObjectPropChanged += base.SubObjectPropChangeHandler;
						this.reminder.InitAppointment(this);
					}

					this.CheckTimer();
					base.NotifyPropChange(PropertyIds.Reminder);
				}
				
			}
		}
		
		/// <summary>
		/// Indicates whether a Reminder exists and should be serialized.
		/// </summary>
		protected bool ShouldSerializeReminder( ) 
		{
			return ( this.reminder != null && this.reminder.ShouldSerialize( ) );
		}
		/// <summary>
		/// Resets the Reminder, if one exists.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetReminder()
		{
			if ( this.reminder != null )
			{
				this.reminder.Reset( );
				base.NotifyPropChange(PropertyIds.Reminder);
			}
		}

		/// <summary>
		/// Gets/sets the Day containing this Appointment.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public Day Day
		{
			get { 
				// Fetched lazily from the owner and cached until the start date changes. Without
				// an owner this is null.
				if (this.day == null)
				{
					if (this.CalendarInfo == null)
						return null; 
					else
					{
						this.day = this.CalendarInfo.GetDay(this.startDateTime, true); 
					}
				}

				return this.day; 
			}
			set
			{
				// Null is rejected because the day's date is needed to move the appointment.
				if (null == value)
					throw new System.ArgumentNullException(SR.GetString("LE_ArgumentNullException_21"), SR.GetString("LE_ArgumentNullException_9"));

				if (this.day != value ||
					(  this.day == null && startDateTime.Date != value.Date ) )
				{
					this.day = value;
					// Shifts the start and end by the whole-day difference, keeping the time of
					// day and duration. For example, Mon 14:00 to 15:00 with Day set to Wed
					// becomes Wed 14:00 to 15:00. OffsetStartTime clears the cached day when the
					// date changes, so the next get reads it again from CalendarInfo.
					this.OffsetStartTime(value.Date.Subtract(this.startDateTime.Date));
					base.NotifyPropChange(PropertyIds.Day);
				}
			}
		}
		/// <summary>
		/// Resets the day property/
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDay()
		{
			this.StartDateTime = this.SetDefaultAppointmentTime(DateTime.Today);
		}
		/// <summary>
		/// Gets/sets the UltraCalendarInfo which owns this Appointment.  Assigning a different
		/// UltraCalendarInfo reparents the Appointment.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public UltraCalendarInfo CalendarInfo
		{
			get { 
				return this.owningCalendarInfo; 
			}
			set
			{
				if ( value != this.owningCalendarInfo )
				{
					if (value == null)
						throw new System.ArgumentNullException(SR.GetString("LER_Exception_NullCalendarInfo"));

					// With no current owner, adding to the new calendar's Appointments does the
					// attaching, and success means Add returned non-null. Otherwise the current
					// owner performs the move. The change is notified only if one of these
					// succeeded.
					bool reparented = this.owningCalendarInfo == null
						? value.Appointments.Add(this) != null
						: CalendarInfo.ReparentAppointment(this, value);
					if ( reparented )
						base.NotifyPropChange(PropertyIds.CalendarInfo);
				}
			}
		}


		/// <summary>
		/// Indicates whether this Appointment is currently being reparented.
		/// </summary>
		internal bool IsBeingReparented
		{
			get { return this.isBeingReparented; }
			set { this.isBeingReparented = value; }
		}

		/// <summary>
		/// Assigns the appearances collection while this Appointment is being reparented.
		/// </summary>
		internal void SetAppearancesCollection(AppearancesCollection newVal)
		{
			// Only honored during reparenting, so the appearance collection cannot be swapped out
			// from under an appointment that stays with its owner.
			if ( !this.IsBeingReparented )
				return;

			if ( this.appearanceHolder == null )
				return;
			this.appearanceHolder.Collection = newVal;
		}


		/// <summary>
		/// Clears the owning UltraCalendarInfo while this Appointment is being reparented.
		/// </summary>
		internal void ClearCalendarInfo()
		{
			// Same guard: the owner reference can only be dropped as part of a reparent.
			if ( !this.IsBeingReparented )
				return;

			this.owningCalendarInfo = null;
		}

		#region SetDefaultAppointmentTime
		/// <summary>
		/// Sets the time of a DateTime to the default appointment time of 9 AM.
		/// </summary>
		private DateTime SetDefaultAppointmentTime(DateTime dateTime)
		{
			// Keeps only the date and sets 9:00:00. The result has an Unspecified Kind whatever
			// the input's Kind was.
			DateTime retVal = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 9, 0, 0);
			return retVal;
		}
		#endregion // Private method: SetDefaultAppointmentTime()
		

		/// <summary>
		/// Indicates whether this Appointment is selected.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsSelected
		{
			get
			{
				if (this.owningCalendarInfo == null)
					return false;
				
				return this.owningCalendarInfo.SelectedAppointments.Exists(this);
			}
		}

		/// <summary>
		/// Gets/sets the whether this Appointment is locked.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_Appointment_P_Locked")]
		[LocalizedCategory("LC_Behavior")]
		public bool Locked
		{
			get { return this.locked; }
			set
			{
				if (this.locked != value)
				{
					this.locked = value;
					base.NotifyPropChange(PropertyIds.Locked);
				}
			}
		}
		/// <summary>
		/// Indicates whether the Locked property should be serialized.
		/// </summary>
		/// <returns>True if locked.</returns>
		protected bool ShouldSerializeLocked()
		{
			return this.locked;
		}
		/// <summary>
		/// Resets the Locked property to its default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetLocked()
		{
			this.Locked = lockedDefault;
		}
		/// <summary>
		/// Gets/sets the whether this Appointment is visible.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_Appointment_P_Visible")]
		[LocalizedCategory("LC_Behavior")]
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (this.visible != value)
				{
					this.visible = value;

					base.NotifyPropChange(PropertyIds.Visible);
				}
			}
		}
		/// <summary>
		/// Indicates whether the Visible property should be serialized.
		/// </summary>
		/// <returns>True if not visible.</returns>
		protected bool ShouldSerializeVisible()
		{
			return (false == this.visible);
		}
		/// <summary>
		/// Resets the Visible property to its default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisible()
		{
			this.Visible = visibleDefault;
		}

		#endregion

		#region Other methods

		#region OnTimeElapsed
		/// <summary>
		/// Invokes any idle operations associated with this Appointment (ie, Action and/or Reminder).
		/// </summary>
		private void OnTimeElapsed(object sender, TimeElapsedEventArgs e)
		{
			// Ticks arriving mid-reparent are ignored, so no dialog or action runs while the owner
			// is being swapped.
			if ( this.IsBeingReparented )
				return;

			if (this.reminder != null)
			{
				if ( this.reminder.Enabled )
				{
					DateTime nextNotification = this.reminder.ReminderDate;
					
					// Before the reminder date, the handler just asks to be woken at that date. At
					// or after it, the dialog is shown, but only when there is an owner.
					if (e.SignalTime < nextNotification  )
						e.NextNotification = nextNotification;

					else if ( this.owningCalendarInfo != null )
						this.owningCalendarInfo.DisplayReminderDialog(this);
				}
			}
			if (this.action != null)
			{
				if ( this.action.Enabled)
				{
					// The action fires on the first tick after the start time. It is then disabled
					// so later ticks do not invoke it again.
					if ( e.SignalTime > this.startDateTime )
					{
						this.action.Invoke(  );
						this.action.Enabled = false;
					}
				}
			}
		}
		#endregion

		#region CheckTimer

		/// <summary>
		/// Attaches the timer to this Appointment if either Reminder or Action is enabled.
		/// </summary>
		internal void CheckTimer()
		{
			// Without an owner nothing can show a reminder, so any attached timer is released.
			if ( this.owningCalendarInfo == null )
			{
				this.DetachTimer();
				return;
			}

			bool actionEnabled   = this.IsActionEnabled;
			bool reminderEnabled = this.IsReminderEnabled;

			if ( actionEnabled || reminderEnabled )
			{
				DateTime nextNotification;
				// The timer has to wake for whichever comes first: the start time, when the action
				// fires, or the reminder date. For example, a start of 10:00 and a reminder date
				// of 9:45 gives 9:45.
				if ( actionEnabled && reminderEnabled )
					nextNotification = this.Min(this.startDateTime, this.reminder.ReminderDate);
				else if (actionEnabled)
					nextNotification = this.startDateTime;
				else
					nextNotification = this.reminder.ReminderDate;

				// While already attached, only the next notification time is moved; attaching
				// again would register the handler twice.
				if (this.timerAttached)
				{
					TimerServer.NextNotification = nextNotification;
				}
				else
				{
					this.timerAttached = true;
					TimerServer.Attach(nextNotification, this.TimeElapsedEventHandler);
					// Pairs with the SuppressFinalize calls in the constructors and DetachTimer:
					// the finalizer is registered exactly while timerAttached is true, so an
					// appointment dropped without Dispose still detaches its handler from the
					// TimerServer.
					GC.ReRegisterForFinalize(this);
				}
			}
			else
			{
				this.DetachTimer();
			}
		}
		#endregion
		
		#region Min
		// Returns the minimum of two DateTimes.
		private DateTime Min(DateTime d1, DateTime d2)
		{
			if (d1 < d2)
				return d1;
			else
				return d2;
		}
		#endregion

		#region TimeElapsedEventHandler
		private TimeElapsedEventHandler TimeElapsedEventHandler
		{
			get 
			{
				if (timeElapsedEventHandler == null)
					timeElapsedEventHandler = new TimeElapsedEventHandler(this.OnTimeElapsed);

				return timeElapsedEventHandler; 
			}			
		}
		#endregion

		#region IsReminderEnabled
		// Indicates whether the reminder object is not null and enabled.
		private bool IsReminderEnabled
		{
			get { return (this.reminder != null && this.reminder.Enabled == true); }
		}
		#endregion

		#region ActionEnabled
		// Indicates whether the action object is not null and enabled.
		private bool IsActionEnabled
		{
			get { return (this.action != null && this.action.Enabled == true); }
		}
		#endregion // ActionEnabled

		#region OnSubObjectPropChanged
		// Responds to appropriate property chagnes in the  children of this object.  Also needed for serialization to work correctly.
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Changes from the root appearance are reported as an Appearance change and go no
			// further.
			if ( this.HasAppearance &&  propChange.Source == this.appearanceHolder.RootAppearance )
			{
				this.NotifyPropChange(PropertyIds.Appearance, propChange);
				return;
			}
			

			if ( propChange.Source == this.action )
			{
				// Of the action's properties, only Enabled and Command affect scheduling. Every
				// change is still forwarded as an Action change so the owner sees it and
				// serialization stays current.
				if ( propChange.PropId is PropertyIds)
				{
					PropertyIds propId = (PropertyIds)propChange.PropId;
					if ( propId == PropertyIds.Enabled || propId == PropertyIds.Command )
						this.CheckTimer();
				}
				this.NotifyPropChange( PropertyIds.Action, propChange );
			}
			else if ( propChange.Source == this.reminder )
			{
				if ( propChange.PropId is PropertyIds )
				{
					// Only these reminder properties move the reminder date or its enabled state,
					// so only they need the timer rechecked.
					switch( (PropertyIds)propChange.PropId ) 
					{
						case PropertyIds.DisplayInterval:
						case PropertyIds.DisplayIntervalUnits:
						case PropertyIds.Enabled:
						case PropertyIds.SnoozeInterval:
						case PropertyIds.SnoozeIntervalUnits:
						case PropertyIds.Snoozed:
							this.CheckTimer();
							break;
					}
				}
				this.NotifyPropChange(PropertyIds.Reminder, propChange );
			}

		}
		#endregion // OnSubObjectPropChanged 

		#region WakeReminder
		/// <summary>
		/// When called, ensures that a snoozed reminder associated with this Appointment,
		/// if there is one, is woken and the timer is checked again.
		/// </summary>
		internal void WakeReminder()
		{
			// Clearing Snoozed changes the reminder's next date, so the timer is rechecked.
			if ( this.reminder != null && this.reminder.Snoozed )
			{
				this.reminder.Snoozed = false;
				this.CheckTimer();
			}
		}
		#endregion // WakeReminder

		#region OnDispose
		protected override void OnDispose()
		{
			// Detaches before the base dispose so a disposed appointment no longer receives ticks.
			this.DetachTimer();

			base.OnDispose();
		}
		#endregion // OnDispose

		#region Destructor
		~Appointment()
		{
			// Runs only while a timer is attached, because the finalizer is suppressed at every
			// other time.
			this.DetachTimer();
		}
		#endregion // Destructor
		
		#region Description
		/// <summary>
		/// Gets/sets the text which describes this Appointment.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_Appointment_P_Description")]
		[LocalizedCategory("LC_Appearance")]
		public string Description
		{
			get { return this.description; }
			set
			{
				if (value != this.description)
				{
					this.description = value;
					base.NotifyPropChange(PropertyIds.Description);
				}
			}
		}
		/// <summary>
		/// Indicates whether the Description property should be serialized.
		/// </summary>
		/// <returns>True if description is not equal to descriptionDefault.</returns>
		protected bool ShouldSerializeDescription()
		{
			return (this.description != descriptionDefault);
		}
		/// <summary>
		/// Resets the Description property to its default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDescription()
		{
			Description = descriptionDefault;
		}
		#endregion // Description

		#region HasAction
		/// <summary>
		/// Indicates whether this Appointment has an Action associated with it.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		internal bool HasAction { get { return this.action != null; } }
		#endregion // HasAction

		#region HasReminder
		/// <summary>
		/// Indicates whether this Appointment has a Reminder associated with it.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public bool HasReminder { get { return this.reminder != null; } }
		#endregion // HasReminder

		#region OffsetStartTime
		/// <summary>
		/// Increments StartDateTime by timeChange and, likewise, EndDateTime
		/// by the same.  If calling this method will result in a date
		/// change of the of the day containing this Appointment, the property setting
		/// of the Day is reset.
		/// </summary>
		/// <param name="timeChange">TimeSpan by which the time of this Appointment should be changed.</param>
		public void OffsetStartTime(TimeSpan timeChange)
		{
			// Alter both StartDateTime and EndDateTime by timeChange.
			DateTime newStartTime = this.startDateTime;
			DateTime newEndTime = this.endDateTime;

			// Both new times are computed before either field changes, so an overflow leaves the
			// appointment untouched. DateTime.Add throws ArgumentOutOfRangeException, a subclass
			// of ArgumentException, when the result falls outside the DateTime range, and it is
			// rethrown here with a localized message.
			try
			{
				newStartTime = this.startDateTime.Add(timeChange);
				newEndTime = this.endDateTime.Add(timeChange);
			}
            catch (ArgumentException e)
            {
                throw new System.Exception(SR.GetString("LE_Exception_3"), e);
            }
			// If time change results in an alteration of date, also send a Day change notification.
			if (startDateTime.Date != newStartTime.Date)
			{
				// The cached Day no longer matches the start date, so it is read again on the next
				// access.
				this.day = null;
			}
			
			this.startDateTime = newStartTime;
			this.endDateTime = newEndTime;			

			this.CheckTimer();
			base.NotifyPropChange(PropertyIds.StartDate);
		}
		#endregion

		#region Clone
		/// <summary>
		/// Returns a deep copy of this Appointment.
		/// </summary>
		/// <returns>The cloned Appointment.</returns>
		internal Appointment Clone()
		{
			// The constructor with an owner is used so an inverted range cannot throw. The clone
			// is not added to the owner's Appointments. Only the members assigned below are
			// copied; originalIndex and the public display fields keep their defaults.
			Appointment result = new Appointment(this.owningCalendarInfo, this.StartDateTime, this.EndDateTime, this.Subject);

			
			if ( this.action != null )
			{
				result.action = this.Action.Clone( );
				// A cloned action still points at this appointment, so it is re-initialized
				// against the clone.
				result.action.InitCalendarInfo( owningCalendarInfo, result );
			}

			if ( this.reminder != null )
			{
				result.reminder = this.Reminder.Clone( );
				result.reminder.InitAppointment( result );
			}

			if (appearanceHolder != null)
			{
				result.appearanceHolder = appearanceHolder.Clone();
			}

			result.allDayEvent = this.AllDayEvent;
			result.barColor = this.BarColor;
			result.subject = this.Subject;
			result.location = this.Location;
			result.locked = this.Locked;
			result.visible = this.Visible;
			result.description = this.Description;
			result.tagValue = base.Tag;
			
			return result;
		}
		#endregion // Clone
		#region Selected
		/// <summary>
		/// Gets/sets whether the Appointment is in the CalendarInfo's SelectedAppointments collection.
		/// If CalendarInfo is null, any gets will return false and sets will do nothing.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool Selected
		{
			get
			{
				if (null == owningCalendarInfo)
				{
					return false;
				}
				return this.CalendarInfo.SelectedAppointments.Exists(this);
			}
			set
			{
				if (null == owningCalendarInfo)
				{
					return;
				}
				// Checking Exists first makes both directions idempotent, so no duplicate entries
				// are added and no absent item is removed.
				if (value)
				{
					if (!this.CalendarInfo.SelectedAppointments.Exists(this))
					{
						this.CalendarInfo.SelectedAppointments.Add(this);
					}
				}
				else
				{
					if (this.CalendarInfo.SelectedAppointments.Exists(this))
					{
						this.CalendarInfo.SelectedAppointments.Remove(this);
					}
				}
			}
		}
		#endregion // Selected
		#region ISelectableItem Implementation
		bool ISelectableItem.IsSelectable
		{
			get {
                // Locked or hidden appointments cannot be selected through the selection manager.
                return !this.Locked && this.Visible;
			}
		}

		bool ISelectableItem.IsSelected
		{
			get { return this.Selected; }
		}

		bool ISelectableItem.IsDraggable
		{
			get {return true; }
		}

		bool ISelectableItem.IsTabStop
		{
			get {  return true;  }
		}
		#endregion ISelectableItem Implementation

		#region Static Methods

		#region FromBinary
		/// <summary>
		/// Loads an appointment from a BinaryFormatter stream.
		/// </summary>
		public static Appointment FromBinary(Stream stream)
		{
			BinaryFormatter formatter = new BinaryFormatter();
			// Type names are resolved through the Binder, and the Simple assembly style matches
			// how Save writes them. Any failure, or a root object that is not an Appointment,
			// yields null instead of an exception.
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			formatter.Binder = new Win.UltraWinSchedule.Serialization.Binder();
			try
			{
				return formatter.Deserialize(stream) as Appointment;
			}
			catch 
			{
				return null;
			}
		}
		#endregion // FromBinary

		#region FromXML
		/// <summary>
		/// Loads an appointment from a SoapFormatter stream.
		/// </summary>
		public static Appointment FromXML(Stream stream)
		{
			SoapFormatter formatter = new SoapFormatter();
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			formatter.Binder = new Win.UltraWinSchedule.Serialization.Binder();
			try
			{
				return formatter.Deserialize(stream) as Appointment;
			}
			catch 
			{ 
				return null;
			}
		}
		#endregion // FromXML

		#region FromBytes
		/// <summary>
		/// Loads an appointment from an array of bytes.
		/// </summary>
		/// <param name="bytes">Contents of appointment.</param>
		/// <returns>Appointment loaded from bytes.</returns>
		public static Appointment FromBytes(byte[] bytes)
		{
			// A null array throws from the MemoryStream constructor, which sits outside the try;
			// any failure during deserialization returns null.
			MemoryStream stream = new MemoryStream(bytes);
			try
			{
				return FromBinary(stream);
			}
			catch 
			{ 
				return null;
			}
			finally
			{
				stream.Close();
			}
		}
		#endregion // FromBytes

		#endregion // Static Methods

		#region Save

		#region Binary
		/// <summary>
		/// Saves the contents of this Appointment to a stream using the BinaryFormatter.
		/// </summary>
		/// <param name="stream">The stream to save to.</param>
		public void Save(Stream stream)
		{
			// No Binder is needed when writing. Exceptions from this overload reach the caller,
			// while the byte-array overload below turns them into null.
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			formatter.Serialize(stream, this);
		}
		#endregion // Binary

		#region Xml
		/// <summary>
		/// Saves the contents of this Appointment to a stream as SOAP.
		/// </summary>
		/// <param name="stream">The stream to save to.</param>
		public void SaveAsXml(Stream stream)
		{
			SoapFormatter formatter = new SoapFormatter();
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			formatter.Serialize(stream, this);
		}
		#endregion // Xml

		#region Bytes
		/// <summary>
		/// Saves the contents of this Appointment to an array of bytes.
		/// </summary>
		/// <returns>An array of bytes representing this Appointment, or null on failure.</returns>
		public byte[] Save()
		{
			MemoryStream stream = new MemoryStream();
			try
			{
				this.Save(stream);
				return stream.ToArray();
			}
			catch 
			{ 
				return null;
			}
			finally
			{
				stream.Close();
			}
		}
		#endregion // Bytes

		#endregion // Save
		#endregion

		#region HelperPrivateProperties 

		// original index in calendar e.Appointments collection 'prior to sorting'; used when saving
		// database of appointments so can sort on save and restore the appointments to original order 
		// on open
		internal int OriginalIndex
		{
			get
			{
				return this.originalIndex;
			}
			set
			{
				this.originalIndex = value;
			}
		}

		#endregion //HelperPrivateProperties

		#region Unloaded Handlers
		#region DetachTimer
		/// <summary>
		/// Detaches the TimeElapsedEventHandler from the TimerServer.
		/// </summary>
		private void DetachTimer()
		{
			if (this.timerAttached)
			{
				TimerServer.Detach(this.TimeElapsedEventHandler);
				this.timerAttached = false;
				// Once the handler is detached the finalizer has nothing left to do, so it is
				// dropped until the next attach re-registers it.
				GC.SuppressFinalize(this);
			}
		}
		#endregion

		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender)
		{
			if (this.timerAttached == false)
			{
				// The deserialization constructor never calls SuppressFinalize, and with no owner
				// yet CheckTimer cannot attach a timer. Suppressing here keeps a freshly
				// deserialized appointment out of the finalization queue, as the other
				// constructors do.
				GC.SuppressFinalize(this);
			}
		}
		#endregion

		#region AppointmentTypeConverter Class

		/// <summary>
		/// Custom TypeConverter needed for the serialization of an Appointment to the codedom (and thus the designer code).
		/// </summary>
		public sealed class AppointmentTypeConverter : TypeConverter
		{
			/// <summary>
			/// Determines if the specific type can be converted.
			/// </summary>
			/// <param name="destinationType">Type to be converted to, if supported.</param>
			/// <returns>True if the conversion can be performed.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts the specified value to the destinationType.
			/// </summary>
			/// <param name="value">Value to be converted.</param>
			/// <param name="destinationType">Type to be converted to, if supported.</param>
			/// <returns>The converted value.</returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
				{
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_28"));
				}
				if (destinationType == typeof(InstanceDescriptor) && value is Appointment)
				{
					Appointment appt = (Appointment)value;
					// Designer code recreates an appointment with only its start and end. Passing
					// false marks the descriptor incomplete, so the remaining visible properties
					// are serialized as separate assignments.
					ConstructorInfo ci = typeof(Appointment).GetConstructor(new Type[] { typeof(DateTime), typeof(DateTime) });
					if (ci != null)
						return new InstanceDescriptor(ci, new object[] { appt.startDateTime, appt.endDateTime }, false);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion // AppointmentTypeConverter Class
	}
}
