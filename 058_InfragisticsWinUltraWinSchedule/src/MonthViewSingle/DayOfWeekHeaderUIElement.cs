using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// UIElement for each of the days of the week displayed at the top of the 
	/// <see cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle"/> when <see cref="UltraMonthViewSingle.DayOfWeekHeaderVisible"/>
	/// is true.
	/// </summary>
	public class DayOfWeekHeaderUIElement : Infragistics.Win.UIElement
	{
		#region Private Members

		private DayOfWeek	dayOfWeek;

		/// <summary>
		/// Stays -1 when the parent-only constructor is used, so GetBorderSides never treats such a
		/// header as the leftmost one.
		/// </summary>
		private int			visiblePosition = -1;		//For accessing top left, when multiple days, row is leftmost element

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent"></param>
		public DayOfWeekHeaderUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent element</param>
		/// <param name="dayOfWeek">Day of week represented by this element</param>
		/// <param name="visiblePosition">Visible position of the header</param>
		public DayOfWeekHeaderUIElement( UIElement parent, ref DayOfWeek dayOfWeek, int visiblePosition ) : base( parent ) 
		{
			//Don't add to element context.  Add or Remove handlers add/remove context when this is on mouse
			//over element or no longer on mouse over element.

			this.dayOfWeek = dayOfWeek;
			this.visiblePosition = visiblePosition;
			// A disabled day of week disables its header element, which then draws and responds as
			// disabled.
			if( !this.dayOfWeek.Enabled )
			{
				this.Enabled = false;
			}
		}

		#endregion Constructor

		#region Properties

		#region Public Properties

		#region Public VisiblePosition

		/// <summary>
		/// The visible Position of the Day of Week Header
		/// </summary>
		public int VisiblePosition
		{
			get{ return this.visiblePosition; }
		}

		#endregion Public VisiblePosition

		#region Public DayOfWeek
		
		/// <summary>
		/// The day of week represented by this element
		/// </summary>
		public DayOfWeek DayOfWeek
		{
			get{ return this.dayOfWeek; }
		}

		#endregion Public DayOfWeek		
	
		#endregion Public Properties

		#region Infragistics Internal Properties

		#region Border Properties

		/// <summary>
		/// Get which of the sides of the border element should be drawn
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				// With no border style there is nothing to draw, so no sides are reported whatever
				// the merge rules say.
				if ( BorderStyle == UIElementBorderStyle.None )
					return 0;
				return this.GetBorderSides();
			}
		}

		/// <summary>
		/// Returns the border style of this element
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
				return monthView.GetResolvedBorderStyleDayOfWeekHeader();
			}
		}

		#endregion Border Properties

		#region ClipChildren

		/// <summary>
		/// DayOfWeekHeaders are aways clipped
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}
		#endregion ClipChildren
	
		#endregion Infragistics Internal Properties

		#endregion Properties

		#region Overriden Methods
		
		/// <summary>
		/// Called when this element is clicked.
		/// </summary>
		protected override void OnClick()
		{
			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
			DayOfWeekHeaderClickedEventArgs e = new DayOfWeekHeaderClickedEventArgs( monthView, this.DayOfWeek );			
			
			monthView.OnDayOfWeekHeaderClicked( e );
		}

		#region PositionChildElements
		/// <summary>
		/// positions any descendants of this element
		/// </summary>
		protected override void PositionChildElements()
		{
			// Children are rebuilt from scratch on every layout pass, so the image and text
			// elements are never duplicated.
			if( null != this.childElementsCollection )
				this.childElementsCollection.Clear();
			
			UltraMonthViewSingle siblingControl = (UltraMonthViewSingle)this.Control;
			
			// Use ref variable instead of copy of value type to allow
			// for caching an image if it is to be created from a resource
			// stream.
			// 
			
			//Need to resolve appearance here
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags		= 0;
			flags = AppearancePropFlags.AllRenderFlags;
			// The day of week is passed by ref so the resolve call can cache an image it creates
			// from a resource stream.
			siblingControl.ResolveDayOfWeekHeaderAppearance( ref this.dayOfWeek, ref appearance, ref flags);			

			if ( appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) )
			{
				ImageUIElement imageUI = null;

				System.Drawing.Image appearanceImage = appearance.Image as System.Drawing.Image;

				if ( null != appearanceImage )
				{
					imageUI = new ImageUIElement(this,appearanceImage );
							
					this.ChildElements.Add( imageUI );

					siblingControl.AlignImageUIElement( imageUI, 
						siblingControl.ConvertHAlignVAlignToContentAlignment( appearance.ImageHAlign, appearance.ImageVAlign ) );				
				}
			}
			
			TextUIElement text = new TextUIElement( this, this.GetDisplayString() );
			this.ChildElements.Add( text );

			System.Drawing.Font font = this.Control.Font;				
			System.Drawing.Font appearanceFont = null;

			// Call HasFontData property instead to avoid
			// creating a font object off the fontdata object
			//
			if ( appearance.HasFontData )
			{
				// create a copy of the appearance's font
				appearanceFont = appearance.CreateFont( font );
				if ( null != appearanceFont )
					font = appearanceFont;
			}
			siblingControl.AlignTextUIElement( text, font , 
				siblingControl.ConvertHAlignVAlignToContentAlignment( appearance.TextHAlign, appearance.TextVAlign ) );
			
			// The appearance font is only a temporary copy used for alignment, so it is disposed
			// once the text has been aligned.
			if( null != appearanceFont )
				appearanceFont.Dispose();
		}

		#endregion PositionChildElements

		#region InitAppearance
		/// <summary>
		/// initializes the desired appearance
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>		
		protected override void InitAppearance( 
			ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			UltraMonthViewSingle siblingControl = (UltraMonthViewSingle)this.Control;
			siblingControl.ResolveDayOfWeekHeaderAppearance( ref this.dayOfWeek, ref appearance, ref requestedProps );			
		}
		#endregion


		#endregion Overriden Methods
		#region Private Methods

		#region GetDisplayString
		private string GetDisplayString()
		{
			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
			//If is weekend style short and saturday return link text
			if( 
				( WeekendDisplayStyleEnum.Compressed == monthView.InternalGetWeekendDisplayStyle() ) &&
				( DayOfWeekEnum.Saturday == this.dayOfWeek.DayOfTheWeek )
				)
			{
				// With weekends compressed, Saturday's header stands for both weekend days and
				// shows a combined label such as "Sat/Sun".
				return this.GetCompressedDisplayString();
			}
			//If daydisplaystyle is none
			//See if all days of weeks full display fits
			//If so return full display for weekday, if not see if short all fit
			//if so return short display, otherwise return first letter of display
			else if ( DayDisplayStyleEnum.Auto == monthView.DayOfWeekHeaderDisplayStyle )
			{
				//Let's see what's the widest of the "filler" days and get amount we could have used
				//for that day and still have seven fit in our control last we want to retain enough
				//space to display "width" or fewer.
				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags flags		= 0;
				flags = AppearancePropFlags.FontData;
				monthView.ResolveDayOfWeekHeaderAppearance( ref this.dayOfWeek, ref appearance, ref flags);
				System.Drawing.Font font = this.Control.Font;				
				System.Drawing.Font appearanceFont = null;

				// Call HasFontData property instead to avoid
				// creating a font object off the fontdata object
				//
				if ( appearance.HasFontData )
				{
					// create a copy of the appearance's font
					appearanceFont = appearance.CreateFont( font );
					if ( null != appearanceFont )
						font = appearanceFont;
				}
				// The width each header could use is the parent's inner width minus the pre-week
				// area, split evenly; e.g. (700 - 20) / 7 = 97 pixels.
				int paddedWidthPerDayOfWeek = ( this.Parent.RectInsideBorders.Width - monthView.GetPreWeekAreaWidth() )/monthView.GetNumberOfVisibleHeaders();
				// Full names are used only if the widest visible full name fits, so every header
				// switches form together rather than day by day.
				if( paddedWidthPerDayOfWeek > this.GetWidthOfWidestDayOfWeek( font, false ) )
				{
					if( null != appearanceFont )
						appearanceFont.Dispose();
					return this.DayOfWeek.LongDescriptionResolved;
				}
				else if( paddedWidthPerDayOfWeek > this.GetWidthOfWidestDayOfWeek( font, true ))
				{
					if( null != appearanceFont )
						appearanceFont.Dispose();
					return this.DayOfWeek.ShortDescriptionResolved;			
				}
				else
				{
					if( null != appearanceFont )
						appearanceFont.Dispose();
					// Last resort: the first letter of the long name; this assumes the long
					// description is not empty.
					return dayOfWeek.LongDescriptionResolved.Substring( 0,1 );
				}
			}								
			else if ( DayDisplayStyleEnum.Full == monthView.DayOfWeekHeaderDisplayStyle )
			{
				return this.DayOfWeek.LongDescriptionResolved;
			}
			else if ( DayDisplayStyleEnum.Medium == monthView.DayOfWeekHeaderDisplayStyle )
			{
				return this.DayOfWeek.ShortDescriptionResolved;
			}
			else if ( DayDisplayStyleEnum.Short == monthView.DayOfWeekHeaderDisplayStyle )
			{
				// Short style takes the first character of the medium (short) description, not of
				// the long one.
				return this.DayOfWeek.ShortDescriptionResolved.Substring(0,1);
			}
			// Reached only when the display style matches none of the handled values.
			return "";		
 
		}

		#endregion GetDisplayString

		#region GetCompressedDisplayString

		private string GetCompressedDisplayString()
		{
			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
			// Repeats the caller's check, so any other day or weekend setting yields an empty
			// string.
			if( ( WeekendDisplayStyleEnum.Compressed == monthView.InternalGetWeekendDisplayStyle() ) && 
				( DayOfWeekEnum.Saturday == this.dayOfWeek.DayOfTheWeek )
				)
			{
				string displayString = monthView.CalendarInfo.DaysOfWeek[DayOfWeekEnum.Saturday].ShortDescriptionResolved;
				displayString += "/";
				displayString += monthView.CalendarInfo.DaysOfWeek[DayOfWeekEnum.Sunday].ShortDescriptionResolved;
				return displayString;
			}
			return "";
		}

		#endregion GetCompressedDisplayString	

		#region GetWidthOfWidestDayOfWeek

		private int GetWidthOfWidestDayOfWeek( System.Drawing.Font font, bool shortDesc )
		{
			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
			System.Drawing.Graphics g = Infragistics.Win.DrawUtility.CreateReferenceGraphics ( this.Control);			
			int widestFiller = 0;
            // Walks all seven days of the week by enum value and skips hidden or missing days, so
            // the widest width covers only visible headers.
            for (int i = 0; i < 7; i++)
            {
                DayOfWeek day = monthView.CalendarInfo.DaysOfWeek[(DayOfWeekEnum)i];
				if( null != day )
				if ( day.Visible )
				{
					string dayOfWeek;
					if( shortDesc )
					{
                        dayOfWeek = day.ShortDescriptionResolved;
					}
					else
					{
                        dayOfWeek = day.LongDescriptionResolved;
					}
					// The string is measured through the control; the reference Graphics created
					// above is disposed without being used for measuring.
					if( monthView.MeasureString( dayOfWeek, day ).Width > widestFiller )
					{
						widestFiller = monthView.MeasureString( dayOfWeek, day ).Width;
					}
				}
			}	
			g.Dispose();
			return widestFiller;
		}

		#endregion GetWidthOfWidestDayOfWeek	
	
		#region GetBorderSides
		private System.Windows.Forms.Border3DSide GetBorderSides()
		{
			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control; 
			DayOfWeekHeaderAreaUIElement headerArea = (DayOfWeekHeaderAreaUIElement)this.Parent;
			Border3DSide borderSides = Border3DSide.All;
			// Without merging, every header draws all four sides.
			if ( !headerArea.CanMergeAdjacentBorders() )
				return borderSides;
			if ( this.visiblePosition == 0 && monthView.BorderStyle != UIElementBorderStyle.None )
				borderSides &= ~Border3DSide.Left;
			
			// The right edge is always dropped when merging, so the next header's left edge serves
			// as the shared border.
			borderSides &= ~( Border3DSide.Right );

			// When the control has its own border, its edge already supplies the top line and the
			// leftmost header's left line.
			if ( monthView.BorderStyle != UIElementBorderStyle.None )
				borderSides &= ~(Border3DSide.Top);

			return borderSides;
		}
		#endregion GetBorderSides	
	
		#endregion Private Methods
	}
}
