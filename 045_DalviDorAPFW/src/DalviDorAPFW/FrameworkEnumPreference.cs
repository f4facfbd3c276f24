using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace DalviDorAPFW
{
	#region class FrameworkEnumPreference

	/// <summary>
	/// Provides localized display strings for enumeration preferences.
	/// </summary>
	internal class FrameworkEnumPreference
	{
		#region Constructors

		// private constructor to suppress people from constructing this class.
		private FrameworkEnumPreference()
		{
			// no constructor
		}

		#endregion //Constructors

		/// <summary>
		/// Gets the localized string for the given enumeration value.
		/// </summary>
		internal static string GetEnumString(Type enumerationType, object enumerationValue)
		{
			try
			{
				// The key is the enum type name and value name, for example "Color.Red"; a missing
				// key or resource gives an empty string.
				return new ResourceManager("DalviDorAPFW.Framework.EnumStrings", typeof(Act.Framework.Preferences.Defaults).Assembly).GetString(string.Format("{0}.{1}", enumerationType.Name, enumerationValue.ToString()));
			}
			catch
			{
				// Suppress exceptions here so as not to impede processing.
			}
			return string.Empty;
		}

        

		/// <summary>
		/// Populates the given combo box with the values of the given enumeration.
		/// </summary>
		/// <param name="comboBox"></param>
		internal static void PopulateComboBox(Type enumerationType, ComboBox comboBox, object defaultValue)
		{
			// Sorting is turned off so items stay in enum order and the stored indexes stay valid.
			comboBox.Sorted = false;
			comboBox.Items.Clear();
			int addedItem;
			int selectedItem = 0;			
			foreach (object enumerationValue in Enum.GetValues(enumerationType))
			{
				addedItem = comboBox.Items.Add(new ComboBoxValue(enumerationValue, GetEnumString(enumerationType, enumerationValue)));
				// Compared by name so a default given as a boxed value of another type still
				// matches.
				if (enumerationValue.ToString() == defaultValue.ToString())
					selectedItem = addedItem;
			}

			// Falls back to the first item when the default matches nothing.
			if (comboBox.Items.Count > 0)
			{				
				if (selectedItem < 0)
					selectedItem = 0;

				if (selectedItem > comboBox.Items.Count)
					selectedItem = comboBox.Items.Count - 1;

				comboBox.SelectedIndex = selectedItem;
			}
		}//PopulateComboBox

		/// <summary>
		/// Gets the enum value corresponding to the currently selected item in the given combobox.
		/// </summary>
		/// <param name="comboBox"></param>
		internal static object GetComboBoxValue(Type enumerationType, ComboBox comboBox)
		{
			// Returns null when nothing is selected or the item is not one added by this class.
			if (comboBox.SelectedIndex >= 0)
			{
				ComboBoxValue value = comboBox.Items[comboBox.SelectedIndex] as ComboBoxValue;
				if (value != null)
					return value.EnumValue;
			}

			return null;
		}

		#region class ComboBoxValue

		private class ComboBoxValue
		{
			private object enumValue;
			private string displayString;


			public ComboBoxValue(object enumValue, string displayString)
			{
				this.enumValue = enumValue;
				this.displayString = displayString;
			}

			public override string ToString()
			{
				return displayString;
			}

			public object EnumValue
			{
				get { return enumValue; }
			}
		}

		#endregion

	}

	#endregion
}
