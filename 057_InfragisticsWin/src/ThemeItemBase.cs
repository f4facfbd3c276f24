using System;
using System.Drawing;
using System.Windows.Forms;

using System.Security.Permissions;
using System.ComponentModel;
using System.Resources;
using System.Diagnostics;

using Infragistics.Shared;
using Act.Shared.Diagnostics;
using Trace = Act.Shared.Diagnostics.Trace;



namespace Infragistics.Win
{
	/// <summary>
	/// Base class for items that draw the parts of a visual style theme class.
	/// </summary>
	/// <remarks>
	/// <p class="body">The theme handle for the class is opened on first use and may be reset, after which it is opened again when needed.</p>
	/// </remarks>
	public class ThemeItemBase
	{
		/// <summary>
		/// Zero means no theme handle is open; ThemeHandle opens it lazily and ResetThemeHandle
		/// closes it and returns it to zero.
		/// </summary>
		private int hTheme;
		private readonly string className;

		internal ThemeItemBase(string classList)
		{
			this.className = classList;
		}

		/// <summary>
		/// Closes the open handle so the next access to ThemeHandle opens it again for this class
		/// name. The call does nothing when no handle is open.
		/// </summary>
		internal void ResetThemeHandle()
		{
			if( this.hTheme == 0 )
				return;

			try
			{
				SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				permission.Assert();

				// A failure to close is only traced and not rethrown, so the handle is cleared and
				// ThemeHandleReset runs in either case.
				XPThemes.NativeWindowMethods.CloseThemeData( this.hTheme );
			}
			catch( Exception ex )
			{
				Trace.WriteLine( ex, TraceCategory.UIElements, TraceLevel.Info );
			}

			// The handle is cleared even when the close call threw, so a failed close never leaves
			// a stale handle to be used again.
			this.hTheme = 0;

			// Derived classes are notified only after the handle is zero, so an override that
			// reads ThemeHandle gets a newly opened handle.
			this.ThemeHandleReset();
		}
		

		/// <summary>
		/// Returns zero when themes are unsupported or the open failed. Every drawing method treats
		/// zero as "not themed" and returns its empty or false result.
		/// </summary>
		private int ThemeHandle
		{
			get	
			{
				if( !XPThemes.ThemesSupported)
					return 0;

				// An open that fails leaves the field at zero, so the open is tried again on every
				// later access instead of being cached as a failure.
				if( this.hTheme == 0)
				{
					try
					{
						SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
						permission.Assert();

						// No window handle is passed, so the data is opened by class name alone
						// and is not tied to any particular window.
						this.hTheme = XPThemes.NativeWindowMethods.OpenThemeData( IntPtr.Zero, this.className);
					}
					catch( Exception ex )
					{
						Trace.WriteLine( ex, TraceCategory.UIElements, TraceLevel.Info );
					}
				}

				return this.hTheme;
			}		
		}

		/// <summary>
		/// Used to get the bounds of the window themed content.
		/// </summary>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="partId">Integer that specifies the part of the window to retrieve.</param>
		/// <param name="stateId">Integer that specifies the state of the part of the window to retrieve.</param>
		/// <param name="rect">Rectangle structure that contains the rectangle for the background.</param>
		/// <param name="transformRect">If true, the rectangle is transformed per the graphics transformation matrix.</param>
		/// <returns>Returns the bounds of the window themed content specified by the <paramref name="partId"/> parameter.</returns>
		internal Rectangle GetThemeBackgroundExtent( ref UIElementDrawParams drawParams, int partId, int stateId, Rectangle rect, bool transformRect )
		{
			// The Graphics is read before the themes check because the finally block needs it to
			// release a device context it got itself.
			Graphics graphics = drawParams.Graphics;

            if ( !XPThemes.ThemesSupported)
				return Rectangle.Empty;

			int hTheme = this.ThemeHandle;
			if( hTheme == 0 )
				return Rectangle.Empty;

			IntPtr hDC = IntPtr.Zero;
			IntPtr graphicsHDC = IntPtr.Zero;

			try
			{
				SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				permission.Assert();

				// Only the location is moved through the Graphics transform. The size stays as
				// given, so any scaling or rotation in the transform does not reach the rectangle.
				if ( transformRect )
				{
					System.Drawing.Drawing2D.Matrix transform = graphics.Transform;
					if ( transform != null )
					{
						Point[] pts = new Point[] { rect.Location };

						transform.TransformPoints( pts );

						rect.Location = pts[0];

						// The Transform getter returns a copy of the matrix, so that copy is
						// disposed here.
						transform.Dispose();
					}
				}

				// If the caller already holds a native DC it is used as is and never released
				// here. Only a DC taken from the Graphics is released, which is why graphicsHDC is
				// kept apart from hDC.
				graphicsHDC = drawParams.NativeDC;
				if (graphicsHDC == IntPtr.Zero)
					hDC = graphics.GetHdc();
				else
					hDC = graphicsHDC;
				
				if (hDC == IntPtr.Zero)
					return Rectangle.Empty;

				XPThemes.NativeWindowMethods.RECT area = new XPThemes.NativeWindowMethods.RECT( rect );
				// The output RECT starts as a copy of the input, so if the native call leaves it
				// untouched the result is the input rectangle.
				XPThemes.NativeWindowMethods.RECT cr = area;
				XPThemes.NativeWindowMethods.GetThemeBackgroundExtent(hTheme, hDC, partId, stateId, ref area, ref cr);

				// RECT holds edges, not a size. For example, left 10 and right 30 give a width of
				// 20.
				Rectangle retExtent = new Rectangle(cr.left, cr.top, cr.right - cr.left, cr.bottom - cr.top);
				return retExtent;
			}
			catch( Exception )
			{
				// Any failure, including the permission assert, reports an empty rectangle, so
				// callers cannot tell a failure from a truly empty extent.
				return Rectangle.Empty;
			}
			finally
			{
				if ( hDC != IntPtr.Zero && graphicsHDC == IntPtr.Zero )
					graphics.ReleaseHdc( hDC );
			}
		}

