using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Object representing an action that can be performed on an appointment and it's attributes. 
	/// </summary>
	[ Serializable( ), TypeConverter( typeof( AppointmentAction.AppointmentActionTypeConverter ) ) ]
	public class AppointmentAction : SubObjectBase, ISerializable
	{
		const string commandDefault = "";
		const bool enabledDefault = true;
		const string parametersDefault = "";
		const AppointmentActionType typeDefault = AppointmentActionType.ExecuteProgram;

		#region Private Members

		// Component subobjects are initialized by their owning component
		private UltraCalendarInfo owningCalendarInfo;
		// Component subobjects are initialized by their owning component
		private Appointment owningAppointment;
		private string command;
		private bool enabled;
		private string parameters;
		private AppointmentActionType type;

		#endregion //Private Members

		#region Constructor


		/// <summary>
		/// Constructor
		/// </summary>
		public AppointmentAction( ) : base( )
		{
			this.Reset( );
		}

		internal AppointmentAction( UltraCalendarInfo owningCalendarInfo, Appointment owningAppointment )
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.owningAppointment = owningAppointment;

			// Reset goes through the property setters, so each default raises a property change
			// notification when it differs from the field's starting value.
			this.Reset( );
		}

		#endregion //Constructor

		#region ISerializable Members

		/// <summary>
		/// Sets all properties of the AppointmentAction back to their default values. 
		/// </summary>
		public void Reset( )
		{
			this.ResetCommand( );
			this.ResetEnabled( );
			this.ResetParameters( );
			this.ResetTag( );
			this.ResetType( );
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="info">Serialization Info</param>
		/// <param name="context">Streaming Context</param>
		protected AppointmentAction( SerializationInfo info, StreamingContext context )
		{
			// Reset runs first so any property with no entry in the stream keeps its default; a
			// missing entry never leaves a field unset.
			this.Reset( );

			SerializationInfoEnumerator enumerator = info.GetEnumerator( );

			while ( enumerator.MoveNext( ) )
			{
				SerializationEntry entry = enumerator.Current;

				switch ( entry.Name )
				{
					case "Command":
						// The current field value goes in as the fallback, so an entry that cannot
						// be read keeps the default Reset just set.
						this.command = ( string )Utils.DeserializeProperty( entry, typeof( string ), this.command );
						break;

					case "Enabled":
						this.enabled = ( bool )Utils.DeserializeProperty( entry, typeof( bool ), this.enabled );
						break;
 
					case "Parameters":
						// Parameters is read from the same entry name whether it arrived through
						// the conditional write or the unconditional one, so one entry is enough
						// for it to round-trip.
						this.parameters = ( string )Utils.DeserializeProperty( entry, typeof( string ), this.parameters );
						break;
						
					case "Tag":
						 this.Tag = entry.Value;
						break;
					
					case "Type":
						this.type = ( AppointmentActionType )Utils.DeserializeProperty( entry, typeof( AppointmentActionType ), this.type );
						break;
				}
			}
		}
		
		[ SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The assembly name is fixed so the stream binds back to this assembly on
			// deserialization whatever assembly did the writing.
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			// Only non-default values are written; the deserialization constructor restores the
			// defaults for anything missing.
			if ( this.ShouldSerializeCommand( ) )
				Utils.SerializeProperty( info, "Command", this.command );

			if ( this.ShouldSerializeEnabled( ) )
				Utils.SerializeProperty( info, "Enabled", this.enabled );

			if ( this.ShouldSerializeParameters( ) )
				Utils.SerializeProperty( info, "Parameters", this.parameters );
			else
				info.AddValue( "Parameters", this.parameters );
			
			this.SerializeTag( info );

			if ( this.ShouldSerializeType( ) )
				Utils.SerializeProperty( info, "Type", this.type );
		}

		#endregion //ISerializable Members	

		#region Info Classes Helpers

		internal bool ShouldSerialize( )
		{
			// True if any one property differs from its default; an owner can use this to skip
			// writing an action left entirely at its defaults.
			return this.ShouldSerializeCommand( ) ||
				this.ShouldSerializeEnabled( ) ||
				this.ShouldSerializeParameters( ) ||
				this.ShouldSerializeTag( ) ||
				this.ShouldSerializeType( );
		}
		
		/// <summary>
		/// Sets the owners without Reset, so the current property values are kept when an action is
		/// attached to a calendar.
		/// </summary>
		internal void InitCalendarInfo( UltraCalendarInfo owningCalendarInfo, Appointment owningAppointment )
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.owningAppointment = owningAppointment;
		}

		#endregion

		#region Public Properties

		#region CalendarInfo

		/// <summary>
		/// Returns a refrence to the UltraCalendarInfo object. 
		/// </summary>
		[
			DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
			Browsable( false ),
			EditorBrowsable( EditorBrowsableState.Advanced )
		]
		public UltraCalendarInfo CalendarInfo
		{
			get
			{
				return this.owningCalendarInfo;
			}
		}

		#endregion //CalendarInfo

		#region Appointment

		/// <summary>
		/// Returns a reference to the Appointment object.
		/// </summary>
		[
			DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
			Browsable( false )
		]
		public Appointment Appointment
		{
			get
			{
				return this.owningAppointment;
			}
		}

		#endregion //Appointment

		#region Command

		/// <summary>
		/// Property used to get/set the command this action will run when invoked.
		/// </summary>
		[ LocalizedDescription("LD_AppointmentAction_P_Command"),
			LocalizedCategory("LC_Behavior"),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		]
		public string Command
		{
			get
			{
				return this.command;
			}
			set
			{
				if ( value != this.command )
				{
					this.command = value;
					this.NotifyPropChange( PropertyIds.Command );
				}
			}
		}

		/// <summary>
		/// Returns true if the command differs from its default value.
		/// </summary>
		protected bool ShouldSerializeCommand( )
		{
			return this.command != commandDefault;
		}

		/// <summary>
		/// Resets command to empty string.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetCommand( )
		{
			this.Command = commandDefault;
		}

		#endregion //Command

		#region Enabled

		/// <summary>
		/// Property used to get/set whether this action is available to the user.
		/// </summary>
		[ LocalizedDescription("LD_AppointmentAction_P_Enabled"),
			LocalizedCategory("LC_Behavior"),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		]
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				if ( this.enabled != value )
				{
					this.enabled = value;
					this.NotifyPropChange( PropertyIds.Enabled );
				}
			}
		}

		/// <summary>
		/// Returns true if Enabled differs from its default value.
		/// </summary>
		protected bool ShouldSerializeEnabled( )
		{
			return this.enabled != enabledDefault;
		}

		/// <summary>
		/// Resets Enabled to true.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetEnabled( )
		{
			this.Enabled = enabledDefault;
		}

		#endregion //Enabled

		#region Parameters

		/// <summary>
		/// Property used to get/set the parameters that will be passed to the action when it is invoked.
		/// </summary>
		[ LocalizedDescription("LD_AppointmentAction_P_Parameters"),
			LocalizedCategory("LC_Behavior"),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		]
		public string Parameters
		{
			get
			{
				return this.parameters;
			}
			set
			{
				if ( value != this.parameters )
				{
					this.parameters = value;
					this.NotifyPropChange( PropertyIds.Parameters );
				}
			}
		}

		/// <summary>
		/// Returns true if the parameters differ from their default value.
		/// </summary>
		protected bool ShouldSerializeParameters( )
		{
			return this.parameters != parametersDefault;
		}

		/// <summary>
		/// Resets parameters to empty string.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetParameters( )
		{
			this.Parameters = parametersDefault;
		}

		#endregion //Parameters		

		#region Type

		/// <summary>
		/// Property used to get/set the type of this action.
		/// </summary>
		[ LocalizedDescription("LD_AppointmentAction_P_Type"),
			LocalizedCategory("LC_Behavior"),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		]
		public AppointmentActionType Type
		{
			get
			{
				return this.type;
			}
			set
			{
				if ( value != this.type )
				{
					this.type = value;
					this.NotifyPropChange( PropertyIds.Type );
				}
			}
		}

		/// <summary>
		/// Returns true if the type differs from its default value.
		/// </summary>
		protected bool ShouldSerializeType( )
		{
			return this.type != typeDefault;
		}

		/// <summary>
		/// Resets type to ExecuteProgram.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetType( )
		{
			this.Type = typeDefault;
		}

		#endregion //Type		

		#endregion //Public Properties

		#region Public Methods

		/// <summary>
		/// Runs this action for a specific instance of an Appointment. 
		/// </summary>
		/// <returns>An object of type Process if successful else returns null</returns>
		public Process Invoke( )
		{
			return this.Invoke( ProcessWindowStyle.Normal );
		}

		/// <summary>
		/// Runs this action for a specific instance of an Appointment with a specified window style.
		/// </summary>
		/// <returns>An object of type Process if successful else returns null</returns>
		public Process Invoke( ProcessWindowStyle windowStyle )
		{
			// A null or empty command returns before any event fires, so
			// BeforeInvokeAppointmentAction is raised only when there is something to run.
			if ( this.Command == null || this.Command.Length == 0 )
				return null;

			CancelableAppointmentEventArgs	e = new CancelableAppointmentEventArgs( this.owningAppointment );
			// This uses the appointment's CalendarInfo, not owningCalendarInfo, so it needs an
			// owning appointment that is attached to a calendar; an action built with the public
			// constructor has neither.
			this.owningAppointment.CalendarInfo.FireBeforeInvokeAppointmentAction( e);

			if ( e.Cancel )
				return null;

			// Only the command is trimmed, so leading or trailing spaces in the stored command do
			// not reach Process.Start, while Parameters are passed exactly as stored.
			string command = this.Command == null ? null : this.Command.Trim( );
            
			ProcessStartInfo processInfo = new ProcessStartInfo( command, this.Parameters );
			processInfo.WindowStyle = windowStyle;

			Process process = null;

			try
			{
				// Start can return null (for example when an existing process is reused), and an
				// exception is caught and traced, so callers get null both when the start fails
				// and when there is no new process.
				process = Process.Start( processInfo );
			}
			catch ( System.Exception ex ) 
			{
                Act.Shared.Diagnostics.Trace.WriteLine(ex, Act.Shared.Diagnostics.TraceCategory.Workarounds,TraceLevel.Info);
			}
			
			// notify editor of the invocation
			AppointmentEventArgs e2 = new AppointmentEventArgs( this.owningAppointment );
			
			// The after event fires even when Process.Start failed, so handlers cannot tell
			// success from the event alone; the returned value shows it.
			this.owningAppointment.CalendarInfo.FireAfterInvokeAppointmentAction( e2);
			
			return process;
		}

		#endregion //Public Methods

		#region Private Methods

		internal AppointmentAction Clone( )
		{
			// The constructor runs Reset, and every field is then overwritten, so the copy gets
			// this action's values and the same owners.
			AppointmentAction ret = new AppointmentAction( this.owningCalendarInfo, this.owningAppointment );

			ret.command		= this.Command;
			ret.parameters	= this.Parameters;
			ret.enabled		= this.Enabled;
			ret.type		= this.Type;
			// Writes tagValue directly, so copying the tag raises no change notification.
			ret.tagValue	= this.Tag;

			return ret;
		}

		#endregion //Private Methods

		#region AppointmentActionTypeConverter class

		/// <summary>
		/// A class that supports converting a an Appointment Action object to other data types.
		/// </summary>
		public sealed class AppointmentActionTypeConverter : TypeConverter
		{
			/// <summary>
			/// Indicates whether this converter can convert an object in the given source type to the native type of the converter.
			/// </summary>
			/// <param name="context">The ITypeDescriptorContext that provides a format context.</param>
			/// <param name="destinationType">A Type object that specifies the type you want to convert to.</param>
			/// <returns><b>true</b> if this converter can perform the conversion; otherwise, <b>false</b>.</returns>
			public override bool CanConvertTo(  System.ComponentModel.ITypeDescriptorContext context, Type destinationType ) 
			{
				// Claiming InstanceDescriptor support lets the designer emit code for this action.
				if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )
				{
					return true;
				}
				else
				{
					return base.CanConvertTo( context, destinationType );
				}
			}

			/// <summary>
			/// Converts the given value object to the specified type.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context</param>
			/// <param name="culture">The CultureInfo to use as the current culture.</param>
			/// <param name="value">The Object to convert.</param>
			/// <param name="destinationType">The Type to convert the value parameter to.</param>
			/// <returns>An Object that represents the converted value.</returns>
			public override object ConvertTo(  System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType ) 
			{
				if ( destinationType == null )
				{
					throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_28" ) );
				}

				if (	destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) &&
						value is AppointmentAction )
				{
					AppointmentAction action =  (AppointmentAction)value;

					// get the parameterless constructor
					System.Reflection.ConstructorInfo cinfo = typeof(AppointmentAction).GetConstructor( new Type[0] );
					if (cinfo != null)
					{
						// create an InstanceDescriptor to serialize the object
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(cinfo, new object[0], false);
					}
				}
				return base.ConvertTo( context, culture, value, destinationType );
			}
		}
		#endregion //AppointmentActionTypeConverter class
	}
}
