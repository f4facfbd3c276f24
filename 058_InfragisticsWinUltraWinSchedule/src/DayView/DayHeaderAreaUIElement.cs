namespace Infragistics.Win.UltraWinSchedule.DayView
{
    using System.Drawing;
    using System.Windows.Forms;


    /// <summary>
    /// The UI Element that contains the 'day header' elements.
    /// </summary>
    public class DayHeaderAreaUIElement : UIElement
    {
        /// <summary>
        /// Used only for the vertical divider lines between day headers.
        /// </summary>
        Color CalendarTimeSlotBorderColor = Color.FromArgb(237, 240, 242);

        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">UIElement that represent the parent control</param>
        public DayHeaderAreaUIElement(UIElement parent) : base(parent)
        {
        }
        #endregion //constructor

        #region Base Class Overrides

        /// <summary>
        /// Populates the ChildElements collection in the proper sequence.
        /// </summary>
        protected override void PositionChildElements()
        {
            // As in the day area, old headers are reused and only their visible-day index is
            // updated.
            UIElementsCollection oldChildren = this.ChildElements;

			// clear out the ChildElements without deleting the children so they can be reused
			this.childElementsCollection = null;

            // Position the child elements
            for ( int i = 0; i < this.DayView.VisibleDays.Count; i++)
            {
                // See if they already exist
                DayHeaderUIElement dayHeaderElem = (DayHeaderUIElement)ExtractExistingElement(oldChildren, typeof(DayHeaderUIElement), true);

                if ( null == dayHeaderElem )
                    dayHeaderElem = new DayHeaderUIElement(this, i); // Create a new one
                else
                    dayHeaderElem.VisibleDayIndex = i; // update with possible new index

                Rectangle r = this.RectInsideBorders;
                r.X = r.X + this.DayView.GetWidthOfPreceedingVisibleDays( i );
                r.Width = DayView.GetVisibleDayWidth ( i );
                // Headers take the configured header height, not this element's full height.
                r.Height = DayView.DayHeaderHeight;

                dayHeaderElem.Rect = r;

                this.ChildElements.Add( dayHeaderElem );

            }
		}

        /// <summary>
        /// Specifies which sides of the element border will be drawn.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                // No bottom border is drawn, so the headers join the day area below.
                return  Border3DSide.Left |  
                        Border3DSide.Top  | 
                        Border3DSide.Right ;
            }
        }

        /// <summary>
        /// Specifies the border style to be drawn on this element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                if (this.DayView.FlatMode)
                    return UIElementBorderStyle.Solid;
                return UIElementBorderStyle.Etched;
            }
        }

        /// <summary>
        /// Initializes the specified appearance data structure with the 
        /// attribute values of the element.
        /// </summary>
        /// <param name="appearance">Must specify the caller's appearance structure.</param>
        /// <param name="requestedProps">Must specify a reference to a combination of AppearancePropFlags to indicate which values are being requested. Must be non-zero on input and will be updated to only reflect which values have not been copied into the appearance structure.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // Resolve the appearance
            DayView.ResolveDayHeaderAppearance(ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
		/// Called when the this element is to draw the 'foreground' portion of the element's image.
		/// </summary>
        /// <param name="drawParams">Contains drawing parameters</param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            // This pen is created per paint and disposed at the end.
            Pen drawPen = new Pen(CalendarTimeSlotBorderColor, 1);

            for (int i = 0; i < this.DayView.VisibleDays.Count; i++)
            {
                // A divider is drawn at the left edge of each visible day, reaching 20 pixels
                // below the header area.
                drawParams.Graphics.DrawLine(drawPen,
                    new Point(Rect.Left + this.DayView.GetWidthOfPreceedingVisibleDays(i), RectInsideBorders.Top),
                    new Point(Rect.Left + this.DayView.GetWidthOfPreceedingVisibleDays(i), RectInsideBorders.Bottom + 20));
            }

            drawPen.Dispose();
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
