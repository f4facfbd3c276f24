// Stand-in for the Infragistics.Win check box element: a check indicator and a text; a click moves to the next check state.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class CheckBoxUIElement : ButtonWithTextUIElementBase, IButtonDrawStateSource
    {
        private readonly CheckIndicatorUIElement checkIndicator;
        private ContentAlignment checkAlign = ContentAlignment.MiddleLeft;
        private bool readOnly;
        private bool drawsBackColor = true;

        public CheckBoxUIElement(UIElement parent) : base(parent)
        {
            this.checkIndicator = new CheckIndicatorUIElement(this, this);
        }

        /// <summary>A read-only check box does not change on a click.</summary>
        public bool ReadOnly
        {
            get { return this.readOnly; }
            set { this.readOnly = value; }
        }

        public bool DrawsBackColor
        {
            get { return this.drawsBackColor; }
            set { this.drawsBackColor = value; }
        }

        public ContentAlignment CheckAlign
        {
            get { return this.checkAlign; }
            set
            {
                if (this.checkAlign == value)
                    return;
                this.checkAlign = value;
                this.DirtyChildElements(!this.IsDrawing);
            }
        }

        public virtual Size CheckSize { get { return new Size(13, 13); } }

        /// <summary>The indicator's rectangle, placed in the element by CheckAlign.</summary>
        public virtual Rectangle CheckRect
        {
            get
            {
                Rectangle rect = this.RectInsideBorders;
                Rectangle check = new Rectangle(rect.Location, this.CheckSize);
                int align = (int)this.checkAlign;
                if ((align & 0x222) != 0)
                    check.X += (rect.Width - check.Width) / 2;
                else if ((align & 0x444) != 0)
                    check.X = rect.Right - check.Width;
                if ((align & 0x70) != 0)
                    check.Y += (rect.Height - check.Height) / 2;
                else if ((align & 0x700) != 0)
                    check.Y = rect.Bottom - check.Height;
                return check;
            }
        }

        /// <summary>The text's rectangle: the element less the column or row of the indicator.</summary>
        public override Rectangle TextRect
        {
            get
            {
                Rectangle rect = this.RectInsideBorders;
                Rectangle check = this.CheckRect;
                int align = (int)this.checkAlign;
                if ((align & 0x222) != 0)
                {
                    if ((align & 0x700) != 0)
                        rect.Height -= check.Height;
                    else
                    {
                        rect.Height = rect.Bottom - check.Bottom;
                        rect.Y = check.Bottom;
                    }
                }
                else if ((align & 0x444) != 0)
                    rect.Width -= check.Width + 2;
                else
                {
                    rect.X += check.Width + 2;
                    rect.Width -= check.Width + 2;
                }
                return rect;
            }
        }

        public override UIElementButtonStyle ButtonStyle { get { return UIElementButtonStyle.Borderless; } }

        protected override bool CanClickButton { get { return !this.readOnly && base.CanClickButton; } }

        CheckState IButtonDrawStateSource.CheckState { get { return this.CheckState; } }

        UIElementButtonState IButtonDrawStateSource.ElementButtonState { get { return this.ButtonState; } }

        System.Windows.Forms.ButtonState IButtonDrawStateSource.ButtonDrawState
        {
            get
            {
                System.Windows.Forms.ButtonState state = System.Windows.Forms.ButtonState.Normal;
                if ((this.ButtonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
                    state |= System.Windows.Forms.ButtonState.Pushed;
                if (this.CheckState != CheckState.Unchecked)
                    state |= System.Windows.Forms.ButtonState.Checked;
                if (!this.Enabled)
                    state |= System.Windows.Forms.ButtonState.Inactive;
                return state;
            }
        }

        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            if (this.drawsBackColor)
                base.DrawBackColor(ref drawParams);
        }

        protected override void PositionChildElements()
        {
            this.ChildElements.Clear();
            this.checkIndicator.Rect = this.CheckRect;
            this.ChildElements.Add(this.checkIndicator);
            if (this.textElement == null)
                return;
            this.textElement.Rect = this.TextRect;
            this.ChildElements.Add(this.textElement);
        }

        /// <summary>Unchecked goes to checked; checked to indeterminate when three-state, else to unchecked.</summary>
        protected internal override void OnClick()
        {
            if (!this.leftButtonDown || !this.CanClickButton)
                return;
            CheckState next;
            switch (this.CheckState)
            {
                case CheckState.Unchecked: next = CheckState.Checked; break;
                case CheckState.Checked: next = this.ThreeState ? CheckState.Indeterminate : CheckState.Unchecked; break;
                default: next = CheckState.Unchecked; break;
            }
            this.CheckState = next;
        }

        /// <summary>The rectangle of the text, where the focus is drawn.</summary>
        public Rectangle TextArea { get { return this.TextRect; } }

        protected override void InvalidateBtnStateArea()
        {
            this.checkIndicator.Invalidate();
        }
    }
}
