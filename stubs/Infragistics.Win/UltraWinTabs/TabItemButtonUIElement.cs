// Stand-in for the Infragistics.Win.UltraWinTabs tab button: a tab drawn as a state button; a click selects its tab.
namespace Infragistics.Win.UltraWinTabs
{
    public class TabItemButtonUIElement : ButtonUIElement
    {
        public TabItemButtonUIElement(UIElement parent, ITabItem tab) : base(parent)
        {
            this.PrimaryContext = tab;
            this.ButtonType = UIElementButtonType.Toggle;
            this.Text = tab.Text;
        }

        public ITabItem Tab { get { return this.PrimaryContext as ITabItem; } }

        private TabManager TabManager { get { return this.GetContext(typeof(TabManager), true) as TabManager; } }

        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                TabManager manager = this.TabManager;
                UIElementButtonStyle style = manager != null ? manager.TabProvider.TabButtonStyle : UIElementButtonStyle.Default;
                return style == UIElementButtonStyle.Default ? UIElementButtonStyle.Button : style;
            }
        }

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            TabManager manager = this.TabManager;
            if (this.Tab != null && manager != null)
                this.Tab.ResolveAppearance(manager.GetTabItemState(this.Tab), ref appearance, ref requestedProps);
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        protected internal override void OnClick()
        {
            TabManager manager = this.TabManager;
            if (manager != null && this.Tab != null && this.Tab.Enabled)
                manager.SelectedTabItem = this.Tab;
            base.OnClick();
        }
    }
}
