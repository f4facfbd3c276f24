namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Specifies the layout of the ScrollButtons.
	/// </summary>
	public enum ScrollArrowStyle
	{
		/// <summary>
		/// Use default value of the Style.
		/// </summary>
		Default				= 0,
		/// <summary>
		/// Standard scroll button layout for Wordpad and IE6 style tabs.
		/// </summary>
		Standard			= 1,
		/// <summary>
		/// Visual Studio scroll button layout.
		/// </summary>
		VisualStudio		= 2,
		/// <summary>
		/// Windows XP and IE7 scroll button layout.
		/// </summary>
		WindowsXP			= 3,
	}
}
