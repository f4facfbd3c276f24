using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Text;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Similar to <see cref="DayOfWeek"/>, also holds formatting information and reference to parent <see cref="UltraCalendarLook"/>.
	/// </summary>
	/// <remarks><see cref="DayOfWeek"/></remarks>
	[TypeConverter(typeof(DayOfWeekLookTypeConverter))]
	[Serializable]
	public class DayOfWeekLook : Shared.SubObjectBase, ISerializable
	{
        #region MemberVariables

        // Since instance data can easily contain a reference to the root object the 
        // hosting control's prop change notifications can interfere in the deserialization
        // process due to partially hydrated data. To fix this we are better off not
        // using an initializing notification process and simply assign a reference 
        // to owning calendar look in the InitCalendarLook method. 
        private UltraCalendarLook owningCalendarLook;

		private AppearanceHolder appearance;
		private AppearanceHolder headerAppearance;
		private DayOfWeekEnum dayOfWeek;

        #endregion // MemberVariables

        #region Constructors

        /// <summary></summary>
		/// <param name="dayOfWeek"></param>
		public DayOfWeekLook( System.DayOfWeek dayOfWeek )
		{
			// The public System.DayOfWeek value is cast straight to DayOfWeekEnum, so the two
			// enums must keep the same numbering (Sunday = 0 through Saturday = 6); the designer
			// converter relies on the reverse cast.
			this.dayOfWeek = (DayOfWeekEnum)dayOfWeek;
		}

		/// <summary>
		/// Used by the collection, which passes its owning look at creation so appearances can bind
		/// to that look's Appearances collection right away.
		/// </summary>
		internal DayOfWeekLook( UltraCalendarLook owningCalendarLook, DayOfWeekEnum dayOfWeek )
		{
            this.dayOfWeek = dayOfWeek;
			this.owningCalendarLook = owningCalendarLook;
		}
		#endregion // Constructors

		#region Serialization

		#region Private Constants
		private const string serializeTag = "Tag";
		private const string serializeAppearance = "Appearance";
		private const string serializeHeaderAppearance = "HeaderAppearance";
		private const string serializeDayOfWeek = "DayOfWeek";
		#endregion // Private Constants

		#region Constructor
		/// <summary>
		/// Constructor used in de-serialization.
		/// </summary>
		/// <param name="info">The object containing the serialized data.</param>
		/// <param name="context">The source and destination of the object being de-serialized.</param>
		protected DayOfWeekLook( SerializationInfo info, StreamingContext context ) 
		{
			// We have to initialize defaults or else we would serialize that you were
			// changing from a default value to a specific value.
			//
            this.Reset();

			// Entries are matched by name, so their order in the stream does not matter; any name
			// left unread keeps the default set by Reset above.
			foreach( SerializationEntry entry in info )
			{

				switch( entry.Name )
				{
					case DayOfWeekLook.serializeDayOfWeek:
						this.dayOfWeek = (DayOfWeekEnum)Shared.Serialization.Utils.DeserializeProperty( entry, typeof( DayOfWeekEnum ), this.dayOfWeek);
						break;
					case DayOfWeekLook.serializeAppearance:
						this.appearance = (AppearanceHolder)Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.appearance );
						if ( this.appearance != null )
							this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						break;
					case DayOfWeekLook.serializeHeaderAppearance:
						this.headerAppearance = (AppearanceHolder)Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.headerAppearance );
						if ( this.headerAppearance != null )
							this.headerAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						break;
					case serializeTag:
						this.DeserializeTag( entry );
						break;
					// Unknown entries are skipped so that streams with extra data still load.
					default:
						System.Text.StringBuilder message = new StringBuilder( );
						message.Append( "Invalid entry in de-serialization constructor.\n\r" );
						message.Append( "Object being de-serialized:" + this.GetType().Name + "\n\r" );
						message.Append( "Invalid Entry:" + entry.ObjectType.Name + "\n\r" );
						break;
				}
			}
		}
		#endregion

		[SecurityPermissionAttribute(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData (SerializationInfo info, StreamingContext context )
		{
			// Fixing the assembly name keeps saved data tied to this assembly name instead of
			// whatever assembly did the saving.
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

            // The day is always written, even when nothing else is, because a reloaded look needs
            // it to find its slot in the weekday collection.
            Shared.Serialization.Utils.SerializeProperty(info, DayOfWeekLook.serializeDayOfWeek, (int)this.dayOfWeek);

            this.SerializeTag(info);

			// we don't serialize anything that is null
			//
			if (this.ShouldSerializeAppearance())
			{
                Shared.Serialization.Utils.SerializeProperty(info, DayOfWeekLook.serializeAppearance, this.appearance);
			}

			if (this.ShouldSerializeHeaderAppearance())
			{
                Shared.Serialization.Utils.SerializeProperty(info, DayOfWeekLook.serializeHeaderAppearance, this.headerAppearance);
			}
		}
		#endregion

		#region Interal Methods

		/// <summary>
		/// Owner assignment is deferred to here rather than done through notifications during
		/// deserialization, so the owner is attached only after the data is complete.
		/// </summary>
		internal void InitCalendarLook( UltraCalendarLook owningCalendarLook )
		{
            this.owningCalendarLook = owningCalendarLook;

            // Appearances created before the owner was known are rebound to the owner's
            // Appearances collection, so named appearances resolve against it.
            if ( this.owningCalendarLook != null )
			{
                if (this.appearance != null)
                    this.appearance.Collection = this.CalendarLook.Appearances;
                if (this.headerAppearance != null)
                    this.headerAppearance.Collection = this.CalendarLook.Appearances;
			}			
		}
		#endregion // Interal Methods

		#region Public Properties

		#region CalendarLook
        /// <summary>
        /// Exposes an instance of <see cref="UltraCalendarLook"/>.
        /// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
		[Browsable(false)]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public UltraCalendarLook CalendarLook
        {
            get
            {
                return this.owningCalendarLook;
            }
        }
		#endregion //CalendarLook
		
		#region Appearance
		/// <summary>
		/// Returns or sets the <see cref="UltraCalendarLook.Appearances"/> from the collection of resolved appearances that will be used for cells for this DayOfWeekLook.
		/// When this property is not set then the base AppearanceBase will be taken from <see cref="UltraCalendarLook.Appearances"/> and remaining properies from <see cref="UltraCalendarInfo.Appearance"/>.
		/// </summary>
		[LocalizedDescription("LD_DayOfWeekLook_P_Appearance")]		
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		public AppearanceBase Appearance
		{
			get
			{
				// Created lazily on first read, so reading the property alone does not make
				// HasAppearance true until an appearance is actually assigned.
				if ( this.appearance == null )
				{
					this.appearance = new AppearanceHolder();
					
					// subscribe to appearance object's prop change
					appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				}

				// Rebound on every read because the owner may be attached after the holder was
				// created.
				if ( null != this.CalendarLook)
					this.appearance.Collection = this.CalendarLook.Appearances;

				return this.appearance.Appearance;
			}
			set
			{
				// Assigning the same appearance that is already set does nothing, which avoids a
				// redundant Appearance notification.
				if ( this.appearance == null || !this.appearance.HasAppearance ||
					value != this.appearance.Appearance )
				{
					if ( this.appearance == null )
					{
						this.appearance = new AppearanceHolder();
						
						// subscribe to appearance object's prop change
						appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.CalendarLook)
						this.appearance.Collection = this.CalendarLook.Appearances;

					this.appearance.Appearance = value;
					this.NotifyPropChange( Infragistics.Win.UltraWinSchedule.PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Determines if Appearance has been set
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[Browsable(false)]
		public bool HasAppearance { get { return this.appearance != null && this.appearance.HasAppearance; } }

		/// <summary>
		/// Helper function to control serialization
		/// </summary>
		protected bool ShouldSerializeAppearance()
		{
			return this.HasAppearance && this.appearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets Appearance to its default.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAppearance() { if( this.HasAppearance ) { this.appearance.Reset(); this.NotifyPropChange( Infragistics.Win.UltraWinSchedule.PropertyIds.Appearance ); } }
		#endregion //Appearance

		#region HeaderAppearance
		/// <summary>
		/// Returns or sets the <see cref="UltraCalendarLook.Appearances"/> from the collection of resolved appearances that will be used for the headers of each item for this CalendarLook.
		/// When this property is not set then the base AppearanceBase will be taken from <see cref="UltraCalendarLook.Appearances"/> and remaining properies from <see cref="UltraCalendarInfo.HeaderAppearance"/>.
		/// </summary>
		[LocalizedDescription("LD_DayOfWeekLook_P_HeaderAppearance")]		
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		public AppearanceBase HeaderAppearance
		{
			get
			{
				if ( this.headerAppearance == null )
				{
					this.headerAppearance = new AppearanceHolder();
					
					// subscribe to appearance object's prop change
					this.headerAppearance.Appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				
				if ( null != this.CalendarLook)
					this.headerAppearance.Collection = this.CalendarLook.Appearances;

				return this.headerAppearance.Appearance;
			}
			set
			{
				if ( this.headerAppearance == null || !this.headerAppearance.HasAppearance ||
					value != this.headerAppearance.Appearance )
				{
					if ( this.headerAppearance == null )
					{
						this.headerAppearance = new AppearanceHolder();
						
						// subscribe to appearance object's prop change
						this.headerAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.CalendarLook)
						this.headerAppearance.Collection = this.CalendarLook.Appearances;

					this.headerAppearance.Appearance = value;
					this.NotifyPropChange( Infragistics.Win.UltraWinSchedule.PropertyIds.HeaderAppearance );
				}
			}
		}

		/// <summary>
		/// Determines if HeaderAppearance has been set
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[Browsable(false)]
		public bool HasHeaderAppearance { get { return this.headerAppearance != null && this.headerAppearance.HasAppearance; } }

		/// <summary>
		/// Helper function to control serialization
		/// </summary>
		protected bool ShouldSerializeHeaderAppearance()
		{
			return this.HasHeaderAppearance &&  this.headerAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Resets HeaderAppearance to its default.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetHeaderAppearance() { if( this.HasHeaderAppearance ) { this.headerAppearance.Reset(); this.NotifyPropChange( Infragistics.Win.UltraWinSchedule.PropertyIds.HeaderAppearance ); } }
		#endregion //HeaderAppearance

		#region DayOfWeek
		/// <summary>
		/// Gets the day of the week that corresponds to the look.
		/// </summary>
		[LocalizedDescription("LD_DayOfWeekLook_P_DayOfWeek")]		
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public DayOfWeekEnum DayOfWeek
		{
			get
			{
				return this.dayOfWeek;
			}
		}
		#endregion // DayOfWeek
		#endregion // Public Properties

		#region Public Methods
        /// <summary> 
        /// Restores the look to unreset defaults
        /// </summary>
		public void Reset()
		{
			this.ResetTag();
			this.ResetAppearance();
			this.ResetHeaderAppearance();
		}

		/// <summary>
		/// Returns whether the object needs to be serialized
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerialize()
		{
			return this.ShouldSerializeTag()  || this. ShouldSerializeAppearance() || this.ShouldSerializeHeaderAppearance( );
		}
		#endregion // Public Methods

		#region Private/Internal Methods
		// SubObjectBase's method. Overridden to signal that one of the resolved appearace objects has changed
		//
		/// <summary>
		/// Called when Sub Object PropChange event is fired.
		/// </summary>
		/// <param name="propChange">Identifies the sub object property that has changed along with the type of change.</param>
		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange )
		{
			// One handler serves both appearances, so the source decides which property ID is
			// raised.
			if ( this.HasAppearance && propChange.Source == this.appearance.RootAppearance )
				this.NotifyPropChange( Infragistics.Win.UltraWinSchedule.PropertyIds.Appearance, propChange );

			if ( this.HasHeaderAppearance && propChange.Source == this.headerAppearance.RootAppearance )
				this.NotifyPropChange( Infragistics.Win.UltraWinSchedule.PropertyIds.HeaderAppearance, propChange );
		}
		#endregion // Private/Internal Methods

		#region ToString
		/// <summary>
		/// Returns a <see cref="String"/> that represents the <see cref="DayOfWeekLook"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the DayOfWeekLook.</returns>
		public override string ToString()
		{
			// Casting back to System.DayOfWeek relies on the shared numbering; for example value 1
			// prints "DayOfWeekLook [1] - Monday" under an English culture.
			string dayofWeekLookText = String.Format ( "DayOfWeekLook [{0}] - {1}", ((int)dayOfWeek).ToString( "d1" ), CultureInfo.CurrentCulture.DateTimeFormat.GetDayName((System.DayOfWeek)dayOfWeek) );
			return dayofWeekLookText;
		}
		#endregion

		#region Type converter class

		/// <summary>
		/// Type converter used to hide some DayOfWeekLook properties from the PropertyGrid.
		/// </summary>
		public sealed class DayOfWeekLookTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Overridden. Called to determine if the converter can convert the object to the
			/// specified type.
			/// </summary>
			/// <param name="context">A <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="destinationType">A <see cref="Type"/> that provides the type to convert to.</param>
			/// <returns>True if the converter can convert to the specified type, otherwise false.</returns>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				// Advertising InstanceDescriptor lets the form designer generate constructor code
				// for a look.
				if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )
					return true;

				return base.CanConvertTo (context, destinationType);
			}

			/// <summary>
			/// Overridden. Called to convert the value.
			/// </summary>
			/// <param name="context">A <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="culture">A <see cref="CultureInfo"/>.</param>
			/// <param name="value">An <see cref="object"/> to convert.</param>
			/// <param name="destinationType">A <see cref="Type"/> to convert the value parameter to.</param>
			/// <returns> An <see cref="object"/> that represents the converted value.</returns>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
				{
					throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_28")); 
				}

				if ( destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) &&
					 value is DayOfWeekLook )
				{
					DayOfWeekLook look = (DayOfWeekLook)value;

					// The designer uses the public System.DayOfWeek constructor; the look is
					// created without an owner, and InitCalendarLook attaches one later.
					ConstructorInfo ci = typeof(DayOfWeekLook) .GetConstructor( new Type[] { typeof( System.DayOfWeek ) } );
					if (ci != null)
					{
						return new InstanceDescriptor ( (MemberInfo)ci, new object[] { (System.DayOfWeek)look.dayOfWeek }, false);
					}
				}


				return base.ConvertTo( context, culture, value, destinationType );
			}
		}
		#endregion //DayOfWeekLookTypeConverter
	}
}
