using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Permissions;

using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// This class is a wrapper around the System.Windows.Forms.ToolTip.
	/// The purpose of this class is to overcome the various limitations of the System.Windows.Forms.ToolTip class.
	/// Some of the benefits of this over the System.Windows.Forms.ToolTip class are:
	/// 1. It supports multi-line
	/// 2. It supports different initial delay (InitialDelay).
	/// 3. It supports different auto-pop delay (AutoPopDelay).
	/// 4. It supports different fonts.		
	/// </summary>
	public class ToolTip: Infragistics.Shared.DisposableObject
	{
		private ToolTipForm form;
		private System.Windows.Forms.ToolTip ttp;
		private Control owningControl;
		private string toolTipText;
		private StringFormat stringFormat;

		private int leftMargin = 1;
		private int rightMargin = 1;
		private int topMargin = 1;
		private int bottomMargin = 1;
		private int autoPopDelay = 5000;
		private Timer timer;
		private Timer initialDelayTimer;
		private int initialDelay;
		private ToolTipBorderStyle borderStyle = ToolTipBorderStyle.Solid;
		private Font toolTipFont;
		private Color backColor = SystemColors.Info;
		private Color foreColor = SystemColors.InfoText;

		private EmbeddableEditorRendererControl embeddableEditorRendererControl;

		private LocationAdjustInfo adjustInfo;

		/// <summary>
		/// Placement options for one show request: which axes may be moved to stay on screen,
		/// whether the width may be cut to the screen, an optional width cap (0 or less means no
		/// cap), and a rectangle to move off of on each axis.
		/// </summary>
		private struct LocationAdjustInfo
		{
			internal bool adjustX;
			internal bool adjustY;
			internal bool adjustWidth;
			internal int maxWidth;

			internal bool excludeX;
			internal bool excludeY;
			internal Rectangle exclusionRect;
		}

		private int tmp;
		private bool requiredSizeDirty = true;
		private Size lastCalculatedRequiredSize = Size.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolTip"/> class. This class is a wrapper around the <see cref="System.Windows.Forms.ToolTip"/>.
		/// The purpose of this class is to overcome the inadequacies of the <see cref="System.Windows.Forms.ToolTip"/> class.
		/// Some of the benefits of this over the <see cref="System.Windows.Forms.ToolTip"/> class are:
		///		1. It supports multi-line
		///     2. It supports different initial delay (<see cref="InitialDelay"/>).
		///     3. It supports different auto-pop delay (<see cref="AutoPopDelay"/>).
		///     4. It supports different fonts.
		///     5. It supports different fore and back colors (via <see cref="ForeColor"/> and <see cref="BackColor"/>).
		/// </summary>
		/// <param name="owningControl">The control that owns the tooltip.</param>
		public ToolTip( Control owningControl )
		{
			// A null form means both ways of creating the custom window failed. The tooltip then
			// falls back to the built-in Windows Forms tooltip, which supports only text; most
			// styling members then do nothing.
			form = this.GetNewToolTipForm( owningControl );
			if ( form == null )
			{
				this.ttp = new System.Windows.Forms.ToolTip();
				// With 0 the built-in tooltip adds no delay of its own; timing comes from
				// InitialDelay and AutoPopDelay on this class.
				ttp.AutomaticDelay = 0;
			}
			this.owningControl = owningControl;
			this.Reset();
		}

		/// <summary>
		/// Tries first the window that is shown without activation, which needs unmanaged code
		/// permission. If that fails it tries the plain managed form. Returns null if both fail;
		/// the error is only traced.
		/// </summary>
		private ToolTipForm GetNewToolTipForm( Control owningControl )
		{
			bool unmanagedCodePermissionsAsserted = false;

			try
			{
				new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert( );
				unmanagedCodePermissionsAsserted = true;

				return this.CreateToolTipFormEx( owningControl );
			}
			catch
			{
				// Try the managed code for window creation by calling the CreateToolTipForm version 
				// that doesn't specify WS_EX_NOACTIVATE and Win32 ShowWindow routine
				//
				try
				{
					// Only one assert may be active per stack frame, so the first one is reverted
					// before the UI permission is asserted.
					if ( unmanagedCodePermissionsAsserted )
						System.Security.CodeAccessPermission.RevertAssert( );

					new UIPermission( UIPermissionWindow.AllWindows ).Assert( );

					return this.CreateToolTipForm( owningControl );
				}
				catch ( Exception exc )
				{
					// We want to catch any exceptions. Since this is not something important
					// for the execution of the control, just log it to the debug output.
					//
					global::Act.Shared.Diagnostics.Trace.WriteLine( exc, global::Act.Shared.Diagnostics.TraceCategory.ToolTip, TraceLevel.Info );
				}
			}

			return null;
		}

		private ToolTipForm CreateToolTipFormEx( Control owningControl )
		{
			return new ToolTipFormEx( this, owningControl );
		}

		// Creates the ToolTipForm object that wraps our ToolTip. 
		//
		private ToolTipForm CreateToolTipForm( Control owningControl )
		{
			return new ToolTipForm( this, owningControl );
		}

		private void DirtyRequiredSize()
		{
			this.requiredSizeDirty = true;
		}

		private bool IsRequiredSizeDirty
		{
			get
			{
				return this.requiredSizeDirty;
			}
		}

		/// <summary>
		/// Reset the state of this tooltip.
		/// </summary>
		internal void Reset()
		{
			this.ResetAdjustInfo();
		}

		/// <summary>
		/// Resets the adjust info to default.
		/// </summary>
		internal void ResetAdjustInfo()
		{
			this.adjustInfo = this.CreateDefaultAdjustInfo();
		}

		/// <summary>
		/// Create the default LocationAdjustInfo which is adjusting for X and Y location.
		/// </summary>
		/// <returns>Adjusment info.</returns>
		private LocationAdjustInfo CreateDefaultAdjustInfo()
		{
			return ToolTip.CreateAdjustInfo( 0, true, true, true, Rectangle.Empty, false, false );
		}

		/// <summary>
		/// Returns the control associated with this tool tip.
		/// </summary>
		public Control Control
		{
			get
			{
				return this.form;
			}
		}

		/// <summary>
		/// Gets/Sets the text to be displayed in the tool tip.
		/// </summary>
		public string ToolTipText
		{
			get
			{
				return toolTipText;
			}
			set
			{
				// Setting the same non-null text again does nothing. Setting null always stores an
				// empty string and marks the size dirty.
				if( value != null && value.Equals( toolTipText ) )
					return;
				toolTipText = value == null ? string.Empty : value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Returns or sets the parent window for the tool tip form.
		/// </summary>
		public Form Owner
		{
			get
			{
				if ( this.form != null )
					return this.form.Owner;

				return null;
			}
			set
			{
				if ( this.form != null )
					this.form.Owner = value;
			}
		}

		/// <summary>
		/// Gets the control that owns this tooltip.
		/// </summary>
		public Control OwningControl
		{
			get
			{
				return this.owningControl;
			}
		}

		/// <summary>
		/// Gets/Sets the background color of the tip.
		/// </summary>
		public Color BackColor
		{
			get
			{
				return this.backColor;
			}
			set
			{
				this.backColor = value;
			}
		}

		/// <summary>
		/// Gets/Sets the foreground color of the tool tip.
		/// </summary>
		public Color ForeColor
		{
			get
			{
				return this.foreColor;
			}
			set
			{
				this.foreColor = value;
			}
		}

		/// <summary>
		/// Gets/Sets whether the tool tip form is the top most form. Once the form appears
		/// when TopMost is true, it will always remain on top regardless of its parent's z-order.
		/// </summary>
		public bool TopMost
		{
			get
			{
				return null != this.form && this.form.TopMost;
			}
			set
			{
				if ( null != this.form )
					this.form.TopMost = value;
			}
		}



		/// <summary>
		/// Called when ever properties that affect the sizing of the tooltip were changed.
		/// </summary>
		private void OnPropertyChanged( )
		{
			// Marked dirty even while hidden, so the next size calculation does not return a stale
			// cached size.
			this.DirtyRequiredSize();

			if ( this.form != null && this.form.Visible )
			{
				// A visible tip is resized in place, keeping the placement options of the last
				// Show call.
				this.ReAdjustForm( this.form.DesktopBounds, this.adjustInfo );
				this.form.Invalidate();
				this.form.Update();
			}
		}

		private StringFormat StringFormat
		{
			get
			{
				if( stringFormat == null )
				{
					// MeasureTrailingSpaces makes trailing spaces count toward the width, so
					// measured and drawn widths agree.
					stringFormat = new StringFormat( StringFormatFlags.FitBlackBox | StringFormatFlags.MeasureTrailingSpaces );
					stringFormat.Alignment = StringAlignment.Near;
					stringFormat.LineAlignment = StringAlignment.Near;
					stringFormat.Trimming = StringTrimming.Word;
				}
				return stringFormat;
			}
		}

		/// <summary>
		/// Sets the left, right, top, and bottom margins for the tooltip.
		/// </summary>
		/// <param name="leftMargin">Left margin (in pixels) for the tooltip.</param>
		/// <param name="rightMargin">Right margin (in pixels) for the tooltip.</param>
		/// <param name="topMargin">Top margin (in pixels) for the tooltip.</param>
		/// <param name="bottomMargin">Bottom margin (in pixels) for the tooltip.</param>
		public void SetMargin( int leftMargin, int rightMargin, int topMargin, int bottomMargin )
		{
			// All four margins are set together with at most one resize. Unlike the single-margin
			// setters, this does not reject negative values.
			if (this.leftMargin != leftMargin ||
				this.rightMargin != rightMargin ||
				this.topMargin != topMargin ||
				this.bottomMargin != bottomMargin)
			{
				this.leftMargin = leftMargin;
				this.rightMargin = rightMargin;
				this.topMargin = topMargin;
				this.bottomMargin = bottomMargin;
				OnPropertyChanged();
			}
		}
		/// <summary>
		/// Gets/sets the left margin in pixels.
		/// </summary>
		public int LeftMargin
		{
			get { return this.leftMargin; }
			set 
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_93"), value, SR.GetString("LE_ArgumentOutOfRangeException_94"));
				if (this.leftMargin != value)
				{
					this.leftMargin = value;
					OnPropertyChanged();
				}
			}
		}
		/// <summary>
		/// Gets/sets the right margin in pixels.
		/// </summary>
		public int RightMargin
		{
			get { return this.rightMargin; }
			set 
			{
				if ( value < 0 )
					throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_95"), value, SR.GetString("LE_ArgumentOutOfRangeException_96"));
				if (this.rightMargin != value)
				{
					this.rightMargin = value;
					OnPropertyChanged();
				}
			}
		}
		/// <summary>
		/// Gets/sets the top margin in pixels.
		/// </summary>
		public int TopMargin
		{
			get { return this.topMargin; }
			set 
			{
				if ( value < 0 )
					throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_97"), value, SR.GetString("LE_ArgumentOutOfRangeException_98"));
				if (this.topMargin != value)
				{
					this.topMargin = value;
					OnPropertyChanged();
				}
			}
		}
		/// <summary>
		/// Gets/sets the bottom margin in pixels.
		/// </summary>
		public int BottomMargin
		{
			get { return this.bottomMargin; }
			set 
			{
				if ( value < 0 )
					throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_99"), value, SR.GetString("LE_ArgumentOutOfRangeException_100"));
				if (this.bottomMargin != value)
				{
					this.bottomMargin = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Gets/Sets the amount of time to wait before showing the tooltip.
		/// </summary>
		public int InitialDelay
		{
			get { return this.initialDelay; }
			set 
			{ 
				initialDelay = value;
			}
		}

		/// <summary>
		/// Gets/Sets the border style of the tooltip
		/// </summary>
		public ToolTipBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set 
			{
				this.borderStyle = value;
			}
		}

		/// <summary>
		/// Gets/Sets the font for the text to be displayed in the tooltip. If there is no tooltip form then Control.DefaultFont is returned.
		/// Note: The Font.Style property determines the font style to use even if the specified font object has a different style.
		/// </summary>
		public Font Font
		{
			get
			{
				if ( this.form != null )
					return this.form.Font;

				return Control.DefaultFont;
			}
			set
			{
				if ( this.form == null )
					return;

				// Reference comparison: even an equal font passed as a new object creates a new
				// copy.
				if ( value != this.form.Font )
				{
					// The form gets its own copy, owned by this tooltip, so the caller may dispose
					// its font. The copy made before is disposed below.
					this.form.Font = new Font( value, value.Style );

					// If our (toolTipFont) was set previously, then dispose off
					// it since we are no longer using it.
					//
					if ( toolTipFont != this.form.Font )
					{
						if ( null != toolTipFont )
							toolTipFont.Dispose( );

						this.toolTipFont = this.form.Font;
					}
				}
			}
		}



		internal static void FitRectOnDesktop( ref Rectangle rect, bool adjustX, bool adjustY )
		{
			ToolTip.FitRectOnDesktop( ref rect, adjustX, adjustY, false, Rectangle.Empty, false, false );
		}

		/// <summary>
		/// Adjust the specified <paramref name="rect"/> so it fits on the desktop.
		/// </summary>
		/// <param name="rect">The rectangle to adjust so that it fits on the desktop.</param>
		/// <param name="adjustX">True to adjust X coordinate.</param>
		/// <param name="adjustY">True to adjust Y coordinate.</param>
		/// <param name="exclusionRect">Rectangle the adjusted rectangle should not overlap.</param>
		/// <param name="excludeX">True to move horizontally off the exclusion rectangle.</param>
		/// <param name="excludeY">True to move vertically off the exclusion rectangle.</param>
		/// <param name="adjustWidth">True to shrink the rectangle to the screen.</param>
		internal static void FitRectOnDesktop( ref Rectangle rect, bool adjustX, bool adjustY, bool adjustWidth,
			Rectangle exclusionRect, bool excludeX, bool excludeY )
		{
			LocationAdjustInfo info = ToolTip.CreateAdjustInfo( 0, adjustX, adjustY, adjustWidth, exclusionRect, excludeX, excludeY );

			ToolTip.FitRectOnDesktop( ref rect, info );
		}

		/// <summary>
		/// Adjust the specified <paramref name="rect"/> so it fits on the desktop.
		/// </summary>
		/// <param name="rect">The rectangle to adjust so that it fits on desktop.</param>
		/// <param name="adjustInfo">adjustmenet info.</param>
		private static void FitRectOnDesktop( ref Rectangle rect, LocationAdjustInfo adjustInfo )
		{
			Screen screen = Infragistics.Win.Utilities.ScreenFromRectangle( rect );

			// If the tip doesn't fit into working area, then use the bounds instead of just working area.
			// This way for small tips that don't fit in the working area, we'll adjust them to fit into 
			// working area. For large tips that don't fit into the bounds (but fit into working area), we'll
			// try to fit them into the bounds instead of the working area.
			// 
			Rectangle screenRect;
			// Example: a 300x40 tip that fits inside a 1920x1040 working area is kept out of the
			// taskbar; a tip that sticks out of the working area is instead measured against the
			// full 1920x1080 screen bounds.
			if ( screen.WorkingArea.Contains( rect ) )
				screenRect = screen.WorkingArea;
			else
				screenRect = screen.Bounds;

			if ( adjustInfo.adjustX )
			{
				if ( adjustInfo.excludeX )
				{
					// Exclusion is handled before the screen clamp so that the clamp has the last
					// word when the two disagree.
					if ( !Rectangle.Intersect( rect, adjustInfo.exclusionRect ).IsEmpty )
					{
						// The rect moves to the near side of the exclusion. Example: rect X
						// 100..150 and exclusion starting at 120, so the offset is -30 and the
						// rect ends at 120, just touching the exclusion.
						if ( rect.Left < adjustInfo.exclusionRect.Left )
							rect.Offset( -( rect.Right - adjustInfo.exclusionRect.Left ), 0 );
						else
							rect.Offset( adjustInfo.exclusionRect.Right - rect.Left, 0 );
					}
				}

				// Adjust so that the rect is inside the desktop's bounds.
				//
				if ( screenRect.Right < rect.Right )
				{
					// Clamping to the right edge can push the rect back onto the exclusion, so the
					// exclusion test is repeated below.
					rect.Offset( screenRect.Right - rect.Right, 0 );

					if ( adjustInfo.excludeX )
					{
						if ( !Rectangle.Intersect( rect, adjustInfo.exclusionRect ).IsEmpty )
						{
							if ( rect.Left < adjustInfo.exclusionRect.Left )
								rect.Offset( -( rect.Right - adjustInfo.exclusionRect.Left ), 0 );
							else
								rect.Offset( adjustInfo.exclusionRect.Right - rect.Left, 0 );

							// Also ofset the rect left by certain amount so that it fits within the exclusion rectanlge.
							//
							if ( screenRect.Right < rect.Right )
								rect.Offset( -( rect.Right - adjustInfo.exclusionRect.Left ), 0 );
						}
					}
				}

				if ( screenRect.Left > rect.Left )
				{
					// Mirror of the right-edge case: clamp to the left edge, then move off the
					// exclusion again.
					rect.Offset( screenRect.Left - rect.Left, 0 );

					if ( adjustInfo.excludeX )
					{
						if ( !Rectangle.Intersect( rect, adjustInfo.exclusionRect ).IsEmpty )
						{
							if ( rect.Left < adjustInfo.exclusionRect.Left )
								rect.Offset( -( rect.Right - adjustInfo.exclusionRect.Left ), 0 );
							else
								rect.Offset( adjustInfo.exclusionRect.Right - rect.Left, 0 );

							// Also ofset the rect right by certain amount so that it fits within the exclusion rectanlge.
							//
							if ( screenRect.Left > rect.Left )
								rect.Offset( adjustInfo.exclusionRect.Right - rect.Left, 0 );
						}
					}
				}
			}

			if ( adjustInfo.adjustY )
			{
				if ( adjustInfo.excludeY )
				{
					// Vertical handling follows the same order as horizontal: exclusion first,
					// then the bottom clamp, then the top clamp, each followed by an exclusion
					// check.
					if ( !Rectangle.Intersect( rect, adjustInfo.exclusionRect ).IsEmpty )
					{
						if ( rect.Top < adjustInfo.exclusionRect.Top )
							rect.Offset( 0, -( rect.Bottom - adjustInfo.exclusionRect.Top ) );
						else
							rect.Offset( 0, adjustInfo.exclusionRect.Bottom - rect.Top );
					}
				}

				// Adjust so that the rect is inside the desktop's bounds.
				//
				if ( screenRect.Bottom < rect.Bottom )
				{
					rect.Offset( 0, screenRect.Bottom - rect.Bottom );

					if ( adjustInfo.excludeY )
					{
						if ( !Rectangle.Intersect( rect, adjustInfo.exclusionRect ).IsEmpty )
						{
							if ( rect.Top < adjustInfo.exclusionRect.Top )
								rect.Offset( 0, -( rect.Bottom - adjustInfo.exclusionRect.Top ) );
							else
								rect.Offset( 0, adjustInfo.exclusionRect.Bottom - rect.Top );

							// Also ofset the rect up by certain amount so that it fits within the exclusion rectanlge.
							//
							if ( screenRect.Bottom < rect.Bottom )
								rect.Offset( 0, -( rect.Bottom - adjustInfo.exclusionRect.Top ) );
						}
					}
				}

				if ( screenRect.Top > rect.Top )
				{
					rect.Offset( 0, screenRect.Top - rect.Top );

					if ( adjustInfo.excludeY )
					{
						if ( !Rectangle.Intersect( rect, adjustInfo.exclusionRect ).IsEmpty )
						{
							if ( rect.Top < adjustInfo.exclusionRect.Top )
								rect.Offset( 0, -( rect.Bottom - adjustInfo.exclusionRect.Top ) );
							else
								rect.Offset( 0, adjustInfo.exclusionRect.Bottom - rect.Top );

							// Also ofset the rect down by certain amount so that it fits within the exclusion rectanlge.
							//
							if ( screenRect.Top > rect.Top )
								rect.Offset( 0, adjustInfo.exclusionRect.Bottom - rect.Top );
						}
					}
				}
			}

			// Adjust the width and the height if so specified.
			//
			if ( adjustInfo.adjustWidth )
			{
				// The width is cut to the screen width only when adjustWidth is set. A rect that
				// is still off screen on an axis that may not be moved is clipped at the screen
				// edge.
				if ( screenRect.Width < rect.Width )
					rect.Width = screenRect.Width;

				// Check to see if width needs to be adjusted.
				// 
				if ( rect.Right > screenRect.Right && !adjustInfo.adjustX )
					rect.Width = screenRect.Right - rect.Left;

				// Check to see if height needs to be adjusted.
				// 
				if ( rect.Bottom > screenRect.Bottom && !adjustInfo.adjustY )
					rect.Height = screenRect.Bottom - rect.Top;
			}
		}

		// Paints the tooltip border and text within the specified rectangle.
		//
		internal void OnPaint( Graphics g, Rectangle rect )
		{
			Rectangle rect2;
			// Border styles not listed here draw no border.
			ToolTipBorderStyle borderStyle = this.borderStyle;

			switch( borderStyle )
			{
				case ToolTipBorderStyle.Solid:
					ControlPaint.DrawBorder( g, rect, SystemColors.ControlText, ButtonBorderStyle.Solid );
					break;
				case ToolTipBorderStyle.Raised:
					Pen darkPen = new Pen( Color.Black );
					Pen lightPen = new Pen( SystemColors.ControlLight );
					
					// Use the clip bounds of the graphics as opposed to the passed in rectangle.
					//
					g.DrawLine( lightPen, new Point( (int)g.ClipBounds.Left, (int)g.ClipBounds.Bottom ), new Point( (int)g.ClipBounds.Left, (int)g.ClipBounds.Top ) );
					g.DrawLine( lightPen, new Point( (int)g.ClipBounds.Left, (int)g.ClipBounds.Top ), new Point( (int)g.ClipBounds.Right, (int)g.ClipBounds.Top ) );
					g.DrawLine( darkPen, new Point( (int)g.ClipBounds.Left, (int)g.ClipBounds.Bottom - 1 ), new Point( (int)g.ClipBounds.Right - 1, (int)g.ClipBounds.Bottom - 1 ) );
					g.DrawLine( darkPen, new Point( (int)g.ClipBounds.Right - 1, (int)g.ClipBounds.Bottom - 1 ), new Point( (int)g.ClipBounds.Right - 1, (int)g.ClipBounds.Top ) );

					lightPen.Dispose();
					darkPen.Dispose();
					break;
				case ToolTipBorderStyle.None:
					break;
			}

			// If the editor/renderer control is present in this tooltip, then dont fill rect it,
			// because the editor/renderer control is relplacing the tooltip text. 
			//
			if ( embeddableEditorRendererControl != null && form != null && form.Controls.Contains( embeddableEditorRendererControl ) )
				return;

			rect2 = rect;		
			// Border is always 1, so the fill stays one pixel inside the border.
			rect2.Inflate( -this.Border, -this.Border );

			using( SolidBrush brush = new SolidBrush( g.GetNearestColor( this.BackColor ) ) )
			using( SolidBrush foreColorBrush = new SolidBrush( g.GetNearestColor( this.ForeColor ) ) )
			{
				// Fill the background of the tooltip (excluding border) with background brush.
				// 
				g.FillRectangle( brush, rect2);

				string[] lines = this.GetTextLines();
				// A factor of -1 shrinks the rect to the text area. Example: with margins of 1, Y
				// grows by 2 and Height shrinks by 4.
				this.AdjustHeightForBorderAndMargin( ref rect, -1 );
				// Lines are measured at screen coordinates so that the on-screen fit in
				// CalcLineRect gives the same wrapping as when the size was calculated.
				Point desktopLocation = form.PointToScreen( rect.Location );
		
				for( int i = 0; lines != null && i < lines.Length; i++ )
				{
					Rectangle rect3 = new Rectangle( desktopLocation.X, desktopLocation.Y, rect.Width, 0 );

					// The CalcLineRect adujts the width to be autofit the width of the text. We only
					// want to examine the height that is necessary to display the specified line of
					// text and ignore the width. We will reset the width of the rect3 after we call
					// CalcLineRect.
					//
					this.CalcLineRect( ref rect3, g, lines[i], this.adjustInfo );

					rect3.X      = rect.X;
					rect3.Y      = rect.Y;
					rect3.Width  = rect.Width;

					// The line box is measured including the border and margins, but the text is
					// drawn starting after the left border and margin.
					rect3.X += this.Border + this.LeftMargin;

					// Finally draw the string.
					//
					g.DrawString( lines[i], this.form.Font, foreColorBrush, rect3, this.StringFormat );

					// Each line starts below the height the previous line needed, which may
					// include wrapped rows.
					rect.Y += rect3.Height;
					desktopLocation.Y += rect3.Height;
				}
			}
		}

		/// <summary>
		/// Split the text into separate lines.
		/// </summary>
		/// <returns>The lines of the tooltip text.</returns>
		private string[] GetTextLines()
		{
			if( this.toolTipText == null )
				return null;
			// Only '\n' splits lines. A '\r' before it stays in the line text.
			string[] lines = this.toolTipText.Split(  new char[1]{'\n'} );
			return lines;
		}

		private int Border
		{
			get{ return 1; }
		}


		/// <summary>
		/// A factor of -1 removes the border and the left and right margins from rect; +1 adds them
		/// back. Example: with margins of 1, factor -1 moves X by +2 and shrinks Width by 4.
		/// </summary>
		private void AdjustWidthForBorderAndMargin( ref Rectangle rect, int factor )
		{
			rect.Inflate( factor * this.Border, 0 );

			rect.X -= factor * this.LeftMargin;
			rect.Width += factor * ( this.RightMargin + this.LeftMargin );
		}

		/// <summary>
		/// Same as the width version, for the top and bottom. The two calls with opposite factors
		/// undo each other.
		/// </summary>
		private void AdjustHeightForBorderAndMargin( ref Rectangle rect, int factor )
		{
			rect.Inflate( 0, factor * this.Border );
			rect.Y -= factor * this.TopMargin;
			rect.Height += factor * ( this.BottomMargin + this.TopMargin );
		}


		/// <summary>
		/// Measures one line of text and returns, in rect, the box it needs, with the border and
		/// the left and right margins included in the width. Example: text 80 px wide with Border 1
		/// and both margins 1 gives a width of 84.
		/// </summary>
		private void CalcLineRect( ref Rectangle rect, Graphics g, string text, LocationAdjustInfo adjustInfo )
		{
			Size size = Size.Ceiling( g.MeasureString( text,
				form.Font,
				new PointF( 0, 0 ), 
				StringFormat ) );
			size.Width += 2 * Border + LeftMargin + RightMargin;
			Rectangle rect2 = new Rectangle( rect.Location, size );
			// If the measured box already fits inside the given rect and within maxWidth, rect is
			// left exactly as passed in.
			if( rect.Contains( rect2 ) && ( adjustInfo.maxWidth <= 0 || rect2.Width <= adjustInfo.maxWidth ) )
				return;
			Rectangle rect1 = rect2;
			// The width is capped first, so that the desktop fit below works on the capped box.
			if( adjustInfo.maxWidth > 0 && rect2.Width > adjustInfo.maxWidth )
				rect1.Width = adjustInfo.maxWidth;

			ToolTip.FitRectOnDesktop( ref rect1, adjustInfo );

			// If the rect size is the same as the required size then no need to fit 
			// the text into it line by line.
			//
			if ( size == rect1.Size )
			{
				rect = rect1;
				return;
			}

			string str = text;
			int chars = 0;

			// Word wrapping is measured against the text area only, so the border and margins are
			// taken off here and put back after the loop.
			AdjustWidthForBorderAndMargin( ref rect1, -1 );

			SizeF newSize = rect1.Size;
			SizeF sizeF = rect1.Size;
			int fit;

			// Each pass measures how many characters fit in the remaining height. The leftover
			// text then gets one more line's height, measured from a sample string that has both
			// tall and descending letters. The loop ends once every remaining character fits.
			while( true )
			{
				SizeF tmp = g.MeasureString( str, form.Font, sizeF, StringFormat, out chars, out fit );
				// sizeF.Height is the space still free below the text measured so far. newSize
				// gains whatever extra height the next line needs beyond that free space.
				sizeF.Height -= tmp.Height;
				if( chars >= str.Length )
					break;
				str = str.Substring( chars );
				float h = g.MeasureString( "lWg", form.Font, new PointF( 0, 0 ), StringFormat ).Height;
				newSize.Height += h - sizeF.Height;
				sizeF.Height = h;
			}

			AdjustWidthForBorderAndMargin( ref rect1, 1 );

			// Size.Ceiling rounds fractional measurements up, so the last pixel row of text is not
			// clipped.
			rect = new Rectangle( rect1.Location, Size.Ceiling( newSize ) );
		}

		/// <summary>
		/// Grows rect to fit all lines of text, keeps the height at least as large as the rect
		/// passed in, and then fits the result on the desktop.
		/// </summary>
		private void AdjustDimensions( ref Rectangle rect, Graphics g, LocationAdjustInfo adjustInfo )
		{
			// OPTIMIZATION FOR PERFORMANCE. 
			//
			if ( ! this.requiredSizeDirty )
			{
				if ( rect.Size.Width <= this.lastCalculatedRequiredSize.Width
					&& rect.Size.Height <= this.lastCalculatedRequiredSize.Height )
				{
					rect.Size = this.lastCalculatedRequiredSize;

					// Fit the rect on the desktop without adjusting the width since it might
					// be smaller than the required.
					//
					LocationAdjustInfo loc = adjustInfo;
					// The width must not be cut here: the cached width is what the text needs, and
					// shrinking it would clip the text.
					loc.adjustWidth = false;
					ToolTip.FitRectOnDesktop(ref rect, loc);

					// If the size doesn't change by fitting it on the desktop, then just leave.
					//
					if ( this.lastCalculatedRequiredSize == rect.Size )
						return;
				}
			}

			Rectangle rectInit = rect;
			string[] lines = GetTextLines();
			// Null text leaves rect unchanged. The setter stores an empty string rather than null,
			// so this path is reached only before any text is set.
			if( lines == null )
			{
				return;
			}
			if( lines.Length == 1 )
			{
				{
					Rectangle rect3 = rect;
					// The line measurement works on the text area only, so the top and bottom
					// border and margins are removed before measuring and added back after.
					this.AdjustHeightForBorderAndMargin( ref rect3, -1 );
					CalcLineRect( ref rect3, g, lines[0], adjustInfo );
					this.AdjustHeightForBorderAndMargin( ref rect3, 1 );
					if ( rect3.Height < rectInit.Height )
						rect3.Height = rectInit.Height;
					rect = rect3;
				}				
			}
			else
			{				
				Rectangle rect3 = rect;
				this.AdjustHeightForBorderAndMargin( ref rect3, -1 );
				// The height starts at 0 and becomes the sum of the line heights. The width
				// becomes the widest line.
				rect3.Height = 0;
				for( int i = 0; i < lines.Length; i++ )
				{
					// Each line starts from the position already fitted for the previous lines,
					// because CalcLineRect may move the box to keep it on screen.
					Rectangle rect4 = rect3;
					rect4.Height = 0;
					CalcLineRect( ref rect4, g, lines[i], adjustInfo );
					// Adjust the X and Y appropriately since we will be using rect3 as the new
					// rect at the end of the loop.
					// 
					rect3.X = rect4.X;
					rect3.Y = rect4.Y;
					rect3.Height += rect4.Height;
					if( rect3.Width < rect4.Width )
						rect3.Width = rect4.Width;
				}				
				this.AdjustHeightForBorderAndMargin( ref rect3, 1 );				
				if( rect3.Height < rectInit.Height )
					rect3.Height = rectInit.Height;
				rect = rect3;
			}

			// We need to remove the adjust width flag. Otherwise, it will shrink the width
			// (esp. if it just fits using the height). Adjusting the width if it's too large
			// is already done in the fit above with the adjustInfo.
			//
			LocationAdjustInfo info = adjustInfo;
			info.adjustWidth = false;
			ToolTip.FitRectOnDesktop(ref rect, info);			
		}

		private static LocationAdjustInfo CreateAdjustInfo( int maxWidth, bool adjustX, bool adjustY, bool adjustWidth,
			Rectangle exclusionRect, bool excludeX, bool excludeY )
		{
			LocationAdjustInfo info;

			info.maxWidth = maxWidth;
			info.adjustX = adjustX;
			info.adjustY = adjustY;
			info.adjustWidth = adjustWidth;

			info.exclusionRect = exclusionRect;
			info.excludeX = excludeX;
			info.excludeY = excludeY;

			return info;
		}

		/// <summary>
		/// Calculates the size it would need to display the tooltip.
		/// </summary>
		public Size CalcRequiredSize( )
		{
			// OPTIMIZATION FOR PERFORMANCE. 
			//
			if ( ! this.requiredSizeDirty )
				return this.lastCalculatedRequiredSize;

			// Sized with default placement: both axes may move and the width may be cut, with no
			// width cap and no exclusion. This is independent of the options of the last Show
			// call.
			LocationAdjustInfo adjustInfo = this.CreateDefaultAdjustInfo();

			Rectangle rect = Rectangle.Empty;

			// Needs the form. A tooltip that fell back to the native tooltip has no form, so this
			// method must not be called on it.
			Graphics g = form.CreateGraphics();
			AdjustDimensions( ref rect, g, adjustInfo );
			g.Dispose();

			// OPTIMIZATION FOR PERFORMANCE. 
			//
			this.requiredSizeDirty = false;
			this.lastCalculatedRequiredSize = rect.Size;

			return rect.Size;
		}

		/// <summary>
		/// Resizes the form to fit its text and moves it to the adjusted location. Without a form
		/// there is nothing to size.
		/// </summary>
		private void ReAdjustForm( Rectangle rect, LocationAdjustInfo adjustInfo )
		{
			if ( null == form )
				return;

			Graphics g = form.CreateGraphics();
			AdjustDimensions(ref rect, g, adjustInfo );
			g.Dispose();
			// The location is set before the client size; the client size excludes the window
			// frame.
			form.Location = rect.Location;
			form.ClientSize = rect.Size;
		}

		/// <summary>
		/// Shows the tooltip.
		/// </summary>
		public void Show( )
		{
			System.Drawing.Point pt = Cursor.Position;
			// 20 pixels is the offset that the windows tooltip defines for displaying the
			// tooltip so that the user doesn't think its part of the cursor - we should
			// still define this in relation to the mouse since the cursor itself may vary
			// in size depending on the user preferences
			pt.Offset( 20, 20 );
	
			this.Show( pt );
		}

		/// <summary>
		/// Shows the tooltip displaying the value of the specified owner through the specified editor.
		/// </summary>
		public void Show( Rectangle displayRect, bool calculateEmbeddableEditorSize, bool adjustX, bool adjustY, Rectangle exclusionRect, bool excludeX, bool excludeY, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if (editor == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_165"), SR.GetString("LE_ArgumentNullException_166"));

			if (owner == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_67"), SR.GetString("LE_ArgumentNullException_167"));

			if ( null == form )
			{				
				// Without a custom form an editor cannot be embedded, so the value is shown as
				// plain text in the built-in tooltip.
				object val = owner.GetValue( ownerContext );
				string str = editor.DataValueToText( val, owner, ownerContext );
				if ( null == str )
					str = "";
				this.ToolTipText = str;
				DelayAndShow( );
				return;
			}

			Rectangle rect = displayRect;
			if ( calculateEmbeddableEditorSize )
			{
				Size size = editor.GetSize( owner, ownerContext, true, true, false );
				// Makes room for the one-pixel border on each side. Example: an editor size of
				// 100x20 becomes 102x22.
				size.Width += 2 * Border;
				size.Height += 2 * Border;

				// Take the maximum of the specified rect size and the embeddable editor
				// size.
				//
				if ( rect.Width < size.Width )
					rect.Width = size.Width;
				if ( rect.Height < size.Height )
					rect.Height = size.Height;
			}			

			// The width may always be cut to the screen here, whatever the caller passed for the
			// other options.
			FitRectOnDesktop( ref rect, adjustX, adjustY, true, exclusionRect, excludeX, excludeY );
			form.DesktopBounds = rect;			

			if( embeddableEditorRendererControl == null )
			{
				try
				{
					new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert( );
					// The variant that needs unmanaged code is tried first. If it fails, the
					// managed control below is used instead.
					this.embeddableEditorRendererControl = this.GetRendererControlEx( );
				}
				catch( Exception exc )
				{
					// We want to catch any exceptions. Since this is not something important
					// for the execution of the control, just log it to the debug output.
					//
					global::Act.Shared.Diagnostics.Trace.WriteLine( exc, global::Act.Shared.Diagnostics.TraceCategory.ToolTip, TraceLevel.Info );
				}

				// If GetRendererControlEx returned null, then we need to revert to the managed class
				//
				if( this.embeddableEditorRendererControl == null )
					this.embeddableEditorRendererControl = new EmbeddableEditorRendererControl();
			}

			// The renderer control is created once and reused; each call gives it the current
			// editor, owner and context.
			this.embeddableEditorRendererControl.Initialize( editor, owner, ownerContext );

			if( false == this.form.Contains( this.embeddableEditorRendererControl ) )
				this.form.Controls.Add( this.embeddableEditorRendererControl );

			// The editor fills the form inside the border. Example: for a 102x22 rect the control
			// is placed at (1,1) with size 100x20.
			this.embeddableEditorRendererControl.SetBounds( this.Border, this.Border, rect.Width - 2 * this.Border, rect.Height - 2 * this.Border );
			this.embeddableEditorRendererControl.Visible = true;
			// The bounds are set again after the control is added, so the form ends up exactly at
			// the fitted rect.
			form.DesktopBounds = rect;
			DelayAndShow();
		}

		private EmbeddableEditorRendererControl GetRendererControlEx()
		{
			return new EmbeddableEditorRendererControlEx();
		}


		/// <summary>
		/// Shows the tooltip.
		/// </summary>
		/// <param name="displayRect">Target rectangle for tooltip.</param>
		/// <param name="maxWidth">The maximum width for the tooltip.</param>
		/// <param name="adjustX">True if tooltip should automatically adjust X location so the whole tool tip fits onto the screen.</param>
		/// <param name="adjustY">True if tooltip should automatically adjust Y location so the whole tool tip fits onto the screen.</param>
		/// <param name="adjustWidth">True if the tooltip gets adjusted so that it fits on the desktop window, but not 'expanded' to the surrounding text.</param>
		/// <param name="exclusionRect">Rectangle to avoid. Specify true of excludeX in order to adjust the location such that the tooltip doesn't cover this rect.</param>
		/// <param name="excludeX">True when AdjustX is true in order to adjust the X location of the tooltip such that it doesn't ferlap the specified exclusionRect.</param>
		/// <param name="excludeY">True when AdjustY is true in order to adjust the Y location of the tooltip such that it doesn't ferlap the specified exclusionRect.</param>
		public void Show( Rectangle displayRect, int maxWidth, bool adjustX, bool adjustY, bool adjustWidth,
			Rectangle exclusionRect, bool excludeX, bool excludeY )
		{
			this.RemoveEmbeddableEditorRendererControl();

			// These options are stored and also used when a later property change resizes the
			// visible tip, and by Show(Point).
			this.adjustInfo = ToolTip.CreateAdjustInfo( maxWidth, adjustX, adjustY, adjustWidth,
				exclusionRect, excludeX, excludeY );
			this.ReAdjustForm( displayRect, this.adjustInfo );
			this.DelayAndShow(  );
		}

		/// <summary>
		/// Shows the tooltip.
		/// </summary>
		/// <param name="displayLocation">Target location for tooltip.</param>
		/// <param name="maxWidth">The maximum width for the tooltip.</param>
		/// <param name="adjustX">True if tooltip should automatically adjust X location so the whole tool tip fits onto the screen.</param>
		/// <param name="adjustY">True if tooltip should automatically adjust Y location so the whole tool tip fits onto the screen.</param>
		/// <param name="adjustWidth">True if the tooltip gets adjusted so that it fits on the desktop window, but not 'expanded' to the surrounding text.</param>
		/// <param name="exclusionRect">Rectangle to avoid. Specify true of excludeX in order to adjust the location such that the tooltip doesn't cover this rect.</param>
		/// <param name="excludeX">True when AdjustX is true in order to adjust the X location of the tooltip such that it doesn't ferlap the specified exclusionRect.</param>
		/// <param name="excludeY">True when AdjustY is true in order to adjust the Y location of the tooltip such that it doesn't ferlap the specified exclusionRect.</param>
		public void Show( Point displayLocation, int maxWidth, bool adjustX, bool adjustY, bool adjustWidth,
			Rectangle exclusionRect, bool excludeX, bool excludeY )
		{
			this.Show( new Rectangle( displayLocation, Size.Empty ), maxWidth, adjustX, adjustY, adjustWidth,
				exclusionRect, excludeX, excludeY );
		}


		/// <summary>
		/// Starts intial delay timer.
		/// </summary>
		private void DelayAndShow( )
		{
			// We should show the tool tip only if the owning control is active.
			// 
			Control owningControl = null == this.form ? this.owningControl : this.form.OwningControl;

			// Nothing is shown, and no timer is started, while the owning control is not UI
			// active.
			if ( null != owningControl && ! DrawUtility.IsUIActive( owningControl ) )
				return;

			// Just call ShowNoActivate if InitialDelay is 0
			//
			if ( InitialDelay == 0 )
			{
				if ( null == this.form )
				{
					this.ShowNoActivate();
					return;
				}

				// Store the current desktop bounds of the tooltip form before calling ShowNoActivate
				// and if the bounds of the tooltip form changed after the ShowNoActivate then change
				// the bounds back to those that were stored right before calling ShowNoActivate.
				// 
				Rectangle desktopBounds = this.form.DesktopBounds;

				this.ShowNoActivate();

				// Set the location precisely to that specified when showing the tool tip.
				//
				if ( desktopBounds != this.form.DesktopBounds )
					this.form.DesktopBounds = desktopBounds;

				return;
			}

			// Create the intial delay timer object if not already done.
			//
			if( initialDelayTimer == null )
			{
				initialDelayTimer = Infragistics.Win.Utilities.CreateTimer( );
				this.initialDelayTimer.Tick += new EventHandler( InitialDelayExpired );
			}
			
			// If the timer is already running then stop it first thus restarting it.
			//
			if( initialDelayTimer.Enabled )
				initialDelayTimer.Enabled = false;

			// Set initial delay timer parameters.
			//
			initialDelayTimer.Interval = InitialDelay;
			

			// Start the initial delay timer.
			//
			initialDelayTimer.Enabled = true;
		}

		/// <summary>
		/// Initial delay timer call back. This function gets called when the initial delay has
		/// expired after which this function shows the tool tip.
		/// </summary>
		/// <param name="source">The timer.</param>
		/// <param name="e">The event arguments.</param>
		private void InitialDelayExpired(object source, EventArgs e)
		{
			// A tick that arrives after Hide has disabled the timer is ignored.
			if( ! initialDelayTimer.Enabled )
				return;

			initialDelayTimer.Enabled = false;
			
			// Control is the form. A tip whose form has been disposed is never shown.
			if( this.Control != null && this.Control.IsDisposed )
				return;
			
			this.ShowNoActivate( );
		}

		internal void ShowNoActivate( )
		{
			// The auto-pop countdown starts before the window is shown, so it is running even if
			// the native show fails and the fallback is used.
			StartAutoPopTimer();

			try
			{
				new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert( );
				NativeShowWindow();
			}
			catch ( Exception )
			{
				// Native showing failed (for example, without the permission). The managed
				// fallback sets Visible, which can activate the tip, so focus is given back to the
				// owner or to the owning form.
				System.Security.CodeAccessPermission.RevertAssert();

				// Showing the window natively failed, so show the form through the managed
				// Visible property and give the focus back to the owner form.
				//
				if ( null != this.form )
				{
					this.form.Visible = true;
					if ( null != this.Owner )
					{
						try
						{
							new UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows).Assert();
							this.Owner.Focus( );
							System.Security.CodeAccessPermission.RevertAssert();
						}
						catch ( Exception e2 )
						{
							global::Act.Shared.Diagnostics.Trace.WriteLine( e2, global::Act.Shared.Diagnostics.TraceCategory.ToolTip, TraceLevel.Info );
						}
					}
					else
						// Get the control's form and call focus on it if available.
						//
					{
						try
						{
							new UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows).Assert();
							Form form = this.Control.FindForm( );
							if ( null != form )
								form.Focus( );
							System.Security.CodeAccessPermission.RevertAssert();
						}
						catch ( Exception e2 )
						{
							global::Act.Shared.Diagnostics.Trace.WriteLine( e2, global::Act.Shared.Diagnostics.TraceCategory.ToolTip, TraceLevel.Info );
						}
					}
				}
				else
				{
					// In case the tool tip was created using the native ToolTip class, then
					// just set the tooltip text.
					//
					this.ttp.SetToolTip( this.owningControl, this.ToolTipText );
				}
			}
		}

		private void NativeShowWindow( )
		{			
			// SW_SHOWNA
			NativeWindowMethods.ShowWindow( form.Handle.ToInt32( ), 8 );
		}

		/// <summary>
		/// Shows the tooltip within the specified rectangle.
		/// </summary>
		public void Show( Rectangle displayRect )
		{
			this.RemoveEmbeddableEditorRendererControl();

			// A rect-only show uses the rect width as the maximum width and turns off all screen
			// and exclusion adjustment.
			this.adjustInfo = ToolTip.CreateAdjustInfo( displayRect.Width, false, false, false,
				new Rectangle( 0, 0, 0, 0 ), false, false );
			this.ReAdjustForm( displayRect, this.adjustInfo );
			this.DelayAndShow(  );
		}

		/// <summary>
		/// Shows the tooltip at the specified location.
		/// </summary>
		public void Show( Point displayLocation )
		{
			// We also need to remove any embeddable editors that were in the tooltip.
			//
			this.RemoveEmbeddableEditorRendererControl();

			// Reuses the placement options of the previous Show call, or the defaults after a
			// reset.
			this.ReAdjustForm( new Rectangle( displayLocation, Size.Empty ), this.adjustInfo );
			this.DelayAndShow(  );
		}


		/// <summary>
		/// Hides and removes the editor/renderer control form the tooltip control.
		/// </summary>
		private void RemoveEmbeddableEditorRendererControl()
		{
			if( null != this.embeddableEditorRendererControl )
			{
				this.embeddableEditorRendererControl.Visible = false;

				// Remove it from the form.
				//
				if( null != this.form && this.form.Controls.Contains( this.embeddableEditorRendererControl ) )
					this.form.Controls.Remove( this.embeddableEditorRendererControl );
			}
		}


		/// <summary>
		/// Hides the tooltip.
		/// </summary>
		public void Hide( )
		{
			if ( null == form )
			{
				// With the built-in tooltip, hiding clears its text; there are no timers of our
				// own to stop.
				ttp.RemoveAll( );
				return;
			}

			// The form is hidden before the editor is removed, so the removal is not seen on
			// screen.
			form.Hide( );
			
			this.RemoveEmbeddableEditorRendererControl();

			// Stop the timers.
			//
			if ( null != timer )
				timer.Enabled = false;
			// Stopping the initial delay timer cancels a show that is still pending.
			if ( null != initialDelayTimer )
				initialDelayTimer.Enabled = false;
		}

		/// <summary>
		/// Gets/Sets the amount of time to show the tool tip.
		/// </summary>
		public int AutoPopDelay
		{
			get { return autoPopDelay; }
			set 
			{
				autoPopDelay = value;
			}
		}

		// Starts the timer to autopop the tooltip after a certain amount of time.
		//
		private void StartAutoPopTimer()
		{
			// An AutoPopDelay of 0 means the tip stays up until it is hidden.
			if ( AutoPopDelay == 0 )
				return;

			// If the timer variable hasnt been created so far then create it.
			//
			if( timer == null )
			{
				timer = Infragistics.Win.Utilities.CreateTimer( );
				this.timer.Tick += new EventHandler( AutoPopTimeOut );
			}
			
			// If the timer is already running then stop it first thus restarting it.
			//
			if( timer.Enabled )
				timer.Enabled = false;

			// Set timer parameters.
			//
			timer.Interval = AutoPopDelay;

			// Start the timer.
			//
			timer.Enabled = true;
		}

		/// <summary>
		/// Hide the tooltip when the AutoPop timer expires
		/// </summary>
		private void AutoPopTimeOut( object source, EventArgs e )
		{
			// One-shot: the timer is stopped first so that it does not fire again while the tip is
			// hidden.
			timer.Enabled = false;
			this.Hide( );
		}		

		/// <summary>
		/// Disposes off any resources.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != timer )
			{	
				timer.Enabled = false;
				timer.Tick -= new EventHandler( AutoPopTimeOut );
				timer.Dispose();
			}

			
			if ( null != this.embeddableEditorRendererControl )
			{
				// Remove it from the form.
				//
				if( null != this.form && this.form.Controls.Contains( this.embeddableEditorRendererControl ) )
					this.form.Controls.Remove( this.embeddableEditorRendererControl );

				// The editor control is removed from the form before it is disposed, so disposing
				// the form does not dispose it a second time.
				this.embeddableEditorRendererControl.Dispose( );
				this.embeddableEditorRendererControl = null;
			}

			if ( null != form )
			{
				form.Dispose();
			}			

			if ( null != ttp )
			{
				ttp.Dispose( );
				ttp = null;
			}

			// The initial delay timer is disposed after the form since the form can still
			// be visible and the timer tick code could otherwise run against released references.
			//
			if ( null != initialDelayTimer )
			{	
				initialDelayTimer.Enabled = false;
				initialDelayTimer.Tick -= new EventHandler( InitialDelayExpired );				
				initialDelayTimer.Dispose();
			}

			// Only the font copy this tooltip made is disposed; the font the caller passed in is
			// left alone.
			if ( null != toolTipFont )
				toolTipFont.Dispose( );
		}
	}
}
