/*
 * Lets the user pick an image for a named property, either by index from a supplied ImageList or
 * by loading a file, and previews the current and the chosen image. Both values are objects
 * holding either an int index or an Image, and GetImageResolved turns either form into an Image
 * for painting. List picks and file picks both end in OnNewImageSelected, which enables OK and
 * repaints the preview, while ignoreNextImageSelection stops programmatic list changes from
 * overwriting the choice. Position and size are read from the current user's registry on Load and
 * written back on Closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Microsoft.Win32;

using Infragistics.Win;
using Infragistics.Shared;

using Act.Shared.Diagnostics;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Infragistics.Win.Design
{
	#region AppearanceImageEditorForm Class

	
	internal class AppearanceImageEditorForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		#region Instance Variables
		private string propertyName = string.Empty;
		private System.Windows.Forms.ListBox lstImages;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblCurrentImage;
		private System.Windows.Forms.Button cmdSelectFromFile;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;

		// These can be an int (index into imageList), 
		// or an Image...
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.Label lblPropertyName;
		private object selectedImage;
		private object currentImage;
		private Label lblSelectedImagePreview;
		private GroupBox grpSelectNewImage;
		private Label lblSelectedImagePreviewLabel;
		private Label lblSelectFromFile;
		private Label lblSelectFromImagelist;
		private Label lblPropertyNameLabel;
		private Label lblCurrentImageLabel;
		/// <summary>
		/// Set just before code changes lstImages.SelectedIndex; the next SelectedIndexChanged
		/// clears it and returns without touching selectedImage.
		/// </summary>
		private bool ignoreNextImageSelection = false;

		/// <summary>
		/// Pixels added on each side of an image cell, so a 16x16 image list gives 22x22 cells.
		/// </summary>
		internal static readonly int IMAGE_PADDING = 3;
		internal static readonly string REG_KEY		= @"Software\Infragistics\Win\AppearanceImageEditor";

		#endregion Instance Variables

		#region Constructor/Destructor
		internal AppearanceImageEditorForm(object currentImage, ImageList imageList, string propertyName)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.currentImage = currentImage;
			this.imageList = imageList;
			this.propertyName = propertyName;

			// currentImage and imageList must be stored first because InitializeImageListbox reads
			// both.
			this.InitializeImageListbox();
			this.lblPropertyName.Text = propertyName;

			// The later assignments win, leaving both the maximize and the minimize box off.
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			this.ControlBox = true;

			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;

			this.MaximizeBox = false;
			this.MinimizeBox = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Constructor/Destructor

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lstImages = new System.Windows.Forms.ListBox();
			this.lblCurrentImage = new System.Windows.Forms.Label();
			this.grpSelectNewImage = new System.Windows.Forms.GroupBox();
			this.lblSelectedImagePreviewLabel = new System.Windows.Forms.Label();
			this.lblSelectFromFile = new System.Windows.Forms.Label();
			this.lblSelectFromImagelist = new System.Windows.Forms.Label();
			this.cmdSelectFromFile = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.lblSelectedImagePreview = new System.Windows.Forms.Label();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.lblPropertyNameLabel = new System.Windows.Forms.Label();
			this.lblCurrentImageLabel = new System.Windows.Forms.Label();
			this.lblPropertyName = new System.Windows.Forms.Label();
			this.grpSelectNewImage.SuspendLayout();
			this.SuspendLayout();
			// 
			// lstImages
			// 
			this.lstImages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lstImages.ColumnWidth = 40;
			this.lstImages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lstImages.HorizontalScrollbar = true;
			this.lstImages.IntegralHeight = false;
			this.lstImages.Location = new System.Drawing.Point(16, 107);
			this.lstImages.MultiColumn = true;
			this.lstImages.Name = "lstImages";
			this.lstImages.Size = new System.Drawing.Size(224, 107);
			this.lstImages.TabIndex = 8;
			this.lstImages.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lstImages_MeasureItem);
			this.lstImages.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lstImages_DrawItem);
			this.lstImages.SelectedIndexChanged += new System.EventHandler(this.lstImages_SelectedIndexChanged);
			// 
			// lblCurrentImage
			// 
			this.lblCurrentImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblCurrentImage.Location = new System.Drawing.Point(136, 41);
			this.lblCurrentImage.Name = "lblCurrentImage";
			this.lblCurrentImage.Size = new System.Drawing.Size(32, 32);
			this.lblCurrentImage.TabIndex = 3;
			this.lblCurrentImage.Paint += new System.Windows.Forms.PaintEventHandler(this.lblCurrentImage_Paint);
			// 
			// grpSelectNewImage
			// 
			this.grpSelectNewImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpSelectNewImage.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.lblSelectedImagePreviewLabel,
																							this.lblSelectFromFile,
																							this.lblSelectFromImagelist,
																							this.cmdSelectFromFile,
																							this.label3,
																							this.lstImages,
																							this.lblSelectedImagePreview});
			this.grpSelectNewImage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpSelectNewImage.Location = new System.Drawing.Point(16, 92);
			this.grpSelectNewImage.Name = "grpSelectNewImage";
			this.grpSelectNewImage.Size = new System.Drawing.Size(258, 275);
			this.grpSelectNewImage.TabIndex = 4;
			this.grpSelectNewImage.TabStop = false;
			this.grpSelectNewImage.Text = "Select New Image";
			// 
			// lblSelectedImagePreviewLabel
			// 
			this.lblSelectedImagePreviewLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblSelectedImagePreviewLabel.Location = new System.Drawing.Point(16, 240);
			this.lblSelectedImagePreviewLabel.Name = "lblSelectedImagePreviewLabel";
			this.lblSelectedImagePreviewLabel.Size = new System.Drawing.Size(144, 16);
			this.lblSelectedImagePreviewLabel.TabIndex = 9;
			this.lblSelectedImagePreviewLabel.Text = "Selected Image Preview:";
			// 
			// lblSelectFromFile
			// 
			this.lblSelectFromFile.Location = new System.Drawing.Point(16, 32);
			this.lblSelectFromFile.Name = "lblSelectFromFile";
			this.lblSelectFromFile.Size = new System.Drawing.Size(192, 16);
			this.lblSelectFromFile.TabIndex = 5;
			this.lblSelectFromFile.Text = "&Select From File...";
			// 
			// lblSelectFromImagelist
			// 
			this.lblSelectFromImagelist.Location = new System.Drawing.Point(16, 86);
			this.lblSelectFromImagelist.Name = "lblSelectFromImagelist";
			this.lblSelectFromImagelist.Size = new System.Drawing.Size(224, 16);
			this.lblSelectFromImagelist.TabIndex = 7;
			this.lblSelectFromImagelist.Text = "Select From &Imagelist";
			// 
			// cmdSelectFromFile
			// 
			this.cmdSelectFromFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdSelectFromFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdSelectFromFile.Location = new System.Drawing.Point(216, 27);
			this.cmdSelectFromFile.Name = "cmdSelectFromFile";
			this.cmdSelectFromFile.Size = new System.Drawing.Size(24, 24);
			this.cmdSelectFromFile.TabIndex = 6;
			this.cmdSelectFromFile.Text = "...";
			this.cmdSelectFromFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdSelectFromFile.Click += new System.EventHandler(this.cmdSelectFromFile_Click);
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label3.Location = new System.Drawing.Point(16, 71);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(224, 2);
			this.label3.TabIndex = 3;
			this.label3.Text = "label3";
			// 
			// lblSelectedImagePreview
			// 
			this.lblSelectedImagePreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblSelectedImagePreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblSelectedImagePreview.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSelectedImagePreview.Location = new System.Drawing.Point(168, 230);
			this.lblSelectedImagePreview.Name = "lblSelectedImagePreview";
			this.lblSelectedImagePreview.Size = new System.Drawing.Size(32, 32);
			this.lblSelectedImagePreview.TabIndex = 10;
			this.lblSelectedImagePreview.Paint += new System.Windows.Forms.PaintEventHandler(this.lblSelectedImagePreview_Paint);
			// 
			// cmdOK
			// 
			this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdOK.Enabled = false;
			this.cmdOK.Location = new System.Drawing.Point(290, 17);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(88, 24);
			this.cmdOK.TabIndex = 11;
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(290, 48);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(88, 24);
			this.cmdCancel.TabIndex = 12;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// lblPropertyNameLabel
			// 
			this.lblPropertyNameLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPropertyNameLabel.Location = new System.Drawing.Point(16, 16);
			this.lblPropertyNameLabel.Name = "lblPropertyNameLabel";
			this.lblPropertyNameLabel.Size = new System.Drawing.Size(112, 16);
			this.lblPropertyNameLabel.TabIndex = 0;
			this.lblPropertyNameLabel.Text = "Property Name:";
			// 
			// lblCurrentImageLabel
			// 
			this.lblCurrentImageLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCurrentImageLabel.Location = new System.Drawing.Point(16, 51);
			this.lblCurrentImageLabel.Name = "lblCurrentImageLabel";
			this.lblCurrentImageLabel.Size = new System.Drawing.Size(112, 16);
			this.lblCurrentImageLabel.TabIndex = 2;
			this.lblCurrentImageLabel.Text = "Current Image:";
			// 
			// lblPropertyName
			// 
			this.lblPropertyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblPropertyName.Location = new System.Drawing.Point(136, 16);
			this.lblPropertyName.Name = "lblPropertyName";
			this.lblPropertyName.Size = new System.Drawing.Size(136, 16);
			this.lblPropertyName.TabIndex = 1;
			this.lblPropertyName.Text = "Image";
			// 
			// AppearanceImageEditorForm
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(392, 380);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblPropertyName,
																		  this.lblCurrentImageLabel,
																		  this.lblPropertyNameLabel,
																		  this.cmdOK,
																		  this.grpSelectNewImage,
																		  this.cmdCancel,
																		  this.lblCurrentImage});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 408);
			this.Name = "AppearanceImageEditorForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Appearance Image Editor";
			this.Load += new System.EventHandler(this.AppearanceImageEditorForm_Load);
			this.Closed += new System.EventHandler(this.AppearanceImageEditorForm_Closed);
			this.grpSelectNewImage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code

		#region Internal methods

		/// <summary>
		/// Null until the user picks an image, and set to null again by Cancel; otherwise an int
		/// list index or an Image loaded from a file.
		/// </summary>
		internal object SelectedImage
		{
			get { return this.selectedImage; }
		}

		internal System.Drawing.Image CurrentImageResolved
		{
			get { return this.GetImageResolved(this.currentImage); }
		}

		internal System.Drawing.Image SelectedImageResolved
		{
			get { return this.GetImageResolved(this.selectedImage); }
		}
		#endregion Internal methods

		#region Private/Internal methods

		private void ApplySettingsFromRegistry()
		{
			try
			{
				// CreateSubKey opens or creates the key, so it exists when SaveSettingsToRegistry
				// opens it on close. Missing values fall back to the current location and to
				// 400x408, the form's minimum size.
				RegistryKey regKey = Registry.CurrentUser.CreateSubKey(REG_KEY);

				if (regKey != null)
				{
					this.Location = new Point(Convert.ToInt32(regKey.GetValue("DialogX", this.Location.X)),
												Convert.ToInt32(regKey.GetValue("DialogY", this.Location.Y)));
					this.Size = new Size(Convert.ToInt32(regKey.GetValue("DialogWidth", 400)),
											Convert.ToInt32(regKey.GetValue("DialogHeight", 408)));
				}
			}
			catch (Exception ex)
			{
				// Registry and conversion errors are traced and ignored, leaving the designer
				// layout in place.
				Trace.WriteLine(ex, TraceCategory.IGSerialization, TraceLevel.Info);
			}
		}

		/// <summary>
		/// An Image is returned as it is; an int is looked up in the image list, so 3 with five
		/// images gives Images[3], while 7, a negative index or a missing list gives null, as does
		/// any other type.
		/// </summary>
		internal System.Drawing.Image GetImageResolved(object image)
		{
			if (image == null)
				return null;

			if (image is System.Drawing.Image)
				return image as System.Drawing.Image;

			if (image is int && this.imageList != null)
			{
				int index = (int)image;
				if (index >= 0 && index < this.imageList.Images.Count)
					return this.imageList.Images[(int)image];
			}

			return null;
		}

		/// <summary>
		/// Replaces the designer captions with the strings looked up by key through SR.GetString.
		/// </summary>
		private void InitDialogStrings()
		{
			this.lblPropertyNameLabel.Text = SR.GetString("AppearanceImageEditor_PropertyNameLabel");
			this.lblCurrentImageLabel.Text = SR.GetString("AppearanceImageEditor_CurrentImageLabel");
			this.grpSelectNewImage.Text =  SR.GetString("AppearanceImageEditor_SelectNewImage");
			this.lblSelectFromFile.Text = SR.GetString("AppearanceImageEditor_SelectFromFile");
			this.lblSelectFromImagelist.Text = SR.GetString("AppearanceImageEditor_SelectFromImagelist");
			this.lblSelectedImagePreviewLabel.Text = SR.GetString("AppearanceImageEditor_SelectImageLabel");
			this.cmdOK.Text = SR.GetString("AppearanceImageEditor_OK");
			this.cmdCancel.Text = SR.GetString("AppearanceImageEditor_Cancel");
			this.Text = SR.GetString("AppearanceImageEditor_DialogTitle");
		}

		private void InitializeImageListbox()
		{
			if (this.imageList != null)
			{
				// Height and width include the padding on both sides, matching
				// lstImages_MeasureItem.
				this.lstImages.ItemHeight = this.imageList.ImageSize.Height + 2 * IMAGE_PADDING;
				this.lstImages.ColumnWidth = this.imageList.ImageSize.Width + 2 * IMAGE_PADDING;

				this.lstImages.Items.Clear();

				// Items are the images themselves in image-list order, so a list index equals an
				// image-list index.
				for (int i = 0; i < this.imageList.Images.Count; i++)
					this.lstImages.Items.Add(this.imageList.Images[i]);

				// Only an int current image is highlighted; the flag keeps this highlight from
				// becoming a selection, so OK stays disabled until the user picks something.
				if (this.currentImage != null &&
					this.currentImage.GetType() == typeof(int) &&
					(int)this.currentImage < this.lstImages.Items.Count)
				{
					this.ignoreNextImageSelection = true;
					this.lstImages.SelectedIndex = (int)this.currentImage;
				}

				this.lstImages.Enabled = true;
			}
			else
				this.lstImages.Enabled = false;
		}

		/// <summary>
		/// When the choice is null or a file image, any list highlight is cleared without raising a
		/// selection, so the list never shows an index other than selectedImage. OK is enabled only
		/// for a non-null choice.
		/// </summary>
		private void OnNewImageSelected()
		{
			if (this.selectedImage == null || this.selectedImage is System.Drawing.Image)
			{
				if (this.lstImages.SelectedIndex > -1)
				{
					this.ignoreNextImageSelection = true;
					this.lstImages.SelectedIndex = -1;
				}
			}

			this.cmdOK.Enabled = (this.selectedImage != null);
			this.lblSelectedImagePreview.Refresh();
		}

		private void PaintImagePreview(System.Drawing.Image image, 
			System.Drawing.Rectangle rectBackground, System.Drawing.Graphics g)
		{
			// A null image, such as an out-of-range index or no choice yet, leaves the label
			// blank.
			if (image == null || g == null)
				return;

			ImageAttributes ia = new ImageAttributes();
			ia.ClearColorKey();

			Color transpColor = Color.Transparent;
			// The image list's transparent colour, when set, is remapped to transparent so those
			// pixels show the background; this applies to file images too.
			if (imageList != null && imageList.TransparentColor != Color.Transparent)
				transpColor = imageList.TransparentColor;

			if (transpColor != Color.Transparent)
			{
				ColorMap cm = new ColorMap();
				cm.NewColor = Color.Transparent;
				cm.OldColor = transpColor;
				ia.SetRemapTable(new ColorMap[] { cm });
			}

			// Centres the image at its natural size: a 16x16 image in the 32x32 label lands at
			// (8,8), while a larger image gets a negative offset and is clipped.
			Rectangle draw = new Rectangle(
				rectBackground.X + (rectBackground.Width - image.Size.Width) / 2, 
				rectBackground.Y + (rectBackground.Height - image.Size.Height) / 2,
				image.Size.Width, image.Size.Height);

			g.DrawImage(image, draw, 0, 0, draw.Width, draw.Height, 
				GraphicsUnit.Pixel, ia);
		}

		private void SaveSettingsToRegistry()
		{
			try
			{
				RegistryKey regKey = Registry.CurrentUser.OpenSubKey(REG_KEY, true);

				if (regKey != null)
				{
					regKey.SetValue("DialogX", this.Location.X);
					regKey.SetValue("DialogY", this.Location.Y);
					regKey.SetValue("DialogWidth", this.Size.Width);
					regKey.SetValue("DialogHeight", this.Size.Height);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex, TraceCategory.IGSerialization, TraceLevel.Info);
			}

		}

		#endregion Private/Internal methods

		#region Private event handlers

		private void AppearanceImageEditorForm_Load(object sender, EventArgs e)
		{
			this.ApplySettingsFromRegistry();
		}

		private void lblCurrentImage_Paint(object sender, PaintEventArgs e)
		{
			this.PaintImagePreview(this.CurrentImageResolved, 
									this.lblCurrentImage.ClientRectangle, e.Graphics);							
		}

		private void lblSelectedImagePreview_Paint(object sender, PaintEventArgs e)
		{
			this.PaintImagePreview(this.SelectedImageResolved, 
									this.lblSelectedImagePreview.ClientRectangle, e.Graphics);
		}

		private void lstImages_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Items are drawn only as images, centred on the image list's ImageSize, since every
			// item came from that list.
			if (e.Index < 0 || e.Index > ((ListBox)sender).Items.Count)
				return;

			Image image = ((ListBox)sender).Items[e.Index] as Image;
			if (image == null)
				return;

			System.Drawing.Rectangle bounds = e.Bounds;

			e.Graphics.FillRectangle(SystemBrushes.Window, bounds);

			// Selected cells get a highlight fill and a focus rectangle beneath the image.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				e.Graphics.FillRectangle(SystemBrushes.Highlight, bounds);
				ControlPaint.DrawFocusRectangle(e.Graphics, bounds, SystemColors.HighlightText, SystemColors.Highlight);
			}

			ImageAttributes ia = new ImageAttributes();
			ia.ClearColorKey();

			Color transpColor = Color.Transparent;
			if (imageList != null && imageList.TransparentColor != Color.Transparent)
				transpColor = imageList.TransparentColor;

			if (transpColor != Color.Transparent)
			{
				ColorMap cm = new ColorMap();
				cm.NewColor = Color.Transparent;
				cm.OldColor = transpColor;
				ia.SetRemapTable(new ColorMap[] { cm });
			}

			Rectangle draw = new Rectangle(bounds.X + (bounds.Width - imageList.ImageSize.Width) / 2, 
				bounds.Y + (bounds.Height - imageList.ImageSize.Height) / 2, 
				imageList.ImageSize.Width, imageList.ImageSize.Height);

			e.Graphics.DrawImage(image, 
				draw, 0, 0, draw.Width, draw.Height, 
				GraphicsUnit.Pixel, ia);

		}

		private void lstImages_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			if (this.imageList != null)
			{
				e.ItemHeight = this.imageList.ImageSize.Height + 2 * IMAGE_PADDING;
				e.ItemWidth = this.imageList.ImageSize.Width + 2 * IMAGE_PADDING;
			}
			else
			{
				// Without an image list the list box is empty and disabled, and cells default to
				// 32x32.
				e.ItemHeight = 32;
				e.ItemWidth = 32;
			}
		}

		private void lstImages_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ignoreNextImageSelection)
			{
				this.ignoreNextImageSelection = false;
				return;
			}

			// A list pick stores the index, not the Image, so SelectedImage is an int for list
			// choices.
			if (this.lstImages.SelectedIndex < 0)
				this.selectedImage = null;
			else
				this.selectedImage = this.lstImages.SelectedIndex;

			this.OnNewImageSelected();
		}

		/// <summary>
		/// Both buttons end in Close, so SelectedImage, which Cancel sets to null, is what tells
		/// the two outcomes apart.
		/// </summary>
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.selectedImage = null;
			this.Close();
		}

		private void cmdSelectFromFile_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();

			openFileDialog.Title = SR.GetString("AppearanceImageEditor_SelectImageFileDialogTitle");
			openFileDialog.Filter = "All image files(*.BMP;*.GIF;*.JPG;*.JPEG;*.PNG;*.ICO;*.EMF;*.WMF;)|*.BMP;*.GIF;*.JPG;*.JPEG;*.PNG;*.ICO;*.EMF;*.WMF";
			openFileDialog.AddExtension = false;
			openFileDialog.CheckFileExists = true;
			openFileDialog.RestoreDirectory = false;

			// The dialog's result is not checked; a cancelled dialog leaves FileName empty, and
			// the test below then skips loading.
			openFileDialog.ShowDialog();

			if (openFileDialog.FileName != null && openFileDialog.FileName.Length > 0)
			{
				Image newImage = null;

				// A file that cannot be loaded as an image shows an error and leaves the previous
				// choice unchanged.
				try
				{
					newImage = Image.FromFile(openFileDialog.FileName);
				}
				catch
				{
					string errorMessage = SR.GetString("AppearanceImageEditor_SelectImageFileError", openFileDialog.FileName);
					MessageBox.Show(this, errorMessage, SR.GetString("AppearanceImageEditor_SelectImageFileErrorTitle"), 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				if (newImage != null)
				{
					this.selectedImage = newImage;
					this.OnNewImageSelected();
				}
			}
		}
		/// <summary>
		/// Stores the final position and size for the next ApplySettingsFromRegistry.
		/// </summary>
		private void AppearanceImageEditorForm_Closed(object sender, System.EventArgs e)
		{
			this.SaveSettingsToRegistry();
		}
		#endregion Private event handlers
	}
	#endregion AppearanceImageEditorForm Class
}
