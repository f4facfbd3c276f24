/*
 * Property ids for a component, with Visible at 0 and Enabled at 1.
 */
namespace Infragistics.Win
{
	public enum UltraComponentPropIds
	{
		Visible = 0,
		Enabled= 1,
	}
}
