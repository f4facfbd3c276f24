using System;

namespace Infragistics.Win.UltraWinSchedule
{
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using Infragistics.Shared.Serialization;
    using System.Runtime.Serialization;
    using Infragistics.Shared;
    using System.Security.Permissions;


    /// <summary>
    /// Provides properties for member weeks in the <see cref="UltraCalendarInfo"/> WeeksOfYear collection
    /// </summary>
    /// <seealso cref="UltraCalendarInfo"/>
    [Serializable(), TypeConverter(typeof(WeekOfYearTypeConverter))]
    public class WeekOfYear : SubObjectBase, ISerializable
    {
        #region TypeConverter

        /// <summary>
        /// TypeConvertor for <see cref="Infragistics.Win.UltraWinSchedule.WeekOfYear"/>
        /// </summary>
        public sealed class WeekOfYearTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Returns whether this converter can convert the object to the specified type.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="destinationType"></param>
			/// <returns></returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// Claiming InstanceDescriptor support lets the designer rebuild a WeekOfYear from
				// its public int constructor.
				if(destinationType == typeof(InstanceDescriptor))
				{
					return true;
				}

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts a value to a given type descriptor.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <param name="destinationType"></param>
			/// <returns></returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if(destinationType == null)
				{
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_28")); //"destinationType"
				}

