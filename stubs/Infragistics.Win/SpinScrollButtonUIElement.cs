// Stand-in for the Infragistics.Win spin scroll button: one button of a spin button element; a click spins its owner.
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class SpinScrollButtonUIElement : ScrollButtonUIElement
    {
        private readonly ScrollButton direction;
        private readonly SpinButtonTypes spinButtonType;

        public SpinScrollButtonUIElement(SpinButtonUIElement parent, ScrollButton direction, SpinButtonTypes spinButtonType, int autoRepeatDelay, int initialDelay)
            : base(parent, direction, autoRepeatDelay, initialDelay)
        {
            this.direction = direction;
            this.spinButtonType = spinButtonType;
        }

        public ScrollButton Direction { get { return this.direction; } }

        public SpinButtonTypes SpinButtonType { get { return this.spinButtonType; } }

        private SpinButtonUIElement SpinElement { get { return this.Parent as SpinButtonUIElement; } }

        public override UIElementButtonStyle ButtonStyle
        {
            get { return this.SpinElement != null ? this.SpinElement.ButtonStyle : base.ButtonStyle; }
        }

        protected internal override void OnClick()
        {
            base.OnClick();
            if (this.SpinElement != null)
                this.SpinElement.OnSpin(this);
        }

        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            return this.SpinElement != null && this.SpinElement.DrawThemedSpinButton(ref drawParams);
        }

        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            if (this.SpinElement == null || !this.SpinElement.DrawSpinButtonForeground(ref drawParams))
                base.DrawForeground(ref drawParams);
        }
    }
}
