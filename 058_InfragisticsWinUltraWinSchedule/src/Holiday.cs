#region Using directives

using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Globalization;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Text;

using Infragistics.Shared.Serialization;
using Infragistics.Shared;

using Infragistics.Win.UltraWinSchedule;

#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule
{
	#region Holiday Class
	/// <summary>
	/// Class for representing a holiday or series of consecutive holidays.
	/// </summary>
	/// <remarks>
	/// <para class="body"><b>Holiday</b> objects are members of the <see cref="UltraCalendarInfo.Holidays"/> and <see cref="UltraCalendarInfo.SelectedHolidays"/> collections.</para>
	/// <para class="body">See the <see cref="UltraCalendarInfo"/> class for more information on displaying holidays in the <i>UltraWinSchedule</i> control.</para>
	/// </remarks>
	/// <seealso cref="UltraCalendarInfo.Holidays"/>
	/// <seealso cref="UltraCalendarInfo.SelectedHolidays"/>
	/// <seealso cref="UltraCalendarInfo"/>
	[ Serializable() ]
	public class Holiday : Infragistics.Shared.SubObjectBase, System.Runtime.Serialization.ISerializable, Infragistics.Shared.ISelectableItem
	{
		#region HolidayTypeConverter

		/// <summary>
		/// Custom TypeConverter for the <see cref="Holiday"/> class.
		/// </summary>
		public sealed class HolidayTypeConverter : TypeConverter 
		{
			#region CanConvertTo

			/// <summary>
			/// Checks whether conversion to a specified type is supported.
			/// </summary>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
				{
					return true;
				}

				return base.CanConvertTo(context, destinationType);
			}

			#endregion // CanConvertTo

			#region ConvertTo

			/// <summary>
			/// Converts a specified value to a specified type, if possible.
			/// </summary>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
				{
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_28"));
				}

				if (destinationType == typeof(InstanceDescriptor) && value is Holiday)
				{
					Holiday holiday = (Holiday)value;

					// The designer recreates a holiday through the public one-argument
					// constructor, passing only the start date.
					Type[] constructorTypes = { typeof(System.DateTime) };
					ConstructorInfo ctor = typeof(Holiday).GetConstructor(constructorTypes);

					if (ctor != null)
					{
						object[] constructorArguments = { holiday.startDate };
						return new InstanceDescriptor(ctor, constructorArguments, false);
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}

			#endregion // ConvertTo
		}

		#endregion // HolidayTypeConverter

		#region Member variables
		private UltraCalendarInfo	owningCalendarInfo;
		private AppearanceHolder	appearanceHolder;
		
		private Day day;
		private System.DateTime	startDate;

		private int numberOfDays;
		private const int	numberOfDaysDefault = 1;

		private string name;
		private const string	nameDefault = "New Holiday";

		private bool visible;
		private const bool	visibleDefault = true;

		// order that this holiday was added to the collection.
		private int originalIndex;

		#endregion
		#region Constructor
		/// <summary>Constructor</summary>
		/// <param name="startDate">The start date of the holiday.</param>
		public Holiday(System.DateTime startDate) 
		{
			// Only the date part is kept. This constructor does not call Reset; name,
			// visibility and length are set directly to the declared default constants.
			this.startDate = startDate.Date;
			this.name = Holiday.nameDefault;
			this.visible = Holiday.visibleDefault;
			this.numberOfDays = Holiday.numberOfDaysDefault;
			
		}
		#endregion // Constructor

		#region Internal Constructor
		internal Holiday(UltraCalendarInfo owningCalendarInfo, System.DateTime startDate, int numberOfDays, string name) 
		{
			// Reset runs first so that fields not passed here get defaults; owner, date, length
			// and name are then overwritten.
			this.Reset();

			this.owningCalendarInfo = owningCalendarInfo;
			this.startDate		= UltraCalendarInfo.RemoveTime(startDate);
			// The absolute value is stored, so a negative length of -3 gives 3; zero passes
			// through as 0 here even though the NumberOfDays setter rejects values below 1.
			this.numberOfDays	= (int)Math.Abs(numberOfDays);
			this.name			= name;		
		}
		#endregion // Internal Constructor

		#region Reset
		/// <summary>
		/// Resets all of the properties of this object to their default values.
		/// </summary>
		public void Reset()
		{
			this.ResetAppearance();
			this.ResetDay();
			this.ResetStartDate();
			this.ResetName();
			this.ResetVisible();
		}

		#endregion // Reset


		#region ShouldSerialize

		/// <summary>
		/// Determines whether the instance properties need to be persisted.
		/// </summary>
		public bool ShouldSerialize() 
		{ 
			return this.ShouldSerializeAppearance() || 
				   this.ShouldSerializeName() || 
				   this.ShouldSerializeTag();

		}
		#endregion // ShouldSerialize

		#region Deserialization Constructor
		/// <summary>
		/// Initializes a new <see cref="Holiday"/>
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		protected Holiday(SerializationInfo info, StreamingContext context)
		{
			// Reset supplies defaults for any entry missing from the saved data.
			this.Reset();

			SerializationInfoEnumerator infoEnum = info.GetEnumerator();

			while ( infoEnum.MoveNext( ) )
			{
				SerializationEntry item = infoEnum.Current;

				switch ( item.Name )
				{
					case "OriginalIndex":
						this.originalIndex = (int)Utils.DeserializeProperty(item, typeof(int), this.OriginalIndex);
						break;
					case "Appearance":
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(item, typeof(AppearanceHolder), this.appearanceHolder);
						break;
					case "Name":
						this.name = (string)Utils.DeserializeProperty(item, typeof(string), this.name);
						break;
					case "StartDate":
						// Any time part in the saved start date is stripped on load.
						this.startDate = (System.DateTime)UltraCalendarInfo.RemoveTime( (System.DateTime)Utils.DeserializeProperty(item, typeof(System.DateTime), this.startDate));
						break;
					case "Tag":
						this.DeserializeTag(item);
						break;
					case "NumberOfDays":
						this.numberOfDays = (int)Utils.DeserializeProperty(item, typeof(int), this.numberOfDays);
						break;
				}
			}
		}
		#endregion // Deserialization Constructor

		#region ISerializable.GetObjectData
		[SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand,Flags= SecurityPermissionFlag.SerializationFormatter)]
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{			
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			if (this.ShouldSerializeAppearance())
			{
				Utils.SerializeProperty(info, "Appearance", this.appearanceHolder);
			}

			if (this.ShouldSerializeName())
			{
				Utils.SerializeProperty(info, "Name", this.name);
			}

			this.SerializeTag(info);

			Utils.SerializeProperty(info, "StartDate", this.startDate);

			Utils.SerializeProperty(info, "NumberOfDays", this.numberOfDays);

			Utils.SerializeProperty(info, "OriginalIndex", this.OriginalIndex);

		}
		#endregion // ISerializable.GetObjectData

		#region InitCalendarInfo

		internal void InitCalendarInfo(UltraCalendarInfo calendarInfo)
		{
			this.owningCalendarInfo = calendarInfo;
			if (this.owningCalendarInfo != null)
			{
				// Only an existing holder is attached; a holiday with no appearance gets one
				// lazily when Appearance is read.
				if (this.appearanceHolder != null)
					this.appearanceHolder.Collection = this.CalendarInfo.Appearances;
			}
		}
		#endregion // InitCalendarInfo
		
		#region Public Properties


		#region Appearance

		/// <summary>
		/// The values of appearance object properties specify how the region of a <see cref="Holiday"/> which covers the entire UltraCalendarInfo control will be drawn.
		/// </summary>
		/// <remarks>
		/// <para class="body">The UltraCalendarInfo draws using the <see cref="Holiday"/> object's properties first, and if none of its properties have been set, it checks if there are any defaults for the calendar's overlay (returned by <see cref="UltraCalendarInfo.OverlayAppearance"/>), and if there are none, it checks the appearance for the UltraCalendarInfo (returned by <see cref="UltraCalendarInfo.Appearance"/>) to determine how to draw the item.</para>
		/// </remarks> 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] 
		public AppearanceBase Appearance
		{
			get 
			{
				if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is pointed at the owner's appearances each time, since the owner may
				// be set after the holder was created.
				if (this.CalendarInfo != null)
					this.appearanceHolder.Collection = this.CalendarInfo.Appearances;
			        		
				return this.appearanceHolder.Appearance;
			}

			set 
			{
				
				if (this.appearanceHolder == null || 
					false == this.appearanceHolder.HasAppearance || 
					value != this.appearanceHolder.Appearance)
				{
					if (this.appearanceHolder == null)
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}					

					if (this.CalendarInfo != null)
						this.appearanceHolder.Collection = this.CalendarInfo.Appearances;

					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange(PropertyIds.Appearance);
				}
			}
		}

		/// <summary>
		/// Used to determine if the the object's <see cref="Holiday.Appearance"/> has been set.
		/// </summary>
		/// <seealso cref="Holiday.Appearance"/>	
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get { return null != this.appearanceHolder && this.appearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Determines whether the instance properties need to be persisted.
		/// </summary>
		protected bool ShouldSerializeAppearance() 
		{ 
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize(); 
		}

		/// <summary>
		/// Resets the <see cref="Holiday.Appearance"/> back to its default value.
		/// </summary>
		/// <seealso cref="Holiday.Appearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance() 
		{
			if (this.HasAppearance)
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.Appearance);
			}
		}

		#endregion

		#region Name
		/// <summary>The text that should be displayed for the holiday.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] 
		public string Name
		{
			get { return this.name; }

			set 
			{  
				if (value != this.name)
				{
					this.name = value;

					this.NotifyPropChange(PropertyIds.Name);
				}
			}
		}

		/// <summary>
		/// Determines whether the instance properties need to be persisted.
		/// </summary>
		protected bool ShouldSerializeName() 
		{ 
			return this.name != Holiday.nameDefault; 
		}
     
		/// <summary>
		/// Resets the <see cref="Holiday.Name"/> back to its default value.
		/// </summary>
		/// <seealso cref="Holiday.Name"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetName() 
		{
			this.Name = Holiday.nameDefault;
		}
		#endregion // Name

		#region Day
		/// <summary>
		/// The <see cref="Day"/> that the holiday takes place.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Day Day
		{
			get 
			{				
				if ( this.day == null )
				{
					// Without an owner there is nothing to look the day up in, and nothing is
					// cached, so a later owner can still supply it.
					if ( this.CalendarInfo == null )
						return null;
					else
						this.day = this.CalendarInfo.GetDay(this.startDate, true);

				}

				return this.day; 
			}
			set 
			{
				if ( value == null)
				{
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_21"),
						SR.GetString("LE_ArgumentNullException_9"));
				}

				// The second test covers a holiday whose cached day was never built, so a value
				// equal to the null cache still updates the start date when the dates differ.
				if (value != this.day || ( this.day == null && this.startDate.Date != value.Date))
				{
					this.day = value;
					this.startDate = value.Date;

					this.NotifyPropChange(PropertyIds.Day);
				}

			}
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		protected bool ShouldSerializeDay() 
		{ 
			return false;
		}

		/// <summary>
		/// Resets the <see cref="Holiday.Day"/> back to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDay() 
		{
			this.StartDate = DateTime.Today;
		}
		#endregion // Day

		#region StartDate
		/// <summary>The date that the holiday begins on.</summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> If not specified in the designer, StartDate is set to the first visible day of the <b>UltraCalendarInfo</b> control. In code, the StartDate is set to the value passed to the <b>Constructor</b>.</para>
		/// <para class="note"><b>Note:</b> You can use NumberOfDays to extend the length of a holiday to multiple consecutive days.</para>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.DateTime StartDate
		{ 
			get { return this.startDate;  }

			set 
			{ 		
				
				System.DateTime dt = UltraCalendarInfo.RemoveTime(value);
				if (dt != this.startDate)
				{
					this.startDate = dt;
					// The cached Day is dropped so the getter fetches the Day for the new date
					// from the owner.
					this.day = null;
					this.NotifyPropChange(PropertyIds.StartDate);
				}
			}
		}

		/// <summary>
		/// Resets the <see cref="Holiday.StartDate"/> back to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetStartDate() 
		{
			this.StartDate = DateTime.Today;
		}
		#endregion // StartDate

		#region NumberOfDays
		/// <summary>The number of consecutive times the holiday should be displayed.</summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> If not specified in the designer, the NumberOfDays defaults to 1. In code the NumberOfDays can be set prior to adding the <see cref="Holiday"/> to the <see cref="UltraCalendarInfo.Holidays"/> collection or by passing the length of the holiday as an argument to the <see cref="HolidaysCollection.Add(System.DateTime, int, string)">Holidays.Add</see> method.</para> 
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int NumberOfDays
		{
			get { return this.numberOfDays; }

			set 
			{ 		
				if (value != this.numberOfDays)
				{
					// Only checked when the value changes, so assigning the current value never
					// throws.
					if ( value < 1 )
					{
						StringBuilder exceptionMessage = new StringBuilder();
						exceptionMessage.Append("The value supplied for NumberOfDays must be greater than zero.");

						throw new System.ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_9"), exceptionMessage.ToString());
					}

					this.numberOfDays = value;
					
					this.NotifyPropChange(PropertyIds.NumberOfDays);
				}
			}
		}

		/// <summary>
		/// Determines whether the instance properties need to be persisted.
		/// </summary>
		protected bool ShouldSerializeNumberOfDays() 
		{ 
			return ! ( numberOfDays == Holiday.numberOfDaysDefault );
		}
     
		/// <summary>
		/// Resets the <see cref="Holiday.NumberOfDays"/> back to its default value.
		/// </summary>
		/// <seealso cref="Holiday.NumberOfDays"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNumberOfDays() 
		{
			this.NumberOfDays = Holiday.numberOfDaysDefault;
		}

		internal System.DateTime EndDate
		{
			get
			{
				// The end date is the start date plus NumberOfDays minus one: a 3-day holiday
				// starting on the 10th ends on the 12th.
				System.DateTime endDate = new System.DateTime(startDate.Year, startDate.Month, startDate.Day);
				endDate = endDate.AddDays(this.numberOfDays - 1);
				return endDate;
			}
		}

		#endregion // NumberOfDays

		#region CalendarInfo

		/// <summary>
		/// Returns the <see cref="UltraCalendarInfo"/> object that owns this <see cref="Holiday"/>.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note</b>: The owning <b>UltraCalendarInfo</b> can be null when <i>UltraWinSchedule</i> objects are constructed manually instead of using the designer (e.g. when they are added to UltraCalendarInfo collections using Add). If a UltraWinSchedule object, such as an <see cref="Overlay"/> or <see cref="Holiday"/> has its owning <b>UltraCalendarInfo</b> property set to null after it has been assigned to a collection, the owning collection that manages it will no longer be able to reference it, and some UltraWinSchedule objects, such as <b>Overlay</b> objects also can no longer be reference by the <b>UltraCalendarInfo</b> object that owns the collection. This is due to the fact that it is the owning collection that holds the reference to its members. It is not recommended that the owning collection's be set to null unless the object is being removed from the collection soon afterward. (In other words, the collections require dealing with references only within the context of the collection itself.)</para>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public Infragistics.Win.UltraWinSchedule.UltraCalendarInfo CalendarInfo
		{
			get { return this.owningCalendarInfo; }
		}

		#endregion

		#region IsSelected

		/// <summary>
		/// Indicates if the holiday is currently selected.
		/// </summary>
		/// <remarks>
		/// <para class="body">Holidays that are included in the <see cref="UltraCalendarInfo.SelectedHolidays"/> collection are selected.</para>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool IsSelected
		{
			// Throws when the holiday has no owner, since the owner's selected holidays are read
			// directly.
			get { return owningCalendarInfo.SelectedHolidays.Exists(this); }
		}
		#endregion // IsSelected

		#region Visible
		/// <summary>
		/// Determines if the Holiday is visible on the screen.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool Visible
		{
			get { return this.visible; }

			set 
			{  
				if (this.visible != value)
				{
					this.visible = value;

					this.NotifyPropChange(PropertyIds.Visible);
				}
			}

		}

		/// <summary>
		/// Determines whether the instance properties need to be persisted.
		/// </summary>
		protected bool ShouldSerializeVisible() 
		{ 
			return this.visible != Holiday.visibleDefault;
		}
     
		/// <summary>
		/// Resets the <see cref="Holiday.Visible"/> back to its default value.
		/// </summary>
		/// <seealso cref="Holiday.Visible"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisible() 
		{
			this.Visible = visibleDefault;
		}
		#endregion // Visible

		#endregion // Public Properties

		#region Protected Methods

		#region OnSubObjectPropChanged
		
		/// <summary>
		/// Called when a sub object property has changed.
		/// </summary>
		/// <param name="propChange">A PropChangeInfo object that encapsulates information about the change that was made to a sub object of this SubObjectBase object.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange) 
		{
			// Only changes from this holiday's own root appearance are passed on as appearance
			// changes.
			if (this.HasAppearance && this.appearanceHolder.RootAppearance == propChange.Source)
			{
				this.NotifyPropChange(PropertyIds.Appearance, propChange);
			}			

		}
		#endregion // OnSubObjectPropChanged

		#region OffsetDate

		/// <summary>
		/// Sets the start date of the holiday by the delta value.
		/// </summary>
		/// <param name="timeChange">The amount of time the holiday should be moved.</param>
		/// <exception cref="System.Exception">An exception will be thrown if the new date is beyond the minimum or maximum possible date for DateTime</exception>
		public void OffsetDate(System.TimeSpan timeChange)
		{
			try
			{
				// The offset is rounded to whole days: 1.5 days moves the holiday 2 days, 0.4 days
				// leaves it in place.
				this.StartDate = startDate.AddDays( Math.Round( timeChange.TotalDays ) );
			}
			catch ( System.ArgumentException e )
			{
				// An out-of-range date from AddDays surfaces as a general Exception wrapping the
				// original.
				throw new System.Exception(SR.GetString("LE_Exception_10"), e);
			}
		}
		#endregion // OffsetDate

		#endregion // Protected Methods

		#region ISelectableItem Members (Selected)


		/// <summary>
		/// Returns true if the holiday is currently selected and can be used to set the selection state of the holiday.
		/// </summary>
		/// <remarks>
		/// <p>Setting the property adds the holiday to or removes it from the selected holidays.</p>
		/// </remarks>
		/// <seealso cref="UltraWinSchedule.UltraCalendarInfo.SelectedHolidays" />
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool Selected
		{
			get
			{
				// Like IsSelected, this needs an owner; reading or setting it on an unowned
				// holiday fails.
				return this.CalendarInfo.SelectedHolidays.Exists(this);
			}

			set
			{
				if (value)
				{
					if (this.CalendarInfo.SelectedHolidays.Exists(this) == false)
					{
						this.CalendarInfo.SelectedHolidays.Add(this);
					}							
				}
				else
				{
					if (this.CalendarInfo.SelectedHolidays.Exists(this))
					{
						this.CalendarInfo.SelectedHolidays.Remove(this);
					}
				}
			}
		}

		#endregion // ISelectableItem Members (Selected)

		#region ISelectableItem Members (IsSelectable)

		bool ISelectableItem.IsSelectable
		{ 
			get
			{
				// Hidden holidays cannot be selected.
				return this.Visible;
			}
		}
		#endregion // ISelectableItem Members (IsSelectable)

		#region ISelectableItem Members (IsTabStop)

		bool ISelectableItem.IsTabStop 
		{ 
			get
			{
				return true;
			}
		}
		#endregion // ISelectableItem Members (IsTabStop)

		#region ISelectableItem Members (IsDraggable)

		bool ISelectableItem.IsDraggable
		{ 
			get { return true; }
		}
		#endregion // ISelectableItem Members (IsDraggable)

		#region ISelectableItem Members (IsSelected)

		bool ISelectableItem.IsSelected
		{ 
			get { return this.Selected; }
		}
		#endregion // ISelectableItem Members (IsSelected)

		#region OriginalIndex
		internal int OriginalIndex
		{
			get
			{
				return this.originalIndex;
			}
			set
			{
				this.originalIndex = value;
			}
		}
		#endregion // OriginalIndex
	}
	#endregion // Holiday Class

	#region HolidaysCollection Class
	/// <summary>
	/// Collection of Holiday objects.
	/// </summary>
	/// <seealso cref="UltraCalendarInfo.Holidays"/>
	[Serializable()]
	public class HolidaysCollection : Infragistics.Shared.SubObjectsCollectionBase, 
		  System.Runtime.Serialization.ISerializable, 
		  System.Collections.IComparer,
		  System.Runtime.Serialization.IDeserializationCallback
	{
		#region Member Variables

		private UltraCalendarInfo owningCalendarInfo;

		private int initialCapacity = 50;	

		#region deserializedItems
		private ArrayList deserializedItems;
		#endregion // deserializedItems

		#region CollectionVersion

		private int collectionVersion = 1;				// version of the collection to be able to check if the collection changed

		#endregion CollectionVersion
		
		#region SortVersion

		private int sortVersion = -1;					// version of the collection to be able to check if the collection needs to be sorted

		#endregion SortVersion

		#region internalCounter
		/// <summary>
		/// Starting at int.MinValue gives the full int range of distinct OriginalIndex values
		/// before the counter stops.
		/// </summary>
		private int internalCounter = int.MinValue;		// the internal counter gets incremented upon every holiday that is added.  passed to the holiday to keep track of the original order of its entry
		#endregion // internalCounter

		#endregion Member Variables

		#region Constructors
		internal HolidaysCollection(int initialCapacity)
		{
			this.initialCapacity = initialCapacity;
		}

		internal HolidaysCollection(UltraCalendarInfo owningCalendarInfo)
		{
			this.owningCalendarInfo = owningCalendarInfo;
		}
		#endregion // Constructors

		#region Deserialization Constructor
		/// <summary>
		/// Initializes a new <see cref="HolidaysCollection"/>
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		protected HolidaysCollection(SerializationInfo info, StreamingContext context)
		{
			SerializationInfoEnumerator infoEnum = info.GetEnumerator();

			while (infoEnum.MoveNext())
			{
				SerializationEntry item = infoEnum.Current;

				// look for Holiday object
				if (item.ObjectType == typeof(Infragistics.Win.UltraWinSchedule.Holiday))
				{
					Holiday holiday = (Holiday) Utils.DeserializeProperty(item,typeof(Infragistics.Win.UltraWinSchedule.Holiday), null);

					if (holiday != null)
					{
						if (this.deserializedItems == null)
						{
							this.deserializedItems = new ArrayList(this.initialCapacity);
						}
						deserializedItems.Add(holiday);
					}
				}
				else 
				{
					switch ( item.Name )
					{
						case "Count":
							// The saved count only raises the capacity used for the buffered
							// items; it never lowers it below the current value.
							this.initialCapacity = Math.Max(this.initialCapacity, (int)Utils.DeserializeProperty(item, typeof(int), this.initialCapacity));
							break;
						case "Tag":
							this.DeserializeTag(item);
							break;
					}
				}
			}
		}
		#endregion // Deserialization Constructor

		#region ISerializable.GetObjectData
		[SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags= SecurityPermissionFlag.SerializationFormatter)]
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule";

			Utils.SerializeProperty(info, "Count", this.Count);

			for (int i = 0; i < this.Count; i++)
			{
				// Indexing sorts first, so items are saved in sorted order.
				Utils.SerializeProperty(info, i.ToString(), this[i]);
			}

			this.SerializeTag(info);
		}
		#endregion // ISerializable.GetObjectData

		#region Version

		internal int Version
		{
			get
			{
				return this.collectionVersion;
			}
		}

		private void CollectionChanged()
		{
			// The version wraps from int.MaxValue to int.MinValue instead of overflowing, so it
			// keeps changing; callers compare for equality only.
			if (this.collectionVersion == int.MaxValue)
				this.collectionVersion = int.MinValue;
			else
				this.collectionVersion ++;
		}
		#endregion Version

		#region InitCalendarInfo

		internal void InitCalendarInfo(UltraCalendarInfo calendarInfo)
		{
			this.owningCalendarInfo = calendarInfo;

            // When we deserialize, the Calendar calls us to set the element's CalendarInfo as part of an 
            // IDeserializationCallback implementation. However, if the element implements IDeserializationCallback, 
            // its OnDeserialization method may have been called before it (or its contents) were completely
            // initialized - leading to an NRE. Therefore, we first need to make sure the calls to 
            // InitCalendarInfo are made before any of the children's OnDeserialization methods are run.
            foreach (Holiday item in this)
            {
                item.InitCalendarInfo(calendarInfo);
                item.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
		}
		#endregion InitCalendarInfo

		#region Extended Version Of Indexer

		/// <summary>
		/// Access individual <see cref="UltraWinSchedule.Holiday"/>s in the collection by their zero-based integral index.
		/// </summary>
		public Holiday this[int index]
		{
			get
			{				
				// sort the collection before returning the accessed item
				this.Sort();

				return (Holiday)base.GetItem(index);
			}
		}
		#endregion // Extended Version Of Indexer

		#region ToString

		/// <summary>
		/// This method simply displays the the class name and the current number of items in the collection.
		/// </summary>
		/// <returns>ClassName with Count</returns> 
		public override string ToString()
		{
			return "Count: " + this.Count.ToString();
		}
		#endregion // ToString

		#region Class Overrides

		#region InitialCapacity

		/// <summary>
		/// Returns the value that should be used when setting the initial capacity of the collection.
		/// </summary>
		/// <value>Int</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}
		#endregion InitialCapacity
		
		#endregion Class Overrides

		#region Public Read/Only Properties and Methods

		#region CalendarInfo

		/// <summary>
		/// Returns the <see cref="UltraCalendarInfo"/> object that owns this <see cref="Holiday"/> collection, or null.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note</b>: The owning <b>UltraCalendarInfo</b> can be null when <i>UltraWinSchedule</i> objects are constructed manually instead of using the designer (e.g. when they are added to UltraCalendarInfo collections using Add). If a UltraWinSchedule object, such as an <see cref="Overlay"/> or <see cref="Holiday"/> has its owning <b>UltraCalendarInfo</b> property set to null after it has been assigned to a collection, the owning collection that manages it will no longer be able to reference it, and some UltraWinSchedule objects, such as <b>Overlay</b> objects also can no longer be reference by the <b>UltraCalendarInfo</b> object that owns the collection. This is due to the fact that it is the owning collection that holds the reference to its members. It is not recommended that the owning collection's be set to null unless the object is being removed from the collection soon afterward. (In other words, the collections require dealing with references only within the context of the collection itself.)</para>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraCalendarInfo CalendarInfo
		{
			get { return owningCalendarInfo; }
		}
		#endregion CalendarInfo 

		#region Add

		/// <summary>
		/// Creates a new <see cref="Holiday"/> and adds it to the collection.
		/// </summary>
		/// <param name="startDate">The date that the holiday should first appear on in the <i>UltraWinSchedule</i> control.</param>
		/// <param name="name">The text that should be displayed for the holiday in the <i>UltraWinSchedule</i> control.</param>
		public Holiday Add( System.DateTime startDate, string name )
		{
			return this.Add( startDate, 1, name );
		}

		/// <summary>
		/// Creates a new <see cref="Holiday"/> and adds it to the collection.
		/// </summary>
		/// <param name="startDate">Indicates the start date of the holiday.</param>
		/// <param name="numberOfDays">The number of days the holiday should persist.</param>
		/// <param name="name">The text that should be displayed for the holiday in the <i>UltraWinSchedule</i> control.</param>
		public Holiday Add( System.DateTime startDate, int numberOfDays, string name)
		{
			// The holiday is created before the before-add event so handlers can inspect it.
			Holiday Holiday = new Holiday(this.owningCalendarInfo, startDate, numberOfDays, name);

			// notify the control that it needs to fire it's BeforeHolidayAdded event			
			CancelableHolidayEventArgs e = new CancelableHolidayEventArgs(Holiday);
			owningCalendarInfo.FireBeforeHolidayAdded( e );

			// A canceled add disposes the new holiday and returns null; it is never put in the
			// collection and no after-event is raised.
			if (e.Cancel)
			{
				Holiday.Dispose();
				return null;
			}
			else
			{
				this.AddHolidayHelper( Holiday );
			}


			// notify the control that it needs to fire it's AfterHolidayAdded event			
			HolidayEventArgs eventArgs = new HolidayEventArgs( Holiday );
			owningCalendarInfo.FireAfterHolidayAdded( eventArgs );

			// return the new Holiday
			return Holiday;
		}

		internal int AddHolidayHelper(Holiday Holiday)
		{
			Holiday.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			int index = base.InternalAdd(Holiday);

			// The counter stops at int.MaxValue, after which every new holiday gets the same
			// OriginalIndex and ties among them are unordered.
			Holiday.OriginalIndex = internalCounter;
			if (internalCounter < int.MaxValue)
				++this.internalCounter ;

			// Marks the collection as needing a re-sort and tells subsets to rebuild.
			this.CollectionChanged();

			this.NotifyPropChange(PropertyIds.Holiday);

			return index;
		}

		#endregion Add

		#region Clear

		/// <summary>
		/// Removes all of the <see cref="Holiday"/> objects from the collection.
		/// </summary>
		public void Clear()
		{		
			// The indexer sorts on each access; items are detached and disposed in sorted order
			// before the list is emptied.
			for (int i=0; i < this.Count; i++ )
			{
				this[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this[i].Dispose( );
			}

			base.InternalClear();
			this.CollectionChanged();

			this.NotifyPropChange(PropertyIds.Holiday);
		}

		#endregion Clear

		#region Remove
		/// <summary>
		/// Removes a <see cref="Holiday"/> from the <see cref="UltraCalendarInfo.Holidays"/> collection using its index.
		/// </summary>
		/// <param name="index">The index of the holiday to remove.</param>
		public void RemoveAt(int index)
		{
			// The index refers to sorted order, since the indexer sorts before returning.
			this.Remove( this[index] );
		}

		/// <summary>
		/// Removes a <see cref="Holiday"/> from the <see cref="UltraCalendarInfo.Holidays"/> collection by passing the holiday to be removed as a parameter.
		/// </summary>
		/// <param name="value">The holiday to remove.</param>
		public void Remove(Holiday value)
		{
			if ( value == null )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_5") );

			// notify the control that it needs to fire it's BeforeHolidayRemoved event			

			CancelableHolidayEventArgs eventArgs = new CancelableHolidayEventArgs( value );
			this.owningCalendarInfo.FireBeforeHolidayRemoved( eventArgs );
			// A canceled remove leaves the holiday in the collection, undisposed, and raises no
			// after-event.
			if (eventArgs.Cancel)
				return;

			// A holiday still selected is removed from the selected holidays first so that
			// collection keeps no reference to a disposed item.
			if (! value.Disposed )
				if ( value.Selected )
					value.Selected = false;
			
			value.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			base.InternalRemove( value );
			// The holiday is disposed after leaving the list, so a reference held by the caller is
			// no longer usable.
			value.Dispose( );

			this.CollectionChanged();

			this.NotifyPropChange(PropertyIds.Holiday);

			// notify the control that it needs to fire it's AfterHolidayRemoved event			
			System.EventArgs notifyChangeEventArgs = new System.EventArgs();
			this.owningCalendarInfo.FireAfterHolidayRemoved( notifyChangeEventArgs );
		
		}
		#endregion Remove

		#region GetEnumerator
		/// <summary>
		/// GetEnumerator.
		/// </summary>
		public HolidayEnumerator GetEnumerator()
		{
			// Sorting before the enumerator is created makes enumeration follow the sorted order.
			this.Sort();
			return new HolidayEnumerator(this);
		}
		#endregion // GetEnumerator

		#endregion // Public Read/Only Properties and Methods		

		#region IsReadOnly

		/// <summary>
		/// Returns a boolean value indicating if the collection is read only or not.
		/// </summary>
		/// <value>Boolean</value>
		/// <remarks>
		/// <p>The IsReadOnly property returns a boolean value indicating if the collection is read only or if a value can be added or removed from the collection.</p>
		/// </remarks>
		public override bool IsReadOnly 
		{
			get { return false; }
		}
		#endregion IsReadOnly
	
		#region OnSubObjectPropChanged
		
		/// <summary>
		/// Called when a sub object property has changed.
		/// </summary>
		/// <param name="propChangeInfo">A PropChangeInfo object that encapsulates information about the change that was made to a sub object of the object that owns this collection.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			// A changed start date requires the collection to be sorted again
			//
			if (propChangeInfo.PropId is PropertyIds)
			{
				PropertyIds id = (PropertyIds)propChangeInfo.PropId;

				// A start date, day or NumberOfDays change alters the sort key and the subset
				// membership, so each bumps the version.
				if (id == PropertyIds.StartDate || id == PropertyIds.Day || id == PropertyIds.NumberOfDays)
				{
					// Set the dirty flag
					this.CollectionChanged();
				}
			}

			this.NotifyPropChange(PropertyIds.Holiday, propChangeInfo);
		}
		#endregion // OnSubObjectPropChanged

		#region IComparer

		/// <summary>
		/// IComparer implementation
		/// </summary>
		/// <param name="x">The first holiday to compare.</param>
		/// <param name="y">The second holiday to compare.</param>
		/// <returns>A negative value if x sorts before y, zero if they are equal, otherwise a positive value.</returns>
		int IComparer.Compare( Object x, Object y )
		{
			// check for nulls
			if(x == null && y == null)
				return 0;

			if(x == null)
				return -1;
			
			if(y == null)
				return 1;

			Holiday eventA = x as Holiday;
			Holiday eventB = y as Holiday;

			if (eventA == eventB)
			{
				// both references are the same object
				return 0;
			}

			if (eventA == null || eventB == null)
			{
				throw new ArgumentException( SR.GetString("LE_ArgumentException_11"));

			}

			if (eventA.StartDate < eventB.StartDate)
			{
				// a starts before b so x(a) is less than y(b) and should return -1
				return -1;
			}
			if (eventA.StartDate > eventB.StartDate)
			{
				// b starts before a so x(a) is greater than y(b) and should return 1
				return 1;
			}

			// With equal start dates the later end date sorts first, so a holiday ending earlier
			// returns 1 here.
			if (eventA.EndDate < eventB.EndDate)
			{
				// a ends before b, so the longer b should be sorted before a
                return 1;
			}
			if (eventA.EndDate > eventB.EndDate)
			{
				// b ends before a, so the longer a should be sorted before b
                return -1;
			}

			// When a and b both start and end at the same time the one added first comes first.
			return eventA.OriginalIndex.CompareTo( eventB.OriginalIndex );
		}
        #endregion // IComparer

		#region extended CopyTo

		public override void CopyTo(System.Array array, int index)
		{
			// Copies in sorted order.
			this.Sort();

			base.CopyTo(array, index);
		}

		#endregion Extended CopyTo

		#region Sort
		internal void Sort()
		{
            // Sorting is skipped while the sort version matches the collection version, so any
            // change that can affect order must call CollectionChanged or the stale order is
            // returned.
            if (this.sortVersion == this.collectionVersion)
            {
                return;
            }
            // The collection is its own comparer; order is start date ascending, then longer
            // holidays first, then the order of addition.
            this.List.Sort(this);
			this.sortVersion = this.collectionVersion;
		}
		#endregion Sort

		#region CreateArray

		/// <summary>
		/// Used to create an array of this type.
		/// </summary>
		/// <returns>The newly created array.</returns>
		protected override object[] CreateArray()
		{
			return new Holiday[this.Count];
		}

		#endregion

		#region object[] All

		/// <summary>
		/// Returns the items of the collection in sorted order.
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting this property is not supported.</p>
		/// </remarks>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object[] All
        {
            get
            {
                // Returns the items in sorted order.
                this.Sort();
                return base.All;
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        #endregion All

        #region IndexOf

        public override int IndexOf(object obj)
        {
            this.Sort();
            // Sorting first makes the returned index agree with the indexer's sorted order.
            return this.List.IndexOf(obj);
        }
		#endregion

        #region strongly-typed CopyTo

        public void CopyTo(Holiday[] array, int index)
        {
            this.CopyTo((System.Array)array, index);
        }
		#endregion

		#region IDeserializationCallback.OnDeserialization
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if ( this.deserializedItems != null )
			{
				// Items are sorted before being re-added so AddHolidayHelper assigns OriginalIndex
				// values in sorted order, keeping saved tie order.
				this.deserializedItems.Sort(this);

				foreach ( Holiday Holiday in this.deserializedItems )
					this.AddHolidayHelper( Holiday as Holiday );

				// Clearing the list keeps a second callback from adding the same holidays again.
				this.deserializedItems = null;
			}
		}
		#endregion // IDeserializationCallback.OnDeserialization
	}
    #endregion //HolidaysCollection Class

	#region HolidayEnumerator Class
	/// <summary>
	/// Type-safe enumerator
	/// </summary>
	public class HolidayEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
	{
		#region Constructor

		internal HolidayEnumerator(Infragistics.Win.UltraWinSchedule.HolidaysCollection holidays) : base(holidays) {}
		internal HolidayEnumerator(Infragistics.Win.UltraWinSchedule.SelectedHolidaysCollection holidays) : base(holidays) {}

		#endregion
        
		#region Class Overrides

		/// <summary>
		/// Returns the current Holiday in the collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">Current is a property that returns the current item in the collection that the enumerator is pointing at.</p>
		/// </remarks>
		public Holiday Current
		{
			get
			{				
				return (Holiday)((IEnumerator)this).Current;
			}
		}

		#endregion
	}
	#endregion // HolidayEnumerator Class

	#region HolidaysSubsetCollection Class
	/// <summary>
	/// Subset collection of <see cref="Holiday"/> objects.
	/// </summary>
	/// <seealso cref="UltraCalendarInfo.Holidays"/>
	public class HolidaysSubsetCollection : Infragistics.Shared.SubObjectsCollectionBase
	{
		#region Member Variables

		private UltraCalendarInfo owningCalendarInfo;

		private int initialCapacity = 50;

		private int holidaysCollectionVersion;

		private System.DateTime subsetStartDate;
		private System.DateTime subsetEndDate;

		#endregion Member Variables

		#region Constructors
		internal HolidaysSubsetCollection( UltraCalendarInfo owningCalendarInfo, System.DateTime subsetStartDate, System.DateTime subsetEndDate )
		{ 
			this.owningCalendarInfo = owningCalendarInfo ; 

			// The range is widened to the start and end of its days so date-only comparisons with
			// holiday dates include both boundary days.
			this.subsetStartDate = UltraCalendarInfo.ForceEarliestTimeOfDay( subsetStartDate ) ;
			this.subsetEndDate = UltraCalendarInfo.ForceLatestTimeOfDay( subsetEndDate ) ;
		}

		#endregion // Constructors
		#region Public Properties
		#region Read Only

		#region VerifyCollectionIsUpToDate

		private void VerifyCollectionIsUpToDate()
		{
			// The subset is rebuilt only when the parent's version differs from the one seen at
			// the last rebuild, so adding, removing or moving a holiday's start date in the parent
			// makes every subset refill on next access.
			if ( this.holidaysCollectionVersion != this.owningCalendarInfo.Holidays.Version )
			{
				// add or remove items to/from the subset collection
				this.InternalClear();

				foreach ( Holiday holiday in this.owningCalendarInfo.Holidays )
				{
					// A holiday joins the subset when it starts inside the range, spans the whole
					// range, or ends inside it. Example: range 10th to 12th, a holiday from the
					// 8th for 3 days ends on the 10th and is included by the third test.
					if ( ( holiday.StartDate >= this.subsetStartDate && holiday.StartDate <= this.subsetEndDate ) || ( holiday.StartDate < this.subsetStartDate && holiday.EndDate > this.subsetEndDate ) || ( holiday.EndDate >= this.subsetStartDate && holiday.EndDate <= this.subsetEndDate ) )
						this.InternalAdd( holiday );
				}
				// Recording the version after the refill means a later access with no parent
				// change skips the rebuild.
				this.holidaysCollectionVersion = this.owningCalendarInfo.Holidays.Version;
			}
		}

		#endregion

		#region Count

		/// <summary>
		/// Returns the number of items in the collection.
		/// </summary>
		/// <value>Int</value>
		/// <remarks>
		/// <p class="body">Count is a property that returns the number of items in the collection.</p>
		/// </remarks>
		public override int Count 
		{
			get
			{
				this.VerifyCollectionIsUpToDate();
				return base.Count;
			}
		}
		#endregion Count		
		#endregion // Read Only
		#endregion // Public Properties

		#region Public Methods
		#region Remove

		#region RemoveAt

		/// <summary>
		/// Removes an item using its index.
		/// </summary>
		/// <param name="index">The zero based index of the item to remove.</param>
		public void RemoveAt(int index)
		{			
			// The index is used without refreshing the subset first, so it refers to the subset as
			// last built.
			Holiday holiday = (Holiday)base.GetItem( index );
			
			this.owningCalendarInfo.Holidays.Remove( holiday );

			// The parent remove already bumped the version, so the next access rebuilds the subset
			// anyway; if the parent canceled, that rebuild puts the holiday back.
			base.InternalRemove( index );
		}
		#endregion RemoveAt

		#region Remove

		/// <summary>
		/// Removes a <see cref="Holiday"/> from the <see cref="UltraCalendarInfo.Holidays"/> subset collection by passing the holiday to be removed as a parameter.
		/// </summary>
		/// <param name="value">The Holiday to remove.</param>
		/// <seealso cref="UltraCalendarInfo.Holidays"/>
		public void Remove(Holiday value)
		{
			this.VerifyCollectionIsUpToDate();

			this.owningCalendarInfo.Holidays.Remove( value );

			base.InternalRemove( value );
		}
        #endregion Remove
		#endregion Remove
		#region Indexer
		/// <summary>
		/// Access individual <see cref="Holiday"/>s in the collection by their zero-based integral index.
		/// </summary>
		public Holiday this[int index] 
		{
			get
			{
				this.VerifyCollectionIsUpToDate();

				return (Holiday)base.GetItem(index);
			}
		}

		#endregion Indexer

		#region ToString

		/// <summary>
		/// This method simply displays the the class name and the current number of items in the collection.
		/// </summary>
		/// <returns>ClassName with Count</returns> 
		public override string ToString()
		{
			return "Count: " + this.Count.ToString();
		}
		#endregion // ToString
		#endregion // Public Methods
		#region Class Overrides
		#region InitialCapacity

		/// <summary>
		/// Returns the value that should be used when setting the initial capacity of the collection.
		/// </summary>
		/// <value>Int</value>
		/// <remarks>
		/// <p class="body">InitialCapacity is a property that returns the value that should be used when setting the initial capacity of the collection.</p>
		/// </remarks>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}
		#endregion InitialCapacity
		#endregion Class Overrides
		#region Public Read/Only Properties and Methods
		#region CalendarInfo

		/// <summary>
		/// Returns the UltraCalendarInfo object that owns this item.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraCalendarInfo CalendarInfo
		{
			get { return owningCalendarInfo; }
		}
		#endregion CalendarInfo 
		#region Clear

		/// <summary>
		/// Removes all of the <see cref="Holiday"/> objects from the subset collection.
		/// </summary>
		public void Clear()
		{			
			this.VerifyCollectionIsUpToDate();

			// Walking backwards keeps the indexes valid while holidays leave the parent.
			for (int i = this.Count - 1; i >= 0; i-- )
				this.owningCalendarInfo.Holidays.Remove( this[i] );
			
			base.InternalClear();
		}

		#endregion Clear
		#region GetEnumerator
		/// <summary>
		/// GetEnumerator.
		/// </summary>
		public HolidaySubsetEnumerator GetEnumerator()
		{
			this.VerifyCollectionIsUpToDate();

			return new HolidaySubsetEnumerator(this);
		}
		#endregion // GetEnumerator
		#endregion // Public Read/Only Properties and Methods		
		#region IsReadOnly

		/// <summary>
		/// Returns a boolean value indicating if the subset collection is read only or not.
		/// </summary>
		public override bool IsReadOnly 
		{
			get { return true; }
		}
		#endregion IsReadOnly
	
		#region extended CopyTo

		/// <summary>
		/// Copies the items from the collection to the specified Array starting at the specified index.
		/// </summary>
		/// <param name="array">An array to copy the items to.</param>
		/// <param name="index">The zero based index of the to start copying items to.</param>
		public override void CopyTo(System.Array array, int index)
		{
			this.VerifyCollectionIsUpToDate();

			base.CopyTo(array, index);
		}

		#endregion Extended CopyTo

		#region CreateArray

		/// <summary>
		/// Used to create an array of this type.
		/// </summary>
		/// <returns>The newly created array.</returns>
		protected override object[] CreateArray()
		{
			return new Holiday[this.Count];
		}

		#endregion

		#region object[] All

		/// <summary>
		/// Returns the items of the subset collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting this property is not supported.</p>
		/// </remarks>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object[] All
        {
            get
            {
				this.VerifyCollectionIsUpToDate();

				return base.All;
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        #endregion All

        #region IndexOf

        public override int IndexOf(object obj)
        {
            this.VerifyCollectionIsUpToDate();
            return this.List.IndexOf(obj);
        }
		#endregion

        #region strongly-typed CopyTo

        public void CopyTo(Holiday[] array, int index)
        {
            this.CopyTo((System.Array)array, index);
        }
		#endregion
	}

    #endregion //HolidaysSubsetCollection Class

	#region HolidaySubsetEnumerator Class
	/// <summary>
	/// Type-safe enumerator
	/// </summary>
	public class HolidaySubsetEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
	{
		#region Constructor

		internal HolidaySubsetEnumerator(HolidaysSubsetCollection holidaysSubset) : base(holidaysSubset) {}

		#endregion

		#region Class Overrides

		/// <summary>
		/// Returns the current <see cref="Holiday"/> in the collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">Current is a property that returns the current item in the collection that the enumerator is pointing at.</p>
		/// </remarks>
		public Holiday Current
		{
			get
			{				
				return (Holiday)((IEnumerator)this).Current;
			}
		}

		#endregion
	}

	#endregion // HolidaySubsetEnumerator Class
}
