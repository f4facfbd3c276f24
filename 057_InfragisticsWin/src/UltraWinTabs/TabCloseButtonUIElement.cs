using System.Drawing;
using System.Windows.Forms;
using win = Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// UIElement that's associated with <see cref="TabGroupUIElement"/>
	/// </summary>
	public class TabCloseButtonUIElement : ButtonUIElementBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a <see cref="TabCloseButtonUIElement"/>
		/// </summary>
		/// <param name="parent">Parent element</param>
		public TabCloseButtonUIElement(UIElement parent) : base(parent)
		{

		}
		#endregion Constructor 


		#region TabManager
		/// <summary>
		/// Returns the associated <see cref="TabManager"/>
		/// </summary>
		public TabManager TabManager { get { return this.GetContext(typeof(TabManager), true) as TabManager;} }
		#endregion TabManager

		#region ButtonStyle
		/// <summary>
		/// Returns the resolved <see cref="UIElementButtonStyle"/>
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				// The tab manager comes from the element's context, so the close button shares the
				// scroll buttons' style whenever one is found.
				TabManager tabManager = this.TabManager;
				if (null != tabManager)
					return tabManager.ScrollButtonStyleResolved;

				return base.ButtonStyle;
			}
		}
		#endregion ButtonStyle 
	
		#region Enabled
		/// <summary>
		/// Returns true if the close button should be enabled
		/// </summary>
		public override bool Enabled 
		{ 
			get
			{
				// Clickability follows the manager's AllowClose; the setter only reaches the base
				// and is overridden by this getter while a manager exists.
				TabManager tabManager = this.TabManager;
				if (null != tabManager)
					return tabManager.AllowClose;

				return base.Enabled; 
			} 
			set
			{
				base.Enabled = value;
			}
		}
		#endregion Enabled 

		#region InitAppearance
		/// <summary>
		/// Resolves the appearance for the close button
		/// </summary>
		/// <param name="appearance">Default appearance that should be modified</param>
		/// <param name="requestedProps">Properties that we need values for</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			TabManager tabManager = this.TabManager;

			// The manager's close button appearance is merged before the base so its values take
			// precedence over the defaults.
			if (null != tabManager)
				tabManager.ResolveCloseButtonAppearance(ref appearance, ref requestedProps, this.ButtonState);

			base.InitAppearance(ref appearance, ref requestedProps);
		}
		#endregion InitAppearance

		#region ButtonClick
		/// <summary>
		/// Closes the current tab item
		/// </summary>
		/// <returns>True if the element needs to be redrawn</returns>
		protected override bool ButtonClick()
		{
			TabManager tabManager = this.TabManager;
			if (null != tabManager)
				tabManager.CloseButtonClick();
			// Returning false leaves redrawing to the manager, since closing a tab changes the
			// layout anyway.
			return false;
		}
		#endregion ButtonClick

		#region DrawTheme
		/// <summary>
		/// If this method returns true, then the element won't be painting itself, but will let the win32 theming engine do the drawing.
		/// </summary>
		/// <param name="drawParams">Parameters that can be used for drawing</param>
		/// <returns>True if the element's UI should be drawn by the win32 themeing engine as opposed to the DrawForeground method</returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{		
			TabManager tabManager = this.TabManager;
			if (null != tabManager)
			{
				// The themed scroll thumb gives the close button its background; when the theme
				// cannot draw it, returning false falls back to DrawForeground.
				Orientation orientation = tabManager.IsVerticalTab ? Orientation.Vertical : Orientation.Horizontal;
				if (false == XPThemes.ScrollBar.DrawScrollThumb(orientation, ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState, false))
					return false;

				// The glyph is drawn without a press offset because the theme already reflects the
				// button state.
				tabManager.DrawCloseImage(ref drawParams, this.Rect, Point.Empty);

				return true;
			}

			return base.DrawTheme (ref drawParams);
		}
		#endregion DrawTheme

		#region DrawForeground
		/// <summary>
		/// Draws the foreground of the close button
		/// </summary>
		/// <param name="drawParams">Rendering parameters</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			TabManager tabManager = this.TabManager;
			if (null != tabManager)
			{
				// The image shifts with the button state (for example when pressed) so the close
				// glyph moves like other button content.
				Size offset = DrawCache.GetButtonImageOffset(this.ButtonState, this.ButtonStyle, this.ButtonType);
				Point point = new Point(offset.Width, offset.Height);
				tabManager.DrawCloseImage(ref drawParams, this.Rect, point);
			}

			base.DrawForeground(ref drawParams);
		}
		#endregion DrawForeground
	}
}
