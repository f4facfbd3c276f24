using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// Main UI element of the multi month view control.
	/// </summary>
	public class UltraMonthViewMultiUIElement : ControlUIElementBase
	{
		private MonthAreaUIElement		monthArea;

		/// <summary>
		/// Initializes a new <see cref="UltraMonthViewMultiUIElement"/>.
		/// </summary>
		/// <param name="ultraMonthViewMulti"></param>
		public UltraMonthViewMultiUIElement(UltraMonthViewMulti ultraMonthViewMulti) : base(ultraMonthViewMulti, ultraMonthViewMulti)
		{
		}

		/// <summary>
		/// Returns the owning control.
		/// </summary>
		public UltraMonthViewMulti UltraMonthViewMulti { get { return (UltraMonthViewMulti)this.UltraControl; }}

		/// <summary>
		/// Returns the resolved border style of the control.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return this.UltraMonthViewMulti.BorderStyleResolved; }
		}

		/// <summary>
		/// Resolves the appearance of the calendar.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.UltraMonthViewMulti.ResolveCalendarAppearance ( ref appearance, ref requestedProps, false);
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Adds this element's child elements to the parents childElements collection.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Old children stay in oldElements so the scroll buttons can be found and reused by
			// context; monthArea is kept in a field instead.
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			if (null == this.monthArea)
				this.monthArea = new MonthAreaUIElement(this);

			UltraMonthViewMultiBase.MetricInfo metricInfo = this.UltraMonthViewMulti.MonthSizeInfo;
			Rectangle contentRect = this.RectInsideBorders;

			// With a calendar border style the month area keeps its natural size plus border and
			// is aligned in the client area by CalendarAlign instead of being stretched.
			if (this.UltraMonthViewMulti.UseCalendarBorderStyle)
			{
				Size borderWidth = metricInfo.BorderWidth(this.UltraMonthViewMulti.BorderStyleCalendarResolved, false);

				Size size = metricInfo.MaxMonthAreaSize + borderWidth;
				Rectangle contentArea = new Rectangle(new Point(0, 0), size);

				// Align the month area
				//
				HAlign hAlign;
				VAlign vAlign;
                AppearanceData.HVAlignFromContentAlignment(this.UltraMonthViewMulti.CalendarAlign, out hAlign, out vAlign);

                DrawUtility.AdjustHAlign(hAlign, ref contentArea, contentRect);
				DrawUtility.AdjustVAlign(vAlign, ref contentArea, contentRect);

				monthArea.Rect = contentArea;
			}
			else
			{
      			monthArea.Rect = contentRect;
			}

			this.ChildElements.Add (monthArea);

			if (this.UltraMonthViewMulti.ScrollButtonsVisible)
			{
				// Buttons are laid out only when the grid has at least one row and one column.
				if (UltraMonthViewMulti.MonthDimensionsResolved.Width > 0)
				{
					if (UltraMonthViewMulti.MonthDimensionsResolved.Height > 0)
					{
						contentRect = monthArea.RectInsideBorders ;

						int widthMonthPadding = metricInfo.MonthHeaderPadding.Width;
						int heightMonthPadding = metricInfo.MonthHeaderPadding.Height;
						// Half the header border width pushes the buttons in so they sit inside
						// the header border.
						int borderAdjusment = metricInfo.BorderWidth(this.UltraMonthViewMulti.BorderStyleMonthHeaderResolved, false).Width/2;
						int buttonSize = metricInfo.ScrollButtonSize.Width;

						Rectangle leftButtonRect = new Rectangle(
							contentRect.Left + widthMonthPadding + borderAdjusment,
							contentRect.Top + heightMonthPadding + borderAdjusment, 
							buttonSize, 
							buttonSize);
							
						// The right button is placed from the first month's width, not the whole
						// area, so both buttons sit on the top-left month header; placing it
						// further right needs this edge changed.
						int contentRightEdge = contentRect.Left + widthMonthPadding + metricInfo.MaxMonthAreaSize.Width;

						Rectangle rightButtonRect = new Rectangle(
							contentRightEdge - (borderAdjusment + widthMonthPadding + buttonSize), 
							contentRect.Top + borderAdjusment + heightMonthPadding,
							buttonSize, 
							buttonSize);
						
						MonthScrollButtonUIElement scrollButtonElement = ExtractScrollElement(ScrollButton.Left, oldElements);

						if (null == scrollButtonElement)
							scrollButtonElement = new MonthScrollButtonUIElement(this, ScrollButton.Left);

						// Enabled is worked out again on every layout, so a button that turned
						// itself off after reaching the end comes back when scrolling is possible
						// again.
						scrollButtonElement.Enabled = this.UltraMonthViewMulti.CanScroll(ScrollButton.Left);
						scrollButtonElement.Rect = leftButtonRect;
						this.ChildElements.Add (scrollButtonElement);

						scrollButtonElement = ExtractScrollElement(ScrollButton.Right, oldElements);
						if (null == scrollButtonElement)
							scrollButtonElement = new MonthScrollButtonUIElement(this, ScrollButton.Right);

						scrollButtonElement.Enabled = this.UltraMonthViewMulti.CanScroll(ScrollButton.Right);
						scrollButtonElement.Rect = rightButtonRect;
						this.ChildElements.Add (scrollButtonElement);
					}
				}
			}
		}

		/// <summary>
		/// Returns the first old element whose ScrollButton context matches; the cast assumes only
		/// MonthScrollButtonUIElement carries that context.
		/// </summary>
		private static MonthScrollButtonUIElement ExtractScrollElement ( ScrollButton scrollButton, UIElementsCollection oldElements)
		{
			foreach (UIElement element in oldElements)
			{
				if (scrollButton.Equals(element.GetContext(typeof(ScrollButton))))
					return (MonthScrollButtonUIElement)element;
			}

			return null;
		}

		/// <summary>
		/// Gets a reference to the keymappings that the element is supposed to use.
		/// </summary>
		protected override KeyActionMappingsBase KeyActionMappings
		{
			get { return this.UltraMonthViewMulti.KeyActionMappings; }
		}

		/// <summary>
		/// Gets the uielement view style state 
		/// </summary>
		protected override long CurrentState
		{
			// The control state goes through an int cast before widening to long.
			get { return (int)this.UltraMonthViewMulti.CurrentState; }
		}

		/// <summary>
		/// Calls the own controls PerformAction and passes it the code.
		/// </summary>
		/// <param name="actionCode">Null indicates nothing</param>
		/// <param name="shift">Modifer keys pressed</param>
		/// <param name="control">Modifer keys pressed</param>
		/// <returns>true if the action code was handled</returns>
		protected override bool PerformKeyAction(System.Enum actionCode, bool shift, bool control)
		{
			// Assumes every action code from these mappings is a MonthViewMultiAction; any other
			// enum throws InvalidCastException.
			return this.UltraMonthViewMulti.PerformKeyAction((MonthViewMultiAction)actionCode, shift, control);
		}
	}
}
