/*
 * Progress bar property ids numbered 0 to 17, with no gaps and no shared numbers; BorderStyle
 * takes the zero value.
 */
namespace Infragistics.Win.UltraWinProgressBar
{
	public enum ProgressBarPropertyIds
	{
		BorderStyle=0,
		TextVisible=1,
		Orientation=2,
		Minimum=3, 
		Maximum=4, 
		Value=5,
		Appearance=6,
		FillAppearance=7,
		Appearances=8,
		Text=9, 
        Step=10,
        PercentFormat = 11,
        Style = 12,
        FormatInfo = 13,
        SegmentWidth = 14,
        PercentSetting = 15,
        Percent = 16,
        PercentSettings = 17,
	}
}
