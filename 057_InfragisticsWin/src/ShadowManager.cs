#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Security.Permissions;
using Act.Shared.Diagnostics;

#endregion // Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// An object used to create a shadow around a Form.
	/// </summary>
	public class ShadowManager : SubObjectBase
	{
		private Shadow rightShadow1;
		private Shadow rightShadow2;
		private Shadow bottomShadow1;
		private Shadow bottomShadow2;
		private Rectangle shadowRect = System.Drawing.Rectangle.Empty;
		private Rectangle exclusionRect = System.Drawing.Rectangle.Empty;
		private System.Windows.Forms.Form formToShadow;

		private System.Windows.Forms.Form owningForm;

		private bool show;

		#region ShadowManager(Form formToShadow, Rectangle exclusionRect)

		/// <summary>
		/// Creates a new instance of <see cref="ShadowManager"/>.
		/// </summary>
		/// <param name="formToShadow">The <see cref="Form"/> that needs a shadow. This field must not be null and must not be disposed.</param>
		/// <param name="exclusionRect">The rectangle that represents the combined area of any other windows placed directly on top of <b>formToShadow</b>. Shadows will not be drawn within this area, accounting for the fact that any windows placed on top of a shadow would cause the shadow to render incorrectly because the the part of the shadow that overlaps another opaque window will appear transparent.</param>
		public ShadowManager( Form formToShadow, Rectangle exclusionRect )
		{
			if ( formToShadow == null )
				throw new System.ArgumentNullException( SR.GetString("LE_ArgumentNullException_148") );

			if ( formToShadow.IsDisposed )
				throw new System.ArgumentException( SR.GetString("LE_ArgumentException_149") );

			this.formToShadow = formToShadow;
			this.exclusionRect = exclusionRect;

			// Detect when the form to shadow is destroyed
			this.formToShadow.Disposed += new EventHandler( this.OnFormDisposed );
			this.formToShadow.LocationChanged += new EventHandler( this.OnFormLocationChanged );
			this.formToShadow.SizeChanged += new EventHandler( this.OnFormSizeChanged );

			// When unmanaged code is denied, the Demand throws and partial-trust Shadow windows
			// are used. Those cannot capture the screen and only paint the gradient.
			bool isFullTrust = false;

			SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
			try
			{
				permission.Assert();

				permission.Demand( );
				isFullTrust = true;
			}
			catch ( Exception e )
			{
				// if no permission, user partial trust objects
				Trace.WriteLine( e, TraceCategory.ExceptionLogging, System.Diagnostics.TraceLevel.Info );				
			}

			// Any failure while creating or placing the windows is logged and swallowed. The
			// manager then exists with some or all strips left null.
			try
			{
				// Create right shadow window1
				if ( isFullTrust )
					rightShadow1 = this.CreateUnmanagedShadowForm( true, false, true );				
				else
					rightShadow1 = new Shadow( this, true, false, true );
				// Giving the strip an owner keeps it above the form and hides it with the form.
				rightShadow1.Owner = this.formToShadow;

				// Create right shadow window2
				if ( isFullTrust )
					rightShadow2 = this.CreateUnmanagedShadowForm( false, false, true );				
				else
					rightShadow2 = new Shadow( this, false, false, true );
				rightShadow2.Owner = this.formToShadow;

				// Create bottom shadow window1
				if ( isFullTrust )
					bottomShadow1 = this.CreateUnmanagedShadowForm( true, true, true );				
				else
					bottomShadow1 = new Shadow( this, true, true, true );
				bottomShadow1.Owner = this.formToShadow;

				// Create bottom shadow window2
				if ( isFullTrust )
					bottomShadow2 = this.CreateUnmanagedShadowForm( false, true, true );				
				else
					bottomShadow2 = new Shadow( this, false, true, true );
				bottomShadow2.Owner = this.formToShadow;

				// The windows are positioned but not shown; nothing appears until Show sets the
				// show flag.
				this.PositionShadowWindows();			
			}
			catch ( Exception e )
			{
				Trace.WriteLine( e, TraceCategory.ExceptionLogging, System.Diagnostics.TraceLevel.Info );
			}
		}

		#endregion // ShadowManager(Form formToShadow, Rectangle exclusionRect)

		private Shadow CreateUnmanagedShadowForm( bool isPrimaryShadow, bool isBottomShadow, bool hasBothShadows )
		{
			return new ShadowEx( this, isPrimaryShadow, isBottomShadow, hasBothShadows );
		}

		#region ShadowManager(Form owningForm, Rectangle shadowRect, Rectangle exclusionRect, bool rightShadow, bool bottomShadow)

		/// <summary>
		/// Creates a new instance of <see cref="ShadowManager"/>.
		/// </summary>
		/// <param name="owningForm">The <see cref="Form"/> that owns the Shadow. This field must not be null and must not be disposed.</param>
		/// <param name="shadowRect">The <see cref="Rectangle"/> inside which a shadow will be drawn.</param>
		/// <param name="exclusionRect">The rectangle that represents the combined area of any other windows placed directly on top of the area defined by <b>shadowRect</b>. Shadows will not be drawn within this area, accounting for the fact that any windows placed on top of a shadow would cause the shadow to render incorrectly because the the part of the shadow that overlaps another opaque window will appear transparent.</param>
		/// <param name="rightShadow">A boolean value indicating whether a right shadow should be drawn.</param>
		/// <param name="bottomShadow">A boolean value indicating whether a bottom shadow should be drawn.</param>
		public ShadowManager( System.Windows.Forms.Form owningForm, Rectangle shadowRect, Rectangle exclusionRect, bool rightShadow, bool bottomShadow )
		{
			if ( owningForm == null )
				throw new System.ArgumentNullException( SR.GetString("LE_ArgumentNullException_150") );

			if ( owningForm.IsDisposed )
				throw new System.ArgumentException( SR.GetString("LE_ArgumentException_151") );

			this.owningForm = owningForm;				
			this.shadowRect = shadowRect;
			this.exclusionRect = exclusionRect;

			bool isFullTrust = false;

			SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
			try 
			{
				permission.Assert();			

				permission.Demand();
				isFullTrust = true;
			}
			catch ( Exception e )
			{
				// if no permission, user partial trust objects
				Trace.WriteLine( e, TraceCategory.ExceptionLogging, System.Diagnostics.TraceLevel.Info );				
			}

			try
			{
				// The Topmost flag is a WS_EX_* style, so we can't just retrieve the window
				// style flags to determine if the form is topmost. We'll use the form's 
				// TopMost property instead.
				bool topMost = owningForm.TopMost;
				
				// Only the requested sides get windows; the null fields are what
				// PositionShadowWindows and Hide test for.
				if ( rightShadow )
				{						
					// Create right shadow window1
					if ( isFullTrust )
						rightShadow1 = this.CreateUnmanagedShadowForm( true, false, bottomShadow );					
					else
						rightShadow1 = new Shadow( this, true, false, bottomShadow );
					rightShadow1.Owner = this.owningForm;

					// Create right shadow window2
					if ( isFullTrust )
						rightShadow2 = this.CreateUnmanagedShadowForm( false, false, bottomShadow );						
					else
						rightShadow2 = new Shadow( this, false, false, bottomShadow );
					rightShadow2.Owner = this.owningForm;
				}

				if ( bottomShadow )
				{
					// Create bottom shadow window1
					if ( isFullTrust )
						bottomShadow1 = this.CreateUnmanagedShadowForm( true, true, rightShadow );	
					else
						bottomShadow1 = new Shadow( this, true, true, rightShadow );
					bottomShadow1.Owner = this.owningForm;

					// Create bottom shadow window2
					if ( isFullTrust )
						bottomShadow2 = this.CreateUnmanagedShadowForm( false, true, rightShadow );	
					else
						bottomShadow2 = new Shadow( this, false, true, rightShadow );
					bottomShadow2.Owner = this.owningForm;
				}

				PositionShadowWindows();
			}
			catch ( Exception e )
			{
				Trace.WriteLine( e, TraceCategory.ExceptionLogging, System.Diagnostics.TraceLevel.Info );			
			}
		}

		#endregion // ShadowManager(Form owningForm, Rectangle shadowRect, Rectangle exclusionRect, bool rightShadow, bool bottomShadow)

		#region ExclusionRect

		/// <summary>
		/// Returns a <see cref="Rectangle"/> used to determine where a shadow will not be drawn.
		/// </summary>
		/// <remarks>
		/// <p class="body">To avoid the problem where a shadow drawn on the bottom or right side of a <see cref="Form"/> which overlaps another opaque window would appear transparent, a shadow will not be drawn where this rectangle indicates.</p>
		/// </remarks>
		public Rectangle ExclusionRect
		{
			get
			{
				return this.exclusionRect;
			}
			set
			{
				// Re-laying out only on a real change avoids capturing the screen again
				// needlessly.
				if ( value != this.exclusionRect )
				{
					this.exclusionRect = value;
					this.PositionShadowWindows();
				}
			}
		}

		#endregion // ExclusionRect

		#region ShadowRect

		/// <summary>
		/// Returns or sets a <see cref="Rectangle"/> used to determine where a clip region will be applied. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Shadows will not be drawn outside the defined rectangle.</p>
		/// </remarks>
		public Rectangle ShadowRect
		{
			get
			{
				return this.shadowRect;
			}
			set
			{
				if ( value != this.shadowRect )
				{
					this.shadowRect = value;
					this.PositionShadowWindows();
				}
			}
		}

		#endregion // ShadowRect

		#region Hide

		/// <summary>
		/// Hides the shadow.
		/// </summary>
		public void Hide()
		{
			this.show = false;

			if ( this.rightShadow1 != null )
				this.rightShadow1.Hide();

			if ( this.rightShadow2 != null )
				this.rightShadow2.Hide();

			if ( this.bottomShadow1 != null )
				this.bottomShadow1.Hide();

			if ( this.bottomShadow2 != null )
				this.bottomShadow2.Hide();
		}

		#endregion // Hide

		#region Refresh

		/// <summary>
		/// Refreshes a shadow.
		/// </summary>
		public void Refresh()
		{
			if ( this.rightShadow1 != null )
				this.rightShadow1.Refresh();

			if ( this.rightShadow2 != null )
				this.rightShadow2.Refresh();

			if ( this.bottomShadow1 != null )
				this.bottomShadow1.Refresh();

			if ( this.bottomShadow2 != null )
				this.bottomShadow2.Refresh();
		}

		#endregion // Refresh

		#region Show

		/// <summary>
		/// Shows a shadow.
		/// </summary>
		public void Show()
		{
			// Showing goes through the full re-layout, because the form may have moved while the
			// shadow was hidden.
			this.show = true;
			this.PositionShadowWindows();
		}

		#endregion // Show

		#region OnDispose

		/// <summary>
		/// Called after the object has been disposed.
		/// </summary>
		protected override void OnDispose( )
		{
			if ( this.rightShadow1 != null )
			{
				this.rightShadow1.Hide();
				this.rightShadow1.Dispose();
				this.rightShadow1 = null;
			}

			if ( this.rightShadow2 != null )
			{
				this.rightShadow2.Hide();
				this.rightShadow2.Dispose();
				this.rightShadow2 = null;
			}

			if ( this.bottomShadow1 != null )
			{
				this.bottomShadow1.Hide();
				this.bottomShadow1.Dispose();
				this.bottomShadow1 = null;
			}

			if ( this.bottomShadow2 != null )
			{
				this.bottomShadow2.Hide();
				this.bottomShadow2.Dispose();
				this.bottomShadow2 = null;
			}

			// Only the first constructor subscribes to the form events, so only it has handlers to
			// remove here.
			if ( this.formToShadow != null )
			{
				this.formToShadow.Disposed -= new EventHandler( this.OnFormDisposed );
				this.formToShadow.LocationChanged -= new EventHandler( this.OnFormLocationChanged );
				this.formToShadow.SizeChanged -= new EventHandler( this.OnFormSizeChanged );
				this.formToShadow = null;
			}
		}

		#endregion // OnDispose

		#region OnFormDisposed

		/// <summary>
		/// Once the shadowed form is gone, the manager disposes itself and its shadow windows with
		/// it.
		/// </summary>
		private void OnFormDisposed( object sender, System.EventArgs e )
		{
			this.Dispose();
		}

		#endregion // OnFormDisposed

		#region OnFormLocationChanged

		private void OnFormLocationChanged( object sender, System.EventArgs e )
		{
			this.PositionShadowWindows();
		}

		#endregion // OnFormLocationChanged

		#region OnFormSizeChanged

		private void OnFormSizeChanged( object sender, System.EventArgs e )
		{
			this.PositionShadowWindows();
		}

		#endregion // OnFormSizeChanged

		#region PositionShadowWindows

		/// <summary>
		/// Bounds come from the shadowed form when there is one, and from shadowRect otherwise.
		/// With neither set, there is nothing to place.
		/// </summary>
		private void PositionShadowWindows()
		{
			Rectangle rect;

			// Determine the location and size of the form being shadowed
			if ( this.formToShadow != null )
				rect = this.formToShadow.Bounds;
			else if ( this.owningForm != null )
				rect = this.shadowRect;
			else
				return;

			Rectangle rc = new Rectangle();

			// Handle the right shadow
			if ( this.rightShadow1 != null )
			{
				// Position the right shadow to the exact right side of the form,
				rc.X = rect.Right;
				// The right strip starts SHADOW_DEPTH below the top so the shadow looks offset.
				// Example: a form at Y=100 with height 200 gives a strip from Y=104 with height
				// 196.
				rc.Y = rect.Top + 4;
				rc.Width = 4;

				// Prevent a negative height when the form is inside the
				// minimum resize bounds and its bottom is close to the top.
				rc.Height = Math.Max( 0, rect.Height - 4 );

				// When the strip crosses the exclusion area it is split in two, one window above
				// it and one below, because a shadow over another opaque window would look
				// transparent.
				if ( rc.IntersectsWith( this.exclusionRect ) )
				{
					// Handle the first right shadow...
					if ( this.exclusionRect.Top > rc.Top )
					{
						Rectangle r = rc;
						// Height runs from the strip top to the exclusion top. Example: strip at
						// Y=104 with exclusion top at 150 gives height 46.
						r.Height = this.exclusionRect.Top - rc.Top;

						this.rightShadow1.ReconstructCachedCompositeImage( r );
						this.rightShadow1.Bounds = r;
						// Only the upper piece shows the rounded top corner, so the primary flag
						// is set here and left unchanged on the lower piece.
						this.rightShadow1.IsPrimaryShadow = true;

						if ( this.show )
						{
							this.rightShadow1.ShowNoActivate();
							this.rightShadow1.Refresh();
						}						
					}
					else
						this.rightShadow1.Hide();

					// Handle the second right shadow...
					if ( this.exclusionRect.Bottom < rc.Bottom )
					{
						Rectangle r = rc;
						// The lower piece starts where the exclusion ends and runs to the strip
						// bottom. Example: exclusion bottom 180 and strip bottom 300 give Y=180
						// with height 120.
						r.Y = this.exclusionRect.Bottom;
						r.Height = rc.Bottom - this.exclusionRect.Bottom ;

						this.rightShadow2.ReconstructCachedCompositeImage( r );
						this.rightShadow2.Bounds = r;

						if ( this.show )
						{
							this.rightShadow2.ShowNoActivate();
							this.rightShadow2.Refresh();
						}						
					}
					else
						this.rightShadow2.Hide();
				}
				else
				{
                    // detect when the form is docked to the left of the monitor above, but
					// that monitor is shorter than the one below
                    if (!this.exclusionRect.IsEmpty && 
						this.exclusionRect.Bottom <= rect.Top &&
						this.exclusionRect.Right >= rect.Left + 1)    
                    {
                        // don't paint the shadow for the monitor above
						this.rightShadow1.IsPrimaryShadow = false;

						// extend the shadow's height to the top of this form
						rc.Height += rc.Top - rect.Top;
						// The strip is stretched up to the form top, with no corner drawn, so it
						// joins the shadow of the window above without a gap. Example: Y 104 with
						// height 196 becomes Y 100 with height 200.
						rc.Y = rect.Y;
                    }
                    else
                    {
                        this.rightShadow1.IsPrimaryShadow = true;
                    }

					this.rightShadow1.ReconstructCachedCompositeImage(rc);					
					this.rightShadow1.Bounds = rc;
					if ( this.show )
					{
						this.rightShadow1.ShowNoActivate();						
						this.rightShadow1.Refresh();
					}					
					this.rightShadow2.Hide();
				}
			}

			// Handle the bottom shadow
			if ( this.bottomShadow1 != null )
			{
				// Position the bottom shadow to the exact bottom side of the form,
				rc.X = rect.Left + 4;
				rc.Y = rect.Bottom;

				// With a right shadow present, the bottom strip is the full form width so it
				// reaches under the right strip and ends in the shared corner; without one it is
				// shortened by SHADOW_DEPTH.
				if ( this.rightShadow1 != null )
					rc.Width = rect.Width;
				else
					rc.Width = rect.Width - 4;

				// Keeps the width at zero or above for very narrow forms, as the right strip
				// height does.
				rc.Width = Math.Max( 0, rc.Width );
				rc.Height = 4;

				if ( rc.IntersectsWith( this.exclusionRect ) )
				{
					if (this.exclusionRect.Left > rc.Left)
					{
						Rectangle r = rc;
						r.Width = this.exclusionRect.Left - rc.Left;

						this.bottomShadow1.ReconstructCachedCompositeImage( r );
						this.bottomShadow1.Bounds = r;
						this.bottomShadow1.IsPrimaryShadow = true;
						// The left piece stops at the exclusion area, so it must not draw the
						// corner that meets the right shadow.
						this.bottomShadow1.HasBothShadows = false;

						if ( this.show )
						{
							this.bottomShadow1.ShowNoActivate();
							this.bottomShadow1.Refresh();							
						}
					}
					else
						this.bottomShadow1.Hide();

					// This is tested against the form right edge, not against the strip right
					// edge.
					if ( this.exclusionRect.Right < rect.Right )
					{
						Rectangle r = rc;
						r.X = this.exclusionRect.Right;
						r.Width = rc.Right - this.exclusionRect.Right;

						this.bottomShadow2.ReconstructCachedCompositeImage( r );
						this.bottomShadow2.Bounds = r;

						if ( this.show )
						{
							this.bottomShadow2.ShowNoActivate();						
							this.bottomShadow2.Refresh();						
						}
					}
					else
						this.bottomShadow2.Hide();
				}
				else
				{
                    // detect when the form is docked to the top of the monitor to the left, but
					// that monitor is narrower than the one to the right
                    if (!this.exclusionRect.IsEmpty && 
						this.exclusionRect.Right <= rect.Left &&
						this.exclusionRect.Bottom >= rect.Top + 1)
                    {
                        // reset the width and location of the shadow we are
						// going to paint at the bottom
						this.bottomShadow1.IsPrimaryShadow = false;
						rc.Width += rc.Left - rect.Left;
						// The strip is stretched left to the form edge with no rounded corner, so
						// it meets the shadow of the neighbouring window.
						rc.X = rect.X;
                    }
                    else
                    {
                        this.bottomShadow1.IsPrimaryShadow = true;
                    }

					this.bottomShadow1.ReconstructCachedCompositeImage( rc );
					this.bottomShadow1.Bounds = rc;
					// An undivided bottom strip always draws the joining corner, even when no
					// right shadow exists.
					this.bottomShadow1.HasBothShadows = true;

					if ( this.show )
					{
						this.bottomShadow1.ShowNoActivate();						
						this.bottomShadow1.Refresh();						
					}
					this.bottomShadow2.Hide();
				}
			}
		}

		#endregion // PositionShadowWindows

		#region class Shadow

		/// <summary>
		/// Borderless, non-activating window that paints one strip of shadow by drawing a
		/// translucent gradient over a captured image of the screen beneath it.
		/// </summary>
		private class Shadow : System.Windows.Forms.Form
		{
			private bool isBottomShadow;
			private bool isPrimaryShadow;
			private bool isFirstPaint = true;
			private Bitmap cachedBackground;
			private Bitmap cachedCompositeImage;
			internal const int SHADOW_DEPTH = 4;
			private bool hasBothShadows;
			private ShadowManager manager;
			private Point cachedBackgroundLocation = Point.Empty;		
			private System.IntPtr hbitmap = System.IntPtr.Zero;					
			
			internal Shadow( ShadowManager manager, bool isPrimaryShadow, bool isBottomShadow, bool hasBothShadows )
			{
				this.manager = manager;
				this.isPrimaryShadow = isPrimaryShadow;
				this.isBottomShadow = isBottomShadow;
				this.hasBothShadows = hasBothShadows;

				this.SetStyle( ControlStyles.Selectable, false );
				// Double buffering is turned off because the window paints itself from its own
				// cached composite.
				this.SetStyle( ControlStyles.DoubleBuffer, false );
				this.SetStyle( ControlStyles.SupportsTransparentBackColor, false );

				AutoScale = false;
				this.Visible = false;
				MaximizeBox = MinimizeBox = ControlBox = false;
				this.Text = null;
				FormBorderStyle = FormBorderStyle.None;
				StartPosition = FormStartPosition.Manual;
				ShowInTaskbar = false;

				// Without the window-procedure override the minimum size can only be lowered
				// through the property, so it is set to 1x1 here.
				if (!this.IsFullTrust)
					this.MinimumSize = new Size(1, 1);
			}

			protected override void Dispose( bool disposing )
			{
				if ( disposing )
				{
					this.DisposeCachedBackground();

					if ( this.cachedCompositeImage != null )
					{
						this.cachedCompositeImage.Dispose();
						this.cachedCompositeImage = null;
					}
				}

				base.Dispose( disposing );
			}

			/// <summary>
			/// Only the thickness is forced to SHADOW_DEPTH; the length comes from Bounds set by
			/// the manager.
			/// </summary>
			protected override void OnLoad( System.EventArgs e )
			{
				Size size = this.Size;

				if (this.isBottomShadow)
					size.Height = Shadow.SHADOW_DEPTH;
				else
					size.Width = Shadow.SHADOW_DEPTH;

				this.Size = size;
			}

			internal bool HasBothShadows
			{
				get { return this.hasBothShadows; }
				set { this.hasBothShadows = value; }
			}

			internal bool IsPrimaryShadow
			{
				get { return this.isPrimaryShadow; }
				set { this.isPrimaryShadow = value; }
			}

			/// <summary>
			/// The first paint captures the screen before anything of this window can be blended
			/// into it. Later paints show the cached composite, or draw the gradient alone when
			/// there is none.
			/// </summary>
			protected override void OnPaint( PaintEventArgs e )
			{
				if ( this.isFirstPaint )
				{
					this.isFirstPaint = false;
					this.ProcessFirstPaint( e );
				}
				else if ( this.cachedCompositeImage != null )
				{
					e.Graphics.DrawImageUnscaled( this.cachedCompositeImage, 0, 0 );
				}
				else
				{
					this.DrawShadows( e.Graphics, this.Bounds );
				}
			}

			/// <summary>
			/// Leaving the background unpainted stops the window from erasing itself to a solid
			/// colour before the screen image is drawn.
			/// </summary>
			protected override void OnPaintBackground( PaintEventArgs e )
			{
				// Suppress this, as there is nothing done here.
			}

			internal void ReconstructCachedCompositeImage( Rectangle newScreenRect )
			{
				// The background is captured again only when the strip has moved. A resize in
				// place reuses the old capture and fills any new area from the live screen below.
				if (null != this.cachedBackground && this.cachedBackgroundLocation != newScreenRect.Location)
					this.CreateCachedBackgroundImage(newScreenRect);

				// Without a capture, as happens before the first paint or when unmanaged code is
				// not permitted, no composite is built and OnPaint draws the shadow alone.
				if ( null == this.cachedBackground)
					return;

				if ( this.cachedCompositeImage != null )
				{
					this.cachedCompositeImage.Dispose();
					this.cachedCompositeImage = null;
				}

				// The composite is rebuilt at the new size. The old one is disposed first so GDI+
				// memory is not held twice.
				this.cachedCompositeImage = new Bitmap( newScreenRect.Width, newScreenRect.Height );
				Graphics dstGrfx = Graphics.FromImage( this.cachedCompositeImage );

				if ( this.isBottomShadow )
				{
					// Blit the whole image the same width, but the region above, lower 
					// the background image by the height of the desktop screen
					if ( newScreenRect.Width > this.cachedBackground.Width )
					{
						dstGrfx.DrawImageUnscaled( this.cachedBackground, 0, 0 );

						// For a wider bottom strip, the part past the cached width is read
						// straight from the desktop and placed just right of the cached image.
						Rectangle rc = new Rectangle( 
							newScreenRect.Left + this.cachedBackground.Width,
							newScreenRect.Top,
							newScreenRect.Width - this.cachedBackground.Width,
							newScreenRect.Height
							);

						this.CopyFromDesktop( dstGrfx, rc, new Point( this.cachedBackground.Width, 0 ) );
					}
					else
					{
						dstGrfx.DrawImageUnscaled( this.cachedBackground, 0, 0 );
					}
				}
				else
				{
					if ( newScreenRect.Height > this.cachedBackground.Height )
					{
						// Blit the whole image the same height, but the region to right
						// the background image by the width of the desktop screen
						dstGrfx.DrawImageUnscaled( this.cachedBackground, 0, 0 );

						// For a taller right strip, the part below the cached height is read from
						// the desktop and placed just under the cached image.
						Rectangle rc = new Rectangle( 
							newScreenRect.Left,
							newScreenRect.Top + this.cachedBackground.Height,
							newScreenRect.Width,
							newScreenRect.Height - this.cachedBackground.Height
							);

						this.CopyFromDesktop( dstGrfx, rc, new Point( 0, this.cachedBackground.Height ) );
					}
					else
					{
						dstGrfx.DrawImageUnscaled( this.cachedBackground, 0, 0 );
					}
				}

				this.DrawShadows( dstGrfx, newScreenRect );

				dstGrfx.Dispose();
			}

			protected virtual bool IsFullTrust
			{
				get { return false; }
			}

			/// <summary>
			/// Shows the window without activating it, so the shadowed form keeps focus. The
			/// owner's topmost state is copied so the shadow stays in the same z-order band.
			/// </summary>
			internal void ShowNoActivate()
			{
				bool topmost = DropDownManager.IsTopMost(this.Owner);

				try 
				{
					new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert( );
					this.ShowNoActivateHelper(topmost);
				}
				catch ( Exception e )
				{
					Trace.WriteLine( e, TraceCategory.ExceptionLogging, System.Diagnostics.TraceLevel.Info );					
				}
			}

			private void ShowNoActivateHelper(bool topmost)
			{				
				// HWND_TOP (0) when the owner is not topmost
				int topmostFlag = topmost ? NativeWindowMethods.HWND_TOPMOST : 0;

				// Size is left as it is; only the position and the z-order change.
				NativeWindowMethods.SetWindowPos(this.Handle.ToInt32(), topmostFlag, this.Location.X, this.Location.Y, 0, 0, NativeWindowMethods.SWP_NOACTIVATE | NativeWindowMethods.SWP_NOSIZE);
				NativeWindowMethods.ShowWindow( this.Handle.ToInt32(), NativeWindowMethods.SW_SHOWNA );
			}

			private bool CopyFromDesktop( Graphics destGraphics, Rectangle screenRect, Point destLocation )
			{
				try 
				{
					new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert();
					this.CopyFromDesktopUnmanaged( destGraphics, screenRect, destLocation );
					return true;
				}	
				catch ( Exception e )
				{
					// if no permission, user partial trust objects
					Trace.WriteLine( e, TraceCategory.ExceptionLogging, System.Diagnostics.TraceLevel.Info );
				}
				
				return false;
			}

			private bool CopyFromDesktopUnmanaged( Graphics destGraphics, Rectangle screenRect, Point destLocation )
			{
				IntPtr hWindowDesktop = System.IntPtr.Zero;
				IntPtr hdcScreen = System.IntPtr.Zero;
				IntPtr hdc = System.IntPtr.Zero;

				try
				{	
					// Retrieve the handle to the desktop window.
					hWindowDesktop = NativeWindowMethods.GetDesktopWindow();
					hdcScreen = NativeWindowMethods.GetDC(hWindowDesktop );
					// The HDC borrowed from the Graphics must be released before that Graphics is
					// used again, which the finally block does.
					hdc = destGraphics.GetHdc();

					NativeWindowMethods.BitBlt( hdc, destLocation.X, destLocation.Y,
						screenRect.Width, screenRect.Height, hdcScreen, screenRect.X, screenRect.Y, NativeWindowMethods.SRCCOPY );

					return true;
				}
				catch
				{
					return false;
				}
				finally
				{
					if (hdcScreen != System.IntPtr.Zero)
						NativeWindowMethods.ReleaseDC( hWindowDesktop, hdcScreen);

					if (hdc != System.IntPtr.Zero)
						destGraphics.ReleaseHdc( hdc );

				}
			}
 
			private void CreateCachedBackgroundImage( Rectangle screenRect )
			{
				this.DisposeCachedBackground();

				SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

				try
				{
					permission.Assert();
					permission.Demand();
				}
				catch 
				{
					// if no permission, user partial trust objects
					return;
				}

				this.CreateCachedBackgroundImageUnmanaged( screenRect );
				this.cachedBackgroundLocation = screenRect.Location;
			}

			private void CreateCachedBackgroundImageUnmanaged( Rectangle screenRect )
			{
				IntPtr hWindowDesktop = System.IntPtr.Zero;
				IntPtr hdcScreen = System.IntPtr.Zero;
				IntPtr hbitmap= System.IntPtr.Zero;
				IntPtr hOldBitmap= System.IntPtr.Zero;
				IntPtr hMemDC = System.IntPtr.Zero;
				
				try
				{
					// Retrieve the handle to the desktop window.
					hWindowDesktop = NativeWindowMethods.GetDesktopWindow();
					hdcScreen = NativeWindowMethods.GetDC(hWindowDesktop);
					// The native bitmap handle is kept in a field after the managed copy is made,
					// so DisposeNativeBitmap can delete it later.
					hbitmap = NativeWindowMethods.CreateDibSection( hdcScreen, screenRect.Width, screenRect.Height );
						
					// Create bitmap to draw the desktop image into
					hMemDC = NativeWindowMethods.CreateCompatibleDC(hdcScreen);
					hOldBitmap = NativeWindowMethods.SelectObject(hMemDC, hbitmap);
						
					// Copy screen into a bitmap
					NativeWindowMethods.BitBlt(hMemDC, 0, 0, screenRect.Width, screenRect.Height, hdcScreen, screenRect.X, screenRect.Y, NativeWindowMethods.SRCCOPY );

					// Create a managed image
					this.cachedBackground = Image.FromHbitmap( hbitmap );
					this.hbitmap = hbitmap;
				}
				finally
				{
					// Cleanup
					if (hMemDC != System.IntPtr.Zero)
						NativeWindowMethods.SelectObject(hMemDC, hOldBitmap );

					if (hMemDC != System.IntPtr.Zero)
						NativeWindowMethods.DeleteDC(hMemDC);

					if (hdcScreen != System.IntPtr.Zero)
						NativeWindowMethods.ReleaseDC( hWindowDesktop, hdcScreen );
				}
			}

			private void DisposeCachedBackground()
			{
				if (null != this.cachedBackground)
				{
					this.cachedBackground.Dispose();
					this.cachedBackground = null;

					// The native handle is freed only when a managed background exists, because
					// both are created together.
					if (this.hbitmap != System.IntPtr.Zero)
					{
						try
						{
							new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert();

							this.DisposeNativeBitmap();
						}
						catch (Exception e)
						{
							// if no permission, user partial trust objects
							Trace.WriteLine( e, TraceCategory.ExceptionLogging, System.Diagnostics.TraceLevel.Info );
						}	
					}
				}
			}

			private void DisposeNativeBitmap()
			{
				if (this.hbitmap != System.IntPtr.Zero)
				{
					NativeWindowMethods.DeleteObject(this.hbitmap);
					this.hbitmap = System.IntPtr.Zero;
				}
			}

			private void DrawShadows( Graphics g, Rectangle screenRect )
			{
				if ( this.isBottomShadow )
					this.PaintBottomShadow( g, screenRect );
				else
					this.PaintRightShadow( g, screenRect );
			}

			private void ProcessFirstPaint( PaintEventArgs e )
			{
				// The background must be captured before this window covers the area; otherwise
				// the shadow would be blended over its own pixels.
				this.CreateCachedBackgroundImage( this.Bounds );
				this.DrawShadows( e.Graphics, this.Bounds );

				if ( this.cachedCompositeImage != null )
				{
					this.cachedCompositeImage.Dispose();
					this.cachedCompositeImage = null;
				}

				this.cachedCompositeImage = new Bitmap( this.Size.Width, this.Size.Height );
				Graphics dstGrfx = Graphics.FromImage( this.cachedCompositeImage );

				// The composite captured here is the screen as the window now shows it, with the
				// shadow just drawn, so later paints repeat it unchanged.
				this.CopyFromDesktop( 
					dstGrfx, 
					this.RectangleToScreen( this.ClientRectangle ), 
					new Point( 0, 0 ) 
					);

				dstGrfx.Dispose();
			}

			private void PaintBottomShadow( Graphics g, Rectangle screenRect )
			{
				Rectangle rect = new Rectangle(
					0, 0, 
					screenRect.Width,
					screenRect.Height
					);

				// Alpha 60 of 255 gives a light black that fades to fully transparent across
				// SHADOW_DEPTH pixels.
				Color shadowColor = Color.FromArgb( 60, Color.Black );
				Color transparentColor = Color.Transparent;

				if ( this.isPrimaryShadow )
				{
					Rectangle rc = rect;
					rc.Width = Shadow.SHADOW_DEPTH;
					rc.Height = Shadow.SHADOW_DEPTH;

					System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
					Rectangle r = rc;
					// A 9x9 ellipse moved 5 pixels up and centred on the corner gives a
					// quarter-circle fade across the 4x4 corner cell.
					r.Y -= 5;
					r.Width = 9;
					r.Height = 9;
					path.AddEllipse( r );

					System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush(path);
					brush.CenterColor = shadowColor;
					brush.SurroundColors = new Color[]{ transparentColor };
					brush.CenterPoint = new Point( rc.Right + 1, rc.Top - 1 );
					g.FillRectangle( brush, rc );                                         
					brush.Dispose();
					path.Dispose();
				}
		
				Rectangle r2 = rect;
				r2.Height = Shadow.SHADOW_DEPTH;

				if ( this.isPrimaryShadow )
				{
					// The primary strip leaves its first SHADOW_DEPTH pixels to the rounded
					// corner. When a right shadow meets it, the last SHADOW_DEPTH pixels go to the
					// shared corner. Example: width 100 gives a gradient 92 wide starting at x=4.
					r2.X += Shadow.SHADOW_DEPTH;
					r2.Width -= Shadow.SHADOW_DEPTH;
				}
				if ( this.hasBothShadows )
					r2.Width -= Shadow.SHADOW_DEPTH;

				// A strip too short to hold its corners is left with corners only; a brush over an
				// empty rectangle is never built.
				if ( r2.Width > 0 )
				{
					System.Drawing.Drawing2D.LinearGradientBrush brush2 = 
					new System.Drawing.Drawing2D.LinearGradientBrush( 
						r2, 
						shadowColor, 
						transparentColor, 					
						System.Drawing.Drawing2D.LinearGradientMode.Vertical
						);

					g.FillRectangle( brush2, r2 );  
					brush2.Dispose();
				}                    

				if ( this.hasBothShadows )
				{
					// This is the shared corner in the last 4x4 cell. It fades out from the
					// top-left so it meets both the right and the bottom gradients.
					r2.X = rect.Right - Shadow.SHADOW_DEPTH;
					r2.Y = 0;
					r2.Width = Shadow.SHADOW_DEPTH;
					r2.Height = Shadow.SHADOW_DEPTH;

					System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
					Rectangle r3 = r2;
					r3.X -= 5;
					r3.Y -= 5;
					r3.Width = 9;
					r3.Height = 9;
					path.AddEllipse( r3 );

					System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush(path);
					brush.CenterColor = shadowColor;
					brush.SurroundColors = new Color[]{ transparentColor };
					brush.CenterPoint = new Point( r2.Left - 1, r2.Top - 1 );
					g.FillRectangle( brush, r2 );                                         

					brush.Dispose();
					path.Dispose();
				}
			}

			private void PaintRightShadow( Graphics g, Rectangle screenRect )
			{
				Rectangle rect = new Rectangle(
					0, 0,
					screenRect.Width,
					screenRect.Height
					);

				Color shadowColor = Color.FromArgb( 60, Color.Black );
				Color transparentColor = Color.Transparent;

				if ( this.isPrimaryShadow )
				{
					System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
					Rectangle rc = rect;
					rc.Width = Shadow.SHADOW_DEPTH;
					rc.Height = Shadow.SHADOW_DEPTH;

					Rectangle r = rc;
					// This is the right-strip version of the corner. The ellipse is moved 5 pixels
					// left, so the fade runs from the top-left corner of the cell.
					r.X -= 5;
					r.Width = 9;
					r.Height = 9;
					path.AddEllipse( r );

					System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush(path);
					brush.CenterColor = shadowColor;
					brush.SurroundColors = new Color[]{ transparentColor };
					brush.CenterPoint = new Point( rc.Left - 1, rc.Bottom - 1 );
					g.FillRectangle( brush, rc );                                        
					brush.Dispose();
					path.Dispose();
				}
		
				Rectangle r2 = rect;
				r2.Width = Shadow.SHADOW_DEPTH;

				if ( this.isPrimaryShadow )
				{
					// The gradient starts below the rounded top corner. Example: height 196 gives
					// a gradient 192 high starting at y=4.
					r2.Y += Shadow.SHADOW_DEPTH;
					r2.Height -= Shadow.SHADOW_DEPTH;
				}

				if ( r2.Height > 0 )
				{
					System.Drawing.Drawing2D.LinearGradientBrush brush2 = 
						new System.Drawing.Drawing2D.LinearGradientBrush( 
							r2, 
							shadowColor, 
							transparentColor, 					
							System.Drawing.Drawing2D.LinearGradientMode.Horizontal
							);

					g.FillRectangle( brush2, r2 );  
					brush2.Dispose();
				}                              
			} 
		}

		#endregion // class Shadow

		#region class ShadowEx

		/// <summary>
		/// Shadow variant used when unmanaged code is permitted; it lets the window shrink below
		/// the system minimum track size so a 4-pixel strip keeps its size.
		/// </summary>
		private class ShadowEx : ShadowManager.Shadow
		{
			internal ShadowEx( ShadowManager manager, bool isPrimaryShadow, bool isBottomShadow, bool hasBothShadows )
				: base( manager, isPrimaryShadow, isBottomShadow, hasBothShadows) 
			{
			}

			protected override void WndProc(ref Message message)
			{
				// The base handler fills MINMAXINFO first; only the minimum track size is
				// overwritten afterwards, so the other limits stay as the system set them.
				if (message.Msg == NativeWindowMethods.WM_GETMINMAXINFO)
				{
					base.WndProc (ref message);

					// Modify the minimum track size of the form so that it can be tiny
					NativeWindowMethods.MINMAXINFO minmax = (NativeWindowMethods.MINMAXINFO)System.Runtime.InteropServices.Marshal.PtrToStructure( message.LParam, typeof(NativeWindowMethods.MINMAXINFO) );
					minmax.ptMinTrackSize = new NativeWindowMethods.POINT( 1, 1 );
					System.Runtime.InteropServices.Marshal.StructureToPtr( minmax, message.LParam, true );

					message.Result = System.IntPtr.Zero;
				}
				else
				{
					base.WndProc (ref message);
				}
			}

			protected override bool IsFullTrust
			{
				get { return true; }
			}
		}

		#endregion // class ShadowEx
	}
}
