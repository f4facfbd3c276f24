using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
    /// <summary>
	/// Provides a UI element for displaying a <see cref="Week"/>.
	/// </summary>
	public class WeekUIElement : UIElement
	{
        
        private Week week                                   = null;

        private int visibleWeekNumber                       = 0;

        private UltraMonthViewMultiBase monthViewMulti      = null;

		/// <summary>
		/// Shared by all instances and initialized once by the static constructor.
		/// </summary>
		static internal AppearanceData defaultAppData;

		static WeekUIElement()
		{
			// initializes the default appearance
			WeekUIElement.defaultAppData = new AppearanceData();
			WeekUIElement.defaultAppData.BackColor = Color.Transparent;
			WeekUIElement.defaultAppData.ForeColor = SystemColors.WindowText;
			WeekUIElement.defaultAppData.BorderColor = SystemColors.WindowText;
		}

        #region WeekUIElement

        /// <summary>
		/// Initializes a new <see cref="WeekUIElement"/>
		/// </summary>
		/// <param name="parent">Parent of this UI element.</param>
		/// <param name="week">The week associated with this UI element.</param>
		/// <param name="visibleWeekNumber">The week number within the monthviewmulti to avoid traveling up the hierarchy</param>
		public WeekUIElement( UIElement parent, Week week, int visibleWeekNumber )
            : base( parent )
        {
            this.week = week;
            this.visibleWeekNumber = visibleWeekNumber;
			this.monthViewMulti = (UltraMonthViewMultiBase)this.ControlElement.UltraControl;

			// set the primary context of this element to the week
			this.PrimaryContext = week;
        } 
        #endregion //WeekUIElement

        #region Properties

        #region Public

        #region VisibleWeekNumber	
        /// <summary>
		/// Returns the VisibleWeekNumber for this WeekUIElement. (Read Only)
		/// </summary>
		public int VisibleWeekNumber
		{
			get { return this.visibleWeekNumber; }
		}
		#endregion //VisibleWeekNumber			

        #region Internal Methods
        #region Reset
        internal void Reset(Week week, int visibleWeekNumber)
		{
            this.week = week;
            this.visibleWeekNumber = visibleWeekNumber;
			// Reset must update the primary context as well. Otherwise context lookups would still
			// return the previous week.
			this.PrimaryContext = week;
		}
        #endregion //Reset
        #endregion //Internal Methods

		#region Week
        /// <summary>
		/// Returns the <see cref="Week"/> associated with this <see cref="WeekUIElement"/>
		/// </summary>
		public Week Week
		{
            get
            {
                return this.week;
            }
        }
		#endregion //Week	

        #endregion //Public

        #region Private

        #endregion //Private

        #region Overridden
        #endregion //Overridden
        #endregion //Properties

        #region Methods

        #region Public

        #endregion //Public

        #region Private

        #endregion //Private

        #region Overridden

        #region PositionChildElements
        /// <summary>
        /// Positions the child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            UIElementsCollection oldElems = this.ChildElements;
            // The old children are captured and the collection is cleared so the number and day
            // elements can be reused below.
            this.childElementsCollection = null;

            Rectangle rect = this.RectInsideBorders;

            UltraMonthViewMultiBase.MetricInfo sizeInfo = this.monthViewMulti.MonthSizeInfo;

            // The week number strip takes a fixed width from the left edge. The day area gets
            // whatever width remains.
            if (sizeInfo.ShowWeekNumberArea)
            {
                Size weekNumberSize = sizeInfo.WeekNumberSize;
                Size weekAreaSize   = sizeInfo.WeekAreaSize;

                
				WeekNumberUIElement weekNumber = (WeekNumberUIElement)UIElement.ExtractExistingElement(oldElems, typeof(WeekNumberUIElement), true);

				if (null == weekNumber)
					weekNumber = new WeekNumberUIElement(this, this.week.WeekNumber);
				else
					weekNumber.Reset(this.week.WeekNumber);

				// The strip spans the full row height, which includes any one-pixel adjustment
				// made by WeekAreaUIElement.
				weekNumber.Rect = new Rectangle(rect.X, rect.Y, weekNumberSize.Width, rect.Height);

				rect.X      += weekNumberSize.Width;
                rect.Width  -= weekNumberSize.Width;

                this.ChildElements.Add(weekNumber);
            }

			DayAreaUIElement dayArea = (DayAreaUIElement)UIElement.ExtractExistingElement(oldElems, typeof(DayAreaUIElement), true);

			// The day area receives the row's position within the month, not the calendar week
			// number.
			if (null == dayArea)
				dayArea = new DayAreaUIElement(this, this.VisibleWeekNumber);
			else
				dayArea.Reset( this.VisibleWeekNumber );

            this.ChildElements.Add(dayArea);

            dayArea.Rect = rect;
        }
        #endregion //PositionChildElements

		#region SelectableItem
		/// <summary>
		/// Returns the object that is selected when this element is clicked. (read only).
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the object that wil be selected when this element is clicked. Returns null otherwise.</p>
		/// </remarks>
		/// <seealso cref="UltraMonthViewMultiBase.SelectedWeeks"/>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
                // Same fallback as WeekNumberUIElement. If week selection is off, the parent's
                // selectable item is used.
                if (this.monthViewMulti.AllowWeekSelection)
					return this.Week;
                else if (this.Parent != null)
					return this.Parent.SelectableItem;
				
				return null;
			}
		}
		#endregion //SelectableItem

		#region InitAppearance
		/// <summary>
		/// Initializes the appearance used by the UIElement
		/// </summary>
		/// <param name="appearance">The appearance to be modified with the UIElement's properties.</param>
		/// <param name="requestedPropFlags">The requested props that still need to be resolved.</param>
		/// <remarks>
		/// <p class="body">The UIElement is responsible for getting the values for the properties that the control
		/// does not provide. This method is intended to be overridden so that the UIElement can initialize
		/// appearance based upon its specific type.
		/// </p>
		/// </remarks>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{

            this.monthViewMulti.ResolveWeekAppearance( this.Week, ref appearance, ref requestedPropFlags );
            
		}
		#endregion //InitAppearance

        #endregion //Overridden

        #endregion //Methods
    }
}
