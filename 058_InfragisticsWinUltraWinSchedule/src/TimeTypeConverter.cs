using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Reflection;



using Infragistics.Shared;


namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Converts time of day values between strings and DateTime instances.
	/// </summary>
	public class TimeTypeConverter : TypeConverter
	{
		/// <summary>
		/// determines whether this Converter can convert an object of the given type to a DateTime
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			if (sourceType == typeof(DateTime))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// determines whether this Converter can convert a time value 
		/// into the specified destination type.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			if (destinationType == typeof(TypeDescriptor))
			{
				return true;
			}
			if (destinationType == typeof(string))
			{
				return true;
			}
			if (destinationType == typeof(DateTime))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// converts from an object to a time value
		/// </summary>
		/// <remarks>
		/// 	<para>a string is parsed into a DateTime, and a DateTime is formatted as a short time string.</para>
		/// </remarks>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				try
				{
					DateTime date;
					
					// FormatException from DateTime.Parse yields null rather than an error, so
					// unparseable text clears the value; any other parse failure is wrapped by the
					// outer catch.
					try
					{
						date = DateTime.Parse((string)value);
					}
					catch (FormatException)
					{
						return null;
					}

					return date;
				}
				catch(Exception ex)
				{
					throw new Exception(SR.GetString("LER_Exception_380", value, value.GetType()), ex);
				}
			}
			else if (value is DateTime)
			{
				// Converting a DateTime "from" returns a short time string, not a DateTime, so the
				// two directions of this converter are not symmetric.
				return ((DateTime)value).ToString("t");
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// converts a time value to a string, a DateTime 
		/// or an InstanceDescriptor
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			if (destinationType == null) 
			{
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_28"));
			}
			
			// Designer serialization rebuilds the value through the DateTime(long ticks)
			// constructor, which keeps the full date and time, not just the time of day.
			if (destinationType == typeof(InstanceDescriptor)) 
			{
				if (value is DateTime)
				{
					return new InstanceDescriptor(value.GetType().GetConstructor(new Type[] {typeof(long)}), new object[] {((DateTime)value).Ticks});
				}
				else if (value is string)
				{
					DateTime date;
					
					try
					{
						date = DateTime.Parse((string)value);
					}
					catch (FormatException)
					{
						// Unparseable text yields null instead of a descriptor.
						return null;
					}

					return new InstanceDescriptor(typeof(DateTime).GetConstructor(new Type[] {typeof(long)}), new object[] {date.Ticks});
				}
			}
			else if (destinationType == typeof(DateTime) && value is string)
			{
				DateTime date;
					
				try
				{
					date = DateTime.Parse((string)value);
				}
				catch (FormatException)
				{
					// Unparseable text yields null here too, which callers must check before
					// casting.
					return null;
				}

				return date;
			}
			else if (destinationType == typeof(string) && value is DateTime)
			{
				// Format "t" is the current culture's short time pattern, so seconds and the date
				// are dropped.
				return ((DateTime)value).ToString("t");
			}
			return base.ConvertTo(context, culture, value, destinationType);
		
		}

	}

	/// <summary>
	/// Editor with no dropdown or dialog; it only runs the value back through the property's
	/// TimeTypeConverter.
	/// </summary>
	public class TimeUIEditorNone : System.Drawing.Design.UITypeEditor 
	{
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{
			return System.Drawing.Design.UITypeEditorEditStyle.None;
		}

		/// <summary>
		/// sets the value to a converted version if it's a string
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			if (context != null && context.Instance != null && provider != null)
			{
				// Assumes context.PropertyDescriptor is set whenever context.Instance is; any
				// other converter leaves the value unchanged.
				TimeTypeConverter converter = context.PropertyDescriptor.Converter as TimeTypeConverter;
				if (converter != null)
				{
					// convert the value to whatever it should be now
					value = converter.ConvertFrom(value);
				}
			}
			return value;
		}
	}

	/// <summary>
	/// Editor that shows a dropdown list of times every half hour across one day and writes back
	/// the chosen entry.
	/// </summary>
	public class TimeUIEditorDropdown : System.Drawing.Design.UITypeEditor 
	{
		private System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = null;
		private class TimeEditorListBox : System.Windows.Forms.ListBox {

			private bool wasItemClicked = false;
			private bool populating = false;
			/// <summary>
			/// Minutes between list entries; 30 gives 48 entries from 00:00 to 23:30.
			/// </summary>
			private static double minuteIncrement = 30;

			public bool WasItemClicked
			{
				get { return wasItemClicked; }
			}

			internal TimeEditorListBox(DateTime startTime, DateTime endTime, DateTime startValue) 
			{
				BorderStyle = System.Windows.Forms.BorderStyle.None;
				Visible = true;
				DateTime item = startTime;
				PopulateTimes(item, endTime, startValue);
			}

			/// <summary>
			/// populates the list box items and selects the appropriate item based on the start value
			/// </summary>
			private void PopulateTimes(DateTime startTime, DateTime endTime, DateTime startValue) 
			{
				// Selecting an index during population can raise a click; this flag keeps that
				// from counting as a user choice.
				populating = true;
				DateTime item = startTime;
				int selectedIndex = -1;
				while (item <= endTime) 
				{
					// Exact match selects that entry; otherwise the entry just before the first
					// later time is selected, and 0 if the first entry is already later.
					if (selectedIndex < 0 && item == startValue)
					{
						selectedIndex = Items.Count;
					}
					else if (selectedIndex < 0 && item > startValue)
					{
						// If startValue is after every entry, selectedIndex stays -1 and nothing
						// is selected.
						selectedIndex = Math.Max(0, Items.Count - 1);
					}
					Items.Add(item.ToString("t"));
					item = item.AddMinutes(minuteIncrement);
				}
				// The comparison uses full DateTime values, so a value on a day other than the
				// list's fixed day matches no entry exactly.
				this.SelectedIndex = selectedIndex;
				populating = false;
			}

			protected override bool IsInputKey(System.Windows.Forms.Keys keyData) 
			{
				if (keyData == System.Windows.Forms.Keys.Return) 
				{
					// Treating Return as an input key lets OnKeyDown see it and commit the
					// highlighted entry as if clicked.
					wasItemClicked = true;
					return true;
				}
				return base.IsInputKey(keyData);
			}

			protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e) 
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Return) 
				{
					wasItemClicked = true;
					OnClick(EventArgs.Empty);
				}
				else {
					base.OnKeyDown(e);
				}
			}

			protected override void OnClick(EventArgs e) 
			{
				// only set the flag if an item is clicked when we're not populating
				// the list box
				if (!populating)
					wasItemClicked = true;

				base.OnClick(e);
			}
		}

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{
			return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// sets the value to a converted version if it's a string
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			if (context != null && context.Instance != null && provider != null) 
			{
				edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
				TimeTypeConverter converter = context.PropertyDescriptor.Converter as TimeTypeConverter;

				if (edSvc != null) 
				{
					if (!(value is DateTime))
					{
						// Uses the converter fetched above without a null check; a property with
						// another converter would fail here.
						value = converter.ConvertTo(value, typeof(DateTime));
					}

					if (value == null)
					{
						return null;
					}

					// The chosen list entry is parsed back by the converter, producing a DateTime
					// on today's date with the picked time.
					TimeUIEditorDropdown.TimeEditorListBox listBox = CreateListBox(context, (DateTime)value);
					edSvc.DropDownControl(listBox);
					// Closing the dropdown any other way, such as Escape or clicking away, leaves
					// WasItemClicked false and keeps the old value.
					if (listBox.SelectedItem != null && listBox.WasItemClicked)
					{
						value = converter.ConvertFrom( listBox.SelectedItem.ToString() );
					}
				}
			}
			return value;
		}

		private TimeUIEditorDropdown.TimeEditorListBox CreateListBox(ITypeDescriptorContext context, DateTime dateValue) 
		{
			TimeUIEditorDropdown.TimeEditorListBox timeEditorListBox = null;
			
			// Fixed day used only to generate the time entries; their text carries the time alone.
			DateTime startTime = new DateTime(2001, 12, 31, 0, 0, 0);
			// Upper bound 23:59 with half-hour steps makes 23:30 the last entry.
			DateTime endTime = new DateTime(2001, 12, 31, 23, 59, 0);
			timeEditorListBox = new TimeUIEditorDropdown.TimeEditorListBox(startTime, endTime, dateValue);
			timeEditorListBox.Click += new EventHandler(OnListClick);
			return timeEditorListBox;
		}

		private void OnListClick(object sender, EventArgs e) 
		{
			if (edSvc != null) 
			{
				// Closing the dropdown ends DropDownControl in EditValue, which then reads the
				// selection.
				edSvc.CloseDropDown();
			}
		}
	}
}
