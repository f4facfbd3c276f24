using System;
using System.Reflection;
using System.Text;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
    /// <summary>
    /// Object designed to encapsulate the data for an individual DateButton in the UltraCalendarCombo.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton.DateButtonTypeConverter))]
    public class DateButton : KeyedSubObjectBase, ISerializable
    {
        #region DateButton
        
        #region Member Varibles
        // Default values for the properties.
        private const DateButtonType typeDefault = DateButtonType.Today;

        private DateButtonType type;

        // Default values for the properties.
        private const DateButtonAction actionDefault = DateButtonAction.SelectDay;

        private DateButtonAction action;

        private const bool visibleDefault = true;

        private const string serializeCaption = "Caption";
        private const string serializeAction = "Action";
        private const string serializeType = "Type";
        private const string serializeDate = "Date";
        private const string serializeToolTip = "ToolTip";
        private const string serializeTag = "Tag";
        private const string serializeVisible = "Visible";

        private UltraMonthViewMultiBase monthViewControl;

        /// <summary>
        /// Every internal constructor goes through here, so a button created with an owner always
        /// has a non-null owner; the public and deserializing constructors leave the owner null
        /// until InitOwningControl is called.
        /// </summary>
        private void InitControlProps(UltraMonthViewMultiBase owningControl, DateButtonType type, string caption)
        {
            if (owningControl == null)
                throw new ArgumentNullException();

            this.monthViewControl = owningControl;
            this.type = type;
            this.caption = caption;
        }

        private string caption = DateButton.captionDefault;
        private DateTime date = DateButton.dateDefault;
        private string toolTip = DateButton.toolTipDefault;
        private bool visible = DateButton.visibleDefault;
        #endregion

        #region Constructor Methods
        /// <summary>
        /// Creates an instance of DateButton object.
        /// </summary>
        public DateButton()
        {
            // Only the caption is set here; type and action keep their field defaults.
            this.caption = this.DefaultCaption(DateButtonType.Today);
        }

        internal DateButton(string key, UltraMonthViewMultiBase owningControl, DateButtonType type ) : base( key )
		{
			this.InitControlProps( owningControl, type, this.DefaultCaption( type ) );
		}

		internal DateButton( string key, UltraMonthViewMultiBase owningControl, DateButtonType type, string caption ) : base( key )
		{
			this.InitControlProps( owningControl, type, caption );
		}

        internal DateButton(UltraMonthViewMultiBase owningControl, DateButtonType type)
        {
			this.InitControlProps( owningControl, type, this.DefaultCaption( type ) );
        }

        internal DateButton(UltraMonthViewMultiBase owningControl, DateButtonType type, string caption)
        {
			this.InitControlProps( owningControl, type, caption );
        }

        /// <summary>
        /// Used when deserializing.
        /// </summary>
        /// <param name="info">The serialization info for the object being deserialized</param>
        /// <param name="context">Specifies where the object is being deserialized from.</param>
        protected DateButton( System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context )
        {         
            // Entries are matched by name, so order does not matter and unknown names other than
            // Key are ignored.
            System.Runtime.Serialization.SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while ( enumerator.MoveNext() )
            {
                System.Runtime.Serialization.SerializationEntry entry = enumerator.Current;
                switch ( entry.Name )
                {
                    case DateButton.serializeCaption:
                        this.caption = (string)Utils.DeserializeProperty(entry, typeof(string), this.caption);
                        break;
                    case DateButton.serializeType:
                        this.type = (DateButtonType)Utils.DeserializeProperty(entry, typeof(DateButtonType), this.type);
                        break;
                    case DateButton.serializeAction:
                        this.action = (DateButtonAction)Utils.DeserializeProperty(entry, typeof(DateButtonAction), this.action);
                        break;
                    case DateButton.serializeDate:
                        this.date = (DateTime)Utils.DeserializeProperty(entry, typeof(DateTime), this.date);
                        break;
                    case DateButton.serializeToolTip:
                        this.toolTip = (string)Utils.DeserializeProperty(entry, typeof(string), this.toolTip);
                        break;
                    case DateButton.serializeTag:
                        this.DeserializeTag(entry);
                        break;
                    case DateButton.serializeVisible:
                        this.visible = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.visible);
                        break;
                    // Key has no named constant; it is matched by its literal name, the same one
                    // used when serializing.
                    default:
                        // We need to serialize and deserialize the key.
                        // 
                        if ("Key" == entry.Name)
                            this.Key = (string)Utils.DeserializeProperty(entry, typeof(string), this.Key);
                        break;
                }
            }         
        }
        #endregion

        /// <summary>
        /// Dynamically alters the Button's Caption String.
        /// </summary>
        /// <param name="newCaption">The string the DateButton's caption should become.</param>
        public void setCaption(string newCaption)
        {
            this.caption = newCaption;
        }

        #region ISerializable Members

        /// <summary>
        /// Writes only properties that differ from their defaults; the deserializing constructor
        /// leaves fields it does not find at their initial values.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Fixed assembly name so streams read back against this assembly whatever the calling
            // assembly is.
            info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

            // Serialize the Action
            if (this.ShouldSerializeAction())
                Utils.SerializeProperty(info, DateButton.serializeAction, (int)this.action);

            // Serialize the Type
            if (this.ShouldSerializeType())
                Utils.SerializeProperty(info, DateButton.serializeType, this.type);

            // Serialize the Caption
            if (this.ShouldSerializeCaption())
                Utils.SerializeProperty(info, DateButton.serializeCaption, this.caption);

            // Serialize the Date
            if (this.ShouldSerializeDate())
                Utils.SerializeProperty(info, DateButton.serializeDate, this.date);

            // Serialize the Tag
            this.SerializeTag(info);

            // Serialize the ToolTip
            if (this.ShouldSerializeToolTip())
                Utils.SerializeProperty(info, DateButton.serializeToolTip, this.toolTip);

            // Serialize the Visible
            if (this.ShouldSerializeVisible())
                Utils.SerializeProperty(info, DateButton.serializeVisible, this.Visible);

            // We need to serialize and deserialize the key.
            // 
            if (this.ShouldSerializeKey())
                Utils.SerializeProperty(info, "Key", this.Key);
        }

        internal void InitOwningControl(UltraMonthViewMultiBase owningControl)
        {
            this.monthViewControl = owningControl;
        }
        #endregion

		#region ShouldSerialize
		/// <summary>
		/// Returns true only if all properties are to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerialize()
		{
			return true;
		}
		#endregion //ShouldSerialize

        #region Reset
        /// <summary>
        /// Resets the date button to default values.
        /// </summary>
        public void Reset()
        {
			this.ResetAction();
            this.ResetCaption();
            this.ResetDate();
            this.ResetTag();
            this.ResetToolTip();
            this.ResetVisible();
            this.ResetType();
            // We need to serialize and deserialize the key.
            // 
            this.ResetKey();
        }
        #endregion

        #region DefaultCaption
        
        private string DefaultCaption( DateButtonType type )
		{
			switch ( type )
			{
				case DateButtonType.ActiveDay:
					return SR.GetString( "LDR_DateButton_DefCaption_Active" );
				case DateButtonType.Custom:
					return SR.GetString( "LDR_DateButton_DefCaption_Custom" );
				case DateButtonType.MaxDate:
					return SR.GetString( "LDR_DateButton_DefCaption_Max" );
				case DateButtonType.MinDate:
					return SR.GetString( "LDR_DateButton_DefCaption_Min" );
				case DateButtonType.NullDate:
					return SR.GetString( "LDR_DateButton_DefCaption_None" );
				// Today and any value not listed below fall back to the Today caption.
				default:
					return SR.GetString( "LDR_DateButton_DefCaption_Today" );
			}
		}

		#endregion

        #region Properties
        /// <summary>
        /// Gets/sets the visibility state of a Date Button element.
        /// </summary>
		/// <remarks>
		/// <para class="body"><b>Visible</b> is used to determine whether or not a date button will be
		/// shown and accessible to the UltraMonthViewMulti or UltraCalendarCombo control.</para>
		/// <para class="body"><b>Visible</b> can be used gain some performance when a <b>DateButton</b> actually needs
		/// to exist (for instance for the UltraMonthViewMultiBase control has a date button change event that requires it) but the 
		/// buttons doesn't otherwise actually need to be displayed.</para>
		/// </remarks>
        [LocalizedDescription("LD_DateButton_P_Visible")]
        [LocalizedCategory("LC_Appearance")]
        public bool Visible
        {
            get
            {
                return this.visible;
            }

            set
            {
                if (value == this.visible)
                    return;

                this.visible = value;
                base.NotifyPropChange((Enum)PropertyIds.Visible);
            }
        }
        /// <summary>
        /// Indicates whether the Visible property should be persisted.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeVisible()
        {
            return !this.visible;
        }
        /// <summary>
        /// Resets the Visible property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVisible()
        {
            this.Visible = DateButton.visibleDefault;
        }

        /// <summary>
        /// Gets/sets the behavior of a Date Button element.
        /// </summary>
        /// <remarks>
        /// <para class="body"><b>Type</b> is used to determine what type of 
        /// button is being represented.</para>
        /// <para class="body">For example, a <b>Custom</b> button type is typically intended to 
        /// perform a special function, configured by the user. In example, a <b>DateButtonType.Custom</b> 
        /// intended to move to a date one week from the current date may be coded as follows:</para>
        /// <para class="body">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</para>
        /// <para class="body"><b>DateButton</b> dateCustom = new DateButton(monthViewMulti, DateButtonType.Custom, SR.GetString("Today_Text");</para>
        /// <para class="body">dateCustom.Date = DateTime.Now.Add(TimeSpan.FromDays(7));</para>
        /// </remarks>
        [LocalizedDescription("LD_DateButton_P_Type")]
        [LocalizedCategory("LC_Behavior")]
        public DateButtonType Type
        {
            get
            {
                return this.type;
            }

            set
            {
                if (value != this.type)
                {
                    // The enum value is checked for being defined only when it changes, so an
                    // undefined value is rejected before it is stored.
                    if (!Enum.IsDefined(typeof(DateButtonType), value))
                        throw new ArgumentException();

                    this.type = value;
                    base.NotifyPropChange((Enum)PropertyIds.DateButtonType);
                }
            }
        }
        /// <summary>
        /// Indicates whether the Type property should be persisted.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeType()
        {
            return this.type != DateButton.typeDefault;
        }
        /// <summary>
        /// Resets the Type property to its default value.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetType()
        {
            this.Type = DateButton.typeDefault;
        }

        /// <summary>
        /// Gets/sets the action performed by a Date Button element.
        /// </summary>
        /// <remarks>
        /// <para class="body"><b>Action</b> is used to determine the action to occur when the 
        /// time button is pressed.</para>
        /// <para class="body">For example, in order to select the current date, regardless as to what 
        /// is currently being viewed:</para>
        /// <para class="body">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</para>
        /// <para class="body"><b>DateButton.Action</b> =</para>
        /// <para class="body"><b>DateButtonAction.SelectToday</b>;</para>
        /// </remarks>
        [LocalizedDescription("LD_DateButton_P_Action")]
        [LocalizedCategory("LC_Behavior")]
        public DateButtonAction Action
        {
            get
            {
                return this.action;
            }

            set
            {
                if (value != this.action)
                {
                    if (!Enum.IsDefined(typeof(DateButtonAction), value))
                        throw new ArgumentException();

                    this.action = value;
                    base.NotifyPropChange((Enum)PropertyIds.DateButtonAction);
                }
            }
        }
        /// <summary>
        /// Indicates whether the Action property should be persisted.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeAction()
        {
            return this.action != DateButton.actionDefault;
        }
        /// <summary>
        /// Resets the Action property to its default value.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAction()
        {
            this.Action = DateButton.actionDefault;
        }

        /// <summary>
        /// Gets/sets the caption for a Date Button object.
        /// </summary>
        /// <remarks>
        /// <para class="body"><b>Caption</b> is used to determine the button caption for a Date Button
        /// object.</para>
        /// </remarks>
        [LocalizedDescription("LD_DateButton_P_Caption")]
        [LocalizedCategory("LC_Appearance")]
        public string Caption
        {
            get
            {
                return this.caption;
            }

            set
            {
                if (this.caption != value)
                {
                    this.caption = value;
                    base.NotifyPropChange((Enum)PropertyIds.DateButtonCaption);
                }
            }
        }
        /// <summary>
        /// Indicates whether the Caption property should be persisted.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeCaption()
        {
            // Compares with the empty default, not with the type's localized default caption.
            return this.caption != captionDefault;
        }
        /// <summary>
        /// Resets the Caption property to its default value.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCaption()
        {
            this.Caption = DateButton.captionDefault;
        }

        /// <summary>
        /// Gets/sets the date for a Date Button object.
        /// </summary>
        /// <remarks>
        /// <para class="body"><b>Date</b> is used to determine the date for a Date Button
        /// object, when used with a <b>Type</b> of <b>DateButtonType.Custom</b>.</para>
        /// </remarks>
        [LocalizedDescription("LD_DateButton_P_Date")]
        [LocalizedCategory("LC_Data")]
        public DateTime Date
        {
            get
            {
                return this.date;
            }

            set
            {
                if (this.date != value)
                {
                    this.date = value;
                    base.NotifyPropChange((Enum)PropertyIds.Date);
                }
            }
        }
        /// <summary>
        /// Indicates whether the Date property should be persisted.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeDate()
        {
            return this.date != DateButton.dateDefault;
        }
        /// <summary>
        /// Resets the Date property to its default value.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDate()
        {
            this.Date = DateButton.dateDefault;
        }

        /// <summary>
        /// Gets/sets the text displayed when the mouse hovers over a Date Button object.
        /// </summary>
        /// <remarks>
        /// <para class="body"><b>ToolTip</b> is used to determine the text displayed when the mouse
        /// hovers over a Date Button object.</para>
        /// </remarks>
        [LocalizedDescription("LD_DateButton_P_ToolTip")]
        [LocalizedCategory("LC_Appearance")]
        public string ToolTip
        {
            get
            {
                return this.toolTip;
            }

            set
            {
                if (this.toolTip != value)
                {
                    this.toolTip = value;
                    base.NotifyPropChange((Enum)PropertyIds.ToolTip);
                }
            }
        }
        /// <summary>
        /// Indicates whether the ToolTip property should be persisted.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeToolTip()
        {
            return this.toolTip != toolTipDefault;
        }
        /// <summary>
        /// Resets the ToolTip property to its default value.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTip()
        {
            this.ToolTip = DateButton.toolTipDefault;
        }

        /// <summary>
        /// Gets the control that owns this date button.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public UltraMonthViewMultiBase OwningControl
        {
            get
            {
                return this.monthViewControl;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Clones the instance of this object.
        /// </summary>
        /// <returns></returns>
        public DateButton Clone()
        {
            // Shallow copy: the clone shares the owning control and, through the base class, the
            // key and tag objects.
            return (DateButton)this.MemberwiseClone();
        }

        /// <summary>
        /// Returns the string representation of the object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("DateButton Type={0}, Action={1}", this.Type, this.Action);
        }
        #endregion Methods
        #endregion DateButton

        #region Constants

        /// <summary>
        /// With an empty default caption, a caption taken from DefaultCaption is always different
        /// from the default and always serialized.
        /// </summary>
        private static readonly string captionDefault = String.Empty;
        /// <summary>
        /// DateTime.Today is read once when the type is first used, so the default date, and what
        /// ShouldSerializeDate compares against, stays that day for the life of the process.
        /// </summary>
        private static readonly DateTime dateDefault = DateTime.Today;
        private static readonly string toolTipDefault = String.Empty;

        #endregion Constants

        /// <summary>
        /// Defines the DateButtonTypeConverter type.
        /// This is used when serializing the UltraMonthViewMulti or UltraCalendarCombo DateButtons Collection
        /// </summary>
        public sealed class DateButtonTypeConverter : TypeConverter
        {
            /// <summary>
            /// Returns whether this converter can convert an object of one type to the 
            /// type of this converter, using the specified context. 
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a 
            /// format context.</param>
            /// <param name="destinationType">A Type that represents the type to convert from.
            /// </param>
            /// <returns>Returns true if the conversion is possible (<see cref="T:System.Boolean"/>)</returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                    return true;

                return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Converts the given value object to the specified destination type.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a 
            /// format context.</param>
            /// <param name="culture">A CultureInfo object. If a null reference 
            /// (Nothing in Visual Basic) is passed, the current culture is assumed. 
            /// </param>
            /// <param name="value">The Object to convert.</param>
            /// <param name="destinationType">The Type to convert the value parameter to. 
            /// </param>
            /// <returns>An Object that represents the converted value.</returns>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
                object value, Type destinationType)
            {
                if (destinationType == null)
                {
                    throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_28"));
                }

                if (destinationType == typeof(InstanceDescriptor) && value is DateButton)
                {
                    DateButton button = (DateButton)value;

                    // The designer reads back a call to the parameterless constructor with no
                    // arguments; property values are written as separate statements.
                    ConstructorInfo emptyConstructor = typeof(DateButton).GetConstructor(new Type[0]);

                    if (emptyConstructor != null)
                    {
                        // The false argument marks the constructor call as an incomplete
                        // description, so the designer also serializes the changed properties.
                        return new InstanceDescriptor(emptyConstructor, new object[] { }, false);    // don't need to track user modifications
                    }
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
} // Infragistics.Win.UltraWinSchedule.CalendarCombo