		/// <summary>
		/// Used to get the content rectangle in the themed background that contains text.
		/// </summary>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="partId">Integer that specifies the part of the window to retrieve.</param>
		/// <param name="stateId">Integer that specifies the state of the part of the window to retrieve.</param>
		/// <param name="rect">Rectangle structure that contains the rectangle for the background.</param>
		/// <param name="transformRect">If true, the rectangle is transformed per the graphics transformation matrix.</param>
		/// <returns>Returns the rectangle specified by the <paramref name="partId"/> parameter that contains text.</returns>
		internal Rectangle GetThemeBackgroundContentRect( ref UIElementDrawParams drawParams, int partId, int stateId, Rectangle rect, bool transformRect )
		{
			// Same pattern as GetThemeBackgroundExtent. Only the native call differs: it returns
			// the inner content area instead of the outer extent.
			Graphics graphics = drawParams.Graphics;

            if ( !XPThemes.ThemesSupported)
				return Rectangle.Empty;

			int hTheme = this.ThemeHandle;
			if( hTheme == 0 )
				return Rectangle.Empty;

			IntPtr hDC = IntPtr.Zero;
			IntPtr graphicsHDC = IntPtr.Zero;

			try
			{
				SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				permission.Assert();

				if ( transformRect )
				{
					System.Drawing.Drawing2D.Matrix transform = graphics.Transform;
					if ( transform != null )
					{
						Point[] pts = new Point[] { rect.Location };

						transform.TransformPoints( pts );

						rect.Location = pts[0];

						transform.Dispose();
					}
				}

				graphicsHDC = drawParams.NativeDC;
				if (graphicsHDC == IntPtr.Zero)
					hDC = graphics.GetHdc();
				else
					hDC = graphicsHDC;
				
				if (hDC == IntPtr.Zero)
					return Rectangle.Empty;

				XPThemes.NativeWindowMethods.RECT area = new XPThemes.NativeWindowMethods.RECT( rect );
				// cr starts equal to the input rectangle, so a call that writes nothing returns
				// the input unchanged.
				XPThemes.NativeWindowMethods.RECT cr = area;
				XPThemes.NativeWindowMethods.GetThemeBackgroundContentRect(hTheme, hDC, partId, stateId, ref area, ref cr);

				Rectangle retRegion = new Rectangle(cr.left, cr.top, cr.right - cr.left, cr.bottom - cr.top);
				return retRegion;
			}
			catch( Exception )
			{
				return Rectangle.Empty;
			}
			finally
			{
				if ( hDC != IntPtr.Zero && graphicsHDC == IntPtr.Zero )
					graphics.ReleaseHdc( hDC );
			}				
		}

