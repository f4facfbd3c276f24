using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	/// <summary>
	/// Serves as the ui element that draws the area at the top left corner for each
	/// <see cref="Infragistics.Win.UltraWinSchedule"/> control.
	/// </summary>
    public class TopLeftAreaUIElement : UIElement
    {
		#region Private Members
        //
		// none
        //
		#endregion Private Members

		#region Constructor		


		/// <summary>
		/// Creates an instance of a <see cref="TopLeftAreaUIElement"/>.
		/// </summary>
        /// <param name="parent"></param>
        public TopLeftAreaUIElement(UIElement parent) : base(parent)
        {
		}

		#endregion Constructor

		#region DrawImageBackground

		/// <summary>
		/// Called to draw the background image.
		/// </summary>
		/// <param name="drawParams">Contains information necessary for drawing.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// prevent the background image from drawing
		}

		#endregion DrawImageBackground

		#region DrawBorders

		/// <summary>
		/// Called to draw the borders.
		/// </summary>
		/// <param name="drawParams">Contains information necessary for drawing.</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// don't draw the borders
		}

		#endregion DrawBorders
	
		#region InitAppearance
		
		/// <summary>
		///  Initializes an AppearanceData object and sets the flags to unresolved.
		/// </summary>
		/// <param name="appearance">The appearance which is to be initialized.</param>
		/// <param name="requestedProps">The requested properties which are already set.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The corner takes its appearance from the time-slot descriptor resolution instead of
            // its own chain.
            this.DayView.ResolveTimeSlotDescriptorAppearance(ref appearance, ref requestedProps);
        }

		#endregion InitAppearance

		#region DayView
		
		/// <summary>
		/// Returns the <see cref="UltraDayView"/> associated with this user interface element.
		/// <para class="note">As stated in the overview section, the <see cref="UIElement"/> is mapped to a user interface 
		/// control of the containing user control.  By utilizing this property, a ui element can get access the parent Control or one of its 
		/// properties.</para>
		/// </summary>	
		internal UltraDayView DayView 
		{ 
			get
			{
                return (UltraDayView)this.Control;
			}
		}


		#endregion DayView


		#region PositionChildElements

		/// <summary>
		/// Invoked by the UIElement.Rect property to position the child elements when the size of this
		/// UIElement has changed.
		/// </summary>        
		protected override void PositionChildElements()
		{

			// clear the cached array of child elements
			this.childElementsCollection = null;

			// get the appropriate appearance data object
			AppearanceData appData = new AppearanceData();
			// Only the image and its alignment are resolved, because the element draws nothing
			// apart from an optional image child.
			AppearancePropFlags requestedProps =
				AppearancePropFlags.Image |
				AppearancePropFlags.ImageHAlign |
				AppearancePropFlags.ImageVAlign;

			// When there is no Image object, the method returns early and the element has no
			// children.
			this.InitAppearance ( ref appData, ref requestedProps );

			// make sure we have an image to display
			if ( appData.Image == null || !( appData.Image is System.Drawing.Image ) )
				return;

			System.Drawing.Image image = (System.Drawing.Image)appData.Image;
			HAlign calculatedHAlign = HAlign.Default;
			VAlign calculatedVAlign = VAlign.Default;

			ImageUIElement imageElement = new ImageUIElement( this, image );

			if ( appData.ImageHAlign == HAlign.Default )
				calculatedHAlign = HAlign.Center;
			else
				calculatedHAlign = appData.ImageHAlign;

			if ( appData.ImageVAlign == VAlign.Default )
				calculatedVAlign = VAlign.Middle;
			else
				calculatedVAlign = appData.ImageVAlign;

			Rectangle imageRect = this.RectInsideBorders;
			// Add some extra space between the header area and the image
			//
			imageRect.X += 2;
			// Four pixels are taken off the width and the height to make a 2-pixel margin on each
			// side. For example, a 40 by 30 area becomes 36 by 26 at an offset of (2, 2).
			imageRect.Width -= 2;
			imageRect.Width -= 2;
			imageRect.Y += 2;
			imageRect.Height -= 2;
			imageRect.Height -= 2;

			switch ( calculatedHAlign )
			{
				case HAlign.Left:
				// Default is normally turned into Center above, so this case only catches it as a
				// fallback.
				case HAlign.Default:
					// We need to adjust the Image properly if the image
					// dimensions are larger than what will fit in this
					// element. If however , the Image's Width is less than the
					// size of the available Rect, then don't adjust it.
					//
					if ( image.Width < imageRect.Width )
						imageRect.Width = image.Width;
					break;
				case HAlign.Center:
					// We need to adjust the Image properly if the image
					// dimensions are larger than what will fit in this
					// element. If however , the Image's Width is less than the
					// size of the available Rect, then don't adjust it.
					if ( image.Width < imageRect.Width )
					{
						// An image narrower than the space is centred. For example, a 16-pixel
						// image in 36 pixels is offset by 10. A larger image keeps the full width
						// and is clipped or scaled by the image element.
						imageRect.X += ( imageRect.Width - image.Width ) / 2;
						imageRect.Width = image.Width;
					}
					break;
				case HAlign.Right:
					// We need to adjust the Image properly if the image
					// dimensions are larger than what will fit in this
					// element. If however , the Image's WidthMax is less than the
					// size of the available Rect, then don't adjust it.
					if ( image.Width < imageRect.Width )
					{
						imageRect.X = imageRect.Right - image.Width;
						imageRect.Width = image.Width;
					}
					break;
			}
			switch ( calculatedVAlign )
			{
				case VAlign.Top:
					// We need to adjust the Image properly if the image
					// dimensions are larger than what will fit in this
					// element. If however , the Image's Height is less than the
					// size of the available Rect, then don't adjust it.
					if ( image.Height < imageRect.Height )
						imageRect.Height = image.Height;
					break;
				case VAlign.Default:
				case VAlign.Middle:
					// We need to adjust the Image properly if the image
					// dimensions are larger than what will fit in this
					// element. If however , the Image's Height is less than the
					// size of the available Rect, then don't adjust it.
					if ( image.Height < imageRect.Height )
					{
						imageRect.Y += ( imageRect.Height - image.Height) / 2;
						imageRect.Height = image.Height;
					}
					break;
				case VAlign.Bottom:
					// We need to adjust the Image properly if the image
					// dimensions are larger than what will fit in this
					// element. If however , the Image's Height is less than the
					// size of the available Rect, then don't adjust it.
					if ( image.Height < imageRect.Height )
					{
						imageRect.Y = imageRect.Bottom - image.Height;
						imageRect.Height = image.Height;
					}
					break;
			}


			// Set the new rectangle on the element
			//
			imageElement.Rect = imageRect;


			// Add the element to the child elements collection
			//
			this.ChildElements.Add( imageElement );
		}
		#endregion PositionChildElements

	}
}
