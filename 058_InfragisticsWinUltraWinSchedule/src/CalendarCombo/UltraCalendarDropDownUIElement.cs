using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;


using Infragistics.Win.UltraWinSchedule.MonthViewMulti;
namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
  /// <summary>
    /// Element which encompasses the drop down month area within a <see cref="UltraCalendarCombo"/>
	/// </summary>
    public class UltraCalendarDropDownUIElement : ControlUIElementBase
	{
		#region Private members

		private MonthAreaUIElement monthArea;
		#endregion //Private members

		#region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="UltraCalendarDropDownUIElement"/>.
        /// </summary>
        /// <param name="containingControl">Drop down control within which this element resides.</param>
        /// <param name="owningControl">Parent ultralicensed control that owns this element.</param>
        public UltraCalendarDropDownUIElement( UltraCalendarDropDownControl containingControl, IUltraControl owningControl) : base(containingControl, owningControl){}
		#endregion //Constructor

		#region Properties
        private UltraCalendarCombo CalendarCombo
        {
            get
            {
                return (UltraCalendarCombo)this.UltraControl;
            }
        }

        private UltraCalendarDropDownControl DropDownControl
        {
            get
            {
                return (UltraCalendarDropDownControl)this.Control;
            }
        }

        /// <summary>
        /// Returns the border style of the drop down month area.
        /// </summary>
        public override UIElementBorderStyle BorderStyle		
        {
            get
            {                
                return this.CalendarCombo.BorderStyleDropDownResolved;
            }
        }
		#endregion //Properties

		#region Methods

        /// <summary>
        /// Called to initial the appearance element for this element.
        /// </summary>
        /// <param name="appearance">UltraCalendarCombo appearance</param>
        /// <param name="requestedProps">Lists which properties are still unresolved and being sought</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            this.CalendarCombo.ResolveCalendarAppearance(ref appearance, ref requestedProps);
		}

        /// <summary>
        /// Called when child elements need to be positioned to match the current size of this element.
        /// </summary>
		protected override void PositionChildElements()
		{
			// The previous children are kept so that scroll buttons and the date button area can
			// be reused instead of recreated; nulling the collection makes the Add calls below
			// start from an empty list.
			UIElementsCollection oldElements = ChildElements; 
			this.childElementsCollection = null;
			// The month area element is created once and reused on every layout pass.
			if ( this.monthArea == null )
				this.monthArea = new MonthAreaUIElement( this );
            
			// Four basic blocks: borders, MonthHeader area, CalendarArea, and the DateButtonArea
            
			// Need to resolve properties on my own because the ColScheme's not doing so
            UltraCalendarCombo.ComboMetricsClass sizeInfo = this.CalendarCombo.ComboMonthSizeInfo;

            // make sure the UIElement's rect size matches the drop down's size
            if (this.Rect.Width != this.Control.Bounds.Width ||
                this.Rect.Height != this.Control.Bounds.Height)
            {
                // The rect is corrected when either the width or the height differs from the
                // drop down's bounds.
                this.Rect = new Rectangle(this.Rect.X, this.Rect.Y,
                                                      this.Control.Bounds.Width, this.Control.Bounds.Height);
            }

            // Layout works top-down inside the borders: the month area takes its fixed size first
            // and whatever is left below is used for the date button area.
            Rectangle region = this.RectInsideBorders;
                        
            //----------MonthHeader and MonthArea-----------            		

			// Position the month area at the top of the available region.
			Size monthArea = sizeInfo.TotalCalendarSize; 
			this.monthArea.Rect = new Rectangle( region.Location, monthArea ); 

			// Moving the top down by the month height and shrinking by the same amount keeps the
			// bottom edge fixed; with a 200 high region and a 150 high month area, the region
			// becomes 50 high starting 150 lower.
			region.Height -= monthArea.Height; 
			region.Y += monthArea.Height;             
			
			// ADD the month area UIElement
			this.ChildElements.Add( this.monthArea );

			// Create scroll buttons and add to element list			

            // added back the scroll buttons since the drop down 
            // combo doesn't apply NavigateByMonth = Auto which will position scroll buttons in the header
			if ( this.CalendarCombo.ScrollButtonsVisible )
			{				
                // Dimensions are resolved for drop downs when Dimensions == Auto
                if (this.CalendarCombo.MonthDimensionsResolved.Width > 0 && this.CalendarCombo.MonthDimensionsResolved.Height > 0)
                {
                    // The month area's inner rect stands in for the header bounds; the buttons are
                    // placed at its top-left and top-right corners.
                    Rectangle monthHeaderApproxsion = this.monthArea.RectInsideBorders;
                    int leftPadding = sizeInfo.MonthHeaderPadding.Width;
                    int topPadding = sizeInfo.MonthHeaderPadding.Height;
                    int borderWidth = sizeInfo.BorderWidth(
                        this.CalendarCombo.BorderStyleMonthHeaderResolved, false).Width;
                    // Half the header border width is added so the buttons sit inside the border
                    // line rather than on it; a 3 pixel border gives an offset of 1.
                    int offset = borderWidth / 2;
                    int buttonDimension = sizeInfo.ScrollButtonSize.Width;

                    // Create the left and right scroll bar
                    Rectangle leftButtonBounds = new Rectangle(monthHeaderApproxsion.Left + leftPadding + offset,
                        monthHeaderApproxsion.Top + topPadding + offset,
                        buttonDimension, buttonDimension);

                    // Mirrors the left button: the right edge minus padding, offset and the
                    // button's own width, so both buttons are the same distance from their edges.
                    Rectangle rightButtonBounds = new Rectangle(monthHeaderApproxsion.Right - (offset + leftPadding + buttonDimension),
                        monthHeaderApproxsion.Top + offset + topPadding,
                        buttonDimension, buttonDimension);

                    MonthScrollButtonUIElement scrollElement;

                    // Reuse existing UIElement (for performance), or create new one
                    scrollElement = ExtractScrollElement(ScrollButton.Left, oldElements );
                    if (scrollElement == null)
                        scrollElement = new MonthScrollButtonUIElement(this, ScrollButton.Left);
                    // Enabled is reset on every layout, for reused elements too, so the buttons
                    // follow the combo's current scroll limits.
                    scrollElement.Enabled = this.CalendarCombo.CanScroll(ScrollButton.Left);
                    scrollElement.Rect = leftButtonBounds;
                    this.ChildElements.Add(scrollElement);

                    scrollElement = ExtractScrollElement(ScrollButton.Right, oldElements);
                    if ( scrollElement == null )
                        scrollElement = new MonthScrollButtonUIElement(this, ScrollButton.Right);
                    scrollElement.Enabled = this.CalendarCombo.CanScroll(ScrollButton.Right);
                    scrollElement.Rect = rightButtonBounds;
                    this.ChildElements.Add(scrollElement);
                }
			}
			
			// If we want a DateButtonArea, position it right below MonthHeaderArea
			if (!this.CalendarCombo.DateButtonAreaVisible)
				return;
            
			// Get dimension, then twiddle within MonthHeaderAre element's Bounds to get the placement.
            Size dateButtonAreaSpacing = sizeInfo.DateButtonAreaSpacing;
            // The date button area starts at the top of what remains below the month area, shifted
            // by the configured spacing.
            Point spacingPoint = new Point( region.Location.X + dateButtonAreaSpacing.Width, region.Location.Y + dateButtonAreaSpacing.Height );
            region = new Rectangle( spacingPoint, sizeInfo.DateButtonAreaSize );
			// If the DateButtonAreaSize.Height and/or Width are 0, don't add this ui element.
			// That way the month area will expand to fill the available space.
			if (region.Height == 0 || region.Width == 0)
				return;

            // An existing date button area is reused if one was among the old children.
            DateButtonAreaUIElement dayButtonArea =
				UIElement.ExtractExistingElement(oldElements,
				typeof(DateButtonAreaUIElement), true) as DateButtonAreaUIElement;

			if (dayButtonArea == null)
				dayButtonArea = new DateButtonAreaUIElement( this );
            
			dayButtonArea.Rect = region;
            
			// ADD the DateButtonArea element.
			this.ChildElements.Add(dayButtonArea);			
		}

        /// <summary>
        /// Returns the first old child whose ScrollButton context equals the requested button, or
        /// null when none matches or the collection is empty.
        /// </summary>
        private static MonthScrollButtonUIElement ExtractScrollElement(ScrollButton scrollButton, UIElementsCollection oldElements)
        {
            // Find a scroll button element that matches the scrollButton type
            foreach (UIElement element in oldElements)
            {
                if (!scrollButton.Equals(element.GetContext(typeof(ScrollButton))))
                    continue;

                // The cast assumes any element carrying a ScrollButton context is a
                // MonthScrollButtonUIElement.
                return (MonthScrollButtonUIElement)element;          
            }

            return null; 
        }

		#endregion //Methods
	}
}