		/// <summary>
		/// Draws the themed background.
		/// </summary>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="partId">Integer that specifies the part of the window to draw.</param>
		/// <param name="stateId">Integer that specifies the state of the part of the window to draw.</param>
		/// <param name="rect">Rectangle structure that contains the rectangle for the background.</param>
		/// <param name="clipRect">Rectangle structure that contains the clipping rectangle.</param>
		/// <returns>True if the theme was drawn; otherwise false.</returns>
		internal bool DrawThemeBackground( ref UIElementDrawParams drawParams, int partId, int stateId, Rectangle rect, Rectangle clipRect )
		{
			// A zero width or height returns true without drawing. The caller gets "drawn" even
			// though nothing was painted.
			Graphics graphics = drawParams.Graphics;

			if ( !XPThemes.ThemesSupported)
				return false;

			int hTheme = this.ThemeHandle;
			if( hTheme == 0 )
				return false;

			// skip the drawing of empty rectangles
			if ( rect.Width == 0 || rect.Height == 0 )
				return true;

			IntPtr hDC		= IntPtr.Zero;
			IntPtr graphicsHDC = IntPtr.Zero;
			IntPtr hMemDC	= IntPtr.Zero;
			IntPtr hBitmap  = IntPtr.Zero;
			IntPtr hRestorePreviousBitmap = IntPtr.Zero;

			try
			{
                SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				permission.Assert();

                // Unlike the measuring methods, this one always applies the transform. Both rect
                // and clipRect are moved by translation only, and their sizes are kept.
                System.Drawing.Drawing2D.Matrix transform = graphics.Transform;
                                
                if ( transform != null )
				{
					Point[] pts = new Point[] { rect.Location, clipRect.Location };

					transform.TransformPoints( pts );

					rect.Location		= pts[ 0 ];
                    clipRect.Location	= pts[ 1 ];

					transform.Dispose();
				}

				graphicsHDC = drawParams.NativeDC;
				if (graphicsHDC == IntPtr.Zero)
					hDC = graphics.GetHdc();
				else
					hDC = graphicsHDC;
				
				if (hDC == IntPtr.Zero)
					return false;

				// The alpha level is expected in the range 0 to 255. Only a value strictly between
				// 0 and 255 takes the blended path.
				int alpha = drawParams.DrawPhaseAlphaLevel;

				// if the alpha blend mode doesn't enable us to use this optimization
				// or the alpha level will not benefit from optimization, then just
				// draw the background normally
				if ( drawParams.AlphaBlendMode != AlphaBlendMode.Optimized 
					||
					!(alpha > 0 && alpha < 255) )
				{
					// Build the RECT structures for the bounds area and the clipping region.
					XPThemes.NativeWindowMethods.RECT area		= new XPThemes.NativeWindowMethods.RECT( rect );
					// In the direct path the theme draws straight onto the target DC and is
					// clipped to clipRect.
					XPThemes.NativeWindowMethods.RECT clip		= new XPThemes.NativeWindowMethods.RECT( clipRect );
				
					// Draw the background image.
					XPThemes.NativeWindowMethods.DrawThemeBackground( hTheme, hDC, partId, stateId, ref area, ref clip );
				}
				else // draw the themed background to a bitmap and then alpha blend it to the target dc
				{
					#region Draw background to bitmap

					// The off-screen bitmap is exactly rect's size, and its origin maps to rect.X
					// and rect.Y on the target.
					hMemDC		= NativeWindowMethods.CreateCompatibleDC( hDC );
					hBitmap		= NativeWindowMethods.CreateDibSection( hMemDC, rect.Width, rect.Height );
					// The old bitmap of the memory DC is kept so it can be selected back in before
					// the new bitmap is deleted in the finally block.
					hRestorePreviousBitmap = NativeWindowMethods.SelectObject( hMemDC, hBitmap );

					// copy the dest dc region over the bitmap
					NativeWindowMethods.BitBlt( hMemDC, 0, 0, rect.Width, rect.Height, hDC, rect.X, rect.Y, 0x00CC0020 ); // SRCCOPY

					// create a rect at 0,0
					XPThemes.NativeWindowMethods.RECT area = new XPThemes.NativeWindowMethods.RECT(0, 0, rect.Width, rect.Height );

					// Draw the background image.  Note that the clipping region is not being used 
					// here as the opaque portions of bitmap background (gradients and such) need to 
					// be evaluated for blending separately.
					XPThemes.NativeWindowMethods.RECT clip		= area;  // calc the whole thing

					// The theme draws over a copy of what is already on the target, so parts the
					// theme leaves transparent keep the existing pixels when blended back.
					XPThemes.NativeWindowMethods.DrawThemeBackground( hTheme, hMemDC, partId, stateId, ref area, ref clip );
                    
                    #endregion //Draw background to bitmap

					#region Alpha blend the new background image over the original

					// place the alpha level in the constant alpha byte of the blend function
					int blendAlpha = alpha * 65536;

					// calc the intersection of the clip area and the rect so that we aren't
					// shifting stuff around unnecssarily
					Rectangle sourceRect = rect;
					// If clipRect does not overlap rect, the intersection is empty and the blend
					// covers zero pixels.
					sourceRect.Intersect( clipRect );

					// The source offset turns target coordinates into bitmap coordinates. For
					// example, with rect at (100,50) and the intersection at (110,60), the copy
					// starts at bitmap point (10,10).
					NativeWindowMethods.AlphaBlend(hDC, sourceRect.X, sourceRect.Y, sourceRect.Width, sourceRect.Height,
						hMemDC, sourceRect.X - rect.X, sourceRect.Y - rect.Y, sourceRect.Width, sourceRect.Height,
						blendAlpha );

					#endregion //Alpha blend the new background image over the original
				}

				return true;
			}
			catch(Exception e)
			{
				// Failures are only written to debug output and reported as false, so callers fall
				// back to non-themed drawing.
				Debug.WriteLine( e.Message );

				return false;
			}
			finally
			{
				// Release order matters: the caller's DC is released, then the bitmap is
				// deselected before it is deleted, then the memory DC itself is deleted.
				if ( hDC != IntPtr.Zero && graphicsHDC == IntPtr.Zero )
					graphics.ReleaseHdc( hDC );

				// restore the previous bitmap before deleting the in-memory bitmap
				if ( hBitmap != IntPtr.Zero )
				{
					// A GDI bitmap cannot be deleted while it is still selected into a DC, so the
					// earlier bitmap is put back first.
					NativeWindowMethods.SelectObject( hMemDC, hRestorePreviousBitmap );

					NativeWindowMethods.DeleteObject( hBitmap );
				}

				// release the DC 
				if ( hMemDC != IntPtr.Zero )
					NativeWindowMethods.DeleteDC( hMemDC );
			}
		}
		
