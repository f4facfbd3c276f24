namespace Act.Office.Outlook.Addin
{
    using System;
    using Microsoft.Office.Tools.Outlook;

    // The add-in's generated access to itself, its factory, its ribbons and its form regions.
    [System.Diagnostics.DebuggerNonUserCode]
    internal sealed partial class Globals
    {
        private static ThisAddIn _ThisAddIn;
        private static Factory _factory;
        private static ThisRibbonCollection _ThisRibbonCollection;
        private static ThisFormRegionCollection _ThisFormRegionCollection;

        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn
        {
            get { return _ThisAddIn; }
            set
            {
                if (_ThisAddIn != null) throw new NotSupportedException();
                _ThisAddIn = value;
            }
        }

        internal static Factory Factory
        {
            get { return _factory; }
            set
            {
                if (_factory != null) throw new NotSupportedException();
                _factory = value;
            }
        }

        internal static ThisRibbonCollection Ribbons => _ThisRibbonCollection ?? (_ThisRibbonCollection = new ThisRibbonCollection(_factory.GetRibbonFactory()));

        internal static ThisFormRegionCollection FormRegions => _ThisFormRegionCollection ?? (_ThisFormRegionCollection = new ThisFormRegionCollection(ThisAddIn.GetFormRegions()));
    }
}
