using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule;
namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    #region MultiDayAppointmentSubjectUIElement

    /// <summary>
    /// This class represents a portion of an multiday activity UIElement that contains the subject of the activity.
    /// </summary>
    public class MultiDayAppointmentSubjectUIElement : UIElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="MultiDayAppointmentSubjectUIElement"/>
        /// </summary>
        /// <param name="parent">The parent for this UIElement.</param>
        public MultiDayAppointmentSubjectUIElement(UIElement parent) : base(parent) { }

        #endregion //Constructor
        
		#region DrawBackColor

        /// <summary>
        /// Overriden. Makes sure no background is drawn.
        /// </summary>
        /// <param name="drawParams"><see cref="UIElementDrawParams"/> to use for drawing</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // don't do anything because this is padding that
            // copies that background of the parent UIElement.
        }

        #endregion //DrawBackColor

		#region BorderStyle
        
		/// <summary>
        /// Gets the border style for this element. This is called by the base class during object construction.
        /// </summary>
        /// <returns>Overriden. Must return the desired border style for this element.</returns>
        public override Infragistics.Win.UIElementBorderStyle BorderStyle
        {
            get
            {
                return Infragistics.Win.UIElementBorderStyle.None;
            }
        }

        #endregion //BorderStyle

		#region ClipChildren

		/// <summary>
        /// Gets a value indicating whether the child elements are clipped to the rect of the element.
        /// </summary>
        protected override bool ClipChildren
        {
            get
            {
                return true;
            }
        }

        #endregion //ClipChildren

		#region PositionChildElements

		/// <summary>
        /// Overrides the <see cref="PositionChildElements"/> method.
        /// </summary>
        protected override void PositionChildElements()
        {
            if (this.childElementsCollection != null)
                this.childElementsCollection.Clear();

            this.AddChildUIElements();
        }

        #endregion //PositionChildElements
        
		#region AddChildUIElements

		private void AddChildUIElements()
        {
            // Cast the element passed in to the appropriate type
            UltraMonthViewSingleBase monthView = (UltraMonthViewSingleBase)this.Control;
            MultiDayAppointmentUIElement parentElement = (MultiDayAppointmentUIElement)this.Parent;

            // The text for this element
            string locationText = "";
            // The location is added in parentheses after the subject, using only its first line.
            // Example: subject "Review" with location "Room 4" gives "Review (Room 4)".
            if (parentElement.Appointment.Location.Length > 0)
            {
                locationText = " (" + monthView.GetFirstLineOfString(parentElement.Appointment.Location) + ")";
            }
            string text = monthView.GetFirstLineOfString(parentElement.Appointment.Subject) + locationText;

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags colorFlags = AppearancePropFlags.AllRender;

            monthView.ResolveAppointmentAppearance(parentElement.Appointment, ref appData, ref colorFlags);

            // create a image UI Element.
            ImageUIElement imageUIElement = null;
            // An image child is added only when the resolved appearance sets Image. Alignment is
            // then applied to it.
            if (appData.HasPropertyBeenSet( AppearancePropFlags.Image))
            {
                Image image = appData.Image as Image;
                if (image != null)
                {
                    imageUIElement = new ImageUIElement(this, image);

                    this.ChildElements.Add(imageUIElement);

                    monthView.AlignImageUIElement(imageUIElement, monthView.ConvertHAlignVAlignToContentAlignment( appData.ImageHAlign, appData.ImageVAlign));
                }
            }

            // calculate the font to be used by subject uielement.
            Font appointmentFont = monthView.Font;
            Font deltaFont = null;

            if (appData.HasFontData)
            {
                // The appearance's font data is applied on top of the control font. The derived
                // font is disposed at the end of this method.
                deltaFont = appData.CreateFont(appointmentFont);
                if (deltaFont != null)
                    appointmentFont = deltaFont;
            }

			// create a text UIElement.
            TextUIElement textUIElement = new TextUIElement(this, text);

			// Centered text ignores the image and spans the whole element, so it may draw under
			// the image.
			if (appData.TextHAlign == HAlign.Center)
			{
				// the text will be centered within the whole UIElement - use the Rect for the whole UIElement
				textUIElement.Rect = this.RectInsideBorders;
			}
			else
			{
				// otherwise the text will be centered within the remaining Rect
				if (imageUIElement == null)
				{
					textUIElement.Rect = this.RectInsideBorders;
				}
				else
				{
					int textUIElementLeft = this.RectInsideBorders.Left;
					int textUIElementTop = this.RectInsideBorders.Top;
					int textUIElementWidth = this.RectInsideBorders.Width;
					int textUIElementHeight = this.RectInsideBorders.Height;

					// The text area is narrowed by the image width only for left or right image
					// alignment. Other alignments leave the full width.
					if (appData.ImageHAlign == HAlign.Left)
					{
						// we are left aligning, so move the left edge over and subtract from the width
						textUIElementLeft += imageUIElement.Rect.Width;
						textUIElementWidth -= imageUIElement.Rect.Width;
					}
					else if (appData.ImageHAlign == HAlign.Right)
					{
						// we are right aligning, so compensate in the width only
						textUIElementWidth -= imageUIElement.Rect.Width;
					}

					textUIElement.Rect = new Rectangle(textUIElementLeft, textUIElementTop, textUIElementWidth, textUIElementHeight);
				}
			}

			this.ChildElements.Add(textUIElement);
			
			// add the reminder icon if required.
            if (monthView.ShowReminder(parentElement.Appointment))
            {
                // get the size for the reminder icon.
                Size imageSize = monthView.GetAppointmentReminderSize(parentElement.Appointment);

                // create the right sized hot spot for handling clicks on the image.
				AppointmentReminderUIElement reminderElement = new AppointmentReminderUIElement(this, parentElement.Appointment);

				// The reminder goes at the start of the text area, or just right of a left-aligned
				// image, and is centred vertically.
				int reminderLeft = textUIElement.Rect.Left;

                if (imageUIElement != null)
                    if (appData.ImageHAlign == HAlign.Left)
                        reminderLeft = imageUIElement.Rect.Right;

                int reminderTop = this.RectInsideBorders.Top + (this.RectInsideBorders.Height / 2) - (imageSize.Height / 2);

                reminderElement.Rect = new Rectangle(reminderLeft, reminderTop, imageSize.Width, imageSize.Height);

                this.ChildElements.Add(reminderElement);
                // The text is moved right and narrowed by the reminder width, so the two do not
                // overlap.
                textUIElement.Rect = new Rectangle(textUIElement.Rect.Left + reminderElement.Rect.Width, textUIElement.Rect.Top, textUIElement.Rect.Width - reminderElement.Rect.Width, textUIElement.Rect.Height);
            }

            // This is disposed after the children are built. It is never the control's own font,
            // because it is set only when CreateFont returned a new one.
            if (deltaFont != null)
                deltaFont.Dispose();
        }

        #endregion //AddChildUIElements

		#region GetStartTimeAreaRect

		/// <summary>
		/// This returns the first time child of the parent, or an empty rectangle when there is
		/// none.
		/// </summary>
		private Rectangle GetStartTimeAreaRect()
        {
            foreach (UIElement el in Parent.ChildElements)
            {
                if (el is MultiDayAppointmentTimeUIElement)
                    return el.Rect;
            }

            return new Rectangle(0,0,0,0);
        }

        #endregion //GetStartTimeAreaRect       
    }

    #endregion //MultiDayAppointmentSubjectUIElement
}
