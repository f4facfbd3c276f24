using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

using Infragistics.Shared;


namespace Infragistics.Win
{
	/// <summary>
    /// Form object that allows the user to capture an <see cref="System.Drawing.Image"/> from the screen.
    /// </summary>
	public class ImageCaptureDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelDirections;
		private System.Windows.Forms.Timer captureTimer;
		private System.Windows.Forms.PictureBox screenPictureBox;
		private System.ComponentModel.IContainer components;
		private ImagePreview imagePreview1;

		// The snapshot class used to display the dotted rectangle to allow
		// the user to capture the image and display the image in a preview window
		private ScreenSnapshot snapShot;

        /// <summary>
        /// Initializes a <see cref="ImageCaptureDialog"/> instance with the specified image size.
        /// </summary>
        /// <param name="imageSize">The dimensions of the image.</param>
        public ImageCaptureDialog(System.Drawing.Size imageSize) : this()
        {
            // Initialize the image size of the snapshot which the default
            // constructor is guaranteed to have created prior to this call
            this.snapShot.ImageSize = imageSize;

        }

        /// <summary>
        /// Initializes a <see cref="ImageCaptureDialog"/> instance.
        /// </summary>
        public ImageCaptureDialog()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Position the window in the upper left
            this.StartPosition = FormStartPosition.Manual;
            // Location only takes effect with a Manual start position. The working area's origin
            // keeps the dialog clear of a taskbar docked at the top or the left.
            this.Location = Screen.PrimaryScreen.WorkingArea.Location;

            // Make the window topmost
            this.TopMost = true;

            // Don't show the window in the taskbar
            this.ShowInTaskbar = false;

            // Don't display a border or title bar
            this.FormBorderStyle = FormBorderStyle.None;

            // Hardcode the initial dialog size Hardcoded values are
            // based on 16x16 pixel images
            this.Size = new Size(156, 188);

            // Create a new snapshot
            this.snapShot = new ScreenSnapshot();

            // Wireup event handlers for all the snapshot events
            this.snapShot.BeforeDrawScreenFrame += new EventHandler(this.OnBeforeDrawScreenFrame);
            // ImageChanged fires on every captured frame, so the preview updates live during the
            // drag.
            this.snapShot.ImageChanged += new EventHandler(this.OnCapturedImageChanged);

            // Update the text in the directions based on locale
            labelDirections.Text = Shared.SR.GetString("ImageCaptureDialogDirections");

