using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// TabState flag enumeration.  
	/// </summary>
	[Flags]
		public enum TabState
	{
		/// <summary>
		/// None of the state flags are on.
		/// </summary>
		Normal = 0x0000,
		/// <summary>
		/// Applies to the selected tab.
		/// </summary>
		Selected = 0x0001,
		/// <summary>
		/// Applies to the tab being mouse-overed.
		/// </summary>
		Hot = 0x0002,
		/// <summary>
		/// Applies to the tab being mouse-clicked.  This state is combined with the
		/// HotAppearance when both are applicable.
		/// </summary>
		Active = 0x0004,
	}
}
