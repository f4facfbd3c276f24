// Stand-in for the Infragistics.Win image-and-text element: lays out an image element and a text element as its provider says.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;

namespace Infragistics.Win
{
    public class ImageAndTextUIElement : UIElement
    {
        private IUIElementImageAndTextProvider provider;

        public ImageAndTextUIElement(UIElement parent) : base(parent) { }

        public IUIElementImageAndTextProvider Provider { get { return this.provider; } }

        public void InitProvider(IUIElementImageAndTextProvider provider)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            this.provider = provider;
            this.DirtyChildElements(false);
        }

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            IUIElementProvider elementProvider = this.provider as IUIElementProvider;
            if (elementProvider != null)
                elementProvider.InitElementAppearance(this, ref appearance, ref requestedProps);
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Splits the area inside the padding between the image and the text: by the text placement when the
        /// provider uses it, else both take the whole area; the image is scaled down to fit or to the scaled
        /// size, and placed by the resolved image alignment.
        /// </summary>
        protected override void PositionChildElements()
        {
            ArrayList old = new ArrayList(this.ChildElements);
            this.ChildElements.Clear();
            if (this.provider == null)
                return;

            Rectangle area = this.RectInsideBorders;
            Size padding = this.provider.GetPadding(this);
            area.Inflate(-padding.Width, -padding.Height);

            Image image = this.provider.GetImage(this);
            string text = this.provider.GetText(this);
            Size imagePadding = this.provider.GetImagePadding(this);
            Size imageSize = image != null ? this.ImageSize(image, area) : Size.Empty;

            Rectangle textArea = area;
            Rectangle imageArea = area;
            if (image != null && !string.IsNullOrEmpty(text) && this.provider.UseTextPlacement(this))
            {
                int w = imageSize.Width + 2 * imagePadding.Width;
                int h = imageSize.Height + 2 * imagePadding.Height;
                switch (this.provider.GetTextPlacement(this))
                {
                    case TextPlacement.LeftOfImage:
                        imageArea = new Rectangle(area.Right - w, area.Y, w, area.Height);
                        textArea = new Rectangle(area.X, area.Y, area.Width - w, area.Height);
                        break;
                    case TextPlacement.AboveImage:
                        imageArea = new Rectangle(area.X, area.Bottom - h, area.Width, h);
                        textArea = new Rectangle(area.X, area.Y, area.Width, area.Height - h);
                        break;
                    case TextPlacement.BelowImage:
                        imageArea = new Rectangle(area.X, area.Y, area.Width, h);
                        textArea = new Rectangle(area.X, area.Y + h, area.Width, area.Height - h);
                        break;
                    default:
                        imageArea = new Rectangle(area.X, area.Y, w, area.Height);
                        textArea = new Rectangle(area.X + w, area.Y, area.Width - w, area.Height);
                        break;
                }
            }

            if (image != null)
            {
                imageArea.Inflate(-imagePadding.Width, -imagePadding.Height);
                AppearanceData appearance = new AppearanceData();
                AppearancePropFlags flags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;
                this.ResolveAppearance(ref appearance, ref flags);
                Rectangle imageRect = new Rectangle(imageArea.Location, imageSize);
                DrawUtility.AdjustHAlign(appearance.ImageHAlign == HAlign.Default ? HAlign.Center : appearance.ImageHAlign, ref imageRect, imageArea);
                DrawUtility.AdjustVAlign(appearance.ImageVAlign == VAlign.Default ? VAlign.Middle : appearance.ImageVAlign, ref imageRect, imageArea);
                this.provider.AdjustImageDisplayRect(this, ref imageRect);

                ImageUIElement imageElement = (ImageUIElement)ExtractExistingElement(old, typeof(ImageUIElement), true) ?? new ImageUIElement(this, image);
                imageElement.Image = image;
                imageElement.Scaled = imageSize != image.Size;
                imageElement.Shadowed = this.provider.ShadowImage(this);
                imageElement.ReserveShadowSpace = this.provider.ReserveShadowSpace(this);
                imageElement.Rect = imageRect;
                this.ChildElements.Add(imageElement);
            }

            if (!string.IsNullOrEmpty(text))
            {
                Size textPadding = this.provider.GetTextPadding(this);
                textArea.Inflate(-textPadding.Width, -textPadding.Height);
                this.provider.AdjustTextDisplayRect(this, ref textArea);
                ImageAndTextDependentTextUIElement textElement = (ImageAndTextDependentTextUIElement)ExtractExistingElement(old, typeof(ImageAndTextDependentTextUIElement), true)
                    ?? new ImageAndTextDependentTextUIElement(this);
                textElement.Rect = textArea;
                this.ChildElements.Add(textElement);
            }
        }

        private Size ImageSize(Image image, Rectangle area)
        {
            Size size = image.Size;
            switch (this.provider.ScaleImage(this))
            {
                case ScaleImage.Always:
                    Size scaled = this.provider.GetScaledImageSize(this);
                    return scaled.IsEmpty ? size : scaled;
                case ScaleImage.OnlyWhenNeeded:
                    if (size.Width > area.Width || size.Height > area.Height)
                    {
                        double ratio = Math.Min(area.Width / (double)Math.Max(1, size.Width), area.Height / (double)Math.Max(1, size.Height));
                        return new Size(Math.Max(0, (int)(size.Width * ratio)), Math.Max(0, (int)(size.Height * ratio)));
                    }
                    return size;
                default:
                    return size;
            }
        }

        /// <summary>The text element of an image-and-text element: its text and layout come from the element's provider.</summary>
        public class ImageAndTextDependentTextUIElement : DependentTextUIElement
        {
            internal ImageAndTextDependentTextUIElement(ImageAndTextUIElement owner) : base(owner, new TextProvider(owner)) { }

            /// <summary>Text rotated by the provider draws vertically.</summary>
            private class TextProvider : TextProviderBase
            {
                private readonly ImageAndTextUIElement owner;

                public TextProvider(ImageAndTextUIElement owner) : base(owner) { this.owner = owner; }

                private IUIElementImageAndTextProvider Source { get { return this.owner.provider; } }

                public override string GetText(DependentTextUIElement element) { return this.Source.GetText(this.owner); }

                public override bool IsMultiLine(DependentTextUIElement element) { return this.Source.IsMultiLine(this.owner); }

                public override bool WrapText(DependentTextUIElement element) { return this.Source.WrapText(this.owner); }

                public override bool IsVertical(DependentTextUIElement element)
                {
                    return this.Source.IsVertical(this.owner) || this.Source.RotateText(this.owner);
                }

                public override HotkeyPrefix HotkeyPrefix(DependentTextUIElement element) { return this.Source.HotkeyPrefix(this.owner); }

            }
        }
    }
}
