using System;
using System.Windows.Forms;
using System.Drawing;

using System.Security.Permissions;
using System.Reflection;
using System.IO;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Borderless, taskbar-less form that draws a panning origin marker at a screen position. White
	/// is the transparency key, so only the non-white pixels of the bitmap show.
	/// </summary>
	internal class OriginMarker : Form
	{
		// These are fixed because the size of the origin marker
		// image doesn't change.
		private const int originMarkSize = 28;

		private bool supportsVerticalPanning;
		private bool supportsHorizontalPanning;

		private bool firstShow = true;

		private UltraControlBase owningControl;

		internal OriginMarker ( UltraControlBase owningControl, bool supportsVerticalPanning, bool supportsHorizontalPanning )
		{
			// Don't use the visible property since we have to show the
			// form for the paint event for it to get setup. Instead, just call
			// Hide from the constructor.
			this.Hide( );

			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.FormBorderStyle = FormBorderStyle.None;
			this.Size = new System.Drawing.Size( originMarkSize, originMarkSize );

			this.owningControl = owningControl;

			this.supportsVerticalPanning = supportsVerticalPanning;
			this.supportsHorizontalPanning = supportsHorizontalPanning;
    
			// TransparencyKey and BackColor must stay equal, or the form background shows as a
			// square around the marker.
			this.TransparencyKey = Color.White;
			this.BackColor = Color.White;

			// The size is set first at 0,0, then the form is moved to the cursor so it starts
			// where panning began.
			this.SetBoundsCore( 0, 0, originMarkSize, originMarkSize, BoundsSpecified.Size );

			this.SetBounds( Cursor.Position.X, 
				Cursor.Position.Y, 
				originMarkSize, originMarkSize );

			// Don't call virtual methods from the constructor.
			InitializePanningBitmap();
		}
		/// <summary>
		/// Rebuilds the bitmap only when the value actually changes. The same rule applies to
		/// ResetVerticalPanning.
		/// </summary>
		internal void ResetHorizontalPanning ( bool newValue )
		{
			if ( this.supportsHorizontalPanning != newValue )
			{
				this.supportsHorizontalPanning = newValue;

				this.InitializePanningBitmap();
			}
		}
		internal void ResetVerticalPanning ( bool newValue )
		{
			if ( this.supportsVerticalPanning != newValue )
			{
				this.supportsVerticalPanning = newValue;

				this.InitializePanningBitmap();
			}
		}
		/// <summary>
		/// Picks the bitmap for the enabled directions. If neither direction is enabled, no stream
		/// is found and this throws, including from the constructor.
		/// </summary>
		private void InitializePanningBitmap ( )
		{
			System.Type type = typeof( UltraControlBase );
			Stream stream = null;

			if ( supportsHorizontalPanning && supportsVerticalPanning )
				stream = type.Module.Assembly.GetManifestResourceStream( type, "2DPanning.bmp" );
			else if (this.supportsHorizontalPanning)
				stream = type.Module.Assembly.GetManifestResourceStream( type, "HorizontalOnlyPanning.bmp" );
			else if (this.supportsVerticalPanning)
				stream = type.Module.Assembly.GetManifestResourceStream( type, "VerticalOnlyPanning.bmp" );

			if ( null != stream )
				this.BackgroundImage = new Bitmap( stream );
			else
				throw new Exception( Shared.SR.GetString("LE_Exception_91" ) );
		}
		internal void ShowMarker ( Point screenPos )
		{
			// The first call shows and hides the form once before it is positioned and shown for
			// real.
			if ( this.firstShow )
			{
				this.Show( );

				// Show and hide on the first show to avoid 
				// the form coming up empty the first time
				this.Hide( );

				this.firstShow = false;
			}

			// Adjust so the cursor is in the center of the marker.
			Point adjustedPos = screenPos;

			// 14 is half of originMarkSize (28), which centres the marker on the cursor. For
			// example, a cursor at (100,100) gives bounds at (86,86).
			adjustedPos.X -= 14;
			adjustedPos.Y -= 14;

			this.SetBounds( adjustedPos.X, 
				adjustedPos.Y, 
				originMarkSize, originMarkSize,
				BoundsSpecified.All  );

			this.Show( );
		}
		/// <summary>
		/// Activating the marker hands activation back to the owning control's form. The marker is
		/// then raised so it stays visible above that form.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			// Use the form of the owning control since we don't
			// know what our parent will be.
			if ( null == this.owningControl )
				return;

			Form form = this.owningControl.FindForm( );

			if ( null == form )
				return;

			form.Activate( );

			this.BringToFront( );
		}
	}
}
