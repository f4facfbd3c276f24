using System;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using ACTMailMerger.Interfaces;

namespace APFWOffice2007Addin
{
    public partial class Connect
    {
        /// <summary>Implements the OnConnection method of the IDTExtensibility2 interface: keeps the host
        /// application, as Word, Excel or PowerPoint, and the add-in instance.</summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            applicationObject = application;
            addInInstance = addInInst;
            wordAppObject = application as Microsoft.Office.Interop.Word._Application;
            excelAppObject = application as Microsoft.Office.Interop.Excel._Application;
            powerpointAppObject = application as Microsoft.Office.Interop.PowerPoint._Application;
        }

        /// <summary>
        /// The id of the mail-merge application that opened the active document, from the document's
        /// APFWProcessId property; empty for any other document.
        /// </summary>
        private string GetRemoteObjectId()
        {
            if (wordAppObject == null)
                return string.Empty;

            return RetrieveId(wordAppObject.ActiveDocument.CustomDocumentProperties);
        }

        /// <summary>
        /// The document id the mail-merge application gave the document, from its ACT:DocumentId variable.
        /// </summary>
        private string GetDocumentId(Microsoft.Office.Interop.Word._Document doc)
        {
            foreach (Variable variable in doc.Variables)
            {
                if (variable.Name == DOCVARIABLE_ACTDocumentID)
                    return variable.Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Callback for the Attachment -> Save button: sends the document back to the mail-merge application
        /// through the handler for the host application.
        /// </summary>
        public void ACTAttachmentSave(IRibbonControl control)
        {
            bool cancelDefault = false;
            IAPFWOfficeAddin proxy = GetACTRemotingObject();
            if (proxy == null)
                return;

            if (wordAppObject != null)
                WordAttachmentSave(control, ref cancelDefault, proxy);
            else if (excelAppObject != null)
                ExcelAttachmentSave(control, ref cancelDefault, proxy);
            else if (powerpointAppObject != null)
                PowerPointAttachmentSave(control, ref cancelDefault, proxy);
        }
    }
}
