/*
 * Gives typed access to the add-in's Outlook form regions, either as a whole or narrowed to one
 * Explorer or Inspector window. Each window indexer asks Globals.ThisAddIn.GetFormRegions for the
 * regions of that window. It passes the WindowFormRegionCollection type for the call to build,
 * then casts the returned object back to that type.
 */
namespace Act.Office.Outlook.Addin {
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Microsoft.Office.Tools;
    using Microsoft.Office.Tools.Outlook;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using Outlook = Microsoft.Office.Interop.Outlook;
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class ThisFormRegionCollection : global::Microsoft.Office.Tools.Outlook.FormRegionCollectionBase {
        
        /// <summary>
        /// Hands the region list to the base collection; the window indexers below never read this
        /// list and query the add-in per window instead.
        /// </summary>
        public ThisFormRegionCollection(global::System.Collections.Generic.IList<global::Microsoft.Office.Tools.Outlook.IFormRegion> list) : 
                base(list) {
        }
        
        internal Act.Office.Outlook.Addin.WindowFormRegionCollection this[global::Microsoft.Office.Interop.Outlook.Explorer explorer] {
            get {
                // A null result passes through this cast, but any object of another type throws
                // InvalidCastException.
                return ((Act.Office.Outlook.Addin.WindowFormRegionCollection)(Globals.ThisAddIn.GetFormRegions(explorer, typeof(Act.Office.Outlook.Addin.WindowFormRegionCollection))));
            }
        }
        
        internal Act.Office.Outlook.Addin.WindowFormRegionCollection this[global::Microsoft.Office.Interop.Outlook.Inspector inspector] {
            get {
                return ((Act.Office.Outlook.Addin.WindowFormRegionCollection)(Globals.ThisAddIn.GetFormRegions(inspector, typeof(Act.Office.Outlook.Addin.WindowFormRegionCollection))));
            }
        }
    }
    
    /// <summary>
    /// Result type of the per-window lookups: a list-backed collection with nothing beyond its
    /// base.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class WindowFormRegionCollection : global::Microsoft.Office.Tools.Outlook.FormRegionCollectionBase {
        
        public WindowFormRegionCollection(global::System.Collections.Generic.IList<global::Microsoft.Office.Tools.Outlook.IFormRegion> list) : 
                base(list) {
        }
    }
}