		/// <summary>
		/// Draws the themed background.
		/// </summary>
		/// <param name="g">The graphics object.</param>
		/// <param name="partId">Integer that specifies the part of the window to draw.</param>
		/// <param name="stateId">Integer that specifies the state of the part of the window to draw.</param>
		/// <param name="rect">Rectangle structure that contains the rectangle for the background.</param>
		/// <param name="clipRect">Rectangle structure that contains the clipping rectangle.</param>
		/// <returns>True if the theme was drawn; otherwise false.</returns>
		internal bool DrawThemeBackground( Graphics g, int partId, int stateId, Rectangle rect, Rectangle clipRect )
		{
			// This overload always takes and releases its own DC from g. It has no alpha blending
			// and no skip for empty rectangles.
			if( g == null )
				throw new ArgumentNullException();

			if ( !XPThemes.ThemesSupported)
				return false;

			int hTheme = this.ThemeHandle;
			if( hTheme == 0 )
				return false;

			IntPtr hDC		= IntPtr.Zero;
			try
			{
				SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				permission.Assert();

				// transform to the graphics space
				System.Drawing.Drawing2D.Matrix transform = g.Transform;
				// Translation only, as in the other overload; clipRect is moved by the same
				// transform as rect.
				if ( transform != null )
				{
					Point[] pts = new Point[] { rect.Location, clipRect.Location };

					transform.TransformPoints( pts );

					rect.Location		= pts[ 0 ];
					clipRect.Location	= pts[ 1 ];

					transform.Dispose();
				}

				// get the HDC
				hDC = g.GetHdc();
				if (hDC == IntPtr.Zero)
					return false;

				// Build the RECT structures for the bounds area and the clipping region.
				XPThemes.NativeWindowMethods.RECT area		= new XPThemes.NativeWindowMethods.RECT( rect );
				XPThemes.NativeWindowMethods.RECT clip		= new XPThemes.NativeWindowMethods.RECT( clipRect );
				
				// Draw the background image.
				XPThemes.NativeWindowMethods.DrawThemeBackground( hTheme, hDC, partId, stateId, ref area, ref clip );

				return true;
			}
			catch(Exception e)
			{
				Debug.WriteLine( e.Message );
				return false;
			}
			finally
			{
				// release the HDC
				if ( hDC != IntPtr.Zero )
					g.ReleaseHdc( hDC );
			}			
		}
		
