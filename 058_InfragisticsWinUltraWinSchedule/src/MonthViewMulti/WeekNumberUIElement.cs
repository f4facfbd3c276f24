using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
    /// <summary>
	/// Provides a UI element for displaying a Week Number header.
	/// </summary>
	public class WeekNumberUIElement : TextUIElement
	{
		/// <summary>
		/// Shared by all instances and initialized once by the static constructor.
		/// </summary>
		static internal AppearanceData defaultAppData; 

		static WeekNumberUIElement()
		{
			// initializes the default appearance
			WeekNumberUIElement.defaultAppData = new AppearanceData();
			WeekNumberUIElement.defaultAppData.BackColor = Color.Transparent;
			WeekNumberUIElement.defaultAppData.ForeColor = SystemColors.WindowText;
			WeekNumberUIElement.defaultAppData.BorderColor = SystemColors.WindowText;
			WeekNumberUIElement.defaultAppData.TextHAlign = HAlign.Center;
			WeekNumberUIElement.defaultAppData.TextVAlign = VAlign.Middle;
		}

        #region WeekNumberUIElement

        private UltraMonthViewMultiBase monthViewMulti = null;

        private int weekNumber  = 0;

		/// <summary>
		/// Initializes a new <see cref="WeekNumberUIElement"/>
		/// </summary>
		/// <param name="parent">Parent of this UI element.</param>
		/// <param name="weekNumber">Week number value to display.</param>
		public WeekNumberUIElement( UIElement parent, int weekNumber ) : base( parent, weekNumber.ToString() )
		{
            this.weekNumber = weekNumber;
			// Assumes the element is hosted in an UltraMonthViewMultiBase control; otherwise the
			// cast throws.
			this.monthViewMulti = (UltraMonthViewMultiBase)this.ControlElement.UltraControl;
			
		} 
        #endregion //WeekNumberUIElement

        #region Properties
        
        #region Public

        #region Week
        /// <summary>
		/// Returns the <see cref="Week"/> associated with this <see cref="WeekNumberUIElement"/>
		/// </summary>
		public Week Week
		{
            get
            {
                // Assumes this element sits under a WeekUIElement, which is where
                // WeekUIElement.PositionChildElements places it.
                return ((WeekUIElement)this.GetAncestor(typeof(WeekUIElement))).Week;
            }
        }
		#endregion //Week	

        #endregion //Public

        #region Private

        #region VisibleMonth
        private VisibleMonth VisibleMonth
        {
            get
            {
                return this.GetContext(typeof(VisibleMonth), true) as VisibleMonth;
            }
        }
        #endregion //VisibleMonth
				
        #endregion //Private
	
        #region Overridden

        #region BorderStyle
		/// <summary>
		/// Returns (or sets) the border style of the element(Read Only).
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}
        #endregion BorderStyle

        #region BorderSides
		/// <summary>
		/// Returns the border sides of the this element(Read Only).
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				return System.Windows.Forms.Border3DSide.Right;
			}
		}
        #endregion //BorderSides

        #endregion //Overridden
        
        #endregion //Properties

        #region Methods
		
		#region Internal Methods

		#region Reset
		internal void Reset(int weekNumber)
		{
			this.weekNumber = weekNumber;
			// The text is updated along with the number, because the base constructor set the text
			// only once.
			this.Text = this.weekNumber.ToString();
		}
		#endregion Reset

		#endregion //Internal Methods

		#region Overridden
		
		#region InitAppearance
		/// <summary>
		/// Initializes the appearance used by the WeekNumberUIElement
		/// </summary>
		/// <param name="appearance">The appearance to be modified with the UIElement's properties.</param>
		/// <param name="requestedProps">The requested props that still need to be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The final argument false is passed through as-is to the control's header resolution.
			this.monthViewMulti.ResolveWeekHeaderAppearance( this.Week, ref appearance, ref requestedProps, false ); 
		}
		#endregion //InitAppearance
		
		#region DrawForeground
		/// <summary>
		/// Specialized drawing for the foreground.
		/// </summary>
		/// <param name="drawParams">The draw params to use.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			// When week numbers are hidden, no text is drawn, but the element keeps its rectangle
			// and background.
			if (this.monthViewMulti.WeekNumbersVisible)
			{
				// take care of the special case for this element where we want to force a special font settings
				// that are always used to render the date, and not the one set by the user
				if (this.monthViewMulti.OverrideFontSettings)
				{
					// set our mandatory defaults
					this.monthViewMulti.InitializeFontOverride(ref drawParams.AppearanceData);

					// request the font size from either the default ances.ones or the control's font
					float defaultFontSize;
					// The base size comes from the resolved appearance font if one was set,
					// otherwise from the control font.
					if (drawParams.AppearanceData.HasPropertyBeenSet(AppearancePropFlags.FontData))
						defaultFontSize = drawParams.AppearanceData.FontData.SizeInPoints; 
					else
						defaultFontSize = this.Control.Font.SizeInPoints;

					// multiply the font size by our proportion constants
					defaultFontSize *= UltraMonthViewMultiBase.MetricInfo.WeekNumberPercent;

					drawParams.AppearanceData.FontData.SizeInPoints = defaultFontSize;
					drawParams.AppearanceData.FontData.Name = "Tahoma";
					drawParams.AppearanceData.ForeColor = Color.FromArgb(0, 177, 158);
				}

				base.DrawForeground( ref drawParams );
			}
		}
		#endregion //DrawForeground

		#region SelectableItem
        /// <summary>
		/// Returns the object that is selected when this element is clicked. (read only).
		/// </summary>
		/// <value>Returns a <see cref="Week"/> if <see cref="UltraMonthViewMultiBase.AllowWeekSelection"/> is <b>true</b></value>
		/// <remarks><p class="body">Returns the object that wil be selected when this element is clicked. Returns null otherwise.</p></remarks>
		/// <seealso cref="UltraMonthViewMultiBase.SelectedWeeks"/>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
                // If week selection is off, the click is passed to the parent's selectable item.
                // The result is null only when there is no parent.
                if (this.monthViewMulti.AllowWeekSelection)
					return this.Week;
				else if (this.Parent != null)
					return this.Parent.SelectableItem;
				
				return null;
			}
		}
        #endregion //SelectableItem
	
		#region DrawBackColor
		/// <summary>
		/// Specialized backcolor drawing for days.
		/// </summary>
		/// <param name="drawParams">An object containing information for drawing the BackColor area</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// we want to make sure the day is drawn over the actual date area
            drawParams.DrawBackColor( this.RectInsideBorders );
		}
		#endregion //DrawBackColor

		#endregion //Overridden
				
		#endregion //Methods

		
    }
}
