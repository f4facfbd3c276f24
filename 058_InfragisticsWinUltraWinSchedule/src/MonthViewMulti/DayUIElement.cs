using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// A <see cref="UIElement"/> representing a <see cref="Day"/> instance.
	/// </summary>
	public class DayUIElement : TextUIElement
	{
		/// <summary>
		/// Looked up lazily by the Day property and cleared on Reset, so a reused element never
		/// returns the previous date's Day.
		/// </summary>
		private Day day;
		private int visibleWeek;
		private UltraMonthViewMultiBase monthViewMulti;
		private Border3DSide borderSides;

		internal static AppearanceData defaultAppData;

		static DayUIElement()
		{
			defaultAppData = new AppearanceData();
			defaultAppData.BackColor = Color.Transparent;
			defaultAppData.TextHAlign = HAlign.Right;
			defaultAppData.TextVAlign =	VAlign.Middle;
		}

		private DateTime date = DateTime.Today;

		/// <summary>
		/// Initializes a new instance of the <see cref="DayUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent <see cref="UIElement"/>.</param>
		/// <param name="date">The <see cref="DateTime"/> that this element is bound to.</param>
		/// <param name="visibleWeek">The visible row number of this element.</param>
		public DayUIElement( UIElement parent, DateTime date, int visibleWeek ) : base( parent, date.Day.ToString() )
		{
			this.date = date;
			this.visibleWeek = visibleWeek;
			monthViewMulti = (UltraMonthViewMultiBase)this.ControlElement.UltraControl;

			// Border sides depend on date and row, so they are computed again whenever either
			// changes.
			borderSides = CalculateBorderSides();
			this.PrimaryContext = this.date;
		}

		/// <summary>
		/// Resets the object for reuse.
		/// </summary>
		/// <param name="date">The <see cref="DateTime"/> to feed this object.</param>
		/// <param name="visibleWeek">The visible row number of this object.</param>
		internal void Reset( DateTime date, int visibleWeek )
		{
			this.date = date;
			this.visibleWeek = visibleWeek;
			this.day = null;
			this.PrimaryContext = this.date;
			this.Text = this.date.Day.ToString();
			borderSides = CalculateBorderSides();
		}

		/// <summary>
		/// Calculates the border sides for the element.
		/// </summary>
		/// <returns>The <see cref="Border3DSide"/> to return.</returns>
		private Border3DSide CalculateBorderSides()
		{
			if ( !monthViewMulti.MonthSizeInfo.IsPartialDayBorder )
				return Border3DSide.All;

			Border3DSide retVal = Border3DSide.Right;

			VisibleMonth visibleMonth = this.VisibleMonth;
			if ( this.visibleWeek == 0 && !visibleMonth.HasDayOfWeekHeader )
			{
				retVal |= Border3DSide.Top;
			}

			if ( !monthViewMulti.WeekNumbersVisible && this.date.DayOfWeek == monthViewMulti.MonthSizeInfo.FirstVisibleDayOfWeek )
			{
				retVal |= Border3DSide.Left;
			}

			// if the month isn't showing the leading/trailing days, then we need to treat things a little bit differently
			if ( !visibleMonth.ShowsLeadingDays && !monthViewMulti.PlaceHoldersVisible )
			{
				// we're on the first row of the calendar
				if ( visibleWeek == 0 )
				{
					// if this is the first day of the month and it does not fall on the first day of the week, then it needs a left border
					if ( this.date.Day == 1 && this.date.DayOfWeek != monthViewMulti.MonthSizeInfo.FirstVisibleDayOfWeek )
						retVal |= Border3DSide.Left;
					// First-row days draw no bottom border in this layout; the second row's top
					// border draws that line instead.
					return retVal;
				}
				else if ( visibleWeek == 1 ) // the first row will already have a border
				{
					// Second-row days need their own top line, because the cells above them may be
					// blank.
					retVal |= Border3DSide.Top;
				}
			}

			return retVal | Border3DSide.Bottom;
		}

		/// <summary>
		/// Gets the date that this object is bound to.
		/// </summary>
		public DateTime Date
		{
			get
			{
				return this.date;
			}
		}

		/// <summary>
		/// Gets the <see cref="Day"/> instance which this element is bound to.
		/// </summary>
		public Day Day
		{
			get
			{
				if ( this.day == null )
				{
					this.day = monthViewMulti.CalendarInfo.GetDay( this.date, true );
				}

				return this.day;
			}
		}

		/// <summary>
		/// Gets a value indicating if this day falls in the leading days of the current month.
		/// </summary>
		public bool IsLeading
		{
			get
			{
				VisibleMonth visibleMonth = this.VisibleMonth;

				if ( visibleMonth == null || visibleMonth.Month == null )
					return false;

				// A date in the displayed month is never leading or trailing; otherwise it is
				// compared with the month's first or last day.
				if ( visibleMonth.Month.MonthNumber == date.Month )
					return false;

				DateTime firstOfMonth = new DateTime( visibleMonth.Month.Year.YearNumber, visibleMonth.Month.MonthNumber, 1 );

				return this.date < firstOfMonth;
			}
		}

		/// <summary>
		/// Gets a value indicating if this day falls in the trailing days of the current month.
		/// </summary>
		public bool IsTrailing
		{
			get
			{
				VisibleMonth visibleMonth = this.VisibleMonth;

				if ( visibleMonth == null || visibleMonth.Month == null )
					return false;

				if ( visibleMonth.Month.MonthNumber == date.Month )
					return false;

				DateTime LastOfMonth = new DateTime( visibleMonth.Month.Year.YearNumber, visibleMonth.Month.MonthNumber, visibleMonth.Month.DaysInMonth );

				return LastOfMonth < this.date;
			}
		}

		/// <summary>
		/// Gets the <see cref="VisibleMonth"/> object which the element is bound to.
		/// </summary>
		private VisibleMonth VisibleMonth
		{
			get
			{
				return this.GetContext( typeof( VisibleMonth ), true ) as VisibleMonth;
			}
		}

		/// <summary>
		/// Initializes the appearance associated with this element for drawing.
		/// </summary>
		/// <param name="appearance">The appearance structure to populate.</param>
		/// <param name="requestedProps">The properties that have been requested for resolution.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Disabled dates draw as disabled and are passed to appearance resolution too.
			this.Enabled = monthViewMulti.CalendarInfo.IsDateEnabled( date );

			monthViewMulti.ResolveDayAppearance( date, this.VisibleMonth, ref appearance, ref requestedProps, false );
		}

		/// <summary>
		/// Gets or sets the border style of the element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default border resolution procedure will not check for null or Default UIElementBorderStyle values. Override this property and resolve the border style yourself if you need support for this.</p>
		/// </remarks>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return monthViewMulti.BorderStyleDayResolved;
			}
		}

		/// <summary>
		/// Gets or sets the border sides. This governs which sides of the element will have borders drawn.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				// Between two neighbours that both draw visible dotted or dashed borders, the left
				// side is left off so the shared edge is not drawn twice.
				if ( this.DisplaysSpecialBorders( ) && this.PreviousDayDisplaysSpecialBorders( ) )
					return this.borderSides & ~Border3DSide.Left;

				return this.borderSides;
			}
		}

		/// <summary>
		/// Called whend when searching backwards for objects that have contexts. By default this method returns true to specify
		/// that the search should continue if appropriate. By overridding and returning false this method can specify that
		/// the searching of the elements has been completed. This is useful when a derived class contains context objects
		/// which are mutually exclusive to each other.
		/// </summary>
		/// <param name="type">Type of context object that is being searched for.</param>
		/// <param name="contexts">Context objects of the element.</param>
		/// <returns>True to indicate that the search should continue. False to indicate that it has completed.</returns>
		protected override bool ContinueDescendantSearch( Type type, object[] contexts )
		{
			// Stops a descendant context search at a day element whose date does not match, so a
			// search for one date or Day finds only its own cell. The cached Day is compared by
			// reference, otherwise the dates are compared without time.
			if ( contexts == null )
				return true;

			for ( int i = 0; i < contexts.Length; i++ )
			{
				if ( contexts[i] is DateTime )
				{
					return this.date.Date == ((DateTime)contexts[i]).Date; 
				}
				else if ( contexts[i] is Day )
				{
					if ( this.day != null )
						return this.day == contexts[i];
					else
						return ( (Day)contexts[i] ).Date == this.date.Date;
				}
			}

			return true;
		}

		/// <summary>
		/// Gets a value indicating whether this UIElement draws its background color.
		/// </summary>
		protected override bool DrawsBackColor
		{
			get
			{
				return false;
			}
		}

		///<summary>
		/// Draws the image of the element.
		/// </summary>
		/// <param name="drawParams">A structure containing common drawing parameters.</param>
		/// <remarks>
		/// <p class="note"><b>Note:</b> Though general non-derived UIElements are not sizable, the UIElement framework
		/// provides the concept of a size. This allows image placement to be resolved as if the element allowed sizing.
		/// In other words, the image placement will be resolved and appear as if the element were sized based on
		/// what the image placement calls for. For example if an element did not allow sizing a center vertically
		/// and center horizontally aligned image would be drawn in the middle of the elements display rectangle instead
		/// of in the middle of the <b>RectInsideBorders</b>. If HAlign.Stretch or VAlign.Stretch is specified for the image
		/// placement, only the ImageBackgroundColor image will display since what was used as the image is not sizable.</p>
		/// </remarks>
		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{
			// In text-only mode no image is drawn even when the appearance has one.
			if ( monthViewMulti.DayDisplayStyle == DayDisplayStyle.DayNumber )
				return;
			if ( !( drawParams.AppearanceData.Image is Image ) )
				return;

			Image image = (Image)drawParams.AppearanceData.Image;

			GraphicsUnit gu = GraphicsUnit.Pixel;
			Rectangle srcRect = Rectangle.Ceiling( image.GetBounds( ref gu ) );

			Rectangle destRect = this.RectInsideBorders;
			Region savedClip = null;
			// Clips to the area inside the borders only when borders take space, so the image
			// cannot paint over them.
			if ( destRect.Width < this.Rect.Width || destRect.Height < this.Rect.Height )
			{
				savedClip = drawParams.Graphics.Clip;
				Region clip = new Region( destRect );
				drawParams.Graphics.Clip = clip;
				// Setting Graphics.Clip copies the region, so the temporary one can be disposed at
				// once.
				clip.Dispose( );
			}

			DrawUtility.AdjustHAlign( drawParams.AppearanceData.ImageHAlign, ref srcRect, destRect );
			DrawUtility.AdjustVAlign( drawParams.AppearanceData.ImageVAlign, ref srcRect, destRect );

			if ( this.Enabled )
			{
				drawParams.DrawImage( image, srcRect, new Rectangle( Point.Empty, image.Size ), null );
			}
			else
			{
				// Create the disabled image with transparent background instead of trying to use the
				// back color of the element which usually is transparent.
				Image disabledImage = DrawUtility.CreateDisabledImage( image, Color.Transparent );
				drawParams.DrawImage( disabledImage, srcRect, new Rectangle( Point.Empty, disabledImage.Size ), null );
				disabledImage.Dispose( );

			}

			if ( savedClip != null )
			{
				drawParams.Graphics.Clip = savedClip;
				savedClip.Dispose( );
			}
		}

		/// <summary>
		/// Draws the foreground of the element.
		/// </summary>
		/// <param name="drawParams">A structure containing common drawing parameters.</param>
		/// <remarks>
		/// <p class="body">This method is called internally for an element to draw its foreground. This method controls the invocation of the
		/// <see cref="DrawImage"/> and the <see cref="UIElement.DrawText"/> methods. Override this method if you want to alter the order in which text and images are drawn.</p>
		/// </remarks>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			DayDisplayStyle displayStyle = monthViewMulti.DayDisplayStyle;

			// In image mode the number text is drawn only when there is no image to show.
			if ( displayStyle == DayDisplayStyle.Image )
			{
				// will the image draw?
				if ( !( drawParams.AppearanceData.Image is Image ) )
				{
					if ( this.monthViewMulti.OverrideFontSettings )
					{
						this.monthViewMulti.InitializeFontOverride( ref drawParams.AppearanceData );
					}
					base.DrawForeground( ref drawParams );
				}
			}
			else
			{
				if ( this.monthViewMulti.OverrideFontSettings )
				{
					this.monthViewMulti.InitializeFontOverride( ref drawParams.AppearanceData );
				}
				base.DrawForeground( ref drawParams );
			}
		}

		///<summary>
		/// Returns a context object of the element that matches the specified type. Context objects are objects that are associated with an element but not directly tied to the label, image, border, etc. For example, a <see cref="TextUIElement"/> exposes a <b>Text</b> property which could be a string or a data object (If it's bound). The string and/or the object would be context objects of the UIElement.
		/// </summary>
		/// <param name="type">Type of the context to look for. If this value is null then the 'primary' context is returned.</param>
		/// <param name="checkParentElementContexts">True to indicate that the parent element contexts should be included in the search.</param>
		/// <returns>A context object of the actual class of the element that matches the specified type.</returns>
		public override object GetContext( System.Type type, bool checkParentElementContexts )
		{
			// Day and date contexts are answered from this element; other types go to the parent
			// only when asked.
			if ( type == typeof( Day ) )
				return this.Day;
			else if ( type == typeof( DateTime ) )
				return this.date;

			// if no context is found, ask the parent element
			// for a context
			if ( this.Parent != null )
			{
				if ( checkParentElementContexts )
					return this.Parent.GetContext( type );
			}

			return null;
		}

		/// <summary>
		///  Returns the <see cref="Day"/> for selection purposes.
		/// </summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			// Day is created on demand, so selecting a cell can add a Day to the calendar info.
			get { return this.Day; }
		}

		/// <summary>
		/// Gets a value indicating whether this UIElement draws its focus rectangle.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{
				Day activeDay = monthViewMulti.CalendarInfo.ActiveDay;

				// Only the active day's cell draws the focus rectangle.
				return activeDay != null && activeDay.Date == this.date;
			}
		}

		/// <summary>
		/// Called when the mouse is hovering the element.
		/// </summary>
		/// <remarks>
		/// <p class="body">Called when the mouse is hovering the element.</p>
		/// </remarks>
		protected override void OnMouseHover()
		{
			base.OnMouseHover();

			// No tooltips at design time.
			if ( !this.monthViewMulti.IsDesignMode )
				monthViewMulti.DisplayDayToolTip( date );
		}

		/// <summary>
		/// Called when the mouse has left the element's bounding rectangle.
		/// </summary>
		/// <remarks>
		/// <p class="body">Called when the mouse has left the element's bounding rectangle.</p>
		/// </remarks>
		protected override void OnMouseLeave()
		{
			if ( !this.monthViewMulti.IsDesignMode )
				monthViewMulti.HideDayToolTip();

			base.OnMouseLeave();
		}

		/// <summary>
		/// Called when an element is asked to adjust the boundaries for displaying text.
		/// </summary>
		/// <param name="displayRect">The default display rectangle. The implemetor can adjust this rect to create an adjustable area for text.</param>
		protected override void AdjustTextDisplayRect( ref Rectangle displayRect )
		{
			AppearanceData aData = new AppearanceData();
			AppearancePropFlags propFlags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
			Size size = monthViewMulti.MonthSizeInfo.TextUIElementAdjustment;

			this.InitAppearance( ref aData, ref propFlags );

			displayRect.Width += size.Width;

			switch ( aData.TextHAlign )
			{
				case HAlign.Left:
					displayRect.X -= size.Width;
					break;
				default:
				case HAlign.Center:
				case HAlign.Right:
					displayRect.X -= size.Width;
					break;
			}

			switch ( aData.TextVAlign )
			{
				case VAlign.Top:
					displayRect.Y -= size.Height;
					break;
				default:
				case VAlign.Middle:
				case VAlign.Bottom:
					displayRect.Y += size.Height;
					break;
			}
		}

		/// <summary>
		/// Called when the element is double clicked or when the adjustable area of the UIElement is double clicked. The adjustable area is the rectangle calculated by AdjustTextDisplayRect or AdjustImageDisplayRect respectively.
		/// </summary>
		/// <param name="isAdjustableArea">True if the double click occurred in an adjustable area (image or text)</param>
		protected override void OnDoubleClick( bool isAdjustableArea )
		{
			// Invoke appointment dialog only if AutoAppointmentDialog is true.
			if ( this.monthViewMulti is UltraMonthViewMulti )
			{
				UltraMonthViewMulti ms = (UltraMonthViewMulti)this.monthViewMulti;

				if ( ms.AutoAppointmentDialog )
				{
					// The appointment spans that weekday's work hours on the clicked date; time
					// parts are copied into the date, so a 9:00 to 17:00 workday on the 5th gives
					// 9:00 to 17:00 on the 5th.
					DayOfWeek dayOfWeek = ms.CalendarInfo.DaysOfWeek[ date.DayOfWeek ];

					if ( null != dayOfWeek )
					{
						DateTime startTime = dayOfWeek.WorkDayStartTime;
						DateTime endTime = dayOfWeek.WorkDayEndTime;
						startTime = new DateTime( date.Year, date.Month, date.Day, startTime.Hour, startTime.Minute, startTime.Second );
						endTime = new DateTime( startTime.Year, startTime.Month, startTime.Day, endTime.Hour, endTime.Minute, endTime.Second );

						ms.CalendarInfo.DisplayAppointmentDialog( startTime, endTime, true );
					}
				}
			}

			base.OnDoubleClick( isAdjustableArea );
		}

		/// <summary>
		/// Indicates if the UIElement wants to receive MouseHover notification.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get 
			{ 
				return true; 
			}
		}

		/// <summary>
		/// Adjust the border sides for day elements that are not persistent in their border display. The
		/// borders may not need to be persisted in among other cases where there exist leading or trailing days
		/// in the Month View, scenarios where place holders are displayed, instances where weeks do not start on the
		/// first day of the week, and many more.
		/// </summary>
		private bool MayDisplaySpecialBorders( )
		{
			UIElementBorderStyle style = this.BorderStyle;
			// Only dotted or dashed borders can overlap visibly, so only these styles count as
			// special.
			return ( style == UIElementBorderStyle.Dotted || style == UIElementBorderStyle.Dashed );
		}


		/// <summary>
		/// Returns a value indicating whether this Day element displays special borders
		/// </summary>
		private bool DisplaysSpecialBorders( )
		{
			if ( !this.MayDisplaySpecialBorders( ) )
				return false;

			AppearanceData appearance = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.BorderColor | AppearancePropFlags.BorderAlpha;
			this.InitAppearance( ref appearance, ref flags );
			// A border that is transparent, or opaque with an alpha level of zero, draws nothing
			// and so is not special.
			if ( appearance.BorderAlpha == Alpha.Transparent ||
				appearance.BorderAlpha == Alpha.Opaque && 0 == appearance.AlphaLevel )
			{
				return false;
			}

			if ( appearance.BorderColor == Color.Transparent )
				return false;

			return true;
		}

		/// <summary>
		/// Returns true if the day element previous to this one displays special borders.
		/// </summary>
		private bool PreviousDayDisplaysSpecialBorders( )
		{
			if ( this.Parent == null )
				return false;

			int index = this.Parent.ChildElements.IndexOf( this );

			if ( index == 0 )
				return false;

			// Only an earlier DayUIElement counts; a placeholder before this day never does.
			DayUIElement previous = this.Parent.ChildElements[index - 1] as DayUIElement;

			return previous != null && previous.DisplaysSpecialBorders( );
		}

		/// <summary>
		/// Returns true if this day is the first one displayed in the month view month and has
		/// visible week numbers displayed in the left.
		/// </summary>
		private bool AdjacentToWeekNumbers( )
		{
			if ( this.Parent == null )
				return false;

			int index = this.Parent.ChildElements.IndexOf( this );

			if ( index != 0 )
				return false;
			
			UltraMonthViewMultiBase multiBase = this.monthViewMulti;
			return multiBase != null && multiBase.WeekNumbersVisible;
		}


		/// <summary>
		/// Positions child elements such as embedded buttons, scroll bars, popup elements, etc.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is called only when the associated <b>Rect</b> property is changed.</p>
		/// </remarks>
		protected override void PositionChildElements( )
		{
			// This runs after the Rect is set; the rect is grown into the space of each missing
			// side so neighbours' borders fill the gap instead of leaving a blank line.
			Border3DSide borderSides = this.CalculateBorderSides( );

			if ( borderSides == Border3DSide.All )
				return;

			Rectangle r = this.rectValue;

			bool shiftLeft = this.DisplaysSpecialBorders( ) && this.PreviousDayDisplaysSpecialBorders( );

			if ( ( borderSides & Border3DSide.Left ) == 0 && !shiftLeft && !this.AdjacentToWeekNumbers( ) )
			{
				// Grows left one pixel over the neighbour's right border, unless a special shared
				// border or the week number column is on that side.
				r.X -= 1;
				r.Width += 1;
			}

			if ( ( borderSides & Border3DSide.Top ) == 0 )
			{
				WeekUIElement wkuiel = this.GetAncestor( typeof( WeekUIElement ) ) as WeekUIElement;
				int week = wkuiel != null ? wkuiel.VisibleWeekNumber : 0;

				// The first row keeps its top edge so it does not move up into the header.
				if ( week != 0 )
				{
					r.Y += 1;
					r.Height -= 1;
				}
			}

			if ( ( borderSides & Border3DSide.Bottom ) == 0 )
				r.Height += 1;

			if ( ( borderSides & Border3DSide.Right ) == 0 )
				r.Width += 1;

			// rectValue is written directly to avoid setting Rect again from inside its own layout
			// pass.
			this.rectValue = r;
		}
	}
}
