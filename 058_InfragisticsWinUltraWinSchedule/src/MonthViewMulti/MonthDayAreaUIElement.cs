using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;

using Resources = Infragistics.Win.UltraWinSchedule.Resources;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// UIElement representing the area of a Month element that contains the Days and the Week Numbers. 
	/// The Month Header element is handled separately.
	/// </summary>
	public class MonthDayAreaUIElement : UIElement
	{
		#region Private Vars

		private UltraMonthViewMultiBase monthViewMulti;
		/// <summary>
		/// Shared by all instances; the back color is transparent.
		/// </summary>
		internal static AppearanceData defaultAppData;

		#endregion Private Vars

		#region Constructors

		static MonthDayAreaUIElement()
		{
			defaultAppData = new AppearanceData();
			defaultAppData.BackColor = Color.Transparent;
		}

		/// <summary>
		/// Constructs a new MonthDayAreaUIElement.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public MonthDayAreaUIElement( UIElement parent ) 
			: base ( parent )
		{
			monthViewMulti = (UltraMonthViewMultiBase) this.ControlElement.UltraControl;
		}
		#endregion Constructor	

		#region VisibleMonth

		private VisibleMonth VisibleMonth
		{
			get
			{
				return this.GetContext( typeof( VisibleMonth ), true ) as VisibleMonth;
			}
		}
		#endregion VisibleMonth

		#region Base Class Overridden methods & properties

		#region PositionChildElements

		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Prepare for RemoveExtraneousOldElements
			UIElementsCollection oldElementsCollection = this.ChildElements;
			childElementsCollection = null;

			VisibleMonth visibleMonth = this.VisibleMonth; 
			UltraMonthViewMultiBase control = (UltraMonthViewMultiBase) this.ControlElement.UltraControl;
			Rectangle childArea = this.RectInsideBorders;
			UltraMonthViewMultiBase.MetricInfo metrics = this.monthViewMulti.MonthSizeInfo;

			// Leave room for the WeekArea on the right side.
			int extraMonthWidthFromDayArea =  (metrics.SingleMonthWithoutHeader.Width
				- metrics.WeekAreaSize.Width)/2;
			// When week numbers are shown and the gap is smaller than the right padding, the gap
			// is reduced by half that padding.
			if ( metrics.ShowWeekNumberArea && extraMonthWidthFromDayArea < metrics.DayAreaExtraPaddingOnRight )
                extraMonthWidthFromDayArea -= metrics.DayAreaExtraPaddingOnRight/2;
            if ( extraMonthWidthFromDayArea > 0 )
                childArea.Offset( extraMonthWidthFromDayArea, 0 );

            bool showColumnHeadings = visibleMonth.HasDayOfWeekHeader;
			Size size = metrics.WeekAreaSize;

			
			if ( showColumnHeadings )
			{
				DayOfWeekHeaderAreaUIElement columnHeadingsBox;
				columnHeadingsBox = (DayOfWeekHeaderAreaUIElement)UIElement.ExtractExistingElement( oldElementsCollection, 
						typeof(DayOfWeekHeaderAreaUIElement), true );
				if ( null == columnHeadingsBox )
					columnHeadingsBox = new DayOfWeekHeaderAreaUIElement( this );

                // Increment our height by one if partial day borders are shown
                // since we can't show a full border.
                if ( metrics.IsPartialDayBorder )
                    size.Height += 1;        

				columnHeadingsBox.Rect = new Rectangle( childArea.Location, size );

				childArea.Y += size.Height;
				this.ChildElements.Add( columnHeadingsBox );
			}


			WeekAreaUIElement weekNumberArea;
            weekNumberArea = (WeekAreaUIElement)UIElement.ExtractExistingElement( oldElementsCollection,
                typeof( WeekAreaUIElement ), true );
            if ( null == weekNumberArea )
                weekNumberArea = new WeekAreaUIElement( this );

			// The week area takes whatever room is left after the weekday header, or the whole
			// area when there is no header.
			weekNumberArea.Rect = childArea;

			this.ChildElements.Add( weekNumberArea );			
		} 
		#endregion PositionChildElements

        #region InitAppearance [was ResolveAppearance()]

		/// <summary>
		/// Resolves the background appearance for the Day element.
		/// </summary>
		/// <param name="appearance">Resolved appearance.</param>
		/// <param name="requestedProps">Flags specifying which appearance properties to resolve.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			monthViewMulti.ResolveMonthAppearance(this.VisibleMonth, ref appearance, ref requestedProps);
		}
		#endregion InitAppearance [was ResolveAppearance()]

        #endregion Base Class Overridden methods & properties
	}
}
