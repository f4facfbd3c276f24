using System;

namespace Infragistics.Win.UltraWinSchedule
{
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using Infragistics.Shared;
    using System.Runtime.Serialization;
    using Infragistics.Shared.Serialization;
    using System.Security.Permissions;

    /// <summary>
    /// Provides properties for member weeks in the UltraCalendarLook.WeeksOfYearLookCollection.
    /// </summary>
    /// <remarks>WeekLooks are wrapped in the collection object <b>WeeksOfYearLookCollection</b>, which is property of the UltraCalendarLook.</remarks>
    /// <seealso cref="UltraCalendarLook"/>
    [Serializable(), TypeConverter(typeof(WeekLookTypeConverter))]
    public class WeekLook : SubObjectBase, ISerializable
    {
        #region Type Converter

        /// <summary>
        /// WeekLookTypeConverter type converter.
        /// </summary>
        public sealed class WeekLookTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Returns whether this converter can convert the object to the specified type.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="destinationType"></param>
			/// <returns></returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// Claiming InstanceDescriptor support lets the designer emit code that rebuilds a
				// WeekLook through its public int constructor instead of leaving it out.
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

				// Only WeekLook values get an InstanceDescriptor; any other value or target type
				// goes to the ExpandableObjectConverter base.
				if(destinationType == typeof(InstanceDescriptor) && value is WeekLook)
				{
					WeekLook weekLook = (WeekLook)value;

					// This looks up the public WeekLook(int) overload. The internal overload that
					// takes an owner cannot be called from generated code, so the owner is
					// attached later through InitCalendarLook.
					System.Reflection.ConstructorInfo ctorInfo = typeof(WeekLook).GetConstructor(new Type[]{typeof(int)});
					if(ctorInfo != null)
					{
						// Only the week number goes into the descriptor. Passing false marks it as
						// incomplete, so the designer also writes out the visible Appearance,
						// DayAppearance and HeaderAppearance properties.
						return new InstanceDescriptor(ctorInfo, new object[]{ weekLook.weekNumber  }, false);
					}
				}

				// This is also reached when the constructor lookup returns null, so the base
				// converter handles the value in that case.
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

        #endregion Type Converter

        #region Member Variables

        /// <summary>
        /// This stays null for instances made by the public constructor until InitCalendarLook
        /// runs. Until then the appearance holders are not tied to any Appearances collection.
        /// </summary>
        private UltraCalendarLook owningCalendarLook = null;        
        /// <summary>
        /// All three holders are created lazily on first get or set. A null holder means the
        /// property has never been touched, and the Has* and ShouldSerialize* members all treat it
        /// as unset.
        /// </summary>
        private AppearanceHolder dayAppearance = null;
        private AppearanceHolder headerAppearance = null;        
        private AppearanceHolder appearance = null;
        /// <summary>
        /// This is the one-based position in WeeksOfYearLookCollection; GetSubObjectPosition
        /// returns it as the slot index. It is written by the constructors and by deserialization
        /// only, and there is no setter.
        /// </summary>
        private int weekNumber = 1;

        #region PropertSerialized

        /// <summary>
        /// These names are the SerializationInfo keys. They must stay identical between
        /// GetObjectData and the deserialization constructor, or previously saved data will no
        /// longer load into the matching field.
        /// </summary>
        private const string serializeTag = "Tag";
        private const string serializeAppearance = "Appearance";        
        private const string serializeDayAppearance = "DayAppearance";
        private const string serializeHeaderAppearance = "HeaderAppearance";
        private const string serializeWeekNumber = "WeekNumber";

        #endregion PropertSerialized

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Initialize a WeekLook object
        /// </summary>
        /// <param name="weekNumber">member week being wrapped</param>
        public WeekLook(int weekNumber)
        {
            // The public overload leaves owningCalendarLook null. This is the path used by
            // designer-generated code, which goes through the InstanceDescriptor above.
            this.weekNumber = weekNumber;
        }

