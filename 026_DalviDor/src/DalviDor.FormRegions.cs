using System.Collections.Generic;

namespace DalviDor
{
    /// <summary>
    /// This class expresses the globals that are form regions, which Outlook allows.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class ThisFormRegionCollection : Microsoft.Office.Tools.Outlook.FormRegionCollectionBase
    {
        /// <summary>
        ///   Creates a new instance of the FormRegionCollection class.
        /// </summary>
        public ThisFormRegionCollection(global::System.Collections.Generic.IList<Microsoft.Office.Tools.Outlook.IFormRegion> list)
                : base(list)
        {
        }

        /// <summary>
        ///   Gets the collection of form regions that are currently displayed in the specified Explorer window.
        /// </summary>
        internal WindowFormRegionCollection this[Microsoft.Office.Interop.Outlook.Explorer explorer]
        {
            get
            {
                // GetFormRegions builds a collection of the type passed in, which is why this cast
                // holds. Change the type argument and the cast together.
                return (WindowFormRegionCollection)Globals.ThisAddIn.GetFormRegions(explorer, typeof(WindowFormRegionCollection));
            }
        }

        /// <summary>
        ///   Gets the collection of form regions that are currently displayed in the specified Inspector window.
        /// </summary>
        internal WindowFormRegionCollection this[Microsoft.Office.Interop.Outlook.Inspector inspector]
        {
            get
            {
                // Works like the Explorer indexer, but scoped to a single Inspector window.
                return (WindowFormRegionCollection)Globals.ThisAddIn.GetFormRegions(inspector, typeof(WindowFormRegionCollection));
            }
        }
    }

    /// <summary>
    /// Holds the form regions of one window and is returned by both indexers of
    /// ThisFormRegionCollection.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class WindowFormRegionCollection : Microsoft.Office.Tools.Outlook.FormRegionCollectionBase
    {
        /// <summary>
        /// Public and taking the region list, so an instance can be created from the type handed to
        /// GetFormRegions.
        /// </summary>
        public WindowFormRegionCollection(global::System.Collections.Generic.IList<Microsoft.Office.Tools.Outlook.IFormRegion> list)
                : base(list)
        {
        }
    }
}
