namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Determines the overall appearance of the UltraTabControl object .
	/// </summary>
	public enum TabStyle
	{
		/// <summary>
		/// Default
		/// </summary>
		Default				= 0,
		/// <summary>
		/// PropertyPage
		/// </summary>
		PropertyPage		= 1,
		/// <summary>
		/// PropertyPageSelected
		/// </summary>
		PropertyPageSelected= 2,
		/// <summary>
		/// StateButtons
		/// </summary>
		StateButtons		= 3,
		/// <summary>
		/// VisualStudio
		/// </summary>
		VisualStudio		= 4,
		/// <summary>
		/// Flat
		/// </summary>
		Flat				= 5,
		/// <summary>
		/// Wizard
		/// </summary>
		Wizard				= 6,
		/// <summary>
		/// Excel
		/// </summary>
		Excel				= 7,
		/// <summary>
		/// PropertyPageFlat
		/// </summary>
		PropertyPageFlat	= 8,
		/// <summary>
		/// PropertyPage2003
		/// </summary>
		PropertyPage2003	= 9,
	}
}
