using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;

using Infragistics.Win.UltraWinSchedule.MonthViewSingle;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    /// <summary>
    /// The day number UI element
    /// </summary>
    public class DayNumberUIElement : UIElement
	{
        private string text = "";


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        public DayNumberUIElement(UIElement parent)
            : base(parent) { }


        internal void InitText(string text)
        {
            this.text = text;
        }


        /// <summary>
        /// Draw the image background
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }



        /// <summary>
        /// Draw the back color
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
            DayUIElement dayUIElement = (DayUIElement)this.Parent;

			// Selected days always draw the normal back color, skipping the day and day header
			// comparison below.
			if( monthView.CalendarInfo.SelectedDateRanges.Exists(dayUIElement.Date) )
			{
				base.DrawBackColor( ref drawParams );
				return;
			}

			AppearanceData dayAppObj = new AppearanceData( );
			// The same flag set is used for both resolves so that Equals compares like with like.
			AppearancePropFlags dayRequestedProps = (AppearancePropFlags)0x1C110001;
            monthView.ResolveDayAppearance(dayUIElement.Date, ref dayAppObj, ref dayRequestedProps);

			AppearanceData dayHeaderAppObj = new AppearanceData();
			AppearancePropFlags dayHeaderRequestedProps = (AppearancePropFlags)0x1C110001;
            monthView.ResolveDayHeaderAppearance( dayUIElement.Date, ref dayHeaderAppObj, ref dayHeaderRequestedProps );

			// If the applied header and day appearances are identical then don't draw anything as
			// we only want to draw backcolor for non-selected day if it's not the same as the
			// day header's backcolor. Moved the drawing by day appearance and day header appearance
			// stuff to Day element as in this element we don't know what the back color is. And
			// we need to know the day appearance's back color for this to work.
			// 
			if ( dayAppObj.Equals( dayHeaderAppObj ) )
				return;

            base.DrawBackColor( ref drawParams );
        }



        /// <summary>
        /// Draw focus.
        /// </summary>
        protected override bool DrawsFocusRect
        {
            get
            {
                UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
                DayUIElement dayUIElement = (DayUIElement)this.Parent;

                Day day = null;
                // The false argument is passed so this lookup does not create a Day. A missing day
                // yields no focus rectangle.
                day = monthView.CalendarInfo.GetDay(dayUIElement.Date, false);

                if (day != null && day.Activated == true )
                {
                    return true;
                }

                return false;
            }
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
        /// Adds image(optional) and text element
        /// </summary>
        protected override void PositionChildElements()
        {
            if (this.childElementsCollection != null)
            {
                this.childElementsCollection.Clear();
            }

            this.AddChildUIElements();

        }


        void AddChildUIElements()
        {

            UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
            DayUIElement dayUIElement = (DayUIElement)this.Parent;

           
            AppearanceData appData = new AppearanceData();
            // This literal sets every bit in the low 32 bits plus bit 32. When cast to the enum,
            // the bits the enum does not hold are lost.
            AppearancePropFlags requestedProps = (AppearancePropFlags) 0x03FFFFFFFF;
            this.InitAppearance(ref appData, ref requestedProps);

            // Runs after InitAppearance, so for a selected day the selected header values are
            // resolved first and the plain header fills only what is still requested.
            monthView.ResolveDayHeaderAppearance(dayUIElement.Date, ref appData, ref requestedProps);

            ImageUIElement imageElement = null;
            if (appData.HasPropertyBeenSet(AppearancePropFlags.Image))
            {
                Image image = appData.Image as Image;
                // If the image is set but is not an image, imageElement stays null and nothing is
                // added to the child list.
                if (image != null)
                {
                    imageElement = new ImageUIElement(this, image);
                    this.ChildElements.Add(imageElement);

					monthView.AlignImageUIElement(imageElement, monthView.ConvertHAlignVAlignToContentAlignment(appData.ImageHAlign, appData.ImageVAlign));
                }
            }

            TextUIElement textElement = new TextUIElement(this, text);

            if (imageElement == null)
            {
                textElement.Rect = this.RectInsideBorders;
            }
            else
            {
                int x = RectInsideBorders.Left;
                int y = RectInsideBorders.Top;
                int w = RectInsideBorders.Width;
                int h = RectInsideBorders.Height;
                // Only left and right alignment reserve space. A centered image keeps the full
                // text rect and overlaps the text.
                if (appData.ImageHAlign == HAlign.Left)
                {
                    x += imageElement.Rect.Width;
                    w -= imageElement.Rect.Width;

                }
                else if (appData.ImageHAlign == HAlign.Right)
                {
                    w -= imageElement.Rect.Width;
                }

                textElement.Rect = new Rectangle(x, y, w, h);

            }

            this.ChildElements.Add(textElement);
        }


        /// <summary>
        /// Initializes a given AppearanceData structure with 
        /// the day header appearance information
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="requestedProps"></param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            DayUIElement dayUIElement = (DayUIElement)this.Parent;

			// If the day is selected in the month, apply the selected day header
			// appearance.
			// 
			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;

			// The selected header appearance is chosen by IsDaySelected, not by the selected date
			// ranges used in DrawBackColor.
			if ( monthView.IsDaySelected( dayUIElement.Date ) )
				monthView.ResolveSelectedDayHeaderAppearance( dayUIElement.Date, ref appearance, ref requestedProps );
			else
				monthView.ResolveDayHeaderAppearance( dayUIElement.Date, ref appearance, ref requestedProps );
		}

    }
}
