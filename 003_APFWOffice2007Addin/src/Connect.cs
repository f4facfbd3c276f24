using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using System.Windows.Forms;
using ACTMailMerger.Interfaces;
using APFWOfficeAddin;


namespace APFWOffice2007Addin
{
    /// <summary> The object for implementing an Add-in.</summary>
    [ComVisible(true)]
    [Guid("FE0C4FDF-25C6-4346-B527-2F764DFC29CE")]
    [ProgId("APFWOffice2007Addin.Connect")]
    public partial class Connect : IDTExtensibility2, IRibbonExtensibility
    {
        #region Declarations

        /// <summary>
        /// Name of the document variable that carries the document id.
        /// </summary>
        private const string DOCVARIABLE_ACTDocumentID = "ACT:DocumentId";
        private const string PROG_ID = "APFWOffice2007Addin.Connect";
        private const string PRINT_PAGES_SEP = "-";

        private object applicationObject;
        private object addInInstance;
        private Microsoft.Office.Interop.Word._Application wordAppObject;
        private Microsoft.Office.Interop.Excel._Application excelAppObject;
        private Microsoft.Office.Interop.PowerPoint._Application powerpointAppObject;

        //DO NOT DELETE
        private object myAddInInstance;

        // Ribbon UI for later
        private IRibbonUI ribbon;
        /// <summary>
        /// Same property name that RetrieveId compares against.
        /// </summary>
        private object idname = "APFWProcessId";
        /// <summary>
        /// Passed by reference for every optional COM argument left unspecified, so Word applies
        /// its own default.
        /// </summary>
        private object oMissing = System.Reflection.Missing.Value;
        private  WordBasic wordBasic;
        /// <summary>
        /// Static, so every Connect instance in the process shares the port resolved on the first
        /// call to MailMergeAppURI.
        /// </summary>
        private static Act.Shared.Utilities.TcpPortNumber tcpPortNumber;

        #endregion

        #region Public instance methods

        /// <summary>Implements the OnDisconnection method of the IDTExtensibility2
        /// interface.</summary>
        /// <param name="disconnectMode">Description for disconnectMode.</param>
        /// <param name="custom">Description for custom.</param>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            // Failures are logged and swallowed so that releasing references can never abort the
            // host's shutdown.
            try
            {
                //DO NOT DELETE
                ReleaseComObject(myAddInInstance);
                ReleaseComObject(addInInstance);
                ReleaseComObject(wordAppObject);
                ReleaseComObject(applicationObject);
            }
            catch (Exception e)
            {
                Debug.WriteLine(String.Format("OnDisconnection(): [ACT! Premium For Web MailMerger] Caught exception releasing objects: {0}", e.Message));
            }
        }

        /// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2
        /// interface.</summary>
        /// <param name="custom">Description for custom.</param>
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>Implements the OnStartupComplete method of the IDTExtensibility2
        /// interface.</summary>
        /// <param name="custom">Description for custom.</param>
        public void OnStartupComplete(ref Array custom)
        {
        }

        /// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2
        /// interface.</summary>
        /// <param name="custom">Description for custom.</param>
        public void OnBeginShutdown(ref Array custom)
        {
        }

        #endregion

        #region Ribbon Implementation

        /// <summary>
        /// Loads the custom UI.
        /// </summary>
        /// <param name="RibbonID">The ribbon ID.</param>
        /// <returns>The UI to apply to the Office 2007 Application.</returns>
        public string GetCustomUI(string RibbonID)
        {
            // The same ribbon markup is returned for every RibbonID, so Word, Excel and PowerPoint
            // all receive identical XML.
            return Resources.CustomUI;
        }

