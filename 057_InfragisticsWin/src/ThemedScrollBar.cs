using System;
using System.Windows.Forms;
using ImgList = System.Windows.Forms.ImageList;
using System.Drawing;
using Infragistics.Shared;
using System.Security.Permissions;

namespace Infragistics.Win
{
	/// <summary>
	/// Used to perform theme-drawing of scrollbars.
	/// </summary>
	public class ThemedScrollBar : ThemeItemBase
	{
		/// <summary>
		/// 17 pixels is the default smallest thumb length that still shows a grip.
		/// </summary>
		private int minThumbGripSize = 17;

		internal ThemedScrollBar():base("SCROLLBAR")
		{ 
		}
        
		/// <summary>
		/// Gets or sets the minimum size of the scroll thumb (in pixels) at which the thumb 
		/// grip image will be drawn. When the thumb is smaller than the specified size the grip
		/// will not be drawn.
		/// </summary>
		public int MinimumThumbGripSize
		{
			get
			{
				return this.minThumbGripSize;
			}
			set
			{
				if ( value == this.minThumbGripSize )
					return;

				// Only values of 1 or more are accepted. The equality check comes first, so
				// setting the current value never throws.
				if ( value < 1 )
					throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_132") );

				this.minThumbGripSize = value;
			}
		}

