/*
 * Web user control that holds one image as a base64 string and shows it through a PNG data URI. An
 * upload is decoded, resized when Resize is set, encoded, and written both to the session under a
 * key built from the control's ID and to view state. On the next load, a session copy, if present,
 * replaces the edit value and is then cleared. The clear button empties the value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.Web;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using ValroTix.Shared;
using ValroTix.Web.Shared;
using Act.Web.Framework;
using ValroTix.Lang;

namespace ValroTix.Web.Controls.Controls
{
	public class BRADEVIOImageControl : WebUserControl
	{
		protected HtmlGenericControl imgDiv;
		protected HtmlImage imgUpload;
		protected ASPxUploadControl UploadControl;
		protected ASPxButton btnClear;

		public string TableName { get; set; }

		public bool Resize { get; set; }
		public int Width { get; set; }
		public string ImageFrameWidth { get; set; }
		public string ImageFrameHeight { get; set; }
		public string ImageFrameMaxHeight { get; set; }

		public int Height { get; set; }
		private string ImageString = "";



		public object EditValue
		{
			// Reads from view state so the value survives postbacks; yields null when the key is
			// missing or holds a non-string.
			get { ImageString = ViewState["ImageString"] as string; return ImageString; }
			set {
				ImageString = (string)WebHelper.GetObjectValue(value);
				this.imgUpload.Src = "data:image/png;base64," + ImageString;
				ViewState["ImageString"] = ImageString;
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// Writes back the value last read or set through EditValue in this request;
			// Page_Load's read loads it from view state first.
			ViewState.Add("ImageString", ImageString);
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// Keying by control ID keeps several instances on one page apart.
			object storedImage = WebHelper.GetSessionVariable(this.Session, "ImageString" + this.ID);
			if (storedImage != null)
			{
				EditValue = storedImage;
			}
			// Clearing the entry makes an uploaded image apply only once.
			WebHelper.AddOrSetSessionVariable(this.Session, "ImageString" + this.ID, null);

			if (EditValue != null && EditValue.ToString() != "")
			{
				imgUpload.Style["width"] = "250";
				imgUpload.Style["width"] = "100%";
			}

			imgUpload.Style["max-height"] = ImageFrameMaxHeight;
			imgDiv.Style["max-height"] = ImageFrameMaxHeight;
			imgDiv.Style["width"] = ImageFrameWidth;

			this.imgUpload.Src = "data:image/png;base64," + EditValue?.ToString();
		}

		protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
		{
			// Throws if the uploaded bytes are not a readable image.
			System.Drawing.Image image = System.Drawing.Image.FromStream(e.UploadedFile.FileContent);
			string newImageString;

			if (Resize)
			{
				image = PictureHelper.ResizeImage(image, Width, Height);
			}

			newImageString = PictureHelper.ImageToBase64(image);

			// Parked in session so the next Page_Load picks it up.
			WebHelper.AddOrSetSessionVariable(this.Session, "ImageString" + this.ID, newImageString);
			EditValue = newImageString;

			image.Dispose();
		}


		protected string CombinePath(string relativePath)
		{
			return Path.Combine(Server.MapPath("~/"), relativePath);
		}

		protected void btnClear_Click(object sender, EventArgs e)
		{
			// The setter leaves an empty data URI, so Src is blanked afterwards.
			EditValue = "";
			this.imgUpload.Src = "";
		}
	}
}
