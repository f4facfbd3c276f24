namespace DRADEVAN.Office.Outlook.Addin
{
    using System;
    using Microsoft.Office.Tools.Outlook;

    // The generated half of the add-in: the host starts it through these calls.
    public sealed partial class ThisAddIn : OutlookAddInBase
    {
        internal global::Microsoft.Office.Interop.Outlook.Application Application;

        public ThisAddIn(Factory factory, IServiceProvider serviceProvider) : base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
            Globals.Factory = factory;
        }

        protected override void Initialize()
        {
            base.Initialize();
            Application = GetHostItem<global::Microsoft.Office.Interop.Outlook.Application>(typeof(global::Microsoft.Office.Interop.Outlook.Application), "Application");
            Globals.ThisAddIn = this;
        }

        protected override void FinishInitialization()
        {
            InternalStartup();
            OnStartup();
        }
    }

    internal sealed partial class Globals
    {
        private static ThisAddIn _ThisAddIn;

        private static ThisRibbonCollection _ThisRibbonCollection;
    }
}
