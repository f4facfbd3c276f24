/*
 * Attaches to an existing native menu window so an IGContextMenu can draw its frame and background
 * and set the size of its border. The constructor changes the window's style bits and measures how
 * much frame the returned styles add, then takes over the handle. WndProc runs in two passes. The
 * first sends unlisted messages straight to default handling and tracks position-change and print
 * state. The second paints through the menu, renders WM_PRINT offscreen, shrinks the client area
 * by the menu's border widths, and resizes the window with those widths in place of the measured
 * frame.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NativeWindowMethods = global::Infragistics.Win.NativeWindowMethods;
using System.Security.Permissions;

namespace Infragistics.Win.WelviLia
{

	internal sealed class NativeContextMenu : NativeWindow
	{
		private const uint DCX_WINDOW = 0x0001;
		private const uint DCX_CACHE = 0x0002;
		private const uint DCX_INTERSECTRGN = 0x0080;

		/// <summary>
		/// Supplies the border widths and does the custom painting for every handled message.
		/// </summary>
		private IGContextMenu menu;
		private NativeWindowMethods.WindowStyle originalWindowStyle;
		private NativeWindowMethods.WindowStyleEx originalWindowStyleEx;
		/// <summary>
		/// Frame size that the returned styles add. AdjustWindowRectEx grows an empty rect by the
		/// frame on each side, so a 3-pixel frame gives (-3,-3,3,3) and extraX = 6.
		/// </summary>
		private int extraX, extraY;
		/// <summary>
		/// Set between WM_WINDOWPOSCHANGING and WM_WINDOWPOSCHANGED. WM_NCPAINT uses it to choose
		/// between default and custom frame painting.
		/// </summary>
		private bool inWindowPosChanging = false;
		private bool wasWmPrintCalled = false;

		/// <summary>
		/// The handle is assigned last, so WndProc sees no messages until the styles and frame size
		/// are set.
		/// </summary>
		internal NativeContextMenu(IGContextMenu menu, IntPtr hwnd)
		{
			this.menu = menu;

			this.originalWindowStyle = NativeWindowMethods.UpdateWindowStyle(hwnd,
				NativeWindowMethods.WindowStyle.WS_OVERLAPPED,
				NativeWindowMethods.WindowStyle.WS_BORDER);

			this.originalWindowStyleEx = NativeWindowMethods.UpdateWindowStyleEx(hwnd,
				NativeWindowMethods.WindowStyleEx.WS_EX_LEFT,
				NativeWindowMethods.WindowStyleEx.WS_EX_DLGMODALFRAME |
				 NativeWindowMethods.WindowStyleEx.WS_EX_WINDOWEDGE);

			NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();

			NativeWindowMethods.AdjustWindowRectEx(ref rect,
				this.originalWindowStyle, false, this.originalWindowStyleEx);

			this.extraX = rect.right - rect.left;
			this.extraY = rect.bottom - rect.top;

			this.AssignHandle(hwnd);
		}

		/// <summary>
		/// Raised when the window receives WM_NCDESTROY.
		/// </summary>
		internal event EventHandler DestroyWindow;

		/// <summary>
		/// Location, Size and DesktopBounds read the full window rect in screen coordinates on
		/// every call.
		/// </summary>
		private Point Location
		{
			get
			{
				NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();

				NativeWindowMethods.GetWindowRect(this.Handle, ref rect);

				return new Point( rect.left, rect.top );
			}
		}

		private Size Size
		{
			get
			{
				NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();

				NativeWindowMethods.GetWindowRect(this.Handle, ref rect);

				return new Size(rect.right - rect.left, rect.bottom - rect.top);
			}
		}

		private Rectangle DesktopBounds
		{
			get
			{
				NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();

				NativeWindowMethods.GetWindowRect(this.Handle, ref rect);

				return rect.Rect;
			}
		}

		/// <summary>
		/// Window-relative rect from (0,0) covering the whole window, frame included.
		/// </summary>
		private Rectangle DisplayRectangle
		{
			get
			{
				return new Rectangle(Point.Empty, this.Size);
			}
		}

		private void OnDestroyWindow( EventArgs e )
		{
			if (this.DestroyWindow == null)
				return;

			this.DestroyWindow( this, e );
		}

		protected override void WndProc(ref Message m)
		{
			
			// First pass. Listed messages fall through to the custom handling below. WM_NCPAINT
			// goes to default painting instead when a WM_PRINT has been seen and a position change
			// is in progress.
			switch (m.Msg)
			{
				case (int)NativeWindowMethods.WinMsg.WM_ERASEBKGND:
				case (int)NativeWindowMethods.WinMsg.WM_NCDESTROY:
				case (int)NativeWindowMethods.WinMsg.WM_NCCALCSIZE:
				{
					break;
				}
				case (int)NativeWindowMethods.WinMsg.WM_WINDOWPOSCHANGING:
				{
					inWindowPosChanging = true;
					break;
				}
				case (int)NativeWindowMethods.WinMsg.WM_WINDOWPOSCHANGED:
				{
					inWindowPosChanging = false;
					break;
				}
				case (int)NativeWindowMethods.WinMsg.WM_PRINT:
				{
					this.wasWmPrintCalled = true;
					break;
				}
				case (int)NativeWindowMethods.WinMsg.WM_NCPAINT:
				{
					if (this.wasWmPrintCalled && this.inWindowPosChanging)
					{
						base.WndProc(ref m);
						return;
					}
					break;
				}
				default:
				{
					base.WndProc(ref m);
					return;
				}
			}
			

			switch (m.Msg)
			{
				case (int)NativeWindowMethods.WinMsg.WM_ERASEBKGND:
					{
						Graphics g = null;

						try
						{
							// For WM_ERASEBKGND, wParam is the device context to erase into.
							g = Graphics.FromHdc(m.WParam);

							Rectangle rect = this.DisplayRectangle;

							PaintEventArgs e = new PaintEventArgs(g, rect);

							if (this.menu.EraseBackground(e))
							{
								m.Result = new IntPtr(0);

								return;
							}
						}
						finally
						{
							if (g != null)
								g.Dispose();
						}

						// Default erasing is skipped whether or not the menu reported that it
						// handled the message.
						return;
					}

				case (int)NativeWindowMethods.WinMsg.WM_NCDESTROY:
					{
						this.OnDestroyWindow(EventArgs.Empty);
						break;
					}

				case (int)NativeWindowMethods.WinMsg.WM_NCPAINT:
					{
						IntPtr hdc = IntPtr.Zero;
						Graphics g = null;
						IntPtr hwnd = m.HWnd;

						try
						{
							// wParam is the update region. DCX_INTERSECTRGN clips the window DC to
							// it, and GetWindowDC is the fallback when that call returns no DC.
							hdc = NativeWindowMethods.GetDCEx(hwnd, m.WParam, DCX_WINDOW | DCX_CACHE | DCX_INTERSECTRGN);

							if (hdc == IntPtr.Zero)
								hdc = NativeWindowMethods.GetWindowDC(hwnd);

							Rectangle clipRect;
							NativeWindowMethods.RECT regionBox = new NativeWindowMethods.RECT();

							// A return of 0 means no usable region box, so the whole window is the
							// clip. Otherwise the screen-coordinate box is trimmed to the window
							// and made window-relative. For a window at (100,50), a box of
							// (100,50)-(300,70) becomes (0,0,200,20).
							if (NativeWindowMethods.GetRgnBox(m.WParam, ref regionBox) == 0)
							{
								clipRect = this.DisplayRectangle;
							}
							else
							{
								clipRect = regionBox.Rect;
								clipRect.Intersect(this.DesktopBounds);

								Point location = this.Location;
								clipRect.Offset(-location.X, -location.Y);
							}

							if (hdc != IntPtr.Zero)
							{
								g = Graphics.FromHdc(hdc);

								PaintEventArgs e = new PaintEventArgs(g, clipRect);

								// When the menu paints the frame, default frame painting is
								// skipped. Otherwise the break lets base.WndProc draw it.
								if (this.menu.NonClientPaint(e, this.DisplayRectangle))
								{
									m.Result = IntPtr.Zero;
									return;
								}
							}
						}
						finally
						{
							if (g != null)
								g.Dispose();

							if (hdc != IntPtr.Zero)
								NativeWindowMethods.ReleaseDC(hwnd, hdc);
						}

						break;
					}

				case (int)NativeWindowMethods.WinMsg.WM_PRINT:
					{
						Rectangle rect = this.DisplayRectangle;

						Bitmap image = null;
						Graphics graphics = null;
						PaintEventArgs paintEventArgs = null;
						Graphics graphics2 = null;
						IntPtr dc = IntPtr.Zero;
						try
						{
							// Everything is composed in a window-sized bitmap first, then copied
							// to the target DC in one step.
							image = new Bitmap(rect.Width, rect.Height);
							graphics = Graphics.FromImage(image);
							paintEventArgs = new PaintEventArgs(graphics, rect);

							this.menu.EraseBackground(paintEventArgs);
							this.menu.NonClientPaint(paintEventArgs, rect);

							UIElementBorderWidths border = this.menu.GetBorderWidth();

							dc = graphics.GetHdc();
							NativeWindowMethods.POINT old = new NativeWindowMethods.POINT();
							old.X = border.Left;
							old.Y = border.Top;
							// old carries the border offset in and receives the previous origin.
							// This shifts client output inside the border, and the second call
							// restores that origin.
							NativeWindowMethods.SetViewportOrgEx(dc, old.X, old.Y, ref old);

							int msg = (int)NativeWindowMethods.WinMsg.WM_PRINTCLIENT;
							int result = NativeWindowMethods.SendMessage(m.HWnd, msg, dc, m.LParam);

							NativeWindowMethods.SetViewportOrgEx(dc, old.X, old.Y, ref old);

							graphics.ReleaseHdc(dc);
							dc = IntPtr.Zero;

							graphics2 = Graphics.FromHdc(m.WParam);
							graphics2.DrawImage(image, rect, 0, 0, rect.Width, rect.Height,
								GraphicsUnit.Pixel);
							// The finally block still releases the DC and disposes the bitmap and
							// graphics objects after this return.
							return;
						}
						catch
						{
							// On any failure, the message goes on to default WM_PRINT handling.
							break;
						}
						finally
						{
							if (dc != IntPtr.Zero)
								graphics.ReleaseHdc(dc);
							if (paintEventArgs != null)
								paintEventArgs.Dispose();
							if (graphics != null)
								graphics.Dispose();
							if (graphics2 != null)
								graphics2.Dispose();
							if (image != null)
								image.Dispose();
						}
					}
				case (int)NativeWindowMethods.WinMsg.WM_NCCALCSIZE:
					{
						// When wParam is 1, lParam holds NCCALCSIZE_PARAMS. Shrinking the proposed
						// rect by the borders gives the client area, so (0,0,200,100) with 2-pixel
						// borders becomes (2,2,198,98).
						if (m.WParam.ToInt32() == 1)
						{
							NativeWindowMethods.NCCALCSIZE_PARAMS calc_size_params = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam(typeof(NativeWindowMethods.NCCALCSIZE_PARAMS));

							UIElementBorderWidths border = this.menu.GetBorderWidth();

							calc_size_params.rectProposed.left += border.Left;
							calc_size_params.rectProposed.right -= border.Right;
							calc_size_params.rectProposed.top += border.Top;
							calc_size_params.rectProposed.bottom -= border.Bottom;

							Marshal.StructureToPtr(calc_size_params, m.LParam, false);
						}
						break;
					}
				case (int)NativeWindowMethods.WinMsg.WM_WINDOWPOSCHANGING:
				case (int)NativeWindowMethods.WinMsg.WM_WINDOWPOSCHANGED:
					{
						NativeWindowMethods.WINDOWPOS windowPos = (NativeWindowMethods.WINDOWPOS)m.GetLParam(typeof(NativeWindowMethods.WINDOWPOS));
						// Only moves that change the size are adjusted.
						if ((windowPos.flags & (uint)NativeWindowMethods.SetWindowPosEnum.SWP_NOSIZE) == 0)
						{
							UIElementBorderWidths border = this.menu.GetBorderWidth();

							try
							{
								NativeWindowMethods.SetWindowPosEnum x = (NativeWindowMethods.SetWindowPosEnum)windowPos.flags;
							}
							catch (System.Exception ex)
							{
								Act.Shared.Diagnostics.Trace.WriteLine(ex, Act.Shared.Diagnostics.TraceCategory.Native, System.Diagnostics.TraceLevel.Info);
							}
							// The measured frame is swapped for the menu's borders. With cx 206,
							// extraX 6 and left plus right borders of 4, cx becomes 204.
							windowPos.cx -= this.extraX;
							windowPos.cy -= this.extraY;

							windowPos.cx += border.Left + border.Right;
							windowPos.cy += border.Top + border.Bottom;

							// Writes the change back into the caller's WINDOWPOS so the system
							// uses the adjusted size.
							Marshal.StructureToPtr(windowPos, m.LParam, false);
						}
						break;
					}
			}

			// Any handled message that did not return above still gets default processing here.
			base.WndProc(ref m);
		}

		[Conditional("DEBUG")]
		private static void Log(MethodBase callingMethod, string message)
		{
		}
	}
}
