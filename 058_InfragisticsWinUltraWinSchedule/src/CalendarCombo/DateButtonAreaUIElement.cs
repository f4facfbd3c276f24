using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>
	/// UIElement which represents the area that contains the date buttons.
	/// </summary>
	public class DateButtonAreaUIElement : UIElement
	{
		#region Data Members

		private UltraCalendarCombo owningControl;

		#endregion Data Members

		#region Constructor

		/// <summary>
		/// Initializes a new <b>DateButtonAreaUIElement</b> instance
		/// </summary>
		/// <param name="parent">Parent of this UIElement</param>
		public DateButtonAreaUIElement( UIElement parent )
			: base( parent )
		{
            // Get the combo reference from the control element so that things
            // such as the DropDownClosing will function properly.
            //
            this.owningControl = (UltraCalendarCombo)this.ControlElement.UltraControl as UltraCalendarCombo;
		}

		#endregion Constructor 

		#region Base Overrides

		#region BorderStyle

		// Only top border style is drawn. Use UIElement-level border style.
		//
		public override UIElementBorderStyle BorderStyle 
		{ 
			get { return UIElementBorderStyle.Solid; } 
		}

		#endregion // BorderStyle

		#region BorderSides

		// Only top border style is drawn. Use UIElement-level border style.
		//
		public override Border3DSide BorderSides 
		{ 
			get { return Border3DSide.Top; } 
		}

		#endregion // BorderSides

		#region InitAppearance
		/// <summary>
		/// Called to resolve Apperance of this control.
		/// </summary>
		/// <param name="appearance">The appearance object to populate.</param>
		/// <param name="requestedProps">Value specifies what properties actually need to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
            this.owningControl.ResolveDateButtonAreaAppearance(ref appearance, ref requestedProps);
        }
		#endregion InitAppearance

		#region PositionChildElements
		/// <summary>
		/// Called to allow an element to position its children
		/// </summary>
		protected override void PositionChildElements()
		{
			// get the child elements and reset the cached array
			//
			UIElementsCollection childElements = this.ChildElements;
			// Existing children are kept in childElements for reuse and the live collection is
			// cleared, so buttons not re-added are dropped.
			this.childElementsCollection = null;

			// get the rectangle insdie the borders for our main area
			//
            Rectangle mainRect = this.RectInsideBorders;

			UltraCalendarCombo.ComboMetricsClass combosMetrics = this.owningControl.ComboMonthSizeInfo;

			// Added paddding for the area.
			//
			mainRect.Y += combosMetrics.DateButtonAreaPadding.Height;
			// Padding applies to both sides: a padding of 3x2 on a 100x30 area leaves 94x26
			// starting 3 right and 2 down.
			mainRect.Height -= combosMetrics.DateButtonAreaPadding.Height * 2;
			mainRect.X += combosMetrics.DateButtonAreaPadding.Width;
			mainRect.Width -= combosMetrics.DateButtonAreaPadding.Width * 2;

			// Only an exact zero stops layout; a negative width or height after padding still goes
			// on.
			if ( 0 == mainRect.Height || 0 == mainRect.Width )
				return;

			// If the area is too small for the date button area, then 
			// make the date buttons smaller.
			// 
			bool isDateButtonAreaTooSmall = combosMetrics.IsDateButtonAreaTooSmall;

			// Add up the extra spacing we need to add to inter-button spacing.
			// 
			int extraInterButtonSpacing = combosMetrics.InterButtonSpacing;
			// When the area is too small the extra spacing widens buttons by one pixel each;
			// otherwise it shifts them right by one pixel, each case until the extra runs out.
			// With an extra of 2 and four buttons, only the first two are changed.
			int extraInterButtonSpacing1 = isDateButtonAreaTooSmall ? combosMetrics.InterButtonSpacingExtra : 0;
			int extraInterButtonSpacing2 = isDateButtonAreaTooSmall ? 0 : combosMetrics.InterButtonSpacingExtra;

			Size sz = combosMetrics.DateButtonSizeActual;

			// loop through the date buttons . . .
			//
			for (int i = 0; i < this.owningControl.GetDateButtons().Count; i++)
			{
				DateButton button = this.owningControl.GetDateButtons()[i];

				// Hidden and null buttons take no space, so visible ones close up.
				if (button == null || !button.Visible)
					continue;

					// create a new date button element or use an exising one
					//
					DateButtonUIElement dateButtonElement = 
						UIElement.ExtractExistingElement( childElements, typeof( DateButtonUIElement ), true ) as DateButtonUIElement;

					if (dateButtonElement == null)
						dateButtonElement = new DateButtonUIElement(this, button);
					else
						dateButtonElement.Reset(button);

				// Calcuate the rect for the date buttons. We are using DateButtonSizeActual
				// instead of DateButtonSize for width and height.
				// 
				Rectangle buttonRect = new Rectangle( mainRect.Location.X + extraInterButtonSpacing, mainRect.Location.Y, 
					sz.Width, sz.Height );

				if ( isDateButtonAreaTooSmall )
				{
					if ( extraInterButtonSpacing1 > 0 )
					{
						buttonRect.Width++;
						extraInterButtonSpacing1--;
					}
				}
				else
				{
					if ( extraInterButtonSpacing2 > 0 )
					{
						buttonRect.X++;
						extraInterButtonSpacing2--;
					}
				}

				// update button rect
				//
				dateButtonElement.Rect = buttonRect;

				// Each button starts at the previous right edge plus InterButtonSpacing.
				mainRect.X = buttonRect.Right;
	
				// Enabled is recomputed on every layout, so the button's enabled state follows the
				// combo's current state.
				dateButtonElement.Enabled = this.owningControl.IsDateButtonEnabled( button );

					// add to collection
					//
					this.ChildElements.Add( dateButtonElement );
			}
		}
		#endregion PositionChildElements

		#endregion Base Overrides
	}
}
