using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Layout;
using System.Diagnostics;


namespace Infragistics.Win.UltraWinSchedule.DayView
{    
	#region HeadingAreaUIElement

	/// <summary>
	/// Heading area element class used as the very top level region of the Day View Control.
	/// </summary>
	public class HeadingAreaUIElement : UIElement
	{
		#region Constructors

        public HeadingAreaUIElement( UIElement parent )
            : base( parent )
        {
        }

        #endregion Constructors

        #region Draw Methods

		#region DrawImageBackground

        /// <summary>
        /// Draws the image background of this element.
        /// </summary>
        /// <param name="drawParams">Parameters that can help drawing the element.</param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
            // do not draw the image background.
        }

		#endregion DrawImageBackground

        #region DrawBorders
        /// <summary>
        /// Draws the borders of this element.
        /// </summary>
        /// <param name="drawParams">Parameters that can help drawing the element.</param>
        protected override void DrawBorders( ref UIElementDrawParams drawParams )
        {
            // We don't want to have the borders painted over the time slot/appt. bar
            return;
        }
        #endregion DrawBorders

        #region DrawForeground

        /// <summary>
        /// Draws foreground portion of the element.
        /// </summary>
        /// <param name="drawParams">Parameters that can help drawing the element.</param>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
    	}

        #endregion DrawForeground

        #region DrawBackColor

        /// <summary>
        /// Draws the back color portion of the element
        /// </summary>
        /// <param name="drawParams">Parameters that can help drawing the element.</param>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
            // We want to override this so that there is no painting of the backcolor
        }

        #endregion DrawBackColor

        #endregion Draw Methods

        #region Position Methods

        #region PositionChildElements

        /// <summary>
		/// Computes part of the element's appearance and bounding rectangle (normally by calling its 
        /// PositionChildElements or PositionSelf methods).
        /// This is done before the control draws the element.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldChildElements = this.ChildElements;
            this.childElementsCollection          = null;

            // The day header area and the all-day area are reused when they exist, so the header
            // elements below them survive each layout pass.
            DayHeaderAreaUIElement elem = (DayHeaderAreaUIElement)UIElement.ExtractExistingElement( oldChildElements, typeof( DayHeaderAreaUIElement ), true );
            
            if ( null == elem )
                elem = new DayHeaderAreaUIElement( this );

            Rectangle newRect = this.RectInsideBorders;
            // The header area is one pixel taller than DayHeaderHeight.
            newRect.Height = this.DayView.DayHeaderHeight + 1;

            elem.Rect = newRect;
            
            this.ChildElements.Add( elem );

            AllDayEventAreaUIElement allDayElem = (AllDayEventAreaUIElement)UIElement.ExtractExistingElement( oldChildElements, typeof( AllDayEventAreaUIElement ), true );
            
            if ( null == allDayElem )
                allDayElem = new AllDayEventAreaUIElement( this );

            Rectangle allDayNewRect = this.RectInsideBorders;
            // The all-day event area takes whatever height remains below the header area.
            allDayNewRect.Y += newRect.Height;
            allDayNewRect.Height = allDayNewRect.Height - newRect.Height;

            allDayElem.Rect = allDayNewRect;

            this.ChildElements.Add( allDayElem );
		}

        #endregion PositionChildElements         

        #endregion Position Methods

        #region Properties

        #region DayView

        internal UltraDayView DayView
        {
            get
            {
                // Assert only in debug builds. In release, a control of another type makes the
                // cast throw.
                System.Diagnostics.Debug.Assert(this.Control is UltraDayView);
                return (UltraDayView)this.Control;
            }
        }

        #endregion DayView
        
        #endregion Properties
    }
	#endregion
}
