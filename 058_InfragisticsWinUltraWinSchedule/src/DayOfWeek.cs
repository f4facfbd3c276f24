using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Provides information about a day of the week
	/// </summary>
	[Serializable()]
	[TypeConverterAttribute( typeof(DayOfWeek.DayOfWeekTypeConverter) )]
	public class DayOfWeek : SubObjectBase, ISerializable
	{
		#region Member Variables
		private UltraCalendarInfo owningCalendarInfo;

		private DayOfWeekEnum dayOfWeek;
		private string longDescription = DayOfWeek.longDescriptionDefault;
		private string shortDescription = DayOfWeek.shortDescriptionDefault;
		private bool isWorkDay;
		private bool enabled = DayOfWeek.enabledDefault;
		private bool visible = DayOfWeek.visibleDefault;
		private System.DateTime workDayStartTime = UltraCalendarInfo.workDayStartTimeDefault;
		private System.DateTime workDayEndTime = UltraCalendarInfo.workDayEndTimeDefault;
		private static string longDescriptionDefault = string.Empty;
		private static string shortDescriptionDefault = string.Empty;
		private static bool enabledDefault = true;
		private static bool visibleDefault = true;
        #endregion Member Variables

		/// <summary>
		/// This Constructor behavior is deprecated and will be removed in a future version.
		/// From this point forward, this DayOfWeek object will no longer info about itself in this
		/// context. It will only be aware of itself. Setting properties such as IsWorkDay will not
		/// properly update the calendar, and the ITemCollection will not be accessible.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public DayOfWeek( System.DayOfWeek dayOfWeek )
		{
			// The cast assumes DayOfWeekEnum uses the same numbering as System.DayOfWeek. The type
			// converter casts back the same way.
			this.dayOfWeek = (DayOfWeekEnum)dayOfWeek;
			// The work-day default depends on the day: Monday through Friday are work days,
			// Saturday and Sunday are not.
			this.isWorkDay = DayOfWeek.IsWorkDayDefault((DayOfWeekEnum)dayOfWeek);
		}

		/// <summary>
		/// This is used internally... 
		/// </summary>
		internal DayOfWeek( UltraCalendarInfo owningCalendarInfo, DayOfWeekEnum dayOfWeek )
		{
			this.owningCalendarInfo = owningCalendarInfo;
			this.dayOfWeek = dayOfWeek;
			// Same day-based work-day default as the public constructor.
			this.isWorkDay = DayOfWeek.IsWorkDayDefault(dayOfWeek);
		}

		#region Methods

		/// <summary>
		/// A function that returns which will reset all properties to their default values.
		/// </summary>
		public void Reset()
		{
			// The order matters for the work hours: start is reset before end. Each setter clamps
			// the other bound, so the pair always ends with start <= end.
			this.ResetLongDescription( );
			this.ResetShortDescription( );
			base.ResetTag();
			this.ResetEnabled( );
			this.ResetVisible( );
			// This uses the dayOfWeek already stored. During deserialization that is still the
			// field's initial value, which is why the work day is recomputed after reading.
			this.ResetIsWorkDay( );
			this.ResetWorkDayStartTime();
			this.ResetWorkDayEndTime();
		}

		public bool ShouldSerialize()
		{
			// True if any property differs from its default. IsWorkDay is compared against the
			// day-dependent default, not a fixed value.
			return this.ShouldSerializeTag()
				|| this.ShouldSerializeLongDescription( )
				|| this.ShouldSerializeShortDescription( )
				|| this.ShouldSerializeEnabled( )
				|| this.ShouldSerializeVisible()
				|| this.ShouldSerializeIsWorkDay()
				|| this.ShouldSerializeWorkDayStartTime()
				|| this.ShouldSerializeWorkDayEndTime();
		}
		#endregion Methods

		#region ISerializable Members

		const string serializeTag = "Tag";
		const string serializeLongDesc = "LongDescription";
		const string serializeShortDesc = "ShortDescription";
		const string serializeDayOfWeek = "DayOfTheWeek";
		const string serializeEnabled = "Enabled";
		const string serializeVisible = "Visible";
		const string serializeIsWorkDay = "IsWorkDay";
		const string serializeWorkStartTime = "WorkStartTime";
		const string serializeWorkEndTime = "WorkEndTime";

		/// <summary>
		/// Constructor required by the ISerializable interface and is used for deserialization.
		/// </summary>
		/// <param name="info">Contains the data needed to serialize the instance.</param>
		/// <param name="context">Describes the source and destination of the serialized stream.</param>
		protected DayOfWeek( SerializationInfo info, StreamingContext context )
		{
			// This flag records whether IsWorkDay came from the stream. Its default depends on the
			// day, which may be read after Reset has already applied a default for the wrong day.
			// Without the flag, a stored Saturday would come back as a work day.
			bool hasWorkDaySpecified = false;
			this.Reset( );

			SerializationInfoEnumerator siEnum =
				info.GetEnumerator( );

			while( siEnum.MoveNext( ) )
			{
				SerializationEntry entry = siEnum.Current;

				switch( entry.Name )
				{
					case serializeTag:
						this.DeserializeTag( entry );
						break;
					case serializeLongDesc:
						this.longDescription =
							(string)Utils.DeserializeProperty( entry, typeof(string), this.longDescription );
						break;
					case serializeShortDesc:
						this.shortDescription =
							(string)Utils.DeserializeProperty( entry, typeof(string), this.shortDescription );
						break;
					case serializeDayOfWeek:
						// A value outside DayOfWeekEnum is ignored and the previous day is kept.
						int dayOfWeek = (int)Utils.DeserializeProperty( entry, typeof(DayOfWeekEnum), this.dayOfWeek );
						if ( Enum.IsDefined( typeof( DayOfWeekEnum ), dayOfWeek ) )
							this.dayOfWeek = (DayOfWeekEnum)dayOfWeek;
						break;
					case serializeEnabled:
						this.enabled = (bool)Utils.DeserializeProperty( entry, typeof(bool), this.enabled );
						break;
					case serializeVisible:
						this.visible = (bool)Utils.DeserializeProperty( entry, typeof(bool), this.visible );
						break;
					case serializeIsWorkDay:
						hasWorkDaySpecified = true;
						this.isWorkDay = (bool)Utils.DeserializeProperty( entry, typeof(bool), this.isWorkDay );
						break;
					case serializeWorkStartTime:
						// Stored times are assigned directly, bypassing the setters, so the start
						// <= end clamp is not applied on read.
						this.workDayStartTime = (System.DateTime)Utils.DeserializeProperty( entry, typeof(DateTime), this.workDayStartTime);
						break;
					case serializeWorkEndTime:
						this.workDayEndTime = (System.DateTime)Utils.DeserializeProperty( entry, typeof(DateTime), this.workDayEndTime);
						break;
				}
			}
			//Restore default workday setting if not specified from serialization info
			if(!hasWorkDaySpecified)
				this.isWorkDay = DayOfWeek.IsWorkDayDefault(this.dayOfWeek);
		}

		[SecurityPermission( SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			// The day is always written because the IsWorkDay default and the fallback names
			// depend on it.
			Utils.SerializeProperty( info, DayOfWeek.serializeDayOfWeek, this.dayOfWeek );

			this.SerializeTag( info );

			if (this.ShouldSerializeLongDescription())
				Utils.SerializeProperty( info, DayOfWeek.serializeLongDesc, this.longDescription );

			if (this.ShouldSerializeShortDescription())
				Utils.SerializeProperty( info, DayOfWeek.serializeShortDesc, this.shortDescription );

			if (this.ShouldSerializeEnabled())
				Utils.SerializeProperty( info, DayOfWeek.serializeEnabled, this.enabled );

			if (this.ShouldSerializeVisible())
				Utils.SerializeProperty( info, DayOfWeek.serializeVisible, this.visible );

			// IsWorkDay is written only when it differs from its day's default, e.g. Saturday
			// marked as a work day, or Monday marked as a non-work day.
			if(this.ShouldSerializeIsWorkDay())
				Utils.SerializeProperty(info, DayOfWeek.serializeIsWorkDay, this.isWorkDay);

			if(this.ShouldSerializeWorkDayStartTime())
				Utils.SerializeProperty(info, DayOfWeek.serializeWorkStartTime, this.workDayStartTime);

			if(this.ShouldSerializeWorkDayEndTime())
				Utils.SerializeProperty(info, DayOfWeek.serializeWorkEndTime, this.workDayEndTime);
		}


		#endregion ISerializable Members



		/// <summary>
		/// This method is called intenrally to init calendar. This class requires calendar info. therfore it is post constructed. Initial break is design issue..
		/// </summary>
        internal void InitCalendarInfo( UltraCalendarInfo calendarInfo )
        {
            this.owningCalendarInfo = calendarInfo;
        }
    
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

		#region LongDescription

		/// <summary>
		/// Gets/sets the long localized name of a day of the week.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription("LD_DayOfWeek_P_LongDescription")]
		public string LongDescription
		{
			get{ return this.longDescription; }
			set
			{
				// Notification happens only on a real change. Null and the empty default are
				// different values here, so assigning null to an empty description notifies.
				if( value != this.longDescription )
				{
					this.longDescription = value;

					this.NotifyPropChange( PropertyIds.LongDescription );
				}
			}
		}

		/// <summary>
		/// Used to determine if the property should be serialized 
		/// </summary>
		/// <returns>True if the property does not have its default value</returns>
		protected bool ShouldSerializeLongDescription()
		{
			// The default is an empty string. A null description therefore counts as non-default
			// and is serialized.
			return this.longDescription != DayOfWeek.longDescriptionDefault;
		}

		/// <summary>
		///  Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[SuppressMessage("Microsoft.Design", "CA1065")]
		public void ResetLongDescription()
		{
			this.LongDescription = DayOfWeek.longDescriptionDefault;
		}

		#endregion LongDescription

		#region LongDescriptionResolved

		/// <summary>
		/// Gets the long description of the DayOfWeek, or the DayOfWeekEnum if the long description isn't set.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string LongDescriptionResolved
		{
			get
			{
				// A null or empty description falls back to the current culture's full day name,
				// e.g. "Monday" under en-US. The result changes with the thread culture.
				if ( this.longDescription == null || this.longDescription.Length == 0 )
					return CultureInfo.CurrentCulture.DateTimeFormat.GetDayName( (System.DayOfWeek)this.dayOfWeek );
				else
					return this.longDescription;
			}
		}

		#endregion

		#region ShortDescription

		/// <summary>
		/// Gets/sets the shortened name of the DayOfWeek.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription("LD_DayOfWeek_P_ShortDescription")]
		public string ShortDescription
		{
			get{ return this.shortDescription; }
			set
			{
				if( value != this.shortDescription )
				{
					this.shortDescription = value;

					this.NotifyPropChange( PropertyIds.ShortDescription );
				}
			}
		}

		/// <summary>
		/// Used to determine if the property should be serialized 
		/// </summary>
		/// <returns>True if the property does not have its default value</returns>
		protected bool ShouldSerializeShortDescription()
		{
			return this.shortDescription != DayOfWeek.shortDescriptionDefault;
		}

		/// <summary>
		///  Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[SuppressMessage("Microsoft.Design", "CA1065")]
		public void ResetShortDescription()
		{
			this.ShortDescription = DayOfWeek.shortDescriptionDefault;
		}

		#endregion ShortDescription

		#region ShortDescriptionResolved

		/// <summary>
		/// Gets the short description of the DayOfWeek, or the DayOfWeekEnum if the short description isn't set.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string ShortDescriptionResolved
		{
			get
			{
				// Same fallback as LongDescriptionResolved, using the abbreviated name, e.g. "Mon"
				// under en-US.
				if ( this.shortDescription == null || this.shortDescription.Length == 0 )
					return CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName( (System.DayOfWeek)this.dayOfWeek );
				else
					return this.shortDescription;
			}
		}

		#endregion 

		#region DayOfTheWeek

		/// <summary>
		/// Gets the day of the week that this object represents.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[LocalizedDescription("LD_DayOfWeek_P_DayOfTheWeek")]
		public DayOfWeekEnum DayOfTheWeek
		{
			get{ return this.dayOfWeek; }
		}

		#endregion DayOfTheWeek

		#region Enabled

		/// <summary>
		/// Gets/sets whether the DayOfWeek is enabled (should be displayed).
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription( "LD_DayOfWeek_P_Enabled" )]
		public bool Enabled
		{
			get{ return this.enabled; }
			set
			{
				// Notification happens only on a real change.
				if( this.enabled != value )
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
			return !( this.enabled == DayOfWeek.enabledDefault );
		}

		/// <summary>
		///  Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[SuppressMessage("Microsoft.Design", "CA1065")]
		public void ResetEnabled()
		{
			this.Enabled = DayOfWeek.enabledDefault;
		}

		#endregion Enabled

		#region Visible

		/// <summary>
		/// Gets/sets whether the DayOfWeek is visible.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription("LD_DayOfWeek_P_Visible")]
		public bool Visible
		{
			get{ return this.visible; }
			set
			{
				if( this.visible != value )
				{
					this.visible = value;

					this.NotifyPropChange( PropertyIds.Visible );
				}
			}
		}

		/// <summary>
		/// Used to determine if the property should be serialized 
		/// </summary>
		/// <returns>True if the property does not have its default value</returns>
		protected bool ShouldSerializeVisible()
		{
			return !( this.visible == DayOfWeek.visibleDefault );
		}

		/// <summary>
		///  Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[SuppressMessage("Microsoft.Design", "CA1065")]
		public void ResetVisible()
		{
			this.Visible = DayOfWeek.visibleDefault;
		}

		#endregion Visible

		#region IsWorkDay

		/// <summary>
		/// Gets / Sets whether or not the day of the week is configured as a work day or non-work day
		/// </summary>
		[LocalizedDescription("LD_DayOfWeek_P_IsWorkDay")]
		public bool IsWorkDay
		{
			get{ return this.isWorkDay;}
			set
			{
				if(this.isWorkDay != value)
				{
					this.isWorkDay = value;

					this.NotifyPropChange(PropertyIds.IsWorkDay);
				}
			}
		}

		/// <summary>
		/// Used to determine if the property should be serialized 
		/// </summary>
		/// <returns>True if the property does not have its default value</returns>
		protected bool ShouldSerializeIsWorkDay()
		{
			// The default varies by day, so the same value can be default on one day and
			// non-default on another.
			return this.isWorkDay != DayOfWeek.IsWorkDayDefault(this.dayOfWeek);
		}

		/// <summary>
		///  Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[SuppressMessage("Microsoft.Design", "CA1065")]
		public void ResetIsWorkDay()
		{
			// Resetting goes through the property, so a change raises IsWorkDay notification.
			this.IsWorkDay = DayOfWeek.IsWorkDayDefault(this.dayOfWeek);
		}

		#endregion IsWorkDay

		#region DayOfWeek

		/// <summary>
		/// Takes into account the dayOfWeek to determine whether or not it's a work day
		/// </summary>
		private static bool IsWorkDayDefault(DayOfWeekEnum dayOfWeek)
		{
			// Only Saturday and Sunday are non-work days by default; every other value, including
			// any undefined one, counts as a work day.
			if(dayOfWeek == DayOfWeekEnum.Sunday || dayOfWeek == DayOfWeekEnum.Saturday )
				return false;

			return true;
		}
		#endregion DayOfWeek

		/// <summary>
		/// Returns a string representation of the DayOfWeek object.
		/// </summary>
		public override string ToString()
		{
			// "d1" prints the numeric day with at least one digit, e.g. Monday gives "DayOfWeek
			// [1] - Monday" when no long description is set.
			return string.Format( "DayOfWeek [{0}] - {1}", ((int)this.DayOfTheWeek).ToString( "d1" ), this.LongDescriptionResolved );
		}

		#region WorkDayStartTime




		/// <summary>
		/// Gets/sets the start of the work day for this day of the week.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b>This property corresponds to the 
		/// <see cref="UltraCalendarInfo.WorkDayStartTime"/>, but applies to a specific day of the week.</p>
		/// </remarks>
		[Editor(typeof(TimeUIEditorDropdown), typeof(UITypeEditor))]
		[TypeConverterAttribute(typeof(TimeTypeConverter))]
		public System.DateTime WorkDayStartTime
		{
			get { return this.workDayStartTime;}

			set
			{
				//Do not save the time, it should only occur during a given day
				System.DateTime tempStartTime = UltraCalendarInfo.RemoveDate(value);

				// The comparison uses the time-only value, so setting the same time on a different
				// date raises nothing.
				if(tempStartTime != this.workDayStartTime)
				{
					//If we are moving the start time beyond the end we need to preserve the calendar
					//invariant.
					if(tempStartTime> this.workDayEndTime)
					{
						this.workDayEndTime = tempStartTime;
					}

					this.workDayStartTime = tempStartTime;
					this.NotifyPropChange(PropertyIds.WorkDayStartTime);
				}
			}
		}



		/// <summary>
		/// Used to determine if the property should be serialized 
		/// </summary>
		/// <returns>True if the property does not have its default value</returns>
		public bool ShouldSerializeWorkDayStartTime()
		{
			// The comparison is against the calendar-wide default, not any per-calendar value.
			return this.workDayStartTime != UltraCalendarInfo.workDayStartTimeDefault;
		}

		/// <summary>
		///  Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[SuppressMessage("Microsoft.Design", "CA1065")]
		public void ResetWorkDayStartTime()
		{
			// The reset goes through the setter, so the clamp against the end time applies.
			this.WorkDayStartTime = UltraCalendarInfo.workDayStartTimeDefault;
		}
		#endregion WorkDayStartTime

		#region WorkDayEndTime




		/// <summary>
		/// Gets/sets the end of the work day for this day of the week.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b>This property corresponds to the 
		/// <see cref="UltraCalendarInfo.WorkDayEndTime"/> but applies to a specific day of the week.</p>
		/// </remarks>
		[Editor(typeof(TimeUIEditorDropdown), typeof(UITypeEditor))]
		[TypeConverterAttribute(typeof(TimeTypeConverter))]
		public System.DateTime WorkDayEndTime
		{
			get { return this.workDayEndTime;}

			set
			{
				//Don't store the date portion, we only want the time to occur on any given day that
				//was set.
				System.DateTime tempEndTime = UltraCalendarInfo.RemoveDate(value);
				
				// The comparison uses the time-only value, as in WorkDayStartTime.
				if(tempEndTime != this.workDayEndTime)
				{
					//If moving the end time before the start we need to change the start time
					//to preserve the calendar invariant
					if(tempEndTime < this.workDayStartTime)
					{
						this.workDayStartTime = tempEndTime;
					}

					this.workDayEndTime = tempEndTime;
					this.NotifyPropChange(PropertyIds.WorkDayEndTime);
				}
			}
		}



		/// <summary>
		/// Used to determine if the property should be serialized 
		/// </summary>
		/// <returns>True if the property does not have its default value</returns>
		public bool ShouldSerializeWorkDayEndTime()
		{
			return this.workDayEndTime != UltraCalendarInfo.workDayEndTimeDefault;
		}

		/// <summary>
		///  Resets the property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        [SuppressMessage("Microsoft.Design", "CA1065")]
		public void ResetWorkDayEndTime()
		{
			// The reset goes through the setter, so if the default end falls before the current
			// start, start is pulled down to it.
			this.WorkDayEndTime = UltraCalendarInfo.workDayEndTimeDefault;
		}


		#endregion WorkDayEndTime

		#region DayOfWeekTypeConverter

		/// <summary>
		/// Provides a custom type converted for the DayOfWeek class that enables design-time conversion of DayOfWeek objects to various other representations.
		/// </summary>
		public sealed class DayOfWeekTypeConverter : ExpandableObjectConverter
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
				if (destinationType == null)
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_28"));

				if (destinationType == typeof(InstanceDescriptor) && value is DayOfWeek)
				{
					DayOfWeek item = value as DayOfWeek;
					// The designer emits a call to the public System.DayOfWeek constructor,
					// passing only the day.
					ConstructorInfo ctor = typeof(DayOfWeek).GetConstructor(new Type[] { typeof(System.DayOfWeek) });
					if (ctor != null)
					{
						// The enum is cast back to System.DayOfWeek to match the constructor
						// signature. Because the descriptor is incomplete, the other properties
						// are emitted as assignments.
						return new InstanceDescriptor(ctor, new object[] { (System.DayOfWeek)(item.dayOfWeek) }, false);
					}
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion DayOfWeekTypeConverter
	}
}