        /// <summary>
        /// initializes a new instance of <see cref="WeekLook"/> that is a member of the specified <see cref="UltraCalendarLook"/> object.
        /// <seealso cref="CalendarLook"/>
        /// </summary>
        /// <param name="owningCalendarLook">the object that owns this instance.</param>
        /// <param name="weekNumber">the week being wrapped</param>
        internal WeekLook(UltraCalendarLook owningCalendarLook, int weekNumber)
        {
            // This overload is used by WeeksOfYearLookCollection.CreateSubObject, so items the
            // collection creates are tied to their owner from the start.
            this.weekNumber = weekNumber;
            this.owningCalendarLook = owningCalendarLook;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Infragistics.Win.UltraWinSchedule.WeekLook"/>
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> that contains all the information required to serialize the <see cref="WeekLook"/></param>
        /// <param name="context">A <see cref="StreamingContext"/> that specifies the source and destination of the <see cref="WeekLook"/></param>
        protected WeekLook(SerializationInfo info, StreamingContext context)
        {
            // Reset runs before any entry is read, so a key missing from the stream leaves its
            // property at the default. At this point all holders are still null, so the appearance
            // resets do nothing and send no notifications.
            this.Reset();

            // Entries are matched by name rather than read in a fixed order, so the order they
            // were written in does not matter.
            SerializationInfoEnumerator siEnum = info.GetEnumerator();
            while (siEnum.MoveNext())
            {
                SerializationEntry entry = siEnum.Current;
                switch (entry.Name)
                {
                    // The third argument is the fallback value Utils.DeserializeProperty is given,
                    // here the current field value.
                    case serializeWeekNumber: this.weekNumber = (int)Utils.DeserializeProperty(entry, typeof(int), this.weekNumber);
                        break;                        
                    // A holder restored here has no Collection and no SubObjectPropChanged handler
                    // yet. InitCalendarLook sets the Collection once an owner is known, and the
                    // handler is attached once all entries have been read.
                    case serializeAppearance: this.appearance = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.appearance);
                        break;
                    case serializeDayAppearance: this.dayAppearance = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.dayAppearance);
                        break;
                    case serializeHeaderAppearance: this.headerAppearance = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.headerAppearance);
                        break;
                    // The "Tag" key belongs to SubObjectBase, so reading it is handed back to the
                    // base class.
                    case serializeTag: //from SubObjectBase
                        this.DeserializeTag(entry);
                        break;
                    default:
                        System.Text.StringBuilder warning = new System.Text.StringBuilder();
                        warning.Append("Invalid entry in de-serialization constructor.\n\r");
                        warning.Append("Object being de-serialized:" + this.GetType().Name + "\n\r");
                        warning.Append("Invalid Entry:" + entry.ObjectType.Name + "\n\r");
                        break;
                }
            }

