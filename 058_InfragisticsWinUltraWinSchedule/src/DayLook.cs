using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Used to specify Appearance for a particular day
	/// </summary>
	/// <remarks>
	/// <p class="body">Use this class to customize the appearance of a specific Dayin the group.</p> 
	/// <p class="body">There is Day object contained in the UltraCalendarDisplay.Days collection for each day of the week.The Day object have Look property 
	/// which is of type DayLook. This property hold the look that would be used to render appropriate day. If 
	/// the day looks is not defined in the collection for a specific DayLook object, the look is retreived from the UltraCalendarLook control.
	/// </p>
	/// <p class="body">To access object of this type use UltraCalendarLook.Days collection. It contains DayLooks for 
	/// every day of the week.For example:
	/// </p>
	/// <code>
	/// this.ultraCalendarDisplay1.Days[0].Look.Appearance.BackColor = Color.Aqua;
	/// </code>
	/// The above code customize the back color of the Saturday day in the default month.
	/// </remarks>
	[TypeConverterAttribute(typeof(DayLookTypeConverter))]
	[Serializable()]
	public class DayLook : SubObjectBase, ISerializable
	{
		/// <summary>
		/// Holds the appearance and header appearance for one day of the week; both are created on
		/// first use.
		/// </summary>
		private UltraCalendarLook owningCalendarLook;
		private AppearanceHolder appearance;
		private AppearanceHolder headerAppearance;
		private int dayNumber;
		private	const string serializeTag					= "Tag";
		private const string serializeAppearance			= "Appearance";
		private const string serializeHeaderAppearance		= "HeaderAppearance";
		private const string serializeDayNumber				= "DayNumber";

		/// <summary>
		/// Initializes a new instance of the DayLook class.
		/// </summary>
		/// <param name="dayNumber">Day number of new DayLook object</param>
		public DayLook(int dayNumber)
		{
			this.dayNumber = dayNumber;
		}

		internal DayLook( UltraCalendarLook owningCalendarLook, int dayNumber )
		{
			this.dayNumber = dayNumber;
			this.owningCalendarLook	= owningCalendarLook;
		}

		/// <summary>
		/// Conatructor used by the serialization.
		/// </summary>
		protected DayLook(SerializationInfo info, StreamingContext context)
		{
			// Defaults are applied first so entries missing from the stream keep defaults.
			this.Reset();

			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				switch (entry.Name)
				{
					case serializeDayNumber:
						this.dayNumber = (int)Utils.DeserializeProperty(entry, typeof(int),
							this.dayNumber);
						break;

					case serializeAppearance:
						this.appearance = (AppearanceHolder)Utils.DeserializeProperty(
							entry, typeof(AppearanceHolder), this.appearance);
						break;

					case serializeHeaderAppearance:
						this.headerAppearance = (AppearanceHolder)Utils.DeserializeProperty(
							entry, typeof(AppearanceHolder), this.headerAppearance);
						break;

					case serializeTag:
						this.DeserializeTag( entry );
						break;
					// Unknown entries are skipped without throwing.
					default:
						System.Text.StringBuilder strBldr = new System.Text.StringBuilder();
						strBldr.Append("Invalid entry in de-serialization constructor.\n\r");
						strBldr.Append("Object being de-serialized:" + this.GetType().Name + "\n\r");
						strBldr.Append("Invalid Entry:" + entry.ObjectType.Name + "\n\r");
						break;
				}
			}

			if (this.appearance != null)
				this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			if (this.headerAppearance != null)
				this.headerAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		[SecurityPermissionAttribute( System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";
			
			// The day number is always written, since it identifies which day this look applies
			// to.
			Utils.SerializeProperty( info, serializeDayNumber, this.dayNumber );

			this.SerializeTag( info );

			if (this.ShouldSerializeAppearance())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, 
					serializeAppearance, this.appearance);

			if (this.ShouldSerializeHeaderAppearance())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, 
					serializeHeaderAppearance, this.headerAppearance);
		}
		
		/// <summary>
		/// Once an owner is known, existing appearance holders are linked to its Appearances
		/// collection.
		/// </summary>
		internal void InitCalendarLook( UltraCalendarLook owningCalendarLook )
		{
			this.owningCalendarLook = owningCalendarLook;

			if ( null != this.owningCalendarLook )
			{
				if ( null != this.appearance )
					this.appearance.Collection = this.owningCalendarLook.Appearances;

				if ( null != this.headerAppearance )
					this.headerAppearance.Collection = this.owningCalendarLook.Appearances;
			}
		}

		/// <summary>
		/// Returns the owner UltraCalendarLook.
		/// </summary>
		/// <remarks>
		/// <p class="body">You can not count on properties specific to DayLook objects if the value of this property is null.</p>
		/// </remarks>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced) ]
		public UltraCalendarLook CalendarLook
		{
			get { return this.owningCalendarLook; }
		}




		#region PropertiesRegion

		/// <summary>
		/// Returns or sets the Appearance object of the DayLook object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_DayLook_P_Appearance")]
		public AppearanceBase Appearance
		{
			get 
			{
				if (this.appearance == null)
				{
					this.appearance = new AppearanceHolder();
					// Subscribed so changes inside the appearance reach OnSubObjectPropChanged.
					this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				// Re-linked on every read so the holder follows the current owner's Appearances
				// collection.
				if ( null != this.CalendarLook )
					this.appearance.Collection = this.CalendarLook.Appearances;
				return this.appearance.Appearance; 
			}
			set 
			{				
				// Assigns when there is no holder, when the holder has no appearance, or when the
				// value differs; this avoids a notification for an unchanged value.
				if (this.appearance == null ||
					!this.appearance.HasAppearance ||
					value != this.appearance.Appearance)
				{
					if (this.appearance == null)
					{
						this.appearance = new AppearanceHolder();   
						this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					if ( null != this.CalendarLook )
						this.appearance.Collection = this.CalendarLook.Appearances;
					this.appearance.Appearance = value;
					this.NotifyPropChange(PropertyIds.Appearance);
				}
			}
		}

		/// <summary>
		/// Returns or sets the Header Appearance object of the DayLook object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_DayLook_P_HeaderAppearance")]
		public AppearanceBase HeaderAppearance
		{
			get 
			{
				if (this.headerAppearance == null)
				{
					this.headerAppearance = new AppearanceHolder();
					this.headerAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if ( null != this.CalendarLook )
					this.headerAppearance.Collection = this.CalendarLook.Appearances;
				// Reading this creates an empty holder, but HasHeaderAppearance stays false until
				// the holder has an appearance.
				return this.headerAppearance.Appearance; 
			}
			set 
			{				
				// Same rules as the Appearance setter, applied to the header appearance.
				if (this.headerAppearance == null ||
					!this.headerAppearance.HasAppearance ||
					value != this.headerAppearance.Appearance)
				{
					if (this.headerAppearance == null)
					{
						this.headerAppearance = new AppearanceHolder();   
						this.headerAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					if ( null != this.CalendarLook )
						this.headerAppearance.Collection = this.CalendarLook.Appearances;
					this.headerAppearance.Appearance = value;
					this.NotifyPropChange(PropertyIds.HeaderAppearance);
				}
			}
		}
					
		#region HasAppearance, HasHeaderAppearance
		
		/// <summary>
		/// Returns a boolean indicating if a DayLook has an Appearance
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),		
			Browsable(false) ]
		public bool HasAppearance
		{
			get
			{
				// False when no holder exists, so callers can test it without creating a holder.
				return ( null != this.appearance && this.appearance.HasAppearance);
			}
		}

		/// <summary>
		/// Returns a boolean indicating if a DayLook has a HeaderAppearance
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),		
			Browsable(false) ]
		public bool HasHeaderAppearance
		{
			get
			{
				return ( null != this.headerAppearance && this.headerAppearance.HasAppearance);
			}
		}
		#endregion HasAppearance, HasHeaderAppearance
		
		#region ShouldSerialize
		
		///<summary>
		///Returns if the appearance should be serialized
		///</summary>
		protected bool ShouldSerializeAppearance()
		{
			// Requires both an appearance and a holder that reports something worth saving.
			return (this.HasAppearance && this.appearance.ShouldSerialize());
		}

		///<summary>
		///Returns if the header appearance should be serialized
		///</summary>
		protected bool ShouldSerializeHeaderAppearance()
		{
			return (this.HasHeaderAppearance && this.headerAppearance.ShouldSerialize());
		}
		#endregion ShouldSerialize
		
		#region Reset Methods
		
		///<summary>
		/// Resets the Appearance property to its default value.
		///</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			// Does nothing when there is no appearance, so no notification is raised.
			if (this.HasAppearance)
			{
				this.appearance.Reset();
				this.NotifyPropChange(PropertyIds.Appearance);
			}
		}

		///<summary>
		/// Resets the HeaderAppearance property to its default value.
		///</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHeaderAppearance()
		{
			if (this.HasHeaderAppearance)
			{
				this.headerAppearance.Reset();
				this.NotifyPropChange(PropertyIds.HeaderAppearance);
			}
		}
		
		#endregion // Reset Method

		/// <summary>
		/// Gets a Day number for a DayLook object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			LocalizedDescription("LD_DayLook_P_DayNumber")]
		public int DayNumber
		{
			get { return this.dayNumber; }
		}	
		#endregion PropertiesRegion

		/// <summary>
		/// Resets all properties and events.
		/// </summary>
		public void Reset()
		{
			// Reset clears the tag and both appearances.
			this.ResetTag();
			this.ResetAppearance();
			this.ResetHeaderAppearance();
		}
		
		/// <summary>
		/// Returns true if at least one property holds a non-default value.
		/// </summary>
		public bool ShouldSerialize()
		{
			return this.ShouldSerializeTag() ||
				this.ShouldSerializeAppearance() ||
				this.ShouldSerializeHeaderAppearance();
		}



		/// <summary>
		/// Called when a sub object changes.
		/// </summary>
		/// <param name="propChange">The PropChangeInfo that identifies the source of the notification and contains descriptive information about what changed on the sub object.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Forwards nested changes under the matching property id, identified by comparing the
			// source with each holder's root appearance.
			if (this.HasAppearance && propChange.Source == this.appearance.RootAppearance)
				this.NotifyPropChange(PropertyIds.Appearance, propChange);

			if (this.HasHeaderAppearance && propChange.Source == this.headerAppearance.RootAppearance)
				this.NotifyPropChange(PropertyIds.HeaderAppearance, propChange);
		}

		/// <summary>
		/// Returns a string representation of the the day look.
		/// </summary>
		public override string ToString( )
		{
			// The day number is padded to three characters, e.g. 5 gives "DayLook[  5]".
			return "DayLook[" + this.dayNumber.ToString().PadLeft(3) + "]";
		}

		#region DayLookTypeConverter class

		/// <summary>
		/// Provides a custom type converter for the DayLook class.
		/// </summary>
		public sealed class DayLookTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Determines whether the converter can convert an value to a specified type.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <param name="destinationType">The Type to which the value is to be converted.</param>
			/// <returns>true if this converter can be used to perform the desired conversion; otherwise, false.</returns>
			public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
			{
				// Allow the normal expandable object converter to convert to InstanceDescriptor
				//
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts an object to the specified type.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <param name="culture">The CultureInfo of the calendar.</param>
			/// <param name="value">The object to convert.</param>
			/// <param name="destinationType">The Type to which the value is to be converted.</param>
			/// <returns>An object that represents the converted value.</returns>
			public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, 
				object value, Type destinationType)
			{
				if (destinationType == null)
				{
					throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_28") );
				}

				// Handle the InstanceDescriptor conversion ourselves. The normal
				// behavior is that the expandable object converter will try to call its
				// own ConvertTo which will fail because it needs a PropertyDescriptor 
				//
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is DayLook)
				{
					DayLook dayLook = (DayLook)value;

					// Get the constructor of the DayLook
                    //
                    System.Reflection.ConstructorInfo ci = typeof(DayLook).GetConstructor(new Type[] { typeof(int) });

					if (ci != null)
					{
						// Create the instance descriptor based on the constructor and its parameters
						//
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] { dayLook.DayNumber }, false);
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		#endregion // DayLookTypeConverter class
	}
}