        /// <summary>
        /// Registers the function.
        /// </summary>
        /// <param name="type">The type.</param>
        [ComRegisterFunctionAttribute]
        internal static void Register(Type type)
        {
            // Runs during COM registration and writes one add-in key under each Word, Excel and
            // PowerPoint Addins root, in both HKLM and HKCU.
            ICollection addInKeys = GetAddInRegistryKeys();
            foreach (RegistryKey root in addInKeys)
            {
                // word AddIn
                RegistryKey addinKey = root.CreateSubKey(PROG_ID);

                addinKey.SetValue("CommandLineSafe", 0, RegistryValueKind.DWord);
                // LoadBehavior 3 makes the host load the add-in at startup.
                addinKey.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                addinKey.SetValue("FriendlyName", "ACT! Premium For Web Office Addin", RegistryValueKind.String);
                addinKey.SetValue("Description", "ACT! Premium For Web Office Addin", RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Unregisters the function.
        /// </summary>
        /// <param name="type">The type.</param>
        [ComUnregisterFunctionAttribute]
        internal static void Unregister(Type type)
        {
            ICollection addInKeys = GetAddInRegistryKeys();
            foreach (RegistryKey root in addInKeys)
            {
                // Passing false means removing a key that is already gone does not throw, so
                // unregistering twice is harmless.
                root.DeleteSubKey(PROG_ID, false);
            }
        }

        /// <summary>
        /// Gets the add in registry keys.
        /// </summary>
        /// <returns></returns>
        private static ICollection GetAddInRegistryKeys()
        {
            // Returns up to six keys: HKLM then HKCU, each with Word, Excel and PowerPoint.
            // CreateSubKey creates missing paths, so write access is required.
            ArrayList addInKeys = new ArrayList();
            RegistryKey baseKey = null;
            RegistryKey addInKey = null;
            string wordAddInsKeyPath = @"Software\Microsoft\Office\Word\Addins";
            string excelAddInsKeyPath = @"Software\Microsoft\Office\Excel\Addins";
            string powerpointAddInsKeyPath = @"Software\Microsoft\Office\PowerPoint\Addins";

            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    baseKey = Registry.LocalMachine;
                }
                else
                {
                    baseKey = Registry.CurrentUser;
                }
                try
                {
                    //Microsoft Word
                    addInKey = baseKey.CreateSubKey(wordAddInsKeyPath);
                    addInKeys.Add(addInKey);

                    //Microsoft Excel keys
                    addInKey = baseKey.CreateSubKey(excelAddInsKeyPath);
                    addInKeys.Add(addInKey);

                    //Microsoft Powerpoint Keys
                    addInKey = baseKey.CreateSubKey(powerpointAddInsKeyPath);
                    addInKeys.Add(addInKey);

                }
                catch
                {
                    // A failure in either hive discards every key gathered so far. Register and
                    // Unregister then touch no hive at all, including HKCU.
                    return new RegistryKey[] { };
                }
            }
            // ToArray with a type yields a real RegistryKey[], so the "as" cast cannot produce
            // null.
            return addInKeys.ToArray(typeof(RegistryKey)) as RegistryKey[];
        }

        /// <summary>
        /// Called at Add-In Load.
        /// </summary>
        /// <param name="ribbonUI"></param>
        public void OnLoad(IRibbonUI ribbonUI)
        {
            ribbon = ribbonUI;
        }

        /// <summary>
        /// Gets the ACT MailMerger remoting object.
        /// </summary>
        /// <returns></returns>
        IAPFWOfficeAddin GetACTRemotingObject()
        {
            // Returns null when the document has no process id or the service cannot be reached.
            // Callers treat null as "not our document" and let the built-in command run.
            IAPFWOfficeAddin proxy=null;
            try
            {
                string id = GetRemoteObjectId();
                if (!String.IsNullOrEmpty(id))
                {
                    proxy = Activator.GetObject(typeof(IAPFWOfficeAddin), MailMergeAppURI(id)) as IAPFWOfficeAddin;
                    // Activator.GetObject only builds a proxy without contacting the server. This
                    // call is the first real round trip, so connection failures surface here and
                    // are turned into null.
                    proxy.Test();
                }
                
            }
            catch (System.Net.WebException)
            {
                // We failed to connect to the ACT MailMerger Service.
                proxy = null;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(String.Format("GetACTRemotingObject(): [ACT! Premium For Web MailMerger] Caught exception connecting to ACT MailMerger: {0}", ex.Message));
                proxy = null;
            }

            return proxy;
        }

        /// <summary>
        /// Retrieves the process id from the given document properties.
        /// </summary>
        /// <param name="docProps"></param>
        /// <returns></returns>
        private string RetrieveId(object docProps)
        {
            // Walks the property collection late-bound through reflection, so it works on any
            // enumerable property set, COM or not. It returns the first "APFWProcessId" value, or an empty
            // string when docProps is null or has no such property.
            string remoteId = string.Empty;

            if (docProps != null)
            {
                foreach (object prop in ((IEnumerable)docProps))
                {
                    string name = prop.GetType().InvokeMember("Name", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, prop, new object[0]).ToString();
                    if (name == "APFWProcessId")
                    {
                        remoteId = prop.GetType().InvokeMember("Value", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, prop, new object[0]).ToString();
                        break;
                    }

                }
            }

            return remoteId;
        }

        /// <summary>
        /// Prepare the URI to connect to ACT MailMerger.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        static string MailMergeAppURI(string id)
        {
            if (tcpPortNumber == null)
            {
                tcpPortNumber = new Act.Shared.Utilities.TcpPortNumber("ACTMailMergerId=" + id);
            }

            return "tcp://localhost:" + tcpPortNumber.Number.ToString() + "/ACTMailMerger.soap";
        }

        #endregion

        #region Save/SaveAs Button overrides
        /// <summary>
        /// Callback for the Save button from the ribbon.
        /// Lets the default Save action run.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="fCancelDefault"></param>
        public void ACTFileSave(IRibbonControl control, ref bool fCancelDefault)
        {
            // Leaving fCancelDefault false lets the built-in Save run unchanged.
            fCancelDefault = false;
        }

        /// <summary>
        /// Callback for the SaveAs button from the ribbon.
        /// Lets the default SaveAs action run.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="fCancelDefault"></param>
        public void ACTFileSaveAs(IRibbonControl control, ref bool fCancelDefault)
        {
            fCancelDefault = false;
        }
        #endregion

        #region Private Implementation
        /// <summary>
        /// Handles the ACT! Premium for Web -> Attachment -> Save button for Word Documents.
        /// Opens the Save dialog box and if proper credentials are users attaches the document
        /// to the ACT! Premium for Web contact.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="fCancelDefault"></param>
        /// <param name="proxy"></param>
        private void WordAttachmentSave(IRibbonControl control, ref bool fCancelDefault, IAPFWOfficeAddin proxy)
        {
            // ShowDialog blocks until the background save in Saving finishes. Marking the document
            // saved afterwards stops Word prompting for it, and cancelling the default keeps
            // Word's own save from running as well.
            Saving save = new Saving(Path.GetFileNameWithoutExtension(wordAppObject.ActiveDocument.Name), wordAppObject.ActiveDocument, proxy);
            save.ShowDialog();
            wordAppObject.ActiveDocument.Saved = true;
            fCancelDefault = true;
        }

        /// <summary>
        /// Handles the ACT! Premium for Web -> Attachment -> Save button for Excel Spreadsheets.
        /// Currently does nothing.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="fCancelDefault"></param>
        /// <param name="proxy"></param>
        private void ExcelAttachmentSave(IRibbonControl control, ref bool fCancelDefault, IAPFWOfficeAddin proxy)
        {
        }

        /// <summary>
        /// Handles the ACT! Premium for Web -> Attachment -> Save button for Powerpoint Presentations.
        /// Currently does nothing.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="fCancelDefault"></param>
        /// <param name="proxy"></param>
        private void PowerPointAttachmentSave(IRibbonControl control, ref bool fCancelDefault, IAPFWOfficeAddin proxy)
        {
        }

        #endregion

        #region Print Handlers

        /// <summary>
        /// Intercepts Word printing only when the document belongs to a running service session.
        /// Otherwise the built-in print runs untouched.
        /// </summary>
        public void ACTFilePrint(IRibbonControl control, ref bool fCancelDefault)
        {
            // Set before anything else, so an early return or an exception leaves Word's own print
            // command in effect.
            fCancelDefault = false;
            // We are currently supporting only Word Printing
            try
            {
                if (wordAppObject == null)
                    return;

                // Captured before any dialog opens, so the history entry refers to the document
                // that was active when the button was pressed.
                Document wd = wordAppObject.ActiveDocument;
               
                IAPFWOfficeAddin proxy = GetACTRemotingObject();
                if (proxy != null)
                {
                    object unused = null;
                    Microsoft.Office.Interop.Word.Dialog dialog = wordAppObject.Dialogs[Microsoft.Office.Interop.Word.WdWordDialog.wdDialogFilePrint];
                    int nRetCode = dialog.Display(ref unused);
                    // Word's built-in dialogs return -1 when the user confirms. Cancel skips both
                    // printing and the history prompt.
                    if (nRetCode == -1)
                    {
                        try
                        {
                            // Display only collects settings; Execute performs the print with
                            // them.
                            dialog.Execute();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }

                        try
                        {
                            // Defaults to a plain letter and becomes "Quote" only when the service
                            // reports a non-empty quote subject.
                            string printStatus = "LetterSent";
                            string docPath, docDataPath, docId;
                            PrepDocForHistory(wd, out docPath, out docDataPath, out docId);

                            CreateHistoryDialog dlg = new CreateHistoryDialog();
                            dlg.DocumentPrinted = docPath;

                            dlg.Regarding = proxy.GetQuoteRegarding();
                            if (!string.IsNullOrEmpty(dlg.Regarding))
                            {
                                printStatus = "Quote";
                                // For an unsaved quote the regarding text is shown instead of the
                                // document name.
                                if (!wd.Saved)
                                    dlg.DocumentPrinted = dlg.Regarding;

                            }

                            // A history entry is created only on OK with the "yes" choice, which
                            // is preselected.
                            if (dlg.ShowDialog() == DialogResult.OK && dlg.CreateHistory)
                            {
                                string tempFile = string.Empty;
                                if (dlg.AttachDocument)
                                {
                                    // IPersistFile.Save with fRemember false writes a copy to the
                                    // temp path without rebinding the open document to that file.
                                    System.Runtime.InteropServices.ComTypes.IPersistFile persistWord = (System.Runtime.InteropServices.ComTypes.IPersistFile)wd;
                                    persistWord.Save(docDataPath, false);
                                    tempFile = docDataPath;
                                }

                                try
                                {
                                    // tempFile stays empty when no attachment was requested.
                                    proxy.CreateContactHistory(docId, dlg.Regarding, dlg.AttachDocument, tempFile, printStatus);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message);
                                }

                            }
                            
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }

                    // Cancelled whether or not the user printed, so Word never shows its own print
                    // dialog after ours.
                    fCancelDefault = true;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(String.Format("ACTFilePrint(): [ACT! Premium For Web MailMerger] Caught exception printing: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Prints the whole document once without a dialog or history prompt, and only when the
        /// service is reachable.
        /// </summary>
        public void ACTFilePrintQuick(IRibbonControl control, ref bool fCancelDefault)
        {
            fCancelDefault = false;
            try
            {
                if (wordAppObject == null)
                    return;

                Microsoft.Office.Interop.Word._Document wd = wordAppObject.ActiveDocument;

                IAPFWOfficeAddin proxy = GetACTRemotingObject();
                if (proxy != null)
                {
                    PrintWordDocument(wd);
                    fCancelDefault = true;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(String.Format("ACTFilePrint(): [ACT! Premium For Web MailMerger] Caught exception printing: {0}", ex.Message));
                // An exception here hands the command back to Word so a quick print still happens.
                fCancelDefault = false;
            }
        }

        /// <summary>
        /// The temp copy is named after the document in the user's temp folder. "Letter.doc" stays
        /// "Letter.doc", while "Document1" becomes "Document1.docx". Repeated prints of the same
        /// name overwrite the same file.
        /// </summary>
        private void PrepDocForHistory(Microsoft.Office.Interop.Word._Document doc, out string docName, out string tempFilename, out string docId)
        {
            docName = doc.Name;
            docId = GetDocumentId(doc);

            tempFilename = Path.Combine(Path.GetTempPath(), doc.Name);
            if (!Path.HasExtension(tempFilename))
            {
                tempFilename = Path.ChangeExtension(tempFilename, ".docx");
            }

        }

        /// <summary>
        /// Prints the word document.
        /// </summary>
        /// <param name="doc">The doc.</param>
        private void PrintWordDocument(Microsoft.Office.Interop.Word._Document doc)
        {
            // Background printing of all pages, one copy, not to file.
            object printBackground = true;
            object numCopies = 1;
            object range = Microsoft.Office.Interop.Word.WdPrintOutRange.wdPrintAllDocument;
            object pages = string.Empty;
            object pageType = Microsoft.Office.Interop.Word.WdPrintOutPages.wdPrintAllPages;
            object printToFile = false;
            object printCollated = 0;
            object printZoomNone = false;

            try
            {
                PrintWordDocument(doc, printBackground, range, numCopies, pages, pageType, printToFile, printZoomNone, printCollated);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(String.Format("PrintWordDocument(): [ACT! Premium For Web MailMerger] Caught exception printing: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Prints the word document.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="background">The background.</param>
        /// <param name="range">The range.</param>
        /// <param name="copies">The copies.</param>
        /// <param name="pages">The pages.</param>
        /// <param name="pagetype">The pagetype.</param>
        /// <param name="printToFile">The print to file.</param>
        /// <param name="collate">The collate.</param>
        /// <param name="printZoom">The print zoom.</param>
        private void PrintWordDocument(Microsoft.Office.Interop.Word._Document doc, object background,
            object range, object copies, object pages, object pagetype, object printToFile,
            object collate, object printZoom)
        {
            try
            {
                // PrintOut takes positional by-ref arguments; Missing leaves the unlisted ones at
                // Word's defaults.
                doc.PrintOut(ref background, ref oMissing, ref range, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref copies,
                    ref pages, ref pagetype, ref printToFile, ref collate, ref oMissing, ref oMissing, ref printZoom, ref printZoom,
                    ref printZoom, ref printZoom);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(String.Format("PrintWordDocument(): [ACT! Premium For Web MailMerger] Caught exception printing: {0}", ex.Message));
            }
        }

        #endregion

        #region Utility Functions

        /// <summary>
        /// Release the COM object.
        /// </summary>
        /// <param name="o"></param>
        protected void ReleaseComObject(object o)
        {
            // Null is ignored, and any exception from the release is swallowed.
            if (o == null)
                return;

            try
            {
                try
                {
                    Marshal.ReleaseComObject(o);
                }
                catch { }
            }
            finally
            {
                // Clears only the parameter. The caller's field still holds the released wrapper
                // and must not be used afterwards.
                o = null;
            }
        }

        #endregion

        #region WordBasic Helper class

        /// <summary>
        /// Late-bound access to Word's WordBasic object, needed because FilePrintSetup is reached
        /// only by name with named arguments.
        /// </summary>
        private sealed class WordBasic
        {            
            private static readonly String methodFilePrintSetup = "FilePrintSetup";
            private static readonly String paramNameDoNotSetAsSysDefault = "DoNotSetAsSysDefault";
            private static readonly String paramNamePrinter = "Printer";
            private static readonly int vbTrue = 1;
            private Microsoft.Office.Interop.Word.ApplicationClass word;
            private object wordBasic;
            private Type wordBasicType;

            public WordBasic(Microsoft.Office.Interop.Word.ApplicationClass word)
            {
                this.word = word;
                this.wordBasic = word.WordBasic;
                this.wordBasicType = this.wordBasic.GetType();
            }

            public void SetActivePrinter(string printer)
            {
                String[] namedParameters = new String[] { paramNamePrinter, paramNameDoNotSetAsSysDefault };
                // Values pair with namedParameters by index, so both arrays must keep the same
                // order.
                Object[] parameters = new Object[] { printer, vbTrue };
                this.wordBasicType.InvokeMember(WordBasic.methodFilePrintSetup,
                    BindingFlags.InvokeMethod, null, this.wordBasic, parameters, null, null, namedParameters);
            }
        }

        /// <summary>
        /// Built on first use. The cast requires the host to be Word, and any other host throws
        /// InvalidCastException here.
        /// </summary>
        private WordBasic Basic
        {
            get
            {
                if (this.wordBasic == null)
                {
                    this.wordBasic = new WordBasic((Microsoft.Office.Interop.Word.ApplicationClass)applicationObject);
                }
                return wordBasic;
            }
        }
        #endregion


    }

}
