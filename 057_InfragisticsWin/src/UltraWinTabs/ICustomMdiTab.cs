/*
 * Members a custom tab implements. It fills a context menu, handles closing, and reports text,
 * tooltip, width and image settings. It resolves its appearance for a given TabState into a ref
 * AppearanceData, with requestedProps naming the wanted properties.
 */
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// ICustomMdiTab Summary.
	/// </summary>
	public interface ICustomMdiTab
	{
		void InitializeMenu( ContextMenu menu );
		bool AllowClose{ get; }
		void Close();
		DefaultableBoolean HotTrack{ get; }
		object UniqueId{ get; }
		string Text{ get; }
		string ToolTip{ get; }
		void ResolveAppearance(
			TabState tabState,
			ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps );
		int TabWidth{ get; }
		bool IsMdiTab{ get; set; }
		bool HasTabImage{ get; }
		ImageList ImageList{ get; }
		System.Drawing.Color ImageTransparentColor{ get; }
	}
}
