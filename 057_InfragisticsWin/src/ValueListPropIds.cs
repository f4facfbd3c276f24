/*
 * Value list property and operation ids numbered 0 to 12, each distinct, with Appearance at 0.
 */
namespace Infragistics.Win
{
	public enum ValueListPropIds
	{
		Appearance				= 0,
		Add						= 1,
		Clear					= 2,
		DataValue				= 3,
		DisplayStyle			= 4,
		DisplayText				= 5,
		Remove					= 6,
		SortStyle				= 7,
		Value					= 8,
		ValueList				= 9,
		ValueLists				= 10,
		ValueListItem			= 11,
		ValueListItems			= 12,
	}
}
