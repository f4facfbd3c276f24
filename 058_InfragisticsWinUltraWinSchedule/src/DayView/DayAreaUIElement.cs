namespace Infragistics.Win.UltraWinSchedule.DayView
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The UI Element that contains the 'day' elements.
    /// </summary>
    public class DayAreaUIElement : UIElement
    {
        #region Constructor
        /// <summary>
        /// Creates an instanceof DayAreaUI Element
        /// </summary>
        /// <param name="parent">Parent UIElement</param>
        public DayAreaUIElement(UIElement parent) : base(parent)
        {
        }
        #endregion //Constructor

        #region Base Class Overrides

        /// <summary>
        /// Gets the clip children value for this element. We want to turn on clipping to clip the appointments
        /// within the bounds of the visible days area.
        /// </summary>
        protected override bool ClipChildren
        {
            get { return true; } 
        }

        /// <summary>
        /// Called when this element is to draw the back color portion of the element's image.
        /// Overriden here for performance reasons since repainting of the background is done
        /// in the calendar body (or 'self') UIElement. Otherwise we'd get repainting of the background
        /// for every distinct area that would have a unique color (such as the individual days header)
        /// </summary>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
        }

        /// <summary>
        /// Called when this element is to draw the background portion of the element's image.
        /// </summary>
        protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
        {
        }

        /// <summary>
        /// Called when this element is to draw the border portion of the element's image.
        /// </summary>
        protected override void DrawBorders( ref UIElementDrawParams drawParams )
        {
        }

        /// <summary>
        /// Called when this element is to draw the 'foreground' portion of the element's image.
        /// </summary>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
        }

        /// <summary>
        /// Initializes the specified appearance data structure with the 
        /// attribute values of the element.
        /// </summary>
        /// <param name="appearance">Must specify the caller's appearance structure.</param>
        /// <param name="requestedProps">Must specify a reference to a combination of AppearancePropFlags to indicate which values are being requested. Must be non-zero on input and will be updated to only reflect which values have not been copied into the appearance structure.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // setup 'self' appearance
            if ( this.DayView.HasAppearance )
                this.DayView.Appearance.MergeData(ref appearance, ref requestedProps);
			
            // Without a control appearance back color the area falls back to the Control system
            // color.
            if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
            {
                if ( false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                {
                    appearance.BackColor = SystemColors.Control;
                    requestedProps		   &= ~AppearancePropFlags.BackColor;
                }
            }
        }

        /// <summary>
        /// Called when the mouse goes down on the element. Derived UIElements should override this method, handle mouse down
        /// events, and determine how to proceed with dragging before calling the base class. If <b>captureMouseForElement</b> is
        /// not set to a UIElement then mouse events will no longer be sent to this element until the mouse goes up. If some condition
        /// is met where mouse processing should continue then simply return false to stop processing the mouse.
        /// </summary>
        /// <param name="e">MouseEventArgs instance that describes the mouse event</param>
        /// <param name="adjustableArea">If true indicates the user clicked in an area where mouse activation would allow the end user to resize this element</param>
        /// <param name="captureMouseForElement">If set to a UIElement then mouse events will be sent to the indicated UIElement regardless of whether the mouse is directly over it.</param>
        /// <returns>A boolean value determining whether any further mouse event processing should be performed.<b>True</b> indicates that the UI element was affected by the event and no further processing should be performed. <b>False</b> indicates that no further changes were made and that subsequent processing can continue.</returns>
        protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // Only the left button moves focus to the control; other buttons leave focus where it
            // is.
            if ( e.Button == MouseButtons.Left )
            {
                ((Control)this.DayView).Focus();
            }

            // The base still handles the click so default mouse processing continues.
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);;
        }

        /// <summary>
        /// Called when the mouse middle mouse button is used to pan vertically.
        /// </summary>
        /// <param name="delta">The distance between the current and origin position of the mouse.</param>
        protected override void OnMousePanVertical(int delta)
        {
            // Panning speed steps with distance from the origin: more than 15 pixels scrolls 4,
            // more than 10 scrolls 3, more than 5 scrolls 2, otherwise 1; a zero delta scrolls
            // down by 1.
            bool scrollUp = delta < 0;

            if (Math.Abs(delta) > 15)
            {
                if (scrollUp)
                {
                    this.DayView.ScrollBy(-4);
                }
                else
                {
                    this.DayView.ScrollBy(4);
                }
            }
            else if (Math.Abs(delta) > 10)
            {
                if (scrollUp)
                {
                    this.DayView.ScrollBy(-3);
                }
                else
                {
                    this.DayView.ScrollBy(3);
                }
            }
            else if (Math.Abs(delta) > 5)
            {
                if (scrollUp)
                {
                    this.DayView.ScrollBy(-2);
                }
                else
                {
                    this.DayView.ScrollBy(2);
                }
            }
            else 
            {
                if (scrollUp)
                {
                    this.DayView.ScrollBy(-1);
                }
                else
                {
                    this.DayView.ScrollBy(1);
                }
            }
        }

        /// <summary>
        /// Indicates whether vertical mouse panning is supported
        /// </summary>
        protected override bool SupportsVerticalMousePanning
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Populates the ChildElements collection in the proper sequence.
        /// </summary>
        protected override void PositionChildElements()
        {
            // The old children are kept so existing day elements can be reused rather than
            // recreated on each layout.
            UIElementsCollection oldChildren = this.ChildElements;

			// clear out the ChildElements without deleting the children so they can be reused
			this.childElementsCollection = null;

            // Position the child elements
            for ( int i = 0; i < this.DayView.VisibleDays.Count; i++)
            {
                // See if they already exist
                DayUIElement dayUIElem = (DayUIElement)ExtractExistingElement(oldChildren, typeof(DayUIElement), true);

                // A reused element has its first-day flag and date refreshed because the visible
                // days may have shifted.
                if ( null == dayUIElem )
                    dayUIElem = new DayUIElement(this, i == 0, this.DayView.VisibleDays[i].Date); // Create a new one if needed
                else
                {
                    // Keep track of the stuff that may have changed
                    dayUIElem.IsFirstVisibleDay = i==0;
                    dayUIElem.Date = this.DayView.VisibleDays[i].Date;
                }

                Rectangle r = this.RectInsideBorders;
                // Each day is placed after the total width of the days before it, so days with
                // differing widths still line up.
                r.X = r.X + this.DayView.GetWidthOfPreceedingVisibleDays( i );
                r.Width = this.DayView.GetVisibleDayWidth( i );
                
                dayUIElem.Rect = r;
                this.ChildElements.Add( dayUIElem );
                // Each day lays out its own children right away, once its rect is final.
                dayUIElem.VerifyChildElements();
            }
        } 
        #endregion //Base Class Overrides

        #region Properties

        internal UltraDayView DayView
        {
            get { return (UltraDayView)this.Control; }
        }
        #endregion //Properties

    }
}
