/*
 * Turns download and print requests for a rich edit work session into a file response.
 * RichEditDownloadManager.GetResponse parses the downloadRequestType parameter, finds the command
 * class in a static table, creates it by reflection and calls Execute. The RichEditDownloadCommand
 * constructor reads the session's document server, the JSON parameters and the calling client's
 * behavior options. Execute then asks the subclass whether the action is allowed, lets it write
 * into a memory stream, and names and serves the result as it directs.
 */
using DevExpress.Utils.Extensions;
using DevExpress.Web.ASPxRichEdit.Export;
using DevExpress.Web.Internal;
using DevExpress.Web.Office.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Internal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace DevExpress.Web.ASPxRichEdit.Internal {
    public static class RichEditDownloadManager {
        /// <summary>
        /// Maps each request type to a command class; every listed class needs a constructor taking
        /// (RichEditWorkSession, NameValueCollection), since Activator.CreateInstance is called
        /// with exactly those two arguments.
        /// </summary>
        static Dictionary<DownloadRequestType, Type> CommandsDictionary = new Dictionary<DownloadRequestType, Type>()
        {
            { DownloadRequestType.DownloadCurrentDocument, typeof(DownloadCurrentDocumentCommand) },
            { DownloadRequestType.DownloadMergedDocument,  typeof(DownloadMergedDocumentCommand) },
            { DownloadRequestType.PrintCurrentDocument,  typeof(PrintCurrentDocumentCommand) },
        };
        static RichEditDownloadCommand CreateCommand(RichEditWorkSession workSession, NameValueCollection parameters) {
            // Enum.Parse throws when the value is missing or names no member; for example
            // "PrintCurrentDocument" parses to a value the table maps to
            // PrintCurrentDocumentCommand.
            DownloadRequestType downloadRequestType = (DownloadRequestType)Enum.Parse(typeof(DownloadRequestType), parameters["downloadRequestType"]);
            Type commandType;
            if (CommandsDictionary.TryGetValue(downloadRequestType, out commandType))
                return Activator.CreateInstance(commandType, workSession, parameters) as RichEditDownloadCommand;
            // Reached only for a value that parses as a DownloadRequestType but has no entry in
            // the table.
            throw new Exception("Command Not Found");
        }
        public static DocumentHandlerResponse GetResponse(RichEditWorkSession workSession, NameValueCollection parameters) {
            RichEditDownloadCommand command = CreateCommand(workSession, parameters);
            // Exceptions from parsing, construction or Execute propagate to the caller.
            return command.Execute();
        }
    }
    public abstract class RichEditDownloadCommand {
        protected InternalRichEditDocumentServer RichEdit { get; private set; }
        protected Hashtable Parameters { get; private set; }
        protected ASPxRichEditBehaviorSettings BehaviorOptions { get; private set; }
        public RichEditDownloadCommand(RichEditWorkSession workSession, NameValueCollection parameters) {
            RichEdit = workSession.RichEdit;
            // The optional "parameters" value is a JSON object decoded into a Hashtable; when it
            // is absent Parameters stays null, so only commands that never call GetDocumentFormat
            // can run without it.
            Parameters = parameters["parameters"] != null ? HtmlConvertor.FromJSON<Hashtable>(parameters["parameters"]) : null;
            // "c" must be a Guid string naming a client of the session, or Guid.Parse throws; that
            // client's behavior options drive IsEnabled in the shown subclasses.
            BehaviorOptions = workSession.GetClient(Guid.Parse(parameters["c"])).RichEditBehaviorOptions;
        }
        protected DevExpress.XtraRichEdit.DocumentFormat GetDocumentFormat() {
            // Requires Parameters to hold a "documentFormat" entry that unboxes to the web
            // DocumentFormat enum, which ExportHelper then maps to the XtraRichEdit format.
            return ExportHelper.DocumentFormatToXtraRichEditDocumentFormat((DevExpress.Web.ASPxRichEdit.Export.DocumentFormat)Parameters["documentFormat"]);
        }
        protected abstract bool IsEnabled();
        protected abstract string GetFileName();
        /// <summary>
        /// Example: OpenXml gives .docx; Undefined and any format not listed give an empty string,
        /// so the file is named without an extension.
        /// </summary>
        protected virtual string GetFileExtension() {
            DevExpress.XtraRichEdit.DocumentFormat documentFormat = GetDocumentFormat();
            switch (documentFormat) {
                case DevExpress.XtraRichEdit.DocumentFormat.Undefined:
                    return "";
                case DevExpress.XtraRichEdit.DocumentFormat.PlainText:
                    return ".txt";
                case DevExpress.XtraRichEdit.DocumentFormat.Rtf:
                    return ".rtf";
                case DevExpress.XtraRichEdit.DocumentFormat.Html:
                    return ".html";
                case DevExpress.XtraRichEdit.DocumentFormat.OpenXml:
                    return ".docx";
                case DevExpress.XtraRichEdit.DocumentFormat.Mht:
                    return ".mht";
                case DevExpress.XtraRichEdit.DocumentFormat.WordML:
                    return ".xml";
                case DevExpress.XtraRichEdit.DocumentFormat.OpenDocument:
                    return ".odt";
                case DevExpress.XtraRichEdit.DocumentFormat.ePub:
                    return ".epub";
                case DevExpress.XtraRichEdit.DocumentFormat.Doc:
                    return ".doc";
                default:
                    return "";
            }
        }
        protected abstract bool IsAsAttachment();
        protected abstract void FillStream(Stream stream);
        protected internal DocumentHandlerResponse Execute() {
            // The stream is created even when the action is not allowed; then nothing is written
            // and the response still carries a zero-length file.
            using (MemoryStream memoryStream = new MemoryStream()) {
                if (IsEnabled())
                    FillStream(memoryStream);
                // ToArray copies the bytes out before the using block disposes the stream; the
                // name joins the subclass's base name and extension, such as Document1 plus .rtf.
                ResponseFileInfo responseFileInfo = new ResponseFileInfo(GetFileName() + GetFileExtension(), memoryStream.ToArray());
                responseFileInfo.AsAttachment = IsAsAttachment();
                return new AttachmentDocumentHandlerResponse() { ContentEncoding = Encoding.UTF8, ResponseFile = responseFileInfo, AutodetectContentType = true };
            }
        }
    }
    public class DownloadCurrentDocumentCommand : RichEditDownloadCommand {
        public DownloadCurrentDocumentCommand(RichEditWorkSession workSession, NameValueCollection parameters) : base(workSession, parameters) { }
        protected override bool IsEnabled() {
            // Default counts as allowed along with Enabled; any other capability value sends an
            // empty file.
            return BehaviorOptions.Download == DevExpress.XtraRichEdit.DocumentCapability.Default || BehaviorOptions.Download == DevExpress.XtraRichEdit.DocumentCapability.Enabled;
        }
        protected override string GetFileName() {
            // Drops folder and extension from the current file name, so a name ending in
            // Report.rtf becomes Report, and saving as OpenXml then yields Report.docx; a null or
            // empty result falls back to Document1.
            string fileName = Path.GetFileNameWithoutExtension(RichEdit.DocumentModel.DocumentSaveOptions.CurrentFileName);
            return string.IsNullOrEmpty(fileName) ? "Document1" : fileName;
        }
        protected override bool IsAsAttachment() {
            return true;
        }
        protected override void FillStream(Stream stream) {
            RichEdit.SaveDocument(stream, GetDocumentFormat());
        }
    }
    public class PrintCurrentDocumentCommand : RichEditDownloadCommand {
        public PrintCurrentDocumentCommand(RichEditWorkSession workSession, NameValueCollection parameters) : base(workSession, parameters) { }
        protected override bool IsEnabled() {
            return BehaviorOptions.PrintingAllowed;
        }
        protected override string GetFileName() {
            return "Print";
        }
        /// <summary>
        /// Fixed to .pdf whatever documentFormat says, so this command never calls
        /// GetDocumentFormat and works without a "parameters" value.
        /// </summary>
        protected override string GetFileExtension() {
            return ".pdf";
        }
        protected override bool IsAsAttachment() {
            return false;
        }
        protected override void FillStream(Stream stream) {
            // Toggles field codes off on the live document model before export; the change stays
            // on the model after the PDF is written.
            RichEdit.DocumentModel.ToggleAllFieldCodes(false);
            // ShowPrintDialogOnOpen asks the PDF viewer to open its print dialog when the inline
            // file opens.
            RichEdit.ExportToPdf(stream, new DevExpress.XtraPrinting.PdfExportOptions() { ShowPrintDialogOnOpen = true });
        }
    }
}
