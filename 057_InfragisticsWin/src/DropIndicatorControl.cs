using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Control that represents the indicator that is used when showing where a docking candidate will be docked.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	public class DropIndicatorControl : Control, IDockingArea
	{		
		#region Member Variables

		private Brush brush;
		private Size itemSize = Size.Empty;
		private Orientation orientation = Orientation.Vertical;

		#endregion
		
		/// <summary>
		/// Initializes a new <see cref="DropIndicatorControl"/>
		/// </summary>
		public DropIndicatorControl()
		{
			// set styles to improve performance
			this.SetStyle(ControlStyles.DoubleBuffer, true);					
            this.SetStyle( ControlStyles.Selectable, false );			
			this.SetStyle( ControlStyles.StandardClick, false );
            this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );		
			// Opaque is set because OnPaint fills the whole clip area, so no background erase is
			// needed.
			this.SetStyle( ControlStyles.Opaque, true );		

			this.SetStyle( ControlStyles.SupportsTransparentBackColor, false );
			this.SetStyle( ControlStyles.UserPaint, true );
			this.SetStyle( ControlStyles.FixedWidth, true );		
			this.SetStyle( ControlStyles.FixedHeight, true );
		}
		
		#region Properties

		/// <summary>
		/// Sets or gets the size of each item
		/// </summary>
		public Size ItemSize
		{
			get { return this.itemSize;}
			set
			{
				if ( this.itemSize == value )
					return;
                
				this.itemSize = value;

                // update the region
                this.UpdateRegion();
			}			
		}
		
		/// <summary>
		/// Sets or gets the Orientation
		/// </summary>
		[DefaultValue(Orientation.Vertical)]
		public Orientation Orientation
		{
			get { return this.orientation;}
			set
			{
				if ( this.orientation == value )
					return;
                
				this.orientation = value;
	
                // update the region
                this.UpdateRegion();
			}			
		}

        /// <summary>
        /// Returns or sets the Brush
        /// </summary>
        public Brush Brush
        {
			get{ return this.brush; }
			set
			{
				if ( this.brush == value )
					return;

				// A clone is stored so the caller can dispose its own brush; the previous clone is
				// not disposed here.
				this.brush = value == null ? null : value.Clone() as Brush;
			}
        }

		#endregion

        /// <summary>
        /// Updates the shape and size of the control.
        /// </summary>
        protected virtual void UpdateRegion()
        {
            // don't interfere before it's been created
            if ( ! this.Created )
                return;

            // The control's bounds and its window region both come from the arrow shape.
            Region region = GetArrowRegion( this.ItemSize, this.Orientation );

            // use the bounds of the region as the size
            //
			Graphics g = null;
			Rectangle bounds = this.DisplayRectangle;

			try
			{
				g = this.CreateGraphics();
				// Ceiling is used so that fractional region bounds do not clip the arrow's edge.
				bounds = Rectangle.Ceiling(region.GetBounds(g));
			}
			finally
			{
				g.Dispose();
			}

            this.Size   = bounds.Size;
            this.Region = region;

            this.Invalidate();
        }
		
		private static Region GetArrowRegion(Size itemSize, Orientation orientation )
		{
			Matrix translationMatrix = null;
			Matrix flipMatrix = null;
			GraphicsPath path = null;
			Region resultRegion = null;

			bool isHorizontal = orientation == Orientation.Horizontal;

			// The arrow near the top points down, toward the item.
			Point[] points1 = new Point[]
			{
				new Point(0,4),
				new Point(3,4),
				new Point(3,0),
				new Point(6,0),
				new Point(6,4),
				new Point(9,4),
				new Point(4,9),
				new Point(0,4)
			};

			// On the horizontal path the closing point is nudged by one pixel to adjust the
			// outline once the shape is flipped.
			if (isHorizontal)
				points1[7].X -= 1;

			// The second arrow points up, and is moved below the item by the item length plus 10.
			Point[] points2 = new Point[]
			{
				new Point(-1,4),
				new Point(4,-2),
				new Point(9,4),
				new Point(6,4),
				new Point(6,8),
				new Point(3,8),
				new Point(3,4),
				new Point(0,4)
			};

			if (isHorizontal)
				points2[1].Y += 1;

			try
			{
				path = new GraphicsPath();
				translationMatrix = new Matrix();

				path.AddPolygon(points1);

				// Example: a vertical item height of 20 moves the second arrow down by 30.
				if (isHorizontal)
					translationMatrix.Translate(0, itemSize.Width + 10, MatrixOrder.Append);
				else
					translationMatrix.Translate(0, itemSize.Height + 10, MatrixOrder.Append);

				translationMatrix.TransformPoints(points2);
				path.AddPolygon(points2);

				resultRegion = new Region(path);

				if (isHorizontal)
				{
					// Swaps X and Y so that the vertical layout becomes horizontal.
					flipMatrix = new Matrix(0, 1, 1, 0, 0, 0);
					resultRegion.Transform(flipMatrix);
				}
			}
			finally
			{
				if (translationMatrix != null)
					translationMatrix.Dispose();

				if (flipMatrix != null)
					flipMatrix.Dispose();

				if (path != null)
					path.Dispose();
			}


			return resultRegion;
		}

		/// <summary>
		/// Overridden - Called to draw the control.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected override void OnPaint( PaintEventArgs e)
		{
			Brush brush = this.brush;

			// With no brush set, Red is used.
			if (null == brush)
				brush = Brushes.Red;

			if (null != brush)
				e.Graphics.FillRectangle(brush, e.ClipRectangle);
            
            base.OnPaint( e );
        }

        /// <summary>
        /// Overridden - Invoked when the control is created.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // UpdateRegion does nothing before the control is created, so it is run here once.
            this.UpdateRegion();
        }
		
		/// <summary>
		/// Returns the absolute position of the drop indicator control within a group.
		/// </summary>
		/// <param name="itemBounds">The bounds of the item for which the point is being calculated.</param>
		/// <param name="alignment">The <see cref="IndicatorAlignment"/> that is used to describe the location</param>
		/// <returns>Absolute position of the drop indicator control within a group.</returns>
		public virtual Point GetDropIndicatorLocation(Rectangle itemBounds, IndicatorAlignment alignment)
		{
			switch (alignment)
			{
				// The offsets center the 9 pixel arrow on the edge and place it 9 pixels before
				// the item.
				case IndicatorAlignment.Far:
					return
						this.Orientation == Orientation.Vertical ?
						new Point(itemBounds.Left + itemBounds.Width - 5, itemBounds.Top - 9) :
						new Point(itemBounds.Left - 9, itemBounds.Top + itemBounds.Height - 5);

				case IndicatorAlignment.Center:
					return
						this.Orientation == Orientation.Vertical ?
						new Point(itemBounds.Left + itemBounds.Width / 2 - 4, itemBounds.Top - 9) :
						new Point(itemBounds.Left - 9, itemBounds.Top + itemBounds.Height / 2 - 4);

				case IndicatorAlignment.Near:
				default:
					return
						this.Orientation == Orientation.Vertical ?
						new Point(itemBounds.Left - 4, itemBounds.Top - 9) :
						new Point(itemBounds.Left - 9, itemBounds.Top - 4);
			}
		}
		#region IDockingArea Members
		/// <summary>
		/// A higher PriorityLevel than DropIndicatorControl's 1000 is used here, at 1001.
		/// </summary>
		int IDockingArea.PriorityLevel { get { return 1000; } }
		#endregion
	}
}
