/*
 * Exposes the add-in's ribbons and lets callers narrow them to one Outlook Inspector or Explorer
 * window. Each indexer hands its window to the base class's GetRibbonContextCollection and gets
 * back a ThisRibbonCollection for that window.
 */
namespace Act.Office.Outlook.Addin {
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
    internal sealed class ThisRibbonCollection : global::Microsoft.Office.Tools.Ribbon.RibbonCollectionBase {
        
        /// <summary>
        /// The constructor is internal, so only this assembly can build the collection from a
        /// ribbon factory.
        /// </summary>
        internal ThisRibbonCollection(global::Microsoft.Office.Tools.Ribbon.RibbonFactory factory) : 
                base(factory) {
        }
        
        internal Act.Office.Outlook.Addin.ThisRibbonCollection this[global::Microsoft.Office.Interop.Outlook.Inspector inspector] {
            get {
                // The type argument makes the base return ThisRibbonCollection directly, so no
                // cast is needed here.
                return this.GetRibbonContextCollection<Act.Office.Outlook.Addin.ThisRibbonCollection>(inspector);
            }
        }
        
        internal Act.Office.Outlook.Addin.ThisRibbonCollection this[global::Microsoft.Office.Interop.Outlook.Explorer explorer] {
            get {
                return this.GetRibbonContextCollection<Act.Office.Outlook.Addin.ThisRibbonCollection>(explorer);
            }
        }
    }
}
