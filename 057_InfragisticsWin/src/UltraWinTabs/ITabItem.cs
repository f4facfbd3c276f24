/*
 * Describes one tab through read-only members, except Tag, which can also be set.
 * ResolveAppearance fills the ref AppearanceData for the TabState passed in, and requestedProps
 * flags the properties the caller wants.
 */
using System;
using System.Runtime.InteropServices;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// ITabItem Summary.
	/// </summary>
	[ComVisible( false )]
	public interface ITabItem
	{
		bool AllowMoving{ get; }
		bool Enabled{ get; }
		int FixedWidth{ get; }
		bool HotTrack{ get; }
		System.Drawing.Size ImageSize{ get; }
		int Index{ get; }
		object Tag{ get; set; }
		string Text{ get; }
		string ToolTipText{ get; }
		bool Visible{ get; }
		void ResolveAppearance( TabState state, ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps );
	}
}