            if (this.appearance != null)
                this.appearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
            if (this.dayAppearance != null)
                this.dayAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
            if (this.headerAppearance != null)
                this.headerAppearance.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);

        }
        #endregion Constructor     

        #region Methods
        /// <summary>
        /// Writing serialization data requires the SerializationFormatter permission on the caller.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A fixed AssemblyName makes the stream name this assembly without a version. It is
            // then resolved by name when the stream is read back.
            info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

            // The week number is always written, because a restored item has to return to the same
            // collection slot. The appearances below are written only when set.
            Utils.SerializeProperty(info, serializeWeekNumber, this.weekNumber);
            this.SerializeTag(info); //from SubObjectBase	
				
			if(ShouldSerializeAppearance())
			{
				Utils.SerializeProperty(info, serializeAppearance, this.appearance);
			}

			if(ShouldSerializeDayAppearance())
			{
				Utils.SerializeProperty(info, serializeDayAppearance, this.dayAppearance);
			}

			if(ShouldSerializeHeaderAppearance())
			{
				Utils.SerializeProperty(info, serializeHeaderAppearance, this.headerAppearance);
			}
		}

		/// <summary>
		/// This connects the week to an owner after construction, whether it was deserialized or
		/// built by the designer. Passing null only clears the owner, and the holders keep their
		/// current Collection.
		/// </summary>
		internal void InitCalendarLook(UltraCalendarLook owningCalendarLook)
        {
            this.owningCalendarLook = owningCalendarLook;

            if (this.owningCalendarLook != null)
            {
                // Each existing holder is pointed at the owner's shared Appearances collection.
                // Holders that are still null pick it up on first use in the property accessors.
                if (this.appearance != null)                
                    this.appearance.Collection = this.CalendarLook.Appearances;
                
                if (this.dayAppearance != null)                
                    this.dayAppearance.Collection = this.CalendarLook.Appearances;
                
                if (headerAppearance != null)                
                    this.headerAppearance.Collection = this.CalendarLook.Appearances;                
            }
        }
        #region CalendarLook   

        /// <summary>
        /// Gets the <see cref="UltraCalendarLook"/> that owns this instance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
        /// Gets or sets the appearance associated with this instance of <see cref="WeekLook"/>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_WeekLook_P_Appearance")]
        public AppearanceBase Appearance
        {
            // The getter never returns null, because it creates the holder on first read. Reading
            // the property alone does not make HasAppearance true; that comes from the holder's
            // own state.
            get
            {
                //instantiate if it doesn't exist, and hook up events
                if (this.appearance == null)
                {
                    this.appearance = new AppearanceHolder();
                    this.appearance.SubObjectPropChanged +=new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                // The Collection is refreshed on every read, so the holder follows the current
                // owner even if InitCalendarLook ran before the holder existed.
                if (this.CalendarLook != null)
                {
                    this.appearance.Collection=this.CalendarLook.Appearances; 
                }

                return this.appearance.Appearance;
            }

            set
            {
                // The assignment and notification are skipped only when a holder already has an
                // appearance equal to value. An empty or missing holder is always written, even
                // when value is null.
                if ((this.appearance == null || !(this.appearance.HasAppearance)) || (value != this.appearance.Appearance))
                {
                    //instantiate if it doesn't exist, and hook up events
                    if (this.appearance == null)
                    {
                        this.appearance = new AppearanceHolder();
                        this.appearance.SubObjectPropChanged +=new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    if (this.CalendarLook != null)                    
                        this.appearance.Collection=this.CalendarLook.Appearances;
                    

                    // The Collection has to be set before Appearance is assigned, because the
                    // owner's Appearances are attached before the value is stored.
                    this.appearance.Appearance = value;
                    // This raises the Appearance change. Later edits inside the appearance object
                    // arrive through SubObjectPropChangeHandler and OnSubObjectPropChanged
                    // instead.
                    this.NotifyPropChange(PropertyIds.Appearance);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating if this instance has Appearance.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance
        {
            get
            {
                // This is false both when the holder was never created and when it exists but
                // holds no appearance.
                return (this.appearance != null && this.appearance.HasAppearance);
            }
        }

		/// <summary>
		/// Returns true if the Appearance of this object should be serialized.
		/// </summary>
		/// <returns>True if the Appearance of this object should be serialized.</returns>
		protected bool ShouldSerializeAppearance()
		{
			// HasAppearance is checked first, so the holder call is never made when appearance is
			// null.
			return this.HasAppearance && this.appearance.ShouldSerialize();
		}

        /// <summary>
        /// Resets the Appearance associated with this instance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance()
        {
            // Resetting an unset appearance does nothing and sends no notification, so the Reset
            // call in the deserialization constructor stays silent.
            if (this.HasAppearance)
            {
                this.appearance.Reset();
                this.NotifyPropChange(PropertyIds.Appearance);
            }
        }
        #endregion Appearance
       #region DayAppearance
        /// <summary>
        /// Gets or sets the DayAppearance associated with this instance.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_WeekLook_P_DayAppearance")]
        public AppearanceBase DayAppearance
        {
            // This follows the same lazy-create and collection-refresh pattern as Appearance,
            // applied to dayAppearance.
            get
            {

                //instantiate if it doesn't exist, and hook up events
                if (this.dayAppearance == null)
                {
                    this.dayAppearance = new AppearanceHolder();
                    this.dayAppearance.SubObjectPropChanged +=new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                if (this.CalendarLook != null)
                    this.dayAppearance.Collection=this.CalendarLook.Appearances;
 
                return this.dayAppearance.Appearance;
            }

            set
            {
                // The write is skipped only when an existing dayAppearance holder already holds
                // value.
                if ((this.dayAppearance == null || !(this.dayAppearance.HasAppearance)) || (value != this.dayAppearance.Appearance))
                {
                    //instantiate if it doesn't exist, and hook up events
                    if (this.dayAppearance == null)
                    {
                        this.dayAppearance = new AppearanceHolder();
                        this.dayAppearance.SubObjectPropChanged +=new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    if (this.CalendarLook != null)
                        this.dayAppearance.Collection=this.CalendarLook.Appearances;

                    this.dayAppearance.Appearance = value;
                    // This reports the change as DayAppearance, which listeners use to tell it
                    // apart from the general and header appearances.
                    this.NotifyPropChange(PropertyIds.DayAppearance);
                }
            }
        }
        /// <summary>
        /// Gets a value indicating if this instance has DayAppearance.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasDayAppearance
        {
            get
            {
                return (this.dayAppearance != null && this.dayAppearance.HasAppearance);
            }
        }

		/// <summary>
		/// Returns true if DayAppearance of this instance should be serialized.
		/// </summary>
		/// <returns>True if the DayAppearance of this object should be serialized.</returns>
		protected bool ShouldSerializeDayAppearance()
		{
			return this.HasDayAppearance && this.dayAppearance.ShouldSerialize();
		}
        
        /// <summary>
        /// Resets the DayAppearance associated with this instance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDayAppearance()
        {
            if (this.HasDayAppearance)
            {
                this.dayAppearance.Reset();
                this.NotifyPropChange(PropertyIds.DayAppearance);
            }
        }
        #endregion DayAppearance
        #region HeaderAppearance

        /// <summary>
        /// Gets or sets the appearance associated with the header of this instance
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_WeekLook_P_HeaderAppearance")]
        public AppearanceBase HeaderAppearance
        {
            // This follows the same lazy-create and collection-refresh pattern as Appearance,
            // applied to headerAppearance.
            get
            {

                //instantiate if it doesn't exist, and hook up events
                if (this.headerAppearance == null)
                {
                    this.headerAppearance = new AppearanceHolder();
                    this.headerAppearance.SubObjectPropChanged +=new PropChangeEventHandler(this.SubObjectPropChangeHandler);

                }

                if (this.CalendarLook != null)                
                    this.headerAppearance.Collection=this.CalendarLook.Appearances;
                
                return this.headerAppearance.Appearance;
            }

            set
            {
                // The write is skipped only when an existing headerAppearance holder already holds
                // value.
                if ((this.headerAppearance == null || !(this.headerAppearance.HasAppearance)) || (value != this.headerAppearance.Appearance))
                {
                    //instantiate if it doesn't exist, and hook up events
                    if (this.headerAppearance == null)
                    {
                        this.headerAppearance = new AppearanceHolder();
                        this.headerAppearance.SubObjectPropChanged +=new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    if (this.CalendarLook != null)
                        this.headerAppearance.Collection=this.CalendarLook.Appearances;

                    this.headerAppearance.Appearance = value;
                    this.NotifyPropChange(PropertyIds.HeaderAppearance);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating if this instance has HeaderAppearance.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasHeaderAppearance
        {
            get
            {
                return (this.headerAppearance != null && this.headerAppearance.HasAppearance);
            }
        }

		/// <summary>
		/// Returns true if HeaderAppearance of this instance should be serialized.
		/// </summary>
		/// <returns>True if the HeaderAppearance of this object should be serialized.</returns>
		protected bool ShouldSerializeHeaderAppearance()
		{
			return this.HasHeaderAppearance && this.headerAppearance.ShouldSerialize();
		}

		/// <summary>
        /// Resets the HeaderAppearance associated with this instance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetHeaderAppearance()
        {
            if (this.HasHeaderAppearance)
            {
                this.headerAppearance.Reset();
                this.NotifyPropChange(PropertyIds.HeaderAppearance);
            }
        }

        #endregion HeaderAppearance

        #region WeekNumber

        /// <summary>
        /// Gets the week value wrapped by this instance and can be used as an index into the collection.
        /// </summary>
        [LocalizedDescription("LD_WeekLook_P_WeekNumber"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int WeekNumber
        {
            get
            {
                return this.weekNumber;
            }
        }

        #endregion WeekNumber

        #region Reset

        /// <summary>
        /// Resets all the properties on this instance back to their default values
        /// </summary>
        public void Reset()
        {
            //Reset base class props
            base.ResetTag();

            // Each reset here raises its own notification only if that appearance was set, so a
            // week that was never styled resets without sending any change.
            this.ResetDayAppearance();
            this.ResetHeaderAppearance();
            this.ResetAppearance();                      
        }

        #endregion Reset

        #region ShouldSerialize
        /// <summary>
        /// Indicates if any properties have been changed
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerialize()
        {
            // This returns true if the Tag or any of the three appearances differs from its
            // default. The collection uses it to decide whether this week is persisted at all.
            return (base.ShouldSerializeTag() ||
                       this.ShouldSerializeDayAppearance() ||
                       this.ShouldSerializeHeaderAppearance() |
                       this.ShouldSerializeAppearance());
        }
        #endregion ShouldSerialize
        #region SubObjectPropChange

        /// <summary>
        /// For internal use only. Invoked when a child of this object has a prop change notification.
        /// </summary>
        /// <param name="propChange">The resulting PropertyChange object that bubbled up from the subproperties of this object.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // The source of the change is compared with each holder's RootAppearance to decide
            // which property id to forward. The first match wins, and a change from an
            // unrecognized source is dropped.
            if (this.HasDayAppearance && propChange.Source == this.dayAppearance.RootAppearance)
            {
                this.NotifyPropChange(PropertyIds.DayAppearance, propChange);
                return;
            }

            if (this.HasHeaderAppearance && propChange.Source == this.headerAppearance.RootAppearance)
            {
                this.NotifyPropChange(PropertyIds.HeaderAppearance, propChange);
                return;
            }

            if (this.HasAppearance && propChange.Source == this.appearance.RootAppearance)
            {
                this.NotifyPropChange(PropertyIds.Appearance, propChange);
                return;
            }
        }
        #endregion SubObjectPropChange

		#region ToString
        /// <summary>
        /// Provides a string value of the object.
        /// </summary>
        /// <returns>The name of the weekLook</returns>
        public override string ToString()
        {
			// PadLeft(2) keeps the two-digit numbers aligned, so week 5 displays as "WeekLook[ 5]"
			// and week 12 as "WeekLook[12]".
			return "WeekLook[" + this.weekNumber.ToString().PadLeft(2) + "]";
        }
		#endregion ToString
        #endregion Methods
    }
}