		/// <summary>
		/// Maps button flags to the scrollbar's 1-based theme states. The order gives Inactive
		/// priority over pressed, and pressed over hot.
		/// </summary>
		private int ScrollStateFromButtonState( UIElementButtonState buttonState )
		{
			int state = 0;
			if ( ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
				state = 4;  // SBSTATE_DISABLED
			else if ( ( buttonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
				state = 3;  // SBSTATE_PUSHED
			else if ( ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver )
				state = 2;  // SBSTATE_HOT
			else
				state = 1;  // SBSTATE_NORMAL
			return state;
		}
		
		/// <summary>
		/// Used to draw a themed scroll button.
		/// </summary>
		/// <param name="direction">The scroll arrow direction.</param>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="rect">Rectangle structure that contains the rectangle for the background.</param>
		/// <param name="clipRect">Rectangle structure that contains the clipping rectangle.</param>
		/// <param name="buttonState">State of the button.</param>
		/// <returns>True if the theme was drawn; otherwise false.</returns>
		public bool DrawScrollButton( ScrollButton direction, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState )
		{
			int state = 0;
			// The same mapping as ScrollStateFromButtonState, written out inline; the two must
			// stay in step.
			if ( ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
				state = 4;  // SBSTATE_DISABLED
			else if ( ( buttonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
				state = 3;  // SBSTATE_PUSHED
			else if ( ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver )
				state = 2;  // SBSTATE_HOT
			else
				state = 1;  // SBSTATE_NORMAL

			// Arrow states come in groups of four per direction, in the order up, down, left,
			// right. For example, Left with hot (2) gives state 10. Any direction that is not
			// Down, Left or Right keeps the up states 1 to 4.
			if ( direction == ScrollButton.Down )
				state += 4;			// ABS_DOWN* states
			else if ( direction == ScrollButton.Left )
				state += 8;			// ABS_LEFT* states
			else if ( direction == ScrollButton.Right )
				state += 12;		// ABS_RIGHT* states

			return this.DrawThemeBackground( ref drawParams, 1, state, rect, clipRect ); // SBP_ARROWBTN
		}

		/// <summary>
		/// Used to draw a vertical or horizontal themed scroll thumb.
		/// </summary>
		/// <param name="orientation">The scroll orientation.</param>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="rect">Rectangle structure that contains the rectangle for the background.</param>
		/// <param name="clipRect">Rectangle structure that contains the clipping rectangle.</param>
		/// <param name="buttonState">State of the button.</param>
		/// <returns>True if the theme was drawn; otherwise false.</returns>
		public bool DrawScrollThumb( Orientation orientation, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState ) 
		{ 
			return this.DrawScrollThumb( orientation, ref drawParams, rect, clipRect, buttonState, true ); 
		}
		
		/// <summary>
		/// Used to draw a vertical or horizontal themed scroll thumb.
		/// </summary>
		/// <param name="orientation">The scroll orientation.</param>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="rect">Rectangle structure that contains the rectangle for the background.</param>
		/// <param name="clipRect">Rectangle structure that contains the clipping rectangle.</param>
		/// <param name="buttonState">State of the button.</param>
		/// <param name="drawThumbGrip">True if the thumb grip should be drawn.</param>
		/// <returns>True if the theme was drawn; otherwise false.</returns>
		public bool DrawScrollThumb( Orientation orientation, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, 
			UIElementButtonState buttonState, bool drawThumbGrip ) 
		{
			int gripPartId, thumbPartId, thumbState;

			// Unlike the arrow buttons, the thumb counts as pushed on MouseDown alone, even when
			// the mouse is not over it.
			if ( ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
				thumbState = 4;  // SBSTATE_DISABLED
			else if ( ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown )
				thumbState = 3;  // SBSTATE_PUSHED
			else if ( ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver )
				thumbState = 2;  // SBSTATE_HOT
			else
				thumbState = 1;  // SBSTATE_NORMAL


			bool isVertical = ( orientation == Orientation.Vertical );
			if ( isVertical )
			{
				gripPartId = 9;		// SBP_GRIPPERVERT
				thumbPartId = 3;	// SBP_THUMBBTNVERT
			}
			else
			{
				gripPartId = 8;		// SBP_GRIPPERHORZ
				thumbPartId = 2;	// SBP_THUMBBTNHORZ
			}

			// Draw the thumb part background.
			if ( this.DrawThemeBackground( ref drawParams, thumbPartId, thumbState, rect, clipRect ) )
			{
				// check to see if we should draw the grip.  
				if ( drawThumbGrip )
				{
					// The grip is measured along the scroll axis: height for vertical and width
					// for horizontal.
					int size		= isVertical ? rect.Height : rect.Width;

					// The grip is drawn over the whole thumb rectangle in the thumb's state. Its
					// own result is ignored, so true means only that the thumb was drawn.
					if ( size >= this.minThumbGripSize )
						this.DrawThemeBackground( ref drawParams, gripPartId, thumbState, rect, clipRect );
				}
				return true;
			}
			else
				return false;
		}
		
		/// <summary>
		/// Used to draw a vertical or horizontal themed scroll track.
		/// </summary>
		/// <param name="orientation">The scroll orientation.</param>
		/// <param name="topLeft">True to draw the top or left portion of the empty scrollbar area; false to draw the bottom or right portion.</param>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="rect">Rectangle structure that contains the rectangle for the background.</param>
		/// <param name="clipRect">Rectangle structure that contains the clipping rectangle.</param>
		/// <param name="buttonState">State of the button.</param>
		/// <returns>True if the theme was drawn; otherwise false.</returns>
		public bool DrawScrollTrack( Orientation orientation, bool topLeft, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState )
		{
			int state = this.ScrollStateFromButtonState( buttonState );
			int partId;
			// topLeft chooses the upper track part and otherwise the lower part. Horizontal parts
			// are 4 and 5, and vertical parts are 6 and 7.
			if ( orientation == Orientation.Horizontal )
				partId = topLeft ? 5 : 4;  // SBP_UPPERTRACKHORZ : SBP_LOWERTRACKHORZ
			else
				partId = topLeft ? 7 : 6;   // SBP_UPPERTRACKVERT : SBP_LOWERTRACKVERT

			return this.DrawThemeBackground(  ref drawParams, partId, state, rect, clipRect );
		}
		
		/// <summary>
		/// Used to draw a themed text edit sizing grip.
		/// </summary>
		/// <param name="left">True to draw the left most size box; otherwise it will draw the right-most size box.</param>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="rect">Rectangle structure that contains the rectangle for the background.</param>
		/// <param name="clipRect">Rectangle structure that contains the clipping rectangle.</param>
		/// <returns>True if the theme was drawn; otherwise false.</returns>
		public bool DrawSizeBox( bool left,  ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{

			int partId = 10;		// SBP_SIZEBOX
			// The size box has only two alignment states and ignores any button state.
			int state = left ? 2 : 1;	// SZB_LEFTALIGN : SZB_RIGHTALIGN
			
			return this.DrawThemeBackground( ref drawParams, partId, state, rect, clipRect );
		}
	}
}
