using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using Infragistics.Shared;
using System.Runtime.InteropServices;

namespace Infragistics.Win.Design
{
    /// <summary>
    /// A <see cref="UITypeEditor"/> for UltraGrid <see cref="Appearance"/>.
    /// </summary>
    [ComVisible(false)]
    public class AppearanceUITypeEditor : UITypeEditor
	{
        /// <summary>
        /// Stored on the instance so the list's click handler can close the drop-down that
        /// EditValue opened.
        /// </summary>
        private IWindowsFormsEditorService edSvc;

        /// <summary>
        /// Gets the edit style for this type editor.
        /// </summary>
        /// <param name="context">The type context.</param>
        /// <returns>The edit style for this editor.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Edits the appearance.
        /// </summary>
        /// <param name="context">The type context.</param>
        /// <param name="provider">The service provider.</param>
        /// <param name="value">The object reference to be edited.</param>
        /// <returns>A new object reference if modified or the original object if not.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Any missing context, instance or provider leaves the value untouched, so the grid
            // keeps what it had.
            if (context != null && context.Instance != null && provider != null)
            {
                this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // Only AppearanceBase values are edited; anything else, including null, comes back
                // unchanged.
                if (this.edSvc != null && value != null && value is AppearanceBase)
                {
                    AppearanceBase appearance = (AppearanceBase)value;

                    // Return if appearance doesn't belong to any collection or it does but
                    // belongs to an empty collection
                    //
                    if (appearance.Holder == null || appearance.Holder.Collection == null || appearance.Holder.Collection.Count == 0)
                        return value;

                    // Create the listbox.
                    DropDownListBox listBox = CreateListBox(appearance);

                    // Adjust the height of the listbox if needed.
                    if (listBox.PreferredHeight < listBox.Height)
                        listBox.Height = listBox.PreferredHeight;

                    // Show the listbox in the drop down.
                    this.edSvc.DropDownControl(listBox);

                    // If the item was clicked, set the value.
                    if (listBox.SelectedItem != null && listBox.WasItemClicked)
                        value = listBox.SelectedItem;
                }
            }

            // The original reference comes back unless a list item was actually clicked, so
            // closing the drop-down by other means changes nothing.
            return value;
        }

        /// <summary>
        /// Creates a <see cref="DropDownListBox"/> from the specified appearance.
        /// </summary>
        /// <param name="appearance">The appearance to generate the listbox.</param>
        /// <returns>A <see cref="DropDownListBox"/>.</returns>
        private DropDownListBox CreateListBox(AppearanceBase appearance)
        {
            DropDownListBox lb = null;
            // Holder was already checked non-null by EditValue, so the ArgumentNullException below
            // only fires for direct misuse.
            object[] items = this.GetAppearanceItems(appearance);
            lb = new DropDownListBox(items, appearance);
            // Clicking an item closes the drop-down at once, which returns control from
            // DropDownControl in EditValue.
            lb.Click += new EventHandler(this.OnListClick);
            return lb;
        }

        /// <summary>
        /// Retrieves an items collection from the specified appearance.
        /// </summary>
        /// <param name="appearance">The appearance to retrieve items from.</param>
        /// <returns>An items collection.</returns>
        private object[] GetAppearanceItems(AppearanceBase appearance)
        {
            // Check to see if the appearance isn't null.
            if (appearance == null || appearance.Holder == null)
                throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_4") );

            AppearancesCollection collection = appearance.Holder.Collection;
            // A holder without a collection gives an empty list rather than an error.
            if (collection == null)
                return new object[0];

            ArrayList items = new ArrayList(collection.Count);
            // The foreach casts each entry to Appearance, so a collection holding any other
            // AppearanceBase type would throw here.
            foreach (Appearance a in collection)
                items.Add(a);

            // ToArray(typeof(object)) yields an object[] so the result can be cast directly for
            // the list box constructor.
            return (object[])items.ToArray(typeof(object));
        }

