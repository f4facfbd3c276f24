/*
 * Shows a borderless strip with a 0 to 255 track bar and a small preview label that paints the
 * chosen alpha level. Every change of the track bar, whether from scrolling or from setting Value,
 * goes through ProcessValueChanged, which raises OnAlphaLevelChanged with the value as a short and
 * repaints the preview. The static PaintAlphaPreview draws the preview into a memory bitmap and
 * blends it onto any Graphics and rectangle it is given.
 */
#region Using directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
#endregion Using directives

namespace Infragistics.Win.Design
{
	#region AlphaLevelEditorForm class

	/// <summary>
	/// Dialog to modify the AlphaLevel for the Appearance.
	/// </summary>
	internal class AlphaLevelEditorForm : System.Windows.Forms.Form
	{
		#region Delegates and events
		internal delegate void OnAlphaLevelChangedEventHandler(object sender, 
			AlphaLevelChangedEventArgs e);
		internal event OnAlphaLevelChangedEventHandler OnAlphaLevelChanged;
		#endregion Delegates and events

		#region EventArgument
		/// <summary>
		/// Argument to pass to an eventhandler when the AlphaLevel for the appearance
		/// has been changed.
		/// </summary>
		internal class AlphaLevelChangedEventArgs : EventArgs
		{
			short alphaLevel;
			internal AlphaLevelChangedEventArgs(short alphaLevel)
			{
				this.alphaLevel = alphaLevel;
			}
			internal short AlphaLevel
			{
				get{ return this.alphaLevel; }
			}
		}
		#endregion EventArgument
	
		#region Private variables
		private System.Windows.Forms.TrackBar trackBar1;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblPreviewDest;
		#endregion Private variables

		#region Constructor/Dispose
		internal AlphaLevelEditorForm(int alphaLevel)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// TrackBar throws ArgumentOutOfRangeException for values outside 0 to 255. This
			// assignment fires ValueChanged, but no handler can be attached to OnAlphaLevelChanged
			// yet, so nothing is raised.
			this.trackBar1.Value = alphaLevel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion Constructor/Dispose

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.lblPreviewDest = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// trackBar1
			// 
			this.trackBar1.LargeChange = 16;
			this.trackBar1.Location = new System.Drawing.Point(60, 0);
			this.trackBar1.Maximum = 255;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(208, 45);
			this.trackBar1.TabIndex = 0;
			this.trackBar1.TickFrequency = 16;
			this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
			this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// 
			// lblPreviewDest
			// 
			this.lblPreviewDest.Name = "lblPreviewDest";
			this.lblPreviewDest.Size = new System.Drawing.Size(60, 37);
			this.lblPreviewDest.TabIndex = 1;
			this.lblPreviewDest.Paint += new System.Windows.Forms.PaintEventHandler(this.lblPreviewDest_Paint);
			// 
			// AlphaLevelEditorForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(272, 37);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblPreviewDest,
																		  this.trackBar1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximumSize = new System.Drawing.Size(272, 37);
			this.Name = "AlphaLevelEditorForm";
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion Windows Forms Designer generated code

		#region Private/Internal methods

		/// <summary>
		/// A user drag can raise both Scroll and ValueChanged, so subscribers may receive the same
		/// value twice for one step.
		/// </summary>
		private void trackBar1_Scroll(object sender, System.EventArgs e)
		{
			ProcessValueChanged();
		}
		
		private void trackBar1_ValueChanged(object sender, System.EventArgs e)
		{
			ProcessValueChanged();
		}

		/// <summary>
		/// On a full repaint the clip rectangle is the whole 60x37 label, and the 10 pixel inset
		/// gives a 40x17 highlight at (10,10).
		/// </summary>
		private void lblPreviewDest_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			AlphaLevelEditorForm.PaintAlphaPreview((short)this.trackBar1.Value,
				e.Graphics, e.ClipRectangle, 10);
		}

		/// <summary>
		/// Raising the event and refreshing the preview both happen only when a handler is
		/// attached.
		/// </summary>
		private void ProcessValueChanged()
		{
			if (OnAlphaLevelChanged != null)
			{
				AlphaLevelChangedEventArgs argument = new AlphaLevelChangedEventArgs((short)this.trackBar1.Value);
				OnAlphaLevelChanged(this, argument);
				this.lblPreviewDest.Refresh();
			}
		}

