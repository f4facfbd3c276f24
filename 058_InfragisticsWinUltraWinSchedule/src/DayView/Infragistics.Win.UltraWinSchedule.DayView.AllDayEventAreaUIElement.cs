using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
    /// <summary>
    /// A AllDayEventAreaUIElement is a child of a TopAreaUIElement. It is 
    /// also parent of AllDayEventAreaDayUIElements.
    /// </summary>
	public class AllDayEventAreaUIElement : UIElement
	{
        internal static readonly int ALLDAYEVENT_SIDE_PADDING = 4;
        internal static readonly int ALLDAYEVENT_VERTICAL_PADDING = 2;

        #region Constructor
        /// <summary>
        /// Creates an instance of AllDayEventAreaUIElement.
        /// </summary>
        /// <param name="parent">The element that should be the parent of the AllDayEventAreaUIElement.</param>
        public AllDayEventAreaUIElement(UIElement parent)
            : base(parent)
        {
        }
        #endregion // Constructor
        #region Methods
        /// <summary>
        /// Overriden. Prevents borders from being drawn on the all day event area.
        /// </summary>
        /// <param name="drawParams">Parameters used for drawing operation.</param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
        }

        /// <summary>
        /// Initializes the appearance structure for the AllDayEventAreaUIElement.
        /// </summary>
        /// <param name="appearance">Structure to be initialized.</param>
        /// <param name="requestedProps">Properties of the structure to be initializaed.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.DayView.ResolveAllDayEventAreaAppearance(ref appearance, ref requestedProps);
        }
        /// <summary>
        /// Used for drawing the divider lines between each Day
        /// </summary>
        /// <param name="drawParams">Parameters used for drawing operation.</param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            using (Pen pen = new Pen(Color.Transparent, 1f))
            for (int i = 0; i < this.DayView.VisibleDays.Count; i++)
            {
                int preceedingDayWidth;
                preceedingDayWidth = this.DayView.VisibleDays.Count == 1 ? 0 : this.DayView.GetWidthOfPreceedingVisibleDays(i);

                drawParams.Graphics.DrawLine(pen,
                    new System.Drawing.Point(this.RectInsideBorders.Left + preceedingDayWidth, this.RectInsideBorders.Top),
                    new System.Drawing.Point(this.RectInsideBorders.Left + preceedingDayWidth, this.RectInsideBorders.Bottom));
            }
        }

        /// <summary>
        /// Overriden. Adds UIElements for subelements(AllDayEventArea and Events)
        /// </summary>
		protected override void PositionChildElements( )
		{
            Rectangle rect;
			UIElementsCollection existingChildElements = this.ChildElements;
			// The collection is cleared so that ChildElements creates a new one, while the old
			// elements remain available for reuse.
			this.childElementsCollection = null;

            for (int i = 0; i < this.DayView.VisibleDays.Count; i++)
            {
                AllDayEventAreaDayUIElement alldayEventAreaDayUIElement = (AllDayEventAreaDayUIElement)UIElement.ExtractExistingElement(existingChildElements, typeof(AllDayEventAreaDayUIElement), true);
                if (alldayEventAreaDayUIElement == null)
                {
                    alldayEventAreaDayUIElement = new AllDayEventAreaDayUIElement(this, i);
                }
                else
                {
                    alldayEventAreaDayUIElement.VisibleDayIndex = i;
                }

                rect = this.RectInsideBorders;
                // The 1-pixel offsets keep each day cell inside the day divider on its left and
                // the area's top and bottom edges.
                rect.X += this.DayView.GetWidthOfPreceedingVisibleDays(i) + 1;
                rect.Width = this.DayView.GetVisibleDayWidth(i) - 1;
                rect.Y += 1;
                rect.Height -= 2;
                alldayEventAreaDayUIElement.Rect = rect;
                this.ChildElements.Add(alldayEventAreaDayUIElement);
            }

            foreach ( AllDayEvent evt in this.DayView.AllDayEventManager.Events )
            {
                // Events with a negative Row have no row assigned and are not placed.
                if (evt.Row >= 0)
                {
                    AllDayEventUIElement eventElement = (AllDayEventUIElement)UIElement.ExtractExistingElement(existingChildElements, typeof(AllDayEventUIElement), true);
                    if (eventElement == null)
                    {
                        eventElement = new AllDayEventUIElement(this, evt.EventReference, evt.StartDay, evt.EndDay);
                    }
                    else
                    {
                        eventElement.AllDayEvent = evt.EventReference;
                        eventElement.StartDay					= evt.StartDay;
                        eventElement.EndDay						= evt.EndDay;
                    }
                    
                    rect = this.RectInsideBorders;

					// The bar starts at its first visible day and spans every visible day through
					// EndDay, inset by the side padding at each end.
					rect.X      += this.DayView.GetWidthOfPreceedingVisibleDays(evt.StartDay) + ALLDAYEVENT_SIDE_PADDING;
                    rect.Width   = 0;

                    for (int i = evt.StartDay; i <= evt.EndDay; i++)
                    {
                        rect.Width += this.DayView.GetVisibleDayWidth(i);
                    }

                    rect.Width	-= 2 * ALLDAYEVENT_SIDE_PADDING;

					// We need to do an exact check so that we don't overwrite the control's border
					if ( evt.EventReference is Appointment )
					{
						// An event that continues past the visible start or end is trimmed by one
						// more pixel on that side.
						if ( ((Appointment)evt.EventReference).StartDateTime.Date != this.DayView.VisibleDays[evt.StartDay].Date )
						{
							rect.X++;
							rect.Width--;
						}

						if (((Appointment)evt.EventReference).EndDateTime.Date != this.DayView.VisibleDays[evt.EndDay].Date )
							rect.Width--;

					}
					else if ( evt.EventReference is Holiday )
					{
						if ( ((Holiday)evt.EventReference).StartDate.Date != this.DayView.VisibleDays[evt.StartDay].Date )
						{
							rect.X++;
							rect.Width--;
						}
						if (((Holiday)evt.EventReference).EndDate.Date != this.DayView.VisibleDays[evt.EndDay].Date )
							rect.Width--;
					}
					// Bars stack vertically by row, offset by the total height of the rows above.
					rect.Y += this.DayView.AllDayEventManager.GetHeightOfPreceedingRows( evt.Row );
                    
                    rect.Height  = evt.Height;

                    eventElement.Rect = rect;
                    this.ChildElements.Add(eventElement);
                }
            }
        }
        #endregion // end Methods
        #region Props
        /// <summary>
        /// Returns the associated UltraDayView control
        /// </summary>
        internal UltraDayView DayView
        {
            get { return (UltraDayView)this.Control; }
        }
        #endregion // end Props
	}
}
