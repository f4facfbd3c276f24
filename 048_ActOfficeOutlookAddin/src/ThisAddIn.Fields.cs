using System.Collections.Generic;
using Act.Framework;

namespace Act.Office.Outlook.Addin
{
    // The fields of ThisAddIn that its two halves use: the host objects the designer half sets, and the shared add-in
    // core with the state of the history being recorded.
    public sealed partial class ThisAddIn
    {
        internal Microsoft.Office.Interop.Outlook.Application Application;
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;
        private object missing;

        private DalviDor.Connect _myConnect;
        private ActFramework af;
        private List<KeyValuePair<string, string>> matchedEmailsToContacts;
        private List<object> unmatchedEmails;
        private int theLost;
        private int theFound;

        // Outlook asks the add-in for its ribbon after start-up: the core's ribbon tab is the add-in's.
        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject() => _myConnect;
    }
}
