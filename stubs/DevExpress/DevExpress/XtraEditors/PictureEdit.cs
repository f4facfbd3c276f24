// Stand-in for DevExpress.XtraEditors.PictureEdit: a picture box whose edit value is its image (or the image's bytes).
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
	public class PictureEdit : BaseEdit {
		readonly PictureBox box = new PictureBox { Dock = DockStyle.Fill };
		public PictureEdit() { Controls.Add(box); }
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPictureEdit(); }
		public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }
		public Image Image { get { return box.Image; } set { EditValue = value; } }
		public event EventHandler ImageChanged;
		public override object EditValue {
			get { return base.EditValue; }
			set {
				byte[] bytes = value as byte[];
				Image image = bytes != null && bytes.Length > 0 ? Image.FromStream(new MemoryStream(bytes)) : value as Image;
				if (box.Image != image) {
					box.Image = image;
					ImageChanged?.Invoke(this, EventArgs.Empty);
				}
				base.EditValue = value;
			}
		}
		protected internal override void OnPropertiesChanged() {
			box.SizeMode = Properties.SizeMode == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : Properties.SizeMode == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal;
			if (Properties.Appearance.Options.UseBackColor) box.BackColor = Properties.Appearance.BackColor;
		}
	}
}
