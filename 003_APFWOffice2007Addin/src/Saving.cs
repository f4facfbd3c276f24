using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ACTMailMerger.Interfaces;
using APFWOfficeAddin;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;

namespace APFWOffice2007Addin
{
    /// <summary>
    /// This class is used to invoke a dialog to busy the user until an attached document is finished saving.
    /// </summary>
    public class Saving : Form
    {
        /// <summary>
        /// Plain text shown by the wait dialog is formatted from label1's resource text.
        /// </summary>
        private string serverFilename;
        private _Document doc;
        private Workbook wb;
        private Presentation pres;
        private IAPFWOfficeAddin proxy;
        private static Act.Shared.Utilities.TcpPortNumber tcpPortNumber;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private object oMissing = System.Reflection.Missing.Value;


        /// <summary>
        /// Construct a Saving object from a filename.
        /// </summary>
        /// <param name="file"></param>
        public Saving(string file, IAPFWOfficeAddin remoteProxy)
        {
            // Every specialised constructor chains here, so proxy and serverFilename are always
            // set before the document field.
            serverFilename = file;
            proxy = remoteProxy;

            InitializeComponent();
        }

        /// <summary>
        /// Construct a Saving object from a Word Document.
        /// </summary>
        /// <param name="file"></param>
        public Saving(string file, _Document document, IAPFWOfficeAddin remoteProxy)
            : this(file, remoteProxy)
        {
            doc = document;
        }

        /// <summary>
        /// Construct a Saving object from a Workbook.
        /// </summary>
        /// <param name="file"></param>
        public Saving(string file, Workbook workbook, IAPFWOfficeAddin remoteProxy)
            : this(file, remoteProxy)
        {
            wb = workbook;
        }

        /// <summary>
        /// Construct a Saving object from a Powerpoint Presentation.
        /// </summary>
        /// <param name="file"></param>
        public Saving(string file, Presentation presentation, IAPFWOfficeAddin remoteProxy)
            : this(file, remoteProxy)
        {
            pres = presentation;
        }




        /// <summary>
        /// This is the callback for when the form is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Saving_Load(object sender, EventArgs e)
        {
            // Starting the save from Shown rather than Load guarantees the window handle exists,
            // which the completion callback needs in order to Invoke and Close.
            Shown += new EventHandler(Saving_Shown);

            // Requires a non-null proxy. Attachments name the kind of item in label1's format
            // text, and anything else is labelled a template.
            if (proxy.IsAttachment())
            {                
                if (doc != null)
                {
                    label1.Text = String.Format(label1.Text, Strings.Document);
                }
                else if (wb != null)
                {
                    label1.Text = String.Format(label1.Text, Strings.Spreadsheet);
                }
                else if (pres != null)
                {
                    label1.Text = String.Format(label1.Text, Strings.Presentation);
                }
            }
            else
            {
                label1.Text = String.Format(label1.Text, Strings.Template);
            }
        }

        /// <summary>
        /// This handles the shown event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Saving_Shown(object sender, EventArgs e)
        {
            // Start an eventhandler to save the file asynchronously so that the main form shows
            SaveHandler saveHandler = new SaveHandler(SaveFile);
            // Runs SaveFile on a thread-pool thread so the dialog can paint. CompletedCallback
            // then runs on that same worker thread.
            saveHandler.BeginInvoke(new AsyncCallback(CompletedCallback), null);
        }

        /// <summary>
        /// Save the file locally and call TransferDocument to send
        /// it over remoting.
        /// </summary>
        private void SaveFile()
        {
            // Every exception is caught and reported, so the completion callback always runs and the dialog
            // always closes.
            try
            {
                // This is only called from Word. If that changes then this will need to change.
                if (proxy != null)
                {
                    // GetTempFileName creates an empty .tmp file that the host copy is written
                    // over.
                    string localPath = Path.GetTempFileName();

                    if (doc != null)
                    {
                        // Word Document
                        object noPrompt = false;
                        // SaveAs rebinds the open document to the temp path. FullName is then
                        // re-read to pass the path Word actually wrote.
                        object format = WdSaveFormat.wdFormatDocument;

                        object fileName = localPath.ToString();
                        doc.SaveAs(ref fileName, ref format, ref noPrompt, ref oMissing,
                            ref noPrompt, ref oMissing, ref noPrompt, ref oMissing,
                            ref oMissing, ref noPrompt, ref oMissing, ref oMissing,
                            ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                        // Marked saved so Word does not prompt about the temp copy later.
                        doc.Saved = true;
                        localPath = doc.FullName;
                    }
                    else if (wb != null)
                    {
                        try
                        {
                            // SaveCopyAs leaves the workbook bound to its own path.
                            wb.SaveCopyAs(localPath);
                            wb.Saved = true;
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(e.Message);
                            return;
                        }
                    }
                    else if (pres != null)
                    {
                    }

                    // Called on the worker thread with the local file and the name the file should
                    // take on the server.
                    proxy.Save(localPath.ToString(), serverFilename);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Callback for the delegate to save the file.
        /// </summary>
        /// <param name="result"></param>
        private void CompletedCallback(IAsyncResult result)
        {
            // If we're not on the UI thread we cannot close the dialog.
            if (this.InvokeRequired)
            {
                // invoke the callback. This makes it execute in the correct thread.
                this.Invoke(new AsyncCallback(CompletedCallback), new object[] { result });
                return;
            }

            // Closing ends the caller's ShowDialog.
            Close();
        }

        /// <summary>
        /// Retrieve the ACT MailMerger object for remoting.
        /// </summary>
        /// <returns></returns>
        IAPFWOfficeAddin GetACTRemotingObject()
        {
            IAPFWOfficeAddin proxy=null;
            try
            {
                // No call is made through the proxy, so an unreachable service surfaces only at
                // the first real call.
                proxy = Activator.GetObject(typeof(IAPFWOfficeAddin), MailMergeAppURI) as IAPFWOfficeAddin;                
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
        /// Retrieve the URI used to connect to ACT MailMerger.
        /// </summary>
        /// <returns></returns>
        static string MailMergeAppURI
        {
            get
            {
                if (tcpPortNumber == null)
                {
                    // Port looked up under a fixed key and cached per process, independent of the
                    // cache in Connect.
                    tcpPortNumber = new Act.Shared.Utilities.TcpPortNumber("ACTMailMerger");
                }

                return "tcp://localhost:" + tcpPortNumber.Number.ToString() + "/ACTMailMerger.soap";
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Saving));
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // Saving
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Saving";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.Saving_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        // A delegated type that can match the method's signature.
        private delegate void SaveHandler();
    }
}
