// Stand-in for the Infragistics.Win check box with image: a check box element that also shows an image, placed by ImageAlign beside its text.
using System.Drawing;

namespace Infragistics.Win
{
    public class CheckBoxWithImageUIElement : CheckBoxUIElement
    {
        private ImageUIElement imageElement;
        private ContentAlignment imageAlign = ContentAlignment.MiddleLeft;

        public CheckBoxWithImageUIElement(UIElement parent) : base(parent) { }

        public ImageUIElement ImageElement
        {
            get
            {
                if (this.imageElement == null)
                    this.imageElement = new ImageUIElement(this, null);
                return this.imageElement;
            }
        }

        public Image Image
        {
            get { return this.ImageElement.Image; }
            set
            {
                this.ImageElement.Image = value;
                this.ImageElement.Rect = value == null ? Rectangle.Empty : new Rectangle(Point.Empty, value.Size);
                this.DirtyChildElements(!this.IsDrawing);
            }
        }

        public ContentAlignment ImageAlign
        {
            get { return this.imageAlign; }
            set
            {
                if (this.imageAlign == value)
                    return;
                this.imageAlign = value;
                this.DirtyChildElements(!this.IsDrawing);
            }
        }

        /// <summary>The image takes its width (or height, for top and bottom alignments) out of the text's rectangle.</summary>
        protected override void PositionChildElements()
        {
            base.PositionChildElements();
            Image image = this.ImageElement.Image;
            if (image == null || this.textElement == null)
                return;
            Rectangle text = this.textElement.Rect;
            Rectangle rect = new Rectangle(text.Location, image.Size);
            int align = (int)this.imageAlign;
            if ((align & 0x222) != 0)
                rect.X += (text.Width - rect.Width) / 2;
            else if ((align & 0x444) != 0)
                rect.X = text.Right - rect.Width;
            if ((align & 0x70) != 0)
                rect.Y += (text.Height - rect.Height) / 2;
            else if ((align & 0x700) != 0)
                rect.Y = text.Bottom - rect.Height;

            if ((align & 0x222) != 0)
            {
                text.Height -= rect.Height;
                if ((align & 0x7) != 0)
                    text.Y += rect.Height;
            }
            else
            {
                text.Width -= rect.Width;
                if ((align & 0x111) != 0)
                    text.X += rect.Width;
            }
            rect.Intersect(this.RectInsideBorders);
            this.ImageElement.Rect = rect;
            this.textElement.Rect = text;
            this.ChildElements.Insert(0, this.ImageElement);
        }

        protected override void OnDispose()
        {
            if (this.imageElement != null)
                this.imageElement.Dispose();
            base.OnDispose();
        }
    }
}