		/// <summary>
		/// Fills rectToPaint with the control colour, draws a highlight rectangle inset by
		/// innerRectDelta with the level centred as text into a compatible memory bitmap, and
		/// blends that bitmap over the target with alphaLevel as constant alpha, so higher levels
		/// show the highlight more strongly. The frame of the inner rectangle is drawn last, in
		/// finally.
		/// </summary>
		internal static void PaintAlphaPreview(short alphaLevel, Graphics graphics, Rectangle rectToPaint, int innerRectDelta)
		{
			IntPtr hdcDest = IntPtr.Zero, 
				hdcSrc = IntPtr.Zero, 
				hdcDisplaySrc = IntPtr.Zero, 
				hBitmap = IntPtr.Zero, 
				hOldBitmap = IntPtr.Zero;
			Graphics gSpecial = null;

			Rectangle rect = rectToPaint, innerRect = rect;
			innerRect.Inflate(-innerRectDelta, -innerRectDelta);

			try
			{
				SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				permission.Assert();

				graphics.FillRectangle(SystemBrushes.Control, rect);

				hdcDest = graphics.GetHdc();

				hdcSrc = NativeWindowMethods.CreateCompatibleDC(IntPtr.Zero);

				if (hdcSrc != IntPtr.Zero)
				{
					hBitmap = NativeWindowMethods.CreateCompatibleBitmap(hdcDest, 
							rect.Width, rect.Height);
					if (hBitmap != IntPtr.Zero)
					{
						hOldBitmap = NativeWindowMethods.SelectObject(hdcSrc, hBitmap);
						gSpecial = Graphics.FromHdcInternal(hdcSrc);

						if (gSpecial != null)
						{
							gSpecial.FillRectangle(SystemBrushes.Control, rect);
							gSpecial.FillRectangle(SystemBrushes.Highlight, innerRect);
							
							Font font = new Font("Tahoma", 10f, FontStyle.Bold);
							Size fontSize = gSpecial.MeasureString(alphaLevel.ToString(), font).ToSize();
							gSpecial.DrawString(alphaLevel.ToString(), font, SystemBrushes.HighlightText, 
								(rect.Width - fontSize.Width) / 2, (rect.Height - fontSize.Height) / 2);
							gSpecial.Flush(System.Drawing.Drawing2D.FlushIntention.Flush);
							font.Dispose();
						}
					}
				}

				// The level goes into bits 16 to 23, where AlphaBlend reads the source constant
				// alpha, so 128 gives 0x00800000. Level 0 becomes 255 (0x00FF0000) and is shown
				// fully opaque rather than invisible.
				int blendFunction;
				if (alphaLevel == 0)
					blendFunction = 0x00FF0000;
				else
					blendFunction = ((int)alphaLevel << 16);

				NativeWindowMethods.AlphaBlend(hdcDest, rect.Left, rect.Top, rect.Width, rect.Height,
					hdcSrc, rect.Left, rect.Top, rect.Width, rect.Height, 
					blendFunction);

				System.Security.CodeAccessPermission.RevertAssert();
			}

			finally
			{
				// The HDC is released before the frame is drawn because GDI+ calls on graphics
				// fail while it is held.
				if (hdcDest != IntPtr.Zero)
					graphics.ReleaseHdc(hdcDest);

				graphics.DrawRectangle(SystemPens.WindowFrame, innerRect);

				if (gSpecial != null)
				{
					gSpecial.Dispose();
					gSpecial = null;
				}

				// The original bitmap is selected back before DeleteDC, and the bitmap is deleted
				// afterwards, once no DC holds it.
				if (hdcSrc != IntPtr.Zero)
				{
					if (hOldBitmap != IntPtr.Zero)
						NativeWindowMethods.SelectObject(hdcSrc, hOldBitmap);

					NativeWindowMethods.DeleteDC(hdcSrc);
					hdcSrc = IntPtr.Zero;
				}
				
				if (hBitmap != IntPtr.Zero)
				{
					NativeWindowMethods.DeleteObject(hBitmap);
					hBitmap = IntPtr.Zero;
				}
			}
		}

		#endregion
	}
	#endregion // AlphaLevelEditorForm class
}
