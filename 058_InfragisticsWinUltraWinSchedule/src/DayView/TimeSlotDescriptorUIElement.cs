/*
 * Draws one descriptor of the time column: a label for its first time slot, plus divider lines and
 * minute marks between its slots. When a descriptor covers several slots, layout places an hour
 * element next to a minute element showing "00" or am/pm. When it covers a single slot, one hour
 * element carries full text such as "9:00" or "12 PM". The parent area sets the indices and flags
 * on creation or reuse in every pass. Double-clicks and selection map to the TimeSlotUIElement
 * nearest the cursor, and the hour format comes from the current culture's long time pattern.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	public class TimeSlotDescriptorUIElement : UIElement
	{
		/// <summary>
		/// Index into DayView.TimeSlots of this descriptor's first slot; that slot may lie above
		/// the visible area.
		/// </summary>
		private int firstTimeSlotIndex; 
		/// <summary>
		/// Equals firstTimeSlotIndex unless the descriptor is partly scrolled off.
		/// </summary>
		private int firstVisibleTimeSlotIndex;
		private bool isFirstDescriptor;
		/// <summary>
		/// In the 12-hour multi-slot layout, this flag makes the minute element show am/pm instead
		/// of "00".
		/// </summary>
		private bool isFirstCompletelyVisibleDescriptor;
		/// <summary>
		/// When set, an extra divider line is drawn along the bottom edge.
		/// </summary>
		private bool isLastDescriptor;
		/// <summary>
		/// Recorded on mouse-down so that OnDoubleClick acts only for the left button.
		/// </summary>
		private MouseButtons lastMouseDownButton;

        /// <summary>
        /// The small set is used by HourUIElement.SetFontAppearanceDefaults when useLargeFont is
        /// false.
        /// </summary>
        internal static readonly string	SMALL_FONT_NAME				= "Tahoma";
        internal static readonly int		SMALL_FONT_SIZE				= 8;
        internal static readonly DefaultableBoolean	SMALL_FONT_BOLD				= DefaultableBoolean.False;
        internal static readonly DefaultableBoolean	SMALL_FONT_ITALIC			= DefaultableBoolean.False;
        internal static readonly DefaultableBoolean	SMALL_FONT_UNDERLINE		= DefaultableBoolean.False;
        internal static readonly DefaultableBoolean	SMALL_FONT_STRIKEOUT		= DefaultableBoolean.False;

        internal static readonly string	LARGE_FONT_NAME				= "Tahoma";
        internal static readonly int		LARGE_FONT_SIZE				= 16;
        internal static readonly DefaultableBoolean	LARGE_FONT_BOLD				= DefaultableBoolean.False;
        internal static readonly DefaultableBoolean	LARGE_FONT_ITALIC			= DefaultableBoolean.False;
        internal static readonly DefaultableBoolean	LARGE_FONT_UNDERLINE		= DefaultableBoolean.False;
        internal static readonly DefaultableBoolean	LARGE_FONT_STRIKEOUT		= DefaultableBoolean.False;

		public TimeSlotDescriptorUIElement(UIElement parent, int firstTimeSlotIndex, int firstVisibleTimeSlotIndex, bool isFirstDescriptor, bool isFirstCompletelyVisibleDescriptor, bool isLastDescriptor) : base(parent)
		{
			this.firstTimeSlotIndex = firstTimeSlotIndex;
			this.firstVisibleTimeSlotIndex = firstVisibleTimeSlotIndex;
			this.isFirstDescriptor = isFirstDescriptor;
			this.isFirstCompletelyVisibleDescriptor = isFirstCompletelyVisibleDescriptor;
			this.isLastDescriptor = isLastDescriptor;
		}


		protected override void PositionChildElements()
		{
			UIElementsCollection oldChildElements = this.ChildElements;
			this.childElementsCollection = null;

			
			HourUIElement hourElement;

			hourElement = (HourUIElement)UIElement.ExtractExistingElement (oldChildElements, typeof(HourUIElement), true );
			
			if ( hourElement == null )
				hourElement = new HourUIElement (this );

			System.Globalization.DateTimeFormatInfo dtfi = System.Globalization.DateTimeFormatInfo.CurrentInfo;
			string hourPattern = HourPattern;
			bool is24 = Is24Hour;

            System.Drawing.Rectangle r;

			// Multi-slot layout: the hour and the minute or designator sit in separate elements.
			if ( this.DayView.TimeSlotsPerDescriptor > 1 )
			{
				// Shows the hour only. Example: the pattern "h " formats 9 o'clock as "9 ",
				// trimmed to "9".
				hourElement.Text = FirstTimeSlot.StartTime.ToString(hourPattern).Trim();
                
				// determine location
				r = this.RectInsideBorders;

                int hourElementRight = this.Parent.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding - this.DayView.TimeSlotDescriptorAreaMetrics.ShortDividerLineLength;
				r.X = hourElementRight 
					- ( this.DayView.TimeSlotDescriptorAreaMetrics.HourSize.Width + 2 );
				r.X += 8;
				r.Width = this.DayView.TimeSlotDescriptorAreaMetrics.HourSize.Width + 2;
				hourElement.Rect = r;

				hourElement.TextHAlign = HAlign.Right;
				hourElement.TextVAlign = VAlign.Middle;

				this.ChildElements.Add (hourElement);

				MinuteUIElement minElement;

				minElement = (MinuteUIElement)UIElement.ExtractExistingElement (oldChildElements, typeof(MinuteUIElement), true );
			
				if ( minElement == null )
					minElement = new MinuteUIElement (this );

				// determine correct minute text.
                if (!is24)
                {
                    // In 12-hour time, am/pm appears only on the first completely visible
                    // descriptor or at noon; any hour above 11 gives PM. Every other descriptor
                    // shows "00".
                    if (this.isFirstCompletelyVisibleDescriptor || this.FirstTimeSlot.StartTime.Hour == 12)
                    {
						if ( this.FirstTimeSlot.StartTime.Hour > 11 )
							minElement.Text = dtfi.PMDesignator.ToLower(System.Globalization.CultureInfo.CurrentCulture); 
						else
							minElement.Text = dtfi.AMDesignator.ToLower(System.Globalization.CultureInfo.CurrentCulture);
					}
					else
						minElement.Text = "00";
				}
				else
                {
					minElement.Text = "00";
                }
	
				minElement.TextHAlign = HAlign.Center;
				minElement.TextVAlign = VAlign.Middle;

				// determine location
				r = this.RectInsideBorders;

				// Starts MinuteSize.Width plus 1 pixel left of the inner right edge minus padding,
				// runs to the inner right edge, and is one slot tall minus the 1 pixel below the
				// divider.
				int minElementLeft = this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding; 
				r.X = minElementLeft
					- this.DayView.TimeSlotDescriptorAreaMetrics.MinuteSize.Width;
				r.X -= 1;
				r.Y += 1;
                r.Height = this.DayView.TimeSlotHeight - 1;
				r.Width = this.RectInsideBorders.Right - r.X;

				minElement.Rect= r;
	
				this.ChildElements.Add (minElement);

			}
			else
			{
				string text;

				// determine correct hour text.
				if ( is24 || (this.FirstTimeSlot.StartTime.Hour % 12) != 0)
				{
					text = FirstTimeSlot.StartTime.ToString(hourPattern).Trim();
					text += System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator;
					text += "00";
				}
				else
				{
					if ( this.FirstTimeSlot.StartTime.Hour == 0 )
					{
						text = string.Format( "{0} {1}", FirstTimeSlot.StartTime.ToString(hourPattern).Trim(), dtfi.AMDesignator);
					}
					else
					{
						text = string.Format( "{0} {1}", FirstTimeSlot.StartTime.ToString(hourPattern).Trim(), dtfi.PMDesignator);
					}
				}
			
				hourElement.Text = text;
				r = this.RectInsideBorders;

				// Leaves a 5-pixel right margin and sits one pixel below the top divider.
				r.Width -= 5;				
				r.Y += 1;
                r.Height = this.DayView.TimeSlotHeight - 1;

				hourElement.Rect= r;

				hourElement.TextHAlign = HAlign.Right;

				hourElement.TextVAlign = VAlign.Middle;
				this.ChildElements.Add (hourElement);
			}
			
		}

        public TimeSlot FirstTimeSlot
		{
			get
			{
				// An index past the last slot throws ArgumentException; a negative index is not
				// checked here.
				if ( this.firstTimeSlotIndex > this.DayView.TimeSlots.Count -1 )
					throw new ArgumentException();

				return this.DayView.TimeSlots[this.firstTimeSlotIndex];
			}
		}

		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Pen pen;

			// draw a divider line for each section in the day
			pen = drawParams.GetPen (DrawCache.PenType.Solid, this.DayView.TimeSlotDescriptorAreaDividerLineColor);

			// brush for numbers
			Brush brush = new SolidBrush(this.DayView.TimeSlotDescriptorAppearance.ForeColor); 
            // The number font is always 8.25 points and takes only the name, bold and italic
            // settings from the descriptor appearance. If constructing it throws, regular Arial is
            // used instead.
            bool isItalic = this.DayView.TimeSlotDescriptorAppearance.FontData.Italic == DefaultableBoolean.True;
            bool isBold = this.DayView.TimeSlotDescriptorAppearance.FontData.Bold == DefaultableBoolean.True;
            bool isBoldItalic = isItalic && isBold;
			string fontName = this.DayView.TimeSlotDescriptorAppearance.FontData.Name;
			Font numberFont;
			try
			{				
				if (isBoldItalic)
					numberFont = new Font(fontName, 8.25f, FontStyle.Bold|FontStyle.Italic);
				else
					if(isItalic)
						numberFont = new Font(fontName, 8.25f, FontStyle.Italic);
				else 
					if(isBold)
						numberFont = new Font(fontName, 8.25f, FontStyle.Bold);
				else
						numberFont = new Font(fontName, 8.25f);
			}
			catch
			{
                numberFont = new Font("Arial", 8.25f);
			}
					
			// Top divider, drawn between the left and right paddings.
			drawParams.Graphics.DrawLine (pen,
				new Point (this.RectInsideBorders.X + this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding, this.RectInsideBorders.Y),
				new Point (this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding, this.RectInsideBorders.Y ));

			for ( int i = 0; i < this.DayView.TimeSlotsPerDescriptor; i++ )
			{
				int top = this.RectInsideBorders.Y + (i * this.DayView.TimeSlotHeight);

				// A row whose top coincides with the descriptor area's top gets a full-width line,
				// so a partly scrolled descriptor still shows a divider at the visible edge.
				if ( top == this.ControlElement.GetDescendant ( typeof ( TimeSlotDescriptorAreaUIElement ) ).Rect.Top )
                {
                    drawParams.Graphics.DrawLine(pen,
					    new Point (this.RectInsideBorders.X + this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding, top ),
					    new Point (this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding, top));
                }

				// Marks are drawn between slots, never after the last one.
				if ( i != this.DayView.TimeSlotsPerDescriptor - 1 )
				{
					// In time-selection combo mode only the short line is drawn, with no minute
					// numbers.
					if(this.DayView.UseAsTimeSelectionComboControl)
					{
						drawParams.Graphics.DrawLine (pen,
						new Point (this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.ShortDividerLineLength + 10, this.RectInsideBorders.Y + (i+1)* this.DayView.TimeSlotHeight),
						new Point (this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding, this.RectInsideBorders.Y + (i+1)* this.DayView.TimeSlotHeight));
					}
					else
					{
						string str="";
						// The minute label is 60/TimeSlotsPerDescriptor*(i+1), padded to two
						// digits. Example: 4 slots give 15, 30 and 45; 12 slots give 05, 10 and so
						// on.
						if(60/this.DayView.TimeSlotsPerDescriptor * (i+1)<10)
							str+="0";
						str+=(60/this.DayView.TimeSlotsPerDescriptor * (i+1)).ToString();
						// The number is drawn 3 pixels right of the short line's start and 2
						// pixels below the slot boundary; the line itself begins 10 pixels in.
						drawParams.Graphics.DrawString(str, numberFont, brush,
							new Point (this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.ShortDividerLineLength +3, this.RectInsideBorders.Y + (i+1)* this.DayView.TimeSlotHeight+2));							
						
						drawParams.Graphics.DrawLine (pen,
							new Point (this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.ShortDividerLineLength + 10, this.RectInsideBorders.Y + (i+1)* this.DayView.TimeSlotHeight),
							new Point (this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding , this.RectInsideBorders.Y + (i+1)* this.DayView.TimeSlotHeight));						
					}
				}
			}

			// Only the last descriptor closes the column with a bottom line.
			if ( this.IsLastDescriptor )
			{
				drawParams.Graphics.DrawLine (pen,
					new Point (this.RectInsideBorders.X + this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding, this.RectInsideBorders.Bottom ),
					new Point (this.RectInsideBorders.Right - this.DayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding, this.RectInsideBorders.Bottom));
			}
			brush.Dispose();
			numberFont.Dispose();
		}

		protected override void OnDoubleClick (bool adjustableArea)
		{	
			// The dialog opens only when AutoAppointmentDialog is on and the last mouse-down was
			// the left button; any in-place edit is ended first.
			base.OnDoubleClick (adjustableArea);
						
			if(this.DayView.AutoAppointmentDialog && lastMouseDownButton == MouseButtons.Left)
			{
				this.DayView.InPlaceApptEditManager.EndCurrentEdit(true);

				// Show the Appointment Dialog if the base didn't handle this.
				Point pt = this.DayView.PointToClient(Control.MousePosition);

				// The cursor position picks the nearest time slot; when none is found, no dialog
				// is shown.
				TimeSlotUIElement timeSlotUI = this.DayView.TimeSlotNearestPoint(pt, false);
				if (timeSlotUI != null)
					this.DayView.DisplayAppointmentDialog(false, timeSlotUI.StartDateTime);
				
			}
		}	

		/// <summary>
		/// Called when a mouse button is pressed inside the <see cref="UIElement"/>; stores the button that was pressed.
		/// </summary>
		/// <param name="e"><see cref="System.Windows.Forms.MouseEventArgs"/> describing the state of the mouse when the button is pressed</param>
		/// <param name="adjustableArea">True if the position of the mouse suggests that a moveable border is being hit.</param>
		/// <param name="captureMouseForElement">If set then the mouse will be captured for the UIElement specified.</param>
		/// <returns>Returns true if the element handled the input.</returns>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{							
			// The button is recorded after the base handler runs, and the base result is returned
			// unchanged.
			bool retVal = base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			lastMouseDownButton = e.Button;
			return retVal;

		}			

		public override ISelectableItem SelectableItem
		{
			get
			{	
				// Selection resolves to the SelectableItem of the TimeSlotUIElement nearest the
				// cursor, or null when no slot is found.
				Point pt = this.DayView.PointToClient (Control.MousePosition);

				TimeSlotUIElement timeSlotUI = this.DayView.TimeSlotNearestPoint (pt, false);
				if (timeSlotUI != null)
					return timeSlotUI.SelectableItem;

				return null;
			}
		}

		internal UltraDayView DayView
		{
			get { return (UltraDayView)this.Control; }
		}

		internal int FirstTimeSlotIndex
		{
			get { return this.firstTimeSlotIndex; }
			set { this.firstTimeSlotIndex = value; }
		}

		internal int FirstVisibleTimeSlotIndex
		{
			get { return this.firstVisibleTimeSlotIndex; }
			set { this.firstVisibleTimeSlotIndex = value; }
		}

		internal bool IsFirstDescriptor
		{
			get { return this.isFirstDescriptor; }
			set { this.isFirstDescriptor = value; }
		}

		internal bool IsFirstCompletelyVisibleDescriptor
		{
			get { return this.isFirstCompletelyVisibleDescriptor; }
			set { this.isFirstCompletelyVisibleDescriptor = value; }
		}

		internal bool IsLastDescriptor
		{
			get { return this.isLastDescriptor; }
			set { this.isLastDescriptor = value; }
		}

        /// <summary>
        /// Created once on first use and shared by all instances.
        /// </summary>
        static System.Text.RegularExpressions.Regex regex = null;

		/// <summary>
		/// Returns the first run of h or H in the current long time pattern. A single letter gets a
		/// trailing space because a one-character .NET format string is read as a standard format
		/// specifier; callers trim the result. Example: "h:mm:ss tt" gives "h ", "HH:mm:ss" gives
		/// "HH", and no match gives "h ".
		/// </summary>
		private static string HourPattern
		{

            get
            {
                if (regex == null)
                {
                    regex = new System.Text.RegularExpressions.Regex(@"(h+|H+)", System.Text.RegularExpressions.RegexOptions.Compiled);
                }
                System.Text.RegularExpressions.Match match = regex.Match (System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern);
                if (!match.Success)
                {
                    return "h ";
                }
                if (match.Captures[0].Length == 1)
                {
                    return match.Captures[0].Value + " ";
                }
                else
                {
                    return match.Captures[0].Value;
                }
            }
        }

		private static bool Is24Hour
		{
			get
			{
				string s = HourPattern;
				// True when the hour pattern contains an uppercase H, such as "HH".
				return s != null && s.IndexOf('H') >= 0;
			}
		}	
	}	
}
