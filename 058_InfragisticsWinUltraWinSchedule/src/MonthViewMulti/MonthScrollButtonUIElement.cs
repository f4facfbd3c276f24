using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// Represents a calendar footer button that is used to navigate between multiple
	/// months.
	/// </summary>
	public class MonthScrollButtonUIElement : ScrollButtonUIElement
	{
        /// <summary>
        /// To improve performance we'll just cache off the <see cref="UltraMonthViewMultiBase"/> from the base <see cref="ControlUIElementBase.UltraControl"/>.
        /// </summary>
        private UltraMonthViewMultiBase monthViewMulti;

		/// <summary>
		/// Shared by every scroll button; it is built once in the static constructor and must not
		/// be changed per instance.
		/// </summary>
		internal static AppearanceData defaultAppData;

		

		static MonthScrollButtonUIElement()
		{
			defaultAppData = new AppearanceData();
			defaultAppData.BackColor = Color.Transparent;
			defaultAppData.ForeColor = SystemColors.ControlText;
			defaultAppData.BorderColor = SystemColors.ControlText;
		}

		private System.Windows.Forms.ScrollButton scrollType = System.Windows.Forms.ScrollButton.Left;

		/// <summary>
		/// Initializes a new <see cref="MonthScrollButtonUIElement"/>.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="scrollButtonType"></param>
		public MonthScrollButtonUIElement(UIElement parent, ScrollButton scrollButtonType)
			: base (parent, scrollButtonType, 200, 500)
		{
			this.scrollType = scrollButtonType;


            this.monthViewMulti = (UltraMonthViewMultiBase)ControlElement.UltraControl;

			// ExtractScrollElement finds the existing left or right button by this context, so it
			// must stay the ScrollButton value.
			this.PrimaryContext = scrollButtonType;

		}

		/// <summary>
		/// Returns the button style used by the scroll buttons.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				UIElementButtonStyle style = this.monthViewMulti.ButtonStyle;
				// Default maps to PopupSoftBorderless, so these buttons never take the base
				// default style.
				if (UIElementButtonStyle.Default == style)
					style = UIElementButtonStyle.PopupSoftBorderless;
				return style;
			}
		}

		/// <summary>
		/// Retrieves the effective appearance on this element. 
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedPropFlags"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			// Control-level scroll button settings are resolved first, so the base only fills
			// properties still unset.
			this.monthViewMulti.ResolveScrollButtonAppearance (ref appearance, ref requestedPropFlags);
			base.InitAppearance(ref appearance, ref requestedPropFlags);
		}


		/// <summary>
		/// Called when hte element has been clicked.
		/// </summary>
		protected override void OnClick()
		{
			base.OnClick();

			// Scrolls only when the release happens while the button is still pressed and under
			// the pointer; releasing elsewhere does nothing.
			if (this.ButtonState == UIElementButtonState.MouseDownAndOver)
			{
                UltraMonthViewMulti ultraMonthViewMulti = this.monthViewMulti as UltraMonthViewMulti;
                if (ultraMonthViewMulti != null)
                {
                    // Set before ScrollMonths, so scrolling from here runs with this flag on;
                    // plain UltraMonthViewMultiBase instances skip it.
                    ultraMonthViewMulti.AfterMonthScrollSuspended = true;
                }

				this.monthViewMulti.ScrollMonths(this.scrollType);

				// After the last allowed page the button turns itself off and lets go of capture,
				// so no further clicks or repeats reach it.
				if (!this.monthViewMulti.CanScroll(this.scrollType))
				{
					this.Enabled = false;
					this.ResetCaptureFlags(); 
				}
			}
		}

		/// <summary>
		/// Override this property to turn off proportional sizing for arrow buttons.
		/// </summary>
		protected override bool BaseArrowSizeOnSystemSize{ get { return false; } }
	}
}
