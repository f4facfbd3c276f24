// Stand-in for the Infragistics.Win image-and-text button: a button whose face is an image-and-text element.
using System.Drawing;
using System.Drawing.Text;

namespace Infragistics.Win
{
    public class ImageAndTextButtonUIElement : ButtonUIElementBase
    {
        private readonly ImageAndTextUIElementEx content;
        private bool useDefaultAppearance = true;

        public ImageAndTextButtonUIElement(UIElement parent, UIElementButtonType buttonType) : base(parent)
        {
            this.ButtonType = buttonType;
            this.content = new ImageAndTextUIElementEx(this);
            this.content.TextHAlign = HAlign.Center;
            this.content.TextVAlign = VAlign.Middle;
            this.content.ImageHAlign = HAlign.Center;
            this.content.ImageVAlign = VAlign.Middle;
        }

        /// <summary>False leaves out the default button colours, so only the resolved appearance is used.</summary>
        public bool UseDefaultAppearance
        {
            get { return this.useDefaultAppearance; }
            set { this.useDefaultAppearance = value; }
        }

        public string Text { get { return this.content.Text; } set { this.content.Text = value; } }

        public Image Image { get { return this.content.Image; } set { this.content.Image = value; } }

        public bool Vertical { get { return this.content.Vertical; } set { this.content.Vertical = value; } }

        public bool WrapText { get { return this.content.WrapText; } set { this.content.WrapText = value; } }

        public HotkeyPrefix HotkeyPrefix { get { return this.content.HotkeyPrefix; } set { this.content.HotkeyPrefix = value; } }

        public bool UseTextPlacement { get { return this.content.UseTextPlacement; } set { this.content.UseTextPlacement = value; } }

        public TextPlacement TextPlacement { get { return this.content.TextPlacement; } set { this.content.TextPlacement = value; } }

        protected override void InitializeDefaultAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
            if (this.useDefaultAppearance)
                base.InitializeDefaultAppearance(ref appearanceData, ref requestedProps);
        }

        /// <summary>The face fills the button inside its borders; a pressed button moves it by the button offset.</summary>
        protected override void PositionChildElements()
        {
            this.ChildElements.Clear();
            Rectangle rect = this.RectInsideButtonBorders;
            Size offset = DrawCache.GetButtonTextOffset(this.ButtonState, this.ButtonStyle, this.ButtonType);
            rect.Offset(offset.Width, offset.Height);
            this.content.Rect = rect;
            this.content.DirtyChildElements(false);
            this.ChildElements.Add(this.content);
        }

        protected override void OnButtonStateChange()
        {
            base.OnButtonStateChange();
            this.DirtyChildElements(false);
        }
    }
}
