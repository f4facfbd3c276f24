using System;
using System.Diagnostics;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Represents a reminder attached to an appointment.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ReminderTypeConverter))]
	public class Reminder : SubObjectBase, ISerializable
	{
		private Appointment owningAppointment;

		// dialog text-related members
		private string dialogText;
		private const string dialogTextDefault = "";

		// display interval
		private int displayInterval;
		private const int displayIntervalDefault = 15;

		// display interval units
		private DisplayIntervalUnits displayIntervalUnits;
		private const DisplayIntervalUnits displayIntervalUnitsDefault = DisplayIntervalUnits.Minutes;

		// enabled-related members
		private bool enabled;
		private const bool enabledDefault = false;

		// snoozing-related members
		private SnoozeIntervalUnits snoozeIntervalUnits;
		private const SnoozeIntervalUnits snoozeIntervalUnitsDefault = SnoozeIntervalUnits.Minutes;
		private int snoozeInterval;
		private const int snoozeIntervalDefault = 5;
		private bool snoozed;
		private const bool snoozedDefault = false;
		private DateTime snoozeTime = DateTime.MaxValue;


		private const int intervalMinValue = 0;

		/// <summary>
		/// Initializes an instance of the <see cref="Reminder"/> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// You use this constructor when creating a reminder to attach to an appointment.
		/// When you create a new reminder, you must assign it to the Reminder property of an appointment object. 
		/// You must create a separate appointment object for every appointment as appointments cannot share
		/// the same reminder.
		/// </p>
		/// </remarks>
		public Reminder() { this.Reset(); }

		/// <summary>
		/// Used when an appointment creates its own reminder: the owner is set first, then every
		/// property is put back to its default.
		/// </summary>
		internal Reminder( Appointment owningAppointment )
        {
            this.owningAppointment = owningAppointment;
            Reset();
        }

		/// <summary>
		/// Reset resets the Reminder object back to its defaults.
		/// </summary>
		public void Reset()
		{
			// Each reset goes through its property setter, so a value that differs from its
			// default raises a property change.
			ResetDialogText( );
			ResetDisplayInterval( );

			ResetDisplayIntervalUnits( );
			ResetEnabled( );

			ResetSnoozed();
			ResetSnoozeInterval();
			ResetSnoozeIntervalUnits();
			// SnoozeTime goes back to DateTime.MaxValue, the value the field starts with before
			// any call to Snooze.
			ResetSnoozeTime();
		}

		/// <summary>
		/// ShouldSerialize determines if certain properties should be serialized.
		/// </summary>
		public bool ShouldSerialize()
		{
			// Only display settings, enabled and the tag count here; the snooze state is left out,
			// so a reminder that differs from its defaults only in snooze values is reported as
			// not needing serialization.
			return ( ShouldSerializeDialogText( ) || 
				ShouldSerializeDisplayInterval( ) ||
				ShouldSerializeDisplayIntervalUnits( ) ||
				ShouldSerializeEnabled( ) ||
                this.ShouldSerializeTag()
                );
		}

		/// <summary>
		/// Constructor called only during deserialization.
		/// </summary>
		protected Reminder( SerializationInfo info, StreamingContext context )
		{
		    // Defaults are applied first, so any entry missing from the stream keeps its default
		    // value.
		    this.Reset();

			SerializationInfoEnumerator e = info.GetEnumerator();

			while( e.MoveNext() )
			{
				SerializationEntry currentEntry = e.Current;
				// Entries with unknown names are skipped. Snooze values are never written by
				// GetObjectData, so after deserialization they keep the defaults set by Reset.
				switch ( currentEntry.Name )
				{
					case "DialogText":
						this.dialogText = (string)Utils.DeserializeProperty( currentEntry, typeof( string ), this.dialogText );
						break;

					case "DisplayInterval":
						this.displayInterval = (int)Utils.DeserializeProperty( currentEntry, typeof( int ), this.displayInterval );
						break;

					case "DisplayIntervalUnits":
						this.displayIntervalUnits = (DisplayIntervalUnits)Utils.DeserializeProperty( currentEntry, typeof( DisplayIntervalUnits ), this.displayIntervalUnits );
						break;

					case "Enabled":
						this.enabled = (bool)Utils.DeserializeProperty( currentEntry, typeof( bool ), this.enabled );
						break;

                    case "Tag":
                        this.DeserializeTag(currentEntry);
                        break;
				}
			}
		}


		/// <summary>
		/// Serializes this object into the specified SerializationInfo object.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The assembly name is fixed so the stream names this assembly whichever assembly is
			// doing the serializing.
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			// Values equal to their defaults are not written; on reading, the constructor's Reset
			// fills them back in.
			if ( this.ShouldSerializeDialogText( ) )
				Utils.SerializeProperty( info, "DialogText", this.dialogText );

			if ( this.ShouldSerializeDisplayInterval( ) )
				Utils.SerializeProperty( info, "DisplayInterval", this.displayInterval );

			// display interval units
			if ( this.ShouldSerializeDisplayIntervalUnits( ) )
				Utils.SerializeProperty( info, "DisplayIntervalUnits", this.displayIntervalUnits );

			// enabled
			if ( this.ShouldSerializeEnabled( ) )
				Utils.SerializeProperty( info, "Enabled", this.enabled );

            this.SerializeTag(info);
		}

		/// <summary>
		/// Reattaches the reminder to an appointment without resetting any of its settings.
		/// </summary>
		internal void InitAppointment( Appointment appointment )
		{
			this.owningAppointment = appointment;
		}


		/// <summary>
		/// Returns the appointment to which this reminder belongs.
		/// </summary>        
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public Appointment Owner
		{
			get
			{
				return owningAppointment;
			}
		}

		// dialog text-related members

		/// <summary>
		/// Returns or sets the text of the dialog box that the reminder should display in order to notify the user.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string DialogText
		{
			get
			{
				return this.dialogText;
			}

			set
			{
				// The event is raised only on a real change, so setting the same value twice
				// raises no extra event.
				if ( value != this.dialogText )
				{		
					this.dialogText = value;

                    this.NotifyPropChange(PropertyIds.DialogText);
				}
			}
		}
 
		/// <summary>
		/// Returns true if the dialog text should be serialized.
		/// </summary>
		protected bool ShouldSerializeDialogText()
		{
			return ( this.dialogText != dialogTextDefault );
		}

		/// <summary>
		/// Resets the dialog text to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDialogText()
		{
			this.DialogText = dialogTextDefault;
		}
 
		
		// display interval-related members

		
		/// <summary>
		/// Returns or sets the length of time to which the DisplayIntervalUnits property refers.
		/// </summary>
		/// <remarks>
		/// <p class="body">The specified interval occurs before the start date of the appointment. If the DisplayInterval is set to 15, for example, and the DisplayIntervalUnits are set to Minutes, the reminder is due 15 minutes before the start date of the appointment. </p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int DisplayInterval
		{
			get
			{
				return this.displayInterval;
			}

			set
			{
				// The range check is skipped when the value does not change, so only a new
				// negative value throws. Zero is allowed and makes the reminder due at the
				// appointment start.
				if ( value != this.displayInterval )
				{
					// validate new value
					if ( value < intervalMinValue )
						throw new ArgumentOutOfRangeException( SR.GetString( "LER_Exception_367",
							intervalMinValue ) );

					// set new value
					this.displayInterval = value;

					// fire PropChanged event
                    this.NotifyPropChange(PropertyIds.DisplayInterval);
				}
			}
		}
 
		/// <summary>
		/// Returns true if the display interval should be serialized.
		/// </summary>
		protected bool ShouldSerializeDisplayInterval()
		{
			return ( this.displayInterval != displayIntervalDefault );
		}

		/// <summary>
		/// Resets the display interval to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDisplayInterval()
		{
			this.DisplayInterval = displayIntervalDefault;
		}

		// display interval units-related members


		/// <summary>
		/// Returns or sets the unit of time to which the DisplayInterval property refers.
		/// </summary>
		/// <remarks>
		/// <p class="body">The specified reminder occurs before the start date of the appointment. If the DisplayInterval is set to 15, for example, and the DisplayIntervalUnits are set to Minutes, the reminder is due 15 minutes before the start date of the appointment.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public DisplayIntervalUnits DisplayIntervalUnits
		{
			get
			{
				return this.displayIntervalUnits;
			}

			set
			{
				if ( value != this.displayIntervalUnits )
				{		
					this.displayIntervalUnits = value;

                    this.NotifyPropChange(PropertyIds.DisplayIntervalUnits);
				}
			}
		}
 
		/// <summary>
		/// Returns true if the display interval units should be serialized.
		/// </summary>
		protected bool ShouldSerializeDisplayIntervalUnits()
		{
			return ( this.displayIntervalUnits != displayIntervalUnitsDefault );
		}

		/// <summary>
		/// Resets the display interval units to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDisplayIntervalUnits()
		{
			this.DisplayIntervalUnits = displayIntervalUnitsDefault;
		}



		// enabled-related members


		/// <summary>
		/// Returns or sets a value indicating whether a reminder should display for this appointment.
		/// </summary>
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

                    this.NotifyPropChange(PropertyIds.Enabled);
				}
			}
		}
 
		/// <summary>
		/// Returns true if the enabled should be serialized.
		/// </summary>
		protected bool ShouldSerializeEnabled()
		{
			return ( this.enabled != enabledDefault );
		}

		/// <summary>
		/// Resets the enabled to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetEnabled()
		{
			this.Enabled = enabledDefault;
		}

		/// <summary>
		/// Sets the reminder to automatically display again after a specified length of time.
		/// </summary>
		public void Snooze( SnoozeIntervalUnits intervalUnits, int interval )
		{
			// validate new value
			if ( interval < intervalMinValue )
				throw new ArgumentOutOfRangeException( 
					SR.GetString("LER_Exception_369"), 
					interval, SR.GetString( "LE_V2_Exception_127", intervalMinValue ) );

			// set new value
			this.snoozeInterval = interval;
			this.snoozeIntervalUnits = intervalUnits;
			// Relative snooze units add the interval to this moment. For example, snoozing at
			// 10:00 for 5 Minutes makes the reminder due at 10:05.
			this.snoozeTime = DateTime.Now;
			// Fields are written directly, so only the single Snoozed change is raised, even
			// though the interval, units and time all changed.
			this.snoozed = true;

			// fire PropChanged event
            this.NotifyPropChange(PropertyIds.Snoozed);
		}


		/// <summary>
		/// Returns or sets a boolean representing whether the reminder has been snoozed.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]		
		public bool Snoozed
		{
			get
			{ 
				return snoozed;
			}
			set
			{
				// if value changed set the boolean and fire the proper change event.
				if ( snoozed != value )
				{
					snoozed = value;

                    this.NotifyPropChange(PropertyIds.Snoozed);
				}
			}
		}

		/// <summary>
		/// Resets the snoozed state to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSnoozed()
		{
			this.Snoozed = snoozedDefault;
		}

		/// <summary>
		/// Returns or sets the unit of time to which the SnoozeInterval property refers.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]		
		public SnoozeIntervalUnits SnoozeIntervalUnits
		{
			get
			{
				return this.snoozeIntervalUnits;
			}

			set
			{
				if ( value != this.snoozeIntervalUnits )
				{		
					this.snoozeIntervalUnits = value;

					this.NotifyPropChange(PropertyIds.SnoozeIntervalUnits);
				}
			}
		}

		/// <summary>
		/// Resets the snooze interval units to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSnoozeIntervalUnits()
		{
			this.SnoozeIntervalUnits = snoozeIntervalUnitsDefault;
		}

		/// <summary>
		/// Returns or sets the length of time to which the SnoozeIntervalUnits property refers.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]		
		public int SnoozeInterval
		{
			get
			{
				return snoozeInterval;
			}
			set
			{
				if ( snoozeInterval != value )
				{
					// validate new value
					if ( value < intervalMinValue )
						throw new ArgumentOutOfRangeException( SR.GetString("LER_Exception_370", intervalMinValue ) );
					
					// Zero is allowed: with a relative unit the reminder is due again at the
					// moment of snoozing.
					snoozeInterval = value;

                    this.NotifyPropChange(PropertyIds.SnoozeInterval);
				}
			}
		}

		/// <summary>
		/// Resets the snooze interval to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSnoozeInterval()
		{
			this.SnoozeInterval = snoozeIntervalDefault;
		}

		/// <summary>
		/// Returns or sets the time of the next reminder inteval.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]		
		public DateTime SnoozeTime
		{
			get
			{
				return snoozeTime;
			}
			set
			{
				if ( snoozeTime != value )
				{
					snoozeTime = value;

                    this.NotifyPropChange(PropertyIds.SnoozeTime);
				}
			}
		}

		/// <summary>
		/// Resets the time of the next reminder interval.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSnoozeTime()
		{
			this.SnoozeTime = DateTime.MaxValue;
		}


		// utility
		

		internal DateTime ReminderDate
		{
			get
			{
				// Owner must be set before this is read; a reminder made with the public
				// constructor has no owner until InitAppointment is called.
				DateTime appointmentDateTime = this.owningAppointment.StartDateTime;

				DateTime reminderDate;
				try
				{
					// get snooze values
					DateTime snoozeTime = this.SnoozeTime;
					// This value is never used; relative snooze units count from SnoozeTime, not
					// from the current time.
					DateTime now = DateTime.Now;
					if( this.Snoozed )
					{
						// The interval is held as a long so that negating it cannot overflow;
						// AddMonths needs an int, so it is capped at int.MaxValue.
						long interval = this.SnoozeInterval;

						switch ( this.SnoozeIntervalUnits )
						{
							case SnoozeIntervalUnits.Days:
								// Units without "Before" count forward from the moment of
								// snoozing; units with "Before" count back from the appointment
								// start.
								reminderDate = snoozeTime.AddDays( interval );
								break;
							case SnoozeIntervalUnits.DaysBefore:
								// For example, 2 DaysBefore on an appointment starting Friday
								// 09:00 gives Wednesday 09:00.
								reminderDate = appointmentDateTime.AddDays( -interval );
								break;
							case SnoozeIntervalUnits.Hours:
								reminderDate = snoozeTime.AddHours( interval );
								break;
							case SnoozeIntervalUnits.HoursBefore:
								reminderDate = appointmentDateTime.AddHours( -interval );
								break;
							case SnoozeIntervalUnits.Minutes:
								reminderDate = snoozeTime.AddMinutes( interval );
								break;
							case SnoozeIntervalUnits.MinutesBefore:
								reminderDate = appointmentDateTime.AddMinutes( -interval );
								break;
							case SnoozeIntervalUnits.Months:
								reminderDate = snoozeTime.AddMonths( (int) Math.Min( interval, int.MaxValue ) );
								break;
							case SnoozeIntervalUnits.MonthsBefore:
								reminderDate = appointmentDateTime.AddMonths( -(int) Math.Min( interval, int.MaxValue) );
								break;
							default:
								Debug.Assert( false, "bad interval" );
								reminderDate = appointmentDateTime;
								break;  // compiler knows that there is no return in this method after
								// break so we don't have to return here
						}
					}
					else // reminder isn't snoozed, just calculate when reminder is due
					{
						// get display values
						long interval = this.DisplayInterval;
						switch ( this.DisplayIntervalUnits )
						{
							case DisplayIntervalUnits.Days:
								reminderDate = appointmentDateTime.AddDays( -interval );
								break;
							case DisplayIntervalUnits.Hours:
								reminderDate = appointmentDateTime.AddHours( -interval );
								break;
							case DisplayIntervalUnits.Minutes:
								// For example, with the default of 15 Minutes, an appointment at
								// 14:00 gives a reminder at 13:45.
								reminderDate = appointmentDateTime.AddMinutes( -interval );
								break;
							case DisplayIntervalUnits.Months:
								reminderDate = appointmentDateTime.AddMonths( -(int) Math.Min( interval, int.MaxValue) );
								break;
							default:
								Debug.Assert( false, "bad interval" );
								reminderDate = appointmentDateTime;
								break; 
						}
					}
				}
				catch ( Exception e )
				{
					Debug.Assert( false, "DateTime overflow when calculating reminder date: "
						+ e.Message);
					reminderDate = appointmentDateTime;
				}

				return reminderDate;
			}
		}

		internal Reminder Clone()
		{
			// The constructor's Reset raises change events on the new copy; the fields are then
			// copied straight across so that no further events are raised.
			Reminder reminder = new Reminder( this.owningAppointment );

			reminder.dialogText = this.DialogText;
			reminder.displayInterval = this.DisplayInterval;
			reminder.displayIntervalUnits = this.DisplayIntervalUnits;
			reminder.enabled = this.Enabled;
			reminder.snoozed = this.Snoozed;
			reminder.snoozeInterval = this.SnoozeInterval;
			reminder.snoozeIntervalUnits = this.SnoozeIntervalUnits;
			reminder.snoozeTime = this.SnoozeTime;

			return reminder;
		}

		
		
		/// <summary>
		/// Summary description for ReminderTypeConverter.
		/// </summary>
		public sealed class ReminderTypeConverter : TypeConverter
		{					
			public override bool CanConvertTo (ITypeDescriptorContext context, Type destinationType) 
			{
				if ( destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) 
				{
					return true;
				}

				return base.CanConvertTo (context, destinationType);
			}
	

			public override object ConvertTo (ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) 
			{		
				if ( destinationType == null ) 
				{
					throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_28") );
				}

				// Designer code is written as a call to the parameterless constructor. The third
				// argument, false, marks the description as incomplete, so the designer also
				// writes the individual properties.
				if ( destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is Reminder ) 
				{
					// get reminder object we convert
					Reminder reminder = (Reminder)value;

					// Get the default constructor.
					//
					ConstructorInfo cInfo = typeof( Reminder ).GetConstructor( new Type[0] );
	
					// Make sure we have a constructor
					//
					if ( cInfo != null )
					{
						// Create InstanceDescriptor.
						//
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor( cInfo, new Object[]	{}, false );                 
					}				
				}
		
				return base.ConvertTo (context, culture, value, destinationType);
			}
		}
	}
}
