using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Security.Permissions;

using Infragistics.Win.UltraWinSchedule;
namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// Represents a visible instance of a month. Also applicable to leading
	/// and trailing months, which would be just partially visible.
	/// </summary>
	public class MonthUIElement : UIElement
	{
		/// <summary>
		/// Context this element was built or last reset for; it is also its PrimaryContext, so
		/// element lookups by VisibleMonth find it.
		/// </summary>
		private VisibleMonth		visibleMonth;

        /// <summary>
        /// To improve performance we'll just cache off the <see cref="UltraMonthViewMultiBase"/> from the base <see cref="ControlUIElementBase.UltraControl"/>.
        /// </summary>
        private UltraMonthViewMultiBase monthViewMulti;

		private Month				month;
		private MonthDayAreaUIElement monthDayAreaUIElement;
		private bool				displaysLeadingDays;
		private bool				displaysTrailingDays;
		private bool				hasDayOfWeekHeader = true;
		/// <summary>
		/// Snapshot of the control's MetricsVersion; a mismatch in HasStateChanged means sizes
		/// changed and the element must be rebuilt rather than reused.
		/// </summary>
		private int					metricsVersion;
		private bool				hasScrollButton;
		private bool				displaysPlaceHolders;

		/// <summary>
		/// Initializes a new <see cref="MonthUIElement"/>.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="visibleMonth"></param>
		public MonthUIElement(UIElement parent, VisibleMonth visibleMonth) : base(parent)
		{
			// A null visibleMonth would fail below on the first property read, so it is rejected
			// up front.
			if (null == visibleMonth)
				throw new ArgumentNullException();

			this.visibleMonth = visibleMonth;
			this.PrimaryContext = visibleMonth;

			// Cache off the ultra control for performance other than creating extra
			// wrapper properties.
			//
			ControlUIElementBase cuiBase = this.ControlElement;
			// The cast assumes this element only ever lives under an UltraMonthViewMultiBase; any
			// other host control throws InvalidCastException here.
			this.monthViewMulti = (UltraMonthViewMultiBase)cuiBase.UltraControl;

			this.displaysLeadingDays = this.visibleMonth.ShowsLeadingDays;
			this.displaysTrailingDays = this.visibleMonth.ShowsTrailingDays;
			this.metricsVersion = this.monthViewMulti.MetricsVersion;
			this.month = this.visibleMonth.Month;
			// Only two months carry a scroll button: index 0 and the month in row 0, last column.
			// With a 3-wide grid that is column 2, so a single-row layout gets buttons at both
			// ends.
			this.hasScrollButton = this.monthViewMulti.MonthHeadersVisible
				&&
				this.monthViewMulti.ScrollButtonsVisible 
				&& 
				(this.visibleMonth.Index == 0 
				// Show the scroll button with the last column visible regardless of the display style.
				|| (this.visibleMonth.Row == 0 && this.visibleMonth.Col == this.monthViewMulti.MonthDimensionsResolved.Width - 1));

			this.displaysPlaceHolders = this.monthViewMulti.PlaceHoldersVisible;
			this.hasDayOfWeekHeader = this.visibleMonth.HasDayOfWeekHeader;
		}

		/// <summary>
		/// Re-points a reused element at another visible month and refreshes every cached flag, so
		/// HasStateChanged compares against the new month, not the old one.
		/// </summary>
		internal void Reset(VisibleMonth newContext)
		{
			// This tests the current field, not newContext, so a null newContext gets through and
			// fails on the next property read.
			if (null == this.visibleMonth)
				throw new ArgumentNullException();

			this.visibleMonth = newContext;
			this.PrimaryContext = newContext;


			this.displaysLeadingDays = this.visibleMonth.ShowsLeadingDays;
			this.displaysTrailingDays = this.visibleMonth.ShowsTrailingDays;
			this.metricsVersion = this.monthViewMulti.MetricsVersion;
			this.month = this.visibleMonth.Month;
			this.hasScrollButton = this.monthViewMulti.MonthHeadersVisible
				&&
				this.monthViewMulti.ScrollButtonsVisible 
				&& 
                (this.visibleMonth.Index == 0 
				// Show the scroll button with the last column visible regardless of the display style.
                    || (this.visibleMonth.Row == 0 && this.visibleMonth.Col == this.monthViewMulti.MonthDimensionsResolved.Width - 1));

			this.displaysPlaceHolders = this.monthViewMulti.PlaceHoldersVisible;
			this.hasDayOfWeekHeader = visibleMonth.HasDayOfWeekHeader;
		}

		internal Month Month
		{
			get { return this.month; }
		}

		/// <summary>
		/// True when any cached display setting differs from the current one; the caller can then
		/// rebuild instead of reusing the element. Month identity is not part of the test.
		/// </summary>
		internal bool HasStateChanged(VisibleMonth newVisibleMonth)
		{
			return	this.displaysLeadingDays != newVisibleMonth.ShowsLeadingDays ||
				this.displaysTrailingDays != newVisibleMonth.ShowsTrailingDays ||
				this.metricsVersion != this.monthViewMulti.MetricsVersion ||
				this.displaysPlaceHolders != monthViewMulti.PlaceHoldersVisible ||
				this.hasDayOfWeekHeader != newVisibleMonth.HasDayOfWeekHeader;
		}

		internal bool HasScrollButton
		{
			get { return this.hasScrollButton; }
		}

		/// <summary>
		/// Provides access to the VisibleMonth that is represented by this MonthUIElement.
		/// </summary>
		public VisibleMonth VisibleMonth
		{
			get { return this.visibleMonth; }
		}

		/// <summary>
		/// Adds this element's child elements to the parents childElements collection.
		/// </summary>
		protected override void PositionChildElements()
		{
			// remove and cache any existing child elements.
			UIElementsCollection oldElements = this.ChildElements;
			// Clearing the field makes ChildElements build a fresh collection, while oldElements
			// keeps the previous children so the header can be taken back out and reused.
			this.childElementsCollection = null;

			// All the drawing is clipped to this rect
			Rectangle contentRect = this.RectInsideBorders;
            UltraMonthViewMultiBase.MetricInfo metricInfo = this.monthViewMulti.MonthSizeInfo;


			if(this.monthViewMulti.MonthHeadersVisible)
			{
				MonthHeaderAreaUIElement headerElement = (MonthHeaderAreaUIElement)MonthUIElement.ExtractExistingElement(
					oldElements, typeof(MonthHeaderAreaUIElement), true);
		
				if (null == headerElement)
				{
					headerElement = new MonthHeaderAreaUIElement (this);
				}

				headerElement.Rect = new Rectangle(
					contentRect.Left,
					contentRect.Top,
					contentRect.Width,
                    metricInfo.MonthHeaderSize.Height);

				// The header height is taken off the top, so the day area gets only the space left
				// below it; with headers hidden it fills the whole inner rect.
				contentRect.Y		+= metricInfo.MonthHeaderSize.Height;
                contentRect.Height	-= metricInfo.MonthHeaderSize.Height;

				this.ChildElements.Add (headerElement);
			}

			// The day area is created once and kept on the element, not pulled from oldElements,
			// so it survives every layout pass.
			if (null == this.monthDayAreaUIElement)
				this.monthDayAreaUIElement = new MonthDayAreaUIElement(this);

			this.monthDayAreaUIElement.Rect = contentRect;

			this.ChildElements.Add (monthDayAreaUIElement);


		}

		/// <summary>
		/// Determined whether this element should be included in the descendants collection implicitly.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="contexts"></param>
		/// <returns></returns>
		protected override bool ContinueDescendantSearch(Type type, object[] contexts)
		{
			// Guard against being called without contexts or before a month is assigned.
			//
			if (contexts == null || this.month == null)
				return true;

			// Only the first context of a recognised type decides the result; later contexts are
			// never looked at. Unrecognised types are skipped, and if none match the search goes
			// on.
			for (int i = 0; i < contexts.Length; i++)
			{
				// DateTime and Day contexts match on year and month only, so any day of this
				// month, leading or trailing days aside, leads into this element.
				if (contexts[i] is DateTime)
					return this.month.Year.YearNumber == ((DateTime)contexts[i]).Year && 
						this.month.MonthNumber == ((DateTime)contexts[i]).Month;
				
				else if (contexts[i] is Day)
					return this.month.Year.YearNumber == ((Day)contexts[i]).Date.Year && 
						this.month.MonthNumber == ((Day)contexts[i]).Date.Month;
				else if (contexts[i] is Month)
					return this.month == (Month)contexts[i];
				else if (contexts[i] is VisibleMonth)
					return this.visibleMonth == (VisibleMonth)contexts[i];
			}

			return true;
		}

		/// <summary>
		/// Overridden. Returns the month or visible month as a context.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="checkParentElements"></param>
		/// <returns></returns>
		public override object GetContext(Type type, bool checkParentElements)
		{
			if (type == typeof(Month))
				return this.month;

			if (type == typeof(VisibleMonth))
				return this.visibleMonth;

			// Types other than Month and VisibleMonth go to the parent, and only when
			// checkParentElements is set; otherwise null.
			if (checkParentElements && null != this.Parent)
				return this.Parent.GetContext(type);

			return null;
		}


		/// <summary>
		/// Overridden. Does not draw a back color.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Do nothing here. This element is only used for its child elements so drawing
			// the backcolor is redundant
		}
	}
}
