/*
 * Shows two floating indicators during a drag-and-drop: a drag indicator that follows the mouse
 * and a drop indicator placed against a target rectangle. Each indicator control is created lazily
 * and, the first time it is shown, VerifyParent hosts it either in its own borderless top-level
 * IndicatorForm or, when that form cannot be created, inside the root parent of the drop source.
 * Positions therefore live in screen coordinates for the form case and in the parent's client
 * coordinates otherwise. Changing DropSource clears the cached parent so the next Show call
 * resolves it again, and OnDispose releases forms before their indicator controls.
 */
using Infragistics.Shared;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace Infragistics.Win
{
	public class DragDropIndicatorManager : DisposableObject
	{
		#region Private Members

		private DragIndicatorControl		dragIndicator;
		private DropIndicatorControl		dropIndicator;

		/// <summary>
		/// Root control resolved from dropSource on first need; null until then and again after
		/// DropSource changes. When set, Show methods convert screen points into its client
		/// coordinates.
		/// </summary>
		private Control					indicatorParent;
		/// <summary>
		/// Non-null once the drop indicator has been placed in its own top-level form; from then on
		/// its bounds are screen coordinates.
		/// </summary>
		private Form					dropIndicatorForm;
		private Form					dragIndicatorForm;

		private Point					offset = Point.Empty;
		private Control					dropSource;
		private Orientation				indicatorOrientation = Orientation.Vertical;
		/// <summary>
		/// Starts true so the first VerifyParent call does the full parent check; VerifyParent
		/// clears it only on the in-parent path.
		/// </summary>
		private bool					hasDropSourceChanged = true;

		private Rectangle				dropItemRect = Rectangle.Empty;

		#endregion	//Private Members

		#region Constructor
		
		/// <summary>
		/// Initializing with a null element creates no drag indicator control, because
		/// InitializeDragIndicator skips that case.
		/// </summary>
		public DragDropIndicatorManager( Point offset, UIElement element, Orientation indicatorOrientation, Control dropSource )
		{
			this.offset = offset;

			InitializeDragIndicator( element );

			this.indicatorOrientation = indicatorOrientation;

			this.dropSource = dropSource;
		}

		#endregion Constructor
		
		#region Properties

		#region DragIndicatorOffset

		public Point DragIndicatorOffset
		{
			get { return this.offset; }
			set
			{
				if ( this.offset == value )
					return;

				this.offset = value;
			}
		}

		#endregion DragIndicatorOffset
		
		#region DropIndicatorOrientation

		public Orientation DropIndicatorOrientation
		{
			get { return this.indicatorOrientation; }
			set
			{
				if ( value == this.indicatorOrientation )
					return;

				this.indicatorOrientation = value;
			}
		}

		#endregion // DropIndicatorOrientation

        #region DropSource

		public Control DropSource
		{
			get { return this.dropSource; }
			set
			{
                if ( value == this.dropSource )
					return;
				
                this.dropSource = value;

				// We need to set this to null so we know it is a different source next time so we can verify the parent.
				this.indicatorParent = null;
                
				// We shouldn't find the parent immediately. We need to wait for the indicator to be needed for as long as possible,
				// so we can support localization.
				this.hasDropSourceChanged = true;
            }
		}

		#endregion DropSource
		
		#region InternalDragIndicator

		/// <summary>
		/// Created on first access and kept hidden until a Show method makes it visible.
		/// </summary>
		protected DragIndicatorControl DragIndicator
		{
			get
			{
				if ( this.dragIndicator == null )
				{
					this.dragIndicator = this.CreateDragIndicatorControl( );
					this.dragIndicator.Visible = false;
				}

				return this.dragIndicator;
			}
		}

		#endregion InternalDragIndicator
		
		#region InternalDropIndicator

		protected DropIndicatorControl DropIndicator
		{
			get
			{
				if ( this.dropIndicator == null )
				{
					this.dropIndicator = this.CreateDropIndicatorControl( );
					this.dropIndicator.Visible = false;
				}

				return this.dropIndicator;
			}
		}

		#endregion InternalDropIndicator
		
		#region IsDragIndicatorVisible

		/// <summary>
		/// When the indicator is hosted in a form, the form's visibility is what counts, since the
		/// control itself can be visible inside a hidden form.
		/// </summary>
		public bool IsDragIndicatorVisible
		{
			get
			{
				if ( this.dragIndicator == null )
					return false;

				if ( this.dragIndicatorForm != null )
					return this.dragIndicatorForm.Visible;

				return this.dragIndicator.Visible;
			}
		}

		#endregion // IsDragIndicatorVisible
		
		#region IsDropIndicatorVisible

		public bool IsDropIndicatorVisible
		{
			get
			{
				if ( this.dropIndicator == null )
					return false;

				if ( this.dropIndicatorForm != null )
					return this.dropIndicatorForm.Visible;

				return this.dropIndicator.Visible;
			}
		}

		#endregion //IsDropIndicatorVisible

		#region DragIndicatorRectangle

		/// <summary>
		/// Returns screen coordinates in both cases: form bounds already are, while an in-parent
		/// control's bounds are converted from the parent's client area.
		/// </summary>
		public Rectangle DragIndicatorRectangle
		{
			get
			{
				if ( false == this.IsDragIndicatorVisible )
					return Rectangle.Empty;

				if ( this.dragIndicatorForm != null )
					return this.dragIndicatorForm.Bounds;

				if ( this.indicatorParent == null || this.indicatorParent.Disposing || this.indicatorParent.IsDisposed )
					return Rectangle.Empty;

				return this.indicatorParent.RectangleToScreen( this.dragIndicator.Bounds );
			}
		}

		#endregion // DragIndicatorRectangle

		#region DropIndicatorRectangle

		public Rectangle DropIndicatorRectangle
		{
			get
			{
				if ( false == this.IsDropIndicatorVisible )
					return Rectangle.Empty;

				if ( this.dropIndicatorForm != null )
					return this.dropIndicatorForm.Bounds;

				if ( this.indicatorParent == null || this.indicatorParent.Disposing || this.indicatorParent.IsDisposed )
					return Rectangle.Empty;

				return this.indicatorParent.RectangleToScreen( this.dropIndicator.Bounds );
			}
		}

		#endregion // DropIndicatorRectangle

		#endregion //Properties

		#region Methods

		#region CreateDropIndicatorControl

        protected virtual DropIndicatorControl CreateDropIndicatorControl( )
		{
			return new DropIndicatorControl( );
		}

		#endregion CreateDropIndicatorControl

		#region CreateDragIndicatorControl

		protected virtual DragIndicatorControl CreateDragIndicatorControl( )
		{
			return new DragIndicatorControl( );
		}

		#endregion CreateDragIndicatorControl

		#region CreateForm

		private Form CreateForm()
		{
			try
			{
				SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				perm.Assert( );

				// The assert lets form creation proceed where unmanaged-code permission is
				// granted; a SecurityException yields null so VerifyParent falls back to hosting
				// the indicator in the drop source's root parent.
				return this.CreateIndicatorForm( );
			}
			catch ( SecurityException )
			{
				return null;
			}
		}

		#endregion // CreateForm

		#region CreateIndicatorForm

		private Form CreateIndicatorForm()
		{
			return new IndicatorForm( );
		} 

		#endregion // CreateIndicatorForm

		#region GetRootParentControl

		/// <summary>
		/// Prefers the containing form; if none is found, or FindForm throws, it walks the Parent
		/// chain to the topmost control. A SecurityException during the walk is traced and the
		/// control reached so far is returned.
		/// </summary>
		private static Control GetRootParentControl( Control sourceControl )
		{
			if ( sourceControl == null )
				return null;

			Control parent = null;
			// We need to wrap this in try/catches because we are catching the SecurityException prematurely and in partial trust it causes a crash.
			try
			{
				parent = sourceControl.FindForm( );
			}
			catch ( SecurityException ex )
			{
				global::Act.Shared.Diagnostics.Trace.WriteLine( ex, global::Act.Shared.Diagnostics.TraceCategory.Error, System.Diagnostics.TraceLevel.Info );
			}

			if ( parent == null )
			{
				parent = sourceControl;
				try
				{
					while ( parent.Parent != null )
						parent = parent.Parent;
				}
				catch ( SecurityException ex )
				{
					global::Act.Shared.Diagnostics.Trace.WriteLine( ex, global::Act.Shared.Diagnostics.TraceCategory.Error, System.Diagnostics.TraceLevel.Info );
				}
			}

			return parent;
		} 

		#endregion // GetRootParentControl

		#region HideDragIndicator

		/// <summary>
		/// Hides whichever host is in use, the form when one exists, otherwise the control; does
		/// nothing if no indicator was ever created.
		/// </summary>
		public void HideDragIndicator( )
		{
			if ( this.dragIndicatorForm != null )
				this.dragIndicatorForm.Visible = false;
			else
			if ( this.dragIndicator != null )
				this.dragIndicator.Visible = false;
		}

		#endregion //HideDragIndicator
		
		#region HideDropIndicator

		public void HideDropIndicator( )
		{
			if ( this.dropIndicatorForm != null )
				this.dropIndicatorForm.Visible = false;
			else
			if ( this.dropIndicator != null )
				this.dropIndicator.Visible = false;
		}

		#endregion // HideDropIndicator
		
		#region InitializeDragIndicator

		public void InitializeDragIndicator( UIElement element )
		{
			// We should not recreate the drag indicator control unless the DragIndicator property has been accessed,
			// but rather only initialize it.
			if ( element == null && this.dragIndicator == null )
				return;

			this.DragIndicator.Initialize( element );
		}

		#endregion InitializeDragIndicator
		
		#region InitializeDropIndicator

		public void InitializeDropIndicator( Brush brush )
		{
			this.DropIndicator.Brush = brush;
		}

		#endregion InitializeDropIndicator

		#region IsInSeparateForm

		/// <summary>
		/// Any control other than the drag indicator is treated as the drop indicator.
		/// </summary>
		private bool IsInSeparateForm( Control indicatorControl )
		{
			if ( indicatorControl == this.dragIndicator )
				return this.dragIndicatorForm != null;

			return this.dropIndicatorForm != null;
		} 

		#endregion // IsInSeparateForm

		#region OnDispose

		protected override void OnDispose( )
		{
			// Dispose any forms.
			if ( this.dropIndicatorForm != null )
			{
				this.dropIndicatorForm.Dispose( );
				this.dropIndicatorForm = null;
			}

			if ( this.dropIndicator != null )
			{
				if ( !this.dropIndicator.IsDisposed && !this.dropIndicator.Disposing )
					this.dropIndicator.Dispose( );
				this.dropIndicator = null;
			}

			// Dispose any forms.
			if ( this.dragIndicatorForm != null )
			{
				this.dragIndicatorForm.Dispose( );
				this.dragIndicatorForm = null;
			}

			if ( this.dragIndicator != null )
			{
				if ( !this.dragIndicator.IsDisposed && !this.dragIndicator.Disposing )
					this.dragIndicator.Dispose( );
				this.dragIndicator = null;
			}

			this.dropSource = null;
			this.indicatorParent = null;

			return;
		}

		#endregion OnDispose
		
		#region ShowDragIndicator

		public void ShowDragIndicator( )
		{
			this.ShowDragIndicator( Control.MousePosition );
		}

		public void ShowDragIndicator( Point mouseLocation )
		{
			// Must run first: it can create the hosting form and so decides which branch below is
			// taken.
			this.VerifyParent( this.DragIndicator );

			Point location        = mouseLocation;
			// With no cached parent, as when the indicator is hosted in a form, the mouse point
			// stays in screen coordinates, which is what a top-level form needs. Example: mouse at
			// (500, 300), parent client origin at screen (100, 50) and offset (16, 16) give (400,
			// 250) and then (416, 266).
			if ( this.indicatorParent != null )
				location = this.indicatorParent.PointToClient( location );

			location.Offset( this.offset.X, this.offset.Y );

			if ( this.dragIndicatorForm != null )
			{
				if ( !this.dragIndicatorForm.Visible )
				{
					this.ShowForm( this.dragIndicatorForm, new Rectangle( location, this.dragIndicator.Size ) );
					this.dragIndicatorForm.Visible = true;
				}
				else if ( this.dragIndicatorForm.Location != location )
				{
					this.dragIndicatorForm.Location = location;
				}

				// The control's region is copied to the form once, so the top-level window takes
				// the indicator's shape; Clone gives the form its own Region instance.
				if ( this.dragIndicatorForm.Region == null && this.dragIndicator.Region != null )
				{
                    System.Drawing.Region region = this.dragIndicator.Region.Clone();
					this.dragIndicatorForm.Region = region;
				}
			}
			else if ( this.dragIndicator.Location != location )
			{
				this.dragIndicator.Location = location;
			}

			// The control must be visible inside its form too, otherwise the shown form would be
			// blank.
			if ( !this.dragIndicator.Visible )
				this.dragIndicator.Visible = true;
		}

        #endregion //ShowDragIndicator

        #region ShowDropIndicator

        public void ShowDropIndicator( Rectangle dropRect, IndicatorAlignment alignment )
        {
			this.VerifyParent( this.DropIndicator );

			// Also true when only the target size changed, since ItemSize drives the indicator's
			// shape just as orientation does.
			bool orientationChanged = this.DropIndicatorOrientation != this.DropIndicator.Orientation ||
				this.dropIndicator.ItemSize != dropRect.Size;

			if ( orientationChanged )
			{
				// The form is hidden while the indicator is reshaped, so the branch below reshows
				// it through ShowForm with the new size and region.
				if ( this.dropIndicatorForm != null )
					this.dropIndicatorForm.Visible = false;

				this.dropIndicator.Orientation = this.DropIndicatorOrientation;
				this.dropIndicator.ItemSize = dropRect.Size;
			}


			// The returned point is treated as a screen point; it is converted into the cached
			// parent's client coordinates only when a parent is in use.
			Point indicatorLocation = this.DropIndicator.GetDropIndicatorLocation( dropRect, alignment );
			if ( this.indicatorParent != null )
				indicatorLocation = this.indicatorParent.PointToClient( indicatorLocation );


			if ( this.dropIndicatorForm != null )
			{
				// The region is reapplied after any reshape, or copied the first time it becomes
				// available.
				if ( orientationChanged || this.dropIndicatorForm.Region == null && this.dropIndicator.Region != null )
				{
					if ( this.dropIndicator.Region != null )
					{
                        System.Drawing.Region region = this.dropIndicator.Region.Clone();
						this.dropIndicatorForm.Region = region;
					}
				}

				if ( !this.dropIndicatorForm.Visible )
				{
					this.ShowForm( this.dropIndicatorForm, new Rectangle( indicatorLocation, this.dropIndicator.Size ) );
					// ShowForm may fall back to setting only Bounds when the permission assert
					// fails, so visibility is ensured here as well.
					if ( !this.dropIndicatorForm.Visible )
						this.dropIndicatorForm.Visible = true;
				}
				else
				{
					Rectangle newIndicatorRect = new Rectangle( indicatorLocation, this.dropIndicator.Size );

					// Comparing first avoids moving the window when nothing changed between
					// repeated mouse moves.
					if ( newIndicatorRect != this.dropIndicatorForm.Bounds )
					this.dropIndicatorForm.Bounds = newIndicatorRect;
				}
			}
			else if ( this.dropIndicator.Location != indicatorLocation )
			{
				this.dropIndicator.Location = indicatorLocation;
			}

			if ( !this.dropIndicator.Visible )
				this.dropIndicator.Visible = true;
        } 

        #endregion // ShowDropIndicator

		#region ShowForm

		// This needs to be done in a try/catch because the SecurityPermission may not be assertable.
		private void ShowForm( Form form, Rectangle rect )
		{
			try
			{
				SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				perm.Assert( );

				this.ShowFormUnsafe( form, rect );
			}
			catch ( SecurityException )
			{
				// Without permission to call native window functions, the form is only positioned;
				// callers make it visible themselves.
				if ( form != null && !form.IsDisposed && !form.Disposing )
					form.Bounds = rect;
			}
		} 

		#endregion // ShowForm

		#region ShowFormUnsafe

		// We need to wrap the form interaction in an unsafe method because we cannot cast as an IndicatorForm in partial trust.
		private void ShowFormUnsafe( Form form, Rectangle rect )
		{
			// Non-IndicatorForm instances are ignored.
			IndicatorForm indicatorForm = form as IndicatorForm;
			if ( indicatorForm == null )
				return;

			if ( indicatorForm == this.dragIndicatorForm ||
				this.dragIndicatorForm == null ||
				!this.dragIndicatorForm.IsHandleCreated ||
				!this.dragIndicatorForm.Visible )
			{
				// -1 is HWND_TOPMOST, placing the form above non-topmost windows. The other branch
				// passes the drop form's handle as the insert-after window when the drag form is
				// already shown and this is not the drag form.
				indicatorForm.Show( rect, -1 );
			}
			else
			{
				indicatorForm.Show( rect, this.dropIndicatorForm.Handle.ToInt32( ) );
			}
		} 

		#endregion // ShowFormUnsafe

		#region VerifyParent

		private void VerifyParent( Control indicatorControl )
		{
			// Fast path: the source is unchanged and the indicator is either in its own form or
			// already under the cached parent.
			if ( this.hasDropSourceChanged == false &&
				( this.IsInSeparateForm( indicatorControl ) || 
					( this.indicatorParent != null && object.ReferenceEquals( indicatorControl.Parent, this.indicatorParent ) ) ) )
			{
				return;
			}

			if ( this.IsInSeparateForm( indicatorControl ) )
				return;

			// A separate form is tried only for an indicator without a parent; one already
			// parented elsewhere is moved to the root parent instead.
			if ( indicatorControl.Parent == null )
			{
				Form form = this.CreateForm( );
				if ( form != null )
				{
					indicatorControl.Parent = form;
					// Sizing the form to the control keeps the window from being larger than the
					// indicator.
					form.Size = indicatorControl.Size;

					if ( indicatorControl == this.dragIndicator )
						this.dragIndicatorForm = form;
					else
						this.dropIndicatorForm = form;

					return;
				}
			}

			if ( this.indicatorParent == null )
				this.indicatorParent = GetRootParentControl( this.dropSource );

			// The indicator is re-parented when it has no parent yet or when its parent differs
			// from indicatorParent.
			if ( indicatorControl.Parent == null || indicatorControl.Parent != this.indicatorParent )
				indicatorControl.Parent = this.indicatorParent;

			// Brings the indicator above sibling controls in the root parent so it is not hidden
			// behind them.
			indicatorControl.BringToFront( );
			this.hasDropSourceChanged = false;
		} 

		#endregion // VerifyParent

		#endregion	//Methods

		#region Nested Class: IndicatorForm

		/// <summary>
		/// Borderless, non-selectable window with no taskbar entry, used only to host one indicator
		/// control above other windows.
		/// </summary>
		private class IndicatorForm : Form
		{
			internal IndicatorForm()
			{
				this.ControlBox = false;
				this.ShowInTaskbar = false;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.HelpButton = false;
				this.FormBorderStyle = FormBorderStyle.None;
				this.SetStyle( ControlStyles.Selectable, false );
				this.SetStyle( ControlStyles.StandardClick, false );
				this.SetStyle( ControlStyles.UserMouse, true );
				this.SetStyle( ControlStyles.Opaque, true );
				this.SetStyle( ControlStyles.UserPaint, true );
				this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			}

			protected override void WndProc( ref Message m )
			{
				const int WM_GETMINMAXINFO = 0x24;
				const int WM_NCHITTEST = 0x84;

				switch ( m.Msg )
				{
					case WM_GETMINMAXINFO:
						{
							// The default handler fills the structure first; only the minimum
							// tracking size is then lowered to 1x1 so very small indicators are
							// not enlarged to the system minimum window size.
							base.WndProc( ref m );

							NativeWindowMethods.MINMAXINFO info = (NativeWindowMethods.MINMAXINFO)Marshal.PtrToStructure( m.LParam, typeof( NativeWindowMethods.MINMAXINFO ) );
							info.ptMinTrackSize = new NativeWindowMethods.POINT( 1, 1 );
							Marshal.StructureToPtr( info, m.LParam, true );

							m.Result = IntPtr.Zero;
							return;
						}
					case WM_NCHITTEST:
						// Returning HTTRANSPARENT (-1) passes mouse input to the window
						// underneath, so the indicator does not take the drag's mouse messages.
						m.Result = (IntPtr)(-1);
						return;
				}

				base.WndProc( ref m );
			}

			internal void Show( Rectangle rect, int insertAfter )
			{
				const int SWP_NOSIZE = 0x0001;
				const int SWP_NOACTIVATE = 0x0010;
				const int SW_SHOWNA = 8;

				// We should only show the form if it is not already visible and has a different location.
				if ( this.Visible && rect == this.Bounds )
					return;

				if ( rect.Size != this.Size )
				{
					NativeWindowMethods.SetWindowPos( this.Handle.ToInt32( ), insertAfter,
						rect.X, rect.Y, rect.Width, rect.Height,
						SWP_NOACTIVATE );
				}
				else
				{
					// Same size: SWP_NOSIZE moves the window and keeps its current size, and
					// SWP_NOACTIVATE keeps focus with the drag source in both branches.
					NativeWindowMethods.SetWindowPos( this.Handle.ToInt32( ), insertAfter,
						rect.X, rect.Y, 0, 0,
						SWP_NOSIZE | SWP_NOACTIVATE );
				}

				// SW_SHOWNA shows the window without activating it.
				NativeWindowMethods.ShowWindow( this.Handle.ToInt32( ), SW_SHOWNA );
			}
		}

		#endregion // Nested Class: IndicatorForm
	}
}
