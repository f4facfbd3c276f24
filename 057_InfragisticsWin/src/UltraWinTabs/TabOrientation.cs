namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// <para class="body">This enum is used to specify the orientation of the UltraTab objects in the
	/// UltraTabControl.
	/// </para>
	/// <p class="body">Use the Tabs.Orientation property to specify the orientation for all the Tabs in
	/// the UltraTabControl.
	/// </p>
	/// <p class="body">
	/// Use the <see cref="UltraTab.Orientation"/> property to override the orientation on a single
	/// tab.
	/// </p>
	/// </summary>
	public enum TabOrientation
	{
		/// <summary>
		/// The tab draws the same as <see cref="TabOrientation.TopLeft"/> orientation if the
		/// TabLocation is either <see cref="TabLocation.Top"/> or <see cref="TabLocation.Bottom"/>. 
		/// The tab draws the same as the <see cref="TabOrientation.LeftTop"/> position if the 
		/// TabLocation is either  <see cref="TabLocation.Left"/> or <see cref="TabLocation.Right"/>.
		/// </summary>
		Default				= 0,

		/// <summary>
		/// For Tabs at the top or bottom of the UltraTabControl, this draws the tab from the
		/// UltraTabControl top or bottom  to the left. This is the same as the 
		/// <see cref="TabOrientation.Default"/> position.
		/// </summary>
		TopLeft				= 1,
		/// <summary>
		/// For Tabs at the top or bottom of the UltraTabControl, this draws the tab from the
		/// UltraTabControl top or bottom to the right.
		/// </summary>
		TopRight			= 2,
		/// <summary>
		/// For Tabs at the top or bottom of the UltraTabControl, this draws the tab from the
		/// UltraTabControl top or bottom to the left.
		/// </summary>
		BottomLeft			= 3,
		/// <summary>
		/// For Tabs at the top or bottom of the UltraTabControl, this draws the tab from the
		/// UltraTabControl top or bottom to the right.
		/// </summary>
		BottomRight			= 4,
		/// <summary>
		/// For Tabs at the right or left side of the UltraTabControl, this draws the tab from the
		/// UltraTabControl right or left side to the top. This is the same as the 
		/// <see cref="TabOrientation.Default"/> position.
		/// </summary>
		LeftTop				= 5,
		/// <summary>
		/// For Tabs at the right or left side of the UltraTabControl, this draws the tab from the
		/// UltraTabControl right or left side to the bottom.
		/// </summary>
		LeftBottom			= 6,
		/// <summary>
		/// For Tabs at the right or left side of the UltraTabControl, this draws the tab from the
		/// UltraTabControl right or left side to the top.
		/// </summary>
		RightTop			= 7,
		/// <summary>
		/// For Tabs at the right or left side of the UltraTabControl, this draw the tab from the
		/// UltraTabControl right or left side to the bottom.
		/// </summary>
		RightBottom			= 8,
	}
}
