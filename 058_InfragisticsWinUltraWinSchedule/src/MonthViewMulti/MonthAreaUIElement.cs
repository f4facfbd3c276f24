using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// UIElement representing the entire calendar area of the multi-month control.
	/// </summary>
	public class MonthAreaUIElement : UIElement
	{
		#region Private Vars

		private UltraMonthViewMultiBase monthViewMulti;

		#endregion Private Vars

		#region Constructor
		/// <summary>
		/// Constructs a new MonthAreaUIElement.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public MonthAreaUIElement( UIElement parent ) 
			: base ( parent )
		{
			// The element assumes its control is an UltraMonthViewMultiBase. Any other host
			// control makes this cast throw.
			monthViewMulti = (UltraMonthViewMultiBase) this.ControlElement.UltraControl;
		}
		#endregion Constructor	

		#region Base Class Overridden Methods

		#region DrawBackColor

		/// <summary>
		/// Draws the back color of the element.
		/// </summary>
		/// <param name="drawParams">Draw params.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		#endregion // DrawBackColor

		#region DrawImageBackground

		/// <summary>
		/// Draws the ImageBackground.
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams with which to draw.</param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
		}

		#endregion // DrawImageBackground

		/// <summary>
		/// Returns the border style for the calendar area.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
                // When UseCalendarBorderStyle is false, no border is drawn, whatever the resolved
                // calendar border style is.
                return (!this.monthViewMulti.UseCalendarBorderStyle)
                        ? UIElementBorderStyle.None
                        : this.monthViewMulti.BorderStyleCalendarResolved;
			}
		}

		#region PositionChildElements

		/// <summary>
		/// Positions the child elements of this element.
		/// </summary>
		protected override void PositionChildElements()
		{ 
			// The old children are kept so their month elements can be reused. Nulling the field
			// makes ChildElements build a new, empty collection for this pass.
			UIElementsCollection oldElements = this.ChildElements;
			childElementsCollection = null;

			VisibleMonths visibleMonths = this.monthViewMulti.VisibleMonths;

			UltraMonthViewMultiBase.MetricInfo metrics = this.monthViewMulti.MonthSizeInfo;
			int dayHeaderHeight = metrics.WeekAreaSize.Height;
			Size monthSize = metrics.SingleMonthWithoutHeader;
			// In TopOfEachMonth layout every cell also holds the weekday row, whose height here is
			// WeekAreaSize.Height. For example, a 150x100 month with a 20-pixel row gives a
			// 150x120 cell.
			Size cellSize = monthSize + new Size ( 0, dayHeaderHeight );

			DayOfWeekDisplayStyle dowStyle = this.monthViewMulti.DayOfWeekDisplayStyle;

			Rectangle childArea = this.RectInsideBorders;
			for ( int i = 0; i < visibleMonths.Count; i++ )
			{
				VisibleMonth visibleMonth = visibleMonths[i];

				MonthUIElement monthElem = ExtractMonthElement( visibleMonth.Month, oldElements );
				bool needToPosition = monthElem == null || monthElem.HasStateChanged( visibleMonth );

				// We also need to reposition the element if the scroll button area visible has changed
				// since MonthHeaderAreaUIElement.ChildElementsCollection array depends on that. So
				// in that case dirty the child element collection of the month header area element.
				//
				if ( ! needToPosition )
				{
					// Only the first month, or the last column of the first row, carries a scroll
					// button. This must agree with how MonthHeaderAreaUIElement narrows its text
					// area.
					bool scrollButtonAreaVisible = monthViewMulti.MonthHeadersVisible && monthViewMulti.ScrollButtonsVisible 
						&& ( 0 == visibleMonth.Index || 0 == visibleMonth.Row && visibleMonth.Col == monthViewMulti.MonthDimensionsResolved.Width - 1 );
					bool monthElemHasScrollButton = monthElem.HasScrollButton;

					if ( scrollButtonAreaVisible != monthElemHasScrollButton )
					{
						UIElement monthHeaderElem = monthElem.GetDescendant( typeof( MonthHeaderAreaUIElement ) );
						// If there is no header element, its children cannot be marked dirty, so
						// the whole month is positioned again instead.
						if ( null == monthHeaderElem )
							needToPosition = true;
						else
							monthHeaderElem.DirtyChildElements( );
					}
				}

				// If no element was found for this month, an element for a month that has scrolled
				// out of view is reused before a new one is created.
				if ( null == monthElem )
					monthElem = this.ExtractUnusableElement( visibleMonths, oldElements );

				if ( null == monthElem )
					monthElem = new MonthUIElement( this, visibleMonth );
				else
					monthElem.Reset( visibleMonth );

                Rectangle elemRect;
                if ( DayOfWeekDisplayStyle.AllMonths == dowStyle )
                {
					elemRect = new Rectangle( visibleMonth.Col * cellSize.Width + childArea.Left,
						visibleMonth.Row * cellSize.Height + childArea.Top,
						cellSize.Width, cellSize.Height );
                }
                else if( DayOfWeekDisplayStyle.FirstRow == dowStyle )
                {                            
                    // Always make the months of the first row taller
                    if ( 0 == visibleMonth.Row )
                    {
                        // In FirstRow layout only row 0 is taller, by the weekday row height.
                        // Later rows are shifted down by that height but keep the plain month
                        // size. For example, with 100-pixel months and a 20-pixel row, row 1
                        // starts at Top + 120.
                        elemRect = new Rectangle( visibleMonth.Col * monthSize.Width + childArea.Left,
                            childArea.Top,
                            cellSize.Width, cellSize.Height );
                    }
                    else
                    {
                        elemRect = new Rectangle( visibleMonth.Col * monthSize.Width + childArea.Left,
                            visibleMonth.Row * monthSize.Height + childArea.Top + dayHeaderHeight,
                            monthSize.Width, monthSize.Height );
                    }
                }
                else
                {
                    elemRect = new Rectangle( visibleMonth.Col * monthSize.Width + childArea.Left,
                        visibleMonth.Row * monthSize.Height + childArea.Top,
                        monthSize.Width, monthSize.Height );
                }

				// An element whose state is unchanged is only moved by the position difference, so
				// its children are not laid out again.
				if ( needToPosition )
					monthElem.Rect = elemRect;
				else
					monthElem.Offset( elemRect.X - monthElem.Rect.X, elemRect.Y - monthElem.Rect.Y, true );

				this.ChildElements.Add( monthElem );
			}
		} 
		

		#endregion // PositionChildElements
		
		#region ExtractMonthElement

		private MonthUIElement ExtractMonthElement( Month month, UIElementsCollection oldElements )
		{
			for ( int i = 0; i < oldElements.Count; i++ )
			{
				UIElement element = oldElements[i];

				if ( null == element )
					continue;

				Month elemMonth = element.GetContext( typeof( Month ) ) as Month;
				if ( null != elemMonth && ! elemMonth.Disposed && month == elemMonth )
				{
					// Nulling the slot keeps the same old element from being matched twice in this
					// pass.
					oldElements[i] = null;
					return (MonthUIElement) element;
				}
			}

			return null;
		} 

		#endregion // ExtractMonthElement

		#region ExtractUnusableElement

		private MonthUIElement ExtractUnusableElement( VisibleMonths visibleMonths, UIElementsCollection oldElements )
		{
			// With no visible months there is no range to compare against, so nothing counts as
			// reusable.
			if ( null == visibleMonths || 0 == visibleMonths.Count )
				return null;

			int minMonthNumber = visibleMonths[0].Month.MonthNumber;
			int minYearNumber = visibleMonths[0].Month.Year.YearNumber;
			int lastIndex = visibleMonths.Count - 1;
			int maxMonthNumber = visibleMonths[lastIndex].Month.MonthNumber;
			int maxYearNumber = visibleMonths[lastIndex].Month.Year.YearNumber;

			for ( int i = 0; i < oldElements.Count; i++ )
			{
				UIElement element = oldElements[i];

				if ( null == element )
					continue;

				Month month = element.GetContext( typeof( Month ) ) as Month;
				if ( null == month || month.Disposed )
					continue;

				int monthNumber = month.MonthNumber;
				int yearNumber = month.Year.YearNumber;

				// This relies on visibleMonths being in date order, with index 0 the earliest
				// month and the last index the latest. An element counts as reusable only if its
				// month falls outside that range.
				if ( yearNumber < minYearNumber || yearNumber > maxYearNumber
					|| (yearNumber == minYearNumber && monthNumber < minMonthNumber ) 
					|| (yearNumber == maxYearNumber && monthNumber > maxMonthNumber ) )
				{
					oldElements[i] = null;
					return (MonthUIElement) element;
				}
			}

			return null;
		} 		

		#endregion // ExtractUnusableElement

		#region OnMouseDown

		/// <summary>
		/// Called when a mouse button has been pressed.
		/// </summary>
		/// <param name="e">Contains information about the mouse event</param>
		/// <param name="adjustableArea">Whether or not the location occurs within an adjustable area (ex. column header divider)</param>
		/// <param name="captureMouseForElement">The element that should capture the mouse.</param>
		/// <returns>Returns true to stop further processing of the message.</returns>
		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			if ( ( e.Button & MouseButtons.Right ) == MouseButtons.Right )
			{
				UIElement elem = this.ElementFromPoint( new Point( e.X, e.Y ) );

				if ( elem is DayUIElement )
				{
					// The day that was right-clicked is stored on the control before
					// OnDayRightClick runs, which lets the handler read it. Returning true stops
					// base processing of the right click.
					monthViewMulti.rcDayUIElement = (DayUIElement) elem;
					monthViewMulti.OnDayRightClick( e );
					return true;
				}
			}
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				UIElement elem = this.ElementFromPoint(new Point(e.X, e.Y));
				
				if (elem is DayUIElement)
					monthViewMulti.mdDayElement = (DayUIElement) elem;
			}

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		} 
		#endregion // OnMouseDown
		
		#region OnMouseUp
		/// <summary>
		/// Called when a mouse button has been released.
		/// </summary>
		/// <param name="e">Contains information about the mouse event</param>
		/// <returns>Returns true to stop further processing of the message.</returns>
		protected override bool OnMouseUp( MouseEventArgs e )
		{
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				UIElement elem = this.ElementFromPoint(new Point(e.X, e.Y));
				
				if (elem is DayUIElement)
					monthViewMulti.OnDayMouseUp((DayUIElement) elem);
			}

			return base.OnMouseUp(e);
		}
		#endregion // OnMouseUp

		#endregion Base Class Overridden Methods
	}
}
