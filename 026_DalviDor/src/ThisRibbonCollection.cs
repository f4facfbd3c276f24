namespace DalviDor
{
    /// <summary>
    /// The add-in's ribbons by type; the indexers narrow it to the ribbons of one Outlook window.
    /// </summary>
    internal sealed partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory)
            : base(factory)
        {
        }

        internal ThisRibbonCollection this[Microsoft.Office.Interop.Outlook.Explorer explorer] => GetRibbonContextCollection<ThisRibbonCollection>(explorer);

        internal ThisRibbonCollection this[Microsoft.Office.Interop.Outlook.Inspector inspector] => GetRibbonContextCollection<ThisRibbonCollection>(inspector);
    }
}
