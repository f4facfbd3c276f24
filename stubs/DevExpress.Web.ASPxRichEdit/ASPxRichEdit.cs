// Stand-in for the web rich edit control ASPxRichEdit: opens a .docx/.rtf/.txt document into a server work session, shows it, its merge fields and the documents of its work directory; a callback raises Callback and answers with the new markup; a postback 'save' raises Saving and, unless handled, saves where it was opened.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.Web.Office;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Export.Html;
namespace DevExpress.Web.ASPxRichEdit {
	[ToolboxData("<{0}:ASPxRichEdit runat=\"server\"></{0}:ASPxRichEdit>")]
	public class ASPxRichEdit : ASPxWebControl, ICallbackEventHandler, IPostBackEventHandler, IPropertiesOwner {
		static readonly object callbackEvent = new object();
		static readonly object savingEvent = new object();
		RichEditWorkSession workSession;
		public ASPxRichEdit() {
			SettingsDialogs = new RichEditDialogSettings(this);
			SettingsDocumentSelector = new RichEditDocumentSelectorSettings(this);
		}
		public RichEditDialogSettings SettingsDialogs { get; private set; }
		public RichEditDocumentSelectorSettings SettingsDocumentSelector { get; private set; }
		// The folder whose documents the selector lists.
		public string WorkDirectory {
			get { return (string)ViewState["WorkDirectory"] ?? string.Empty; }
			set { ViewState["WorkDirectory"] = value; }
		}
		// When false, merge fields show their names («Name»); when true, their last merged result.
		public bool ViewMergedData {
			get { return (bool?)ViewState["ViewMergedData"] ?? false; }
			set { ViewState["ViewMergedData"] = value; }
		}
		public event CallbackEventHandlerBase Callback { add { Events.AddHandler(callbackEvent, value); } remove { Events.RemoveHandler(callbackEvent, value); } }
		public event DocumentSavingEventHandler Saving { add { Events.AddHandler(savingEvent, value); } remove { Events.RemoveHandler(savingEvent, value); } }
		string WorkSessionFieldName { get { return UniqueID + "$WorkSession"; } }
		// The session of the open document: opened in this request, or named by the page's hidden field (or view state) in earlier ones.
		RichEditWorkSession WorkSession {
			get {
				if (workSession == null) {
					string id = Page != null && Page.Request.Form[WorkSessionFieldName] != null ? Page.Request.Form[WorkSessionFieldName] : (string)ViewState["WorkSession"];
					Guid guid;
					if (Guid.TryParse(id, out guid)) workSession = RichEditWorkSession.Find(guid);
				}
				return workSession;
			}
		}
		public bool HasDocument { get { return WorkSession != null; } }
		// The open document's id: the path it was opened from.
		public string DocumentId { get { return HasDocument ? WorkSession.RichEdit.DocumentModel.DocumentSaveOptions.CurrentFileName : null; } }
		public string Text { get { return HasDocument ? WorkSession.RichEdit.Text : string.Empty; } }
		public IList<string> MergeFieldNames {
			get {
				if (!HasDocument) return new string[0];
				return WorkSession.RichEdit.DocumentModel.MainPieceTable.Fields.Select(f => f.MergeFieldName).Where(n => n != null).Distinct().ToList();
			}
		}
		public void Open(string pathToDocument, DocumentFormat format) {
			RichEditWorkSession session = RichEditWorkSession.Create();
			session.RichEdit.LoadDocument(pathToDocument, format);
			session.AddClient(session.Id, new RichEditWorkSessionClient(new ASPxRichEditBehaviorSettings(), new DocumentCapabilitiesOptions(new ASPxRichEditNumberingSettings())));
			workSession = session;
			ViewState["WorkSession"] = session.Id.ToString();
		}
		public void SaveCopy(Stream stream, DocumentFormat format) { GetOpenSession().RichEdit.SaveDocument(stream, format); }
		public void Save() {
			RichEditWorkSession session = GetOpenSession();
			DocumentSavingEventArgs e = new DocumentSavingEventArgs(DocumentId);
			OnSaving(e);
			if (!e.Handled) session.RichEdit.SaveDocument(DocumentId, session.RichEdit.DocumentModel.DocumentSaveOptions.CurrentFormat);
		}
		RichEditWorkSession GetOpenSession() {
			if (!HasDocument) throw new InvalidOperationException("No document is open.");
			return WorkSession;
		}
		protected virtual void OnCallback(CallbackEventArgsBase e) {
			CallbackEventHandlerBase handler = (CallbackEventHandlerBase)Events[callbackEvent];
			if (handler != null) handler(this, e);
		}
		protected virtual void OnSaving(DocumentSavingEventArgs e) {
			DocumentSavingEventHandler handler = (DocumentSavingEventHandler)Events[savingEvent];
			if (handler != null) handler(this, e);
		}
		void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument) { OnCallback(new CallbackEventArgsBase(eventArgument)); }
		string ICallbackEventHandler.GetCallbackResult() {
			using (StringWriter writer = new StringWriter()) {
				RenderControl(new HtmlTextWriter(writer));
				return writer.ToString();
			}
		}
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument) { if (eventArgument == "save") Save(); }
		void IPropertiesOwner.Changed(PropertiesBase properties) { }
		// The documents of the selector's first folder, each named as the selector names it: the work directory's own name, then the path inside it.
		public IList<string> GetSelectorPaths() {
			string root = WorkDirectory.StartsWith("~") && Context != null ? Context.Server.MapPath(WorkDirectory) : WorkDirectory;
			root = root.TrimEnd('\\', '/');
			string folder = Path.Combine(root, SettingsDocumentSelector.CommonSettings.InitialFolder);
			if (root.Length == 0 || !Directory.Exists(folder)) return new string[0];
			string rootName = Path.GetFileName(root);
			return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
				.Select(f => rootName + "\\" + f.Substring(root.Length + 1).Replace('/', '\\')).ToList();
		}
		protected override void AddAttributesToRender(HtmlTextWriter writer) {
			base.AddAttributesToRender(writer);
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "dxreControl");
		}
		protected override void RenderContents(HtmlTextWriter writer) {
			writer.Write("<div class=\"dxreDocumentSelector\"><ul>");
			foreach (string path in GetSelectorPaths()) {
				string callback = Page != null ? Page.ClientScript.GetCallbackEventReference(this, "'" + HttpUtility.JavaScriptStringEncode(path) + "'", "function(r){var e=document.getElementById('" + ClientID + "');e.outerHTML=r;}", null) : string.Empty;
				writer.Write("<li><a href=\"#\" data-path=\"" + HttpUtility.HtmlAttributeEncode(path) + "\" onclick=\"" + HttpUtility.HtmlAttributeEncode(callback + ";return false;") + "\">" + HttpUtility.HtmlEncode(path) + "</a></li>");
			}
			writer.Write("</ul></div>");
			if (!HasDocument) return;
			writer.Write("<input type=\"hidden\" name=\"" + WorkSessionFieldName + "\" value=\"" + WorkSession.Id + "\" />");
			writer.Write("<div class=\"dxreDocument\" data-document=\"" + HttpUtility.HtmlAttributeEncode(Path.GetFileName(DocumentId)) + "\">");
			writer.Write(HtmlExporter.ExportBody(WorkSession.RichEdit.DocumentModel, !ViewMergedData));
			writer.Write("</div><ul class=\"dxreMergeFields\">");
			foreach (string name in MergeFieldNames) writer.Write("<li>" + HttpUtility.HtmlEncode(name) + "</li>");
			writer.Write("</ul>");
			if (Page != null) writer.Write("<button type=\"button\" class=\"dxreSave\" onclick=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackEventReference(this, "save")) + "\">Save</button>");
		}
	}
}
