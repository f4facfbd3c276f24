using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager
{
	/// The Card window pattern: a frameless window with rounded corners on
	/// Windows 11 (drawn by DWM), a drawn 1px border where no shadow is shown,
	/// a custom header separated from the body by a hairline, and optional header drag.
	public abstract class CardWindow : Form
	{
		/// <summary>
		/// Here this only sets the logo's left inset. The DWM round-corner preference uses the
		/// system radius, not this value.
		/// </summary>
		protected const int CardRadius = 12;
		private const int DWMWA_WINDOW_CORNER_PREFERENCE = 33;
		private const int DWMWA_BORDER_COLOR = 34;
		private const int DWMWCP_ROUND = 2;
		private const int CS_DROPSHADOW = 131072;
		private const int SPI_GETDROPSHADOW = 0x1024;
		private const int SM_REMOTESESSION = 0x1000;

		/// <summary>
		/// The field order and types must match the native version structure. RtlGetVersion reports
		/// the real build regardless of the application manifest.
		/// </summary>
		private struct OsVersionInfo
		{
			public uint dwOSVersionInfoSize;
			public uint dwMajorVersion;
			public uint dwMinorVersion;
			public uint dwBuildNumber;
			public uint dwPlatformId;
			/// <summary>
			/// This is a fixed inline 128-character buffer, and it is part of the size passed in
			/// dwOSVersionInfoSize.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string szCSDVersion;
		}

		private bool drawnBorderKnown;
		private bool drawnBorderNeeded;
		protected bool useDwmCorners;

		/// The header (title bar) panel, built by BuildHeader; a header-less card leaves it null.
		protected Panel headerPanel;
		protected PictureBox rcLogo;
		protected Label titleLabel;

		private const string RcLogoBase64 = "iVBORw0KGgoAAAANSUhEUgAAAEAAAABACAYAAACqaXHeAAAFHElEQVR4nO2bT2wUZRjGnzG0lETTbaJiD9CtiSXxQAcS10Sjuy2Bi0FLhBMqayg3DDX2JDWMCeViSdqIJ5fw1xNNbMWTBtl6aNIm0l0OEjWRaQ8W1KTbaEIB4/K8ux3o7M7OzG637cywv+Tdeadtuvv9vvf7ZnbmGwUuyH4MFQoOMFWRRQzeRefn1PkZk6jHOUVj7oCtgOxRNjoLDUAYfkShCAVDynGMcM8ShVFEVkMY93GGjY8hCIiIOuxhRWS4Z0JhmMiVO3CVEWIECR2ghBNIcfsQk4AAN94gw+hYKuGhgFzZ38MU0xCjNK1R/kUYaGJ4iTkdmE0Bt9JwIMUJssMYDgojB3tfGq8yimloBDo1YHsc2BCCpxER184C44PAwjwsUXiE6EccJCeAjY8DnPSskB7fP+L9hhdyJwMkYqUr4glWwXEkDQFT3KgMM9L47iR8i72EUc4FXQobr3JHBJgJtQCHU/7r+UJkSJxSrYdDPVpFwCDTIwwzb5/Jj/kgMBxnF59DEQo+FAFJAFGGmb45//e+wWyKVbCNSRGjIiDLxIzfx74Vn4WBzDQK0K0FvHIEeGOQSXnomTuYmV9gtnJsbmxAOLSBWZnIZHhzDIVYC+g8BuzQ4IYL12fx+eQM0rf/5d7qEW1pwuGXNuHNLc9wzwUrIeDQ5Z9xngLWkve2NuPL3S8yc6DaAs6n/8Chb28wW3u+e2d7riJsqbaASGJi1cu+FO+yChJOVVBtAev7r/DVG4Qa1uH2R1FmNlRTgMz2W74YZ+Yd7h7dwVcbqilgbHoOuy5eY+YdHAVc7AJujDIx8/gIuKIBP3yKQlZMQAtPWC7t3Yr2557iXmXIUJvmiZXTewmeE9D3Wis+ef15ZsvHzYRbE1ATUBPAVxtqArSagJqAmgAfCpCTITffO3wrYOPJMWQW/mO2PHwrwE15O9G4fh3+7I0ysyHIAna3PY3hfe3MbAiyAPnS5XhxNKgCXF0OE4IowO175PCqgGcHxjB/1/1RQK4zSK9LlHWDxKsCunlvQW6uOCEN/yCyibGZexXgVQFu/pfgaqKzw6sChL2X0rj869/MShNmBUx0R3gJvI57FeBlAZmF+2g7Ne44F8i9wJO72phVwHDcco2AJwQI3/zyF/YNX2dmz+TBSGUXWhMxrOp9gXIFCG6GQvvGJzHZ/TKzMrEWMOYpAfLNL5KYdBwKAztfKP9okIhZCdA9JUCQtQa93//GrDRyL3CCQ6Gs8wBrAfCcAGHnhZ/w40yGWWnkRMjVKbCBtQBvDQGD9K1/EDk9ycweV+sCDKopwM1ha1mHLOJmAUZZVVCWgG0HOCWfRaAoS0AQl8kNtOZXjZrJCUgCYIsLeBwWSsqqcQrQABxjmOnkj2zmAV8xHLc8DSbviwCVyRTDTEMI6L3p/yqYTVn3vlCPVoUbeTosxZmgnamZZhU4eNW/EmS5/OmOvIRCpPz7EVeYItuHLvyPr5kWIxL281dNYfgKafRXe6wmvjxLH5gQOBRGuHmLUYwMh1d78ofHpjA8jTR8fCj/2ExphpQT6OEWjwRoCOEedPA+A6M0zWpeiIEMD/nZWvB7EiYyeukeN1CQRh1iilbw0JTAKlC5ScJJgn+ZRz3CRuMFkwBhUcIIo4URHPI938XG61hCkQBhcTiIhCgjCAyx5zU2PsPchKUAg8WjQw9Tv4oY5Ww/KLM9SmArwIAVIQ9TdzFVeb4QBnLRwvAa04wU8g9Lj7DHdTjwAI8ENrhJUoTAAAAAAElFTkSuQmCC";

		// The RingCentral logotype drawn on every Card window's header, embedded as a
		// base64 PNG and decoded once.
		private static Image logoImage;

		[DllImport("dwmapi.dll")]
		private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attribute,
														ref int pvAttribute, int cbAttribute);

		[DllImport("ntdll.dll")]
		private static extern int RtlGetVersion(ref OsVersionInfo info);

		[DllImport("user32.dll")]
		private static extern bool SystemParametersInfo(int uiAction, int uiParam,
														ref bool pvParam, int fWinIni);

		[DllImport("user32.dll")]
		private static extern int GetSystemMetrics(int index);

		// True on Windows 11 (build 22000+), where DWM draws the shadow itself and the
		// CS_DROPSHADOW class style is not needed. Computed once.
		private static readonly bool dwmDrawsTheShadow = AtLeastWindows11();

		protected CardWindow()
		{
			useDwmCorners = false;
			HeaderDraggable = false;
			dragging = false;
		}

		private static bool AtLeastWindows11()
		{
			try
			{
				var info = new OsVersionInfo();
				info.dwOSVersionInfoSize = (uint)Marshal.SizeOf(typeof(OsVersionInfo));
				// A nonzero status means failure, and the card is then treated as pre-Windows 11.
				if (RtlGetVersion(ref info) != 0)
					return false;
				// Windows 11 still reports major version 10. For example, 10.0 build 19045 gives
				// false and 10.0 build 22000 gives true.
				return info.dwMajorVersion > 10U || (info.dwMajorVersion == 10U && info.dwBuildNumber >= 22000U);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				var result = false;
				ProjectData.ClearProjectError();
				return result;
			}
		}

		// Whether this session paints a shadow around the card: always where DWM draws it,
		// otherwise not in a remote session and only when system drop shadows are on.
		private static bool ShadowWillShow()
		{
			// DWM is checked first. A remote session, a failed query or any exception all count as
			// no shadow, so the card then draws its own border.
			bool dropShadow = default(bool);
			if (dwmDrawsTheShadow)
				return true;
			try
			{
				if (GetSystemMetrics(SM_REMOTESESSION) != 0)
					return false;
				if (!SystemParametersInfo(SPI_GETDROPSHADOW, 0, ref dropShadow, 0))
					return false;
				return dropShadow;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				var result = false;
				ProjectData.ClearProjectError();
				return result;
			}
		}

		/// True where no shadow is shown, so the card draws its own 1px border.
		/// Determined once, on first use.
		protected bool NeedsDrawnBorder
		{
			get
			{
				// The result is cached per card, so a change to the shadow setting only affects
				// cards created afterwards.
				if (!drawnBorderKnown)
				{
					drawnBorderKnown = true;
					drawnBorderNeeded = !ShadowWillShow();
				}
				return drawnBorderNeeded;
			}
		}

		/// Where the border is drawn, pulls full-width child controls one pixel in from
		/// the edges so they do not cover it.
		private void InsetForDrawnBorder()
		{
			int w, h;
			Size size;

			if (NeedsDrawnBorder)
			{
				size = ClientSize;
				w = size.Width;
				size = ClientSize;
				h = size.Height;

				foreach (Control c in Controls)
				{
					// Only children spanning the full client width are moved. For example, in a
					// 300x200 client a header at 0,0,300,40 becomes 1,1,298,39, and a body from 40
					// to 200 becomes 1,40,298,159.
					if (c.Left <= 0 && c.Right >= w)
					{
						int l = 1, r = w - 1;
						int t = Math.Max(c.Top, 1);
						int b = c.Bottom;
						if (b >= h) b = h - 1;
						// A child is left unchanged if the inset would give it zero or negative
						// size.
						if (r > l && b > t)
							c.SetBounds(l, t, r - l, b - t);
					}
				}
			}
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// The class style is added only where DWM does not draw the shadow itself.
				if (!dwmDrawsTheShadow)
					cp.ClassStyle |= CS_DROPSHADOW;
				return cp;
			}
		}

		/// True when the card has a visible header; Paint then draws the rule between
		/// the header and the body.
		protected virtual bool ShowHeaderRule
		{
			get
			{
				return headerPanel != null && headerPanel.Visible;
			}
		}

		/// When true the header panel and its title drag the card.
		private bool _HeaderDraggable;
		protected bool HeaderDraggable
		{
			get
			{
				return _HeaderDraggable;
			}
			set
			{
				_HeaderDraggable = value;
			}
		}

		/// Builds the header panel: the RingCentral logo, then the title label in bold.
		/// Drag is wired on the panel and the title (active when HeaderDraggable); any
		/// buttons are the subclass's to add.
		protected void BuildHeader(int cardWidth, int headerHeight, string title)
		{
			// The panel is not added to Controls here, so the subclass adds it. It must be added
			// before ApplyRoundedRegion, which only insets children already present.
			headerPanel = new Panel();
			headerPanel.Location = new Point(0, 0);
			headerPanel.Size = new Size(cardWidth, headerHeight);
			headerPanel.BackColor = CardPalette.HeaderBg;

			rcLogo = new PictureBox();
			// A 20px logo, inset CardRadius from the left and centred vertically.
			rcLogo.Location = new Point(CardRadius, (headerHeight - 20) / 2);
			rcLogo.Size = new Size(20, 20);
			rcLogo.SizeMode = PictureBoxSizeMode.Zoom;
			rcLogo.BackColor = CardPalette.HeaderBg;
			rcLogo.Image = LoadLogo();

			titleLabel = new Label();
			titleLabel.AutoSize = true;
			// 38 is the 12px inset plus the 20px logo plus a 6px gap. The vertical position
			// centres an 18px line.
			titleLabel.Location = new Point(38, (headerHeight - 18) / 2);
			titleLabel.ForeColor = CardPalette.TextColor;
			titleLabel.Font = new Font("Segoe UI Semibold", 11F);
			titleLabel.Text = title;

			headerPanel.Controls.Add(rcLogo);
			headerPanel.Controls.Add(titleLabel);

			headerPanel.MouseDown += HeaderMouseDown;
			headerPanel.MouseMove += HeaderMouseMove;
			headerPanel.MouseUp += HeaderMouseUp;
			//A mouse press on the label goes to the label, not the panel, so the label
			//gets the same drag handlers
			titleLabel.MouseDown += HeaderMouseDown;
			titleLabel.MouseMove += HeaderMouseMove;
			titleLabel.MouseUp += HeaderMouseUp;
		}

		/// A 22x22 glyph button of the given kind in MutedColor on the header's HeaderBg.
		protected GlyphButton HeaderButton(GlyphButton.Kind glyph, Point loc)
		{
			var b = new GlyphButton();
			b.Glyph = glyph;
			b.Location = loc;
			b.Size = new Size(22, 22);
			b.ForeColor = CardPalette.MutedColor;
			b.BackColor = CardPalette.HeaderBg;
			return b;
		}

		/// A rounded-rectangle GraphicsPath across the given rect, radius-cornered.
		protected static GraphicsPath RoundedRectPath(Rectangle r, int radius)
		{
			// Each corner arc sits in a 2*radius square, so radius 12 uses 24x24 boxes. The radius
			// must not exceed half the shorter side, or the arcs overlap. The caller owns and
			// disposes the path.
			int d = radius * 2;
			var path = new GraphicsPath();
			path.AddArc(r.X, r.Y, d, d, 180F, 90F);
			path.AddArc(r.Right - d, r.Y, d, d, 270F, 90F);
			path.AddArc(r.Right - d, r.Bottom - d, d, d, 0F, 90F);
			path.AddArc(r.X, r.Bottom - d, d, d, 90F, 90F);
			path.CloseFigure();
			return path;
		}

		/// Insets full-width children for the drawn border and clears any window region.
		protected void ApplyRoundedRegion()
		{
			// This must run after all children have been added. Clearing Region leaves the corners
			// to DWM, or leaves a plain rectangle where DWM does not round them.
			InsetForDrawnBorder();
			this.Region = null;
		}

		/// Asks DWM for rounded corners and a border in BorderColor (Windows 11); on
		/// success any window region is cleared.
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			try
			{
				int pref = DWMWCP_ROUND;
				// 4 is the byte size of the int argument. A failing HRESULT, as on systems without
				// this attribute, leaves useDwmCorners false.
				int hr = DwmSetWindowAttribute(this.Handle, DWMWA_WINDOW_CORNER_PREFERENCE, ref pref, 4);
				useDwmCorners = (hr == 0);
				if (useDwmCorners)
				{
					// DWM expects a COLORREF with red in the low byte, so 202,210,217 becomes 202
					// | 210<<8 | 217<<16.
					int border = CardPalette.BorderColor.R | CardPalette.BorderColor.G << 8 | CardPalette.BorderColor.B << 16;
					DwmSetWindowAttribute(this.Handle, DWMWA_BORDER_COLOR, ref border, 4);
					this.Region = null;
					this.Invalidate();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				useDwmCorners = false;
				ProjectData.ClearProjectError();
			}
		}

		/// Draws the card's own 1px border where needed and the header rule.
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// FallbackBorder on the full-bounds rect, only where no shadow is shown.
			if (NeedsDrawnBorder)
			{
				using (var borderPen = new Pen(CardPalette.FallbackBorder))
					e.Graphics.DrawRectangle(borderPen, 0, 0, (Width - 1), (Height - 1));
			}

			if (ShowHeaderRule)
			{
				using (var divPen = new Pen(CardPalette.BorderColor))
					e.Graphics.DrawLine(divPen, 0, headerPanel.Bottom, Width, headerPanel.Bottom);
			}
		}

		private bool dragging;
		private Point dragOrigin;

		private void HeaderMouseDown(object sender, MouseEventArgs e)
		{
			if (HeaderDraggable && e.Button == MouseButtons.Left)
			{
				dragging = true;
				// dragOrigin is the grab point in the sender's own coordinates.
				dragOrigin = e.Location;
			}
		}

		private void HeaderMouseMove(object sender, MouseEventArgs e)
		{
			if (dragging)
			{
				var control = (Control)sender;
				Point screen = control.PointToScreen(e.Location);
				// The new location is the screen point less the grab offset and the control's left
				// and top. For example, a grab at 5,5 on a control at 0,0 with the cursor at
				// screen 400,300 puts the card at 395,295.
				Location = new Point(screen.X - dragOrigin.X - control.Left, screen.Y - dragOrigin.Y - control.Top);
			}
		}

		private void HeaderMouseUp(object sender, MouseEventArgs e)
		{
			// Releasing any mouse button ends the drag.
			dragging = false;
		}

		/// The decoded embedded logotype.
		public static Image RingCentralLogo()
		{
			return LoadLogo();
		}

		/// Decodes the RcLogoBase64 logotype:
		/// cached in logoImage on first success, null on a decode failure.
		protected static Image LoadLogo()
		{
			try
			{
				// One Image is shared by every card that shows the logo. Disposing it in one card
				// would break the others.
				if (logoImage == null)
				{
					byte[] bytes = Convert.FromBase64String(RcLogoBase64);
					using (var ms = new MemoryStream(bytes))
					{
						// The decoded image is copied into a new Bitmap because an Image read from
						// a stream needs that stream for its lifetime. The copy lets the
						// MemoryStream be disposed.
						logoImage = new Bitmap(Image.FromStream(ms));
					}
				}
			}
			catch (Exception ex)
			{
				// After a failure logoImage stays null, so the next call decodes again.
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			return logoImage;
		}
	}

	/// A Button that never takes keyboard focus, so a window's key events stay
	/// on the window.
	public class NoFocusButton : Button
	{
		public NoFocusButton()
		{
			SetStyle(ControlStyles.Selectable, false);
		}
	}

	/// A flat image button drawing a Collapse, Expand or Close glyph. Hovered it draws
	/// in #39464F, otherwise in ForeColor, on a BackColor fill. It takes no focus and
	/// is not a tab stop. Close is a two-stroke X drawn with DrawLine.
	public class GlyphButton : NoFocusButton
	{
		public enum Kind
		{
			Collapse,
			Expand,
			Close,
		}

		private Kind _glyph;
		public Kind Glyph
		{
			get
			{
				return _glyph;
			}
			set
			{
				_glyph = value;
				Invalidate();
			}
		}

		private bool hovered;

		public GlyphButton()
		{
			_glyph = Kind.Collapse;
			hovered = false;
			FlatStyle = FlatStyle.Flat;
			FlatAppearance.BorderSize = 0;
			TabStop = false;
			// UserPaint makes OnPaint draw the whole face. Double buffering keeps the hover
			// repaint from flickering.
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			hovered = true;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			hovered = false;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			Color fill = hovered ? Color.FromArgb(57, 70, 79) : ForeColor;
			// Glyphs are drawn in a centred 14x14 box. On a 22x22 header button, dx and dy are
			// both 4.
			const int vw = 14, vh = 14;
			float dx = (Width - vw) / 2F;
			float dy = (Height - vh) / 2F;
			if (_glyph == Kind.Close)
			{
				//a two-stroke X with round caps
				using (var pen = new Pen(fill, 1.4F))
				{
					pen.StartCap = LineCap.Round;
					pen.EndCap = LineCap.Round;
					// The strokes run corner to corner, inset 2px inside the box.
					e.Graphics.DrawLine(pen, dx + 2F, dy + 2F, dx + vw - 2F, dy + vh - 2F);
					e.Graphics.DrawLine(pen, dx + vw - 2F, dy + 2F, dx + 2F, dy + vh - 2F);
				}
				return;
			}
			// s maps 16-unit viewBox coordinates onto 14px, so s is 0.875 and 14.91 lands at about
			// 13.05.
			float s = vw / 16F;
			using (var brush = new SolidBrush(fill))
			{
				if (_glyph == Kind.Collapse)
				{
					//two triangles in a 16x16 viewBox
					e.Graphics.FillPolygon(brush, new PointF[] {
														   new PointF(dx + 14.91F * s, dy + 8.26F * s),
														   new PointF(dx + 9.25F * s, dy + 8.26F * s),
														   new PointF(dx + 9.26F * s, dy + 13.91F * s)});
					e.Graphics.FillPolygon(brush, new PointF[] {
														   new PointF(dx + 0.50F * s, dy + 6.16F * s),
														   new PointF(dx + 6.16F * s, dy + 6.15F * s),
														   new PointF(dx + 6.16F * s, dy + 0.50F * s)});
				}
				else
				{
					//Expand: two triangles pointing the other way
					e.Graphics.FillPolygon(brush, new PointF[] {
														   new PointF(dx + 7.44F * s, dy + 1.78F * s),
														   new PointF(dx + 1.77F * s, dy + 1.78F * s),
														   new PointF(dx + 1.78F * s, dy + 7.43F * s)});
					e.Graphics.FillPolygon(brush, new PointF[] {
														   new PointF(dx + 6.02F * s, dy + 11.68F * s),
														   new PointF(dx + 11.68F * s, dy + 11.67F * s),
														   new PointF(dx + 11.68F * s, dy + 6.02F * s)});
				}
			}
		}
	}
}
