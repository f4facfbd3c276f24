using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Infragistics.Win;
using Infragistics.Win.UltraWinDock;

namespace Infragistics.Win
{
	#region DragIndicatorControl
	/// <summary>
	/// Control that represents the indicator that is used when showing dragging the docking candidate.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	public class DragIndicatorControl : Control, IDockingArea
	{		
		#region Member Variables

		/// <summary>
		/// Owned by this control and disposed in Dispose; an earlier bitmap is replaced by
		/// Initialize without being disposed.
		/// </summary>
		private Bitmap bitmap;

		#endregion

		/// <summary>
		/// Initializes a new <see cref="DragIndicatorControl"/>
		/// </summary>
		public DragIndicatorControl()
		{            
			// set styles to improve performance
			this.SetStyle( ControlStyles.DoubleBuffer, true );					
			this.SetStyle( ControlStyles.Selectable, false );			
			this.SetStyle( ControlStyles.StandardClick, false );
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );			
			this.SetStyle( ControlStyles.SupportsTransparentBackColor, false );
			this.SetStyle( ControlStyles.UserPaint, true );
			this.SetStyle( ControlStyles.FixedWidth, true );		
			this.SetStyle( ControlStyles.FixedHeight, true );
		}

		#region Methods

		/// <summary>
		/// Initializes the control from the specified element.
		/// </summary>
		/// <param name="element">The element to use to initialize the control</param>
		public void Initialize(UIElement element)
		{
			if (null == element)
				return;

			Rectangle rect = element.Rect;
			Bitmap bitmap = null;
			Graphics graphics = null;
			Matrix matrix = null;
			Region region = null;

			try
			{
				bitmap = new Bitmap(rect.Width, rect.Height);
				graphics = Graphics.FromImage(bitmap);
				// Shifts the element's coordinates so its top-left corner draws at the bitmap
				// origin.
				matrix = new Matrix(1.0f, 0.0f, 0.0f, 1.0f, -rect.X, -rect.Y);
				graphics.RenderingOrigin = new Point(rect.X, rect.Y);
				graphics.Transform = matrix;
				element.Draw(graphics, rect, false, Infragistics.Win.AlphaBlendMode.Optimized );
				
				region = element.Region;
			}
			finally
			{
				if (null != graphics)
					graphics.Dispose();

				if (null != matrix)
					matrix.Dispose();

				if (null != bitmap)
					this.bitmap = bitmap;

				if (null != region)
				{
					// The region is moved into control coordinates to match the bitmap.
					region.Translate(-rect.X, -rect.Y);
					this.Region = region;
				}
			}

			this.Size = rect.Size;
			this.Invalidate();
		}

		#endregion

        #region Overrides
        /// <summary>
        /// Overridden - Called to draw the control.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Drawn unscaled because the control is sized to the element's rectangle.
            if (null != this.bitmap)
                e.Graphics.DrawImageUnscaled(this.bitmap, 0, 0);
        }

        /// <summary>
        /// Overridden Disposes the control
        /// </summary>
        /// <param name="disposing">True when called from Dispose; false when called from the finalizer.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.bitmap != null)
                {
                    this.bitmap.Dispose();
                    this.bitmap = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion //Overrides

		#region IDockingArea Members
		int IDockingArea.PriorityLevel { get { return 1001; } }
		#endregion
	}
	#endregion
}
