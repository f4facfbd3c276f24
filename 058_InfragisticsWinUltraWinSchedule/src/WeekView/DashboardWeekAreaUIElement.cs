#region Using directives

using System;
using System.Drawing;

#endregion Using directives

namespace Infragistics.Win.UltraWinSchedule.WeekView
{
    #region DashboardWeekAreaUIElement Class

    /// <summary>
    ///  Displays the portion where the week is displayed in the dashboard view.
    /// </summary>
    public class DashboardWeekAreaUIElement : UIElement
    {
        #region Private Members

        // pointer to the week object that we're displaying
        private Week week;

        /// <summary>
        /// Grid size and the compressed weekend day are cached by AddDayUIElements; -1 means no
        /// layout has been computed since construction or the last ReInitializeElement.
        /// </summary>
        private int numRows = -1;
        private int numCols = -1;
        /// <summary>
        /// Holds 0 (Sunday) when Saturday and Sunday share a split cell, or the day of week
        /// following the half-height day in the last cell; -1 when no cell is split.
        /// </summary>
        private short compressedDayOfWeek = -1;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Constructor for DashboardWeekAreaUIElement class
        /// </summary>
        /// <param name="parent">The parent of this UIElement.</param>
        /// <param name="week">The week object that this UIElement will represent.</param>
        public DashboardWeekAreaUIElement(UIElement parent, Week week) : base(parent)
        {
            this.week = week;
        }

        #endregion Constructor

        #region Overrides

        /// <summary>
        /// Initializes the UIElement's appearance.
        /// </summary>
        /// <param name="appearance">Copy of the element's resolved AppearanceData.</param>
        /// <param name="requestedProps">Flags indicating which properties are require resolution.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            DashboardUltraWeekView view = (DashboardUltraWeekView)this.Control;
            view.ResolveWeekAppearance( this.Week, ref appearance, ref requestedProps );
        }

        /// <summary>
        /// PositionChildElements - called by UIElement.PositionChildElements()
        /// </summary>
        protected override void PositionChildElements()
        {
            // The previous children are kept so AddDayUIElements can pull reusable day elements
            // out of them.
            UIElementsCollection oldElements = base.childElementsCollection;

            // Set the childElementsCollection to null to disassociate it from
            // the childElements array.
            //

            if ( null != base.childElementsCollection )
            {
                // Clearing the collection makes ChildElements start empty, so only the days laid
                // out in this pass remain as children.
                base.childElementsCollection = null;
            }

            this.AddDayUIElements( oldElements );

            // resize the more indicator if need be 
            // or display it if it is not being displayed
            foreach (UIElement ele in this.ChildElements)
            {
                if (ele is DashboardDayUIElement)
                {
                    DashboardDayUIElement dayUIEle = ele as DashboardDayUIElement;
                    if (dayUIEle.MoreActivityIndicatorVisible)
                    {
                        dayUIEle.AddMoreActivityUIElement();
                    }
                }
            }
        }