		/// <summary>
		/// Used to draw themed text that uses a specific theme text drawing scheme.
		/// </summary>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="text">Text String to draw</param>
		/// <param name="enabled">If true, the text is rendered in an enabled state</param>
		/// <param name="stringFormat">Format flags for the text</param>
		/// <param name="partId">Integer that specifies the part of the window to draw.</param>
		/// <param name="stateId">Integer that specifies the state of the part of the window to draw.</param>
		/// <param name="rect">Rectangle structure that contains the rectangle for the background.</param>
		/// <returns>
		/// <p class="body">Returns true if successful; otherwise false.</p>
		/// </returns>
		internal bool DrawThemeText( ref UIElementDrawParams drawParams, String text, bool enabled, System.Drawing.StringFormat stringFormat, int partId, int stateId, Rectangle rect )
		{
			// if we are asked to render nothing, then return true
			if ( text == null )
				return true;

			// A null text returns true before the themes check, so an empty request counts as
			// success even when themes are unavailable.
			Graphics graphics = drawParams.Graphics;

			if ( !XPThemes.ThemesSupported)
				return false;

			int hTheme = this.ThemeHandle;
			if( hTheme == 0 )
				return false;

			// The empty-text check comes after the handle check, so an empty string returns false
			// when no theme is open, while null returns true.
			if ( text.Length == 0 )
				return true;

			IntPtr hDC		= IntPtr.Zero;
			IntPtr graphicsHDC = IntPtr.Zero;
			
			
			try
			{
				SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				permission.Assert();

				System.Drawing.Drawing2D.Matrix transform = graphics.Transform;

				if ( transform != null )
				{
					Point[] pts = new Point[] { rect.Location };
					transform.TransformPoints( pts );
					rect.Location	= pts[ 0 ];
					transform.Dispose();
				}

				graphicsHDC = drawParams.NativeDC;
				if (graphicsHDC == IntPtr.Zero)
					hDC = graphics.GetHdc();
				else
					hDC = graphicsHDC;
				
				if (hDC == IntPtr.Zero)
					return false;

				XPThemes.NativeWindowMethods.RECT bounds	= new XPThemes.NativeWindowMethods.RECT( rect );
				
				//calculate the flags from passed in string format
				XPThemes.NativeWindowMethods.TextFlags flags = XPThemes.NativeWindowMethods.TextFlags.DT_LEFT;
				// DT_LEFT is the starting value, so with no StringFormat the text is drawn
				// left-aligned with default wrapping and prefix handling.
				if ( stringFormat != null )
				{
					System.Drawing.StringFormatFlags sff = stringFormat.FormatFlags;

					#region FormatFlags

					if ( (sff & StringFormatFlags.LineLimit) == StringFormatFlags.LineLimit )
					{
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_EDITCONTROL;
					}

					if ( (sff & StringFormatFlags.NoWrap) == StringFormatFlags.NoWrap )
					{
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_SINGLELINE;
					}

					bool isRTL = (sff & StringFormatFlags.DirectionRightToLeft) == StringFormatFlags.DirectionRightToLeft;

					if ( isRTL )
					{
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_RTLREADING;
					}

					//add Alignment flags
					StringAlignment sa = stringFormat.Alignment;
					if ( sa == StringAlignment.Center )
					{
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_CENTER;
					}
					else if ( sa == StringAlignment.Far )
					{
						// Under right-to-left reading, Far means the left edge and Near means the
						// right edge, so the two horizontal flags are swapped.
						if ( isRTL )
							flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_LEFT;
						else
							flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_RIGHT;
					}
					else if ( sa == StringAlignment.Near )
					{
						if ( isRTL )
							flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_RIGHT;
						else
							flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_LEFT;
					}

		
					System.Drawing.Text.HotkeyPrefix hp = stringFormat.HotkeyPrefix;
					if ( hp == System.Drawing.Text.HotkeyPrefix.None )
					{
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_NOPREFIX;
					}
					else if ( hp == System.Drawing.Text.HotkeyPrefix.Hide )
					{
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_HIDEPREFIX;
					}

					//add LineAlignment flags
					StringAlignment la = stringFormat.LineAlignment;
					if ( la == StringAlignment.Center )
					{
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_VCENTER;
					}
					else if ( la == StringAlignment.Near )
					{
						// For vertical Near, DT_LEFT is added, which adds no vertical flag, so the
						// text stays at the top.
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_LEFT;
					}
					else if ( la == StringAlignment.Far )
					{
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_BOTTOM;
					}

					//add StringTrimming flags
					System.Drawing.StringTrimming st = stringFormat.Trimming;
					if ( st == StringTrimming.None )
					{
						// StringTrimming.None turns off clipping, so the text can draw outside the
						// bounds.
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_NOCLIP;
					}
					else if ( st == StringTrimming.EllipsisPath )
					{
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_PATH_ELLIPSIS;
					}
					else if ( st == StringTrimming.EllipsisWord )
					{
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_WORD_ELLIPSIS;
					}
					else if ( st == StringTrimming.Word )
					{
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_WORDBREAK;
					}
					else if ( st == StringTrimming.EllipsisCharacter )
					{
						flags = flags | XPThemes.NativeWindowMethods.TextFlags.DT_END_ELLIPSIS;
					}
				
					#endregion //FormatFlags
				}

				// The native call takes the disabled state as an integer: 1 draws the disabled
				// look and 0 the normal one.
				int isTextDisabled = enabled ? 0 : 1;

				// Draw the theme text
				XPThemes.NativeWindowMethods.DrawThemeText(hTheme, hDC, partId, stateId, text, text.Length, (int)flags, isTextDisabled, ref bounds);
                
				return true;
			}
			catch(Exception e)
			{
				Debug.WriteLine( e.Message );
				return false;
			}
			finally
			{
				if ( hDC != IntPtr.Zero && graphicsHDC == IntPtr.Zero )
					graphics.ReleaseHdc( hDC );
			}	
		}

