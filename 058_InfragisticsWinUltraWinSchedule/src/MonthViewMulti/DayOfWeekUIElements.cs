using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// A <see cref="UIElement"/> containing all the <see cref="DayOfWeekHeaderUIElement"/> instances.
	/// </summary>
	public class DayOfWeekHeaderAreaUIElement : UIElement
	{
		private UltraMonthViewMultiBase monthViewMulti;

		/// <summary>
		/// Initializes a new instance of the <see cref="DayOfWeekHeaderAreaUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent <see cref="UIElement"/> of this instance.</param>
		public DayOfWeekHeaderAreaUIElement( UIElement parent ) : base( parent )
		{
			this.monthViewMulti = (UltraMonthViewMultiBase)this.ControlElement.UltraControl;
		}

		/// <summary>
		/// Positions child elements such as embedded buttons, scroll bars, popup elements, etc.
		/// </summary>
		/// <remarks>
		/// This method is called only when the associated <b>Rect</b> property is changed.
		/// </remarks>
		protected override void PositionChildElements()
		{
			// Old headers are detached and reused below in order; any not reused are dropped.
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			DaysOfWeekCollection daysOfWeek = this.monthViewMulti.CalendarInfo.DaysOfWeek;

			DayOfWeek dayOfWeek = daysOfWeek.GetFirstVisibleDay();
			if ( null == dayOfWeek )
				return;

			DayOfWeek startingDay = dayOfWeek;

			UltraMonthViewMultiBase.MetricInfo info = this.monthViewMulti.MonthSizeInfo;
			Size daySize = info.DaySize;

			Rectangle inner = this.RectInsideBorders;
			// Headers take the area's full height but keep the standard day width, so they line up
			// with the day columns below.
			daySize.Height = inner.Height;

			// Week numbers take one column left of the first day; when they are visible the first
			// header starts one pixel earlier and is one pixel wider, so its border meets the week
			// number column.
			bool drawSpecialWeekRect = info.ShowWeekNumberArea && monthViewMulti.WeekNumbersVisible;

			if ( info.ShowWeekNumberArea )
			{
				Size weekNumSize = info.WeekNumberSize;

				// set the day header start position to the right of the week number area
				if ( drawSpecialWeekRect )
				{
					inner.X += weekNumSize.Width - 1;
				}
				else
				{
					inner.X += weekNumSize.Width;
				}
			}

			int dayCount = 0;
			do
			{
				DayOfWeekHeaderUIElement dayOfWeekHeader = (DayOfWeekHeaderUIElement)DayOfWeekHeaderAreaUIElement.ExtractExistingElement( oldElements, typeof( DayOfWeekHeaderUIElement ), true );
				if ( null == dayOfWeekHeader )
				{
					dayOfWeekHeader = new DayOfWeekHeaderUIElement( this, dayOfWeek );
				}
				else
				{
					dayOfWeekHeader.Reset( dayOfWeek );
				}

				// Advanced before sizing, so a return to startingDay marks the current header as
				// the last one.
				dayOfWeek = daysOfWeek.GetNextVisibleDay( dayOfWeek.DayOfTheWeek );

				// there is special handling for the last day of the week to fit within the display rect
				if ( dayOfWeek == startingDay && info.ShowWeekNumberArea && monthViewMulti.WeekNumbersVisible )
				{
					// With week numbers showing, the last header is clipped to the area so the
					// one-pixel shift never makes it spill past the right edge.
					dayOfWeekHeader.Rect = new Rectangle( inner.Location,
						Rectangle.Intersect( inner, this.RectInsideBorders ).Size );
				}
				else if ( 0 == dayCount && drawSpecialWeekRect )
				{
					dayOfWeekHeader.Rect = new Rectangle( inner.Location.X, inner.Location.Y,
						daySize.Width + 1, daySize.Height );
				}
				else
				{
					dayOfWeekHeader.Rect = new Rectangle( inner.Location, daySize );
				}
				this.ChildElements.Add( dayOfWeekHeader );

				inner.X += daySize.Width;

				if ( 0 == dayCount && drawSpecialWeekRect )
				{
					// Makes up for the extra pixel given to the first header, so later headers
					// stay aligned with their day columns.
					inner.X += 1;
				}

				dayCount++;
			} while ( dayOfWeek != startingDay );
		}

		/// <summary>
		/// Draws the backcolor of the element.
		/// </summary>
		/// <param name="drawParams">A structure containing common drawing parameters</param>
		/// <remarks>
		/// <p class="body">This method is called internally to draw the background of an element. This method must be overridden by classes that need to
		/// draw a background that is different than the standard background.</p>
		/// </remarks>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

	}

	/// <summary>
	/// An element representing a drawn instance of a <see cref="DayOfWeek"/> caption.
	/// </summary>
	public class DayOfWeekHeaderUIElement : TextUIElement
	{
		private DayOfWeek dayOfWeek;
		private UltraMonthViewMultiBase monthViewMulti;

		/// <summary>
		/// Initializes a new instance of the <see cref="DayOfWeekHeaderUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent element of this instance.</param>
		/// <param name="dayOfWeek">The <see cref="DayOfWeek"/> that this instance is bound to.</param>
		public DayOfWeekHeaderUIElement( UIElement parent, DayOfWeek dayOfWeek ) : base( parent, string.Empty )
		{
			this.dayOfWeek = dayOfWeek;
			this.PrimaryContext = dayOfWeek;
			this.monthViewMulti = (UltraMonthViewMultiBase)this.ControlElement.UltraControl;
			this.Text = monthViewMulti.GetDayOfWeekCaption( this.dayOfWeek );
		}

		internal static AppearanceData defaultAppData;

		static DayOfWeekHeaderUIElement()
		{
			// Shared by every header: transparent back, centred text and a window-text border.
			defaultAppData = new AppearanceData();
			defaultAppData.BackColor = Color.Transparent;
			defaultAppData.BorderColor = SystemColors.WindowText;
			defaultAppData.TextHAlign = HAlign.Center;
			defaultAppData.TextVAlign = VAlign.Middle;
		}

		/// <summary>
		/// Resets the element for reuse.
		/// </summary>
		/// <param name="dayOfWeek">The <see cref="DayOfWeek"/> instance to feed this element.</param>
		internal void Reset( DayOfWeek dayOfWeek )
		{
			this.dayOfWeek = dayOfWeek;
			this.PrimaryContext = dayOfWeek;
			this.Text = monthViewMulti.GetDayOfWeekCaption( this.dayOfWeek );
		}

		/// <summary>
		/// Gets the <see cref="DayOfWeek"/> that this element represents.
		/// </summary>
		public DayOfWeek DayOfWeek
		{
			get
			{
				return this.dayOfWeek;
			}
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
				// Headers always draw a solid line under the caption only, whatever the day border
				// style is.
				return UIElementBorderStyle.Solid;
			}
		}

		/// <summary>
		/// Gets or sets the border sides. This governs which sides of the element will have borders drawn.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				return Border3DSide.Bottom;
			}
		}

		/// <summary>
		/// Initializes the appearance associated with this element for drawing.
		/// </summary>
		/// <param name="appearance">The appearance structure to populate.</param>
		/// <param name="requestedProps">The properties that have been requested for resolution.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Disabled weekdays draw as disabled.
			this.Enabled = this.dayOfWeek.Enabled;

			monthViewMulti.ResolveDayOfWeekHeaderAppearance( this.dayOfWeek.DayOfTheWeek, ref appearance, ref requestedProps, false );
		}

		/// <summary>
		/// Draws the backcolor of the element.
		/// </summary>
		/// <param name="drawParams">A structure containing common drawing parameters.</param>
		/// <remarks>
		/// <p class="body">This method is called internally to draw the background of an element. This method must be overridden by classes that need to
		/// draw a background that is different than the standard background.</p>
		/// </remarks>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			drawParams.DrawBackColor( this.RectInsideBorders );
		}

		/// <summary>
		/// Gets the object represented by the UI element for selection purposes. Returns
		/// null if the element doesn't represent any object that can be selected.
		/// </summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
				// With month selection allowed, clicking a header selects the whole month;
				// otherwise the parent decides.
				if ( this.monthViewMulti.AllowMonthSelection )
				{
					return ( (MonthUIElement)this.GetAncestor( typeof( MonthUIElement ) ) ).VisibleMonth.Month;
				}
				else if ( null != this.Parent )
					return this.Parent.SelectableItem;
				else
					return null;
			}
		}

		/// <summary>
		/// Called when an element is asked to adjust the boundaries for displaying text
		/// </summary>
		/// <param name="displayRect">The default display rectangle. The implemetor can adjust this rect to create an adjustable area for text.</param>
		protected override void AdjustTextDisplayRect( ref Rectangle displayRect )
		{
			AppearanceData aData = new AppearanceData();
			AppearancePropFlags propFlags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
			Size size = monthViewMulti.MonthSizeInfo.TextUIElementAdjustment;

			this.InitAppearance( ref aData, ref propFlags );

			// Both branches shift X the same way, so the text rectangle is widened and moved left
			// by the adjustment width whatever the alignment. Only top-aligned text moves up; all
			// other vertical alignments move down.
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
		/// Draws the foreground of the element.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is called internally to draw the foreground of an element.</p>
		/// </remarks>
		/// <param name="drawParams">A structure containing common drawing parameters.</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// The font override is applied to the draw appearance just before the text is drawn.
			if ( this.monthViewMulti.OverrideFontSettings )
			{
				this.monthViewMulti.InitializeFontOverride( ref drawParams.AppearanceData );
			}
			base.DrawForeground( ref drawParams );
		}

	}
}