        private void AddDayUIElements (UIElementsCollection oldElements)
        {
            Rectangle rect;
            DashboardUltraWeekView view = (DashboardUltraWeekView)this.Control;
            int numberOfVisibleDays = view.GetNumberOfVisibleDays();

            if (numberOfVisibleDays == 0)
                return;

            // Only 5 and 7 visible days leave one spare half-cell in their grid (2x2 holds 4, 3x2
            // holds 6), so exactly those layouts split a cell to fit the extra day.
            bool isSuggestedLayout = numberOfVisibleDays == 5 || numberOfVisibleDays == 7;
            int cellWidth = 0;
            int cellHeight = 0;
            int height = 0;
            int width = 0;
            int top = 0;
            int left = 0;

            bool needToIncrementCol = false;
            bool needToIncrementRow = false;

            DaySizeAndPositionInfo positionInfo = DaySizeAndPositionInfo.Normal;

            // Calculate the number of rows and columns
            switch (numberOfVisibleDays)
            {
                // Each case sets numRows and numCols; any count above 7 leaves them at -1 and the
                // cell size division below would fail, so visible days must stay within 1 to 7.
                case 1:
                    this.numRows = 1;
                    this.numCols = 1;
                    isSuggestedLayout = false;
                    break;
                case 2:
                    this.numRows = 2;
                    this.numCols = 1;
                    isSuggestedLayout = false;
                    break;
                case 3:
                    this.numRows = 3;
                    this.numCols = 1;
                    isSuggestedLayout = false;
                    break;
                case 4:
                    this.numRows = 2;
                    this.numCols = 2;
                    isSuggestedLayout = false;
                    break;
                case 5:
                    this.numRows = 2;
                    this.numCols = 2;
                    isSuggestedLayout = true;
                    break;
                case 6:
                    this.numRows = 3;
                    this.numCols = 2;
                    isSuggestedLayout = false;
                    break;
                case 7:
                    this.numRows = 3;
                    this.numCols = 2;
                    isSuggestedLayout = true;
                    break;
            }

            // find the cell width and height
            cellWidth = this.RectInsideBorders.Width / this.numCols;
            cellHeight = this.RectInsideBorders.Height / this.numRows;

            DateTime date = view.GetFirstVisibleDayAsDateTime();

            // Each day will only occupy a fraction of the calendar. 
            for (int row = 0; row < this.numRows; row++)
            {
                for (int col = 0; col < this.numCols; col++)
                {
                    // Position calculations
                    left = this.RectInsideBorders.Left + (col * cellWidth);
                    top = this.RectInsideBorders.Top + (row * cellHeight);

                    // The last column takes the leftover width instead of cellWidth so the grid
                    // fills RectInsideBorders exactly.
                    if (col == this.numCols - 1)
                    {
                        width = this.RectInsideBorders.Width - ((this.numCols - 1) * cellWidth);
                    }
                    else
                    {
                        width = cellWidth;
                    }
                    
                    if (row == this.numRows - 1)
                    {
                        height = this.RectInsideBorders.Height - ((this.numRows - 1) * cellHeight);
                    }
                    else
                    {
                        height = cellHeight;
                    }

                    needToIncrementCol = false;
                    rect = new Rectangle( left, top, width, height );
                    positionInfo = DaySizeAndPositionInfo.Normal;

                    // With both weekend days visible, Saturday takes the top half of its cell and
                    // Sunday the bottom half of the same cell, so a 7-day week fits in 6 cells.
                    if ( this.BothWeekendDaysVisible() && isSuggestedLayout )
                    {
                        if (date.DayOfWeek == System.DayOfWeek.Saturday)
                        {
                            rect = new Rectangle( left, top, width, height / 2 );
                            positionInfo = DaySizeAndPositionInfo.TopHalfOfRow;
                            // Keeps col from advancing so Sunday is placed in the same cell as
                            // Saturday.
                            needToIncrementCol = true;
                        }
                        if ( date.DayOfWeek == System.DayOfWeek.Sunday )
                        {
                            top += ( height / 2 );
                            rect = new Rectangle( left, top, width, height / 2 );
                            positionInfo = DaySizeAndPositionInfo.BottomHalfOfRow;
                            needToIncrementCol = false;
                            this.compressedDayOfWeek = 0;
                        }
                    }
                    // Bug Fix: This was necessary because there were 7 visible rows but NOT containg correct rows and cols(eg. 5)                    
                    else if ( isSuggestedLayout && row == this.numRows - 1 && col == this.numCols - 1 )
                    {
                        // needToIncrementRow persists across iterations and marks that the top
                        // half of the last cell has already been used.
                        if ( !needToIncrementRow )
                        {
                            rect = new Rectangle(left, top, width, height / 2);
                            positionInfo = DaySizeAndPositionInfo.TopHalfOfRow;
                            needToIncrementRow = true;
                        }
                        else if ( needToIncrementRow )
                        {
                            top += height / 2;
                            rect = new Rectangle( left, top, width, height / 2 );
                            positionInfo = DaySizeAndPositionInfo.BottomHalfOfRow;
                            needToIncrementRow = false;
                            needToIncrementCol = false;
                        }
                    }

                    // The date is created before advancing, so each cell receives the day that was
                    // current when its rectangle was computed.
                    this.CreateDayUIElement( oldElements, date, rect, row, col, positionInfo );
                    // Increment the date to the next visible day in this week.
                    date = view.GetNextVisibleDay( date );

                    // RFE: If number of visible days is odd number and the day is the weekend day
                    // col will be incremented twice. So decrement the col by 1. 
                    if ( needToIncrementCol || needToIncrementRow )
                    {
                        col--;
                    }

                    // Records the day that will occupy the bottom half of the split last cell,
                    // read back through GetCompressedDayOfWeek.
                    if ( needToIncrementRow )
                    {
                        this.compressedDayOfWeek = (short)date.DayOfWeek;
                    }
                }
            }
        }

