/*
 * Vertical alignment, with Default at 0 followed by Top, Middle and Bottom.
 */
namespace Infragistics.Win
{
	public enum VAlign
	{
		Default	= 0,
		Top		= 1,
		Middle	= 2,
		Bottom	= 3,
	}
}
