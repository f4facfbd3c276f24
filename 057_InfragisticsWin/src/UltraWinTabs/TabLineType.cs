namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// TabLineType enumeration.  Used with TabArea.TabLineArea.TabLine.
	/// </summary>
	public enum TabLineType
	{
        /// <summary>
        /// Draw only the line before the selected tab.
        /// </summary>
        BeforeSelectedTab = 0,

        /// <summary>
        /// Draw only the line after the selected tab.
        /// </summary>
        AfterSelectedTab = 1,

        /// <summary>
        /// Draw both lines.
        /// </summary>
        Complete = 2
    }
}
