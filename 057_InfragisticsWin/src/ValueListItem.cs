using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win
{
	/// <summary>
	/// An object used by the <see cref="ValueList"/> component to store an object for the value and the string to use as the display text.
	/// </summary>
	/// <remarks>
	/// <para><img src="images/UG_IGValueList_ValueListItem.gif"></img></para>
	/// <p class="body">The ValueListItem Class represents a member of a <see cref="Infragistics.Win.ValueList"/>. Instead of directly accessing the ValueList Class ValueListItem object, you access the ValueListItems collection property of the ValueList. The ValueListItems collection property is the set of all ValueListItems objects available to the end user.</p>
	/// </remarks>
	/// <seealso cref="ValueList"/>
	[ Serializable()  ]
	[ TypeConverter(typeof(ValueListItem.ValueListItemTypeConverter))]
	public class ValueListItem : Infragistics.Shared.SubObjectBase, ISerializable
	{
		private ValueList			valueList;

		private string				displayText;

		private object				dataValue;

		private AppearanceHolder	appearanceHolder;
 
		internal ValueListItem( ValueList valueList ) 
		{
			this.valueList = valueList;
		}

		/// <summary>
		/// Do not use this constructor
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ValueListItem( ) 
		{
		}

		internal void InitValueList( ValueList valueList )
		{
			this.valueList = valueList;

			// An appearance restored before the item joined a list is bound to the list's shared
			// appearances here and hooked for change notification; the deserialization constructor
			// does not hook it.
			if ( this.HasAppearance && this.valueList.Appearances != null )
			{
				this.appearanceHolder.Collection = this.valueList.Appearances;
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}


		internal void InitAppearanceHolders()
		{
			if ( this.valueList != null &&
				this.appearanceHolder != null  )
			{
				this.appearanceHolder.Collection = this.valueList.Appearances;
			}

		}


		/// <summary>
		/// Returns the ValueList that contains the ValueListItem. Read-only.
		/// </summary>
		[Browsable (false)]
		public ValueList ValueList
		{ 
			get
			{
				return this.valueList;
			}
		}

		/// <summary>
		/// Copies the appearance holder as a clone, so the copy does not share appearance state
		/// with the source.
		/// </summary>
		internal void InitializeFrom(ValueListItem source)
		{
			if ( source.HasAppearance )
			{
				this.appearanceHolder = source.appearanceHolder.Clone();
			}

			this.DataValue			= source.dataValue;
			this.DisplayText		= source.displayText;

			// Tag is copied only when the source would serialize it, leaving the default
			// otherwise.
			if ( source.ShouldSerializeTag() )
				this.tagValue = source.Tag;
		}

		/// <summary>
		/// Returns or sets the text that is to be displayed for the associated data value.
		/// </summary>
		/// <remarks>
		/// <para class="body">The DisplayText Property denotes the text that is to be displayed for the data value.</para>
		/// </remarks>
		[ LocalizedDescription("LD_ValueListItem_P_DisplayText") ]
		[ LocalizedCategory("LC_Appearance") ]
		public string DisplayText
		{ 
			get
			{
				return this.displayText;
			}
			set
			{
				// The change notice goes out before the field is updated, so listeners reading
				// DisplayText during the notice still see the old text.
				if (this.displayText != value)
					this.NotifyPropChange( ValueListPropIds.DisplayText );

				this.displayText = value;
			}
		}

		#region ISerializable.GetObjectData


		/// <summary>
		/// Used in serialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AssemblyName = "Infragistics.Win";

			if (this.ShouldSerializeAppearance())
				Utils.SerializeProperty(info, "Appearance", this.appearanceHolder);

			if (this.ShouldSerializeDataValue())
				Utils.SerializeObjectProperty(info, "DataValue", this.DataValue);

			if ( this.ShouldSerializeDisplayText() )
				Utils.SerializeProperty(info, "DisplayText", this.DisplayText);

			this.SerializeTag( info );
		}
		#endregion // ISerializable.GetObjectData

		#region Deserialization Constructor

		/// <summary>
		/// Initializes a new instance of the ValueListItem class with serialized data.
		/// </summary>
		/// <param name="info">The SerializationInfo object containing the serialized ValueListItem object data. For more information, see the Microsoft .NET Framework classes.</param>
		/// <param name="context">The StreamingContext structure containing the source and destination of the serialized stream associated with the ValueListItem object. For more information, see the Microsoft .NET Framework classes.</param>
		protected ValueListItem(SerializationInfo info, StreamingContext context) 
		{
			this.valueList = null;

			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					// The serializer writes this under the name "Appearance"; the other names
					// match what GetObjectData writes.
					case "Appearance":
					case "AppearanceHolder":
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.appearanceHolder);
						
						break;
					case "DataValue":
						this.DataValue = Utils.DeserializeObjectProperty( entry );
						break;

					case "DisplayText":
						this.DisplayText = (string)Utils.DeserializeProperty(entry, typeof(string), this.displayText);
						break;
					case "Tag":
						this.DeserializeTag( entry );
						break;
				}
			}
		}

        #endregion

		#region DataValue

		/// <summary>
		/// Returns or sets an object used internally by the ValueList.
		/// </summary>
		/// <remarks>
		/// <para class="body">The DataValue Property denotes an arbitrary object that can be stored in this ValueListItem. The value of DataValue is not displayed to the user, but can be used in code to denote the value for a row. For example, you could use the DataValue to hold a bitfield to denote various options for the row.</para>
		/// </remarks>
		[ LocalizedDescription("LD_ValueListItem_P_DataValue") ]
		[ LocalizedCategory("LC_Appearance") ]
		[ Editor( typeof( PrimitiveTypeUITypeEditor ), typeof (  UITypeEditor ) ) ]
		[ TypeConverter(typeof(PrimitiveTypeConverter)) ]
		public object DataValue
		{
			get
			{
				return this.dataValue;
			}
			set
			{
				this.dataValue = value;
				// Unlike DisplayText, this notifies on every set, even when the value is the same.
				this.NotifyPropChange( ValueListPropIds.DataValue );
			}
		}

		/// <summary>
		/// Returns a value that determines if the owner of the property should be serialized.
		/// </summary>
		protected bool ShouldSerializeDataValue()
		{
			// Values that cannot be serialized safely are left out of serialization and
			// design-time code.
			return Utils.IsSafelySerializable(this.dataValue);
		}

		/// <summary>
		/// Resets the DataValue property to its default value.
		/// </summary>
		public void ResetDataValue() 
		{
			this.dataValue = null;
		}						
		#endregion

		#region DisplayText

		/// <summary>
		/// Returns a value that determines if the owner of the property should be serialized.
		/// </summary>
		protected bool ShouldSerializeDisplayText()
		{
			return this.displayText != null;
		}

		/// <summary>
		/// Resets the DisplayText property to its default value.
		/// </summary>
		public void ResetDisplayText() 
		{
			this.displayText = null;
		}
		#endregion

		#region DisplayString
		internal string DisplayString
		{
			get
			{
				string returnValue = null;

				ValueList vl = this.ValueList;

				ValueListDisplayStyle displayStyle;

				// An item not yet in a list shows its display text.
				if ( null != vl )
					displayStyle = vl.DisplayStyle;
				else
					displayStyle = ValueListDisplayStyle.DisplayText;

				// Default shows the display text unless it is null or empty, in which case the
				// data value is shown; e.g. text "" and value 3 shows "3".
				if (displayStyle == ValueListDisplayStyle.Default )
				{
					if ( this.DisplayText == null 
						|| this.DisplayText.Length == 0 )
						displayStyle = ValueListDisplayStyle.DataValue;
					else
						displayStyle = ValueListDisplayStyle.DisplayText;
				}

				if ( ValueListDisplayStyle.DisplayText == displayStyle
					|| ValueListDisplayStyle.DisplayTextAndPicture == displayStyle )
					returnValue = this.DisplayText;
				else if ( ValueListDisplayStyle.DataValue == displayStyle
					|| ValueListDisplayStyle.DataValueAndPicture == displayStyle )
				{
					if ( this.DataValue != null )
					{
						if (this.ValueList != null)
							returnValue = Utils.ConvertToString(this.DataValue, this.ValueList.FormatString, this.ValueList.FormatProvider);
						else
							returnValue = (string)Utils.ConvertValue(this.DataValue, typeof(string), true);
					}
				}

				// Callers always get a non-null string, so a null data value or text shows as
				// empty.
				if ( returnValue == null )
					returnValue = string.Empty;

				return returnValue;
			}
		} 
		#endregion

		#region DisplayPicture
		internal bool DisplayPicture
		{
			get
			{
				// Reads the owning list without a null check, so this needs the item to belong to
				// a list.
				ValueListDisplayStyle displayStyle = this.ValueList.DisplayStyle;

				switch (displayStyle)
				{
					case ValueListDisplayStyle.DataValueAndPicture:
					case ValueListDisplayStyle.DisplayTextAndPicture:
					case ValueListDisplayStyle.Picture: return true;
				}

				return false;
			}
		}
		#endregion

		#region DoesTextMatch
		internal bool DoesTextMatch(string testString, bool partial)
		{
			// An empty or null test string never matches, even an item whose text is empty.
			if ( testString == null || testString.Length <= 0 )
				return false;

			string displayText = this.displayText;

			// An item with no display text is matched against its data value converted to text,
			// formatted like the display when a list is attached.
			if (displayText == null)
			{
				if (this.ValueList != null)
					displayText = Utils.ConvertToString(this.DataValue, this.ValueList.FormatString, this.ValueList.FormatProvider);
				else
					displayText = (string)Utils.ConvertValue(this.DataValue, typeof(string), true);
			}
			

			if (!partial)
				return string.Compare(testString, displayText, true, System.Globalization.CultureInfo.CurrentCulture) == 0;
			
			int testLength = testString.Length;
			int textLength = displayText.Length;
			
			// Equal lengths fall back to the full, case-insensitive comparison with the current
			// culture; only a shorter test string is checked as a prefix, so a longer one never
			// matches.
			if (testLength == textLength)
				return this.DoesTextMatch(testString, false);

			else
				return testLength < textLength && string.Compare(displayText, 0, testString, 0, testLength, true, System.Globalization.CultureInfo.InstalledUICulture) == 0;
			
		}
		#endregion DoesTextMatch

		#region DoesDataValueMatch

		internal bool DoesDataValueMatch(object dataValue)
		{
			// If the ValueList does not allow null data values, then
			// we should make sure that we return false for any comparison
			// if the value is null or dbnull.
			//
			ValueList vl = this.ValueList;
			// When the list has no null data values, null or DBNull must not match any item,
			// including one whose value is null.
			if (vl != null && vl.ValueListItems != null &&
				!vl.ValueListItems.HasNullDataValues)
			{
				if (dataValue == null || dataValue == DBNull.Value)
					return false;
			}

			// Reference equality first: covers the same instance and both being null, so the null
			// checks below only see the cases where at most one side is null.
			if ( dataValue == this.dataValue )
				return true;

			// Exactly one side null means no match; past this line neither side is null, so
			// GetType below cannot be called on null.
			if ( ( dataValue == null ) != ( this.dataValue == null ) )
				return false;

			// DBNull never matches a real value, even if both would convert to the same empty
			// string in the string comparison at the end.
			if ( ( dataValue is DBNull ) != ( this.dataValue is DBNull ) )
				return false;

			// Values of the same type are compared with Equals only; the string fallback is for
			// mixed types, e.g. the int 5 against the string "5", which match when both format to
			// "5".
			if ( this.dataValue.GetType() == dataValue.GetType() )
			{
				return this.dataValue.Equals( dataValue );
			}

            // Since the associated combo will call this to get an item by its value
            // to display it in the edit portion, we use the formatstring and formatprovider.
            string s1 = null;
            string s2 = null;
            // Both sides go through the same FormatString and FormatProvider so the match agrees
            // with the text a combo shows for the item.
            if ( this.ValueList != null )
            {
                s1 = Utils.ConvertToString(this.dataValue, this.ValueList.FormatString, this.ValueList.FormatProvider );
                s2 = Utils.ConvertToString(dataValue, this.ValueList.FormatString, this.ValueList.FormatProvider );
            }
            else
            {
                s1 = (string)Utils.ConvertValue(this.dataValue, typeof(string), true);
                s2 = (string)Utils.ConvertValue(dataValue, typeof(string), true);
            }

			return s1.Equals( s2 );
		} 
		#endregion // DoesDataValueMatch
    
		#region Appearance

		/// <summary>
		/// Returns or sets the object that controls the formatting of the appearance of the item.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		[ LocalizedDescription("LD_ValueListItem_P_Appearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase Appearance
		{
			get
			{
				// The holder is created on first read, so reading Appearance makes a holder exist;
				// HasAppearance still reports only whether it holds an appearance.
				if ( this.appearanceHolder == null )
				{
					AppearancesCollection appsColl = null;

					if ( this.valueList != null )
						appsColl = this.valueList.Appearances;

					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Binds to the list's shared appearances on each read, so an item added to a list
				// after its holder was created still resolves against that collection.
				if ( this.valueList != null && this.valueList.Appearances != null )
					this.appearanceHolder.Collection = this.valueList.Appearances;

				return this.appearanceHolder.Appearance;
			}
			set
			{
				// Assigning the appearance already held does nothing and raises no notice.
				if (this.appearanceHolder == null ||
					!this.appearanceHolder.HasAppearance ||
					this.appearanceHolder.Appearance != value)
				{
					if ( this.appearanceHolder == null )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( this.valueList != null &&
						this.valueList.Appearances != null )
						this.appearanceHolder.Collection = this.valueList.Appearances;

					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange(ValueListPropIds.Appearance, null);
				}
			}
		}

		/// <summary>
		/// Used for optimizing performance during design time serialization.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasAppearance
		{
			get
			{
				return  this.appearanceHolder != null && 
						this.appearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns a value that determines if the Appearance property should be serialized.
		/// </summary>
		protected bool ShouldSerializeAppearance()
		{
			return  this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the Appearance property to its default value.
		/// </summary>
		public void ResetAppearance()
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( ValueListPropIds.Appearance );
			}
		}		
		#endregion

		#region ShouldSerialize

		/// <summary>
		/// True when any of Appearance, DataValue or DisplayText would be written; Tag is not
		/// considered here.
		/// </summary>
		internal protected bool ShouldSerialize()
		{
			return this.ShouldSerializeAppearance() ||
				this.ShouldSerializeDataValue() ||
				this.ShouldSerializeDisplayText();
		}
		#endregion

		#region Reset

		/// <summary>
		/// Resets all serializable properties to their default values.
		/// </summary>
		public void Reset()
		{
			this.ResetAppearance();
			this.ResetDataValue();
			this.ResetDisplayText();
		}
		#endregion

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a property of an object that implements ISubObject has been changed.
		/// </summary>
		/// <param name="propChange">The PropChange object containing information about the property change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange ) 
		{
			// An image change on the appearance makes the list recompute whether any item has an
			// image.
			if ( (AppearancePropIds)propChange.PropId == AppearancePropIds.Image && this.ValueList != null )
				this.ValueList.recalcItemHasImages = true;

			// Only changes from this item's own root appearance are forwarded as an Appearance
			// change.
			if ( this.HasAppearance && this.appearanceHolder.RootAppearance == propChange.Source )
				this.NotifyPropChange( ValueListPropIds.Appearance, propChange );
		}
		#endregion
        
		#region OnDispose
		/// <summary>
		/// Called when the subobject is being disposed. Overriden to unhook from the associate appearance event.
		/// </summary>
		protected override void OnDispose()
		{
			// Unhooks before resetting so the reset raises nothing back into this item.
			if ( this.appearanceHolder != null )
			{
				// unhook from appearance event
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}

			base.OnDispose();
		}
		#endregion
        
		#region ToString
		/// <summary>
		/// Returns a string that represents the object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this.DisplayString;
		}
		#endregion

		/// <summary>
		/// The <see cref="T:System.ComponentModel.TypeConverter"/> class for the <see cref="ValueListItem"/> object.
		/// </summary>
		public sealed class ValueListItemTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Gets a value indicating whether this converter can convert an object to the given destination type using the context.
			/// </summary>
			/// <param name="context"> A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="destinationType">A <see cref="T:System.Type"/> that represents the type you wish to convert to.</param>
			/// <returns>True if this converter can convert the object to the specified type, false otherwise</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
					return true;
				
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts the specified object to another object using the specified context and culture information, and attributes.
			/// </summary>
			/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"/> that specifies the culture to represent the color.</param>
			/// <param name="value">The <see cref="System.Object"/> to convert.</param>
			/// <param name="destinationType">The <see cref="T:System.Type"/> to convert the value to.</param>
			/// <returns>The converted value.</returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_173"));

				if (destinationType == typeof(InstanceDescriptor) && value is ValueListItem)
				{
					ValueListItem appClass = (ValueListItem)value;

					// The designer recreates the item through the public parameterless
					// constructor; its properties are written separately because the descriptor is
					// marked incomplete.
					ConstructorInfo ctor = typeof(ValueListItem).GetConstructor(new Type[] {});

					if ( ctor != null )
						return new InstanceDescriptor(ctor, new object[] {}, false);
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}
