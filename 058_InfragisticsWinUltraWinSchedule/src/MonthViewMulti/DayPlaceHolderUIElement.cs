using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// UIElement concrete class that represents day placeholders as part of the <see cref="UltraMonthViewMulti"/> control.
	/// </summary>
	public class DayPlaceHolderUIElement : UIElement
	{
		/// <summary>
		/// A blank cell filling a grid column that holds no date in this month's row.
		/// </summary>
		private UltraMonthViewMultiBase monthViewMulti;
		/// <summary>
		/// Column index within the row; only index 0 can get a left border.
		/// </summary>
		private int position;
		private int visibleWeek;

		/// <summary>
		/// Initializes a new instance of the <see cref="DayPlaceHolderUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent UIElement.</param>
		/// <param name="position">The index position of the day placeholder among the other visible days.</param>
		/// <param name="visibleWeek">The visible row number.</param>
		public DayPlaceHolderUIElement( UIElement parent, int position, int visibleWeek ) : base( parent )
		{
			this.monthViewMulti = (UltraMonthViewMultiBase)this.ControlElement.UltraControl;
			this.position = position;
			this.visibleWeek = visibleWeek;
		}

		/// <summary>
		/// Resets the object for reuse.
		/// </summary>
		/// <param name="position">The index position of the day placeholder among the other visible days.</param>
		/// <param name="visibleWeek">The visible row number.</param>
		internal void Reset( int position, int visibleWeek )
		{
			this.position = position;
			this.visibleWeek = visibleWeek;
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
				return CalculateBorderSides();
			}
		}

		/// <summary>
		/// Calculates the border sides for the element.
		/// </summary>
		/// <returns>The <see cref="Border3DSide"/> to return.</returns>
		private Border3DSide CalculateBorderSides()
		{
			// With full borders each cell draws all four sides; with partial borders each draws
			// right and bottom, plus top or left only at the grid's outer edge, so shared edges
			// are not drawn twice.
			if ( !monthViewMulti.MonthSizeInfo.IsPartialDayBorder )
				return Border3DSide.All;

			Border3DSide retVal = Border3DSide.Right;
			
			VisibleMonth visibleMonth = this.VisibleMonth;
			// The top border goes on the first row only when no weekday header line sits above it.
			if ( this.visibleWeek == 0 && !visibleMonth.HasDayOfWeekHeader )
			{
				retVal |= Border3DSide.Top;
			}

			if ( !monthViewMulti.WeekNumbersVisible && this.position == 0 )
			{
				retVal |= Border3DSide.Left;
			}

			return retVal | Border3DSide.Bottom;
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
	}
}
