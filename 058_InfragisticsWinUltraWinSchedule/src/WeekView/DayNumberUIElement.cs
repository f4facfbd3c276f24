#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion Using directives

namespace Infragistics.Win.UltraWinSchedule.WeekView
{
    #region DayNumberUIElement Class

    /// <summary>
    /// Displays the passed in (or default) DateTime in the UltraWeekView.
    /// </summary>
    public class DayNumberUIElement : UIElement
    {
        #region Private Members

        //string to be displayed by the element
        private string displayString = "";

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Constructor for the DayNumberUIElement class
        /// </summary>
        /// <param name="parent">The parent of this UIElement.</param>
        /// <param name="displayString">The string that this UIElement will display.</param>
        public DayNumberUIElement( UIElement parent, string displayString ) : base( parent )        
        {
            this.displayString = displayString;
        }

        #endregion Constructor

        #region Private/Internal Methods

        internal void ReInitializeElement( string displayString )
        {
            // Set the day that we want to display
            this.displayString = displayString;
        }

        #endregion Private/Internal Methods

        #region Drawing and Positioning

        /// <summary>
        /// DrawImageBackground() - called by UIElement.DrawImageBackground().
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
        {
            // Do not support background image
            //
        }

        /// <summary>
        /// This method is used to draw the background color of the element.
        /// </summary>
        /// <param name="drawParams">Arguments to infragistics UIElement routines.</param>
        /// <remarks>
        /// <para class="body">
        /// UIElement.DrawBackColor() is the element routine that draws the background color of the element. All we must do is call it and it will draw the back color for us. 
        /// You should be familiar with overriding this routine because it is one of those we have to override in order to make our UIElement work properly (because the BackGround color 
        /// of the DayNumberUIElement is  always the same color as the background color of the DayUIElement to which it belongs unless that DayUIElement is selected). 
        /// </para>
        /// </remarks>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
            // Assumes this element always lives inside a DayUIElement in an UltraWeekView; any
            // other parent or control fails the casts.
            UltraWeekView week = ( UltraWeekView )this.Control;
            DayUIElement parent = ( DayUIElement )this.Parent;

            // Check whether or not the passed in date is contained in
            // the SelectedDateRanges collection.
            

            if ( week.CalendarInfo.SelectedDateRanges.Exists( parent.Date ) )
            {
                base.DrawBackColor( ref drawParams );
                return;
            }
            // Get the resolved background color of the day header.
            // 
            AppearanceData appearanceDay = new AppearanceData();
            AppearanceData appearanceDayHeader = new AppearanceData();
            AppearancePropFlags flags = 0;
            flags = (AppearancePropFlags)(AppearancePropFlags.BackColor | AppearancePropFlags.BackGradientStyle |
                AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientAlignment |
                AppearancePropFlags.BackColorAlpha );

            // Both resolutions request the same back-color flags, so the Equals comparison below
            // compares like with like.
            week.ResolveDayAppearance( parent.Date, ref appearanceDay, ref flags );

            // flags is reset because the resolve call passes it by ref and may clear the
            // properties it resolved.
            flags = (AppearancePropFlags)(AppearancePropFlags.BackColor | AppearancePropFlags.BackGradientStyle |
                AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientAlignment |
                AppearancePropFlags.BackColorAlpha );

            week.ResolveDayHeaderAppearance( parent.Date, ref appearanceDayHeader, ref flags );
						
            
            

            // If colors match then don't draw any background so it doesn't obscure non-contiguous day selection.
            // 
            if ( appearanceDay.Equals( appearanceDayHeader ) )
            {
                return;
            }					
            // There's no need to resolve the back color again.  If it needed to be refreshed, we would have already called ResolveAppearance().
            // 
            base.DrawBackColor( ref drawParams );

        }

		#endregion //Drawing and Positioning

		#region Navigation

		/// <summary>
		/// Returns true if the element's focus rect should be drawn.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is normally only used for elements that can be
		/// activated and/or selected. For elements with this capability,
		/// he DrawFocusRectPrimary is called for the element when it is
		/// activated and there is no selected element in the same level,
		/// and the FocusRect is drawn in addition to all other drawing.
		/// </p>
		/// <p class="body">Overriden properties generally use information
		/// from the last drawn state of the element in order to determine whether
		/// or not to draw the primary focus rect.
		/// </p>
		/// </remarks>
		protected override bool DrawsFocusRect
		{
			get
			{
				UltraWeekView week = ( UltraWeekView )this.Control;
				DayUIElement parent = ( DayUIElement )this.Parent;
				Day day = null;
						
				// Determine whether or not the DayUIElement containing this element is 
				// in fact the Activated element.
				//
				day = week.CalendarInfo.GetDay( parent.Date, false );
				
				if ( day != null && day.Activated )
					return true;

				return false;
			}
		}

		#endregion Navigation

		#region General

		/// <summary>
		/// Accessor method for the UIElement.BorderStyle property
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// In this override of the element's BorderStyle property, instead of returning the element's Style.BorderStyle, an enum is returned as 
		/// determined by resolution concerning the DayNumber and DayHeader border styles. 
		/// </para>
		/// </remarks>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraWeekView week = ( UltraWeekView )this.Control;

