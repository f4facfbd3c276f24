using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Class used to contain appearance and styling information for a given month.
	/// </summary>
	[TypeConverter(typeof(MonthLook.MonthLookTypeConverter))]
	[Serializable]
	public class MonthLook : SubObjectBase, ISerializable			
	{	
		#region Constructors
		/// <summary>
		/// Initializes a <see cref="MonthLook"/> instance without an owner.
		/// </summary>
		public MonthLook( YearMonthEnum month )
		{
			// The type converter finds this exact constructor signature to describe an instance,
			// so changing its parameters stops the InstanceDescriptor conversion.
			this.month = month;
		}

		internal MonthLook( UltraCalendarLook owningCalendarLook, YearMonthEnum month )
		{
			this.month = month;
			this.owningCalendarLook = owningCalendarLook;
		}
		#endregion Constructors

		#region Data

		private UltraCalendarLook owningCalendarLook;

		private AppearanceHolder appearance;
		private AppearanceHolder dayAppearance;
		private AppearanceHolder headerAppearance;

		private DaysOfMonthLookCollection daysOfMonth;

		private YearMonthEnum month = YearMonthEnum.January;

		#endregion Data

		#region Fields
		
		private const string serializeTag = "Tag";
		private const string serializeAppearance = "Appearance";
		private const string serializeDayAppearance = "DayAppearance";
		private const string serializeHeaderAppearance = "HeaderAppearance";
		private const string serializeMonth = "Month";
		private const string serializeDaysOfMonth = "DaysOfMonth";
		#endregion Fields

		#region SerializationConstructor

		/// <summary>
		/// SerializationConstructor.
		/// </summary>
		/// <param name="info">The SerializationInfo holding the serialized data.</param>
		/// <param name="context">The StreamingContext of the deserialization.</param>
		protected MonthLook( SerializationInfo info, StreamingContext context )
		{
			// Reset runs before reading, so any appearance or day-look entry that is absent stays
			// in its default state.
			this.Reset();
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name )
				{
					case serializeDaysOfMonth:
						this.daysOfMonth = (DaysOfMonthLookCollection)Utils.DeserializeProperty( entry, typeof(DaysOfMonthLookCollection), this.daysOfMonth );
						break;

					case serializeMonth:
						// A stored integer that is not a defined YearMonthEnum value is ignored,
						// and the month keeps its January default.
						int value = (int)Utils.DeserializeProperty( entry, typeof( YearMonthEnum ), this.month );
						if (Enum.IsDefined( typeof( YearMonthEnum ), value ) == false )
							// Invalid value, will use default
							break;
						this.month = (YearMonthEnum)value;					
						break;
					
					case serializeAppearance:
						this.appearance = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), this.appearance );
						break;

					case serializeDayAppearance:
						this.dayAppearance = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), this.dayAppearance );
						break;

					case serializeHeaderAppearance:
						this.headerAppearance = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), this.headerAppearance );
						break;

					case serializeTag:
						this.DeserializeTag( entry );
						break;

					// Not supported property, this should not happen unless there are some internal error.
					default:
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder();
						sb.Append("Invalid entry in de-serialization constructor.\n\r");
						sb.Append("Object being de-serialized:" + this.GetType().Name + "\n\r");
						sb.Append("Invalid Entry:" + entry.ObjectType.Name + "\n\r");
						break;
					}
				}
			}

			if (this.appearance != null)
				this.appearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
			if (this.dayAppearance != null)
				this.dayAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
			if (this.headerAppearance != null)
				this.headerAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
		}
		#endregion SerializationConstructor

	
		#region GetObjectData
		/// <summary>
		/// Populates a SerializationInfo instance with data needed to serialize an object.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate.</param>
		/// <param name="context">The StreamingContext of the serialization.</param>
		[SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{			
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			// The month is always written. The appearances and day looks are written only when
			// they hold state.
			Utils.SerializeProperty( info, serializeMonth, this.month );

			this.SerializeTag( info );

			if ( this.ShouldSerializeAppearance() )
				Utils.SerializeProperty( info, serializeAppearance, this.appearance );

			if ( this.ShouldSerializeDayAppearance() )
				Utils.SerializeProperty( info, serializeDayAppearance, this.dayAppearance );

			if ( this.ShouldSerializeHeaderAppearance() )
				Utils.SerializeProperty( info, serializeHeaderAppearance, this.headerAppearance );

			if ( this.ShouldSerializeDaysOfMonth() )
				Utils.SerializeProperty( info, serializeDaysOfMonth, this.daysOfMonth );

		}
		#endregion GetObjectData
		
		#region InitCalendarLook
		/// <summary>
		/// Points any existing appearance holders at the owning look's Appearances collection. When
		/// the owner is null, the holders keep whatever collection they already had. The day looks
		/// receive the owner even when it is null.
		/// </summary>
		internal void InitCalendarLook(UltraCalendarLook owningCalendarLook)
		{
			this.owningCalendarLook = owningCalendarLook;

			if (this.owningCalendarLook != null)
			{
				if (this.appearance != null)
					this.appearance.Collection = this.CalendarLook.Appearances;

				if (this.dayAppearance != null)
					this.dayAppearance.Collection = this.CalendarLook.Appearances;

				if (this.headerAppearance != null)
					this.headerAppearance.Collection = this.CalendarLook.Appearances;
			}

			if ( this.daysOfMonth != null )
				this.daysOfMonth.InitCalendarLook( this.CalendarLook );
		}
		#endregion InitCalendarLook

		#region CalendarLook
		/// <summary>
		/// Returns the calendar look associated with this month look or null if none.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public UltraCalendarLook CalendarLook
		{
			get
			{
				return this.owningCalendarLook;
			}
		}
		#endregion CalendarLook

		#region Appearance

		/// <summary>
		/// Determines the appearance of the month inthe month view calendar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_MonthLook_P_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				if ( this.appearance == null )
				{
					this.appearance = new AppearanceHolder();
					this.appearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// The collection is reassigned on every read, so a holder created before an owner
				// was set picks up the owner's Appearances once it exists.
				if( this.CalendarLook != null )
					this.appearance.Collection = this.CalendarLook.Appearances;

				return this.appearance.Appearance;
			}
			set
			{
				// Assignment and notification are skipped only when a holder exists, already has
				// an appearance, and the new value is the same one.
				if ( this.appearance == null || 
					 this.appearance.HasAppearance == false ||
					 value != this.appearance.Appearance )
				{                
					if ( this.appearance == null )
					{
						this.appearance = new AppearanceHolder();
						this.appearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}
                
					if( this.CalendarLook != null )
						this.appearance.Collection = this.CalendarLook.Appearances;

					this.appearance.Appearance = value;            
					this.NotifyPropChange( (Enum)PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true if this instance has had its <see cref="Appearance"/> property set.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get
			{ 
				return this.appearance != null &&
					   this.appearance.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the contents of <see cref="Appearance"/> should be serialized.
		/// </summary>
		protected bool ShouldSerializeAppearance()
		{
			// Needs both a set appearance and one that reports state to save. A set but empty
			// appearance is not written.
			return this.HasAppearance && this.appearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets the contents of <see cref="Appearance"/>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{ 
			if( this.HasAppearance )
			{
				this.appearance.Reset();
				this.NotifyPropChange( (Enum)PropertyIds.Appearance );
			}
		}
	
		#endregion Appearance

		#region DayAppearance

		/// <summary>
		/// Determines the day appearance for the month in the month view calendar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_MonthLook_P_DayAppearance")]
		public AppearanceBase DayAppearance
		{
			get
			{
				if ( this.dayAppearance == null )
				{
					this.dayAppearance = new AppearanceHolder();
					this.dayAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if( this.CalendarLook != null )
					this.dayAppearance.Collection = this.CalendarLook.Appearances;

				return this.dayAppearance.Appearance;
			}
			set
			{
				// Same skip rule as the Appearance setter: no change when the holder already has
				// this value.
				if ( this.dayAppearance == null || 
					this.dayAppearance.HasAppearance == false ||
					value != this.dayAppearance.Appearance )
				{                
					if ( this.dayAppearance == null )
					{
						this.dayAppearance = new AppearanceHolder();
						this.dayAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}
                
					if( this.CalendarLook != null )
						this.dayAppearance.Collection = this.CalendarLook.Appearances;

					this.dayAppearance.Appearance = value;            
					this.NotifyPropChange( (Enum)PropertyIds.DayAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if this instance has had its <see cref="DayAppearance"/> property set.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasDayAppearance
		{
			get
			{ 
				return this.dayAppearance != null &&
					this.dayAppearance.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the contents of <see cref="DayAppearance"/> should be serialized.
		/// </summary>
		protected bool ShouldSerializeDayAppearance()
		{
			// Needs both a set day appearance and one that reports state to save.
			return this.HasDayAppearance && this.dayAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets the contents of <see cref="DayAppearance"/>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDayAppearance()
		{ 
			if( this.HasDayAppearance )
			{
				this.dayAppearance.Reset();
				this.NotifyPropChange( (Enum)PropertyIds.DayAppearance );
			}
		}
	
		#endregion DayAppearance

		#region HeaderAppearance

		/// <summary>
		/// Determines the header appearance of the month in the month view calendar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_MonthLook_P_HeaderAppearance")]
		public AppearanceBase HeaderAppearance
		{
			get
			{
				if ( this.headerAppearance == null )
				{
					this.headerAppearance = new AppearanceHolder();
					this.headerAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if( this.CalendarLook != null )
					this.headerAppearance.Collection = this.CalendarLook.Appearances;
	
				return this.headerAppearance.Appearance;
			}
			set
			{
				// Same skip rule as the Appearance setter: no change when the holder already has
				// this value.
				if ( this.headerAppearance == null || 
					this.headerAppearance.HasAppearance == false ||
					value != this.headerAppearance.Appearance )
				{                
					if ( this.headerAppearance == null )
					{
						this.headerAppearance = new AppearanceHolder();
						this.headerAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}
                
					if( this.CalendarLook != null )
						this.headerAppearance.Collection = this.CalendarLook.Appearances;

					this.headerAppearance.Appearance = value;            
					this.NotifyPropChange( (Enum)PropertyIds.HeaderAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if this instance has had its <see cref="HeaderAppearance"/> property set.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHeaderAppearance
		{
			get
			{ 
				return this.headerAppearance != null &&
					this.headerAppearance.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the contents of <see cref="HeaderAppearance"/> should be serialized.
		/// </summary>
		protected bool ShouldSerializeHeaderAppearance()
		{
			// Needs both a set header appearance and one that reports state to save.
			return this.HasHeaderAppearance && this.headerAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets the contents of <see cref="HeaderAppearance"/>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHeaderAppearance()
		{ 
			if( this.HasHeaderAppearance )
			{
				this.headerAppearance.Reset();
				this.NotifyPropChange( (Enum)PropertyIds.HeaderAppearance );
			}
		}
	
		#endregion HeaderAppearance

		#region Month

		/// <summary>
		/// Determines to which month the current instance is going to be applied.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_MonthLook_P_Month")]
		public YearMonthEnum Month
		{
			get
			{
				return this.month;
			}
		}

		#endregion Month

		#region ToString
		/// <summary>
		/// Returns string representation of the object.
		/// </summary>
		/// <returns>String representation of the object.</returns>
		public override string ToString()
		{
			// The enum's integer value is padded to two characters, and the month name comes from
			// the current culture's DateTimeFormat.
			return string.Format( "MonthLook [{0}] - {1}", ((int)this.month).ToString().PadLeft(2), CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName( (int)this.month ) );
		}
		#endregion ToString

		#region Reset

		/// <summary>
		/// Resets all properties to their default state.
		/// </summary>
		public void Reset()
		{
			// Each reset raises a change notification only for a part that was actually set.
			this.ResetTag();
			this.ResetAppearance();
			this.ResetDayAppearance();
			this.ResetHeaderAppearance();
			this.ResetDaysOfMonth();
		}
		#endregion Reset

		#region ShouldSerialize
		/// <summary>
		/// Returns true if there is something to be serialized.
		/// </summary>
		public bool ShouldSerialize()
		{
			return ( this.ShouldSerializeTag() ||
					 this.ShouldSerializeAppearance() ||
					 this.ShouldSerializeDayAppearance() ||
					 this.ShouldSerializeHeaderAppearance() ||
					 this.ShouldSerializeDaysOfMonth() );
		}
		#endregion ShouldSerialize

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when one of the sub objects of this instance has been changed.
		/// </summary>
		/// <param name="propChange">Information about the modified property.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Changes are matched against each holder's RootAppearance. A change from an
			// appearance that was never set falls through to the next check.
			if ( this.HasAppearance && propChange.Source == this.appearance.RootAppearance )
			{
				this.NotifyPropChange( PropertyIds.Appearance, propChange );
			}
			else if ( this.HasDayAppearance && propChange.Source == this.dayAppearance.RootAppearance )
			{
				this.NotifyPropChange( PropertyIds.DayAppearance, propChange );
			}
			else if ( this.HasHeaderAppearance && propChange.Source == this.headerAppearance.RootAppearance )
			{
				this.NotifyPropChange( PropertyIds.HeaderAppearance, propChange );
			}
			else if ( propChange.Source == this.daysOfMonth )
			{
				this.NotifyPropChange( PropertyIds.DaysOfMonthLook, propChange );
			}
		}
		#endregion OnSubObjectPropChanged

		#region DaysOfMonth

		/// <summary>
		/// Gets a collection of <see cref="DayLook"/> instances.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal DaysOfMonthLookCollection DaysOfMonth
		{
			get
			{
				if ( this.daysOfMonth == null )
				{
					// The collection is created with the current CalendarLook, which may still be
					// null. InitCalendarLook supplies the owner later.
					this.daysOfMonth = new DaysOfMonthLookCollection( this.CalendarLook );
					this.daysOfMonth.SubObjectPropChanged +=new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}
				return this.daysOfMonth;
			}
		}

		internal bool ShouldSerializeDaysOfMonth()
		{
			return this.daysOfMonth != null && this.daysOfMonth.ShouldSerialize();
		}

		internal void ResetDaysOfMonth()
		{			
			if ( this.daysOfMonth != null )
				this.daysOfMonth.Reset();
		}
		#endregion DaysOfMonth DaysOfMonth

		#region MonthLookTypeConverter

		/// <summary>
		/// Type converter for <see cref="MonthLook"/> instances.
		/// </summary>
		public sealed class MonthLookTypeConverter : ExpandableObjectConverter
		{
			#region CanConvertTo
			/// <summary>
			/// Returns whether this converter can convert an object of the given type 
			/// to the type of this converter, using the specified context.
			/// </summary>
			/// <param name="context">An IServiceProvider that provides a container for design-time services.</param>
			/// <param name="destinationType">A Type that represents the type you want to convert to.</param>
			/// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
			public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType) 
			{
				// InstanceDescriptor support lets design-time code generation emit a constructor
				// call for this type.
				if (destinationType == typeof(InstanceDescriptor))
					return true;

				return base.CanConvertTo (context, destinationType);
			}
			#endregion CanConvertTo

			#region ConvertTo

			/// <summary>
			/// Converts the given value object to the specified type, using the specified context and culture information.
			/// </summary>
			/// <param name="context">An IServiceProvider that provides a container for design-time services.</param>
			/// <param name="culture">The CCultureInfo. If null is passed, the current culture is assumed.</param>
			/// <param name="value">The Object to convert.</param>
			/// <param name="destinationType">The Type to convert the value parameter to.</param>
			/// <returns>An Object that represents the converted value.</returns>
			public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, 
								   CultureInfo culture, 
								   object value, 
								   Type destinationType) 
			{
				// A null destination type is rejected before any conversion is attempted.
				if (destinationType == null)
				{
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_28"));
				}

				if (  destinationType == typeof(InstanceDescriptor) &&
					value is MonthLook )
				{
					MonthLook dl = (MonthLook)value;

					ConstructorInfo ci = typeof(MonthLook).GetConstructor( new Type[]{ typeof(YearMonthEnum)} );
					// Only the month goes into the descriptor, and the final false marks the
					// description as incomplete. If the constructor cannot be found, the base
					// converter handles the request.
					if ( ci != null )
					{
						return new InstanceDescriptor( ci, new object[] { dl.month}, false );
					}
				}
                
				return base.ConvertTo(context, culture, value, destinationType);
			}

			#endregion ConvertTo
		}
		#endregion MonthLookTypeConverter
	}
}
