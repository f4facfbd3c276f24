using System.Windows.Forms;
using Infragistics.Shared;
namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Element that displays the reminder indicator of an appointment.
	/// </summary>
	public class AppointmentReminderUIElement : UIElement
	{
		private Appointment appointment;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AppointmentReminderUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent of this element</param>
		/// <param name="appointment">The appointment instance associated with this reminder indicator</param>
		public AppointmentReminderUIElement(UIElement parent, Appointment appointment) : base(parent)
		{
			this.appointment = appointment;
		}

		/// <summary>
		/// Resolves the appointment's appearance, using the reminder font and no border color.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The cast assumes the owning control derives from UltraMonthViewSingleBase. Any other
			// control throws InvalidCastException.
			UltraMonthViewSingleBase monthView = (UltraMonthViewSingleBase)this.Control;
			monthView.ResolveAppointmentAppearance(this.appointment, ref appearance, ref requestedProps);
			// The font is forced after resolution, so the appointment's own font name never
			// applies to this mark.
			appearance.FontData.Name = "MS Outlook";
			// Border color is cleared from the request, so the resolved appointment border color
			// is not used. BorderStyle also returns None.
			requestedProps &= ~AppearancePropFlags.BorderColor;

		}

		/// <summary>
		/// Specifies border style
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}

		/// <summary>
		/// Clip children flag
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Adds the text element that fills this element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The old children are dropped rather than cleared. ChildElements then starts a new
			// collection with only the text element.
			if (this.childElementsCollection != null)
				this.childElementsCollection = null;

			// The single text element fills the whole rect, including any border area.
			TextUIElement textElement = new TextUIElement( this, "A" );
			textElement.Rect = this.Rect;
			this.ChildElements.Add(textElement);
			
		}
	}
}