				return week.GetResolvedBorderStyleDayHeader();
			}
		}

		/// <summary>
		/// Indicates whether child elements are to be forced into the element's 
		/// rect if they fall outside them.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		#endregion General

		#region Positioning

		/// <summary>
		/// Positions the all the child elements. Overrides UIElement.PositionChildElements
		/// </summary>
		protected override void PositionChildElements()
		{
			// Child elements are rebuilt from scratch on every positioning pass; nothing from the
			// previous pass is reused.
			if (this.childElementsCollection != null) 
			{
				childElementsCollection.Clear ();
			}

			this.AddChildUIElements ();
		}

		private void AddChildUIElements ()
		{
			UltraWeekView week = (UltraWeekView)this.Control;
			DayUIElement parent = (DayUIElement)this.Parent;
			
			AppearanceData appearance		= new AppearanceData();
			AppearancePropFlags flags		= 0;

			// Requests every render property so the image, its alignment and the font data are all
			// resolved before layout.
			flags	= AppearancePropFlags.AllRenderAndCursor;


			this.InitAppearance(ref appearance, ref flags);

			ImageUIElement imageElement = null; 
			// So first we create and set up the Image if any.

            if ( appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) )
            {
                Image image = appearance.Image as System.Drawing.Image;
				if ( null != image )
				{
                    imageElement = new ImageUIElement( this, image );
					base.ChildElements.Add( imageElement );
					week.AlignImageUIElement( imageElement, week.ConvertHAlignVAlignToContentAlignment(appearance.ImageHAlign,appearance.ImageVAlign));
				}
            }

			TextUIElement textElement = new TextUIElement( this, this.displayString );
            

			// The control's font is the fallback when the appearance gives no font data or
			// CreateFont returns null.
			Font tmpFnt = week.Font;
			Font fnt = null;

            if ( appearance.HasFontData )
            {
                fnt = appearance.CreateFont( tmpFnt );
                if ( null != fnt )
                    tmpFnt = fnt;
            }

            if ( imageElement == null )
            {
                textElement.Rect = this.RectInsideBorders;
                // Bold or italic right-aligned text is inset 5 pixels from the right border so the
                // slanted or wider last glyph is not clipped.
                if ( ( tmpFnt.Bold || tmpFnt.Italic ) && appearance.TextHAlign == Infragistics.Win.HAlign.Right )
                {
                    textElement.Rect = new Rectangle( this.RectInsideBorders.Left, this.RectInsideBorders.Top, this.RectInsideBorders.Width - 5, this.RectInsideBorders.Height );
                }
            }
            else 
            {
                int left = this.RectInsideBorders.Left;
                int top = this.RectInsideBorders.Top;
                int width = this.RectInsideBorders.Width;
                int height = this.RectInsideBorders.Height;

                // Calculate the width of the dayUIElement on the existence of the image on the right or left
                //
                if ( appearance.ImageHAlign == Infragistics.Win.HAlign.Left )
                {
                    left += imageElement.Rect.Width;
                    width -= imageElement.Rect.Width;
                }
                else
                {
                    if ( appearance.ImageHAlign == HAlign.Right )
                    {
                        width -= imageElement.Rect.Width;
                    }
                }

                textElement.Rect = new Rectangle( left, top, width, height );
            }
			
            base.ChildElements.Add( textElement );

			// Only a font created here is disposed; the control's own font is left alone. The
			// TextUIElement measures text later from resolved appearance, not from this instance.
			if ( null != fnt )
				fnt.Dispose();
			
        }

		/// <summary>
		/// Called by the ResolveUIElementDrawParams so that the element can initialize its appearance
		/// </summary>
		/// <param name="appearance">Appearance struct to be initialized.</param>
		/// <param name="requestedProps">Provides a way to let the underlying system determine what needs resolving.</param>
		/// <remarks>
		/// <para class="body">
		/// In this override of InitAppearance, we make use of the UIElement.Parent property to retrieve the <b> DayUIElement </b> (the 
		/// parent of this <b> DayNumberUIElement </b>). Then, 
		/// using that parent UIElement along with the <b> DayUIElement.Date </b> we implement the InitAppearance 
		/// to set the appearance of this UIElement. 
		/// </para>
		/// </remarks>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Selected days resolve the selected header appearance so non-contiguous selections
			// look the same as contiguous ones.
			DayUIElement parent = ( DayUIElement )this.Parent;
			UltraWeekView week = ( UltraWeekView )this.Control;

			// Now that we are dealing w/ non-contiguous selection we need to check
			// to see whether the current day is within the selected range, if so then
			// we need to use the selected resolved appearance.
			//
			if ( week.IsDaySelected( parent.Date ) )
			{
				// Resolve the headers with the selected appearances instead of
				// the unselected appearances
				week.ResolveSelectedDayHeaderAppearance( parent.Date, ref appearance, ref requestedProps );
			}
			else
			{
				week.ResolveDayHeaderAppearance( parent.Date, ref appearance, ref requestedProps);
			}
		}

		/// <summary>
		/// The sides of the element where borders may be drawn.
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				// Only the bottom edge gets a border, drawing a single separator line between the
				// day number header and the day body.
				if (BorderStyle == UIElementBorderStyle.None)
					return 0;
				else
					return System.Windows.Forms.Border3DSide.Bottom;
			}
		}

		#endregion Positioning
    }

    #endregion DayNumberUIElement Class
}