        /// <summary>
        /// Reuses a DashboardDayUIElement from the previous layout when one is available, so
        /// repeated positioning does not allocate a new element per day.
        /// </summary>
        private void CreateDayUIElement (UIElementsCollection oldElements, DateTime date, Rectangle rect, int row, int col, DaySizeAndPositionInfo position)
        {
            // Try to extract an existing DayUIElement.
            // 
            DashboardDayUIElement dayElement = (DashboardDayUIElement)UIElement.ExtractExistingElement( oldElements, typeof( DashboardDayUIElement ), true );

            // Create or reinitialize a DayUIElement
            // 
            if ( null == dayElement )
            {
                dayElement = new DashboardDayUIElement( this, date, row, col,position );
            }
            else
            {
                dayElement.ReInitializeElement( date,row,col,position );
            }

            // Set element rect.
            // 
            dayElement.Rect = rect;

            // Finally add the DayUIElement into the childElements array.
            // 
            this.ChildElements.Add( dayElement );
        }

        private bool BothWeekendDaysVisible()
        {
            DashboardUltraWeekView view = (DashboardUltraWeekView)this.Control;

        
            if ( view.CalendarInfo.DaysOfWeek[ DayOfWeekEnum.Saturday ].Visible 
                && view.CalendarInfo.DaysOfWeek[ DayOfWeekEnum.Sunday ].Visible )
            {
                return true;
            }
            

            return false;
        }

        #endregion Overrides

        #region Public Properties

        /// <summary>
        /// Gets the Week object that this UIElement represents
        /// </summary>
        public Week Week
        {
            get { return week; }
        }

        #endregion Public Properties

        #region Private/Internal Methods

        /// <summary>
        /// Reinitialize the DashboardWeekAreaUIElement
        /// </summary>
        internal void ReInitializeElement( Week week, Rectangle rect )
        {
            // Resetting the cached grid values marks the layout as stale until
            // PositionChildElements runs again for the new week.
            this.week = week;
            this.Rect = rect;
            numCols = -1;
            numRows = -1;
            compressedDayOfWeek = -1;
        }

        // <summary>
        // Resolves the border styles of the top right corner cell day
        // </summary>
        internal bool CanMergeAdjacentBorders()
        {
            DashboardUltraWeekView dashboard = (DashboardUltraWeekView)this.Control;
        
            UIElementBorderStyle resolvedDayUnaltered = dashboard.GetResolvedBorderStyleDay( );

            // Only these line styles can share a single line between neighbouring cells; other
            // styles keep separate borders.
            if ( resolvedDayUnaltered == UIElementBorderStyle.Dashed
                || resolvedDayUnaltered == UIElementBorderStyle.Dotted
                || resolvedDayUnaltered == UIElementBorderStyle.Solid )
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// This method returns the number of rows that make up the group of day ui elements
        /// </summary>
        /// <returns></returns>
        internal int GetNumberOfRows()
        {
            return this.numRows;
        }

        /// <summary>
        /// This method returns the number of columns that make up the group of day ui elements
        /// </summary>
        /// <returns></returns>
        internal int GetNumberOfColumns()
        {
            return this.numCols;
        }

        /// <summary>
        /// This returns the day of the week that has been compressed by half a cell
        /// </summary>
        /// <returns></returns>
        internal short GetCompressedDayOfWeek()
        {
            return this.compressedDayOfWeek;
        }        

        #endregion Private/Internal Methods
    }

    #endregion DashboardWeekAreaUIElement Class
}