				if(destinationType == typeof(InstanceDescriptor) && value is WeekOfYear)
				{
					WeekOfYear week = (WeekOfYear)value;

					System.Reflection.ConstructorInfo ctorInfo = typeof(WeekOfYear).GetConstructor(new Type[]{typeof(int)});
					if(ctorInfo != null)
					{
						// Only the week number is passed. The false flag makes the designer also
						// write Enabled, which is marked as visible.
						return new InstanceDescriptor(ctorInfo, new object[]{ week.weekNumber  }, false);
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
        #endregion TypeConverter

        #region Constants
        /// <summary>
        /// Defines a constant for the minimum value supported by the number of weeks
        /// </summary>
        internal const int minWeekNumber = 1;

        /// <summary>
        /// Defines a constant for the maximum value supported by the number of weeks
        /// </summary>
        internal const int maxWeekNumber = 54;

        #region Defaults

        /// <summary>
        /// Weeks start out enabled. Only a disabled week differs from this default and gets
        /// serialized.
        /// </summary>
        private const bool enabledDefault = true;

        #endregion Defaults

        #region PropertySerialization

        private const string serializeTag = "Tag";
        private const string serializeEnabled = "Enabled";
        private const string serializeWeekNumber = "WeekNumber";

        #endregion PropertSerialization

        #endregion Constants

        #region Member Variables

        private int weekNumber = 1;

        private bool enabled = WeekOfYear.enabledDefault;


        UltraCalendarInfo owningCalendarInfo = null;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="WeekOfYear"/> with the specified week.
        /// </summary>
        /// <param name="weekNumber">the member of the collection to wrap.</param>
        public WeekOfYear(int weekNumber)
        {
            // Both constructors reject numbers outside 1 to 54, so an item never holds a week
            // number that falls outside the collection slots.
            if (weekNumber < WeekOfYear.minWeekNumber || weekNumber > WeekOfYear.maxWeekNumber)
            {
                throw new ArgumentOutOfRangeException(SR.GetString("LER_Exception_381"),weekNumber,SR.GetString("LER_Exception_364",minWeekNumber,maxWeekNumber));
            }
            this.weekNumber = weekNumber;
        }

        /// <summary>
        /// This overload is used by WeeksOfYearCollection.CreateSubObject so that each item knows
        /// its owning UltraCalendarInfo.
        /// </summary>
        internal WeekOfYear(UltraCalendarInfo owningCalendarInfo, int weekNumber)
        {
            if (weekNumber < WeekOfYear.minWeekNumber || weekNumber > WeekOfYear.maxWeekNumber)
            {
                throw new ArgumentOutOfRangeException(SR.GetString("LER_Exception_381"),weekNumber,SR.GetString("LER_Exception_364",minWeekNumber,maxWeekNumber));
            }
            this.owningCalendarInfo = owningCalendarInfo;
            this.weekNumber = weekNumber;
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Resets the properties of this instance to their default values.
        /// </summary>
        public void Reset()
        {
            // ResetEnabled goes through the Enabled setter, so it notifies only if the week was
            // disabled.
            base.ResetTag();
            this.ResetEnabled();
        }

        internal void InitCalendarInfo(UltraCalendarInfo calendarInfo)
        {
            this.owningCalendarInfo = calendarInfo;
        }

        #region CalendarInfo

        /// <summary>
        /// Gets the effective <see cref="UltraCalendarInfo"/> for this instance.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public UltraCalendarInfo CalendarInfo
        {
            get
            {
                return this.owningCalendarInfo;
            }
        }

        #endregion CalendarInfo

        #region Hashcode override 
        /// <summary>
        /// Computes and returns the hashcode for this instance.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash is the week number itself, from 1 to 54, so two instances for the same week
            // hash alike.
            return this.weekNumber;
        }

        #endregion Hashcode override

        #region WeekNumber
        /// <summary>
        /// Gets the WeekNumber wrapped by this instance. Can be used as an index into the collection .
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int WeekNumber
        {
            get
            {
                return this.weekNumber;
            }
        }

        #endregion WeekNumber

        #region ShouldSerialize

        /// <summary>
        /// Indicates if any properties has been set.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerialize()
        {
            return (base.ShouldSerializeTag() ||
                    this.ShouldSerializeEnabled());
        }
        #endregion ShouldSerialize

        #region Serialization

        /// <summary>
        /// Initializes a new instance of <see cref="Infragistics.Win.UltraWinSchedule.WeekOfYear"/>
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> that contains all the information required to serialize the <see cref="WeekOfYear"/></param>
        /// <param name="context">A <see cref="StreamingContext"/> that specifies the source and destination of the <see cref="WeekOfYear"/></param>
        protected WeekOfYear(SerializationInfo info, StreamingContext context)
        {
            // Reset runs first so that keys missing from the stream leave Tag and Enabled at their
            // defaults. Enabled is already at its default here, so no notification is raised.
            this.Reset();

            SerializationInfoEnumerator siEnum = info.GetEnumerator();
            while (siEnum.MoveNext())
            {
                SerializationEntry entry = siEnum.Current;

                switch (entry.Name)
                {
                    case WeekOfYear.serializeTag:	//from SubObjectBase					
                        this.DeserializeTag(entry);
                        break;					


                    case WeekOfYear.serializeEnabled:								
                        this.enabled = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.enabled);
                        break;

                    case WeekOfYear.serializeWeekNumber:								
                        // The deserialized number is taken as read, without the 1 to 54 check the
                        // public constructors make.
                        this.weekNumber = (int)Utils.DeserializeProperty(entry, typeof(int), this.weekNumber);
                        break;
                }
            }

        }
		#region Serialization

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AssemblyName= "Infragistics.Win.UltraWinSchedule";

			// Enabled is written only when false. A missing key therefore reads back as true
			// through the Reset above.
			if (this.ShouldSerializeEnabled())
				Utils.SerializeProperty(info, WeekOfYear.serializeEnabled, this.enabled);
			this.SerializeTag(info); //from SubObjectBase	

            // The week number is always written so the item returns to the same slot when loaded.
            Utils.SerializeProperty(info, WeekOfYear.serializeWeekNumber, this.weekNumber);
        }
		#endregion Serialization
        #endregion Serialization
        

        #region Enabled

        /// <summary>
        /// Gets or sets whether the wrapped week can be selected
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
                // Assigning the current value sends no notification.
                if (value != this.enabled)
                {
                    this.enabled = value;

                    this.NotifyPropChange(PropertyIds.Enabled);
                }
            }
        }

        /// <summary>
        /// Returns whether this property should be serialized
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeEnabled()
        {
             // This is true only for a disabled week.
             return this.enabled != WeekOfYear.enabledDefault;
        }

        /// <summary>
        /// Resets the enabled property of a week back to the default value
        /// which for enabled is true
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetEnabled()
        {
            this.Enabled = WeekOfYear.enabledDefault;
        }
        #endregion Enabled
		#region ToString
        /// <summary>
        /// Provides a string value of the object.
        /// </summary>
        /// <returns>the name of the week</returns>
        public override string ToString()
        {
			// GetType().Name means subclasses show their own type name, for example "WeekOfYear[
			// 7]".
			return this.GetType().Name + "[" + this.weekNumber.ToString().PadLeft(2) + "]";
        }
		#endregion ToString
        #endregion Methods
    }

}
