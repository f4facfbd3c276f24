using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    /// <summary>
    /// The UIElement that draws the Holidays on the MonthViewSingle.
    /// </summary>
    public class MultiDayHolidayUIElement : UIElement
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">The parent UIElement.</param>
        /// <param name="holiday">The holiday being displayed.</param>
        /// <param name="hasStartDate">Whether the holiday starts in this element.</param>
        /// <param name="hasEndDate">Whether the holiday ends in this element.</param>
        public MultiDayHolidayUIElement(UIElement parent, Holiday holiday, bool hasStartDate, bool hasEndDate)
            : base(parent)
        {
            // The holiday is stored as the primary context, so the Holiday property and
            // SelectableItem both read it back from there.
            this.PrimaryContext = holiday;
            this.hasStartDate = hasStartDate;
            this.hasEndDate = hasEndDate; 
        }

        /// <summary>
        /// The holiday that is being displayed
        /// </summary>
        public Holiday Holiday
        {
            get
            {
                return (Holiday)this.PrimaryContext;
            }
        }

        /// <summary>
        /// These flags control which side borders are drawn, so a holiday spanning several days
        /// looks like one continuous bar.
        /// </summary>
        private bool hasStartDate;
        private bool hasEndDate;
        /// <summary>
        /// Indicates whether the holiday falls on the start date associated
        /// with this visible day.
        /// </summary>
        public bool HasStartDate
        {
            get { return this.hasStartDate; }
            set { this.hasStartDate = value; }
        }

        /// <summary>
        /// Indicates whether the holiday falls on the end date associated
        /// with this visible day.
        /// </summary>
        public bool HasEndDate
        {
            get { return this.hasEndDate; }
            set { this.hasEndDate = value; }
        }

        #region Base Class Overrides
        /// <summary>
        /// Used internally to get the ISelectableItem associated with the element.
        /// </summary>
        public override Infragistics.Shared.ISelectableItem SelectableItem
        {
            get { return this.Holiday; }
        }

        /// <summary>
        /// Returns which sides of the UIElement should have borders drawn for them.
        /// </summary>
        public override System.Windows.Forms.Border3DSide BorderSides
        {
            get
            {
                // Start with all four sides, then drop the left side when the holiday began on an
                // earlier day and the right side when it continues on a later day.
                Border3DSide sides = 0;

                sides = Border3DSide.All;
                // A middle segment of a span has neither flag set and gets only its top and bottom
                // borders.
                if (false == this.HasStartDate)
                    sides &= ~Border3DSide.Left;
                if (false == this.HasEndDate)
                    sides &= ~Border3DSide.Right;

                return sides;
            }
        }

        /// <summary>
        /// Returns a value indicating how the element should draw its border.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.Solid; }
        }

        /// <summary>
        /// UIElement override that indicates whether the clipping area for the child elements should 
        /// be clipped to this elements clipping region.
        /// </summary>
        protected override bool ClipChildren { get { return true; } }

        /// <summary>
        /// Used internally for child element positioning. Does not cause repainting or invalidation of the control.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Recreate the child element list
            if ( this.childElementsCollection != null )
                this.childElementsCollection.Clear();

            // Create or reuse the image and text child elements.
            //
            this.AddChildUIElements();
        }

        /// <summary>
        /// Used by the appearance holder to set some initial appearance settings that are needed for an element. 
        /// </summary>
        /// <param name="appearance">The uninitialized appearance structure.</param>
        /// <param name="requestedProps">The properties that were requested from the appearance holder.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)Control;

            control.ResolveHolidayAppearance( this.Holiday, ref appearance, ref requestedProps );
        }
		#endregion

        #region AddChildUIElements
        //
        // Create or reuse the image and text child elements.
        //
        private void AddChildUIElements()
        {
            UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)Control;

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = (AppearancePropFlags)0L;

            // Request every appearance property so one resolve call fills in the image, font and
            // alignment values used below.
            flags = (AppearancePropFlags)0x3FFFFFFFFL;

            control.ResolveHolidayAppearance( this.Holiday, ref appData, ref flags );

            ImageUIElement imageElement = null;
            Font ourFontCached = Control.Font;
            Font ourOriginalFont = null;

            // If the Image property has been set but resolves to null, no image element is added
            // to the child list.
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

            // setup the font
            // 
            if (appData.HasFontData)
            {
                // we're going to dispose this new font in the recreate child ui elements
                ourOriginalFont = appData.CreateFont(ourFontCached);
                
                if (ourOriginalFont != null)
                {
                    // The resolved font is used only while this method runs. It is disposed at the
                    // end, so no child element may keep a reference to it.
                    ourFontCached = ourOriginalFont;  
                    
                }
                
            }

            // Only the first line of the name is shown, but the full name is measured below, so a
            // multi-line name can force left alignment.
            TextUIElement textElement = new TextUIElement(this, control.GetFirstLineOfString(this.Holiday.Name) );

            // Measure the string with the text width
            //
            Size stringSize = control.MeasureString(this.Holiday.Name, this.Holiday);

            // If the width of the text is greater than the width of the element, left align it and ignore the 
            // setting of the appdata.
            //
            if (stringSize.Width >= Rect.Width - control.GetHolidayPaddingConst() * 2)
                appData.TextHAlign = HAlign.Left;

            if (imageElement == null)
            {
                textElement.Rect = this.RectInsideBorders;
            }
            else
            {
                int left = this.RectInsideBorders.Left;
                int top = this.RectInsideBorders.Top;
                int width = this.RectInsideBorders.Width;
                int height = this.RectInsideBorders.Height;

                // The image's width is taken out of the side it is aligned to. Any other
                // horizontal alignment leaves the text over the full inner rectangle.
                if (appData.ImageHAlign == HAlign.Left)
                {
                    left += imageElement.Rect.Width;
                    width -= imageElement.Rect.Width;
                }
                else if (appData.ImageHAlign == HAlign.Right)
                {
                    width -= imageElement.Rect.Width;
                }

                textElement.Rect = new Rectangle(left, top, width, height);
            }

            // And at last add the subject to the child collection
            //
            this.ChildElements.Add(textElement);

            // Disposed after the child elements are built, because those elements do not use this
            // font.
            if (ourOriginalFont != null)
                ourOriginalFont.Dispose();
        }
        #endregion //AddChildUIElements
    }
}
