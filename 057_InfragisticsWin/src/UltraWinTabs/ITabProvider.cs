/*
 * Settings a tab layout reads from its provider: sizes, spacing, images, scroll buttons, styles
 * and the Tabs list. GetTabItemState returns the TabState of an ITabItem, the same type that
 * ITabItem.ResolveAppearance accepts. The four Resolve methods fill a ref AppearanceData for the
 * client area, the defaults, the scroll buttons and the scroll track, each with requestedProps
 * naming the properties wanted.
 */
using System.Runtime.InteropServices;

namespace Infragistics.Win.UltraWinTabs
{
	using Infragistics.Win;

	/// <summary>
	/// ITabProvider Summary.
	/// </summary>
	[ComVisible( false )]
	public interface ITabProvider
	{
		bool AllowTabMoving{ get; }
		bool AutoSelect{ get; }
		int AutoSelectDelay{ get; }
		System.Drawing.Font CreateMetricsFont();
		bool HotTrack{ get; }
		System.Drawing.Text.HotkeyPrefix HotkeyPrefix{ get; }
		System.Windows.Forms.ImageList ImageList{ get; }
		System.Drawing.Size ImageSize{ get; }
		System.Drawing.Color ImageTransparentColor{ get; }
		/// <summary>
		/// InterRowSpacing and InterTabSpacing use DefaultableInteger, unlike the plain int
		/// settings in this interface.
		/// </summary>
		DefaultableInteger InterRowSpacing{ get; }
		DefaultableInteger InterTabSpacing{ get; }
		System.Drawing.Size MaxAvailableTabAreaSize{ get; }
		int MaxTabWidth{ get; }
		int MaxVisibleTabRows{ get; }
		int MinTabWidth{ get; }
		TabState GetTabItemState( ITabItem tab );
		MultiRowSelectionStyle MultiRowSelectionStyle{ get; }
		void ResolveClientAreaAppearance( 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps );
		void ResolveDefaultAppearance( 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps );
		void ResolveScrollButtonAppearance( 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps );
		void ResolveScrollTrackAppearance( 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps );
		ScaleImage ScaleImages{ get; }
		ScrollArrowStyle ScrollArrowStyle{ get; }
		TabScrollButtons ScrollButtons{ get; }
		/// <summary>
		/// Scroll buttons and tab buttons each take their own UIElementButtonStyle, through
		/// ScrollButtonStyle and TabButtonStyle.
		/// </summary>
		UIElementButtonStyle ScrollButtonStyle{ get; }
		ScrollButtonTypes ScrollButtonTypes{ get; }
		int ScrollTrackExtent{ get; }
		bool ShowButtonSeparators{ get; }
		bool ShowCloseButton{ get; }
		bool ShowFocus{ get; }
		bool ShowToolTips{ get; }
		TabStyle Style{ get; }
		UIElementButtonStyle TabButtonStyle{ get; }
		TabLayoutStyle TabLayoutStyle{ get; }
		TabOrientation TabOrientation{ get; }
		System.Drawing.Size TabPadding{ get; }
		/// <summary>
		/// Tabs is a non-generic IList, so its items come back as object and must be cast before
		/// use.
		/// </summary>
		System.Collections.IList Tabs{ get; }
		System.Drawing.Size TabSize{ get; }
		int TabsPerRow{ get; }
		TextOrientation TextOrientation{ get; }
		int VisibleTabsCount{ get; }
	}
}