		/// <summary>
		/// Used to draw an edge of themed content.
		/// </summary>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="partId">Integer that specifies the part of the window to draw.</param>
		/// <param name="stateId">Integer that specifies the state of the part of the window to draw.</param>
		/// <param name="rect">Rectangle structure that contains the rectangle for the background.</param>
		/// <param name="edgeFlags">Specifies which edges of the rectangle to stencil with.</param>
		/// <param name="borderFlags">Specifies which border to stencil with.</param>
		/// <returns>True if the theme was drawn; otherwise false.</returns>
		internal bool DrawThemeEdge( ref UIElementDrawParams drawParams, int partId, int stateId, Rectangle rect, XPThemes.NativeWindowMethods.BorderEdge edgeFlags, XPThemes.NativeWindowMethods.BorderFlags borderFlags )
		{
			Graphics graphics = drawParams.Graphics;

			if ( !XPThemes.ThemesSupported)
				return false;

			int hTheme = this.ThemeHandle;
			if( hTheme == 0 )
				return false;

			IntPtr hDC		= IntPtr.Zero;
			IntPtr graphicsHDC = IntPtr.Zero;

			try
			{
				SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				permission.Assert();

				System.Drawing.Drawing2D.Matrix transform = graphics.Transform;

				if ( transform != null )
				{
					Point[] pts = new Point[] { rect.Location };

					transform.TransformPoints( pts );

					rect.Location = pts[ 0 ];
					transform.Dispose();
				}

				graphicsHDC = drawParams.NativeDC;
				if (graphicsHDC == IntPtr.Zero)
					hDC = graphics.GetHdc();
				else
					hDC = graphicsHDC;
				
				if (hDC == IntPtr.Zero)
					return false;

				XPThemes.NativeWindowMethods.RECT area		= new XPThemes.NativeWindowMethods.RECT( rect );
				// An all-zero RECT is passed as the last RECT argument.
				XPThemes.NativeWindowMethods.RECT clipRect   = new XPThemes.NativeWindowMethods.RECT( 0, 0, 0, 0 );

				// The edge and border enums are passed to the native call as unsigned integers.
				XPThemes.NativeWindowMethods.DrawThemeEdge(hTheme, hDC, partId, stateId, ref area, (uint)edgeFlags, (uint)borderFlags, ref clipRect);
				return true;
			}
			catch(Exception e)
			{
				Debug.WriteLine( e.Message );
				return false;
			}
			finally
			{
				if ( hDC != IntPtr.Zero && graphicsHDC == IntPtr.Zero )
					graphics.ReleaseHdc( hDC );
			}
		}
		
		
		/// <summary>
		/// Get the size of a single themed item.
		/// </summary>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="partId">Integer that specifies the part of the window to retrieve.</param>
		/// <param name="stateId">Integer that specifies the state of the part of the window to retrieve.</param>
		/// <returns>The size of the theme item.</returns>
		internal System.Drawing.Size GetThemeItemSize( ref UIElementDrawParams drawParams, int partId, int stateId)
		{
			Graphics graphics = drawParams.Graphics;

            if ( !XPThemes.ThemesSupported)
				return Size.Empty;

			int hTheme = this.ThemeHandle;
			if( hTheme == 0 )
				return Size.Empty;

			IntPtr hDC = IntPtr.Zero;
			IntPtr graphicsHDC = IntPtr.Zero;

			try
			{
				SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				permission.Assert();

				graphicsHDC = drawParams.NativeDC;
				if (graphicsHDC == IntPtr.Zero)
					hDC = graphics.GetHdc();
				else
					hDC = graphicsHDC;
				
				if (hDC == IntPtr.Zero)
					return Size.Empty;
                                
				XPThemes.NativeWindowMethods.SIZE size = new XPThemes.NativeWindowMethods.SIZE();

				// TS_DRAW asks for the size the theme will use when drawing, and no bounding
				// rectangle is given. Failure yields Size.Empty.
				XPThemes.NativeWindowMethods.GetThemePartSize( hTheme, hDC, partId, stateId, IntPtr.Zero, XPThemes.NativeWindowMethods.ThemeSize.TS_DRAW, ref size);
				
				return new Size( size.Width, size.Height );
			}
			catch( Exception )
			{
				return Size.Empty;
			}
			finally
			{
				if ( hDC != IntPtr.Zero && graphicsHDC == IntPtr.Zero )
					graphics.ReleaseHdc( hDC );
			}
		}

