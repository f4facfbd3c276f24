using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// An element that represents an entire MonthHeader, including scroll buttons, and month title.
	/// </summary>
	public class MonthHeaderAreaUIElement : HeaderUIElementBase
	{
		private UltraMonthViewMultiBase monthViewMulti;

		/// <summary>
		/// Constructs a new MonthHeaderAreaUIElement.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public MonthHeaderAreaUIElement( UIElement parent ) 
			: base ( parent, false, false )
		{
			monthViewMulti = (UltraMonthViewMultiBase) this.ControlElement.UltraControl;
		}

		#region Base Class Implementations
		/// <summary>
		/// Returns the border style for the header element.
		/// </summary>
		public override Infragistics.Win.UIElementBorderStyle BorderStyle
		{
			get
			{
				return monthViewMulti.BorderStyleMonthHeaderResolved;
			}

		}

		#region VisibleMonth

		private VisibleMonth VisibleMonth
		{
			get
			{
				return this.GetContext( typeof( VisibleMonth ), true ) as VisibleMonth;
			}
		}
		#endregion VisibleMonth

		#region PositionChildElements

		/// <summary>
		/// Positions this element's child elements.
		/// </summary>
		protected override void PositionChildElements()
		{ 
			// Prevous UIElement that were used as children.
			// RemoveExtraneousOldElements
			UIElementsCollection oldElements = this.ChildElements;
			childElementsCollection = null;

			VisibleMonth visibleMonth = this.VisibleMonth; 

			// Without a VisibleMonth context there is no month to caption, and the header is left
			// with no children.
			if ( null == visibleMonth )
				return;

			Size arrangement = monthViewMulti.MonthDimensionsResolved;
			UltraMonthViewMultiBase.MetricInfo metrics = monthViewMulti.MonthSizeInfo;


			int monthHeaderHPadding = metrics.MonthHeaderPadding.Width;
			int monthHeaderVPadding = metrics.MonthHeaderPadding.Height;

			Rectangle childArea = this.RectInsideBorders;
			childArea.Inflate( -monthHeaderHPadding, -monthHeaderVPadding );

			if ( monthViewMulti.ScrollButtonsVisible )
			{
				// Scroll buttons are square, with a side equal to the smaller inner dimension of
				// the header.
				int scrollBtnDim = System.Math.Min( childArea.Height, childArea.Width );
				Size scrollBtnSize = new Size( scrollBtnDim, scrollBtnDim );

				// Only the top-left month gives up space on the left, and only the top-right month
				// gives up space on the right. A single month in the grid gives up both.
				if ( 0 == visibleMonth.Col && 0 == visibleMonth.Row )
				{
					childArea.Width -= scrollBtnDim;
					childArea.Offset( scrollBtnDim, 0 );
				}

				if ( 0 == visibleMonth.Row && visibleMonth.Col == arrangement.Width - 1 )
				{
					childArea.Width -= scrollBtnDim;
				}
			}

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			// The appearance is resolved here because the image and the text alignment come from
			// it.
			InitAppearance( ref appData, ref flags );

			// Image
			if ( appData.Image is Image && null != (Image) appData.Image )
			{
				ImageUIElement imageElement = (ImageUIElement) UIElement.ExtractExistingElement( oldElements, typeof(ImageUIElement), true );            
				Image image = appData.Image as Image;
				if ( null == imageElement )
                    imageElement = new ImageUIElement( this, image );
                else
                    imageElement.Image = image;

                GraphicsUnit unit = GraphicsUnit.Pixel;
				// Only the image's size matters here; the rectangle is then aligned inside
				// childArea according to the appearance.
				Rectangle imageBounds = Rectangle.Ceiling( image.GetBounds( ref unit ) );
				DrawUtility.AdjustHAlign( appData.ImageHAlign, ref imageBounds, childArea );
				DrawUtility.AdjustVAlign( appData.ImageVAlign, ref imageBounds, childArea );
				imageElement.Rect = imageBounds;

				this.ChildElements.Add( imageElement );
			}

			// Text
			string monthString = monthViewMulti.GetMonthCaption( monthViewMulti.CalendarInfo.MonthsOfYear[visibleMonth.Month.MonthNumber], visibleMonth.Month.Year.YearNumber );
            TextUIElement textElement;
            textElement = (TextUIElement)UIElement.ExtractExistingElement( oldElements, typeof( TextUIElement ), true );
            if ( null == textElement )
                textElement = new TextUIElement( this, monthString );
            else
                textElement.Text = monthString;

			textElement.TextHAlign = appData.TextHAlign;
			textElement.TextVAlign = appData.TextVAlign;
			textElement.Rect = childArea;

            this.ChildElements.Add( textElement );
		} 
		#endregion // PositionChildElements
		
		#region ResolveAppearance

		/// <summary>
		/// Resolves the background appearance.
		/// </summary>
		/// <param name="appearance">Resolved appearance.</param>
		/// <param name="requestedProps">Flags specifying which appearance properties to resolve.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
            monthViewMulti.ResolveMonthHeaderAppearance(this.VisibleMonth, ref appearance, ref requestedProps, false);
		}
		#endregion // ResolveAppearance

		/// <summary>
		/// Called when the left button has been pressed.
		/// </summary>
		/// <param name="e">Contains information about the mouse event</param>
		/// <param name="adjustableArea">Whether or not the location occurs within an adjustable area (ex. column header divider)</param>
		/// <param name="captureMouseForElement">The element that should capture the mouse.</param>
		/// <returns>Returns true to stop further processing of the message.</returns>
		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			if ( monthViewMulti.AllowMonthPopup && (e.Button & MouseButtons.Left) == MouseButtons.Left )
			{
				Size scrollButtonSize = monthViewMulti.MonthSizeInfo.ScrollButtonSize;

                // Presses on the scroll button strips at either edge do not open the month
                // popup.
                if ( e.X > this.RectInsideBorders.X + scrollButtonSize.Width &&
					e.X < this.RectInsideBorders.Right - scrollButtonSize.Width )
				{
					monthViewMulti.ShowMonthPopup( this.VisibleMonth, this );
					return true;
				}
			}

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
        }
        
        #region DrawChildElements

        /// <summary>
		/// Draws the child elements of the element.
		/// </summary>

		protected override void DrawChildElements( ref UIElementDrawParams drawParams )
		{
		    // The font override is applied to the draw params before the children draw, so the
		    // caption text uses it.
		    if (monthViewMulti.OverrideFontSettings) 
		        monthViewMulti.InitializeFontOverride(ref drawParams.AppearanceData);
			
            base.DrawChildElements( ref drawParams );
		} 
		#endregion // DrawChildElements

		#endregion Base Class Implementations        
	}
}
