using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;
using System.Reflection;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Provides information about a day of the month
	/// </summary>
	[Serializable()]
	[TypeConverterAttribute(typeof(DayOfMonth.DayOfMonthTypeConverter))]
	public class DayOfMonth : SubObjectBase, ISerializable
	{
		#region Member Variables

		private UltraCalendarInfo owningCalendarInfo;

		private const bool enabledDefault = true;
		private const int minDayNumber = 1;
		private const int maxDayNumber = 31;

		private bool enabled = enabledDefault;
		private int dayNumber = minDayNumber;

		#endregion Member Variables

		#region Constructor
		/// <summary>
		/// This Constructor behavior is deprecated and will be removed in a future version.
		/// From this point forward, this DayOfMonth object will no longer info about itself in this
		/// context. It will only be aware of itself. Setting properties such as Enabled will not
		/// properly update the calendar, and the ITemCollection will not be accessible.
		/// </summary>
		/// <param name="dayNumber">The day number of the day of the month</param>
		public DayOfMonth(int dayNumber)
		{
			// Only the upper bound is checked here, so a number above 31 throws before anything is
			// stored.
			if (dayNumber > maxDayNumber)
				throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_8"));
            this.dayNumber = dayNumber;
        }

		/// <summary>
		/// This constructor is internal because it's only to be used by the UltraCalendarInfo object.
		/// </summary>
		/// <param name="dayNumber">The number of the day</param>
		internal DayOfMonth( UltraCalendarInfo owningCalendarInfo, int dayNumber )
		{
			// Days 1 through 31 inclusive are accepted; 0 or 32 throws before the owner or number
			// is stored.
			if( dayNumber < minDayNumber || dayNumber > maxDayNumber )
				throw new ArgumentOutOfRangeException( SR.GetString("LER_Exception_365"),
					(object)dayNumber,
					SR.GetString("LER_Exception_364", minDayNumber, maxDayNumber) );

			// The owner is kept only so CalendarInfo can return it; this object does not otherwise
			// use it here.
			this.owningCalendarInfo = owningCalendarInfo;
			this.dayNumber = dayNumber;
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// A function that returns which will reset all properties to their default values.
		/// </summary>
		public void Reset()
		{
			base.ResetTag();
			this.ResetEnabled();
		}


		/// <summary>
		/// This method is called intenrally to init calendar. This class requires calendar info. therfore it is post constructed. Initial break is design issue..
		/// </summary>
        internal void InitCalendarInfo( UltraCalendarInfo calendarInfo )
        {
            // Sets the owner after construction for instances built through the public
            // constructor, which leaves it null.
            this.owningCalendarInfo = calendarInfo;
        }
    
		#endregion Methods

		#region Properties

		/// <summary>
		/// Gets the UltraCalendarInfo to which the DayItem belongs.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public UltraCalendarInfo CalendarInfo
		{
			get
			{
                return this.owningCalendarInfo;
			}
		}

		/// <summary>
		/// Returns the hashcode for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			// The hash is the day number itself, so every instance for the same day gets the same
			// hash, always in 1..31 when built through the internal constructor.
			return this.dayNumber;
		}

		/// <summary>
		/// Gets the day number.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DayNumber
		{
			get { return dayNumber; }
		}
		/// <summary>
		/// True when Tag or Enabled differs from its default. DayNumber is not part of this check
		/// because it has no default to differ from.
		/// </summary>
		public bool ShouldSerialize()
		{
			return this.ShouldSerializeTag()
				|| this.ShouldSerializeEnabled();
		}

		#endregion Properties

		#region ISerializable Members

		const string serializeTag = "Tag";
		const string serializeEnabled = "Enabled";
		const string serializeDayNumber = "DayNumber";

		/// <summary>
		/// Constructor required by the ISerializable interface and is used for deserialization.
		/// </summary>
		/// <param name="info">Contains the data needed to serialize the instance.</param>
		/// <param name="context">Describes the source and destination of the serialized stream.</param>
		protected DayOfMonth( SerializationInfo info, StreamingContext context )
		{
			// Reset runs first so any entry missing from the stream keeps its default. Only the
			// names listed below overwrite a field, and unknown names are skipped by the switch.
			this.Reset( );

			SerializationInfoEnumerator siEnum = info.GetEnumerator( );

			while( siEnum.MoveNext( ) )
			{
				SerializationEntry entry = siEnum.Current;

				switch ( entry.Name )
				{
					case serializeTag:
						this.DeserializeTag( entry );
						break;
					case serializeEnabled:
						// The current value is passed as the fallback for the conversion.
						this.enabled = (bool) Utils.DeserializeProperty( entry, typeof(bool), this.enabled );
						break;
					case serializeDayNumber:
						this.dayNumber = (int) Utils.DeserializeProperty( entry, typeof(int), this.dayNumber );
						break;
				}
			}
		}

		[SecurityPermission( SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			// Enabled is written only when it is false, since true is the default and Reset
			// restores it on read.
			if(this.ShouldSerializeEnabled())
				Utils.SerializeProperty( info, DayOfMonth.serializeEnabled, this.enabled );

			this.SerializeTag( info );

			// DayNumber is always written because it identifies the day and has no default to fall
			// back on.
			Utils.SerializeProperty( info, DayOfMonth.serializeDayNumber, this.dayNumber );
		}

		#endregion ISerializable Members

		#region Enabled

		/// <summary>
		/// Gets/sets whether the day of the month is enabled. If it is not enabled then its functionality will not be accessible at runtime.
		/// </summary>
		/// <remarks>
		/// <b>Enabled</b> property is used to determine whether the day is enabled.
		/// </remarks>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public bool Enabled
		{
			get{ return this.enabled; }
			set
			{
				// A change notification is raised only on a real change, so assigning the current
				// value again raises nothing.
				if(value!=this.enabled)
				{
					this.enabled = value;
					this.NotifyPropChange( PropertyIds.Enabled );
				}
			}
		}

		/// <summary>
		/// Used to determine if the property should be serialized 
		/// </summary>
		/// <returns>True if the property does not have its default value</returns>
		protected bool ShouldSerializeEnabled()
		{
			return !( this.enabled == enabledDefault );
		}

		/// <summary>
		///  Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[SuppressMessage("Microsoft.Design", "CA1065")]
		public void ResetEnabled()
		{
			// Going through the property means a reset from false raises a change notification,
			// while a reset from true raises none.
			this.Enabled = DayOfMonth.enabledDefault;
		}

		#endregion Enabled

		/// <summary>
		/// Returns a string representation of the DayOfMonth object.
		/// </summary>
		public override string ToString()
		{
			// PadLeft(2) aligns one- and two-digit days, e.g. day 5 gives "DayOfMonth[ 5]" and day
			// 12 gives "DayOfMonth[12]".
			return this.GetType().Name +"["+ this.dayNumber.ToString().PadLeft(2) +"]" ;
		}

				#region TypeConverter

		/// <summary>
		/// Provides a custom type converted for the DayOfMonth class that enables design-time conversion of DayOfMonth objects to various other representations.
		/// </summary>
		public sealed class DayOfMonthTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Gets a value indicating whether this converter can convert an object to the given destination type using the context.
			/// </summary>
			/// <param name="context">A TypeDescriptorContext that indicates the current editing context.</param>
			/// <param name="destinationType">A Type that represents the type you want to convert to.</param>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts the given data value, using the specified context and culture information, to a specified type.
			/// </summary>
			/// <param name="context">A TypeDescriptorContext that indicates the current editing context.</param>
			/// <param name="culture">A CultureInfo that indicates the current culture.</param>
            /// <param name="value">The Object to convert.</param>
			/// <param name="destinationType">The Type to convert <paramref name="value"/> to.</param>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				// This check comes before the type comparisons so a null target fails with an
				// explicit exception.
				if (destinationType == null)
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_28"));

				if (destinationType == typeof(InstanceDescriptor) && value is DayOfMonth)
				{
					DayOfMonth item = value as DayOfMonth;
					// The designer recreates the object through the public int constructor,
					// carrying only the day number. Passing false marks the descriptor incomplete,
					// so Enabled and Tag are emitted as separate property assignments.
					ConstructorInfo ctor = typeof(DayOfMonth).GetConstructor(new Type[] { typeof(int) });
					if (ctor != null)
					{
						return new InstanceDescriptor(ctor, new object[] { item.dayNumber }, false);
					}
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}

		}
		#endregion TypeConverter
	}
}