            // Create the capture timer
            this.captureTimer = Utilities.CreateTimer(this.components);
            // While a drag is in progress the timer polls every 250 ms. See captureTimer_Tick.
            this.captureTimer.Interval = 250;
            this.captureTimer.Tick += new EventHandler(this.captureTimer_Tick);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }

            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImageCaptureDialog));
			this.labelDirections = new System.Windows.Forms.Label();
			this.screenPictureBox = new System.Windows.Forms.PictureBox();
			this.imagePreview1 = new Infragistics.Win.ImagePreview();
			((System.ComponentModel.ISupportInitialize)(this.imagePreview1)).BeginInit();
			this.SuspendLayout();
			// 
			// labelDirections
			// 
			this.labelDirections.Location = new System.Drawing.Point(28, 8);
			this.labelDirections.Name = "labelDirections";
			this.labelDirections.Size = new System.Drawing.Size(120, 28);
			this.labelDirections.TabIndex = 7;
			this.labelDirections.Text = "Click and drag to select image";
			this.labelDirections.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseUp);
			this.labelDirections.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseMove);
			this.labelDirections.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseDown);
			// 
			// screenPictureBox
			// 
			this.screenPictureBox.Image = ((System.Drawing.Bitmap)(resources.GetObject("screenPictureBox.Image")));
			this.screenPictureBox.Location = new System.Drawing.Point(8, 12);
			this.screenPictureBox.Name = "screenPictureBox";
			this.screenPictureBox.Size = new System.Drawing.Size(16, 16);
			this.screenPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.screenPictureBox.TabIndex = 6;
			this.screenPictureBox.TabStop = false;
			this.screenPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseUp);
			this.screenPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseMove);
			this.screenPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseDown);
			// 
			// imagePreview1
			// 
			this.imagePreview1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.imagePreview1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.imagePreview1.Image = ((System.Drawing.Bitmap)(resources.GetObject("imagePreview1.Image")));
			this.imagePreview1.ImageSize = new System.Drawing.Size(16, 16);
			this.imagePreview1.Location = new System.Drawing.Point(4, 40);
			this.imagePreview1.Name = "imagePreview1";
			this.imagePreview1.Size = new System.Drawing.Size(148, 148);
			this.imagePreview1.TabIndex = 8;
			this.imagePreview1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseUp);
			this.imagePreview1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseMove);
			this.imagePreview1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imagePreview_MouseDown);
			// 
			// ImageCaptureDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(156, 192);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.imagePreview1,
																		  this.labelDirections,
																		  this.screenPictureBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(1, 1);
			this.Name = "ImageCaptureDialog";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ImageCaptureDialog_KeyDown);
			this.Load += new System.EventHandler(this.ImageCaptureDialog_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ImageCaptureDialog_Paint);
			((System.ComponentModel.ISupportInitialize)(this.imagePreview1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Preview Window UI functionality

		/// <summary>
		/// The label, the picture box and the preview all share these mouse handlers, so a press on
		/// any of them starts a capture. The control that is pressed takes the mouse capture, so
		/// MouseMove and MouseUp keep arriving while the pointer is elsewhere on the screen.
		/// </summary>
		private void imagePreview_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// move the preview window so its not hidden when the mouse up
				// occurs. note we do this with actual mouseup's and not users
				// dragging
				this.imagePreview1.Location = new Point(5,5);

				// Clear the image being displayed in the window so the user
				// doesn't see the picture until an image has been captured
				this.imagePreview1.Image = null;

				// Make sure the preview window is the same size as the capture rect
				this.imagePreview1.ImageSize = snapShot.ImageSize;

				// Calculate how big the preview window needs to be so its a
				// border around the image
				Size calcSize = this.imagePreview1.Size;

				// Setting to false works better with user drawing and timer
				this.labelDirections.Visible = false;
				this.screenPictureBox.Visible = false;
				// The form becomes the preview plus 5 pixels on each side, matching the preview's
				// new location at (5,5). Example: a 148x148 preview gives a 158x158 form.
				this.Size = new Size(calcSize.Width + 10, calcSize.Height + 10 );

				// since the user drawing causes some problems redrawing the
				// image preview during the drag, invalidate it now
				this.Invalidate();

				// Start capturing the images
				this.snapShot.BeginCapture();

				// Start the timer when dragging so if the user lets up the mouse
				// outside the app, when our app gets the focus back the
				// snapshot will end the capture when detecting no mouse button pressed.
				this.captureTimer.Enabled = true;
			}
		}

		private void imagePreview_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Moves are ignored unless a capture was started by a left-button press.
			if (this.snapShot.IsCapturing)
				this.snapShot.UpdateCapture();
		}

		private void imagePreview_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A MouseUp with no active capture, such as a right-button release, leaves the dialog
			// open.
			if (this.snapShot.IsCapturing)
			{
				// Turn off the capture timer so its not trying to make sure that
				// the capture progresses
				this.captureTimer.Enabled = false;

				// End the capture
				this.snapShot.EndCapture();

				// Set the dialog result and close the dialog
				this.DialogResult = DialogResult.OK;
				Close();
			}
		}

        /// <summary>
        /// Keeps the dialog off the area being captured so that it does not appear in the image. If
        /// the form overlaps the last capture rect, the corners of the primary working area are
        /// tried in order: top-left, bottom-left, top-right, then bottom-right. The first corner
        /// with no overlap wins. If all four overlap, the form stays where it is.
        /// </summary>
        private void FindSafePosition()
        {
            Rectangle previewRect = this.snapShot.LastImageRect;
            Rectangle formRect = this.Bounds;

            if (!formRect.IntersectsWith(previewRect))
                return;

            Rectangle screenArea = Screen.PrimaryScreen.WorkingArea;
            
            for (int i = 0; i < 4; i++)
            {
                switch (i)
                {
                    case 0: formRect.Location = screenArea.Location;
                        break;
                    case 1: formRect.Location = new Point(screenArea.X, screenArea.Bottom - formRect.Height);
                        break;
                    case 2: formRect.Location = new Point(screenArea.Right - formRect.Width, screenArea.Y);
                        break;
                    case 3: formRect.Location = new Point(screenArea.Right - formRect.Width, screenArea.Bottom - formRect.Height);
                        break;
                }

                if (!formRect.IntersectsWith(previewRect))
                {
                    this.Location = formRect.Location;
                    Thread.Sleep(0);
                    return;
                }
            }
        }

		private void imagePreview_BeforeDrawScreenFrame(object sender, System.EventArgs e)
		{
			this.FindSafePosition();
		}

		private void ImageCaptureDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				// The capture is ended before closing so that the reversible frame on the screen
				// is erased.
				if (snapShot.IsCapturing)
					snapShot.EndCapture();

				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}

		/// <summary>
		/// Backs up MouseUp. If the button was released where this form got no MouseUp, the next
		/// tick, within 250 ms, sees no button pressed and ends the capture. Control.MouseButtons
		/// reads the live button state rather than a queued message.
		/// </summary>
		private void captureTimer_Tick(object sender, System.EventArgs e)
		{
            if (this.snapShot == null)
                return;

			if (!snapShot.IsCapturing)
				return;

			// If the user let up the button, shutdown the capture and closethe dialog
			if ((Control.MouseButtons == MouseButtons.None))
			{
				snapShot.EndCapture();

				this.DialogResult = DialogResult.OK;
				this.Close();
			}

			// The preview form may lose the capture due
			// to what the focus app is doing with the mouse
			// movement.  Ensure that this window captures
			// the mouse for the duration as long as we're 
			// ignoring popup menus.
			// If any control in this window has the capture, 
			// let them have it.
			bool bCapture = false;
			// A child that already holds the mouse capture keeps it. Otherwise the picture box
			// takes it, so later mouse messages reach the shared handlers again.
			foreach (Control ctl in this.Controls)
			{
				if (ctl.Capture)
				{
					bCapture = true;
					break;
				}
			}

			// If the capture is something else, leave it alone.
			if (bCapture == true)
				return;

			// If we're at this point, we want to steal/reclaim the capture.
			this.screenPictureBox.Capture = true;
		}


		/// <summary>
		/// Centers the preview horizontally, and vertically within the space below the label.
		/// Example with the designer sizes: a 156x188 form, a 148x148 preview and a label bottom of
		/// 36 give newX = 4, newY = 188 - 36 - 1 = 151 and newY2 = 36 + 1 = 37.
		/// </summary>
		private void ImageCaptureDialog_Load(object sender, System.EventArgs e)
		{
			// Center the image preview within the form
			int newX = (this.Width - this.imagePreview1.Width) / 2;
			int newY = (this.Height - this.labelDirections.Bottom - 1);
			int newY2 = this.labelDirections.Bottom + (newY - imagePreview1.Height) / 2;
			this.imagePreview1.Location = new Point( newX, newY2 );


		}

		private void OnBeforeDrawScreenFrame(object sender, System.EventArgs e)
		{
			this.FindSafePosition();
		}

        /// <summary>
        /// Returns the <see cref="System.Drawing.Image"/> that the user selected.
        /// </summary>
        /// <value>The selected <see cref="Bitmap"/>.</value>
        public System.Drawing.Bitmap Image
        {
            // Null until a capture has run. Each later capture replaces the bitmap.
            get { return this.snapShot.Image; }
        }

		private void OnCapturedImageChanged(object sender, System.EventArgs e)
		{
			this.imagePreview1.Image = this.snapShot.Image;
		}

		private void ImageCaptureDialog_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The form has no border style, so this outset edge is its only frame.
			ControlPaint.DrawBorder(e.Graphics,
					this.DisplayRectangle,
					this.BackColor,
					ButtonBorderStyle.Outset);
		}
		#endregion //Preview Window UI functionality

		#region ScreenSnapshot

        /// <summary>
        /// ScreenSnapshot
        /// </summary>
        internal class ScreenSnapshot : Infragistics.Shared.DisposableObject
		{
			#region Member Variables

			private bool captureStarted = false;

			// The screen image captured during the drag
			private System.Drawing.Bitmap image = null;

			// Records the last outline rectangle we drew so we can erase it
			// before we draw the next one.
			private System.Drawing.Rectangle lastRect = System.Drawing.Rectangle.Empty;

			// The image size for the image
			private System.Drawing.Size imageSize = new System.Drawing.Size(16,16);

			// The dimensions of the area captured by the last capture
			private System.Drawing.Rectangle lastImageRect = System.Drawing.Rectangle.Empty;

			#endregion //Member Variables

			#region Constructor

			/// <summary>
			/// Default constructor
			/// </summary>
			public ScreenSnapshot()
			{
			}

			/// <summary>
			/// Initializes a new instance of the ScreenSnapshot
			/// </summary>
			public ScreenSnapshot(System.Drawing.Size imageSize) : this()
			{
				this.imageSize = imageSize;
			}

			#endregion //Constructor
			
			#region Properties

			#region ImageSize

            /// <summary>
            /// Gets/sets the dimensions of the image being captured
            /// </summary>
            /// <remarks>
            /// <br/><b>Note:</b> When the capture is started, the ImageSize 
            /// identifies the size of the image that will be captured.
            /// </remarks>
            public System.Drawing.Size ImageSize
			{
				get
				{
					return this.imageSize;
				}
				set
				{
					// Changing the size during a capture does not redraw the frame right away. The
					// next ProcessCapture uses the new size.
					this.imageSize = value;
				}
			}

			#endregion //ImageSize

			#region IsCapturing 
			/// <summary>
			/// Returns a value indicating if we are in the process of
			/// capturing the screen.
			/// </summary>
			public bool IsCapturing
			{
				get
				{
					return this.captureStarted;
				}
				
			}
			#endregion //IsCapturing

			#region Image 

			/// <summary>
			/// Returns the captured image
			/// </summary>
			public System.Drawing.Bitmap Image
			{
				get
				{
					return this.image;
				}
			}

			#endregion //Image

			#region LastImageRect 

			/// <summary>
			/// Returns the dimensions of the area from which the image was captured
			/// </summary>
			public System.Drawing.Rectangle LastImageRect
			{
				get
				{
					return this.lastImageRect;
				}
			}


			#endregion //LastImageRect 

			#endregion //Properties
			#region Methods

			#region BeginCapture

            /// <summary>
            /// Starts the capture using the specifie imageSize as the size for the image
            /// </summary>
            public void BeginCapture()
            {
                this.BeginCapture(this.imageSize);
            }
            
            /// <summary>
			/// Starts the capture
			/// </summary>
			public void BeginCapture( Size imageSize )
			{
				// Restarting with a different size first ends the current capture, which erases
				// its frame, and then applies the new size. Restarting with the same size does
				// nothing.
				if (this.IsCapturing)
				{
					// If its being captured ant the imagesize is the same just return
					if (imageSize == this.imageSize)
						return;
					else
						this.EndCapture();

					this.imageSize = imageSize;
				}
				else
				{
					this.imageSize = imageSize;
				}

				// The flag must be set before ProcessCapture, which draws the frame only while
				// IsCapturing is true. The first frame is drawn at once rather than waiting for a
				// mouse move.
				this.captureStarted = true;

				// Start capturing one the mouse move works
				this.ProcessCapture(false);

			}
			#endregion BeginCapture

			#region EndCapture
			/// <summary>
			/// Ends the image capture
			/// </summary>
			public void EndCapture()
			{
				// If its not capturing there is nothing to do
				if (!this.IsCapturing)
					return;

				// Indicate that the capture is over
				this.captureStarted = false;

				// Finish processing
				this.ProcessCapture(true);
				
			}

			#endregion EndCapture

			#region UpdateCapture
			/// <summary>
			/// Called from the mouse move handler to capture the image to made the 
			/// necessary updates.
			/// </summary>
			public void UpdateCapture()
			{
				if (this.IsCapturing)
					this.ProcessCapture(false);
			}
			#endregion UpdateCapture

			#region ProcessCapture
			/// <summary>
			/// Private method called to capture the screen (if necessary) and dispplay the outline of the
			/// snapshot.
			/// </summary>
			/// <param name="clear"></param>
			private void ProcessCapture(bool clear)
			{
				// Get the rectangle we need to draw on the screen
				Rectangle rect = this.GetRect(Control.MousePosition, this.imageSize);

				// We don't need to continue if this is the same rect as last time
				if (this.lastRect == rect)
				{
					return;
				}

				// Erase the last outline by drawing a transparent frame over it
				ControlPaint.DrawReversibleFrame(this.lastRect, Color.Transparent, FrameStyle.Thick);

				// The screen is copied after the old frame is erased and before the new one is
				// drawn, so no frame appears in the bitmap. When clear is true, as from
				// EndCapture, the final image is still taken at the current mouse position.
				this.image = Utilities.CaptureScreen(rect);
				
				// Record the image rect for the captured image
				this.lastImageRect = rect;

                // Fire the image changed notification 
                this.OnImageChanged(EventArgs.Empty);

				// Draw the rectangle on the screen.
				if (!clear && this.IsCapturing)
				{
					// Inflate the rect to allow for the border around the frame
					// image and around the frame
					rect.Inflate(1,1);
					// Example: a 16x16 capture at (100,100) becomes 18x18 at (99,99) after
					// Inflate, and 19x19 after these two lines.
					rect.Width += 1;
					rect.Height += 1;

					// Before drawing the rectangle allow the containing form the
					// chance to be moved in such a manner so it doesn't obscure
					// any part o fthe image being captured. Note we need to do this
					// after the call to CaptureImage so the image doesn't contain
					// the rect
					this.OnBeforeDrawScreenFrame(EventArgs.Empty);

					// The same rect is stored in lastRect below, so the next call draws over
					// exactly this frame again and erases it.
					ControlPaint.DrawReversibleFrame(rect, Color.Transparent, FrameStyle.Thick);

					// Allow other code to do stuff once we've drawn the rect
					this.OnAfterDrawScreenFrame(EventArgs.Empty);

					// Remember the last rect
					lastRect = rect;
				}
				else
				{
					// Reset the last rect
					this.lastRect = System.Drawing.Rectangle.Empty;
				}
			}


			#endregion ProcessCapture

			#region GetRect
			/// <summary>
			/// Returns a frame the specified size, centered about the given point. Any other properties, such as line style and color ar
			/// application defined.
			/// </summary>
			/// <param name="centerPt">the point around which to draw the frame.</param>
			/// <param name="size">the size of the frame</param>
			/// <returns>A frame about centerPt.</returns>
			private Rectangle GetRect(Point centerPt, Size size)
			{
				// A zero or negative size gives an empty rect. Example: the mouse at (200,150)
				// with a 16x16 size gives (192,142,16,16). For odd sizes the integer halving puts
				// the extra pixel to the right and below the center.
				if (size.Width <= 0 || size.Height <= 0)
					return System.Drawing.Rectangle.Empty;

				centerPt.Offset(-size.Width / 2, -size.Height / 2);
				return new Rectangle(centerPt, size);
			}
			#endregion GetRect
			
			#endregion //Methods 

			#region Base Class Overrides

			#region OnDispose

            /// <summary>
            /// Notification to dispose of the object
            /// </summary>
            protected override void OnDispose()
            {
                // Ending the capture on dispose erases any frame still drawn on the screen.
                if (this.IsCapturing)
                    this.EndCapture();
            }

            #endregion //OnDispose

            #endregion //Base Class Overrides

            #region Events

            #region BeforeDrawScreenFrame
            /// <summary>
            /// BeforeDrawScreenFrame event that allows the user to update the coordinates of the 
            /// capture rectangle so its is out of the way of the area being captured.
            /// </summary>
            public event EventHandler BeforeDrawScreenFrame;

            #endregion //BeforeDrawEvent

            #region AfterDrawScreenFrame
            /// <summary>
            /// Event that fires after the rectangle is drawn on the screen.
            /// </summary>
            public event EventHandler AfterDrawScreenFrame;

            #endregion //AfterDrawScreenFrame

            #region ImageChanged

            /// <summary>
            /// Occurs when the <see cref="Image"/> changes.
            /// </summary>
            public event EventHandler ImageChanged;

            #endregion //ImageChanged
            
            #region On<Event>

            #region OnBeforeDrawScreenFrame
            /// <summary>
            /// Called before the Screen Frame is drawn so that the containing
            /// object has a chance to move itself out of the way of the screen
            /// image being captured
            /// </summary>
            virtual protected void OnBeforeDrawScreenFrame(EventArgs e)
            {
                if (this.BeforeDrawScreenFrame != null)
                    this.BeforeDrawScreenFrame(this, e);
            }

            #endregion //OnBeforeDrawScreenFrame
            
            #region OnAfterDrawScreenFrame
            /// <summary>
            /// Called after the Screen Frame is drawn
            /// </summary>
            virtual protected void OnAfterDrawScreenFrame(EventArgs e)
            {
                if (this.AfterDrawScreenFrame != null)
                    this.AfterDrawScreenFrame(this, e);
            }

            #endregion //OnAfterDrawScreenFrame
            
            #region OnImageChanged

            /// <summary>
            /// Invoked when the <see cref="Image"/> changes.
            /// </summary>
            /// <param name="e">EventArgs instance</param>
            protected virtual void OnImageChanged(EventArgs e)
            {
                if (this.ImageChanged != null)
                    this.ImageChanged(this, e);
            }

            #endregion //OnImageChanged

            #endregion //On<Event>
		
			#endregion //Events
		
		}

		#endregion // ScreenSnapshot
	}
}