		/// <summary>
		/// Get the size of a single themed item.
		/// </summary>
		/// <param name="g">The graphics object.</param>
		/// <param name="partId">Integer that specifies the part of the window to retrieve.</param>
		/// <param name="stateId">Integer that specifies the state of the part of the window to retrieve.</param>
		/// <returns>The size of the theme item.</returns>
		internal System.Drawing.Size GetThemeItemSize( System.Drawing.Graphics g, int partId, int stateId)
		{
			// Unlike the drawParams overload, this one throws on a null Graphics instead of going
			// on.
			if( g == null )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_175") );

            if ( !XPThemes.ThemesSupported)
				return Size.Empty;

			int hTheme = this.ThemeHandle;
			if( hTheme == 0 )
				return Size.Empty;

			IntPtr hDC = IntPtr.Zero;

			try
			{
				SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				permission.Assert();

				hDC = g.GetHdc();
				if (hDC == IntPtr.Zero)
					return Size.Empty;
                                
				XPThemes.NativeWindowMethods.SIZE size = new XPThemes.NativeWindowMethods.SIZE();

				XPThemes.NativeWindowMethods.GetThemePartSize( hTheme, hDC, partId, stateId, IntPtr.Zero, XPThemes.NativeWindowMethods.ThemeSize.TS_DRAW, ref size);
				
				return new Size( size.Width, size.Height );
			}
			catch( Exception )
			{
				return Size.Empty;
			}
			finally
			{
				if ( hDC != IntPtr.Zero )
					g.ReleaseHdc( hDC );
			}
			
		}


		/// <summary>
		/// Sizes the item part to the given area.
		/// </summary>
		/// <param name="drawParams">The draw parameters.</param>
		/// <param name="part">Integer that specifies the part of the window to draw.</param>
		/// <param name="state">Integer that specifies the state of the part of the window to draw.</param>
		/// <param name="destination">The destination rectangle.</param>
		/// <returns>True if the theme was drawn; otherwise false.</returns>
		internal bool DrawSystemSizeItemPart( ref UIElementDrawParams drawParams, int part, int state, Rectangle destination )
		{
			Bitmap bitmap = null;
			Graphics g = null;

			// An empty size (themes off or a failed query) makes the Bitmap constructor throw,
			// which the catch turns into false.
			Size size = this.GetThemeItemSize( ref drawParams, part, state );

			try 
			{
				Rectangle itemBounds = new Rectangle(0,0,size.Width,size.Height);

				// The part is drawn at its natural theme size and then stretched to destination.
				// For example, a 17x17 part drawn into 34x34 is scaled by two.
				bitmap = new Bitmap(itemBounds.Width, itemBounds.Height, drawParams.Graphics);
				g = Graphics.FromImage(bitmap);
				
				// By default we want to draw antialiased
				//
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

				bool result = DrawThemeBackground( g, part, state, itemBounds, itemBounds);
				// The bitmap is drawn onto the target even when the themed draw returned false.
				drawParams.Graphics.DrawImage(bitmap, destination.Left, destination.Top, destination.Width, destination.Height);
			  
				return result;
			} 
			catch 
			{
				return false;
			} 
			finally 
			{
				if (g != null) 
					g.Dispose();
				
				if ( bitmap != null ) 
					bitmap.Dispose();
			} 
		}

		#region GetThemeColor method

		// Returns the color of the theming attribute.
		//
		internal Color GetThemeColor( int part, int state, ThemeColorProperty property )
		{
			// Uses IsThemeActive rather than ThemesSupported, so it returns Color.Empty when
			// themes are supported but the user has none active.
			if ( !XPThemes.IsThemeActive )
				return Color.Empty;
			
			int hTheme = this.ThemeHandle;
			int color = 0;
			if ( hTheme == 0 )
				return Color.Empty;
			
			try
			{
				SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				permission.Assert();
				XPThemes.NativeWindowMethods.GetThemeColor( hTheme, part, state, (int)property, ref color );
				// The native color is a Win32 COLORREF, which is converted to a Color here.
				return System.Drawing.ColorTranslator.FromWin32( color );
			}
			catch
			{
				return Color.Empty;
			}
		}
		#endregion //GetThemeColor method

