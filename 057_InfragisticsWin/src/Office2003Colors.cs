using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Static class containing Pagaent Blue, Homestead and Metallic colors for Office 2003 Theme
	/// </summary>
	public class Office2003Colors
	{
		#region Color Data

		// The array of colors for Pagaent Blue, Homestead and Metallic 
		static Color[] toolbarGradientLight = new Color[] {
															Color.FromArgb( 220, 235, 254 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 243, 244, 250 ) };

		/// <summary>
		/// Every palette array holds three entries in theme order: blue at 0, green at 1, silver at
		/// 2. The getters index with CurrentThemeIndex, so each array must keep exactly three
		/// entries in that order, or a lookup returns the wrong palette or throws.
		/// </summary>
		static Color[] toolbarGradientDark = new Color[] {
														Color.FromArgb( 129, 169, 226 ), Color.FromArgb( 183, 198, 145 ), Color.FromArgb( 153, 151, 181 ) };

		static Color[] mainMenuBarGradientLight = new Color[] {
																Color.FromArgb( 195, 218, 249 ), Color.FromArgb( 242, 240, 228 ), Color.FromArgb( 243, 243, 247 ) };

		static Color[] mainMenuBarGradientDark = new Color[] {
																 Color.FromArgb( 158, 190, 245 ), Color.FromArgb( 217, 217, 167 ), Color.FromArgb( 215, 215, 229 ) };

		static Color[] dockAreaGradientLight = new Color[] {
															   Color.FromArgb( 195, 218, 249 ), Color.FromArgb( 242, 240, 228 ), Color.FromArgb( 243, 243, 247 ) };

		static Color[] dockAreaGradientDark = new Color[] {
															  Color.FromArgb( 158, 190, 245 ), Color.FromArgb( 217, 217, 167 ), Color.FromArgb( 215, 215, 229 ) };

		/// <summary>
		/// The quick-customize gradient runs between these light colours and much darker ones, so
		/// the button stands out against the toolbar gradient it sits on.
		/// </summary>
		static Color[] quickCustomizeGradientLight = new Color[] {
																	  Color.FromArgb( 117, 166, 241 ), Color.FromArgb( 176, 194, 140 ), Color.FromArgb( 179, 178, 200 ) };

		static Color[] quickCustomizeGradientDark = new Color[] {
																   Color.FromArgb( 6, 59, 150 ), Color.FromArgb( 96, 119, 107 ), Color.FromArgb( 118, 116, 146 ) };

		static Color[] popupMenuToolOpenGradientLight = new Color[] {
																		Color.FromArgb( 227, 239, 255 ), Color.FromArgb( 236, 240, 213 ), Color.FromArgb( 232, 233, 241 ) };

		static Color[] popupMenuToolOpenGradientDark = new Color[] {
																	   Color.FromArgb( 147, 181, 231 ), Color.FromArgb( 194, 206, 159 ), Color.FromArgb( 186, 185, 205 ) };

		static Color[] menuIconAreaExpandedGradientLight = new Color[] {
																		   Color.FromArgb( 203, 221, 246 ), Color.FromArgb( 230, 230, 209 ), Color.FromArgb( 215, 215, 226 ) };

		static Color[] menuIconAreaExpandedGradientDark = new Color[] {
																		  Color.FromArgb( 121, 161, 220 ), Color.FromArgb( 164, 180, 120 ), Color.FromArgb( 128, 126, 158 ) };

		static Color[] menuIconAreaGradientLight = new Color[] {
																   Color.FromArgb( 227, 239, 255 ), Color.FromArgb( 255, 255, 237 ), Color.FromArgb( 249, 249, 255 ) };

		static Color[] menuIconAreaGradientDark = new Color[] {
																  Color.FromArgb( 135, 173, 228 ), Color.FromArgb( 184, 199, 146 ), Color.FromArgb( 159, 157, 185 ) };

		static Color[] menuExpandButtonGradientLight = new Color[] {
																	   Color.FromArgb( 227, 239, 254 ), Color.FromArgb( 233, 237, 209 ), Color.FromArgb( 232, 232, 241 ) };

		static Color[] menuExpandButtonGradientDark = new Color[] {
																	  Color.FromArgb( 129, 169, 226 ), Color.FromArgb( 184, 198, 147 ), Color.FromArgb( 176, 174, 197 ) };

		static Color[] menuDroppedBackColor = new Color[] {
															  Color.FromArgb( 246, 246, 246 ), Color.FromArgb( 244, 244, 238 ), Color.FromArgb( 253, 250, 255 ) };

		/// <summary>
		/// The highlight, pressed and checkmark arrays repeat one colour in all three slots, so
		/// these states look the same under every theme. They are still kept as three-entry arrays
		/// so every getter can share the same indexing.
		/// </summary>
		static Color[] highlightPressedGradientLight = new Color[] {
																	   Color.FromArgb( 255, 211, 142 ), Color.FromArgb( 255, 211, 142 ), Color.FromArgb( 255, 211, 142 ) };

		static Color[] highlightPressedGradientDark = new Color[] {
																	  Color.FromArgb( 254, 145, 78 ), Color.FromArgb( 254, 145, 78 ), Color.FromArgb( 254, 145, 78 ) };

		static Color[] highlightMouseDownGradientLight = new Color[] { 
																		 Color.FromArgb( 255, 211, 142 ), Color.FromArgb( 255, 211, 142 ), Color.FromArgb( 255, 211, 142 ) };

		static Color[] highlightMouseDownGradientDark = new Color[] { 
																		Color.FromArgb( 254, 145, 78 ), Color.FromArgb( 254, 145, 78 ), Color.FromArgb( 254, 145, 78 ) };

		static Color[] highlightNotPressedGradientLight = new Color[] {
																		  Color.FromArgb( 255, 244, 204 ), Color.FromArgb( 255, 244, 204 ), Color.FromArgb( 255, 244, 204 ) };

		static Color[] highlightNotPressedGradientDark = new Color[] {
																		 Color.FromArgb( 255, 208, 145 ), Color.FromArgb( 255, 208, 145 ), Color.FromArgb( 255, 208, 145 ) };

		static Color[] highlightQuickCustomizeGradientLight = new Color[] {
																			  Color.FromArgb( 255, 248, 211 ), Color.FromArgb( 255, 248, 211 ), Color.FromArgb( 255, 248, 211 ) };

		static Color[] highlightQuickCustomizeGradientDark = new Color[] {
																			 Color.FromArgb( 255, 193, 118 ), Color.FromArgb( 255, 193, 118 ), Color.FromArgb( 255, 193, 118 ) };

		static Color[] highlightQuickCustomizeFloating = new Color[] {
																		 Color.FromArgb( 255, 238, 194 ), Color.FromArgb( 255, 238, 194 ), Color.FromArgb( 255, 238, 194 ) };

		static Color[] highlightPopupMenuItem = new Color[] {
																Color.FromArgb( 255, 238, 194 ), Color.FromArgb( 255, 238, 194 ), Color.FromArgb( 255, 238, 194 ) };

		static Color[] pressedGradientLight = new Color[] {
															  Color.FromArgb( 255, 213, 140 ), Color.FromArgb( 255, 213, 140 ), Color.FromArgb( 255, 213, 140 ) };

		static Color[] pressedGradientDark = new Color[] {
															 Color.FromArgb( 255, 173, 85 ), Color.FromArgb( 255, 173, 85 ), Color.FromArgb( 255, 173, 85 ) };

		static Color[] addRemoveHighlight = new Color[] {
															Color.FromArgb( 254, 128, 62 ), Color.FromArgb( 254, 128, 62 ), Color.FromArgb( 254, 128, 62 ) };

		static Color[] addRemoveOpenHighlight = new Color[] {
																Color.FromArgb( 203, 225, 252 ), Color.FromArgb( 216, 227, 182 ), Color.FromArgb( 214, 211, 231 ) };

		static Color[] toolbarUnderline = new Color[] {
														  Color.FromArgb( 59, 97, 156 ), Color.FromArgb( 96, 128, 88 ), Color.FromArgb( 124, 124, 148 ) };

		static Color[] floatingToolbarCaption = new Color[] {
																Color.FromArgb( 42, 102, 201 ), Color.FromArgb( 116, 134, 94 ), Color.FromArgb( 122, 121, 153 ) };

		/// <summary>
		/// Caption text is white in every theme.
		/// </summary>
		static Color[] floatingToolbarCaptionText = new Color[] {
																	Color.FromArgb( 255, 255, 255 ), Color.FromArgb( 255, 255, 255 ), Color.FromArgb( 255, 255, 255 ) };

		static Color[] toolBorder = new Color[] {
													Color.FromArgb( 0, 0, 128 ), Color.FromArgb( 63, 93, 56 ), Color.FromArgb( 75, 75, 111 ) };

		static Color[] popupMenuBorder = new Color[] {
														 Color.FromArgb( 0, 45, 150 ), Color.FromArgb( 117, 141, 94 ), Color.FromArgb( 124, 124, 148 ) };

		static Color[] grabHandleDarkSquare = new Color[] {
															  Color.FromArgb( 39, 65, 118 ), Color.FromArgb( 81, 94, 51 ), Color.FromArgb( 84, 84, 117 ) };

		static Color[] separatorLight = new Color[] {
														Color.FromArgb( 241, 249, 255 ), Color.FromArgb( 244, 247, 222 ), Color.FromArgb( 255, 255, 255 ) };

		static Color[] separatorDark = new Color[] {
													   Color.FromArgb( 106, 140, 203 ), Color.FromArgb( 96, 128, 88 ), Color.FromArgb( 110, 109, 143 ) };

		static Color[] toolbarCornerShadowLight = new Color[] {
																  Color.FromArgb( 189, 213, 250 ), Color.FromArgb( 229, 231, 192 ), Color.FromArgb( 229, 229, 239 ) };

		static Color[] toolbarCornerShadowMedium = new Color[] {
																   Color.FromArgb( 155, 190, 244 ), Color.FromArgb( 214, 225, 184 ), Color.FromArgb( 215, 214, 227 ) };

		static Color[] toolbarCornerShadowDark = new Color[] {
																 Color.FromArgb( 62, 109, 185 ), Color.FromArgb( 169, 180, 168 ), Color.FromArgb( 181, 180, 197 ) };

		static Color[] quickCustomizeOpenGradientLight = new Color[] {
																		 Color.FromArgb( 255, 217, 149 ), Color.FromArgb( 255, 217, 149 ), Color.FromArgb( 255, 217, 149 ) };

		static Color[] quickCustomizeOpenGradientDark = new Color[] {
																		Color.FromArgb( 254, 149, 82 ), Color.FromArgb( 254, 149, 82 ), Color.FromArgb( 254, 149, 82 ) };

		static Color[] quickCustomizeOpenFloating = new Color[] {
																	Color.FromArgb( 203, 225, 252 ), Color.FromArgb( 216, 227, 182 ), Color.FromArgb( 214, 211, 231 ) };

		static Color[] menuItemCheckmark = new Color[] {
														   Color.FromArgb( 255, 192, 111 ), Color.FromArgb( 255, 192, 111 ), Color.FromArgb( 255, 192, 111 ) };

		static Color[] menuItemCheckmarkHighlight = new Color[] {
																	Color.FromArgb( 254, 128, 62 ), Color.FromArgb( 254, 128, 62 ), Color.FromArgb( 254, 128, 62 ) };

		static Color[] tearawayStrip = new Color[] {
													   Color.FromArgb( 169, 199, 240 ), Color.FromArgb( 197, 212, 159 ), Color.FromArgb( 192, 192, 211 ) };

		static Color[] floatingControlContainerToolbar = new Color[] {
																		 Color.FromArgb( 196, 219, 249 ), Color.FromArgb( 209, 222, 173 ), Color.FromArgb( 219, 218, 228 ) };
		#endregion //Color Data

		#region Constructor

		/// <summary>
		/// The constructor is private so the type cannot be instantiated. Callers reach the colours
		/// only through the static properties.
		/// </summary>
		private Office2003Colors()
		{
		}

		#endregion //Constructor

		#region Theme
		/// <summary>
		/// These values double as array indexes into every colour table, so they must stay 0, 1 and
		/// 2 and match the order of the entries in the arrays above.
		/// </summary>
		static readonly int BLUE_THEME = 0;
		static readonly int GREEN_THEME = 1;
		static readonly int SILVER_THEME = 2;

		/// <summary>
		/// This is evaluated on every colour read, and nothing is cached. A change of system theme
		/// therefore shows up on the next paint without any notification.
		/// </summary>
		private static int CurrentThemeIndex
		{
			get
			{
				// The name is only examined when visual styles apply to both the application and
				// its controls and a non-empty name is reported. The null and length checks keep a
				// missing name from reaching the switch.
				if ( XPThemes.IsAppThemed && XPThemes.AppControlsThemeThemed && XPThemes.CurrentThemeName != null && XPThemes.CurrentThemeName.Length > 0 )
				{
					string currentThemeName = XPThemes.CurrentThemeName;

					// The match is exact and case-sensitive. Any themed name other than these two
					// falls back to blue.
					switch ( currentThemeName )
					{
						case "HomeStead":
							return GREEN_THEME;
						case "Metallic":
							return SILVER_THEME;
						default:
							return BLUE_THEME;
					}
				}
				else
				{
					// Without an active theme, for example in classic mode or when visual styles
					// are off, the silver palette is used rather than blue.
					return SILVER_THEME;
				}
			}
		}

		#endregion Theme

		#region Colors

		#region AddRemoveHighlight

		/// <summary>
		/// Returns the AddRemoveHighlight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color AddRemoveHighlight
		{
			get
			{
				// Each read goes through CurrentThemeIndex, so two reads made across a theme
				// switch can come from different palettes.
				return addRemoveHighlight[ CurrentThemeIndex ];
			}
		}

		#endregion //AddRemoveHighlight

		#region AddRemoveOpenHighlight

		/// <summary>
		/// Returns the AddRemoveOpenHighlight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color AddRemoveOpenHighlight
		{
			get
			{
				return addRemoveOpenHighlight[ CurrentThemeIndex ];
			}
		}

		#endregion //AddRemoveOpenHighlight

		#region DockAreaGradientLight

		/// <summary>
		/// Returns the DockAreaGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color DockAreaGradientLight
		{
			get
			{
				return dockAreaGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //DockAreaGradientLight

		#region DockAreaGradientDark

		/// <summary>
		/// Returns the DockAreaGradientDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color DockAreaGradientDark
		{
			get
			{
				return dockAreaGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //DockAreaGradientDark

		#region FloatingControlContainerToolbar

		/// <summary>
		/// Returns the FloatingControlContainerToolbar Color of the current theme. (RO) (static).
		/// </summary>
		static public Color FloatingControlContainerToolbar
		{
			get
			{
				return floatingControlContainerToolbar[ CurrentThemeIndex ];
			}
		}
		#endregion //FloatingControlContainerToolbar

		#region FloatingToolbarCaption

		/// <summary>
		/// Returns the FloatingToolbarCaption Color of the current theme. (RO) (static).
		/// </summary>
		static public Color FloatingToolbarCaption
		{
			get
			{
				return floatingToolbarCaption[ CurrentThemeIndex ];
			}
		}
		#endregion //FloatingToolbarCaption

		#region FloatingToolbarCaptionText

		/// <summary>
		/// Returns the FloatingToolbarCaptionText Color of the current theme. (RO) (static).
		/// </summary>
		static public Color FloatingToolbarCaptionText
		{
			get
			{
				return floatingToolbarCaptionText[ CurrentThemeIndex ];
			}
		}
		#endregion //FloatingToolbarCaptionText

		#region GrabHandleDarkSquare

		/// <summary>
		/// Returns the GrabHandleDarkSquare Color of the current theme. (RO) (static).
		/// </summary>
		static public Color GrabHandleDarkSquare
		{
			get
			{
				return grabHandleDarkSquare[ CurrentThemeIndex ];
			}
		}
		#endregion //GrabHandleDarkSquare

		#region HighlightMouseDownGradientLight

		/// <summary>
		/// Returns the HighlightMouseDownGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color HighlightMouseDownGradientLight
		{
			get
			{
				return highlightMouseDownGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //HighlightMouseDownGradientLight

		#region HighlightMouseDownGradientDark

		/// <summary>
		/// Returns the HighlightMouseDownGradientDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color HighlightMouseDownGradientDark
		{
			get
			{
				return highlightMouseDownGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //HighlightMouseDownGradientDark

		#region HighlightNotPressedGradientLight

		/// <summary>
		/// Returns the HighlightNotPressedGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color HighlightNotPressedGradientLight
		{
			get
			{
				return highlightNotPressedGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //HighlightNotPressedGradientLight

		#region HighlightNotPressedGradientDark

		/// <summary>
		/// Returns the HighlightNotPressedGradientDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color HighlightNotPressedGradientDark
		{
			get
			{
				return highlightNotPressedGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //HighlightNotPressedGradientDark

		#region HighlightPopupMenuItem

		/// <summary>
		/// Returns the HighlightPopupMenuItem Color of the current theme. (RO) (static).
		/// </summary>
		static public Color HighlightPopupMenuItem
		{
			get
			{
				return highlightPopupMenuItem[ CurrentThemeIndex ];
			}
		}
		#endregion //HighlightPopupMenuItem

		#region HighlightPressedGradientLight

		/// <summary>
		/// Returns the HighlightPressedGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color HighlightPressedGradientLight
		{
			get
			{
				return highlightPressedGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //HighlightPressedGradientLight

		#region HighlightPressedGradientDark

		/// <summary>
		/// Returns the HighlightPressedGradientDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color HighlightPressedGradientDark
		{
			get
			{
				return highlightPressedGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //HighlightPressedGradientDark

		#region HighlightQuickCustomizeFloating

		/// <summary>
		/// Returns the HighlightQuickCustomizeFloating Color of the current theme. (RO) (static).
		/// </summary>
		static public Color HighlightQuickCustomizeFloating
		{
			get
			{
				return highlightQuickCustomizeFloating[ CurrentThemeIndex ];
			}
		}
		#endregion //HighlightQuickCustomizeFloating

		#region HighlightQuickCustomizeGradientLight

		/// <summary>
		/// Returns the HighlightQuickCustomizeGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color HighlightQuickCustomizeGradientLight
		{
			get
			{
				return highlightQuickCustomizeGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //HighlightQuickCustomizeGradientLight

		#region HighlightQuickCustomizeGradientDark

		/// <summary>
		/// Returns the HighlightQuickCustomizeGradientDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color HighlightQuickCustomizeGradientDark
		{
			get
			{
				return highlightQuickCustomizeGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //HighlightQuickCustomizeGradientDark

		#region MainMenuBarGradientLight

		/// <summary>
		/// Returns the MainMenuBarGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color MainMenuBarGradientLight
		{
			get
			{
				return mainMenuBarGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //MainMenuBarGradientLight

		#region MainMenuBarGradientDark

		/// <summary>
		/// Returns the MainMenuBarGradientDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color MainMenuBarGradientDark
		{
			get
			{
				return mainMenuBarGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //MainMenuBarGradientDark

		#region MenuExpandButtonGradientLight

		/// <summary>
		/// Returns the MenuExpandButtonGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color MenuExpandButtonGradientLight
		{
			get
			{
				return menuExpandButtonGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //MenuExpandButtonGradientLight

		#region MenuExpandButtonGradientDark

		/// <summary>
		/// Returns the MenuExpandButtonGradientDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color MenuExpandButtonGradientDark
		{
			get
			{
				return menuExpandButtonGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //MenuExpandButtonGradientDark

		#region MenuIconAreaGradientLight

		/// <summary>
		/// Returns the MenuIconAreaGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color MenuIconAreaGradientLight
		{
			get
			{
				return menuIconAreaGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //MenuIconAreaGradientLight

		#region MenuIconAreaGradientDark

		/// <summary>
		/// Returns the MenuIconAreaGradientDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color MenuIconAreaGradientDark
		{
			get
			{
				return menuIconAreaGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //MenuIconAreaGradientDark

		#region MenuIconAreaExpandedGradientLight

		/// <summary>
		/// Returns the MenuIconAreaExpandedGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color MenuIconAreaExpandedGradientLight
		{
			get
			{
				return menuIconAreaExpandedGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //MenuIconAreaExpandedGradientLight

		#region MenuIconAreaExpandedGradientDark

		/// <summary>
		/// Returns the MenuIconAreaExpandedGradientDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color MenuIconAreaExpandedGradientDark
		{
			get
			{
				return menuIconAreaExpandedGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //MenuIconAreaExpandedGradientDark

		#region MenuItemCheckmark

		/// <summary>
		/// Returns the MenuItemCheckmark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color MenuItemCheckmark
		{
			get
			{
				return menuItemCheckmark[ CurrentThemeIndex ];
			}
		}
		#endregion //MenuItemCheckmark

		#region MenuItemCheckmarkHighlight

		/// <summary>
		/// Returns the MenuItemCheckmarkHighlight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color MenuItemCheckmarkHighlight
		{
			get
			{
				return menuItemCheckmarkHighlight[ CurrentThemeIndex ];
			}
		}
		#endregion //MenuItemCheckmarkHighlight

		#region MenuItemDroppedBackColor

		/// <summary>
		/// Returns the MenuDroppedBackColor Color of the current theme. (RO) (static).
		/// </summary>
		static public Color MenuDroppedBackColor
		{
			get
			{
				return menuDroppedBackColor[ CurrentThemeIndex ];
			}
		}
		#endregion //MenuItemDroppedBackColor

		#region PopupMenuBorder

		/// <summary>
		/// Returns the PopupMenuBorder Color of the current theme. (RO) (static).
		/// </summary>
		static public Color PopupMenuBorder
		{
			get
			{
				return popupMenuBorder[ CurrentThemeIndex ];
			}
		}
		#endregion //PopupMenuBorder

		#region PopupMenuToolOpenGradientLight

		/// <summary>
		/// Returns the PopupMenuToolOpenGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color PopupMenuToolOpenGradientLight
		{
			get
			{
				return popupMenuToolOpenGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //PopupMenuToolOpenGradientLight

		#region PopupMenuToolOpenGradientDark

		/// <summary>
		/// Returns the PopupMenuToolOpenGradientDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color PopupMenuToolOpenGradientDark
		{
			get
			{
				return popupMenuToolOpenGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //PopupMenuToolOpenGradientDark

		#region PressedGradientLight

		/// <summary>
		/// Returns the PressedGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color PressedGradientLight
		{
			get
			{
				return pressedGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //PressedGradientLight

		#region PressedGradientDark

		/// <summary>
		/// Returns the PressedGradientDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color PressedGradientDark
		{
			get
			{
				return pressedGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //PressedGradientDark

		#region QuickCustomizeGradientLight

		/// <summary>
		/// Returns the QuickCustomizeGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color QuickCustomizeGradientLight
		{
			get
			{
				return quickCustomizeGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //QuickCustomizeGradientLight

		#region QuickCustomizeGradientDark

		/// <summary>
		/// Returns the QuickCustomizeGradientDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color QuickCustomizeGradientDark
		{
			get
			{
				return quickCustomizeGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //QuickCustomizeGradientDark

		#region QuickCustomizeOpenGradientLight

		/// <summary>
		/// Returns the QuickCustomizeOpenGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color QuickCustomizeOpenGradientLight
		{
			get
			{
				return quickCustomizeOpenGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //QuickCustomizeOpenGradientLight

		#region QuickCustomizeOpenGradientDark

		/// <summary>
		/// Returns the QuickCustomizeOpenGradientDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color QuickCustomizeOpenGradientDark
		{
			get
			{
				return quickCustomizeOpenGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //QuickCustomizeOpenGradientDark

		#region QuickCustomizeOpenFloating

		/// <summary>
		/// Returns the QuickCustomizeOpenFloating Color of the current theme. (RO) (static).
		/// </summary>
		static public Color QuickCustomizeOpenFloating
		{
			get
			{
				return quickCustomizeOpenFloating[ CurrentThemeIndex ];
			}
		}
		#endregion //QuickCustomizeOpenFloating

		#region SeparatorLight

		/// <summary>
		/// Returns the SeparatorLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color SeparatorLight
		{
			get
			{
				return separatorLight[ CurrentThemeIndex ];
			}
		}
		#endregion //SeparatorLight

		#region SeparatorDark

		/// <summary>
		/// Returns the SeparatorDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color SeparatorDark
		{
			get
			{
				return separatorDark[ CurrentThemeIndex ];
			}
		}
		#endregion //SeparatorDark

		#region TearawayStrip

		/// <summary>
		/// Returns the TearawayStrip Color of the current theme. (RO) (static).
		/// </summary>
		static public Color TearawayStrip
		{
			get
			{
				return tearawayStrip[ CurrentThemeIndex ];
			}
		}
		#endregion //TearawayStrip

		#region ToolbarCornerShadowDark

		/// <summary>
		/// Returns the ToolbarCornerShadowDark Color of the current theme. (RO) (static).
		/// </summary>
		static public Color ToolbarCornerShadowDark
		{
			get
			{
				return toolbarCornerShadowDark[ CurrentThemeIndex ];
			}
		}
		#endregion //ToolbarCornerShadowDark

		#region ToolbarCornerShadowLight

		/// <summary>
		/// Returns the ToolbarCornerShadowLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color ToolbarCornerShadowLight
		{
			get
			{
				return toolbarCornerShadowLight[ CurrentThemeIndex ];
			}
		}
		#endregion //ToolbarCornerShadowLight

		#region ToolbarCornerShadowMedium

		/// <summary>
		/// Returns the Color ToolbarCornerShadowMedium of the current theme. (RO) (static).
		/// </summary>
		static public Color ToolbarCornerShadowMedium
		{
			get
			{
				return toolbarCornerShadowMedium[ CurrentThemeIndex ];
			}
		}
		#endregion //ToolbarCornerShadowMedium

		#region ToolbarGradientLight

		/// <summary>
		/// Returns the ToolbarGradientLight Color of the current theme. (RO) (static).
		/// </summary>
		static public Color ToolbarGradientLight
		{
			get
			{
				return toolbarGradientLight[ CurrentThemeIndex ];
			}
		}
		#endregion //ToolbarGradientLight

		#region ToolbarGradientDark

		/// <summary>
		/// Returns the ToolbarGradientDark of the current theme. (RO) (static).
		/// </summary>
		static public Color ToolbarGradientDark
		{
			get
			{
				return toolbarGradientDark[ CurrentThemeIndex ];
			}
		}
		#endregion //ToolbarGradientDark

		#region ToolbarUnderline

		/// <summary>
		/// Returns the ToolbarUnderline of the current theme. (RO) (static).
		/// </summary>
		static public Color ToolbarUnderline
		{
			get
			{
				return toolbarUnderline[ CurrentThemeIndex ];
			}
		}
		#endregion //ToolbarUnderline

		#region ToolBorder

		/// <summary>
		/// Returns the ToolBorder of the current theme. (RO) (static).
		/// </summary>
		static public Color ToolBorder
		{
			get
			{
				return toolBorder[ CurrentThemeIndex ];
			}
		}
		#endregion //ToolBorder

		#endregion //Colors
	}
}
