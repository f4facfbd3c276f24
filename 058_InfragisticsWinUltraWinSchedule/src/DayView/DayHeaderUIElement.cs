/*
 * Builds and paints the header for one visible day in the day view. The header holds a text child
 * showing the date and, optionally, an image child from the resolved appearance.
 * PositionChildElements resolves the appearance through the day view, asks GetDayHeaderFormat for
 * a date pattern that fits, and then lays out the image and text rectangles. DrawBackColor fills
 * the header only when more than two days are visible, using ChosenDayBackgroundColor for today
 * and OtherDayBackgroundColor otherwise. It then calls FlipBackColor to recolour this header's
 * text and that of its sibling headers. A mouse-down records the button, so a later left-button
 * double-click can end in-place editing and open the appointment dialog for this day.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using Infragistics.Win;
using Infragistics.Win.Layout;
using System.Diagnostics;



namespace Infragistics.Win.UltraWinSchedule.DayView
{   
    #region DayHeaderUIElement

    /// <summary>
    /// UI element that displays the header of a visible day in the day view control.
    /// </summary>
	public class DayHeaderUIElement : UIElement
	{
        /// <summary>
        /// Font defaults exposed to the rest of the assembly as static read-only values.
        /// </summary>
        internal static readonly string FONT_NAME       = "Tahoma";
        internal static readonly int    FONT_SIZE       = 8;
        internal static readonly DefaultableBoolean FONT_BOLD       = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean FONT_ITALIC     = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean FONT_UNDERLINE  = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean FONT_STRIKEOUT  = DefaultableBoolean.False;

        /// <summary>
        /// Index into DayView.VisibleDays. The constructor and the VisibleDayIndex setter keep it
        /// in step with PrimaryContext.
        /// </summary>
        int visibleDayIndex;

        /// <summary>
        /// OnMouseDown sets this so OnDoubleClick can tell which button started the double-click,
        /// since the double-click override receives no button.
        /// </summary>
        MouseButtons lastMouseDownButton;

        /// <summary>
        /// Background used by DrawBackColor and FlipBackColor when this header's day is today.
        /// </summary>
        public Color ChosenDayBackgroundColor = Color.FromArgb(0, 58, 44);

        public Color OtherDayBackgroundColor = Color.Transparent;

        /// <summary>
        /// Last background picked for this header. DrawBackColor writes it and paints with it, and
        /// FlipBackColor also writes it, including on sibling headers.
        /// </summary>
        public Color TheBackColor = Color.Transparent;

        /// <summary>
        /// Initializes a new <see cref="DayHeaderUIElement"/>
        /// </summary>
        /// <param name="parent">The parent element</param>
        /// <param name="visibleDayIndex">The index of the VisibleDay this object will represent</param>
        public DayHeaderUIElement( UIElement parent, int visibleDayIndex )
            : base( parent )
        {
            this.visibleDayIndex = visibleDayIndex;
            // DrawBackColor and FlipBackColor read the context back as a VisibleDay to compare its
            // date with today, so it must be the VisibleDay object and not a DateTime.
            this.PrimaryContext = this.DayView.VisibleDays[ visibleDayIndex ];
        }

        /// <summary>
        /// Draws foreground portion of the element.
        /// </summary>
        /// <param name="drawParams">Parameters that can help drawing the element.</param>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
            // no foreground. all is drawn in child elements.
        }

        /// <summary>
        /// Draws the back color portion of the element
        /// </summary>
        /// <param name="drawParams">Parameters that can help drawing the element.</param>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
            // With one or two visible days nothing is painted here, so the header keeps whatever
            // its parent drew.
            if (this.DayView.VisibleDays.Count > 2)
            {
                VisibleDay thisDay = this.PrimaryContext as VisibleDay;
                if (thisDay != null)
                {
                    // Only the date parts are compared, so the time of day in the VisibleDay's
                    // date has no effect.
                    if (thisDay.Date.Date == DateTime.Today.Date)
                        TheBackColor = ChosenDayBackgroundColor;
                    else
                        TheBackColor = OtherDayBackgroundColor;
                }
                else
                    TheBackColor = OtherDayBackgroundColor;

                Brush backColorBrush = new SolidBrush(TheBackColor);
                Rectangle rect = this.RectInsideBorders;
                // The fill stops 3 pixels short of the right edge. For example, an inner width of
                // 120 fills 117 pixels.
                rect.Width = rect.Width - 3;
                drawParams.Graphics.FillRectangle(backColorBrush, rect);
                backColorBrush.Dispose();
                // Called after painting, so the text colours of this header and its siblings
                // follow the background just chosen. FlipBackColor's own check for fewer than two
                // days cannot stop it here, because this branch needs more than two.
                this.FlipBackColor();
            }
        }

        /// <summary>
        /// Initializes an appearance object based on its defined attributes and the attributes of its parents.
        /// </summary>
        /// <param name="appearance">Appearance object to be updated with new appearance.</param>
        /// <param name="requestedProps">Flags indicating which properties need to be resolved.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // The day view's header appearance is resolved before the base element's, so its
            // settings are merged in first.
            this.DayView.ResolveDayHeaderAppearance( ref appearance, ref requestedProps );

            base.InitAppearance( ref appearance, ref requestedProps );
        }

        protected override void OnDoubleClick(bool adjustableArea)
        {
            base.OnDoubleClick(adjustableArea);

            // Both conditions must hold: the day view allows the automatic dialog, and the last
            // mouse-down before the double-click was the left button.
            if (this.DayView.AutoAppointmentDialog == true && this.lastMouseDownButton == MouseButtons.Left)
            {
                // Any in-place appointment edit is ended before the dialog opens. The true
                // argument is passed to EndCurrentEdit.
                this.DayView.InPlaceApptEditManager.EndCurrentEdit(true);

                // The dialog is opened for this header's day, looked up by VisibleDayIndex at the
                // time of the double-click.
                this.DayView.DisplayAppointmentDialog(true, this.DayView.VisibleDays[this.VisibleDayIndex].Date);
            }


        }

        protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            bool returnValue = base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            // Recorded after the base handler runs, for any button, and overwritten on every
            // press.
            this.lastMouseDownButton = e.Button;

            return returnValue;
        }

        /// <summary>
        /// Computes part of the element's appearance and bounding rectangle (normally by calling its 
        /// PositionChildElements or PositionSelf methods). This is done before the control draws the element.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Extra left shift applied when the image or text is right-aligned: 2 pixels in flat
            // mode, 4 otherwise.
            int CELL_ACTIVE_BORDER_WIDTH = 0;

            // The old children are kept so an existing TextUIElement can be reused. Clearing the
            // field makes ChildElements start empty as the layout refills it.
            UIElementsCollection oldElements    = this.ChildElements;
            this.childElementsCollection        = null;

            AppearanceData appData      = new AppearanceData();
            AppearancePropFlags flags   = AppearancePropFlags.AllRenderingRaw;
            this.InitAppearance( ref appData, ref flags );

            // An image is drawn only when the appearance's Image value is actually an Image
            // instance.
            bool bDrawImage     = appData.Image != null && appData.Image is Image;
            Image imgToDraw     = appData.Image as Image;

            // The available width is taken from visible day 0 for every header. For example, a
            // width of 120 with a 16-pixel image leaves 100 pixels for the text.
            int nSpaceAvailable = this.DayView.GetVisibleDayWidth( 0 );
            // Image rectangles use this height, capped at the image's own height when an image is
            // present.
            int nElementHeight  = this.RectInsideBorders.Height - 1;
            if ( bDrawImage ) 
            {
                nSpaceAvailable -= imgToDraw.Width + 4;
                nElementHeight = Math.Min( nElementHeight, imgToDraw.Height );
            }

            // Returns a DateTime format string picked so that every visible day's header fits in
            // nSpaceAvailable.
            string date = this.GetDayHeaderFormat( nSpaceAvailable, appData );



            // Reuses the previous text element when there is one. Its alignment is reset so the
            // header's resolved appearance decides placement again.
            TextUIElement textElement = (TextUIElement) UIElement.ExtractExistingElement( oldElements, typeof( TextUIElement ), true );
            if ( textElement == null )
                textElement = new TextUIElement( this, "foo" );
            else
            {
                // Prevent the UIElement from changing the alignment
                textElement.TextHAlign = HAlign.Default;
                textElement.TextVAlign = VAlign.Default;
            }

            Rectangle rectForElement = this.RectInsideBorders;
            Rectangle textRect       = rectForElement;

            if ( bDrawImage ) 
            {
                // determine elements
                if ( appData.ImageHAlign == HAlign.Left || appData.ImageHAlign == HAlign.Right )
                {
                    // create the image element
                    ImageUIElement imageElement = new ImageUIElement( this, imgToDraw );

                    // Left image: it starts 2 pixels in, and the text moves past it plus a 2-pixel
                    // gap. With X=0, width 100 and a 16-pixel image, the image covers 2–18 and the
                    // text starts at 18 with width 82.
                    Rectangle imageRect = rectForElement;
                    if ( appData.ImageHAlign == HAlign.Left )
                    {
                        imageRect.X += 2;
                        imageRect.Width = imgToDraw.Width;
                        imageRect.Height = nElementHeight;
                        textRect.X += imageRect.Width + 2;
                        textRect.Width -= ( imageRect.Width + 2 );
                    }
                    else
                    {
                        // Right image: it ends 2 pixels before the right edge and then shifts left
                        // by the active border width. Only the text width shrinks; the text's X is
                        // unchanged.
                        imageRect.X = imageRect.Right - imgToDraw.Width - 2;
                        imageRect.Width = imgToDraw.Width;
                        imageRect.Height = nElementHeight;
                        CELL_ACTIVE_BORDER_WIDTH = this.DayView.FlatMode ? 2 : 4;
                        imageRect.X -= CELL_ACTIVE_BORDER_WIDTH;
                        textRect.Width -= ( imageRect.Width + 2 );
                    }

                    // Vertical placement runs only when the image is shorter than the element. Top
                    // adds 2 pixels, Bottom leaves 3 pixels below, and Middle or Default centres
                    // it. For example, a height of 20 with a 16-pixel image adds 2 to Y.
                    if ( imageRect.Height < rectForElement.Height )
                    {
                        switch ( appData.ImageVAlign )
                        {
                            case VAlign.Top:
                                imageRect.Y += 2;
                                break;
                            case VAlign.Bottom:
                                imageRect.Y = rectForElement.Bottom - imageRect.Height - 3;
                                break;
                            case VAlign.Middle:
                            case VAlign.Default:
                                imageRect.Y += ( rectForElement.Height - imageRect.Height ) / 2;
                                break;
                        }
                    }

                    imageElement.Rect = imageRect;
                    this.ChildElements.Add( imageElement );
                }
            }

            Size fullTextSize = Size.Empty;
            // In .NET a lone "d" is the standard short-date pattern, so "%d" is used to measure
            // just the day number. The trailing "x" adds one character of slack to the measured
            // width.
            if ( "d".Equals( date ) )
                fullTextSize = this.DayView.MeasureString( appData, null, this.DayView.VisibleDays[ this.VisibleDayIndex ].Date.ToString( "%d" ) + "x" );
            else
                fullTextSize = this.DayView.MeasureString( appData, null, this.DayView.VisibleDays[ this.VisibleDayIndex ].Date.ToString( date ) + "x" );

            int fullTextSizeWidth = fullTextSize.Width;
            // A centred image sits inside the text area, so its width plus a 4-pixel gap counts
            // toward the width to fit.
            if ( bDrawImage ) 
                if ( appData.ImageHAlign == HAlign.Center || appData.ImageHAlign == HAlign.Default )
                    fullTextSizeWidth += imgToDraw.Width + 4;

            // adjust textrect
            if ( appData.TextHAlign != HAlign.Left && fullTextSizeWidth < textRect.Width )
            {
                // The text area is narrowed to the measured width only when it is not left-aligned
                // and the text fits. Right alignment puts it flush right minus the border width.
                // Otherwise it is centred: a width of 100 with text of 60 adds 20 to X.
                if ( appData.TextHAlign == HAlign.Right )
                {
                    textRect.X = textRect.Right - fullTextSizeWidth;
                    CELL_ACTIVE_BORDER_WIDTH = this.DayView.FlatMode ? 2 : 4;
                    textRect.X -= CELL_ACTIVE_BORDER_WIDTH;
                }
                else 
                {
                    textRect.X += ( textRect.Width - fullTextSizeWidth ) / 2;
                }
                textRect.Width = fullTextSizeWidth;
            }

            if ( bDrawImage ) 
            {
                // A centred image is placed at the left of the already-narrowed text area, and the
                // text then moves right by the image width plus 4.
                if ( appData.ImageHAlign == HAlign.Center || appData.ImageHAlign == HAlign.Default )
                {
                    // create the image element
                    ImageUIElement imageElement = new ImageUIElement( this, imgToDraw );

                    Rectangle imageRect = textRect;
                    imageRect.X += 2;
                    imageRect.Width = imgToDraw.Width;
                    imageRect.Height = nElementHeight;

                    // The image is aligned vertically only when it is at least 3 pixels shorter
                    // than the text area; otherwise it stays at the top of the text area.
                    if ( imageRect.Height + 2 < textRect.Height )
                    {
                        switch ( appData.ImageVAlign )
                        {
                            case VAlign.Top:
                                imageRect.Y += 2;
                                break;
                            case VAlign.Bottom:
                                imageRect.Y = textRect.Bottom - imageRect.Height - 3;
                                break;
                            case VAlign.Middle:
                            case VAlign.Default:
                                imageRect.Y += ( textRect.Height - imageRect.Height ) / 2;
                                break;
                        }
                    }

                    imageElement.Rect = imageRect;
                    this.ChildElements.Add( imageElement );

                    textRect.X += imageRect.Width + 4;
                    textRect.Width -= ( imageRect.Width + 4 );
                }
            }

            textElement.Rect = textRect;
            // The text is produced from the same format string that GetDayHeaderFormat chose.
            textElement.Text = this.DayView.VisibleDays[ this.VisibleDayIndex ].Date.ToString( date );
            // The tag is set on the owning control, which all headers share, so it ends up holding
            // the date of whichever header was positioned last.
            if ( null != textElement.Control )
                textElement.Control.Tag = this.DayView.VisibleDays[ this.VisibleDayIndex ].Date;

            this.ChildElements.Add( textElement );
        }

        /// <summary>
        /// Returns the string needed to be passed into DateTime.ToString(fmt) call which will result in a date string that will fit into available space.
        /// </summary>
        /// <param name="availableSpace"></param>
        /// <param name="appearanceData"></param>
        /// <returns></returns>
        internal string GetDayHeaderFormat( int availableSpace, AppearanceData appearanceData )
        {
            // figure out the actual space needed for this element, including the image, the hpadding,
            // and the X adjustments made for this elements's position.  Then test the length by creating
            // a date string and measuring it.  If it is farther than the space left in the control,
            // then proceed to the next header format.

            bool fail = false;

            // A reference Graphics of the day view is used only to measure candidate strings.
            using ( Graphics g = DrawUtility.CreateReferenceGraphics( this.DayView ) )
            {
                // When the appearance yields no font, the control's font is used and is not
                // disposed afterwards.
                Font font = appearanceData.CreateFont( this.DayView.Font );
                bool disposeFont = true;
                if ( null == font )
                {
                    font = this.DayView.Font;
                    disposeFont = false;
                }

                try
                {
                    string date = string.Empty;

                    // Tries successively shorter forms of the culture's LongDatePattern. Case 0
                    // keeps the year only when a single day is visible. Case 1 also shortens
                    // "MMMM" to "MMM". Case 2 also shortens "dddd" to "ddd". Case 3 removes month
                    // tokens, shortens the weekday, turns a lone "d" into "dd", and drops commas
                    // and double spaces.
                    for ( int i = 0; i < 4; i++ )
                    {
                        fail = false;

                        switch ( i )
                        {
                            case 0:
                                date = DateTimeFormatInfo.CurrentInfo.LongDatePattern;
                                if ( this.DayView.VisibleDays.Count > 1 )
                                    UltraScheduleControlBase.StripYearPortionFromFormatString( ref date );
                                UltraScheduleControlBase.CleanFormatString( ref date );
                                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref date );
                                break;
                            case 1:
                                date = DateTimeFormatInfo.CurrentInfo.LongDatePattern;
                                UltraScheduleControlBase.StripYearPortionFromFormatString( ref date );
                                UltraScheduleControlBase.CleanFormatString( ref date );
                                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref date );
                                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "MMMM", "MMM", ref date );
                                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref date );
                                break;
                            case 2:
                                date = DateTimeFormatInfo.CurrentInfo.LongDatePattern;
                                UltraScheduleControlBase.StripYearPortionFromFormatString( ref date );
                                UltraScheduleControlBase.CleanFormatString( ref date );
                                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref date );
                                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "MMMM", "MMM", ref date );
                                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref date );
                                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( @"dddd", @"ddd", ref date );
                                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref date );
                                break;
                            case 3:
                                date = DateTimeFormatInfo.CurrentInfo.LongDatePattern;
                                UltraScheduleControlBase.StripYearPortionFromFormatString( ref date );
                                UltraScheduleControlBase.CleanFormatString( ref date );
                                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref date );
                                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "M", string.Empty, ref date );
                                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref date );
                                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( @"dddd", @"ddd", ref date );
                                // A lone "d" would be read as the standard short-date pattern, so
                                // it is widened to the two-digit day.
                                if ( "d" == date )
                                    date = "dd";
                                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( ",", string.Empty, ref date );
                                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "  ", " ", ref date );
                                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref date );

                                break;
                            default:
                                date = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                                UltraScheduleControlBase.StripYearPortionFromFormatString( ref date );
                                UltraScheduleControlBase.CleanFormatString( ref date );
                                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref date );
                                break;
                        }

                        string format = string.Empty;
                        // dayFormat holds the candidate for this header's own day. It is returned
                        // only if every visible day passes the width test.
                        string dayFormat = date;
                        // Every visible day is measured, not only this one, so all headers settle
                        // on the same level of shortening. The first day that is too wide rejects
                        // the candidate.
                        for ( int j = 0; j < this.DayView.VisibleDays.Count; j++ )
                        {
                            format = date;

                            // Custom day-of-week and month descriptions are applied for each date
                            // before measuring, so the measured text matches what will be shown.
                            this.DayView.ApplyDayOfWeekDescriptionToFormatString( this.DayView.VisibleDays[ j ].Day.Date, ref format );
                            this.DayView.ApplyMonthOfYearDescriptionToFormatString( this.DayView.VisibleDays[ j ].Day.Date, ref format );

                            Size sz = g.MeasureString( this.DayView.VisibleDays[ j ].Day.Date.ToString( format ), font ).ToSize( );
                            if ( sz.Width > availableSpace )
                            {
                                fail = true;
                                break;
                            }

                            // The substitutions are also applied to the returned format for this
                            // header's own day.
                            if ( j == this.VisibleDayIndex )
                            {
                                // The same substitutions are applied to the returned format for
                                // this header's own day.
                                this.DayView.ApplyDayOfWeekDescriptionToFormatString( this.DayView.VisibleDays[ j ].Day.Date, ref dayFormat );
                                this.DayView.ApplyMonthOfYearDescriptionToFormatString( this.DayView.VisibleDays[ j ].Day.Date, ref dayFormat );
                            }
                        }

                        if ( !fail )
                            return dayFormat;
                    }

                    // When no candidate fits, the year-stripped ShortDatePattern is returned
                    // without measuring it and without the description substitutions.
                    date = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                    UltraScheduleControlBase.StripYearPortionFromFormatString( ref date );
                    UltraScheduleControlBase.CleanFormatString( ref date );
                    UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref date );
                    return date;
                }
                finally
                {
                    g.Dispose( );

                    // Only a font created by CreateFont above is disposed; the control's own font
                    // is left alone.
                    if ( disposeFont )
                        font.Dispose( );
                }
            }
        }

        internal void SetPrimaryContext(object context)
        {
            this.PrimaryContext = context;
        }

        /// <summary>
        /// The element always assumes its control is an UltraDayView. The assert only runs in debug
        /// builds, and the cast fails on any other control.
        /// </summary>
        internal UltraDayView DayView
        {
            get
            {
                System.Diagnostics.Debug.Assert(this.Control is UltraDayView);
                return (UltraDayView)this.Control;
            }
        }

        /// <summary>
        /// Setting the index also re-points PrimaryContext at the matching VisibleDay, so the index
        /// must be valid in VisibleDays.
        /// </summary>
        internal int VisibleDayIndex
        {
            set
            {
                this.visibleDayIndex = value;
                this.PrimaryContext = this.DayView.VisibleDays[value];
            }
            get
            {
                return this.visibleDayIndex;
            }
        }

        private void FlipBackColor()
        {
            // With fewer than two visible days, no recolouring is done.
            if (this.DayView.VisibleDays.Count < 2)
                return;

            DayHeaderAreaUIElement headerArea = this.Parent as DayHeaderAreaUIElement;

			if ( headerArea != null )
            {
                // Every other child of the header area is reset to OtherDayBackgroundColor, and
                // its first child, when it is a text element, gets white back and black fore
                // colours.
                for (int i = 0; i < headerArea.ChildElements.Count; i++)
                {
                    DayHeaderUIElement headerElement =
                        headerArea.ChildElements[i] as DayHeaderUIElement;
                    if (headerElement != this)
                    {
                        headerElement.TheBackColor = OtherDayBackgroundColor;
                        if (headerElement.ChildElements.Count > 0)
                        {
                            // Child 0 is the text element only when no left- or right-aligned
                            // image was added first. Otherwise the cast yields null and the
                            // colours are left unchanged.
                            TextUIElementBase textElem = headerElement.ChildElements[0] as TextUIElementBase;

							if ( textElem != null )
                            {
                                textElem.BackColor = Color.White;
                                textElem.ForeColor = Color.Black;
                            }
                        }
                    }
                }
            }

            VisibleDay thisDay = this.PrimaryContext as VisibleDay;
            if (thisDay != null)
            {
                // Today's header takes ChosenDayBackgroundColor. Its text gets white fore colour
                // and a fixed back colour equal to that field's initial value rather than the
                // field itself.
                if (thisDay.Date.Date == DateTime.Today.Date)
                {
                    TheBackColor = ChosenDayBackgroundColor;
                    if (this.ChildElements.Count > 0)
                    {
                        TextUIElementBase textElem = this.ChildElements[0] as TextUIElementBase;

						if ( textElem != null )
                        {
                            textElem.BackColor = Color.FromArgb(0, 58, 44);
                            textElem.ForeColor = Color.White;
                        }
                    }
                }
                else
                    TheBackColor = OtherDayBackgroundColor;
            }
            else
                TheBackColor = OtherDayBackgroundColor;
        }
    }
    #endregion
}
