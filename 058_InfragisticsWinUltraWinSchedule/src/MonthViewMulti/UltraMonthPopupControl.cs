using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security;
using System.Security.Permissions;
using Infragistics.Shared;
using System.Drawing;
using System.Text.RegularExpressions;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// A custom control used to display the list of months in the month popup.
	/// </summary>
	[ToolboxItem(false)]
	public class UltraMonthPopupControl : UltraControlBase, IUIElementTextProvider, IUIElementProvider
	{
		private MonthPopupControlUIElement controlUIElement;
		private UltraMonthViewMultiBase monthViewMulti;
		private int originalVisibleMonthIndex;
		private DateTime minDate;
		private DateTime maxDate;
		/// <summary>
		/// The popup always lists 7 months, and middleItem 3 puts the month it opened for in the
		/// centre row, with 3 above and 3 below.
		/// </summary>
		private const int itemCount = 7;
		private const int middleItem = 3;
		private const int monthCaptionPadding = 5;
		private System.Windows.Forms.Timer timer;
		private bool timerStarted;
		private Month selectedMonth;
		private DateTime firstAllowedMonth = DateTime.MinValue;
		private DateTime lastAllowedMonth = DateTime.MaxValue;
		/// <summary>
		/// Month shown in row 0; row i shows firstVisibleMonth plus i months.
		/// </summary>
		private DateTime firstVisibleMonth = DateTime.Today;
		private bool aboveControl = true;

		/// <summary>
		/// Creates a new UltraMonthPopupControl
		/// </summary>
		/// <param name="owningControl">the control that owns this popup.</param>
		internal UltraMonthPopupControl ( UltraMonthViewMultiBase owningControl )
		{
			if (null == owningControl)
				throw new ArgumentNullException();

			this.monthViewMulti = owningControl;
		}

		#region IUIElementProvider Members

		UIElementBorderStyle IUIElementProvider.GetBorderStyle(UIElement element)
		{
			return UIElementBorderStyle.None;
		}

		Border3DSide IUIElementProvider.GetBorderSides(UIElement element)
		{
			return default(Border3DSide);
		}

		System.Windows.Forms.Cursor IUIElementProvider.GetCursor(UIElement element)
		{
			return Cursors.Default;
		}

		void IUIElementProvider.InitElementAppearance(UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			MonthPopupItemUIElement item = element as MonthPopupItemUIElement;
			// Assumes every element passed in is a MonthPopupItemUIElement; any other element
			// makes item null and throws here.
			DateTime date = this.GetMonthDateFromIndex(item.Index);

			// Months outside the allowed range are disabled; the flag is then used both for
			// drawing and for the inverted hover look.
			element.Enabled = !this.IsBeforeFirst(date) && !this.IsAfterLast(date);
			this.ResolveMonthPopupItemAppearance(ref appearance, ref requestedProps, item.IsMouseOver, element.Enabled);
		}

		#endregion //IUIElementProvider Members		

		#region IUIElementTextProvider Members

		string IUIElementTextProvider.GetText(DependentTextUIElement element)
		{
			MonthPopupItemUIElement item = element as MonthPopupItemUIElement;
			if (null == item)
				return string.Empty;

			DateTime date = this.GetMonthDateFromIndex(item.Index);
            // Indexes MonthsOfYear by the 1-based month number from the DateTime.
            return this.monthViewMulti.GetMonthCaption(this.MonthViewMulti.CalendarInfo.MonthsOfYear[date.Month], date.Year);
		}

		bool IUIElementTextProvider.IsMultiLine(DependentTextUIElement element)
		{
			return false;
		}

		bool IUIElementTextProvider.WrapText(DependentTextUIElement element)
		{
			return ((IUIElementTextProvider)this).IsMultiLine(element);
		}

		void IUIElementTextProvider.GetTextPadding(DependentTextUIElement element, ref System.Drawing.Size padding)
		{
			padding.Width = monthCaptionPadding;
		}

		void IUIElementTextProvider.AdjustTextDisplayRect(DependentTextUIElement element, ref System.Drawing.Rectangle displayRect)
		{
			//Do nothing
		}

		bool IUIElementTextProvider.IsVertical(DependentTextUIElement element)
		{
			return false;
		}

		System.Drawing.Text.HotkeyPrefix IUIElementTextProvider.HotkeyPrefix(DependentTextUIElement element)
		{
			return System.Drawing.Text.HotkeyPrefix.None;
		}

		#endregion //IUIElementTextProvider Members

		#region Event Handlers

		#region Mouse Events


		/// <summary>
		/// If this event is not handled, we handle it. This allows us to implement popup behaviour.
		/// </summary>
		/// <param name="e">The event info.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// The popup is closed and capture released before hit testing. A release outside any
			// item, or on a disabled month, leaves selectedMonth null.
			this.ClosePopup();

			MonthPopupItemUIElement item = this.ControlUIElement.ElementFromPoint(new Point(e.X,e.Y)) as MonthPopupItemUIElement;
			if (null != item)
				this.selectedMonth = GetMonthFromIndex(item.Index);

			this.MonthViewMulti.CloseMonthPopup();
		}

		/// <summary>
		/// Overridden. Starts the scrolling timer if the mouse is moving over the popup area.
		/// </summary>
		/// <param name="e">Mouse event args</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Scrolling runs only while the pointer is above or below the popup; anywhere inside
			// it, or level with it to one side, stops the timer.
			if (this.IsMouseOverControl())
			{
				this.EndTimer();
				return;
			}

			int distance = this.GetDistanceYFromControl();
			if (0 == distance)
			{
				this.EndTimer();
				return;
			}

			// A positive distance means the pointer is above the popup, so the list moves to
			// earlier months.
			this.aboveControl = distance > 0;
			distance = Math.Abs(distance);

			// The farther away the pointer, the faster the list scrolls: 3 px gives 500 ms per
			// month, 20 px gives 125 ms, more than 35 px gives 50 ms.
			int interval = 500;
			if (distance > 35)
				interval = 50;
			else if (distance > 25)
				interval = 75;
			else if (distance > 15)
				interval = 125;
			else if (distance > 5)
				interval = 250;
			else
				interval = 500;

			this.StartTimer(interval);
		}

		#endregion //Mouse Events

		#region Timer Events

		private int GetDistanceYFromControl()
		{
			// The distance is only non-zero if the mouse is above the top or below the
			// bottom of the popup.
			// 
			Rectangle rect = ClientRectangle;
			rect = RectangleToScreen( rect );
			Point mousePos = Control.MousePosition;
			// Any pointer whose Y is inside the popup's vertical span counts as zero, even when X
			// is outside, so moving sideways never scrolls.
			if ( rect.Contains( mousePos ) || ( rect.Y <= mousePos.Y && rect.Bottom >= mousePos.Y ) )
				return 0;

			if ( rect.Y > mousePos.Y )
				return rect.Y - mousePos.Y;

			// Below the popup this is negative, for example bottom 300 and pointer 320 give -20.
			return rect.Bottom - mousePos.Y;
		}

		private bool IsMouseOverControl()
		{
			Rectangle rect = this.ClientRectangle;
			rect = this.RectangleToScreen(rect);
			Point mousePos = Control.MousePosition;
			return rect.Contains(mousePos);
		}

		private void StartTimer(int interval)
		{
			if (null == this.timer)
			{
				this.timer = Utilities.CreateTimer();
				this.timer.Tick += new EventHandler(this.OnTimerElapsed);
			}
			else if (this.timer.Interval == interval && this.timerStarted)
				return;

			this.timer.Interval = interval;
			this.timer.Start();

            this.timerStarted = true;
        }

		private void EndTimer()
		{
			if (null == this.timer)
				return;

			this.timer.Stop();
			this.timerStarted = false;
		}

		private void OnTimerElapsed(object sender, EventArgs e)
		{
			// Move the visible months one step in the direction of the mouse.
			DateTime newFirstVisible = this.firstVisibleMonth.AddMonths(this.aboveControl ? -1 : 1);
			DateTime newLastVisible = newFirstVisible.AddMonths(this.ItemCount - 1);

			// Each direction checks only its leading edge: going up, the new first row must not
			// fall before the first allowed month; going down, the new last row (first plus 6)
			// must not pass the last allowed month. If it would, that tick does nothing.
			if ( this.aboveControl && this.IsBeforeFirst( newFirstVisible ) )
				return;

			if ( !this.aboveControl && this.IsAfterLast( newLastVisible ) )
				return;

			this.firstVisibleMonth = newFirstVisible;

			//redraw
			this.ControlUIElement.Invalidate();
		}

		/// <summary>
		/// Compares only year and month; the day part is ignored.
		/// </summary>
		private bool IsBeforeFirst(DateTime date)
		{
			return date.Year < this.firstAllowedMonth.Year ||
				(date.Year == this.firstAllowedMonth.Year && date.Month < this.firstAllowedMonth.Month);
		}

		private bool IsAfterLast(DateTime date)
		{
			return date.Year > this.lastAllowedMonth.Year ||
				(date.Year == this.lastAllowedMonth.Year && date.Month > this.lastAllowedMonth.Month);
		}



		#endregion //Timer Events

		#endregion //Event Handlers

		#region Utility Methods

		private Month GetMonthFromIndex ( int index )
		{
			DateTime date = GetMonthDateFromIndex(index);

			// Out-of-range rows give null, so clicking a disabled month selects nothing.
			if (this.IsBeforeFirst(date) || this.IsAfterLast(date))
				return null;

			DateTime visibleMonthStart = this.monthViewMulti.AddMonths(this.firstVisibleMonth.Month, this.firstVisibleMonth.Year, index);
			return this.MonthViewMulti.CalendarInfo.GetMonth(visibleMonthStart);
		}

		private DateTime GetMonthDateFromIndex(int index)
		{
			return this.firstVisibleMonth.AddMonths(index); 
		}

		private void ResolveMonthPopupItemAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool selected, bool enabled)
		{
			this.MonthViewMulti.ResolveMonthPopupAppearance(ref appearance, ref requestedProps);

			//default appearance setting for TextAlign
			if ((requestedProps & AppearancePropFlags.TextHAlign) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
			{
				appearance.TextHAlign = HAlign.Center;
				//Remove the prop so that the item appearance does not override
				requestedProps = requestedProps & ~AppearancePropFlags.TextHAlign;
			}

			//default appearance setting for TextVAlign
			if ((requestedProps & AppearancePropFlags.TextVAlign) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
			{
				appearance.TextVAlign = VAlign.Middle;
				//Remove the prop so that the item appearance does not override
				requestedProps = requestedProps & ~AppearancePropFlags.TextVAlign;
			}

			AppearancePropFlags calendarAppearanceMask = AppearancePropFlags.FontData | 
				AppearancePropFlags.ForeColor;

			// Font and fore color come from the calendar appearance instead of the popup
			// appearance; they are taken out of requestedProps so callers do not resolve them
			// again.
			AppearancePropFlags resolveFlags = calendarAppearanceMask & requestedProps;
			requestedProps = requestedProps & ~calendarAppearanceMask;
			this.monthViewMulti.ResolveCalendarAppearance(ref appearance, ref resolveFlags);

			//draw inverted if month is both selected and enabled
			if (selected && enabled)
			{
				Color tempBackColor = appearance.ForeColor;
				appearance.ForeColor = appearance.BackColor;
				appearance.BackColor = tempBackColor;
			}
		}

		internal Size GetItemSize()
		{		
			Font itemFont = null;

			Font itemParentFont = this.MonthViewMulti.Font;

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRenderFlags;
			this.ResolveMonthPopupItemAppearance(ref appData, ref flags, false, true);

			
			itemFont = appData.CreateFont(itemParentFont);
			if (itemFont != null)
				itemParentFont = itemFont;

			Graphics g = DrawUtility.CreateReferenceGraphics(this.MonthViewMulti);
            int maxItemWidth = 0;
			int maxItemHeight = 0;
            foreach (MonthOfYear m in this.monthViewMulti.CalendarInfo.MonthsOfYear)
            {
                // Measures every month name with a four-digit year, so the widest caption sets one
                // width shared by all items.
                string caption = this.monthViewMulti.GetMonthCaption(m, 8888);
                Size textSize = Size.Ceiling(g.MeasureString(caption, itemParentFont));
                maxItemHeight = Math.Max(textSize.Height, maxItemHeight);
                maxItemWidth = Math.Max(textSize.Width, maxItemWidth);
            }

            if (itemFont != null)
				itemFont.Dispose();
			g.Dispose();

			//Add caption padding.
			return new Size(
				maxItemWidth + monthCaptionPadding * 2,
				maxItemHeight
				);
		}

		#endregion //Utility Methods

		#region Properties

		/// <summary>
		/// Returns the main UI element of the popup control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if (null == this.controlUIElement) 
					this.controlUIElement = new MonthPopupControlUIElement(this);
	
				return this.controlUIElement;
			}
		}

		#endregion //Properties

		#region Public Interface

		/// <summary>
		/// Prepares the popup for the specified visible month.
		/// </summary>
		/// <param name="visibleMonth"></param>
		public void Initialize(VisibleMonth visibleMonth)
		{
			// The root element is dropped so it is rebuilt for the new month on next access.
			this.controlUIElement = null;

			UltraCalendarInfo cal = this.MonthViewMulti.CalendarInfo;

			this.selectedMonth = null;
			this.originalVisibleMonthIndex = visibleMonth.Index;

			this.minDate = cal.MinDate;
			DateTime hoverDate = new DateTime(visibleMonth.Month.Year.YearNumber, visibleMonth.Month.MonthNumber, 1);

			//set MaxDate, dependent on the visibleMonth
			int diff = this.monthViewMulti.VisibleMonths.Count - 1 - this.originalVisibleMonthIndex;
            this.maxDate = cal.MaxDate.AddMonths(0 - diff);
            // The month being shown is always kept selectable, even when the shift would put the
            // bound before it.
            if (this.maxDate < hoverDate)
				this.maxDate = hoverDate;

			//set MinDate, dependent on the visibleMonth
			this.minDate = cal.MinDate.AddMonths(this.originalVisibleMonthIndex);
            if (this.minDate > hoverDate)
				this.minDate = hoverDate;

			this.firstAllowedMonth = new DateTime(this.minDate.Year, this.minDate.Month, 1);
			this.lastAllowedMonth = new DateTime(this.maxDate.Year, this.maxDate.Month, 1);

			//set firstVisibleMonth
			this.firstVisibleMonth = this.monthViewMulti.AddMonths(visibleMonth.Month.MonthNumber, visibleMonth.Month.Year.YearNumber, -middleItem);

			this.DrawFilter = this.monthViewMulti.DrawFilter;
			this.CreationFilter = this.monthViewMulti.CreationFilter;
			this.CursorFilter = this.monthViewMulti.CursorFilter;

			this.AlphaBlendMode = this.monthViewMulti.AlphaBlendMode;
		}

		/// <summary>
		/// Releases the mouse capture and stops the scrolling timer.
		/// </summary>
		public void ClosePopup()
		{
			try
			{			
				this.Capture = false;
			}
			catch (Exception exception)
			{
				global::Act.Shared.Diagnostics.Trace.WriteLine(exception, global::Act.Shared.Diagnostics.TraceCategory.Controls, System.Diagnostics.TraceLevel.Info);
			}

			this.EndTimer();
		}

		/// <summary>
		/// Captures the mouse for the popup.
		/// </summary>
		public void ShowPopup()
		{
			// Ends any scrolling left over while the pointer is level with the popup, before
			// capture is taken again.
			if (this.IsMouseOverControl() || this.GetDistanceYFromControl() == 0)
			{
				this.EndTimer();
			}

			try
			{
				
				// Capture may need window permission under partial trust; a failure is only traced
				// and the popup stays open without capture.
				UIPermission permit = new  UIPermission( UIPermissionWindow.AllWindows );
				permit.Assert(); 
				this.Capture = true;
			}
			catch (Exception exception)
			{
				global::Act.Shared.Diagnostics.Trace.WriteLine(exception, global::Act.Shared.Diagnostics.TraceCategory.Controls, System.Diagnostics.TraceLevel.Info);
			}
			
		}

		/// <summary>
		/// Returns the size required to display all items of the popup.
		/// </summary>
		/// <returns></returns>
		public Size GetRequiredSize()
		{
			Size itemSize = GetItemSize();
			// Height is 7 item heights plus border, and matches the fixed layout in
			// MonthPopupControlUIElement.
			Size popupSize = new Size(itemSize.Width, itemSize.Height * this.ItemCount);

			Size borderSize = this.monthViewMulti.MonthSizeInfo.BorderWidth(this.MonthViewMulti.BorderStyleMonthPopupResolved, false);
			return new Size(popupSize.Width + borderSize.Width, popupSize.Height + borderSize.Height);
		}

		#endregion //Public Interface

		#region Properties

		/// <summary>
		/// Returns the month that was selected in the popup.
		/// </summary>
		public Month SelectedMonth { get { return this.selectedMonth; } }

		/// <summary>
		/// Returns the minimum date of the popup.
		/// </summary>
		public DateTime MinDate { get { return this.minDate; } }

		/// <summary>
		/// Returns the maximum date of the popup.
		/// </summary>
		public DateTime MaxDate { get { return this.maxDate; } }

		/// <summary>
		/// Returns the first month that may be selected.
		/// </summary>
		public Month FirstAllowedMonth
		{
			get
			{
				if (null == this.monthViewMulti || null == this.monthViewMulti.CalendarInfo)
					return null;

				return this.monthViewMulti.CalendarInfo.GetMonth(this.firstAllowedMonth.Month, this.firstAllowedMonth.Year);
			}
		}

		/// <summary>
		/// Returns the last month that may be selected.
		/// </summary>
		public Month LastAllowedMonth
		{
			get
			{
				if (null == this.monthViewMulti || null == this.monthViewMulti.CalendarInfo)
					return null;

				return this.monthViewMulti.CalendarInfo.GetMonth(this.lastAllowedMonth.Month, this.lastAllowedMonth.Year);
			}
		}

		/// <summary>
		/// Returns the number of items shown in the popup.
		/// </summary>
		public int ItemCount { get { return itemCount; } }

		/// <summary>
		/// Returns the index of the visible month for which the popup was shown.
		/// </summary>
		public int OriginalVisibleMonthIndex { get { return this.originalVisibleMonthIndex; } }

		/// <summary>
		/// Returns the control that owns this popup.
		/// </summary>
		public UltraMonthViewMultiBase MonthViewMulti { get { return this.monthViewMulti; } }

		#endregion //Properties
	}
}
