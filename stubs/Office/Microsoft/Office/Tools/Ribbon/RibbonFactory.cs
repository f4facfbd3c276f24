// Stand-in for VSTO's ribbon factory (Microsoft.Office.Tools.Ribbon.RibbonFactory): creates ribbon controls and keeps the add-in's ribbons.
using System.Collections.Generic;

namespace Microsoft.Office.Tools.Ribbon
{
    public sealed class RibbonFactory
    {
        internal RibbonFactory(object application)
        {
            Application = application;
        }

        internal object Application { get; }

        internal List<RibbonBase> Ribbons { get; } = new List<RibbonBase>();

        public RibbonTab CreateRibbonTab() => new RibbonTab();

        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();

        public RibbonButton CreateRibbonButton() => new RibbonButton();

        public RibbonLabel CreateRibbonLabel() => new RibbonLabel();

        public RibbonCheckBox CreateRibbonCheckBox() => new RibbonCheckBox();

        public RibbonDropDown CreateRibbonDropDown() => new RibbonDropDown();

        public RibbonComboBox CreateRibbonComboBox() => new RibbonComboBox();

        public RibbonDropDownItem CreateRibbonDropDownItem() => new RibbonDropDownItem();

        public RibbonManager CreateRibbonManager(IRibbonExtension[] ribbons) => new RibbonManager(this, ribbons);
    }
}
