using System;

namespace DataChartContent
{
	/// <summary>
	/// Enum of values used to determine type of control that will be generated on demand
	/// </summary>
	public enum FilterControlType
	{
		Bool,
		CheckInt,
		DatePicker,
		Picklist,
		TextInput,
		UserPicker
	}
}
