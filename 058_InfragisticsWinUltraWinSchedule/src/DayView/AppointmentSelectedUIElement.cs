namespace Infragistics.Win.UltraWinSchedule.DayView
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
	/// User-interface element that draws a box around a selected appointment
	/// </summary>
    public class AppointmentSelectedUIElement : UIElement
	{
        #region Private Vars

        /// <summary>
        /// Set by the constructor and the Appointment setter; InitAppearance dereferences it, so it
        /// must not be null when drawn.
        /// </summary>
        private Appointment    appointment;
        #endregion //Private Vars

        #region Constructor
        /// <summary>
		/// Creates a new AppointmentSelectedUIElement instance
		/// </summary>
		/// <param name="parent">The parent element</param>
        /// <param name="appointment">The appointment this element represents</param>
        public AppointmentSelectedUIElement(UIElement parent, Appointment appointment) : base(parent)
		{
            this.appointment = appointment;
		}
		#endregion //Constructor

        #region Base class overrides
        /// <summary>
        /// Initializes the specified appearance data structure with the 
        /// attribute values of the element.
        /// </summary>
        /// <param name="appearance">Must specify the caller's appearance structure.</param>
        /// <param name="requestedProps">Must specify a reference to a combination of AppearancePropFlags to indicate which values are being requested. Must be non-zero on input and will be updated to only reflect which values have not been copied into the appearance structure.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // The bar color is set first and its flag cleared so the resolved appointment
            // appearance cannot override the selection box's back color.
            appearance.BackColor = this.appointment.BarColor;

			// Turn off the request for the BackColor property since we've already set it.
			requestedProps = requestedProps & ~AppearancePropFlags.BackColor;

			// Resolve the appearance
            this.DayView.ResolveAppointmentAppearance(this.appointment, ref appearance, ref requestedProps); 
			// Only when a border color is still requested and nothing has supplied one does it
			// fall back to the window frame color.
			if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) )
			{
				if ( false == appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
				{
					appearance.BorderColor	= SystemColors.WindowFrame;
					requestedProps			= requestedProps & ~AppearancePropFlags.BorderColor;
				}
			}

            // The base call runs last so it fills only what is still requested.
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Called when the this element is to draw the background portion of the element's image.
        /// </summary>
        /// <param name="drawParams">Contains drawing parameters</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// We will handle the drawing of the background in our AppointmentUIElement.  Overridden
			// here to preserve the original background when drawing the selection rect while dragging
			// or resizing the appointment.
		}
		#endregion //Base class overrides

        #region Properties

        /// <summary>
        /// Specifies the border style to be drawn on this element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.None;
            }
        }

        /// <summary>
        /// Specifies which sides of the element border will be drawn.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                return Border3DSide.All;
            }
        }

		internal UltraDayView DayView
		{
			get { return (UltraDayView)this.Control; }
		}

		internal Appointment Appointment
		{
			get { return this.appointment; }
			set { this.appointment = value; }
		}
		#endregion //Properties
    }
}
