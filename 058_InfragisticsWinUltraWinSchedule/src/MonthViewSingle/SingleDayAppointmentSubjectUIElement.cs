using System.Drawing;
using System.Windows.Forms;


namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    /// <summary>
    /// UIElement used to render the subject for a  single day appointment.
    /// </summary>
    public class SingleDayAppointmentSubjectUIElement : UIElement
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">The parent UIElement of this element.</param>
        public SingleDayAppointmentSubjectUIElement(UIElement parent) : base(parent)
        {
        }
        #endregion //Constructor

        #region DrawBackColor
        //
        /// <summary>
        /// Called to draw the back color ourselves
        /// </summary>
        /// <param name="drawParams">A structure containing information about the graphics object that should be used for drawing the background.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }
        #endregion //DrawBackColor


        #region BorderStyle
        //
        /// <summary>
        /// Returns the border that should be drawn for the UIElement.
        /// </summary>
        public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.None; } }
        #endregion //BorderStyle

        #region ClipChildren
        /// <summary>
        /// UIElement override that indicates whether the clipping area for the child elements should 
        /// be clipped to this elements clipping region.
        /// </summary>
        protected override bool ClipChildren { get { return true; } }
        #endregion //ClipChildren

        #region PositionChildElements
        /// <summary>
        /// Used internally for child element positioning. Does not cause repainting or invalidation of the control.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Recreate the child element list
            if ( this.childElementsCollection != null )
                this.childElementsCollection.Clear();
            
            this.AddChildUIElements();
        }
        #endregion // PositionChildElements
        
        #region OnMouseEnter
        //
        //
        /// <summary>
        /// Called when the mouse enters this element.
        /// </summary>
        protected override void OnMouseEnter()
        {
            SingleDayAppointmentUIElement appUIElement = (SingleDayAppointmentUIElement)this.Parent;

            // All-day appointments never show this tooltip.
            if (appUIElement.Appointment.AllDayEvent)
            {
                base.OnMouseEnter();
                return;
            }

            UltraMonthViewSingleBase mvControl = (UltraMonthViewSingleBase)Control;

            // If in the the edit mode or if the calendar window is not active, do not show the 
            // tool tip for this appointment.
            Form frm = mvControl.FindForm();
            // The tooltip is suppressed under the same conditions as for notes, with the
            // appointment tooltip setting checked instead of the note one.
            if (mvControl.IsInEditMode || (frm != null && Form.ActiveForm != frm) || mvControl.isDraggingActivity || mvControl.ShouldDisplayAppointmentTooltips == false)
            {
                base.OnMouseEnter();
                return;
            }

            mvControl.toolTip.ToolTipText = UltraScheduleControlBase.GetAppointmentToolTipText( appUIElement.Appointment ); 

            // The tooltip is anchored to the parent appointment element, not to this subject
            // element.
            Point point = mvControl.PointToScreen(new Point(this.Parent.Rect.X, this.Parent.Rect.Y));
            Rectangle rect = this.Parent.Rect; 

            rect.Width = 152;
            rect.X = point.X;
            rect.Y = point.Y;

            mvControl.toolTip.Show(rect);


            base.OnMouseEnter();
        }

        #endregion //OnMouseEnter

        //
        #region OnMouseLeave
        //
        /// <summary>
        /// Called when the mouse leaves this element.
        /// </summary>
        protected override void OnMouseLeave()
        {
            UltraMonthViewSingleBase mvControl = (UltraMonthViewSingleBase)this.Control;

            mvControl.toolTip.Hide();

            base.OnMouseLeave();
        }
        #endregion //OnMouseLeave

        #region AddChildUIElements
        //
        // Create or reuse the image and text child elements.
        //
        private void AddChildUIElements()
        {
            UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)Control;

            SingleDayAppointmentUIElement appUIElement = (SingleDayAppointmentUIElement)this.Parent;
            
            string locationStr = "";

            // The location is appended in parentheses only when it is not empty, and only its
            // first line is used. For example, "Meet" with location "Room 4" becomes "Meet (Room
            // 4)".
            if (appUIElement.Appointment.Location.Length > 0)
                locationStr = " (" + control.GetFirstLineOfString(appUIElement.Appointment.Location) + ")";
            
            string subjectStr = control.GetFirstLineOfString(appUIElement.Appointment.Subject) + locationStr;


            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = (AppearancePropFlags)0L;

            flags = (AppearancePropFlags)0x3FFFFFFFFL;

            control.ResolveAppointmentAppearance(appUIElement.Appointment, ref appData, ref flags );

            ImageUIElement imageElement = null;
            Font ourFontCached = Control.Font;
            Font ourOriginalFont= null;

            if (appData.HasPropertyBeenSet(AppearancePropFlags.Image))
            {
                Image img = (Image)appData.Image;

                if (null != img)
                {
                    imageElement = new ImageUIElement(this, img);

                this.ChildElements.Add(imageElement);
			
                    control.AlignImageUIElement(imageElement, control.ConvertHAlignVAlignToContentAlignment(appData.ImageHAlign, appData.ImageVAlign));
                }
            }

            // we no longer set the color of the text here
            // setup the font
            // 

            if (appData.HasFontData)
            {
                // we're going to dispose this new font in the recreate child ui elements
                ourOriginalFont = appData.CreateFont(ourFontCached);
                
                if (ourOriginalFont != null)
                {
                    ourFontCached = ourOriginalFont;  
                }
            }

            
            TextUIElement textElement = new TextUIElement(this, subjectStr );

            if ( imageElement == null )
            {
                textElement.Rect = this.RectInsideBorders;
            }
            else
            {
                Rectangle rect = this.RectInsideBorders;
            	
                if ( appData.ImageHAlign == Infragistics.Win.HAlign.Left )
                {
                    rect.X += imageElement.Rect.Width;
                    rect.Width -= imageElement.Rect.Width;
                }
                else if ( appData.ImageHAlign == Infragistics.Win.HAlign.Right )
                {
                    rect.Width -= imageElement.Rect.Width;
                }

                textElement.Rect = rect;
            }

            this.ChildElements.Add(textElement);

            // Display reminder if specified
            if(control.ShowReminder(appUIElement.Appointment))
            {
                Size reminderSize = control.GetAppointmentReminderSize(appUIElement.Appointment);
                AppointmentReminderUIElement reminderUI = new AppointmentReminderUIElement(this , appUIElement.Appointment);
                int left = textElement.Rect.Left;
                // The reminder icon is centered vertically: its top is the inner top plus half the
                // inner height minus half the icon height.
                int top = RectInsideBorders.Top + RectInsideBorders.Height/2 - reminderSize.Height/2;
                reminderUI.Rect = new Rectangle(left , top , reminderSize.Width , reminderSize.Height );

                this.ChildElements.Add(reminderUI);

                // The text is moved right and narrowed by the icon's width so it does not overlap
                // the icon placed at its old left edge.
                textElement.Rect = new Rectangle(textElement.Rect.Left + reminderSize.Width , textElement.Rect.Top , textElement.Rect.Width - reminderSize.Width , textElement.Rect.Height);
            }

            // The font is disposed only after every child has been positioned.
            if (ourOriginalFont != null)
                ourOriginalFont.Dispose();
        }
        #endregion //AddChildUIElements
    }
}