        /// <summary>
        /// Handles a click on the listbox.
        /// </summary>
        private void OnListClick(object sender, EventArgs e)
        {
            if (this.edSvc != null)
                this.edSvc.CloseDropDown();
        }
	}

	#region GradientStyleEditor
	/// <summary>
	/// Type editor for GradientStyle.
	/// </summary>
    [ComVisible(false)]
    public class GradientStyleEditor : AppearanceEnumStyleEditor
    {
		#region EnumType

		/// <summary>
		/// Retrieves the enum type supported by this editor.
		/// </summary>
		protected override Type EnumType
		{
			get { return typeof(GradientStyle); }
		}

		#endregion // EnumType

		#region PaintEnum

		/// <summary>
		/// Paints the specified enum.
		/// </summary>
		/// <param name="value">The enum to paint.</param>
		/// <param name="rect">The bounds of the region.</param>
		/// <param name="g">The graphics object.</param>
		protected override void PaintEnum(Enum value, System.Drawing.Rectangle rect, System.Drawing.Graphics g)
		{
			// Default and None are left blank because they have no gradient to preview.
			GradientStyle style = (GradientStyle)value;
			// Draw if it isn't default or none.
			if (style == GradientStyle.Default || style == GradientStyle.None)
				return;

			AppearanceData appData = new AppearanceData();
			appData.BackColor = this.BackColor;
			appData.BackColor2 = this.BackColor2;
			appData.BackGradientStyle = style;

			// The same rectangle is passed as both the fill area and the clip area, so the preview
			// fills exactly the swatch.
			DrawUtility.DrawBackColor(null, g, ref appData, rect, rect, true);
		}

		#endregion // PaintEnum
    }
	#endregion // GradientStyleEditor

	#region BackHatchStyleEditor
	/// <summary>
	/// Type editor for BackHatchStyle.
	/// </summary>
    [ComVisible(false)]
    public class BackHatchStyleEditor : AppearanceEnumStyleEditor
	{
		#region EnumType

		/// <summary>
		/// Retrieves the enum type supported by this editor.
		/// </summary>
		protected override Type EnumType
		{
			get { return typeof(BackHatchStyle); }
		}

		#endregion // EnumType

		#region PaintEnum

		/// <summary>
		/// Paints the specified enum.
		/// </summary>
		/// <param name="value">The enum to paint.</param>
		/// <param name="rect">The bounds of the region.</param>
		/// <param name="g">The graphics object.</param>
		protected override void PaintEnum(Enum value, System.Drawing.Rectangle rect, System.Drawing.Graphics g)
		{
			// Default and None are left blank because they have no hatch to preview.
			BackHatchStyle style = (BackHatchStyle)value;
			// Draw if it isn't default or none.
			if (style == BackHatchStyle.Default || style == BackHatchStyle.None)
				return;

			AppearanceData appData = new AppearanceData();
			appData.BackColor = this.BackColor;
			appData.BackColor2 = this.BackColor2;
			appData.BackHatchStyle = style;

			DrawUtility.DrawBackColor(null, g, ref appData, rect, rect, true);
		}

		#endregion // PaintEnum
	}
	#endregion // BackHatchStyleEditor

	#region AppearanceEnumStyleEditor
	/// <summary>
	/// A valued based appearance editor.
	/// </summary>
    [ComVisible(false)]
    public abstract class AppearanceEnumStyleEditor : UITypeEditor
	{
		/// <summary>
		/// Set on each EditValue call and read by the click handler, so one editor instance serves
		/// one drop-down at a time.
		/// </summary>
		private IWindowsFormsEditorService edSvc;
		/// <summary>
		/// Empty until InitializeMembers runs; InitializeMembers replaces Empty with system colors
		/// so previews never paint with Color.Empty.
		/// </summary>
		private Color backColor = Color.Empty;
		private Color backColor2 = Color.Empty;

		#region EnumType

		/// <summary>
		/// Retrieves the enum type supported by this editor.
		/// </summary>
		protected abstract Type EnumType
		{
			get;
		}

		#endregion // EnumType

		#region BackColor

		/// <summary>
		/// Gets/sets the back color to use when painting the enum.
		/// </summary>
		protected Color BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; }
		}

		/// <summary>
		/// Gets/sets the second back color to use when painting the enum.
		/// </summary>
		protected Color BackColor2
		{
			get { return this.backColor2; }
			set { this.backColor2 = value; }
		}

		#endregion BackColor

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

		#endregion GetEditStyle

		#region EditValue

		/// <summary>
		/// Edits the value of an object.
		/// </summary>
		/// <param name="context">The type context.</param>
		/// <param name="provider">The service provider.</param>
		/// <param name="value">The object reference to be edited.</param>
		/// <returns>A new object reference if modified or the original object if not.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
				this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				// An exact type match is required, so a value of another enum type or a boxed
				// integer is returned untouched.
				if (this.edSvc != null && value != null && value.GetType() == this.EnumType)
				{
					// Colors are read before the list is built so the owner-drawn items preview
					// with the appearance's own colors.
					this.InitializeMembers(context);

					// Create the listbox.
					DropDownListBox listBox = CreateListBox((Enum)value);

					// Adjust the height of the listbox if needed.
					if (listBox.PreferredHeight < listBox.Height)
						listBox.Height = listBox.PreferredHeight;

					// Show the listbox in the drop down.
					this.edSvc.DropDownControl(listBox);

					// If the item was clicked, set the value.
					if (listBox.SelectedItem != null && listBox.WasItemClicked)
						value = listBox.SelectedItem;
				}
			}

			return value;
		}

		#endregion // EditValue

		#region OnPaintValue

        /// <summary>
        /// Determines if this instance supports painting.
        /// </summary>
        /// <param name="context">The type context.</param>
        /// <returns>True if the sub class supports painting, false if not.</returns>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // Only appearances supply colors for the preview, so swatches are painted in the grid
            // only when the instance is an AppearanceBase.
            return context != null && context.Instance is AppearanceBase;
        }

        /// <summary>
        /// Draws a representation of the enum value.
        /// </summary>
        /// <param name="e">The paint event arguments.</param>
        public override void PaintValue(PaintValueEventArgs e)
        {
			if (e.Value == null)
				return;

			// Colors are refreshed on every paint because the same editor may paint values for
			// different appearances.
			this.InitializeMembers(e.Context);
			this.PaintEnum( (Enum)e.Value, e.Bounds, e.Graphics );
        }

		#endregion // OnPaintValue

		#region AppearanceEnumStyleEditor

		/// <summary>
		/// Default constructor.
		/// </summary>
		protected AppearanceEnumStyleEditor()
		{
		}

		#endregion // AppearanceEnumStyleEditor

		#region InitializeMembers

		/// <summary>
		/// Initlaizes the styles used for drawing.
		/// </summary>
		protected virtual void InitializeMembers(ITypeDescriptorContext context)
		{
			if (context != null)
			{
				AppearanceBase appData = context.Instance as AppearanceBase;

				if (appData != null)
				{
					// Colors from an earlier context are overwritten here only when the new
					// context is an appearance; otherwise the old ones stay.
					this.backColor = appData.BackColor;
					this.backColor2 = appData.BackColor2;
				}
			}

			// Empty colors fall back to Control and ControlText, so a preview of two empty colors
			// still shows contrast.
			if (this.backColor.IsEmpty)
				this.backColor = SystemColors.Control;

			if (this.backColor2.IsEmpty)
				this.backColor2 = SystemColors.ControlText;
		}
		#endregion // InitializeMembers

		#region InitializeListBox

		/// <summary>
		/// Called when the drop down list box is created.
		/// </summary>
		/// <param name="listbox">The listbox about to be displayed.</param>
		protected virtual void InitializeListBox(ListBox listbox)
		{
			// Set item height to 18 to accomodate items.
			listbox.ItemHeight = 18;
		}

		#endregion // InitializeListBox

		#region OnDrawItem

		/// <summary>
		/// Allows owner drawn listboxes to paint the item.
		/// </summary>
		/// <param name="sender">The object sending the event.</param>
		/// <param name="e">The paint event arguments.</param>
		protected virtual void OnDrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			ListBox listbox = sender as ListBox;

			if (listbox == null)
				return;

			e.DrawBackground();

			// Assumes e.Index is a valid item index; the list only holds values produced by
			// GetEnumValues.
			Enum enumItem = (Enum)listbox.Items[e.Index];

			// The painting region.
			Size paintingSize = new Size(20, e.Bounds.Height - 2);
			// The preview swatch is 20 pixels wide and 2 pixels shorter than the item; with an
			// 18-pixel item it is 20 x 16, offset 1,1 inside the item.
			Rectangle paintingRect = new Rectangle(e.Bounds.Location, paintingSize);

			paintingRect.Offset(1, 1);

			this.PaintEnum(enumItem, paintingRect, e.Graphics);

			// Setup the string format for the text.
			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = StringAlignment.Near;

			Type enumType = enumItem.GetType();
			string name = System.Enum.GetName(enumType, enumItem);
			Brush brush = new SolidBrush(e.ForeColor);
			// The text starts one pixel right of the swatch; for an item at x=0 the swatch ends at
			// 21 and the text starts at 22.
			Rectangle textRect = new Rectangle(paintingRect.Right + 1, e.Bounds.Top, e.Bounds.Width - (paintingRect.Right + 1), e.Bounds.Height);

			e.Graphics.DrawString(name, e.Font, brush, textRect, format);

			brush.Dispose();
			format.Dispose();

			if ((e.State & DrawItemState.Focus) != 0)
				e.DrawFocusRectangle();
		}
		#endregion // OnDrawItem

		#region PaintEnum

		/// <summary>
		/// Paints the specified enum.
		/// </summary>
		/// <param name="value">The enum to paint.</param>
		/// <param name="rect">The bounds of the region.</param>
		/// <param name="g">The graphics object.</param>
		protected virtual void PaintEnum(Enum value, System.Drawing.Rectangle rect, System.Drawing.Graphics g)
		{
			// No-op.
		}

		#endregion // PaintEnum

		#region CreateListBox
        /// <summary>
        /// Creates a <see cref="DropDownListBox"/> from the specified default item.
        /// </summary>
		/// <param name="defaultItem">The default enumerated item to select within the listbox.</param>
        /// <returns>A <see cref="DropDownListBox"/>.</returns>
        private DropDownListBox CreateListBox(Enum defaultItem)
        {
            DropDownListBox lb = null;
			object[] items = this.GetEnumValues(defaultItem);
			lb = new DropDownListBox(items, defaultItem, false);
            lb.Click += new EventHandler(this.OnListClick);
			lb.DrawItem += new DrawItemEventHandler(this.OnDrawItem);
			// Owner draw must be on for the DrawItem handler to run; the fixed mode lets
			// InitializeListBox set a single ItemHeight.
			lb.DrawMode = DrawMode.OwnerDrawFixed;

			// Allow the custom editors to update the listbox properties.
			this.InitializeListBox(lb);

            return lb;
        }
		#endregion // CreateListBox

		#region GetEnumValues

        /// <summary>
        /// Retrieves an items collection from the specified enum.
        /// </summary>
        /// <param name="defaultItem">The enum to get enum values from.</param>
        /// <returns>An items collection.</returns>
		private object[] GetEnumValues(Enum defaultItem)
        {
            ArrayList items = new ArrayList();
			Type enumType = defaultItem.GetType();
            Array collection = Enum.GetValues(enumType);

			// Each value is unboxed as int, so this only works for enums whose underlying type is
			// int; other underlying types throw an InvalidCastException.
			foreach (int i in collection)
				items.Add(Enum.ToObject(enumType, i));

            return (object[])items.ToArray(typeof(object));
        }
		#endregion // GetEnumValues

		#region OnListClick
        /// <summary>
        /// Handles a click on the listbox.
        /// </summary>
        private void OnListClick(object sender, EventArgs e)
        {
            if (this.edSvc != null)
                this.edSvc.CloseDropDown();
        }
		#endregion // OnListClick
	}
	#endregion // AppearanceEnumStyleEditor

	#region AppearanceImageEditor
	/// <summary>
	/// A custom image editor for appearances.
	/// </summary>
    [ComVisible(false)]
    public class AppearanceImageEditor : ImageEditor
	{
		private IWindowsFormsEditorService edSvc;
		private System.Windows.Forms.ImageList imageList;
		private AppearanceImageEditorForm appearanceImageEditorForm;
		private object selectedImage;
		/// <summary>
		/// Shared across all editor instances and loaded once on first paint; null stays null if
		/// the resource is missing.
		/// </summary>
		private static System.Drawing.Bitmap imageSetToImageGraphic;
		private static System.Drawing.Bitmap imageSetToIndexGraphic;

		#region GetEditStyle

		/// <summary>
		/// Gets the edit style for this type editor.
		/// </summary>
		/// <param name="context">The type context.</param>
		/// <returns>The edit style for this editor.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// If we shouldn't use the base editor set this one to modal.
			if (ShouldUseBaseEditor(context) == false)
				return UITypeEditorEditStyle.Modal;

			// With no image list to choose from, the base image editor's own style and dialog are
			// used.
			return base.GetEditStyle (context);
		}

		#endregion // GetEditStyle

		#region EditValue

		/// <summary>
		/// Edits the appearance image.
		/// </summary>
		/// <param name="context">The type context.</param>
		/// <param name="provider">The service provider.</param>
		/// <param name="value">The object reference to be edited.</param>
		/// <returns>A new object reference if modified or the original object if not.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// If we should use the base editor, let it edit the value.
			if (context != null && ShouldUseBaseEditor(context))
				return base.EditValue (context, provider, value);

			if (context != null && context.Instance != null && provider != null)
			{
				this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (this.edSvc == null)
					return value;

				// The custom form handles null, an image-list index (int) or an Image; any other
				// value type is returned unchanged.
				if (value == null || 
					value.GetType() == typeof(int) ||
					value is Image)
				{
					// Get the appearance from the context.
					AppearanceBase appearance = this.AppearanceFromContext(context);

					// If we have an appearance, display the editor.
					if (appearance != null)
					{
						// Show the custom appearance image editor.
						this.appearanceImageEditorForm = new AppearanceImageEditorForm(value, this.imageList, context.PropertyDescriptor.DisplayName);
						// The selection is captured while the form closes, before the dialog call
						// returns below.
						this.appearanceImageEditorForm.Closing += new System.ComponentModel.CancelEventHandler(this.OnEditorFormClosing);
						// imageList was set by the ShouldUseBaseEditor call in EditValue, so the
						// form sees the list for this appearance.
						this.edSvc.ShowDialog(this.appearanceImageEditorForm);

						// If an image was selected, set it for the value
						// which will eventually be set on the appearance
						// design time property.
						if (this.selectedImage != null)
							value = this.selectedImage;
					}
				}
			}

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
			// Always true, but PaintValue defers to the base editor for values that are neither an
			// index nor an image.
			return true;
		}
			

		/// <summary>
		/// Draws a representation of the value.
		/// </summary>
		/// <param name="e">The paint event arguments.</param>
		public override void PaintValue(PaintValueEventArgs e)
		{
			// Callers that share the resource bitmaps must not dispose the images drawn below.
			if (e.Value == null)
				return;

			Image image = null;

			// If the value is an int, assume it is an image set index.
			if (e.Value is int)
				image = this.ImageSetToIndexGraphic;
			// Show the image set to image bitmap.
			else if (e.Value is Image)
				image = this.ImageSetToImageGraphic;
			else
			{
				base.PaintValue(e);
				return;
			}

			ImageAttributes imageAttribs = new ImageAttributes();

			// Magenta pixels in the glyph bitmaps are mapped to transparent so the grid background
			// shows through.
			imageAttribs.ClearColorKey();
			System.Drawing.Imaging.ColorMap colorMap = new System.Drawing.Imaging.ColorMap();
			colorMap.NewColor = Color.Transparent;
			colorMap.OldColor = Color.Magenta;
			imageAttribs.SetRemapTable(new System.Drawing.Imaging.ColorMap[] {colorMap});

			// The whole glyph is drawn into e.Bounds, scaled to fit the value cell.
			Rectangle sourceRect = new Rectangle(0, 0, image.Size.Width, image.Size.Height);

			// image is null if the resource stream was not found, in which case image.Size throws
			// a NullReferenceException.
			e.Graphics.DrawImage(image, e.Bounds, 0, 0, sourceRect.Width, sourceRect.Height, GraphicsUnit.Pixel, imageAttribs);
		}
		#endregion // PaintValue

		#region ImageSetToImageGraphic
		private System.Drawing.Bitmap ImageSetToImageGraphic
		{
			get
			{
				if (imageSetToImageGraphic == null)
				{
					// The resource is looked up in the namespace of Appearance within this
					// assembly.
					System.IO.Stream s = typeof(AppearanceUITypeEditor).Module.Assembly.GetManifestResourceStream(typeof(Appearance), "ImageSetToImage.bmp");

					if (s != null)
						imageSetToImageGraphic = new System.Drawing.Bitmap(s);
				}

				return imageSetToImageGraphic;
			}
		}
		#endregion // ImageSetToImageGraphic

		#region ImageSetToIndexGraphic
		private System.Drawing.Bitmap ImageSetToIndexGraphic
		{
			get
			{
				if (imageSetToIndexGraphic == null)
				{
					System.IO.Stream s = typeof(AppearanceUITypeEditor).Module.Assembly.GetManifestResourceStream(typeof(Appearance), "ImageSetToIndex.bmp");

					if (s != null)
						imageSetToIndexGraphic = new System.Drawing.Bitmap(s);
				}

				return imageSetToIndexGraphic;
			}
		}
		#endregion // ImageSetToIndexGraphic

		#region AppearanceFromContext
		private AppearanceBase AppearanceFromContext(ITypeDescriptorContext context)
		{
			if (context != null)
				return context.Instance as AppearanceBase;

			return null;
		}
		#endregion // AppearanceFromContext

		#region OnEditorFormClosing
		private void OnEditorFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.selectedImage = this.appearanceImageEditorForm.SelectedImage;
		}
		#endregion // OnEditorFormClosing

		#region ShouldUseBaseEditor
		private bool ShouldUseBaseEditor(ITypeDescriptorContext context)
		{
			// Set the default to null.
			this.imageList = null;

			// Get the appearance from the context.
			AppearanceBase appearance = this.AppearanceFromContext(context);

			// If we don't have an appearance return true to use the base editor.
			if (appearance == null)
				return true;

			// Check to see if this is a regular appearance.
			Appearance collAppearance = appearance as Appearance;
			// A direct collection takes priority over the holder's collection when both carry an
			// image list.
			if (collAppearance != null)
			{
				// The Appearance belongs to the Appearances collection.
				if (collAppearance.Collection != null && 
					collAppearance.Collection.ImagelistProvider != null &&
					collAppearance.Collection.ImagelistProvider.ImageList != null)
				{
					this.imageList = collAppearance.Collection.ImagelistProvider.ImageList;
					return false;
				}
				// The Appearance doesn't belong to any appearance collection.
				else if (collAppearance.Holder != null &&
					collAppearance.Holder.Collection != null &&
					collAppearance.Holder.Collection.ImagelistProvider != null &&
					collAppearance.Holder.Collection.ImagelistProvider.ImageList != null)
				{
					this.imageList = collAppearance.Holder.Collection.ImagelistProvider.ImageList;
					return false;
				}
				else
					return true;
			}
			// Check to see if this is a link appearance.
			else
			{
				// For linked appearances the root appearance's collection decides, with the same
				// collection-then-holder order.
				LinkedAppearance linkedAppearance = appearance as LinkedAppearance;
				if (linkedAppearance != null)
				{
					// The Root Appearance belongs to the Appearances collection.
					if (linkedAppearance.RootAppearance != null && 
						linkedAppearance.RootAppearance.Collection != null && 
						linkedAppearance.RootAppearance.Collection.ImagelistProvider != null &&
						linkedAppearance.RootAppearance.Collection.ImagelistProvider.ImageList != null)
					{
						this.imageList = linkedAppearance.RootAppearance.Collection.ImagelistProvider.ImageList;
						return false;
					}
					// The Root Appearance doesn't belong to any appearance collection.
					else if (linkedAppearance.RootAppearance != null &&
						linkedAppearance.RootAppearance.Holder != null &&
						linkedAppearance.RootAppearance.Holder.Collection != null &&
						linkedAppearance.RootAppearance.Holder.Collection.ImagelistProvider != null &&
						linkedAppearance.RootAppearance.Holder.Collection.ImagelistProvider.ImageList != null)
					{
						this.imageList = linkedAppearance.RootAppearance.Holder.Collection.ImagelistProvider.ImageList;
						return false;
					}
					else
						return true;
				}
			}

			// Reached for AppearanceBase types that are neither Appearance nor LinkedAppearance.
			return true;
		}
		#endregion // ShouldUseBaseEditor
    }
	#endregion // AppearanceImageEditor
}
