using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Globalization;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Represents a special object that is used to identify a given day to a <see cref="UltraCalendarInfo"/> control. Setting <see cref="Enabled"/> to false means the
	/// day will not be considered when calculating schedule information used to display <see cref="UltraCalendarInfo"/> data.
	/// </summary>
	/// <remarks>
	/// Use this class if you need to specify that certain days would not normal be available for display.
	/// This can be used for things like holidays, etc.  You should also watch the <see cref="UltraCalendarInfo.DayChanged"/> event <see cref="UltraCalendarInfo"/> can notify you of a day change.
	/// </remarks>
	/// <seealso cref="UltraCalendarInfo.DayChanged"/>
	[ TypeConverter(typeof(DayOfYearTypeConverter)) ]
	[Serializable]
	public class DayOfYear : Infragistics.Shared.SubObjectBase, ISerializable
	{
		#region MemberVariables
		private UltraCalendarInfo owningCalendarInfo;
		/// <summary>
		/// A public-constructor instance starts at day 1 unless another number is given; that
		/// constructor does not check the 1 to 366 range.
		/// </summary>
		private int dayNumber = DayOfYear.minDayNumber;
		private bool enabled = enabledDefault;

		private const int minDayNumber = 1;
		/// <summary>
		/// 366 allows for leap years.
		/// </summary>
		private const int maxDayNumber = 366;
		private const bool enabledDefault = true;

		#endregion //MemberVariables

		#region Constructors
		/// <summary>
		/// Required for serialization. Initializes a new instance of the <see cref="DayOfYear"/> class.
		/// </summary>
		/// <param name="dayNumber"></param>
		public DayOfYear( int dayNumber )
		{
			this.dayNumber = dayNumber;
		}

		internal DayOfYear( UltraCalendarInfo owningCalendarInfo, int dayNumber )
		{
			// Only the internal constructor checks the range; day 0 and day 367 both throw.
			if ( dayNumber < 1 || dayNumber > maxDayNumber )
				throw new ArgumentOutOfRangeException( Shared.SR.GetString("LER_Exception_365"), dayNumber, Shared.SR.GetString("LER_Exception_364", DayOfYear.minDayNumber, maxDayNumber) );
			this.owningCalendarInfo = owningCalendarInfo;
			this.dayNumber = dayNumber;
		}
		#endregion //Constructors

		#region Public Methods
		
		/// <summary>
		/// Resets a <see cref="DayOfYear"/> instance's properties back to their defaults.
		/// </summary>
		public void Reset()
		{
			this.ResetTag();
			this.ResetEnabled();
		}
		
		internal void InitCalendarInfo( UltraCalendarInfo calendarInfo )
		{
			this.owningCalendarInfo = calendarInfo;
		}

		#endregion //Public Methods

		#region Base Class Overrides

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
		public override int GetHashCode()
		{
			// The hash is the day number, so days 1 to 366 never collide.
			return this.dayNumber;
		}


        #endregion //Base Class Overridrides

        #region Public Properties

		#region CalendarInfo
        /// <summary>
        /// Exposes an instance of <see cref="UltraCalendarInfo"/>.
        /// </summary>
		[ Browsable(false) ]
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public UltraCalendarInfo CalendarInfo
        {
            get
            {
                return this.owningCalendarInfo;
            }
        }
		#endregion //CalendarInfo
		
		#region DayNumber
		/// <summary>
		/// Returns the day number for which the DayOfYear instance has been created.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int DayNumber
		{
			get
			{
				return this.dayNumber;
			}
		}
		#endregion //DayNumber

		#endregion //Public Properties

		#region ShouldSerialize / Reset methods
		/// <summary>
		/// Returns whether the object needs to be serialized
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerialize()
		{
			// Only a disabled day or a set Tag needs saving, since enabled is the default.
			return this.ShouldSerializeTag() || this.ShouldSerializeEnabled();
		}
		#endregion // ShouldSerialize / Reset methods

		#region Serialization

		#region Private Constants
		// Serialization tags
		private const string serializeTag = "Tag";
		private const string serializeEnabled = "Enabled";
		private const string serializeDayNumber = "DayNumber";
		#endregion // Private Constants

		#region Constructors
		/// <summary>
		/// Constructor used in de-serialization.
		/// </summary>
		/// <param name="info">The object containing the serialized data.</param>
		/// <param name="context">The source and destination of the object being de-serialized.</param>
		protected DayOfYear( SerializationInfo info, StreamingContext context ) 
		{
			// We have to initialize defaults or else we would serialize that you were
			// changing from a default value to a specific value.
			//
			this.Reset();

			foreach( SerializationEntry entry in info )
			{
				switch( entry.Name )
				{
					case serializeTag:
						this.DeserializeTag( entry );
						break;
					case serializeEnabled:
						// Reset has already made enabled true, so a stream without this entry
						// reloads as enabled.
						this.enabled = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( bool ), (bool)this.enabled );
						break;
					case serializeDayNumber:
						// The day number is read without a range check, so it holds whatever
						// number was saved.
						this.dayNumber = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(int), this.dayNumber );
						break;
				}
			}
		}

		#endregion

		[SecurityPermissionAttribute(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData (SerializationInfo info, StreamingContext context )
		{
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			// Enabled is written only when false, keeping saved data small; the reader's Reset
			// supplies true.
			if( this.ShouldSerializeEnabled() )
				Shared.Serialization.Utils.SerializeProperty( info, serializeEnabled, this.enabled );

            this.SerializeTag(info);

            // The day number is always written because it identifies the day on reload.
            Shared.Serialization.Utils.SerializeProperty(info, serializeDayNumber, this.dayNumber);

		}
		#endregion // Serialization

		#region Exposed Properties

		#region Enabled
		/// <summary>
		/// Gets/sets whether this day of year instance is enabled.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				// Notifies only on a real change, so ResetEnabled on an already-enabled day raises
				// nothing.
				if ( value != this.enabled )
				{
					this.enabled = value;
					this.NotifyPropChange( PropertyIds.Enabled );
				}
			}
		}
		#endregion // Enabled

		#endregion // Exposed Properties

		#region Helper functions
		/// <summary>
		/// Helper function to control serialization
		/// </summary>
		protected bool ShouldSerializeEnabled() {  return enabled == false; }
		/// <summary>
		/// Controls whether Enabled will be reset to true on DayOfYear.Reset()
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetEnabled() {  this.Enabled = enabledDefault; }
		#endregion //Helper functions

		#region ToString

		/// <summary>
		/// Returns a string containing the type name and the day number.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the <see cref="DayOfYear"/>.</returns>
		public override string ToString()
		{
			// The number is padded to three characters, so day 5 shows as "DayOfYear[  5]" and
			// lists line up.
			return this.GetType().Name + "[" + this.dayNumber.ToString().PadLeft(3) + "]";
		}

		#endregion //ToString

		#region DayOfYearTypeConverter

		/// <summary>
		/// Type converter used to hide some DayOfYear properties from the PropertyGrid.
		/// </summary>
		public sealed class DayOfYearTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Overridden. Called to determine if the converter can convert the object to the specified type.
			/// </summary>
			/// <param name="context">A <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="destinationType">A <see cref="Type"/> that provides the type to convert to.</param>
			/// <returns>True if the converter can convert to the specified type, otherwise false.</returns>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				if ( destinationType == typeof( InstanceDescriptor ) )
					return true;

				return base.CanConvertTo (context, destinationType);
			}

			/// <summary>
			/// Overridden. Called to convert the value.
			/// </summary>
			/// <param name="context">A <see cref="ITypeDescriptorContext"/> that provides a format context</param>
			/// <param name="culture">A <see cref="CultureInfo"/></param>
			/// <param name="value">An <see cref="object"/> to convert</param>
			/// <param name="destinationType">A <see cref="Type"/> to convert the value parameter to</param>
			/// <returns> An <see cref="object"/> that represents the converted value</returns>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
				{
					throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_28")); 
				}

				if ( destinationType == typeof(InstanceDescriptor) &&
					 value is DayOfYear )
				{
					DayOfYear info = (DayOfYear)value;

					ConstructorInfo ci = typeof(DayOfYear) .GetConstructor( new Type[] { typeof(int) } );
					if (ci != null)
					{
						return new InstanceDescriptor ( ci, new object[] { info.DayNumber }, false);
					}
				}


				return base.ConvertTo( context, culture, value, destinationType );
			}			
		}
		#endregion //DayOfYearTypeConverter
	}

}