		#region GetThemeSystemColor

		/// <summary>
		/// Gets the current color of a Windows display element.
		/// </summary>
		/// <param name="systemColor">One of the SystemColor values</param>
		/// <returns>The System.Drawing.Color for the indicated Windows display element.</returns>
		public System.Drawing.Color GetThemeSystemColor( SystemColor systemColor )
		{
			// An undefined enum value is rejected before any native call, because the value is
			// passed to the theme API as a raw index.
			if ( !Enum.IsDefined( typeof( SystemColor ), systemColor ) )
				throw new System.ComponentModel.InvalidEnumArgumentException( "systemColor", (int) systemColor, typeof( SystemColor ) );

			SecurityPermission unmanagedCodePerm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

			bool securePermission = false;
			try 
			{
				unmanagedCodePerm.Assert( );

				// Demand. This will throw a System.Security.SecurityException if the stack doesn't 
				// have permission. This is needed because Assert verifies that the demanding 
				// assembly has the permissions, but not that its callers have.
				unmanagedCodePerm.Demand();
				// Only when both the assert and the demand succeed does the theme API path run;
				// otherwise the method falls back to the plain SystemColors.
				securePermission = true;
			}
			catch ( Exception ex ) 
			{
				Trace.WriteLine( ex, TraceCategory.UIElements, TraceLevel.Info );
			}

			// With no active theme, or without permission, the managed SystemColors values are
			// used, so a color is still returned.
			if ( securePermission && XPThemes.IsThemeActive )
				return this.GetThemeSystemColorAPI( systemColor );
			else
			{
				switch ( systemColor )
				{
					case SystemColor.ActiveBorder:
						return SystemColors.ActiveBorder;			
					case SystemColor.ActiveCaption:
						return SystemColors.ActiveCaption;			
					case SystemColor.ActiveCaptionText:
						return SystemColors.ActiveCaptionText;		
					case SystemColor.AppWorkspace:
						return SystemColors.AppWorkspace;			
					case SystemColor.Control:
						return SystemColors.Control;				
					case SystemColor.ControlDark:
						return SystemColors.ControlDark;			
					case SystemColor.ControlDarkDark:
						return SystemColors.ControlDarkDark;		
					case SystemColor.ControlLight:
						return SystemColors.ControlLight;			
					case SystemColor.ControlLightLight:
						return SystemColors.ControlLightLight;		
					case SystemColor.ControlText:
						return SystemColors.ControlText;			
					case SystemColor.Desktop:
						return SystemColors.Desktop;				
					case SystemColor.GrayText:
						return SystemColors.GrayText;				
					case SystemColor.Highlight:
						return SystemColors.Highlight;				
					case SystemColor.HighlightText:
						return SystemColors.HighlightText;			
					case SystemColor.HotTrack:
						return SystemColors.HotTrack;				
					case SystemColor.InactiveBorder:
						return SystemColors.InactiveBorder;			
					case SystemColor.InactiveCaption:
						return SystemColors.InactiveCaption;		
					case SystemColor.InactiveCaptionText:
						return SystemColors.InactiveCaptionText;	
					case SystemColor.Info:
						return SystemColors.Info;					
					case SystemColor.InfoText:
						return SystemColors.InfoText;				
					case SystemColor.Menu:
						return SystemColors.Menu;					
					case SystemColor.MenuText:
						return SystemColors.MenuText;				
					case SystemColor.ScrollBar:
						return SystemColors.ScrollBar;				
					case SystemColor.Window:
						return SystemColors.Window;					
					case SystemColor.WindowFrame:
						return SystemColors.WindowFrame;			
					case SystemColor.WindowText:
						return SystemColors.WindowText;				
					default:					
						return Color.Empty;
				}
			}
		}

		/// <summary>
		/// The enum value is passed straight through as the native color index, so SystemColor's
		/// values must match those indexes.
		/// </summary>
		private Color GetThemeSystemColorAPI( SystemColor systemColor )
		{
			// If no theme handle is open, ThemeHandle passes zero here.
			int c = XPThemes.NativeWindowMethods.GetThemeSysColor( this.ThemeHandle, (int)systemColor );
			return System.Drawing.ColorTranslator.FromWin32( c );
		}
		#endregion //GetThemeSystemColor
		
		/// <summary>
		/// Called when the theme handle is reset.
		/// </summary>
		protected virtual void ThemeHandleReset()
		{
		}
	}
}
