using System;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using Infragistics.Shared;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// A <see cref="UITypeEditor"/> for multi-line text.
	/// </summary>
    [ComVisible(false)]
    public class MultiLineTextEditor : UITypeEditor
	{
		#region GetEditStyle
        /// <summary>
        /// Gets the edit style for this type editor.
        /// </summary>
        /// <param name="context">The type context.</param>
        /// <returns>The edit style for this editor.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
			return UITypeEditorEditStyle.DropDown;
        }
		#endregion // GetEditStyle

		#region EditValue
		/// <summary>
		/// Edits the text.
		/// </summary>
		/// <param name="context">The type context.</param>
		/// <param name="provider">The service provider.</param>
		/// <param name="value">The object reference to be edited.</param>
		/// <returns>A new object reference if modified or the original object if not.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (provider == null)
				return value;

			// We should return the original value if we fail to find the service
			// since the original was converted from a string and to return null
			// can cause problems (since we show a null valued string as empty).
			//
			IWindowsFormsEditorService service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (service == null)
				return value;

			MultilineTextBox textBox = new MultilineTextBox();

			textBox.BorderStyle = BorderStyle.None;
			textBox.Size = new Size(150, 80);
			// Null is shown as an empty string, so confirming without typing returns an empty
			// string, not null.
			textBox.Text = value == null ? string.Empty : value.ToString();

			service.DropDownControl(textBox);

			// Escape keeps the original value; closing the drop-down any other way accepts the
			// typed text.
			if (textBox.Cancelled == false)
				value = textBox.Text;

			textBox.Dispose();

			return value;
		}
		#endregion // EditValue
		
		#region PaintValue
		/// <summary>
		/// Determines if this instance supports painting.
		/// </summary>
		/// <param name="context">The type context.</param>
		/// <returns>True if the sub class supports painting, false if not.</returns>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Paints the type value in the specified rectangle.
		/// </summary>
		/// <param name="e">A <see cref="PaintValueEventArgs"/> that indicates the event parameters.</param>
		public override void PaintValue(PaintValueEventArgs e)
		{
			string text = (e.Value == null ? string.Empty : e.Value.ToString());
			// Only the full Environment.NewLine sequence counts, so text with a bare line feed
			// still shows the single-line glyph.
			bool isMultiline = text.IndexOf(Environment.NewLine) != -1;

			Type type = typeof(UltraControlBase);
			Assembly assembly = type.Module.Assembly;

			string imageName = isMultiline ? @"Infragistics.Win.Design.MultiLineText.bmp" : @"Infragistics.Win.Design.SingleLineText.bmp";

			// Loaded on every paint; a missing resource gives a null stream and Image.FromStream
			// then throws.
			Stream stream = assembly.GetManifestResourceStream(imageName);
			Image image = Image.FromStream(stream) as Bitmap;

			if (image != null)
			{
				ImageAttributes attributes = new ImageAttributes();

				// White and black in the glyph are remapped to the window colors so it matches the
				// current system theme.
				ColorMap white = new ColorMap();
				ColorMap black = new ColorMap();

				white.OldColor = Color.White;
				white.NewColor = SystemColors.Window;

				black.OldColor = Color.Black;
				black.NewColor = SystemColors.WindowText;

				attributes.SetRemapTable(new ColorMap[] { white, black });

				e.Graphics.DrawImage(image, e.Bounds, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);

				image.Dispose();
			}

			if (stream != null)
				stream.Close();
		}
		#endregion // PaintValue

		#region MultilineTextBox
		private class MultilineTextBox : TextBox
		{
			#region Member Vars

			private bool cancelled;

			#endregion 

			#region Constructor

            internal MultilineTextBox()
			{
				this.Multiline = true;
			}

			#endregion // Constructor

			#region Properties

			#region Cancelled
			internal bool Cancelled
			{
				get	{ return this.cancelled; }
			}
			#endregion // Cancelled

			#endregion // Properties

			#region Base Overrides

			#region ProcessDialogKey

			protected override bool ProcessDialogKey(Keys keyData)
			{
				// If the user pressed escape, cancel the change.
				if (keyData == Keys.Escape)
					this.cancelled = true;
				
				return base.ProcessDialogKey(keyData);
			}
			#endregion // ProcessDialogKey

			#endregion // Base Overrides
		}
		#endregion // MultilineTextBox
	}
}
