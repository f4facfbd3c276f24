namespace Infragistics.Win.UltraWinSchedule
{
	using System;
	using System.Runtime.Serialization;
	using System.Drawing;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Collections;
	using System.Globalization;
	using System.Security.Permissions;

	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;

	#region MonthOfYear

	/// <summary>
	/// Represents information about a single month for a specified configuration of a <see cref="UltraCalendarInfo"/>.
	/// </summary>
	[Serializable]
	[TypeConverterAttribute( typeof( UltraWinSchedule.MonthOfYear.MonthOfYearTypeConverter ) )]
	public class MonthOfYear : SubObjectBase, ISerializable
	{		
		#region Member Varaibles

		private UltraCalendarInfo		owningCalendarInfo = null;
		private const bool              enabledDefault = true;

		private const string			serializeTag = "Tag";
		private const string			serializeEnabled = "Enabled";
		private const string			serializeLongDesc = "LongDescription";
		private const string			serializeShortDesc = "ShortDescription";
		private const string			serializeMonthOfYear = "MonthOfTheYear";

		private YearMonthEnum			monthOfYear = YearMonthEnum.January;
		private bool					enabled = enabledDefault;
		private string					longDescription = longDescriptionDefault;
		private string					shortDescription = shortDescriptionDefault;
		#endregion Member Variables

		#region Constructor(s)
		/// <summary>
		/// Initializes a new <see cref="MonthOfYear"/> with the specified <paramref name="monthOfTheYear"/>.
		/// </summary>
		/// <param name="monthOfTheYear">The month this object represents.</param>
		public MonthOfYear( YearMonthEnum monthOfTheYear )
		{
			monthOfYear = monthOfTheYear;
		}

		/// <summary>
		/// The owner is set here so a month created by the collection can report its CalendarInfo
		/// straight away; the public constructor leaves it null until InitCalendarInfo runs.
		/// </summary>
		internal MonthOfYear(UltraCalendarInfo owningCalendarInfo, YearMonthEnum monthOfTheYear)
		{
			this.owningCalendarInfo  = owningCalendarInfo;

			monthOfYear  = monthOfTheYear;
		}
		#endregion Constructor(s)

		#region Public Methods
		/// <summary>
		/// Resets the properties to their default values.
		/// </summary>
		public void Reset()
		{
			base.ResetTag();
			ResetEnabled();
			ResetLongDescription();
			ResetShortDescription();
		}

		internal void InitCalendarInfo( UltraCalendarInfo calendarInfo )
		{
			owningCalendarInfo = calendarInfo;
		}

		#endregion Methods

		#region Public Properties

		/// <summary>
		/// Gets the <see cref="UltraCalendarInfo"/> associated with the <see cref="MonthOfYear"/>.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Advanced ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraCalendarInfo CalendarInfo
		{
			get 
			{ 
				return this.owningCalendarInfo;
			}
		}
		#endregion Props

		#region Protected Methods

		/// <summary>
		/// Returns a boolean indicating whether any properties 
		/// require serialization.
		/// </summary>
		/// <returns>True if the calendarInfo needs to be serialized.</returns>
		public bool ShouldSerialize()
		{
			// True when at least one property differs from its default; the month collections use
			// this to skip months left untouched.
			return  this.ShouldSerializeTag()
				    || this.ShouldSerializeEnabled()
				    || this.ShouldSerializeLongDescription()
				    || this.ShouldSerializeShortDescription();
		}
		#endregion Methods

		#region ISerializable implementation

		/// <summary>
		/// Initializes a new instance of the class with serialized data
		/// </summary>
		protected MonthOfYear(SerializationInfo info, StreamingContext context)
		{
			// Reset first so every field starts at its default; a stream that omits a name
			// (GetObjectData writes only non-default values) leaves that field at its default
			// instead of the field initializer.
			this.Reset();

			// Entries are matched by name, not position, so their order in the stream does not
			// matter and unknown names fall through the switch and are skipped.
			SerializationInfoEnumerator siEnum = info.GetEnumerator();

			while ( siEnum.MoveNext() )
			{
				SerializationEntry entry = siEnum.Current;

				switch (entry.Name)
				{
					
					case serializeTag :
						this.DeserializeTag ( entry );
						break;
				   				
					case serializeEnabled :
						this.enabled = (bool) Utils.DeserializeProperty( entry, typeof( bool ), this.enabled);
						break;	
				   										 						
					case serializeLongDesc :
						this.longDescription = (string) Utils.DeserializeProperty( entry, typeof( string ), this.longDescription );
						break;	
				   				
					case serializeShortDesc :
						this.shortDescription = (string) Utils.DeserializeProperty( entry, typeof( string ), this.shortDescription );
						break;	
				   									
					case serializeMonthOfYear :
						// The month is stored as an enum but read back as an int so it can be
						// range-checked before the cast; an undefined number such as 13 is ignored
						// and the month stays as set before this entry.
						int val = (int) Utils.DeserializeProperty( entry, typeof(  YearMonthEnum ), this.monthOfYear );

						// Make sure the enum value being deserialized is one of the valid
						// values. Since we can't use Enum.TryParse in 1.1, what we need to
						// do here to verify whether the value being deserialized is a valid
						// enum value is to verify whether it's defined.
						//
						if ( Enum.IsDefined( typeof( YearMonthEnum ), val ) )
							this.monthOfYear = (YearMonthEnum)val;
						break;
				}
			}
		}

		[SecurityPermission( SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context)
		{
			// The assembly name is set by hand so the stream records this assembly name rather
			// than one taken from the runtime type.
			info.AssemblyName = "Infragistics.Win.UltraWinSchedule"; // to make serializeable type internal
			

			// Only values that differ from their defaults are written; the deserialization
			// constructor relies on Reset to supply the rest.
			if ( this.ShouldSerializeEnabled() )
				Utils.SerializeProperty( info, serializeEnabled, this.enabled );

			this.SerializeTag ( info );

			if ( this.ShouldSerializeLongDescription() )
				Utils.SerializeProperty( info, serializeLongDesc, this.longDescription );
				
			if ( this.ShouldSerializeShortDescription() )
				Utils.SerializeProperty( info, serializeShortDesc, this.shortDescription );
							

			// The month is always written, even when no other property is, so a restored object
			// keeps its position in the month collection.
			Utils.SerializeProperty( info, serializeMonthOfYear, this.monthOfYear );
		}
		#endregion ISerializable implementation

		#region Public Properties
		/// <summary>
		///  Determines whether the Day of this Month will be enabled for selection
		/// </summary>
		[ LocalizedDescription("LD_MonthOfYear_P_Enabled") ]		
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public bool Enabled
		{
			get { return this.enabled; }
			set 
			{ 
				// Notification fires only on an actual change, so setting the same value again
				// raises no property change.
				if ( value != this.enabled )
				{
					this.enabled = value; 
					this.NotifyPropChange( PropertyIds.Enabled );
				}
			}
		}
		/// <summary>
		///	 Indicates whether the Enabled property differs from its default value
		/// and needs to be serialized.
		/// </summary>
		/// <returns></returns>
		/// <remarks>This functionality is used exclusevly by the Windows Forms designer specifically in the process of persisting control settings in the InitializeComponents() method.</remarks>
		protected bool ShouldSerializeEnabled()
		{
			// Enabled defaults to true, so only a false value is persisted.
			return ( this.enabled != true );
		}
	
		/// <summary>
		/// Resets Enabled to true
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetEnabled()
		{
			// Goes through the property setter so a reset also raises the change notification.
			this.Enabled = enabledDefault;
		}

		/// <summary>
		///  Returns or sets the long description of the MonthOfYear
		/// </summary>
		[ LocalizedDescription("LD_MonthOfYear_P_LongDescription") ]		
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public string LongDescription
		{
			get { return this.longDescription; }
			set 
			{ 
				if ( value != this.longDescription )
				{
					this.longDescription = value;  
					this.NotifyPropChange( PropertyIds.LongDescription );
				}
			}
		}
		/// <summary>
		///	 Indicates whether the LongDescription should be reset to an
		/// empty string
		/// </summary>
		/// <returns></returns>
		/// <remarks>This functionality is used exclusevly by the Windows Forms designer specifically in the process of persisting control settings in the InitializeComponents() method.</remarks>
		protected bool ShouldSerializeLongDescription()
		{
			// Compares against string.Empty, so a null description counts as non-default and is
			// persisted.
			return ( this.longDescription != longDescriptionDefault );
		}
		private static string longDescriptionDefault = string.Empty;
			
		/// <summary>
		/// Resets the LongDescription property to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetLongDescription()
		{
			this.LongDescription = longDescriptionDefault;
		}

		/// <summary>
		/// Resolved value
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public string LongDescriptionResolved
		{
			get 
			{
				// Null and empty both fall back to the current culture's month name;
				// (int)MonthOfTheYear is 1 for January, matching GetMonthName's 1-based index.
				if ( longDescription == null || longDescription.Length == 0 )
					return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName( (int)this.MonthOfTheYear );

				return longDescription;
			}
		}

		/// <summary>
		///  Returns or sets the <b>short</b> description of the MonthOfYear
		/// </summary>
		[ LocalizedDescription("LD_MonthOfYear_P_ShortDescription") ]		
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public string ShortDescription
		{
			get { return this.shortDescription; }
			set 
			{ 
				if ( value != this.shortDescription )
				{
					this.shortDescription = value;  
					this.NotifyPropChange( PropertyIds.ShortDescription );
				}
			}
		}
		///<summary>
		///	 Indicates whether the ShortDescription should be reset to an
		/// empty string
		/// </summary>
		/// <remarks>This functionality is used exclusevly by the Windows Forms designer specifically in the process of persisting control settings in the InitializeComponents() method.</remarks>
		protected bool ShouldSerializeShortDescription()
		{
			return ( this.shortDescription != shortDescriptionDefault );
		}
		private static string shortDescriptionDefault = string.Empty;
			
		/// <summary>
		/// Resets the Description property to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetShortDescription()
		{
			this.ShortDescription = shortDescriptionDefault;
		}

		/// <summary>
		/// Resolved value
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public string ShortDescriptionResolved
		{
			get 
			{
				// Same fallback as LongDescriptionResolved, using the culture's abbreviated name.
				if ( shortDescription == null || shortDescription.Length == 0 )
					return CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName( (int)this.MonthOfTheYear );

				return shortDescription;
			}
		}

		/// <summary>
		/// Returns the <see cref="YearMonthEnum"/> this object represents.
		/// </summary>
		[ LocalizedDescription("LD_MonthOfYear_P_MonthOfTheYear") ]		
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public YearMonthEnum MonthOfTheYear
		{
			get { return this.monthOfYear; }
		}
		#endregion Props

		#region ToString
		/// <summary>
		/// Provides a friendly string representation of this object.
		/// </summary>
		public override string ToString()
		{
			// The month number is padded to two characters, so January shows as "MonthOfYear [ 1]
			// - January" in an English culture.
			return string.Format( "MonthOfYear [{0}] - {1}", ((int)this.MonthOfTheYear).ToString().PadLeft( 2 ), this.LongDescriptionResolved );
		}
		#endregion ToString

		#region TypeConverter

		/// <summary>
		/// A custom type converter.
		/// </summary>
		public sealed class MonthOfYearTypeConverter : ExpandableObjectConverter
		{
			#region CanConvertTo

		/// <summary>
		/// Returns whether the converter can convert to the specified type.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo( context, destinationType );
		}
			#endregion CanConvertTo

			#region ConvertTo

		/// <summary>
		/// Converts the value to the specified type.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			if (destinationType == null) 
			{
				// A null destination type is rejected before the type checks below.
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_28"));
			}

			if (destinationType == typeof(InstanceDescriptor) && value is MonthOfYear) 
			{
				MonthOfYear monthOfYear = (MonthOfYear)value;

				// Only the public month constructor is described to the designer; the other
				// properties are persisted separately through their ShouldSerialize methods.
				System.Reflection.ConstructorInfo constructor = typeof( MonthOfYear ).GetConstructor( new Type[] { typeof( YearMonthEnum ) } );
				

				if ( constructor != null )
				{
					// The false flag marks the descriptor as incomplete, so the designer also
					// writes the non-default properties after construction.
					return new InstanceDescriptor( constructor, new object[] { monthOfYear.monthOfYear }, false );

				}
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}
			#endregion ConvertTo
		}

		#endregion TypeConverter
	}
	#endregion MonthOfYear

	#region MonthsOfYearCollection

	/// <summary>
	/// A strongly typed collection of <see cref="MonthOfYear"/> objects that 
	///  represent the months of the year
	/// </summary>
	[Serializable]
	public class MonthsOfYearCollection : UltraScheduleInfoArray, ISerializable
	{
		#region Memebers

		/// <summary>
		/// One entry per month; with ArrayBase set to 1 the valid indexes run from 1 to 12.
		/// </summary>
		const int NumberOfMonths = 12;

		#endregion Members

		#region Constructor

		/// <summary>
		/// ArrayBase is set to 1 so indexes line up with YearMonthEnum values, where January is 1.
		/// </summary>
		internal MonthsOfYearCollection ( UltraCalendarInfo owningCalendarInfo ) : base( owningCalendarInfo, MonthsOfYearCollection.NumberOfMonths )
		{
			// We base month starting with January
			//
			this.ArrayBase = 1;
		}

		#endregion Constructor

		#region ISerializable implementation

		/// <summary>
		/// deserialization constructor
		/// </summary>
		/// <param name="info">info info</param>
		/// <param name="context">context context</param>
		protected MonthsOfYearCollection(SerializationInfo info, StreamingContext context):base( info, context)
		{
		}

		#endregion ISerializable implementation

		#region Privates/Internals

		#region [ ] Operator

		/// <summary>
		/// Operator []
		/// </summary>
		public MonthOfYear this[ YearMonthEnum index ]
		{
			get
			{
				// The enum value is used directly as the index, which relies on ArrayBase being 1.
				return (MonthOfYear)this.GetItem( (int)index, true );
			}
		}

		/// <summary>
		/// Operator []
		/// </summary>
		public MonthOfYear this[ int index ]
		{
			get
			{
				return (MonthOfYear)this.GetItem( index, true );
			}
		}
		#endregion [ ] Operator

		#region CreateSubObject

		/// <summary>
		/// Creates a subobject
		/// </summary>
		/// <returns>A subobject</returns>
		protected override Infragistics.Shared.SubObjectBase CreateSubObject(int index)
		{
			// The index passed in is the 1-based month number, so it casts straight to
			// YearMonthEnum.
			return new MonthOfYear(this.CalendarInfo, (YearMonthEnum)index);
		}
		#endregion CreateSubObject

		#region InitializeSubObject

		/// <summary>
		/// Initializes the subobject.
		/// </summary>
		/// <param name="subObject">The subobject to initialize.</param>
		/// <param name="owningCalendarInfo">The object that owns the subobject.</param>
		protected override void InitializeSubObject(Infragistics.Shared.SubObjectBase subObject, UltraCalendarInfo owningCalendarInfo)
		{
			MonthOfYear months = subObject as MonthOfYear;
			if (months != null)
				months.InitCalendarInfo(owningCalendarInfo);
		}
		#endregion InitializeSubObject

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a prop changes on a sub object.
		/// </summary>
		/// <param name="propChange">Information about the change</param>
		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			// Forwards a month's change upward as a MonthOfYear change, wrapping the original
			// change information.
			this.NotifyPropChange( PropertyIds.MonthOfYear, propChange );
		}

		#endregion OnSubObjectPropChanged

		#region ArrayChanged

		/// <summary>
		/// Lets derived classes take action when the array has changed.
		/// </summary>
		protected override void ArrayChanged()
		{
			this.NotifyPropChange( PropertyIds.MonthOfYear );
		}
		#endregion ArrayChanged

		#region GetSubObjectPosition

		/// <summary>
		/// Returns the intended array postion of the subobject.
		/// </summary>
		/// <param name="subObject">The subobject whose position is sought.</param>
		/// <returns>The array position.</returns>
		protected override int GetSubObjectPosition(Infragistics.Shared.SubObjectBase subObject)
		{
			MonthOfYear months = subObject as MonthOfYear;
			// Position comes from the month itself, so each month always sits at its own number;
			// this has no null check, unlike InitializeSubObject.
			return (int) months.MonthOfTheYear;
		}
		#endregion GetSubObjectPosition

		#region GetEnumerator
		/// <summary>
		/// Returns Typed Enumerator for our 'IList'
		/// </summary>
		public MonthOfYearEnumerator GetEnumerator()
		{
			return new MonthOfYearEnumerator(this);
		}

		#endregion GetEnumerator

		#region ShouldSerializeSubObject
		/// <summary>
		/// Returns true if sub object should be serialized.
		/// </summary>
		/// <param name="subObject">The subobject to test.</param>
		/// <returns>True if the subobject should be serialized, false otherwise.</returns>
		protected override bool ShouldSerializeSubObject( Infragistics.Shared.SubObjectBase subObject )
		{
			if ( subObject == null )
				return false;

			// A null subobject was handled above; a non-MonthOfYear object reaching this line
			// would give a null reference.
			return ( subObject as MonthOfYear ).ShouldSerialize( );
		}
		#endregion ShouldSerializeSubObject

		#region ResetSubItem
		/// <summary>
		/// Resets the subobject.
		/// </summary>
		/// <param name="subObject">The subobject to reset.</param>
		protected override void ResetSubItem( Infragistics.Shared.SubObjectBase subObject )
		{
			MonthOfYear months = subObject as MonthOfYear;
			if (months != null)
				months.Reset( );
		}
		#endregion ResetSubItem

		#endregion Privates/Internals

		#region CopyTo
		/// <summary>
		/// Copies the items of the collection to an array starting at the specified index.
		/// </summary>
		/// <param name="array">Array that will contain the copied items from this collection</param>
		/// <param name="index">Starting index to copy to within the list</param>
		public void CopyTo ( MonthOfYear[] array, int index )
		{
			base.CopyTo ( (Array) array, index );
		}
		#endregion CopyTo
	}
	#endregion MonthsOfYearCollection

	#region MonthOfYearEnumerator

	/// <summary>
	/// Enumerates all the months
	/// </summary>
	public class MonthOfYearEnumerator : DisposableObjectEnumeratorBase
	{
		/// <summary>
		/// Initializes an instance of a new MonthOfYear with the specified <paramref name="months" />
		/// </summary>
		/// <param name="months">List of months for which to enumerate.</param>
		internal MonthOfYearEnumerator(MonthsOfYearCollection months) : base(months)
		{
		}

		/// <summary>
		/// Current MonthOfYear in the enumerated list
		/// </summary>
		public MonthOfYear Current { get { return (MonthOfYear)((IEnumerator)(this)).Current; } }
	}
	#endregion MonthOfYearEnumerator

	#region MonthsOfYearLookCollection

	/// <summary>
	/// A strongly typed collection of <see cref="MonthLook"/> objects that 
	/// represent the look of each <see cref="YearMonthEnum">month</see> in a calendar configuration represented by a <see cref="UltraCalendarLook"/> instance.
	/// </summary>
	[Serializable]
	public class MonthsOfYearLookCollection : UltraScheduleLookArray, ISerializable
	{
		#region Memebers

		const int numberOfMonths = 12;

		#endregion Members

		#region Constructor

		/// <summary>
		/// Twelve entries with a base of 1, matching MonthsOfYearCollection.
		/// </summary>
		internal MonthsOfYearLookCollection(UltraCalendarLook owningCalendarLook) : base( owningCalendarLook, 12 )
		{
			// We base month starting with January
			//
			this.ArrayBase = 1;
		}

		#endregion Constructor

		#region ISerializable implementation

		/// <summary>
		/// deserialization constructor
		/// </summary>
		/// <param name="info">info info</param>
		/// <param name="context">context context</param>
		protected MonthsOfYearLookCollection(SerializationInfo info, StreamingContext context):base( info, context)
		{
		}

		#endregion ISerializable implementation

		#region Privates/Internals

		#region [ ] Operator

		/// <summary>
		/// Operator []
		/// </summary>
		public MonthLook this[ YearMonthEnum month ]
		{
			get
			{
				// The month enum maps directly to the 1-based index.
				return (MonthLook)this.GetItem( (int)month, true );
			}
		}

		/// <summary>
		/// Operator []
		/// </summary>
		public MonthLook this[ int index ]
		{
			get
			{
				return (MonthLook)this.GetItem( index, true );
			}
		}
		#endregion [ ] Operator

		#region CreateSubObject

		/// <summary>
		/// Creates a subobject
		/// </summary>
		/// <returns>A subobject</returns>
		protected override Infragistics.Shared.SubObjectBase CreateSubObject(int index)
		{
			// The index is the 1-based month number, cast to the month enum.
			return new MonthLook(this.CalendarLook, (YearMonthEnum)index);
		}
		#endregion CreateSubObject

		#region InitializeSubObject

		/// <summary>
		/// Initializes the subobject.
		/// </summary>
		/// <param name="subObject">The subobject to initialize.</param>
		/// <param name="owningCalendarLook">The object that owns the subobject.</param>
		protected override void InitializeSubObject(Infragistics.Shared.SubObjectBase subObject, UltraCalendarLook owningCalendarLook)
		{
			MonthLook look = subObject as MonthLook;
			if (look != null)
				look.InitCalendarLook(owningCalendarLook);
		}
		#endregion InitializeSubObject

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a prop changes on a sub object.
		/// </summary>
		/// <param name="propChange">Information about the change</param>
		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			this.NotifyPropChange( PropertyIds.MonthLook, propChange );
		}

		#endregion OnSubObjectPropChanged

		#region ArrayChanged

		/// <summary>
		/// Lets derived classes take action when the array has changed.
		/// </summary>
		protected override void ArrayChanged()
		{
			this.NotifyPropChange( PropertyIds.MonthLook );
		}
		#endregion ArrayChanged

		#region GetSubObjectPosition

		/// <summary>
		/// Returns the intended array postion of the subobject.
		/// </summary>
		/// <param name="subObject">The subobject whose position is sought.</param>
		/// <returns>The array position.</returns>
		protected override int GetSubObjectPosition(Infragistics.Shared.SubObjectBase subObject)
		{
			MonthLook look = subObject as MonthLook;
			// Each look is placed by its own Month value.
			return (int) look.Month;
		}
		#endregion GetSubObjectPosition

		#region GetEnumerator
		/// <summary>
		/// Returns Typed Enumerator for our 'IList'
		/// </summary>
		public MonthLookEnumerator GetEnumerator()
		{
			return new MonthLookEnumerator(this);
		}

		#endregion GetEnumerator

		#region ShouldSerializeSubObject
		/// <summary>
		/// Returns true if sub object should be serialized.
		/// </summary>
		/// <param name="subObject">The subobject to test.</param>
		/// <returns>True if the subobject should be serialized, false otherwise.</returns>
		protected override bool ShouldSerializeSubObject( Infragistics.Shared.SubObjectBase subObject )
		{
			if ( subObject == null )
				return false;

			return ( subObject as MonthLook ).ShouldSerialize( );
		}
		#endregion ShouldSerializeSubObject

		#region ResetSubItem
		/// <summary>
		/// Resets the subobject.
		/// </summary>
		/// <param name="subObject">The subobject to reset.</param>
		protected override void ResetSubItem( Infragistics.Shared.SubObjectBase subObject )
		{
			MonthLook look = subObject as MonthLook;
			if (look != null)
				look.Reset( );
		}
		#endregion ResetSubItem

		#endregion Privates/Internals

		#region CopyTo
		/// <summary>
		/// Copies the items of the collection to an array starting at the specified index.
		/// </summary>
		/// <param name="array">Array that will contain the copied items from this collection</param>
		/// <param name="index">Starting index to copy to within the list</param>
		public void CopyTo ( MonthLook[] array, int index )
		{
			base.CopyTo ( (Array) array, index );
		}
		#endregion CopyTo
	}
	#endregion MonthsOfYearLookCollection

	#region MonthLookEnumerator

	/// <summary>
	/// Enumerates all the months in a <see cref="MonthsOfYearLookCollection"/> collection.
	/// </summary>
	public class MonthLookEnumerator : DisposableObjectEnumeratorBase
	{
		/// <summary>
		/// Initializes an instance of a new MonthLookEnumerator with the specified <paramref name="months" />
		/// </summary>
		/// <param name="months">List of months for which to enumerate.</param>
		internal MonthLookEnumerator(MonthsOfYearLookCollection months) : base(months)
		{
		}

		/// <summary>
		/// Current MonthLook in the enumerated list
		/// </summary>
		public MonthLook Current { get { return (MonthLook)((IEnumerator)(this)).Current; } }
	}

	#endregion MonthLookEnumerator

    /// <summary>
    /// Class used to track status of activity indicator.
    /// </summary>
    internal class MoreActivityIndicator
    {
        private static Image DefaultUpIndicatorImage = null;
        private static Image DefaultDownIndicatorImage = null;

        private static Brush DefaultBackColorBrush = Brushes.LightYellow;
        private static Brush DefaultForeColorBrush = Brushes.Black;
        private static Pen DefaultForeColorPen = Pens.Black;

        /// <summary>
        /// Returns an image representing the up or down 'More' activity not set.
        /// </summary>
        /// <param name="appearance">The appearance of the item activity it should contain.</param>
        /// <param name="down">Indictes whether to return the down(true) or up(false) activity indictor.</param>
        public static Image GetMoreActivityIndicator(AppearanceData appearance, bool down)
        {
            Pen pen;
            Brush backBrush;
            
            // A new brush is made only when the appearance sets a color; otherwise the shared
            // default is used.
            if (appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                backBrush = new SolidBrush(appearance.BackColor);
            else
                backBrush = DefaultBackColorBrush;

            Brush foreBrush;

            if (appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                foreBrush = new SolidBrush(appearance.ForeColor);
                pen = new Pen(appearance.ForeColor);
            }
            else
            {
                foreBrush = DefaultForeColorBrush;
                pen = DefaultForeColorPen;
            }

            // The finished bitmap holds no reference to the brushes or pen, so they can be
            // disposed once it is drawn.
            Image icon = GetMoreItemsImage(backBrush, foreBrush, pen, down);

            // Only brushes and pens created in this call are disposed; the static defaults are
            // shared and must stay alive for later calls.
            if (!backBrush.Equals(DefaultBackColorBrush))
                backBrush.Dispose();

            if (!foreBrush.Equals(DefaultForeColorBrush))
                foreBrush.Dispose();

            if (!pen.Equals(DefaultForeColorPen))
                pen.Dispose();

            return icon;
        }

        /// <summary>
        /// Returns an image representing the up or down 'More' activity not set.
        /// </summary>
        /// <param name="down">Indictes whether to return the down(true) or up(false) activity indictor.</param>
        public static Image GetMoreActivityIndicator(Color forecolor, Color backcolor, bool down)
        {
            // Every brush and pen here is newly created, so all three are disposed after drawing.
            Brush backBrush = new SolidBrush(backcolor);
            Brush foreBrush = new SolidBrush(forecolor);
            Pen pen = new Pen(forecolor);

            Image icon = GetMoreItemsImage(backBrush, foreBrush, pen, down);

            backBrush.Dispose();
            foreBrush.Dispose();
            pen.Dispose();

            return icon;
        }

        /// <summary>
        /// Returns an image representing the up or down 'More' activity not set.
        /// </summary>
        /// <param name="down">Indictes whether to return the down(true) or up(false) activity indictor.</param>
        public static Image GetMoreActivityIndicator(bool down)
        {
            // The default images are created once on first request and cached; callers receive the
            // shared instance and should not dispose it.
            Image retIcon = null;

            if (down)
            {
                // The check and the assignment are not locked, so concurrent first calls may each
                // build an image, and only the last one is kept.
                if (DefaultDownIndicatorImage == null)
                    DefaultDownIndicatorImage = GetMoreItemsImage(DefaultBackColorBrush, DefaultForeColorBrush, DefaultForeColorPen, down);
                retIcon = DefaultDownIndicatorImage;
            }
            else
            {    
                // No cached image exists
                if (DefaultUpIndicatorImage == null)
                    DefaultUpIndicatorImage = GetMoreItemsImage(DefaultBackColorBrush, DefaultForeColorBrush, DefaultForeColorPen, down);
                retIcon = DefaultUpIndicatorImage;
            }
            return retIcon;
        }

        /// <summary>
        /// Paints the activity icon with three dashes inside the down or up arrow.
        /// </summary>
        private static Image GetMoreItemsImage(Brush backColorBrush, Brush foreColorBrush, Pen foreColorPen, bool down)
        {
            // Create rectangle, where height influences vertical arrow size
            Rectangle r = new Rectangle(0, 0, 20, 8);
            // The bitmap is returned to the caller, who owns it; only the Graphics is disposed
            // here.
            Bitmap buttonImage = new Bitmap(r.Width, r.Height);
            Graphics g = Graphics.FromImage(buttonImage);

            g.FillRectangle(backColorBrush, r);
            
            // The outline is drawn at 19 by 7 because DrawRectangle covers one pixel more than its
            // width and height, so it stays inside the 20 by 8 bitmap.
            g.DrawRectangle(foreColorPen, 0, 0, 19, 7);
            
            Point[] pts;
            int dashY = 0;
            if (down)
            {
                // The down arrow's flat edge is at y 2 with its tip at y 5, and its dashes sit on
                // the upper row, y 2.
                dashY = 2;
                pts = new Point[]{    new Point(2, 2),
                                      new Point(8, 2),
                                      new Point(5, 5)};
            }
            else
            {
                // The up arrow is flipped: its flat edge is at y 5, its tip at y 2, and its dashes
                // sit lower, at y 4.
                dashY = 4;
                pts = new Point[]{    new Point(2, 5),
                                    new Point(8, 5),
                                      new Point(5, 2)};
            }

            // The fill is followed by the outline so the arrow's edges are drawn crisply in the
            // fore color.
            g.FillPolygon(foreColorBrush, pts);
            g.DrawPolygon(foreColorPen, pts);

            // Draw dashes to end of arrow.
            g.DrawRectangle(foreColorPen, 10, dashY, 1, 1);
            // Each dash is a 2 by 2 pixel box; starting at x 10, 13 and 16 leaves a one-pixel gap
            // between them, and the last ends at x 17, inside the border.
            g.DrawRectangle(foreColorPen, 13, dashY, 1, 1);
            g.DrawRectangle(foreColorPen, 16, dashY, 1, 1);

            g.Dispose();
            return buttonImage;
        }
    }
}
