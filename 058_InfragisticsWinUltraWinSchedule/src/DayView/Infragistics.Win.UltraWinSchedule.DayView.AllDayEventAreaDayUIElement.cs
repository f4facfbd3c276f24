using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
    /// <summary>
    /// A AllDayEventAreaDayUIElement is a child of a AllDayEventAreaUIElement. Its purpose 
    /// is to create area for each visible day inside the AllDayEventAreaUIElement.
    /// </summary>
	public class AllDayEventAreaDayUIElement : UIElement
	{
		private int visibleDayIndex;
		private MouseButtons lastMouseDownButton;

        #region Constructor
		/// <summary>
		/// Creates an instance of AllDayEventAreaDayUIElement.
		/// </summary>
		/// <param name="parent">The element that should be the parent of the AllDayEventAreaDayUIElement.</param>
		/// <param name="visibleDayIndex">The index of the visible day.</param>
		public AllDayEventAreaDayUIElement( UIElement parent, int visibleDayIndex ) : base( parent )
		{
			this.visibleDayIndex = visibleDayIndex;
			// The day index must be valid in VisibleDays; an invalid index throws here, and the
			// same applies in the VisibleDayIndex setter.
			this.PrimaryContext = this.DayView.VisibleDays[ visibleDayIndex ];
        }
		#endregion // Constructor

        #region Methods
		// OVERRIDES 

		/// <summary>
		/// Peforms the UIElement specific code to drawing the background image.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
            UltraDayView v = this.Control as UltraDayView;
            // The background image is drawn only when the resolve leaves no requested flag, so an
            // image set on the all-day area appearance is not drawn a second time here.
            if (v != null && v.HasAllDayEventAreaAppearance)
            {
                AppearanceData resultAppearance = new AppearanceData();
                AppearancePropFlags resultFlags = AppearancePropFlags.ImageBackground;
                v.ResolveAllDayEventAreaAppearance(ref resultAppearance, ref resultFlags);
                if ( resultFlags == AppearancePropFlags.None )
                {
                    base.DrawImageBackground( ref drawParams );
                }
            }
		}

		/// <summary>
		/// Overriden. Prevents borders from being drawn on the all day event area day.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{		
        }

        /// <summary>
        /// Overriden. Draws no foreground. 
        /// </summary>
        /// <param name="drawParams">Parameters used for drawing operation.</param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
        }

        /// <summary>
        /// Draws the back color.
        /// </summary>
        /// <param name="drawParams">has-a ref to the place to draw</param>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
            // A fixed color paints the whole rectangle, whatever the resolved appearance says.
            Color backColor = Color.FromArgb(221, 225, 227);

            using (Brush brush = new SolidBrush(backColor))
                drawParams.Graphics.FillRectangle(brush, this.Rect);
        }
        
        /// <summary>
		/// Initializes the appearance structure for the AllDayEventAreaDayUIElement. Sets the BackColor
        /// of the element to either white or the color defined in SelectedVisibleDayAppearance, depending
        /// on wheather the element is selected or not.
		/// </summary>
		/// <param name="appearance">Appearance structure to be initialized.</param>
		/// <param name="requestedProps">Required appearance properties to be initialized.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
            if ( ((Infragistics.Shared.ISelectableItem)this.DayView.VisibleDays[visibleDayIndex]).IsSelected )
            {
                if ( this.DayView.HasSelectedVisibleDayAppearance )
                {
                    this.DayView.SelectedVisibleDayAppearance.MergeData( ref appearance, ref requestedProps );
                }
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                {
                    // A selected day with no back color or gradient from the selected appearance
                    // falls back to white with no gradient. Clearing the request flags keeps later
                    // merges from overriding these values.
                    appearance.BackColor = Color.White;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }
                if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                {
                    appearance.BackGradientStyle = GradientStyle.None;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }
				if ( this.DayView.HasAppearance )
					this.DayView.Appearance.MergeData( ref appearance, ref requestedProps );
            }
            else
            {
                // Unselected days are transparent so the parent area's appearance shows through.
                appearance.BackColor = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
		}

        protected override void OnDoubleClick(bool adjustableArea)
        {
            base.OnDoubleClick (adjustableArea);

            // OnDoubleClick has no button information, so the button from the last mouse-down is
            // used to limit the dialog to left double-clicks.
            if (this.DayView.AutoAppointmentDialog && this.lastMouseDownButton == MouseButtons.Left)
            {
                // Any in-place edit is committed before the dialog opens.
                this.DayView.InPlaceApptEditManager.EndCurrentEdit(true);

                // The new appointment starts at the day's Date and lasts 30 minutes.
                this.DayView.CalendarInfo.DisplayAppointmentDialog(this.DayView.VisibleDays[this.VisibleDayIndex].Date, 
                    this.DayView.VisibleDays[this.VisibleDayIndex].Date.AddMinutes(30), true);
            }
        }

        protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            bool result = base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

            this.lastMouseDownButton = e.Button;

            return result;
        }
		#endregion // end Methods

		#region Props
        /// <summary>
        /// Returns the associated UltraDayView control.
        /// </summary>
		internal UltraDayView DayView
		{
			get { return (UltraDayView)this.Control; }
		}

		internal int VisibleDayIndex
		{
			get { return this.visibleDayIndex; }
			set 
			{ 
				this.visibleDayIndex = value;
				this.PrimaryContext = this.DayView.VisibleDays[ value ]; 
			}
		}
		#endregion // end Props
	}
}
