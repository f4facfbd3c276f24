using System;
using System.Drawing;
using System.Diagnostics;
using Infragistics.Shared;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
	#region ScrollThumbUIElement
	/// <summary>
	/// Represents a <see cref="ScrollThumbUIElement"/>.
	/// </summary>
	public class ScrollThumbUIElement : ButtonUIElementBase
	{
		private bool inDrag;

		private bool		drawFocus				= false;
		private Timer		focusTimer				= null;

		#region Constructor
		/// <summary>
		/// Creates a new UIElement
		/// </summary>
		/// <param name="parent">The ScrollBarUIElement that represents the ScrollBar as a whole</param>
		public ScrollThumbUIElement( ScrollTrackUIElement parent ) : base( parent )
		{
		}
			
		#endregion //Constructor 

		#region Base Class Overrides

		/// <summary>
		/// Initializes an appearance with the appearance properties of an element
		/// </summary>
		/// <param name="appearance">The appearance object to initialize</param>
		/// <param name="requestedProps">The requested properties</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
            ScrollBarLook scrollLook = this.ScrollLook;

			if ( null != scrollLook )
				scrollLook.ResolveScrollThumbAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Initializes an appearance with the default property settings
		/// </summary>
		/// <param name="appearanceData">Data in which to format</param>
		/// <param name="requestedProps">Properties that have been requested</param>
		protected override void InitializeDefaultAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			// The defaults are resolved in ScrollBarLook.ResolveScrollThumbAppearance.
		}

		/// <summary>
		/// Draws the complete element borders.
		/// </summary>
		/// <param name="drawParams">Drawing engine object which is uses to get the correct chached brush, pen etc. objects.</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			ScrollBarInfo info = this.ScrollInfo;
			if ( null != info && ( info.ForceMouseOverBorders 
				|| 0 != ( UIElementButtonState.MouseDown & this.ButtonState ) ) )
			{
				drawParams.DrawButtonBorders( info.ButtonStyleResolved, UIElementButtonState.MouseOver );
				return;
			}

			base.DrawBorders(ref drawParams);
		}

		/// <summary>
		/// Called when a mouse button is pressed over the element.
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		/// <param name="adjustableArea">True if the point is located over an adjustable border</param>
		/// <param name="captureMouseForElement">Out parameter allow UIElement to be specified
		/// for mouse redirection. Leave null for default behavior.</param>
		/// <returns>False to indicate that default processing should be performed, true otherwise.</returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Only the left button starts a drag; any other button clears inDrag so a later move
			// is not taken as dragging.
			if (0 !=  ((int)MouseButtons.Left & (int)e.Button))
			{
				ScrollBarInfo info = this.ScrollInfo;

				if ( null != info )
				{
					// The grab offset inside the thumb is passed so the thumb keeps its position
					// relative to the cursor while dragged.
					info.StartThumbDrag( e.X - this.Rect.Left, e.Y - this.Rect.Top );
				}

				this.inDrag = true;
				
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
			}
			else
			{
				this.inDrag = false;
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			}
		}

		/// <summary>
		/// Called when the mouse is moved over the element.
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		protected internal override void OnMouseMove(MouseEventArgs e)
		{
			if ( this.inDrag )
			{
				ScrollBarInfo info = this.ScrollInfo;

				if ( null != info )
				{
					// Coordinates are passed relative to the track, which bounds the thumb's
					// travel.
					info.ThumbDragMove( this.Parent as ScrollTrackUIElement, e.X, e.Y );
				}
			}
			else
			{
				base.OnMouseMove(e);
			}
		}

		/// <summary>
		/// Called when the left mouse button goes up.
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		/// <returns>False to indicate that default processing should be performed, true otherwise.</returns>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{	
			if ( this.inDrag )
			{
				this.inDrag = false;

				ScrollBarInfo info = this.ScrollInfo;

				if ( null != info )
				{
					info.EndThumbDrag( );
				}

				// Repaints so the pressed look and blinking focus fill, which are suppressed
				// during a drag, come back.
				this.InvalidateBtnStateArea();
			}
			return base.OnMouseUp(e);
		}

		/// <summary>
		/// Called when the capture on the current element has been aborted. This will be called
		/// if the mouse capture has been explicitly aborted by calling the AbortCurrentCapture method.
		/// </summary>
		protected internal override void OnCaptureAborted( )
		{
			// Aborted capture must end the drag the same way a mouse up would, or the scroll info
			// would stay in drag mode.
			this.inDrag = false;

			ScrollBarInfo info = this.ScrollInfo;

			if ( null != info )
				info.EndThumbDrag();
			
			base.OnCaptureAborted();

			// Turn off the mouse capture flag.
			//
			this.ResetButtonState( );
			this.leftButtonDown = false;
		}

		/// <summary>
		/// Returns the ButtonStyle that should be used.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				ScrollBarInfo info = this.ScrollInfo;
				if ( null != info )
					return info.ButtonStyleResolved;

				return base.ButtonStyle;
			}
		}

		/// <summary>
		/// Draws the element using common controls version 6 by calling the theme api draw functions.
		/// The subsequent elements in the standard element drawing chain will not get drawn if this
		/// returns true. 
		/// </summary>
		/// <param name="drawParams"></param>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			ScrollBarInfo scrollInfo = this.ScrollInfo;

			if ( null == scrollInfo )
				return false;

			return XPThemes.ScrollBar.DrawScrollThumb( scrollInfo.Orientation, ref drawParams, 
				this.Rect, drawParams.InvalidRect, this.ButtonState );
		}

		/// <summary>
		/// Draws the complete element's background color.
		/// </summary>
		/// <param name="drawParams">Drawing engine object which is uses to get the correct chached brush, pen etc. objects.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Draw focus indicator when this thumb has focus.
			//
			if ( ! this.inDrag && this.drawFocus && Control.Focused 
				&& null == this.ControlElement.ElementWithMouseCapture )
			{
				Color color = drawParams.AppearanceData.GetBackColor( this.Enabled );
				// The hatch pairs the back color with its inverse per channel; for example
				// 200,100,0 gives 55,155,255.
				Color c = Color.FromArgb( color.A, System.Math.Abs( color.R -255), System.Math.Abs( color.G -255), System.Math.Abs( color.B -255) );
				// The brush is disposed here right after filling.
				System.Drawing.Drawing2D.HatchBrush brush = drawParams.CreateHatchBrush( System.Drawing.Drawing2D.HatchStyle.Percent50, c, color );
				drawParams.Graphics.FillRectangle( brush, this.RectInsideBorders ); 
				brush.Dispose( );
				return;
			}

			base.DrawBackColor(ref drawParams);
		}

		/// <summary>
		/// Called when the element is disposed.
		/// </summary>
		protected override void OnDispose( )
		{
			if ( null != this.focusTimer )
			{
				this.focusTimer.Tick -= new EventHandler( OnFocusTimerTick );
				this.focusTimer.Dispose( );
				this.focusTimer = null;
			}

			base.OnDispose();
		}

		#endregion //Base Class Overrides	
	
		#region Private Methods

		/// <summary>
		/// Assumes the thumb always sits under a ScrollBarUIElement; otherwise the cast result is
		/// null and this throws.
		/// </summary>
		private ScrollBarInfo ScrollInfo
		{
			get
			{
                System.Diagnostics.Debug.Assert(this.GetAncestor(typeof(ScrollBarUIElement)) != null, "Unable to locate ancestor of type ScrollBarUIElement!");

				return ((ScrollBarUIElement)this.GetAncestor( typeof( ScrollBarUIElement ) )).ScrollInfo;
			}			
		}

		private ScrollBarLook ScrollLook
		{
			get
			{
                System.Diagnostics.Debug.Assert(this.GetAncestor(typeof(ScrollBarUIElement)) != null, "Unable to locate ancestor of type ScrollBarUIElement!");

                return ((ScrollBarUIElement)this.GetAncestor(typeof(ScrollBarUIElement))).ScrollLook;
			}
		}

		private System.Windows.Forms.Timer FocusTimer 
		{
			get
			{
				if ( null == this.focusTimer )
				{
					// Blinks at the system caret rate, falling back to 500 milliseconds when that
					// rate is not positive.
					this.focusTimer = Utilities.CreateTimer( );
					int caretBlinkTime = Infragistics.Win.NativeWindowMethods.CaretBlinkTime;
					if ( caretBlinkTime <= 0 )
						caretBlinkTime = 500;
					this.focusTimer.Interval = caretBlinkTime;
					this.focusTimer.Enabled = false;
					this.focusTimer.Tick += new EventHandler( OnFocusTimerTick );
				}
				return this.focusTimer;
			}
		}

		private void OnFocusTimerTick( object sender, EventArgs e )
		{
			if ( this.Disposed )
				return;

			if ( null == this.Control || this.Control.IsDisposed )
				return;

			this.drawFocus = !this.drawFocus;
			this.Invalidate( );
		}

		internal void StartTimer()
		{
			// A zero or negative caret blink time means the thumb is not made to blink.
			if ( Infragistics.Win.NativeWindowMethods.CaretBlinkTime > 0 )
				this.FocusTimer.Start( );
		}

		internal void StopTimer()
		{
			// The timer is disposed rather than just stopped so focus loss frees it; FocusTimer
			// builds a new one on the next start.
			if ( null != this.focusTimer )
			{
				this.FocusTimer.Stop( );
				this.focusTimer.Tick -= new EventHandler( OnFocusTimerTick );
				this.focusTimer.Dispose( );
				this.focusTimer = null;
				// Clears a focus fill left showing when the blinking stopped so the thumb does not
				// stay inverted.
				if ( this.drawFocus )
				{
					this.drawFocus = false;
					this.Invalidate( );
				}
			}
		}

		#endregion //Private Methods

		
	}
	#endregion // ScrollThumbUIElement
}
