// Stand-in for the Infragistics.Win.UltraWinTabs tab item element: one tab of a tab row; draws the tab's text and image in its state's appearance, and a press selects it.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
    public class TabItemUIElement : UIElement
    {
        public TabItemUIElement(UIElement parent, ITabItem tab) : base(parent)
        {
            this.PrimaryContext = tab;
        }

        public ITabItem Tab { get { return this.PrimaryContext as ITabItem; } }

        private TabManager TabManager { get { return this.GetContext(typeof(TabManager), true) as TabManager; } }

        public override bool Enabled
        {
            get { return base.Enabled && (this.Tab == null || this.Tab.Enabled); }
            set { base.Enabled = value; }
        }

        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                TabManager manager = this.TabManager;
                if (manager == null)
                    return UIElementBorderStyle.Raised;
                switch (manager.StyleResolved)
                {
                    case TabStyle.Flat:
                    case TabStyle.PropertyPageFlat:
                    case TabStyle.Excel:
                    case TabStyle.VisualStudio:
                        return UIElementBorderStyle.Solid;
                    default:
                        return UIElementBorderStyle.Raised;
                }
            }
        }

        /// <summary>No border on the side that meets the client area.</summary>
        public override Border3DSide BorderSides
        {
            get
            {
                TabManager manager = this.TabManager;
                TabOrientation orientation = manager != null ? manager.TabOrientationResolved : TabOrientation.TopLeft;
                switch (orientation)
                {
                    case TabOrientation.BottomLeft:
                    case TabOrientation.BottomRight: return Border3DSide.Left | Border3DSide.Right | Border3DSide.Bottom;
                    case TabOrientation.LeftTop:
                    case TabOrientation.LeftBottom: return Border3DSide.Left | Border3DSide.Top | Border3DSide.Bottom;
                    case TabOrientation.RightTop:
                    case TabOrientation.RightBottom: return Border3DSide.Right | Border3DSide.Top | Border3DSide.Bottom;
                    default: return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right;
                }
            }
        }

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            TabManager manager = this.TabManager;
            if (this.Tab != null && manager != null)
                this.Tab.ResolveAppearance(manager.GetTabItemState(this.Tab), ref appearance, ref requestedProps);
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            ITabItem tab = this.Tab;
            if (tab == null)
                return;
            Rectangle rect = this.RectInsideBorders;
            rect.Inflate(-2, -1);
            drawParams.DrawString(rect, tab.Text, false, false);
        }

        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            TabManager manager = this.TabManager;
            if (e.Button == MouseButtons.Left && manager != null && this.Tab != null && this.Tab.Enabled)
            {
                manager.SelectedTabItem = this.Tab;
                return true;
            }
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
    }
}
