namespace DalviDor
{
    /// <summary>
    /// The compose ribbon's designer half: its constructor and controls (InitializeComponent is in ActMailComposeRibbon.cs).
    /// </summary>
    public partial class ActMailComposeRibbon
    {
        private System.ComponentModel.IContainer components = null;

        public ActMailComposeRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupAddressBook;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAddressBook;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupHistoryLogging;
        internal Microsoft.Office.Tools.Ribbon.RibbonComboBox cboActHistory;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox chkPrivate;
    }
}
