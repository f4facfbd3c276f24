// Stand-in for the Infragistics.Win.UltraWinTabs tab line: the edge between the tab row and the client area.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
    public class TabLineUIElement : UIElement
    {
        private readonly TabManager tabManager;

        public TabLineUIElement(UIElement parent, TabManager tabManager) : base(parent)
        {
            this.tabManager = tabManager;
        }

        public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Raised; } }

        /// <summary>Only the side that faces away from the tabs is drawn.</summary>
        public override Border3DSide BorderSides
        {
            get
            {
                switch (this.tabManager.TabOrientationResolved)
                {
                    case TabOrientation.BottomLeft:
                    case TabOrientation.BottomRight: return Border3DSide.Bottom;
                    case TabOrientation.LeftTop:
                    case TabOrientation.LeftBottom: return Border3DSide.Left;
                    case TabOrientation.RightTop:
                    case TabOrientation.RightBottom: return Border3DSide.Right;
                    default: return Border3DSide.Top;
                }
            }
        }

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.tabManager.TabProvider.ResolveClientAreaAppearance(ref appearance, ref requestedProps);
            base.InitAppearance(ref appearance, ref requestedProps);
        }
    }
}
