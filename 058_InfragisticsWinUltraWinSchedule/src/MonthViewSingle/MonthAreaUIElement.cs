using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	#region MonthAreaUIElement Class

	/// <summary>
	/// A UIElement-derived class that hosts performs the display of the
    /// WeekUIElements that in turn display DayUIElements
	/// </summary>
	public class MonthAreaUIElement : UIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="MonthAreaUIElement"/>
		/// </summary>
        /// <param name="parent">The parent for this UIElement.</param>
		public MonthAreaUIElement(UIElement parent)
			: base(parent)
		{
		}
		#endregion Constructor

		#region DrawBackColor

		/// <summary>
		/// Method called to draw the background of an element. Should be overridden by specific element implementers 
		/// to draw their custom background.
		/// </summary>
		/// <param name="drawParams"><see cref="UIElementDrawParams"/> to use for drawing</param>
		/// <remarks>
		/// <p class="body">Implementer is responsible for clipping his drawing to the rect of the element, according
		/// to the drawParams.
		/// </p>
		/// <seealso cref="UIElementDrawParams"/>
		/// </remarks>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// We want to retain the color
			// of the surface and paint over it.
		}
		#endregion DrawBackColor

		#region PositionChildElements

		/// <summary>
		/// Positions the child elements (in the ChildElements collection) after giving them a chance to
		/// resolve their logical sizes if necessary. This method is called after the information for this
		/// element's logical size has been reset (see NeedsPositionAndSizing).
		/// </summary>
		/// <remarks>
		/// <p class="body">This method returns without doing anything if either this element or its control
		/// are in the midst of being disposed.
		/// </p>
		/// <p class="body">Derived classes should call the base class method if they override it.</p>
		/// </remarks>
		protected override void PositionChildElements()
		{
			// Without a month view control there is no week count or first visible day, so no
			// weeks are laid out.
			UltraMonthViewSingle ctrl = UltraMonthViewSingle();
			if (ctrl == null)
				return;

			// Nuke the child elements because this is what tells us that the rects are
			// invalid. This way we don't have to check the rects later, we only need to
			// verify that the child elements collection is null.
			//
			UIElementsCollection oldChildElementsCollection = this.childElementsCollection;
			// A null child collection is what marks the week rects as stale. The old collection is
			// kept only so its WeekUIElements can be reused, not rebuilt.
			if (this.childElementsCollection != null)
				this.childElementsCollection = null;

			AddWeekUIElements(oldChildElementsCollection);
		}

		#endregion // PositionChildElements

		#region AddWeekUIElements

		private void AddWeekUIElements(UIElementsCollection oldElements)
		{
			// When the count is zero or negative no week rows are created, and the old elements
			// are dropped.
			int numWeeks = GetNumberOfVisibleWeeks();
			if (numWeeks < 1)
				return;

			int width = this.RectInsideBorders.Width;

			// get a height value rounding down the height to the next lowest even number and 
			// divide the calculated height by the number of weeks.
			//
			int height = RectInsideBorders.Height * 10 / numWeeks;
			// The height is scaled by 10 and divided back by 10, so the net effect is integer
			// division by the week count. Example: an inside height of 403 over 6 weeks gives 4030
			// / 6 = 671, then 67 per row.
			height /= 10;
			int top = this.RectInsideBorders.Top;

			DateTime visibleDate = this.UltraMonthViewSingle().GetFirstVisibleDayAsDateTime();

			for (int cnt_weeks = 0; cnt_weeks < numWeeks; cnt_weeks++)
			{
				// The last row takes what is left, so the rows fill the area exactly. With 403
				// over 6, the first five rows are 67 each and the last is 403 - 335 = 68.
				if (cnt_weeks == numWeeks - 1)
				{
					// if we are on the last week make sure that it takes up the remaining height
					// this will serve to fill white spaces of an extra pixel or two created by
					// the rounding down of the height.
					//
					height = this.RectInsideBorders.Height - (height * (numWeeks - 1));
				}

				Rectangle rect = new Rectangle(
					this.RectInsideBorders.Left,
					top,
					width,
					height);

				CreateWeekUIElement(oldElements, rect, cnt_weeks, visibleDate);

				top = top + height;
				// Each row starts seven days after the previous one, beginning at the control's
				// first visible day.
				visibleDate = visibleDate.AddDays(7);
			}
		}

		#endregion // AddWeekUIElements

		#region CreateWeekUIElement

		private void CreateWeekUIElement(UIElementsCollection oldElements, Rectangle rect, int visiblePosition, DateTime firstVisibleDay)
		{
			// An existing WeekUIElement is reused and reinitialised when one is left over, so
			// layout passes do not build new elements each time.
			WeekUIElement weekElement = (WeekUIElement)UIElement.ExtractExistingElement(oldElements, typeof(WeekUIElement), true);

			if (weekElement == null)
			{
				weekElement = new WeekUIElement(this, visiblePosition, firstVisibleDay);
			}
			else
			{
				weekElement.InitElement(visiblePosition, firstVisibleDay);
			}

			weekElement.Rect = rect;

			// Children are added in visible-position order, top row first.
			this.ChildElements.Add(weekElement);
		}

		#endregion // CreateWeekUIElement

		#region GetNumberOfVisibleWeeks

		internal int GetNumberOfVisibleWeeks()
		{
			// VisibleWeeks is honoured only when auto calculation is off. Otherwise the control's
			// computed count is used.
			UltraMonthViewSingle ctrl = (UltraMonthViewSingle)this.Control;
			if (!ctrl.AutoCalcVisibleWeeks)
				return ctrl.VisibleWeeks;

			return ctrl.CalculatedNumberOfVisibleWeeks();
		}

		#endregion // GetNumberOfVisibleWeeks

		#region GetNumberOfVisibleHeaders

		private int GetNumberOfVisibleHeaders()
		{
			UltraMonthViewSingle ctrl = (UltraMonthViewSingle)this.Control;

			return ctrl.GetNumberOfVisibleHeaders();
		}

		#endregion // GetNumberOfVisibleHeaders

		#region UltraMonthViewSingle
		private UltraMonthViewSingle UltraMonthViewSingle()
		{
			UltraMonthViewSingle ctrl = (UltraMonthViewSingle)this.Control;
			return ctrl;
		}
		#endregion // UltraMonthSingleView
	}

	#endregion MonthAreaUIElement Class
}
